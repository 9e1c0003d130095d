/*
 * Presents one list's settings row as typed properties and derives which item columns to display.
 * Getters cast the stored value directly, except the AllView and NeedView width getters, which go
 * through getFieldValue and fall back to the column's default when the cell is empty. Setters
 * throw unless the base reports edit mode; only Name, Icon, Store, Custom1, Custom2, Tax and
 * TrackPerStorePrices also raise NeedsSync, and the rest only write the column. FilePath is the
 * one setter with no edit-mode check. getVisiableColumns reads the ShowColumn flags to build an
 * ordered array of names.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace SplashShopper
{
	/// <summary>
	/// Summary description for List.
	/// </summary>
	public class List: RowView
	{

		/************************************************************/
		// Constructor

		public List(DataRowView drv) : base(drv)
		{
		}

		/************************************************************/
		public string[] getVisiableColumns() {
			
			// Builds names in a fixed order: Name first, then each column whose ShowColumn flag is
			// true, in the order checked below. Example: with only ShowColumnQty and
			// ShowColumnNote true the result is {"Name", "Qty", "Note"}; with every flag false it
			// is just {"Name"}.
			ArrayList columns = new ArrayList();

			columns.Add("Name");	//This one always show

			if (this.ShowColumnStore)		columns.Add("Store");
			if (this.ShowColumnCategory)	columns.Add("Category");
			if (this.ShowColumnCustom1)		columns.Add("Custom1");
			if (this.ShowColumnCustom2)		columns.Add("Custom2");
			if (this.ShowColumnQty)			columns.Add("Qty");
			// The flag is named Units but the name added is Unit, matching the Unit column that
			// Item reads.
			if (this.ShowColumnUnits)		columns.Add("Unit");
			if (this.ShowColumnPrice)		columns.Add("Price");
			// Adds the item column name IsCoupon, not a display label.
			if (this.ShowColumnIsCoupon)	columns.Add("IsCoupon");
			if (this.ShowColumnNote)		columns.Add("Note");

			// ToArray with typeof(string) builds a typed string[], so the cast succeeds because
			// only strings were added.
			return (string[]) columns.ToArray(typeof(string));
		}


		/************************************************************/
		public int ID {
			get { return (int)	this.drv["ID"]; }
		}

		public string Name {
			get { return (string) this.drv["Name"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Name"] = value;
				this.NeedsSync = true;
			}
		}

		public int Icon {
			get { return (int) this.drv["Icon"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Icon"] = value;
				this.NeedsSync = true;
			}
		}

		public string Store {
			get { return (string) this.drv["Store"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Store"] = value;
				this.NeedsSync = true;
			}
		}


		public string Custom1 {
			get { return (string) this.drv["Custom1"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Custom1"] = value;
				this.NeedsSync = true;
			}
		}

		public string Custom2 {
			get { return (string) this.drv["Custom2"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Custom2"] = value;
				this.NeedsSync = true;
			}
		}

		public double Tax {
			get { return (double) this.drv["Tax"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["Tax"] = value;
				this.NeedsSync = true;
			}
		}

		/// <summary>
		/// Last setter in this class that raises NeedsSync; the setters after it write the column
		/// only.
		/// </summary>
		public bool TrackPerStorePrices {
			get { return (bool) this.drv["TrackPerStorePrices"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["TrackPerStorePrices"] = value;
				this.NeedsSync = true;
			}
		}

		/// <summary>
		/// Font, count, view-option, column-visibility, width and color setters from here on change
		/// display settings without marking the row for sync.
		/// </summary>
		public string FontName {
			get { return (string) this.drv["FontName"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["FontName"] = value;
			}
		}


		public int FontSize {
			get { return (int) this.drv["FontSize"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["FontSize"] = value;
			}
		}

		public int FontStyle {
			get { return (int) this.drv["FontStyle"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["FontStyle"] = value;
			}
		}


		/// <summary>
		/// Written only through this setter; nothing in this class counts items to keep it current.
		/// </summary>
		public int nNeededItems {
			get { return (int) this.drv["nNeededItems"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["nNeededItems"] = value;
			}
		}

		public bool ShowCompletedItemsInNeedview {
			get { return (bool) this.drv["ShowCompletedItemsInNeedview"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["ShowCompletedItemsInNeedview"] = value;
			}
		}

		public bool SortCompletedItemsAtBottom {
			get { return (bool) this.drv["SortCompletedItemsAtBottom"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["SortCompletedItemsAtBottom"] = value;
			}
		}

		public bool ShowDecimalsInPriceColumn {
			get { return (bool) this.drv["ShowDecimalsInPriceColumn"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["ShowDecimalsInPriceColumn"] = value;
			}
		}

		public bool ShowTotal {
			get { return (bool) this.drv["ShowTotal"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["ShowTotal"] = value;
			}
		}

		public bool MarkEditedItemsAsNeeded {
			get { return (bool) this.drv["MarkEditedItemsAsNeeded"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["MarkEditedItemsAsNeeded"] = value;
			}
		}

		public bool MarkNewItemsAsTaxable {
			get { return (bool) this.drv["MarkNewItemsAsTaxable"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["MarkNewItemsAsTaxable"] = value;
			}
		}

		/// <summary>
		/// Read by getVisiableColumns to decide whether Store follows Name in the visible column
		/// list.
		/// </summary>
		public bool ShowColumnStore
		{
			get { return (bool) this.drv["ShowColumnStore"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["ShowColumnStore"] = value;
			}
		}

		public bool ShowColumnCategory
		{
			get { return (bool) this.drv["ShowColumnCategory"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["ShowColumnCategory"] = value;
			}
		}

		public bool ShowColumnCustom1
		{
			get { return (bool) this.drv["ShowColumnCustom1"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["ShowColumnCustom1"] = value;
			}
		}

		public bool ShowColumnCustom2
		{
			get { return (bool) this.drv["ShowColumnCustom2"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["ShowColumnCustom2"] = value;
			}
		}

		public bool ShowColumnQty
		{
			get { return (bool) this.drv["ShowColumnQty"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["ShowColumnQty"] = value;
			}
		}

		public bool ShowColumnUnits
		{
			get { return (bool) this.drv["ShowColumnUnits"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["ShowColumnUnits"] = value;
			}
		}

		public bool ShowColumnPrice
		{
			get { return (bool) this.drv["ShowColumnPrice"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["ShowColumnPrice"] = value;
			}
		}

		public bool ShowColumnIsCoupon
		{
			get { return (bool) this.drv["ShowColumnIsCoupon"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["ShowColumnIsCoupon"] = value;
			}
		}

		public bool ShowColumnNote
		{
			get { return (bool) this.drv["ShowColumnNote"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["ShowColumnNote"] = value;
			}
		}


		/// <summary>
		/// Private method to return the default value for a database column
		/// </summary>
		/// <param name="sColumnName">Database column name</param>
		/// <returns>Value of that column.  If NULL, then default value</returns>
		private object getFieldValue(string sColumnName)
		{
			// The width getters unbox whatever this returns as int, so it must yield an int for
			// them to succeed.
			try
			{
				object v = drv[sColumnName];
				// Covers both a null from the indexer and a database NULL stored as DBNull.Value.
				// Example: an AllViewQtyWidth cell holding DBNull with a column default of 40
				// returns 40, while a cell holding 55 skips this branch and returns 55.
				if (v==null || v == System.DBNull.Value)
				{
					// The default is unboxed as int here; if it is not an int the cast throws and
					// the catch below takes over.
					return (int) this.drv.Row.Table.Columns[sColumnName].DefaultValue;
                }
                return v;
			}
			catch (Exception)
			{
				// Reached on any exception in the try, such as the failed cast above; the default
				// is then returned as stored, without conversion.
				return this.drv.Row.Table.Columns[sColumnName].DefaultValue;
			}
		}

		/// <summary>
		/// Unlike the plain getters, width getters tolerate an empty cell by going through
		/// getFieldValue; the setter still writes the value as given, with no range check.
		/// </summary>
		public int AllViewItemWidth
		{
			get { return (int) getFieldValue("AllViewItemWidth");}
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["AllViewItemWidth"] = value;
			}
		}
		public int AllViewStoreWidth
		{
			get { return (int) getFieldValue("AllViewStoreWidth"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["AllViewStoreWidth"] = value;
			}
		}
		public int AllViewCategoryWidth
		{
			get { return (int) getFieldValue("AllViewCategoryWidth"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["AllViewCategoryWidth"] = value;
			}
		}
		public int AllViewCustom1Width
		{
			get { return (int) getFieldValue("AllViewCustom1Width");}
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["AllViewCustom1Width"] = value;
			}
		}
		public int AllViewCustom2Width
		{
			get { return (int) getFieldValue("AllViewCustom2Width");}
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["AllViewCustom2Width"] = value;
			}
		}
		public int AllViewQtyWidth
		{
			get { return (int) getFieldValue("AllViewQtyWidth"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["AllViewQtyWidth"] = value;
			}
		}
		public int AllViewUnitsWidth
		{
			get { return (int) getFieldValue("AllViewUnitsWidth"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["AllViewUnitsWidth"] = value;
			}
		}
		public int AllViewPriceWidth
		{
			get { return (int) getFieldValue("AllViewPriceWidth"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["AllViewPriceWidth"] = value;
			}
		}
		public int AllViewCouponWidth
		{
			get { return (int) getFieldValue("AllViewCouponWidth"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["AllViewCouponWidth"] = value;
			}
		}
		public int AllViewNoteWidth
		{
			get { return (int) getFieldValue("AllViewNoteWidth"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["AllViewNoteWidth"] = value;
			}
		}
		/// <summary>
		/// The NeedView widths mirror the AllView set column for column but are stored in separate
		/// columns, so changing one view's width leaves the other unchanged.
		/// </summary>
		public int NeedViewItemWidth
		{
			get { return (int) getFieldValue("NeedViewItemWidth"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["NeedViewItemWidth"] = value;
			}
		}
		public int NeedViewStoreWidth
		{
			get { return (int) getFieldValue("NeedViewStoreWidth"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["NeedViewStoreWidth"] = value;
			}
		}
		public int NeedViewCategoryWidth
		{
			get { return (int) getFieldValue("NeedViewCategoryWidth"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["NeedViewCategoryWidth"] = value;
			}
		}
		public int NeedViewCustom1Width
		{
			get { return (int) getFieldValue("NeedViewCustom1Width"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["NeedViewCustom1Width"] = value;
			}
		}
		public int NeedViewCustom2Width
		{
			get { return (int) getFieldValue("NeedViewCustom2Width"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["NeedViewCustom2Width"] = value;
			}
		}
		public int NeedViewQtyWidth
		{
			get { return (int) getFieldValue("NeedViewQtyWidth"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["NeedViewQtyWidth"] = value;
			}
		}
		public int NeedViewUnitsWidth
		{
			get { return (int) getFieldValue("NeedViewUnitsWidth"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["NeedViewUnitsWidth"] = value;
			}
		}
		public int NeedViewPriceWidth
		{
			get { return (int) getFieldValue("NeedViewPriceWidth"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["NeedViewPriceWidth"] = value;
			}
		}
		public int NeedViewCouponWidth
		{
			get { return (int) getFieldValue("NeedViewCouponWidth"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["NeedViewCouponWidth"] = value;
			}
		}
		public int NeedViewNoteWidth
		{
			get { return (int) getFieldValue("NeedViewNoteWidth"); }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["NeedViewNoteWidth"] = value;
			}
		}

		/// <summary>
		/// Colors use a direct cast rather than getFieldValue, so an empty cell makes this getter
		/// throw where a width getter would return the default.
		/// </summary>
		public int RowColor
		{
			get { return (int) this.drv["RowColor"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["RowColor"] = value;
			}
		}

		public int HeaderColor
		{
			get { return (int) this.drv["HeaderColor"]; }
			set { 
				if (!inEditMode) throw new Exception("Not in edit mode");
				drv["HeaderColor"] = value;
			}
		}

		/// <summary>
		/// The only setter with neither the edit-mode check nor NeedsSync, so it can be assigned
		/// outside an edit and does not mark the row for sync.
		/// </summary>
		public string FilePath {
			get { return (string) this.drv["FilePath"]; }
			set { 
				drv["FilePath"] = value;
			}
		}
	}
}
