/*
 * Shows every image of the shared GlobalSplashShopper.imgList in a grid and lets the user move a
 * selection box over it with the arrow keys. Paint lays images out in columns of eight, top to
 * bottom and then left to right, spaced by an eighth of the screen's working width and height.
 * KeyDown keeps imageNo and the box position (rectX, rectY) in step: it erases the old box in
 * white, updates both, and draws the new box in black. Enter or Ok passes imageNo to the
 * frmNewCategory that opened this form and closes it; Cancel closes without passing anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

namespace SplashShopper
{
    /// <summary>
    /// Summary description for frmImage.
    /// </summary>
    public class frmImage : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MainMenu mainMenu1;
        private ImageList imgList = null;
        /// <summary>
        /// Index of the selected image; the key handlers keep it between 0 and 63.
        /// </summary>
        private int imageNo = 0;
        /// <summary>
        /// Top-left corner of the 18-by-18 selection box, one pixel up and left of the image drawn
        /// at the matching grid cell.
        /// </summary>
        private int rectX;
        private int rectY;
        private bool loadFirst;
        private System.Windows.Forms.MenuItem menuOk;
        private System.Windows.Forms.MenuItem menuCancel;
        /// <summary>
        /// Form that receives the chosen index through setImageIndex.
        /// </summary>
        private frmNewCategory frmnewCat;
        /// <summary>
        /// Grid spacing: column width and row height, each an eighth of the working area.
        /// </summary>
        private int xInc;
        private int yInc;

        public frmImage(frmNewCategory frmnewCat_)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            frmnewCat = frmnewCat_;
            imgList = GlobalSplashShopper.imgList;
            rectX = 3;
            rectY = 3;
            loadFirst = true;
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            // On a 240-by-320 working area xInc is 30 and yInc is 40.
            xInc = (workingArea.Width / 8);
            yInc = (workingArea.Height / 8);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do
        /// not modify the contents of this method
        /// with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuOk = new System.Windows.Forms.MenuItem();
            this.menuCancel = new System.Windows.Forms.MenuItem();
            this.mainMenu1.MenuItems.Add(this.menuOk);
            this.mainMenu1.MenuItems.Add(this.menuCancel);
            // 
            // menuOk
            // 
            this.menuOk.Text = "Ok";
            this.menuOk.Click += new System.EventHandler(this.menuOk_Click);
            // 
            // menuCancel
            // 
            this.menuCancel.Text = "Cancel";
            this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Menu = this.mainMenu1;
            this.Text = "Icon";
            this.Deactivate += new System.EventHandler(this.frmImage_Deactivate);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmImage_Paint);
            this.Closed += new System.EventHandler(this.frmImage_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmImage_KeyDown);

        }
        #endregion

        private void frmImage_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics dc = e.Graphics;

            IEnumerable imageStream = imgList.Images;
            int xCor = 4;
            int yCor = 4;

            int i = 0;

            // Images go down one column until eight are drawn, then start a new column; with xInc
            // 30 and yInc 40 the ninth image lands at (34, 4).
            foreach (Image currentImage in imageStream)
            {
                dc.DrawImage(currentImage, xCor, yCor);
                i++;
                if (i < 8)
                {
                    yCor = yCor + yInc;
                }
                else
                {
                    yCor = 4;
                    xCor = xCor + xInc;
                    i = 0;
                }
            }
            // The system black pen, which needs no disposing.
            Pen blackPen = Pens.Black;
            // The box is drawn after the images so it sits on top; it is redrawn at the current
            // rectX, rectY on every repaint.
            dc.DrawRectangle(blackPen, rectX, rectY, 18, 18);
        }

        private void frmImage_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Moves are drawn directly on a Graphics from CreateGraphics, without a repaint; it is
            // disposed at the end of the handler.
            Graphics dc = this.CreateGraphics();

            // Up moves back one image; the white box over the old position erases the previous
            // selection against the background.
            if ((e.KeyCode == Keys.Up) && (imageNo - 1 >= 0))
            {
                Pen whitePen = Pens.White;
                dc.DrawRectangle(whitePen, rectX, rectY, 18, 18);
                imageNo--;
                rectY = rectY - yInc;
                if (rectY < 0)
                {
                    // Moving above the top row wraps to the eighth row of the previous column;
                    // with yInc 40, rectY 3 becomes -37 and is reset to 283.
                    rectY = 3 + 7 * yInc;
                    if (rectX - xInc > 0)
                    {
                        rectX = rectX - xInc;
                    }
                    else
                    {
                        rectX = 3;
                    }
                }
                Pen blackPen = Pens.Black;
                dc.DrawRectangle(blackPen, rectX, rectY, 18, 18);
            }
            // Down moves forward one image, allowed up to index 63.
            if ((e.KeyCode == Keys.Down) && (imageNo + 1 <= 63))
            {
                Pen whitePen = Pens.White;
                dc.DrawRectangle(whitePen, rectX, rectY, 18, 18);
                imageNo++;
                rectY = rectY + yInc;
                // Passing the bottom of the working area, less one row plus 4 pixels, wraps to the
                // top row of the next column.
                if (rectY > (Screen.PrimaryScreen.WorkingArea.Height - (yInc - 4)))
                {
                    rectY = 3;
                    if ((rectX + xInc) < Screen.PrimaryScreen.WorkingArea.Width)
                    {
                        rectX = rectX + xInc;
                    }
                    else
                    {
                        // If the next column would start past the screen width, the box is placed
                        // one yInc in from the right edge.
                        rectX = Screen.PrimaryScreen.WorkingArea.Width - yInc;
                    }

                }
                Pen blackPen = Pens.Black;
                dc.DrawRectangle(blackPen, rectX, rectY, 18, 18);
            }

            // Left and Right jump a whole column, which is eight indexes, and shift the box by one
            // xInc without changing its row.
            if ((e.KeyCode == Keys.Left) && (imageNo - 8 >= 0))
            {

                Pen whitePen = Pens.White;
                dc.DrawRectangle(whitePen, rectX, rectY, 18, 18);
                imageNo = imageNo - 8;
                rectX = rectX - xInc;
                Pen blackPen = Pens.Black;
                dc.DrawRectangle(blackPen, rectX, rectY, 18, 18);

            }
            if ((e.KeyCode == Keys.Right) && (imageNo + 8 <= 63))
            {
                Pen whitePen = Pens.White;
                dc.DrawRectangle(whitePen, rectX, rectY, 18, 18);
                imageNo = imageNo + 8;
                rectX = rectX + xInc;
                Pen blackPen = Pens.Black;
                dc.DrawRectangle(blackPen, rectX, rectY, 18, 18);
            }
            // Enter does the same as the Ok menu item.
            if (e.KeyCode == Keys.Enter)
            {
                setCategoryIcon();
                closeForm();
            }
            dc.Dispose();
        }

        private void menuOk_Click(object sender, System.EventArgs e)
        {
            setCategoryIcon();
            closeForm();
        }

        // this method is used to pass imageIndex based on
        // the icon selected
        private void setCategoryIcon()
        {
            // Sends only the index; the image itself stays in the shared image list.
            frmnewCat.setImageIndex(imageNo);
        }

        private void closeForm()
        {
            this.Close();
        }

        private void menuCancel_Click(object sender, System.EventArgs e)
        {
            closeForm();
        }

        private void frmImage_Deactivate(object sender, System.EventArgs e)
        {

        }

        private void frmImage_Closed(object sender, System.EventArgs e)
        {

        }


    }
}
