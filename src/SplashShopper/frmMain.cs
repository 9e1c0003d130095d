/*
 * Shows every shopping list with its count of needed items and opens one for editing, while Main
 * drives startup: registration check, splash progress, database load, then this form. Two counters
 * carry the selection across refreshes: index follows the arrow keys and picks the list to open,
 * and selectedIndex is the row to restore after display_list rebuilds the view. The lists'
 * viewChanged event only sets listChanged, and checkChange later redraws from it. Sync
 * notifications release the database and hide any open item list at start, then reload and restore
 * it at end. While a dialog is open, GlobalSplashShopper.CanSync is false, so a sync start is
 * refused.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EvveRia;
using SplashShopper;
using System.IO;
using System.Reflection;
using System.Data;
   
namespace SplashShopper
{
	/// <summary>
	/// Main window of the application: shows all shopping lists with their number of needed items.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuItem menuExit;
		private System.Windows.Forms.MenuItem menuOption;
		private System.Windows.Forms.MenuItem menuNew;
		private System.Windows.Forms.MenuItem menuEdit;
		private System.Windows.Forms.ListView lvCategory;
		private SplashShopperDataBase sDB;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.ImageList imageList;
		Lists lists;
		/// <summary>
		/// Set by l_viewChanged or menuEdit_Click; checkChange redraws only when it is true and
		/// then clears it.
		/// </summary>
		private bool listChanged = false;
		/// <summary>
		/// Row the keyboard handlers move and lvCategory_ItemActivate opens; kept separately from
		/// the ListView's own selection.
		/// </summary>
		private int index;
		private string receivedString = "";
		private string fileName = "";
		private System.Windows.Forms.MainMenu mainMenu;
		/// <summary>
		/// Positional values read by setValuesOfList: entry 1 is the list name and entries 2 to 26
		/// the list settings.
		/// </summary>
		object[] receivedData = null;
		frmProgress fProgress;
		/// <summary>
		/// Row to reselect after display_list; display_list lowers it when fewer rows exist.
		/// </summary>
		private int selectedIndex = 0;
		private SyncNotifier.SyncNotifier sync = null;
		private frmSync syncForm = null;
		/// <summary>
		/// Name of the active list saved at sync start, because list ids are looked up again by
		/// name after the reload.
		/// </summary>
		private string selectedListBeforeSync = "";
		/// <summary>
		/// Non-null only while lvCategory_ItemActivate shows the item list modally; the sync
		/// handlers branch on it.
		/// </summary>
		private frmItemList frmItemlist1 = null;

		public frmMain(frmProgress fProgress)
		{
			
			this.fProgress = fProgress;
			InitializeComponent();
			fProgress.progressBar.Value = fProgress.progressBar.Value +1;
			
			sync = new SyncNotifier.SyncNotifier();
			// setForm must run before createListheaders, because the column widths are computed
			// from lvCategory.Width.
			setForm();
			//Sets the database
			sDB = GlobalSplashShopper.sDB;
			createListheaders();
			fProgress.progressBar.Value = fProgress.progressBar.Value +1;
			display_list();
			fProgress.progressBar.Value = fProgress.progressBar.Value +1;
			lists = sDB.Lists;
			GlobalSplashShopper.imgList = imageList;
			// Subscribed after the first display_list, and listChanged is then reset, so the
			// initial load does not trigger a redraw.
			lists.viewChanged += new View.ViewChanged(l_viewChanged);
			listChanged = false;
			index = 0;			
			sync.SyncStart += new SyncNotifier.SyncNotifier.Sync(sync_SyncStart);
			sync.SyncEnd += new SyncNotifier.SyncNotifier.Sync(sync_SyncEnd);
			GlobalSplashShopper.CanSync = true;
		}
		#region Sync

		/// <summary>
		/// Reloads the database and redraws. If an item list was open, it looks its list up again
		/// by the saved name; with a positive id it reloads that list and rebinds the combos before
		/// showing it. Otherwise it aborts the modal dialog, and lvCategory_ItemActivate closes the
		/// sync form.
		/// </summary>
		private bool sync_SyncEnd()
		{
			sDB.load();
			display_list();

			if(frmItemlist1 != null)
			{
				int i = sDB.Lists.getID(selectedListBeforeSync);
				if(i > 0)
				{
					sDB.loadList(i);
					frmItemlist1.list = sDB.ActiveList;
					frmItemlist1.cmbStore.DataSource = GlobalSplashShopper.sDB.Stores;
					frmItemlist1.cmbCategory.DataSource = GlobalSplashShopper.sDB.Categories;
					frmItemlist1.reLoadList();
			
					syncForm.Close();
					frmItemlist1.Show();
					// Combo event handlers are re-enabled only after the data sources are rebound,
					// matching their disabling in sync_SyncStart.
					frmItemlist1.cmbCategory.EnableEventHandler = true;
					frmItemlist1.cmbStore.EnableEventHandler = true;
					syncForm.Dispose();
					syncForm = null;
				}
				else
				{
					frmItemlist1.DialogResult = DialogResult.Abort;
				}
				
			}
			else
			{
				syncForm.Close();
				syncForm.Dispose();
				syncForm = null;
			}
			Application.DoEvents();
			return true;
		}

		/// <summary>
		/// Returns false to refuse the sync while CanSync is false. Otherwise it shows the sync
		/// form, hides any open item list after saving its list name, and releases the database.
		/// </summary>
		private bool sync_SyncStart()
		{
			if(GlobalSplashShopper.CanSync == true)
			{
				syncForm = new frmSync();
				syncForm.Show();
				Application.DoEvents();
				if(frmItemlist1 != null)
				{
					frmItemlist1.cmbCategory.EnableEventHandler = false;
					frmItemlist1.cmbStore.EnableEventHandler = false;
					selectedListBeforeSync = sDB.ActiveList.Name;
					frmItemlist1.Hide();
				}
				sDB.release();
				return true;
			}

			return false;
		}
		#endregion 
		private void setForm()
		{
			System.Drawing.Rectangle rect = Screen.PrimaryScreen.WorkingArea;
			
			// Fills the primary screen's working area; the list is one pixel smaller in each
			// direction.
			this.ClientSize = new Size(rect.Width,rect.Height);
			this.lvCategory.Size = new Size(rect.Width - 1,rect.Height - 1);
		}

		private void l_viewChanged(View view,DataRowView dataRowView,ListChangedEventArgs e)
		{
			listChanged = true;
		}
		private void createListheaders()
		{
			// Name column gets three quarters of the width, and the count column a quarter minus
			// 8, using integer division; a width of 240 gives 120+60=180 and 60-8=52.
			lvCategory.Columns.Add("",lvCategory.Width/2 + lvCategory.Width/4, HorizontalAlignment.Center);
			lvCategory.Columns.Add("",lvCategory.Width/4 - 8, HorizontalAlignment.Center);
		}
		/// <summary>
		/// Rebuilds every row from sDB.Lists (icon, name, needed count) and reselects
		/// selectedIndex. It clamps that index to the last row, so 7 with 5 rows becomes 4. With no
		/// rows nothing is selected and index is left as it was.
		/// </summary>
		public void display_list()
		{
			lvCategory.Items.Clear();
			Lists l = sDB.Lists;

			for(int i=0; i < l.count; i++)
			{
				EvveRia.List list = l.getItem(i);
				ListViewItem item = new ListViewItem();
				item.ImageIndex = list.Icon;
				item.Text = list.Name;
				item.SubItems.Add(""+list.nNeededItems);
				lvCategory.Items.Add(item);
			}
			lists = l;
			if(lvCategory.Items.Count > 0)
			{
				while(selectedIndex >= lvCategory.Items.Count)
				{
					selectedIndex--;
				}
				lvCategory.Focus();
				lvCategory.Items[selectedIndex].Selected = true;
				lvCategory.Items[selectedIndex].Focused = true;
				lvCategory.EnsureVisible(selectedIndex);
				index = selectedIndex;
			}

		}

		protected override void Dispose( bool disposing )
		{
			
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuNew = new System.Windows.Forms.MenuItem();
			this.menuOption = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.menuEdit = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.lvCategory = new System.Windows.Forms.ListView();
			this.imageList = new System.Windows.Forms.ImageList();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.menuNew);
			this.mainMenu.MenuItems.Add(this.menuOption);
			// 
			// menuNew
			// 
			this.menuNew.Text = "New List";
			this.menuNew.Click += new System.EventHandler(this.menuNew_Click);
			// 
			// menuOption
			// 
			this.menuOption.MenuItems.Add(this.menuAbout);
			this.menuOption.MenuItems.Add(this.menuEdit);
			this.menuOption.MenuItems.Add(this.menuExit);
			this.menuOption.Text = "Tools";
			// 
			// menuAbout
			// 
			this.menuAbout.Text = "About";
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// menuEdit
			// 
			this.menuEdit.Text = "Edit Lists";
			this.menuEdit.Click += new System.EventHandler(this.menuEdit_Click);
			// 
			// menuExit
			// 
			this.menuExit.Text = "Exit";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// lvCategory
			// 
			this.lvCategory.FullRowSelect = true;
			this.lvCategory.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvCategory.Location = new System.Drawing.Point(0, 0);
			this.lvCategory.Size = new System.Drawing.Size(176, 201);
			this.lvCategory.SmallImageList = this.imageList;
			this.lvCategory.View = System.Windows.Forms.View.Details;
			this.lvCategory.ItemActivate += new System.EventHandler(this.lvCategory_ItemActivate);
			this.lvCategory.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvCategory_KeyDown);
			this.lvCategory.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvCategory_KeyUp);
			// 
			// imageList
			// 
			this.imageList.Images.Clear();
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource1")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource2")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource3")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource4")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource5")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource6")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource7")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource8")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource9")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource10")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource11")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource12")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource13")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource14")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource15")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource16")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource17")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource18")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource19")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource20")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource21")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource22")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource23")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource24")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource25")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource26")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource27")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource28")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource29")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource30")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource31")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource32")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource33")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource34")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource35")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource36")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource37")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource38")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource39")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource40")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource41")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource42")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource43")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource44")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource45")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource46")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource47")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource48")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource49")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource50")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource51")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource52")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource53")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource54")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource55")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource56")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource57")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource58")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource59")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource60")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource61")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource62")));
			this.imageList.Images.Add((System.Drawing.Icon)(resources.GetObject("resource63")));
			// 
			// frmMain
			// 
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.lvCategory);
			this.Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
			this.Menu = this.mainMenu;
			this.Text = "SplashShopper";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Deactivate += new System.EventHandler(this.frmMain_Deactivate);
			this.Closed += new System.EventHandler(this.frmMain_Closed);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.Load += new System.EventHandler(this.frmMain_Load);
		}
		#endregion
		/// <summary> 
		/// The main entry point for the application.
		/// Checks the registration, loads the database and shows the main window.
		/// The "AppStatus" file exists while the application is running and is deleted when it ends.
		/// </summary>

		static void Main()
		{
			// Startup runs in this order: registration, splash, optional trial dialog, marker
			// file, registration save, database load, then the main form.
			try
			{
				EvveRia.RegistrationInfo reginfo = new EvveRia.RegistrationInfo();
				reginfo.load();
				frmProgress logo = new frmProgress();
				logo.Show();
				if (!reginfo.IsRegistered)
				{
					frmTrialVersion frmTrial = new frmTrialVersion(reginfo);
					// Cancelling the trial dialog saves the registration info and exits before any
					// database is loaded.
					if (frmTrial.ShowDialog() == DialogResult.Cancel)
					{
						reginfo.save();
						reginfo = null;
						Application.Exit();
						return;
					}
				}
				Application.DoEvents();
				// The AppStatus marker in the executable's directory is deleted again by the
				// finally block.
				File.Create(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase)+"\\AppStatus").Close();
				GlobalSplashShopper.trialExpiryTime = reginfo.ExpiryTime;
				GlobalSplashShopper.isAppRegistered = reginfo.IsRegistered;
				reginfo.save();
				reginfo = null;
				File.Create(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase)+"\\AppStatus").Close();
				SplashShopperDataBase db = new SplashShopperDataBase();
				logo.progressBar.Value = logo.progressBar.Value +1;
				db.load();
				logo.progressBar.Value = logo.progressBar.Value +1;
				GlobalSplashShopper.sDB = db;
				// Blocks until the main form closes; the progress form is closed later in
				// frmMain_Load.
				Application.Run(new frmMain(logo));
			}
			catch(System.Exception e)
			{
				// On any exception the database is saved if it was already loaded, then the full
				// exception text is shown.
				if(GlobalSplashShopper.sDB != null)
				{
					GlobalSplashShopper.sDB.Save();
				}
				System.Windows.Forms.MessageBox.Show(e.ToString(),"Error",MessageBoxButtons.OK,MessageBoxIcon.Stop,MessageBoxDefaultButton.Button1);
			}
			finally
			{
				// Also runs after the early return on trial cancel.
				File.Delete(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\AppStatus");
			}
		}

		/// <summary>
		/// Acts only when listChanged is set: it redraws and then reselects selectedIndex,
		/// scrolling it into view and syncing index.
		/// </summary>
		private void checkChange()
		{
			
			if(listChanged == true)
			{
				display_list();
				listChanged = false;
				if(lvCategory.SelectedIndices.Count > 0)
				{
					while(selectedIndex >= 0)
					{
						if(lvCategory.Items[selectedIndex] != null)
						{
							break;
						}
						selectedIndex--;
					}
					if(selectedIndex >= 0)
					{
						lvCategory.Items[selectedIndex].Selected = true;
						lvCategory.Items[selectedIndex].Focused = true;
						lvCategory.EnsureVisible(selectedIndex);
						index = selectedIndex;
					}
				}
			}
		}
		
		private void menuExit_Click(object sender, System.EventArgs e)
		{
			GlobalSplashShopper.exitApp();
		}
		
		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			frmAbout dlgAbout = new frmAbout();
			// Sync is blocked while the modal About box is open.
			GlobalSplashShopper.CanSync = false;
			DialogResult r = dlgAbout.ShowDialog();
			if(r == DialogResult.Cancel)
			{
				dlgAbout.Close();
			}
			GlobalSplashShopper.CanSync = true;
		}
		
		private void menuNew_Click(object sender, System.EventArgs e)
		{
			// A list record is created before the dialog opens and is deleted again if the dialog
			// is cancelled.
			EvveRia.List l = lists.addNew();
			frmNewCategory dlgNewCategory = new frmNewCategory( l );
			if(lvCategory.FocusedItem != null)
			{
				selectedIndex = index;
			}
			GlobalSplashShopper.CanSync = false;
			DialogResult r = dlgNewCategory.ShowDialog();
			
			if(r == DialogResult.Cancel)
			{
				l.delete();
				dlgNewCategory.Close();
			}
			else if(r == DialogResult.OK)
			{
				// On OK, finds the new list's row by ID so it becomes the selection after the
				// redraw.
				for(int i=0; i<lists.count; i++)
				{
					if(l.ID == lists.getItem(i).ID)
					{
						selectedIndex = i;
						break;
					}
				}
				index = selectedIndex;
			}
			checkChange();
			GlobalSplashShopper.CanSync = true;
		}
		
		private void menuEdit_Click(object sender, System.EventArgs e)
		{
			frmEditNames dlgEditnames = new frmEditNames(lists);
			if(lvCategory.FocusedItem != null)
			{
				selectedIndex = index;
			}
			GlobalSplashShopper.CanSync = false;
			DialogResult r = dlgEditnames.ShowDialog();

			if(r == DialogResult.Cancel)
			{
				dlgEditnames.Close();
				checkChange();
			}
			else if(r == DialogResult.OK)
			{
				// OK forces a redraw even when no viewChanged event fired.
				listChanged = true;
				checkChange();
			}
			GlobalSplashShopper.CanSync = true;
		}
		
		private void lvCategory_ItemActivate(object sender, System.EventArgs e)
		{
			if(lvCategory.SelectedIndices.Count > 0)
			{
				Cursor.Current = Cursors.WaitCursor;
				
			
				EvveRia.List l = lists.getItem(index);
				int currentListID = l.ID;
				l = null;
				// The handler is detached while loadList runs, so loading a list does not mark the
				// main view as changed.
				lists.viewChanged -=  new View.ViewChanged(l_viewChanged);

				sDB.loadList(currentListID);
				lists.viewChanged +=  new View.ViewChanged(l_viewChanged);

				if(lvCategory.FocusedItem != null)
				{
					selectedIndex = index;
				}
				frmPleaseWait fPleaseWait = new frmPleaseWait();
				fPleaseWait.Show();
				frmItemlist1 = new frmItemList();

				DialogResult r = frmItemlist1.ShowDialog();
				fPleaseWait.Close();
				fPleaseWait = null;
				if(r == DialogResult.Cancel)
				{
					frmItemlist1.cmbStore.timerCombo_deActivate();
					frmItemlist1.cmbCategory.timerCombo_deActivate();
					// After a cancel, the list's stored needed count is corrected to the
					// NeededItems total if they differ, and the row is redrawn.
					if(sDB.ActiveList != null && sDB.ActiveList.nNeededItems != sDB.NeededItems.nTotalNeededItems(NeededItems.CountOf.NeededItems))
					{
						sDB.ActiveList.beginEdit();
						sDB.ActiveList.nNeededItems = sDB.NeededItems.nTotalNeededItems(NeededItems.CountOf.NeededItems);
						sDB.ActiveList.endEdit();
						display_list();
					}
				}
				frmItemlist1.Close();
				frmItemlist1.Dispose();
				frmItemlist1 = null;

				// The opened list is found again by ID, because its row position may have changed.
				for(int i=0; i< lists.count; i++)
				{
					if(currentListID == lists.getItem(i).ID)
					{
						selectedIndex = i;
						break;
					}
				}
				index = selectedIndex;
				checkChange();
				listChanged = false;
				// Abort comes from sync_SyncEnd when the list could not be found after a sync; the
				// sync form it left open is closed here.
				if(r == DialogResult.Abort)
				{
					Application.DoEvents();
					this.BringToFront();
					this.Focus();
					lvCategory.Focus();
					
					syncForm.Close();
					syncForm.Dispose();
					syncForm = null;
				}
			
				
			}
		}
		
		private void frmMain_Deactivate(object sender, System.EventArgs e)
		{
			
		}

		private void frmMain_Closed(object sender, System.EventArgs e)
		{
			
		}

		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			
		}

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			// Closes the splash progress form once the main form has loaded.
			fProgress.Close();
			fProgress.Dispose();
			fProgress = null;
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// For arrow keys, applies the selection to the row KeyDown computed in index; for other
		/// keys, copies the focused row back into index.
		/// </summary>
		private void lvCategory_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
			{
				if(lvCategory.Items.Count > 0)
				{
					lvCategory.EnsureVisible(index);
					lvCategory.Items[index].Focused = true;
					lvCategory.Items[index].Selected = true;
				}
			}
			else
			{
				if(lvCategory.FocusedItem != null)
				{
					index = lvCategory.FocusedItem.Index;
				}
			}
			
		}

		/// <summary>
		/// Moves index with wraparound: with 3 rows, Down at index 2 gives 3, which exceeds 2, so
		/// index becomes 0 and the first row is selected; Up at 0 goes to the last row.
		/// </summary>
		private void lvCategory_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(lvCategory.Focused == true)
			{
				if(lvCategory.Items.Count > 0)
				{
					if(e.KeyCode == Keys.Down)
					{
						index++;
				
						if(index > lvCategory.Items.Count - 1)
						{
							index = 0;
							lvCategory.Items[0].Selected = true;
							lvCategory.Items[0].Focused = true;
						}
					}
					else if(e.KeyCode == Keys.Up)
					{
						index--;

						if(index < 0)
						{
							index = lvCategory.Items.Count - 1;
							lvCategory.Items[lvCategory.Items.Count - 1].Selected = true;
							lvCategory.Items[lvCategory.Items.Count - 1].Focused = true;
						}
					}
				}
			}	
		}

		/// <summary>
		/// Uses the name in receivedData[1]. An unknown name (getID returns -1) adds a new list; a
		/// known name asks before overwriting that list. Either way, the file named after the list
		/// is renamed to its ID. Answering No deletes fileName and clears the received state.
		/// </summary>
		public void dataProcessingList()
		{
			if(GlobalSplashShopper.sDB.Lists.getID(receivedData[1].ToString()) == -1)
			{
				Cursor.Current = Cursors.WaitCursor;
				EvveRia.List l = GlobalSplashShopper.sDB.Lists.addNew();
				setValuesOfList(l);
				File.Move(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\" + l.Name + ".xml", Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\" + l.ID + ".xml");
				Cursor.Current = Cursors.Default;
			}
			else
			{
				DialogResult r = MessageBox.Show("The list with that name already exists. Do you want to replace it?","Confirm Replace",MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
				if(r == DialogResult.Yes)
				{
					Cursor.Current = Cursors.WaitCursor;
					int id = GlobalSplashShopper.sDB.Lists.getID(receivedData[1].ToString());
					EvveRia.List l = GlobalSplashShopper.sDB.Lists.getItemByPk(id);
					setValuesOfList(l);
					File.Move(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\" + l.Name + ".xml", Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\" + l.ID + ".xml");
					Cursor.Current = Cursors.Default;
				}
				else
				{			
					if(r == DialogResult.No)
					{
						File.Delete(fileName);
						receivedString = "";
						fileName = "";
						receivedData = null;
					}
				}
			}
		}

		/// <summary>
		/// Copies receivedData entries 1 to 26 into the list by position, inside one
		/// beginEdit/endEdit. Text that does not parse as a number or boolean makes Convert throw
		/// before endEdit is reached.
		/// </summary>
		public void setValuesOfList(EvveRia.List list)
		{
			list.beginEdit();
			list.Name = receivedData[1].ToString();
			list.Custom1 = receivedData[2].ToString();
			list.Custom2 = receivedData[3].ToString();
			list.FontName = receivedData[4].ToString();
			list.FontSize = Convert.ToInt32(receivedData[5].ToString());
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
			list.Tax = Convert.ToDouble(receivedData[25].ToString());
			list.TrackPerStorePrices = Convert.ToBoolean(receivedData[26].ToString());
			list.endEdit();
		}

		
	}
}
