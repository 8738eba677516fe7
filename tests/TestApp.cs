using System;
using System.IO;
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
        public static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "app2tests" + Guid.NewGuid().ToString("N"))).FullName;
        static bool started;

        public const string LIST = @"<measure_list allowPlainExport=""0"" allowMaxResetCMD=""1""><measures city=""Praha"">
<address town=""P2"" street=""Lipova"" no=""12"" flat_no=""1"" first_name=""Jan"" last_name=""Novak"">
  <device id=""10000001"" addrRF=""00ABCD01"" type=""RED4WM010""/><device id=""10000002"" addrRF=""00ABCD02"" type=""RED4WM010""/></address>
<address town=""P2"" street=""Lipova"" no=""14"" flat_no=""2"" first_name=""Eva"" last_name=""Mala"">
  <device id=""20000003"" addrRF=""00ABCD03"" type=""VIP4RTN010""/></address>
<address town=""P2"" street=""Jecna"" no=""3""><subject flat_no=""5"" last_name=""Cerny""><device id=""10000004"" addrRF=""00ABCD04"" type=""RED4WM010""/></subject></address>
</measures></measure_list>";

        public static void Init()
        {
            if (!started)
            {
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
            return Write(name, SecurityLib_AES.CryptoUtils.encryptAES(xml, SecurityLib_AES.CryptoUtils.getMD5Hash(PASSWORD)));
        }

        /// <summary>What LoginScreen does for a chosen file and password.</summary>
        public static XmlDocument Validate(string path, string password)
        {
            Init();
            FileInfo fi = new FileInfo(path);
            ControllContext.InstanceCC.MeasureListFI = fi;
            AppContext.InstanceAC.EncryptionOffByInputFile = fi.Extension.ToUpper().Equals(".XML");
            AppContext.InstanceAC.LOGIN_USERNAME = fi.Name.Split('.')[0];
            AppContext.InstanceAC.LOGIN_PASSWORD = password;
            return FileUtils.validateUser(fi);
        }

        public static void Login(string path, string password)
        {
            ControllContext.InstanceCC.MainPanel?.Dispose();
            ControllContext.InstanceCC.launchMainPanel(Validate(path, password));
            Pump(() => false, 100);
        }

        public static ListView CurrentList()
        {
            return ControllContext.InstanceCC.MainPanel.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<ListView>()).Single();
        }

        public static string[] Rows()
        {
            return CurrentList().Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        /// <summary>Activates the row whose first column is text, as a double click does.</summary>
        public static void Activate(string text)
        {
            ListView lv = CurrentList();
            lv.Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;
            ControllContext.InstanceCC.filterItem_Clicked(lv, EventArgs.Empty);
        }

        /// <summary>Runs the UI message loop until the condition holds or the time is up.</summary>
        public static bool Pump(Func<bool> until, int ms)
        {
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
            return until();
        }
    }
}
