/*
 * Lets the user view and edit the note text of one Item in a multiline box that fills the screen.
 * The Item passed in is the only state shared with the caller: its Note is read into the box at
 * load and written back when the form closes through Done or a confirmed Delete. Load runs
 * setFormControls, which sizes the form and box to the screen's working area. Delete asks for
 * confirmation only when the box holds text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SplashShopper
{
	/// <summary>
	/// Summary description for frmNote.
	/// </summary>
	public class frmNote : System.Windows.Forms.Form
	{
		//Scope
        private System.Windows.Forms.MenuItem menuDone;
        private System.Windows.Forms.MenuItem menuDelete;
        

		//Local Variables
		//Item
		private Item item;

		//Component Designer generated code	
		private System.Windows.Forms.TextBox txtNote;
		private System.Windows.Forms.MainMenu mainMenu1;
		//Constructor
        public frmNote(Item item_)
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            item = item_;			
		}			
		private void setFormControls()
		{
			Rectangle r = Screen.PrimaryScreen.WorkingArea;
			this.Size = new Size(r.Width, r.Height);
			// The box takes the full form size, so the note area covers the whole working area.
			this.txtNote.Size = this.Size;
			this.txtNote.Refresh();
			this.txtNote.Update();
			this.Invalidate();
			this.txtNote.Multiline = true;
            // A non-empty stored note fills the empty box at load; edits kept when Delete is
            // declined stay.
            if (this.item.Note.CompareTo("") != 0 && this.txtNote.Text.CompareTo("") == 0)
            {
                this.txtNote.Text = item.Note;
            }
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
            this.menuDone = new System.Windows.Forms.MenuItem();
            this.menuDelete = new System.Windows.Forms.MenuItem();

            this.mainMenu1.MenuItems.Add(this.menuDone);
            this.mainMenu1.MenuItems.Add(this.menuDelete);

            this.menuDone.Text = "Done";
            this.menuDone.Click += new System.EventHandler(this.menuDone_Click);
            this.menuDelete.Text = "Delete";
            this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);

			this.txtNote = new System.Windows.Forms.TextBox();
			this.txtNote.Location = new Point(0, 0);
			this.txtNote.Size = new Size(176, 24);
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.txtNote);
			this.Menu = this.mainMenu1;
			this.Text = "Note";
			this.Deactivate += new System.EventHandler(this.frmNote_Deactivate);
			this.Closed += new System.EventHandler(this.frmNote_Closed);
			this.Load += new System.EventHandler(this.frmNote_Load);
		}
		#endregion		
        //Event Handling
		private void menuDone_Click(object sender, System.EventArgs e)
		{
            this.cancel();         
		}		
        private void cancel()
        {
            // Done and a confirmed Delete both end here, so whatever the box holds, an empty
            // string included, becomes item.Note before the form closes.
            this.item.Note = this.txtNote.Text;
            this.Close();
        }
        private void menuDelete_Click(object sender, System.EventArgs e)
        {
            // An empty box makes Delete do nothing, with no prompt shown.
            if (this.txtNote.Text.CompareTo("") != 0)
            {
                DialogResult dr = MessageBox.Show("Delete current note?", "Delete Note", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);           
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    // Clearing the box before cancel makes the saved note empty.
                    this.txtNote.Text = "";
                    this.cancel();
                }
                else
                {
                    // Declining switches Multiline off, then setFormControls resizes the form and
                    // box and turns Multiline back on; the typed text is kept because the box is
                    // not empty.
                    this.txtNote.Multiline = false;
                    this.setFormControls();
                }
            }
        }              
		private void frmNote_Deactivate(object sender, System.EventArgs e)
		{ 					
		}
		private void frmNote_Closed(object sender, System.EventArgs e)
		{				
		}		
		private void frmNote_Load(object sender, System.EventArgs e)
		{
			// Sizing happens on Load rather than in the constructor, so the stored note is copied
			// in only after the form is built.
			this.setFormControls();
		}		
	}
}
