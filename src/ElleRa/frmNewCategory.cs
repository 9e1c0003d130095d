/*
 * Shows a full-screen dialog for editing a List object's properties: name, store label, two custom
 * labels, tax rate, the per-store price flag and an icon. The constructor creates the controls and
 * moves the inputs into a scrollable panel. It sizes everything to the screen's working area,
 * loads the list's values when it is not new, and calls beginEdit. Ok validates the input, writes
 * every field back, calls endEdit and closes; Cancel calls cancelEdit only for a new list. The
 * icon choice lives in ImageIndex, which frmImage sets through setImageIndex, and the panel's
 * Paint handler draws that image beside the name label.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace ElleRa
{
	public class frmNewCategory : System.Windows.Forms.Form
	{
		/// <summary>
		/// Position in imgList of the icon that is drawn and saved on Ok; it starts at
		/// GlobalElleRa.defaultIcon and is replaced by the list's own icon for an existing list.
		/// </summary>
		private int ImageIndex = 0;
		private MenuItem menuOk;
		private MenuItem menuItem1;
		private MenuItem menuTip;
		private MenuItem menuChangeIcon;
		private MenuItem menuCancel;
		private ImageList imgList;
		private List newList;
		private Panel panel1;
		private Label lblPercent;
		private TextBox txtRate;
		private TextBox txtCustom2;
		private TextBox txtCustom1;
		private TextBox txtStore;
		private TextBox txtName;
		private CheckBox chBoxPer_Store;
		private Label lblTax;
		private Label lblCustom2;
		private Label lblCustom1;
		private Label lblStore;
		private Label lblName;
		private VScrollBar vScrollBar1;
		/// <summary>
		/// Graphics from the most recent panel paint, only meaningful during that Paint call.
		/// </summary>
		Graphics g;



		private MainMenu mainMenu1;

		public frmNewCategory(List list_)
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates these controls; putting the inputs in
			// panel1 lets them scroll together with the labels.
			addControls();
			setControlPositions();
			imgList = GlobalElleRa.imgList;
			this.newList = list_;
			ImageIndex = GlobalElleRa.defaultIcon;
			// A new list keeps the designer defaults "Store", "Custom1", "Custom2" and "0.00".
			if(!this.newList.isNew)
			{
				setControls();
			}
			// Every exit through Ok ends this edit with endEdit; Cancel calls cancelEdit only when
			// the list is new.
			this.newList.beginEdit();
			txtName.Focus();
		}

		private void setControlPositions()
		{
			Rectangle rect = Screen.PrimaryScreen.WorkingArea;
            
            this.ClientSize = new Size(rect.Width, rect.Height);
			Size size = lblName.Size;
			// Widths come from the working area less the scrollbar; with a 240-pixel width and the
			// 6-pixel bar, each text box becomes 227 wide.
			lblName.Size = new Size(rect.Width -vScrollBar1.Width - 30  ,size.Height);
			Point loc = txtName.Location;
			Size s1 = txtName.Size;
			txtName.Size = new Size(rect.Width - vScrollBar1.Width - 7,s1.Height);
			txtStore.Size = new Size(rect.Width - vScrollBar1.Width - 7,s1.Height);
			txtCustom1.Size = new Size(rect.Width - vScrollBar1.Width - 7,s1.Height);
			txtCustom2.Size = new Size(rect.Width - vScrollBar1.Width - 7,s1.Height);
		
			s1 = txtRate.Size;
			// The rate box takes half the screen width, and the percent label sits 2 pixels to its
			// right.
			txtRate.Size = new Size(rect.Width/2,s1.Height);
			loc = lblPercent.Location;
			lblPercent.Location = new Point(txtRate.Location.X + txtRate.Size.Width + 2,loc.Y);
			Size s3 = this.chBoxPer_Store.Size;
			chBoxPer_Store.Size = new Size(rect.Width - vScrollBar1.Width - 7,s3.Height);
			Size s4 = panel1.Size;
			// The panel is twice the working height, so lower fields come into view by moving
			// panel1.Top rather than by scrolling the form.
			panel1.Size = new Size(rect.Width ,rect.Height*2);
			loc = vScrollBar1.Location;
			vScrollBar1.Location = new Point(rect.Width - vScrollBar1.Width,loc.Y);
			s4 = vScrollBar1.Size;
			vScrollBar1.Size = new Size(s4.Width,panel1.Size.Height);
		
			
		}



		private void setControls()
		{
			txtName.Text = newList.Name;
			txtStore.Text = newList.Store;
			txtCustom1.Text = newList.Custom1;
			txtCustom2.Text = newList.Custom2;
			// A zero tax converts to "0" and is shown as "0.00" to match the default; other values
			// appear as converted, for example 7.5 shows as "7.5".
			txtRate.Text = Convert.ToString(newList.Tax);
			if(txtRate.Text.Equals("0"))
			{
				txtRate.Text = "0.00";
			}
			if(newList.TrackPerStorePrices)
				chBoxPer_Store.Checked = true;
			else
				chBoxPer_Store.Checked = false;

			ImageIndex = newList.Icon;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuTip = new System.Windows.Forms.MenuItem();
			this.menuChangeIcon = new System.Windows.Forms.MenuItem();
			this.menuCancel = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblPercent = new System.Windows.Forms.Label();
			this.lblCustom2 = new System.Windows.Forms.Label();
			this.lblCustom1 = new System.Windows.Forms.Label();
			this.lblStore = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.lblTax = new System.Windows.Forms.Label();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.chBoxPer_Store = new System.Windows.Forms.CheckBox();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtStore = new System.Windows.Forms.TextBox();
			this.txtCustom1 = new System.Windows.Forms.TextBox();
			this.txtCustom2 = new System.Windows.Forms.TextBox();
			this.txtRate = new System.Windows.Forms.TextBox();
			this.mainMenu1.MenuItems.Add(this.menuOk);
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.menuOk.Text = "Ok";
			this.menuOk.Click += new System.EventHandler(this.menuOk_Click);
			this.menuItem1.MenuItems.Add(this.menuTip);
			this.menuItem1.MenuItems.Add(this.menuChangeIcon);
			this.menuItem1.MenuItems.Add(this.menuCancel);
			this.menuItem1.Text = "Options";
			this.menuTip.Text = "Tip";
			this.menuTip.Click += new System.EventHandler(this.menuTip_Click);
			this.menuChangeIcon.Text = "Change Icon";
			this.menuChangeIcon.Click += new System.EventHandler(this.menuChangeIcon_Click);
			this.menuCancel.Text = "Cancel";
			this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);
			this.panel1.Controls.Add(this.vScrollBar1);
			this.panel1.Controls.Add(this.lblTax);
			this.panel1.Controls.Add(this.lblName);
			this.panel1.Controls.Add(this.lblStore);
			this.panel1.Controls.Add(this.lblCustom1);
			this.panel1.Controls.Add(this.lblCustom2);
			this.panel1.Controls.Add(this.lblPercent);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Size = new System.Drawing.Size(176, 323);
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			this.lblPercent.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblPercent.Location = new System.Drawing.Point(90, 228);
			this.lblPercent.Size = new System.Drawing.Size(14, 19);
			this.lblPercent.Text = "%";
			this.lblPercent.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblCustom2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblCustom2.Location = new System.Drawing.Point(3, 150);
			this.lblCustom2.Size = new System.Drawing.Size(84, 22);
			this.lblCustom2.Text = "Custom 2:";
			this.lblCustom1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblCustom1.Location = new System.Drawing.Point(3, 100);
			this.lblCustom1.Size = new System.Drawing.Size(84, 22);
			this.lblCustom1.Text = "Custom 1:";
			this.lblStore.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblStore.Location = new System.Drawing.Point(3, 50);
			this.lblStore.Size = new System.Drawing.Size(84, 22);
			this.lblStore.Text = "Store Menu:";
			this.lblName.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblName.Location = new System.Drawing.Point(3, 0);
			this.lblName.Size = new System.Drawing.Size(84, 22);
			this.lblName.Text = "Name:";
			this.lblTax.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblTax.Location = new System.Drawing.Point(3, 200);
			this.lblTax.Size = new System.Drawing.Size(84, 22);
			this.lblTax.Text = "Tax Rate:";
			this.vScrollBar1.Location = new System.Drawing.Point(170, 0);
			this.vScrollBar1.Size = new System.Drawing.Size(6, 323);
			this.chBoxPer_Store.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.chBoxPer_Store.Location = new System.Drawing.Point(3, 250);
			this.chBoxPer_Store.Size = new System.Drawing.Size(164, 22);
			this.chBoxPer_Store.Text = "Track Per-Store Prices";
			this.chBoxPer_Store.GotFocus += new System.EventHandler(this.txtCustom2_GotFocus);
			this.txtName.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.txtName.Location = new System.Drawing.Point(3, 25);
			this.txtName.MaxLength = 26;
			this.txtName.Size = new System.Drawing.Size(164, 22);
			this.txtName.GotFocus += new System.EventHandler(this.txtName_GotFocus);
			this.txtStore.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.txtStore.Location = new System.Drawing.Point(3, 75);
			this.txtStore.MaxLength = 15;
			this.txtStore.Size = new System.Drawing.Size(164, 22);
			this.txtStore.Text = "Store";
			this.txtStore.GotFocus += new System.EventHandler(this.txtName_GotFocus);
			this.txtCustom1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.txtCustom1.Location = new System.Drawing.Point(3, 125);
			this.txtCustom1.MaxLength = 32;
			this.txtCustom1.Size = new System.Drawing.Size(164, 22);
			this.txtCustom1.Text = "Custom1";
			this.txtCustom1.GotFocus += new System.EventHandler(this.txtName_GotFocus);
			this.txtCustom2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.txtCustom2.Location = new System.Drawing.Point(3, 175);
			this.txtCustom2.MaxLength = 32;
			this.txtCustom2.Size = new System.Drawing.Size(164, 22);
			this.txtCustom2.Text = "Custom2";
			this.txtCustom2.GotFocus += new System.EventHandler(this.txtCustom2_GotFocus);
			this.txtRate.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.txtRate.Location = new System.Drawing.Point(3, 225);
			this.txtRate.MaxLength = 6;
			this.txtRate.Size = new System.Drawing.Size(81, 22);
			this.txtRate.Text = "0.00";
			this.txtRate.GotFocus += new System.EventHandler(this.txtCustom2_GotFocus);
			this.txtRate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRate_KeyPress);
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.panel1);
			this.Menu = this.mainMenu1;
			this.Text = "List Info";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Deactivate += new System.EventHandler(this.frmNewCategory_Deactivate);
			this.Closed += new System.EventHandler(this.frmNewCategory_Closed);

		}

		#endregion

		private void menuCancel_Click(object sender, System.EventArgs e)
		{
			// menuOk_Click also ends here after endEdit, so for a new list cancelEdit runs after
			// endEdit on that path too.
			if(this.newList.isNew)
				this.newList.cancelEdit();
			
			Close();
		}

		private void addControls()
		{ 
			panel1.Controls.Add(txtName);
			panel1.Controls.Add(txtStore);
			panel1.Controls.Add(txtCustom1);
			panel1.Controls.Add(txtCustom2);
			panel1.Controls.Add(txtRate);
			panel1.Controls.Add(chBoxPer_Store);
		
		}

		private void menuOk_Click(object sender, System.EventArgs e)
		{
			string invalidChars = "\\/:*?\"<>|";
			string strListName = txtName.Text.Trim();
			// The name is trimmed first, so a name made only of spaces counts as empty.
			if(strListName.CompareTo("") == 0)
			{
				MessageBox.Show("A list requires a name.", "Need Name", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

				txtName.Focus();
				return;			
			}

			
			if(strListName.IndexOfAny(invalidChars.ToCharArray()) != -1)
			{ 
				MessageBox.Show("A list name cannot contain following special characters. "+@"\"+",/,:,*,?,"+'"'+",<,>,| ", "Change List Name", 
								MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			
			}
			// MaxLength stops typing past 6 characters, but text placed by setControls from a
			// stored tax can be longer, and this rejects it.
			if(txtRate.Text.Length > txtRate.MaxLength )
			{
				MessageBox.Show("Tax Rate cannot be greater than 99999", "New List", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;			
			}

			// A result of -1 is treated as no list with this name; a match on this list's own ID
			// allows saving under an unchanged name.
			if (GlobalElleRa.sDB.Lists.getID(strListName) == -1 || GlobalElleRa.sDB.Lists.getID(strListName) == this.newList.ID)
			{
				try
				{
					this.newList.Name = strListName;
					// Empty fields fall back to the same defaults the designer puts in the boxes;
					// these texts are not trimmed.
					if ( txtStore.Text.CompareTo("") == 0 )
						this.newList.Store = "Store";
					else
						this.newList.Store = txtStore.Text;

					if ( txtCustom1.Text.CompareTo("") == 0 )
						this.newList.Custom1 = "Custom1";
					else
						this.newList.Custom1 = txtCustom1.Text;

					if ( txtCustom2.Text.CompareTo("") == 0 )
						this.newList.Custom2 = "Custom2";
					else
						this.newList.Custom2 = txtCustom2.Text;

					if(txtRate.Text.CompareTo("") == 0)
						this.newList.Tax = 0;
					else
					{
						try
						{
							// Rounds to two places with decimal's default to-even rule, so "7.125"
							// becomes 7.12; text that does not parse, such as ".", saves as 0.
							decimal q = Math.Round(Convert.ToDecimal(txtRate.Text),2);
							this.newList.Tax = Convert.ToDouble(q);
						}
						catch (Exception)
						
						{
							this.newList.Tax = 0;
						}

					}
					if ( chBoxPer_Store.Checked == true )
						this.newList.TrackPerStorePrices = true;
					else
						this.newList.TrackPerStorePrices = false;
				

					this.newList.Icon = ImageIndex;
					// Font and colour settings are reset to these fixed values on every save, for
					// new and existing lists alike.
					this.newList.FontName = "Nina";
					this.newList.FontSize = 11;
					this.newList.FontStyle = 0;
					this.newList.RowColor = 0;
					this.newList.HeaderColor = 0;

					this.newList.endEdit();
				}
				catch(System.Data.ConstraintException)
				{
					// A ConstraintException thrown while assigning the fields or in endEdit is
					// reported as a duplicate name, and the name is selected for retyping.
					MessageBox.Show("List name already exists.", "Duplicate List", 
						MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

					txtName.Focus();
					txtName.SelectionStart = 0;
					txtName.SelectionLength = txtName.Text.Length;
					return;
				}
				// DialogResult is set before closing through the cancel handler.
				DialogResult = DialogResult.OK;
				menuCancel_Click(sender,e);
			}
			else
			{
				MessageBox.Show("A list with that name already exists." + "Choose another name and try again.", "Duplicate List", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				txtName.SelectAll();
				return;
			}

		}

		private void menuTip_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("You can Create an unlimited number of lists.Each list contains it's own set of custom stores, categories, two custom fields, a custom icon and tax rate. You may also choose to track per-store prices(in the Stores dialog).", "Tips", 
				MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		private void menuChangeIcon_Click(object sender, System.EventArgs e)
		{

			// frmImage gets this form so it can call setImageIndex.
			frmImage frm = new frmImage(this);
			DialogResult res = frm.ShowDialog();
			if(res == DialogResult.Cancel)
			{
				frm.Close();
			}
			frm.Dispose();
		}

		public void setImageIndex(int imageNo)
		{
			ImageIndex = imageNo;
		}
		
		private void txtRate_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool ret = false;
			int index = txtRate.Text.IndexOf('.');
			if(index >= 0) 
				ret = true;

			// Lets through digits, backspace (8) and one '.', judged against the current text:
			// after "7.5" another '.' is refused, even when it would replace a selected dot.
			if((e.KeyChar <'0' || e.KeyChar > '9') && e.KeyChar != 8) 
				if(e.KeyChar != '.' || ret) 
					e.Handled = true;
					
		}
		private void frmNewCategory_Closed(object sender, System.EventArgs e)
		{
		}

		private void frmNewCategory_Deactivate(object sender, System.EventArgs e)
		{
		}

		private void txtCustom2_GotFocus(object sender, System.EventArgs e)
		{
			// Shared by the checkbox, txtCustom2 and txtRate; it scrolls the panel so the Custom 2
			// label (y 150) sits at the top and moves the scrollbar to its end.
			if(panel1.Top + Screen.PrimaryScreen.WorkingArea.Height != 0)
			{ 				
				panel1.Top = 0;
			
				panel1.Top = (-lblCustom2.Location.Y );
				vScrollBar1.Value = vScrollBar1.Maximum;
			}
		}

		private void txtName_GotFocus(object sender, System.EventArgs e)
		{
			// Used by txtName, txtStore and txtCustom1 to bring the panel back to its top.
			if(panel1.Top != 0)
			{
				panel1.Top = 0;
				vScrollBar1.Value = vScrollBar1.Minimum;
			}
		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			g = e.Graphics;
			IEnumerable imglst = imgList.Images;
			int counter = 0;
			Point loc  = lblName.Location;
			// Counts through the images until ImageIndex; an index past the end draws nothing.
			foreach(Object image in imglst)
			{ 
				
				if (counter == ImageIndex)
				{
					int height = loc.Y + lblName.Size.Height;
					// With lblName at y 0 and height 22, y is (0 + 22)/2 - 9 = 2; x is just right
					// of the label, whose width setControlPositions has made screen-dependent.
					g.DrawImage((Image) image,loc.X + lblName.Size.Width + 2,(loc.Y + height)/2 - 9);
					break;
				}
				counter++;
			}
		}
	}
}
