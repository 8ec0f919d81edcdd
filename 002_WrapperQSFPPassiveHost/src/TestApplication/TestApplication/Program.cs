/*
 * Opens one adapter, prints its firmware information, reads the QSFP+ identifier and vendor name,
 * writes one user EEPROM byte and reads it back, then sets the supply and reads VCC before
 * closing. Every call uses the same Instance, and each page-select write must come before the
 * accesses to that page.
 */
using System;
using System.Text;
using WrapperQSFPPassiveHost;

namespace TestApplication
{
    /// <summary>
    /// Example of a caller of WrapperQSFPPassiveHost: opens the first ML4021 adapter and talks to its QSFP+ module.
    /// </summary>
    class Program
    {
        const byte ModuleAddress = 0xA0;
        const ushort Instance = 0;

        static int Main()
        {
            WrapperQSFPPassiveHost.WrapperQSFPPassiveHost host = new WrapperQSFPPassiveHost.WrapperQSFPPassiveHost();

            uint count = host.GetDeviceCount();
            Console.WriteLine("Adapters found: " + count);
            // Because of short-circuit evaluation, OpenUSBPort is not called when no adapter is
            // found; either failure exits with code 1.
            if (count == 0 || host.OpenUSBPort(Instance) != MPResult.MPUSB_SUCCES)
            {
                Console.WriteLine("Could not open adapter " + Instance);
                return 1;
            }

            FWInfo info = new FWInfo();
            host.Ping(Instance, ref info);
            Console.WriteLine("Device ID: " + info.FWDeviceID + ", firmware revision: " + info.FWRev + ", built: " + info.DateAndTime);

            // upper page 00: identifier at 128, vendor name at 148-163
            byte[] identifier = new byte[1];
            byte[] vendorName = new byte[16];
            // Writing byte 127 selects the upper page that appears at addresses 128 to 255, so the
            // reads below see page 00.
            host.I2C_write(Instance, ModuleAddress, 127, 0);
            host.I2C_Read(Instance, ModuleAddress, 128, ref identifier);
            host.I2C_Read(Instance, ModuleAddress, 148, ref vendorName);
            Console.WriteLine("Identifier: 0x" + identifier[0].ToString("X2"));
            // Trim removes whitespace at both ends of the fixed 16-byte field.
            Console.WriteLine("Vendor name: " + Encoding.ASCII.GetString(vendorName).Trim());

            // first byte of the user EEPROM, upper page 02
            byte[] readBack = new byte[1];
            host.I2C_write(Instance, ModuleAddress, 127, 2);
            host.I2C_write(Instance, ModuleAddress, 128, 0x5A);
            // Page 02 is still selected here, so this reads back the byte just written.
            host.I2C_Read(Instance, ModuleAddress, 128, ref readBack);
            Console.WriteLine("Wrote 0x5A to page 02 byte 128, read back: 0x" + readBack[0].ToString("X2"));

            double vcc = 0;
            host.SetPower(Instance, 2);
            host.Get_VCC(Instance, ref vcc);
            Console.WriteLine("Supply set to 3.45 V, Get_VCC: " + vcc + " V");

            host.CloseUSBPort(Instance);
            return 0;
        }
    }
}
