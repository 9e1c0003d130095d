using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace SplashShopper
{
	/// <summary>
	/// Form for entering a new item or editing an existing one.
	/// </summary>
	public class frmItemView : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuItem menuOk;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuNote;
		private System.Windows.Forms.MenuItem menuCancel;
		private Item item;
		private bool custom1Bool, custom2Bool;
		private int Custom1ID, Custom2ID;
		private TimerCombo cbStore;
		private TimerCombo cbCategory;
		private TimerCombo cbCustom1;
		private TimerCombo cbCustom2;
		private TimerCombo cbUnits;
		private SplashShopperDataBase sDB;
		private System.Windows.Forms.MenuItem menuMultiple;
		private bool multipleChanged;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuDelete;

		private System.Windows.Forms.Panel pnlItem;
		private System.Windows.Forms.Label lblMultiple1;
		private System.Windows.Forms.Label lblMultiple2;
		private System.Windows.Forms.CheckBox chbTax;
		private System.Windows.Forms.CheckBox chbDelete;
		private System.Windows.Forms.CheckBox chbCoupon;
		private System.Windows.Forms.TextBox txtprice;
		private System.Windows.Forms.TextBox txtQty;
		private System.Windows.Forms.Label lblPrice;
		private System.Windows.Forms.Label lblQty;
		private System.Windows.Forms.Label lblItem;
		private System.Windows.Forms.Label lblStore;
		private System.Windows.Forms.Label lblCategory;
		private System.Windows.Forms.Label lblCustom1;
		private System.Windows.Forms.Label lblCustom2;
		private System.Windows.Forms.TextBox txtItem;
		private System.Windows.Forms.Label lblMultiple3;
		private System.Windows.Forms.VScrollBar vScrollBar1;
		private bool loadFirst;
		private System.Windows.Forms.MenuItem menuTip;

		private frmMultiple frmMulti;

		/// <summary> 
		/// Builds the item form.
		/// </summary>
		/// <param name="item_">The item whose data is entered or edited</param>
		public frmItemView(Item item_)
		{
			sDB = GlobalSplashShopper.sDB;
			loadFirst = true;
			InitializeComponent();
			
			custom1Bool = custom2Bool = false;
			item = item_;

			this.setLabels();
			this.setCombo();
			this.addFormControls();
			this.setFormControls();
			
			this.txtItem.Focus();
			// These defaults are overwritten by setNames for an existing item.
			this.txtprice.Text = "0"; // Price value default
			this.txtQty.Text = "1"; // Qty value default
			
			if ( ! item.isNew )
			{
				// For an existing item, the multiple form is filled from the item's saved store
				// entries before setNames calls showLabels, which reads its count.
				frmMulti = new frmMultiple();
				frmMulti.fillList( item );
				this.setNames();
				this.menuDelete.Enabled = true;
			} /* if ( ! item.isNew ) */
			else
			{
				// Only new items take the list's default tax setting. Existing ones keep their
				// own.
				this.chbTax.Checked = sDB.ActiveList.MarkNewItemsAsTaxable;
				this.menuDelete.Enabled = false;
			} /* else if ( ! item.isNew ) */
			
			multipleChanged = false;
			this.txtItem.Refresh();
			this.txtItem.Update();
			// The edit starts only after setNames has loaded the item into the controls and any
			// missing custom values have been added to their lists.
			item.beginEdit();
		} /* public frmItemView ( Item item_ ) */
		
		// Methods needed for the view
		/// <summary>
		/// Some controls need to be added to the panel - they cannot be
		/// added to the form.
		/// </summary>

		private void addFormControls()
		{
			// The panel is scrolled by moving its Top, so every field must be inside it to move
			// with it.
			this.pnlItem.Controls.Add(this.lblPrice);
			this.pnlItem.Controls.Add(this.lblQty);
			this.pnlItem.Controls.Add(this.lblItem);
			this.pnlItem.Controls.Add(this.lblStore);
			this.pnlItem.Controls.Add(this.lblCategory);
			this.pnlItem.Controls.Add(this.lblCustom1);
			this.pnlItem.Controls.Add(this.lblCustom2);
			this.pnlItem.Controls.Add(this.txtItem);
			this.pnlItem.Controls.Add(this.cbStore);
			this.pnlItem.Controls.Add(this.cbCategory);
			this.pnlItem.Controls.Add(this.cbCustom1);
			this.pnlItem.Controls.Add(this.cbCustom2);
			this.pnlItem.Controls.Add(this.txtQty);
			this.pnlItem.Controls.Add(this.cbUnits);
			this.pnlItem.Controls.Add(this.txtprice);
			this.pnlItem.Controls.Add(this.chbTax);
			this.pnlItem.Controls.Add(this.chbCoupon);
			this.pnlItem.Controls.Add(this.chbDelete);
			this.pnlItem.Controls.Add(this.lblMultiple1);
			this.pnlItem.Controls.Add(this.lblMultiple2);
			this.pnlItem.Controls.Add(this.lblMultiple3);
			this.pnlItem.Controls.Add(this.vScrollBar1);
			this.cbStore.SelectedIndex = -1;
			this.cbCategory.SelectedIndex = -1;
			// Units start as unfiled rather than blank, unlike the other combos.
			this.cbUnits.SelectedValue = ComboBox.UNFILED_ID;
			this.cbCustom1.SelectedIndex = -1;
			this.cbCustom2.SelectedIndex = -1;
		} /* private void addFormControls() */

		private void setFormControls()
		{
			Rectangle workingArea;
			workingArea = Screen.PrimaryScreen.WorkingArea;
			System.Drawing.Size panelSize = this.pnlItem.Size;
			// The panel keeps its designer height and only takes the screen width.
			this.pnlItem.Size = new System.Drawing.Size( workingArea.Width, panelSize.Height);
			
			System.Drawing.Size size = this.lblItem.Size;
			// Labels span the screen width minus the scroll bar and a 10 pixel gap.
			this.lblItem.Size = new System.Drawing.Size( workingArea.Width - this.vScrollBar1.Width - 10, size.Height);
			this.lblStore.Size = this.lblItem.Size;
			this.lblCategory.Size = this.lblItem.Size;
			this.lblCustom1.Size = this.lblItem.Size;
			this.lblCustom2.Size = this.lblItem.Size;
			this.lblQty.Size = this.lblItem.Size;
			this.lblPrice.Size = this.lblItem.Size;
			size = this.txtQty.Size;
			// Quantity takes the left half of the screen. Units start 4 pixels right of the
			// middle, so both fit on one row.
			this.txtQty.Size = new System.Drawing.Size( workingArea.Width/2 - 10, size.Height);
			
			size = this.txtprice.Size;
			this.txtprice.Size = new System.Drawing.Size( workingArea.Width - this.vScrollBar1.Width - 7, size.Height);
			size = this.cbStore.Size;
			this.cbStore.Size = new System.Drawing.Size( workingArea.Width - this.vScrollBar1.Width - 7, size.Height);
			this.cbCategory.Size = new System.Drawing.Size( workingArea.Width - this.vScrollBar1.Width - 7, size.Height);
			this.cbCustom1.Size = new System.Drawing.Size( workingArea.Width - this.vScrollBar1.Width - 7, size.Height);
			this.cbCustom2.Size = new System.Drawing.Size( workingArea.Width - this.vScrollBar1.Width - 7, size.Height);			
			this.cbUnits.Size = new System.Drawing.Size( workingArea.Width/2 - this.vScrollBar1.Width - 7, size.Height);
			System.Drawing.Point cbUnitsLoc = this.cbUnits.Location;
			this.cbUnits.Location = new System.Drawing.Point( workingArea.Width/2 + 4, cbUnitsLoc.Y);

			size = this.lblMultiple1.Size;
			this.lblMultiple1.Size = new System.Drawing.Size( workingArea.Width - this.vScrollBar1.Width - 7, size.Height);
			this.lblMultiple2.Size = new System.Drawing.Size( workingArea.Width - this.vScrollBar1.Width - 7, size.Height);
			this.lblMultiple3.Size = new System.Drawing.Size( workingArea.Width - this.vScrollBar1.Width - 7, size.Height);
			System.Drawing.Point vScrollBar1Loc = this.vScrollBar1.Location;
			// The scroll bar is pinned to the right edge of the panel, which was just widened to
			// the screen width.
			this.vScrollBar1.Location = new System.Drawing.Point(this.pnlItem.Size.Width - this.vScrollBar1.Width, vScrollBar1Loc.Y);
			
			size = this.chbCoupon.Size;
			this.chbCoupon.Size = new System.Drawing.Size( workingArea.Width - this.vScrollBar1.Width - 7, size.Height);
			this.chbDelete.Size = this.chbCoupon.Size;
			this.chbTax.Size = this.chbCoupon.Size;			
		} /* private void setFormControls() */

		private void setLabels()
		{
			this.lblStore.Text = sDB.ActiveList.Store + ":";
			this.lblCustom1.Text = sDB.ActiveList.Custom1 + ":";
			this.lblCustom2.Text = sDB.ActiveList.Custom2 + ":";
		} /* private void setLabels() */

		private void setNames()
		{
			this.txtItem.Text = item.Name;
			this.cbStore.SelectedValue = item.StoreID;
			this.cbCategory.SelectedValue = item.CategoryID;
			this.cbCustom1.SelectedValue = sDB.Custom1s.getID(item.Custom1);
			// A custom value the list does not know gives an ID of -1. A non-blank one is added to
			// the list so the combo can show it. Its ID is kept so customCheck can remove it again
			// on cancel.
			if ( ( this.cbCustom1.SelectedValue != null ) &&
			     ( (int)this.cbCustom1.SelectedValue == -1) && 
			     ! item.Custom1.Trim().Equals( "" ) )	
			{ 
				Custom1ID = sDB.Custom1s.add(item.Custom1); 
				this.cbCustom1.SelectedValue = Custom1ID; 
				custom1Bool = true; 
			} 
			else if(this.cbCustom1.SelectedValue == null || (int)this.cbCustom1.SelectedValue<0)
			{ 
				// A missing or negative ID here means a blank value. Index -1 leaves the combo empty.
				this.cbCustom1.SelectedIndex = -1;  //-1 will not display.
			}

			// Custom 2 follows the same rule as custom 1.
			this.cbCustom2.SelectedValue = sDB.Custom2s.getID(item.Custom2);
			if ( ( this.cbCustom2.SelectedValue != null ) && 
			     ( ((int)this.cbCustom2.SelectedValue) == -1 ) && 
			     !item.Custom2.Trim().Equals(""))
				
			{ 
				Custom2ID = sDB.Custom2s.add(item.Custom2); 
				this.cbCustom2.SelectedValue = Custom2ID; 
				custom2Bool = true; 
			}
			else if (this.cbCustom2.SelectedValue == null || (int)this.cbCustom2.SelectedValue<0)
			{ 
				this.cbCustom2.SelectedIndex = -1; 
			}
			this.cbUnits.SelectedValue = item.UnitID;

			this.txtQty.Text = item.Qty.ToString();
			this.txtprice.Text = item.Price.ToString();
			this.chbCoupon.Checked = item.IsCoupon;
			this.chbDelete.Checked = item.AutoDelete;
			this.chbTax.Checked = item.ApplyTax;
			this.showLabels();
		} /* private void setNames() */

		//Initiate Combo Boxes
		private void setCombo()
		{
			cbStore = new TimerCombo(false,true,true,true,false,GlobalSplashShopper.sDB.ActiveList.Store, sDB.Stores, GlobalSplashShopper.maxStoreLen);
			cbStore.Size = new Size( 161, 24 );
			cbStore.Location = new Point( 3, 77 );
			
			cbCategory = new TimerCombo(false,true,false,true,false,"Category",sDB.Categories, GlobalSplashShopper.maxCategoryLen);
			cbCategory.Size = new Size( 161, 24 );
			cbCategory.Location = new Point( 3, 129 );
			
			cbCustom1 = new TimerCombo(false,true,false,false,false,GlobalSplashShopper.sDB.ActiveList.Custom1, sDB.Custom1s, GlobalSplashShopper.maxCustomLen);
			cbCustom1.Size = new Size( 161, 24 );
			cbCustom1.Location = new Point( 3, 181 );
						
			cbCustom2 = new TimerCombo(false,true,false,false,false,GlobalSplashShopper.sDB.ActiveList.Custom2, sDB.Custom2s, GlobalSplashShopper.maxCustomLen);
			cbCustom2.Size = new Size( 161, 24 );
			cbCustom2.Location = new Point( 3, 233 );
			
			cbUnits = new TimerCombo(false,true,false,true,false,"Units",sDB.Units, GlobalSplashShopper.maxUnitLen);
			cbUnits.Size = new Size( 82, 24 );
			cbUnits.Location = new Point( 82, 285 );

			// Focus on store or category scrolls to the top. Focus on the custom and unit combos
			// scrolls to the middle.
			cbStore.GotFocus += new System.EventHandler(this.txtItem_GotFocus_1);
			cbCategory.GotFocus += new System.EventHandler(this.txtItem_GotFocus_1);
			cbCustom1.GotFocus += new System.EventHandler(this.txtQty_GotFocus_1);
			cbCustom2.GotFocus += new System.EventHandler(this.txtQty_GotFocus_1);
			cbUnits.GotFocus += new System.EventHandler(this.txtQty_GotFocus_1);
			cbStore.CallMultForm += new System.EventHandler(this.cbStore_CallMultForm);
		} /* private void setCombo() */

		private void cbStore_CallMultForm(object sender, EventArgs e)
		{
			// The multiple form is created on first request and reused afterwards, so its list
			// survives between openings.
			if (frmMulti == null)
			{
				frmMulti = new frmMultiple();
			}
			frmMulti.ShowDialog();
			this.showLabels();
		}
		private void Multiples_viewChanged( View view, DataRowView dataRowView, ListChangedEventArgs e )
		{ 
			multipleChanged = true;
		}
		
		private void showLabels()
		{
			if ( ! item.isNew )
			{
				
				
				// More than one store entry replaces store (and custom 2 and price, when tracked
				// per store) with "-Multiple-" labels. None resets the store to unfiled. Exactly
				// one fills the fields from that entry.
				if ( frmMulti.listViewcount() > 1 )
				{
					this.implementLabels();
				} /* if ( frmMulti.listView.Items.Count > 1 ) */
				else if ( frmMulti.listViewcount() == 0 )
				{
					this.hideLabels();
					this.setComboIndex();
				} /* else if( frmMulti.listView.Items.Count == 0 ) */
				else
				{
					this.hideLabels();
				} /* else */
			} /* if ( ! item.isNew ) */
			else
			{ /* if ( ! item.isNew ) */
				// For a new item frmMulti stays null until the store combo asks for the multiple
				// form, so there is nothing to show before that.
				if ( frmMulti != null )
				{ /* if ( this.frmMulti != null ) */
					if ( frmMulti.listViewcount() > 1)
					{
						this.implementLabels();
					} /* if ( frmMulti.listView.Items.Count > 1 ) */
					else if ( frmMulti.listViewcount() == 0)
					{ /* else ( frmMulti.listView.Items.Count == 0 )*/
						this.hideLabels();
						this.setComboIndex();
					} /* else ( frmMulti.listView.Items.Count == 0 )*/
					else
					{
						this.hideLabels();
					} /* else */
				} /* if ( this.frmMulti != null ) */
			} /* else */
		} /* private void showLabels() */

		private void setComboIndex()
		{
			// With no store entries left, the store goes back to unfiled. When prices are tracked
			// per store, custom 2 and price are cleared too, since they belong to a store entry.
			this.cbStore.SelectedValue = ComboBox.UNFILED_ID;
			if ( sDB.ActiveList.TrackPerStorePrices )
			{
				this.cbCustom2.SelectedIndex = -1;
				this.txtprice.Text = "" + 0;
			} /* if ( sDB.ActiveList.TrackPerStorePrices ) */
		} /* private void setComboIndex() */

		
		private void implementLabels()
		{
			this.lblMultiple1.Visible = true;
			this.cbStore.Visible = false;
			// Custom 2 and price are hidden only when prices are tracked per store. Otherwise they
			// stay editable beside the "-Multiple-" store label.
			if ( sDB.ActiveList.TrackPerStorePrices )
			{ /* if( sDB.ActiveList.TrackPerStorePrices ) */
				this.lblMultiple2.Visible = true;
				this.cbCustom2.Visible = false;
				this.lblMultiple3.Visible = true;
				this.txtprice.Visible = false;
			} /* if( sDB.ActiveList.TrackPerStorePrices ) */
			this.menuMultiple.Enabled = true;
		} /* private void implementLabels() */

		private void hideLabels()
		{ /* private void hideLabels() { */
			this.lblMultiple2.Visible = false;
			this.lblMultiple3.Visible = false;
			this.lblMultiple1.Visible = false;

			this.cbStore.Visible = true;
			this.cbCustom2.Visible = true;
			this.txtprice.Visible = true;
			this.menuMultiple.Enabled = false;
			
			// A single remaining entry is copied into the visible fields. Sub-item 3 holds the
			// store ID, 1 the custom 2 text and 2 the price.
			if ( frmMulti.listViewcount() == 1 )
			{ /* if ( frmMulti.listView.Items.Count == 1 ) */
				ListViewItem defaultItem = frmMulti.getDefaultMultiple();
				// Convert.ToInt32 throws if sub-item 3 is not an integer.
				this.cbStore.SelectedValue = System.Convert.ToInt32( defaultItem.SubItems[3].Text);
				if( sDB.ActiveList.TrackPerStorePrices )
				{
					this.cbCustom2.Text = defaultItem.SubItems[1].Text;
					this.txtprice.Text = defaultItem.SubItems[2].Text;
				} /* if( sDB.ActiveList.TrackPerStorePrices ) */
			} /* if ( frmMulti.listView.Items.Count == 1 ) */
		} /* private void hideLabels() */
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary> 
		protected override void Dispose( bool disposing )
		{
			if ( disposing && frmMulti != null )
				frmMulti.Dispose();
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
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuTip = new System.Windows.Forms.MenuItem();
			this.menuNote = new System.Windows.Forms.MenuItem();
			this.menuDelete = new System.Windows.Forms.MenuItem();
			this.menuMultiple = new System.Windows.Forms.MenuItem();
			this.menuCancel = new System.Windows.Forms.MenuItem();
			this.pnlItem = new System.Windows.Forms.Panel();
			this.lblPrice = new System.Windows.Forms.Label();
			this.lblQty = new System.Windows.Forms.Label();
			this.lblItem = new System.Windows.Forms.Label();
			this.lblStore = new System.Windows.Forms.Label();
			this.lblCategory = new System.Windows.Forms.Label();
			this.lblCustom1 = new System.Windows.Forms.Label();
			this.lblCustom2 = new System.Windows.Forms.Label();
			this.txtItem = new System.Windows.Forms.TextBox();
			this.txtQty = new System.Windows.Forms.TextBox();
			this.txtprice = new System.Windows.Forms.TextBox();
			this.chbTax = new System.Windows.Forms.CheckBox();
			this.chbCoupon = new System.Windows.Forms.CheckBox();
			this.chbDelete = new System.Windows.Forms.CheckBox();
			this.lblMultiple1 = new System.Windows.Forms.Label();
			this.lblMultiple2 = new System.Windows.Forms.Label();
			this.lblMultiple3 = new System.Windows.Forms.Label();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuOk);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuOk
			// 
			this.menuOk.Text = "Ok";
			this.menuOk.Click += new System.EventHandler(this.menuOk_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.menuTip);
			this.menuItem2.MenuItems.Add(this.menuNote);
			this.menuItem2.MenuItems.Add(this.menuDelete);
			this.menuItem2.MenuItems.Add(this.menuMultiple);
			this.menuItem2.MenuItems.Add(this.menuCancel);
			this.menuItem2.Text = "Options";
			// 
			// menuTip
			// 
			this.menuTip.Text = "Tip";
			this.menuTip.Click += new System.EventHandler(this.menuTip_Click);
			// 
			// menuNote
			// 
			this.menuNote.Text = "Notes";
			this.menuNote.Click += new System.EventHandler(this.menuNote_Click);
			// 
			// menuDelete
			// 
			this.menuDelete.Text = "Delete";
			this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
			// 
			// menuMultiple
			// 
			this.menuMultiple.Enabled = false;
			this.menuMultiple.Text = "Multiple";
			this.menuMultiple.Click += new System.EventHandler(this.menuMultiple_Click);
			// 
			// menuCancel
			// 
			this.menuCancel.Text = "Cancel";
			this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);
			// 
			// pnlItem
			// 
			this.pnlItem.Location = new System.Drawing.Point(0, 0);
			this.pnlItem.Size = new System.Drawing.Size(176, 541);
			// 
			// lblPrice
			// 
			this.lblPrice.Location = new System.Drawing.Point(3, 312);
			this.lblPrice.Size = new System.Drawing.Size(67, 22);
			this.lblPrice.Text = "Price:";
			// 
			// lblQty
			// 
			this.lblQty.Location = new System.Drawing.Point(3, 260);
			this.lblQty.Size = new System.Drawing.Size(67, 22);
			this.lblQty.Text = "Qty:";
			// 
			// lblItem
			// 
			this.lblItem.Location = new System.Drawing.Point(3, 3);
			this.lblItem.Size = new System.Drawing.Size(73, 22);
			this.lblItem.Text = "Item:";
			// 
			// lblStore
			// 
			this.lblStore.Location = new System.Drawing.Point(3, 55);
			this.lblStore.Size = new System.Drawing.Size(73, 22);
			this.lblStore.Text = "Store:";
			// 
			// lblCategory
			// 
			this.lblCategory.Location = new System.Drawing.Point(3, 104);
			this.lblCategory.Size = new System.Drawing.Size(73, 22);
			this.lblCategory.Text = "Category:";
			// 
			// lblCustom1
			// 
			this.lblCustom1.Location = new System.Drawing.Point(3, 156);
			this.lblCustom1.Size = new System.Drawing.Size(73, 22);
			this.lblCustom1.Text = "Custom1:";
			// 
			// lblCustom2
			// 
			this.lblCustom2.Location = new System.Drawing.Point(3, 208);
			this.lblCustom2.Size = new System.Drawing.Size(73, 22);
			this.lblCustom2.Text = "Custom 2:";
			// 
			// txtItem
			// 
			this.txtItem.Location = new System.Drawing.Point(3, 28);
			this.txtItem.MaxLength = 64;
			this.txtItem.Size = new System.Drawing.Size(161, 24);
			this.txtItem.GotFocus += new System.EventHandler(this.txtItem_GotFocus_1);
			// 
			// txtQty
			// 
			this.txtQty.Location = new System.Drawing.Point(3, 285);
			this.txtQty.MaxLength = 11;
			this.txtQty.Size = new System.Drawing.Size(73, 24);
			this.txtQty.GotFocus += new System.EventHandler(this.txtQty_GotFocus_1);
			this.txtQty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtQty_KeyPress);
			// 
			// txtprice
			// 
			this.txtprice.Location = new System.Drawing.Point(3, 337);
			this.txtprice.MaxLength = 11;
			this.txtprice.Size = new System.Drawing.Size(161, 24);
			this.txtprice.GotFocus += new System.EventHandler(this.txtprice_GotFocus);
			this.txtprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtprice_KeyPress);
			// 
			// chbTax
			// 
			this.chbTax.Font = new System.Drawing.Font("Nina", 11F, System.Drawing.FontStyle.Bold);
			this.chbTax.Location = new System.Drawing.Point(3, 367);
			this.chbTax.Size = new System.Drawing.Size(161, 22);
			this.chbTax.Text = "Tax";
			this.chbTax.GotFocus += new System.EventHandler(this.txtprice_GotFocus);
			// 
			// chbCoupon
			// 
			this.chbCoupon.Font = new System.Drawing.Font("Nina", 11F, System.Drawing.FontStyle.Bold);
			this.chbCoupon.Location = new System.Drawing.Point(3, 395);
			this.chbCoupon.Size = new System.Drawing.Size(164, 22);
			this.chbCoupon.Text = "Coupon";
			this.chbCoupon.GotFocus += new System.EventHandler(this.txtprice_GotFocus);
			// 
			// chbDelete
			// 
			this.chbDelete.Font = new System.Drawing.Font("Nina", 11F, System.Drawing.FontStyle.Bold);
			this.chbDelete.Location = new System.Drawing.Point(3, 423);
			this.chbDelete.Size = new System.Drawing.Size(161, 22);
			this.chbDelete.Text = "Auto-Delete";
			this.chbDelete.GotFocus += new System.EventHandler(this.txtprice_GotFocus);
			// 
			// lblMultiple1
			// 
			this.lblMultiple1.BackColor = System.Drawing.SystemColors.Control;
			this.lblMultiple1.Location = new System.Drawing.Point(3, 77);
			this.lblMultiple1.Size = new System.Drawing.Size(156, 22);
			this.lblMultiple1.Text = "-Multiple-";
			this.lblMultiple1.Visible = false;
			// 
			// lblMultiple2
			// 
			this.lblMultiple2.BackColor = System.Drawing.SystemColors.Control;
			this.lblMultiple2.Location = new System.Drawing.Point(3, 230);
			this.lblMultiple2.Size = new System.Drawing.Size(161, 22);
			this.lblMultiple2.Text = "-Multiple-";
			this.lblMultiple2.Visible = false;
			// 
			// lblMultiple3
			// 
			this.lblMultiple3.BackColor = System.Drawing.SystemColors.Control;
			this.lblMultiple3.Location = new System.Drawing.Point(3, 337);
			this.lblMultiple3.Size = new System.Drawing.Size(161, 27);
			this.lblMultiple3.Text = "-Multiple-";
			this.lblMultiple3.Visible = false;
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Location = new System.Drawing.Point(166, 0);
			this.vScrollBar1.Size = new System.Drawing.Size(11, 538);
			//
			//frmItemView
			//

			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.pnlItem);
			this.Menu = this.mainMenu1;
			this.Text = "Item Details";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Deactivate += new System.EventHandler(this.frmItemView_Deactivate);
			this.Closed += new System.EventHandler(this.frmItemView_Closed);
			this.Activated += new System.EventHandler(this.frmItemView_Activated);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmItemView_KeyDown);
			this.Load += new System.EventHandler(this.frmItemView_Load);

		} /* private void InitializeComponent() */
		#endregion
		
		/// <summary>
		/// This creates a modal dialog box for the notes of this item.
		/// </summary>
		private void menuNote_Click( object sender, EventArgs e )
		{
			frmNote noteFrm = new frmNote( item );
			DialogResult result = noteFrm.ShowDialog();
			if ( result == DialogResult.Cancel )
			{ /* if ( result == DialogResult.Cancel ) */
				noteFrm.Close();
			} /* if ( result == DialogResult.Cancel ) */
			noteFrm.Dispose();
		} /* private void menuNote_Click( object sender, EventArgs e ) */

		/// <summary>
		/// Cancel the changes to this item: get rid of any custom values
		/// that were added for it and close the form.
		/// </summary>
		private void menuCancel_Click(object sender, EventArgs e)
		{
			this.customCheck();
			// Abort, rather than Cancel, is returned when the form is cancelled or the item is
			// deleted.
			this.DialogResult = DialogResult.Abort;
			this.Close();
		} /* private void menuCancel_Click(object sender, EventArgs e) */

		/// <summary>
		/// If they hit cancel, remove the custom values that were
		/// added while this screen was open.
		/// </summary>
		public void customCheck()
		{
			// Only values added in setNames are removed. The flags are cleared after a successful
			// save.
			if( custom1Bool )
			{
				sDB.Custom1s.delete(Custom1ID);
			} /* if( custom1Bool ) */
			if( custom2Bool )
			{
				sDB.Custom2s.delete(Custom2ID);
			} /* if( custom2Bool ) */
		} /* public void customCheck() */

		/// <summary>
		/// Check the contents of the Price, and Quantity and Itm name box,
		/// with the idea that someone might stike ok prematurely, and we
		/// should tell them nicely how to proceed.
		/// </summary>
		public bool validateFields()
		{
			// An empty or all-blank name is refused.
			if ( txtItem.Text.Trim( ).CompareTo("") == 0 )
			{
				MessageBox.Show("You must provide a name for this item.", "Need Name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			} /* ( txtItem.Text.Trim( ).CompareTo("") == 0 ) */
			double qty, price;

			try
			{
				// Quantity is rounded to two decimals with banker's rounding: "1.239" becomes
				// 1.24, "2.345" becomes 2.34. Empty or non-numeric text throws and ends validation
				// with a message.
				qty = Convert.ToDouble( decimal.Round( Convert.ToDecimal(txtQty.Text), 2) );
			} /* try */
			catch(System.Exception)
			{
				MessageBox.Show("Please enter valid Quantity.", "Quantity", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			} /* catch(System.Exception) */
			try
			{
				price = Convert.ToDouble( decimal.Round( Convert.ToDecimal(txtprice.Text), 2) );
			} /* try */
			catch(System.Exception)
			{
				MessageBox.Show("Please enter valid Price.", "Price", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			} /* catch(System.Exception) */

			// 21474836.47 is Int32.MaxValue (2147483647) divided by 100, so any quantity or price
			// above it is refused here.
			if ( qty > 21474836.47 ) 
			{
				MessageBox.Show("The entered quantity is too large.", "Edit Item", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			} /* if ( qty > 21474836.47 ) */
			if ( price > 21474836.47 ) 
			{
				MessageBox.Show("The entered price is too large.", "Edit Item", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			} /* if ( price > 21474836.47 ) */

			try
			{
				// This second parse is stricter than Convert.ToDecimal above. Thousands separators
				// are not allowed, so "1,000" passes the first check and fails here. On failure
				// the field is reset to the item's stored price.
				double.Parse(txtprice.Text.Trim(),System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowDecimalPoint);
			} /* try */
			catch(System.Exception)
			{
				MessageBox.Show("Please enter valid Price.", "Price", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				txtprice.Text = item.Price.ToString();
				return false;
			} /* catch(System.Exception) */

			try
			{
				// This uses the same strict parse as for price. On failure the field goes back to
				// the item's stored quantity.
				double.Parse(txtQty.Text.Trim(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowDecimalPoint);
			} /* try */
			catch(System.Exception)
			{
				MessageBox.Show("Please enter valid Quantity.", "Quantity", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				txtQty.Text = item.Qty.ToString();
				return false;
			} /* catch(System.Exception) */
			
			return true;
		} /* public bool validateFields() */

		/// <summary>
		/// If the fields are valid, write the form values into the item
		/// and its multiples, then close the form.
		/// </summary>
		private void menuOk_Click(object sender, EventArgs e)
		{
			decimal qty, price;
			if (this.validateFields())
			{
				item.Name = this.txtItem.Text;
				// A store counts as chosen if a row is selected or the value is a positive ID.
				// Otherwise the item is filed as unfiled.
				if ( (this.cbStore.SelectedIndex != -1) || ((this.cbStore.SelectedValue != null) && ((int)this.cbStore.SelectedValue > 0) ) )
				{
					item.StoreID = (int)this.cbStore.SelectedValue;
				} /* if ( (this.cbStore.SelectedIndex != -1)) || ((this.cbStore.SelectedValue == null) && ((int)this.cbStore.SelectedValue > 0) ) ) */
				else
				{
					item.StoreID = ComboBox.UNFILED_ID;
				}
				// Category follows the same rule as store.
				if ( (this.cbCategory.SelectedIndex != -1) || ((this.cbCategory.SelectedValue != null) && ((int)this.cbCategory.SelectedValue > 0) ) )
				{
					item.CategoryID = (int)this.cbCategory.SelectedValue;
				} /* if ( ( (this.cbCategory.SelectedIndex != -1) ) ||  ((this.cbCategory.SelectedValue != null) && ((int)this.cbCategory.SelectedValue > 0) )  */
				else
				{
					item.CategoryID = ComboBox.UNFILED_ID;
				}

				// The names are looked up again from the IDs just stored, so name and ID always
				// agree.
				item.Category = sDB.Categories.getName(item.CategoryID);
				item.Store = sDB.Stores.getName(item.StoreID);
				item.Custom1 = cbCustom1.Text;
				item.Custom2 = cbCustom2.Text;

				if ( txtQty.Text.CompareTo("") == 0 ) 
				{
					// Empty quantity falls back to 1, and a failed conversion does too.
					item.Qty = 1;
				} /* if ( txtQty.Text.CompareTo("") == 0 ) */
				else
				{
					try
					{
						qty = decimal.Round( System.Convert.ToDecimal(txtQty.Text), 2);
						item.Qty = System.Convert.ToDouble( qty );
					} /* try */
					catch(Exception)
					{
						item.Qty = 1;
					} /* catch(Exception) */
				} /* else */

				// Only -1 or no value means no unit. Any other ID, including UNFILED_ID, is stored
				// as is.
				if ( ( cbUnits.SelectedValue != null ) && ( ((int)cbUnits.SelectedValue ) != -1 ) )
				{
					item.UnitID = (int)this.cbUnits.SelectedValue;
				} /* if ( ( cbUnits.SelectedValue != null ) && ( ((int)cbUnits.SelectedValue ) != -1 ) ) */
				else
				{
					item.UnitID = ComboBox.UNFILED_ID;
				} 
				item.Unit = sDB.Units.getName(item.UnitID);

				item.ApplyTax = chbTax.Checked;
				item.AutoDelete = chbDelete.Checked;
				item.IsCoupon = chbCoupon.Checked;
				// Saving always clears the completed mark.
				item.Completed = false;

				// New items are always marked as needed. Edited ones are marked only when the list
				// asks for it.
				if (sDB.ActiveList.MarkEditedItemsAsNeeded || item.isNew)
				{
					item.Needed = true;
				}
				if ( txtprice.Text.CompareTo("") == 0 )
				{
					// Empty or unconvertible price falls back to 0.
					item.Price = 0;
				} /* if ( txtprice.Text.CompareTo("") == 0 ) */
				else
				{
					try
					{
						price = decimal.Round( System.Convert.ToDecimal(txtprice.Text), 2);
						item.Price = System.Convert.ToDouble( price );
					} /* try */
					catch(Exception)
					{
						item.Price = 0;
					} /* catch(Exception) */
				} /*else*/

				if(chbTax.Checked)
				{
					// The list's current tax rate is copied into the item. Unchecked tax stores 0.
					item.Tax = sDB.ActiveList.Tax;
				} /* if(chbTax.Checked) */
				else
				{
					item.Tax = 0;
				} /* esle */
				// The form's custom 2 and price are captured here, before setMults can overwrite
				// item.Custom2 and item.Price with the default multiple's values. The saved
				// multiples receive these form values.
				string cust2 = item.Custom2;
				double cost = item.Price;
				if (frmMulti == null || frmMulti.listViewcount() <= 1)
				{
					// With at most one store entry, the item is collapsed to exactly one multiple
					// holding the chosen store, custom 2 and price.
					int id = item.StoreID;
					item.nMultiple = 1;
					// The item's edit ends before its multiples are rewritten, in both branches.
					item.endEdit();
					this.setMultiples(id, cust2, cost);
				} /* if ( frmMulti == null || frmMulti.listView.Items.Count <= 1 ) */
				else
				{
					// With several store entries, the item's store (and custom 2 and price, when
					// prices are tracked per store) come from the default multiple. The count
					// written to nMultiple matches the list.
					this.setMults();
					item.nMultiple = frmMulti.listViewcount();
					item.endEdit();
					frmMulti.save( item, cust2, cost );
				} /* else */
				// The flags are cleared so the custom values added in setNames stay in their lists
				// once the item is saved.
				custom1Bool = custom2Bool = false;
				this.Close();
			} /* if ( this.validateFields() ) */
		} /* private void menuOk_Click( object sender, EventArgs e ) */

		/// <summary>
		/// Set the value of the Multiples Store, Custom, and Price fields
		/// from the values in the frmMultiples list items.
		/// </summary>
		private void setMults()
		{
			ListViewItem item_ = frmMulti.getDefaultMultiple();
			// The columns are the same as in hideLabels: 3 store ID, 1 custom 2, 2 price.
			item.StoreID = System.Convert.ToInt32(item_.SubItems[3].Text);
			item.Store = sDB.Stores.getName(item.StoreID);
			if( sDB.ActiveList.TrackPerStorePrices )
			{
				item.Custom2 = item_.SubItems[1].Text;
				// The price text must convert to double, or this throws during save.
				item.Price = System.Convert.ToDouble(item_.SubItems[2].Text);
			} /* if( sDB.ActiveList.TrackPerStorePrices ) */
		} /* private void setMults() */

		/// <summary>
		/// Delete all multiples of the item and add back a single one
		/// with the given store, custom value and price.
		/// </summary>
		private void setMultiples(int id, string cust2, double price)
		{
			Multiple mult;
			// Each delete removes the first entry, so index 0 is read until the collection is
			// empty. After this loop the count is 0 and the add branch always runs.
			while (item.Multiples.count > 0)
			{
				mult = item.Multiples.getItem(0);
				mult.delete();
			} /* while (item.Multiples.count > 0) */
			if (item.Multiples.count == 0)
			{
				mult = item.Multiples.add();
			} /* if (item.Multiples.count == 0) */
			else
			{
				mult = item.Multiples.getItem(0);
			} /* else */
			
			mult.beginEdit();
			mult.StoreID = id;
			mult.Custom2 = cust2;
			mult.Price = price;
			mult.endEdit();
		} /* private void setMultiples(int id, string cust2, double price) */

		#region Edit Line Focus Shifting
		/// <summary>
		/// Scroll the panel so the custom and quantity fields are showing.
		/// </summary>
		private void txtQty_GotFocus_1(object sender, EventArgs e)
		{
			// The panel is reset to 0 and then moved up by the custom 1 label's offset, so that
			// label sits at the top of the view. The scroll bar is set to the middle of its range
			// to match.
			if ( ( this.pnlItem.Top + System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height ) != 0 )
			{
				this.pnlItem.Top = 0;
				this.pnlItem.Top = -(this.lblCustom1.Location.Y);
				this.vScrollBar1.Value = (this.vScrollBar1.Maximum) / 2;
			}
		} /* private void txtQty_GotFocus_1(object sender, EventArgs e) */

		/// <summary>
		/// Scroll the panel so the price field and the check boxes are showing.
		/// </summary>
		private void txtprice_GotFocus(object sender, EventArgs e)
		{

			if ( ( this.pnlItem.Top + 2 * System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height ) != 0 )
			{
				//Price is GettinFocus off the screen
				this.pnlItem.Top = 0;
				// Moving the panel up by the price label's offset brings price and the three check
				// boxes into view. The scroll bar is set to its end.
				this.pnlItem.Top = -(this.lblPrice.Location.Y);
				this.vScrollBar1.Value = this.vScrollBar1.Maximum;
				//Update screen so location of scroll bar is known
				this.txtItem.Refresh();
				this.txtItem.Update();
			}
		} /* private void txtprice_GotFocus(object sender, EventArgs e) */
		
		private void txtItem_GotFocus_1(object sender, EventArgs e)
		{
			// Focus on the top fields scrolls back only if the panel was moved.
			if( this.pnlItem.Top != 0 )
			{
				//lblItem is showing
				this.pnlItem.Top = 0;
				this.vScrollBar1.Value = this.vScrollBar1.Minimum;
			}
		} /* private void txtItem_GotFocus_1(object sender, EventArgs e) */

		#endregion

		private void menuMultiple_Click( object sender, EventArgs e )
		{
			DialogResult result = frmMulti.ShowDialog();
			if ( result == DialogResult.Cancel )
			{
				frmMulti.Close();
			} 
			this.showLabels();
			
		} /* private void menuMultiple_Click( object sender, EventArgs e ) */

		/// <summary>
		/// <para>When multiple windows are open, the event handler calls ignore when
		/// they shouldn't. Explicitly put these calls in to start handling events</para>
		/// </summary>
		private void frmItemView_Activated(object sender, EventArgs e)
		{
			// Activated can fire before Load. Event handling is turned back on here only after
			// Load has set it up once.
			if (!loadFirst)
			{
				cbStore.EnableEventHandler = true;
				cbCategory.EnableEventHandler = true;
				cbStore.EnableEventHandler = true;
				cbCustom1.EnableEventHandler = true;
				cbCustom2.EnableEventHandler = true;
				cbUnits.EnableEventHandler = true;

				
			}
		} 
	
		/// <summary>
		/// <para>When multiple windows are open, the event handler calls ignore when
		/// they shouldn't. Explicitly put these statements in to avoid handling events when
		/// they shouldn't</para>
		/// </summary>
		private void frmItemView_Deactivate(object sender, EventArgs e)
		{
			// Combo events are turned off while another window is in front, and turned back on in
			// Activated.
			cbCategory.EnableEventHandler = false;
			cbStore.EnableEventHandler = false;
			cbCustom1.EnableEventHandler = false;
			cbCustom2.EnableEventHandler = false;
			cbUnits.EnableEventHandler = false;
			

		}
		
		/// <summary>
		/// Commit to handling events once load is done - things are 
		/// already set up by now.
		/// </summary>
		private void frmItemView_Load(object sender, EventArgs e)
		{

			cbCategory.EnableEventHandler = true;
			cbStore.EnableEventHandler =true;
			cbCustom1.EnableEventHandler = true;
			cbCustom2.EnableEventHandler = true;
			cbUnits.EnableEventHandler = true;
			// From here on every later activation re-enables the combo events.
			loadFirst = false;
			Size size = this.txtItem.Size;
			// The width is set here to the screen width minus the scroll bar and a 7 pixel margin.
			// The height is fixed at 24.
			this.txtItem.Size = new Size( Screen.PrimaryScreen.WorkingArea.Width - this.vScrollBar1.Width - 7, 24);
			
		} /* private void frmItemView_Load(object sender, EventArgs e) */
		/// <summary>
		/// Ask if the user really wants to delete the Item.
		/// </summary>
		private void menuDelete_Click(object sender, System.EventArgs e)
		{
			DialogResult result = MessageBox.Show("Are you sure you want to delete this item", "Item Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			if (result == DialogResult.Yes)
			{
				item.delete();
				// After a delete, the cancel path runs so custom values added for this item are
				// removed and the form closes with Abort.
				this.menuCancel_Click(sender,e);
			} /* if (result == DialogResult.Yes) */
		} /* private void menuDelete_Click(object sender, System.EventArgs e) */

		/// <summary>
		/// Accept only digits, backspace and a single decimal point
		/// in the price field.
		/// </summary>
		private void txtprice_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool isDecimal = false;
			int dotIndex = this.txtprice.Text.IndexOf('.');
			if(dotIndex >= 0)
			{
				isDecimal = true;
			} /* if(dotIndex >= 0) */

			// Character code 8 is backspace. Any other non-digit is dropped unless it is the first
			// '.' in the field, so a second point is refused.
			if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 8)
			{
				if(!(e.KeyChar == '.' && !isDecimal))
				{
					e.Handled = true;	
				} /* if(!(e.KeyChar == '.' && !isDecimal)) */
			} /* if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 8) */
		} /* private void txtprice_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) */

		/// <summary>
		/// Accept only digits, backspace and a single decimal point
		/// in the quantity field.
		/// </summary>
		private void txtQty_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool isDecimal = false;

			if( this.txtQty.Text.IndexOf('.') >= 0)
			{
				isDecimal = true;
			} /* if( this.txtQty.Text.IndexOf('.') >= 0) */
			
			// The quantity field uses the same rule as price: digits, backspace and one decimal
			// point.
			if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 8)
			{
				if(!(e.KeyChar == '.' && !isDecimal))
				{
					e.Handled = true;	
				} /* if(!(e.KeyChar == '.' && !isDecimal)) */
			} /* if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 8) */
		} /* private void txtQty_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) */

		private void frmItemView_Closed(object sender, System.EventArgs e)
		{
		} /* private void frmItemView_Closed(object sender, System.EventArgs e) */

		/// <summary>
		/// Help users understand how fields interact.
		/// </summary>
		private void menuTip_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show( "You may enter text directly into the fields or by selecting from a popup menu of previously entered Items. " +
				"\r\n\r\n Store: You may enter a name for a single Store, or select MULTIPLE if the Item is available at multiple stores. " + 
				"\r\n\r\n Coupon: Select this checkbox to indicate that you have a coupon for the Item. If you are showing the Coupon column, \"Yes\" will be displayed next to the Item in the List view. " +
				"\r\n\r\n Auto-Delete: Select Auto-Delete if you want to automatically delete the Item once it has been marked as completed in the Need view. This is convenient for one-time purchase or on-sale Items. " +
				"\r\n\r\n Tax: Select this checkbox to indicate that the Item is taxable. " +
				"\r\n\r\n Note: You must set a Tax Rate in List Info, if you wish to calculate tax into the Total cost (Qty * Price * Tax Rate) for all Items marked as taxable." 
				, "Tips", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		} /* private void menuTip_Click( object sender, System.EventArgs e ) */

		private void frmItemView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		} /* private void frmItemView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) */
	} /* public class frmItemView */
}
