/*
 * A Label that paints through an off-screen bitmap. A subclass overrides OnPaintBuffer to draw
 * into the bitmap, and the whole bitmap is copied to the screen in one call.
 */
using System.Windows.Forms;
using System.Drawing;

namespace app_odmerovaFullFR.customGui.doubleBufControl
{
    class DoubleBufferLabel :Label
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            using (Bitmap offScreenBmp = new Bitmap(this.Width,this.Height))
            {
                using (Graphics g = Graphics.FromImage(offScreenBmp))
                {
                    PaintEventArgs offScreenArgs = new PaintEventArgs(g, e.ClipRectangle);                    
                    OnPaintBuffer(offScreenArgs);
                    e.Graphics.DrawImage(offScreenBmp, 0, 0);
                }
            }
            
            // Runs after the bitmap is copied, so the Label's own painting is drawn on top of the
            // buffered image.
            base.OnPaint(e);
        }

        protected virtual void OnPaintBuffer(PaintEventArgs args)
        {
        }
    }
}
