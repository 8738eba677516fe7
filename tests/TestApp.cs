/*
 * Test helpers that start the program's controller once per process, write measure lists and meter
 * answer files into a temporary folder, and log in through the same steps as the login screen.
 * They then drive the WinForms UI by pumping its message loop. A UI timer answers message boxes as
 * they open, so calls that show one don't block. Login and Validate call Init before touching the
 * controller, and test parallelization is turned off because all of this is shared static state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using app2.contextContr;
using app2.dataManipulation;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>Starts the program's controller once and logs in with measure lists made here.</summary>
    static class TestApp
    {
        public const string PASSWORD = "tajne";
        /// <summary>
        /// One folder per test run, named with a fresh GUID, holds every file written by Write and
        /// Meters.
        /// </summary>
        public static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "app2tests" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// Set once Init has run; later calls return at once, so the controller is initialized only
        /// once per process.
        /// </summary>
        static bool started;

        /// <summary>
        /// Three addresses with four devices in all; the third address nests its device in a
        /// subject element instead of holding it directly.
        /// </summary>
        public const string LIST = @"<measure_list allowPlainExport=""0"" allowMaxResetCMD=""1""><measures city=""Praha"">
<address town=""P2"" street=""Lipova"" no=""12"" flat_no=""1"" first_name=""Jan"" last_name=""Novak"">
  <device id=""10000001"" addrRF=""00ABCD01"" type=""RED4WM010""/><device id=""10000002"" addrRF=""00ABCD02"" type=""RED4WM010""/></address>
<address town=""P2"" street=""Lipova"" no=""14"" flat_no=""2"" first_name=""Eva"" last_name=""Mala"">
  <device id=""20000003"" addrRF=""00ABCD03"" type=""VIP4RTN010""/></address>
<address town=""P2"" street=""Jecna"" no=""3""><subject flat_no=""5"" last_name=""Cerny""><device id=""10000004"" addrRF=""00ABCD04"" type=""RED4WM010""/></subject></address>
</measures></measure_list>";

        /// <summary>The texts of the message boxes shown so far; each is answered with Answer.</summary>
        public static readonly List<string> Dialogs = new List<string>();
        /// <summary>
        /// This result is given to every message box the timer closes; tests set it before the
        /// action that shows the box.
        /// </summary>
        public static DialogResult Answer = DialogResult.No;
        static Timer dialogTimer;

        public static void Init()
        {
            if (!started)
            {
                // A WinForms timer ticks on the UI thread and keeps ticking inside a modal message
                // box's own loop, so boxes are answered while the code that opened them waits.
                dialogTimer = new Timer { Interval = 50 };
                dialogTimer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot because closing a box changes Application.OpenForms
                    // while the loop runs.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                    {
                        // The text is read from a non-public field by reflection.
                        Dialogs.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        // Setting DialogResult on a modal form closes it and makes the pending
                        // call return that value.
                        f.DialogResult = Answer;
                    }
                };
                dialogTimer.Start();
                // The working directory is set before the controller is initialized.
                ControllContext.setCurrentWorkingDirectory();
                ControllContext.InstanceCC.initControllContext();
                started = true;
            }
        }

        public static string Write(string name, byte[] data)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        public static string PlainList(string name = "Praha_ml.xml", string xml = LIST)
        {
            return Write(name, System.Text.Encoding.UTF8.GetBytes(xml));
        }

        public static string EncryptedList(string name = "Praha.bin", string xml = LIST)
        {
            // The key is the MD5 hash of PASSWORD, the same password tests pass to Validate or
            // Login.
            return Write(name, SecurityLib_AES.CryptoUtils.encryptAES(xml, SecurityLib_AES.CryptoUtils.getMD5Hash(PASSWORD)));
        }

        /// <summary>What LoginScreen does for a chosen file and password.</summary>
        public static XmlDocument Validate(string path, string password)
        {
            Init();
            FileInfo fi = new FileInfo(path);
            ControllContext.InstanceCC.MeasureListFI = fi;
            // The extension check ignores case, so "a.XML" and "a.xml" both turn encryption off,
            // while "Praha.bin" leaves it on.
            AppContext.InstanceAC.EncryptionOffByInputFile = fi.Extension.ToUpper().Equals(".XML");
            // The user name is the file name up to its first dot: "Praha_ml.xml" gives "Praha_ml",
            // and "Praha.bin" gives "Praha".
            AppContext.InstanceAC.LOGIN_USERNAME = fi.Name.Split('.')[0];
            AppContext.InstanceAC.LOGIN_PASSWORD = password;
            return FileUtils.validateUser(fi);
        }

        public static void Login(string path, string password)
        {
            // The panel from an earlier login, if any, is disposed; on the first login MainPanel
            // is null and nothing happens.
            ControllContext.InstanceCC.MainPanel?.Dispose();
            ControllContext.InstanceCC.launchMainPanel(Validate(path, password));
            // A fixed 100 ms of message pumping lets queued UI messages be handled before the test
            // goes on.
            Pump(() => false, 100);
        }

        /// <summary>Meter files for the stand-in, in a new folder: address -> answer lines.</summary>
        public static void Meters(string ports, params string[] addrAndLines)
        {
            // Each call gets its own folder, so files from an earlier call never mix with these.
            string dir = Directory.CreateDirectory(Path.Combine(Dir, "meters" + Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(dir, "ports"), ports + "\n");
            // Arguments are read in pairs; an odd last argument has no partner and is skipped.
            for (int i = 0; i + 1 < addrAndLines.Length; i += 2)
            {
                File.WriteAllText(Path.Combine(dir, addrAndLines[i]), addrAndLines[i + 1]);
            }
            // The variable is set for the whole process, so the newest call's folder replaces any
            // earlier one.
            Environment.SetEnvironmentVariable("RF_METERS_DIR", dir);
        }

        public static string Water(string id, string errCode = "00", string backFlow = "000000.2")
        {
            // Only the error code, id and back-flow value vary; every other line is fixed.
            return "/RED4WM010.v20_001<CR><LF>\nF.F(" + errCode + ")\nC.1(" + id + ")\n1.8.2(" + backFlow + "*m3)\n1.8.0(000012.3*m3)\nC.3.8(00:00:00)\nC.44(05.03.24)\nC.43(01 14:07:09)\n";
        }

        public static DeviceMO Device(string id)
        {
            // The Hashtable indexer gives null for an unknown id, so this returns null then.
            return (DeviceMO)ControllContext.InstanceCC.AllDevicesDMO_HT[id];
        }

        public static ArrayList Addresses(params string[] ids)
        {
            // AddressRF is hex and each is turned into its decimal text, e.g. "00ABCD01" becomes
            // "11259137".
            return new ArrayList(ids.Select(id => Convert.ToUInt32(Device(id).AddressRF, 16).ToString()).ToArray());
        }

        /// <summary>Runs the UI until a reading or service run has ended.</summary>
        public static void WaitForRun()
        {
            // Fails the test if the run is still going after 20 seconds; the extra 200 ms
            // afterwards lets queued UI updates be handled.
            Assert.True(Pump(() => !ControllContext.InstanceCC.MeasureInProgress, 20000));
            Pump(() => false, 200);
        }

        public static string InfoWindow()
        {
            // Single throws unless MainPanel directly holds exactly one TextBox.
            return ControllContext.InstanceCC.MainPanel.Controls.OfType<TextBox>().Single().Text;
        }

        public static ListView CurrentList()
        {
            // Looks one level down, in the panels on MainPanel; Single throws unless exactly one
            // ListView is found there.
            return ControllContext.InstanceCC.MainPanel.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<ListView>()).Single();
        }

        public static string[] Rows()
        {
            // Each row becomes its cells' texts joined by "|", first column first.
            return CurrentList().Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        /// <summary>Activates the row whose first column is text, as a double click does.</summary>
        public static void Activate(string text)
        {
            ListView lv = CurrentList();
            // First throws if no row matches; the row is selected before the handler is called, as
            // a click would select it.
            lv.Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;
            ControllContext.InstanceCC.filterItem_Clicked(lv, EventArgs.Empty);
        }

        /// <summary>Runs the UI message loop until the condition holds or the time is up.</summary>
        public static bool Pump(Func<bool> until, int ms)
        {
            // Uses a wall-clock deadline, and the loop sleeps 10 ms between passes.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (until())
                {
                    return true;
                }
                System.Threading.Thread.Sleep(10);
            }
            // The condition is checked once more after the deadline, so one that became true
            // during the last sleep still counts.
            return until();
        }
    }
}
