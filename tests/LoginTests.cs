/*
 * Covers login: a plain measure list validates with an empty password, an encrypted list only with
 * its password, and changing the list on LoginScreen switches the password box on for an encrypted
 * file. The second test drives a real WinForms file dialog through private fields read by
 * reflection, with a timer that fills in the file name and presses the open button whenever the
 * dialog is visible.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using app2.loginProcess;
using Xunit;

namespace tests
{
    public class LoginTests
    {
        [Fact]
        public void PlainListIsAcceptedAndEncryptedOneOnlyWithItsPassword()
        {
            Assert.Equal("measure_list", TestApp.Validate(TestApp.PlainList(), "").DocumentElement.Name);
            string bin = TestApp.EncryptedList();
            // Assert.Throws matches the exact type, so the wrong password must raise a plain
            // Exception, not a subclass.
            Assert.Throws<Exception>(() => TestApp.Validate(bin, "wrong"));
            Assert.Equal("measure_list", TestApp.Validate(bin, TestApp.PASSWORD).DocumentElement.Name);
            // Setting LOGIN_PASSWORD gives the PasswdCrypt key that decryptAESs uses; the trailing
            // space in "abc " shows that nothing is trimmed.
            AppContext.InstanceAC.LOGIN_PASSWORD = TestApp.PASSWORD;
            Assert.Equal("abc ", app2.dataManipulation.CryptoUtils.decryptAESs(SecurityLib_AES.CryptoUtils.encryptAES("abc ", AppContext.InstanceAC.PasswdCrypt)));
        }

        /// <summary>
        /// Walks up the base types because GetField with these flags does not return private fields
        /// declared on a base class; if no type declares the name, t becomes null and the loop
        /// throws NullReferenceException.
        /// </summary>
        static object Field(object o, string name)
        {
            Type t = o.GetType();
            while (t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null)
            {
                t = t.BaseType;
            }
            return t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void ChangingFromAPlainToAnEncryptedListAsksForThePassword()
        {
            TestApp.Init();
            LoginScreen login = new LoginScreen();
            string next = TestApp.PlainList("Change_ml.xml");
            // A WinForms Timer ticks through the message loop, and a modal dialog keeps that loop
            // running, so Tick still fires while the invoked method waits on the dialog.
            Timer chooser = new Timer { Interval = 50 };
            chooser.Tick += (s, e) =>
            {
                FileDialog dialog = (FileDialog)Field(login, "openMlD");
                // The dialog and its form may not exist yet on early ticks; clearing next makes
                // each file name be submitted only once.
                if (next != null && dialog != null && ((Form)Field(dialog, "form")).Visible)
                {
                    ((ComboBox)Field(dialog, "fileNameComboBox")).Text = next;
                    next = null;
                    ((Button)Field(dialog, "openSaveButton")).PerformClick();
                }
            };
            chooser.Start();
            // InitializeComponent opens the dialog for the plain list first, which leaves the
            // password box disabled.
            typeof(LoginScreen).GetMethod("InitializeComponent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(login, null);
            TextBox password = (TextBox)Field(login, "passwordTB");
            Assert.False(password.Enabled);
            // next has to be set before changeFileMI_Click opens the second dialog, or the timer
            // would have nothing to enter.
            next = TestApp.EncryptedList("Change.bin");
            typeof(LoginScreen).GetMethod("changeFileMI_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(login, new object[] { null, EventArgs.Empty });
            chooser.Stop();
            // Choosing the encrypted file puts its name in loginTB, enables the password box and
            // leaves EncryptionOffByInputFile false.
            Assert.Equal("Change.bin", ((TextBox)Field(login, "loginTB")).Text);
            Assert.True(password.Enabled);
            Assert.False(AppContext.InstanceAC.EncryptionOffByInputFile);
            login.Dispose();
        }
    }
}
