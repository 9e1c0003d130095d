/*
 * Keeps shopping-list data in ADO.NET DataSets saved as XML files in the program's directory: one
 * master file lists every list, and each list's items, lookups and quick lists live in a file
 * named after its ID. The constructor builds a table schema; load reads the master file; loadList
 * opens one list, and loadAll can open the rest on a background thread. Each opened list becomes a
 * ListContext, cached in htLists by list ID; the active one backs every accessor property.
 * Switching lists and Save write XML back to disk.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.IO;
using System.Threading;

namespace SplashShopper
{
	
	/// <summary>
	/// Owns the master list table and a cache of opened per-list contexts. Members that read
	/// activeList need loadList to have run first, and loadList needs load.
	/// </summary>
	public class SplashShopperDataBase
	{
		/// <summary>
		/// Everything for one opened list: its DataSet read from disk, lookup wrappers, item views
		/// and quick lists, all built over the same tables.
		/// </summary>
		internal class ListContext
		{
			
			/// <summary>
			/// The master-list row this context was opened for; its Tax is copied onto taxable
			/// items.
			/// </summary>
			public List		list;
			public Names	tCategory;
			public Names	tStore;
			public Names	tCustom1;
			public Names	tCustom2;
			public Names	tUnit;
			public QuickLists	tQuickList;
			public DataTable dtItem;
			public DataTable dtMultiples;
			public Items vItems;
			public NeededItems vNeededItems;
			public DataSet ds;
			public string sPath;
			/// <summary>
			/// Captured from list.ID when the context is built, and used by loadList to spot a
			/// request for the already active list.
			/// </summary>
			private int currentListID;
			/// <summary>
			/// Newest-first view of items that carry a LastUpdateTime, read by getRecentItems.
			/// </summary>
			public DataView dvRecentItems;
			
			/// <summary>
			/// dsSchema is the template from loadListContextSchema, and sPath is the directory
			/// holding the list files. Steps run in dependency order: tables, relations, name and
			/// tax columns, views, then the objects that take this context or its views.
			/// </summary>
			public ListContext (DataSet dsSchema, List l, string sPath)
			{
				list = l;
				currentListID = list.ID;
				// Each list lives in its own file named after its ID, so list 3 maps to "3.xml" in
				// that directory.
				this.sPath = sPath + @"\" + list.ID + ".xml";
				// Clone copies tables, columns and constraints but no rows, so every context
				// starts from the same empty schema.
				ds = dsSchema.Clone();
				try
				{
					ds.Clear();
					if (File.Exists(this.sPath))
					{
						// ReadXml fills the cloned tables, so the file's rows must satisfy the key
						// and foreign-key constraints from the schema.
						ds.ReadXml (this.sPath);
					}
					else
					{
						// create default
						StreamWriter sw = new StreamWriter (this.sPath);
						// A list without a file gets the bundled empty-list XML written to disk
						// and then read back, so the rest of the constructor always has the same
						// tables.
						sw.Write(Properties.Resources.NewXml);
						sw.Close();
						ds.ReadXml (this.sPath);
					}
				}
				catch (FileNotFoundException)
				{
				}

				// These relations link the lookup tables to Item and Multiple by ID, matching the
				// foreign keys already in the schema.
				ds.Tables["Store"].ChildRelations.Add("Reln_Store_Item", ds.Tables["Store"].Columns["ID"],
					ds.Tables["Item"].Columns["StoreID"]);

				ds.Tables["Store"].ChildRelations.Add("Reln_Store_Multiple", ds.Tables["Store"].Columns["ID"],
					ds.Tables["Multiple"].Columns["StoreID"]);

				ds.Tables["Category"].ChildRelations.Add("Reln_Category_Item", ds.Tables["Category"].Columns["ID"],
					ds.Tables["Item"].Columns["CategoryID"]);

				ds.Tables["Unit"].ChildRelations.Add("Reln_Unit_Item", ds.Tables["Unit"].Columns["ID"],
					ds.Tables["Item"].Columns["UnitID"]);

				// Category, Store and Unit are wrapped as LinkedNames, assigned to Names fields,
				// so LinkedNames derives from Names; Custom1 and Custom2 use plain Names.
				tCategory	= new LinkedNames(ds.Tables["Category"]);
				tStore		= new LinkedNames(ds.Tables["Store"]);
				tCustom1 	= new Names(ds.Tables["Custom1"]);
				tCustom2 	= new Names(ds.Tables["Custom2"]);
				tUnit		= new LinkedNames(ds.Tables["Unit"]);
				dtItem		= ds.Tables["Item"];
				dtMultiples = ds.Tables["Multiple"];

				// The Category, Store and Unit text columns are not taken as stored; they are
				// rebuilt from the ID columns on each load so the grids can show names.
				for (int i = 0; i < dtItem.Rows.Count; i++)
				{
					int id = (int) dtItem.Rows[i]["StoreID"];
					int ic = (int) dtItem.Rows[i]["CategoryID"];
					int iu = (int) dtItem.Rows[i]["UnitID"];
					dtItem.Rows[i]["Category"] = tCategory.getName(ic);
					dtItem.Rows[i]["Store"]	= tStore.getName (id);
					dtItem.Rows[i]["Unit"] = tUnit.getName(iu);
					// Taxable rows take the list's rate and the rest get 0, and the Total
					// expression column picks the rate up; broadcastTaxChange repeats this when
					// the rate changes.
					if ((bool) dtItem.Rows[i]["ApplyTax"])
					{
						dtItem.Rows[i]["Tax"] = list.Tax;
					}
					
					else
						dtItem.Rows[i]["Tax"] = 0;
				}
				
				// The filter leaves out rows whose LastUpdateTime is still the default 0.
				dvRecentItems = new DataView(dtItem);
				dvRecentItems.RowFilter = "LastUpdateTime > 0";
				dvRecentItems.Sort = "LastUpdateTime desc";
				
				// Items and NeededItems take the whole context, so dtItem, ds and dvRecentItems
				// must already be set at this point.
				vItems		= new Items (this);
				vNeededItems = new NeededItems(this);
			
				// QuickLists gets vNeededItems, so it has to be built after that view.
				tQuickList = new QuickLists (ds.Tables["QuickList"], ds.Tables["QuicklistItem"], dtItem, vNeededItems);

				// Renaming a category, store or unit raises viewChanged, which lets the item view
				// react; Custom1 and Custom2 have no such subscription here.
				tCategory.viewChanged += new View.ViewChanged(vItems.onCSUChanged);
				tStore.viewChanged += new View.ViewChanged (vItems.onCSUChanged);
				tUnit.viewChanged += new View.ViewChanged(vItems.onCSUChanged);
			}

			/// <summary>
			/// AcceptChanges runs before WriteXml, so the file holds the current rows with no
			/// pending-change state.
			/// </summary>
			public void save ()
			{
				ds.AcceptChanges();
				ds.WriteXml (sPath);
			}

			public int CurrentListID
			{
				get 
				{
					return currentListID;
				}
			}

		}

		
		/// <summary>
		/// Null until loadList; every accessor property below dereferences it.
		/// </summary>
		private ListContext activeList;
		/// <summary>
		/// Maps list ID to its ListContext; a null value means the list has not been read yet.
		/// Created by load and shared with the background loader.
		/// </summary>
		private Hashtable htLists;
		private DataSet dsLists;
		private Lists lists;
		/// <summary>
		/// Empty template that every ListContext clones.
		/// </summary>
		private DataSet dsSchema;

		/// <summary>
		/// Defines the master List table: an auto-incrementing unique ID from 1 as primary key,
		/// then per-list settings with defaults.
		/// </summary>
		public void loadListSchema (DataSet ds)
		{
			DataTable dt = ds.Tables.Add ("List");
			DataColumn dc = dt.Columns.Add ("ID", System.Type.GetType ("System.Int32")) ;
			dc.AutoIncrement = true;
			dc.AutoIncrementSeed = 1;
			dc.Unique = true;
			dt.PrimaryKey = new DataColumn [] {dc};

			// DefaultValue fills a column whenever a new row leaves it unset.
			dt.Columns.Add ("Name",		System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("Icon",		System.Type.GetType ("System.Int32")).DefaultValue = 0;
			dt.Columns.Add ("Store",	System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("Custom1",	System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("Custom2",	System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("Tax",		System.Type.GetType ("System.Double")).DefaultValue = 0;
			dt.Columns.Add ("TrackPerStorePrices", System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("FontName", System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("FontSize",	System.Type.GetType ("System.Int32")).DefaultValue = 0;
			dt.Columns.Add ("FontStyle",	System.Type.GetType ("System.Int32")).DefaultValue = 0;
			dt.Columns.Add ("nNeededItems",	System.Type.GetType ("System.Int32")).DefaultValue = 0;
			
			dt.Columns.Add ("ShowCompletedItemsInNeedview", System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("SortCompletedItemsAtBottom", System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("ShowDecimalsInPriceColumn", System.Type.GetType ("System.Boolean")).DefaultValue = true;
			dt.Columns.Add ("ShowTotal", System.Type.GetType ("System.Boolean")).DefaultValue = true;
			dt.Columns.Add ("MarkEditedItemsAsNeeded", System.Type.GetType ("System.Boolean")).DefaultValue = true;
			dt.Columns.Add ("MarkNewItemsAsTaxable", System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("ShowColumnStore", System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("ShowColumnCategory", System.Type.GetType ("System.Boolean")).DefaultValue = true;
			dt.Columns.Add ("ShowColumnCustom1", System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("ShowColumnCustom2", System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("ShowColumnQty", System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("ShowColumnUnits", System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("ShowColumnPrice", System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("ShowColumnIsCoupon", System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("ShowColumnNote", System.Type.GetType ("System.Boolean")).DefaultValue = false;       

			// Column widths for the all-items view, followed by the needed-items view.
			dt.Columns.Add ("AllViewItemWidth", System.Type.GetType ("System.Int32")).DefaultValue = 70;
			dt.Columns.Add ("AllViewStoreWidth", System.Type.GetType ("System.Int32")).DefaultValue = 70;       
			dt.Columns.Add ("AllViewCategoryWidth", System.Type.GetType ("System.Int32")).DefaultValue = 70;       
			dt.Columns.Add ("AllViewCustom1Width", System.Type.GetType ("System.Int32")).DefaultValue = 70; 
			dt.Columns.Add ("AllViewCustom2Width", System.Type.GetType ("System.Int32")).DefaultValue = 70;       
			dt.Columns.Add ("AllViewQtyWidth", System.Type.GetType ("System.Int32")).DefaultValue = 70;       
			dt.Columns.Add ("AllViewUnitsWidth", System.Type.GetType ("System.Int32")).DefaultValue = 70;       
			dt.Columns.Add ("AllViewPriceWidth", System.Type.GetType ("System.Int32")).DefaultValue = 70;       
			dt.Columns.Add ("AllViewCouponWidth", System.Type.GetType ("System.Int32")).DefaultValue = 60;     
			dt.Columns.Add ("AllViewNoteWidth", System.Type.GetType ("System.Int32")).DefaultValue = 50;

			dt.Columns.Add ("NeedViewItemWidth", System.Type.GetType ("System.Int32")).DefaultValue = 70;
			dt.Columns.Add ("NeedViewStoreWidth", System.Type.GetType ("System.Int32")).DefaultValue = 70;       
			dt.Columns.Add ("NeedViewCategoryWidth", System.Type.GetType ("System.Int32")).DefaultValue = 70;       
			dt.Columns.Add ("NeedViewCustom1Width", System.Type.GetType ("System.Int32")).DefaultValue = 70;   
			dt.Columns.Add ("NeedViewCustom2Width", System.Type.GetType ("System.Int32")).DefaultValue = 70;       
			dt.Columns.Add ("NeedViewQtyWidth", System.Type.GetType ("System.Int32")).DefaultValue = 70;       
			dt.Columns.Add ("NeedViewUnitsWidth", System.Type.GetType ("System.Int32")).DefaultValue = 70;       
			dt.Columns.Add ("NeedViewPriceWidth", System.Type.GetType ("System.Int32")).DefaultValue = 70;       
			dt.Columns.Add ("NeedViewCouponWidth", System.Type.GetType ("System.Int32")).DefaultValue = 60;     
			dt.Columns.Add ("NeedViewNoteWidth", System.Type.GetType ("System.Int32")).DefaultValue = 50; 
			dt.Columns.Add ("RowColor", System.Type.GetType ("System.Int32")).DefaultValue = 0;
			dt.Columns.Add ("HeaderColor", System.Type.GetType ("System.Int32")).DefaultValue = 0;
			dt.Columns.Add ("FilePath",		System.Type.GetType ("System.String")).DefaultValue = "";

			
			// Deleted and SyncNeeded appear on every table in both schemas; new rows start with
			// SyncNeeded true.
			dt.Columns.Add ("Deleted",	System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("SyncNeeded", System.Type.GetType ("System.Boolean")).DefaultValue = true;
		}
		
		
		/// <summary>
		/// Builds the per-list tables. Foreign keys are added only at the end, because
		/// QuickListItem and Multiple point at Item, which is created after them.
		/// </summary>
		public void loadListContextSchema (DataSet ds)
		{
			DataTable dt;
			DataColumn dc, dc1;

			// Category, Store, Unit, Custom1, Custom2 and QuickList share one shape:
			// auto-incrementing ID key, Name, Deleted and SyncNeeded.
			dt = ds.Tables.Add ("Category");
			dc = dt.Columns.Add ("ID", System.Type.GetType ("System.Int32")) ;
			dc.AutoIncrement = true;
			dc.AutoIncrementSeed = 1;
			dt.PrimaryKey = new DataColumn [] {dc};
			dt.Columns.Add ("Name",		System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("Deleted",	System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("SyncNeeded", System.Type.GetType ("System.Boolean")).DefaultValue = true;

			dt = ds.Tables.Add ("Store");
			dc = dt.Columns.Add ("ID", System.Type.GetType ("System.Int32")) ;
			dc.AutoIncrement = true;
			dc.AutoIncrementSeed = 1;
			dt.PrimaryKey = new DataColumn [] {dc};
			dt.Columns.Add ("Name",		System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("Deleted",	System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("SyncNeeded", System.Type.GetType ("System.Boolean")).DefaultValue = true;

			dt = ds.Tables.Add ("Unit");
			dc = dt.Columns.Add ("ID", System.Type.GetType ("System.Int32")) ;
			dc.AutoIncrement = true;
			dc.AutoIncrementSeed = 1;
			dt.PrimaryKey = new DataColumn [] {dc};
			dt.Columns.Add ("Name",		System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("Deleted",	System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("SyncNeeded", System.Type.GetType ("System.Boolean")).DefaultValue = true;

			dt = ds.Tables.Add ("Custom1");
			dc = dt.Columns.Add ("ID", System.Type.GetType ("System.Int32")) ;
			dc.AutoIncrement = true;
			dc.AutoIncrementSeed = 1;
			dt.PrimaryKey = new DataColumn [] {dc};
			dt.Columns.Add ("Name",		System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("Deleted",	System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("SyncNeeded", System.Type.GetType ("System.Boolean")).DefaultValue = true;

			dt = ds.Tables.Add ("Custom2");
			dc = dt.Columns.Add ("ID", System.Type.GetType ("System.Int32")) ;
			dc.AutoIncrement = true;
			dc.AutoIncrementSeed = 1;
			dt.PrimaryKey = new DataColumn [] {dc};
			dt.Columns.Add ("Name",		System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("Deleted",	System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("SyncNeeded", System.Type.GetType ("System.Boolean")).DefaultValue = true;
			
			dt = ds.Tables.Add ("QuickList");
			dc = dt.Columns.Add ("ID", System.Type.GetType ("System.Int32")) ;
			dc.AutoIncrement = true;
			dc.AutoIncrementSeed = 1;
			dt.PrimaryKey = new DataColumn [] {dc};
			dt.Columns.Add ("Name",		System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("Deleted",	System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("SyncNeeded", System.Type.GetType ("System.Boolean")).DefaultValue = true;
			
			dt = ds.Tables.Add ("QuickListItem");
			dc = dt.Columns.Add ("ID", System.Type.GetType ("System.Int32")) ;
			dc.AutoIncrement = true;
			dc.AutoIncrementSeed = 1;
			dt.PrimaryKey = new DataColumn [] {dc};
			// QuickListItem joins a quick list to an item by their IDs.
			dc = dt.Columns.Add ("QuickListID",		System.Type.GetType ("System.Int32"));
			dc = dt.Columns.Add ("ItemID",		System.Type.GetType ("System.Int32"));
			dt.Columns.Add ("Deleted",	System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("SyncNeeded", System.Type.GetType ("System.Boolean")).DefaultValue = true;
			
			// The false flag makes this pair unique without making it the primary key, so an item
			// appears at most once in each quick list.
			dt.Constraints.Add("QuickListItemUniqueKey", new DataColumn [] {dt.Columns["QuickListID"],
				dt.Columns["ItemID"]}, false);

			dt = ds.Tables.Add ("Multiple");
			dc = dt.Columns.Add ("ID", System.Type.GetType ("System.Int32")) ;
			dc.AutoIncrement = true;
			dc.AutoIncrementSeed = 1;
			dt.PrimaryKey = new DataColumn [] {dc};
			dt.Columns.Add ("ItemID",		System.Type.GetType ("System.Int32"));
			dt.Columns.Add ("StoreID",		System.Type.GetType ("System.Int32"));
			dt.Columns.Add ("Custom2",			System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("Price",			System.Type.GetType ("System.Double")).DefaultValue = 0;
			dt.Columns.Add ("Deleted",	System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("SyncNeeded", System.Type.GetType ("System.Boolean")).DefaultValue = true;
			
			// Item holds stored IDs plus Category, Store, Unit and Tax columns that ListContext
			// refills on each load.
			dt = ds.Tables.Add ("Item");
			dc = dt.Columns.Add ("ID", System.Type.GetType ("System.Int32")) ;
			dc.AutoIncrement = true;
			dc.AutoIncrementSeed = 1;
			dt.PrimaryKey = new DataColumn [] {dc};
			dt.Columns.Add ("Name",		System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("CategoryID",	System.Type.GetType ("System.Int32")).DefaultValue = 0;
			dt.Columns.Add ("StoreID",	System.Type.GetType ("System.Int32")).DefaultValue = 0;
			dt.Columns.Add ("UnitID",	System.Type.GetType ("System.Int32")).DefaultValue = 0;
			dt.Columns.Add ("Custom1",	System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("Custom2",	System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("nMultiple",	System.Type.GetType ("System.Int32")).DefaultValue = 0;
			dt.Columns.Add ("Qty",			System.Type.GetType ("System.Double")).DefaultValue = 1;
			dt.Columns.Add ("Price",			System.Type.GetType ("System.Double")).DefaultValue = 0;
			dt.Columns.Add ("ApplyTax",			System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("IsCoupon",			System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("Note",			System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("AutoDelete",	System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("Needed",	System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("Completed",		System.Type.GetType ("System.Boolean")).DefaultValue = false;
			// Stored as a 64-bit number; 0 means the item drops out of the recent-items view.
			dt.Columns.Add ("LastUpdateTime",		System.Type.GetType ("System.Int64")).DefaultValue = 0;
			dt.Columns.Add ("Deleted",	System.Type.GetType ("System.Boolean")).DefaultValue = false;
			dt.Columns.Add ("SyncNeeded", System.Type.GetType ("System.Boolean")).DefaultValue = true;
			dt.Columns.Add ("Category",			System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("Store",			System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("Unit",			System.Type.GetType ("System.String")).DefaultValue = "";
			dt.Columns.Add ("Tax",			System.Type.GetType ("System.Double")).DefaultValue = 0;
			// Total is worked out by the DataTable itself and is read-only. Example: Qty 2, Price
			// 3.50, Tax 8 gives 7.00 + 7.00 × 0.08 = 7.56.
			dc1 = dt.Columns.Add ("Total",		System.Type.GetType ("System.Double"), "(Qty * Price) + (Qty * Price * (Tax/100))");
			dc1.DefaultValue = 0;
			dc1.ReadOnly = true;
			// While constraints are enforced, a non-null child ID must match a parent row. Item
			// IDs default to 0, so an item left at the default needs a parent with ID 0.
			ds.Tables["QuickListItem"].Constraints.Add ("FK_QuickList_QuickListItem",
				ds.Tables["QuickList"].Columns["ID"],
				ds.Tables["QuickListItem"].Columns["QuickListID"]);
			ds.Tables["QuickListItem"].Constraints.Add ("FK_Item_QuickListItem",
				ds.Tables["Item"].Columns["ID"],
				ds.Tables["QuickListItem"].Columns["ItemID"]);
			ds.Tables["Item"].Constraints.Add ("FK_Category_Item",
				ds.Tables["Category"].Columns["ID"],
				ds.Tables["Item"].Columns["CategoryID"]);
			ds.Tables["Item"].Constraints.Add ("FK_Store_Item",
				ds.Tables["Store"].Columns["ID"],
				ds.Tables["Item"].Columns["StoreID"]);
			ds.Tables["Item"].Constraints.Add ("FK_Unit_Item",
				ds.Tables["Unit"].Columns["ID"],
				ds.Tables["Item"].Columns["UnitID"]);
			ds.Tables["Multiple"].Constraints.Add ("FK_Store_Multiple",
				ds.Tables["Store"].Columns["ID"],
				ds.Tables["Multiple"].Columns["StoreID"]);
			ds.Tables["Multiple"].Constraints.Add ("FK_Item_Multiple",
				ds.Tables["Item"].Columns["ID"],
				ds.Tables["Multiple"].Columns["ItemID"]);
		}

		/// <summary>
		/// Walks the active list's items newest first and keeps up to 10 distinct names. Example:
		/// names A, B, A, C in that order give [A, B, C].
		/// </summary>
		public ArrayList getRecentItems ()
		{
			ArrayList arr = new ArrayList ();
			// Both bounds apply: the loop stops at the end of the view or once ten names are held,
			// whichever comes first.
			for (int i = 0; (i < activeList.dvRecentItems.Count) && (arr.Count < 10); i++)
			{
				string sName = (string) activeList.dvRecentItems[i]["Name"];
				if (!arr.Contains (sName))
				{
					arr.Add (sName);
				}
			}
			return arr;
		}

		/// <summary>
		/// Call after the active list's Tax changes. Taxable items get the new rate and the others
		/// 0, and each Total recomputes from its expression.
		/// </summary>
		public void broadcastTaxChange ()
		{
			for (int i = 0; i < activeList.dtItem.Rows.Count; i++)
			{
				if ((bool)activeList.dtItem.Rows[i]["ApplyTax"])
				{
					activeList.dtItem.Rows[i]["Tax"] = ActiveList.Tax;
				}
				else
				{
					activeList.dtItem.Rows[i]["Tax"] = 0;
				}
			}
		}


		/// <summary>
		/// Has no trailing separator, so callers add a backslash before the file name.
		/// </summary>
		public string getCurDir ()
		{
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		}

		/// <summary>
		/// Builds both schemas but reads no files; load must run before lists can be opened.
		/// </summary>
		public SplashShopperDataBase()
		{
			dsSchema = new DataSet();
			loadListContextSchema (dsSchema);
			dsLists = new DataSet();
			loadListSchema (dsLists);
			
		}

		/// <summary>
		/// Saves first, while the active list and master table still exist, then drops the cache
		/// and lists. load has to run again before any list is used.
		/// </summary>
		public void release ()
		{
			Save();
			activeList = null;
			dsLists.Clear();
			// Throws if load never ran, because htLists is only created there.
			htLists.Clear();
			lists = null;
		}
		
		/// <summary>
		/// Writes the bundled master file and nine numbered list files into the program directory.
		/// A StreamWriter on a path creates the file or overwrites an existing one.
		/// </summary>
		private void createDefaults()
		{
			StreamWriter sw;  
			sw = new StreamWriter (getCurDir() + @"\SplashShopperList.xml");
			sw.Write (Properties.Resources.SplashShopperList);
			sw.Close ();
			sw = new StreamWriter (getCurDir() + @"\1.xml");
			sw.Write (Properties.Resources._1);
			sw.Close ();
			sw = new StreamWriter (getCurDir() + @"\2.xml");
			sw.Write (Properties.Resources._2);
			sw.Close ();
			sw = new StreamWriter (getCurDir() + @"\3.xml");
			sw.Write (Properties.Resources._3);
			sw.Close ();
			sw = new StreamWriter (getCurDir() + @"\4.xml");
			sw.Write (Properties.Resources._4);
			sw.Close ();
			sw = new StreamWriter (getCurDir() + @"\5.xml");
			sw.Write (Properties.Resources._5);
			sw.Close ();
			sw = new StreamWriter (getCurDir() + @"\6.xml");
			sw.Write (Properties.Resources._6);
			sw.Close ();
			sw = new StreamWriter (getCurDir() + @"\7.xml");
			sw.Write (Properties.Resources._7);
			sw.Close ();
			sw = new StreamWriter (getCurDir() + @"\8.xml");
			sw.Write (Properties.Resources._8);
			sw.Close ();
			sw = new StreamWriter (getCurDir() + @"\9.xml");
			sw.Write (Properties.Resources._9);
			sw.Close ();
			return;
		}

		
		/// <summary>
		/// Reads the master file, creating the bundled defaults first if it is missing, and then
		/// marks every list as not yet read.
		/// </summary>
		public void load ()
		{
			String sPath;

			sPath = getCurDir() + @"\SplashShopperList.xml";
			dsLists.Clear();
			if (File.Exists (sPath))
			{
				dsLists.ReadXml (sPath);
			}
			else
			{
				createDefaults();
				dsLists.ReadXml (sPath);
			}

			// lists and htLists are built here, so loadList, loadAll, release and the Lists
			// property all depend on this call.
			lists =  new Lists(dsLists.Tables["List"]);
			htLists = new Hashtable();
			int i;
			for (i = 0; i < lists.count; i++)
			{
				// Hashtable.Add throws on a repeated key, so each list ID may appear only once.
				htLists.Add (lists.getItem(i).ID, null);
			}
		}

		/// <summary>
		/// This reads every unread list on a low-priority background thread. It shares htLists with
		/// loadList, so a list opened at the same moment may be built twice; the one loadList
		/// keeps stays cached.
		/// </summary>
		public void loadAll ()
		{
			Thread t = new Thread(new ThreadStart(_loadAll));
			t.Priority = System.Threading.ThreadPriority.BelowNormal;
			t.Start();
		}
		/// <summary>
		/// Reads files outside the lock and takes it only to publish, so a slow read never blocks
		/// loadList. The second null check inside the lock keeps any context already stored.
		/// </summary>
		private void _loadAll ()
		{
			for (int i = 0; i < lists.count; i++)
			{
				int listID = lists.getItem(i).ID;
				// A list missing its file gets one written from the empty-list template, just as
				// loadList would write it.
				if (htLists[listID] == null)
				{
					List l = lists.getItemByPk (listID);
					ListContext lc = 
						new ListContext (dsSchema, l, getCurDir());
					lock (htLists)
						if (htLists[listID] == null)
							htLists[listID] = lc;
				}
			}
		}

		/// <summary>
		/// Makes listID the active list, reusing a cached context when one exists and building and
		/// caching it otherwise.
		/// </summary>
		public void loadList (int listID)
		{

			if (activeList != null && activeList.CurrentListID == listID)
			{
				// This list is already active
				return;
			}
			

			// The outgoing list is written to disk before the switch, so edits survive because
			// each list's file is saved when it stops being active.
			if (activeList != null)
				activeList.save();

			// Hashtable allows readers alongside one writer, so this lookup takes no lock; the
			// writes are serialized by the lock below.
			activeList = (ListContext) htLists[listID];
			if (activeList == null)
			{
				List l = lists.getItemByPk(listID);
				activeList = new ListContext(dsSchema,
					l, getCurDir());
				lock (htLists)
					htLists[listID] = activeList;
			}

		}


		/// <summary>
		/// Writes the master list file and then the active list. Other cached contexts are not
		/// written here.
		/// </summary>
		public void Save ()
		{
			dsLists.AcceptChanges();
			dsLists.WriteXml (getCurDir() + @"\SplashShopperList.xml");
			if (activeList != null)
				activeList.save();
		}

		/// <summary>
		/// This and the properties below read the active context and throw a NullReferenceException
		/// if loadList has not run.
		/// </summary>
		public Names Categories
		{
			get {return activeList.tCategory;}
		}

		public Names Stores
		{
			get {return activeList.tStore;}
		}
		public Names Custom1s
		{
			get {return activeList.tCustom1;}
		}
		public Names Custom2s
		{
			get {return activeList.tCustom2;}
		}

		public Names Units
		{
			get {return activeList.tUnit;}
		}


		public QuickLists QuickLists
		{
			get {return activeList.tQuickList;}

		}

		public Items AllItems
		{
			get{return activeList.vItems;}
		}

		public NeededItems NeededItems
		{
			get {return activeList.vNeededItems;}
		}

		public List ActiveList
		{
			get{return activeList.list;}
		}

		public int CurrentListID
		{
			get {return activeList.CurrentListID;}
		}

		public Lists Lists
		{
			get {return lists;}
		}

		
		/// <summary>
		/// Sums Total over the rows the all-items view's filter selects.
		/// </summary>
		public double TotalAll
		{
			get 
			{
				// Compute returns DBNull when no row matches, so the type check turns an empty
				// result into 0.
				object o = activeList.dtItem.Compute("Sum (Total)", activeList.vItems.DynamicFilter);
				if (o.GetType() == typeof(double))
					return (double) o;
				return 0;
			}
		}

		public double TotalNeedAll
		{
			get 
			{
				object o = activeList.dtItem.Compute("Sum (Total)", activeList.vNeededItems.DynamicFilter);
				if (o.GetType() == typeof(double))
					return (double) o;
				return 0;
			}
		}
		public double TotalNeeded
		{
			get 
			{
				// The added clause relies on DynamicFilter being a complete expression. Example:
				// an item worth 7.56 that is needed and an item worth 2.00 that is completed give
				// 7.56 here.
				object o = activeList.dtItem.Compute("Sum (Total)", activeList.vItems.DynamicFilter + " and Needed= true and Completed= false");
				if (o.GetType() == typeof(double))
					return (double) o;
				return 0;
			}
		}

		public double TotalCompleted
		{
			get 
			{
				// Rows that are both Needed and Completed count in neither this total nor
				// TotalNeeded; in the example above this returns 2.00.
				object o = activeList.dtItem.Compute("Sum (Total)", activeList.vItems.DynamicFilter + " and Needed= false and Completed= true");
				if (o.GetType() == typeof(double))
					return (double) o;
				return 0;
			}
		}


	}
}
