/*
 * Edits either one Names collection or the Lists collection, and the constructor used decides
 * which: a non-null lists means list mode. Each command either opens its dialog modally or deletes
 * at once. Afterwards the box is refilled from the collection, so it shows exactly what the
 * collection now holds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SplashShopper
{
	/// <summary>
	/// Lists the names of one collection (stores, categories, units, custom fields, quick lists)
	/// or the lists themselves, and adds, renames and deletes them. Names go through frmNewName,
	/// lists through frmListInfo. Callers append what is edited to the title.
	/// </summary>
	public class frmEditNames : System.Windows.Forms.Form
	{
		/// <summary>
		/// Static, so every name dialog shares one value; New and Edit set it just before they open
		/// frmNewName.
		/// </summary>
		public static int NAME_EDIT	= 0;
		public static int NAME_NEW	= 1;
		public static int NAME_MODE	= NAME_NEW;

		private System.Windows.Forms.ListBox listNames;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuDone;
		private System.Windows.Forms.MenuItem menuOptions;
		private System.Windows.Forms.MenuItem menuNew;
		private System.Windows.Forms.MenuItem menuEdit;
		private System.Windows.Forms.MenuItem menuDelete;

		private Names names = null;
		private Lists lists = null;
		/// <summary>
		/// Only passed on to frmNewName; the Lists constructor leaves it at 31.
		/// </summary>
		private int maxTextLen = 31;

		public frmEditNames(Names names_, int maxTextLen_)
		{
			InitializeComponent();
			names = names_;
			maxTextLen = maxTextLen_;
			populateNames();
		}

		public frmEditNames(Lists lists_)
		{
			InitializeComponent();
			lists = lists_;
			populateNames();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuDone = new System.Windows.Forms.MenuItem();
			this.menuOptions = new System.Windows.Forms.MenuItem();
			this.menuNew = new System.Windows.Forms.MenuItem();
			this.menuEdit = new System.Windows.Forms.MenuItem();
			this.menuDelete = new System.Windows.Forms.MenuItem();
			this.listNames = new System.Windows.Forms.ListBox();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuDone);
			this.mainMenu1.MenuItems.Add(this.menuOptions);
			// 
			// menuDone
			// 
			this.menuDone.Text = "Done";
			this.menuDone.Click += new System.EventHandler(this.menuDone_Click);
			// 
			// menuOptions
			// 
			this.menuOptions.MenuItems.Add(this.menuNew);
			this.menuOptions.MenuItems.Add(this.menuEdit);
			this.menuOptions.MenuItems.Add(this.menuDelete);
			this.menuOptions.Text = "Options";
			// 
			// menuNew
			// 
			this.menuNew.Text = "New";
			this.menuNew.Click += new System.EventHandler(this.menuNew_Click);
			// 
			// menuEdit
			// 
			this.menuEdit.Text = "Edit";
			this.menuEdit.Click += new System.EventHandler(this.menuEdit_Click);
			// 
			// menuDelete
			// 
			this.menuDelete.Text = "Delete";
			this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
			// 
			// listNames
			// 
			this.listNames.Location = new System.Drawing.Point(4, 4);
			this.listNames.Size = new System.Drawing.Size(232, 254);
			// 
			// frmEditNames
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.listNames);
			this.Menu = this.mainMenu1;
			this.Text = "Edit";

		}
		#endregion

		/// <summary>
		/// Row i of the box is row i of the view, which already hides reserved and deleted rows.
		/// </summary>
		private void populateNames()
		{
			listNames.Items.Clear();
			if (lists != null)
			{
				for (int i = 0; i < lists.count; i++)
				{
					listNames.Items.Add(lists.getItem(i).Name);
				}
			}
			else
			{
				for (int i = 0; i < names.count; i++)
				{
					listNames.Items.Add(names[i]);
				}
			}
		}

		private void menuNew_Click(object sender, System.EventArgs e)
		{
			if (lists != null)
			{
				// The list dialog gets null for a new list, and its static mode flag is set before
				// it opens, the same way NAME_MODE is.
				frmListOfLists.listMode = frmListOfLists.NEW_LIST;
				new frmListInfo(null).ShowDialog();
			}
			else
			{
				NAME_MODE = NAME_NEW;
				// An ID of 0 goes with NAME_NEW; Edit passes the selected name's ID instead.
				new frmNewName(names, 0, maxTextLen).ShowDialog();
			}
			populateNames();
		}

		private void menuEdit_Click(object sender, System.EventArgs e)
		{
			// With nothing selected the index is -1, and the command does nothing.
			int index = listNames.SelectedIndex;
			if (index < 0)
			{
				return;
			}
			if (lists != null)
			{
				frmListOfLists.listMode = frmListOfLists.EDIT_LIST;
				new frmListInfo(lists.getItem(index)).ShowDialog();
			}
			else
			{
				NAME_MODE = NAME_EDIT;
				// The box row gives only the name, and getID turns that name back into the ID the
				// dialog works on.
				new frmNewName(names, names.getID(names[index]), maxTextLen).ShowDialog();
			}
			populateNames();
		}

		private void menuDelete_Click(object sender, System.EventArgs e)
		{
			int index = listNames.SelectedIndex;
			if (index < 0)
			{
				return;
			}
			if (lists != null)
			{
				// The list is deleted at once, with no confirmation.
				lists.getItem(index).delete();
			}
			else
			{
				names.delete(names.getID(names[index]));
			}
			populateNames();
		}

		private void menuDone_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
