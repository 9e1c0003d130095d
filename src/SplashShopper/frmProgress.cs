/*
 * Startup loading screen with an image, the product version, a "Loading..." label and a public
 * progress bar whose maximum is five, so callers move it directly. After the designer layout,
 * setActiveComponents widens label2 and the progress bar to fit the working area. It then centers
 * all five controls horizontally while keeping their designer Y positions.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SplashShopper
{
	public class frmProgress : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		public System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MainMenu mainMenu1;

		public frmProgress()
		{
			InitializeComponent();
			setActiveComponents();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProgress));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(64, 9);
			this.pictureBox1.Size = new System.Drawing.Size(49, 50);
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(3, 116);
			this.progressBar.Maximum = 5;
			this.progressBar.Size = new System.Drawing.Size(170, 20);
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label4.Location = new System.Drawing.Point(-4, 66);
			this.label4.Size = new System.Drawing.Size(185, 16);
			this.label4.Text = "SplashShopper Version " + GlobalSplashShopper.sProdVersion;
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(3, 143);
			this.label2.Size = new System.Drawing.Size(176, 36);
			this.label2.Text = "Please wait while SplashShopper is loading.";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.label1.Location = new System.Drawing.Point(47, 85);
			this.label1.Size = new System.Drawing.Size(82, 20);
			this.label1.Text = "Loading...";
			// 
			// frmProgress
			// 
			this.ClientSize = new System.Drawing.Size(176, 200);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.pictureBox1);
			this.Text = "SplashShopper";

		}
		private void progressBar_ParentChanged(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Widths are set before the positions are worked out, so the centering uses the new
		/// widths. For example, on a 240-pixel area the bar becomes 230 wide and sits at x=5.
		/// </summary>
		public void setActiveComponents()
		{
			Rectangle r = Screen.PrimaryScreen.WorkingArea;
			label2.Width = r.Width;
			label2.TextAlign = ContentAlignment.TopCenter;

			progressBar.Width = r.Width - 10;

			int posPB = (r.Width - pictureBox1.Width)/2;
			int posL4 = (r.Width - label4.Width)/2;
			int posL1 = (r.Width - label1.Width)/2;
			int posL2 = (r.Width - label2.Width)/2;
			int posP = (r.Width - progressBar.Width)/2 ;

			pictureBox1.Location = new System.Drawing.Point(posPB, pictureBox1.Bounds.Y);
			label1.Location = new System.Drawing.Point( posL1, label1.Bounds.Y);
			label2.Location = new System.Drawing.Point( posL2, label2.Bounds.Y);
			label4.Location = new System.Drawing.Point( posL4, label4.Bounds.Y);
			progressBar.Location = new System.Drawing.Point( posP, progressBar.Bounds.Y);
		}
	}
}
