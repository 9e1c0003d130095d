/*
 * Provides the dialog for creating or editing one shopping-list item, whose mode comes from
 * parent.itemMode. The constructor builds the app's own ComboBox controls and three "-Multiple-"
 * buttons, loads the item or defaults into them, and shows one control of each swappable pair. It
 * calls selectedItem.beginEdit() so the edit can end one of two ways: OnClosing runs cancelForm
 * (cancelEdit) when DialogResult is Cancel, or validateFields followed by okForm (endEdit). The
 * store combo's CallMultForm event and the buttons open the shared frmMultiple dialog, and
 * refreshView re-chooses the visible controls from its noOfFields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;



namespace SplashShopper
{
	using ImageButton = global::ImageButton.ImageButton;
	/// <summary>
	/// Summary description for frmItemDetails.
	/// </summary>
	public class frmItemDetails : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.ImageList imageList1;
		private ImageButton imageButton1;

		/// <summary>
		/// The constructor sets these when it has to add an edited item's Custom1 or Custom2 value
		/// that the combo does not know. cancelForm deletes that entry by its ID and clears the
		/// flag.
		/// </summary>
		bool custom1Bool;
		bool custom2Bool;
		int Custom1ID;
		int Custom2ID;

		/// <summary>
		/// Supplies the database, the active list's settings and itemMode, and is told to refilter
		/// its views once okForm has saved.
		/// </summary>
		private frmShopper parent = null;
		private ComboBox cmboStore = null;
		private ComboBox cmboCategories = null;
		private ComboBox cmboCustom1 = null;
		private ComboBox cmboCustom2 = null;
		private ComboBox cmboUnit = null;
		private System.Windows.Forms.TextBox txtPrice = null;

		private Item selectedItem = null;
		/// <summary>
		/// Public copies of the Custom2 and Price that okForm wrote to the item. When the multiple
		/// dialog was never opened, they are also written to the first Multiple.
		/// </summary>
		public String custom2 = "";
		public double price = 0;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ContextMenu itemContextMenu;
		/// <summary>
		/// Created once at the end of the constructor and reused for every ShowDialog.
		/// callMultipleForm becomes true the first time it is shown, and okForm then saves
		/// multiples through it.
		/// </summary>
		private frmMultiple multipleForm;
		private bool callMultipleForm = false;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblStore;
		private System.Windows.Forms.Label lblCategory;
		private System.Windows.Forms.Label lblCustom1;
		private System.Windows.Forms.Label lblCustom2;
		private System.Windows.Forms.Label lblQuantity;
		private System.Windows.Forms.Label lblPrice;
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.TextBox textItem;
		private System.Windows.Forms.TextBox textQty;
		private System.Windows.Forms.TextBox textNote;
		private System.Windows.Forms.CheckBox chkCoupon;
		private System.Windows.Forms.CheckBox chkAutoDelete;
		private System.Windows.Forms.CheckBox chkTax;
		private System.Windows.Forms.Button btnPrice = null;
		private System.Windows.Forms.Button btnCustom2 = null;
		private System.Windows.Forms.Button btnStore = null;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmItemDetails(frmShopper parent_, Item selectedItem_)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			// Built here rather than in InitializeComponent because it needs imageList1, which is
			// loaded from resources there. Its context menu is refilled on each popup.
			imageButton1 = new ImageButton();
			imageButton1.ButtonIndex = 0;
			imageButton1.Image = imageList1.Images[0];
			imageButton1.Location = new System.Drawing.Point(183, 2);
			imageButton1.Size = new System.Drawing.Size(12, 21);
			imageButton1.Text = "imageButton1";
			this.Controls.Add(imageButton1);
			imageButton1.ContextMenu = itemContextMenu;

			itemContextMenu.Popup += new System.EventHandler(itemContextMenu_Popup);

			parent = parent_;
			selectedItem = selectedItem_;

			cmboStore = new ComboBox (false, true, true, true, false, parent.SplashDB.ActiveList.Store, parent.SplashDB.Stores, 31 );                       
			cmboStore.Location = new System.Drawing.Point(81, 26);
			cmboStore.Size = new System.Drawing.Size(100, 22);


			cmboCategories = new ComboBox (false, true, false, true, false, "Categories", parent.SplashDB.Categories, 31 );
			cmboCategories.Location = new System.Drawing.Point(81, 52);
			cmboCategories.Size = new System.Drawing.Size(100, 22);

			cmboCustom1 = new ComboBox (false, true, false, false, false, parent.SplashDB.ActiveList.Custom1, parent.SplashDB.Custom1s, 64 );
			cmboCustom1.Location = new System.Drawing.Point(81, 78);
			cmboCustom1.Size = new System.Drawing.Size(100, 22);

			cmboCustom2 = new ComboBox (false, true, false, false, false, parent.SplashDB.ActiveList.Custom2, parent.SplashDB.Custom2s, 64 );
			cmboCustom2.Location = new System.Drawing.Point(81, 105);
			cmboCustom2.Size = new System.Drawing.Size(100, 22);

			cmboUnit = new ComboBox (false, true, false, true, false, "Units", parent.SplashDB.Units, 15 );
			cmboUnit.Location = new System.Drawing.Point(183, 131);
			cmboUnit.Size = new System.Drawing.Size(40, 22);

			txtPrice = new System.Windows.Forms.TextBox();
			txtPrice.Location = new System.Drawing.Point(81, 157);
			txtPrice.Size = new System.Drawing.Size(100, 22);
			txtPrice.MaxLength = 15;	
			
			
			// Each "-Multiple-" button has exactly the Location and Size of the control it stands
			// in for (store combo, Custom2 combo, price box). The code keeps only one of each pair
			// visible.
			btnCustom2 = new System.Windows.Forms.Button();
			btnCustom2.Text = "-Multiple-";
			btnCustom2.Location = new System.Drawing.Point(81, 105);			
			btnCustom2.Size = new System.Drawing.Size(100, 22);	

			btnPrice = new System.Windows.Forms.Button();
			btnPrice.Text = "-Multiple-";
			btnPrice.Location = new System.Drawing.Point(81,157);			
			btnPrice.Size = new System.Drawing.Size(100, 22);	
						
			btnStore = new System.Windows.Forms.Button();
			btnStore.Text = "-Multiple-";
			btnStore.Location = new System.Drawing.Point(81, 26);			
			btnStore.Size = new System.Drawing.Size(100, 22);	

						
			this.Controls.Add(cmboStore);
			this.Controls.Add(cmboCategories);
			this.Controls.Add(cmboCustom1);
			this.Controls.Add(cmboCustom2);
			this.Controls.Add(cmboUnit);
			this.Controls.Add(txtPrice);
			this.Controls.Add(btnStore);
			this.Controls.Add(btnCustom2);
			this.Controls.Add(btnPrice);
			
			// Label captions come from the active list's field names. A name longer than 8
			// characters is cut to its first 7 plus "...:", so "Supermarket" becomes
			// "Superma...:", while an 8-character name such as "Pharmacy" stays whole as "Pharmacy
			// :".
			if(parent.activeList.Store.Length > 8)
			{
				lblStore.Text = parent.activeList.Store.Substring(0,7) + "...:";
			}
			else
			{
				lblStore.Text = parent.activeList.Store + " :";
			}
			lblStore.TextAlign = System.Drawing.ContentAlignment.TopRight;
			
			if(parent.activeList.Custom1.Length > 8)
			{
				lblCustom1.Text = parent.activeList.Custom1.Substring(0,7) + "...:";
			}
			else
			{
				lblCustom1.Text = parent.activeList.Custom1 + " :";
			}
			
			lblCustom1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			
			if(parent.activeList.Custom2.Length > 8)
			{
				lblCustom2.Text = parent.activeList.Custom2.Substring(0,7) + "...:";
			}
			else
			{
				lblCustom2.Text = parent.activeList.Custom2 + " :";
			}
			lblCustom2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			
			
			// Only the store combo raises CallMultForm. Custom2 and price reach the multiple
			// dialog only through their buttons.
			addMultListener(cmboStore);
			addButtonListener(btnStore);
			addButtonListener(btnCustom2);
			addButtonListener(btnPrice);
			
			// Every swappable control starts hidden, and the mode branches below switch on the
			// ones that apply.
			cmboStore.Visible = false;
			cmboCategories.Visible  = false;
			cmboCustom1.Visible = false;
			cmboCustom2.Visible = false;
			cmboUnit.Visible = false;
			txtPrice.Visible = false;
			btnStore.Visible = false;
			btnCustom2.Visible = false;
			btnPrice.Visible = false;
			
			// Starts an edit so that cancelForm can roll the item back with cancelEdit, and okForm
			// can commit it with endEdit.
			selectedItem.beginEdit();
			if (parent.itemMode == frmShopper.NEW_ITEM)
			{
				textItem.Text = "";
				selectedItem.Name = "";

				cmboStore.Visible = true;
				// Each combo is set to UNFILED_ID first, and its Text is read back, so the item's
				// name and ID match what the combo shows.
				cmboStore.SelectedValue = ComboBox.UNFILED_ID;
				selectedItem.Store = cmboStore.Text; 
				selectedItem.StoreID = (int) cmboStore.SelectedValue;

				cmboCategories.Visible  = true;
				cmboCategories.SelectedValue = ComboBox.UNFILED_ID;
				selectedItem.Category = cmboCategories.Text;
				selectedItem.CategoryID = (int) cmboCategories.SelectedValue;

				cmboCustom1.Visible = true;
				cmboCustom1.Text = "";
				selectedItem.Custom1 = cmboCustom1.Text;

				cmboCustom2.Visible = true;	
				cmboCustom2.Text = "";
				selectedItem.Custom2 = cmboCustom2.Text;
		

				cmboUnit.Visible = true;
				cmboUnit.SelectedValue = ComboBox.UNFILED_ID;
				selectedItem.Unit = cmboUnit.Text;
				selectedItem.UnitID = (int) cmboUnit.SelectedValue;

				textQty.Text="1";
                selectedItem.Qty = Convert.ToDouble(textQty.Text);

				txtPrice.Visible = true;
				// The default price is formatted for display and then parsed back from the box, so
				// the item starts with the shown value.
				txtPrice.Text= EvveRia.Utility.CurrencyFormat("0.00");
				selectedItem.Price = Convert.ToDouble(txtPrice.Text);

				textNote.Text = "";
				selectedItem.Note = "";
				
				chkCoupon.Checked = false;
				selectedItem.IsCoupon = chkCoupon.Checked;

				chkAutoDelete.Checked = false;
				selectedItem.AutoDelete = chkAutoDelete.Checked;

				if (parent.activeList.MarkNewItemsAsTaxable)
				{
					chkTax.Checked = true;
				}
				else
				{
					chkTax.Checked = false;
				}
				selectedItem.ApplyTax = chkTax.Checked;

				// A new item gets one Multiple holding its store, Custom2 and price. When the
				// multiple dialog is not used, okForm overwrites Multiples.getItem(0) with the
				// final values.
				Multiple m = selectedItem.Multiples.add();
				m.beginEdit();
				m.StoreID = selectedItem.StoreID;
				
				m.Custom2 = selectedItem.Custom2;
                
				m.Price = selectedItem.Price;
				
			}
			else if (parent.itemMode == frmShopper.EDIT_ITEM)
			{

				textItem.Text = selectedItem.Name;				
				
				// More than one Multiple means the item has several stores, so the store is shown
				// as the "-Multiple-" button instead of the combo.
				if (selectedItem.Multiples.count > 1)
				{
					btnStore.Visible = true;
				}
				else
				{
					cmboStore.Visible = true;
					cmboStore.SelectedValue = selectedItem.StoreID;
				}

				cmboCategories.Visible  = true;
				cmboCategories.SelectedValue = selectedItem.CategoryID;

				cmboCustom1.Visible = true;	
				cmboCustom1.Text = selectedItem.Custom1;

				// A SelectedValue of -1 with non-empty text means the stored Custom1 is not in
				// Custom1s. It is added so the combo can show it, and remembered so that a cancel
				// removes it again.
				if(cmboCustom1.SelectedValue != null && (int)cmboCustom1.SelectedValue == -1 && ! selectedItem.Custom1.Equals("")) //custom1 is new
				{

					GlobalSplashShopper.SplashDB.Custom1s.add(selectedItem.Custom1);
					cmboCustom1.Text = selectedItem.Custom1;
					custom1Bool = true;
					Custom1ID = GlobalSplashShopper.SplashDB.Custom1s.getID(selectedItem.Custom1);
				}
								
				// With per-store prices and several Multiples, Custom2 varies by store, so it is
				// shown as a button. In every other case the combo is shown and gets the same
				// unknown-value handling as Custom1.
				if(parent.activeList.TrackPerStorePrices)
				{
					if(selectedItem.Multiples.count > 1)
					{
						btnCustom2.Visible = true;
					}
					else
					{
					
				cmboCustom2.Visible = true;					
				cmboCustom2.Text = selectedItem.Custom2;
				
				if(cmboCustom2.SelectedValue != null && (int)cmboCustom2.SelectedValue == -1 && ! selectedItem.Custom2.Equals("")) //custom2 is new
				{
					
					GlobalSplashShopper.SplashDB.Custom2s.add(selectedItem.Custom2);
					cmboCustom2.Text = selectedItem.Custom2;
					custom2Bool = true;
					Custom2ID = GlobalSplashShopper.SplashDB.Custom2s.getID(selectedItem.Custom2);
				}
					}
				}
				else if(! parent.activeList.TrackPerStorePrices)
				{
					 cmboCustom2.Visible = true;	
                     cmboCustom2.Text = selectedItem.Custom2;
                
				   if(cmboCustom2.SelectedValue != null && (int)cmboCustom2.SelectedValue == -1 && ! selectedItem.Custom2.Equals("")) //custom2 is new
				   {
					
					GlobalSplashShopper.SplashDB.Custom2s.add(selectedItem.Custom2);
					cmboCustom2.Text = selectedItem.Custom2;
					custom2Bool = true;
					Custom2ID = GlobalSplashShopper.SplashDB.Custom2s.getID(selectedItem.Custom2);
				   }
				}
				
				textQty.Text = Convert.ToString(selectedItem.Qty);
				
				if (parent.activeList.TrackPerStorePrices)
				{
					if(selectedItem.Multiples.count > 1)
					{
						btnPrice.Visible = true;
						// The hidden price box gets "0" because validateFields always parses
						// txtPrice. An empty box would fail validation.
						txtPrice.Text = "0";
					}
					else
					{
						
						txtPrice.Visible = true;
						txtPrice.Text= Convert.ToString(selectedItem.Price);
						
					}
				}
				else if(! parent.activeList.TrackPerStorePrices)
				{
					txtPrice.Visible = true;
					txtPrice.Text= Convert.ToString(selectedItem.Price);

				}
				cmboUnit.Visible = true;
				cmboUnit.SelectedValue = selectedItem.UnitID;

				textNote.Text = selectedItem.Note;				

				chkCoupon.Checked = selectedItem.IsCoupon;				

				chkAutoDelete.Checked = selectedItem.AutoDelete;

				chkTax.Checked = selectedItem.ApplyTax;
			}
			
			// Created only after the item's fields have been loaded into the form.
			multipleForm = new frmMultiple(this, selectedItem);
			this.textItem.Focus();
			

		}

		/// <summary>
		/// Rebuilds the menu from getRecentItems on every popup. Clearing first stops entries from
		/// piling up, and picking an entry copies its text into the item name box.
		/// </summary>
		private void itemContextMenu_Popup(object sender, System.EventArgs e)
		{
          
               
                    ArrayList recentItems = GlobalSplashShopper.SplashDB.getRecentItems();
                    itemContextMenu.MenuItems.Clear();
                    for(int i=0; i < recentItems.Count; i++)
				    {
                        MenuItem menuItem = new MenuItem();
                        menuItem.Text = recentItems[i].ToString();
                        itemContextMenu.MenuItems.Add(menuItem);
                        menuItem.Click += new System.EventHandler(menuItem_Click);
					}
				
		}


		private void imageButton1_Click(object sender, System.EventArgs e)
		{
			
		}
	

		private void menuItem_Click(object sender, System.EventArgs e)
		{
			MenuItem mi = (MenuItem)sender;
			textItem.Text = mi.Text;
		}

		/// <summary>
		/// Picks one of four layouts from multipleForm.noOfFields and TrackPerStorePrices. With
		/// per-store prices and 2 or more fields, store, Custom2 and price all become buttons. With
		/// 1 field, the combos show multipleForm's selected store, custom ID and price. With 0
		/// fields, they show the item's own values. Without per-store prices, only the store pair
		/// is swapped.
		/// </summary>
		public void refreshView()
		{
			
				if (multipleForm.noOfFields > 1 && GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices == true)
				{
					cmboStore.Visible = false;
					cmboCustom2.Visible = false;
					txtPrice.Visible = false;
					btnStore.Visible= true;
					btnCustom2.Visible = true;
					btnPrice.Visible = true;
				}
				else if(multipleForm.noOfFields <= 1 && GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices == true)
				{
					btnStore.Visible = false;
					btnCustom2.Visible = false;
					btnPrice.Visible = false;
					cmboStore.Visible = true;
					cmboCustom2.Visible = true;
					txtPrice.Visible = true;
					if(multipleForm.noOfFields == 1)
					{
                        cmboStore.SelectedValue = multipleForm.SelectedStoreID;
                        cmboCustom2.SelectedValue = multipleForm.SelectedCustomID;
						txtPrice.Text= Convert.ToString(multipleForm.SelectedPrice);
					}
					else
					{
						cmboStore.SelectedValue = selectedItem.StoreID;
						cmboCustom2.Text = selectedItem.Custom2;
						txtPrice.Text= Convert.ToString(selectedItem.Price);
					}
					
				}
				else if(multipleForm.noOfFields > 1 && GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices == false)
				{
					cmboStore.Visible = false;
					btnStore.Visible = true;
				}
				else if(multipleForm.noOfFields <= 1 && GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices == false)
				{
					btnStore.Visible = false;
					cmboStore.Visible = true;
					if(multipleForm.noOfFields == 1)
						cmboStore.SelectedValue = multipleForm.SelectedStoreID;
					else
						cmboStore.SelectedValue = selectedItem.StoreID;

				}
				
				
		}

		/// <summary>
		/// Both handlers mark callMultipleForm before the modal ShowDialog, so that okForm later
		/// saves through multipleForm.
		/// </summary>
		private void cmbo_CallMultForm(object sender, System.EventArgs e)
		{
			callMultipleForm = true;
			multipleForm.ShowDialog();			
		}
		private void btn_Click(object sender, System.EventArgs e)
		{
			callMultipleForm = true;
			multipleForm.ShowDialog();			
		}

		public void addMultListener(ComboBox cmbo)
		{
			cmbo.CallMultForm+= new EventHandler(cmbo_CallMultForm);
		}
		
		/// <summary>
		/// Builds a new delegate for the same method on this form, which removes the one added by
		/// addMultListener.
		/// </summary>
		public void removeMultListener(ComboBox cmbo)
		{
			cmbo.CallMultForm-= new EventHandler(cmbo_CallMultForm);
		}
		
		public void addButtonListener(System.Windows.Forms.Button btn)
		{
			btn.Click += new EventHandler(btn_Click);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// multipleForm is not in components, so it is disposed here explicitly. It is kept
				// alive between ShowDialog calls and is only disposed with this form.
				multipleForm.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmItemDetails));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.lblStore = new System.Windows.Forms.Label();
			this.lblCategory = new System.Windows.Forms.Label();
			this.lblCustom1 = new System.Windows.Forms.Label();
			this.lblCustom2 = new System.Windows.Forms.Label();
			this.lblQuantity = new System.Windows.Forms.Label();
			this.lblPrice = new System.Windows.Forms.Label();
			this.lblNote = new System.Windows.Forms.Label();
			this.textItem = new System.Windows.Forms.TextBox();
			this.textQty = new System.Windows.Forms.TextBox();
			this.textNote = new System.Windows.Forms.TextBox();
			this.chkCoupon = new System.Windows.Forms.CheckBox();
			this.chkAutoDelete = new System.Windows.Forms.CheckBox();
			this.chkTax = new System.Windows.Forms.CheckBox();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.itemContextMenu = new System.Windows.Forms.ContextMenu();
			this.button1 = new System.Windows.Forms.Button();

			// mainMenu1
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);

      
			// menuItem1
			this.menuItem1.Text = "Ok";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);

			// menuItem2
			this.menuItem2.Text = "Cancel";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);

			// label1
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(31, 5);
			this.label1.Size = new System.Drawing.Size(45, 20);
			this.label1.Text = "Item :";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;

			// lblStore
			this.lblStore.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblStore.Location = new System.Drawing.Point(2, 28);
			this.lblStore.Size = new System.Drawing.Size(73, 20);
			this.lblStore.Text = "Store :";
			this.lblStore.TextAlign = System.Drawing.ContentAlignment.TopRight;

			// lblCategory
			this.lblCategory.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblCategory.Location = new System.Drawing.Point(4, 52);
			this.lblCategory.Size = new System.Drawing.Size(72, 20);
			this.lblCategory.Text = "Category :";
			this.lblCategory.TextAlign = System.Drawing.ContentAlignment.TopRight;

			// lblCustom1
			this.lblCustom1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblCustom1.Location = new System.Drawing.Point(1, 79);
			this.lblCustom1.Size = new System.Drawing.Size(75, 20);
			this.lblCustom1.Text = "Custom 1 :";
			this.lblCustom1.TextAlign = System.Drawing.ContentAlignment.TopRight;

			// lblCustom2
			this.lblCustom2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblCustom2.Location = new System.Drawing.Point(0, 106);
			this.lblCustom2.Size = new System.Drawing.Size(76, 20);
			this.lblCustom2.Text = "Custom 2 :";
			this.lblCustom2.TextAlign = System.Drawing.ContentAlignment.TopRight;

			// lblQuantity
			this.lblQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblQuantity.Location = new System.Drawing.Point(4, 133);
			this.lblQuantity.Size = new System.Drawing.Size(72, 20);
			this.lblQuantity.Text = "Quantity :";
			this.lblQuantity.TextAlign = System.Drawing.ContentAlignment.TopRight;

			// lblPrice
			this.lblPrice.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblPrice.Location = new System.Drawing.Point(30, 158);
			this.lblPrice.Size = new System.Drawing.Size(46, 20);
			this.lblPrice.Text = "Price :";
			this.lblPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;

			// lblNote
			this.lblNote.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblNote.Location = new System.Drawing.Point(30, 186);
			this.lblNote.Size = new System.Drawing.Size(46, 20);
			this.lblNote.Text = "Note :";
			this.lblNote.TextAlign = System.Drawing.ContentAlignment.TopRight;

			// textItem
			this.textItem.Location = new System.Drawing.Point(81, 2);
			this.textItem.MaxLength = 64;
			this.textItem.Size = new System.Drawing.Size(100, 21);

			// textQty
			this.textQty.Location = new System.Drawing.Point(81, 131);
			this.textQty.MaxLength = 15;
			this.textQty.Size = new System.Drawing.Size(100, 21);


			// textNote
			this.textNote.Location = new System.Drawing.Point(81, 183);
			this.textNote.MaxLength = 32765;
			this.textNote.Multiline = true;
			this.textNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textNote.Size = new System.Drawing.Size(134, 41);


			// chkCoupon
			this.chkCoupon.Location = new System.Drawing.Point(9, 225);
			this.chkCoupon.Size = new System.Drawing.Size(79, 20);
			this.chkCoupon.Text = "Coupon";
			// chkAutoDelete
			this.chkAutoDelete.Location = new System.Drawing.Point(76, 225);
			this.chkAutoDelete.Size = new System.Drawing.Size(100, 20);
			this.chkAutoDelete.Text = "Auto-Delete";
			// chkTax
			this.chkTax.Location = new System.Drawing.Point(169, 225);
			this.chkTax.Size = new System.Drawing.Size(52, 20);
			this.chkTax.Text = "Tax";
			// imageList1
			this.imageList1.Images.Clear();
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));

			// button1
			this.button1.Location = new System.Drawing.Point(4, 2);
			this.button1.Size = new System.Drawing.Size(21, 20);
			this.button1.Text = " ?";
			this.button1.Click += new System.EventHandler(this.button1_Click);

			// frmItemDetails
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(button1);
			this.Controls.Add(chkTax);
			this.Controls.Add(chkAutoDelete);
			this.Controls.Add(chkCoupon);
			this.Controls.Add(textQty);	
			this.Controls.Add(textNote);
			this.Controls.Add(textItem);
			this.Controls.Add(lblNote);
			this.Controls.Add(lblPrice);
			this.Controls.Add(lblQuantity);
			this.Controls.Add(lblCustom2);
			this.Controls.Add(lblCustom1);
			this.Controls.Add(lblCategory);
			this.Controls.Add(lblStore);
			this.Controls.Add(label1);

			this.Menu = mainMenu1;
			this.MinimizeBox = false;
			this.Text = "Item Details";
			this.Deactivate += new System.EventHandler(this.frmItemDetails_Deactivate);
			this.Activated += new System.EventHandler(this.frmItemDetails_Activated);
		}
  

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{

      
			// The Cancel menu sets DialogResult before closing, while the Ok menu only closes. Any
			// close other than Cancel, including the title-bar close, therefore validates and
			// saves.
			if (DialogResult == System.Windows.Forms.DialogResult.Cancel)
			{
				cancelForm();
				return;
			}
			else
			{
				bool valid = validateFields();
				// A failed validation cancels the close, so the form stays open with the focus on
				// the bad field.
				e.Cancel = !valid;
				
				if (valid)
				{
					okForm();
				}
	

			}
			base.OnClosing (e); 
	
		}

		/// <summary>
		/// Combo event handling is switched on only while this form is active. When frmMultiple is
		/// shown on top and this form deactivates, these combos stop reacting.
		/// </summary>
		private void frmItemDetails_Activated(object sender, System.EventArgs e)
		{
			cmboCategories.EnableEventHandler = true;
			cmboStore.EnableEventHandler = true;
			cmboCustom1.EnableEventHandler = true;
			cmboCustom2.EnableEventHandler = true;
			cmboUnit.EnableEventHandler = true;
		}

		private void frmItemDetails_Deactivate(object sender, System.EventArgs e)
		{
			cmboCategories.EnableEventHandler = false;
			cmboStore.EnableEventHandler = false;
			cmboCustom1.EnableEventHandler = false;
			cmboCustom2.EnableEventHandler = false;
			cmboUnit.EnableEventHandler = false;
		}
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			DialogResult=System.Windows.Forms.DialogResult.Cancel;
			this.Close();			
		}

		/// <summary>
		/// Disables the combo events first so that the rollback below triggers no combo handlers.
		/// It then removes any Custom1 or Custom2 entry the constructor added, and finally undoes
		/// every item change with cancelEdit.
		/// </summary>
		public void cancelForm()
		{
			cmboCategories.EnableEventHandler = false;
			cmboStore.EnableEventHandler = false;
			cmboCustom1.EnableEventHandler = false;
			cmboCustom2.EnableEventHandler = false;
			cmboUnit.EnableEventHandler = false;

			if(custom1Bool)
			{
				GlobalSplashShopper.SplashDB.Custom1s.delete(Custom1ID);
				custom1Bool = false;

			}
			if(custom2Bool)
			{
				GlobalSplashShopper.SplashDB.Custom2s.delete(Custom2ID);
				custom2Bool = false;

			}

			selectedItem.cancelEdit();
		}

		
		/// <summary>
		/// Checks the name, then the quantity, then the price, and stops at the first failure. Each
		/// failure shows a warning, puts the item's previous value back in the box, focuses it and
		/// returns false.
		/// </summary>
		public bool validateFields() {

			if (textItem.Text.Trim().Equals(""))
			{
				MessageBox.Show("You must provide a name for this Item.", "Need Name",
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				textItem.Focus();
				return false;
			}			

			try
			{
				// NumberStyles.Float accepts a sign, a decimal point, an exponent and surrounding
				// spaces, but no thousands separators. "1.5e2" passes, "1,000" fails, and "-2"
				// parses but is rejected by the check below.
				Double.Parse(textQty.Text,System.Globalization.NumberStyles.Float);	
			}
			catch (Exception) 
			{
				MessageBox.Show("Please enter valid Quantity.", "Quantity", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				textQty.Text = selectedItem.Qty.ToString();
				textQty.Focus();
				return false;
			}		
			if(Convert.ToDouble(textQty.Text) < 0)
			{
				MessageBox.Show("Quantity cannot be negative.", "Negative Quantity", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				textQty.Text = selectedItem.Qty.ToString();
				textQty.Focus();
				return false;
			}


			try
			{
				Double.Parse(txtPrice.Text,System.Globalization.NumberStyles.Float);	
			}
			catch (Exception) 
			{
				MessageBox.Show("Please enter valid Price.", "Price", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				txtPrice.Text = selectedItem.Price.ToString();
				txtPrice.Focus();
				return false;
			}		
			if(Convert.ToDouble(txtPrice.Text) < 0)
			{
				MessageBox.Show("Price cannot be negative.", "Negative Price", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				txtPrice.Text = selectedItem.Price.ToString();
				txtPrice.Focus();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Copies the form into the item, commits it with endEdit, updates the Multiples, and has
		/// the parent refilter. A wait cursor is shown throughout.
		/// </summary>
		public void okForm()
		{
			int tempStoreID = 0;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor ;
			selectedItem.Name = textItem.Text.Trim();

			// With several Multiples, the store comes from multipleForm.getFirstItem rather than
			// the combo. Otherwise a combo value below 1 (null, or -1 for unknown text) falls back
			// to UNFILED_ID and its name.
			if(selectedItem.Multiples.count > 1)
			{
				multipleForm.getFirstItem();
			}
			else if(cmboStore.SelectedValue != null && (int) cmboStore.SelectedValue >= 1)
			{
				selectedItem.StoreID = (int) cmboStore.SelectedValue;
				selectedItem.Store = GlobalSplashShopper.SplashDB.Stores.getName(selectedItem.StoreID);
			}
			else
			{
				selectedItem.StoreID = ComboBox.UNFILED_ID;
				selectedItem.Store = GlobalSplashShopper.SplashDB.Stores.getName(ComboBox.UNFILED_ID);
			}
			// Keeps the chosen store ID so it can be written to the first Multiple below.
			tempStoreID = selectedItem.StoreID;
			if(cmboCategories.SelectedValue != null && (int) cmboCategories.SelectedValue >= 1)
			{
				selectedItem.CategoryID = (int) cmboCategories.SelectedValue;				
				selectedItem.Category = GlobalSplashShopper.SplashDB.Categories.getName(selectedItem.CategoryID);
			}
			else
			{
				selectedItem.CategoryID = ComboBox.UNFILED_ID;
				selectedItem.Category = GlobalSplashShopper.SplashDB.Categories.getName(ComboBox.UNFILED_ID);
			}
			// Custom1 is kept only when the combo resolves it to a known ID of 1 or more. Typed
			// text that is not in the list is saved as "".
			if(cmboCustom1.SelectedValue != null && (int) cmboCustom1.SelectedValue >= 1)
			{
				selectedItem.Custom1 = cmboCustom1.Text;
			}
			else
			{
				selectedItem.Custom1 = "";
			}	

			// Custom2 and price are read from the form unless they are per-store with several
			// Multiples. In that case the form's hidden controls are ignored and the item keeps
			// its existing values.
			if(!GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
			{
				if(cmboCustom2.SelectedValue != null && (int) cmboCustom2.SelectedValue >= 1)
				{
					selectedItem.Custom2 = cmboCustom2.Text;
				}
				else
				{
					selectedItem.Custom2 = "";
				}
			}
			else if(GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices && selectedItem.Multiples.count<=1)
			{
				if(cmboCustom2.SelectedValue != null && (int) cmboCustom2.SelectedValue >= 1)
				{
					selectedItem.Custom2 = cmboCustom2.Text;
				}
				else
				{
					selectedItem.Custom2 = "";
				}
			}

			custom2 = selectedItem.Custom2;
			
			selectedItem.Qty = Convert.ToDouble(textQty.Text);	
			// Quantity and price go through decimal.Round to 2 places, which rounds halves to
			// even. For example, 2.345 becomes 2.34 and 2.355 becomes 2.36.
			decimal d = decimal.Round((decimal) selectedItem.Qty,2);
			selectedItem.Qty = (double) d; 
			
			if(!GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices)
			{
				selectedItem.Price = Convert.ToDouble(txtPrice.Text);	
				decimal ds = decimal.Round((decimal) selectedItem.Price,2);
				selectedItem.Price = (double) ds;	
			}
			else if(GlobalSplashShopper.SplashDB.ActiveList.TrackPerStorePrices && selectedItem.Multiples.count<=1)
			{
				selectedItem.Price = Convert.ToDouble(txtPrice.Text);	
				decimal ds = decimal.Round((decimal) selectedItem.Price,2);
				selectedItem.Price = (double) ds;	 
			}
			price = selectedItem.Price;	
			

			if(cmboUnit.SelectedValue != null && (int) cmboUnit.SelectedValue >= 1)
			{
				selectedItem.UnitID = (int) cmboUnit.SelectedValue;
			}
			else
			{
				selectedItem.UnitID = ComboBox.UNFILED_ID;
			}
			selectedItem.Unit = GlobalSplashShopper.SplashDB.Units.getName(selectedItem.UnitID);
			
			selectedItem.Note = textNote.Text;	
			selectedItem.IsCoupon = chkCoupon.Checked;
			selectedItem.AutoDelete = chkAutoDelete.Checked;
			selectedItem.ApplyTax = chkTax.Checked;
			
			// A taxable item takes the list's current tax rate, and any other item gets 0.
			if (selectedItem.ApplyTax) 
			{
				selectedItem.Tax = parent.activeList.Tax;
			}
			else 
			{
				selectedItem.Tax = 0;
			}
			
			
			// New items are always marked needed. Edited items are marked needed only when the
			// list's MarkEditedItemsAsNeeded setting is on.
			if (parent.itemMode == frmShopper.EDIT_ITEM) 
			{
				if (parent.activeList.MarkEditedItemsAsNeeded) 
				{
					selectedItem.Needed = true;
				}
			} 
			else if (parent.itemMode == frmShopper.NEW_ITEM) 
			{
				selectedItem.Needed = true;
			}
			// getFirstItem runs before endEdit, so it takes place inside the same open edit as the
			// rest of the changes.
			if(callMultipleForm)
				multipleForm.getFirstItem();

			selectedItem.endEdit();
			
			// If the multiple dialog was opened, it saves the whole set. Otherwise the first
			// Multiple is overwritten with the store, Custom2 and price saved above, and both
			// branches for TrackPerStorePrices do the same thing.
			if(callMultipleForm)
			{				
				multipleForm.SaveMultiples();						
			}
			else if(!callMultipleForm)
			{
                Multiple m = selectedItem.Multiples.getItem(0);
                if(!parent.activeList.TrackPerStorePrices)
                {
                    m.beginEdit();
                    m.StoreID =  tempStoreID;
                    m.Custom2 = custom2;
                    m.Price = price;
                    m.endEdit();

                }
                else if(parent.activeList.TrackPerStorePrices)
                {
                    m.beginEdit();
                    m.StoreID = tempStoreID;
                    m.Custom2 = custom2;
                    m.Price = price;
                    m.endEdit();
                }
			}
			parent.filterViews();
			
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default ;

		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// The help dialog is modal and is disposed as soon as it closes.
			frmTips tips1 = new frmTips("You may enter text directly into the fields or by selecting from a popup menu of previously entered Items. \r\n\r\n Store: You may enter a name for a single Store, or select MULTIPLE if the Item is available at multiple stores. \r\n\r\n Coupon: Select this checkbox to indicate that you have a coupon for the Item. If you are showing the Coupon column, \"Yes\" will be displayed next to the Item in the List view. \r\n\r\n Auto-Delete: Select Auto-Delete if you want to automatically delete the Item once it has been marked as completed in the Need view. This is convenient for one-time purchase or on-sale Items. \r\n\r\n Tax: Select this checkbox to indicate that the Item is taxable. \r\n\r\n Note: You must set a Tax Rate in List Info, if you wish to calculate tax into the Total cost (Qty * Price * Tax Rate) for all Items marked as taxable.");
			tips1.ShowDialog();
			tips1.Dispose();
		}
	}


}
