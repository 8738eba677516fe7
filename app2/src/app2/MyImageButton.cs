/*
 * Draws a 56-by-56 push button that shows an image, or its name as text when no image path is
 * found. The constructor calls setImage, which asks FileUtils.loadImg for a path and loads a
 * Bitmap from it. OnPaint builds the whole face in a reusable offscreen bitmap and copies it to
 * the screen in one draw. Mouse down and up only flip bPushed and invalidate, so the pressed look
 * is a repaint with a grey fill, a one-pixel image shift and a black border.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace app2
{
    /// <summary>
    /// Summary description for MyImageButton.
    /// </summary>
    class MyImageButton : Control
    {
        /// <summary>
        /// Null when no image path was found; OnPaint then draws imageName as text instead.
        /// </summary>
        Image image;
        bool bPushed;
        /// <summary>
        /// Created on the first paint at the client size of that moment, then reused for every
        /// later paint.
        /// </summary>
        Bitmap m_bmpOffscreen;
        string imageName;
        string imgPath;
        public MyImageButton(string imageName)
        {
            bPushed = false;
            this.Size = new Size(56, 56);
            this.imageName = imageName;
            setImage(this.imageName);

        }

        /// <summary>
        /// Left empty because OnPaint fills every pixel of the offscreen bitmap, so a base erase
        /// would only add a visible flash before the copy.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_bmpOffscreen == null)
            {
                m_bmpOffscreen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
            }

            Graphics graphicsOffScreen = Graphics.FromImage(m_bmpOffscreen);

            graphicsOffScreen.Clear(this.BackColor);
            Rectangle dirtyRect;
            Brush b;

            if (!bPushed)
            {
                // Unpressed, the fill uses the parent's colour, so only the image appears to stand
                // on the form.
                b = new SolidBrush(this.Parent.BackColor);
            }
            else
            {
                b = new SolidBrush(Color.LightGray);
            }
            graphicsOffScreen.FillRectangle(b, this.ClientRectangle);
            b.Dispose();
            int xB, yB;
            if (image != null)
            {

                // Centres the image, e.g. a 32-pixel image in the 56-pixel button starts at (56 -
                // 32) / 2 = 12.
                xB = (this.Width - image.Width) / 2;
                yB = (this.Height - image.Height) / 2;
                if (!bPushed)
                {
                    dirtyRect = new Rectangle(xB, yB, image.Width, image.Height);
                }
                else
                {
                    // Pressed, the image moves one pixel right and down to look pushed in.
                    dirtyRect = new Rectangle(xB + 1, yB + 1, image.Width, image.Height);
                }
                ImageAttributes imageAttributes = new ImageAttributes();
                // The top-left pixel's colour is used as both ends of the key range, so every
                // pixel of exactly that colour is drawn transparent and the fill shows through.
                imageAttributes.SetColorKey(BackgroundImageColor(image), BackgroundImageColor(image));

                graphicsOffScreen.DrawImage(image, dirtyRect, 0, 0,
                image.Width, image.Height, GraphicsUnit.Pixel, imageAttributes);
                imageAttributes.Dispose();


            }
            else
            {
                Font fnt = new Font("Arial", 8, FontStyle.Regular);
                SolidBrush br = new SolidBrush(Color.Black);
                float x = 0;
                float y = 25;
                StringFormat sf = new StringFormat();
                // With no image, the name is drawn from the left edge at y = 25, roughly
                // mid-height in the 56-pixel button.
                graphicsOffScreen.DrawString(imageName, fnt, br, x, y, sf);
                fnt.Dispose();
                br.Dispose();
                sf.Dispose();

            }


            if (bPushed)
            {
                dirtyRect = this.ClientRectangle;
                // DrawRectangle paints width + 1 by height + 1 pixels, so shrinking by one keeps
                // the right and bottom edges of the border inside the control.
                dirtyRect.Width -= 1;
                dirtyRect.Height -= 1;
                using (Pen pen = new Pen(Color.Black))
                {
                    graphicsOffScreen.DrawRectangle(pen, dirtyRect);
                }
            }
            graphicsOffScreen.Dispose();

            e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
            base.OnPaint(e);
        }


        Color BackgroundImageColor(Image image)
        {
            // The image is copied into a new Bitmap only so that GetPixel can read it; the copy is
            // disposed when the method returns.
            using (Bitmap bitmap = new Bitmap(image))
            {
                return bitmap.GetPixel(0, 0);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            bPushed = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            bPushed = false;
            Invalidate();
        }

        public void setImage(string imgName)
        {
            imgPath = app2.dataManipulation.FileUtils.loadImg(imgName);

            // With no path the current image is kept, which is null when called from the
            // constructor, so the button shows its name.
            if (imgPath == null)
            {
                return;
            }

            this.Image = new Bitmap(imgPath);
        }


        public Image Image
        {
            get { return image; }
            set { image = value; }
        }
    }
}
