/*
 * Shows a small dialog that either adds a name to a Names collection or renames an existing entry.
 * The one-argument-text constructor is add mode, with StoreQuickCatname null; the constructor that
 * takes a string is rename mode and preselects that text. Ok trims the input and calls add, or
 * update with the old name's ID, handling DuplicateNameException. On success it keeps the new name
 * so the caller can read its ID through getNewID.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace ElleRa
{
	public class frmNewList : System.Windows.Forms.Form
	{
		private MenuItem menuOk;
		private MenuItem menuCancel;
		private Label lblName;
		private TextBox txtName;
		/// <summary>
		/// Original name in rename mode and null in add mode; it selects between add and update and
		/// decides how duplicates are handled.
		/// </summary>
		private string StoreQuickCatname;
		private Names names;
		/// <summary>
		/// Trimmed name kept after a successful Ok; null until then, which getNewID depends on.
		/// </summary>
		private string strNew;

		private MainMenu mainMenu1;
		public frmNewList(Names names_, int maxTextLen)
		{
			InitializeComponent();
			setFormControls();
			this.names = names_;
			this.StoreQuickCatname = null;
			// Overrides the designer's limit of 30.
			txtName.MaxLength = maxTextLen;

		}

		private void setFormControls()
		{			

			Rectangle rect = Screen.PrimaryScreen.WorkingArea;
			this.Size = new Size(rect.Width,rect.Height);
			Size s1 = lblName.Size;
			lblName.Size = new Size(rect.Width - 7,s1.Height);
			Size s2 = txtName.Size;
			txtName.Size = new Size(rect.Width - 7,s2.Height);

			

		}

		public frmNewList(Names names_, string str, int maxTextLen)
		{
			InitializeComponent();
			setFormControls();
			this.names = names_;
			txtName.Text = str;
			txtName.SelectionStart = 0;
			txtName.SelectionLength = txtName.Text.Length;
			StoreQuickCatname = str;
			txtName.MaxLength = maxTextLen;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuOk = new System.Windows.Forms.MenuItem();
			this.menuCancel = new System.Windows.Forms.MenuItem();
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.mainMenu1.MenuItems.Add(this.menuOk);
			this.mainMenu1.MenuItems.Add(this.menuCancel);
			this.menuOk.Text = "Ok";
			this.menuOk.Click += new System.EventHandler(this.menuOk_Click);

			this.menuCancel.Text = "Cancel";
			this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);
			this.lblName.Location = new System.Drawing.Point(3, 8);
			this.lblName.Size = new System.Drawing.Size(170, 22);
			this.lblName.Text = "Enter a new name:";
			this.txtName.Location = new System.Drawing.Point(3, 33);
			this.txtName.MaxLength = 30;
			this.txtName.Size = new System.Drawing.Size(170, 24);

			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Menu = this.mainMenu1;
			this.Text = "Edit Name";
			this.Deactivate += new System.EventHandler(this.frmNewList_Deactivate);
			this.Closed += new System.EventHandler(this.frmNewList_Closed);

		}
		#endregion


		private void menuCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void menuOk_Click(object sender, System.EventArgs e)
		{
			if(txtName.Text.Trim().CompareTo("") == 0)
			{
				MessageBox.Show("You must enter a name.", "Edit Item", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);				
				return;
			}

			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			try
			{
				if(StoreQuickCatname == null)
					this.names.add(txtName.Text.Trim());
				else
					this.names.update(this.names.getID(StoreQuickCatname),txtName.Text.Trim());
			}
			catch(DuplicateNameException)
			{
				Cursor.Current = System.Windows.Forms.Cursors.Default;
				string strError = "An item with that name already exists.";
				if(StoreQuickCatname == null)
				{
					// In add mode, a Names collection named "QuickList" offers to overwrite the
					// duplicate: OK updates the existing QuickList of that name and closes without
					// setting DialogResult to OK.
					if(this.names.Name.Equals("QuickList"))
					{
						DialogResult res = MessageBox.Show("An QuickList with that name already exist. Would you like to override it with this one ?",
							"Duplicate QuickList", 
							MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						if(res == DialogResult.OK)
						{
							int id = GlobalElleRa.sDB.QuickLists.getID(txtName.Text.Trim());
							GlobalElleRa.sDB.QuickLists.updateQuickList(id);
							Close();
						}
					}
					else
					{
						MessageBox.Show(strError, "Duplicate Name", 
							MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
					}

					// Reached in add mode whether or not the form was closed above; it selects the
					// name and leaves without the success path.
					txtName.SelectionStart = 0;
					txtName.SelectionLength = txtName.Text.Length;
					return;
				}
				else 
					if(!StoreQuickCatname.Equals(txtName.Text.Trim()))

				{
					// Only reached in rename mode when the new name differs from the original; a
					// duplicate error on an unchanged name continues to the success path.
					MessageBox.Show(strError, "Duplicate Name", 
						MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					txtName.SelectionStart = 0;
					txtName.SelectionLength = txtName.Text.Length;
					return;
				}
			}
			strNew = txtName.Text.Trim();
			DialogResult = DialogResult.OK;
			// Closes through the cancel handler after DialogResult is set; the cursor is reset
			// afterwards.
			menuCancel_Click(sender,e);
			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void frmNewList_Deactivate(object sender, System.EventArgs e)
		{
		}

		private void frmNewList_Closed(object sender, System.EventArgs e)
		{
		}
		public int getNewID()
		{ 
			// Gives a meaningful ID only after a successful Ok has set strNew.
			return names.getID(strNew);
		}

		
	}
}
