/*
 * Lets the user pick one saved QuickList and, after confirming, asks the shared database to update
 * it. The combo box is bound to the QuickLists data source of the global database, showing Name
 * and carrying ID as the value. Ok passes the selected ID to updateQuickList and closes, while
 * Cancel only closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SplashShopper
{
	/// <summary>
	/// Summary description for frmUpdateQuick.
	/// </summary>
	public class frmUpdateQuick : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblList;		
        private System.Windows.Forms.ComboBox cmbQuickList;
		private System.Windows.Forms.MenuItem menuOk;
		private System.Windows.Forms.MenuItem menuCancel;
		private SplashShopperDataBase sDB;
		private System.Windows.Forms.MainMenu mainMenu1;
		//Constructor
        public frmUpdateQuick()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
			// InitializeComponent must run first, since setFormControls resizes controls it
			// creates.
			this.setFormControls();							
			// sDB must be set before loadCombo, which reads its QuickLists.
			this.sDB = GlobalSplashShopper.sDB;
			this.loadCombo();
									
		}			
		private void setFormControls()
		{
			Rectangle r = Screen.PrimaryScreen.WorkingArea;
			this.Size = new Size(r.Width, r.Height);
			Size s = this.lblList.Size;			
			// The label spans the screen width less 7 and grows 10 pixels taller, so a 240-wide
			// screen turns its 173x39 size into 233x49.
			this.lblList.Size = new Size(r.Width - 7, (int)(s.Height + 10));
			s = this.cmbQuickList.Size;
			this.cmbQuickList.Size = new Size(r.Width - 7, (int)(s.Height));
		}
		private void loadCombo()
		{
			this.cmbQuickList.DataSource = this.sDB.QuickLists.DataSource;
			this.cmbQuickList.DisplayMember = "Name";
			this.cmbQuickList.ValueMember = "ID";
			// The first selection is the entry whose ID value matches "1".
			this.cmbQuickList.SelectedValue = "1";
		}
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
			this.menuCancel = new System.Windows.Forms.MenuItem();
			this.mainMenu1.MenuItems.Add(this.menuOk);
			this.mainMenu1.MenuItems.Add(this.menuCancel);			
			this.menuOk.Text = "Ok";
			this.menuOk.Click += new System.EventHandler(this.menuOk_Click);
			this.menuCancel.Text = "Cancel";
			this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);

			this.lblList			= new System.Windows.Forms.Label();
			this.cmbQuickList		= new System.Windows.Forms.ComboBox();
		
			//Label					
			this.lblList.Location	= new Point(3, 6);
			this.lblList.Size		= new Size(173, 39);
			this.lblList.Text		= "Select the QuickList you would like to update:";
												
			this.cmbQuickList.Location = new Point(3, 66);					
			this.cmbQuickList.Size = new Size(173, 24);										
														
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.lblList);						
			this.Controls.Add(this.cmbQuickList);			
			this.Menu = this.mainMenu1;					
			this.Text = "Update QuickList";
			this.Deactivate += new System.EventHandler(this.frmUpdateQuick_Deactivate);
			this.Closed += new System.EventHandler(this.frmUpdateQuick_Closed);		
		}		
		#endregion								
		#region Event Handling
		private void menuOk_Click(object sender, System.EventArgs e)
		{
			DialogResult dr = MessageBox.Show("Are you sure you want to update the selected QuickList?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);           
			if (dr == System.Windows.Forms.DialogResult.Yes)
			{			
				// The selected row's ID value is unboxed to int and passed on.
				this.sDB.QuickLists.updateQuickList((int)this.cmbQuickList.SelectedValue);	
				// After the update the Cancel handler is reused just to close the form.
				this.menuCancel_Click(sender, e);
			}
		}	
		private void menuCancel_Click(object sender, System.EventArgs e)
		{
            this.Close();
		}		
		private void frmUpdateQuick_Deactivate(object sender, System.EventArgs e)
		{ 					
		}
		private void frmUpdateQuick_Closed(object sender, System.EventArgs e)
		{				
		}
		#endregion
	}
}
