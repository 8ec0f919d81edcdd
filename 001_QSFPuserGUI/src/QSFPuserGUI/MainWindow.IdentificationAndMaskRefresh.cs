/*
 * Fills the identification tab and the interrupt-mask tab of the main window from the connected
 * module's memory map, through the shared msaManager object. Each click handler first checks the
 * connection and returns early if there is none, then calls PauseMonitor, runs a long series of
 * register reads, and calls ResumeMonitor at the end. Before most reads at addresses 128 and
 * above, the code writes a page number to address 127: page 0 for identification fields, page 2
 * for the CLEI code, page 3 for the per-channel mask bytes. Raw bytes become ints by formatting
 * them as two hex digits and passing that string to StringIntoValue; IsBitSet then tests single
 * flags. Most classification fields are decoded as priority chains, where the first tested set bit
 * wins.
 */
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using WrapperQSFPPassiveHost;
using System.Windows.Threading;
using QSFPuserGUI.app_code;

namespace QSFPuserGUI
{
   partial class MainWindow
    {
        #region User Clicked Buttons
        /// <summary>
        /// Reads every identification field in one pass and writes it into its text box; only
        /// fields that need bit or scaling logic are decoded here, while vendor strings, checksums
        /// and the like come ready-formatted from msaManager helpers.
        /// </summary>
        private void b_RefreshIdentification_Click_1(object sender, RoutedEventArgs e)
        {
            int readvalue = 0;
            byte[] returnvalue = new byte[1];
            string hexvalue = "";
            string asciivalue = "";

            // The connection check runs before PauseMonitor, so this early return leaves the
            // monitor untouched and needs no matching ResumeMonitor.
            if (msaManager.IsConnected() == false)
            {
                lb_DisplayStatus.Items.Clear();
                lb_DisplayStatus.Items.Add("Please Connect to the device");
                return;
            }
            // Everything from here to ResumeMonitor at the end of the method runs between the
            // pause and resume calls, with no other exit in between.
            PauseMonitor();
     
            // AscciiDisplay takes a start address and a byte count, for example 0x94 with 0x10 for
            // a 16-byte name field; the third argument is 0 on every call in this file.
            tb_VendorName.Text = msaManager.AscciiDisplay(0x94, 0x10, 0);
            tb_VendorOUI.Text = msaManager.vendorOUI();
            tb_VendorPartNumber.Text = msaManager.AscciiDisplay(0xa8, 0x10, 0);
            tb_VendorRevision.Text = msaManager.AscciiDisplay(0xb8, 0x02, 0);
            tb_WavelengthCenter.Text = msaManager.CenteredWavelength();
            tb_WavelengthTolerance.Text = msaManager.WavelengthTolerance();
           
            // Selecting page 0 before the read ties 0xbe to the page-0 upper memory; the same
            // write-then-read pair is repeated before nearly every upper-memory read below.
            msaManager.I2CWrite(127, 0);
            returnvalue = msaManager.I2CRead(0xbe);
            // Example: a byte of 0x46 becomes "46" and then goes to StringIntoValue, whose int
            // result is what the text box shows.
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);
            tb_MaxTemperature.Text = readvalue.ToString();
            msaManager.I2CWrite(127, 0);
            returnvalue = msaManager.I2CRead(0xbf);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);
            // The stored checksum is shown as two uppercase hex digits (for example 10 becomes
            // "0A"), so it can be compared by eye with the calculated value on the next line.
            tb_StoredCheckSum128_129.Text = readvalue.ToString("X2");
            // Calculated value for the same range, placed next to the stored byte read from 0xbf
            // so the user can check whether the two match.
            tb_CalculatedCheckSum128_190.Text = msaManager.CheckSum128190Val();
        
            tb_VendorSerialNumber.Text = msaManager.AscciiDisplay(0xc4, 0x10, 0);
            tb_VendorDataCode.Text = msaManager.AscciiDisplay(0xd4, 0x06, 0);
            tb_VendorMisc224_255.Text = msaManager.VendorSpecific();

            msaManager.I2CWrite(127, 0);
            returnvalue = msaManager.I2CRead(0xdf);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);
            tb_StoredCheckSum192_222.Text = readvalue.ToString("X2");
            // As with the first checksum, the stored byte from 0xdf sits next to the value
            // computed by CheckSum192222val.
            tb_CalculatedCheckSum192_222.Text = msaManager.CheckSum192222val();

            tb_VendorLOTCode.Text = msaManager.AscciiDisplay(0xda, 0x02, 0);
            tb_MOduleID.Text = msaManager.ModuleID();
            tb_Connector.Text = msaManager.ConnectorID();
            tb_BitRate.Text = msaManager.BitrateVal();

            // Keeps byte 0x8d in readvalue for the extended-rate test below; readvalue is
            // overwritten at 0x93 later, so the test must stay between these reads.
            msaManager.I2CWrite(127, 0);
            readvalue = msaManager.ReadAddress(0x8d, 0x0);

            // Byte 0xdd supplies the second flag for the extended-rate decision.
            int checkbit = 0;
            msaManager.I2CWrite(127, 0);
            checkbit = msaManager.ReadAddress(0xdd, 0x0);

            
            // The text reports extended rate select only when bit 0 of byte 0x8d is set and bit 2
            // of byte 0xdd is clear; for example 0x8d = 0x01 with 0xdd = 0x04 gives "not
            // selected".
            if (msaManager.IsBitSet(readvalue, BITS.BIT0) && (!msaManager.IsBitSet(checkbit, BITS.BIT2)) && (msaManager.IsBitSet(readvalue, BITS.BIT0)))
                tb_ExtendedRateSelect.Text = "Extended Rate Select tags";
            else
                tb_ExtendedRateSelect.Text = "Extended Rate Select is not selected";

            msaManager.I2CWrite(127, 0);
            // The length bytes are stored in long variables, so the scaling multiplications below
            // cannot overflow for any value ReadAddress returns as an int.
            long singlemode = msaManager.ReadAddress(0x8e, 0x0);
            // The raw byte is scaled by 1000 before display; a stored 5 is shown as "5000".
            singlemode = singlemode * 1000;
            tb_SingleModeFiber.Text = singlemode.ToString();
            msaManager.I2CWrite(127, 0);
            long om3mode = msaManager.ReadAddress(0x8f, 0x0);
            // The OM3 byte counts in steps of 2, so a stored 50 is shown as "100"; the OM2, OM1
            // and copper bytes below are shown unscaled.
            om3mode = om3mode * 2;
            tTb_OM3MultiModeFiber.Text = om3mode.ToString();
            msaManager.I2CWrite(127, 0);
            long om2mode = msaManager.ReadAddress(0x90, 0x0);
            tb_OM2MultiModeFiber.Text = om2mode.ToString();
            msaManager.I2CWrite(127, 0);
            msaManager.I2CWrite(127, 0);
            long om1mode = msaManager.ReadAddress(0x91, 0x0);
            tb_OM1MultiModeFibe.Text = om1mode.ToString();
            msaManager.I2CWrite(127, 0);

            // This read relies on the page-0 write just above it, since no other write comes
            // between that write and this read.
            long copper = msaManager.ReadAddress(0x92, 0x0);
            tb_Copper.Text = copper.ToString();

            msaManager.I2CWrite(127, 0);
            // Only the upper nibble of byte 0x93 is kept; for example 0xA5 becomes 0xA0 (160)
            // before it is cast to the enum.
            readvalue = msaManager.ReadAddress(0x93, 0x0);
            readvalue = readvalue & 0xF0;
            // Enum.ToString returns the member name when 160 or any other masked value matches a
            // defined member, and the plain number as text when none does.
            DeviceTechnology enumTech = (DeviceTechnology)readvalue;
            tb_DeviceTechnology.Text = enumTech.ToString();
            
            msaManager.I2CWrite(127, 0);
            // Byte 0x81 is decoded twice: bit 4 decides whether the CLEI code is read, and bits 7,
            // 6, 1 and 0 give the power class.
            returnvalue = msaManager.I2CRead(0x81);
            hexvalue = returnvalue[0].ToString("X2");
            int val = msaManager.StringIntoValue(hexvalue);
            // Bit 4 set means a CLEI code is present on page 2; when the bit is clear, no page-2
            // read happens and a fixed message is shown instead.
            if (msaManager.IsBitSet(val, BITS.BIT4))
            {
                // Switches to page 2 for the CLEI read; every later upper-memory read first writes
                // page 0 back, so the switch does not affect them.
                msaManager.I2CWrite(127, 2);
                byte[] cleiCode = msaManager.I2CRead(0x80);
                asciivalue = "";
                // Uses elements 0 to 9 of the array returned for 0x80, so I2CRead must return at
                // least ten bytes here or the indexing throws.
                for (int i = 0; i < 10; ++i)
                {
                    readvalue = msaManager.StringIntoValue((cleiCode[i].ToString("X2")));
                    // Convert.ToChar turns each value into the character with that code; for
                    // example 0x41 gives 'A'.
                    asciivalue = asciivalue + (System.Convert.ToChar(readvalue).ToString());
                } 
                tb_ClEICode.Text = asciivalue;
            }
            else
                tb_ClEICode.Text = "CLEI Code Doesn't Exist in Page02";
            
            // When bits 1 and 0 are both clear, bits 7:6 pick classes 1 to 4 (for example 0x80
            // gives class 3); any other bits 1:0 value selects classes 5 to 7.
            if (!msaManager.IsBitSet(val, BITS.BIT0) && !msaManager.IsBitSet(val, BITS.BIT1))
            {
                if (!msaManager.IsBitSet(val, BITS.BIT7) && !msaManager.IsBitSet(val, BITS.BIT6))
                    tb_POwerClass.Text = "Power Class 1 Module (1.5 W max. power consumption)";
                else if (!msaManager.IsBitSet(val, BITS.BIT7) && msaManager.IsBitSet(val, BITS.BIT6))
                    tb_POwerClass.Text = "Power Class 2 Module (2.0 W max. power consumption)";
                else if (msaManager.IsBitSet(val, BITS.BIT7) && !msaManager.IsBitSet(val, BITS.BIT6))
                    tb_POwerClass.Text = "Power Class 3 Module (2.5 W max. power consumption)";
                else if (msaManager.IsBitSet(val, BITS.BIT7) && msaManager.IsBitSet(val, BITS.BIT6))
                    tb_POwerClass.Text = "Power Class 4 Module (3.5 W max. power consumption)";
                else
                    tb_POwerClass.Text = "Not Available";
            }
            else
            {
                // Bits 1:0 = 01 gives class 5 and 10 gives class 6; since this branch runs only
                // when at least one of them is set, the final else covers 11 (for example val 0x03
                // gives class 7).
                if ((!msaManager.IsBitSet(val, BITS.BIT1)) && msaManager.IsBitSet(val, BITS.BIT0))
                    tb_POwerClass.Text = "Power Class 5 (4.0 W max. )";
                else if (msaManager.IsBitSet(val, BITS.BIT1) && !msaManager.IsBitSet(val, BITS.BIT0))
                    tb_POwerClass.Text = "Power Class 6 (4.5 W max. )";
                else
                    tb_POwerClass.Text = "Power Class 7 (5.0 W max. )";
            }

            // Encoding
            msaManager.I2CWrite(127, 0);
            // Byte 0x8b holds the encoding code; it is cast to EncodingValues before the range
            // check, but the cast result is used only outside the 7 to 256 range.
            returnvalue = msaManager.I2CRead(0x8b);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);
            EncodingValues enumName = (EncodingValues)readvalue;
            // Codes 7 through 256 show EncodingValues.Reserved; smaller codes show the matching
            // enum name, or the number as text when no member matches.
            if ((readvalue >= 7 && (readvalue <= 256)))
            {
                tb_DataEncoding.Text = EncodingValues.Reserved.ToString();
            }
            else
            {
                tb_DataEncoding.Text = enumName.ToString();
            }
            
            //SONET COMP
            msaManager.I2CWrite(127, 0);
            // Element 0 supplies the SONET bits and element 1 the SAS bits, so the array returned
            // for 0x84 must have at least two bytes.
            byte[] tech = msaManager.I2CRead(0x84);
            int first = msaManager.StringIntoValue((tech[0].ToString("X2")));
            int second = msaManager.StringIntoValue((tech[1].ToString("X2")));

            // Long reach is tested first, so a byte of 0x05 (bits 2 and 0 set) shows "OC48, Long
            // reach". The SAS chain below works the same way on the second byte, from bit 6 down
            // to bit 4.
            if (msaManager.IsBitSet(first, BITS.BIT2))
                tb_SONET.Text = "OC48, Long reach";
            else if (msaManager.IsBitSet(first, BITS.BIT1))
                tb_SONET.Text = "OC48, Intermediate reach";
            else if (msaManager.IsBitSet(first, BITS.BIT0))
                tb_SONET.Text = "OC48, Short reach";
            else
                tb_SONET.Text = "Not available";

            //SAS Compliance

            if (msaManager.IsBitSet(second, BITS.BIT6))
                tb_SAS_SATA.Text = "SAS 12.0 Gbps";
            else if (msaManager.IsBitSet(second, BITS.BIT5))
                tb_SAS_SATA.Text = "SAS 6.0 Gb";
            else if (msaManager.IsBitSet(second, BITS.BIT4))
                tb_SAS_SATA.Text = "SAS 3.0 Gb";
            else
                tb_SAS_SATA.Text = "Not available";

            //Ethernet compatibility
            msaManager.I2CWrite(127, 0);
            // The 10G/40G Ethernet flags come from byte 0x83 and the 1G flags from byte 0x86, each
            // with its own page-0 write.
            returnvalue = msaManager.I2CRead(0x83);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);
            // Bits are tested from 6 down to 0 and only one label is shown; for example 0x30 gives
            // "10GBase-LR" even though bit 4 is also set. Bit 7 is not tested.
            if (msaManager.IsBitSet(readvalue, BITS.BIT6))
                tb_10GEthernet.Text = "10GBase-LRM";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT5))
                tb_10GEthernet.Text = "10GBase-LR";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT4))
                tb_10GEthernet.Text = "10GBase-SR";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT3))
                tb_10GEthernet.Text = "40GBASE-CR4";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT2))
                tb_10GEthernet.Text = "40GBASE-SR4";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT1))
                tb_10GEthernet.Text = "40GBASE-LR4";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT0))
                tb_10GEthernet.Text = "40G Active Cable (XLPPI)";
            else
                tb_10GEthernet.Text = "Not Available";

            // Only bits 3 to 0 of byte 0x86 are decoded for the 1G field; higher bits never change
            // the text.
            msaManager.I2CWrite(127, 0);
            returnvalue = msaManager.I2CRead(0x86);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);
            // For example 0x0C (bits 3 and 2) shows "1000Base-T", since bit 3 is tested first.
            if (msaManager.IsBitSet(readvalue, BITS.BIT3))
                tb_1GEthernet.Text = "1000Base-T";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT2))
                tb_1GEthernet.Text = "1000Base-CX";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT1))
                tb_1GEthernet.Text = "1000Base-LX";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT0))
                tb_1GEthernet.Text = "1000Base-SX";
            else
                tb_1GEthernet.Text = "Not available";

            //FIBER CHANNEL LENGTH
            msaManager.I2CWrite(127, 0);
            // Byte 0x87 feeds the link-length field; bits 2 to 0 are not tested here, so a byte of
            // 0x07 shows "Not Available".
            returnvalue = msaManager.I2CRead(0x87);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);


            // Highest bit wins: 0x90 shows "very Long Distance", not "Long Distance".
            if (msaManager.IsBitSet(readvalue, BITS.BIT7))
                tb_LInkLengthFiberChannel.Text = "very Long Distance";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT6))
                tb_LInkLengthFiberChannel.Text = "Short Distance";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT5))
                tb_LInkLengthFiberChannel.Text = "Intermediate Distance";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT4))
                tb_LInkLengthFiberChannel.Text = "Long Distance";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT3))
                tb_LInkLengthFiberChannel.Text = "Medium Distance";
            else
                tb_LInkLengthFiberChannel.Text = "Not Available";

         

            //FIBER CHANNEL TRANSMITER TECHNOLOGY
            msaManager.I2CWrite(127, 0);
            // Element 0 of this two-byte read is tested on bits 1 and 0, and element 1 on bits 7
            // to 4; the element 0 tests come first and win.
            byte[] checkcopper = msaManager.I2CRead(0x87);
            int checkCopperlastByte = msaManager.StringIntoValue((checkcopper[0].ToString("X2")));
            int checkCopperFirstByte = msaManager.StringIntoValue((checkcopper[1].ToString("X2")));

            // For example element 0 = 0x00 and element 1 = 0x60 shows "Shortwave laser w/o OFC",
            // since bit 7 of element 1 is clear and bit 6 comes before bit 5.
            if (msaManager.IsBitSet(checkCopperlastByte, BITS.BIT1))
                tb_TechnologyFiberCHannel.Text = "Long Wave Laser";
            else if (msaManager.IsBitSet(checkCopperlastByte, BITS.BIT0))
                tb_TechnologyFiberCHannel.Text = "Electrical Inter-Enclosure";
            else if (msaManager.IsBitSet(checkCopperFirstByte, BITS.BIT7))
                tb_TechnologyFiberCHannel.Text = "Electrical intra-enclosure";
            else if (msaManager.IsBitSet(checkCopperFirstByte, BITS.BIT6))
                tb_TechnologyFiberCHannel.Text = "Shortwave laser w/o OFC";
            else if (msaManager.IsBitSet(checkCopperFirstByte, BITS.BIT5))
                tb_TechnologyFiberCHannel.Text = "Shortwave laser w/ OFC";
            else if (msaManager.IsBitSet(checkCopperFirstByte, BITS.BIT4))
                tb_TechnologyFiberCHannel.Text = "Longwave laser";
            else
                tb_TechnologyFiberCHannel.Text = "Not Available";

            //FIBER CHANNEL MEDIA
            msaManager.I2CWrite(127, 0);
            // Byte 0x89 holds one flag per fibre channel medium, decoded from bit 7 down to bit 0
            // with one label shown.
            returnvalue = msaManager.I2CRead(0x89);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);

            // When several media bits are set, the highest wins; 0x03 shows "Multi-mode, 50um
            // (OM3)", not "Single Mode (SM)".
            if (msaManager.IsBitSet(readvalue, BITS.BIT7))
                tb_MediumFiberChannel.Text = "Twin Axial Pair (TW)";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT6))
                tb_MediumFiberChannel.Text = "Shielded Twisted Pair (TP)";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT5))
                tb_MediumFiberChannel.Text = "Miniature Coax (MI)";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT4))
                tb_MediumFiberChannel.Text = "Video Coax (TV)";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT3))
                tb_MediumFiberChannel.Text = "Multi-mode, 62.5m (M6)";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT2))
                tb_MediumFiberChannel.Text = "Multi-mode, 50m (M5)";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT1))
                tb_MediumFiberChannel.Text = "Multi-mode, 50um (OM3)";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT0))
                tb_MediumFiberChannel.Text = "Single Mode (SM)";
            else
                tb_MediumFiberChannel.Text = "Not Available";

            //FIBER CHANNEL SPEED
            msaManager.I2CWrite(127, 0);
            // Byte 0x8a speed flags; bits 3 and 1 are not tested, so a byte of 0x0A shows "Not
            // Available".
            returnvalue = msaManager.I2CRead(0x8a);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);

            // The chain follows bit order, not speed order: 0xA0 (bits 7 and 5) shows "1200
            // MBytes/Sec" even though bit 5 stands for 1600.
            if (msaManager.IsBitSet(readvalue, BITS.BIT7))
                tb_SpeedFiberChannel.Text = "1200 MBytes/Sec";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT6))
                tb_SpeedFiberChannel.Text = "800 MBytes/Sec";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT5))
                tb_SpeedFiberChannel.Text = "1600 Mbytes/Sec";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT4))
                tb_SpeedFiberChannel.Text = "400 MBytes/Sec";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT2))
                tb_SpeedFiberChannel.Text = "200 MBytes/Sec";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT0))
                tb_SpeedFiberChannel.Text = "100 MBytes/Sec";
            else
                tb_SpeedFiberChannel.Text = "Not Available";

            // Byte 0xa4 is read for the InfiniBand speed; only bits 2 to 0 are decoded.
            msaManager.I2CWrite(127, 0);
            returnvalue = msaManager.I2CRead(0xa4);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);

            // For example 0x06 shows "QDR Speed (10 Gb/s)", since bit 2 is tested first.
            if (msaManager.IsBitSet(readvalue, BITS.BIT2))
                tb_InfiniBandSpeed.Text = "QDR Speed (10 Gb/s)";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT1))
                tb_InfiniBandSpeed.Text = "DDR Speed (5.0 Gb/s)";
            else if (msaManager.IsBitSet(readvalue, BITS.BIT0))
                tb_InfiniBandSpeed.Text = "SDR Speed (2.5 Gbps)";
            else
                tb_InfiniBandSpeed.Text = "Not Available";
            // Resumes the monitor paused at the top; this is the method's only normal exit after
            // the pause.
            ResumeMonitor();


        }

        /// <summary>
        /// Loads the interrupt mask state into the radio buttons, one button per bit, with the same
        /// connection check and pause/resume bracket as the identification handler.
        /// </summary>
        private void b_RefreshInterruptMasks_Click(object sender, RoutedEventArgs e)
        {
            // The connection check comes before the local variables and PauseMonitor, so returning
            // here needs no ResumeMonitor.
            if (msaManager.IsConnected() == false)
            {
                lb_DisplayStatus.Items.Clear();
                lb_DisplayStatus.Items.Add("Please Connect to the device");
                return;
            }
            int readvalue = 0;
            byte[] returnvalue = new byte[1];
            string hexvalue = "";

            // The four reads below 128 (0x64, 0x65, 0x67, 0x68) have no page write before them; a
            // page is selected only for the 0xf2 to 0xf5 reads further down.
            PauseMonitor();

            // Byte 0x64: the upper nibble holds the Tx4 to Tx1 LOS masks and the lower nibble the
            // Rx4 to Rx1 masks, each channel counting down from the high bit.
            returnvalue = msaManager.I2CRead(0x64);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);

            // Each button shows its bit directly; for example 0x90 checks Tx4 and Tx1 LOS and
            // clears the other six.
            rb_Tx4MaskLOS.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT7);
            rb_Tx3MaskLOS.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT6);
            rb_Tx2MaskLOS.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT5);
            rb_Tx1MaskLOS.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT4);
            rb_Rx4MaskLOS.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT3);
            rb_Rx3MaskLOS.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT2);
            rb_Rx2MaskLOS.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT1);
            rb_Rx1MaskLOS.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT0);

            // Byte 0x65 is read with ReadAddress instead of the I2CRead plus hex conversion used
            // for the other bytes; only bits 3 to 0 are used.
            readvalue = msaManager.ReadAddress(0x65, 0);
            // Bit 3 maps to Tx4 down to bit 0 for Tx1, in the same channel order as the LOS byte.
            rb_Tx4MaskFault.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT3);
            rb_Tx3MaskFault.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT2);
            rb_Tx2MaskFault.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT1);
            rb_Tx1MaskFault.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT0);

            // Bytes 0x67 (temperature) and 0x68 (supply voltage) use bits 7 to 4 in the order high
            // alarm, low alarm, high warning, low warning; the low nibble is not shown.
            returnvalue = msaManager.I2CRead(0x67);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);
            
            // For example 0xA0 checks the high alarm and high warning masks and clears both low
            // masks.
            rb_MODTempHighAlarm.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT7);
            rb_MODTempLowAlarm.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT6);
            rb_MODTempHighWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT5);
            rb_MODTempLowWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT4);

            // Byte 0x68 uses the same bit layout as 0x67.
            returnvalue = msaManager.I2CRead(0x68);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);

            rb_MODVccHighAlarm.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT7);
            rb_MODVccLowAlarm.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT6);
            rb_MODVccHighWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT5);
            rb_MODVccLowWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT4);
            // Page 3 holds the per-channel Rx power and Tx bias mask bytes; the page is written
            // again before each of the four reads.
            msaManager.I2CWrite(127, 3);
            returnvalue = msaManager.I2CRead(0xf2);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);
            // In each page-3 byte the upper nibble covers one channel and the lower nibble the
            // next: bit 7 high alarm, 6 low alarm, 5 high warning, 4 low warning, then bits 3 to 0
            // repeat for the next channel.
            rb_Rx1HighPowerAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT7);
            rb_Rx1LowPowerAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT6);

            rb_Rx1HighPowerWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT5);
            rb_Rx1LowPowerWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT4);
            rb_Rx2HighPowerAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT3);
            rb_Rx2LowPowerAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT2);
            rb_Rx2HighPowerWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT1);
            rb_Rx2LowPowerWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT0);


            // Byte 0xf3 uses the same layout as 0xf2, for Rx3 in the upper nibble and Rx4 in the
            // lower.
            msaManager.I2CWrite(127, 3);
            returnvalue = msaManager.I2CRead(0xf3);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);

            rb_Rx3HighPowerAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT7);
            rb_Rx3LowPowerAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT6);
            rb_Rx3HighPowerWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT5);
            rb_Rx3LowPowerWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT4);
            rb_Rx4HighPowerAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT3);
            rb_Rx4LowPowerAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT2);
            rb_Rx4HighPowerWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT1);
            rb_Rx4LowPowerWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT0);
            
            // Byte 0xf4 holds the Tx1 and Tx2 bias masks; for example 0x88 checks only the two
            // high bias alarm masks.
            msaManager.I2CWrite(127, 3);
            returnvalue = msaManager.I2CRead(0xf4);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);

            // Tx1 uses bits 7 to 4 and Tx2 bits 3 to 0, in the same alarm and warning order as the
            // Rx power bytes.
            rb_Tx1HighBiasAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT7);
            rb_Tx1LowBiasAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT6);

            rb_Tx1HighBiasWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT5);
            rb_Tx1LowBiasWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT4);
            rb_Tx2HighBiasAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT3);
            rb_Tx2LowBiasAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT2);

            rb_Tx2HighBiasWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT1);
            rb_Tx2LowBiasWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT0);

            // Byte 0xf5 holds the Tx3 and Tx4 bias masks, with Tx3 in the upper nibble and Tx4 in
            // the lower.
            msaManager.I2CWrite(127, 3);
            returnvalue = msaManager.I2CRead(0xf5);
            hexvalue = returnvalue[0].ToString("X2");
            readvalue = msaManager.StringIntoValue(hexvalue);

            rb_Tx3HighBiasAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT7);
            rb_Tx3LowBiasAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT6);
            rb_Tx3HighBiasWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT5);
            rb_Tx3LowBiasWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT4);
            rb_Tx4HighBiasAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT3);
            rb_Tx4LowBiasAlarmMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT2);
            rb_Tx4HighBiasWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT1);
            rb_Tx4LowBiasWarningMask.IsChecked = msaManager.IsBitSet(readvalue, BITS.BIT0);
            // Resumes the monitor paused before the first mask read; no other path leaves the
            // method after the pause.
            ResumeMonitor();
        }
    #endregion //User Clicked Buttons
    }
}
