/*
 * Runs the shopping-list screen for one list and holds the program's entry point. The form shows
 * the active list's items from SplashShopperDataBase in two list views, All and Need, filtered by
 * the store and category combo boxes. An optional Total tab holds radio buttons that choose which
 * sum each tab caption shows. Database views report changes through viewChanged events whose
 * handlers only raise needPopulate flags; populateAllView and populateNeededView repaint just the
 * tab in front and clear its flag, so the other view is drawn when its tab is selected. Most
 * dialogs and message boxes are bracketed by turning GlobalSplashShopper.CanSync off and back on,
 * and a Beam region packs list settings and needed items into $$$-delimited strings and applies
 * received pieces back to the database.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using EvveRia;
using ImageButton;
using System.Reflection;

namespace SplashShopper
{
    /// <summary>
    /// Form for one list, built from a database object, a list ID and the image list used for the
    /// list icon; with an ID of zero or less no list is loaded and activeList stays null.
    /// </summary>
    public class frmShopper : System.Windows.Forms.Form
    {
        /// <summary>
        /// Values for itemMode: NEW_ITEM is set before the item dialog opens on a freshly added
        /// row, EDIT_ITEM before it opens on an existing one.
        /// </summary>
        public static int EDIT_ITEM = 0;
        public static int NEW_ITEM = 1;
        /// <summary>
        /// Values for listMode, which is static and so shared by every instance of the form; it
        /// starts at NEW_LIST.
        /// </summary>
        public static int EDIT_LIST = 0;
        public static int NEW_LIST = 1;
        public static int listMode = frmShopper.NEW_LIST;

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabAll;
        public System.Windows.Forms.ListView listAllView;
        private System.Windows.Forms.TabPage tabNeeded;
        public System.Windows.Forms.ListView listNeededView;
        private System.Windows.Forms.TabPage tabTotal;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton6;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Created in the constructor rather than in InitializeComponent, so they stay null until
        /// the constructor's try block reaches them.
        /// </summary>
        public ComboBox cmboStore = null;
        public ComboBox cmboCategories = null;
        private System.Windows.Forms.MenuItem menuQuickList;
        private System.Windows.Forms.MenuItem newQuickList;
        private System.Windows.Forms.MenuItem editQuickList;
        private System.Windows.Forms.MenuItem updateQuickList;
        private System.Windows.Forms.MenuItem applyQuickList;
        private System.Windows.Forms.MenuItem menuItem17;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.MenuItem menuBack;
        private System.Windows.Forms.MenuItem menuTools;
        private System.Windows.Forms.MenuItem menuToggleView;
        private System.Windows.Forms.MenuItem menuExit;
        private System.Windows.Forms.MenuItem menuSave;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label lblStore;
        private System.Windows.Forms.Label lblCategories;
        private System.Windows.Forms.MenuItem menuIOptions;
        private System.Windows.Forms.MenuItem menuGotoTop;
        private System.Windows.Forms.MenuItem menuGotoBottom;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.MenuItem menuMarkNeeded;
        private System.Windows.Forms.MenuItem menuMarkUnneeded;
        private System.Windows.Forms.MenuItem menuDeleteUnneeded;
        private System.Windows.Forms.MenuItem menuAbout;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem;
        private System.Windows.Forms.MenuItem menuNewItem;
        private System.Windows.Forms.MenuItem menuEditItem;
        private System.Windows.Forms.MenuItem menuDeleteItem;
        private System.Windows.Forms.MenuItem menuPrefs;
        private System.Windows.Forms.MenuItem menuFont;
        private System.Windows.Forms.MenuItem menuPreferences;
        private System.Windows.Forms.MenuItem menuShowColumns;
        private System.Windows.Forms.Label lblList;
        private bool bDevFound;

        /// <summary>
        /// Database shared by the whole form; the item views AllItems and NeededItems, the filters
        /// and every sum shown come from it.
        /// </summary>
        public SplashShopperDataBase SplashDB = null;
        /// <summary>
        /// Last combo indexes chosen; the store and category ones are written by the
        /// SelectedValueChanged handlers.
        /// </summary>
        int lastSelectedIndexList = 1;
        int lastSelectedIndexStore = 1;
        int lastSelectedIndexCat = 1;
        /// <summary>
        /// Starts at 0 while the other three start at 1.
        /// </summary>
        int lastSelectedIndexQuick = 0;
        /// <summary>
        /// The list shown, read from SplashDB.ActiveList after loadList; null when the form was
        /// opened with no list ID.
        /// </summary>
        public List activeList = null;
        /// <summary>
        /// Sort key for each column of the two views, in the order addHeader adds them. A clicked
        /// column index is looked up here, so it must stay parallel to both Columns collections.
        /// </summary>
        ArrayList ColHeaderList = new ArrayList();

        /// <summary>
        /// Direction and last clicked column of each view; together they decide whether a header
        /// click flips the order or restarts ascending.
        /// </summary>
        bool sortAscendingAll = true;
        bool sortAscendingNeeded = true;
        int prevAllClickedColumnIndex = 0;
        int prevNeededClickedColumnIndex = 0;
        System.Windows.Forms.Timer doubleClick = null;
        public int itemMode = frmShopper.NEW_ITEM;
        /// <summary>
        /// Set when the Lists view reports an item changed or moved outside a preference dialog;
        /// frmShopper_Activated then reloads the list and clears it.
        /// </summary>
        private bool listChanged = false;
        private bool Sync = false;
        private string selectedListBeforeSync = "";
        private SyncNotifier.SyncNotifier syncNotifier = null;
        /// <summary>
        /// ID of the list this form was opened for, reused by frmShopper_Activated whenever the
        /// list has to be reloaded.
        /// </summary>
        private int listID = 0;
        /// <summary>
        /// Which of All (0) or Need (1) the toggle menu treats as current. The constructor sets it
        /// to -1 so that its later setActiveView(0) call isn't skipped as unchanged.
        /// </summary>
        private int activeView = 0;
        /// <summary>
        /// Raised by any item, store, category, custom, unit or needed-item view change;
        /// frmShopper_Activated repaints both views and clears it.
        /// </summary>
        bool allItemsChanged = false;
        /// <summary>
        /// Dirty flags for the two views. Each populate method draws only when its flag is set and
        /// its tab is in front, then clears the flag.
        /// </summary>
        public bool needPopulateAllView = true;
        public bool needPopulateNeededView = true;
        /// <summary>
        /// Set by the font, preference and show-columns menus; while it is true, list edits don't
        /// raise listChanged.
        /// </summary>
        public bool isPrefs = false;
        ImageButton.ImageButton imageButton1;
        /// <summary>
        /// Key of the last sort of each view; loadList resets both to Name while leaving the
        /// direction flags as they are.
        /// </summary>
        Items.SortBy sortColumnAll = Items.SortBy.Name;
        Items.SortBy sortColumnNeeded = Items.SortBy.Name;


        #region Beam Share Data Variables
        /// <summary>
        /// While false, as during loadList, the populate methods don't carry the selected row index
        /// over to the new contents.
        /// </summary>
        private bool isSameList = true;
        private string receivedString = "";
        private string fileName = "";
        /// <summary>
        /// Pieces of a received beam string as produced by breakString; index 0 holds the mode and
        /// the rest follow the layouts built by sendList and sendNeededItems.
        /// </summary>
        private object[] receivedData = null;
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the screen for one list: loads the list, adds the icon button and the two filter
        /// combos, sets the columns, sorts both views by name, filters and paints, then subscribes
        /// to the database's view events and fits the layout to the screen. Any exception in these
        /// steps is shown in a message box and the form is left as far as it got.
        /// </summary>
        public frmShopper(SplashShopperDataBase SplashDB_, int listID_, System.Windows.Forms.ImageList imageList1_)
        {
            SplashDB = SplashDB_;
            imageList1 = imageList1_;
            this.activeView = -1;
            InitializeComponent();
            // The list view's row icons come from the global image list, while the icon button
            // draws from the image list passed in.
            this.listAllView.SmallImageList = GlobalSplashShopper.imageList1;
            this.doubleClick = new System.Windows.Forms.Timer();
            doubleClick.Interval = 1000;
            doubleClick.Enabled = false;

            // The icon button is placed by hand here and moved again by
            // setComponentsAccordingToScreen.
            imageButton1 = new ImageButton.ImageButton();
            this.imageButton1.ButtonIndex = 0;
            this.imageButton1.Image = null;
            this.imageButton1.Location = new System.Drawing.Point(3, 24);
            this.imageButton1.Size = new System.Drawing.Size(20, 20);
            this.imageButton1.Text = "imageButton1";
            this.Controls.Add(imageButton1);

            try
            {
                listID = listID_;
                if (listID > 0)
                {
                    // loadList makes the list current in the database, and activeList is read back
                    // from SplashDB.ActiveList right after it.
                    SplashDB.loadList(listID);
                    activeList = SplashDB.ActiveList;
                    // The list's tax may have changed in List Info since its items were read.
                    SplashDB.broadcastTaxChange();
                }
                else
                {
                    activeList = null;
                }
                // The store combo takes the active list's own store label as its title. Both
                // combos start on ComboBox.ALL_ID; their SelectedValueChanged handlers are
                // attached only in frmShopper_Load, so these assignments don't run filterViews,
                // which is called once explicitly below.
                this.cmboStore = new ComboBox(true, true, false, true, false, SplashDB.ActiveList.Store, SplashDB.Stores, 31);
                this.cmboStore.Location = new Point(95, 24);
                this.cmboStore.Size = new Size(103, 22);
                this.Controls.Add(cmboStore);
                cmboStore.SelectedValue = ComboBox.ALL_ID;
                this.cmboCategories = new ComboBox(true, true, false, true, false, "Categories", SplashDB.Categories, 31);
                this.cmboCategories.Location = new Point(167, 24);
                this.cmboCategories.Size = new Size(103, 22);
                this.Controls.Add(cmboCategories);
                this.cmboCategories.SelectedValue = ComboBox.ALL_ID;
                // Checking one button in each panel picks the default sums, All for the All tab
                // and All for the Need tab; their CheckedChanged handlers fire here and compute
                // the captions.
                this.radioButton1.Checked = true;
                this.radioButton4.Checked = true;
                changeIcon();
                addHeader();
                // Both views start by name ascending, which matches the zero start of the prev
                // clicked column fields, since column 0 is Item mapped to Name.
                SplashDB.AllItems.sort(Items.SortBy.Name, this.sortAscendingAll, false);
                // The Need view's sort also honours the list's SortCompletedItemsAtBottom setting.
                SplashDB.NeededItems.sort(Items.SortBy.Name, this.sortAscendingNeeded, activeList.SortCompletedItemsAtBottom);
                filterViews();
                changeFont();
                // Lists changes go to Lists_viewChanged; every other view only marks both item
                // views for repainting.
                this.SplashDB.Lists.viewChanged += new View.ViewChanged(Lists_viewChanged);
                this.SplashDB.AllItems.viewChanged += new View.ViewChanged(AllItems_viewChanged);
                this.SplashDB.Stores.viewChanged += new View.ViewChanged(AllItems_viewChanged);
                this.SplashDB.Categories.viewChanged += new View.ViewChanged(AllItems_viewChanged);
                this.SplashDB.Custom1s.viewChanged += new View.ViewChanged(AllItems_viewChanged);
                this.SplashDB.Custom2s.viewChanged += new View.ViewChanged(AllItems_viewChanged);
                this.SplashDB.Units.viewChanged += new View.ViewChanged(AllItems_viewChanged);
                this.SplashDB.NeededItems.viewChanged += new View.ViewChanged(AllItems_viewChanged);
                setComponentsAccordingToScreen();
                // The Total tab is the third page: it is removed by index when the list hides
                // totals and appended when it shows them. displayTotalTab repeats this after a
                // reload.
                if (!this.activeList.ShowTotal)
                {
                    bool tabpageExist = this.tabControl1.TabPages.Contains(tabTotal);
                    if (tabpageExist)
                    {
                        this.tabControl1.TabPages.RemoveAt(2);
                    }
                }
                else
                {
                    bool tabpageExist = this.tabControl1.TabPages.Contains(tabTotal);
                    if ((tabpageExist == false))
                    {
                        this.tabControl1.TabPages.Add(tabTotal);
                        this.tabTotal.Text = "Total";
                    }
                }
                this.BringToFront();

                // Sync is allowed again once the screen is built, and setActiveView(0) labels the
                // toggle menu for the All tab shown first.
                GlobalSplashShopper.CanSync = true;
                setActiveView(0);
            }
            catch (NullReferenceException nr)
            {
                MessageBox.Show(nr.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Lays out the icon button, labels, combos and tab area from the primary screen's working
        /// area, taking the height 34 pixels short of it. Positions chain from the icon button: the
        /// labels and combos start after it, and the tab panel starts below the combos and fills
        /// the rest of the height.
        /// </summary>
        public void setComponentsAccordingToScreen()
        {
            int screenWidth = Screen.PrimaryScreen.WorkingArea.Width;
            int screenHeight = (Screen.PrimaryScreen.WorkingArea.Height) - 34;
            int margin_x = 2;
            int margin_y = 2;

            this.imageButton1.Location = new Point(margin_x, this.lblStore.Height + 2 * margin_y);
            // With a 20-pixel icon button and 2-pixel margins, itemButton_w is 24 and item_margin
            // 26, so the store label and combo sit at x 26; with a 103-pixel category combo,
            // comboBoxCategory_X is 26 + 103 + 2 = 131.
            int itemButton_w = 2 * margin_x + this.imageButton1.Width;
            int item_margin = itemButton_w + margin_x;

            int comboBoxCategory_X = item_margin + this.cmboCategories.Width + margin_x;
            int labelCategory_X = item_margin;
            int comboBoxCategory_Y = 2 * margin_y + this.lblStore.Height;
            int labelCategory_Y = comboBoxCategory_Y;

            this.lblStore.Location = new Point(item_margin, margin_y);
            this.lblCategories.Location = new Point(comboBoxCategory_X, margin_y);
            this.cmboStore.Location = new Point(labelCategory_X, comboBoxCategory_Y);
            // This works out to comboBoxCategory_X, so the category combo lines up under its
            // label.
            this.cmboCategories.Location = new Point(labelCategory_X + (comboBoxCategory_X - item_margin), comboBoxCategory_Y);

            // Worked example with a 16-pixel store label and a 22-pixel combo: the combos sit at y
            // 4 + 16 = 20 and panel3 at 20 + 22 + 4 = 46; a 320-pixel working height gives
            // screenHeight 286, a panel 286 + 4 - 46 = 244 tall and list views 221 tall.
            int panel3_y = comboBoxCategory_Y + this.cmboStore.Height + 2 * margin_y;
            int panel3_height = screenHeight + 2 * margin_y - panel3_y;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Size = new System.Drawing.Size(screenWidth - 1, panel3_height);
            this.listAllView.Location = new System.Drawing.Point(0, 0);
            // 23 pixels of the panel are left for the tab strip.
            this.listAllView.Size = new System.Drawing.Size(screenWidth - 1, panel3_height - 23);
            this.listNeededView.Location = new System.Drawing.Point(0, 0);
            this.listNeededView.Size = new System.Drawing.Size(screenWidth - 1, panel3_height - 23);
            this.panel3.Location = new Point(0, panel3_y);
            this.panel3.Size = new Size(screenWidth - 1, panel3_height);
        }

        /// <summary>
        /// Handler for every database view except Lists. It repaints nothing itself: the flags are
        /// used by the next populate call, and allItemsChanged by frmShopper_Activated.
        /// </summary>
        private void AllItems_viewChanged(View view, DataRowView dataRowView, System.ComponentModel.ListChangedEventArgs e)
        {
            allItemsChanged = true;
            needPopulateAllView = true;
            needPopulateNeededView = true;
        }

        /// <summary>
        /// Only ItemChanged and ItemMoved count as a list change; additions and deletions still
        /// mark both views dirty but don't make frmShopper_Activated reload the list.
        /// </summary>
        private void Lists_viewChanged(View view, DataRowView dataRowView, System.ComponentModel.ListChangedEventArgs e)
        {
            if (!isPrefs)
            {
                if (e.ListChangedType == ListChangedType.ItemChanged || e.ListChangedType == ListChangedType.ItemMoved)
                {
                    this.listChanged = true;
                }
            }
            needPopulateAllView = true;
            needPopulateNeededView = true;
        }

        /// <summary>
        /// Shows the image at index activeList.Icon of the image list passed to the constructor;
        /// with no active list the button is left unchanged.
        /// </summary>
        public void changeIcon()
        {
            if (activeList != null)
            {
                this.imageButton1.Image = imageList1.Images[activeList.Icon];
                imageButton1.Refresh();
            }
        }

        /// <summary>
        /// Rebuilds the columns of both views and ColHeaderList from the active list's ShowColumn
        /// flags. Item always comes first, then Store, Category, Custom1, Custom2, Quantity, Units,
        /// Price, Coupon and Note in that fixed order, and saveListPreferences reads widths back by
        /// the same order, so the two must change together. Each view keeps its own stored widths;
        /// with no active list both views end up with no columns.
        /// </summary>
        public void addHeader()
        {
            this.listAllView.Columns.Clear();
            this.listNeededView.Columns.Clear();
            this.ColHeaderList.Clear();
            if (activeList != null)
            {
                // The names returned here aren't kept; the populate methods call this again to
                // know which cells each row gets.
                activeList.getVisiableColumns();
                // The Item column is present whenever a list is active and always sorts by Name.
                listAllView.Columns.Add("Item", activeList.AllViewItemWidth, HorizontalAlignment.Left);
                listNeededView.Columns.Add("Item", activeList.NeedViewItemWidth, HorizontalAlignment.Left);
                ColHeaderList.Add(Items.SortBy.Name);
                if (activeList.ShowColumnStore)
                {
                    // The Store and both custom columns use the list's own labels as headers
                    // rather than fixed words.
                    listAllView.Columns.Add(activeList.Store, activeList.AllViewStoreWidth, HorizontalAlignment.Left);
                    listNeededView.Columns.Add(activeList.Store, activeList.NeedViewStoreWidth, HorizontalAlignment.Left);
                    ColHeaderList.Add(Items.SortBy.Store);
                }
                if (activeList.ShowColumnCategory)
                {
                    listAllView.Columns.Add("Category", activeList.AllViewCategoryWidth, HorizontalAlignment.Left);
                    listNeededView.Columns.Add("Category", activeList.NeedViewCategoryWidth, HorizontalAlignment.Left);
                    ColHeaderList.Add(Items.SortBy.Category);
                }
                if (activeList.ShowColumnCustom1)
                {
                    listAllView.Columns.Add(activeList.Custom1, activeList.AllViewCustom1Width, HorizontalAlignment.Left);
                    listNeededView.Columns.Add(activeList.Custom1, activeList.NeedViewCustom1Width, HorizontalAlignment.Left);
                    ColHeaderList.Add(Items.SortBy.Custom1);
                }
                if (activeList.ShowColumnCustom2)
                {
                    listAllView.Columns.Add(activeList.Custom2, activeList.AllViewCustom2Width, HorizontalAlignment.Left);
                    listNeededView.Columns.Add(activeList.Custom2, activeList.NeedViewCustom2Width, HorizontalAlignment.Left);
                    ColHeaderList.Add(Items.SortBy.Custom2);
                }
                if (activeList.ShowColumnQty)
                {
                    // Quantity and Price are added left-aligned and then switched to right
                    // alignment through TextAlign.
                    listAllView.Columns.Add("Quantity", activeList.AllViewQtyWidth, HorizontalAlignment.Left).TextAlign = HorizontalAlignment.Right;
                    listNeededView.Columns.Add("Quantity", activeList.NeedViewQtyWidth, HorizontalAlignment.Left).TextAlign = HorizontalAlignment.Right;
                    ColHeaderList.Add(Items.SortBy.Qty);
                }
                if (activeList.ShowColumnUnits)
                {
                    listAllView.Columns.Add("Units", activeList.AllViewUnitsWidth, HorizontalAlignment.Left);
                    listNeededView.Columns.Add("Units", activeList.NeedViewUnitsWidth, HorizontalAlignment.Left);
                    ColHeaderList.Add(Items.SortBy.Units);
                }
                if (activeList.ShowColumnPrice)
                {
                    listAllView.Columns.Add("Price", activeList.AllViewPriceWidth, HorizontalAlignment.Left).TextAlign = HorizontalAlignment.Right;
                    listNeededView.Columns.Add("Price", activeList.NeedViewPriceWidth, HorizontalAlignment.Left).TextAlign = HorizontalAlignment.Right;
                    ColHeaderList.Add(Items.SortBy.Price);
                }
                if (activeList.ShowColumnIsCoupon)
                {
                    listAllView.Columns.Add("Coupon", activeList.AllViewCouponWidth, HorizontalAlignment.Left);
                    listNeededView.Columns.Add("Coupon", activeList.NeedViewCouponWidth, HorizontalAlignment.Left);
                    ColHeaderList.Add(Items.SortBy.IsCoupon);
                }
                if (activeList.ShowColumnNote)
                {
                    listAllView.Columns.Add("Note", activeList.AllViewNoteWidth, HorizontalAlignment.Left);
                    listNeededView.Columns.Add("Note", activeList.NeedViewNoteWidth, HorizontalAlignment.Left);
                    ColHeaderList.Add(Items.SortBy.Note);
                }
            }
        }

        /// <summary>
        /// Repaints the All view from SplashDB.AllItems, only while the All tab is selected and
        /// needPopulateAllView is set. Existing ListViewItems are reused with their cells
        /// overwritten, new ones are appended and extra ones removed from the end, so the view ends
        /// with exactly AllItems.count rows in the collection's order. Row index therefore equals
        /// AllItems index, which getItem calls elsewhere rely on. The flag is cleared at the end
        /// even when no list is active.
        /// </summary>
        public void populateAllView()
        {
            //paint all view
            if (tabControl1.SelectedIndex != 0)
                return;
            if (!needPopulateAllView)
                return;
            // The selected row is carried over only while isSameList is true; loadList clears it
            // so a new list doesn't inherit a stale selection index.
            int selectedIndex = -1;
            if (listAllView.SelectedIndices.Count != 0 && isSameList == true)
            {
                selectedIndex = listAllView.SelectedIndices[0];
            }

            int numItems = SplashDB.AllItems.count;
            if (activeList != null)
            {
                // Cells come back in the order of these names, which lines them up by position
                // with the columns addHeader built.
                string[] colNames = activeList.getVisiableColumns();
                int colPrice = -1;
                if (activeList.ShowColumnPrice == true)
                {
                    // colPrice ends as the cell index of the Price column, or -1 when prices
                    // aren't shown.
                    for (int i = 0; i < colNames.Length; i++)
                    {
                        if (colNames[i].Equals("Price"))
                        {
                            colPrice = i;
                            break;
                        }
                    }
                }
                if (numItems > 0)
                {
                    bool bNeeded = true;
                    bool bCompleted = true;
                    string[] colItems = new string[colNames.Length];
                    for (int rowIndex = 0; rowIndex < numItems; rowIndex++)
                    {
                        // Reset before each select, which reports through the refs whether the row
                        // is needed or completed.
                        bNeeded = true;
                        bCompleted = true;
                        SplashDB.AllItems.select(rowIndex, ref bNeeded, ref bCompleted, colNames, ref colItems);
                        if (colPrice > -1)
                        {
                            // Without decimals the price text is parsed and passed through
                            // Convert.ToInt64, which rounds half to even: 2.5 shows as 2 and 3.5
                            // as 4. With decimals the text is reformatted in place by
                            // Utility.CurrencyFormat.
                            if (!activeList.ShowDecimalsInPriceColumn)
                                colItems[colPrice] = Convert.ToInt64(double.Parse(colItems[colPrice])).ToString();
                            else if (activeList.ShowDecimalsInPriceColumn == true)
                                Utility.CurrencyFormat(ref colItems[colPrice]);
                        }
                        ListViewItem row = null;
                        // Rows past the view's current count are new items built from the cells;
                        // earlier rows are reused.
                        if (rowIndex >= listAllView.Items.Count)
                        {
                            row = new ListViewItem(colItems);
                            listAllView.Items.Add(row);
                        }
                        else
                        {
                            row = listAllView.Items[rowIndex];
                            // A reused row gains subitems when the column count has grown since it
                            // was made.
                            for (int i = 0; i < colItems.Length; i++)
                            {
                                if (i >= row.SubItems.Count)
                                    row.SubItems.Add(colItems[i]);
                                else
                                    row.SubItems[i].Text = colItems[i];
                            }
                        }
                        // A needed or completed row shows the list's icon and any other row shows
                        // none; listAllView_ItemActivate reads ImageIndex -1 as an unneeded row.
                        if (bNeeded || bCompleted)
                        {
                            row.ImageIndex = activeList.Icon;
                        }
                        else
                            row.ImageIndex = -1;
                    }
                    while (listAllView.Items.Count > numItems)
                        listAllView.Items.RemoveAt(listAllView.Items.Count - 1);
                    // Worked example: row 4 of 5 selected and one item removed gives numItems 4,
                    // equal to the index, so the selection moves to the new last row 3. If only 2
                    // rows remained, 4 exceeds the count and the first row is selected.
                    if (selectedIndex != -1)
                    {
                        if (selectedIndex == numItems)
                            selectedIndex--;
                        else if (selectedIndex > numItems)
                            selectedIndex = 0;
                        listAllView.Items[selectedIndex].Selected = true;
                        listAllView.Items[selectedIndex].Focused = true;
                    }
                }
                else
                {
                    // An empty AllItems clears the view outright.
                    listAllView.Items.Clear();
                }
            }
            this.listAllView.Refresh();
            this.needPopulateAllView = false;
        }

        /// <summary>
        /// Same reuse and selection pattern as populateAllView for the Need tab and
        /// SplashDB.NeededItems, with check boxes instead of icons: each row's Checked mirrors the
        /// completed flag reported by select. It draws only when tab index 1 is in front and
        /// needPopulateNeededView is set.
        /// </summary>
        public void populateNeededView()
        {
            //paint needed view
            if (tabControl1.SelectedIndex != 1)
                return;

            if (!this.needPopulateNeededView)
                return;

            int selectedIndex = -1;
            if (listNeededView.SelectedIndices.Count != 0 && isSameList == true)
            {
                selectedIndex = listNeededView.SelectedIndices[0];
            }

            int numItems = SplashDB.NeededItems.count;
            if (activeList != null)
            {
                string[] colNames = activeList.getVisiableColumns();
                int colPrice = -1;
                if (activeList.ShowColumnPrice == true)
                {
                    for (int i = 0; i < colNames.Length; i++)
                    {
                        if (colNames[i].Equals("Price"))
                        {
                            colPrice = i;
                            break;
                        }
                    }
                }
                if (numItems > 0)
                {
                    bool bNeeded = true;
                    bool bCompleted = true;
                    string[] colItems = new string[colNames.Length];
                    for (int rowIndex = 0; rowIndex < numItems; rowIndex++)
                    {
                        // Here both refs start false before select fills them.
                        bNeeded = false;
                        bCompleted = false;
                        SplashDB.NeededItems.select(rowIndex, ref bNeeded, ref bCompleted, colNames, ref colItems);
                        if (colPrice > -1)
                        {
                            if (!activeList.ShowDecimalsInPriceColumn)
                                colItems[colPrice] = Convert.ToInt64(double.Parse(colItems[colPrice])).ToString();
                            else if (activeList.ShowDecimalsInPriceColumn == true)
                                Utility.CurrencyFormat(ref colItems[colPrice]);
                        }
                        ListViewItem row = null;
                        // Rows past the view's current count are created with their check state
                        // set before they are added.
                        if (rowIndex >= listNeededView.Items.Count)
                        {
                            row = new ListViewItem(colItems);
                            // Mono raises ItemCheck when a shown row's Checked changes, so each
                            // row is shown anew with its state already set.
                            row.Checked = bCompleted;
                            listNeededView.Items.Add(row);
                        }
                        else
                        {
                            row = listNeededView.Items[rowIndex];
                            for (int i = 0; i < colItems.Length; i++)
                            {
                                if (i >= row.SubItems.Count)
                                    row.SubItems.Add(colItems[i]);
                                else
                                    row.SubItems[i].Text = colItems[i];
                            }
                            // From here row refers to the new item placed in the view, so the
                            // Checked settings below apply to the item actually shown.
                            row = new ListViewItem(colItems);
                            row.Checked = bCompleted;
                            listNeededView.Items[rowIndex] = row;
                        }
                        if (bCompleted)
                        {
                            row.Checked = true;
                        }
                        else
                            row.Checked = false;
                    }
                    // Surplus rows come off the end one at a time until the view's count matches
                    // NeededItems.
                    while (listNeededView.Items.Count > numItems)
                        listNeededView.Items.RemoveAt(listNeededView.Items.Count - 1);
                    // The kept selection is clamped to the new row count exactly as in
                    // populateAllView.
                    if (selectedIndex != -1)
                    {
                        if (selectedIndex == numItems)
                            selectedIndex--;
                        else if (selectedIndex > numItems)
                            selectedIndex = 0;
                        listNeededView.Items[selectedIndex].Selected = true;
                        listNeededView.Items[selectedIndex].Focused = true;
                    }
                }
                else
                {
                    listNeededView.Items.Clear();
                }
            }
            this.listNeededView.Refresh();
            this.needPopulateNeededView = false;
        }

        /// <summary>
        /// Sets the All tab caption to the sum chosen in the All radio group: radioButton1 for
        /// SplashDB.TotalAll, radioButton2 for TotalNeeded and radioButton3 for their difference.
        /// With totals hidden the caption is plain All, and with AllItems empty it shows zero in
        /// the list's price format. If no button of the group is checked the caption keeps its
        /// previous text.
        /// </summary>
        public void showAllTotal()
        {
            if (this.activeList.ShowTotal == true)
            {
                int numItems = this.SplashDB.AllItems.count;

                double dAll = 0.0, dNeed = 0.0, dDifference = 0.0;
                if (numItems > 0)
                {
                    if (radioButton1.Checked == true)
                    {
                        string price = "";
                        dAll = this.SplashDB.TotalAll;
                        try
                        {
                            // The double is rounded to cents through decimal, which rounds half to
                            // even: 12.345 becomes 12.34. A value that decimal can't hold raises
                            // OverflowException, which is swallowed, leaving price empty and dAll
                            // unrounded.
                            decimal d = decimal.Round((decimal)dAll, 2);
                            dAll = (double)d;
                            price = dAll.ToString();
                            Utility.CurrencyFormat(ref price);
                        }
                        catch (OverflowException)
                        {
                        }
                        // Without decimals the sum is rounded again to a whole number, half to
                        // even, and shown without currency formatting: 12.6 shows as 13.
                        if (!this.activeList.ShowDecimalsInPriceColumn)
                        {
                            dAll = Convert.ToInt64(dAll);
                            price = dAll.ToString();
                        }
                        this.tabAll.Text = "All (" + price + ")";
                    }
                    else if (radioButton2.Checked == true)
                    {
                        string price = "";
                        dNeed = this.SplashDB.TotalNeeded;
                        try
                        {
                            decimal d = decimal.Round((decimal)dNeed, 2);
                            dNeed = (double)d;
                            price = dNeed.ToString();
                            Utility.CurrencyFormat(ref price);
                        }
                        catch (OverflowException)
                        {
                        }

                        if (!activeList.ShowDecimalsInPriceColumn)
                        {
                            dNeed = Convert.ToInt64(dNeed);
                            price = dNeed.ToString();
                        }
                        this.tabAll.Text = "All (" + price + ")";
                    }
                    else if (radioButton3.Checked == true)
                    {
                        string price = "";
                        // The Unneeded sum is the All sum minus the needed sum, taken before any
                        // rounding.
                        dDifference = (this.SplashDB.TotalAll - this.SplashDB.TotalNeeded);
                        try
                        {
                            decimal d = decimal.Round((decimal)dDifference, 2);
                            dDifference = (double)d;
                            price = dDifference.ToString();
                            Utility.CurrencyFormat(ref price);
                        }
                        catch (OverflowException)
                        {
                        }
                        if (!this.activeList.ShowDecimalsInPriceColumn)
                        {
                            dDifference = Convert.ToInt64(dDifference);
                            price = dDifference.ToString();
                        }
                        this.tabAll.Text = "All (" + price + ")";
                    }
                }
                else
                {
                    // The decimal case formats the literal 0.00 through Utility.CurrencyFormat so
                    // an empty list still shows the currency style.
                    if (this.activeList.ShowDecimalsInPriceColumn == true)
                    {
                        this.tabAll.Text = "All (" + Utility.CurrencyFormat("0.00") + ")";
                    }
                    else if (!this.activeList.ShowDecimalsInPriceColumn)
                    {
                        this.tabAll.Text = "All (0)";
                    }
                }
            }
            else
            {
                this.tabAll.Text = "All";
            }
        }

        /// <summary>
        /// Counterpart of showAllTotal for the Need tab caption: radioButton4 shows
        /// SplashDB.TotalNeedAll, radioButton5 TotalCompleted and radioButton6 their difference,
        /// each rounded and formatted the same way. With NeededItems empty the caption shows zero,
        /// and with totals hidden it reads Need.
        /// </summary>
        public void showNeededTotal()
        {
            if (this.activeList.ShowTotal == true)
            {
                int numItems = this.SplashDB.NeededItems.count;
                double dAll = 0.0, dCompleted = 0.0, dDifference = 0.0;
                if (numItems > 0)
                {
                    if (radioButton4.Checked == true)
                    {
                        string price = "";
                        dAll = this.SplashDB.TotalNeedAll;
                        try
                        {
                            decimal d = decimal.Round((decimal)dAll, 2);
                            dAll = (double)d;
                            price = dAll.ToString();
                            Utility.CurrencyFormat(ref price);
                        }
                        catch (OverflowException)
                        {
                        }
                        if (!activeList.ShowDecimalsInPriceColumn)
                        {
                            dAll = Convert.ToInt64(dAll);
                            price = dAll.ToString();
                        }
                        this.tabNeeded.Text = "Need (" + price + ")";
                    }
                    else if (radioButton5.Checked == true)
                    {
                        string price = "";
                        dCompleted = this.SplashDB.TotalCompleted;
                        try
                        {
                            decimal d = decimal.Round((decimal)dCompleted, 2);
                            dCompleted = (double)d;
                            price = dCompleted.ToString();
                            Utility.CurrencyFormat(ref price);
                        }
                        catch (OverflowException)
                        {
                        }
                        if (!activeList.ShowDecimalsInPriceColumn)
                        {
                            dCompleted = Convert.ToInt64(dCompleted);
                            price = dCompleted.ToString();
                        }
                        this.tabNeeded.Text = "Need (" + price + ")";
                    }
                    else if (radioButton6.Checked == true)
                    {
                        string price = "";
                        // Uncompleted is derived rather than read: with 30.00 needed in all and
                        // 12.50 completed, the caption shows 17.50 before currency formatting.
                        dDifference = (this.SplashDB.TotalNeedAll - this.SplashDB.TotalCompleted);
                        try
                        {
                            decimal d = decimal.Round((decimal)dDifference, 2);
                            dDifference = (double)d;
                            price = dDifference.ToString();
                            Utility.CurrencyFormat(ref price);
                        }
                        catch (OverflowException)
                        {
                        }
                        if (!activeList.ShowDecimalsInPriceColumn)
                        {
                            dDifference = Convert.ToInt64(dDifference);
                            price = dDifference.ToString();
                        }
                        this.tabNeeded.Text = "Need (" + price + ")";
                    }
                }
                else
                {
                    if (this.activeList.ShowDecimalsInPriceColumn == true)
                    {
                        this.tabNeeded.Text = "Need (" + Utility.CurrencyFormat("0.00") + ")";
                    }
                    else if (!this.activeList.ShowDecimalsInPriceColumn)
                    {
                        this.tabNeeded.Text = "Need (0)";
                    }
                }
            }
            else
            {
                this.tabNeeded.Text = "Need";
            }
        }

        /// <summary>
        /// Applies the store and category chosen in the combos to both item views, marks both dirty
        /// and repaints; only the tab in front actually redraws, the other waits until its tab is
        /// selected. Both captions are then recomputed.
        /// </summary>
        public void filterViews()
        {
            // SelectedValue is cast straight to int, so each combo must hold an int value here.
            int storeID = (int)cmboStore.SelectedValue;
            int categoryID = (int)cmboCategories.SelectedValue;
            this.SplashDB.AllItems.filter(storeID, categoryID);
            this.SplashDB.NeededItems.filter(storeID, categoryID);
            this.needPopulateAllView = true;
            this.needPopulateNeededView = true;
            this.populateAllView();
            this.populateNeededView();

            this.showAllTotal();
            this.showNeededTotal();
        }

        public void changeRowColorAll()
        {
            int numItem = this.SplashDB.AllItems.count;
            if (numItem > 0)
            {
                for (int i = 0; i < numItem; i++)
                {
                }
            }
        }

        public void changeRowColorNeeded()
        {
            int numItem = this.SplashDB.NeededItems.count;
            if (numItem > 0)
            {
                for (int i = 0; i < numItem; i++)
                {
                }
            }
        }

        /// <summary>
        /// Rebinds the store combo to SplashDB.Stores and reselects the store AllItems is currently
        /// filtered on; EnableEventHandler is off during the rebinding and on again after it.
        /// Nothing happens without an active list.
        /// </summary>
        public void populateStores()
        {
            if (activeList != null)
            {
                this.cmboStore.EnableEventHandler = false;
                this.cmboStore.DataSource = this.SplashDB.Stores;
                this.cmboStore.SelectedValue = this.SplashDB.AllItems.GetFilterStoreID;
                this.cmboStore.EnableEventHandler = true;
            }
        }
        /// <summary>
        /// Same as populateStores for the category combo and SplashDB.Categories.
        /// </summary>
        public void populateCategories()
        {
            if (activeList != null)
            {
                this.cmboCategories.EnableEventHandler = false;
                this.cmboCategories.DataSource = this.SplashDB.Categories;
                this.cmboCategories.SelectedValue = this.SplashDB.AllItems.GetFilterCategoryID;
                this.cmboCategories.EnableEventHandler = true;
            }
        }

        public void populateQuickLists()
        {
        }

        /// <summary>
        /// Builds one font from the list's stored name, size and style and gives it to both views;
        /// the style is kept as an int and cast to FontStyle. Needs an active list.
        /// </summary>
        public void changeFont()
        {
            Font newFont = new Font(activeList.FontName, activeList.FontSize, (FontStyle)activeList.FontStyle);
            this.listAllView.Font = newFont;
            this.listNeededView.Font = newFont;
        }

        /// <summary>
        /// Maps the selected All row to its AllItems entry by index, which holds because
        /// populateAllView writes rows in collection order. Needs a selected row: with none,
        /// reading SelectedIndices[0] throws.
        /// </summary>
        public Item getSelectedItemInAllView()
        {
            int selectedRow = this.listAllView.SelectedIndices[0];
            return this.SplashDB.AllItems.getItem(selectedRow);
        }

        /// <summary>
        /// Requires a selected row, as in the All view. The row index is used as the NeededItems
        /// index.
        /// </summary>
        public Item getSelectedItemInNeededView()
        {
            int selectedRow = this.listNeededView.SelectedIndices[0];
            return this.SplashDB.NeededItems.getItem(selectedRow);
        }

        /// <summary>
        /// Stores the new index and refilters both views.
        /// </summary>
        private void cmboStore_SelectedValueChanged(object sender, EventArgs e)
        {
            this.lastSelectedIndexStore = this.cmboStore.SelectedIndex;
            filterViews();
        }

        private void cmboCategories_SelectedValueChanged(object sender, EventArgs e)
        {
            this.lastSelectedIndexCat = this.cmboCategories.SelectedIndex;
            filterViews();
        }

        /// <summary>
        /// Saves through menuSave_Click with combo events switched off first, the same steps Back
        /// takes, before setting the Abort result.
        /// </summary>
        private void menuExit_Click(object sender, EventArgs e)
        {
            this.cmboStore.EnableEventHandler = false;
            this.cmboCategories.EnableEventHandler = false;
            menuSave_Click(this, null);
            // The lists window exits once this screen is closed: under Mono, an exit from inside
            // a modal window ends only that window's message loop.
            this.DialogResult = DialogResult.Abort;
        }

        /// <summary>
        /// Opens the preferences dialog on this form. isPrefs is raised first so list edits made in
        /// the dialog don't set listChanged, and sync stays off while the dialog is open.
        /// </summary>
        private void menuPreferences_Click(object sender, EventArgs e)
        {
            isPrefs = true;
            frmPreferences frm = new frmPreferences(this);
            GlobalSplashShopper.CanSync = false;
            frm.ShowDialog();
            GlobalSplashShopper.CanSync = true;
        }

        /// <summary>
        /// Same bracketing as the preferences menu for the column picker.
        /// </summary>
        private void menuShowColumns_Click(object sender, EventArgs e)
        {
            isPrefs = true;
            frmShowColumns frm = new frmShowColumns(this);
            GlobalSplashShopper.CanSync = false;
            frm.ShowDialog();
            GlobalSplashShopper.CanSync = true;
        }

        private void menuAbout_Click(object sender, EventArgs e)
        {
            frmAbout frm = new frmAbout();
            GlobalSplashShopper.CanSync = false;
            frm.ShowDialog();
            GlobalSplashShopper.CanSync = true;
        }

        /// <summary>
        /// The new row is created in AllItems before the dialog opens and handed to frmItemDetails;
        /// the dialog is disposed once it closes.
        /// </summary>
        private void menuNewItem_Click(object sender, EventArgs e)
        {
            this.itemMode = frmShopper.NEW_ITEM;
            Item item = SplashDB.AllItems.addNew();
            frmItemDetails frm = new frmItemDetails(this, item);
            GlobalSplashShopper.CanSync = false;
            frm.ShowDialog();
            frm.Dispose();
            GlobalSplashShopper.CanSync = true;
        }

        /// <summary>
        /// Edits the selected item of the tab in front; on the Total tab or with nothing selected,
        /// item stays null and nothing opens. The Right arrow key in either view also comes here.
        /// </summary>
        private void menuEditItem_Click(object sender, EventArgs e)
        {
            itemMode = frmShopper.EDIT_ITEM;
            Item item = null;
            if (this.tabControl1.SelectedIndex == 0)
            {
                if (this.listAllView.SelectedIndices.Count > 0)
                {
                    item = SplashDB.AllItems.getItem(this.listAllView.SelectedIndices[0]);
                }
            }
            else if (this.tabControl1.SelectedIndex == 1)
            {
                if (this.listNeededView.SelectedIndices.Count > 0)
                {
                    item = SplashDB.NeededItems.getItem(this.listNeededView.SelectedIndices[0]);
                }
            }
            if (item == null)
                return;
            frmItemDetails frm = new frmItemDetails(this, item);
            GlobalSplashShopper.CanSync = false;
            frm.ShowDialog();
            frm.Dispose();
            GlobalSplashShopper.CanSync = true;
        }

        /// <summary>
        /// Same bracketing as the preferences menu for the font dialog.
        /// </summary>
        private void menuFont_Click(object sender, EventArgs e)
        {
            isPrefs = true;
            frmFont frm = new frmFont(this);
            GlobalSplashShopper.CanSync = false;
            frm.ShowDialog();
            GlobalSplashShopper.CanSync = true;
        }

        /// <summary>
        /// Focuses the current view and selects its first row; an empty view only takes the focus.
        /// The emptiness check uses the database count, which matches the rows shown once the view
        /// has been populated.
        /// </summary>
        private void menuGotoTop_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
            {
                this.listAllView.Focus();
                if (this.SplashDB.AllItems.count > 0)
                {
                    this.listAllView.Items[0].Focused = true;
                    this.listAllView.Items[0].Selected = true;
                    this.listAllView.EnsureVisible(0);
                }
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                this.listNeededView.Focus();
                if (this.SplashDB.NeededItems.count > 0)
                {
                    this.listNeededView.Items[0].Focused = true;
                    this.listNeededView.Items[0].Selected = true;
                    this.listNeededView.EnsureVisible(0);
                }
            }
        }

        /// <summary>
        /// Selects and scrolls to the last row of the current view; unlike Goto Top it doesn't move
        /// the focus to the view.
        /// </summary>
        private void menuGotoBottom_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
            {
                if (this.SplashDB.AllItems.count > 0)
                {
                    this.listAllView.Items[this.listAllView.Items.Count - 1].Focused = true;
                    this.listAllView.Items[this.listAllView.Items.Count - 1].Selected = true;
                    this.listAllView.EnsureVisible(this.listAllView.Items.Count - 1);
                }
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                if (this.SplashDB.NeededItems.count > 0)
                {
                    this.listNeededView.Items[this.listNeededView.Items.Count - 1].Focused = true;
                    this.listNeededView.Items[this.listNeededView.Items.Count - 1].Selected = true;
                    this.listNeededView.EnsureVisible(this.listNeededView.Items.Count - 1);
                }
            }
        }

        /// <summary>
        /// ColHeaderList[col] maps the clicked column to a sort key. A different column always
        /// sorts ascending and resets sortAscendingAll, and clicking the same column again flips it.
        /// prevAllClickedColumnIndex starts at 0, matching the initial Name sort, so the first tap
        /// on Item reverses the order.
        /// </summary>
        private void listAllView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The flag is raised first so the populate call at the end repaints in the new order.
            this.needPopulateAllView = true;
            int col = e.Column;
            // ColHeaderList is shared with the Need view, since addHeader gives both views the
            // same columns.
            this.sortColumnAll = (Items.SortBy)ColHeaderList[col];
            if (col != prevAllClickedColumnIndex)
            {
                this.sortAscendingAll = true;
                this.SplashDB.AllItems.sort(this.sortColumnAll, true, false);
            }
            else
            {
                this.sortAscendingAll = !this.sortAscendingAll;
                this.SplashDB.AllItems.sort(this.sortColumnAll, this.sortAscendingAll, false);
            }
            this.prevAllClickedColumnIndex = col;
            this.populateAllView();
        }

        /// <summary>
        /// Reapplies the key and direction last chosen for the All view; completed items are never
        /// sorted apart in this view.
        /// </summary>
        public void setSortAll()
        {
            this.SplashDB.AllItems.sort(this.sortColumnAll, this.sortAscendingAll, false);
        }

        /// <summary>
        /// Same toggle as listAllView_ColumnClick for the Need view, with its own direction and
        /// last column, and the list's SortCompletedItemsAtBottom passed on every sort.
        /// </summary>
        private void listNeededView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            this.needPopulateNeededView = true;
            int col = e.Column;
            this.sortColumnNeeded = (Items.SortBy)ColHeaderList[col];
            if (col != prevNeededClickedColumnIndex)
            {
                this.sortAscendingNeeded = true;
                this.SplashDB.NeededItems.sort(this.sortColumnNeeded, true, activeList.SortCompletedItemsAtBottom);
            }
            else
            {
                this.sortAscendingNeeded = !this.sortAscendingNeeded;
                this.SplashDB.NeededItems.sort(this.sortColumnNeeded, this.sortAscendingNeeded, activeList.SortCompletedItemsAtBottom);
            }
            this.prevNeededClickedColumnIndex = col;
            this.populateNeededView();
        }

        /// <summary>
        /// Reapplies the Need view's last key and direction, keeping completed items at the bottom
        /// when the list asks for it.
        /// </summary>
        public void setSortNeeded()
        {
            this.SplashDB.NeededItems.sort(this.sortColumnNeeded, this.sortAscendingNeeded, activeList.SortCompletedItemsAtBottom);
        }

        /// <summary>
        /// With one-click activation a single tap toggles a row's needed state: a row without an
        /// image becomes needed and gets the list icon, a row with one loses it. The database and
        /// the row icon are changed directly, without a full All repaint; the Need view redraws
        /// only if its tab is in front and it is flagged, and both captions are recomputed.
        /// </summary>
        private void listAllView_ItemActivate(object sender, EventArgs e)
        {
            ListViewItem row = listAllView.Items[listAllView.SelectedIndices[0]];
            // The new needed state is the opposite of the current one, read from whether the row
            // has an image.
            this.SplashDB.AllItems.setItemNeed(this.listAllView.SelectedIndices[0], row.ImageIndex == -1);
            if (row.ImageIndex == -1)
                row.ImageIndex = activeList.Icon;
            else
                row.ImageIndex = -1;
            this.listAllView.Update();
            this.populateNeededView();
            this.showAllTotal();
            this.showNeededTotal();
        }

        /// <summary>
        /// Entry point: shows the loading screen, runs the registration check, then runs the
        /// list-of-lists window as the main form. An AppStatus file in the executable's folder
        /// exists for as long as that window runs and is deleted in finally even after an
        /// exception; an exception is shown and followed by a save of the global database.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Create a new instance of the load screen form.
            frmLoading loadScreen = new frmLoading();

            // Show the load up screen.
            loadScreen.Show();

            #region code form trial version
            // Unregistered copies go through the trial dialog; Cancel closes the loading screen,
            // saves the registration data and leaves before any list window opens.
            RegistrationInfo rInfo = new RegistrationInfo();
            rInfo.load();
            if ((rInfo.IsRegistered == false))
            {
                frmTrialVersion tv = new frmTrialVersion(rInfo);
                DialogResult frmTrialResult = tv.ShowDialog();
                if (frmTrialResult == DialogResult.Cancel)
                {
                    loadScreen.Close();
                    rInfo.save();
                    rInfo = null;
                    Application.Exit();
                    return;
                }
            }
            // The registration state is copied into GlobalSplashShopper before the info object is
            // saved and dropped.
            GlobalSplashShopper.trialExpiryTime = rInfo.ExpiryTime;
            GlobalSplashShopper.isAppRegistered = rInfo.IsRegistered;
            rInfo.save();
            rInfo = null;
            #endregion

            loadScreen.Refresh();

            // Create the main application form.
            File.Create(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\AppStatus").Close();
            try
            {
                // The loading screen is handed to the main window, which takes it over from here.
                frmListOfLists listofLists = new frmListOfLists(loadScreen);
                Application.Run(listofLists);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception message : " + ex);
                GlobalSplashShopper.SplashDB.Save();
            }
            finally
            {
                File.Delete(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\AppStatus");
            }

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

        /// <summary>
        /// Builds the menus, labels, tabs, list views and radio panels. The two radio groups sit in
        /// separate panels, so each is its own exclusive set: panel1 holds the All tab's sums and
        /// panel2 the Need tab's. The All view activates on one click and the Need view shows check
        /// boxes. Activated and EnabledChanged share one handler, and KeyDown is wired to the form
        /// and both views. Sizes set here are overwritten by setComponentsAccordingToScreen.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuToggleView = new System.Windows.Forms.MenuItem();
            this.menuTools = new System.Windows.Forms.MenuItem();
            this.menuIOptions = new System.Windows.Forms.MenuItem();
            this.menuGotoTop = new System.Windows.Forms.MenuItem();
            this.menuGotoBottom = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuMarkNeeded = new System.Windows.Forms.MenuItem();
            this.menuMarkUnneeded = new System.Windows.Forms.MenuItem();
            this.menuDeleteUnneeded = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem = new System.Windows.Forms.MenuItem();
            this.menuNewItem = new System.Windows.Forms.MenuItem();
            this.menuEditItem = new System.Windows.Forms.MenuItem();
            this.menuDeleteItem = new System.Windows.Forms.MenuItem();
            this.menuPrefs = new System.Windows.Forms.MenuItem();
            this.menuFont = new System.Windows.Forms.MenuItem();
            this.menuPreferences = new System.Windows.Forms.MenuItem();
            this.menuShowColumns = new System.Windows.Forms.MenuItem();
            this.menuQuickList = new System.Windows.Forms.MenuItem();
            this.newQuickList = new System.Windows.Forms.MenuItem();
            this.editQuickList = new System.Windows.Forms.MenuItem();
            this.updateQuickList = new System.Windows.Forms.MenuItem();
            this.applyQuickList = new System.Windows.Forms.MenuItem();
            this.menuSave = new System.Windows.Forms.MenuItem();
            this.menuBack = new System.Windows.Forms.MenuItem();
            this.menuExit = new System.Windows.Forms.MenuItem();
            this.lblStore = new System.Windows.Forms.Label();
            this.lblCategories = new System.Windows.Forms.Label();
            this.lblList = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabAll = new System.Windows.Forms.TabPage();
            this.listAllView = new System.Windows.Forms.ListView();
            this.tabNeeded = new System.Windows.Forms.TabPage();
            this.listNeededView = new System.Windows.Forms.ListView();
            this.tabTotal = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuToggleView);
            this.mainMenu1.MenuItems.Add(this.menuTools);
            // 
            // menuToggleView
            // 
            this.menuToggleView.Text = "ToggleView";
            this.menuToggleView.Click += new System.EventHandler(this.menuToggleView_Click);
            // 
            // menuTools
            // 
            this.menuTools.MenuItems.Add(this.menuIOptions);
            this.menuTools.MenuItems.Add(this.menuItem);
            this.menuTools.MenuItems.Add(this.menuPrefs);
            this.menuTools.MenuItems.Add(this.menuQuickList);
            this.menuTools.MenuItems.Add(this.menuSave);
            this.menuTools.MenuItems.Add(this.menuBack);
            this.menuTools.MenuItems.Add(this.menuExit);
            this.menuTools.Text = "Tools";
            // 
            // menuIOptions
            // 
            this.menuIOptions.MenuItems.Add(this.menuGotoTop);
            this.menuIOptions.MenuItems.Add(this.menuGotoBottom);
            this.menuIOptions.MenuItems.Add(this.menuItem9);
            this.menuIOptions.MenuItems.Add(this.menuMarkNeeded);
            this.menuIOptions.MenuItems.Add(this.menuMarkUnneeded);
            this.menuIOptions.MenuItems.Add(this.menuDeleteUnneeded);
            this.menuIOptions.MenuItems.Add(this.menuItem17);
            this.menuIOptions.MenuItems.Add(this.menuAbout);
            this.menuIOptions.MenuItems.Add(this.menuItem3);
            this.menuIOptions.Text = "&Options";
            this.menuIOptions.Popup += new System.EventHandler(this.menuIOptions_Popup);
            // 
            // menuGotoTop
            // 
            this.menuGotoTop.Text = "Goto Top";
            this.menuGotoTop.Click += new System.EventHandler(this.menuGotoTop_Click);
            // 
            // menuGotoBottom
            // 
            this.menuGotoBottom.Text = "Goto Bottom";
            this.menuGotoBottom.Click += new System.EventHandler(this.menuGotoBottom_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Text = "-";
            // 
            // menuMarkNeeded
            // 
            this.menuMarkNeeded.Text = "Mark All Needed";
            this.menuMarkNeeded.Click += new System.EventHandler(this.menuMarkNeeded_Click);
            // 
            // menuMarkUnneeded
            // 
            this.menuMarkUnneeded.Text = "Mark All Unneeded";
            this.menuMarkUnneeded.Click += new System.EventHandler(this.menuMarkUnneeded_Click);
            // 
            // menuDeleteUnneeded
            // 
            this.menuDeleteUnneeded.Text = "Delete Unneeded";
            this.menuDeleteUnneeded.Click += new System.EventHandler(this.menuDeleteUnneeded_Click);
            // 
            // menuItem17
            // 
            this.menuItem17.Text = "-";
            // 
            // menuAbout
            // 
            this.menuAbout.Text = "About SplashShopper...";
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // menuItem
            // 
            this.menuItem.MenuItems.Add(this.menuNewItem);
            this.menuItem.MenuItems.Add(this.menuEditItem);
            this.menuItem.MenuItems.Add(this.menuDeleteItem);
            this.menuItem.Text = "&Item";
            this.menuItem.Popup += new System.EventHandler(this.menuItem_Popup);
            // 
            // menuNewItem
            // 
            this.menuNewItem.Text = "New Item...";
            this.menuNewItem.Click += new System.EventHandler(this.menuNewItem_Click);
            // 
            // menuEditItem
            // 
            this.menuEditItem.Text = "Edit Item...";
            this.menuEditItem.Click += new System.EventHandler(this.menuEditItem_Click);
            // 
            // menuDeleteItem
            // 
            this.menuDeleteItem.Text = "Delete Item";
            this.menuDeleteItem.Click += new System.EventHandler(this.menuDeleteItem_Click);
            // 
            // menuPrefs
            // 
            this.menuPrefs.MenuItems.Add(this.menuFont);
            this.menuPrefs.MenuItems.Add(this.menuPreferences);
            this.menuPrefs.MenuItems.Add(this.menuShowColumns);
            this.menuPrefs.Text = "&Prefs";
            // 
            // menuFont
            // 
            this.menuFont.Text = "Font...";
            this.menuFont.Click += new System.EventHandler(this.menuFont_Click);
            // 
            // menuPreferences
            // 
            this.menuPreferences.Text = "Preferences...";
            this.menuPreferences.Click += new System.EventHandler(this.menuPreferences_Click);
            // 
            // menuShowColumns
            // 
            this.menuShowColumns.Text = "Show Columns...";
            this.menuShowColumns.Click += new System.EventHandler(this.menuShowColumns_Click);
            // 
            // menuQuickList
            // 
            this.menuQuickList.MenuItems.Add(this.newQuickList);
            this.menuQuickList.MenuItems.Add(this.editQuickList);
            this.menuQuickList.MenuItems.Add(this.updateQuickList);
            this.menuQuickList.MenuItems.Add(this.applyQuickList);
            this.menuQuickList.Text = "&QuickList";
            this.menuQuickList.Popup += new System.EventHandler(this.menuQuickList_Popup);
            // 
            // newQuickList
            // 
            this.newQuickList.Text = "New";
            this.newQuickList.Click += new System.EventHandler(this.newQuickList_Click);
            // 
            // editQuickList
            // 
            this.editQuickList.Text = "Edit...";
            this.editQuickList.Click += new System.EventHandler(this.editQuickList_Click);
            // 
            // updateQuickList
            // 
            this.updateQuickList.Text = "Update";
            this.updateQuickList.Click += new System.EventHandler(this.updateQuickList_Click);
            // 
            // applyQuickList
            // 
            this.applyQuickList.Text = "Lists";
            // 
            // menuSave
            // 
            this.menuSave.Text = "Save";
            this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
            // 
            // menuBack
            // 
            this.menuBack.Text = "Back";
            this.menuBack.Click += new System.EventHandler(this.menuBack_Click);
            // 
            // menuExit
            // 
            this.menuExit.Text = "Exit";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // lblStore
            // 
            this.lblStore.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblStore.Location = new System.Drawing.Point(110, 5);
            this.lblStore.Size = new System.Drawing.Size(42, 0);
            this.lblStore.Text = "Store";
            // 
            // lblCategories
            // 
            this.lblCategories.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblCategories.Location = new System.Drawing.Point(172, 3);
            this.lblCategories.Size = new System.Drawing.Size(77, 0);
            this.lblCategories.Text = "Categories";
            // 
            // lblList
            // 
            this.lblList.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblList.Location = new System.Drawing.Point(45, 2);
            this.lblList.Size = new System.Drawing.Size(31, 0);
            this.lblList.Text = "List";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabAll);
            this.tabControl1.Controls.Add(this.tabNeeded);
            this.tabControl1.Controls.Add(this.tabTotal);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(241, 185);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabAll
            // 
            this.tabAll.Controls.Add(this.listAllView);
            this.tabAll.Location = new System.Drawing.Point(0, 0);
            this.tabAll.Size = new System.Drawing.Size(241, 162);
            this.tabAll.Text = "All";
            // 
            // listAllView
            // 
            this.listAllView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listAllView.FullRowSelect = true;
            this.listAllView.MultiSelect = false;
            this.listAllView.Location = new System.Drawing.Point(0, 0);
            this.listAllView.Size = new System.Drawing.Size(236, 162);
            this.listAllView.View = System.Windows.Forms.View.Details;
            this.listAllView.ItemActivate += new System.EventHandler(this.listAllView_ItemActivate);
            this.listAllView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listAllView_ColumnClick);
            // 
            // tabNeeded
            // 
            this.tabNeeded.Controls.Add(this.listNeededView);
            this.tabNeeded.Location = new System.Drawing.Point(0, 0);
            this.tabNeeded.Size = new System.Drawing.Size(233, 159);
            this.tabNeeded.Text = "Need";
            // 
            // listNeededView
            // 
            this.listNeededView.CheckBoxes = true;
            this.listNeededView.FullRowSelect = true;
            this.listNeededView.MultiSelect = false;
            this.listNeededView.Location = new System.Drawing.Point(0, 0);
            this.listNeededView.Size = new System.Drawing.Size(237, 162);
            this.listNeededView.View = System.Windows.Forms.View.Details;
            this.listNeededView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listNeededView_ItemCheck);
            this.listNeededView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listNeededView_ColumnClick);
            // 
            // tabTotal
            // 
            this.tabTotal.Controls.Add(this.panel2);
            this.tabTotal.Controls.Add(this.panel1);
            this.tabTotal.Location = new System.Drawing.Point(0, 0);
            this.tabTotal.Size = new System.Drawing.Size(233, 159);
            this.tabTotal.Text = "Total";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButton5);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.radioButton4);
            this.panel2.Controls.Add(this.radioButton6);
            this.panel2.Location = new System.Drawing.Point(105, 3);
            this.panel2.Size = new System.Drawing.Size(110, 126);
            // 
            // radioButton5
            // 
            this.radioButton5.Location = new System.Drawing.Point(5, 46);
            this.radioButton5.Size = new System.Drawing.Size(82, 20);
            this.radioButton5.Text = "Completed";
            this.radioButton5.CheckedChanged += new System.EventHandler(this.radioButton5_CheckedChanged);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(9, 3);
            this.label5.Size = new System.Drawing.Size(47, 20);
            this.label5.Text = "Need : ";
            // 
            // radioButton4
            // 
            this.radioButton4.Location = new System.Drawing.Point(5, 27);
            this.radioButton4.Size = new System.Drawing.Size(37, 20);
            this.radioButton4.Text = "All";
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // radioButton6
            // 
            this.radioButton6.Location = new System.Drawing.Point(5, 66);
            this.radioButton6.Size = new System.Drawing.Size(103, 20);
            this.radioButton6.Text = "Uncompleted";
            this.radioButton6.CheckedChanged += new System.EventHandler(this.radioButton6_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButton2);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.radioButton1);
            this.panel1.Controls.Add(this.radioButton3);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Size = new System.Drawing.Size(97, 126);
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(6, 48);
            this.radioButton2.Size = new System.Drawing.Size(69, 20);
            this.radioButton2.Text = "Needed";
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(17, 5);
            this.label4.Size = new System.Drawing.Size(36, 20);
            this.label4.Text = "All : ";
            // 
            // radioButton1
            // 
            this.radioButton1.Location = new System.Drawing.Point(7, 28);
            this.radioButton1.Size = new System.Drawing.Size(37, 20);
            this.radioButton1.Text = "All";
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.Location = new System.Drawing.Point(6, 68);
            this.radioButton3.Size = new System.Drawing.Size(83, 20);
            this.radioButton3.Text = "Unneeded";
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tabControl1);
            this.panel3.Location = new System.Drawing.Point(-1, 49);
            this.panel3.Size = new System.Drawing.Size(241, 190);
            // 
            // frmShopper
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.lblCategories);
            this.Controls.Add(this.lblList);
            this.Controls.Add(this.lblStore);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Menu = this.mainMenu1;
            this.Text = "SplashShopper";
            this.Deactivate += new System.EventHandler(this.frmShopper_Deactivate);
            this.Activated += new System.EventHandler(this.frmShopper_Activated);
            this.EnabledChanged += new System.EventHandler(this.frmShopper_Activated);
            this.listAllView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmShopper_KeyDown);
            this.listNeededView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmShopper_KeyDown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmShopper_KeyDown);
            this.Load += new System.EventHandler(this.frmShopper_Load);

        }

        /// <summary>
        /// Enables Edit and Delete only when the view in front has a selected row; on the Total tab
        /// the entries keep the state the tab change gave them.
        /// </summary>
        private void menuItem_Popup(object sender, System.EventArgs e)
        {
            if (this.tabControl1.SelectedIndex == 0)
            {
                if (!(this.listAllView.SelectedIndices.Count > 0))
                {
                    this.menuEditItem.Enabled = false;
                    this.menuDeleteItem.Enabled = false;
                    return;
                }
                if (this.listAllView.SelectedIndices.Count > 0)
                {
                    this.menuDeleteItem.Enabled = true;
                    this.menuEditItem.Enabled = true;
                }
            }
            else if (this.tabControl1.SelectedIndex == 1)
            {
                if (!(this.listNeededView.SelectedIndices.Count > 0))
                {
                    this.menuEditItem.Enabled = false;
                    this.menuDeleteItem.Enabled = false;
                    return;
                }
                if (this.listNeededView.SelectedIndices.Count > 0)
                {
                    this.menuDeleteItem.Enabled = true;
                    this.menuEditItem.Enabled = true;
                }
            }
        }

        /// <summary>
        /// On the Need tab this menu entry marks all items completed; menuIOptions_Popup sets the
        /// labels to match.
        /// </summary>
        private void menuMarkNeeded_Click(object sender, EventArgs e)
        {
            // On the All tab every item is marked needed after confirmation; an empty collection
            // leaves everything as it was.
            if (this.tabControl1.SelectedIndex == 0)
            {
                GlobalSplashShopper.CanSync = false;
                DialogResult dr = MessageBox.Show("Are you sure you want to mark all of the Items as needed?", "Mark All Needed", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr == DialogResult.OK)
                {
                    if (this.SplashDB.AllItems.count > 0)
                    {
                        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                        this.SplashDB.AllItems.markAllNeeded();
                        this.showAllTotal();
                        this.showNeededTotal();
                        this.needPopulateAllView = true;
                        this.needPopulateNeededView = true;
                        this.populateAllView();
                        this.populateNeededView();
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                    }
                }
                GlobalSplashShopper.CanSync = true;
            }
            else if (this.tabControl1.SelectedIndex == 1)
            {
                GlobalSplashShopper.CanSync = false;
                DialogResult dr = MessageBox.Show("Are you sure you want to mark all of the Items as completed?", "Mark All Completed", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr == DialogResult.OK)
                {
                    if (this.SplashDB.NeededItems.count > 0)
                    {
                        // Both branches mark every item completed and repaint; the list's
                        // ShowCompletedItemsInNeedview setting is passed on to markAllCompleted,
                        // and only the order of repaint and totals differs.
                        if (activeList.ShowCompletedItemsInNeedview == true)
                        {
                            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                            this.SplashDB.NeededItems.markAllCompleted(activeList.ShowCompletedItemsInNeedview);
                            this.needPopulateAllView = true;
                            this.needPopulateNeededView = true;
                            this.populateAllView();
                            this.populateNeededView();
                            this.showAllTotal();
                            this.showNeededTotal();
                            System.Windows.Forms.Cursor.Current = Cursors.Default;
                        }
                        else
                        {
                            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                            this.SplashDB.NeededItems.markAllCompleted(activeList.ShowCompletedItemsInNeedview);
                            this.showAllTotal();
                            this.showNeededTotal();
                            this.needPopulateAllView = true;
                            this.needPopulateNeededView = true;
                            this.populateAllView();
                            this.populateNeededView();
                            System.Windows.Forms.Cursor.Current = Cursors.Default;
                        }
                    }
                }
                GlobalSplashShopper.CanSync = true;
            }
        }

        /// <summary>
        /// On the All tab every item is marked unneeded through NeededItems after confirmation. On
        /// the Need tab the action is refused unless completed items are shown in the Need view;
        /// otherwise every item is marked uncompleted after confirmation.
        /// </summary>
        private void menuMarkUnneeded_Click(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedIndex == 0)
            {
                GlobalSplashShopper.CanSync = false;
                DialogResult dr = MessageBox.Show("Are you sure you want to mark all of the Items as Unneeded?", "Mark All Unneeded", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr == DialogResult.OK)
                {
                    if (this.SplashDB.AllItems.count > 0)
                    {
                        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                        this.SplashDB.NeededItems.markAllUnneeded();
                        this.showAllTotal();
                        this.showNeededTotal();
                        this.needPopulateAllView = true;
                        this.needPopulateNeededView = true;
                        this.populateAllView();
                        this.populateNeededView();
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                    }
                }
                GlobalSplashShopper.CanSync = true;
            }
            else if (this.tabControl1.SelectedIndex == 1)
            {
                GlobalSplashShopper.CanSync = false;
                if (SplashDB.ActiveList.ShowCompletedItemsInNeedview == false)
                {
                    MessageBox.Show("You must be showing completed Items in the Need View to perform this operation. To Show Completed Items, open the Preferences dialog and select \"Show Completed in Need View\".", "Completed Items", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    DialogResult dr = MessageBox.Show("Are you sure you want to mark all of the Items as Uncompleted?", "Mark All Uncompleted", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (dr == DialogResult.OK)
                    {
                        if (this.SplashDB.NeededItems.count > 0)
                        {
                            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                            this.SplashDB.NeededItems.markAllUncompleted();
                            this.showAllTotal();
                            this.showNeededTotal();
                            this.needPopulateAllView = true;
                            this.needPopulateNeededView = true;
                            this.populateAllView();
                            this.populateNeededView();
                            System.Windows.Forms.Cursor.Current = Cursors.Default;
                        }
                    }
                }
                GlobalSplashShopper.CanSync = true;
            }
        }

        /// <summary>
        /// Turns a tap on a Need row's check box into a database change. The new state is written
        /// to e.NewValue, and the item is found in NeededItems by e.Index, which matches because
        /// populateNeededView writes rows in collection order.
        /// </summary>
        private void listNeededView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The handler detaches itself first so that the Checked changes made below do not call
            // it again while an item is being updated. The finally block reattaches it even when an
            // exception escapes. The view is repainted after the tap's own Checked change is done:
            // Mono goes on using the row after this handler, so it must still be in the view.
            this.listNeededView.ItemCheck -= new System.Windows.Forms.ItemCheckEventHandler(this.listNeededView_ItemCheck);
            try
            {
                // Unticking a completed row makes the item needed and not completed again.
                if (e.CurrentValue == CheckState.Checked)
                {
                    e.NewValue = CheckState.Unchecked;
                    Item item = this.SplashDB.NeededItems.getItem(e.Index);
                    item.beginEdit();
                    item.Completed = false;
                    item.Needed = true;
                    item.endEdit();
                    this.needPopulateAllView = true;
                    this.needPopulateNeededView = true;
                    this.populateAllView();
                    this.BeginInvoke(new MethodInvoker(this.populateNeededView));
                    this.showAllTotal();
                    this.showNeededTotal();
                }
                else if (e.CurrentValue == CheckState.Unchecked)
                {
                    e.NewValue = CheckState.Checked;
                    // The row is drawn ticked once through Update and then set back unticked; the
                    // later repaint of the Need view gives it its final state.
                    this.listNeededView.Items[e.Index].Checked = true;
                    this.listNeededView.Update();
                    this.listNeededView.Items[e.Index].Checked = false;
                    Item item = this.SplashDB.NeededItems.getItem(e.Index);
                    // When completed items stay in the Need view, a ticked item becomes completed
                    // and no longer needed.
                    if (this.activeList.ShowCompletedItemsInNeedview)
                    {
                        item.beginEdit();
                        item.Completed = true;
                        item.Needed = false;
                        item.endEdit();
                        needPopulateAllView = true;
                        needPopulateNeededView = true;
                        populateAllView();
                        BeginInvoke(new MethodInvoker(populateNeededView));
                        showAllTotal();
                        showNeededTotal();
                    }
                    else
                    {
                        // Otherwise the item leaves the Need view: an AutoDelete item is deleted
                        // from the database, any other is kept with both flags false.
                        if (item.AutoDelete)
                        {
                            item.delete();
                        }
                        else
                        {
                            item.beginEdit();
                            item.Completed = false;
                            item.Needed = false;
                            item.endEdit();
                        }
                        this.showAllTotal();
                        this.showNeededTotal();
                        this.needPopulateAllView = true;
                        this.needPopulateNeededView = true;
                        this.populateAllView();
                        this.BeginInvoke(new MethodInvoker(this.populateNeededView));
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                this.listNeededView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listNeededView_ItemCheck);
            }
        }

        /// <summary>
        /// Combo handlers are attached here rather than in the constructor, so the SelectedValue
        /// assignments made there don't run filterViews; the first All row is then selected.
        /// </summary>
        private void frmShopper_Load(object sender, EventArgs e)
        {
            this.cmboStore.SelectedValueChanged += new EventHandler(cmboStore_SelectedValueChanged);
            this.cmboCategories.SelectedValueChanged += new EventHandler(cmboCategories_SelectedValueChanged);
            menuGotoTop_Click(this, null);
        }

        /// <summary>
        /// Deletes the selected item of the view in front after confirmation. Needs a selected row,
        /// which menuItem_Popup ensures by disabling the entry when there is none.
        /// </summary>
        private void menuDeleteItem_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
            {
                GlobalSplashShopper.CanSync = false;
                DialogResult dr = MessageBox.Show("Are you sure you want to delete the selected Item? Warning: This will permanently delete the Item.", "Confirm Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr == DialogResult.OK)
                {
                    Item item = this.getSelectedItemInAllView();
                    item.delete();
                    this.showAllTotal();
                    this.showNeededTotal();
                    this.needPopulateAllView = true;
                    this.needPopulateNeededView = true;
                    this.populateAllView();
                    this.populateNeededView();
                }
                GlobalSplashShopper.CanSync = true;
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                GlobalSplashShopper.CanSync = false;
                DialogResult dr = MessageBox.Show("Are you sure you want to delete the selected Item? Warning: This will permanently delete the Item.", "Confirm Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr == DialogResult.OK)
                {
                    Item item = this.getSelectedItemInNeededView();
                    item.delete();
                    this.showAllTotal();
                    this.showNeededTotal();
                    this.needPopulateAllView = true;
                    this.needPopulateNeededView = true;
                    this.populateAllView();
                    this.populateNeededView();
                }
                GlobalSplashShopper.CanSync = true;
            }
        }

        /// <summary>
        /// On the All tab deletes every unneeded item; on the Need tab clears completed items,
        /// refused unless completed items are shown in the Need view. Both ask for confirmation
        /// first.
        /// </summary>
        private void menuDeleteUnneeded_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
            {
                GlobalSplashShopper.CanSync = false;
                DialogResult dr = MessageBox.Show("Are you sure you want to delete Unneeded Items? Warning: This will permanently delete the Items.", "Confirm Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr == DialogResult.OK)
                {
                    this.SplashDB.AllItems.deleteUnneeded();
                    this.showAllTotal();
                    this.showNeededTotal();
                    this.populateAllView();
                    this.populateNeededView();
                }
                GlobalSplashShopper.CanSync = true;
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                GlobalSplashShopper.CanSync = false;
                if (SplashDB.ActiveList.ShowCompletedItemsInNeedview == false)
                {
                    MessageBox.Show("You must be showing Completed Items in the Need View to perform this operation. To Show Completed Items, open the Preferences dialog and select \"Show Completed in Need View\".", "Completed Items", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    DialogResult dr = MessageBox.Show("Are you sure you want to clear Completed Items from Need View?", "Clear Completed", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (dr == DialogResult.OK)
                    {
                        this.SplashDB.NeededItems.clearCompleted();
                        this.showAllTotal();
                        this.showNeededTotal();
                        this.populateAllView();
                        this.populateNeededView();
                    }
                }
                GlobalSplashShopper.CanSync = true;
            }
        }

        /// <summary>
        /// Renames the three shared Options entries for the tab in front, since their click
        /// handlers act differently per tab, and disables the third when the current view is empty.
        /// On the Total tab the entries keep their previous labels and state.
        /// </summary>
        private void menuIOptions_Popup(object sender, System.EventArgs e)
        {
            if (this.tabControl1.SelectedIndex == 0)
            {
                this.menuMarkNeeded.Text = "Mark All Needed";
                this.menuMarkUnneeded.Text = "Mark All Unneeded";
                this.menuDeleteUnneeded.Text = "Delete Unneeded";
                if (this.SplashDB.AllItems.count == 0)
                {
                    this.menuDeleteUnneeded.Enabled = false;
                }
                else
                {
                    this.menuDeleteUnneeded.Enabled = true;
                }
            }
            else if (this.tabControl1.SelectedIndex == 1)
            {
                this.menuMarkNeeded.Text = "Mark All Completed";
                this.menuMarkUnneeded.Text = "Mark All Uncompleted";
                this.menuDeleteUnneeded.Text = "Clear completed";
                if (this.SplashDB.NeededItems.count == 0)
                {
                    this.menuDeleteUnneeded.Enabled = false;
                }
                else
                {
                    this.menuDeleteUnneeded.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Each of the six radio handlers recomputes one caption. Switching buttons within a panel
        /// raises CheckedChanged on both the old and the new button, so the caption is computed
        /// twice.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            this.showAllTotal();
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            this.showAllTotal();
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            this.showAllTotal();
        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            this.showNeededTotal();
        }

        private void radioButton5_CheckedChanged(object sender, EventArgs e)
        {
            this.showNeededTotal();
        }

        private void radioButton6_CheckedChanged(object sender, EventArgs e)
        {
            this.showNeededTotal();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
        }

        /// <summary>
        /// Runs on activation and whenever Enabled changes. Pending item changes repaint both
        /// views, though only the tab in front draws. A pending list change reloads the list by its
        /// ID while lists exist; with none left it clears both views and disables the filters, tab
        /// area and most menus. Combo events are switched back on at the end, the reverse of
        /// frmShopper_Deactivate.
        /// </summary>
        private void frmShopper_Activated(object sender, EventArgs e)
        {
            if (this.allItemsChanged == true)
            {
                this.populateAllView();
                this.populateNeededView();
                allItemsChanged = false;
            }
            if (this.listChanged == true)
            {
                if (this.SplashDB.Lists.count > 0)
                {
                    // Both branches reload by listID; the second also resets lastSelectedIndexList
                    // to 1.
                    if (listID > 0)
                    {
                        SplashDB.loadList(listID);
                        activeList = SplashDB.ActiveList;
                    }
                    else
                    {
                        lastSelectedIndexList = 1;
                        SplashDB.loadList(listID);
                        activeList = SplashDB.ActiveList;
                    }
                    loadList();
                }
                else
                {
                    this.cmboStore.Enabled = false;
                    this.cmboCategories.Enabled = false;
                    this.listAllView.Items.Clear();
                    this.listNeededView.Items.Clear();
                    this.panel3.Enabled = false;
                    this.menuGotoTop.Enabled = false;
                    this.menuGotoBottom.Enabled = false;
                    this.menuMarkNeeded.Enabled = false;
                    this.menuMarkUnneeded.Enabled = false;
                    this.menuDeleteUnneeded.Enabled = false;
                    this.menuFont.Enabled = false;
                    this.menuPreferences.Enabled = false;
                    this.menuShowColumns.Enabled = false;
                    this.menuNewItem.Enabled = false;
                }
                this.listChanged = false;
            }
            this.cmboCategories.EnableEventHandler = true;
            this.cmboStore.EnableEventHandler = true;
        }

        /// <summary>
        /// Turns combo events off while another window is active; frmShopper_Activated turns them
        /// back on.
        /// </summary>
        private void frmShopper_Deactivate(object sender, EventArgs e)
        {
            this.cmboCategories.EnableEventHandler = false;
            this.cmboStore.EnableEventHandler = false;
        }

        /// <summary>
        /// Reapplies a freshly loaded list to the screen: combos rebound to the current filters,
        /// icon and columns rebuilt, both views re-sorted by name in their current directions, tax
        /// changes pushed out, filters applied with a repaint, then font and Total tab updated.
        /// isSameList is false throughout so no old selection index is carried into the new rows,
        /// and the wait cursor shows meanwhile.
        /// </summary>
        public void loadList()
        {
            isSameList = false;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            populateStores();
            populateCategories();
            populateQuickLists();
            changeIcon();
            addHeader();
            this.sortColumnAll = Items.SortBy.Name;
            this.SplashDB.AllItems.sort(this.sortColumnAll, this.sortAscendingAll, false);
            this.sortColumnNeeded = Items.SortBy.Name;
            this.SplashDB.NeededItems.sort(this.sortColumnNeeded, this.sortAscendingNeeded, activeList.SortCompletedItemsAtBottom);
            SplashDB.broadcastTaxChange();
            filterViews();
            changeFont();
            displayTotalTab();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            isSameList = true;
        }

        /// <summary>
        /// Shows or hides the Total tab to match activeList.ShowTotal; removal goes by position, as
        /// the third page, and adding appends it at the end.
        /// </summary>
        public void displayTotalTab()
        {
            if (!this.activeList.ShowTotal)
            {
                bool tabpageExist = this.tabControl1.TabPages.Contains(tabTotal);
                if (tabpageExist)
                {
                    this.tabControl1.TabPages.RemoveAt(2);
                }
            }
            else
            {
                bool tabpageExist = this.tabControl1.TabPages.Contains(tabTotal);
                if ((tabpageExist == false))
                {
                    this.tabControl1.TabPages.Add(tabTotal);
                    this.tabTotal.Text = "Total";
                }
            }
        }

        /// <summary>
        /// Index 2 is the Total tab: filters and item menus are disabled there and re-enabled on
        /// the other two. Selecting All or Need repaints that view if it is flagged and updates
        /// activeView; the Total tab leaves activeView as it was.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (tabControl1.SelectedIndex == 2)
            {
                cmboStore.Enabled = false;
                cmboCategories.Enabled = false;
                menuNewItem.Enabled = false;
                menuEditItem.Enabled = false;
                menuDeleteItem.Enabled = false;
                menuFont.Enabled = false;
                menuShowColumns.Enabled = false;
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                cmboStore.Enabled = true;
                cmboCategories.Enabled = true;
                menuNewItem.Enabled = true;
                menuEditItem.Enabled = true;
                menuDeleteItem.Enabled = true;
                menuFont.Enabled = true;
                menuShowColumns.Enabled = true;
                populateNeededView();
                setActiveView(1);
            }
            else if (tabControl1.SelectedIndex == 0)
            {
                cmboStore.Enabled = true;
                cmboCategories.Enabled = true;
                menuNewItem.Enabled = true;
                menuEditItem.Enabled = true;
                menuDeleteItem.Enabled = true;
                menuFont.Enabled = true;
                menuShowColumns.Enabled = true;
                populateAllView();
                setActiveView(0);
            }
        }

        /// <summary>
        /// Starts a new quick list only when the Need view holds at least one needed or completed
        /// item. NAME_MODE is static on frmEditNames and is set before frmNewName opens on
        /// SplashDB.QuickLists.
        /// </summary>
        private void newQuickList_Click(object sender, System.EventArgs e)
        {
            if (GlobalSplashShopper.SplashDB.NeededItems.nTotalNeededItems(NeededItems.CountOf.NeededAndCompletedItems) != 0)
            {
                frmEditNames.NAME_MODE = frmEditNames.NAME_NEW;
                Names names = this.SplashDB.QuickLists;
                frmNewName frm = new frmNewName(names, 0, 31);
                GlobalSplashShopper.CanSync = false;
                frm.ShowDialog();
                GlobalSplashShopper.CanSync = true;
            }
            else
            {
                GlobalSplashShopper.CanSync = false;
                MessageBox.Show("You dont currently have any Items marked as needed. Mark the Items that you would like in your list and try again.", "Memorized Lists", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                GlobalSplashShopper.CanSync = true;
            }
        }

        /// <summary>
        /// Opens the name editor on the quick lists with its title extended.
        /// </summary>
        private void editQuickList_Click(object sender, System.EventArgs e)
        {
            Names names = this.SplashDB.QuickLists;
            frmEditNames frm = new frmEditNames(names, 31);
            frm.Text += " Quick Lists";
            GlobalSplashShopper.CanSync = false;
            frm.ShowDialog();
            GlobalSplashShopper.CanSync = true;
        }

        /// <summary>
        /// Enables the QuickList entries only while lists exist. The Lists submenu is cleared and
        /// rebuilt from the quick list names each time the menu opens, with quickListMenuItem_Click
        /// on every entry, and is disabled when there are no quick lists.
        /// </summary>
        private void menuQuickList_Popup(object sender, System.EventArgs e)
        {
            if (this.SplashDB.Lists.count == 0)
            {
                newQuickList.Enabled = false;
                editQuickList.Enabled = false;
                updateQuickList.Enabled = false;
                applyQuickList.Enabled = false;
            }
            else if (this.SplashDB.Lists.count > 0)
            {
                newQuickList.Enabled = true;
                editQuickList.Enabled = true;
                updateQuickList.Enabled = true;
                if (this.SplashDB.QuickLists.count == 0)
                {
                    applyQuickList.Enabled = false;
                }
                else
                {
                    applyQuickList.Enabled = true;
                    applyQuickList.MenuItems.Clear();
                    for (int i = 0; i < this.SplashDB.QuickLists.count; i++)
                    {
                        MenuItem m = new MenuItem();
                        m.Text = this.SplashDB.QuickLists[i];
                        applyQuickList.MenuItems.Add(m);
                        m.Click += new EventHandler(this.quickListMenuItem_Click);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the quick list by the clicked entry's text, applies it, then repaints both views
        /// and recomputes the captions.
        /// </summary>
        private void quickListMenuItem_Click(object sender, System.EventArgs e)
        {
            MenuItem m = (MenuItem)sender;
            int listID = this.SplashDB.QuickLists.getID(m.Text);
            this.SplashDB.QuickLists.applyQuickList(listID);
            this.needPopulateAllView = true;
            this.needPopulateNeededView = true;
            this.populateAllView();
            this.populateNeededView();
            this.showAllTotal();
            this.showNeededTotal();
        }

        /// <summary>
        /// Opens the update dialog only when needed or completed items exist and at least one quick
        /// list does; each other case shows a warning instead.
        /// </summary>
        private void updateQuickList_Click(object sender, System.EventArgs e)
        {
            if (this.SplashDB.NeededItems.nTotalNeededItems(NeededItems.CountOf.NeededAndCompletedItems) > 0)
            {
                if (this.SplashDB.QuickLists.count > 0)
                {
                    GlobalSplashShopper.CanSync = false;
                    frmUpdateQuickList frm = new frmUpdateQuickList();
                    frm.ShowDialog();
                    GlobalSplashShopper.CanSync = true;
                    return;
                }
                GlobalSplashShopper.CanSync = false;
                MessageBox.Show("You currently dont have any QuickList to update.", "No QuickList", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                GlobalSplashShopper.CanSync = true;
                return;
            }
            GlobalSplashShopper.CanSync = false;
            MessageBox.Show("You dont currently have any Items marked as needed. Mark the Items that you would like in your list and try again.", "Memorized Lists", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            GlobalSplashShopper.CanSync = true;
        }

        #region Beam Share Data Functions

        //concat object arguments into single string with $$$ as delimiter
        public string getConcatString(object[] args)
        {
            // Puts the delimiter before the first piece and after every piece: A and B give
            // $$$A$$$B$$$, and an empty array gives just $$$. Each piece is turned into text by
            // string concatenation, so a null piece adds nothing between two delimiters.
            string delimiter = "$$$";
            string result = delimiter;
            for (int i = 0; i < args.Length; i++)
            {
                result = result + args[i] + delimiter;
            }
            return result;
        }

        //broking concatenated string back into individual pieces
        public object[] breakString(string concat)
        {
            // Returns the text between consecutive delimiters, trailing empty piece included.
            // Trace of $$$A$$$B$$$: start 0 becomes 3 and end 4, giving A; from 4 the next start
            // is 7 and end 8, giving B; from 8 start becomes 11, no delimiter follows so end is
            // the length 11, giving an empty piece, and the loop stops since end is no longer
            // below the length. A string with no delimiter gives an empty array.
            string delimiter = "$$$";
            ArrayList list = new ArrayList();
            int start = 0;
            int end = 0;
            string result;
            while (start != -1)
            {
                start = concat.IndexOf(delimiter, end);
                if (start == -1)
                    break;
                start = start + delimiter.Length;
                end = concat.IndexOf(delimiter, start);
                if (end == -1)
                    end = concat.Length;
                result = concat.Substring(start, end - start);
                list.Add(result);
                // The loop ends once a piece reaches the end of the string, which is why the
                // trailing empty piece is the last one added.
                if (!(end < concat.Length && start < concat.Length && start != -1 && end != -1))
                    break;
            }
            return list.ToArray();
        }

        //Data Processing
        public void dataProcessingList()
        {
            // Applies a received list, whose name is receivedData[1]. A new name adds a list,
            // fills it from receivedData and renames the received file, named after the list, to
            // the list's ID in the executable's folder. An existing name asks whether to replace
            // it: Yes overwrites that list's settings and its ID file, No deletes the received
            // file and clears the received state.
            List list;
            if (GlobalSplashShopper.SplashDB.Lists.getID(receivedData[1].ToString()) == -1)
            {
                Cursor.Current = Cursors.WaitCursor;
                list = GlobalSplashShopper.SplashDB.Lists.addNew();

                setValuesOfList(list);

                String destPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                destPath = destPath + "\\";
                try
                {
                    // The move needs the name to pass isFileName and the file to exist; otherwise
                    // a File Not Found box is shown while the new list itself stays added.
                    string fileToBeRenamed = destPath + list.Name + ".xml";
                    if (isFileName(list.Name) && File.Exists(fileToBeRenamed))
                        File.Move(destPath + list.Name + ".xml", destPath + list.ID + ".xml");
                    else
                        MessageBox.Show("File Not Found");
                }
                catch (UnauthorizedAccessException ex)
                {
                    MessageBox.Show(ex.Message);
                }
                catch (IOException ex)
                {
                    MessageBox.Show(ex.ToString());
                }
                Cursor.Current = Cursors.Default;

            }
            else
            {
                GlobalSplashShopper.CanSync = false;
                DialogResult result = MessageBox.Show("The list with that name already exists. Do you want to replace it?", "Confirm Replace", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // getID returns the list's primary key, so the list is fetched with
                    // getItemByPk rather than by row.
                    int listIndex = GlobalSplashShopper.SplashDB.Lists.getID(receivedData[1].ToString());
                    list = GlobalSplashShopper.SplashDB.Lists.getItemByPk(listIndex);
                    setValuesOfList(list);
                    string filenametoBeRenamed = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + list.Name + ".xml";
                    string replacedFile = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\" + list.ID + ".xml";
                    if (isFileName(list.Name) && File.Exists(filenametoBeRenamed))
                    {
                        // The received file takes the place of the existing list's file.
                        File.Delete(replacedFile);
                        // File.Move fails when the target exists, hence the delete just before it.
                        File.Move(filenametoBeRenamed, replacedFile);
                    }
                    Cursor.Current = Cursors.Default;
                    GlobalSplashShopper.CanSync = true;
                }
                else if (result == DialogResult.No)
                {
                    // Declining deletes the received file and resets every piece of received
                    // state.
                    File.Delete(fileName);
                    receivedString = "";
                    fileName = "";
                    receivedData = null;
                    GlobalSplashShopper.CanSync = true;
                }
            }
        }

        // a list name must not contain folder or drive separators
        private static bool isFileName(string name)
        {
            // A null name fails as well.
            return name != null && name.IndexOfAny(new char[] { '\\', '/', ':' }) == -1;
        }

        // setting list fields
        public void setValuesOfList(List list)
        {
            // Field positions match sendList: index 0 is the mode, 1 the name, through 26 for
            // TrackPerStorePrices. Numbers and flags are parsed from text with Convert, which
            // throws FormatException on text it can't read, before endEdit is reached.
            list.beginEdit();
            list.Name = receivedData[1].ToString();
            list.Custom1 = receivedData[2].ToString();
            list.Custom2 = receivedData[3].ToString();
            list.FontName = receivedData[4].ToString();
            list.FontSize = Convert.ToInt32(receivedData[5].ToString());
            // FontStyle travels as the int value of the enum, which changeFont casts back.
            list.FontStyle = Convert.ToInt32(receivedData[6].ToString());
            list.Icon = Convert.ToInt32(receivedData[7].ToString());
            list.MarkEditedItemsAsNeeded = Convert.ToBoolean(receivedData[8].ToString());
            list.MarkNewItemsAsTaxable = Convert.ToBoolean(receivedData[9].ToString());
            list.nNeededItems = Convert.ToInt32(receivedData[10].ToString());
            list.ShowColumnCategory = Convert.ToBoolean(receivedData[11].ToString());
            list.ShowColumnCustom1 = Convert.ToBoolean(receivedData[12].ToString());
            list.ShowColumnCustom2 = Convert.ToBoolean(receivedData[13].ToString());
            list.ShowColumnIsCoupon = Convert.ToBoolean(receivedData[14].ToString());
            list.ShowColumnNote = Convert.ToBoolean(receivedData[15].ToString());
            list.ShowColumnPrice = Convert.ToBoolean(receivedData[16].ToString());
            list.ShowColumnQty = Convert.ToBoolean(receivedData[17].ToString());
            list.ShowColumnStore = Convert.ToBoolean(receivedData[18].ToString());
            list.ShowColumnUnits = Convert.ToBoolean(receivedData[19].ToString());
            list.ShowCompletedItemsInNeedview = Convert.ToBoolean(receivedData[20].ToString());
            list.ShowDecimalsInPriceColumn = Convert.ToBoolean(receivedData[21].ToString());
            list.ShowTotal = Convert.ToBoolean(receivedData[22].ToString());
            list.SortCompletedItemsAtBottom = Convert.ToBoolean(receivedData[23].ToString());
            list.Store = receivedData[24].ToString();
            // Tax is parsed with the current culture, the same culture Convert.ToString used when
            // sendList wrote it.
            list.Tax = Convert.ToDouble(receivedData[25].ToString());
            list.TrackPerStorePrices = Convert.ToBoolean(receivedData[26].ToString());
            list.endEdit();
        }

        /// <summary>
        /// Adds received needed items to the current list after confirmation. Pieces follow
        /// sendNeededItems: mode and an empty piece, then nine per item from index 2 (name, tax
        /// flag, auto-delete, two customs, coupon, note, price, quantity). The loop stops before
        /// the last piece, the empty one breakString adds: two items give 21 pieces, so i takes 2
        /// and 11 and stops at 20.
        /// </summary>
        public void dataProcessingNeededItems()
        {
            GlobalSplashShopper.CanSync = false;
            DialogResult result = MessageBox.Show("Would you like to receive the Needed Items into the current list?", "Beam Receive", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            GlobalSplashShopper.CanSync = true;

            if (result == DialogResult.Yes)
            {
                Cursor.Current = Cursors.WaitCursor;
                int x;
                Item item;
                if (GlobalSplashShopper.SplashDB.ActiveList != null)
                {
                    for (int i = 2; i < receivedData.Length - 1; i = i + 9)
                    {
                        x = i;
                        int itemID;
                        try
                        {
                            // A name lookup that throws ArgumentException counts as no match, so
                            // the item is added as new.
                            itemID = GlobalSplashShopper.SplashDB.AllItems.getID(receivedData[x].ToString());
                        }
                        catch (ArgumentException)
                        {
                            itemID = -1;
                        }
                        if (itemID == -1)
                        {

                            // New items go under the unfiled store, category and unit, are marked
                            // needed and take the active list's tax.
                            item = GlobalSplashShopper.SplashDB.AllItems.addNew();
                            item.beginEdit();
                            item.Name = receivedData[x++].ToString();
                            item.ApplyTax = Convert.ToBoolean(Convert.ToString(receivedData[x++]));
                            item.AutoDelete = Convert.ToBoolean(Convert.ToString(receivedData[x++]));
                            item.Category = GlobalSplashShopper.SplashDB.Categories.getName(ComboBox.UNFILED_ID);
                            item.CategoryID = ComboBox.UNFILED_ID;
                            item.Custom1 = receivedData[x++].ToString();
                            item.Custom2 = receivedData[x++].ToString();
                            string custom2 = item.Custom2;
                            item.IsCoupon = Convert.ToBoolean(Convert.ToString(receivedData[x++]));
                            item.Needed = true;
                            item.Note = receivedData[x++].ToString();
                            item.Price = Convert.ToDouble(Convert.ToString(receivedData[x++]));
                            double price = item.Price;
                            item.Qty = Convert.ToDouble(Convert.ToString(receivedData[x++]));
                            item.Store = GlobalSplashShopper.SplashDB.Stores.getName(ComboBox.UNFILED_ID);
                            item.StoreID = ComboBox.UNFILED_ID;
                            item.Tax = GlobalSplashShopper.SplashDB.ActiveList.Tax;
                            item.Unit = GlobalSplashShopper.SplashDB.Units.getName(ComboBox.UNFILED_ID);
                            item.UnitID = ComboBox.UNFILED_ID;
                            // A price entry for the unfiled store is added holding the received
                            // Custom2 and price; it is filled in after the item's own edit has
                            // ended.
                            Multiple multiple = item.Multiples.add();
                            x++;
                            item.endEdit();
                            multiple.beginEdit();
                            multiple.StoreID = ComboBox.UNFILED_ID;
                            multiple.Custom2 = custom2;
                            multiple.Price = price;
                            multiple.endEdit();

                        }
                        else
                        {
                            // A matching item is only marked needed. The received fields for it
                            // are not applied.
                            // getID gives the ID, not the row: the row holding that ID is marked.
                            item = null;
                            for (int n = 0; n < GlobalSplashShopper.SplashDB.AllItems.count; n++)
                                if (GlobalSplashShopper.SplashDB.AllItems.getItem(n).ID == itemID)
                                    item = GlobalSplashShopper.SplashDB.AllItems.getItem(n);
                            item.beginEdit();
                            item.Needed = true;
                            item.endEdit();
                        }
                    }
                }

                else
                {
                    GlobalSplashShopper.CanSync = false;
                    MessageBox.Show("You must be in a SplashShopper list in order to receive a beam.", "Beam Receive", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    GlobalSplashShopper.CanSync = true;
                    receivedString = "";
                    fileName = "";
                    receivedData = null;
                }

                Cursor.Current = Cursors.Default;
            }
            else if (result == DialogResult.No)
            {
                receivedString = "";
                fileName = "";
                receivedData = null;
            }
        }

        /// <summary>
        /// Builds the item beam layout: ItemMode, an empty piece, then nine pieces for each needed
        /// item not yet completed, in the order dataProcessingNeededItems reads them. With an empty
        /// Need view a message is shown instead.
        /// </summary>
        public void sendNeededItems()
        {
            if (GlobalSplashShopper.SplashDB.NeededItems.count > 0)
            {
                ArrayList itemData = new ArrayList();
                itemData.Add("ItemMode");
                itemData.Add("");
                for (int i = 0; i < GlobalSplashShopper.SplashDB.NeededItems.count; i++)
                {
                    Item item = GlobalSplashShopper.SplashDB.NeededItems.getItem(i);
                    if (item.Completed == false)
                    {
                        itemData.Add(item.Name);
                        itemData.Add(Convert.ToString(item.ApplyTax));
                        itemData.Add(Convert.ToString(item.AutoDelete));
                        itemData.Add(item.Custom1);
                        itemData.Add(item.Custom2);
                        itemData.Add(Convert.ToString(item.IsCoupon));
                        itemData.Add(item.Note);
                        // Price and quantity go in as doubles and take their text from
                        // concatenation in getConcatString.
                        itemData.Add(Convert.ToDouble(item.Price));
                        itemData.Add(Convert.ToDouble(item.Qty));
                    }
                }
                getConcatString(itemData.ToArray());
            }
            else
            {
                GlobalSplashShopper.CanSync = false;
                MessageBox.Show("There are no Needed Items present to send.", "No Needed Items", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                GlobalSplashShopper.CanSync = true;
            }
        }

        /// <summary>
        /// Saves the database, then lays out the active list's settings after ListMode in the order
        /// setValuesOfList reads them, 26 fields in all, and shows the sent message. Nothing
        /// happens when no lists exist.
        /// </summary>
        public void sendList()
        {
            if (GlobalSplashShopper.SplashDB.Lists.count > 0)
            {
                GlobalSplashShopper.SplashDB.Save();
                ArrayList itemData1 = new ArrayList();
                List list = GlobalSplashShopper.SplashDB.ActiveList;
                itemData1.Add("ListMode");
                itemData1.Add(list.Name);
                itemData1.Add(list.Custom1);
                itemData1.Add(list.Custom2);
                itemData1.Add(list.FontName);
                itemData1.Add(Convert.ToString(list.FontSize));
                itemData1.Add(Convert.ToString(list.FontStyle));
                itemData1.Add(Convert.ToString(list.Icon));
                itemData1.Add(Convert.ToString(list.MarkEditedItemsAsNeeded));
                itemData1.Add(Convert.ToString(list.MarkNewItemsAsTaxable));
                itemData1.Add(Convert.ToString(list.nNeededItems));
                itemData1.Add(Convert.ToString(list.ShowColumnCategory));
                itemData1.Add(Convert.ToString(list.ShowColumnCustom1));
                itemData1.Add(Convert.ToString(list.ShowColumnCustom2));
                itemData1.Add(Convert.ToString(list.ShowColumnIsCoupon));
                itemData1.Add(Convert.ToString(list.ShowColumnNote));
                itemData1.Add(Convert.ToString(list.ShowColumnPrice));
                itemData1.Add(Convert.ToString(list.ShowColumnQty));
                itemData1.Add(Convert.ToString(list.ShowColumnStore));
                itemData1.Add(Convert.ToString(list.ShowColumnUnits));
                itemData1.Add(Convert.ToString(list.ShowCompletedItemsInNeedview));
                itemData1.Add(Convert.ToString(list.ShowDecimalsInPriceColumn));
                itemData1.Add(Convert.ToString(list.ShowTotal));
                itemData1.Add(Convert.ToString(list.SortCompletedItemsAtBottom));
                itemData1.Add(list.Store);
                itemData1.Add(Convert.ToString(list.Tax));
                itemData1.Add(Convert.ToString(list.TrackPerStorePrices));
                getConcatString(itemData1.ToArray());

                bool retVal;
                try
                {
                    retVal = true;
                    if (retVal)
                    {
                        GlobalSplashShopper.CanSync = false;
                        MessageBox.Show("File has been sent to the device", "File Sent", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        GlobalSplashShopper.CanSync = true;
                    }
                }
                catch (Exception)
                {
                    GlobalSplashShopper.CanSync = false;
                    MessageBox.Show("Connection to the device lost.", "Connection Lost", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    GlobalSplashShopper.CanSync = true;
                }
            }
        }

        #endregion

        /// <summary>
        /// Stores the needed count and each visible column's width for both views into the active
        /// list. Widths are read by position in addHeader's order, stepping past shown columns
        /// only: with Store hidden and Category shown, Item is column 0 and Category column 1.
        /// Every step checks index against the All view's column count, so a view without columns
        /// stores nothing.
        /// </summary>
        private void saveListPreferences()
        {
            listChanged = false;
            this.SplashDB.ActiveList.beginEdit();
            // nNeededItems takes the Need view's current row count from the database view.
            this.SplashDB.ActiveList.nNeededItems = this.SplashDB.NeededItems.count;
            int numColumns = listAllView.Columns.Count;
            int index = 0;
            if (index < numColumns)
            {		// Item
                this.SplashDB.ActiveList.AllViewItemWidth = listAllView.Columns[index].Width;
                this.SplashDB.ActiveList.NeedViewItemWidth = listNeededView.Columns[index].Width;
                index++;
                if (index < numColumns && activeList.ShowColumnStore == true)
                { // Store
                    this.SplashDB.ActiveList.AllViewStoreWidth = listAllView.Columns[index].Width;
                    this.SplashDB.ActiveList.NeedViewStoreWidth = listNeededView.Columns[index].Width;
                    index++;
                }
                if (index < numColumns && activeList.ShowColumnCategory == true)
                { // Category
                    this.SplashDB.ActiveList.AllViewCategoryWidth = listAllView.Columns[index].Width;
                    this.SplashDB.ActiveList.NeedViewCategoryWidth = listNeededView.Columns[index].Width;
                    index++;
                }
                if (index < numColumns && activeList.ShowColumnCustom1 == true)
                { // Custom1
                    this.SplashDB.ActiveList.AllViewCustom1Width = listAllView.Columns[index].Width;
                    this.SplashDB.ActiveList.NeedViewCustom1Width = listNeededView.Columns[index].Width;
                    index++;
                }
                if (index < numColumns && activeList.ShowColumnCustom2 == true)
                { // Custom2
                    this.SplashDB.ActiveList.AllViewCustom2Width = listAllView.Columns[index].Width;
                    this.SplashDB.ActiveList.NeedViewCustom2Width = listNeededView.Columns[index].Width;
                    index++;
                }
                if (index < numColumns && activeList.ShowColumnQty == true)
                { // Quantity
                    this.SplashDB.ActiveList.AllViewQtyWidth = listAllView.Columns[index].Width;
                    this.SplashDB.ActiveList.NeedViewQtyWidth = listNeededView.Columns[index].Width;
                    index++;
                }
                if (index < numColumns && activeList.ShowColumnUnits == true)
                { // Units
                    this.SplashDB.ActiveList.AllViewUnitsWidth = listAllView.Columns[index].Width;
                    this.SplashDB.ActiveList.NeedViewUnitsWidth = listNeededView.Columns[index].Width;
                    index++;
                }
                if (index < numColumns && activeList.ShowColumnPrice == true)
                { // Price
                    this.SplashDB.ActiveList.AllViewPriceWidth = listAllView.Columns[index].Width;
                    this.SplashDB.ActiveList.NeedViewPriceWidth = listNeededView.Columns[index].Width;
                    index++;
                }
                if (index < numColumns && activeList.ShowColumnIsCoupon == true)
                { // Coupon
                    this.SplashDB.ActiveList.AllViewCouponWidth = listAllView.Columns[index].Width;
                    this.SplashDB.ActiveList.NeedViewCouponWidth = listNeededView.Columns[index].Width;
                    index++;
                }
                if (index < numColumns && activeList.ShowColumnNote == true)
                { // Note
                    this.SplashDB.ActiveList.AllViewNoteWidth = listAllView.Columns[index].Width;
                    this.SplashDB.ActiveList.NeedViewNoteWidth = listNeededView.Columns[index].Width;
                    index++;
                }
            }
            this.SplashDB.ActiveList.endEdit();
        }

        /// <summary>
        /// Saves exactly as Exit does, then closes the form without setting the Abort result.
        /// </summary>
        private void menuBack_Click(object sender, EventArgs e)
        {
            this.cmboStore.EnableEventHandler = false;
            this.cmboCategories.EnableEventHandler = false;
            menuSave_Click(this, null);
            this.Close();
        }

        /// <summary>
        /// Switches between All and Need based on which of the two was last active; from the Total
        /// tab it goes to the one not last shown. SelectedIndexChanged has already updated
        /// activeView, so the setActiveView call after it returns early.
        /// </summary>
        private void menuToggleView_Click(object sender, EventArgs e)
        {
            if (activeView == 0)
            {
                this.tabControl1.SelectedIndex = 1;
            }
            else if (activeView == 1)
            {
                this.tabControl1.SelectedIndex = 0;
            }
            setActiveView(this.tabControl1.SelectedIndex);
        }

        /// <summary>
        /// The menu text names the view the toggle will switch to: Need while All is active, All
        /// otherwise. Passing the current value changes nothing.
        /// </summary>
        public void setActiveView(int v)
        {
            if (activeView == v)
                return;
            // Need
            if (v == 0)
                this.menuToggleView.Text = "Need";
            // All
            else
                this.menuToggleView.Text = "All";

            activeView = v;
        }

        /// <summary>
        /// Right arrow opens the edit dialog for the selected item and marks the key handled.
        /// </summary>
        private void frmShopper_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Right)
            {
                menuEditItem_Click(this, null);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Writes column widths and the needed count into the active list, then saves the global
        /// database; Back and Exit both save through here.
        /// </summary>
        private void menuSave_Click(object sender, EventArgs e)
        {
            this.saveListPreferences();
            GlobalSplashShopper.SplashDB.Save();
        }


    }

}
