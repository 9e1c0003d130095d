/*
 * Dialog that collects one name for a Names collection. Depending on the static
 * frmEditNames.NAME_MODE flag, it either adds a new entry or renames the entry whose id is
 * selectedID. The constructor fills the text box according to that mode. The Ok menu trims the
 * text, rejects blanks, calls names.add or names.update, and closes when the change succeeds or
 * needs no write. A DuplicateNameException keeps the dialog open, except that a duplicate in a
 * collection named QuickList can instead overwrite the existing quick list through
 * GlobalSplashShopper.SplashDB.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
namespace SplashShopper
{
    public class frmNewName : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label lblEnterNewName;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuOk;
        private System.Windows.Forms.MenuItem menuCancel;
        private Names names = null;
        /// <summary>
        /// Id of the entry being renamed; it is only read in edit mode.
        /// </summary>
        private int selectedID = 0;
        private int maxTextLen = 31;
        public frmNewName(Names names_, int selectedID_, int maxTextLen_)
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.names = names_;
            this.maxTextLen = maxTextLen_;
            selectedID = selectedID_;
            // Set after InitializeComponent so the caller's limit replaces the designer's
            // MaxLength of 30.
            this.textBox1.MaxLength = maxTextLen;
            if (frmEditNames.NAME_MODE == frmEditNames.NAME_NEW)
            {
                this.textBox1.Text = "";
            }
            // Name is being edited
            else if (frmEditNames.NAME_MODE == frmEditNames.NAME_EDIT)
            {
                // Edit mode starts from the stored name, so pressing Ok without typing leaves the
                // entry unchanged.
                this.textBox1.Text = names.getName(selectedID);
            }
            this.textBox1.Focus();
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.lblEnterNewName = new System.Windows.Forms.Label();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuOk = new System.Windows.Forms.MenuItem();
            this.menuCancel = new System.Windows.Forms.MenuItem();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(4, 33);
            this.textBox1.MaxLength = 30;
            this.textBox1.Size = new System.Drawing.Size(233, 21);
            // 
            // lblEnterNewName
            // 
            this.lblEnterNewName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblEnterNewName.Location = new System.Drawing.Point(5, 7);
            this.lblEnterNewName.Size = new System.Drawing.Size(153, 20);
            this.lblEnterNewName.Text = "Enter a new name :";
            // 
            // mainMenu1
            // 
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
            // frmNewName
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.lblEnterNewName);
            this.Controls.Add(this.textBox1);
            this.Menu = this.mainMenu1;
            this.Text = "Edit Name";
        }
        private void menuOk_Click(object sender, System.EventArgs e)
        {
            // Name is being added
            string name = textBox1.Text.Trim();
            // Whitespace-only input trims to an empty string here and is refused without touching
            // names.
            if (name.Equals(""))
            {
                MessageBox.Show("You must enter in a name.", "Need Name", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                textBox1.Focus();
                return;
            }
            if (frmEditNames.NAME_MODE == frmEditNames.NAME_NEW)
            {
                try
                {
                    names.add(textBox1.Text.Trim());
                    Close();
                }
                catch (DuplicateNameException ex)
                {
                    // check for quicklist name overide
                    if (names.Name.Equals("QuickList"))
                    {
                        // Only a collection whose Name is QuickList offers the override. Yes looks
                        // up the existing quick list by the trimmed name and passes its id to
                        // updateQuickList; No leaves the dialog open for another name.
                        DialogResult result = MessageBox.Show("An QuickList with that name already exist. Would you like to override it with this one ?", "Duplicate QuickList", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        if (result == DialogResult.Yes)
                        {
                            int id = GlobalSplashShopper.SplashDB.QuickLists.getID(textBox1.Text.Trim());
                            GlobalSplashShopper.SplashDB.QuickLists.updateQuickList(id); ;
                            Close();
                        }
                        textBox1.Focus();
                    }
                    else
                    {
                        MessageBox.Show(ex.Message, "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        textBox1.Focus();
                    }
                }
            }
            // Name is being edited
            else if (frmEditNames.NAME_MODE == frmEditNames.NAME_EDIT)
            {
                try
                {
                    // An unchanged name closes the dialog without calling update, so names.update
                    // only ever receives a name that differs from the stored one.
                    if (!names.getName(selectedID).Equals(textBox1.Text.Trim()))
                    {
                        names.update(selectedID, textBox1.Text.Trim());
                        Close();
                    }
                    else
                    {
                        Close();
                    }
                }
                catch (DuplicateNameException ex)
                {
                    MessageBox.Show(ex.Message, "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    textBox1.Focus();
                }
            }
        }
        private void menuCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
