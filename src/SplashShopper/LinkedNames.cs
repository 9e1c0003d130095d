/*
 * A Names table whose rows are referenced from related tables; delete() moves every child of the
 * row to ID 0 and then soft-deletes the row through the base class.
 */
namespace SplashShopper {
    using System.Data;

    public class LinkedNames : Names {
        public LinkedNames(DataTable t) : base(t) {
        }

        /// <summary>
        /// For each child relation, the children get 0 in the relation's first child column. In the
        /// Item table, the column named after the parent table also gets row 0's Name, so for a
        /// parent table Store each child item shows row 0's name under Store.
        /// </summary>
        public override void delete(int ID) {
            DataRow r = getRowFromTable(ID);
            if (r == null) {
                return;
            }
            DataRow[] children;
            string childColumn;
            string childTable;
            string parentTable;
            foreach(DataRelation re in dv.Table.ChildRelations) {
                children = r.GetChildRows(re);
                childColumn = re.ChildColumns[0].ColumnName;
                childTable = re.ChildTable.TableName;
                parentTable = re.ParentTable.TableName;
                if (children == null) {
                    return;
                }
                string name = "";
                // Row 0 is looked up only when there are children to move, so it needs to exist
                // only then.
                if (children.Length > 0) {
                    name = (string)getRowFromTable(0)["Name"];
                }

                for (int x = 0; x < children.Length; x++) {
                    DataRow curRow = children[x];
                    curRow.BeginEdit();
                    curRow[childColumn] = 0;
                    if (childTable == "Item") {
                        curRow[parentTable] = name;
                    }
                    curRow.EndEdit();
                }
                // Changes are committed for each child table before the parent row is marked
                // deleted.
                re.ChildTable.AcceptChanges();

            }
            base.delete(ID);
        }
    }
}
