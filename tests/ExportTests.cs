/*
 * xUnit tests that run each export in AppContext.ExportIconSettingsList by its index and check the
 * file it writes, plus the e-mail export and the EXPORT button path. Each test logs in through
 * TestApp with its own list name, and the output files use that name as their prefix. Readings are
 * stored through ControllContext, and the encrypted output is decrypted with the MD5 hash of the
 * test password. Exports that finish on another thread are awaited with TestApp.Pump.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using app2.contextContr;
using app2.dataManipulation;
using app2.dataManipulation.binary;
using app_odmerovaFullFR.dataManipulation.workerThreads;
using ICSharpCode.SharpZipLib.Zip;
using storageUtils;
using storageUtils.Properties;
using Xunit;

namespace tests
{
    public class ExportTests
    {
        /// <summary>
        /// Builds one reading with the device id under C.1 and the total under 1.8.0. The remaining
        /// date and time codes are fixed, so the reduced export test can expect their exact values
        /// in order.
        /// </summary>
        static Dictionary<string, string> Water(string id, string total)
        {
            return new Dictionary<string, string> { { "F.F", "00" }, { "C.1", id }, { "1.8.0", total }, { "C.44", "05.03.24" },
                { "C.43", "01 14:07:09" }, { "C.3.8", "00:00:00" }, { "C.3.9", "00:00:00" } };
        }

        /// <summary>Logs in with an encrypted list and stores readings of three devices; 10000004 stays unread.</summary>
        static void ReadThree(string login, string xml = TestApp.LIST)
        {
            // The list is encrypted into a file named after the login, and that name becomes the
            // prefix the file searches below use.
            TestApp.Login(TestApp.EncryptedList(login + ".bin", xml), TestApp.PASSWORD);
            ControllContext cc = ControllContext.InstanceCC;
            cc.setPerformedMeasure(Water("10000001", "000012.3*m3"), "RED4WM010", null, "00ABCD01");
            cc.setPerformedMeasure(Water("10000002", "000033.1*m3"), "RED4WM010", null, "00ABCD02");
            // The third device is of another type and carries its id under 0.2.1 instead of C.1.
            cc.setPerformedMeasure(new Dictionary<string, string> { { "F.F", "00" }, { "0.2.1", "20000003" }, { "6.8.5", "00000245" } }, "VIP4RTN010", null, "00ABCD03");
        }

        static bool Run(int export, StateHolderMy sh)
        {
            // Calls the export delegate at that index directly on the test thread and returns its
            // success flag.
            return AppContext.InstanceAC.ExportIconSettingsList[export].getExportDelegate()(sh);
        }

        static string[] Files(string pattern)
        {
            return Directory.GetFiles(FileUtilsContext.MeasureDataMeasuresExport_NEW, pattern);
        }

        static string Decrypt(string file)
        {
            // The key is the MD5 hash of the same password used for the login.
            return SecurityLib_AES.CryptoUtils.decryptAES(File.ReadAllBytes(file), SecurityLib_AES.CryptoUtils.getMD5Hash(TestApp.PASSWORD));
        }

        [Fact]
        public void AllAndNewReadingsGoToOneEncryptedFile()
        {
            ReadThree("ExpOne");
            StateHolderMy sh = new StateHolderMy();
            Assert.True(Run(0, sh));
            string all = Decrypt(Files("ExpOne_vsechnyOdecty_*.bin").Single());
            Assert.Contains(" ; 10000002 ; RED4WM010 ; ", all);
            Assert.Contains("000033.1*m3", all);
            // The fourth device of the list has no reading yet, so it must not appear.
            Assert.DoesNotContain("10000004", all);
            Assert.Equal(AppContext.SAY_SIMPLE_EXPORT_OK + " " + Files("ExpOne_vsechnyOdecty_*.bin").Single(), sh.Report);

            // A manual reading of that fourth device makes it the new reading for export 1. After
            // the export, its status must be Exported.
            ControllContext.InstanceCC.saveManualMeasure("10000004", new Dictionary<string, string> { { "1.8.0", "4.5" } });
            Assert.True(Run(1, new StateHolderMy()));
            Assert.Contains(" ; 10000004 ; RED4WM010 ; ", Decrypt(Files("ExpOne_noveOdecty_*.bin").Single()));
            Assert.Equal(MeasureStatus.Exported, TestApp.Device("10000004").MeasureStatus);
        }

        [Fact]
        public void ReadingsGoToOneFilePerDeviceTypeWithoutUnitsWhenAsked()
        {
            ReadThree("ExpTypes");
            ControllContext.InstanceCC.setPerformedMeasure(Water("10000004", "000001.0*m3"), "SV4XX001", null, "00ABCD04");
            // Hiding units is a setting shared by all tests, so it is switched back right after
            // the run.
            AppContext.InstanceAC.HideUnitsInExport = true;
            Assert.True(Run(2, new StateHolderMy()));
            AppContext.InstanceAC.HideUnitsInExport = false;
            string water = Decrypt(Files("ExpTypes_RED4WM010_*.bin").Single());
            // Without units, the total appears as 000033.1 rather than 000033.1*m3.
            Assert.Contains(" ; 000033.1 ; ", water);
            Assert.DoesNotContain("20000003", water);
            Assert.Contains("00000245", Decrypt(Files("ExpTypes_VIP4RTN010_*.bin").Single()));
            Assert.Contains(" ; 10000004 ; ????? ; ", Decrypt(Files("ExpTypes_SV4XX001_*.bin").Single()));
            // The stored device type becomes the type the reading reported.
            Assert.Equal("SV4XX001", TestApp.Device("10000004").DeviceType);
            Assert.Contains("C.8.12", AppContext.InstanceAC.DeviceCodesD["VIP4IC004.v10_001"]);
        }

        [Fact]
        public void ReducedExportListsTheReducedCodesPerFlatAndUnknownTypesManualReadings()
        {
            // A fifth device of type SV is inserted into the list XML just before the subject
            // closes.
            ReadThree("ExpReduced", TestApp.LIST.Replace("/></subject>", "/><device id=\"10000005\" addrRF=\"00ABCD05\" type=\"SV\"/></subject>"));
            ControllContext.InstanceCC.setPerformedMeasure(Water("10000004", "000015.0*m3"), "RED4WM010", null, "00ABCD04");
            ControllContext.InstanceCC.saveManualMeasure("10000005", new Dictionary<string, string> { { "X.Y.Z", "7.5" } });
            // A manual reading of a device that was already read shows up later as a row with an
            // empty id and 4.5 under its type.
            ControllContext.InstanceCC.saveManualMeasure("10000002", new Dictionary<string, string> { { "1.8.0", "4.5" } });
            ControllContext.InstanceCC.setPerformedMeasure(new Dictionary<string, string> { { "F.F", "00" }, { "0.2.1", "20000003" }, { "6.8.5", "00000245" } }, "VIP4RTN010.v20_004", null, "00ABCD03");
            Assert.True(Run(3, new StateHolderMy()));
            string reduced = Decrypt(Files("ExpReduced_redukovana_*.bin").Single());
            Assert.Contains("RED4WM010 ; 10000001 ; 000012.3*m3 ; 05.03.24 ; 01 14:07:09 ; 00:00:00 ; 00:00:00 ; ", reduced);
            Assert.Contains("RED4WM010 ;  ; 4.5 ;  ;  ;  ;  ; ", reduced);
            Assert.Contains("VIP4RTN010.v20_004 ; 20000003 ; 00000245 ; ", reduced);
            foreach (string name in new[] { "Jan ; Novak ; ", "Eva ; Mala ; ", " ; Cerny ; " })
            {
                // Splitting on a name block and skipping the first piece leaves one piece per
                // occurrence. Single therefore means each flat's name block appears exactly once.
                Assert.Single(reduced.Split(new[] { name }, StringSplitOptions.None).Skip(1));
            }
            Assert.Contains("?????(typ) ; ", reduced);
            // The flat's name block stands above both of its types, whichever device is met first.
            int cerny = reduced.IndexOf(" ; Cerny ; ");
            // The fourth device's row must lie between its flat's name block and the unknown-type
            // row of the same flat.
            Assert.InRange(reduced.IndexOf("RED4WM010 ; 10000004 ; "), cerny, reduced.IndexOf("????? ; 10000005 ; 7.5 ; "));
        }

        [Fact]
        public void ServiceExportDescribesFailedCommands()
        {
            ReadThree("ExpService");
            // The same clear-max command is reported for one address, first as done and then as
            // failed. The service export must still name that device and the command text.
            ControllContext.InstanceCC.serviceCmdResult(new ArrayList { AppContext.InstanceAC.ParamClrmx }, "00ABCD01", AppContext.InstanceAC.ParamClrmx.command, true);
            ControllContext.InstanceCC.serviceCmdResult(new ArrayList { AppContext.InstanceAC.ParamClrmx }, "00ABCD01", AppContext.InstanceAC.ParamClrmx.command, false);
            Assert.True(Run(4, new StateHolderMy()));
            string service = Decrypt(Files("ExpService_servisni_*.bin").Single());
            Assert.Contains("10000001 ; RED4WM010 ; ", service);
            Assert.Contains(LangTags.MaximumZeroing, service);
        }

        [Fact]
        public void ErpExportHoldsTheDeviceTablesInBinary()
        {
            ReadThree("ExpErp");
            Assert.True(Run(5, new StateHolderMy()));
            byte[] data = SecurityLib_AES.CryptoUtils.decryptAES_raw(File.ReadAllBytes(Files("ExpErp_spravcovska_*.bin").Single()), SecurityLib_AES.CryptoUtils.getMD5Hash(TestApp.PASSWORD));
            Hashtable devices = new Hashtable(), addresses = new Hashtable(), location = new Hashtable();
            // The first decrypted byte is skipped; the rest is read back with the same table
            // deserializer the export used.
            using (BinaryReader br = new BinaryReader(new MemoryStream(data, 1, data.Length - 1)))
            {
                new SerializeMethods_CustomBinary().deserialize(br, devices, addresses, location);
            }
            // All four devices of the list are in the tables, the unread one included.
            Assert.Equal(4, devices.Count);
            Assert.Equal("000033.1*m3", ((DeviceMO)devices["10000002"]).MeasureValues["1.8.0"]);
            Assert.Equal("Cerny", ((AddrMO)location["10000004"]).LastName);
        }

        [Fact]
        public void CompleteDataGoesToAZipWithTheList()
        {
            Directory.CreateDirectory(FileUtilsContext.MeasureDataMl);
            string list = Path.Combine(FileUtilsContext.MeasureDataMl, "ExpZip_ml.xml");
            File.WriteAllText(list, TestApp.LIST);
            // This list is plain XML in the list folder, and the login uses an empty password.
            TestApp.Login(list, "");
            ControllContext.InstanceCC.setPerformedMeasure(Water("10000001", "1"), "RED4WM010", null, "00ABCD01");
            Assert.True(Run(6, new StateHolderMy()));
            // The zip export returns at once. The test waits up to 10000 for the info window to
            // start with OK.
            Assert.True(TestApp.Pump(() => TestApp.InfoWindow().StartsWith("OK."), 10000));
            // Zips accumulate across runs, so the last one by name is taken.
            using (ZipFile zip = new ZipFile(Files("complete_*.zip").OrderBy(f => f).Last()))
            {
                string[] names = zip.Cast<ZipEntry>().Select(e => e.Name).ToArray();
                Assert.Contains("data/ml/ExpZip_ml.xml", names);
                Assert.Contains(names, n => n.StartsWith("data/measures/ExpZip_ml_"));
            }

            // A list outside the data folder must make the same export report SavingDataFailed.
            string outside = Path.Combine(Path.GetTempPath(), "ExpZipOut.xml");
            File.WriteAllText(outside, TestApp.LIST);
            TestApp.Login(outside, "");
            Assert.True(Run(6, new StateHolderMy()));
            Assert.True(TestApp.Pump(() => TestApp.InfoWindow().StartsWith(LangTags.SavingDataFailed), 10000));
            File.Delete(outside);
        }

        [Fact]
        public void EmailExportSendsTheZippedReadings()
        {
            TestSmtp smtp = new TestSmtp();
            // The local SMTP server's port goes into the e-mail settings through a text
            // replacement in the list XML.
            ReadThree("ExpMail", TestApp.LIST.Replace("</measures>", "<emailInfo enabled=\"1\" filled=\"1\"><senderInfo smtp=\"127.0.0.1\" port=\"" + smtp.Port
                + "\" senderAddress=\"reader@example.org\" login=\"reader\" pass=\"secret\"><recipient recipientAddress=\"office@example.org\" fileName=\"odecty\" subject=\"Odecty\">Body</recipient></senderInfo></emailInfo></measures>"));
            // Logging in with e-mail settings enables the menu entry, the one MenuItem among
            // EmailGuiElements.
            Assert.True(AppContext.InstanceAC.EmailGuiElements.OfType<System.Windows.Forms.MenuItem>().Single().Enabled);
            StateHolderMy sh = new StateHolderMy();
            Assert.True(ControllContext.InstanceCC.EmailExport.getExportDelegate()(sh));
            Assert.Equal("reader", smtp.AuthUser);
            // The raw data captured by the server is parsed as a MIME message. Its single
            // attachment is decoded to a zip with one entry holding the readings.
            MimeKit.MimeMessage mail = MimeKit.MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(smtp.Data)));
            Assert.Equal("Odecty", mail.Subject);
            MimeKit.MimePart zipPart = mail.Attachments.OfType<MimeKit.MimePart>().Single();
            MemoryStream zipped = new MemoryStream();
            zipPart.Content.DecodeTo(zipped);
            using (ZipFile zip = new ZipFile(new MemoryStream(zipped.ToArray())))
            {
                ZipEntry entry = zip.Cast<ZipEntry>().Single();
                Assert.Contains(" ; 10000001 ; RED4WM010 ; ", new StreamReader(zip.GetInputStream(entry)).ReadToEnd());
            }
        }

        [Fact]
        public void ExportButtonRunsTheChosenExportsAndTheChoicePersists()
        {
            ReadThree("ExpIcon");
            ListMyToString<AppContext.ExportSettingItem> items = AppContext.InstanceAC.ExportIconSettingsList;
            for (int i = 0; i < items.Count; i++)
            {
                // Only exports 0 and 4 are chosen for the EXPORT button.
                items[i].getCheckBox().Checked = i == 0 || i == 4;
            }
            AppContext.InstanceAC.LastExportReport = null;
            new MultiExportThread().launchMultipleExports(items.Where(i => i.isOn()).ToList(), ControllContext.InstanceCC.MainPanel, new StateHolderMy { TotalJobs = 2 });
            // setFinalReport sets LastExportReport, so waiting for it to become non-null means the
            // batch has finished.
            Assert.True(TestApp.Pump(() => AppContext.InstanceAC.LastExportReport != null, 10000));
            string[] report = AppContext.InstanceAC.LastExportReport.Split(new[] { "\r\n" }, StringSplitOptions.None);
            // The report has one CRLF-separated line per job, in list order.
            Assert.StartsWith(AppContext.SAY_SIMPLE_EXPORT_OK, report[0]);
            Assert.Equal(AppContext.SAY_EXPORT_SERVICE_OK, report[1]);

            MultiExportThread single = new MultiExportThread();
            // One MultiExportThread instance is launched twice in a row. A 300 ms delay in the
            // wrapped export keeps each run going while the test waits, and both runs must report
            // OK.
            for (int i = 0; i < 2; i++)
            {
                AppContext.InstanceAC.LastExportReport = null;
                single.launchSingleExport(new AppContext.ExportSettingItem(sh => { System.Threading.Thread.Sleep(300); return items[0].getExportDelegate()(sh); }, "single", true),
                    ControllContext.InstanceCC.MainPanel, new StateHolderMy { TotalJobs = 1 });
                Assert.True(TestApp.Pump(() => AppContext.InstanceAC.LastExportReport != null, 10000));
                Assert.StartsWith(AppContext.SAY_SIMPLE_EXPORT_OK, AppContext.InstanceAC.LastExportReport);
            }

            AppContext.InstanceAC.ExportIconSettingsList = items;
            ControllContext.InstanceCC.initControllContext();
            // After a reload, ToString gives one character per item, 1 for chosen, so seven items
            // with 0 and 4 on read 1000100.
            Assert.Equal("1000100", AppContext.InstanceAC.ExportIconSettingsList.ToString());
            AppContext.InstanceAC.ExportIconSettingsList[4].getCheckBox().Checked = false;
            // Assigning the property again stores the unchecked state, so later tests do not
            // inherit this choice.
            AppContext.InstanceAC.ExportIconSettingsList = AppContext.InstanceAC.ExportIconSettingsList;
        }
    }
}
