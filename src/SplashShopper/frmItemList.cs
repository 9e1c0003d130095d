/*
 * Shows one shopping list's items in two list views that share the same screen area: all items,
 * and needed items with check boxes. A menu item toggles between them. Rows are built from the
 * database's AllItems and NeededItems collections, filtered by the store and category combos and
 * ordered through reSort, and a row's index is the index passed back to getItem, so handlers map a
 * row to its item by position. Modal dialogs edit items, lists, columns and quick lists;
 * viewChanged handlers set change flags meanwhile, the caller reads them afterwards to decide
 * whether to refilter or reload, and setBooleans clears them. The Load handler fixes the setup
 * order (layout, filters, headers that set visCol, sort, fill, then the combo handlers), and
 * received data in receivedData can create or replace a list or mark items needed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Reflection;

namespace SplashShopper
{
	/// <summary>
	/// Summary description for frmItemList.
	/// </summary>
	public class frmItemList : System.Windows.Forms.Form
	{
		/// <summary>
		/// Switches between the two views; its text names the view a click will show, "Need" while
		/// the all view is visible and "All" while the need view is.
		/// </summary>
		private System.Windows.Forms.MenuItem menuToggle;
		/// <summary>
		/// Shows every item of the active list; a needed or completed item carries the list icon
		/// rather than a check box.
		/// </summary>
		private System.Windows.Forms.ListView lvAll;
		/// <summary>
		/// Shows the needed items with check boxes; it starts hidden and takes the same bounds as
		/// lvAll, so only one of the two is seen at a time.
		/// </summary>
		private System.Windows.Forms.ListView lvNeed;

		/// <summary>
		/// Taken from the global image list at Load and given to lvAll only; imageIndex picks the
		/// icon within it.
		/// </summary>
		private ImageList imgList;

		/// <summary>
		/// The active list captured in the constructor; its names, labels and display preferences
		/// drive headers, sort menu text and totals.
		/// </summary>
		public List list;
		private SplashShopperDataBase sDB;
		/// <summary>
		/// Remembered row of each view, refreshed from the focused row before most actions and
		/// restored by populateListView after a refill, clamped to the new row count.
		/// </summary>
		private int selectedIndexAll=0;
		private int selectedIndexNeed=0;
		/// <summary>
		/// ID of the item open in the item dialog; it is set back to 0 when that dialog is aborted
		/// or cancelled, or once an item change has been applied.
		/// </summary>
		private int ID=0;
		/// <summary>
		/// Names of the visible columns from list.getVisiableColumns. Index 0 is taken as the item
		/// name column, and the same order fixes the header order, the cell order in each row and
		/// the sort menu entries.
		/// </summary>
		private string[] visCol;
		/// <summary>
		/// Set when one view is changed directly so that the other view is refilled only when
		/// menuToggle_Click next shows it, not on every change.
		/// </summary>
		private bool refreshList=false;
		/// <summary>
		/// Built in setCombos before InitializeComponent runs and added to the form only in
		/// addControls during Load.
		/// </summary>
		public TimerCombo  cmbStore;
		public TimerCombo  cmbCategory;
		private System.Windows.Forms.Label lblAll;
		private System.Windows.Forms.Label lblNeed;
		private System.Windows.Forms.MenuItem menuMenu;
		private System.Windows.Forms.MenuItem menuOptions;
		private System.Windows.Forms.MenuItem menuListInfo;
		private System.Windows.Forms.MenuItem menuPrefs;
		private System.Windows.Forms.MenuItem menumarkNeed;
		private System.Windows.Forms.MenuItem menumarkUn;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.MenuItem menuFont;
		private System.Windows.Forms.MenuItem menuPref;
		private System.Windows.Forms.MenuItem menucols;
		private System.Windows.Forms.MenuItem menuSize10;
		private System.Windows.Forms.MenuItem menuSize12;
		private System.Windows.Forms.MenuItem menuSize7;
		private System.Windows.Forms.MenuItem menuSize8;
		private System.Windows.Forms.MenuItem menuSort;
		private System.Windows.Forms.MenuItem menuQuick;
		private System.Windows.Forms.MenuItem menuNewList;
		private System.Windows.Forms.MenuItem menuEditQuick;
		private System.Windows.Forms.MenuItem menuUpdateQuick;
		private System.Windows.Forms.MenuItem menuLists;
		private System.Windows.Forms.MenuItem menuDeleteUn;
		private System.Windows.Forms.MenuItem menuItem;
		private System.Windows.Forms.MenuItem menuNewItem;
		private System.Windows.Forms.MenuItem menuItemView;
		private System.Windows.Forms.MenuItem menuSortItems;
		private System.Windows.Forms.MenuItem menuSortStore;
		private System.Windows.Forms.MenuItem menuSortCategory;
		private System.Windows.Forms.MenuItem menuSortCustom1;
		private System.Windows.Forms.MenuItem menuSortCustom2;
		private System.Windows.Forms.MenuItem menuSortQuantity;
		private System.Windows.Forms.MenuItem menuSortUnits;
		private System.Windows.Forms.MenuItem menuSortPrice;
		private System.Windows.Forms.MenuItem menuSortCoupon;
		private System.Windows.Forms.MenuItem menuSortNeed;
		private System.Windows.Forms.MenuItem menuSortNote;
		private System.Windows.Forms.MenuItem menuSortAscending;
		private System.Windows.Forms.MenuItem menuTotal;
		private System.Windows.Forms.MenuItem menutotalAll;
		private System.Windows.Forms.MenuItem menuAllTotal;
		private System.Windows.Forms.MenuItem menuAllNeeded;
		private System.Windows.Forms.MenuItem menuAllUnneeded;
		private System.Windows.Forms.MenuItem menuneedTotal;
		private System.Windows.Forms.MenuItem menuNeeded;
		private System.Windows.Forms.MenuItem menuTotalCompleted;
		private System.Windows.Forms.MenuItem menuTotalUncompleted;
		private System.Windows.Forms.MenuItem menuBack;

		/// <summary>
		/// Current sort key; the value Needed sends reSort down the need or unneed path instead of
		/// the general sort.
		/// </summary>
		private Items.SortBy lastSorted;
		/// <summary>
		/// Direction passed to the general sort: true while the sort menu item reads "Ascending",
		/// false once it reads "Descending".
		/// </summary>
		private bool SortType;
		/// <summary>
		/// Passed only to NeededItems.sort as its third argument; the all view is always sorted
		/// with false there.
		/// </summary>
		private bool SortCompletedatBottom;
		/// <summary>
		/// The five change flags below are raised by viewChanged handlers while a dialog is open,
		/// read after it closes, and all cleared together by setBooleans.
		/// </summary>
		private bool listChanged=false;
		private bool quickListChanged=false;
		private bool itemChanged=false;
		private bool storesChanged=false;
		private bool categoriesChanged=false;
		/// <summary>
		/// Icon shown on lvAll rows that are needed or completed: the list's Icon, or the global
		/// default icon when Icon is 0.
		/// </summary>
		private int  imageIndex=0;

		/// <summary>
		/// Warning shown by the need-view forms of "Mark All Uncompleted" and "Clear Completed"
		/// when the list hides completed items.
		/// </summary>
		string str = "You must be showing completed items in the need view to perform this operation.To show completed items open the preferences dialog and select \"Show Completed in Need View.\"";
		private System.Windows.Forms.MenuItem menuSeperator;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuSortunneed;
		private System.Windows.Forms.MenuItem menuDelete;
		/// <summary>
		/// Remembers whether the last need sort was "Needed" (true) or "Unneeded" (false) so that
		/// reSort can repeat the same one.
		/// </summary>
		private bool sortNeeded = true;
		private System.Windows.Forms.MenuItem menuSize9;
		private System.Windows.Forms.MenuItem menuSize11;
		
		private System.Windows.Forms.MenuItem menuSave;
		private System.Windows.Forms.MenuItem menuExit;
		
		/// <summary>
		/// Last store and category filter values applied from the combos; written only when a combo
		/// has a selection.
		/// </summary>
		private int StoreselectedValue=0;
		private int CategorySelectedValue=0;

		/// <summary>
		/// Received-data state: receivedData is read by position in dataProcessingList and
		/// dataProcessingNeededItems, and all three fields are reset together whenever a receive is
		/// declined.
		/// </summary>
		private string receivedString="";
		private string fileName="";
		private object[] receivedData=null;

		private bool bDevFound = false;

		/// <summary>
		/// Reads the database and active list first because setCombos needs the stores, the
		/// categories and the list's store label; the combos exist before InitializeComponent but
		/// are placed in Load.
		/// </summary>
		public frmItemList()
		{
			this.sDB = GlobalSplashShopper.sDB;
			this.list = sDB.ActiveList;
			setCombos();
			InitializeComponent();
			GlobalSplashShopper.CanSync = true;
		}

		/// <summary>
		/// Marks key-up as handled; Load attaches it to both combos and to the form's own KeyUp.
		/// </summary>
		private void cmbCategory_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = true;
		}

		
		

		/// <summary>
		/// Character 27 is the escape code; the key press is marked handled and a message box
		/// reports it.
		/// </summary>
		private void OnKeyPress(object sender, KeyPressEventArgs ke)
		{
			//char code for back key
			if (ke.KeyChar == 27)
			{
				ke.Handled = true;
				MessageBox.Show("Back key was pressed.");
				
			}
		}

		/// <summary>
		/// Enables "mark needed", "mark unneeded" and "delete unneeded" only when the visible
		/// view's collection holds at least one item; with neither view visible the items keep
		/// their state.
		/// </summary>
		private void disableOptionsMenu()
		{
			if(lvAll.Visible)
			{
				if(sDB.AllItems.count>0)
				{
					this.menumarkNeed.Enabled=true;
					this.menumarkUn.Enabled=true;
					this.menuDeleteUn.Enabled=true;
				}
				else
				{
					this.menumarkNeed.Enabled=false;
					this.menumarkUn.Enabled=false;
					this.menuDeleteUn.Enabled=false;
				}
			}
			else if(lvNeed.Visible)
			{
				if(sDB.NeededItems.count>0)
				{
					this.menumarkNeed.Enabled=true;
					this.menumarkUn.Enabled=true;
					this.menuDeleteUn.Enabled=true;
				}
				else
				{
					this.menumarkNeed.Enabled=false;
					this.menumarkUn.Enabled=false;
					this.menuDeleteUn.Enabled=false;
				}
			}
		}

		/// <summary>
		/// The combos and list views are added here in Load, after setFormControls has sized and
		/// placed them.
		/// </summary>
		private void addControls()
		{
			this.Controls.Add(cmbStore);
			this.Controls.Add(cmbCategory);
			this.Controls.Add(lvNeed);
			this.Controls.Add(lvAll);
		}

		/// <summary>
		/// Lays out the form from the screen's working area. Example with a 240 x 294 area, combo
		/// height 24 and label height 19: each combo is 118 wide with the category combo at x 122,
		/// both list views are 294 - 24 - 19 - 6 = 245 high at y 3 + 24 + 2 = 29, lblAll sits at y
		/// 274 and is 120 wide, and lblNeed starts at x 3 + 120 + 2 = 125.
		/// </summary>
		private void setFormControls()
		{
			//Set the form size to the maximize the working area of the divice
			Rectangle screenRect = Screen.PrimaryScreen.WorkingArea;
			this.Size = new Size(screenRect.Width, screenRect.Height);

			//Set the Width of the combo boxes
			Size s = this.cmbStore.Size;
			this.cmbStore.Size = new Size((screenRect.Width / 2) - 2, s.Height);
			this.cmbCategory.Size = this.cmbStore.Size;

			//Set the location of the right hand combo box
			Point l = this.cmbCategory.Location;
			this.cmbCategory.Location = new Point((screenRect.Width / 2) + 2, l.Y);

			//Set the listview size so the top of the list view
			//just underneath the combo boxes
			this.lvAll.Size = new Size(screenRect.Width, screenRect.Height - s.Height-this.lblAll.Size.Height- 6);
			this.lvNeed.Size = this.lvAll.Size;

			//Move the listview down so it does not overlap the combo boxes
			Point p = this.lvAll.Location;

			this.lvAll.Location = new Point(p.X, this.cmbStore.Location.Y + this.cmbStore.Size.Height + 2);
			this.lvNeed.Location = this.lvAll.Location;

			//Set the size of the totals under the list views
			Size q = this.lblAll.Size;
			this.lblAll.Size = new Size(screenRect.Width / 2, q.Height);
			this.lblNeed.Size = this.lblAll.Size;

			//Move the needed list below the all list.
			//Move the needed list over to overlap the all list total field
			p = this.lblAll.Location;
			this.lblAll.Location = new Point(p.X, this.lvAll.Location.Y + this.lvAll.Size.Height);

			p = this.lblNeed.Location;
			this.lblNeed.Location = new Point(this.lblAll.Location.X+this.lblAll.Size.Width +2, this.lvAll.Location.Y + this.lvAll.Size.Height);
		}
		/// <summary>
		/// Called after each reload and after quick-list rebuilds so that the next dialog starts
		/// with every change flag down.
		/// </summary>
		private void setBooleans()
		{
			listChanged=false;
			quickListChanged=false;
			itemChanged=false;
			storesChanged=false;
			categoriesChanged=false;


		}
		/// <summary>
		/// Hooked after the first fill in Load, so the initial loading raises no flags; the
		/// categories view shares the store handler, which tells the two apart by view name.
		/// </summary>
		private void registerEvents()
		{
			sDB.Lists.viewChanged +=new View.ViewChanged(this.Lists_viewChanged);
			sDB.QuickLists.viewChanged +=new View.ViewChanged(this.QuickLists_viewChanged);
			sDB.Stores.viewChanged +=new View.ViewChanged(this.Stores_viewChanged);
			sDB.Categories.viewChanged +=new View.ViewChanged(Stores_viewChanged);
		}



		/// <summary>
		/// The first constructor arguments are passed through as they stand. The store combo gets
		/// the list's store label and the category combo the literal "Categories"; the sizes here
		/// are replaced by setFormControls during Load.
		/// </summary>
		private void setCombos()
		{
			cmbStore = 
				new TimerCombo(true, true, false, true, false, GlobalSplashShopper.sDB.ActiveList.Store, sDB.Stores, GlobalSplashShopper.maxStoreLen);
			cmbCategory = 
				new TimerCombo(true, true, false, true, false, "Categories", sDB.Categories, GlobalSplashShopper.maxCategoryLen); 			
			cmbStore.Location=new Point(3, 3);
			cmbStore.Size=new Size(82, 24);
			cmbCategory.Location = new Point(88,3);
			cmbCategory.Size = new Size(85,24);
			
		}

		/// <summary>
		/// A view named "Store" raises storesChanged, any other view raises categoriesChanged, and
		/// both reload the rows at once.
		/// </summary>
		private void Stores_viewChanged(View view, DataRowView dataRowView, ListChangedEventArgs e)
		{
			if(view.Name.CompareTo("Store")==0)
			{
				storesChanged = true;
				this.reLoadList();
			}
			else
			{
				categoriesChanged = true;
				this.reLoadList();
			}
		}

		/// <summary>
		/// Refills both views, updates the totals, then clears every change flag; callers that
		/// check a flag must do so before calling this.
		/// </summary>
		public void reLoadList()
		{
			fillList();
			fillNeedList();
			showTotal();
			setBooleans();
		}

		/// <summary>
		/// Applies the store and category filter to both views and reloads them. The values are
		/// saved only while a combo has a selection.
		/// </summary>
		private void cmbCategory_SelectedValueChanged(object sender, EventArgs e)
		{
			// Runs when either combo has a selection and applies the same pair of values to both
			// collections, so row positions in each view keep matching their collection's indices.
			if(cmbStore.SelectedIndex!= -1 || cmbCategory.SelectedIndex != -1)
			{
				sDB.AllItems.filter((int)cmbStore.SelectedValue, (int)cmbCategory.SelectedValue);
				sDB.NeededItems.filter((int)cmbStore.SelectedValue, (int)cmbCategory.SelectedValue);
			

				this.disableOptionsMenu();
				reLoadList();
				showTotal();
				StoreselectedValue = (int)cmbStore.SelectedValue;
				CategorySelectedValue = (int)cmbCategory.SelectedValue;
			}
		}

		/// <summary>
		/// Only records the change; the List Info, Preferences and Columns handlers check
		/// listChanged after their dialog closes and call changedList.
		/// </summary>
		private void Lists_viewChanged(View view, DataRowView dataRowView, ListChangedEventArgs e)
		{
			listChanged=true;
		}


		/// <summary>
		/// Order matters: preferences first (totals and completed handling), then headers, which
		/// reset visCol, then the sort menu built from visCol, and only then the sort and reload.
		/// </summary>
		private void changedList()
		{
			this.Text = list.Name;
			loadPreferences();

			createHeaders();
			addSortItems();

			reSort();
			reLoadList();
			showTotal();
		}
		/// <summary>
		/// Clears both views (items and columns) and rebuilds the headers from visCol with one
		/// shared width. Example: a view 240 wide with 4 columns gives 60, which is at most 60 and
		/// becomes 57; with 3 columns it gives 80, less 3 is 77. Store, Custom1 and Custom2 take
		/// the list's own labels, IsCoupon is shown as "Coupon", and other names are used as they
		/// are.
		/// </summary>
		public void createHeaders()
		{
			lvAll.Clear();
			lvNeed.Clear();
			visCol = list.getVisiableColumns();

			int columnWidth = lvAll.Width /visCol.Length;
			if(columnWidth <= 60)columnWidth = 57;
			else columnWidth = columnWidth - 3;

			lvAll.Columns.Add("Item", columnWidth, HorizontalAlignment.Left);
			lvNeed.Columns.Add("Item", columnWidth, HorizontalAlignment.Left);

			for(int i=1; i<visCol.Length; i++)
			{
				if(visCol[i].CompareTo("Store")==0)
				{
					lvAll.Columns.Add(list.Store, columnWidth, HorizontalAlignment.Left);
					lvNeed.Columns.Add(list.Store, columnWidth, HorizontalAlignment.Left);
				}
				else if(visCol[i].CompareTo("Custom1")==0)
				{
					lvAll.Columns.Add(list.Custom1, columnWidth, HorizontalAlignment.Left);
					lvNeed.Columns.Add(list.Custom1, columnWidth, HorizontalAlignment.Left);
				}
				else if(visCol[i].CompareTo("Custom2")==0)
				{
					lvAll.Columns.Add(list.Custom2, columnWidth, HorizontalAlignment.Left);
					lvNeed.Columns.Add(list.Custom2, columnWidth, HorizontalAlignment.Left);
				}
				else if(visCol[i].CompareTo("IsCoupon")==0)
				{
					lvAll.Columns.Add("Coupon", columnWidth, HorizontalAlignment.Left);
					lvNeed.Columns.Add("Coupon", columnWidth, HorizontalAlignment.Left);
				}
				else if(visCol[i].CompareTo("Note")==0)
				{
					lvAll.Columns.Add(visCol[i], columnWidth, HorizontalAlignment.Left);
					lvNeed.Columns.Add(visCol[i], columnWidth, HorizontalAlignment.Left);
				}
				else
				{
					lvAll.Columns.Add(visCol[i], columnWidth, HorizontalAlignment.Left);
					lvNeed.Columns.Add(visCol[i], columnWidth, HorizontalAlignment.Left);
				}
			}
			//Add one column with no size allocation to hold the hidden price information.
			lvAll.Columns.Add("",0,HorizontalAlignment.Left);
			lvNeed.Columns.Add("",0,HorizontalAlignment.Left);
		}
		/// <summary>
		/// Reuses the existing rows by index, overwriting or adding cells, appends rows as needed
		/// and trims extras, so a refill does not rebuild the view. The current selection is saved
		/// first and restored after, clamped to the new count.
		/// </summary>
		public void populateListView(ref ListView lv, Items items, bool isNeededView)
		{
			if(isNeededView)
			{
				if(lv.SelectedIndices.Count != 0) 
					selectedIndexNeed = lv.SelectedIndices[0];
			}
			else
			{
				if(lv.SelectedIndices.Count != 0) 
					selectedIndexAll = lv.SelectedIndices[0];
			}
			//Find the index of the price column (-1 if not shown)
			int priceColumnIndex = this.PriceColumnIndex;

			// One buffer sized to visCol is filled by items.select for each row, so cell j always
			// holds column visCol[j].
			string[] preList = new string[visCol.Length];
			for(int i=0; i<items.count; i++)
			{
				bool completed=false;
				bool needed=false;
				items.select(i, ref completed, ref needed, visCol, ref preList);

				//Get the price column ready (convert to integers if necessary)
				if(priceColumnIndex > -1)
				{
					// Without decimals the price text is parsed and rounded to a whole number with
					// round-half-to-even: "2.5" becomes "2" and "3.5" becomes "4". With decimals
					// the text is passed to CurrencyFormat.
					if(!sDB.ActiveList.ShowDecimalsInPriceColumn)
						preList[priceColumnIndex] = Convert.ToInt64(double.Parse(preList[priceColumnIndex])).ToString();
					else if(sDB.ActiveList.ShowDecimalsInPriceColumn)
						EvveRia.Utility.CurrencyFormat(ref preList[priceColumnIndex]);
				}

				ListViewItem newItem=null;
				if(i < lv.Items.Count)
				{
					newItem=lv.Items[i];
					for(int j=0; j<preList.Length; j++)
					{
						if(j < newItem.SubItems.Count)
						{
							newItem.SubItems[j].Text = preList[j];
						}
						else
						{
							newItem.SubItems.Add(preList[j]);
						}
					}
				}
				else
				{
					newItem = new ListViewItem(preList);
					lv.Items.Add(newItem);
				}

				// In the need view a row is ticked only when the item is needed and not completed;
				// in the all view the icon marks an item that is needed or completed, and -1
				// removes it.
				if(isNeededView)
				{
					if(needed && !completed)
						newItem.Checked=true;
					else
						newItem.Checked = false;
				}
				else if(completed||needed)
					newItem.ImageIndex = imageIndex;
				else
					newItem.ImageIndex = -1;
			}

			// if there are more list items than "items" then delete them
			while(lv.Items.Count > items.count)
			{
				lv.Items.RemoveAt(lv.Items.Count-1);
			}

			// Clamps the saved index down to the last row; for example an index of 5 with 3 items
			// steps down to 2 before that row is selected, focused and scrolled into view.
			if(isNeededView)
			{
				if(lv.Items.Count > 0 && selectedIndexNeed>=0)
				{
					while(selectedIndexNeed >= items.count)
						selectedIndexNeed--;

					lv.Items[selectedIndexNeed].Selected = true;
					lv.Items[selectedIndexNeed].Focused = true;
					lv.EnsureVisible(selectedIndexNeed);
				}

			}
			else if(lv.Items.Count > 0 && selectedIndexAll>=0)
			{
				while(selectedIndexAll >= items.count)
					selectedIndexAll--;

				lv.Items[selectedIndexAll].Selected = true;
				lv.Items[selectedIndexAll].Focused = true;
				lv.EnsureVisible(selectedIndexAll);
				
			}
		}
		//Fills the (lvAll) listView from all items of the list.
		public void fillList()
		{
			populateListView(ref lvAll, sDB.AllItems, false);
		}
		//Fills the (lvNeed) listView from the needed items of the list.
		public void fillNeedList()
		{
			// The check states set while filling are no tick, so ItemCheck is off meanwhile.
			lvNeed.ItemCheck -= new System.Windows.Forms.ItemCheckEventHandler(this.lvNeed_ItemCheck);
			populateListView(ref lvNeed, sDB.NeededItems, true);
			// Re-attached after the fill so that only the user's own ticks reach lvNeed_ItemCheck.
			lvNeed.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvNeed_ItemCheck);
		}

		/// <summary>
		/// Returns -1 when the list hides the price column or "Price" is not in visCol, and
		/// otherwise the first position of "Price" in visCol.
		/// </summary>
		public int PriceColumnIndex
		{
			get
			{
				int returnValue = -1;
				//If we are not SHOWING the visible column, return -1
				if(sDB.ActiveList.ShowColumnPrice)
				{
					//Find the index of "Price"
					for(int i=0; i<visCol.Length; i++)
					{
						if(visCol[i].Equals("Price"))
						{
							returnValue = i;
							break;
						}
					}
				}
				return returnValue;
			}
		}

		/// <summary>
		/// Rebuilds the sort submenu: Needed, Unneeded and Items always come first, then one entry
		/// for each visible column after index 0, which the Items entry already covers, then the
		/// separator and the direction item.
		/// </summary>
		public void addSortItems()
		{
			menuSort.MenuItems.Clear();
			menuSort.MenuItems.Add(menuSortNeed);
			menuSort.MenuItems.Add(menuSortunneed);
			menuSort.MenuItems.Add(menuSortItems);
			for(int i=1; i<visCol.Length; i++)
			{
				if(visCol[i].CompareTo("Store")==0) 
				{
					menuSort.MenuItems.Add(menuSortStore);
					menuSortStore.Text = list.Store;
				}
				if(visCol[i].CompareTo("Category") == 0) { menuSort.MenuItems.Add(menuSortCategory); }
				if(visCol[i].CompareTo("Custom1")==0) 
				{
					menuSort.MenuItems.Add(menuSortCustom1);
					menuSortCustom1.Text = list.Custom1;
				}
				if(visCol[i].CompareTo("Custom2")==0) 
				{menuSort.MenuItems.Add(menuSortCustom2);
					menuSortCustom2.Text = list.Custom2;
				}
				if(visCol[i].CompareTo("Quantity")==0) { menuSort.MenuItems.Add(menuSortQuantity); }
				if(visCol[i].CompareTo("Unit")==0) { menuSort.MenuItems.Add(menuSortUnits); }
				if(visCol[i].CompareTo("Price")==0) { menuSort.MenuItems.Add(menuSortPrice); }
				if(visCol[i].CompareTo("IsCoupon")==0) { menuSort.MenuItems.Add(menuSortCoupon); }
				if(visCol[i].CompareTo("Note")==0) { menuSort.MenuItems.Add(menuSortNote); }
			}
			menuSort.MenuItems.Add(menuSeperator);
			menuSort.MenuItems.Add(menuSortAscending);
		}
		/// <summary>
		/// ShowTotal enables the Total menu, which showTotal checks, so it is set before showTotal
		/// is called. When completed items are hidden in the need view they are cleared from
		/// NeededItems here.
		/// </summary>
		public void loadPreferences()
		{
			if(list.ShowTotal)
			{
				this.menuTotal.Enabled=true;
				this.showTotal();
			}
			else
			{
				this.menuTotal.Enabled=false;
				lblAll.Text = "All";
				lblNeed.Text = "Need";
			}
			if(!list.ShowCompletedItemsInNeedview)
				clearCompleted();
			SortCompletedatBottom = list.SortCompletedItemsAtBottom;
		}
		/// <summary>
		/// The All label and the Need label each show the first checked item of their own three-way
		/// group. Example: All 20.00 and Needed 12.50 give "Total Unneeded" 7.50, and the Need
		/// group subtracts TotalCompleted from TotalNeedAll the same way. A non-breaking space
		/// joins the word and the bracketed total.
		/// </summary>
		private void showTotal()
		{
			if(this.menuTotal.Enabled)
			{
				if(this.menuAllTotal.Checked)
				{
					string buffer = "";
					double total;
					total = sDB.TotalAll;
					if(!sDB.ActiveList.ShowDecimalsInPriceColumn)
					{
						// Round-half-to-even again: a total of 12.5 shows as 12 and 13.5 as 14.
						total = Convert.ToInt64(total);
						buffer = total.ToString();
					}
					else
					{
						// The decimal cast throws OverflowException for values outside the decimal
						// range; it is caught and buffer stays empty, so the label reads "All ()".
						try
						{
							decimal val = Decimal.Round((decimal)total, 2);
							total = (double)val;
							buffer = total.ToString();
							EvveRia.Utility.CurrencyFormat(ref buffer);
						}
						catch(OverflowException){}
					}
					lblAll.Text = "All" + '\u00A0' + "(" + buffer + ")";
				}
				else if(this.menuAllNeeded.Checked)
				{
					string buffer = "";
					double total=sDB.TotalNeeded;
					if(!sDB.ActiveList.ShowDecimalsInPriceColumn)
					{
						total = Convert.ToInt64(total);
						buffer = total.ToString();
					}
					else
					{
						try
						{
							decimal val = Decimal.Round((decimal)total, 2);
							total = (double)val;
							buffer = total.ToString();
							EvveRia.Utility.CurrencyFormat(ref buffer);
						}
						catch(OverflowException){}
					}
					lblAll.Text = "All" + '\u00A0' + "(" + buffer + ")";
				}
				else if(this.menuAllUnneeded.Checked)
				{
					string buffer = "";
					double total=(sDB.TotalAll-sDB.TotalNeeded);
					if(!sDB.ActiveList.ShowDecimalsInPriceColumn)
					{
						total = Convert.ToInt64(total);
						buffer = total.ToString();
					}
					else
					{
						try
						{
							decimal val = Decimal.Round((decimal)total, 2);
							total = (double)val;
							buffer = total.ToString();
							EvveRia.Utility.CurrencyFormat(ref buffer);
						}
						catch(OverflowException){}
					}
					lblAll.Text = "All" + '\u00A0' + "(" + buffer + ")";
				}
				if(this.menuNeeded.Checked)
				{
					string buffer = "";
					double total = sDB.TotalNeedAll;
					if(!sDB.ActiveList.ShowDecimalsInPriceColumn)
					{
						total = Convert.ToInt64(total);
						buffer = total.ToString();
					}
					else
					{
						try
						{
							decimal val = Decimal.Round((decimal)total, 2);
							total = (double)val;
							buffer = total.ToString();
							EvveRia.Utility.CurrencyFormat(ref buffer);
						}
						catch(OverflowException){}
					}
					lblNeed.Text = "Need" + '\u00A0' + "(" + buffer + ")";
				}
				else if(this.menuTotalCompleted.Checked)
				{
					string buffer = "";
					double total = sDB.TotalCompleted;
					if(!sDB.ActiveList.ShowDecimalsInPriceColumn)
					{
						total = Convert.ToInt64(total);
						buffer = total.ToString();
					}
					else
					{
						try
						{
							decimal val = Decimal.Round((decimal)total, 2);
							total = (double)val;
							buffer = total.ToString();
							EvveRia.Utility.CurrencyFormat(ref buffer);
						}
						catch(OverflowException){}
					}
					lblNeed.Text = "Need" + '\u00A0' + "(" + buffer + ")";
				}
				else if(this.menuTotalUncompleted.Checked)
				{
					string buffer = "";
					double total = (sDB.TotalNeedAll - sDB.TotalCompleted);
					if(!sDB.ActiveList.ShowDecimalsInPriceColumn)
					{
						total=Convert.ToInt64(total);
						buffer = total.ToString();
					}
					else
					{
						try
						{
							decimal val = Decimal.Round((decimal)total, 2);
							total = (double)val;
							buffer = total.ToString();
							EvveRia.Utility.CurrencyFormat(ref buffer);
						}
						catch(OverflowException){}
					}
					lblNeed.Text = "Need" + '\u00A0' + "(" + buffer + ")";
				}
				this.lblAll.Refresh();
				this.lblNeed.Refresh();
			}
			else
			{
				lblAll.Text = "All";
				lblNeed.Text = "Need";
			}
		}

		/// <summary>
		/// Rebuilds the Lists submenu from the quick-list names, removing the first child until
		/// none remain; each new entry's click handler finds its list by the entry's text. With no
		/// quick lists the submenu is only disabled.
		/// </summary>
		public void addQuickList()
		{
			if(sDB.QuickLists.count!=0)
			{
				while(menuLists.MenuItems.Count>0)
				{
					MenuItem m = menuLists.MenuItems[0] as MenuItem;
					menuLists.MenuItems.Remove(m);
				}
				menuLists.Enabled = true;
				MenuItem[]name = new MenuItem[sDB.QuickLists.count];
				for(int i=0; i<sDB.QuickLists.count; i++)
				{
					name[i] = new MenuItem();
					name[i].Text = sDB.QuickLists[i];
					name[i].Click +=new EventHandler(this.menuListname_click);
					menuLists.MenuItems.Add(name[i]);
				}
			}
			else
				menuLists.Enabled=false;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Designer setup: the all view starts visible, the need view hidden with check boxes, the
		/// Total menu disabled, and "Total" pre-checked in both total groups so showTotal has a
		/// default. Both list views share the KeyDown, GotFocus and LostFocus handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuToggle = new System.Windows.Forms.MenuItem();
			this.menuMenu = new System.Windows.Forms.MenuItem();
			this.menuItem = new System.Windows.Forms.MenuItem();
			this.menuNewItem = new System.Windows.Forms.MenuItem();
			this.menuItemView = new System.Windows.Forms.MenuItem();
			this.menuDelete = new System.Windows.Forms.MenuItem();
			this.menuOptions = new System.Windows.Forms.MenuItem();
			this.menuListInfo = new System.Windows.Forms.MenuItem();
			this.menumarkNeed = new System.Windows.Forms.MenuItem();
			this.menumarkUn = new System.Windows.Forms.MenuItem();
			this.menuDeleteUn = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.menuPrefs = new System.Windows.Forms.MenuItem();
			this.menuFont = new System.Windows.Forms.MenuItem();
			this.menuSize7 = new System.Windows.Forms.MenuItem();
			this.menuSize8 = new System.Windows.Forms.MenuItem();
			this.menuSize9 = new System.Windows.Forms.MenuItem();
			this.menuSize10 = new System.Windows.Forms.MenuItem();
			this.menuSize11 = new System.Windows.Forms.MenuItem();
			this.menuSize12 = new System.Windows.Forms.MenuItem();
			this.menuPref = new System.Windows.Forms.MenuItem();
			this.menucols = new System.Windows.Forms.MenuItem();
			this.menuQuick = new System.Windows.Forms.MenuItem();
			this.menuNewList = new System.Windows.Forms.MenuItem();
			this.menuEditQuick = new System.Windows.Forms.MenuItem();
			this.menuUpdateQuick = new System.Windows.Forms.MenuItem();
			this.menuLists = new System.Windows.Forms.MenuItem();
			this.menuSort = new System.Windows.Forms.MenuItem();
			this.menuSortNeed = new System.Windows.Forms.MenuItem();
			this.menuSortunneed = new System.Windows.Forms.MenuItem();
			this.menuSortItems = new System.Windows.Forms.MenuItem();
			this.menuSortStore = new System.Windows.Forms.MenuItem();
			this.menuSortCategory = new System.Windows.Forms.MenuItem();
			this.menuSortCustom1 = new System.Windows.Forms.MenuItem();
			this.menuSortCustom2 = new System.Windows.Forms.MenuItem();
			this.menuSortQuantity = new System.Windows.Forms.MenuItem();
			this.menuSortUnits = new System.Windows.Forms.MenuItem();
			this.menuSortPrice = new System.Windows.Forms.MenuItem();
			this.menuSortCoupon = new System.Windows.Forms.MenuItem();
			this.menuSortNote = new System.Windows.Forms.MenuItem();
			this.menuSeperator = new System.Windows.Forms.MenuItem();
			this.menuSortAscending = new System.Windows.Forms.MenuItem();
			this.menuTotal = new System.Windows.Forms.MenuItem();
			this.menutotalAll = new System.Windows.Forms.MenuItem();
			this.menuAllTotal = new System.Windows.Forms.MenuItem();
			this.menuAllNeeded = new System.Windows.Forms.MenuItem();
			this.menuAllUnneeded = new System.Windows.Forms.MenuItem();
			this.menuneedTotal = new System.Windows.Forms.MenuItem();
			this.menuNeeded = new System.Windows.Forms.MenuItem();
			this.menuTotalCompleted = new System.Windows.Forms.MenuItem();
			this.menuTotalUncompleted = new System.Windows.Forms.MenuItem();
			this.menuBack = new System.Windows.Forms.MenuItem();
			this.menuSave = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.lvAll = new System.Windows.Forms.ListView();
			this.lvNeed = new System.Windows.Forms.ListView();
			this.lblAll = new System.Windows.Forms.Label();
			this.lblNeed = new System.Windows.Forms.Label();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuToggle);
			this.mainMenu1.MenuItems.Add(this.menuMenu);
			// 
			// menuToggle
			// 
			this.menuToggle.Text = "Need";
			this.menuToggle.Click += new System.EventHandler(this.menuToggle_Click);
			// 
			// menuMenu
			// 
			this.menuMenu.MenuItems.Add(this.menuItem);
			this.menuMenu.MenuItems.Add(this.menuOptions);
			this.menuMenu.MenuItems.Add(this.menuPrefs);
			this.menuMenu.MenuItems.Add(this.menuQuick);
			this.menuMenu.MenuItems.Add(this.menuSort);
			this.menuMenu.MenuItems.Add(this.menuTotal);
			this.menuMenu.MenuItems.Add(this.menuSave);
			this.menuMenu.MenuItems.Add(this.menuBack);
			this.menuMenu.MenuItems.Add(this.menuExit);
			this.menuMenu.Text = "Tools";
			// 
			// menuItem
			// 
			this.menuItem.MenuItems.Add(this.menuNewItem);
			this.menuItem.MenuItems.Add(this.menuItemView);
			this.menuItem.MenuItems.Add(this.menuDelete);
			this.menuItem.Text = "Item";
			// 
			// menuNewItem
			// 
			this.menuNewItem.Text = "New";
			this.menuNewItem.Click += new System.EventHandler(this.menuNewItem_Click);
			// 
			// menuItemView
			// 
			this.menuItemView.Text = "View/Edit";
			this.menuItemView.Click += new System.EventHandler(this.menuItemView_Click);
			// 
			// menuDelete
			// 
			this.menuDelete.Text = "Delete";
			this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
			// 
			// menuOptions
			// 
			this.menuOptions.MenuItems.Add(this.menuListInfo);
			this.menuOptions.MenuItems.Add(this.menumarkNeed);
			this.menuOptions.MenuItems.Add(this.menumarkUn);
			this.menuOptions.MenuItems.Add(this.menuDeleteUn);
			this.menuOptions.MenuItems.Add(this.menuAbout);
			this.menuOptions.Text = "Options";
			// 
			// menuListInfo
			// 
			this.menuListInfo.Text = "List Info...";
			this.menuListInfo.Click += new System.EventHandler(this.menuListInfo_Click);
			// 
			// menumarkNeed
			// 
			this.menumarkNeed.Text = "Mark All Needed";
			this.menumarkNeed.Click += new System.EventHandler(this.menumarkNeed_Click);
			// 
			// menumarkUn
			// 
			this.menumarkUn.Text = "Mark All Unneeded";
			this.menumarkUn.Click += new System.EventHandler(this.menumarkUn_Click);
			// 
			// menuDeleteUn
			// 
			this.menuDeleteUn.Text = "Delete Unneeded";
			this.menuDeleteUn.Click += new System.EventHandler(this.menuDeleteUn_Click);
			// 
			// menuAbout
			// 
			this.menuAbout.Text = "About";
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// menuPrefs
			// 
			this.menuPrefs.MenuItems.Add(this.menuFont);
			this.menuPrefs.MenuItems.Add(this.menuPref);
			this.menuPrefs.MenuItems.Add(this.menucols);
			this.menuPrefs.Text = "Prefs";
			// 
			// menuFont
			// 
			this.menuFont.MenuItems.Add(this.menuSize7);
			this.menuFont.MenuItems.Add(this.menuSize8);
			this.menuFont.MenuItems.Add(this.menuSize9);
			this.menuFont.MenuItems.Add(this.menuSize10);
			this.menuFont.MenuItems.Add(this.menuSize11);
			this.menuFont.MenuItems.Add(this.menuSize12);
			this.menuFont.Text = "Font Size";
			// 
			// menuSize7
			// 
			this.menuSize7.Text = "7";
			this.menuSize7.Click += new System.EventHandler(this.menuFontSize_Click);
			// 
			// menuSize8
			// 
			this.menuSize8.Text = "8";
			this.menuSize8.Click += new System.EventHandler(this.menuFontSize_Click);
			// 
			// menuSize9
			// 
			this.menuSize9.Text = "9";
			this.menuSize9.Click += new System.EventHandler(this.menuFontSize_Click);
			// 
			// menuSize10
			// 
			this.menuSize10.Text = "10";
			this.menuSize10.Click += new System.EventHandler(this.menuFontSize_Click);
			// 
			// menuSize11
			// 
			this.menuSize11.Text = "11";
			this.menuSize11.Click += new System.EventHandler(this.menuFontSize_Click);
			// 
			// menuSize12
			// 
			this.menuSize12.Text = "12";
			this.menuSize12.Click += new System.EventHandler(this.menuFontSize_Click);
			// 
			// menuPref
			// 
			this.menuPref.Text = "Preferences";
			this.menuPref.Click += new System.EventHandler(this.menuPref_Click);
			// 
			// menucols
			// 
			this.menucols.Text = "Show Columns";
			this.menucols.Click += new System.EventHandler(this.menucols_Click);
			// 
			// menuQuick
			// 
			this.menuQuick.MenuItems.Add(this.menuNewList);
			this.menuQuick.MenuItems.Add(this.menuEditQuick);
			this.menuQuick.MenuItems.Add(this.menuUpdateQuick);
			this.menuQuick.MenuItems.Add(this.menuLists);
			this.menuQuick.Text = "Quick List";
			// 
			// menuNewList
			// 
			this.menuNewList.Text = "New List";
			this.menuNewList.Click += new System.EventHandler(this.menuNewList_Click);
			// 
			// menuEditQuick
			// 
			this.menuEditQuick.Text = "Edit List";
			this.menuEditQuick.Click += new System.EventHandler(this.menuEditQuick_Click);
			// 
			// menuUpdateQuick
			// 
			this.menuUpdateQuick.Text = "Update List";
			this.menuUpdateQuick.Click += new System.EventHandler(this.menuUpdateQuick_Click);
			// 
			// menuLists
			// 
			this.menuLists.Enabled = false;
			this.menuLists.Text = "Lists";
			// 
			// menuSort
			// 
			this.menuSort.MenuItems.Add(this.menuSortNeed);
			this.menuSort.MenuItems.Add(this.menuSortunneed);
			this.menuSort.MenuItems.Add(this.menuSortItems);
			this.menuSort.MenuItems.Add(this.menuSortStore);
			this.menuSort.MenuItems.Add(this.menuSortCategory);
			this.menuSort.MenuItems.Add(this.menuSortCustom1);
			this.menuSort.MenuItems.Add(this.menuSortCustom2);
			this.menuSort.MenuItems.Add(this.menuSortQuantity);
			this.menuSort.MenuItems.Add(this.menuSortUnits);
			this.menuSort.MenuItems.Add(this.menuSortPrice);
			this.menuSort.MenuItems.Add(this.menuSortCoupon);
			this.menuSort.MenuItems.Add(this.menuSortNote);
			this.menuSort.MenuItems.Add(this.menuSeperator);
			this.menuSort.MenuItems.Add(this.menuSortAscending);
			this.menuSort.Text = "Sort";
			// 
			// menuSortNeed
			// 
			this.menuSortNeed.Text = "Needed";
			this.menuSortNeed.Click += new System.EventHandler(this.menuSortNeed_Click);
			// 
			// menuSortunneed
			// 
			this.menuSortunneed.Text = "Unneeded";
			this.menuSortunneed.Click += new System.EventHandler(this.menuSortunneed_Click);
			// 
			// menuSortItems
			// 
			this.menuSortItems.Text = "Items";
			this.menuSortItems.Click += new System.EventHandler(this.menuSortItems_Click);
			// 
			// menuSortStore
			// 
			this.menuSortStore.Text = "Store";
			this.menuSortStore.Click += new System.EventHandler(this.menuSortStore_Click);
			// 
			// menuSortCategory
			// 
			this.menuSortCategory.Text = "Category";
			this.menuSortCategory.Click += new System.EventHandler(this.menuSortCategory_Click);
			// 
			// menuSortCustom1
			// 
			this.menuSortCustom1.Text = "Custom1";
			this.menuSortCustom1.Click += new System.EventHandler(this.menuSortCustom1_Click);
			// 
			// menuSortCustom2
			// 
			this.menuSortCustom2.Text = "Custom2";
			this.menuSortCustom2.Click += new System.EventHandler(this.menuSortCustom2_Click);
			// 
			// menuSortQuantity
			// 
			this.menuSortQuantity.Text = "Quantity";
			this.menuSortQuantity.Click += new System.EventHandler(this.menuSortQuantity_Click);
			// 
			// menuSortUnits
			// 
			this.menuSortUnits.Text = "Units";
			this.menuSortUnits.Click += new System.EventHandler(this.menuSortUnits_Click);
			// 
			// menuSortPrice
			// 
			this.menuSortPrice.Text = "Price";
			this.menuSortPrice.Click += new System.EventHandler(this.menuSortPrice_Click);
			// 
			// menuSortCoupon
			// 
			this.menuSortCoupon.Text = "Coupon";
			this.menuSortCoupon.Click += new System.EventHandler(this.menuSortCoupon_Click);
			// 
			// menuSortNote
			// 
			this.menuSortNote.Text = "Note";
			this.menuSortNote.Click += new System.EventHandler(this.menuSortNote_Click);
			// 
			// menuSeperator
			// 
			this.menuSeperator.Text = "-";
			// 
			// menuSortAscending
			// 
			this.menuSortAscending.Text = "Ascending";
			this.menuSortAscending.Click += new System.EventHandler(this.menuSortAscending_Click);
			// 
			// menuTotal
			// 
			this.menuTotal.Enabled = false;
			this.menuTotal.MenuItems.Add(this.menutotalAll);
			this.menuTotal.MenuItems.Add(this.menuneedTotal);
			this.menuTotal.Text = "Total";
			// 
			// menutotalAll
			// 
			this.menutotalAll.MenuItems.Add(this.menuAllTotal);
			this.menutotalAll.MenuItems.Add(this.menuAllNeeded);
			this.menutotalAll.MenuItems.Add(this.menuAllUnneeded);
			this.menutotalAll.Text = "All";
			// 
			// menuAllTotal
			// 
			this.menuAllTotal.Checked = true;
			this.menuAllTotal.Text = "Total";
			this.menuAllTotal.Click += new System.EventHandler(this.menuAllTotal_Click);
			// 
			// menuAllNeeded
			// 
			this.menuAllNeeded.Text = "Total Needed";
			this.menuAllNeeded.Click += new System.EventHandler(this.menuAllNeeded_Click);
			// 
			// menuAllUnneeded
			// 
			this.menuAllUnneeded.Text = "Total Unneeded";
			this.menuAllUnneeded.Click += new System.EventHandler(this.menuAllUnneeded_Click);
			// 
			// menuneedTotal
			// 
			this.menuneedTotal.MenuItems.Add(this.menuNeeded);
			this.menuneedTotal.MenuItems.Add(this.menuTotalCompleted);
			this.menuneedTotal.MenuItems.Add(this.menuTotalUncompleted);
			this.menuneedTotal.Text = "Need";
			// 
			// menuNeeded
			// 
			this.menuNeeded.Checked = true;
			this.menuNeeded.Text = "Total";
			this.menuNeeded.Click += new System.EventHandler(this.menuNeeded_Click);
			// 
			// menuTotalCompleted
			// 
			this.menuTotalCompleted.Text = "Total Completed";
			this.menuTotalCompleted.Click += new System.EventHandler(this.menuTotalCompleted_Click);
			// 
			// menuTotalUncompleted
			// 
			this.menuTotalUncompleted.Text = "Total Uncompleted";
			this.menuTotalUncompleted.Click += new System.EventHandler(this.menuTotalUncompleted_Click);
			// 
			// menuBack
			// 
			this.menuBack.Text = "Back";
			this.menuBack.Click += new System.EventHandler(this.menuBack_Click);
			// 
			// menuSave
			// 
			this.menuSave.Text = "Save";
			this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
			// 
			// menuExit
			// 
			this.menuExit.Text = "Exit";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// lvAll
			// 
			this.lvAll.Activation = System.Windows.Forms.ItemActivation.TwoClick;
			this.lvAll.Font = new System.Drawing.Font("Nina", 10F, System.Drawing.FontStyle.Regular);
			this.lvAll.FullRowSelect = true;
			this.lvAll.Location = new System.Drawing.Point(0, 33);
			this.lvAll.Size = new System.Drawing.Size(176, 127);
			this.lvAll.View = System.Windows.Forms.View.Details;
			this.lvAll.ItemActivate += new System.EventHandler(this.lvAll_ItemActivate);
			this.lvAll.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
			this.lvAll.GotFocus += new System.EventHandler(this.lvAll_GotFocus);
			this.lvAll.LostFocus += new System.EventHandler(this.lvAll_LostFocus);
			// 
			// lvNeed
			// 
			this.lvNeed.Activation = System.Windows.Forms.ItemActivation.TwoClick;
			this.lvNeed.CheckBoxes = true;
			this.lvNeed.Font = new System.Drawing.Font("Nina", 10F, System.Drawing.FontStyle.Regular);
			this.lvNeed.FullRowSelect = true;
			this.lvNeed.Location = new System.Drawing.Point(0, 33);
			this.lvNeed.Size = new System.Drawing.Size(176, 127);
			this.lvNeed.View = System.Windows.Forms.View.Details;
			this.lvNeed.Visible = false;
			this.lvNeed.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvNeed_ItemCheck);
			this.lvNeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
			this.lvNeed.GotFocus += new System.EventHandler(this.lvAll_GotFocus);
			this.lvNeed.LostFocus += new System.EventHandler(this.lvAll_LostFocus);
			// 
			// lblAll
			// 
			this.lblAll.Font = new System.Drawing.Font("Nina", 11F, System.Drawing.FontStyle.Regular);
			this.lblAll.Location = new System.Drawing.Point(3, 161);
			this.lblAll.Size = new System.Drawing.Size(84, 19);
			this.lblAll.Text = "All";
			// 
			// lblNeed
			// 
			this.lblNeed.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.lblNeed.Font = new System.Drawing.Font("Nina", 11F, System.Drawing.FontStyle.Regular);
			this.lblNeed.Location = new System.Drawing.Point(82, 161);
			this.lblNeed.Size = new System.Drawing.Size(94, 19);
			this.lblNeed.Text = "Need";
			// 
			// frmItemList
			// 
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.lblAll);
			this.Controls.Add(this.lblNeed);
			this.Menu = this.mainMenu1;
			this.Text = "Item List";
			this.Load += new System.EventHandler(this.frmItemList_Load);
			this.Deactivate += new System.EventHandler(this.frmItemList_Deactivate);
			this.Closed += new System.EventHandler(this.frmItemList_Closed);
			this.Activated += new System.EventHandler(this.frmItemList_Activated);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmItemList_KeyUp);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmItemList_KeyPress);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmItemList_KeyDown);

		}
		#endregion

		/// <summary>
		/// Moves focus out of the visible list at its ends. Up on the first row, or with no focused
		/// row, goes to the category combo; Down on the last row, or in an empty list, goes to the
		/// store combo. The key is not marked handled, so the list still receives it.
		/// </summary>
		private void listView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case (Keys.Up):
					//Move focus to Combo box if the top of the list is reached
					if(lvAll.Visible)
					{
						if(lvAll.FocusedItem != null)
						{
							if(lvAll.FocusedItem.Index == 0)
							{
								cmbCategory.Focus();
								break;
							}
						}
						else
						{
							cmbCategory.Focus();
							break;
						}
					}
					else
					{
						if(lvNeed.FocusedItem != null)
						{
							if(lvNeed.FocusedItem.Index == 0)
							{
								cmbCategory.Focus();
								break;
							}
						}
						else
						{
							cmbCategory.Focus();
							break;
						}
					}
					break;

				case (Keys.Down):

					//Move focus to Combo box if the bottom of the list is reached.
					if(lvAll.Visible)
					{
						if(lvAll.FocusedItem != null)
						{
							if(lvAll.FocusedItem.Index == lvAll.Items.Count-1)
							{
								cmbStore.Focus();
								break;
							}
						}
						else
						{
							if(lvAll.Items.Count==0)
							{
								cmbStore.Focus();
								break;
							}
						}
					}
					else
					{
						if(lvNeed.FocusedItem != null)
						{
							if(lvNeed.FocusedItem.Index == lvNeed.Items.Count-1)
							{
								cmbStore.Focus();
								break;
							}
						}
						else
						{
							if(lvNeed.Items.Count==0)
							{
								cmbStore.Focus();
								break;
							}
						}
					}
					break;

			}
		}

		/// <summary>
		/// Toggles the focused item of the all view between needed and not needed, using the row
		/// index as the AllItems index. Clearing resets Completed only when completed items are
		/// shown in the need view, and setting needed also resets Completed in that case.
		/// </summary>
		private void lvAll_ItemActivate(object sender, EventArgs e)
		{
			if(lvAll.FocusedItem != null)
			{
				System.Windows.Forms.ListViewItem item = lvAll.FocusedItem;
				System.Windows.Forms.ListViewItem.ListViewSubItem hidden = item.SubItems[item.SubItems.Count-1];
				Item i = sDB.AllItems.getItem(lvAll.FocusedItem.Index);

				i.beginEdit();
				if(i.Needed || i.Completed)
				{
					lvAll.FocusedItem.ImageIndex = -1;
					if(list.ShowCompletedItemsInNeedview)
					{
						i.Completed=false;
					}
					i.Needed = false;
					i.endEdit();
				}
				else 
				{
					lvAll.FocusedItem.ImageIndex = imageIndex;
					i.Needed = true;
					if(sDB.ActiveList.ShowCompletedItemsInNeedview)
						i.Completed=false;

					i.endEdit();

				}
				// Only the Needed sort orders rows by the flag just changed, so only then is the
				// all view refilled to move the row.
				if(lastSorted == Items.SortBy.Needed)
					this.fillList();
				lvAll.Update();
				lvAll.Refresh();
				this.showTotal();
				// The need view is stale now; menuToggle_Click refills it the next time it is
				// shown.
				refreshList=true;
			}

		}

		/// <summary>
		/// Fires on every check change. Without "show completed", checking removes the row (deleted
		/// if auto-delete, else unneeded). With it, completed and needed are both flipped. The
		/// Checked changes made here do not call the handler again.
		/// </summary>
		private void lvNeed_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// e.Index is the ticked row, which need not be the focused one.
			Item i = sDB.NeededItems.getItem(e.Index);
			// Delegates compare by target and method, so this new delegate removes the one already
			// attached; it is detached around each Checked change made here so that change does
			// not call this handler again.
			ItemCheckEventHandler check = new ItemCheckEventHandler(this.lvNeed_ItemCheck);
			i.beginEdit();
			if(!list.ShowCompletedItemsInNeedview)
			{
				// An auto-delete item is removed from the data and its row dropped; any other item
				// is made unneeded and its row removed from the need view.
				if(i.AutoDelete)
				{
					i.delete();
					lvNeed.Items.RemoveAt(e.Index);
				}
				else
				{
					i.Needed=false;
					lvNeed.ItemCheck -= check;
					lvNeed.Items[e.Index].Checked=true;
					lvNeed.ItemCheck += check;
					lvNeed.Update();
					lvNeed.Items.RemoveAt(e.Index);
					i.endEdit();
				}

			}
			else
			{
				// With completed items shown, a tick flips both flags, so a needed item becomes
				// completed and not needed, and the reverse; the refill then redraws every row
				// from the data.
				i.Completed = !i.Completed;
				i.Needed = !i.Needed;
				lvNeed.ItemCheck -= check;
				lvNeed.Items[e.Index].Checked = !lvNeed.Items[e.Index].Checked;
				lvNeed.ItemCheck += check;
				lvNeed.Update();
				i.endEdit();
				this.fillNeedList();
			}
			this.showTotal();
			refreshList=true;
		}

		#region allMenuItems
		/// <summary>
		/// Shows the hidden view. It saves the focused row of the view being hidden, refills the
		/// target only if refreshList is set, swaps label colours, and renames the three option
		/// items, whose handlers choose their action by comparing this text.
		/// </summary>
		private void menuToggle_Click(object sender, System.EventArgs e)
		{
			if(!lvAll.Visible)
			{
				if(lvNeed.FocusedItem !=null)
					selectedIndexNeed = lvNeed.FocusedItem.Index;

				if(refreshList)
				{
					fillList();
					refreshList=false;
				}
				colorChanger();
				lvNeed.Visible=false;
				lvAll.Visible=true;
				menuToggle.Text = "Need";
				this.menumarkNeed.Text = "Mark All Needed";
				this.menumarkUn.Text = "Mark All Unneeded";
				this.menuDeleteUn.Text = "Delete Unneeded";
				lvAll.Focus();

				this.showTotal();
				this.disableOptionsMenu();
			}
			else if(!lvNeed.Visible)
			{
				if(lvAll.FocusedItem !=null)
					selectedIndexAll = lvAll.FocusedItem.Index;

				if(refreshList)
				{
					fillNeedList();
					refreshList=false;
				}
				colorChanger();
				lvNeed.Visible=true;
				lvAll.Visible=false;
				menuToggle.Text = "All";
				this.menumarkNeed.Text = "Mark All Completed";
				this.menumarkUn.Text = "Mark All Uncompleted";
				this.menuDeleteUn.Text = "Clear Completed";
				lvNeed.Focus();

				this.showTotal();
				this.disableOptionsMenu();
			}
		}
		/// <summary>
		/// Swaps the two label background colours; lblNeed starts shaded while lvAll is visible, so
		/// the shaded label marks the hidden view.
		/// </summary>
		private void colorChanger()
		{
			Color back = lblAll.BackColor;
			Color back1 = lblNeed.BackColor;
			lblNeed.BackColor = back;
			lblAll.BackColor = back1;
		}

		#region Menu & Options
		/// <summary>
		/// CanSync is lowered while the dialog is open and raised again when it returns.
		/// </summary>
		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			frmAbout about = new frmAbout();
			GlobalSplashShopper.CanSync = false;
			DialogResult result = about.ShowDialog();
			if (result == DialogResult.Cancel)
			{
				about.Close();
			}
			GlobalSplashShopper.CanSync = true;
		}

		/// <summary>
		/// The item text picks the action. In the all view every needed item is made unneeded after
		/// confirmation; in the need view, completed items must be shown, otherwise only the
		/// warning appears. Both views are reloaded in every case.
		/// </summary>
		private void menumarkUn_Click(object sender, System.EventArgs e)
		{
			GlobalSplashShopper.CanSync = false;
			if(lvAll.FocusedItem !=null)
				selectedIndexAll = lvAll.FocusedItem.Index;
			if(lvNeed.FocusedItem !=null)
				selectedIndexNeed = lvNeed.FocusedItem.Index;
			if(this.menumarkUn.Text.CompareTo("Mark All Unneeded")==0)
			{
				DialogResult res = MessageBox.Show("Are you sure you want to Mark All of the Items as Unneeded?", this.menumarkUn.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
				if(res==DialogResult.Yes)
				{
					sDB.NeededItems.markAllUnneeded();
				}
			}
			else 
			{
				if(!list.ShowCompletedItemsInNeedview)
					MessageBox.Show(str, this.menumarkUn.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
				else
				{
					DialogResult res = MessageBox.Show("Are You Sure you want to Mark All of the Items as Uncompleted?", this.menumarkUn.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
					if(res==DialogResult.Yes)
					{
						sDB.NeededItems.markAllUncompleted();
					}
				}
			}
			this.reLoadList();
			GlobalSplashShopper.CanSync = true;
		}

		/// <summary>
		/// In the all view every item is marked needed; in the need view every needed item is
		/// marked completed, passing whether completed items stay shown in that view.
		/// </summary>
		private void menumarkNeed_Click(object sender, System.EventArgs e)
		{
			GlobalSplashShopper.CanSync = false;
			if(lvAll.FocusedItem !=null)
				selectedIndexAll = lvAll.FocusedItem.Index;
			if(lvNeed.FocusedItem !=null)
				selectedIndexNeed = lvNeed.FocusedItem.Index;
			if(this.menumarkNeed.Text.CompareTo("Mark All Needed")==0)
			{
				DialogResult res = MessageBox.Show("Are you sure you want to Mark all of the Items As Needed?", this.menumarkNeed.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
				if(res == DialogResult.Yes)
				{
					sDB.AllItems.markAllNeeded();
				}

			}
			else 
			{
				DialogResult res = MessageBox.Show("Are you sure you want to Mark All of the Items as Completed?", "Complete All", MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
				if(res == DialogResult.Yes)
				{
					if(!list.ShowCompletedItemsInNeedview)
						sDB.NeededItems.markAllCompleted(false);
					else
						sDB.NeededItems.markAllCompleted(true);
				}
			}
			this.reLoadList();
			GlobalSplashShopper.CanSync = true;
		}

		/// <summary>
		/// The combo handlers are detached while the list dialog is open so that combo changes do
		/// not refilter. The tax is read before the dialog and compared after it, so a tax change
		/// is broadcast only when it really changed; the icon and the whole view are then rebuilt.
		/// </summary>
		private void menuListInfo_Click(object sender, System.EventArgs e)
		{
			frmNewCategory categories = new frmNewCategory(sDB.ActiveList );
			if(lvAll.FocusedItem !=null)
				selectedIndexAll = lvAll.FocusedItem.Index;
			if(lvNeed.FocusedItem !=null)
				selectedIndexNeed = lvNeed.FocusedItem.Index;

			cmbCategory.SelectedValueChanged-= new EventHandler(this.cmbCategory_SelectedValueChanged);
			cmbStore.SelectedValueChanged-= new EventHandler(this.cmbCategory_SelectedValueChanged);

			
			//Check to see if we changed the tax.

			double OldTax = list.Tax;
			GlobalSplashShopper.CanSync = false;
			DialogResult result = categories.ShowDialog();
			if (result == DialogResult.Cancel)
			{
				categories.Close();
			}
			if (listChanged)
			{
				if(OldTax != list.Tax) { sDB.broadcastTaxChange(); }
				if (list.Icon == 0)
				{
					imageIndex = GlobalSplashShopper.defaultIcon; ;
				}
				else
				{
					imageIndex = list.Icon;
				}
				changedList();
			}
			cmbCategory.SelectedValueChanged+= new EventHandler(this.cmbCategory_SelectedValueChanged);
			cmbStore.SelectedValueChanged+= new EventHandler(this.cmbCategory_SelectedValueChanged);
			GlobalSplashShopper.CanSync = true;
		}

		/// <summary>
		/// The menu text is the point size, "7" through "12"; it is stored in the list, every size
		/// check is cleared, and setListViewFont checks the matching entry.
		/// </summary>
		private void menuFontSize_Click(object sender, System.EventArgs e)
		{
			if(lvAll.FocusedItem !=null)
				selectedIndexAll = lvAll.FocusedItem.Index;
			if(lvNeed.FocusedItem !=null)
				selectedIndexNeed = lvNeed.FocusedItem.Index;

			MenuItem item = (MenuItem)sender;
			list.beginEdit();
			list.FontSize= Convert.ToInt32(item.Text);
			list.endEdit();
			menuSize10.Checked = false;
			menuSize11.Checked = false;
			menuSize9.Checked=false;
			menuSize12.Checked = false;
			menuSize7.Checked = false;
			menuSize8.Checked = false;

			//Set the fontSize
			setListViewFont(Convert.ToInt32(item.Text));
		}
		/// <summary>
		/// Only the two list views take the new font. A size outside 7 to 12 leaves every size
		/// entry unchecked.
		/// </summary>
		private void setListViewFont(int fontSize)
		{
			Font f = new Font("Nina", fontSize, FontStyle.Regular);
			lvAll.Font = f;
			lvNeed.Font = f;
			lvAll.Update();
			lvAll.Refresh();
			lvNeed.Update();
			lvNeed.Refresh();
			if(fontSize==10)
				menuSize10.Checked=true;
			else if(fontSize==11)
				menuSize11.Checked=true;
			else if(fontSize==12)
				menuSize12.Checked=true;
			else if(fontSize == 7)
				menuSize7.Checked=true;
			else if(fontSize == 8)
				menuSize8.Checked=true;
			else if(fontSize == 9)
				menuSize9.Checked = true;
		}
		/// <summary>
		/// A preference change shows up as listChanged, which rebuilds headers, sort menu, sort and
		/// rows through changedList.
		/// </summary>
		private void menuPref_Click(object sender, System.EventArgs e)
		{
			if(lvAll.FocusedItem !=null)
				selectedIndexAll = lvAll.FocusedItem.Index;
			if(lvNeed.FocusedItem !=null)
				selectedIndexNeed = lvNeed.FocusedItem.Index;

			frmPreferences preferences = new frmPreferences();
			GlobalSplashShopper.CanSync = false;
			DialogResult result = preferences.ShowDialog();
			if (result == DialogResult.Cancel)
			{
				preferences.Close();
			}
			if(listChanged)
				this.changedList();
			GlobalSplashShopper.CanSync = true;
		}

		/// <summary>
		/// Column visibility lives in the list, so a change rebuilds headers, the sort menu and
		/// rows through changedList.
		/// </summary>
		private void menucols_Click(object sender, System.EventArgs e)
		{
			if(lvAll.FocusedItem !=null)
				selectedIndexAll = lvAll.FocusedItem.Index;
			if(lvNeed.FocusedItem !=null)
				selectedIndexNeed = lvNeed.FocusedItem.Index;

			frmColumns colum = new frmColumns();
			GlobalSplashShopper.CanSync = false;
			DialogResult result = colum.ShowDialog();
			if (result == DialogResult.Cancel)
			{
				colum.Close();
			}
			if(listChanged)
				this.changedList();
			GlobalSplashShopper.CanSync = true;
		}

		/// <summary>
		/// The item text picks the action. The all view permanently deletes unneeded items from
		/// AllItems after confirmation; the need view clears completed items, and only when the
		/// list shows them there.
		/// </summary>
		private void menuDeleteUn_Click(object sender, System.EventArgs e)
		{
			GlobalSplashShopper.CanSync = false;
			if(lvAll.FocusedItem !=null)
				selectedIndexAll = lvAll.FocusedItem.Index;
			if(lvNeed.FocusedItem !=null)
				selectedIndexNeed = lvNeed.FocusedItem.Index;

			if(this.menuDeleteUn.Text.CompareTo("Delete Unneeded")==0)
			{
				DialogResult res = MessageBox.Show("Are you sure you want to delete the unneeded items in this category?\nWarning:This will permanently delete the items.", this.menuDeleteUn.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
				if(res==DialogResult.Yes)
				{
					sDB.AllItems.deleteUnneeded();
				}
			}
			else 
			{
				if(!list.ShowCompletedItemsInNeedview)
					MessageBox.Show(str, this.menuDeleteUn.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
				else
				{
					DialogResult res = MessageBox.Show("Are You Sure you want to clear the Completed Items from the Need View?", this.menuDeleteUn.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
					if(res==DialogResult.Yes)
					{
						clearCompleted();
					}
				}
			}
			this.reLoadList();
			GlobalSplashShopper.CanSync = true;

		}

		private void clearCompleted()
		{
			sDB.NeededItems.clearCompleted();
		}

		/// <summary>
		/// A blank item is added before the dialog opens. Abort deletes it, and Cancel runs
		/// customCheck on the dialog before deleting it. When an item change was seen, both
		/// collections are refiltered with the current combo values and reloaded.
		/// </summary>
		private void menuNewItem_Click(object sender, System.EventArgs e)
		{
			sDB.AllItems.viewChanged +=new View.ViewChanged(this.AllItems_viewChanged);
			if(lvAll.FocusedItem !=null)
				selectedIndexAll = lvAll.FocusedItem.Index;
			if(lvNeed.FocusedItem !=null)
				selectedIndexNeed = lvNeed.FocusedItem.Index;

			cmbCategory.SelectedValueChanged-= new EventHandler(this.cmbCategory_SelectedValueChanged);
			cmbStore.SelectedValueChanged-= new EventHandler(this.cmbCategory_SelectedValueChanged);

			Item i = sDB.AllItems.addNew();
			ID = i.ID;
			frmItemView item = new frmItemView(i);
			GlobalSplashShopper.CanSync = false;
			DialogResult result = item.ShowDialog();
			if (result == DialogResult.Abort)
			{
				i.delete();
				ID = 0;
			}
			if (result == DialogResult.Cancel)
			{
				item.customCheck();
				i.delete();
				item.Close();
				ID=0;
			}

			cmbCategory.SelectedValueChanged+= new EventHandler(this.cmbCategory_SelectedValueChanged);
			cmbStore.SelectedValueChanged+= new EventHandler(this.cmbCategory_SelectedValueChanged);
			if(itemChanged)
			{
				int Store = (int)cmbStore.SelectedValue;
				int Category = (int)cmbCategory.SelectedValue;
				sDB.AllItems.filter(Store, Category);
				sDB.NeededItems.filter(Store, Category);
				this.reLoadList();
				showTotal();
				sDB.AllItems.viewChanged -= new View.ViewChanged(this.AllItems_viewChanged);
				itemChanged=false;
				this.disableOptionsMenu();
				ID=0;
			}
			GlobalSplashShopper.CanSync = true;
		}

		/// <summary>
		/// Runs only for deletions: it refilters AllItems to every store and the selected category,
		/// then refills both views.
		/// </summary>
		private void Categories_deleted(View view, DataRowView dataRowView, System.ComponentModel.ListChangedEventArgs e)
		{
			if(e.ListChangedType == System.ComponentModel.ListChangedType.ItemDeleted)
			{
				GlobalSplashShopper.sDB.AllItems.filter(ComboBox.ALL_ID, (int)this.cmbCategory.SelectedValue);
				this.fillList();
				this.fillNeedList();
			}
		}
		/// <summary>
		/// A quick list can be made only when at least one item is needed or completed; the Lists
		/// submenu is rebuilt only if the dialog changed the quick lists.
		/// </summary>
		private void menuNewList_Click(object sender, System.EventArgs e)
		{
			GlobalSplashShopper.CanSync = false;
			if(sDB.NeededItems.nTotalNeededItems(NeededItems.CountOf.NeededAndCompletedItems) != 0)
			{
				if(lvAll.FocusedItem !=null)
					selectedIndexAll = lvAll.FocusedItem.Index;
				if(lvNeed.FocusedItem !=null)
					selectedIndexNeed = lvNeed.FocusedItem.Index;
				frmNewList newlist = new frmNewList(sDB.QuickLists, GlobalSplashShopper.maxQuickListname);
				DialogResult result = newlist.ShowDialog();
				if (result == DialogResult.Cancel)
				{
					newlist.Close();
				}

				if(quickListChanged)
				{
					this.addQuickList();
					this.setBooleans();
				}
			}
			else
			{
				MessageBox.Show("You don't currently have any items marked as needed.Mark the items that you would like in your list and try again", "Memorized Lists", MessageBoxButtons.OK, MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
			}
			GlobalSplashShopper.CanSync = true;
		}
		#endregion

		private void AllItems_viewChanged(View view, DataRowView dataRowView, ListChangedEventArgs e)
		{
			itemChanged=true;
		}
		private void QuickLists_viewChanged(View view, DataRowView dataRowView, ListChangedEventArgs e)
		{
			quickListChanged=true;
		}
		/// <summary>
		/// Writes the needed count into the list only when it differs, so an unchanged list is not
		/// edited.
		/// </summary>
		private  void saveListPreferences()
		{
			if (list.nNeededItems != sDB.NeededItems.nTotalNeededItems(NeededItems.CountOf.NeededItems))
			{
				list.beginEdit();
				list.nNeededItems = sDB.NeededItems.nTotalNeededItems(NeededItems.CountOf.NeededItems);
				list.endEdit();
			}
		}

		/// <summary>
		/// The combo handlers are detached before saving; setting DialogResult ends the form when
		/// it was opened with ShowDialog.
		/// </summary>
		private void menuBack_Click(object sender, System.EventArgs e)
		{

			cmbCategory.SelectedValueChanged-= new EventHandler(this.cmbCategory_SelectedValueChanged);
			cmbStore.SelectedValueChanged-= new EventHandler(this.cmbCategory_SelectedValueChanged);

			menuSave_Click(this,null);
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Each of the three total groups works like a radio group: the clicked entry is checked,
		/// its two siblings are unchecked, and the labels are redrawn.
		/// </summary>
		private void menuAllNeeded_Click(object sender, System.EventArgs e)
		{
			this.menuAllNeeded.Checked = true;
			this.menuAllTotal.Checked = false;
			this.menuAllUnneeded.Checked = false;
			this.showTotal();
		}

		private void menuAllTotal_Click(object sender, System.EventArgs e)
		{
			this.menuAllNeeded.Checked = false;
			this.menuAllTotal.Checked = true;
			this.menuAllUnneeded.Checked = false;
			this.showTotal();
		}

		private void menuAllUnneeded_Click(object sender, System.EventArgs e)
		{
			this.menuAllNeeded.Checked = false;
			this.menuAllTotal.Checked = false;
			this.menuAllUnneeded.Checked = true;
			this.showTotal();
		}

		/// <summary>
		/// Same pattern for the Need label's three totals.
		/// </summary>
		private void menuNeeded_Click(object sender, System.EventArgs e)
		{
			this.menuNeeded.Checked = true;
			this.menuTotalCompleted.Checked = false;
			this.menuTotalUncompleted.Checked = false;
			this.showTotal();
		}

		private void menuTotalCompleted_Click(object sender, System.EventArgs e)
		{
			this.menuTotalCompleted.Checked = true;
			this.menuNeeded.Checked = false;
			this.menuTotalUncompleted.Checked = false;
			this.showTotal();
		}

		private void menuTotalUncompleted_Click(object sender, System.EventArgs e)
		{
			this.menuTotalCompleted.Checked = false;
			this.menuNeeded.Checked = false;
			this.menuTotalUncompleted.Checked = true;
			this.showTotal();
		}

		/// <summary>
		/// Every column sort handler follows the same steps: set the key, enable the direction
		/// item, which the need sorts disable, then sort and reload.
		/// </summary>
		private void menuSortItems_Click(object sender, System.EventArgs e)
		{
			lastSorted = Items.SortBy.Name;
			menuSortAscending.Enabled=true;
			reSort();
			this.reLoadList();
		}

		/// <summary>
		/// sortNeeded is stored so that reSort repeats the needed-first sort later.
		/// </summary>
		private void menuSortNeed_Click(object sender, System.EventArgs e)
		{
			NeedSort();
			sortNeeded=true;
		}
		/// <summary>
		/// Direction is fixed by the entry chosen (false here, true in unNeedSort), so the
		/// direction item is disabled for need sorts.
		/// </summary>
		private void NeedSort()
		{
			lastSorted = Items.SortBy.Needed;
			sDB.AllItems.sort(Items.SortBy.Needed, false, false);
			sDB.NeededItems.sort(Items.SortBy.Needed, false, SortCompletedatBottom);
			this.menuSortAscending.Enabled=false;
			this.reLoadList();
		}

		private void menuSortStore_Click(object sender, System.EventArgs e)
		{
			lastSorted = Items.SortBy.Store;
			menuSortAscending.Enabled=true;
			reSort();
			this.reLoadList();
		}

		/// <summary>
		/// The text shows the current direction and a click flips it: "Ascending" becomes
		/// "Descending" with SortType false, and the reverse.
		/// </summary>
		private void menuSortAscending_Click(object sender, System.EventArgs e)
		{
			if(menuSortAscending.Text.CompareTo("Ascending")==0)
			{
				menuSortAscending.Text = "Descending";
				this.SortType=false;
			}
			else
			{
				menuSortAscending.Text = "Ascending";
				this.SortType=true;
			}
			reSort();
			this.reLoadList();
		}

		/// <summary>
		/// A need sort keeps its own direction (sortNeeded) instead of SortType, and the general
		/// sort on lastSorted is left out.
		/// </summary>
		private void reSort()
		{
			if(lastSorted == Items.SortBy.Needed)
			{
				if(sortNeeded)NeedSort();
				else unNeedSort();
				return;
			}
			// The all view is never sorted with completed items at the bottom; the need view
			// follows the list's preference.
			sDB.AllItems.sort(lastSorted, SortType, false);
			sDB.NeededItems.sort(lastSorted, SortType, SortCompletedatBottom);
		}

		private void menuSortCategory_Click(object sender, System.EventArgs e)
		{
			lastSorted = Items.SortBy.Category;
			menuSortAscending.Enabled=true;
			reSort();
			this.reLoadList();
		}

		private void menuSortCustom1_Click(object sender, System.EventArgs e)
		{
			lastSorted = Items.SortBy.Custom1;
			menuSortAscending.Enabled=true;
			reSort();
			this.reLoadList();
		}

		private void menuSortCustom2_Click(object sender, System.EventArgs e)
		{
			lastSorted = Items.SortBy.Custom2;
			menuSortAscending.Enabled=true;
			reSort();
			this.reLoadList();
		}

		private void menuSortQuantity_Click(object sender, System.EventArgs e)
		{
			lastSorted = Items.SortBy.Qty;
			menuSortAscending.Enabled=true;
			reSort();
			this.reLoadList();
		}

		private void menuSortUnits_Click(object sender, System.EventArgs e)
		{
			lastSorted = Items.SortBy.Units;
			menuSortAscending.Enabled=true;
			reSort();
			this.reLoadList();
		}

		private void menuSortPrice_Click(object sender, System.EventArgs e)
		{
			lastSorted = Items.SortBy.Price;
			menuSortAscending.Enabled=true;
			reSort();
			this.reLoadList();
		}

		private void menuSortCoupon_Click(object sender, System.EventArgs e)
		{
			lastSorted = Items.SortBy.IsCoupon;
			menuSortAscending.Enabled=true;
			reSort();
			this.reLoadList();
		}

		private void menuSortNote_Click(object sender, System.EventArgs e)
		{
			lastSorted = Items.SortBy.Note;
			menuSortAscending.Enabled=true;
			reSort();
			this.reLoadList();
		}

		/// <summary>
		/// The clicked entry's text is looked up as a quick-list name to get the ID that is
		/// applied.
		/// </summary>
		private void menuListname_click(object sender, System.EventArgs e)
		{
			MenuItem m = (MenuItem)sender;
			sDB.QuickLists.applyQuickList( sDB.QuickLists.getID(m.Text ));
			this.reLoadList();
		}
		/// <summary>
		/// menuLists.Enabled serves as the "has quick lists" test, because addQuickList sets it
		/// from the quick-list count.
		/// </summary>
		private void menuUpdateQuick_Click(object sender, System.EventArgs e)
		{
			GlobalSplashShopper.CanSync = false;
			if(this.menuLists.Enabled)
			{
				if(sDB.NeededItems.nTotalNeededItems(NeededItems.CountOf.NeededAndCompletedItems)!=0)
				{
					if(lvAll.FocusedItem !=null)
						selectedIndexAll = lvAll.FocusedItem.Index;
					if(lvNeed.FocusedItem !=null)
						selectedIndexNeed = lvNeed.FocusedItem.Index;
					frmUpdateQuick updatequick = new frmUpdateQuick();
					DialogResult result = updatequick.ShowDialog();
					if (result == DialogResult.Cancel)
					{
						updatequick.Close();
					}
					if(quickListChanged)
					{
						this.addQuickList();
						this.setBooleans();
					}
				}
				else
				{
					MessageBox.Show("You don't currently have any items marked as needed.Mark the items that you would like in your list and try again.", "Memorized Lists", MessageBoxButtons.OK, MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
				}
			}
			else
			{
				MessageBox.Show("You currently don't have any QuickLists to update.", "No QuickLists", MessageBoxButtons.OK, MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
			}
			GlobalSplashShopper.CanSync = true;
		}

		/// <summary>
		/// The names dialog is reused with a quick-list title, and the Lists submenu is rebuilt
		/// only when a quick list changed.
		/// </summary>
		private void menuEditQuick_Click(object sender, System.EventArgs e)
		{
			GlobalSplashShopper.CanSync = false;
			if(lvAll.FocusedItem !=null)
				selectedIndexAll = lvAll.FocusedItem.Index;
			if(lvNeed.FocusedItem !=null)
				selectedIndexNeed = lvNeed.FocusedItem.Index;
			frmEditNames editquick = new frmEditNames(sDB.QuickLists, GlobalSplashShopper.maxQuickListname);
			editquick.Text = "Edit QuickList";
			DialogResult result = editquick.ShowDialog();
			if (result == DialogResult.Cancel)
			{
				editquick.Close();
			}

			//if	the user made any changes to the quick lists
			if(quickListChanged)
			{
				this.addQuickList();
				this.setBooleans();
			}
			GlobalSplashShopper.CanSync = true;
		}
		#endregion

		/// <summary>
		/// Layout, then filters opened to every store and category, then headers, which set visCol
		/// and must come before the sort menu and the fills. The sort starts by name, ascending,
		/// with needed-first remembered. Data events are hooked after the first fill, and the combo
		/// SelectedValueChanged handlers last, so setup changes do not run the filter handler.
		/// </summary>
		private void frmItemList_Load(object sender, System.EventArgs e)
		{
			this.setFormControls();
			this.addControls();
			sDB.AllItems.filter(ComboBox.ALL_ID, ComboBox.ALL_ID);
			sDB.NeededItems.filter(ComboBox.ALL_ID, ComboBox.ALL_ID);
			this.Text = list.Name;
			if(list.Icon ==0)imageIndex = GlobalSplashShopper.defaultIcon;
			else imageIndex = list.Icon;
			imgList = GlobalSplashShopper.imgList;
			lvAll.SmallImageList = imgList;

			
			createHeaders();
			addSortItems();
			addQuickList();
			loadPreferences();
			lastSorted = Items.SortBy.Name;
			SortType=true;
			SortCompletedatBottom = sDB.ActiveList.SortCompletedItemsAtBottom;
			sortNeeded=true;
			reSort();
			
			fillList();
			fillNeedList();
			showTotal();
			registerEvents();
			setBooleans();
			disableOptionsMenu();
			setItemMenu();
			setListViewFont(list.FontSize);
			refreshList=false;
			this.Focus();
			this.cmbCategory.KeyUp+=new KeyEventHandler(this.cmbCategory_KeyUp);
			this.cmbStore.KeyUp+=new KeyEventHandler(this.cmbCategory_KeyUp);
			this.KeyUp+=new KeyEventHandler(this.cmbCategory_KeyUp);
			cmbStore.EnableEventHandler=true;
			cmbCategory.EnableEventHandler=true;
			cmbCategory.SelectedValueChanged +=new EventHandler(this.cmbCategory_SelectedValueChanged);
			cmbStore.SelectedValueChanged +=new EventHandler(this.cmbCategory_SelectedValueChanged);
			disableOptionsMenu();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Acts only while a list view has focus. It opens the focused row of the visible view
		/// through that view's collection, watches AllItems for changes, and on a change refilters
		/// both collections with the current combo values and refills.
		/// </summary>
		private void menuItemView_Click(object sender, System.EventArgs e)
		{
			if(lvAll.FocusedItem != null)
				selectedIndexAll = lvAll.FocusedItem.Index;
			if(lvNeed.FocusedItem != null)
				selectedIndexNeed = lvNeed.FocusedItem.Index;
			
			if(lvAll.Focused || lvNeed.Focused)
			{
				cmbCategory.SelectedValueChanged-= new EventHandler(this.cmbCategory_SelectedValueChanged);
				cmbStore.SelectedValueChanged-= new EventHandler(this.cmbCategory_SelectedValueChanged);
				if(lvAll.Visible && lvAll.FocusedItem != null)
				{
					sDB.AllItems.viewChanged +=new View.ViewChanged(this.AllItems_viewChanged);

					frmItemView item = new frmItemView(sDB.AllItems.getItem(lvAll.FocusedItem.Index ));
					ID = sDB.AllItems.getItem(lvAll.FocusedItem.Index).ID;
					GlobalSplashShopper.CanSync = false;
					DialogResult result = item.ShowDialog();
					if (result == DialogResult.Cancel)
					{
						item.Close();
						item.customCheck();
					}
				}
				else if(lvNeed.Visible && lvNeed.FocusedItem != null)
				{
					sDB.AllItems.viewChanged +=new View.ViewChanged(this.AllItems_viewChanged);
					frmItemView item = new frmItemView(sDB.NeededItems.getItem(lvNeed.FocusedItem.Index));
					ID = sDB.NeededItems.getItem(lvNeed.FocusedItem.Index).ID;
					GlobalSplashShopper.CanSync = false;
					DialogResult result = item.ShowDialog();
					if (result == DialogResult.Cancel)
					{
						item.Close();
						item.customCheck();
					}
				}
				cmbCategory.SelectedValueChanged+= new EventHandler(this.cmbCategory_SelectedValueChanged);
				cmbStore.SelectedValueChanged+= new EventHandler(this.cmbCategory_SelectedValueChanged);
				sDB.AllItems.viewChanged -= new View.ViewChanged(this.AllItems_viewChanged);
				if(itemChanged)
				{
					int Store = (int)cmbStore.SelectedValue;
					int Category = (int)cmbCategory.SelectedValue;
					sDB.AllItems.filter(Store, Category);
					sDB.NeededItems.filter(Store, Category);
					this.fillList();
					this.fillNeedList();
					showTotal();
					itemChanged=false;
					this.disableOptionsMenu();
					ID=0;
				}
				GlobalSplashShopper.CanSync = true;
			}

		}

		private void frmItemList_Deactivate(object sender, System.EventArgs e){}
		/// <summary>
		/// The override does not call base.OnDeactivate, so the Deactivate event, and
		/// frmItemList_Deactivate with it, is not raised.
		/// </summary>
		protected override void OnDeactivate(EventArgs e)
		{
			//we are leaving the item list
		}

		private void frmItemList_Closed(object sender, System.EventArgs e){}

		/// <summary>
		/// sortNeeded is cleared so that reSort repeats the unneeded-first sort.
		/// </summary>
		private void menuSortunneed_Click(object sender, System.EventArgs e)
		{
			unNeedSort();
			sortNeeded=false;
		}
		private void unNeedSort()
		{
			lastSorted = Items.SortBy.Needed;
			sDB.AllItems.sort(Items.SortBy.Needed, true, false);
			sDB.NeededItems.sort(Items.SortBy.Needed, true, SortCompletedatBottom);
			this.menuSortAscending.Enabled=false;
			this.reLoadList();
		}

		/// <summary>
		/// Deletes by ID from the collection of the visible view, then refills both. The fills
		/// already clamp the saved indices to the new row counts, so deleting the last of 5 rows
		/// moves the saved index from 4 to 3 before it is reselected.
		/// </summary>
		private void menuDelete_Click(object sender, System.EventArgs e)
		{
			if(lvAll.FocusedItem !=null)
				selectedIndexAll = lvAll.FocusedItem.Index;
			if(lvNeed.FocusedItem !=null)
				selectedIndexNeed = lvNeed.FocusedItem.Index;

			if(lvNeed.Focused || lvAll.Focused)
			{
				DialogResult res = MessageBox.Show("Are you sure you want to permanently delete this item?", "Delete Item", MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
				if(res == DialogResult.Yes)
				{
					if(!lvNeed.Visible && lvAll.FocusedItem !=null)
					{
						sDB.AllItems.delete(sDB.AllItems.getItem(lvAll.FocusedItem.Index).ID);
					}
					else if(!lvAll.Visible && lvNeed.FocusedItem !=null)
					{
						sDB.NeededItems.delete(sDB.NeededItems.getItem(lvNeed.FocusedItem.Index).ID);
					}
					this.fillList();
					this.fillNeedList();
					this.showTotal();
					if(lvAll.Items.Count > 0) 
					{
						if(lvAll.Items[selectedIndexAll]==null)selectedIndexAll--;
						lvAll.Items[selectedIndexAll].Selected = true;
						lvAll.Items[selectedIndexAll].Focused = true;
						lvAll.EnsureVisible(selectedIndexAll);

					}
					if(lvNeed.Items.Count > 0) 
					{
						if(lvNeed.Items[selectedIndexNeed]==null) selectedIndexNeed--;
						lvNeed.Items[selectedIndexNeed].Selected = true;
						lvNeed.Items[selectedIndexNeed].Focused = true;
						lvNeed.EnsureVisible(selectedIndexNeed);
					}
					disableOptionsMenu();
				}
			}
		}

		/// <summary>
		/// Shared by both list views, so focus changes keep the Item menu in step.
		/// </summary>
		private void lvAll_GotFocus(object sender, System.EventArgs e)
		{
			setItemMenu();
		}
		/// <summary>
		/// Delete and View/Edit are enabled only when a list view has focus and its collection is
		/// not empty.
		/// </summary>
		private void setItemMenu()
		{
			if(lvAll.Focused)
			{
				if(sDB.AllItems.count>0)
				{
					menuDelete.Enabled=true;
					menuItemView.Enabled=true;
				}
				else
				{
					menuDelete.Enabled=false;
					menuItemView.Enabled=false;
				}
			}
			else if(lvNeed.Focused)
			{
				if(sDB.NeededItems.count>0)
				{
					menuDelete.Enabled=true;
					menuItemView.Enabled=true;
				}
				else
				{
					menuDelete.Enabled=false;
					menuItemView.Enabled=false;
				}
			}
			else
			{
				menuDelete.Enabled=false;
				menuItemView.Enabled=false;
			}
		}
		private void lvAll_LostFocus(object sender, System.EventArgs e)
		{
			this.setItemMenu();
		}

		private void lvNeed_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
		}

		/// <summary>
		/// Any key released on the form itself sends focus to the store combo.
		/// </summary>
		private void frmItemList_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			cmbStore.Focus();
		}

		private void frmItemList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		/// <summary>
		/// Marks escape handled without the message OnKeyPress shows.
		/// </summary>
		private void frmItemList_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == 27)
			{
				e.Handled=true;
			}
		}

		/// <summary>
		/// receivedData[1] is the list name. A new name adds a list, copies the received values and
		/// renames the received "&lt;Name&gt;.xml" beside the executable to "&lt;ID&gt;.xml"; for
		/// example "Groceries.xml" becomes "7.xml" when the new list gets ID 7. An existing name
		/// asks to replace: yes overwrites that list's values and file, no deletes the received
		/// file and resets the received state.
		/// </summary>
		public void dataProcessingList()
		{
			List tempList;

			if(GlobalSplashShopper.sDB.Lists.getID(this.receivedData[1].ToString()) == -1)
			{
				Cursor.Current = Cursors.WaitCursor;
				tempList=GlobalSplashShopper.sDB.Lists.addNew();
				this.setValuesOfList(tempList);
				// The directory comes from the executing assembly's CodeBase, and a backslash is
				// appended before file names are joined.
				string currentDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName ().CodeBase);
				currentDir+="\\";
				try
				{
					string s = currentDir+tempList.Name+".xml";
					if(isPlainFileName(tempList.Name) && File.Exists(s))
					{
						System.IO.File.Move(currentDir+tempList.Name+".xml", currentDir+tempList.ID+".xml");
					}
					else
					{
						MessageBox.Show("File Not Found");
					}
				}
				catch(UnauthorizedAccessException ex1)
				{
					MessageBox.Show(ex1.Message);
				}	
				catch(IOException ex)
				{
					MessageBox.Show(ex.ToString());
				}
				Cursor.Current = Cursors.Default;

			}
			else
			{
				DialogResult dr = MessageBox.Show("The list with that name already exists. Do you want to replace it?", "Confirm Replace",  MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if(dr == DialogResult.Yes)
				{
					Cursor.Current = Cursors.WaitCursor;
					int ID = GlobalSplashShopper.sDB.Lists.getID(this.receivedData[1].ToString());
					List currentList; currentList = GlobalSplashShopper.sDB.Lists.getItemByPk(ID);
					this.setValuesOfList(currentList);
					string s = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName ().CodeBase)+"\\"+currentList.Name+".xml";
					string replaced = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName ().CodeBase)+"\\"+currentList.ID+".xml";
					
					// The received file takes the place of the existing list's file.
					if(isPlainFileName(currentList.Name) && File.Exists(s))
					{
						// The existing "<ID>.xml" is deleted first, since the move into that name
						// fails while the file still exists.
						File.Delete(replaced);
						System.IO.File.Move(s, replaced);
					}
					else
					{
						MessageBox.Show("File Not Found");
					}
					Cursor.Current = Cursors.Default;
				}
				else if(dr == DialogResult.No)
				{
					System.IO.File.Delete(this.fileName);
					this.receivedString="";
					this.fileName="";
					this.receivedData=null;
				}
			}
		}
		/// <summary>
		/// False for a null or empty name or one holding any character invalid in a file name, such
		/// as a backslash.
		/// </summary>
		private static bool isPlainFileName(string name)
		{
			return !string.IsNullOrEmpty(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
		}
		/// <summary>
		/// Copies received fields 1 to 26 into the given list by position; index 0 is not read
		/// here. The parameter shadows the list field. A boolean field must read "True" or "False"
		/// in any case and a number must parse, or the conversion throws out of this method.
		/// </summary>
		public void setValuesOfList(List list)
		{
			list.beginEdit();
			list.Name = this.receivedData[1].ToString();
			list.Custom1 = this.receivedData[2].ToString();
			list.Custom2 = this.receivedData[3].ToString();
			list.FontName = this.receivedData[4].ToString();
			list.FontSize = Convert.ToInt32(this.receivedData[5].ToString());
			list.FontStyle = Convert.ToInt32(this.receivedData[6].ToString());
			list.Icon = Convert.ToInt32(this.receivedData[7].ToString());
			list.MarkEditedItemsAsNeeded = Convert.ToBoolean(this.receivedData[8].ToString());
			list.MarkNewItemsAsTaxable = Convert.ToBoolean(this.receivedData[9].ToString());
			list.nNeededItems = Convert.ToInt32(this.receivedData[10].ToString());
			list.ShowColumnCategory = Convert.ToBoolean(this.receivedData[11].ToString());
			list.ShowColumnCustom1 = Convert.ToBoolean(this.receivedData[12].ToString());
			list.ShowColumnCustom2 = Convert.ToBoolean(this.receivedData[13].ToString());
			list.ShowColumnIsCoupon = Convert.ToBoolean(this.receivedData[14].ToString());
			list.ShowColumnNote = Convert.ToBoolean(this.receivedData[15].ToString());
			list.ShowColumnPrice = Convert.ToBoolean(this.receivedData[16].ToString());
			list.ShowColumnQty = Convert.ToBoolean(this.receivedData[17].ToString());
			list.ShowColumnStore = Convert.ToBoolean(this.receivedData[18].ToString());
			list.ShowColumnUnits = Convert.ToBoolean(this.receivedData[19].ToString());
			list.ShowCompletedItemsInNeedview = Convert.ToBoolean(this.receivedData[20].ToString());
			list.ShowDecimalsInPriceColumn = Convert.ToBoolean(this.receivedData[21].ToString());
			list.ShowTotal = Convert.ToBoolean(this.receivedData[22].ToString());
			list.SortCompletedItemsAtBottom = Convert.ToBoolean(this.receivedData[23].ToString());
			list.Store = this.receivedData[24].ToString();
			list.Tax = Convert.ToDouble(this.receivedData[25].ToString());
			list.TrackPerStorePrices = Convert.ToBoolean(this.receivedData[26].ToString());
			list.endEdit();
		}
		/// <summary>
		/// Items arrive as records of 9 fields starting at index 2: name, tax flag, auto-delete,
		/// Custom1, Custom2, coupon flag, note, price and quantity. With 20 elements the records
		/// start at 2 and 11, and 20 stops the loop. An unknown name becomes a new needed item; a
		/// known name is only marked needed.
		/// </summary>
		public void dataProcessingNeededItems()
		{
			DialogResult dr = MessageBox.Show("Would you like to receive the Needed Items into the current list?", "Beam Receive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			if(dr == DialogResult.Yes)
			{
				Cursor.Current = Cursors.WaitCursor;
				if(GlobalSplashShopper.sDB.ActiveList != null)
				{
					Item item;
					for(int i=2; i < this.receivedData.Length-1; i+=9)
					{
						int x = i;
						int ID;
						try
						{
							// A lookup that throws ArgumentException is handled like an unknown
							// name, so the item is created.
							ID = GlobalSplashShopper.sDB.AllItems.getID(this.receivedData[x].ToString());
						}
						catch(ArgumentException)
						{
							ID = -1;
						}
						if(ID == -1)
						{
							item = GlobalSplashShopper.sDB.AllItems.addNew();
							item.beginEdit();
							item.Name = this.receivedData[x++].ToString();
							item.ApplyTax = Convert.ToBoolean(Convert.ToString(this.receivedData[x++]));
							item.AutoDelete = Convert.ToBoolean(Convert.ToString(this.receivedData[x++]));
							// Store, category and unit are set to the unfiled entries, and the tax
							// is taken from the active list.
							item.Category = GlobalSplashShopper.sDB.Categories.getName(ComboBox.UNFILED_ID);
							item.CategoryID = ComboBox.UNFILED_ID;
							item.Custom1 = this.receivedData[x++].ToString();
							item.Custom2 = this.receivedData[x++].ToString();
							string cus2 = item.Custom2;
							item.IsCoupon = Convert.ToBoolean(Convert.ToString(this.receivedData[x++]));
							item.Needed = true;
							item.Note = this.receivedData[x++].ToString();
							item.Price = Convert.ToDouble(Convert.ToString(this.receivedData[x++]));
							double val = item.Price;
							item.Qty = Convert.ToDouble(Convert.ToString(this.receivedData[x++]));
							item.Store = GlobalSplashShopper.sDB.Stores.getName(ComboBox.UNFILED_ID);
							item.StoreID = ComboBox.UNFILED_ID;
							item.Tax = GlobalSplashShopper.sDB.ActiveList.Tax;
							item.Unit = GlobalSplashShopper.sDB.Units.getName(ComboBox.UNFILED_ID);
							item.UnitID = ComboBox.UNFILED_ID;
							// A store-price entry is added holding the unfiled store with the
							// received Custom2 and price; it is edited after the item's own edit
							// ends.
							Multiple m = item.Multiples.add();
							x++;
							item.endEdit();
							m.beginEdit();
							m.StoreID = ComboBox.UNFILED_ID;
							m.Custom2 = cus2;
							m.Price = val;
							m.endEdit();
						}
						else
						{
							// getID gives the ID, not the row: the row holding that ID is marked.
							item = null;
							for(int n = 0; n < GlobalSplashShopper.sDB.AllItems.count; n++)
								if(GlobalSplashShopper.sDB.AllItems.getItem(n).ID == ID)
									item = GlobalSplashShopper.sDB.AllItems.getItem(n);
							item.beginEdit();
							item.Needed = true;
							item.endEdit();
						}
					}
				}
				else
				{
					MessageBox.Show("You must be in a SplashShopper list in order to receive a beam.", "Beam Receive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.receivedString="";
					this.fileName="";
					this.receivedData=null;
				}
				Cursor.Current = Cursors.Default;
			}
			else if(dr == DialogResult.No)
			{
				this.receivedString="";
				this.fileName="";
				this.receivedData=null;
			}
		}

		private void frmItemList_Activated(object sender, System.EventArgs e){}
		
		/// <summary>
		/// Saves first, then hands control to the global exitApp.
		/// </summary>
		private void menuExit_Click(object sender, System.EventArgs e)
		{
			menuSave_Click(this,null);
			GlobalSplashShopper.exitApp();
		}

		/// <summary>
		/// Refreshes the stored needed count, then saves the whole database; Back and Exit call
		/// this with a null event argument, which is not read.
		/// </summary>
		private void menuSave_Click(object sender, System.EventArgs e)
		{
			this.saveListPreferences();
			GlobalSplashShopper.sDB.Save();
		}
	}
}
