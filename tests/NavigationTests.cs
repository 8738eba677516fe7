/*
 * Checks what a login builds and how the screens step through it. Both a plain and an encrypted
 * list must fill the device, address and location tables the same way. Addresses without a house
 * number still get their own place with a consistent ordering. Activating rows walks down from
 * streets to house numbers, flats, devices and values, and goUp walks back while recording the
 * previous screen.
 */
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
            // The plain list also logs in with PASSWORD given, and both lists must yield the same
            // tables.
            foreach (string list in new[] { TestApp.PlainList(), TestApp.EncryptedList() })
            {
                TestApp.Login(list, TestApp.PASSWORD);
                ControllContext cc = ControllContext.InstanceCC;
                // The four devices are keyed by id, while the address table uses the decimal text
                // of the address number.
                Assert.Equal(4, cc.AllDevicesDMO_HT.Count);
                Assert.Equal("20000003", ((DeviceMO)cc.AllDevicesAddr_HT[0xABCD03.ToString()]).DeviceID);
                Assert.Equal("Cerny", ((AddrMO)cc.AllDevicesLocationHT["10000004"]).LastName);
                Assert.Equal("Praha", cc.MainPanel.Text);
            }
        }

        [Fact]
        public void AddressesWithoutAFlatOrAHouseNumberGetTheirOwnPlace()
        {
            // Two addresses on Cejl have an empty house number and only a flat number, the case
            // this test covers.
            TestApp.Login(TestApp.PlainList("Houses_ml.xml", @"<measure_list><measures city=""Brno"">
<address town=""B1"" street=""Cejl"" no=""3""><device id=""1"" addrRF=""01"" type=""RED4WM010""/></address>
<address town=""B1"" street=""Cejl"" no="""" flat_no=""7"" first_name=""Petr"" last_name=""Cerny""><device id=""2"" addrRF=""02"" type=""RED4WM010""/></address>
<address town=""B1"" street=""Cejl"" no="""" flat_no=""8"" first_name=""Ana"" last_name=""Bila""><device id=""3"" addrRF=""03"" type=""RED4WM010""/></address>
<address town=""B1"" street=""Masarykova"" no=""9""><device id=""4"" addrRF=""04"" type=""RED4WM010""/></address>
</measures></measure_list>"), "");
            System.Collections.Hashtable location = ControllContext.InstanceCC.AllDevicesLocationHT;
            Assert.Equal("3", ((AddrMO)location["1"]).StreetNumber);
            Assert.Equal("Masarykova", ((AddrMO)location["4"]).StreetName);
            AddrMO cerny = (AddrMO)location["2"], bila = (AddrMO)location["3"];
            // The entry of device 3 sorts before that of device 2, the comparison agrees in both
            // directions and is zero against itself.
            Assert.True(bila.CompareTo(cerny) < 0 && cerny.CompareTo(bila) > 0 && cerny.CompareTo(cerny) == 0);
            // The flat-only entry sorts after the entry on the same street that has a house
            // number.
            Assert.True(cerny.CompareTo((AddrMO)location["1"]) > 0);
        }

        [Fact]
        public void NavigationGoesDownToTheValuesAndBackUp()
        {
            TestApp.Login(TestApp.PlainList(), "");
            // Each row is its cells joined with "|": at the top a street and its count, then house
            // numbers, flats and devices.
            Assert.Equal(new[] { "Jecna|1", "Lipova|2" }, TestApp.Rows());
            TestApp.Activate("Lipova");
            Assert.Equal(new[] { "12|1", "14|1" }, TestApp.Rows());
            TestApp.Activate("12");
            Assert.Equal(new[] { "1|Novak|" + AppContext.FILL_FLAST_EMPTY }, TestApp.Rows());
            TestApp.Activate("1");
            // A device row holds its id, its address in hex, its type and its status text.
            Assert.Equal("10000001|ABCD01|RED4WM010|" + AppContext.InstanceAC.getStatusText(MeasureStatus.NotMeasured), TestApp.Rows()[0]);
            // Activating a device opens MeasureMain with two value rows.
            TestApp.Activate("10000002");
            Assert.Equal(StateScreen.MeasureMain, AppContext.InstanceAC.StateCurrent);
            Assert.Equal(2, TestApp.Rows().Length);
            // Two steps up from MeasureMain lead to FlatNumbers, and StatePrev records
            // MeasureDevices as the screen just left.
            ControllContext.InstanceCC.goUp();
            ControllContext.InstanceCC.goUp();
            Assert.Equal(StateScreen.FlatNumbers, AppContext.InstanceAC.StateCurrent);
            Assert.Equal(StateScreen.MeasureDevices, AppContext.InstanceAC.StatePrev);
            Assert.Equal(new[] { "1|Novak|" + AppContext.FILL_FLAST_EMPTY }, TestApp.Rows());
        }
    }
}
