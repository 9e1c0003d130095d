/*
 * Startup splash form with a five-step progress bar; the list-of-lists form advances it while
 * loading the database and then closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SplashShopper
{
	/// <summary>
	/// Summary description for frmLoading.
	/// </summary>
	public class frmLoading : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		public System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;

		public frmLoading()
		{
            InitializeComponent();
		}

        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
        
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLoading));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point(79, 94);
            this.label1.Size = new System.Drawing.Size(82, 20);
            this.label1.Text = "Loading...";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(12, 146);
            this.label2.Size = new System.Drawing.Size(214, 36);
            this.label2.Text = "Please wait while SplashShopper is loading.";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(11, 73);
            this.label4.Size = new System.Drawing.Size(218, 20);
            this.label4.Text = "SplashShopper Version " + GlobalSplashShopper.sProdVersion;
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(13, 118);
            this.progressBar.Maximum = 5;
            this.progressBar.Size = new System.Drawing.Size(215, 20);
            this.progressBar.ParentChanged += new System.EventHandler(this.progressBar_ParentChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(96, 13);
            this.pictureBox1.Size = new System.Drawing.Size(49, 50);
            // 
            // frmLoading
            // 
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Text = "SplashShopper";

        }
		#endregion

		private void menuItem1_Click(object sender, System.EventArgs e)
		{

		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Yes");
		}

		private void progressBar_ParentChanged(object sender, System.EventArgs e)
		{
		
		}
        /// <summary>
        /// Stops at Maximum, because setting a ProgressBar Value above its Maximum throws
        /// ArgumentOutOfRangeException; calls past the fifth do nothing.
        /// </summary>
        public void incrementProgressBar()
        {
            if (progressBar.Value<progressBar.Maximum)
            {
                progressBar.Value+=1;
            }
        }
	}
}
