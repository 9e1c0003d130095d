/*
 * Lets the user pick which columns of the active shopping list are shown, using one checkbox per
 * column. The constructor builds the designer layout, then widens and re-places the checkboxes for
 * the current screen, copies the list's own Store and custom column captions onto their boxes, and
 * ticks each box from the list's saved ShowColumn flags. Ok writes every box back to the active
 * list inside a beginEdit/endEdit pair and closes the form. Cancel closes it without writing
 * anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SplashShopper
{
    /// <summary>
    /// Summary description for frmColumns.
    /// </summary>
    public class frmColumns : System.Windows.Forms.Form
    {
        /// <summary>
        /// One checkbox per optional list column; the designer's fixed sizes and positions are
        /// overridden in setFormControls.
        /// </summary>
        private System.Windows.Forms.CheckBox chbStore;
        private System.Windows.Forms.CheckBox chbCategory;
        private System.Windows.Forms.CheckBox chbCustom1;
        private System.Windows.Forms.CheckBox chbCustom2;
        private System.Windows.Forms.CheckBox chbQuantity;
        private System.Windows.Forms.CheckBox chbUnits;
        private System.Windows.Forms.CheckBox chbPrice;
        private System.Windows.Forms.CheckBox chbCoupon;
        private System.Windows.Forms.MenuItem menuOk;
        private System.Windows.Forms.MenuItem menuCancel;
        private System.Windows.Forms.CheckBox chbNote;
        private System.Windows.Forms.MainMenu mainMenu1;

        public frmColumns()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Layout runs after InitializeComponent because it reads the designer-set sizes and
            // locations it replaces.
            setFormControls();
            changeNames();
            // Captions and checked states come from GlobalSplashShopper.sDB.ActiveList, so an
            // active list must exist before this form is created.
            loadColumnPreferences();

        }

        /// <summary>
        /// Set the location of the form controls for the given screen resolution
        /// </summary>
        private void setFormControls()
        {
            // Sizes are taken from the primary screen's working area, not from the form's client
            // size, so the two columns split the usable screen width.
            Rectangle workingRectangle = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;

            Size controlSize = chbStore.Size;

            // Each box gets half the width minus a 10-pixel gap and keeps its designer height; on
            // a 240-pixel-wide working area every box becomes 110 wide.
            chbStore.Size = new Size((workingRectangle.Width / 2 - 10), controlSize.Height);
            chbCategory.Size = chbStore.Size;
            chbCustom1.Size = chbStore.Size;
            chbCustom2.Size = chbStore.Size;
            chbQuantity.Size = chbStore.Size;
            chbUnits.Size = chbStore.Size;
            chbPrice.Size = chbStore.Size;
            chbCoupon.Size = chbStore.Size;
            chbNote.Size = chbStore.Size;

            // Only the X of the right-hand boxes (Units, Coupon, Price, Note) changes, to half the
            // width plus 5, for example 125 on a 240-pixel area; each keeps its designer Y row.
            Point controlPoint = chbUnits.Location;

            chbUnits.Location = new Point((workingRectangle.Width / 2 + 5), controlPoint.Y);

            controlPoint = chbCoupon.Location;

            chbCoupon.Location = new Point((workingRectangle.Width / 2 + 5), controlPoint.Y);

            controlPoint = chbPrice.Location;

            chbPrice.Location = new Point((workingRectangle.Width / 2 + 5), controlPoint.Y);

            controlPoint = chbNote.Location;
            chbNote.Location = new Point((workingRectangle.Width / 2 + 5), controlPoint.Y);

        }

        /// <summary>
        /// Set the Store, Custom Column 1 and Custom Column 2
        /// captions from the active list.
        /// </summary>
        private void changeNames()
        {
            // The Store and two custom columns can be renamed per list, so their boxes show the
            // list's current captions instead of the designer text.
            chbStore.Text = GlobalSplashShopper.sDB.ActiveList.Store;
            chbCustom1.Text = GlobalSplashShopper.sDB.ActiveList.Custom1;
            chbCustom2.Text = GlobalSplashShopper.sDB.ActiveList.Custom2;

        }

        /// <summary>
        /// This method is used to diplay the column
        /// preferences of the active list in the form.
        /// </summary>
        private void loadColumnPreferences()
        {
            // Same nine flags, in a different order, that saveColumnPreferences writes back.
            List activeList = GlobalSplashShopper.sDB.ActiveList;

            chbCategory.Checked = activeList.ShowColumnCategory;
            chbCoupon.Checked = activeList.ShowColumnIsCoupon;
            chbCustom1.Checked = activeList.ShowColumnCustom1;
            chbCustom2.Checked = activeList.ShowColumnCustom2;
            chbNote.Checked = activeList.ShowColumnNote;
            chbPrice.Checked = activeList.ShowColumnPrice;
            chbQuantity.Checked = activeList.ShowColumnQty;
            chbStore.Checked = activeList.ShowColumnStore;
            chbUnits.Checked = activeList.ShowColumnUnits;

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do
        /// not modify the contents
        /// of this method with the
        /// code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuOk = new System.Windows.Forms.MenuItem();
            this.menuCancel = new System.Windows.Forms.MenuItem();
            this.chbStore = new System.Windows.Forms.CheckBox();
            this.chbCategory = new System.Windows.Forms.CheckBox();
            this.chbCustom1 = new System.Windows.Forms.CheckBox();
            this.chbCustom2 = new System.Windows.Forms.CheckBox();
            this.chbQuantity = new System.Windows.Forms.CheckBox();
            this.chbUnits = new System.Windows.Forms.CheckBox();
            this.chbPrice = new System.Windows.Forms.CheckBox();
            this.chbCoupon = new System.Windows.Forms.CheckBox();
            this.chbNote = new System.Windows.Forms.CheckBox();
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
            // chbStore
            // 
            this.chbStore.Location = new System.Drawing.Point(10, 15);
            this.chbStore.Size = new System.Drawing.Size(83, 22);
            this.chbStore.Text = "Store";
            // 
            // chbCategory
            // 
            this.chbCategory.Location = new System.Drawing.Point(10, 43);
            this.chbCategory.Size = new System.Drawing.Size(80, 22);
            this.chbCategory.Text = "Category";
            // 
            // chbCustom1
            // 
            this.chbCustom1.Location = new System.Drawing.Point(10, 71);
            this.chbCustom1.Size = new System.Drawing.Size(80, 22);
            this.chbCustom1.Text = "Custom 1";
            // 
            // chbCustom2
            // 
            this.chbCustom2.Location = new System.Drawing.Point(10, 99);
            this.chbCustom2.Size = new System.Drawing.Size(80, 22);
            this.chbCustom2.Text = "Custom 2";
            // 
            // chbQuantity
            // 
            this.chbQuantity.Location = new System.Drawing.Point(10, 127);
            this.chbQuantity.Size = new System.Drawing.Size(80, 22);
            this.chbQuantity.Text = "Quantity";
            // 
            // chbUnits
            // 
            this.chbUnits.Location = new System.Drawing.Point(96, 15);
            this.chbUnits.Size = new System.Drawing.Size(68, 22);
            this.chbUnits.Text = "Units";
            // 
            // chbPrice
            // 
            this.chbPrice.Location = new System.Drawing.Point(96, 43);
            this.chbPrice.Size = new System.Drawing.Size(68, 22);
            this.chbPrice.Text = "Price";
            // 
            // chbCoupon
            // 
            this.chbCoupon.Location = new System.Drawing.Point(96, 71);
            this.chbCoupon.Size = new System.Drawing.Size(68, 22);
            this.chbCoupon.Text = "Coupon";
            // 
            // chbNote
            // 
            this.chbNote.Location = new System.Drawing.Point(96, 99);
            this.chbNote.Size = new System.Drawing.Size(68, 22);
            this.chbNote.Text = "Note";
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.chbStore);
            this.Controls.Add(this.chbCategory);
            this.Controls.Add(this.chbCustom1);
            this.Controls.Add(this.chbCustom2);
            this.Controls.Add(this.chbQuantity);
            this.Controls.Add(this.chbUnits);
            this.Controls.Add(this.chbPrice);
            this.Controls.Add(this.chbCoupon);
            this.Controls.Add(this.chbNote);
            this.Menu = this.mainMenu1;
            this.Text = "Show Columns";
            this.Deactivate += new System.EventHandler(this.frmColumns_Deactivate);
            this.Closed += new System.EventHandler(this.frmColumns_Closed);

        }
        #endregion

        /// <summary>
        /// Saves first and then reuses the Cancel handler to close, so Ok and Cancel share one
        /// closing path.
        /// </summary>
        private void menuOk_Click(object sender, System.EventArgs e)
        {
            saveColumnPreferences();
            menuCancel_Click(sender, e);
        }

        private void saveColumnPreferences()
        {
            List activeList = GlobalSplashShopper.sDB.ActiveList;
            // All nine flag changes are made between beginEdit and endEdit on the active list, so
            // the list sees them as one edit.
            activeList.beginEdit();
            activeList.ShowColumnCategory = chbCategory.Checked;
            activeList.ShowColumnCustom1 = chbCustom1.Checked;
            activeList.ShowColumnCustom2 = chbCustom2.Checked;
            activeList.ShowColumnIsCoupon = chbCoupon.Checked;
            activeList.ShowColumnNote = chbNote.Checked;
            activeList.ShowColumnPrice = chbPrice.Checked;
            activeList.ShowColumnQty = chbQuantity.Checked;
            activeList.ShowColumnStore = chbStore.Checked;
            activeList.ShowColumnUnits = chbUnits.Checked;
            activeList.endEdit();
        }

        /// <summary>
        /// Closes without touching the list, so checkbox changes made since loading are dropped.
        /// </summary>
        private void menuCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void frmColumns_Deactivate(object sender, System.EventArgs e)
        {

        }

        private void frmColumns_Closed(object sender, System.EventArgs e)
        {

        }

    }
}
