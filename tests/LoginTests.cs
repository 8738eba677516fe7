using System;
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
            Assert.Throws<Exception>(() => TestApp.Validate(bin, "wrong"));
            Assert.Equal("measure_list", TestApp.Validate(bin, TestApp.PASSWORD).DocumentElement.Name);
        }
    }
}
