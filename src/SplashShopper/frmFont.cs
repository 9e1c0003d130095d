/*
 * Lets the user pick a font name, a size and bold, italic or underline for the parent's active
 * list. The constructor loads the list's current settings into the controls. Ok writes them back
 * to the list in one edit and calls the parent's changeFont to apply them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SplashShopper
{
	/// <summary>
	/// Picks the font of the parent's list views. Ok stores name, size and style in the active
	/// list and has the parent apply them; Cancel changes nothing.
	/// </summary>
	public class frmFont : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem okMenu;
		private System.Windows.Forms.MenuItem cancelMenu;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmboName;
		private System.Windows.Forms.ComboBox cmboSize;
		private System.Windows.Forms.CheckBox chkBold;
		private System.Windows.Forms.CheckBox chkItalic;
		private System.Windows.Forms.CheckBox chkUnderline;
		private frmShopper parent = null;
		private List activeList = null;

		public frmFont(frmShopper parent_)
		{
			InitializeComponent();
			parent = parent_;
			activeList = parent.activeList;
			// A drop-down list can select only one of its own items, so a stored name or size
			// missing from the fixed choices is added first; otherwise nothing would be selected.
			if (!cmboName.Items.Contains(activeList.FontName))
				cmboName.Items.Add(activeList.FontName);
			cmboName.SelectedItem = activeList.FontName;
			if (!cmboSize.Items.Contains(activeList.FontSize.ToString()))
				cmboSize.Items.Add(activeList.FontSize.ToString());
			cmboSize.SelectedItem = activeList.FontSize.ToString();
			// The style is stored as an int of FontStyle flags: Bold is 1, Italic 2 and Underline
			// 4, so a stored 3 checks Bold and Italic.
			FontStyle style = (FontStyle)activeList.FontStyle;
			chkBold.Checked = (style & FontStyle.Bold) != 0;
			chkItalic.Checked = (style & FontStyle.Italic) != 0;
			chkUnderline.Checked = (style & FontStyle.Underline) != 0;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.okMenu = new System.Windows.Forms.MenuItem();
			this.cancelMenu = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cmboName = new System.Windows.Forms.ComboBox();
			this.cmboSize = new System.Windows.Forms.ComboBox();
			this.chkBold = new System.Windows.Forms.CheckBox();
			this.chkItalic = new System.Windows.Forms.CheckBox();
			this.chkUnderline = new System.Windows.Forms.CheckBox();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.okMenu);
			this.mainMenu1.MenuItems.Add(this.cancelMenu);
			// 
			// okMenu
			// 
			this.okMenu.Text = "Ok";
			this.okMenu.Click += new System.EventHandler(this.okMenu_Click);
			// 
			// cancelMenu
			// 
			this.cancelMenu.Text = "Cancel";
			this.cancelMenu.Click += new System.EventHandler(this.cancelMenu_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 8);
			this.label1.Size = new System.Drawing.Size(60, 20);
			this.label1.Text = "Font :";
			// 
			// cmboName
			// 
			this.cmboName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmboName.Items.Add("Tahoma");
			this.cmboName.Items.Add("Courier New");
			this.cmboName.Items.Add("Frutiger Linotype");
			this.cmboName.Location = new System.Drawing.Point(70, 6);
			this.cmboName.Size = new System.Drawing.Size(160, 22);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(4, 36);
			this.label2.Size = new System.Drawing.Size(60, 20);
			this.label2.Text = "Size :";
			// 
			// cmboSize
			// 
			this.cmboSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmboSize.Items.Add("7");
			this.cmboSize.Items.Add("8");
			this.cmboSize.Items.Add("9");
			this.cmboSize.Items.Add("10");
			this.cmboSize.Items.Add("11");
			this.cmboSize.Items.Add("12");
			this.cmboSize.Items.Add("14");
			this.cmboSize.Location = new System.Drawing.Point(70, 34);
			this.cmboSize.Size = new System.Drawing.Size(60, 22);
			// 
			// chkBold
			// 
			this.chkBold.Location = new System.Drawing.Point(4, 64);
			this.chkBold.Size = new System.Drawing.Size(100, 20);
			this.chkBold.Text = "Bold";
			// 
			// chkItalic
			// 
			this.chkItalic.Location = new System.Drawing.Point(4, 88);
			this.chkItalic.Size = new System.Drawing.Size(100, 20);
			this.chkItalic.Text = "Italic";
			// 
			// chkUnderline
			// 
			this.chkUnderline.Location = new System.Drawing.Point(4, 112);
			this.chkUnderline.Size = new System.Drawing.Size(100, 20);
			this.chkUnderline.Text = "Underline";
			// 
			// frmFont
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.chkUnderline);
			this.Controls.Add(this.chkItalic);
			this.Controls.Add(this.chkBold);
			this.Controls.Add(this.cmboSize);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmboName);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Text = "Font";

		}
		#endregion

		private void okMenu_Click(object sender, System.EventArgs e)
		{
			FontStyle style = FontStyle.Regular;
			if (chkBold.Checked) style |= FontStyle.Bold;
			if (chkItalic.Checked) style |= FontStyle.Italic;
			if (chkUnderline.Checked) style |= FontStyle.Underline;
			// The List setters throw outside edit mode.
			activeList.beginEdit();
			activeList.FontName = (string)cmboName.SelectedItem;
			// Every size entry is a digit string, whether it came from the designer or from an
			// int's ToString.
			activeList.FontSize = Int32.Parse((string)cmboSize.SelectedItem);
			activeList.FontStyle = (int)style;
			activeList.endEdit();
			parent.changeFont();
			parent.isPrefs = false;
			Close();
		}

		private void cancelMenu_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
