/*
 * A ComboBox subclass whose constructor only sets its client size to 640 by 480 and its Name.
 */
using System.Windows.Forms;
using Redas;
using app2.contextContr;

namespace app2.customGui
{
    class CenterFilter : ComboBox
    {

        public CenterFilter()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Name = "Form1";
            this.ResumeLayout(true);
        }
    }
}
