using System.Drawing;
using System.Windows.Forms;

namespace SplashShopper
{
	/// <summary>
	/// Shown by the lists window while a sync with the desktop runs; it offers no commands and is
	/// closed when the sync ends.
	/// </summary>
	public class frmSync : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MainMenu mainMenu1;

		public frmSync()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.label1 = new System.Windows.Forms.Label();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 100);
			this.label1.Size = new System.Drawing.Size(224, 40);
			this.label1.Text = "Sync in progress. Please wait until it ends.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// frmSync
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Text = "Sync";

		}
	}
}
