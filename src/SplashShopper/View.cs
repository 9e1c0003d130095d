/*
 * Base for the table views. It owns one DataView over a table, always filtered to ID > 0 and
 * Deleted = false, and lets subclasses add more fixed filter and sort terms, which make up
 * StaticFilter and StaticSort. Subclasses may set a dynamic RowFilter on top, but a later
 * addStaticFilter call resets RowFilter to the static part. Changes on the DataView are passed to
 * viewChanged subscribers as the View, the changed row view and the event arguments.
 */
namespace SplashShopper {
    using System.Data;
    using System.ComponentModel;

    public class View {
        public View(DataTable dataTable) {
            dv = new DataView(dataTable);
            // Rows with ID 0 or below come back only through DataSource.setActiveFields.
            addStaticFilter("ID > 0");
            addStaticFilter("Deleted = false");
            dv.ListChanged +=new ListChangedEventHandler(this.OnViewChanged);
        }
    

        public delegate void ViewChanged(View view, DataRowView dataRowView, ListChangedEventArgs e);
        private ViewChanged viewChangedHandler=null;
	        
        protected DataView dv;
        private string staticFilter;
        private string staticSort;

        public void OnViewChanged(object sender,ListChangedEventArgs e){
            if (viewChangedHandler != null) {
                // An added row is forwarded only once it is no longer a pending AddNew row. A
                // deletion passes null, because NewIndex no longer points at that row.
                if ((e.ListChangedType == ListChangedType.ItemChanged) ||
                    (e.ListChangedType == ListChangedType.ItemMoved) ||
                    (e.ListChangedType == ListChangedType.ItemDeleted) ||
                    ((e.ListChangedType == ListChangedType.ItemAdded)&&(!dv[e.NewIndex].IsNew))
                    ) {
                        if(e.ListChangedType != ListChangedType.ItemDeleted){
                            viewChangedHandler(this, dv[e.NewIndex], e);
                        } else {
                            viewChangedHandler(this, null, e);
                        }
                }
            }
        }

        public int count {
            get {
                return dv.Count;
            }
        }

        public event ViewChanged viewChanged
        {
            add {
                viewChangedHandler += value;
            }
            remove {
                viewChangedHandler -= value;
            }
        }

        public string Name {
            get {
                return dv.Table.TableName;
            }
        }

        public virtual DataSource DataSource {
            get {
                // A new DataSource on each call carries the current filter and sort, so changing
                // its filter leaves this view's settings alone.
                DataSource ds = new DataSource(dv.Table);
                ds.RowFilter = dv.RowFilter;
                ds.Sort = dv.Sort;
                return ds;
            }
        }

    
        public virtual void delete(int ID) {
            // Soft delete by primary key; an unknown ID does nothing.
            DataRow r = dv.Table.Rows.Find(ID);
            if (r != null) {
                r["Deleted"] = true;
                r.EndEdit();
            }
        }

        protected DataRow getRowFromTable(int ID) {
            return dv.Table.Rows.Find(ID);
        }


        protected void addStaticFilter(string sCondition) {
            if ((staticFilter != null)&&(staticFilter.Length > 0)) {
                staticFilter = staticFilter + " and " + sCondition;
            } else {
                staticFilter = sCondition;
            }
            // Resets RowFilter to the static part, dropping any filter set by filter().
            dv.RowFilter = StaticFilter;
        }

        protected void addStaticSortOrder(string sColumn) {
            staticSort = addSort(staticSort, sColumn);
            dv.Sort=staticSort;
        }

        /// <summary>
        /// Appends a column with ' , ' as separator and starts fresh on null or empty, so
        /// addSort("Completed", "Name") gives "Completed , Name".
        /// </summary>
        protected string addSort(string sSort, string sColumn) {
            string sNewSort = sSort;
            if ((sNewSort != null)&&(sNewSort.Length > 0)) {
                sNewSort = sNewSort + " , " + sColumn;
            }else{
                sNewSort = sColumn;
            }
            return sNewSort;
        }

        public string StaticFilter {
            get {
                return staticFilter;
            }
        }

        /// <summary>
        /// The full current RowFilter, static terms included.
        /// </summary>
        public string DynamicFilter {
            get {
                return dv.RowFilter;
            }
        }

        protected string StaticSort {
            get {
                return staticSort;
            }
        }
    }
}
