/*
 * Builds the About screen: the first label shows the product version, and the second says the copy
 * is registered or, for a trial, how many whole days are left before the stored expiry; Ok closes
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SplashShopper
{
	/// <summary>
	/// Shows the program's version and its registration state: registered, or the days left of
	/// the trial whose expiry Main stored.
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuOk;

		public frmAbout()
		{
			InitializeComponent();
			if (GlobalSplashShopper.isAppRegistered)
			{
				label2.Text = "Registered version.";
			}
			else
			{
				// Whole days, as frmTrialVersion.getDays counts them from the same record.
				long days = GlobalSplashShopper.trialExpiryTime/(24*60*60*1000) - DateTime.Now.Ticks/TimeSpan.TicksPerDay;
				// Zero or fewer days, including an expiry already passed, all give the last-day
				// text; 3 days left gives "This trial expires in 3 days."
				if (days <= 0)
					label2.Text = "This is the last day of your Trial.";
				else
					label2.Text = "This trial expires in " + days + " days.";
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuOk = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.mainMenu1.MenuItems.Add(this.menuOk);
			// 
			// menuOk
			// 
			this.menuOk.Text = "Ok";
			this.menuOk.Click += new System.EventHandler(this.menuOk_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(11, 60);
			this.label1.Size = new System.Drawing.Size(218, 20);
			this.label1.Text = "SplashShopper Version " + GlobalSplashShopper.sProdVersion;
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(11, 90);
			this.label2.Size = new System.Drawing.Size(218, 40);
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// frmAbout
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Text = "About";

		}
		#endregion

		private void menuOk_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
