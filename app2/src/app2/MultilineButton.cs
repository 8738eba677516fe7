using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace app2
{
    public class MultilineButton
    {
        #region Import Functions from coredll

        [DllImport("coredll", EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("coredll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        #endregion


        #region Constant Definitions

        private const int GWL_STYLE = -16;
        private const int BS_CENTER = 768;

        private const int BS_VCENTER = 3072;


        private const int BS_MULTILINE = 8192;
        #endregion

        /// <summary>
        /// Explicit private constructor.  You can't create me!
        /// </summary>
        private MultilineButton()
        {
        }

        /// <summary>
        /// Sets the specified button for Multi-Line text.  Note: on 
        /// WinCE, all buttons are left-justified, so YOU must word-wrap
        /// and perform your own text centering!!
        /// </summary>
        /// <param name="c">Button to set as multi-line</param>
        public static void SetButtonAsMultiline(Button c)
        {

            // Collapses CRLF pairs to a single carriage return, so each line break is one
            // character in the text.
            c.Text = c.Text.Replace("\r\n", "\r");

            // Reads the current style and ORs the flags in, so existing style bits are kept.
            // Reading Handle creates the window if it has none yet.
            int style = GetWindowLong(c.Handle, GWL_STYLE);
            SetWindowLong(c.Handle, GWL_STYLE,
                    style | BS_CENTER | BS_VCENTER | BS_MULTILINE);

            // Redraws the button so the changed style shows.
            c.Refresh();
        }
    }

}
