/*
 * Shows a dialog that either creates a new list record or edits an existing one, depending on the
 * static frmListOfLists.listMode. The constructor fills the fields from defaults or from the
 * passed list, and the icon button opens an icon picker that reports its choice back through
 * selectedIcon. Pressing Ok closes the form, and OnClosing then runs validateFields. Only when
 * every check passes does okForm write the values to the database list. Cancel sets DialogResult
 * before closing, so both validation and saving are skipped.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

namespace SplashShopper 
{
	using ImageButton = global::ImageButton.ImageButton;
	public class frmListInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuItem menuOk;
		private System.Windows.Forms.MenuItem menuCancel;
		private System.Windows.Forms.Button btnTips;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textName;
		private System.Windows.Forms.TextBox textStore;
		private System.Windows.Forms.TextBox textCustom1;
		private System.Windows.Forms.TextBox textCustom2;
		private System.Windows.Forms.TextBox textTax;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.CheckBox chkBoxTrackPrices;
		private ImageButton imageButton1;
	
		/// <summary>
		/// List being edited. In NEW_LIST mode it is only read on EDIT_LIST branches, so it may be
		/// null there.
		/// </summary>
		List activeList=null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmListInfo(List activeList_)  
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The image button is built after InitializeComponent and sits beside the "Icon :"
			// label. OnPaint draws its border.
			imageButton1=new ImageButton();
			imageButton1.ButtonIndex=0;
			imageButton1.Image=null;
			imageButton1.Location=new System.Drawing.Point(90, 138);
			imageButton1.Size=new System.Drawing.Size(20, 20);
			imageButton1.Text="imageButton1";
			imageButton1.Click+=new System.EventHandler(this.imageButton1_Click);
			this.Controls.Add(imageButton1);
			
			activeList=activeList_;
			// If listMode matches neither constant, every field stays blank and the icon index
			// stays 0.
			if(frmListOfLists.listMode==frmListOfLists.NEW_LIST)
			{
				this.textStore.Text="Store";
				this.textCustom1.Text="Custom 1";
				this.textCustom2.Text="Custom 2";
				// Index 33 is the default icon for new lists. okForm also maps a still-zero index
				// to 33.
				this.imageButton1.Image=GlobalSplashShopper.imageList1.Images[33];
				this.imageButton1.ButtonIndex=33;
				// The tax box starts from the formatter's rendering of "0.00". validateFields must
				// later be able to parse it with decimal.Parse.
				this.textTax.Text=EvveRia.Utility.CurrencyFormat("0.00");
			}
			else if(frmListOfLists.listMode==frmListOfLists.EDIT_LIST)
			{
				this.textName.Text=activeList.Name;
				this.textStore.Text=activeList.Store;
				this.textCustom1.Text=activeList.Custom1;
				this.textCustom2.Text=activeList.Custom2;
				this.textTax.Text=Convert.ToString(activeList.Tax);
				this.imageButton1.Image=GlobalSplashShopper.imageList1.Images[activeList.Icon];
				this.imageButton1.ButtonIndex=activeList.Icon;
				this.chkBoxTrackPrices.Checked=activeList.TrackPerStorePrices;
			}
			this.textName.Focus();
		}

		private void imageButton1_Click(object sender, System.EventArgs e)
		{
			// The picker is handed this form and is shown modally, so this dialog waits until an
			// icon is chosen or the picker closes.
			frmIcons frmIcns=new frmIcons(this);
			frmIcns.ShowDialog();
		}

		/// <summary>
		/// Keeps the stored index and the shown image in step. The index must be a valid position
		/// in imageList1.
		/// </summary>
		public void selectedIcon(int index)
		{
			imageButton1.ButtonIndex=index;
			imageButton1.Image=GlobalSplashShopper.imageList1.Images[index];
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmListInfo));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuOk = new System.Windows.Forms.MenuItem();
			this.menuCancel = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.textName = new System.Windows.Forms.TextBox();
			this.textStore = new System.Windows.Forms.TextBox();
			this.textCustom1 = new System.Windows.Forms.TextBox();
			this.textCustom2 = new System.Windows.Forms.TextBox();
			this.textTax = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.chkBoxTrackPrices = new System.Windows.Forms.CheckBox();
			this.btnTips = new System.Windows.Forms.Button();

			this.mainMenu1.MenuItems.Add(this.menuOk);
			this.mainMenu1.MenuItems.Add(this.menuCancel);
			this.menuOk.Text = "Ok";
			this.menuOk.Click += new System.EventHandler(this.menuOk_Click);
			this.menuCancel.Text = "Cancel";
			this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);

			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(41, 5);
			this.label1.Size = new System.Drawing.Size(50, 20);
			this.label1.Text = "Name : ";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(2, 32);
			this.label2.Size = new System.Drawing.Size(86, 20);
			this.label2.Text = "Store Menu : ";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(15, 61);
			this.label3.Size = new System.Drawing.Size(75, 20);
			this.label3.Text = "Custom 1 : ";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold); 
			this.label4.Location = new System.Drawing.Point(15, 86);
			this.label4.Size = new System.Drawing.Size(75, 20);
			this.label4.Text = "Custom 2 : ";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label5.Location = new System.Drawing.Point(20, 116);
			this.label5.Size = new System.Drawing.Size(68, 20);
			this.label5.Text = "Tax Rate : ";
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label6.Location = new System.Drawing.Point(47, 141);
			this.label6.Size = new System.Drawing.Size(41, 20);
			this.label6.Text = "Icon : ";
			// 
			// textName
			// 
			this.textName.Location = new System.Drawing.Point(88, 5);
			this.textName.MaxLength = 26;
			this.textName.Size = new System.Drawing.Size(125, 21);
			// 
			// textStore
			// 
			this.textStore.Location = new System.Drawing.Point(88, 32);
			this.textStore.MaxLength = 15;
			this.textStore.Size = new System.Drawing.Size(125, 21);
			// 
			// textCustom1
			// 
			this.textCustom1.Location = new System.Drawing.Point(88, 58);
			this.textCustom1.MaxLength = 32;
			this.textCustom1.Size = new System.Drawing.Size(125, 21);
			// 
			// textCustom2
			// 
			this.textCustom2.Location = new System.Drawing.Point(88, 85);
			this.textCustom2.MaxLength = 32;
			this.textCustom2.Size = new System.Drawing.Size(125, 21);
			// 
			// textTax
			// 
			this.textTax.Location = new System.Drawing.Point(88, 112);
			this.textTax.MaxLength = 6;
			this.textTax.Size = new System.Drawing.Size(125, 21);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(216, 114);
            this.label7.Size = new System.Drawing.Size(16, 20);
            this.label7.Text = "%";
            // 
            // chkBoxTrackPrices
            // 
            this.chkBoxTrackPrices.Location = new System.Drawing.Point(57, 162);
            this.chkBoxTrackPrices.Size = new System.Drawing.Size(154, 20);
            this.chkBoxTrackPrices.Text = "Track Per-Store Prices";
            // 
            // btnTips
            // 
            this.btnTips.Location = new System.Drawing.Point(4, 4);
            this.btnTips.Size = new System.Drawing.Size(20, 20);
            this.btnTips.Text = " ?";
            this.btnTips.Click += new System.EventHandler(this.btnTips_Click);
            // 
            // frmListInfo
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnTips);
            this.Controls.Add(this.chkBoxTrackPrices);
            this.Controls.Add(this.textTax);
            this.Controls.Add(this.textCustom2);
            this.Controls.Add(this.textCustom1);
            this.Controls.Add(this.textStore);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "List Info";
        }
        #endregion

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint (e);
            System.Drawing.Graphics graphics=e.Graphics;
            System.Drawing.Pen p=new Pen(Color.Black);
            // For the 20x20 button, a rectangle of width 21 starting one pixel up and left covers
            // X-1 to X+20. That draws a one-pixel frame just outside the button. The pen is
            // disposed right after use.
            graphics.DrawRectangle(p,imageButton1.Bounds.X-1,imageButton1.Bounds.Y-1,21,21);
            p.Dispose();
        }

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e) 
		{   
			// Only the Cancel menu sets this result. An Ok close therefore always goes through
			// validation.
			if(this.DialogResult==DialogResult.Cancel) 
			{
				return; 
			}
			bool isValid=this.validateFields();
			
			// Invalid input cancels the close and keeps the dialog open; okForm runs only when it
			// may close.
			e.Cancel = !isValid;
			if (isValid) 
			{
				okForm();
			}
			base.OnClosing (e);
		}

        private void btnTips_Click(object sender, System.EventArgs e)
        {
            frmTips frmTp=new frmTips("You can create an unlimited number of lists. Each list contains its own set of custom stores, categories,two custom fields, a custom icon and tax rate. You may also choose to track per-store prices (in the Stores dialog).");
            frmTp.ShowDialog();
        }

		private void menuOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		private void menuCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult=DialogResult.Cancel;
			this.Close();
		}
		
		public bool validateFields()
		{
			string listName=this.textName.Text.Trim();
			// Any of these characters in the trimmed name rejects it.
			string invalidFileChars="\\/:*?\"<>|";
			// A name of only spaces trims to empty and is refused here.
			if(listName.Equals(""))
			{
				MessageBox.Show("A list requires a name.","Need Name",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				this.textName.Focus();
				return false;
			}
			else if(listName.IndexOfAny(invalidFileChars.ToCharArray()) != -1)
			{
				MessageBox.Show("A list name cannot contain following special characters. \\,/,:,*,?,\",<,>,| ","Change List Name",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				this.textName.Focus();
				return false;
			}
            else if(GlobalSplashShopper.SplashDB.Lists.getID(listName)!=-1)
			{
				// getID returns -1 when no list has the name. In edit mode a match is allowed when
				// it is the list being edited itself. For example, keeping "Groceries" unchanged
				// on list 4 finds ID 4 and passes.
				if(frmListOfLists.listMode==frmListOfLists.EDIT_LIST)
				{
					if(GlobalSplashShopper.SplashDB.Lists.getID(listName)!=activeList.ID)
					{
						MessageBox.Show("A list with that name already exists.Choose another name and try again.","Duplicate name",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						this.textName.Focus();
						return false;
					}
				}
				else if(frmListOfLists.listMode==frmListOfLists.NEW_LIST)
				{
					MessageBox.Show("A list with that name already exists.Choose another name and try again.","Duplicate name",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					this.textName.Focus();
					return false;
				}
			}

			try
			{
				// The parsed value is thrown away, because this only checks that the text parses.
				// NumberStyles.Float accepts a sign, so "-2" passes here and is caught by the
				// negative check below, while "abc" fails.
				decimal.Parse(this.textTax.Text,NumberStyles.Float);
			}
			catch(Exception)
			{
				MessageBox.Show("Please enter valid Tax Rate.","Tax Rate",MessageBoxButtons.OK,MessageBoxIcon.Warning);

				// A bad entry is replaced with 0 for a new list, or with the list's stored rate
				// when editing, before focus returns to the box.
				if(frmListOfLists.listMode==frmListOfLists.NEW_LIST)
				{
					this.textTax.Text="0";
				}
				else if(frmListOfLists.listMode==frmListOfLists.EDIT_LIST)
				{
					this.textTax.Text=this.activeList.Tax.ToString();
				}
				this.textTax.Focus();
				return false;
			}

			// Parsed again as double. Zero is allowed and only values below zero are refused.
			if(Convert.ToDouble(this.textTax.Text)<0)
			{
				MessageBox.Show("Tax Rate cannot be negative.","Negative Tax Rate",MessageBoxButtons.OK,MessageBoxIcon.Warning);

				if(frmListOfLists.listMode==frmListOfLists.NEW_LIST)
				{
					this.textTax.Text="0";
				}
				else if(frmListOfLists.listMode==frmListOfLists.EDIT_LIST)
				{
					this.textTax.Text=this.activeList.Tax.ToString();
				}
				this.textTax.Focus();
				return false;
			}

			return true;
		}

		public void okForm()
		{
			//Call this to save the new list or the edits to the active list.
			if(frmListOfLists.listMode==frmListOfLists.NEW_LIST)
			{
				// addNew creates the record first. The assignments below are bracketed by
				// beginEdit and endEdit.
				List newlist=GlobalSplashShopper.SplashDB.Lists.addNew();
				
				newlist.beginEdit();
				newlist.Custom1=textCustom1.Text.Trim();
				newlist.Custom2=textCustom2.Text.Trim();
				newlist.FontName="Tahoma";
				newlist.FontSize=9;
				newlist.FontStyle=0;
				newlist.HeaderColor=0;
				// A zero index, meaning no icon was picked, becomes the default 33, so a saved
				// list never has icon 0.
				if(imageButton1.ButtonIndex==0)
				{
					imageButton1.ButtonIndex=33;
				}
				newlist.Icon=imageButton1.ButtonIndex;
				newlist.MarkEditedItemsAsNeeded=true;
				newlist.MarkNewItemsAsTaxable=false;
				newlist.Name=textName.Text.Trim();
				newlist.nNeededItems=0;
				newlist.RowColor=0;
				newlist.ShowColumnCategory=true;
				newlist.ShowColumnCustom1=false;
				newlist.ShowColumnCustom2=false;
				newlist.ShowColumnIsCoupon=false;
				newlist.ShowColumnNote=false;
				newlist.ShowColumnPrice=true;
				newlist.ShowColumnQty=false;
				newlist.ShowColumnStore=false;
				newlist.ShowColumnUnits=false;
				newlist.ShowCompletedItemsInNeedview=false;
				newlist.ShowDecimalsInPriceColumn=true;
				newlist.ShowTotal=true;
				newlist.SortCompletedItemsAtBottom=false;
				newlist.Store=this.textStore.Text;               
				newlist.Tax=Convert.ToDouble(this.textTax.Text);
				
				//restrict tax to two decimals
				decimal taxrate=decimal.Round((decimal) newlist.Tax,2);   
				// decimal.Round uses round-half-to-even, so 7.456 becomes 7.46 and 7.125 becomes
				// 7.12.
				newlist.Tax=(double) taxrate;
				
				newlist.TrackPerStorePrices=this.chkBoxTrackPrices.Checked;
				newlist.endEdit();
				return;
			}
			else if(frmListOfLists.listMode==frmListOfLists.EDIT_LIST)
			{
				// Only the fields shown on this form change. Display and column settings of the
				// existing list keep their values.
				activeList.beginEdit();
				activeList.Name=this.textName.Text.Trim();
				activeList.Store=this.textStore.Text.Trim();
				activeList.Custom1=this.textCustom1.Text.Trim();
				activeList.Custom2=this.textCustom2.Text.Trim();
				if(imageButton1.ButtonIndex==0)
				{
					imageButton1.ButtonIndex=33;
				}
				activeList.Icon=imageButton1.ButtonIndex;
				// validateFields has already confirmed that this text parses and is not negative.
				activeList.Tax=Convert.ToDouble(this.textTax.Text);
				//restrict tax to two decimals
				decimal taxrate=decimal.Round((decimal) activeList.Tax,2);   
				activeList.Tax=(double) taxrate;
				activeList.TrackPerStorePrices=this.chkBoxTrackPrices.Checked;
				activeList.endEdit();
				return;
			}
		}
    }
}
