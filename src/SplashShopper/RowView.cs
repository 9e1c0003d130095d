/*
 * Wraps one DataRowView for edit sessions: beginEdit, endEdit and cancelEdit track inEditMode.
 * endEdit sets SyncNeeded only when NeedsSync was raised during the edit, and then commits the
 * whole table.
 */
namespace SplashShopper {
    using System.Data;

    public class RowView {
        protected DataRowView drv;
        protected bool inEditMode;
        protected bool NeedsSync = false;

        public RowView(DataRowView drv) {
            this.drv = drv;
            inEditMode = false;
        }

        public bool isNew {
            get {
                return drv.IsNew;
            }
        }

        /// <summary>
        /// Soft delete: the row stays in the table with Deleted set, and AcceptChanges is not
        /// called here.
        /// </summary>
        public void delete() {
            drv["Deleted"] = true;
            drv.EndEdit();
        }

        public void beginEdit() {
            drv.BeginEdit();
            inEditMode = true;
        }

        public virtual void endEdit() {
            if (NeedsSync) {
                drv["SyncNeeded"] = true;
            }
            drv.EndEdit();
            inEditMode = false;
            NeedsSync = false;
            // Commits every pending change of the table, not only this row.
            drv.DataView.Table.AcceptChanges();
        }

        public void cancelEdit() {
            // Drops the edit and the pending sync request together.
            drv.CancelEdit();
            inEditMode = false;
            NeedsSync = false;
        }

    }
}
