/*
 * Builds a form holding 64 image buttons in an 8 by 8 grid, each showing one image from
 * GlobalSplashShopper.imageList1, and reports the clicked button's index back to the frmListInfo
 * that created it. The constructor creates and positions every button and collects them into an
 * array whose position matches each button's ButtonIndex. It then assigns images by that position
 * and wires every click to one shared handler. Clicking a button calls the owner's selectedIcon
 * with that index and closes the form, while the Cancel menu item closes it without calling the
 * owner.
 */
#region Using directives

using System;using System.IO;
using System.Windows.Forms;
using System.Threading;using System.Xml;

#endregion
namespace SplashShopper
{
	using ImageButton = global::ImageButton.ImageButton;
	/// <summary>
	/// Summary description for frmIcons.
	/// </summary>
	public class frmIcons : System.Windows.Forms.Form
	{
		/// <summary>
		/// The form's single menu item; InitializeComponent labels it Cancel and wires it to
		/// menuItem1_Click.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MainMenu mainMenu1;
		/// <summary>
		/// The 64 grid buttons. The number in each name counts row by row from the top-left
		/// starting at 1 (8*row + col + 1), while ButtonIndex counts column by column (8*col +
		/// row). For example, imb3 sits in row 0, column 2 and has ButtonIndex 16.
		/// </summary>
		private ImageButton imb3;
		private ImageButton imb2;
		private ImageButton imb1;
		private ImageButton imb6;
		private ImageButton imb5;
		private ImageButton imb4;
		private ImageButton imb8;
		private ImageButton imb7;
		private ImageButton imb11;
		private ImageButton imb14;
		private ImageButton imb16;
		private ImageButton imb10;
		private ImageButton imb13;
		private ImageButton imb15;
		private ImageButton imb9;
		private ImageButton imb12;
		private ImageButton imb19;
		private ImageButton imb22;
		private ImageButton imb24;
		private ImageButton imb18;
		private ImageButton imb21;
		private ImageButton imb23;
		private ImageButton imb17;
		private ImageButton imb20;
		private ImageButton imb27;
		private ImageButton imb30;
		private ImageButton imb32;
		private ImageButton imb26;
		private ImageButton imb29;
		private ImageButton imb31;
		private ImageButton imb25;
		private ImageButton imb28;
		private ImageButton imb35;
		private ImageButton imb38;
		private ImageButton imb40;
		private ImageButton imb34;
		private ImageButton imb37;
		private ImageButton imb39;
		private ImageButton imb33;
		private ImageButton imb36;
		private ImageButton imb43;
		private ImageButton imb46;
		private ImageButton imb48;
		private ImageButton imb42;
		private ImageButton imb45;
		private ImageButton imb47;
		private ImageButton imb41;
		private ImageButton imb44;
		private ImageButton imb51;
		private ImageButton imb54;
		private ImageButton imb56;
		private ImageButton imb50;
		private ImageButton imb53;
		private ImageButton imb55;
		private ImageButton imb49;
		private ImageButton imb52;
		private ImageButton imb59;
		private ImageButton imb62;
		private ImageButton imb64;
		private ImageButton imb58;
		private ImageButton imb61;
		private ImageButton imb63;
		private ImageButton imb57;
		private ImageButton imb60;
		/// <summary>
		/// Owner that receives the chosen index through selectedIcon. It must be non-null before
		/// any button is clicked, because the click handler dereferences it without a check.
		/// </summary>
		private frmListInfo parent=null;
		/// <summary>
		/// Buttons ordered so that imgBtn[i].ButtonIndex equals i; the constructor relies on this
		/// to give each button the image at the same index it later reports.
		/// </summary>
		private ImageButton[] imgBtn=null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Expects parent_ to be the form that should receive the selection. InitializeComponent
		/// runs first to set up the Cancel menu, caption and client size, and the grid buttons are
		/// then built entirely in this constructor.
		/// </summary>
		public frmIcons(frmListInfo parent_)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// All 64 buttons are created before any property is set, since the layout block and
			// the array further down refer to every one of them.
			imb3=new ImageButton();
			imb2=new ImageButton();
			imb1=new ImageButton();
			imb6=new ImageButton();
			imb5=new ImageButton();
			imb4=new ImageButton();
			imb8=new ImageButton();
			imb7=new ImageButton();
			imb11=new ImageButton();
			imb14=new ImageButton();
			imb16=new ImageButton();
			imb10=new ImageButton();
			imb13=new ImageButton();
			imb15=new ImageButton();
			imb9=new ImageButton();
			imb12=new ImageButton();
			imb19=new ImageButton();
			imb22=new ImageButton();
			imb24=new ImageButton();
			imb18=new ImageButton();
			imb21=new ImageButton();
			imb23=new ImageButton();
			imb17=new ImageButton();
			imb20=new ImageButton();
			imb27=new ImageButton();
			imb30=new ImageButton();
			imb32=new ImageButton();
			imb26=new ImageButton();
			imb29=new ImageButton();
			imb31=new ImageButton();
			imb25=new ImageButton();
			imb28=new ImageButton();
			imb35=new ImageButton();
			imb38=new ImageButton();
			imb40=new ImageButton();
			imb34=new ImageButton();
			imb37=new ImageButton();
			imb39=new ImageButton();
			imb33=new ImageButton();
			imb36=new ImageButton();
			imb43=new ImageButton();
			imb46=new ImageButton();
			imb48=new ImageButton();
			imb42=new ImageButton();
			imb45=new ImageButton();
			imb47=new ImageButton();
			imb41=new ImageButton();
			imb44=new ImageButton();
			imb51=new ImageButton();
			imb54=new ImageButton();
			imb56=new ImageButton();
			imb50=new ImageButton();
			imb53=new ImageButton();
			imb55=new ImageButton();
			imb49=new ImageButton();
			imb52=new ImageButton();
			imb59=new ImageButton();
			imb62=new ImageButton();
			imb64=new ImageButton();
			imb58=new ImageButton();
			imb61=new ImageButton();
			imb63=new ImageButton();
			imb57=new ImageButton();
			imb60=new ImageButton();
			// Stored here so the shared click handler can reach the owner.
			this.parent=parent_;
			// Layout rule for every button below: column c (0-7) sits at x = 11 + 28c and row r
			// (0-7) at y = 3 + 23r. Each button is 20 by 20, leaving 8 pixels between columns and
			// 3 between rows, and ButtonIndex = 8c + r. For imb3, x = 67 gives c = 2 and y = 3
			// gives r = 0, so ButtonIndex = 16. Image is left null here and filled in by the loop
			// at the end of the constructor.
			imb3.ButtonIndex=16;
			imb3.Image = null;
			imb3.Location = new System.Drawing.Point(67, 3);
			imb3.Size = new System.Drawing.Size(20,20);
			imb3.Text = "imageButton1";
			imb2.ButtonIndex=8;
			imb2.Image =null;
			imb2.Location = new System.Drawing.Point(39, 3);
			imb2.Size = new System.Drawing.Size(20,20);
			imb2.Text = "imageButton1";
			// imb1 is the top-left cell (c = 0, r = 0), so it carries index 0 and is the button
			// the constructor focuses at the end.
			imb1.ButtonIndex=0;
			imb1.Image = null;
			imb1.Location = new System.Drawing.Point(11, 3);
			imb1.Size = new System.Drawing.Size(20,20);
			imb1.Text = "imageButton3";
			imb6.ButtonIndex=40;
			imb6.Image =null;
			imb6.Location = new System.Drawing.Point(151, 3);
			imb6.Size = new System.Drawing.Size(20,20);
			imb6.Text = "imageButton1";
			imb5.ButtonIndex=32;
			imb5.Image = null;
			imb5.Location = new System.Drawing.Point(123, 3);
			imb5.Size = new System.Drawing.Size(20,20);
			imb5.Text = "imageButton1";
			imb4.ButtonIndex=24;
			imb4.Image =null;
			imb4.Location = new System.Drawing.Point(95, 3);
			imb4.Size = new System.Drawing.Size(20,20);
			imb4.Text = "imageButton3";
			imb8.ButtonIndex=56;
			imb8.Image = null;
			imb8.Location = new System.Drawing.Point(207, 3);
			imb8.Size = new System.Drawing.Size(20,20);
			imb8.Text = "imageButton1";
			imb7.ButtonIndex=48;
			imb7.Image = null;
			imb7.Location = new System.Drawing.Point(179, 3);
			imb7.Size = new System.Drawing.Size(20,20);
			imb7.Text = "imageButton1";
			// Second row (y = 26, r = 1): each ButtonIndex is one more than the button above it,
			// so imb11 under imb3 gets 17.
			imb11.ButtonIndex=17;
			imb11.Image = null;
			imb11.Location = new System.Drawing.Point(67, 26);
			imb11.Size = new System.Drawing.Size(20,20);
			imb11.Text = "imageButton1";
			imb14.ButtonIndex=41;
			imb14.Image =null;
			imb14.Location = new System.Drawing.Point(151, 26);
			imb14.Size = new System.Drawing.Size(20,20);
			imb14.Text = "imageButton1";
			imb16.ButtonIndex=57;
			imb16.Image = null;
			imb16.Location = new System.Drawing.Point(207, 26);
			imb16.Size = new System.Drawing.Size(20,20);
			imb16.Text = "imageButton1";
			imb10.ButtonIndex=9;
			imb10.Image = null;
			imb10.Location = new System.Drawing.Point(39, 26);
			imb10.Size = new System.Drawing.Size(20,20);
			imb10.Text = "imageButton1";
			imb13.ButtonIndex=33;
			imb13.Image = null;
			imb13.Location = new System.Drawing.Point(123, 26);
			imb13.Size = new System.Drawing.Size(20,20);
			imb13.Text = "imageButton1";
			imb15.ButtonIndex=49;
			imb15.Image = null;
			imb15.Location = new System.Drawing.Point(179, 26);
			imb15.Size = new System.Drawing.Size(20,20);
			imb15.Text = "imageButton1";
			// imb9 starts column 0 of the second row: x = 11 and y = 26 give c = 0 and r = 1, so
			// its ButtonIndex is 1.
			imb9.ButtonIndex=1;
			imb9.Image = null;
			imb9.Location = new System.Drawing.Point(11, 26);
			imb9.Size = new System.Drawing.Size(20,20);
			imb9.Text = "imageButton3";
			imb12.ButtonIndex=25;
			imb12.Image =null;
			imb12.Location = new System.Drawing.Point(95, 26);
			imb12.Size = new System.Drawing.Size(20,20);
			imb12.Text = "imageButton3";
			imb19.ButtonIndex=18;
			imb19.Image = null;
			imb19.Location = new System.Drawing.Point(67, 49);
			imb19.Size = new System.Drawing.Size(20,20);
			imb19.Text = "imageButton1";
			imb22.ButtonIndex=42;
			imb22.Image =null;
			imb22.Location = new System.Drawing.Point(151, 49);
			imb22.Size = new System.Drawing.Size(20,20);
			imb22.Text = "imageButton1";
			imb24.ButtonIndex=58;
			imb24.Image = null;
			imb24.Location = new System.Drawing.Point(207, 49);
			imb24.Size = new System.Drawing.Size(20,20);
			imb24.Text = "imageButton1";
			imb18.ButtonIndex=10;
			imb18.Image =null;
			imb18.Location = new System.Drawing.Point(39, 49);
			imb18.Size = new System.Drawing.Size(20,20);
			imb18.Text = "imageButton1";
			imb21.ButtonIndex=34;
			imb21.Image = null;
			imb21.Location = new System.Drawing.Point(123, 49);
			imb21.Size = new System.Drawing.Size(20,20);
			imb21.Text = "imageButton1";
			imb23.ButtonIndex=50;
			imb23.Image =null;
			imb23.Location = new System.Drawing.Point(179, 49);
			imb23.Size = new System.Drawing.Size(20,20);
			imb23.Text = "imageButton1";
			imb17.ButtonIndex=2;
			imb17.Image = null;
			imb17.Location = new System.Drawing.Point(11, 49);
			imb17.Size = new System.Drawing.Size(20,20);
			imb17.Text = "imageButton3";
			imb20.ButtonIndex=26;
			imb20.Image = null;
			imb20.Location = new System.Drawing.Point(95, 49);
			imb20.Size = new System.Drawing.Size(20,20);
			imb20.Text = "imageButton3";
			imb27.ButtonIndex=19;
			imb27.Image = null;
			imb27.Location = new System.Drawing.Point(67, 72);
			imb27.Size = new System.Drawing.Size(20,20);
			imb27.Text = "imageButton1";
			imb30.ButtonIndex=43;
			imb30.Image = null;
			imb30.Location = new System.Drawing.Point(151, 72);
			imb30.Size = new System.Drawing.Size(20,20);
			imb30.Text = "imageButton1";
			imb32.ButtonIndex=59;
			imb32.Image = null;
			imb32.Location = new System.Drawing.Point(207, 72);
			imb32.Size = new System.Drawing.Size(20,20);
			imb32.Text = "imageButton1";
			imb26.ButtonIndex=11;
			imb26.Image =null;
			imb26.Location = new System.Drawing.Point(39, 72);
			imb26.Size = new System.Drawing.Size(20,20);
			imb26.Text = "imageButton1";
			imb29.ButtonIndex=35;
			imb29.Image = null;
			imb29.Location = new System.Drawing.Point(123, 72);
			imb29.Size = new System.Drawing.Size(20,20);
			imb29.Text = "imageButton1";
			imb31.ButtonIndex=51;
			imb31.Image = null;
			imb31.Location = new System.Drawing.Point(179, 72);
			imb31.Size = new System.Drawing.Size(20,20);
			imb31.Text = "imageButton1";
			imb25.ButtonIndex=3;
			imb25.Image = null;
			imb25.Location = new System.Drawing.Point(11, 72);
			imb25.Size = new System.Drawing.Size(20,20);
			imb25.Text = "imageButton3";
			imb28.ButtonIndex=27;
			imb28.Image = null;
			imb28.Location = new System.Drawing.Point(95, 72);
			imb28.Size = new System.Drawing.Size(20,20);
			imb28.Text = "imageButton3";
			imb35.ButtonIndex=20;
			imb35.Image = null;
			imb35.Location = new System.Drawing.Point(67, 95);
			imb35.Size = new System.Drawing.Size(20,20);
			imb35.Text = "imageButton1";
			imb38.ButtonIndex=44;
			imb38.Image = null;
			imb38.Location = new System.Drawing.Point(151, 95);
			imb38.Size = new System.Drawing.Size(20,20);
			imb38.Text = "imageButton1";
			imb40.ButtonIndex=60;
			imb40.Image = null;
			imb40.Location = new System.Drawing.Point(207, 95);
			imb40.Size = new System.Drawing.Size(20,20);
			imb40.Text = "imageButton1";
			imb34.ButtonIndex=12;
			imb34.Image =null;
			imb34.Location = new System.Drawing.Point(39, 95);
			imb34.Size = new System.Drawing.Size(20,20);
			imb34.Text = "imageButton1";
			imb37.ButtonIndex=36;
			imb37.Image = null;
			imb37.Location = new System.Drawing.Point(123, 95);
			imb37.Size = new System.Drawing.Size(20,20);
			imb37.Text = "imageButton1";
			imb39.ButtonIndex=52;
			imb39.Image =null;
			imb39.Location = new System.Drawing.Point(179, 95);
			imb39.Size = new System.Drawing.Size(20,20);
			imb39.Text = "imageButton1";
			imb33.ButtonIndex=4;
			imb33.Image = null;
			imb33.Location = new System.Drawing.Point(11, 95);
			imb33.Size = new System.Drawing.Size(20,20);
			imb33.Text = "imageButton3";
			imb36.ButtonIndex=28;
			imb36.Image = null;
			imb36.Location = new System.Drawing.Point(95, 95);
			imb36.Size = new System.Drawing.Size(20,20);
			imb36.Text = "imageButton3";
			imb43.ButtonIndex=21;
			imb43.Image = null;
			imb43.Location = new System.Drawing.Point(67, 118);
			imb43.Size = new System.Drawing.Size(20,20);
			imb43.Text = "imageButton1";
			imb46.ButtonIndex=45;
			imb46.Image = null;
			imb46.Location = new System.Drawing.Point(151, 118);
			imb46.Size = new System.Drawing.Size(20,20);
			imb46.Text = "imageButton1";
			imb48.ButtonIndex=61;
			imb48.Image =null;
			imb48.Location = new System.Drawing.Point(207, 118);
			imb48.Size = new System.Drawing.Size(20,20);
			imb48.Text = "imageButton1";
			imb42.ButtonIndex=13;
			imb42.Image = null;
			imb42.Location = new System.Drawing.Point(39, 118);
			imb42.Size = new System.Drawing.Size(20,20);
			imb42.Text = "imageButton1";
			imb45.ButtonIndex=37;
			imb45.Image = null;
			imb45.Location = new System.Drawing.Point(123, 118);
			imb45.Size = new System.Drawing.Size(20,20);
			imb45.Text = "imageButton1";
			imb47.ButtonIndex=53;
			imb47.Image = null;
			imb47.Location = new System.Drawing.Point(179, 118);
			imb47.Size = new System.Drawing.Size(20,20);
			imb47.Text = "imageButton1";
			imb41.ButtonIndex=5;
			imb41.Image = null;
			imb41.Location = new System.Drawing.Point(11, 118);
			imb41.Size = new System.Drawing.Size(20,20);
			imb41.Text = "imageButton3";
			imb44.ButtonIndex=29;
			imb44.Image = null;
			imb44.Location = new System.Drawing.Point(95, 118);
			imb44.Size = new System.Drawing.Size(20,20);
			imb44.Text = "imageButton3";
			imb51.ButtonIndex=22;
			imb51.Image = null;
			imb51.Location = new System.Drawing.Point(67, 141);
			imb51.Size = new System.Drawing.Size(20,20);
			imb51.Text = "imageButton1";
			imb54.ButtonIndex=46;
			imb54.Image =null;
			imb54.Location = new System.Drawing.Point(151, 141);
			imb54.Size = new System.Drawing.Size(20,20);
			imb54.Text = "imageButton1";
			imb56.ButtonIndex=62;
			imb56.Image = null;
			imb56.Location = new System.Drawing.Point(207, 141);
			imb56.Size = new System.Drawing.Size(20,20);
			imb56.Text = "imageButton1";
			imb50.ButtonIndex=14;
			imb50.Image = null;
			imb50.Location = new System.Drawing.Point(39, 141);
			imb50.Size = new System.Drawing.Size(20,20);
			imb50.Text = "imageButton1";
			imb53.ButtonIndex=38;
			imb53.Image = null;
			imb53.Location = new System.Drawing.Point(123, 141);
			imb53.Size = new System.Drawing.Size(20,20);
			imb53.Text = "imageButton1";
			imb55.ButtonIndex=54;
			imb55.Image =null;
			imb55.Location = new System.Drawing.Point(179, 141);
			imb55.Size = new System.Drawing.Size(20,20);
			imb55.Text = "imageButton1";
			imb49.ButtonIndex=6;
			imb49.Image = null;
			imb49.Location = new System.Drawing.Point(11, 141);
			imb49.Size = new System.Drawing.Size(20,20);
			imb49.Text = "imageButton3";
			imb52.ButtonIndex=30;
			imb52.Image = null;
			imb52.Location = new System.Drawing.Point(95, 141);
			imb52.Size = new System.Drawing.Size(20,20);
			imb52.Text = "imageButton3";
			imb59.ButtonIndex=23;
			imb59.Image = null;
			imb59.Location = new System.Drawing.Point(67, 164);
			imb59.Size = new System.Drawing.Size(20,20);
			imb59.Text = "imageButton1";
			imb62.ButtonIndex=47;
			imb62.Image = null;
			imb62.Location = new System.Drawing.Point(151, 164);
			imb62.Size = new System.Drawing.Size(20,20);
			imb62.Text = "imageButton1";
			// Last cell of the grid, column 7 and row 7 (x = 207, y = 164), with ButtonIndex 8*7 +
			// 7 = 63, the highest index. Its bottom-right corner at (227, 184) lies inside the 240
			// by 268 client area set in InitializeComponent.
			imb64.ButtonIndex=63;
			imb64.Image = null;
			imb64.Location = new System.Drawing.Point(207, 164);
			imb64.Size = new System.Drawing.Size(20,20);
			imb64.Text = "imageButton1";
			imb58.ButtonIndex=15;
			imb58.Image = null;
			imb58.Location = new System.Drawing.Point(39, 164);
			imb58.Size = new System.Drawing.Size(20,20);
			imb58.Text = "imageButton1";
			imb61.ButtonIndex=39;
			imb61.Image = null;
			imb61.Location = new System.Drawing.Point(123, 164);
			imb61.Size = new System.Drawing.Size(20,20);
			imb61.Text = "imageButton1";
			imb63.ButtonIndex=55;
			imb63.Image = null;
			imb63.Location = new System.Drawing.Point(179, 164);
			imb63.Size = new System.Drawing.Size(20,20);
			imb63.Text = "imageButton1";
			imb57.ButtonIndex=7;
			imb57.Image = null;
			imb57.Location = new System.Drawing.Point(11, 164);
			imb57.Size = new System.Drawing.Size(20,20);
			imb57.Text = "imageButton3";
			imb60.ButtonIndex=31;
			imb60.Image = null;
			imb60.Location = new System.Drawing.Point(95, 164);
			imb60.Size = new System.Drawing.Size(20,20);
			imb60.Text = "imageButton3";
			// Adds all 64 buttons to the form. Each has a fixed Location and none overlap, so the
			// order of these calls does not change where anything appears.
			this.Controls.Add(this.imb60);
			this.Controls.Add(this.imb57);
			this.Controls.Add(this.imb52);
			this.Controls.Add(this.imb49);
			this.Controls.Add(this.imb44);
			this.Controls.Add(this.imb41);
			this.Controls.Add(this.imb36);
			this.Controls.Add(this.imb33);
			this.Controls.Add(this.imb28);
			this.Controls.Add(this.imb63);
			this.Controls.Add(this.imb25);
			this.Controls.Add(this.imb55);
			this.Controls.Add(this.imb20);
			this.Controls.Add(this.imb47);
			this.Controls.Add(this.imb17);
			this.Controls.Add(this.imb39);
			this.Controls.Add(this.imb12);
			this.Controls.Add(this.imb61);
			this.Controls.Add(this.imb31);
			this.Controls.Add(this.imb53);
			this.Controls.Add(this.imb9);
			this.Controls.Add(this.imb45);
			this.Controls.Add(this.imb23);
			this.Controls.Add(this.imb37);
			this.Controls.Add(this.imb4);
			this.Controls.Add(this.imb58);
			this.Controls.Add(this.imb29);
			this.Controls.Add(this.imb50);
			this.Controls.Add(this.imb15);
			this.Controls.Add(this.imb42);
			this.Controls.Add(this.imb21);
			this.Controls.Add(this.imb34);
			this.Controls.Add(this.imb1);
			this.Controls.Add(this.imb64);
			this.Controls.Add(this.imb26);
			this.Controls.Add(this.imb56);
			this.Controls.Add(this.imb13);
			this.Controls.Add(this.imb48);
			this.Controls.Add(this.imb18);
			this.Controls.Add(this.imb40);
			this.Controls.Add(this.imb7);
			this.Controls.Add(this.imb62);
			this.Controls.Add(this.imb32);
			this.Controls.Add(this.imb54);
			this.Controls.Add(this.imb10);
			this.Controls.Add(this.imb46);
			this.Controls.Add(this.imb24);
			this.Controls.Add(this.imb38);
			this.Controls.Add(this.imb5);
			this.Controls.Add(this.imb59);
			this.Controls.Add(this.imb30);
			this.Controls.Add(this.imb51);
			this.Controls.Add(this.imb16);
			this.Controls.Add(this.imb43);
			this.Controls.Add(this.imb22);
			this.Controls.Add(this.imb35);
			this.Controls.Add(this.imb2);
			this.Controls.Add(this.imb27);
			this.Controls.Add(this.imb14);
			this.Controls.Add(this.imb19);
			this.Controls.Add(this.imb8);
			this.Controls.Add(this.imb11);
			this.Controls.Add(this.imb6);
			this.Controls.Add(this.imb3);
			// Lists the buttons column by column, top to bottom, so array position i equals
			// ButtonIndex i. For example, position 8 is imb2, the top of column 1, whose
			// ButtonIndex is 8. Reordering this list without changing the ButtonIndex values would
			// make a button show one image but report a different index.
			this.imgBtn=new ImageButton[]{imb1,imb9,imb17,imb25,imb33,imb41,imb49,imb57
										 ,imb2,imb10,imb18,imb26,imb34,imb42,imb50,imb58
										 ,imb3,imb11,imb19,imb27,imb35,imb43,imb51,imb59
										 ,imb4,imb12,imb20,imb28,imb36,imb44,imb52,imb60
										 ,imb5,imb13,imb21,imb29,imb37,imb45,imb53,imb61
										 ,imb6,imb14,imb22,imb30,imb38,imb46,imb54,imb62
										 ,imb7,imb15,imb23,imb31,imb39,imb47,imb55,imb63
										 ,imb8,imb16,imb24,imb32,imb40,imb48,imb56,imb64};
			// Walks all 64 positions; Length comes from the array literal above.
			for(int i=0;i<this.imgBtn.Length;i++)
			{
				// Image i goes to the button whose ButtonIndex is i, so the index sent to the
				// owner names the image the user clicked. imageList1 must hold at least 64 images,
				// or the ImageList indexer throws on the first missing one.
				this.imgBtn[i].Image=GlobalSplashShopper.imageList1.Images[i];
				// Every button shares one handler, which tells them apart by the sender's
				// ButtonIndex rather than by which field raised the event.
				this.imgBtn[i].Click+=new EventHandler(frmIcons_Click);
			}
			// Requests focus on imb1, the top-left button with index 0.
			this.imb1.Focus();
		}
		/// <summary>
		/// Handles a click on any grid button. It casts the sender back to ImageButton, passes its
		/// ButtonIndex (0-63) to the owner, then closes the form. The cast holds because only the
		/// constructor loop subscribes this handler, and only to grid buttons.
		/// </summary>
		private void frmIcons_Click(Object sender, EventArgs e)
		{
			ImageButton imb=(ImageButton)sender;
			// The owner is notified first, while this form is still open, and only then is the
			// form closed.
			parent.selectedIcon(imb.ButtonIndex);
			// Closing right after the callback means one form instance delivers at most one
			// selection.
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed members are released only when disposing is true, that is, when called
			// through Dispose rather than from the finalizer.
			if( disposing )
			{
				// components starts out null, so it is checked before being disposed.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base Form disposes the controls in its Controls collection, which includes the
			// 64 buttons added in the constructor.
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
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.menuItem1.Text = "Cancel";
			
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Menu = this.mainMenu1;
			this.Text = "Select Icon";
		}
		#endregion

		/// <summary>
		/// Cancel handler: it closes the form without calling selectedIcon, so the owner receives
		/// no index. With ControlBox turned off in InitializeComponent, this item and the grid
		/// buttons are the only ways shown here to leave the form.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

	}
}
