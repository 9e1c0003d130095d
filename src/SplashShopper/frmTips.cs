/*
 * Read-only, scrollable, multi-line text box showing the string given to the constructor; the Done
 * menu closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SplashShopper
{
	public class frmTips : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtTips;
		private System.Windows.Forms.MenuItem menuDone;
		private System.Windows.Forms.MainMenu mainMenu1;

		public frmTips(string text)
		{
			InitializeComponent();
			// Assigned after InitializeComponent because txtTips does not exist until that call
			// creates it.
			txtTips.Text = text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuDone = new System.Windows.Forms.MenuItem();
			this.txtTips = new System.Windows.Forms.TextBox();
			this.mainMenu1.MenuItems.Add(this.menuDone);
			// 
			// menuDone
			// 
			this.menuDone.Text = "Done";
			this.menuDone.Click += new System.EventHandler(this.menuDone_Click);
			// 
			// txtTips
			// 
			this.txtTips.AcceptsReturn = true;
			this.txtTips.Location = new System.Drawing.Point(4, 4);
			this.txtTips.Multiline = true;
			this.txtTips.ReadOnly = true;
			this.txtTips.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtTips.Size = new System.Drawing.Size(232, 179);
			// 
			// frmTips
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.txtTips);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "Tips";

		}
		#endregion

		private void menuDone_Click(object sender, System.EventArgs e)
		{
			Close();		
		}
	}
}
