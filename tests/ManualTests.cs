/*
 * Drives manual entry through ControllContext after a plain-list login: a manual reading sets its
 * status and is refused a second time, a manual RF address is accepted only for an unread device,
 * and settings survive a reload of the config file. Each test logs in with its own list name, so
 * the files the tests store don't collide. TestApp.Dialogs is cleared before the step whose
 * dialogs are checked.
 */
using System.Collections.Generic;
using System.IO;
using app2.contextContr;
using storageUtils.Properties;
using Xunit;

namespace tests
{
    public class ManualTests
    {
        [Fact]
        public void ManualReadingIsStoredWithItsStatusAndOnlyOnce()
        {
            TestApp.Login(TestApp.PlainList("Manual_ml.xml"), "");
            ControllContext cc = ControllContext.InstanceCC;
            // The result is a jagged array of codes, and the first row's first entry must be
            // 1.8.0.
            string[][] codes = cc.getManualMeasureCodes("10000001");
            Assert.Equal("1.8.0", codes[0][0]);
            // Saving sets the status to Manual, keeps the value as the given string and writes a
            // file named by the device's FileName into the measures folder.
            cc.saveManualMeasure("10000001", new Dictionary<string, string> { { "1.8.0", "15.5" } });
            Assert.Equal(MeasureStatus.Manual, TestApp.Device("10000001").MeasureStatus);
            Assert.Equal("15.5", TestApp.Device("10000001").MeasureValues["1.8.0"]);
            Assert.True(File.Exists(Path.Combine(storageUtils.FileUtilsContext.MeasureDataMeasures, TestApp.Device("10000001").FileName)));
            TestApp.Dialogs.Clear();
            // After a manual reading, the codes request returns null and shows exactly one dialog.
            Assert.Null(cc.getManualMeasureCodes("10000001"));
            Assert.Equal(new[] { LangTags.NotPossibleManuallyReadAlreadyReadOrExportedDevice }, TestApp.Dialogs);
        }

        [Fact]
        public void ManualAddressIsTakenForAnUnreadDeviceOnly()
        {
            TestApp.Login(TestApp.PlainList("Address_ml.xml"), "");
            ControllContext cc = ControllContext.InstanceCC;
            // A rejected format returns a message tag, while success returns null.
            Assert.Equal(LangTags.WrongFormat, cc.saveManualAddress("x1", "10000002"));
            Assert.Null(cc.saveManualAddress("123", "10000002"));
            // After the change, the device is found under the new key and its old address key is
            // gone; address keys are the decimal text of the address number.
            Assert.Same(TestApp.Device("10000002"), cc.AllDevicesAddr_HT["123"]);
            Assert.False(cc.AllDevicesAddr_HT.ContainsKey(0xABCD02.ToString()));
            Assert.Equal(MeasureStatus.ChangedRF, TestApp.Device("10000002").MeasureStatus);
            // Once a device has a manual reading, its address can no longer be changed.
            cc.saveManualMeasure("10000001", new Dictionary<string, string> { { "1.8.0", "1" } });
            Assert.Equal(LangTags.CannotChangeAddressOfAlreadyReadDevice, cc.saveManualAddress("124", "10000001"));
        }

        [Fact]
        public void SettingIsStoredInTheConfigFileAndReadBack()
        {
            TestApp.Init();
            // initControllContext reloads the settings from the config file, so the values that
            // survive were written through when they were set.
            AppContext.InstanceAC.SettingBackFlow.ActualVal = 2000;
            AppContext.InstanceAC.SettingTimeMaxSet.Clrmx = true;
            ControllContext.InstanceCC.initControllContext();
            Assert.Equal(2000f, AppContext.InstanceAC.SettingBackFlow.ActualVal);
            Assert.True(AppContext.InstanceAC.SettingTimeMaxSet.Clrmx);
            // 20000 is not accepted and the setting falls back to DefVal.
            AppContext.InstanceAC.SettingBackFlow.ActualVal = 20000;
            Assert.Equal(AppContext.InstanceAC.SettingBackFlow.DefVal, AppContext.InstanceAC.SettingBackFlow.ActualVal);
            AppContext.InstanceAC.SettingTimeMaxSet.Clrmx = false;
            // The ampersand and the angle bracket check that the value is escaped on writing to
            // the config file and comes back intact.
            Assert.True(ControllContext.InstanceCC.Properties.setProperty("default_ml_dir", "/data/R&D <1>"));
            ControllContext.InstanceCC.initControllContext();
            Assert.Equal("/data/R&D <1>", ControllContext.InstanceCC.Properties.getProperty("default_ml_dir"));
        }
    }
}
