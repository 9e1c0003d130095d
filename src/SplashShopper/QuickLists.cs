/*
 * Stores named quick lists, each a set of item IDs held in a separate quick list items table, and
 * moves items between them and the needed list. updateQuickList makes a list's entries match the
 * items that pass the NeededItems static filter, by reviving, soft-deleting or adding rows. add()
 * does this for each new list right away. applyQuickList goes the other way and marks the list's
 * items as needed in the item table.
 */
namespace SplashShopper {
    using System.Data;
    using System.Collections;

    
    public class QuickLists : Names {
        DataView vQuickListItems;
        DataTable tItems;
        NeededItems neededItems;

        public QuickLists(DataTable tQuickLists, DataTable tQuickListItems, 
                          DataTable tItems, NeededItems neededItems)
            :base(tQuickLists){
            //get the QuickListItem Table
            vQuickListItems = new DataView(tQuickListItems);
            this.tItems = tItems;
            this.neededItems = neededItems;
        }


        public override int add(string sName) {
            int ret = base.add(sName);
            updateQuickList(ret);
            return ret;
        }

        public void updateQuickList(int quickListID) {
            ArrayList itemIDs = new ArrayList();
            //get the needed items and have as an array
            DataRow[] neededRows = tItems.Select(neededItems.StaticFilter);
            for(int i=0; i <neededRows.Length; i++){
                itemIDs.Add(neededRows[i]["ID"]);
            }

            //get all the quicklist items for this list
            vQuickListItems.RowFilter = "QuickListID= "+quickListID;
            for (int i = 0; i < vQuickListItems.Count; i++) {
                DataRowView curDr = vQuickListItems[i];
                int itemID = (int)curDr["ItemID"];
                if (itemIDs.Contains(itemID)) {
                    if ((bool)curDr["Deleted"]) {
                        curDr["Deleted"] = false;
                        curDr.EndEdit();
                    }
                    // The IDs still in itemIDs after this loop are the items with no entry yet.
                    itemIDs.Remove(itemID);
                } else {
                    curDr["Deleted"] = true;
                    curDr["SyncNeeded"] = true;
                    curDr.EndEdit();
                }
            }

            // One new entry for each remaining ID, each flagged for sync.
            for(int i = 0 ; i < itemIDs.Count ; i++){
                DataRowView newDr = vQuickListItems.AddNew();
                newDr["QuickListID"] = quickListID;
                newDr["ItemID"] = itemIDs[i];
                newDr["SyncNeeded"] = true;
                newDr.EndEdit();
            }
            vQuickListItems.Table.AcceptChanges();

            // The quick list row itself is flagged, so the change is synced too.
            DataRow quicklistrow = getRowFromTable( quickListID );
            quicklistrow.BeginEdit();
            quicklistrow["SyncNeeded"] = true;
            quicklistrow.EndEdit();
            quicklistrow.Table.AcceptChanges();
        }

        public void applyQuickList(int quickListID) {
            // Only live entries of this list. Rows.Find needs the item table's primary key on ID,
            // and Completed is left as it is.
            vQuickListItems.RowFilter = "Deleted = false and QuickListID= "+quickListID;
            for (int i = 0; i < vQuickListItems.Count; i++) {
                DataRowView curDr = vQuickListItems[i];
                int itemID = (int)curDr["ItemID"];
                DataRow r = tItems.Rows.Find(itemID);
                r["Needed"] = true;
                r["SyncNeeded"] = true;
                r.EndEdit();
            }
            tItems.AcceptChanges();
        }

    }
}
