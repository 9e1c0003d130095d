/*
 * Dialog that chooses which columns the parent's active list shows. The constructor copies each
 * ShowColumn flag of that list into a checkbox. It also labels the Store, Custom1 and Custom2
 * boxes with the list's own names. Any close not marked Cancel runs okForm from OnClosing. okForm
 * writes the flags back between beginEdit and endEdit, then has the parent rebuild its header and
 * both views. Cancel must set DialogResult before closing, or its changes would be applied too.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SplashShopper
{
	public class frmShowColumns : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuItem okMenu;
		private System.Windows.Forms.MenuItem cancelMenu;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.CheckBox chkStore;
		private System.Windows.Forms.CheckBox chkCategory;
		private System.Windows.Forms.CheckBox chkCustom1;
		private System.Windows.Forms.CheckBox chkCustom2;
		private System.Windows.Forms.CheckBox chkQty;
		private System.Windows.Forms.CheckBox chkUnits;
		private System.Windows.Forms.CheckBox chkPrice;
		private System.Windows.Forms.CheckBox chkCoupon;
		private System.Windows.Forms.CheckBox chkNote;
		// Parent reference
		frmShopper parent = null;
        // Active list
        List activeList = null;
		private System.ComponentModel.IContainer components = null;

		public frmShowColumns(frmShopper parent_)
		{
			InitializeComponent();

			parent = parent_;
            // The same List object is edited in okForm, so the flags loaded here are the ones
            // later overwritten.
            activeList = parent.SplashDB.ActiveList;

            // Names longer than 13 characters are cut to their first 13 plus "...". For example, a
            // 20-character store name shows as 16 characters. Names of 13 or fewer show unchanged.
            if (activeList.Store.Length > 13)
                chkStore.Text = activeList.Store.Substring(0, 13) + "...";
            else
                chkStore.Text = activeList.Store;

            if (activeList.Custom1.Length > 13)
                chkCustom1.Text = activeList.Custom1.Substring(0, 13) + "...";
            else
                chkCustom1.Text = activeList.Custom1;

            if (activeList.Custom2.Length > 13)
                chkCustom2.Text = activeList.Custom2.Substring(0, 13) + "...";
            else
                chkCustom2.Text = activeList.Custom2;

            chkStore.Checked = activeList.ShowColumnStore;
            chkCategory.Checked = activeList.ShowColumnCategory;
            chkCustom1.Checked = activeList.ShowColumnCustom1;
            chkCustom2.Checked = activeList.ShowColumnCustom2;
            chkQty.Checked = activeList.ShowColumnQty;
            chkUnits.Checked = activeList.ShowColumnUnits;
            chkPrice.Checked = activeList.ShowColumnPrice;
            chkCoupon.Checked = activeList.ShowColumnIsCoupon;
            chkNote.Checked = activeList.ShowColumnNote;

            chkStore.Focus();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.okMenu = new System.Windows.Forms.MenuItem();
			this.cancelMenu = new System.Windows.Forms.MenuItem();
			this.chkStore = new System.Windows.Forms.CheckBox();
			this.chkCategory = new System.Windows.Forms.CheckBox();
			this.chkCustom1 = new System.Windows.Forms.CheckBox();
			this.chkCustom2 = new System.Windows.Forms.CheckBox();
			this.chkQty = new System.Windows.Forms.CheckBox();
			this.chkUnits = new System.Windows.Forms.CheckBox();
			this.chkPrice = new System.Windows.Forms.CheckBox();
			this.chkCoupon = new System.Windows.Forms.CheckBox();
			this.chkNote = new System.Windows.Forms.CheckBox();
			this.mainMenu1.MenuItems.Add(this.okMenu);
			this.mainMenu1.MenuItems.Add(this.cancelMenu);
			// 
			// okMenu
			// 
			this.okMenu.Text = "Ok";
			this.okMenu.Click += new System.EventHandler(this.okMenu_Click);
			// 
			// cancelMenu
			// 
			this.cancelMenu.Text = "Cancel";
			this.cancelMenu.Click += new System.EventHandler(this.cancelMenu_Click);
			// 
			// chkStore
			// 
			this.chkStore.Location = new System.Drawing.Point(4, 10);
			this.chkStore.Size = new System.Drawing.Size(121, 20);
			this.chkStore.Text = "Store";
			// 
			// chkCategory
			// 
			this.chkCategory.Location = new System.Drawing.Point(4, 36);
			this.chkCategory.Size = new System.Drawing.Size(100, 20);
			this.chkCategory.Text = "Category";
			// 
			// chkCustom1
			// 
			this.chkCustom1.Location = new System.Drawing.Point(4, 62);
			this.chkCustom1.Size = new System.Drawing.Size(121, 20);
			this.chkCustom1.Text = "Custom 1";
			// 
			// chkCustom2
			// 
			this.chkCustom2.Location = new System.Drawing.Point(3, 88);
			this.chkCustom2.Size = new System.Drawing.Size(122, 20);
			this.chkCustom2.Text = "Custom 2";
			// 
			// chkQty
			// 
			this.chkQty.Location = new System.Drawing.Point(3, 114);
			this.chkQty.Size = new System.Drawing.Size(100, 20);
			this.chkQty.Text = "Quantity";
			// 
			// chkUnits
			// 
			this.chkUnits.Location = new System.Drawing.Point(121, 10);
			this.chkUnits.Size = new System.Drawing.Size(100, 20);
			this.chkUnits.Text = "Units";
			// 
			// chkPrice
			// 
			this.chkPrice.Location = new System.Drawing.Point(121, 36);
			this.chkPrice.Size = new System.Drawing.Size(100, 20);
			this.chkPrice.Text = "Price";
			// 
			// chkCoupon
			// 
			this.chkCoupon.Location = new System.Drawing.Point(121, 62);
			this.chkCoupon.Size = new System.Drawing.Size(100, 20);
			this.chkCoupon.Text = "Coupon";
			// 
			// chkNote
			// 
			this.chkNote.Location = new System.Drawing.Point(121, 88);
			this.chkNote.Size = new System.Drawing.Size(100, 20);
			this.chkNote.Text = "Note";
			// 
			// frmShowColumns
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.chkNote);
			this.Controls.Add(this.chkCoupon);
			this.Controls.Add(this.chkPrice);
			this.Controls.Add(this.chkUnits);
			this.Controls.Add(this.chkQty);
			this.Controls.Add(this.chkCustom2);
			this.Controls.Add(this.chkCustom1);
			this.Controls.Add(this.chkCategory);
			this.Controls.Add(this.chkStore);
			this.Menu = this.mainMenu1;
			this.Text = "Show Columns";

		}
		#endregion

		private void okMenu_Click(object sender, System.EventArgs e)
		{
			// DialogResult is left as it is, so OnClosing treats this as accepting and calls
			// okForm.
			Close();		
		}

		private void cancelMenu_Click(object sender, System.EventArgs e)
		{
			// Set before Close so OnClosing sees Cancel and returns without writing anything to
			// the list.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		public void okForm()
		{
			// Set column statuses
            activeList.beginEdit();

            activeList.ShowColumnStore = chkStore.Checked;
            activeList.ShowColumnCategory = chkCategory.Checked;
            activeList.ShowColumnCustom1 = chkCustom1.Checked;
            activeList.ShowColumnCustom2 = chkCustom2.Checked;
            activeList.ShowColumnQty = chkQty.Checked;
            activeList.ShowColumnUnits = chkUnits.Checked;
            activeList.ShowColumnPrice = chkPrice.Checked;
            activeList.ShowColumnIsCoupon = chkCoupon.Checked;
            activeList.ShowColumnNote = chkNote.Checked;

            activeList.endEdit();
            // Update all, needed views
            Cursor.Current = Cursors.WaitCursor;
            // The header and both views are rebuilt from the flags just written to activeList.
            parent.addHeader();
            parent.populateAllView();
            parent.populateNeededView();
            Cursor.Current = Cursors.Default;

			parent.isPrefs = false;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Every close without Cancel applies the checkboxes, including the Ok menu and any
			// close started outside this form.
			if ( DialogResult == DialogResult.Cancel)
				return;

			okForm();
			base.OnClosing (e);
		}


	}
}
