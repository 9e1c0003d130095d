/*
 * Presents item rows through a filtered, sorted DataView and reads them back as display strings.
 * The constructor takes the item, multiples and store tables and the list from a ListContext.
 * filter() and sort() rebuild the view's RowFilter and Sort on top of the static parts set up by
 * View. select() turns one row into column strings, swapping in per-store values from the
 * multiples table when a store filter is active. The mark and delete methods edit rows in place
 * and then call AcceptChanges on the item table, and onCSUChanged copies renamed names into the
 * items that refer to them.
 */
namespace SplashShopper {
    using System;
    using System.ComponentModel;
    using System.Data;
    using static SplashShopperDataBase;


    public class Items : View {
        /// <summary>
        /// The new row stays a pending AddNew row of the view until its edit is ended.
        /// </summary>
        public Item addNew() {
            return new Item(dv.AddNew(), dtMultiple);
        }

        /// <summary>
        /// index is a position in the current filtered and sorted view, not an ID.
        /// </summary>
        public Item getItem(int index) {
            return new Item(dv[index], dtMultiple);
        }

        public int getID(string name) {
            // Looked up by Name whatever the view's sort: Find searches the sort columns.
            DataView byName = new DataView(dv.Table, dv.RowFilter, "Name", DataViewRowState.CurrentRows);
            // -1 means no row passing the current filter has exactly that Name.
            int index = byName.Find(name);
            if (index > -1) {
                DataRowView curRow = byName[index];
                if (curRow != null) {
                    return (int) curRow["ID"];                    
                }
            }
            return -1;
        }
        public enum SortBy {
            None,
            Name,
            Store,
            Category,
            Custom1,
            Custom2,
            Qty,
            Units,
            Price,
            IsCoupon,
            Note,
            Needed
        };
        /// <summary>
        /// Rows that link an item to extra stores, each with ItemID, StoreID, Deleted and per-store
        /// Custom2 and Price; filter() and select() read them.
        /// </summary>
        DataTable dtMultiple;
        Names tStores;
        List tList;

        int filterStore;
        int filterCategory;

        /// <summary>
        /// The item view itself comes from base(lc.dtItem); the other tables are kept for filter()
        /// and select().
        /// </summary>
        internal Items(ListContext lc) : base(lc.dtItem) {
            dtMultiple = lc.dtMultiples;
            tStores = lc.tStore;
            tList = lc.list;
            // ALL_ID means no store filter; 0 and positive IDs are real filters.
            filterStore = ComboBox.ALL_ID; //set to a store that doesn't exist
            filterCategory = ComboBox.ALL_ID;
        }

        /// <summary>
        /// Fits the View.ViewChanged signature. The item table needs a column named after the other
        /// view's table and a second column with that name plus 'ID'. For example, renaming store 4
        /// in table Store rewrites the Store column of every item whose StoreID = 4.
        /// </summary>
        public void onCSUChanged(View view, DataRowView dataRowView, ListChangedEventArgs e) {
            if ((e.ListChangedType != ListChangedType.ItemChanged) &&
                (e.ListChangedType != ListChangedType.ItemMoved)) {
                return;
            }
            string viewName = view.Name;
            DataRow[] drArr;
            // Selects on the whole table, so items hidden by the current filter, soft-deleted ones
            // included, are updated too.
            drArr = dv.Table.Select(viewName + "ID = " + (int)dataRowView["ID"]);
            foreach (DataRow dr in drArr) {
                dr[viewName] = dataRowView["Name"];
            }
        }

        public int GetFilterStoreID {
            get {
                return filterStore;
            }
        }

        public int GetFilterCategoryID {
            get {
                return filterCategory;
            }
        }

        

        /// <summary>
        /// Each call starts again from StaticFilter, so it replaces the earlier store and category
        /// terms instead of adding to them.
        /// </summary>
        public virtual void filter(int storeID, int categoryID) {
            filterStore = storeID;
            filterCategory = categoryID;
            
            string filter = StaticFilter;
            
            // Store 0 is matched against the item's own StoreID.
            if (storeID == 0) {
                if ( filter.Length != 0) {
                    filter += " and ";
                }
                filter += "StoreID= " + storeID;
            } else if (storeID > 0) {
                string multipleItemIDs = "";
                DataRow[] res = dtMultiple.Select(" Deleted = false and StoreID = " + storeID);
                
                foreach (DataRow curRow in res) {
                    if (multipleItemIDs.Length > 0) {
                        multipleItemIDs += ",";
                    }
                    multipleItemIDs += curRow["ItemID"];
                }

                if (multipleItemIDs.Length > 0) {
                    string itemor = "Id in (";
                    itemor += multipleItemIDs;
                    itemor += ")";
                    if (filter.Length != 0) {
                        filter += " and ";
                    }
                    filter += itemor;
                } else {
                    if (filter.Length != 0) {
                        filter += " and ";
                    }
                    filter += "StoreID= " + storeID;
                }
            }
            // A negative storeID adds no store term, and a negative categoryID adds no category
            // term. With View's static filter, store 5 and category 2 can give 'ID > 0 and Deleted
            // = false and Id in (3,7) and CategoryID= 2'.
            if (categoryID > -1) {
                if (filter.Length != 0) {
                    filter += " and ";
                }
                filter += "CategoryID= " + categoryID;
            }

            dv.RowFilter = filter;
        }

        /// <summary>
        /// Completed first when asked, then the chosen column, then Name as a tiebreak. Descending
        /// is only added after the chosen column and after Name, so completed items stay at the
        /// bottom; with None and no Completed the sort stays empty.
        /// </summary>
        public void sort(SortBy sortBy, bool ascending, bool showCompletedItemsAtBottom) {
            // Starts from StaticSort, so the fixed columns always come first.
            string sort = StaticSort;
            
            
            if (showCompletedItemsAtBottom) {
                sort = addSort(sort, "Completed");
            }
            switch (sortBy) {
            case SortBy.Name:
                sort = addSort(sort, "Name");
                break;
            case SortBy.Store:
                sort = addSort(sort, "Store");
                break;
            case SortBy.Category:
                sort = addSort(sort, "Category");
                break;
            case SortBy.Custom1:
                sort = addSort(sort, "Custom1");
                break;
            case SortBy.Custom2:
                sort = addSort(sort, "Custom2");
                break;
            case SortBy.Qty:
                sort = addSort(sort, "Qty");
                break;
            case SortBy.Units:
                sort = addSort(sort, "Unit");
                break;
            case SortBy.Price:
                sort = addSort(sort, "Price");
                break;
            case SortBy.IsCoupon:
                sort = addSort(sort, "IsCoupon");
                break;
            case SortBy.Note:
                sort = addSort(sort, "Note");
                break;
            case SortBy.Needed:
                sort = addSort(sort, "Needed");
                break;
            case SortBy.None:
                break;
            default:
                throw new Exception("Unknown Sort Order");
            }

            // Traced with no static sort: Price, descending, with completed items at the bottom,
            // gives 'Completed , Price desc , Name desc'. None, descending, with completed items
            // at the bottom, gives 'Completed , Name desc'.
            if (sort.Length > 0) {
                if (!ascending && sortBy != SortBy.None) {
                    sort += " desc";
                }
                sort += " , Name";
                if (!ascending) {
                    sort += " desc";
                }
            }

            dv.Sort=sort;
        }


        /// <summary>
        /// Fills values[i] with the display text of columns[i] for the row at view position index
        /// and returns that same array, so values needs at least columns.Length slots. needed and
        /// completed are passed back through their ref parameters.
        /// </summary>
        public string[] select(int index, 
                               ref bool needed, 
                               ref bool completed, 
                               string[] columns,
                               ref string[] values) {
            DataRowView curItemRow = dv[index];
            needed = (bool) curItemRow["Needed"];
            completed = (bool) curItemRow["Completed"] ;
            
            string storeStr ="";
            string custom2Str ="";
            string priceStr = "";
            // Looks for the item's entry for the filtered store only when a store filter is active
            // and the item is listed for more than one store.
            if ( (GetFilterStoreID > 0)&&((int)curItemRow["nMultiple"] > 1)) {
                DataRow[] multipleStoreRows = dtMultiple.Select(" Deleted= false and ItemId= " + curItemRow["ID"] + 
                    " and StoreId = "+GetFilterStoreID);
                // The per-store entry changes the shown values only if its store differs from the
                // item's own StoreID.
                if ((multipleStoreRows != null)&&(multipleStoreRows.Length > 0)&&((int) curItemRow["StoreID"] != (int)multipleStoreRows[0]["StoreID"])) {
                    // When per-store prices are tracked, the store name gets a leading '*' and
                    // that store's Custom2 and Price are shown; otherwise only the store name
                    // changes.
                    if (tList.TrackPerStorePrices) {
                        storeStr ="*";
                        custom2Str = (string) multipleStoreRows[0]["Custom2"];
                        priceStr = ((double) multipleStoreRows[0]["Price"]).ToString();
                    }
                    storeStr += tStores.getName( (int) multipleStoreRows[0]["StoreID"]);        
                }
            }

            for(int i = 0; i < columns.Length; i++){
                try { 
                    // Note and IsCoupon are shown as 'Yes' or an empty string instead of their
                    // values.
                    if(columns[i] == "Note"){
                        if (((string)curItemRow[columns[i]]).Length > 0) {
                            values[i] = "Yes";
                        } else {
                            values[i] = "";
                        }
                    }else if (columns[i] == "IsCoupon"){
                        if ((bool)curItemRow[columns[i]]){
                            values[i] = "Yes";
                        } else {
                            values[i] = "";
                        }
                    }else if(columns[i] == "Store"){
                        if( storeStr.Length >0){
                            values[i] = storeStr;
                        } else {
                            values[i] = curItemRow[columns[i]].ToString();
                        }
                    }else if(columns[i] == "Custom2"){
                        if(custom2Str.Length >0){
                            values[i] = custom2Str;
                        } else {
                            values[i] = curItemRow[columns[i]].ToString();
                        }                        
                    }else if(columns[i] == "Price"){
                        if(priceStr.Length >0){
                            values[i] = priceStr;
                        } else {
                            values[i] = curItemRow[columns[i]].ToString();
                        }
                    }else{
                        values[i] = curItemRow[columns[i]].ToString();
                    }
                }catch(Exception){
                    values[i] = "";
                }
            }
            return values;
        }

        /// <summary>
        /// Edits every row of the current view; AcceptChanges then commits them together, so none
        /// is left as a pending row version.
        /// </summary>
        public void markAllNeeded() {
            for (int i = 0; i < count; i++) {
                DataRowView curItemRow = dv[i];
                if (curItemRow != null) {
                    curItemRow.BeginEdit();
                    curItemRow["Needed"] = true;
                    curItemRow["Completed"] = false;
                    curItemRow["SyncNeeded"] = true;
                    curItemRow.EndEdit();
                }
            }
            dv.Table.AcceptChanges();            
        }

        /// <summary>
        /// Setting Deleted takes the row out of the view, because the static filter requires
        /// Deleted = false, so the next row moves up to index i and i-- checks that index again.
        /// With [A needed, B not, C not], B is removed at 1, C moves to 1 and is handled next.
        /// </summary>
        public void deleteUnneeded() {
            for (int i = 0; i < count; i++) {
                DataRowView curItemRow = dv[i];
                if ((curItemRow != null)&&(!(bool)curItemRow["Needed"])) {
                    curItemRow.BeginEdit();
                    curItemRow["Deleted"] = true;
                    curItemRow.EndEdit();
                    i--;
                }
            }
            dv.Table.AcceptChanges();            
        }

        /// <summary>
        /// Clears Completed whatever the value of needed, flags the row for sync and commits at
        /// once; a position outside the view throws from the DataView indexer.
        /// </summary>
        public void setItemNeed(int index, bool needed) {
            DataRowView curItemRow = dv[index];
             if (curItemRow != null) {
                curItemRow.BeginEdit();
                curItemRow["Needed"] = needed;
                curItemRow["Completed"] = false;
                curItemRow["SyncNeeded"] = true;
                curItemRow.EndEdit();
                dv.Table.AcceptChanges();            
            }           

        }

    }
}
