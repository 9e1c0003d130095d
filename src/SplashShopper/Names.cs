/*
 * Keeps a view of named rows sorted by Name, and adds, renames and reads them while keeping names
 * unique within the view. add() and update() both check getID() before writing and mark the row
 * SyncNeeded. update() commits with AcceptChanges, while add() does not. getID() relies on the
 * static Name sort set in the constructor, because DataView.Find searches the sort key.
 */
namespace SplashShopper {
    using System.Data;

    using static SplashShopperDataBase;

    public class Names : View {
        public Names(DataTable t) : base (t) {
            addStaticSortOrder("Name");
        }

        public virtual int add(string sName) {
            // Only an ID above 0 counts as a clash, and the view hides other IDs anyway. A
            // ConstraintException from the table cancels the new row and is then rethrown.
            if (getID(sName) > 0) {
                throw new DuplicateNameException(sName + " already exists. Choose another name and try again.");
            }
            
            DataRowView newDr = dv.AddNew();
            try {
                newDr.BeginEdit();
                newDr["Name"] = sName;
                newDr["SyncNeeded"] = true;
                newDr.EndEdit();
            } catch (ConstraintException) {
                newDr.CancelEdit();
                throw;
            }
            // Read back after EndEdit, so the ID is whatever the table gave the new row.
            return (int)newDr["ID"];
        }

        public void update(int ID, string sNewName) {
            // Renaming a row to its current name also throws, because getID finds the row itself.
            if (getID(sNewName) > 0) {
                throw new DuplicateNameException(sNewName + " already exists. Choose another name and try again.");
            }

            DataRow curRow = getRowFromTable(ID);
            try {
                curRow.BeginEdit();
                curRow["Name"] = sNewName;
                curRow["SyncNeeded"] = true;
                curRow.EndEdit();
                curRow.Table.AcceptChanges();
            } catch (ConstraintException) {
                curRow.CancelEdit();
                throw;
            }
        }

        public string getName(int ID) {
            DataRow curRow = getRowFromTable(ID);
            // Reads the second column by position, not by the column name Name.
            return (string)curRow[1];
        }

        public int getID(string name) {
            int index = dv.Find(name);
            if (index > -1) {
                DataRowView curRow = dv[index];
                if (curRow != null) {
                    return (int) curRow["ID"];                    
                }
            }
            return -1;
        }

        /// <summary>
        /// The name at a position in the sorted view; an empty string only if the row view is null.
        /// </summary>
        public string this[int index] {
            get {
                DataRowView curRow = dv[index];
                if (curRow != null) {
                    return (string)curRow["Name"];
                }
                return "";
            }
        }
    }
}
