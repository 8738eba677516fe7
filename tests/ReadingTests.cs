/*
 * Runs readings and service commands against meters that TestApp.Meters simulates on a named port,
 * then checks the status, values and files each device ends up with. Direct calls to
 * setPerformedMeasure pin the status rules: an id mismatch, an error code, and a value from a
 * user-manipulation register. Other tests cover saved state across logins, adapter detection, the
 * COM port check and per-device service command results. Runs are started the way the UI starts
 * them, with MeasureInProgress set and a panel parented to MainPanel, and the test then waits for
 * the run or for a dialog.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using app2.contextContr;
using app2.dataManipulation;
using Redas.All.ClassLibrary.Comunication;
using Xunit;

namespace tests
{
    public class ReadingTests
    {
        [Fact]
        public void ReadingStoresValuesStatusesAndOffersARepeatForTheSilentMeter()
        {
            TestApp.Login(TestApp.PlainList("Read_ml.xml"), "");
            // Meters takes a port and then pairs of address and reply text; 10000004 gets no
            // meter, so it stays Attempted.
            TestApp.Meters("com0", "00ABCD01", TestApp.Water("10000001"), "00ABCD02", TestApp.Water("10000002", "04"),
                "00ABCD03", "/VIP4RTN010.v20_004<CR><LF>\nF.F(00)\n0.2.1(20000003)\n6.8.5(00000245)\nC.44(05.03.24)\nC.43(01 14:07:09)\n");
            AppContext.InstanceAC.CommPort = "com0";
            TestApp.Dialogs.Clear();
            // Answering No to the repeat prompt ends the run after one pass.
            TestApp.Answer = DialogResult.No;
            ControllContext.InstanceCC.MeasureInProgress = true;
            AdapterCheck.InstanceAC.initCheckAdapter(new Panel { Parent = ControllContext.InstanceCC.MainPanel }, TestApp.Addresses("10000001", "10000002", "20000003", "10000004"));
            TestApp.WaitForRun();

            Assert.Equal(MeasureStatus.Ok, TestApp.Device("10000001").MeasureStatus);
            Assert.Equal("000012.3*m3", TestApp.Device("10000001").MeasureValues["1.8.0"]);
            Assert.Equal("RED4WM010.v20_001", TestApp.Device("10000001").DeviceType);
            // The reply from the second meter carries an error code, yet its values are kept,
            // which gives ErrValueOK.
            Assert.Equal(MeasureStatus.ErrValueOK, TestApp.Device("10000002").MeasureStatus);
            Assert.Equal("00000245", TestApp.Device("20000003").MeasureValues["6.8.5"]);
            Assert.Equal(MeasureStatus.Attempted, TestApp.Device("10000004").MeasureStatus);
            // The prompt's P1/ placeholder becomes "1/4": one of the four devices was not read.
            Assert.Contains(TestApp.Dialogs, d => d.StartsWith(storageUtils.Properties.LangTags.WishToRepeatReadingForNotReadDevicesQP3.Replace("P1/", "1/4")));
            // The results file is named after the list, so Read_ml_* finds it.
            Assert.NotEmpty(Directory.GetFiles(storageUtils.FileUtilsContext.MeasureDataMeasures, "Read_ml_*"));
        }

        [Fact]
        public void SetPerformedMeasureStatusRules()
        {
            TestApp.Login(TestApp.PlainList("Rules_ml.xml"), "");
            ControllContext cc = ControllContext.InstanceCC;
            Dictionary<string, string> values = new Dictionary<string, string> { { "F.F", "00" }, { "C.1", "99999999" } };
            // C.1 must match the device id; 99999999 gives Error_AddrId, and the matching id gives
            // Ok.
            cc.setPerformedMeasure(values, "RED4WM010", null, "00ABCD01");
            Assert.Equal(MeasureStatus.Error_AddrId, TestApp.Device("10000001").MeasureStatus);
            cc.setPerformedMeasure(new Dictionary<string, string> { { "F.F", "00" }, { "C.1", "10000001" } }, "RED4WM010", null, "00ABCD01");
            Assert.Equal(MeasureStatus.Ok, TestApp.Device("10000001").MeasureStatus);
            cc.setPerformedMeasure(new Dictionary<string, string> { { "F.F", "10" }, { "C.1", "10000002" } }, "RED4WM010", null, "00ABCD02");
            Assert.Equal(MeasureStatus.ErrValueOK, TestApp.Device("10000002").MeasureStatus);
            // An F.F of "10" gives ErrValueOK and keeps the code in ErrCodesD.
            Assert.Contains("10", TestApp.Device("10000002").ErrCodesD.Keys);
            cc.setPerformedMeasure(new Dictionary<string, string> { { "F.F", "00" }, { "C.1", "10000004" }, { "1.8.2", "000005.0*m3" } }, "RED4WM010.v20_001", null, "00ABCD04");
            // A reply with 1.8.2 from the v20 type is classed ErrUserManipValueOK.
            Assert.Equal(MeasureStatus.ErrUserManipValueOK, TestApp.Device("10000004").MeasureStatus);
        }

        [Fact]
        public void SavedStateComesBackAtTheNextLoginAndAWrongPasswordStartsFresh()
        {
            TestApp.Login(TestApp.EncryptedList("Save2.bin"), TestApp.PASSWORD);
            ControllContext.InstanceCC.setPerformedMeasure(new Dictionary<string, string> { { "F.F", "00" }, { "C.1", "10000001" }, { "1.8.0", "9" } }, "RED4WM010", null, "00ABCD01");
            ControllContext.InstanceCC.saveMeasures();
            string list = TestApp.EncryptedList("Save.bin");
            TestApp.Login(list, TestApp.PASSWORD);
            // State saved under Save2.bin does not carry over to Save.bin, so its device starts
            // NotMeasured.
            Assert.Equal(MeasureStatus.NotMeasured, TestApp.Device("10000001").MeasureStatus);
            ControllContext.InstanceCC.setPerformedMeasure(new Dictionary<string, string> { { "F.F", "00" }, { "C.1", "10000001" }, { "1.8.0", "7" } }, "RED4WM010", null, "00ABCD01");
            ControllContext.InstanceCC.saveMeasures();

            // Logging in again with the same list restores both the Ok status and the value "7".
            TestApp.Login(list, TestApp.PASSWORD);
            Assert.Equal(MeasureStatus.Ok, TestApp.Device("10000001").MeasureStatus);
            Assert.Equal("7", TestApp.Device("10000001").MeasureValues["1.8.0"]);

            TestApp.Dialogs.Clear();
            // Save.xml shares the base name with Save.bin; the test expects a restore attempt that
            // fails on the password, one dialog, and a fresh start.
            TestApp.Login(TestApp.PlainList("Save.xml"), "other");
            Assert.Equal(new[] { AppContext.SAY_DATARESTORE_FAIL_PASSWORD }, TestApp.Dialogs);
            Assert.Equal(MeasureStatus.NotMeasured, TestApp.Device("10000001").MeasureStatus);
        }

        [Fact]
        public void AdapterDetectionFindsThePortTheAdapterAnswersOn()
        {
            TestApp.Login(TestApp.PlainList("Detect_ml.xml"), "");
            // If the machine has no real ports, the second half of the test is skipped.
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            TestApp.Dialogs.Clear();
            AppContext.InstanceAC.CommPort = "com0";
            TestApp.Meters("nothing");
            AdapterCheck.InstanceAC.detectAdapter(new Panel { Parent = ControllContext.InstanceCC.MainPanel });
            // Detection ends with a dialog, so the test waits for one; the Pump result isn't
            // asserted.
            TestApp.Pump(() => TestApp.Dialogs.Count > 0, 5000);
            // With no meter answering on com0, detection leaves CommPort unchanged.
            Assert.Equal("com0", AppContext.InstanceAC.CommPort);
            if (ports.Length > 0)
            {
                // Simulating a meter on the first real port name makes detection select that port.
                TestApp.Meters(ports[0]);
                TestApp.Dialogs.Clear();
                AdapterCheck.InstanceAC.detectAdapter(new Panel { Parent = ControllContext.InstanceCC.MainPanel });
                TestApp.Pump(() => TestApp.Dialogs.Count > 0, 5000);
                Assert.Equal(ports[0], AppContext.InstanceAC.CommPort);
            }
        }

        [Fact]
        public void ComPortCheckReportsEachPort()
        {
            TestApp.Login(TestApp.PlainList("Ports_ml.xml"), "");
            AppContext.InstanceAC.CommPort = "simport";
            TestApp.Meters("simport");
            // Each port is reported as "name: ok" or "name: fail" in the info window; the
            // simulated port passes, and the test expects every real port to fail.
            ControllContext.InstanceCC.checkComPorts();
            Assert.True(TestApp.Pump(() => TestApp.InfoWindow().Contains("simport: ok"), 5000));
            foreach (string port in System.IO.Ports.SerialPort.GetPortNames())
            {
                Assert.Contains(port + ": fail", TestApp.InfoWindow());
            }
        }

        [Fact]
        public void ServiceCommandOutcomeIsStoredPerDevice()
        {
            TestApp.Login(TestApp.PlainList("Service_ml.xml"), "");
            TestApp.Meters("com0", "00ABCD01", TestApp.Water("10000001"));
            AppContext.InstanceAC.CommPort = "com0";
            ControllContext.InstanceCC.MeasureInProgress = true;
            // Only 10000001 has a meter: it becomes ServiceCmdOK, while 10000002 stays NotMeasured
            // and its failure appears in the info window under the command name.
            AdapterCheck.InstanceAC.initServiceCmd(RedasMeter.eCommand.TIME_SET, new Panel { Parent = ControllContext.InstanceCC.MainPanel }, TestApp.Addresses("10000001", "10000002"));
            TestApp.WaitForRun();
            Assert.Equal(MeasureStatus.ServiceCmdOK, TestApp.Device("10000001").MeasureStatus);
            Assert.Equal(MeasureStatus.NotMeasured, TestApp.Device("10000002").MeasureStatus);
            Assert.Contains("10000002: TIME_SET - " + storageUtils.Properties.LangTags.CommunicationWasNotSuccessful, TestApp.InfoWindow());
        }
    }
}
