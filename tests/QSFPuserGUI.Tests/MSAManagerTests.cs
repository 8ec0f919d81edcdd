using System.Linq;
using System.Text;
using QSFPuserGUI.app_code;
using QSFPuserGUI.app_code.MSA;
using Xunit;

namespace QSFPuserGUI.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void ConnectsDisconnectsAndRefusesAnInstancePastTheCount()
        {
            MSAManager msa = new MSAManager();
            Assert.Equal(1u, msa.GetDeviceCount());

            Assert.True(msa.Connect());
            Assert.True(msa.IsConnected());
            msa.SelectModule();
            // GetPort is only asked after SelectModule, since the module is chosen there.
            Assert.Equal(2, msa.GetPort(3));
            Assert.True(msa.Disconnect());
            Assert.False(msa.IsConnected());

            // Instances count from 0, so 1 is already past a count of one and Connect must return
            // false without connecting.
            msa.MSAUsbInstance = 1;
            Assert.False(msa.Connect());
            Assert.False(msa.IsConnected());
        }
    }

    public class IdentificationTests : ConnectedModule
    {
        [Fact]
        public void DecodesTheVendorFieldsAndChecksumsOfPage00()
        {
            Write(0, 148, Encoding.ASCII.GetBytes("EXAMPLE VENDOR  "));
            Write(0, 165, 0x00, 0x90, 0x65);
            Write(0, 168, Encoding.ASCII.GetBytes("QSFP-40G-SR4    "));
            // The test expects 0x4268 = 17000 to become 850 (17000 / 20) and 0x07D0 = 2000 to
            // become 10 (2000 / 200).
            Write(0, 186, 0x42, 0x68, 0x07, 0xD0);
            Write(0, 196, Encoding.ASCII.GetBytes("SN0000000001    "));
            Write(0, 212, Encoding.ASCII.GetBytes("261210  "));
            // Different text on page 3 at the same address shows AscciiDisplay's last argument
            // picks page 0.
            Write(3, 148, Encoding.ASCII.GetBytes("OTHER PAGE      "));

            Assert.Equal("EXAMPLE VENDOR  ", msa.AscciiDisplay(0x94, 0x10, 0));
            Assert.Equal("QSFP-40G-SR4    ", msa.AscciiDisplay(0xa8, 0x10, 0));
            Assert.Equal("SN0000000001    ", msa.AscciiDisplay(0xc4, 0x10, 0));
            Assert.Equal("009065", msa.vendorOUI());
            Assert.Equal("850", msa.CenteredWavelength());
            Assert.Equal("10", msa.WavelengthTolerance());

            // The expected checksums are recomputed from the stored bytes: the low byte of the sum
            // over 128..190 (63 addresses) and over 192..222 (31 addresses), shown as two
            // uppercase hex digits.
            int baseSum = Enumerable.Range(128, 63).Sum(address => Read(0, address));
            int extendedSum = Enumerable.Range(192, 31).Sum(address => Read(0, address));
            Assert.Equal((baseSum & 0xFF).ToString("X2"), msa.CheckSum128190Val());
            Assert.Equal((extendedSum & 0xFF).ToString("X2"), msa.CheckSum192222val());
        }

        [Fact]
        public void NamesTheModuleIdentifierWithItsReservedAndVendorSpecificRanges()
        {
            // A different identifier on page 3 shows ModuleID reads page 0 only.
            Write(3, 128, 0x11);
            Write(0, 128, 0x0D);
            Assert.Equal("QSFP_Plus", msa.ModuleID());
            Write(0, 128, 0x0E);
            Assert.Equal("CXP", msa.ModuleID());
            Write(0, 128, 0x12);
            Assert.Equal("CXP_28", msa.ModuleID());
            Write(0, 128, 0x20);
            // 0x20 is expected to fall in the reserved range and 0x80 in the vendor-specific
            // range, not to raise an error.
            Assert.Equal("RESERVED", msa.ModuleID());
            Write(0, 128, 0x80);
            Assert.Equal("VENDOR_SPECIFIC", msa.ModuleID());
        }

        [Fact]
        public void NamesTheConnectorWithItsReservedAndVendorSpecificRanges()
        {
            Write(0, 130, 0x07);
            Assert.Equal("LC", msa.ConnectorID());
            Write(0, 130, 0x10);
            // Both 0x10 and 0x30 must map to "Reserved", covering more than one reserved span.
            Assert.Equal("Reserved", msa.ConnectorID());
            Write(0, 130, 0x30);
            Assert.Equal("Reserved", msa.ConnectorID());
            Write(0, 130, 0xA0);
            Assert.Equal("Vendor_specific", msa.ConnectorID());
        }

        [Fact]
        public void ReadsTheBitRateAndItsExtendedForm()
        {
            Write(0, 140, 0x67);
            // 0x67 = 103 is read in units of 100, giving 10300.
            Assert.Equal("10300", msa.BitrateVal());

            Write(0, 222, 100);
            // 0xFF at 140 sends the reading to byte 222, and 100 there is expected to give 25000
            // (100 × 250).
            Write(0, 140, 0xFF);
            Assert.Equal("25000", msa.BitrateVal());
        }
    }

    public class MaskAndControlTests : ConnectedModule
    {
        [Fact]
        public void SetsAndClearsOneBitOfTheLowerPage()
        {
            Write(0, 100, 0xA0);

            msa.RxTxTempVccCheckBox(100, BITS.BIT0, true);
            // Only the named bit changes: 0xA0 with BIT0 set is 0xA1, and then clearing BIT7 gives
            // 0x21.
            Assert.Equal(0xA1, Read(0, 100));
            msa.RxTxTempVccCheckBox(100, BITS.BIT7, false);
            Assert.Equal(0x21, Read(0, 100));
        }

        [Fact]
        public void SetsAndClearsOneBitOfPage03()
        {
            Write(0, 242, 0x00);
            Write(3, 242, 0x0F);

            // Page select is reset to 0 first, so the page argument of RxTxTempVccCheckBox must
            // switch to page 3 itself.
            msa.I2CWrite(127, 0);
            msa.RxTxTempVccCheckBox(242, BITS.BIT5, true, 3);
            Assert.Equal(0x2F, Read(3, 242));
            msa.RxTxTempVccCheckBox(242, BITS.BIT0, false, 3);
            Assert.Equal(0x2E, Read(3, 242));
            // Page 0 byte 242 stays 0x00, so the change went only to page 3.
            Assert.Equal(0x00, Read(0, 242));
        }

        [Fact]
        public void WritesTheApplicationSelectAsTwoHexDigits()
        {
            msa.RxApplicationSelect(89, "A");
            // A third digit is dropped, and a leading g or G is expected to leave only the
            // following digit: "g5" gives 0x05.
            msa.RxApplicationSelect(90, "1F3");
            msa.RxApplicationSelect(91, "g5");
            msa.RxApplicationSelect(92, "G7");

            Assert.Equal(0x0A, Read(0, 89));
            Assert.Equal(0x1F, Read(0, 90));
            Assert.Equal(0x05, Read(0, 91));
            Assert.Equal(0x07, Read(0, 92));
        }
    }

    public class ThresholdTests : ConnectedModule
    {
        [Fact]
        public void ReadsAThresholdFromPage03()
        {
            Write(0, 128, 0x11, 0x22);
            Write(3, 128, 0x50, 0x00);
            // Page 3 is holding 0x50 0x00 while page 0 holds 0x11 0x22 at the same address; "5000"
            // shows ReadxByte returns the page-3 bytes as hex, most significant byte first.
            msa.I2CWrite(127, 0);

            Assert.Equal("5000", msa.ReadxByte(128, 3, 2));
        }
    }

    public class MonitorTests : ConnectedModule
    {
        [Fact]
        public void ReadsTheMonitoredValues()
        {
            Write(0, 22, 0xF6, 0x00);
            Write(0, 26, 0x80, 0xE8);
            Write(0, 34, 0x12, 0x34);

            // 0xF600 as a signed 16-bit value is -2560, and -2560 / 256 = -10; 0x80E8 = 33000,
            // which is read as 3.3.
            Assert.Equal(-10f, msa.TemperatureMeasurement());
            Assert.Equal(3.3f, msa.SuplyVoltageMeasurements());
            // The two bytes are joined high byte first into 0x1234.
            Assert.Equal(0x1234, msa.ReadXBuffer(34, 2));
            Assert.True(msa.IsModulePresent());
        }

        [Fact]
        public void ReadsTheLatchedFlagsIntoTheMonitorsBuffer()
        {
            Write(0, 3, 0x5A, 0x0F, 0x00, 0xC0);
            // The array starts with one byte; ReadAddresses gets it by ref and is expected to hand
            // back one that holds at least the four flag bytes.
            byte[] flags = new byte[1];

            Assert.Equal(0x5A, msa.ReadAddresses(3, 0, ref flags));
            Assert.Equal(new byte[] { 0x5A, 0x0F, 0x00, 0xC0 }, flags.Take(4));
        }

        [Fact]
        public void SeesTheInterruptOnThePortAndInTheStatusByte()
        {
            // The single status value 0x02 at address 2 must turn on both the status-byte check
            // and the port check; 0x00 must turn both off.
            Write(0, 2, 0x02);
            Assert.True(msa.SWInterrupt());
            Assert.True(msa.HWInterrupt());

            Write(0, 2, 0x00);
            Assert.False(msa.SWInterrupt());
            Assert.False(msa.HWInterrupt());
        }

        [Fact]
        public void TellsTheRateSelectMode()
        {
            // Byte 195 = 0x20 alone means no rate select.
            Write(0, 195, 0x20);
            Assert.True(msa.NoRateSelected());

            Write(0, 195, 0x00);
            Write(0, 141, 0x01);
            Write(0, 221, 0x08);
            // Page 3 byte 128 is cleared so leftover bytes from another write do not take part;
            // byte 221 then picks the mode, 0x08 extended and 0x04 by application.
            Write(3, 128, 0x00);
            Assert.False(msa.NoRateSelected());
            Assert.True(msa.ExtendedRateSelected());
            Assert.False(msa.RateByApplicationSelected());

            Write(0, 221, 0x04);
            Assert.False(msa.NoRateSelected());
            Assert.False(msa.ExtendedRateSelected());
            Assert.True(msa.RateByApplicationSelected());
        }

        [Fact]
        public void ReadsTheSquelchOptionsFromPage00()
        {
            Write(0, 194, 0x0F);
            // A different value on page 3 shows ReadSquelch reads page 0.
            Write(3, 194, 0xF0);

            Assert.Equal(0x0F, msa.ReadSquelch(194));
        }
    }

    public class MemoryAccessTests : ConnectedModule
    {
        [Fact]
        public void ReadsTheSelectedUpperPage()
        {
            for (byte page = 0; page < 4; page++)
            {
                // Each page gets its own byte at 130 (0xA0 + page), so the value read shows which
                // page was mapped.
                Write(page, 130, (byte)(0xA0 + page));
            }
            Write(0, 2, 0x5C);

            msa.I2CWrite(127, 2);
            byte[] bytes = msa.I2CRead(128);
            // I2CRead(128) returns a buffer starting at 128, so index 2 is address 130 of page 2.
            Assert.Equal(0xA2, bytes[2]);
            // Lower-page addresses read the same whatever page is selected.
            Assert.Equal(0x5C, msa.I2CRead(2)[0]);
        }

        [Fact]
        public void RefusesAnEmptyOrOutOfRangeAddress()
        {
            // Address strings must be non-empty decimal values from 0 to 255; "1a" is rejected
            // even though it is valid hex.
            string empty = "", past = "256", negative = "-1", last = "255", letters = "1a";
            Assert.False(msa.VerifyAddress(ref empty));
            Assert.False(msa.VerifyAddress(ref letters));
            Assert.False(msa.VerifyAddress(ref past));
            Assert.False(msa.VerifyAddress(ref negative));
            Assert.True(msa.VerifyAddress(ref last));
        }

        [Fact]
        public void ShowsAHexByteInBinary()
        {
            Assert.Equal("10100101", msa.hex2binary("A5"));
        }
    }
}
