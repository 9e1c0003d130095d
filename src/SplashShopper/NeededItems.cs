/*
 * Narrows the item view to rows that are needed or completed and offers bulk changes over them.
 * The static filter is set once in the constructor. Clearing both Needed and Completed, or setting
 * Deleted, makes a row drop out of the view, and the bulk loops are written around that. Each bulk
 * method ends with AcceptChanges on the item table. nTotalNeededItems counts over the whole table
 * instead of the view.
 */
namespace SplashShopper {
    using System.Data;
    using static SplashShopperDataBase;

    public class NeededItems : Items {
        internal NeededItems(ListContext lc) : base(lc) {   
            addStaticFilter(" (Needed = true or Completed = true) ");
        }

        public enum CountOf {
            AllItems, 
            NeededItems,
            CompletedItems,
            NeededAndCompletedItems,
        }
        public int nTotalNeededItems(CountOf countOf) {
            // Counts the whole item table and ignores the store and category filter;
            // CompletedItems counts rows with ID > 0, Deleted = false and Completed = true.
            string filter = "ID > 0 and Deleted = false ";
            switch (countOf) {
            case CountOf.NeededItems:
                filter += "and Needed = true";
                break;
            case CountOf.CompletedItems:
                filter += "and Completed = true";
                break;
            case CountOf.NeededAndCompletedItems:
                filter += "and (Needed = true or Completed = true)";
                break;
            case CountOf.AllItems:
                break;
            }
            object res = dv.Table.Compute("count(Needed)", filter);
            // A DBNull result is treated as zero.
            if (res == System.DBNull.Value) {
                return 0;
            }
            return (int) res;
        }

        public void markAllUnneeded() {
            // Each pass clears Needed and Completed, which drops dv[0] out of the view, so the
            // next row moves to index 0 and the loop runs until count is 0.
            while( count > 0 ){
              DataRowView curItemRow = dv[0]; 
                if (curItemRow != null) {
                    curItemRow.BeginEdit();
                    curItemRow["Needed"] = false;
                    curItemRow["Completed"] = false;
                    curItemRow["SyncNeeded"] = true;
                    curItemRow.EndEdit();
                }
            }
            dv.Table.AcceptChanges();
        }
        
        public void markAllCompleted(bool isShowCompletedItems){
            if(isShowCompletedItems){
                // Completed rows still match the static filter and stay in the view, so a plain
                // index loop from the end is used.
                for (int i = count - 1; i >= 0; i--) {
                    DataRowView curItemRow = dv[i];
                    
                    if (curItemRow != null) {
                        curItemRow.BeginEdit();
                        curItemRow["Needed"] = false;
                        curItemRow["Completed"] = true;
                        curItemRow["SyncNeeded"] = true;
                        curItemRow.EndEdit();                        
                    }
                }
            }else{
                // Either branch takes the last row out of the view, by setting Deleted or by
                // clearing both flags, so count falls by one on each pass. AutoDelete rows are
                // soft-deleted, and the others are kept with both flags cleared.
                while(count> 0){
                    DataRowView curItemRow = dv[count-1];
                    
                    if(curItemRow != null && ((bool)curItemRow["AutoDelete"]) == true){
                        curItemRow.BeginEdit();
                        curItemRow["Deleted"] = true;
                        curItemRow.EndEdit();
                    }
                    else if(curItemRow != null){
                        curItemRow.BeginEdit();
                        curItemRow["Needed"] = false;
                        curItemRow["Completed"] = false;
                        curItemRow["SyncNeeded"] = true;
                        curItemRow.EndEdit();
                    }
                }
            }
            
            dv.Table.AcceptChanges();
        }
        
        public void markAllUncompleted() {
            // Setting Needed keeps each row in the view.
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

        public void clearCompleted() {
            // Either branch takes a completed row out of the view, so i-- checks the same index
            // again; rows that are only needed are left as they are.
            for (int i = 0; i < count; i++) {
                DataRowView curItemRow = dv[i];
                if ((curItemRow != null)&&((bool)curItemRow["Completed"])) {
                    if((bool) curItemRow["AutoDelete"]){
                        curItemRow.BeginEdit();
                        curItemRow["Deleted"] = true;
                        curItemRow.EndEdit();
                        i--;
                    } else {
                        curItemRow.BeginEdit();
                        curItemRow["Needed"] = false;
                        curItemRow["Completed"] = false;
                        curItemRow["SyncNeeded"] = true;
                        curItemRow.EndEdit();
                        i--;
                    }
                }
            }
            dv.Table.AcceptChanges();
        }
    }
}
