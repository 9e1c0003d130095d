/*
 * Dialog that picks a quick list and calls updateQuickList on it. The combo box is built in code
 * from GlobalSplashShopper.SplashDB.QuickLists after InitializeComponent, so that static database
 * must be set before the form is created. Ok requires at least one quick list and at least one
 * needed or completed item, then asks for confirmation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SplashShopper
{              
	public class frmUpdateQuickList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private ComboBox comboBox1;
		private System.Windows.Forms.MenuItem menuOk;
		private System.Windows.Forms.MenuItem menuCancel;
		private System.Windows.Forms.MainMenu mainMenu1;

		public frmUpdateQuickList()
		{
			InitializeComponent();

			// Created here rather than in InitializeComponent, and added to Controls after label1.
			comboBox1 = new ComboBox(false, false, false, false, false, "Quick Lists", GlobalSplashShopper.SplashDB.QuickLists, 31);
			comboBox1.Location = new Point(32,40);
			comboBox1.Size = new Size(170,22);
			Controls.Add(comboBox1);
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
			this.menuOk = new System.Windows.Forms.MenuItem();
			this.menuCancel = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.mainMenu1.MenuItems.Add(this.menuOk);
			this.mainMenu1.MenuItems.Add(this.menuCancel);
			// 
			// menuOk
			// 
			this.menuOk.Text = "Ok";
			this.menuOk.Click += new System.EventHandler(this.menuOk_Click);
			// 
			// menuCancel
			// 
			this.menuCancel.Text = "Cancel";
			this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(4, 4);
			this.label1.Size = new System.Drawing.Size(233, 34);
			this.label1.Text = "Select the quicklist you would like to update :-";
			// 
			// frmUpdateQuickList
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Text = "Update QuickList";

		}
		#endregion

		private void menuOk_Click(object sender, System.EventArgs e)
		{
			// With no quick lists, Ok does nothing and the form stays open. Otherwise every path
			// below ends in Close, including a declined confirmation or no selection.
			if (GlobalSplashShopper.SplashDB.QuickLists.count > 0)
			{
				if (GlobalSplashShopper.SplashDB.NeededItems.nTotalNeededItems(NeededItems.CountOf.NeededAndCompletedItems) == 0)
				{
					MessageBox.Show("You dont currently have any Items marked as needed. Mark the Items that you would like in your list and try again.", "Memorized Lists",
						MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}
				else if (comboBox1.SelectedValue != null && (int)comboBox1.SelectedValue > 0)
				{
					// Only a non-null, positive SelectedValue reaches here; any other selection
					// closes the form without an update.
					DialogResult result = MessageBox.Show("Are you sure you want to update the selected QuickList?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

					if (result == DialogResult.OK)
					{
						int quickListId = (int)comboBox1.SelectedValue;
						QuickLists qlists = GlobalSplashShopper.SplashDB.QuickLists;
						qlists.updateQuickList(quickListId);
					}
				}
				Close();
			}
		}

		private void menuCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
