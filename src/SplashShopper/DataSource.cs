/*
 * A DataView whose setActiveFields widens its current row filter, so that rows with the IDs 0, -1,
 * -2, -3 and -4 are also shown, one switch per ID.
 */
namespace SplashShopper {
    using System.Data;

    public class DataSource : DataView {
        public DataSource(DataTable t) : base(t) {
        }

        public void setActiveFields(bool needUnfiled, bool needEdit, bool needAll, bool needMultiple, bool needUpdate) {
            // The parentheses keep the existing filter as one term, so 'ID > 0 and Deleted =
            // false' with needEdit becomes '(ID > 0 and Deleted = false)  or ID=-1'.
            string filter = "(" + this.RowFilter + ") ";

            if (needUnfiled) {
                filter += " or ID=0";
            }
            if (needEdit) {
                filter += " or ID=-1";
            }
            if (needAll) {
                filter += " or ID=-2";
            }
            if (needMultiple) {
                filter += " or ID=-3";
            }
            if (needUpdate) {
                filter += " or ID=-4";
            }
            this.RowFilter = filter;
        }
    }
}
