/*
 * Starts the application: sets the Polish UI culture, fixes the working directory, initializes the
 * shared ControllContext and runs a new LoginScreen, stored on that context, as the main form.
 */
using System;
using System.Windows.Forms;
using app2.contextContr;
using ICSharpCode.SharpZipLib.Zip;
using System.Threading;
using System.Globalization;
using storageUtils;

namespace app2
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            try
            {
                CultureInfo ci = new CultureInfo("pl-PL");
                Thread.CurrentThread.CurrentUICulture = ci;
                ControllContext.setCurrentWorkingDirectory();
                ControllContext.InstanceCC.initControllContext();

                ControllContext.InstanceCC.LoginScreen = new loginProcess.LoginScreen();

                // Blocks until the login screen closes.
                Application.Run(ControllContext.InstanceCC.LoginScreen);

            }
            catch (Exception e)
            {
                // Any startup or run failure is logged with its stack trace, then the user is
                // asked whether to quit; Yes calls Application.Exit.
                FileUtilsLib.logMeasureApp("Message:  " + e.Message + "\r\nStackTrace: " + e.StackTrace);

                DialogResult result = MessageBox.Show(storageUtils.Properties.LangTags.InternalErrOccured + ". "+storageUtils.Properties.LangTags.QuitAppQ, storageUtils.Properties.LangTags.Error, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    Application.Exit();
                }

            }
        }
    }
}
