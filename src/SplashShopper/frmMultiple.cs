/*
 * Lets the user edit up to eight rows of store choices for one Item, each row standing for one
 * Multiple entry in the item's Multiples collection. When the active list has TrackPerStorePrices
 * set, each row has a store combo, a Custom2 combo and a price box; otherwise only a widened store
 * combo is shown. The constructor lays out the controls, picks the mode and loads the item's
 * entries through populateMultiple. The Done menu runs validateFields and then okForm, which
 * counts filled rows, records the first one in the public Selected fields and in the item's
 * nMultiple, refreshes the parent and closes. SaveMultiples and getFirstItem write rows back into
 * the item's entries and the item's own store, Custom2 and price, and the combos'
 * EnableEventHandler flag is switched off around programmatic value changes and while the form is
 * inactive.
 */
namespace SplashShopper {
	using System;
	using System.Drawing;
	using System.Globalization;
	using System.Windows.Forms;
	
	
	/// <summary>
	/// Row i (0 to 7) is made of element i of cmboStore, cmboCustom and textPrice; every loop over
	/// rows uses the fixed bound 8, so the arrays must keep exactly eight entries.
	/// </summary>
	public class frmMultiple : Form {
		
		/// <summary>
		/// Built in both modes, so it is the only row array that the single-column branches touch.
		/// </summary>
		private ComboBox[] cmboStore = null;
		/// <summary>
		/// Stays null unless TrackPerStorePrices was set when the constructor ran, so every access
		/// to it sits behind a check of that flag.
		/// </summary>
		private ComboBox[] cmboCustom = null;
		private bool[] custom2Bool;
		private Panel mainPanel = null;
		
		/// <summary>
		/// Assigned only in three-column mode, like cmboCustom; the same flag check guards all
		/// uses.
		/// </summary>
		private TextBox[] textPrice = null;
		
		private MenuItem menuOk;
		private MenuItem menuOptions;
		private MenuItem menuClear;
		private MenuItem menuClearAll;
		
		private int[] custom2ID;
		/// <summary>
		/// okForm and both clear handlers set this to false and menuCancel_Click sets it to true;
		/// nothing in this form reads it.
		/// </summary>
		public bool isCancel = false;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Number of filled rows as last counted by populateMultiple or okForm; menuClear_Click
		/// decrements it but never below 0.
		/// </summary>
		public int noOfFields = 0;
		
		/// <summary>
		/// 0 means no store was chosen and -1 means no Custom2 was chosen; okForm and the clear
		/// handlers reset the fields to these values.
		/// </summary>
		public int SelectedStoreID = 0,
		
		SelectedCustomID = -1;
		
		/// <summary>
		/// Holds the first filled row's price text converted as typed, without the two-place
		/// rounding that getFirstItem and SaveMultiples apply.
		/// </summary>
		public double SelectedPrice = 0.0;
		private MainMenu mainMenu1;
		private Label label1;
		private Label label2;
		private Label label3;
		private ComboBox cmboStore1;
		private ComboBox cmboStore2;
		private ComboBox cmboStore3;
		private ComboBox cmboStore4;
		private ComboBox cmboStore5;
		private ComboBox cmboStore6;
		private ComboBox cmboStore7;
		private ComboBox cmboStore8;
		private ComboBox cmboCustom1;
		private ComboBox cmboCustom2;
		private ComboBox cmboCustom3;
		private ComboBox cmboCustom4;
		private ComboBox cmboCustom5;
		private ComboBox cmboCustom6;
		private ComboBox cmboCustom7;
		private ComboBox cmboCustom8;
		private TextBox textPrice1;
		private TextBox textPrice2;
		private TextBox textPrice3;
		private TextBox textPrice4;
		private TextBox textPrice5;
		private TextBox textPrice6;
		private TextBox textPrice7;
		private TextBox textPrice8;
		
		/// <summary>
		/// The item being edited; populateMultiple reads its Multiples, and getFirstItem,
		/// SaveMultiples and okForm write to it directly.
		/// </summary>
		private Item selectedItem = null;
		
		/// <summary>
		/// Owning details form: SaveMultiples reads its custom2 and price, and okForm and
		/// menuCancel_Click call its refreshView before closing.
		/// </summary>
		private frmItemDetails parent = null;
		
		
		public frmMultiple(frmItemDetails parent_, Item selectedItem_)
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();

			this.selectedItem = selectedItem_;
			
			this.parent = parent_;

            mainPanel = new Panel();

			// All eight store combos get identical arguments and the same Stores collection, so
			// every row offers the same store choices.
			cmboStore1 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Store, GlobalSplashShopper.SplashDB.Stores, 31);
            cmboStore2 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Store, GlobalSplashShopper.SplashDB.Stores, 31);
            cmboStore3 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Store, GlobalSplashShopper.SplashDB.Stores, 31);
            cmboStore4 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Store, GlobalSplashShopper.SplashDB.Stores, 31);
            cmboStore5 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Store, GlobalSplashShopper.SplashDB.Stores, 31);
            cmboStore6 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Store, GlobalSplashShopper.SplashDB.Stores, 31);
            cmboStore7 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Store, GlobalSplashShopper.SplashDB.Stores, 31);
            cmboStore8 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Store, GlobalSplashShopper.SplashDB.Stores, 31);

			// The Custom2 combos are likewise identical, each built over the Custom2s collection.
			cmboCustom1 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Custom2, GlobalSplashShopper.SplashDB.Custom2s, 64);
            cmboCustom2 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Custom2, GlobalSplashShopper.SplashDB.Custom2s, 64);
            cmboCustom3 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Custom2, GlobalSplashShopper.SplashDB.Custom2s, 64);
            cmboCustom4 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Custom2, GlobalSplashShopper.SplashDB.Custom2s, 64);
            cmboCustom5 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Custom2, GlobalSplashShopper.SplashDB.Custom2s, 64);
            cmboCustom6 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Custom2, GlobalSplashShopper.SplashDB.Custom2s, 64);
            cmboCustom7 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Custom2, GlobalSplashShopper.SplashDB.Custom2s, 64);
            cmboCustom8 = new ComboBox(false, true, false, false, false, GlobalSplashShopper.SplashDB.ActiveList.Custom2, GlobalSplashShopper.SplashDB.Custom2s, 64);

			// Rows are 28 pixels apart, at y = 26, 54, 82 and on to 222; the store column sits at
			// x = 4, Custom2 at x = 92 and the price boxes at x = 180, so a row's controls share
			// one y value.
			cmboStore1.Location = new System.Drawing.Point(76 - 72, 22 + 4);
            cmboStore1.Size = new System.Drawing.Size(81, 22);

			cmboStore2.Location = new System.Drawing.Point(76 - 72, 50 + 4);
            cmboStore2.Size = new System.Drawing.Size(81, 22);

			cmboStore3.Location = new System.Drawing.Point(76 - 72, 78 + 4);
            cmboStore3.Size = new System.Drawing.Size(81, 22);

			cmboStore4.Location = new System.Drawing.Point(76 - 72, 106 + 4);
            cmboStore4.Size = new System.Drawing.Size(81, 22);

			cmboStore5.Location = new System.Drawing.Point(76 - 72, 134 + 4);
            cmboStore5.Size = new System.Drawing.Size(81, 22);

			cmboStore6.Location = new System.Drawing.Point(76 - 72, 162 + 4);
            cmboStore6.Size = new System.Drawing.Size(81, 22);

			cmboStore7.Location = new System.Drawing.Point(76 - 72, 190 + 4);
            cmboStore7.Size = new System.Drawing.Size(81, 22);

			cmboStore8.Location = new System.Drawing.Point(76 - 72, 218 + 4);
            cmboStore8.Size = new System.Drawing.Size(81, 22);


			cmboCustom1.Location = new System.Drawing.Point(92, 22 + 4);
            cmboCustom1.Size = new System.Drawing.Size(81, 22);

			cmboCustom2.Location = new System.Drawing.Point(92, 50 + 4);
            cmboCustom2.Size = new System.Drawing.Size(81, 22);

			cmboCustom3.Location = new System.Drawing.Point(92, 78 + 4);
            cmboCustom3.Size = new System.Drawing.Size(81, 22);

			cmboCustom4.Location = new System.Drawing.Point(92, 106 + 4);
            cmboCustom4.Size = new System.Drawing.Size(81, 22);

			cmboCustom5.Location = new System.Drawing.Point(92, 134 + 4);
            cmboCustom5.Size = new System.Drawing.Size(81, 22);

			cmboCustom6.Location = new System.Drawing.Point(92, 162 + 4);
            cmboCustom6.Size = new System.Drawing.Size(81, 22);

			cmboCustom7.Location = new System.Drawing.Point(92, 190 + 4);
            cmboCustom7.Size = new System.Drawing.Size(81, 22);

			cmboCustom8.Location = new System.Drawing.Point(92,  218 + 4);
            cmboCustom8.Size = new System.Drawing.Size(81, 22);

            // The combos go into mainPanel, while the price boxes and labels are added straight to
            // the form in InitializeComponent.
            mainPanel.Controls.Add(cmboCustom1);
            mainPanel.Controls.Add(cmboCustom2);
            mainPanel.Controls.Add(cmboCustom3);
            mainPanel.Controls.Add(cmboCustom4);
            mainPanel.Controls.Add(cmboCustom5);
            mainPanel.Controls.Add(cmboCustom6);
            mainPanel.Controls.Add(cmboCustom7);
            mainPanel.Controls.Add(cmboCustom8);

			mainPanel.Controls.Add(cmboStore1);
            mainPanel.Controls.Add(cmboStore2);
            mainPanel.Controls.Add(cmboStore3);
            mainPanel.Controls.Add(cmboStore4);
            mainPanel.Controls.Add(cmboStore5);
            mainPanel.Controls.Add(cmboStore6);
            mainPanel.Controls.Add(cmboStore7);
            mainPanel.Controls.Add(cmboStore8);
			

			Controls.Add(mainPanel);

			// Single-column mode: label1 is widened to 200 so it can show a longer store heading.
			if (!GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
            {
                this.label1.Size = new System.Drawing.Size(200, 20);

				// The heading is cut to 15 characters plus "..." here; a 20-character name shows
				// its first 15 characters followed by "...".
				if (GlobalSplashShopper.SplashDB.ActiveList.Store.Length > 15)
				{
					this.label1.Text = GlobalSplashShopper.SplashDB.ActiveList.Store.Substring(0, 15) + "...";
				}
				else
				{
					this.label1.Text = GlobalSplashShopper.SplashDB.ActiveList.Store;
				}


				// The Custom2 combos, price boxes and their headings are hidden rather than
				// removed, so the controls still exist in this mode.
				cmboCustom1.Visible = false;
				cmboCustom2.Visible = false;
				cmboCustom3.Visible = false;
				cmboCustom4.Visible = false;
				cmboCustom5.Visible = false;
				cmboCustom6.Visible = false;
				cmboCustom7.Visible = false;
				cmboCustom8.Visible = false;

				this.textPrice1.Visible = false;
				this.textPrice2.Visible = false;
				this.textPrice3.Visible = false;
				this.textPrice4.Visible = false;
				this.textPrice5.Visible = false;
				this.textPrice6.Visible = false;
				this.textPrice7.Visible = false;
				this.textPrice8.Visible = false;

				this.label2.Visible = false;
				this.label3.Visible = false;


                // Panel is 227 by 250, enough for eight 222-wide store combos down to y = 222 plus
                // their height.
                this.mainPanel.Size = new System.Drawing.Size(220 + 7, 250);


                // Widened from 81 to 222 to fill the columns left empty by the hidden Custom2 and
                // price controls.
                cmboStore1.Size = new System.Drawing.Size(220 + 2, 22);
                cmboStore2.Size = new System.Drawing.Size(220 + 2, 22);
                cmboStore3.Size = new System.Drawing.Size(220 + 2, 22);
                cmboStore4.Size = new System.Drawing.Size(220 + 2, 22);
                cmboStore5.Size = new System.Drawing.Size(220 + 2, 22);
                cmboStore6.Size = new System.Drawing.Size(220 + 2, 22);
                cmboStore7.Size = new System.Drawing.Size(220 + 2, 22);
                cmboStore8.Size = new System.Drawing.Size(220 + 2, 22);
				
				// Only the store array is built in this mode; cmboCustom and textPrice stay null.
				this.cmboStore = new ComboBox[8] {cmboStore1, cmboStore2, cmboStore3, cmboStore4, cmboStore5, cmboStore6, cmboStore7, cmboStore8};
                
                // Runs after the array is assigned, since populateMultiple indexes cmboStore.
                populateMultiple();
            }
			else if (GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
            {

				// Three-column mode keeps the designer layout and only shortens the two headings.
				this.mainPanel.Size = new System.Drawing.Size(220 + 7, 250);
				
				// Headings are cut to 8 characters to fit the 83-pixel labels; a 12-character name
				// shows its first 8 characters plus "...".
				if (GlobalSplashShopper.SplashDB.ActiveList.Store.Length > 8)
				{
					this.label1.Text = GlobalSplashShopper.SplashDB.ActiveList.Store.Substring(0, 8) + "...";
				}
				else
				{
					this.label1.Text = GlobalSplashShopper.SplashDB.ActiveList.Store;
				}

				if (GlobalSplashShopper.SplashDB.ActiveList.Custom2.Length > 8)
				{
					this.label2.Text = GlobalSplashShopper.SplashDB.ActiveList.Custom2.Substring(0, 8) + "...";
				}
				else
				{
					this.label2.Text = GlobalSplashShopper.SplashDB.ActiveList.Custom2;
				}

				// All three row arrays must exist before populateMultiple, which writes to each of
				// them in this mode.
				this.cmboStore = new ComboBox[8] {cmboStore1, cmboStore2, cmboStore3, cmboStore4, cmboStore5, cmboStore6, cmboStore7, cmboStore8};
				
				
				this.cmboCustom = new ComboBox[8] {cmboCustom1, cmboCustom2, cmboCustom3, cmboCustom4, cmboCustom5, cmboCustom6, cmboCustom7, cmboCustom8};
				
                this.textPrice = new TextBox[8] {textPrice1, textPrice2, textPrice3, textPrice4, textPrice5, textPrice6, textPrice7, textPrice8};
				
				populateMultiple();

            }


			// Called directly so every combo starts with EnableEventHandler off;
			// frmMultiple_Activated turns the flags back on once the form becomes active.
			this.frmMultiple_Deactivate(null,null);
		}


		#region Functions
		
		
		/// <summary>
		/// Populate the multiple combobox with the selected item
		/// </summary>
		public void populateMultiple()
		{
			// When Multiples.count is 0 neither inner branch runs, so the rows keep their current
			// values and noOfFields keeps its old count.
			if (GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
            {
				
				// Entry x is loaded into row x in collection order, and noOfFields ends equal to
				// the number of entries loaded.
				if (selectedItem.Multiples.count > 1)
				{
					noOfFields = 0;
					
					for (int x=0; x < selectedItem.Multiples.count; x++)
					{
						Multiple tempMultiple = selectedItem.Multiples.getItem(x);
						
						this.cmboStore[x].SelectedValue = tempMultiple.StoreID;
                        // The Custom2 combo is set through its Text, while the store combo is set
                        // through SelectedValue using the entry's StoreID.
                        this.cmboCustom[x].Text = tempMultiple.Custom2;
                        this.textPrice[x].Text = Convert.ToString(tempMultiple.Price);
						
						noOfFields++;
					}

					// Rows after the loaded ones are reset to EDIT_ID with EnableEventHandler
					// switched off during the assignment; the flag is set back to true afterwards
					// whatever it was before.
					for(int x=noOfFields;x<8;x++)
                    {
                        cmboStore[x].EnableEventHandler = false;
                        cmboCustom[x].EnableEventHandler = false;
                        cmboStore[x].SelectedValue = ComboBox.EDIT_ID;
                        cmboCustom[x].SelectedValue = ComboBox.EDIT_ID;
                        cmboStore[x].EnableEventHandler = true;
                        cmboCustom[x].EnableEventHandler = true;
                        // "0" is the value the filled-row tests treat as an empty price.
                        this.textPrice[x].Text = "0";
                    }


				}
				else if (selectedItem.Multiples.count == 1)
				{
					Multiple tempMultiple = selectedItem.Multiples.getItem(0);

					this.cmboStore[0].SelectedValue = tempMultiple.StoreID;
                    this.cmboCustom[0].Text = tempMultiple.Custom2;
                    this.textPrice[0].Text = Convert.ToString(tempMultiple.Price);

					noOfFields = 1;

                    for(int x=noOfFields;x<8;x++)
                    {
                        cmboStore[x].EnableEventHandler = false;
                        cmboCustom[x].EnableEventHandler = false;
                        cmboStore[x].SelectedValue = ComboBox.EDIT_ID;
                        cmboCustom[x].SelectedValue = ComboBox.EDIT_ID;
                        cmboStore[x].EnableEventHandler = true;
                        cmboCustom[x].EnableEventHandler = true;
                        this.textPrice[x].Text = "0";
                    }

				}
				
			
			}
			else
			{
				// Single-column mode loads only store IDs; the Custom2 and price values of the
				// entries are not shown.
				if (selectedItem.Multiples.count > 1)
				{
					noOfFields = 0;
					
					for (int x=0; x < selectedItem.Multiples.count; x++)
					{
						Multiple tempMultiple = selectedItem.Multiples.getItem(x);
						
						this.cmboStore[x].SelectedValue = tempMultiple.StoreID;
						
						noOfFields++;
					}

					for(int x=noOfFields;x<8;x++)
                    {
                        cmboStore[x].EnableEventHandler = false;
                        cmboStore[x].SelectedValue = ComboBox.EDIT_ID;
                        cmboStore[x].EnableEventHandler = true;
                    }


				}
				else if (selectedItem.Multiples.count == 1)
				{
					Multiple tempMultiple = selectedItem.Multiples.getItem(0);

					this.cmboStore[0].SelectedValue = tempMultiple.StoreID;

					noOfFields = 1;

                    for(int x=noOfFields;x<8;x++)
                    {
                        cmboStore[x].EnableEventHandler = false;
                        cmboStore[x].SelectedValue = ComboBox.EDIT_ID;
                        cmboStore[x].EnableEventHandler = true;
                    }

				}
			}

		}

		#endregion Functions

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true; base.Dispose runs in
			// either case.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuOk = new System.Windows.Forms.MenuItem();
			this.menuOptions = new System.Windows.Forms.MenuItem();
			this.menuClear = new System.Windows.Forms.MenuItem();
			this.menuClearAll = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textPrice1 = new System.Windows.Forms.TextBox();
			this.textPrice2 = new System.Windows.Forms.TextBox();
			this.textPrice3 = new System.Windows.Forms.TextBox();
			this.textPrice4 = new System.Windows.Forms.TextBox();
			this.textPrice5 = new System.Windows.Forms.TextBox();
			this.textPrice6 = new System.Windows.Forms.TextBox();
			this.textPrice7 = new System.Windows.Forms.TextBox();
			this.textPrice8 = new System.Windows.Forms.TextBox();

			this.mainMenu1.MenuItems.Add(this.menuOk);
			this.mainMenu1.MenuItems.Add(this.menuOptions);
			
			this.menuOk.Text = "Done";
			this.menuOk.Click += new System.EventHandler(this.menuOk_Click);

			this.menuOptions.MenuItems.Add(this.menuClear);
			this.menuOptions.MenuItems.Add(this.menuClearAll);
			this.menuOptions.Text = "Options";

            this.menuClear.Text = "Clear";
			this.menuClear.Click += new System.EventHandler(this.menuClear_Click);

			this.menuClearAll.Text = "Clear All";
			this.menuClearAll.Click += new System.EventHandler(this.menuClearAll_Click);


			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(4, 79-75);
            this.label1.Size = new System.Drawing.Size(83, 20);
            this.label1.Text = "Store";

            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(93, 79 - 75);
            this.label2.Size = new System.Drawing.Size(82, 20);
            this.label2.Text = "Custom 2";

            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(182, 79 - 75);
            this.label3.Size = new System.Drawing.Size(43, 20);
            this.label3.Text = "Price";

            this.textPrice1.Location = new System.Drawing.Point(180, 22 + 4);
            this.textPrice1.MaxLength = 15;
            this.textPrice1.Size = new System.Drawing.Size(43, 20);
            this.textPrice1.Text = "0";

            this.textPrice2.Location = new System.Drawing.Point(180, 50 + 4);
            this.textPrice2.MaxLength = 15;
            this.textPrice2.Size = new System.Drawing.Size(43, 20);
            this.textPrice2.Text = "0";

            this.textPrice3.Location = new System.Drawing.Point(180, 78 + 4);
            this.textPrice3.MaxLength = 15;
            this.textPrice3.Size = new System.Drawing.Size(43, 20);
            this.textPrice3.Text = "0";

            this.textPrice4.Location = new System.Drawing.Point(180, 106 + 4);
            this.textPrice4.MaxLength = 15;
            this.textPrice4.Size = new System.Drawing.Size(43, 20);
            this.textPrice4.Text = "0";

            this.textPrice5.Location = new System.Drawing.Point(180, 134 + 4);
            this.textPrice5.MaxLength = 15;
            this.textPrice5.Size = new System.Drawing.Size(43, 20);
            this.textPrice5.Text = "0";

            this.textPrice6.Location = new System.Drawing.Point(180, 162 + 4);
            this.textPrice6.MaxLength = 15;
            this.textPrice6.Size = new System.Drawing.Size(43, 20);
            this.textPrice6.Text = "0";

            this.textPrice7.Location = new System.Drawing.Point(180, 190 + 4);
            this.textPrice7.MaxLength = 15;
            this.textPrice7.Size = new System.Drawing.Size(43, 20);
            this.textPrice7.Text = "0";

            this.textPrice8.Location = new System.Drawing.Point(180, 218 + 4);
            this.textPrice8.MaxLength = 15;
            this.textPrice8.Size = new System.Drawing.Size(43, 20);
            this.textPrice8.Text = "0";

			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(textPrice1);
			this.Controls.Add(textPrice8);
            this.Controls.Add(this.textPrice2);
            this.Controls.Add(this.label3);

            this.Controls.Add(this.textPrice7);
            this.Controls.Add(this.label2);
 
            this.Controls.Add(this.textPrice3);
            this.Controls.Add(this.label1);
            
            this.Controls.Add(this.textPrice6);
            this.Controls.Add(this.textPrice5);
            this.Controls.Add(this.textPrice4);
			this.Menu = this.mainMenu1;
			this.Text = "Multiple";
			this.Deactivate += new System.EventHandler(this.frmMultiple_Deactivate);
			this.Activated += new System.EventHandler(this.frmMultiple_Activated);
			this.Load += new System.EventHandler(this.frmMultiple_Load);
		}

		#endregion
		
		/// <summary>
		/// Copies one row's values onto selectedItem itself: the first filled row in single-column
		/// mode, or the cheapest filled row in three-column mode.
		/// </summary>
		public void getFirstItem()
		{
			if (!GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
			{
				
				int index = 0;
	
				for (int RefIndex=0;RefIndex < 8;RefIndex++)
				{
					// SelectedValue is cast to int, and any value below 1, including EDIT_ID,
					// counts as an empty row.
					if (cmboStore[RefIndex].SelectedValue != null && ((int)cmboStore[RefIndex].SelectedValue >= 1))
					{
						// Only the first filled row sets the item's store; later rows just raise
						// index, which is used only to detect that no row was filled.
						if (index == 0)
						{
							selectedItem.StoreID = (int)cmboStore[RefIndex].SelectedValue;
							selectedItem.Store = GlobalSplashShopper.SplashDB.Stores.getName(selectedItem.StoreID);
						}
						
						index++;
					}
				}
				
				// With no filled row the item falls back to UNFILED_ID and the name that
				// Stores.getName returns for it.
				if (index == 0)
				{
					selectedItem.StoreID = ComboBox.UNFILED_ID;
					selectedItem.Store = GlobalSplashShopper.SplashDB.Stores.getName(selectedItem.StoreID);
				}
			}
			else if (GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
			{
				// tempPrice and tempIndex track the lowest price seen so far among filled rows.
				int index = 0;
				double tempPrice   = 0.0;
				int tempIndex = 0;
                for (int RefIndex=0;RefIndex < 8;RefIndex++)
                {
                    // A row counts as filled if its store or Custom2 value is at least 1, or if
                    // its price text is neither "" nor exactly "0"; "0.00" therefore counts as
                    // filled.
                    if ((cmboStore[RefIndex].SelectedValue != null && ((int)cmboStore[RefIndex].SelectedValue >= 1)) || (cmboCustom[RefIndex].SelectedValue != null && ((int)cmboCustom[RefIndex].SelectedValue >= 1)) || (!(textPrice[RefIndex].Text.Equals("")) && (!(textPrice[RefIndex].Text.Equals("0")))))
					{
						if (index==0)
						{
							// The first filled row seeds the minimum, so any later row must be
							// strictly cheaper to replace it.
							tempPrice   = Convert.ToDouble(textPrice[RefIndex].Text);
							tempIndex   = RefIndex;
						}
						else if(index>0)
						{
							// Strict less-than keeps the earlier row on ties: prices 3.50 in row
							// 0, 2.25 in row 2 and 2.25 in row 5 choose row 2.
							if(Convert.ToDouble(textPrice[RefIndex].Text)<tempPrice)
							{
								tempPrice   = Convert.ToDouble(textPrice[RefIndex].Text);
								tempIndex   = RefIndex;
							}
						}

						index++;
					}
				}

				if(index>0)
				{
					// The chosen row's store is used if set; otherwise the item falls back to
					// UNFILED_ID.
					if (cmboStore[tempIndex].SelectedValue != null && ((int)cmboStore[tempIndex].SelectedValue >= 1))
					{
						selectedItem.StoreID = (int)cmboStore[tempIndex].SelectedValue;
						selectedItem.Store = GlobalSplashShopper.SplashDB.Stores.getName(selectedItem.StoreID);
					}
					else
					{
						selectedItem.StoreID = ComboBox.UNFILED_ID;
						selectedItem.Store = GlobalSplashShopper.SplashDB.Stores.getName(selectedItem.StoreID);
					}

					if (cmboCustom[tempIndex].SelectedValue != null && ((int)cmboCustom[tempIndex].SelectedValue >= 1))
                    {
                        selectedItem.Custom2 = cmboCustom[tempIndex].Text;
                    }
                    else
                    {
                        selectedItem.Custom2 = "";
                    }
					
					// Decimal.Round rounds half to even, so a minimum of 2.345 is stored as 2.34
					// and 2.355 as 2.36.
					if (!(textPrice[tempIndex].Text.Equals("")))
					{
						selectedItem.Price       = tempPrice;
						decimal roundedPrice     = Decimal.Round((decimal)selectedItem.Price, 2);
						selectedItem.Price       = (double)roundedPrice;
					}
					else
					{
						selectedItem.Price       = 0.0;
					}
				}
				// With no filled row the item's store, Custom2 and price are all reset.
				if (index==0)
				{
					selectedItem.StoreID = ComboBox.UNFILED_ID;
					selectedItem.Store = GlobalSplashShopper.SplashDB.Stores.getName(selectedItem.StoreID);
                    selectedItem.Custom2 = "";
                    selectedItem.Price = 0.0;

				}
			}
		}
		
		
		/// <summary>
		/// Save the multiples
		/// </summary>
		public void SaveMultiples()
		{
			// Single-column mode rewrites the item's entries from the filled store rows, in row
			// order.
			if (!GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
			{
				int index = 0;
	
                // Captured before the loop so entries added by add() are not counted among the
                // leftovers deleted below.
                int count = selectedItem.Multiples.count;


				for (int RefIndex=0;RefIndex < 8;RefIndex++)
				{
					// The filled-row test here is the store value only; rows whose store value is
					// below 1 are skipped.
					if (cmboStore[RefIndex].SelectedValue != null && ((int)cmboStore[RefIndex].SelectedValue >= 1))
					{
						Multiple tempMultiple = null;

                        // Existing entries are reused in order, and add() is called only once the
                        // stored entries run out.
                        if (index < count)
						{
							tempMultiple = selectedItem.Multiples.getItem(index);

                        }
						else
						{
							tempMultiple = selectedItem.Multiples.add();
						}
						
						// Every write to an entry is wrapped in a beginEdit and endEdit pair.
						tempMultiple.beginEdit();

						tempMultiple.StoreID = (int)cmboStore[RefIndex].SelectedValue;

						// Only the first saved entry gets Custom2 and price, taken from the parent
						// form; reused later entries keep their earlier Custom2 and price and get
						// only a new StoreID.
						if (index == 0)
						{
							tempMultiple.Custom2 = parent.custom2;
							tempMultiple.Price = parent.price;
						}
						
						index++;

						tempMultiple.endEdit();
					}
				}
				
				int begin = index;
				
                // The position stays at begin on every pass, so each delete is expected to remove
                // that entry and move the next leftover into its place; with 5 stored entries and
                // 2 filled rows, position 2 is deleted three times.
                for (int x=begin; x<count; x++)
                {
                    selectedItem.Multiples.getItem(begin).delete();
                }

				// The collection is never left empty: if no row was filled, one UNFILED_ID entry
				// with empty Custom2 and price 0 is added.
				if (selectedItem.Multiples.count == 0)
				{
					Multiple emptyMultiple = selectedItem.Multiples.add();
					emptyMultiple.beginEdit();
					emptyMultiple.StoreID = ComboBox.UNFILED_ID;
					emptyMultiple.Custom2 = "";
					emptyMultiple.Price = 0.0;
					emptyMultiple.endEdit();
				}
			}
			else if (GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
			{
				// Three-column mode writes each filled row's store, Custom2 and price into its own
				// entry, again reusing stored entries in order.
				int index = 0;

                int count = selectedItem.Multiples.count;


				for (int RefIndex=0;RefIndex < 8;RefIndex++)
				{
                    if ((cmboStore[RefIndex].SelectedValue != null && ((int)cmboStore[RefIndex].SelectedValue >= 1)) || (cmboCustom[RefIndex].SelectedValue != null && ((int)cmboCustom[RefIndex].SelectedValue >= 1)) || (!(textPrice[RefIndex].Text.Equals("")) && (!(textPrice[RefIndex].Text.Equals("0")))))
					{
						Multiple tempMultiple = null;

						if (index < count)
						{
							tempMultiple = selectedItem.Multiples.getItem(index);
                        }
                        else
						{
							tempMultiple = selectedItem.Multiples.add();
						}
						
						tempMultiple.beginEdit();

						// A row filled only by Custom2 or price is saved with UNFILED_ID as its
						// store.
						if (cmboStore[RefIndex].SelectedValue != null && ((int)cmboStore[RefIndex].SelectedValue >= 1))
						{
							tempMultiple.StoreID = (int)cmboStore[RefIndex].SelectedValue;
						}
						else
                        {
							tempMultiple.StoreID = ComboBox.UNFILED_ID;
						}
						
						// Custom2 text is saved only when the combo's value is at least 1;
						// otherwise the entry gets an empty string.
						if (cmboCustom[RefIndex].SelectedValue != null && ((int)cmboCustom[RefIndex].SelectedValue >= 1))
						{
							tempMultiple.Custom2 = cmboCustom[RefIndex].Text;
						}
						else
                        {
							tempMultiple.Custom2 = "";
						}

						if (!(textPrice[RefIndex].Text.Equals("")))
						{
							tempMultiple.Price = Convert.ToDouble(textPrice[RefIndex].Text);
                            decimal roundedPrice = Decimal.Round((decimal)tempMultiple.Price, 2);
                            tempMultiple.Price = (double)roundedPrice;
						}
						else
						{
							tempMultiple.Price = 0.0;
						}

						index++;

						tempMultiple.endEdit();

					}
				}
				
				// Same trimming of leftover entries as in the single-column branch.
				int begin = index;

                for (int x=begin; x<count; x++)
                {
                    selectedItem.Multiples.getItem(begin).delete();
                }

				// As above, an empty collection gets one UNFILED_ID placeholder entry.
				if (selectedItem.Multiples.count == 0)
				{
					Multiple emptyMultiple = selectedItem.Multiples.add();
					emptyMultiple.beginEdit();
					emptyMultiple.StoreID = ComboBox.UNFILED_ID;
					emptyMultiple.Custom2 = "";
					emptyMultiple.Price = 0.0;
					emptyMultiple.endEdit();
				}
			}
		}

		private void frmMultiple_Load(object sender, System.EventArgs e)
		{
			// Puts focus on the first store combo, which is also the row that menuClear_Click
			// clears if nothing else is focused.
			cmboStore1.Focus();
		}

		/// <summary>
		/// Turns EnableEventHandler back on for every combo in the current mode; it is paired with
		/// frmMultiple_Deactivate, so the flags are on only while the form is active.
		/// </summary>
		private void frmMultiple_Activated(object sender, System.EventArgs e)
		{
			if (!GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
			{

				for (int RefIndex=0;RefIndex < 8;RefIndex++)
				{
					cmboStore[RefIndex].EnableEventHandler = true;
				}
			}
			else if (GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
            {
				for (int RefIndex=0;RefIndex < 8;RefIndex++)
				{
					cmboStore[RefIndex].EnableEventHandler = true;
					cmboCustom[RefIndex].EnableEventHandler = true;
				}
			}
		}

		/// <summary>
		/// Turns EnableEventHandler off for every combo in the current mode; the constructor also
		/// calls it directly.
		/// </summary>
		private void frmMultiple_Deactivate(object sender, System.EventArgs e)
		{
			if (!GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
			{

				for (int RefIndex=0;RefIndex < 8;RefIndex++)
				{
					cmboStore[RefIndex].EnableEventHandler = false;
				}
			}
			else if (GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
            {
				for (int RefIndex=0;RefIndex < 8;RefIndex++)
				{
					cmboStore[RefIndex].EnableEventHandler = false;
					cmboCustom[RefIndex].EnableEventHandler = false;
				}
			}
		}
		
		
		/// <summary>
		/// If validation fails the form stays open, with the bad price box already reset to "0" and
		/// focused.
		/// </summary>
		private void menuOk_Click(object sender, System.EventArgs e)
		{
			if (validateFields())
			{
				okForm();
			}

		}
		
		/// <summary>
		/// Validate all the textboxes in the form
		/// </summary>
		public bool validateFields()
		{
			// Only three-column mode has price input; the other mode skips straight to returning
			// true.
			if (GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
			{
                try
                {
                    // NumberStyles.Float with the current culture accepts signs, a decimal point
                    // and exponents but no group separators: "1e2" passes as 100, while "1,000"
                    // and "" throw and reach the catch.
                    double.Parse(this.textPrice1.Text, NumberStyles.Float);
                }
                catch (Exception)
                {
                    MessageBox.Show("Please enter valid Price.", "Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice1.Text = "0";
                    textPrice1.Focus();

                    return false;
                }
				
				// Parsing has already succeeded, so this second conversion only reads the value
				// for the sign check: -0.5 fails and 0 passes.
				if (Convert.ToDouble(this.textPrice1.Text) < 0.0)
				{
					MessageBox.Show("Price cannot be negative.", "Negative Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice1.Text = "0";
                    textPrice1.Focus();

                    return false;
				}

				
                // The same two checks repeat for boxes 2 to 8 in order, and the first box that
                // fails stops the method; unused rows hold "0", which passes both.
                try
                {
                    double.Parse(this.textPrice2.Text, NumberStyles.Float);
                }
                catch (Exception)
                {
                    MessageBox.Show("Please enter valid Price.", "Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice2.Text = "0";
                    textPrice2.Focus();

                    return false;
                }
				
				if (Convert.ToDouble(this.textPrice2.Text) < 0.0)
				{
					MessageBox.Show("Price cannot be negative.", "Negative Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice2.Text = "0";
                    textPrice2.Focus();

                    return false;
				}
				
                try
                {
                    double.Parse(this.textPrice3.Text, NumberStyles.Float);
                }
                catch (Exception)
                {
                    MessageBox.Show("Please enter valid Price.", "Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice3.Text = "0";
                    textPrice3.Focus();

                    return false;
                }
				
				if (Convert.ToDouble(this.textPrice3.Text) < 0.0)
				{
					MessageBox.Show("Price cannot be negative.", "Negative Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice3.Text = "0";
                    textPrice3.Focus();

                    return false;
				}
				
                try
                {
                    double.Parse(this.textPrice4.Text, NumberStyles.Float);
                }
                catch (Exception)
                {
                    MessageBox.Show("Please enter valid Price.", "Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice4.Text = "0";
                    textPrice4.Focus();

                    return false;
                }
				
				if (Convert.ToDouble(this.textPrice4.Text) < 0.0)
				{
					MessageBox.Show("Price cannot be negative.", "Negative Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice4.Text = "0";
                    textPrice4.Focus();

                    return false;
				}
				
                try
                {
                    double.Parse(this.textPrice5.Text, NumberStyles.Float);
                }
                catch (Exception)
                {
                    MessageBox.Show("Please enter valid Price.", "Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice5.Text = "0";
                    textPrice5.Focus();

                    return false;
                }
				
				if (Convert.ToDouble(this.textPrice5.Text) < 0.0)
				{
					MessageBox.Show("Price cannot be negative.", "Negative Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice5.Text = "0";
                    textPrice5.Focus();

                    return false;
				}
				
                try
                {
                    double.Parse(this.textPrice6.Text, NumberStyles.Float);
                }
                catch (Exception)
                {
                    MessageBox.Show("Please enter valid Price.", "Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice6.Text = "0";
                    textPrice6.Focus();

                    return false;
                }
				
				if (Convert.ToDouble(this.textPrice6.Text) < 0.0)
				{
					MessageBox.Show("Price cannot be negative.", "Negative Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice6.Text = "0";
                    textPrice6.Focus();

                    return false;
				}
				
                try
                {
                    double.Parse(this.textPrice7.Text, NumberStyles.Float);
                }
                catch (Exception)
                {
                    MessageBox.Show("Please enter valid Price.", "Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice7.Text = "0";
                    textPrice7.Focus();

                    return false;
                }
				
				if (Convert.ToDouble(this.textPrice7.Text) < 0.0)
				{
					MessageBox.Show("Price cannot be negative.", "Negative Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice7.Text = "0";
                    textPrice7.Focus();

                    return false;
				}
				
                try
                {
                    double.Parse(this.textPrice8.Text, NumberStyles.Float);
                }
                catch (Exception)
                {
                    MessageBox.Show("Please enter valid Price.", "Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice8.Text = "0";
                    textPrice8.Focus();

                    return false;
                }
				
				if (Convert.ToDouble(this.textPrice8.Text) < 0.0)
				{
					MessageBox.Show("Price cannot be negative.", "Negative Price",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.textPrice8.Text = "0";
                    textPrice8.Focus();

                    return false;
				}
			}

			// Reached in three-column mode only when all eight boxes parsed as non-negative
			// numbers.
			return true;
		}
		
		/// <summary>
		/// Counts the fields with values, stores the first one and closes the form
		/// </summary>
		public void okForm()
		{			
			// The count is rebuilt from the rows, not carried over from populateMultiple or the
			// clear handlers.
			isCancel = false;
			noOfFields = 0;
			bool isFirst = true;

			if (!GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
			{
				for (int x = 0; x < 8; x++)
				{
					if (cmboStore[x].SelectedValue != null && ((int)cmboStore[x].SelectedValue >= 1))
					{
						noOfFields++;
					}
				
					// This is checked after the increment, so the first row that makes noOfFields
					// 1 is captured; with rows 2 and 5 filled, SelectedStoreID comes from row 2
					// and noOfFields ends at 2.
					if (noOfFields == 1)
					{
						if (isFirst)
						{
							SelectedStoreID = (int)cmboStore[x].SelectedValue;
							
							isFirst = false;
						}
					}
				}
				
				// No filled row still reports one field with store 0, so nMultiple is never set
				// below 1.
				if (noOfFields == 0)
				{
					noOfFields = 1;
					SelectedStoreID = 0;
				}
			}
			else if (GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
			{
				for (int x = 0; x < 8; x++)
				{
					// Same filled-row test as getFirstItem and SaveMultiples, so all three agree
					// on which rows count.
					if ((cmboStore[x].SelectedValue != null && ((int)cmboStore[x].SelectedValue >= 1)) || (cmboCustom[x].SelectedValue != null && ((int)cmboCustom[x].SelectedValue >= 1)) || (!(textPrice[x].Text.Equals("")) && (!(textPrice[x].Text.Equals("0")))))
					{
						noOfFields++;
					}
				
					if (noOfFields == 1)
					{
						if (isFirst)
						{
							// Each of the first row's three parts falls back on its own: store to
							// 0, Custom2 ID to -1 and price to 0.0.
							if ((cmboStore[x].SelectedValue != null && ((int)cmboStore[x].SelectedValue >= 1)))
							{
								SelectedStoreID = (int)cmboStore[x].SelectedValue;
							}
							else
                            {
								SelectedStoreID = 0;
							}

                            if ((cmboCustom[x].SelectedValue != null && ((int)cmboCustom[x].SelectedValue >= 1)))
                            {
                                SelectedCustomID = (int)cmboCustom[x].SelectedValue;
                            }
                            else
                            {
                                SelectedCustomID = -1;
                            }

                            if (!(textPrice[x].Text.Equals("")))
                            {
                                // This price is not rounded, unlike the values that getFirstItem
                                // and SaveMultiples store on the item.
                                SelectedPrice = Convert.ToDouble(textPrice[x].Text);
                            }
                            else
                            {
                                SelectedPrice = 0.0;
                            }

							isFirst = false;
						}
					}
				}
				
				
				if (noOfFields == 0)
				{
					noOfFields = 1;
					SelectedStoreID = 0;
					SelectedCustomID = -1;
                    SelectedPrice = 0.0;
				}
			}
			
			// The item is updated before the parent redraws, so refreshView already sees the new
			// count.
			selectedItem.nMultiple = noOfFields;

			parent.refreshView();
						
			this.Close();
		}
		
		/// <summary>
		/// Clears the selected combobox
		/// </summary>
		private void menuClear_Click(object sender, System.EventArgs e)
		{
			// Clears only the row whose control reports Focused, then keeps noOfFields and the
			// Selected fields in step.
			isCancel = false;
			
			if (GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
			{
				for (int x = 0; x < 8; x++)
				{
					// Clearing any of a row's three controls clears the whole row. EDIT_ID (-1) is
					// below 1, so the row then counts as empty in the filled-row test.
					if (cmboStore[x].Focused)
					{
                        cmboStore[x].EnableEventHandler = false;
                        cmboCustom[x].EnableEventHandler = false;
                        cmboStore[x].SelectedValue = ComboBox.EDIT_ID;
                        cmboCustom[x].SelectedValue = ComboBox.EDIT_ID;
                        cmboStore[x].EnableEventHandler = true;
                        cmboCustom[x].EnableEventHandler = true;
                        textPrice[x].Text = "0";
                            
                        // The count is lowered once per cleared row and held at 0, so it cannot go
                        // negative.
                        if (noOfFields>0)
                        {
                            noOfFields--;
                        }
                    }
                    else if (cmboCustom[x].Focused)
                    {
                        cmboStore[x].EnableEventHandler = false;
                        cmboCustom[x].EnableEventHandler = false;
                        cmboStore[x].SelectedValue = ComboBox.EDIT_ID;
                        cmboCustom[x].SelectedValue = ComboBox.EDIT_ID;
                        cmboStore[x].EnableEventHandler = true;
                        cmboCustom[x].EnableEventHandler = true;
                        textPrice[x].Text = "0";
                            
                        if (noOfFields>0)
                        {
                            noOfFields--;
                        }
                    }
                    else if (textPrice[x].Focused)
                    {
                        cmboStore[x].EnableEventHandler = false;
                        cmboCustom[x].EnableEventHandler = false;
                        cmboStore[x].SelectedValue = ComboBox.EDIT_ID;
                        cmboCustom[x].SelectedValue = ComboBox.EDIT_ID;
                        cmboStore[x].EnableEventHandler = true;
                        cmboCustom[x].EnableEventHandler = true;
                        textPrice[x].Text = "0";
                            
                        if (noOfFields>0)
                        {
                            noOfFields--;
                        }
                    }
                }
				
				// When the count reaches 0, all three Selected fields go back to their
				// no-selection values.
				if (noOfFields == 0)
                {
					SelectedStoreID = 0;
					SelectedCustomID = -1;
                    SelectedPrice = 0.0;
				}
			}
			else
			{
				for (int x = 0; x < 8; x++)
				{
					// Single-column mode clears only the focused store combo, with its
					// EnableEventHandler flag off during the change.
					if (cmboStore[x].Focused)
					{
						cmboStore[x].EnableEventHandler = false;
						cmboStore[x].SelectedValue = ComboBox.EDIT_ID;
						cmboStore[x].EnableEventHandler = true;
							
						if (noOfFields>0)
						{
							noOfFields--;
						}
					}
				}
				
				// Only the store selection exists in this mode, so only SelectedStoreID is reset.
				if (noOfFields == 0)
				{
					SelectedStoreID = 0;
				}
			}
		}
		
		/// <summary>
		/// Clears all the selected comboboxes
		/// </summary>
		private void menuClearAll_Click(object sender, System.EventArgs e)
		{
			// Resets every row in the current mode to EDIT_ID, with its price set to "0" in
			// three-column mode.
			isCancel = false;

			if (GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
			{
				for (int x = 0; x < 8; x++)
				{
					cmboStore[x].EnableEventHandler = false;
                    cmboCustom[x].EnableEventHandler = false;
                    cmboStore[x].SelectedValue = ComboBox.EDIT_ID;
                    cmboCustom[x].SelectedValue = ComboBox.EDIT_ID;
                    cmboStore[x].EnableEventHandler = true;
                    cmboCustom[x].EnableEventHandler = true;
                    textPrice[x].Text = "0";
				}

				// Both branches set noOfFields and SelectedStoreID to 0; the single-column branch
				// also sets SelectedCustomID to -1 and SelectedPrice to 0.
				noOfFields = 0;
				SelectedStoreID = 0;
			}
			else
			{
				for (int x = 0; x < 8; x++)
				{
					cmboStore[x].EnableEventHandler = false;
					cmboStore[x].SelectedValue = ComboBox.EDIT_ID;
					cmboStore[x].EnableEventHandler = true;
				}

				noOfFields = 0;
				SelectedStoreID = 0;
				SelectedCustomID = -1;
				SelectedPrice = 0.0;
			}
		}

		/// <summary>
		/// Marks the form as cancelled and closes it without recounting rows, so nMultiple and the
		/// Selected fields keep their earlier values.
		/// </summary>
		private void menuCancel_Click(object sender, System.EventArgs e)
		{
			isCancel = true;
			parent.refreshView();
			this.Close();
		}

	}
}
