/*
 * Preferences dialog that edits six display and item flags on the parent frmShopper's activeList.
 * The constructor copies each flag into a check box. Closing the form runs okForm through
 * OnClosing unless Cancel has set DialogResult first. okForm writes the boxes back between
 * beginEdit and endEdit and, after each related flag, has the parent or the database apply it:
 * clearing completed needed items, re-sorting, refreshing totals, then repopulating both views.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace SplashShopper
{
    /// <summary>
    /// Summary description for preferences.
    /// </summary>
    public class frmPreferences : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MenuItem okMenu;
        private System.Windows.Forms.MenuItem cancelMenu;
        private Button btnTips;

        private MainMenu mainMenu1;
        private CheckBox chkPref1;
        private CheckBox chkPref2;
        private CheckBox chkPref3;
        private CheckBox chkPref4;
        private CheckBox chkPref5;
        private CheckBox chkPref6;
        /// <summary>
        /// Owning shopper form; its activeList is read once in the constructor, and its views are
        /// refreshed by okForm.
        /// </summary>
        private frmShopper parent = null;
        private List activeList = null;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmPreferences(frmShopper parent_)
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.parent = parent_;
            // The list is captured here, so the dialog edits whichever list was active when it
            // opened.
            activeList = parent.activeList;
            chkPref1.Checked = activeList.ShowCompletedItemsInNeedview;
            chkPref2.Checked = activeList.SortCompletedItemsAtBottom;
            chkPref3.Checked = activeList.ShowDecimalsInPriceColumn;
            chkPref4.Checked = activeList.ShowTotal;
            chkPref5.Checked = activeList.MarkEditedItemsAsNeeded;
            chkPref6.Checked = activeList.MarkNewItemsAsTaxable;
            chkPref1.Focus();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.okMenu = new System.Windows.Forms.MenuItem();
            this.cancelMenu = new System.Windows.Forms.MenuItem();
            this.chkPref1 = new System.Windows.Forms.CheckBox();
            this.chkPref2 = new System.Windows.Forms.CheckBox();
            this.chkPref3 = new System.Windows.Forms.CheckBox();
            this.chkPref4 = new System.Windows.Forms.CheckBox();
            this.chkPref5 = new System.Windows.Forms.CheckBox();
            this.chkPref6 = new System.Windows.Forms.CheckBox();
            this.btnTips = new System.Windows.Forms.Button();
            // 
            // mainMenu1
            // 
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
            // chkPref1
            // 
            this.chkPref1.Location = new System.Drawing.Point(4, 27);
            this.chkPref1.Size = new System.Drawing.Size(207, 20);
            this.chkPref1.Text = "Show Completed in Need View";
            // 
            // chkPref2
            // 
            this.chkPref2.Location = new System.Drawing.Point(3, 49);
            this.chkPref2.Size = new System.Drawing.Size(208, 20);
            this.chkPref2.Text = "Sort Completed Items at Bottom";
            // 
            // chkPref3
            // 
            this.chkPref3.Location = new System.Drawing.Point(4, 72);
            this.chkPref3.Size = new System.Drawing.Size(207, 20);
            this.chkPref3.Text = "Show Decimals in Price Column";
            // 
            // chkPref4
            // 
            this.chkPref4.Location = new System.Drawing.Point(4, 95);
            this.chkPref4.Size = new System.Drawing.Size(105, 20);
            this.chkPref4.Text = "Show Total";
            // 
            // chkPref5
            // 
            this.chkPref5.Location = new System.Drawing.Point(4, 117);
            this.chkPref5.Size = new System.Drawing.Size(195, 20);
            this.chkPref5.Text = "Mark Edited Items as Needed";
            // 
            // chkPref6
            // 
            this.chkPref6.Location = new System.Drawing.Point(4, 141);
            this.chkPref6.Size = new System.Drawing.Size(183, 20);
            this.chkPref6.Text = "Mark New Items as Taxable";
            // 
            // btnTips
            // 
            this.btnTips.Location = new System.Drawing.Point(4, 4);
            this.btnTips.Size = new System.Drawing.Size(22, 20);
            this.btnTips.Text = " ?";
            this.btnTips.Click += new System.EventHandler(this.btnTips_Click);
            // 
            // frmPreferences
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnTips);
            this.Controls.Add(this.chkPref6);
            this.Controls.Add(this.chkPref5);
            this.Controls.Add(this.chkPref4);
            this.Controls.Add(this.chkPref3);
            this.Controls.Add(this.chkPref2);
            this.Controls.Add(this.chkPref1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "Preferences";
        }
        #endregion


        // clean comped from needview
        public void removeCompletedItems()
        {
            // Completed items are cleared from the needed items only when the flag to show them is
            // off; otherwise they remain in the need view.
            if (!activeList.ShowCompletedItemsInNeedview)
            {
                GlobalSplashShopper.SplashDB.NeededItems.clearCompleted();
            }
        }

        public void showHideTotal()
        {
            // Refreshes the parent's total tab and the totals for all and needed items so a
            // changed ShowTotal takes effect.
            parent.displayTotalTab();
            parent.showAllTotal();
            parent.showNeededTotal();
        }

        private void btnTips_Click(object sender, EventArgs e)
        {
            // Opens a modal help dialog describing each of the six preferences.
            frmTips f = new frmTips("Show Completed in Need View - Select this option if you wish to show completed Items in the Need View. Note: If you select this option, you must manually clear the completed Items from the Need View by selecting Clear Completed from the Options Menu. Otherwise, Items are automatically cleared from the Need View when you check them off as completed. \r\n\r\n Sort Completed Items at Bottom - Select this option if you wish to sort completed Items at the bottom of the Need View. Note: You must be showing Completed Items in Need View (see above) for this option to work. \r\n\r\n Show Decimals in Price Column - Deselecting this option will hide the decimal display in the price column, thereby reducing the size of the price column in List View. Note: the actual price is still used to calculate the Total, even when the decimals are hidden. \r\n\r\n Show Total - Displayes the Total of the currently displayed Items. The Total calculates Units * Price for each Item. \r\n\r\n Mark Edited Items as Needed - If this option is selected, any Items you edit in Item Details will be marked as Needed. \r\n\r\n Mark New Items as Taxable - If this option is selected, any new Items you create will have the \"Tax\" checkbox pre-selected in Item Details.");
            f.ShowDialog();
        }

        private void cancelMenu_Click(object sender, System.EventArgs e)
        {
            // Marking the result as Cancel is what lets OnClosing skip okForm.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void okMenu_Click(object sender, System.EventArgs e)
        {
            // Ok only closes the form; the settings are saved by OnClosing.
            Close();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Any close whose DialogResult is not Cancel, including one not started from the menu,
            // applies the settings.
            if (DialogResult == DialogResult.Cancel)
            {
                return;
            }
            okForm();
            base.OnClosing(e);
        }
		
		public void okForm()
		{
			// Each flag is written before the call that follows it; removeCompletedItems reads
			// ShowCompletedItemsInNeedview, and setSortNeeded and showHideTotal come after the
			// sort and total flags are set.
			activeList.beginEdit();
			activeList.ShowCompletedItemsInNeedview = chkPref1.Checked;
			removeCompletedItems();
			activeList.SortCompletedItemsAtBottom = chkPref2.Checked;
			parent.setSortNeeded();
			activeList.ShowDecimalsInPriceColumn = chkPref3.Checked;
			activeList.ShowTotal = chkPref4.Checked;
			showHideTotal();
			activeList.MarkEditedItemsAsNeeded = chkPref5.Checked;
			activeList.MarkNewItemsAsTaxable = chkPref6.Checked;
			// The wait cursor is shown while endEdit commits the changes and both views are
			// rebuilt.
			Cursor.Current = Cursors.WaitCursor;
			activeList.endEdit();
			parent.populateAllView();
			parent.populateNeededView();
			Cursor.Current = Cursors.Default;
			// Clears the parent's isPrefs flag once the settings have been applied.
			parent.isPrefs = false;
		}

    }
}
