using System.Text.RegularExpressions;
using WrapperQSFPPassiveHost;
using Xunit;

namespace QSFPuserGUI.Tests
{
    public class WrapperTests
    {
        [Fact]
        public void PingDecodesTheDeviceIdRevisionAndBuildDate()
        {
            WrapperQSFPPassiveHost.WrapperQSFPPassiveHost host = new WrapperQSFPPassiveHost.WrapperQSFPPassiveHost();
            host.GetDeviceCount();
            Assert.Equal(MPResult.MPUSB_SUCCES, host.OpenUSBPort(0));
            try
            {
                // The ID set here is what Ping must report back in FWDeviceID.
                host.SetDeviceID(0, 0x2A);
                FWInfo info = new FWInfo();

                Assert.Equal(MPResult.MPUSB_SUCCES, host.Ping(0, ref info));
                Assert.Equal(0x2A, info.FWDeviceID);
                Assert.Equal(1, info.FWRev);
                // The build date is expected as yyyy-MM-dd HH:mm:ss; the second Ping checks the
                // same format holds when the same FWInfo is reused.
                Assert.Matches(new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}$"), info.DateAndTime);

                Assert.Equal(MPResult.MPUSB_SUCCES, host.Ping(0, ref info));
                Assert.Matches(new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}$"), info.DateAndTime);
            }
            finally
            {
                host.CloseUSBPort(0);
            }
        }

        [Fact]
        public void OpensAndClosesBeforeTheAdaptersAreCounted()
        {
            WrapperQSFPPassiveHost.WrapperQSFPPassiveHost host = new WrapperQSFPPassiveHost.WrapperQSFPPassiveHost();
            // Port 0 opens on a new host even before GetDeviceCount has been called.
            Assert.Equal(MPResult.MPUSB_SUCCES, host.OpenUSBPort(0));
            Assert.True(host.IsConnected(0));
            Assert.Equal(MPResult.MPUSB_SUCCES, host.CloseUSBPort(0));
            Assert.False(host.IsConnected(0));

            System.Environment.SetEnvironmentVariable("ML4021_DEVICES", "0");
            try
            {
                host = new WrapperQSFPPassiveHost.WrapperQSFPPassiveHost();
                // With the variable at "0" the count is 0, and closing port 0 then fails.
                Assert.Equal(0u, host.GetDeviceCount());
                Assert.Equal(MPResult.MPUSB_FAIL, host.CloseUSBPort(0));
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("ML4021_DEVICES", null);
            }
        }

        [Fact]
        public void KeepsAnOpenPortConnectedWhenTheAdapterCountChanges()
        {
            WrapperQSFPPassiveHost.WrapperQSFPPassiveHost host = new WrapperQSFPPassiveHost.WrapperQSFPPassiveHost();
            host.GetDeviceCount();
            Assert.Equal(MPResult.MPUSB_SUCCES, host.OpenUSBPort(0));
            System.Environment.SetEnvironmentVariable("ML4021_DEVICES", "2");
            try
            {
                // Counting again while port 0 is open must not drop it; the page-select write to
                // address 127 still succeeds.
                Assert.Equal(2u, host.GetDeviceCount());
                Assert.True(host.IsConnected(0));
                Assert.Equal(MPResult.MPUSB_SUCCES, host.I2C_write(0, 0xA0, 127, 0));
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("ML4021_DEVICES", null);
                host.CloseUSBPort(0);
            }
        }

        [Fact]
        public void RefusesI2CWhenNotConnected()
        {
            WrapperQSFPPassiveHost.WrapperQSFPPassiveHost host = new WrapperQSFPPassiveHost.WrapperQSFPPassiveHost();
            host.GetDeviceCount();
            byte[] buffer = new byte[32];

            // Without OpenUSBPort both read and write fail, even though the adapter was counted.
            Assert.Equal(MPResult.MPUSB_FAIL, host.I2C_write(0, 0xA0, 127, 0));
            Assert.Equal(MPResult.MPUSB_FAIL, host.I2C_Read(0, 0xA0, 0, ref buffer));
        }
    }
}
