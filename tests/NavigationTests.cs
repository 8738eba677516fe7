using app2.contextContr;
using app2.dataManipulation;
using Xunit;

namespace tests
{
    public class NavigationTests
    {
        [Fact]
        public void LoginOfPlainAndEncryptedListFillsTheDeviceTables()
        {
            foreach (string list in new[] { TestApp.PlainList(), TestApp.EncryptedList() })
            {
                TestApp.Login(list, TestApp.PASSWORD);
                ControllContext cc = ControllContext.InstanceCC;
                Assert.Equal(4, cc.AllDevicesDMO_HT.Count);
                Assert.Equal("20000003", ((DeviceMO)cc.AllDevicesAddr_HT[0xABCD03.ToString()]).DeviceID);
                Assert.Equal("Cerny", ((AddrMO)cc.AllDevicesLocationHT["10000004"]).LastName);
                Assert.Equal("Praha", cc.MainPanel.Text);
            }
        }

        [Fact]
        public void NavigationGoesDownToTheValuesAndBackUp()
        {
            TestApp.Login(TestApp.PlainList(), "");
            Assert.Equal(new[] { "Jecna|1", "Lipova|2" }, TestApp.Rows());
            TestApp.Activate("Lipova");
            Assert.Equal(new[] { "12|1", "14|1" }, TestApp.Rows());
            TestApp.Activate("12");
            Assert.Equal(new[] { "1|Novak|" + AppContext.FILL_FLAST_EMPTY }, TestApp.Rows());
            TestApp.Activate("1");
            Assert.Equal("10000001|ABCD01|RED4WM010|" + AppContext.InstanceAC.getStatusText(MeasureStatus.NotMeasured), TestApp.Rows()[0]);
            TestApp.Activate("10000002");
            Assert.Equal(StateScreen.MeasureMain, AppContext.InstanceAC.StateCurrent);
            Assert.Equal(2, TestApp.Rows().Length);
            ControllContext.InstanceCC.goUp();
            ControllContext.InstanceCC.goUp();
            Assert.Equal(StateScreen.FlatNumbers, AppContext.InstanceAC.StateCurrent);
            Assert.Equal(StateScreen.MeasureDevices, AppContext.InstanceAC.StatePrev);
            Assert.Equal(new[] { "1|Novak|" + AppContext.FILL_FLAST_EMPTY }, TestApp.Rows());
        }
    }
}
