/*
 * Shows a fixed form whose one label asks the user not to press keys while processing runs.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SplashShopper
{
	public class frmPleaseWait : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MainMenu mainMenu1;

		public frmPleaseWait()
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
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Size = new System.Drawing.Size(176, 58);
			this.label1.Text = "Processing going on. Please do not press any key.";
			// 
			// frmPleaseWait
			// 
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Text = "PleaseWait...";

		}
	}
}
