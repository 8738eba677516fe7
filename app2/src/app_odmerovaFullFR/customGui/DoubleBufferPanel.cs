/*
 * Paints the panel into an off-screen bitmap of the control's size through the virtual
 * OnPaintBuffer, then copies it in one DrawImage call to avoid flicker. Subclasses override
 * OnPaintBuffer instead of OnPaint.
 */
using System.Windows.Forms;
using System.Drawing;

namespace app_odmerovaFullFR.customGui
{
    class DoubleBufferPanel : Panel
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            Bitmap buffer = null;
            try
            {
                buffer = new Bitmap(this.Width, this.Height);
                using (Graphics bufferGraphics = Graphics.FromImage(buffer))
                {
                    PaintEventArgs buffArgs = new PaintEventArgs(bufferGraphics, e.ClipRectangle);
                    this.OnPaintBuffer(buffArgs);
                    e.Graphics.DrawImage(buffer, 0, 0);
                }
            }
            finally
            {
                if (buffer != null)
                    buffer.Dispose();
            }
            // Runs after the buffered drawing, so Paint event handlers draw on top of it.
            base.OnPaint(e);
        }

        protected virtual void OnPaintBuffer(PaintEventArgs args)
        {
            using (Pen pen = new Pen(Color.Green))
            {
                // Minus one keeps the right and bottom edges visible: a 100 by 50 client gets a
                // frame from 0,0 to 99,49.
                args.Graphics.DrawRectangle(pen, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
            }
        }
    }
}
