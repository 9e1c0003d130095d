using System;
using System.Drawing;
using System.Windows.Forms;

namespace ImageButton
{
	/// <summary>
	/// A button that shows one image, such as a list's icon. ButtonIndex tells the buttons of one
	/// form apart, as in the icon picker, where it is the image's index.
	/// </summary>
	public class ImageButton : Control
	{
		private Image image = null;
		private int buttonIndex = 0;

		public ImageButton()
		{
		}

		public int ButtonIndex
		{
			get {return buttonIndex;}
			set {buttonIndex = value;}
		}

		/// <summary>
		/// Null leaves the button blank; a new image is painted at once.
		/// </summary>
		public Image Image
		{
			get {return image;}
			set
			{
				image = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			if (image != null)
			{
				e.Graphics.DrawImage(image, (Width - image.Width) / 2, (Height - image.Height) / 2, image.Width, image.Height);
			}
			base.OnPaint(e);
		}
	}
}
