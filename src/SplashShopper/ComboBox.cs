/*
 * A ComboBox bound to either a Names or a Lists view that shows extra sentinel rows (unfiled,
 * edit, all, multiple, update) next to real IDs. Each constructor sets the mode and the wanted
 * sentinels, then passes the view to the DataSource setter, which turns those rows on in the
 * view's data source before binding. When the selection changes, real IDs and All are remembered.
 * The Edit row opens an editing dialog and the Multiple row raises CallMultForm; after either, the
 * combo falls back to the remembered value. Ordinary picks reach host handlers only while
 * EnableEventHandler is true.
 */
using System;
using System.Windows.Forms;

namespace SplashShopper
{
    public class ComboBox : System.Windows.Forms.ComboBox
    {
        /// <summary>
        /// Raised only when the Multiple row is picked while handling is on; a handler may set
        /// SelectedValue itself, otherwise the combo reverts to the last remembered value.
        /// </summary>
        public event EventHandler CallMultForm
        {
            add { callMultForm += value; }
            remove { callMultForm -= value; }
        }
        private EventHandler callMultForm;

        // Final Variables
        public static int UNFILED_ID = 0;
        /// <summary>
        /// Sentinels are negative, while real IDs are above -1, so UNFILED_ID (0) is treated like a
        /// real ID and gets remembered.
        /// </summary>
        public static int EDIT_ID = -1;
        public static int ALL_ID = -2;
        public static int MULTIPLE_ID = -3;
        public static int UPDATE_ID = -4;
        private bool containsAll;
        private bool containsEdit;
        private bool containsMultiple;
        private bool containsUnfiled;
        private bool containsUpdate;
        public Names names = null;
        public Lists lists = null;
        /// <summary>
        /// Starts at -1000, which matches no row or sentinel, so the first int selection is never
        /// skipped as a repeat.
        /// </summary>
        public int lastSelectedValue = -1000;
        public String formName = "";
        /// <summary>
        /// Stays false until the host sets EnableEventHandler, so selection changes during binding
        /// neither open dialogs nor reach handlers.
        /// </summary>
        protected Boolean initialized = false;
        private int LISTS = 0;
        private int NAMES = 1;
        private int mode;
        /// <summary>
        /// Only passed to the names editing dialog; the Lists constructor leaves it 0.
        /// </summary>
        private int maxTextLen = 0;

        public ComboBox(bool containsAll_, bool containsEdit_, bool containsMultiple_,
            bool containsUnfiled_, bool containsUpdate_, String formName_, Names names, int maxTextLen_) : base()
        {
            this.formName = formName_;
            this.mode = NAMES;
            this.maxTextLen = maxTextLen_;
            this.containsAll = containsAll_;
            this.containsEdit = containsEdit_;
            this.containsMultiple = containsMultiple_;
            this.containsUnfiled = containsUnfiled_;
            this.containsUpdate = containsUpdate_;

            // Mono binds the data source only once the combo has a BindingContext, and a
            // SelectedValue set before that is lost.
            this.BindingContext = new BindingContext();
            this.DataSource = names;
            this.DisplayMember = "Name";
            this.ValueMember = "ID";
        }

        public ComboBox(bool containsAll_, bool containsEdit_, bool containsMultiple_,
            bool containsUnfiled_, bool containsUpdate_, String formName_, Lists lists)
            : base()
        {
            this.formName = formName_;
            this.mode = LISTS;
            this.containsAll = containsAll_;
            this.containsEdit = containsEdit_;
            this.containsMultiple = containsMultiple_;
            this.containsUnfiled = containsUnfiled_;
            this.containsUpdate = containsUpdate_;

            this.BindingContext = new BindingContext();
            this.DataSource = lists;
            this.DisplayMember = "Name";
            this.ValueMember = "ID";
        }

        /// <summary>
        /// Hides the base property; the cast by mode throws if a Names combo gets some other View,
        /// and active fields must be set before base binding so the sentinel rows are included.
        /// </summary>
        public new View DataSource
        {
            set
            {
                View list = value;

                if (this.mode == NAMES)
                {
                    this.names = (Names)list;
                }
                else if (this.mode == LISTS)
                {
                    this.lists = (Lists)list;
                }

                DataSource dataSource = list.DataSource;
                dataSource.setActiveFields(this.containsUnfiled, this.containsEdit, this.containsAll,
                this.containsMultiple, this.containsUpdate);
                base.DataSource = dataSource;
            }
        }

        public bool EnableEventHandler
        {
            get
            {
                return this.initialized;
            }
            set
            {
                this.initialized = value;
            }
        }

        /// <summary>
        /// Mono refills the items whenever the table behind the view changes and drops the
        /// selection, which the device keeps; the row that was selected is selected again.
        /// </summary>
        protected override void SetItemsCore(System.Collections.IList value)
        {
            // Keeps the ID of the selected row across the refill; the cast expects the items to be
            // DataRowView rows.
            object selected = this.SelectedItem == null ? null : ((System.Data.DataRowView)this.SelectedItem)["ID"];
            base.SetItemsCore(value);
            if (selected != null && this.SelectedIndex == -1)
            {
                // Selecting it again is no new choice, so no host handler runs.
                bool handling = this.initialized;
                this.initialized = false;
                this.SelectedValue = selected;
                this.initialized = handling;
            }
        }

        protected virtual void OnCallMultForm(EventArgs e)
        {
            if (callMultForm != null)
                callMultForm(this, e);
        }

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            // Ignores any value that is not a boxed int, such as a null selection.
            if (this.SelectedValue == null || this.SelectedValue.GetType() != typeof(int))
            { return; }
            if ((int)this.SelectedValue == this.lastSelectedValue) { return; }

            // Example: picking ID 5 stores 5; picking Edit (-1) stores nothing, and the reset to 5
            // after the dialog then returns early at the repeat check.
            if (((int)this.SelectedValue > -1) || (int)this.SelectedValue == ALL_ID)
            { this.lastSelectedValue = (int)this.SelectedValue; }

            if (this.initialized)
            {
                if ((int)this.SelectedValue == EDIT_ID)
                {
                    if (this.mode == NAMES)
                    {
                        var win = new frmEditNames(names, maxTextLen);
                        if (this.names.Name.Equals("Store"))
                        {
                            win.Text = win.Text + " " + GlobalSplashShopper.SplashDB.ActiveList.Store;
                        }
                        else
                        {
                            win.Text = win.Text + " " + this.formName;
                        }
                        // Sync and handling stay off while the modal editor runs, so changes made
                        // in it trigger no handling here; both are turned back on once it closes.
                        GlobalSplashShopper.CanSync = false;
                        EnableEventHandler = false;
                        win.ShowDialog();
                        EnableEventHandler = true;
                        GlobalSplashShopper.CanSync = true;
                    }
                    else if (this.mode == LISTS)
                    {
                        var win = new frmEditNames(this.lists);
                        win.Text = win.Text + " " + this.formName;
                        GlobalSplashShopper.CanSync = false;
                        EnableEventHandler = false;
                        win.ShowDialog();
                        EnableEventHandler = true;
                        GlobalSplashShopper.CanSync = true;
                    }
                    // Returns to the last real or All value, because the Edit row is an action and
                    // not a choice to keep.
                    this.SelectedValue = this.lastSelectedValue;
                }
                else if ((int)this.SelectedValue == MULTIPLE_ID)
                {
                    OnCallMultForm(EventArgs.Empty);
                    // A handler that picked something else keeps its choice; otherwise the
                    // Multiple row is undone.
                    if ((int)this.SelectedValue == MULTIPLE_ID)
                        this.SelectedValue = this.lastSelectedValue;
                }
                else
                {
                    // Only ordinary values, including All, Unfiled and Update, raise
                    // SelectedValueChanged to the host.
                    base.OnSelectedValueChanged(e);
                }
            }
        }
    }
}
