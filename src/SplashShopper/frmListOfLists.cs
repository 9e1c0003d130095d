/*
 * Shows the shopping lists from the database, opens the selected one in a modal shopper dialog,
 * and coordinates the sync notifier's start and end events with that dialog. The constructor loads
 * the database while advancing the loading form's progress bar. It then builds the list view,
 * closes the loading form, and only enables sync after the full load. On sync start the open
 * shopper is hidden and the database released. On sync end the database is reloaded and the
 * shopper is either restored on the same list, found by name, or cancelled. CanSync is cleared
 * while the About, New List and Edit dialogs are open, so a sync cannot start during them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace SplashShopper
{
	/// <summary>
	/// Summary description for frmListOfLists.
	/// </summary>
    public class frmListOfLists : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuOptions;
		private System.Windows.Forms.MenuItem menuNewList;
		private System.Windows.Forms.MenuItem menuOpenList;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuEditList;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuExit;
		private System.Windows.Forms.ImageList imageList1;

		public static int EDIT_LIST		= 0;
		public static int NEW_LIST		= 1;	
		/// <summary>
		/// Static and shared; the New List menu sets it to NEW_LIST before opening the list info
		/// dialog.
		/// </summary>
		public static int listMode		= NEW_LIST;

		public int NEED_ITEM_WIDTH=50;
		public SplashShopperDataBase SplashDB = null;
		private frmLoading	frm			  = null;

		/// <summary>
		/// Name of the active list saved at sync start; sync end finds the list again by this name
		/// in the reloaded data.
		/// </summary>
		private string selectedListBeforeSync = "";
		private SyncNotifier.SyncNotifier syncNotifier=null;
		private frmSync syncForm=null;
		frmShopper shopper=null;

        /// <summary>
        /// The five incrementProgressBar calls match the loading bar's Maximum of 5, so it is full
        /// just before the form closes. CanSync becomes true only after loadAll, so sync start
        /// returns false until then.
        /// </summary>
        public frmListOfLists(frmLoading frm_)
        {
			frm = frm_;
			frm.incrementProgressBar();

			//This call initializes the Database
			SplashDB = new SplashShopperDataBase();
			frm.incrementProgressBar();
			SplashDB.load();
			frm.incrementProgressBar();
			frm.incrementProgressBar();
			GlobalSplashShopper.SplashDB = SplashDB;
			InitializeComponent();

			setComponentsAccordingToScreen();
			GlobalSplashShopper.imageList1=imageList1;
			addHeader();
			populateListView();

			BringToFront();
			frm.incrementProgressBar();
			frm.Close();

			SplashDB.loadAll();
			GlobalSplashShopper.CanSync=true;
		}

        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }

        public void addHeader()
        {
            // Need to change the width according to screen size
            listView1.Columns.Add("Name", System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width-NEED_ITEM_WIDTH-20, 
                HorizontalAlignment.Left);
            listView1.Columns.Add ("Need", NEED_ITEM_WIDTH, HorizontalAlignment.Left); 
        }

        public void populateListView()
        {
	        listView1.Items.Clear();

	        // Rows are added in SplashDB.Lists index order; openList relies on this to map a
	        // selected row index straight to getItem(index).
	        int nCount = SplashDB.Lists.count;
	        if (nCount > 0)
	        {
		        for (int i=0;i<nCount;i++)
		        {
			        string[] arrListViewItems =
			        {SplashDB.Lists.getItem(i).Name,
					 SplashDB.Lists.getItem(i).nNeededItems.ToString()};
			        
			        ListViewItem item = new ListViewItem(arrListViewItems);
			        listView1.Items.Add (item);
			        // Icon is used as an index into imageList1, which holds 64 images (0 to 63).
			        item.ImageIndex=SplashDB.Lists.getItem(i).Icon;
		        }
	        }
	        listView1.Refresh();
        }

		public void setComponentsAccordingToScreen()
		{
			// Makes the list view fill the whole form, replacing the designer's 3,3 offset and
			// fixed size.
			listView1.Location = new System.Drawing.Point(0, 0);

            listView1.Size = new System.Drawing.Size(this.Width, this.Height);
		}

		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmListOfLists));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuNewList = new System.Windows.Forms.MenuItem();
            this.menuOptions = new System.Windows.Forms.MenuItem();
            this.menuOpenList = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuEditList = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuExit = new System.Windows.Forms.MenuItem();
            this.listView1 = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuNewList);
            this.mainMenu1.MenuItems.Add(this.menuOptions);
            // 
            // menuNewList
            // 
            this.menuNewList.Text = "New List";
            this.menuNewList.Click += new System.EventHandler(this.menuNewList_Click);
            // 
            // menuOptions
            // 
            this.menuOptions.MenuItems.Add(this.menuOpenList);
            this.menuOptions.MenuItems.Add(this.menuItem4);
            this.menuOptions.MenuItems.Add(this.menuEditList);
            this.menuOptions.MenuItems.Add(this.menuItem7);
            this.menuOptions.MenuItems.Add(this.menuAbout);
            this.menuOptions.MenuItems.Add(this.menuItem9);
            this.menuOptions.MenuItems.Add(this.menuExit);
            this.menuOptions.Text = "Tools";
            // 
            // menuOpenList
            // 
            this.menuOpenList.Text = "Open";
            this.menuOpenList.Click += new System.EventHandler(this.menuOpenList_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "-";
            // 
            // menuEditList
            // 
            this.menuEditList.Text = "Edit Lists";
            this.menuEditList.Click += new System.EventHandler(this.menuEditList_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Text = "-";
            // 
            // menuAbout
            // 
            this.menuAbout.Text = "About";
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Text = "-";
            // 
            // menuExit
            // 
            this.menuExit.Text = "Exit";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // listView1
            // 
            this.listView1.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listView1.FullRowSelect = true;
            this.listView1.MultiSelect = false;
            this.listView1.Location = new System.Drawing.Point(3, 3);
            this.listView1.Size = new System.Drawing.Size(234, 262);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
            // 
            // imageList1
            // 
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource13"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource14"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource15"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource16"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource17"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource18"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource19"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource20"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource21"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource22"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource23"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource24"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource25"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource26"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource27"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource28"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource29"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource30"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource31"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource32"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource33"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource34"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource35"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource36"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource37"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource38"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource39"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource40"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource41"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource42"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource43"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource44"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource45"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource46"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource47"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource48"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource49"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource50"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource51"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource52"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource53"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource54"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource55"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource56"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource57"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource58"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource59"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource60"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource61"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource62"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource63"))));
            // 
            // frmListOfLists
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.listView1);
            this.Menu = this.mainMenu1;
            this.Text = "SplashShopper";
            this.Activated += new System.EventHandler(this.frmListOfLists_Activated);
            this.EnabledChanged += new System.EventHandler(this.frmListOfLists_Activated);
            this.Load += new System.EventHandler(this.frmListOfLists_Load);

        }
        private void menuExit_Click(object sender, System.EventArgs e)
		{
			GlobalSplashShopper.exitApp();
		}

		private void menuOpenList_Click(object sender, System.EventArgs e)
		{
			openList();
		}
        public void openList()
        {
            // Does nothing when no row is selected. The wait cursor covers only the building of
            // the shopper form.
            if (listView1.SelectedIndices.Count > 0)
            {
				Cursor.Current = Cursors.WaitCursor;

				List list		= SplashDB.Lists.getItem(listView1.SelectedIndices[0]);
				int nListID     = list.ID;

				shopper = new frmShopper(SplashDB, nListID, this.imageList1);
				Cursor.Current = Cursors.Default;
				DialogResult dlgResult = shopper.ShowDialog();

				//clean up shopper after we are finished
				shopper.Dispose();
				shopper=null;
				// Abort from the shopper ends the whole application.
				if (dlgResult==DialogResult.Abort)
					GlobalSplashShopper.exitApp();

				if (dlgResult==DialogResult.Cancel)
				{

					Application.DoEvents();
					this.BringToFront();
					this.Focus();
					listView1.Focus();
					// The sync form can still be open here: when sync end finds the list deleted,
					// it only sets the shopper's result to Cancel, and that closes the dialog
					// without closing the sync form.
					if (syncForm!=null)
					{
						syncForm.Close();
					
						//clean up sync dialog after we are finished
						syncForm.Dispose();
						syncForm=null;
					}
				}
			}
        }
		private void listView1_ItemActivate(object sender, System.EventArgs e)
		{
			openList();
		}

		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			frmAbout frmA = new frmAbout();
			// Clearing CanSync makes syncNotifier_SyncStart return false while this modal dialog
			// is open.
			GlobalSplashShopper.CanSync=false;				  
			frmA.ShowDialog();
			frmA.Dispose();
			GlobalSplashShopper.CanSync=true;
		}

		private void menuNewList_Click(object sender, System.EventArgs e)
		{
			frmListOfLists.listMode = frmListOfLists.NEW_LIST;
			frmListInfo frmLI = new frmListInfo(null);
			GlobalSplashShopper.CanSync=false;
			frmLI.ShowDialog();
			frmLI.Dispose();
			GlobalSplashShopper.CanSync=true;
		}

		private void menuEditList_Click(object sender, System.EventArgs e)
		{
			frmEditNames frmEN = new frmEditNames(SplashDB.Lists);
			frmEN.Text+=" Lists";
			GlobalSplashShopper.CanSync=false;
			frmEN.ShowDialog();
			frmEN.Dispose();
			GlobalSplashShopper.CanSync=true;
		}

		/// <summary>
		/// Also wired to EnabledChanged, so the list is rebuilt whenever the form is activated or
		/// its enabled state changes.
		/// </summary>
		private void frmListOfLists_Activated(object sender, System.EventArgs e)
		{
			populateListView();
		}

		private void frmListOfLists_Load(object sender, System.EventArgs e)
		{
			syncNotifier=new SyncNotifier.SyncNotifier();
			syncNotifier.SyncStart+= new SyncNotifier.SyncNotifier.Sync(syncNotifier_SyncStart);
			syncNotifier.SyncEnd+= new SyncNotifier.SyncNotifier.Sync(syncNotifier_SyncEnd);
		}

		/// <summary>
		/// Reloads the database and the list view first. If a shopper is open, it looks up the
		/// saved list name. An ID above 0 reloads that list into the shopper, closes the sync form,
		/// shows the shopper again and re-enables the combo handlers. Otherwise the shopper's
		/// result is set to Cancel, which ends its ShowDialog in openList.
		/// </summary>
		private bool syncNotifier_SyncEnd()
		{
            SplashDB.load();
			populateListView();
			if (shopper!=null)
			{
				int newActiveList=SplashDB.Lists.getID(selectedListBeforeSync);
				if (newActiveList>0)
				{
					SplashDB.loadList(newActiveList);
					shopper.activeList=SplashDB.ActiveList;
					shopper.loadList();
					syncForm.Close();
					shopper.Show();
					shopper.cmboCategories.EnableEventHandler=true;
					shopper.cmboStore.EnableEventHandler=true;
					//clean up sync dialog after we are finished
					syncForm.Dispose();
					syncForm=null;
				}
				else  //the list we were in has been deleted during sync, close out...
				{
					shopper.DialogResult=DialogResult.Cancel;
				}			
			}
			else
			{
				syncForm.Close();
				
				//clean up sync dialog after we are finished
				syncForm.Dispose();
				syncForm=null;
			}
			Application.DoEvents();

			return true;
		}

		/// <summary>
		/// Returns false without doing anything when CanSync is off. Otherwise it shows the sync
		/// form and pumps events so it paints. It disables the shopper's combo handlers, saves the
		/// active list name, hides the shopper and releases the database before returning true.
		/// </summary>
		private bool syncNotifier_SyncStart()
		{			
			if (GlobalSplashShopper.CanSync)
			{				
				syncForm = new frmSync();
				syncForm.Show();
				Application.DoEvents();
				if (shopper!=null)
				{
					shopper.cmboCategories.EnableEventHandler=false;
					shopper.cmboStore.EnableEventHandler=false;
					selectedListBeforeSync=SplashDB.ActiveList.Name;
					shopper.Hide();
				}
				SplashDB.release();
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
