/*
 * Lets the user pick up to eight stores, each in a delayed-notification combo box, placed on a
 * panel twice the screen's height. Focusing one of the first four combos scrolls the panel to the
 * top, and focusing one of the last four scrolls it to the bottom. A caller can preselect values
 * from list view items and later read the choices back as list view items. EnableEventHandler on
 * every combo is switched on at Load, off when the form is deactivated, and back on when it is
 * activated again after Load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace SplashShopper
{
	public class frmMultipleStore : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuItem menuOk;
		private System.Windows.Forms.MenuItem menuOptions;
		private System.Windows.Forms.MenuItem menuCancel;
		private System.Windows.Forms.MenuItem menuClear;
		/// <summary>
		/// The length of eight is fixed, and every loop in the form assumes it.
		/// </summary>
		private TimerCombo[] cmbStore;
		private SplashShopperDataBase sDB;
		private System.Windows.Forms.Panel pnlStores;
		private System.Windows.Forms.VScrollBar vScrollBar1;
		/// <summary>
		/// Set by Load so that Activated turns handlers back on only once Load has run.
		/// </summary>
		private bool loadFirst;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MainMenu mainMenu1;

		public frmMultipleStore()
		{
			InitializeComponent();
			sDB = GlobalSplashShopper.sDB;
			loadFirst = false;

			setCombo();
			setFormControls();
		}

		/// <summary>
		/// Each item's fourth subitem holds a store value as text, in the layout setListViewItem
		/// produces; index_ chooses the combo that gets focus.
		/// </summary>
		public frmMultipleStore(ListView.ListViewItemCollection lv, int index_)
		{
			InitializeComponent();
			sDB = GlobalSplashShopper.sDB;
			setCombo();
			loadFirst = false;

			// This indexes into cmbStore, so it must run after setCombo has created the combos.
			setFocusListView(lv, index_ );
			setFormControls();
		}
		private void setFocusListView(ListView.ListViewItemCollection lv, int index )
		{
			for( int i = 0; i < lv.Count; i++)
				cmbStore[i].SelectedValue = Convert.ToInt32( lv[i].SubItems[3].Text );

			// Focus takes no effect before the form shows; the active control gets it then.
			this.ActiveControl = cmbStore[index];
		}

		private void setFormControls()
		{
			Rectangle r = Screen.PrimaryScreen.WorkingArea;		
			
			// Twice the working-area height gives room for all eight combos; scrolling is done by
			// moving the panel's Top.
			pnlStores.Size = new System.Drawing.Size( r.Width, r.Height*2 );

			Size scrollSize = vScrollBar1.Size;
			vScrollBar1.Size = new System.Drawing.Size( scrollSize.Width, pnlStores.Size.Height);

			Point p = vScrollBar1.Location;
			// Pins the scroll bar to the right edge of the working area.
			vScrollBar1.Location = new Point(r.Width - vScrollBar1.Size.Width,p.Y);
		}

		private void setCombo()
		{
			cmbStore = new TimerCombo[8];
			// Combos are stacked 30 pixels apart starting at y=3, so the fifth sits at 3 + 4*30 =
			// 123.
			int top = 3;

			Rectangle r = Screen.PrimaryScreen.WorkingArea;

			for( int i = 0; i < 8; i ++)
			{
				cmbStore[i] = new TimerCombo( false, true, false, true, false, sDB.ActiveList.Store, sDB.Stores, GlobalSplashShopper.maxStoreLen);

				cmbStore[i].Location = new System.Drawing.Point(3, top );
				top += 30;
				// Leaves room for the scroll bar and a 7-pixel margin.
				cmbStore[i].Size = new System.Drawing.Size(r.Width - vScrollBar1.Width - 7, 24);
				pnlStores.Controls.Add( cmbStore[i]);

				// The focus handler chosen here decides which half of the panel scrolls into view.
				if( i < 4 )
                    cmbStore[i].GotFocus += new System.EventHandler( this.frmMultipleStore_GotFocus );
				else
					cmbStore[i].GotFocus += new System.EventHandler( this.frmMultipleStore_GotFocus1 );

				// 0 means no store; setListViewItem skips any value that is not above zero.
				cmbStore[i].SelectedValue = 0;
			}
		}

		/// <summary>
		/// Returns one item per combo whose value is above zero, or null when there are none. The
		/// combo's text goes in the item text, then two empty subitems, then the value as text,
		/// matching what the constructor reads back from the fourth subitem.
		/// </summary>
		public ListViewItem[] setListViewItem()
		{
			// count number of lvis.
			int ctr = 0;
			// The first pass only counts matches, so the array can be sized exactly before the
			// second pass fills it.
			for( int i = 0; i < 8; i ++)
				if( cmbStore[i].SelectedIndex != -1 || cmbStore[i].SelectedValue != null )
					if( (int)cmbStore[i].SelectedValue > 0 )
						ctr ++;

			ListViewItem[] lvi;
			if( ctr > 0)
				lvi = new ListViewItem[ctr];
			else
				return null;

			int j = 0;
			// load lvi from combo.
			for( int i = 0; i < 8; i ++)
				if( cmbStore[i].SelectedIndex != -1 || cmbStore[i].SelectedValue != null )
					if( (int)cmbStore[i].SelectedValue > 0 )
					{
						lvi[j] = new ListViewItem();
						lvi[j].Text = cmbStore[i].Text;
						lvi[j].SubItems.Add("");
						lvi[j].SubItems.Add("");
						lvi[j].SubItems.Add("" + cmbStore[i].SelectedValue);
						j++;
					}

			return lvi;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void frmMultipleStore_GotFocus(object sender, System.EventArgs e)
		{
			if( pnlStores.Top != 0)
			{
				pnlStores.Top = 0;
				vScrollBar1.Value = vScrollBar1.Minimum;
			}
		}

		private void frmMultipleStore_GotFocus1(object sender, System.EventArgs e)
		{
			// With the fifth combo at y=123, Top becomes -118, which brings combos five to eight
			// into view.
			if( pnlStores.Top != -cmbStore[4].Location.Y + 5)
			{
				pnlStores.Top = -cmbStore[4].Location.Y + 5;
				vScrollBar1.Value = vScrollBar1.Maximum;
			}
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuOk = new System.Windows.Forms.MenuItem();
			this.menuOptions = new System.Windows.Forms.MenuItem();
			this.menuCancel = new System.Windows.Forms.MenuItem();
			this.menuClear = new System.Windows.Forms.MenuItem();
			this.pnlStores = new System.Windows.Forms.Panel();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuOk);
			this.mainMenu1.MenuItems.Add(this.menuOptions);
			// 
			// menuOk
			// 
			this.menuOk.Text = "Ok";
			this.menuOk.Click += new System.EventHandler(this.menuOk_Click);
			// 
			// menuOptions
			// 
			this.menuOptions.MenuItems.Add(this.menuClear);
			this.menuOptions.MenuItems.Add(this.menuItem1);
			this.menuOptions.MenuItems.Add(this.menuCancel);
			this.menuOptions.Text = "Options";
			// 
			// menuCancel
			// 
			this.menuCancel.Text = "Cancel";
			this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);
			// 
			// menuClear
			// 
			this.menuClear.Text = "Clear";
			this.menuClear.Click += new System.EventHandler(this.menuClear_Click);
			// 
			// pnlStores
			// 
			this.pnlStores.Controls.Add(this.vScrollBar1);
			this.pnlStores.Location = new System.Drawing.Point(0, 0);
			this.pnlStores.Size = new System.Drawing.Size(176, 253);
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Location = new System.Drawing.Point(170, 0);
			this.vScrollBar1.Size = new System.Drawing.Size(6, 253);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Delete";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// frmMultipleStore
			// 
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.pnlStores);
			this.Menu = this.mainMenu1;
			this.Text = "frmMultipleStore";
			this.Deactivate += new System.EventHandler(this.frmMultipleStore_Deactivate);
			this.Activated += new System.EventHandler(this.frmMultipleStore_Activated);
			this.Load += new System.EventHandler(this.frmMultipleStore_Load);

		}

		private void menuCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void menuClear_Click(object sender, System.EventArgs e)
		{
			DialogResult dr;
			
			dr = MessageBox.Show("Are you sure you want to clear?", "Clear Multiple", MessageBoxButtons.YesNo,
				MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 );

			if( dr == DialogResult.Yes )
			{
				for( int i = 0; i < 8; i ++)
				{
                    cmbStore[i].EnableEventHandler = false;
					// 0 puts each combo back to no store.
					cmbStore[i].SelectedValue = 0;
	                cmbStore[i].EnableEventHandler = true;
				}
			}
			return;
		}

		private void menuOk_Click(object sender, System.EventArgs e)
		{
			// The OK result lets the caller tell a confirmed close from Cancel, which closes
			// without setting a result.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#region Form Events
		private void frmMultipleStore_Load(object sender, System.EventArgs e)
		{
			for( int i = 0; i < 8; i++)
			{
				cmbStore[i].EnableEventHandler = true;
			}
			loadFirst = true;
		}

		/// <summary>
		/// Handlers stay off while another window is active.
		/// </summary>
		private void frmMultipleStore_Deactivate(object sender, System.EventArgs e)
		{
			for( int i = 0; i < 8; i++)
			{
				cmbStore[i].EnableEventHandler = false;
			}
		}

		private void frmMultipleStore_Activated(object sender, System.EventArgs e)
		{
			if( loadFirst)
			{
				for( int i = 0; i < 8; i++)
				{
					cmbStore[i].EnableEventHandler = true;
				}
			}
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			DialogResult dr;
			
			dr = MessageBox.Show("Are you sure you want to delete this multiple record?", "Delete Record", MessageBoxButtons.YesNo,
				MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 );

			if( dr == DialogResult.Yes )
			{
				for( int i = 0; i < 8; i ++)
				{
					// Only the combo that has focus is reset; if none has focus, nothing changes.
					if( cmbStore[i].Focused)
					{
						cmbStore[i].EnableEventHandler = false;
						cmbStore[i].SelectedValue = 0;
						cmbStore[i].EnableEventHandler = true;

						return;
					}
				}

			}
			return;
		}
		#endregion

	}
}
