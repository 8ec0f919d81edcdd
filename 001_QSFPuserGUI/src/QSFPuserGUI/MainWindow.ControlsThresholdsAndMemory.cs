/*
 * Event handlers for a WPF window that read and write a module's register map over I2C through
 * msaManager, showing values in sliders, combo boxes, radio buttons, text boxes and a 640-row
 * table. Most handlers follow the same sequence. They first check the connection and call
 * PauseMonitor. They then select a memory page by writing its number to address 127, do their
 * reads or writes, and finish with ResumeMonitor. MemPage, set by the page radio buttons, is the
 * page the single- and multi-byte tools use. msaTable holds rows 0–639, first the lower page and
 * then upper pages 00 to 03, and the refresh, write, load and save handlers all index it that way.
 * The save handler writes a three-line header and "0x"-prefixed hex, which the load handler
 * expects when reading a file back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media.Animation;

using System.Windows.Forms;

using System.IO;

using System.Data.OleDb;

using QSFPuserGUI.app_code;
using MessageBox = System.Windows.MessageBox;

namespace QSFPuserGUI
{
  public partial class MainWindow : Window
    {

      #region Refresh Controls Group

        /*********************************************************
         *  Event Function to refresh Controls
         * ******************************************************/
        private void b_RefreshControls_Click(object sender, RoutedEventArgs e)
        {
            //if no connect
            if (!this.msaManager.IsConnected())
            {
                // Nothing has been paused yet at this point, so the early return needs no
                // ResumeMonitor; the status list is cleared so only this message shows.
                this.lb_DisplayStatus.Items.Clear();
                this.lb_DisplayStatus.Items.Add("Please Connect to the device");
                return;
            }

            // bitInfor holds the value of the most recent single-byte register read and is reused
            // for every flag register below.
            int bitInfor = 0;
            
            // d is replaced by each I2CRead result further down; only its first element is ever
            // read.
            byte[] d = new byte[1] ;
            String data = "";

            // Every path after this point reaches the single ResumeMonitor at the end, so the
            // monitor stays paused across the whole sequence of reads.
            PauseMonitor();

            //Change to Page 03 to get configuration setting
            this.msaManager.I2CWrite(127, 3);

            //equalization
            int getEquilization = 0, lowbyte = 0, highbyte = 0;

            //address 234
            getEquilization = this.msaManager.ReadAddress(234,0);

            // Each register packs two channels, one per nibble. The low nibble (bits 0–3) feeds
            // st_equ1 and the high nibble, masked and shifted down by 4, feeds st_equ0. For 0x5A
            // the low nibble is 10 and the high nibble is 5.
            lowbyte = getEquilization & 0x0F;
            this.st_equ1.Value = lowbyte;
            // The text boxes are numbered one higher than the sliders: tb_eq2 mirrors st_equ1 and
            // tb_eq1 mirrors st_equ0.
            this.tb_eq2.Text = this.st_equ1.Value.ToString();

            // Masking with 0xF0 before the shift keeps highbyte in the range 0–15.
            highbyte = getEquilization & 0xF0;
            highbyte >>= 4;
            this.st_equ0.Value = highbyte;
            this.tb_eq1.Text = this.st_equ0.Value.ToString();

            //address 235
            getEquilization = this.msaManager.ReadAddress(235, 0);

            // Address 235 uses the same layout for the next two channels: high nibble to st_equ2,
            // low nibble to st_equ3.
            lowbyte = getEquilization & 0x0F;
            this.st_equ3.Value = lowbyte;
            this.tb_eq4.Text = this.st_equ3.Value.ToString();

            highbyte = getEquilization & 0xF0;
            highbyte >>= 4;
            this.st_equ2.Value = highbyte;
            this.tb_eq3.Text = this.st_equ2.Value.ToString();

            // ********************** Rx Output Amplitude *********************** //
            //address 238
            getEquilization = this.msaManager.ReadAddress(238, 0);

            // The nibble is used directly as the combo box index, so the Rx amplitude lists are
            // ordered by register code.
            lowbyte = getEquilization & 0x0F;
            this.Rx_amp1.SelectedIndex = lowbyte;

            highbyte = getEquilization & 0xF0;
            highbyte >>= 4;
            this.Rx_amp0.SelectedIndex = highbyte;

            //address 239
            getEquilization = this.msaManager.ReadAddress(239, 0);

            // Address 239 fills Rx_amp2 from its high nibble and Rx_amp3 from its low nibble.
            lowbyte = getEquilization & 0x0F;
            this.Rx_amp3.SelectedIndex = lowbyte;

            highbyte = getEquilization & 0xF0;
            highbyte >>= 4;
            this.Rx_amp2.SelectedIndex = highbyte;

            // ********************** Tx Input (Rx output) Pre-Emphasis *********************** //

            //address 236
            getEquilization = this.msaManager.ReadAddress(236, 0);

            // Pre-emphasis uses the same two-channels-per-register split as equalization, here on
            // addresses 236 and 237.
            lowbyte = getEquilization & 0x0F;
            this.s_pre1.Value = lowbyte;
            // As with equalization, tb_pre2 shows s_pre1, so each text box number is one above its
            // slider.
            this.tb_pre2.Text = this.s_pre1.Value.ToString();

            highbyte = getEquilization & 0xF0;
            highbyte >>= 4;
            this.s_pre0.Value = highbyte;
            this.tb_pre1.Text = this.s_pre0.Value.ToString();

            //address 237
            getEquilization = this.msaManager.ReadAddress(237, 0);

            lowbyte = getEquilization & 0x0F;
            this.s_pre3.Value = lowbyte;
            this.tb_pre4.Text = this.s_pre3.Value.ToString();

            highbyte = getEquilization & 0xF0;
            highbyte >>= 4;
            this.s_pre2.Value = highbyte;
            this.tb_pre3.Text = this.s_pre2.Value.ToString();

            // ************* Squelch Disable *************
            d = this.msaManager.I2CRead(240);
            // The byte is formatted as two hex digits and passed to StringIntoValue, and IsBitSet
            // tests the result; every flag register below repeats this read, format and convert
            // pattern.
            data = d[0].ToString("X2");
            bitInfor = this.msaManager.StringIntoValue(data);

            // Bits 7–4 map to Rx channels 4 down to 1 and bits 3–0 to Tx channels 4 down to 1. A
            // value of 0x81 therefore checks only Rx4 and Tx1 squelch disable and clears the other
            // six.
            this.rb_Rx4SquelchDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT7);
            this.rb_Rx3SquelchDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT6);
            this.rb_Rx2SquelchDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT5);
            this.rb_Rx1SquelchDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT4);
            this.rb_Tx4SquelchDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT3);
            this.rb_Tx3SquelchDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT2);
            this.rb_Tx2SquelchDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT1);
            this.rb_Tx1SquelchDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT0);

            // ************* Output Disable *************
            d = this.msaManager.I2CRead(241);
            data = d[0].ToString("X2");
            bitInfor = this.msaManager.StringIntoValue(data);

            // Only bits 7–4 of address 241 are used here, for the Rx output disable buttons.
            this.rb_Rx4OutputDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT7);
            this.rb_Rx3OutputDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT6);
            this.rb_Rx2OutputDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT5);
            this.rb_Rx1OutputDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT4);

            // The Tx output disable flags come from bits 3–0 of address 86, with Tx4 in bit 3 down
            // to Tx1 in bit 0.
            d = this.msaManager.I2CRead(86);
            data = d[0].ToString("X2");
            bitInfor = this.msaManager.StringIntoValue(data);

            this.rb_Tx4OutputDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT3);
            this.rb_Tx3OutputDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT2);
            this.rb_Tx2OutputDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT1);
            this.rb_Tx1OutputDisable.IsChecked = this.msaManager.IsBitSet(bitInfor, BITS.BIT0);

            // ********* Rate Select (address 87)  ************ //
            d = this.msaManager.I2CRead(87);
            data = d[0].ToString("X2");
            bitInfor = this.msaManager.StringIntoValue(data);

            // Each of the eight bits is stored as 0 or 1 at the index of its bit number, so pairs
            // of bits can be combined arithmetically below.
            int[] rateSelect = new int[8];

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT7)) rateSelect[7] = 1;
            else rateSelect[7] = 0;

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT6)) rateSelect[6] = 1;
            else rateSelect[6] = 0;

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT5)) rateSelect[5] = 1;
            else rateSelect[5] = 0;

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT4)) rateSelect[4] = 1;
            else rateSelect[4] = 0;

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT3)) rateSelect[3] = 1;
            else rateSelect[3] = 0;

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT2)) rateSelect[2] = 1;
            else rateSelect[2] = 0;

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT1)) rateSelect[1] = 1;
            else rateSelect[1] = 0;

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT0)) rateSelect[0] = 1;
            else rateSelect[0] = 0;

            // Each channel has a two-bit code, the higher bit times two plus the lower bit, giving
            // a combo index of 0–3. Rx4 uses bits 7–6 and Rx1 uses bits 1–0; bits 7 and 6 equal to
            // 1 and 0 give Rx4 index 2.
            this.cb_Rx4RateRange.SelectedIndex = (rateSelect[7] * 2) + rateSelect[6];
            this.cb_Rx3RateRange.SelectedIndex = (rateSelect[5] * 2) + rateSelect[4];
            this.cb_Rx2RateRange.SelectedIndex = (rateSelect[3] * 2) + rateSelect[2];
            this.cb_Rx1RateRange.SelectedIndex = (rateSelect[1] * 2) + rateSelect[0];

            // ********* Rate Select (address 88)  ************ //
            d = this.msaManager.I2CRead(88);
            data = d[0].ToString("X2");
            bitInfor = this.msaManager.StringIntoValue(data);
            
            // Address 88 uses the same two-bits-per-channel layout for the Tx rate combo boxes.
            int[] rateSelect1 = new int[8];

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT7)) rateSelect1[7] = 1;
            else rateSelect1[7] = 0;

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT6)) rateSelect1[6] = 1;
            else rateSelect1[6] = 0;

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT5)) rateSelect1[5] = 1;
            else rateSelect1[5] = 0;

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT4)) rateSelect1[4] = 1;
            else rateSelect1[4] = 0;

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT3)) rateSelect1[3] = 1;
            else rateSelect1[3] = 0;

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT2)) rateSelect1[2] = 1;
            else rateSelect1[2] = 0;

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT1)) rateSelect1[1] = 1;
            else rateSelect1[1] = 0;

            if (this.msaManager.IsBitSet(bitInfor, BITS.BIT0)) rateSelect1[0] = 1;
            else rateSelect1[0] = 0;

            // Tx4 takes bits 7–6 and Tx1 takes bits 1–0, as on the Rx side.
            this.cb_Tx4RateRange.SelectedIndex = (rateSelect1[7] * 2) + rateSelect1[6];
            this.cb_Tx3RateRange.SelectedIndex = (rateSelect1[5] * 2) + rateSelect1[4];
            this.cb_Tx2RateRange.SelectedIndex = (rateSelect1[3] * 2) + rateSelect1[2];
            this.cb_Tx1RateRange.SelectedIndex = (rateSelect1[1] * 2) + rateSelect1[0];

            // *********** Rx4 Application Table Select address 89 ************ //
            d = this.msaManager.I2CRead(89);
            data = d[0].ToString("X2");
            bitInfor = this.msaManager.StringIntoValue(data);
            // The value is shown as two uppercase hex digits. Addresses 89 to 92 hold the Rx4 to
            // Rx1 table selects.
            this.tb_Rx4ApplicationTableSelect.Text = bitInfor.ToString("X2");

            // *********** Rx3 Application Table Select address 90 ************ //
            d = this.msaManager.I2CRead(90);
            data = d[0].ToString("X2");
            bitInfor = this.msaManager.StringIntoValue(data);
            this.tb_Rx3ApplicationTableSelect.Text = bitInfor.ToString("X2");

            // *********** Rx2 Application Table Select address 91 ************ //
            d = this.msaManager.I2CRead(91);
            data = d[0].ToString("X2");
            bitInfor = this.msaManager.StringIntoValue(data);
            this.tb_Rx2ApplicationTableSelect.Text = bitInfor.ToString("X2");

            // *********** Rx1 Application Table Select address 92 ************ //
            d = this.msaManager.I2CRead(92);
            data = d[0].ToString("X2");
            bitInfor = this.msaManager.StringIntoValue(data);
            this.tb_Rx1ApplicationTableSelect.Text = bitInfor.ToString("X2");

            // *********** Tx4 Application Table Select address 94 ************ //
            d = this.msaManager.I2CRead(94);
            // The Tx table selects run from address 94 for Tx4 to 97 for Tx1; address 93 is not
            // read here.
            data = d[0].ToString("X2");
            bitInfor = this.msaManager.StringIntoValue(data);
            this.tb_Tx4ApplicationTableSelect.Text = bitInfor.ToString("X2");
           
            // *********** Tx3 Application Table Select address 95 ************ //
            d = this.msaManager.I2CRead(95);
            data = d[0].ToString("X2");
            bitInfor = this.msaManager.StringIntoValue(data);
            this.tb_Tx3ApplicationTableSelect.Text = bitInfor.ToString("X2");
            
            // *********** Tx2 Application Table Select address 96 ************ //
            d = this.msaManager.I2CRead(96);
            data = d[0].ToString("X2");
            bitInfor = this.msaManager.StringIntoValue(data);
            this.tb_Tx2ApplicationTableSelect.Text = bitInfor.ToString("X2");
            
            // *********** Tx1 Application Table Select address 97 ************ //
            d = this.msaManager.I2CRead(97);
            data = d[0].ToString("X2");
            bitInfor = this.msaManager.StringIntoValue(data);
            this.tb_Tx1ApplicationTableSelect.Text = bitInfor.ToString("X2");

            // The page select written at the start of this handler is still in effect when
            // monitoring resumes.
            ResumeMonitor();

        }

        /**********************************************
         *  Read the page select register (address 127)
         * ******************************************/
        private void b_RefreshRdWr_Click(object sender, RoutedEventArgs e)
        {
            //if no connect
            if (!this.msaManager.IsConnected())
            {
                this.lb_DisplayStatus.Items.Clear();
                this.lb_DisplayStatus.Items.Add("Please Connect to the device");
                return;
            }

            int bitInfor = 0;

            byte[] d = new byte[1];
            String data = "";

            PauseMonitor();

            //get add 127 code to know Mem page
            d = this.msaManager.I2CRead(127);
            // Address 127 is read directly with no page write first, because it is the page select
            // register itself.
            data = d[0].ToString("X2");
            bitInfor = this.msaManager.StringIntoValue(data);

            // Only values 0 to 3 have a matching radio button, so any other value leaves the
            // current selection as it is. Checking a button that was not already checked raises
            // its Checked handler, which also updates MemPage.
            switch (bitInfor)
            {
                case 0:
                    this.rb_UpperPage00.IsChecked = true;
                    break;
                case 1:
                    this.rb_UpperPage01.IsChecked = true;
                    break;
                case 2:
                    this.rb_UpperPage02.IsChecked = true;
                    break;
                case 3:
                    this.rb_UpperPage03.IsChecked = true;
                    break;
            }
            
            ResumeMonitor();
        }

        #endregion

        #region HFRD Group

        private void b_RefreshHFRD_Click(object sender, RoutedEventArgs e)
        {
            // Delegates to the threshold read, passing null for sender and event arguments; that
            // handler does not use either one.
            b_ReadThresholds_Click(null, null);
        }
        
        private void b_ReadThresholds_Click(object sender, RoutedEventArgs e)
        {
            // Each ReadxByte call passes the first register address of a threshold followed by 3
            // and 2, and the returned string goes straight into the text box. The write handler
            // stores the same thresholds as two bytes at that address and the next one.
            PauseMonitor();
            // **************************************************** //
            // Temperature
            // ------- High Alarm
            this.tb_TempAlarmHigh.Text = this.msaManager.ReadxByte(128, 3, 2);
            // ------- Low Alarm
            this.tb_TempAlarmLow.Text = this.msaManager.ReadxByte(130, 3, 2);
            // ------  High Warning address
            this.tb_TempWarnHigh.Text = this.msaManager.ReadxByte(132, 3, 2);
            // ------  Low Warning address
            this.tb_TemWarnLow.Text = this.msaManager.ReadxByte(134, 3, 2);

            // Voltage
            // -------- High Alarm address 
            this.tb_SupplyVoltageAlarmHigh.Text = this.msaManager.ReadxByte(144, 3, 2);
            // -------- Low Alarm address
            this.tb_SupplyVoltageAlarmLow.Text = this.msaManager.ReadxByte(146, 3, 2);
            
            // --------- High Warning address 148
            this.tb_SupplyVoltageWarnHigh.Text = this.msaManager.ReadxByte(148, 3, 2);
            // --------- Low Warning address 150
            this.tb_SupplyVoltageWarnLow.Text = this.msaManager.ReadxByte(150, 3, 2);

            // ResumeMonitor runs only after all eight threshold reads have been issued.
            ResumeMonitor();


        }


        /// <summary>
        /// Writes eight two-byte thresholds to page 3: temperature at 128–135 and supply voltage at
        /// 144–151, each taken from four hex digits in its text box.
        /// </summary>
        private void b_WriteThresholds_Click(object sender, RoutedEventArgs e)
        {
            //check controller is connect or not
            if (!this.msaManager.IsConnected())
            {
                this.lb_DisplayStatus.Items.Clear();
                this.lb_DisplayStatus.Items.Add("Please Connect to the device");
                return;
            }

            //every threshold needs its 4 hex digits before any is written
            Byte thresholdByte;
            // All eight boxes are validated before PauseMonitor and before any write, so a bad
            // entry returns without a partial update and without leaving the monitor paused.
            foreach (System.Windows.Controls.TextBox threshold in new System.Windows.Controls.TextBox[] { this.tb_TempAlarmHigh, this.tb_TempAlarmLow, this.tb_TempWarnHigh, this.tb_TemWarnLow,
                this.tb_SupplyVoltageAlarmHigh, this.tb_SupplyVoltageAlarmLow, this.tb_SupplyVoltageWarnHigh, this.tb_SupplyVoltageWarnLow })
            {
                // Each text needs at least four characters, and its first and second character
                // pairs must each parse as a hex byte. Characters after the fourth are ignored.
                if (threshold.Text.Length < 4 || !Byte.TryParse(threshold.Text.Substring(0, 2), System.Globalization.NumberStyles.HexNumber, null, out thresholdByte)
                    || !Byte.TryParse(threshold.Text.Substring(2, 2), System.Globalization.NumberStyles.HexNumber, null, out thresholdByte))
                {
                    MessageBox.Show("Error: Threshold Required (4 hexadecimal digits)");
                    return;
                }
            }

            //11.19 add
            PauseMonitor();

            //Change to Page 03 to get configuration setting
            this.msaManager.I2CWrite(127, 3);

            // ******** Write Temperature Info ****** //
            
            // ------- High Alarm address 128
            this.msaManager.I2CWrite(128, Byte.Parse(this.tb_TempAlarmHigh.Text.Substring(0, 2), System.Globalization.NumberStyles.HexNumber));
            // Together with the write above, the first hex pair goes to the even address and the
            // second pair to the one after it, so "4B00" puts 0x4B at 128 and 0x00 at 129.
            this.msaManager.I2CWrite(129, Byte.Parse(this.tb_TempAlarmHigh.Text.Substring(2, 2), System.Globalization.NumberStyles.HexNumber));
            // ------- Low Alarm address 130
            this.msaManager.I2CWrite(130, Byte.Parse(this.tb_TempAlarmLow.Text.Substring(0, 2), System.Globalization.NumberStyles.HexNumber));
            this.msaManager.I2CWrite(131, Byte.Parse(this.tb_TempAlarmLow.Text.Substring(2, 2), System.Globalization.NumberStyles.HexNumber));
            // ------  High Warning address 132
            this.msaManager.I2CWrite(132, Byte.Parse(this.tb_TempWarnHigh.Text.Substring(0, 2), System.Globalization.NumberStyles.HexNumber));
            this.msaManager.I2CWrite(133, Byte.Parse(this.tb_TempWarnHigh.Text.Substring(2, 2), System.Globalization.NumberStyles.HexNumber));
            // ------  Low Warning address 134
            this.msaManager.I2CWrite(134, Byte.Parse(this.tb_TemWarnLow.Text.Substring(0, 2), System.Globalization.NumberStyles.HexNumber));
            this.msaManager.I2CWrite(135, Byte.Parse(this.tb_TemWarnLow.Text.Substring(2, 2), System.Globalization.NumberStyles.HexNumber));

            // ******** Write Voltage Info ****** //

            // -------- High Alarm address 144
            this.msaManager.I2CWrite(144, Byte.Parse(this.tb_SupplyVoltageAlarmHigh.Text.Substring(0, 2), System.Globalization.NumberStyles.HexNumber));
            // Supply voltage thresholds keep the same first-pair-then-second-pair order, across
            // addresses 144 to 151.
            this.msaManager.I2CWrite(145, Byte.Parse(this.tb_SupplyVoltageAlarmHigh.Text.Substring(2, 2), System.Globalization.NumberStyles.HexNumber));
            // -------- Low Alarm address 146
            this.msaManager.I2CWrite(146, Byte.Parse(this.tb_SupplyVoltageAlarmLow.Text.Substring(0, 2), System.Globalization.NumberStyles.HexNumber));
            this.msaManager.I2CWrite(147, Byte.Parse(this.tb_SupplyVoltageAlarmLow.Text.Substring(2, 2), System.Globalization.NumberStyles.HexNumber));
            // --------- High Warning address 148
            this.msaManager.I2CWrite(148, Byte.Parse(this.tb_SupplyVoltageWarnHigh.Text.Substring(0, 2), System.Globalization.NumberStyles.HexNumber));
            this.msaManager.I2CWrite(149, Byte.Parse(this.tb_SupplyVoltageWarnHigh.Text.Substring(2, 2), System.Globalization.NumberStyles.HexNumber));
            // --------- Low Warning address 150
            this.msaManager.I2CWrite(150, Byte.Parse(this.tb_SupplyVoltageWarnLow.Text.Substring(0, 2), System.Globalization.NumberStyles.HexNumber));
            this.msaManager.I2CWrite(151, Byte.Parse(this.tb_SupplyVoltageWarnLow.Text.Substring(2, 2), System.Globalization.NumberStyles.HexNumber));
            //11.19 add
            ResumeMonitor();
        
        }

        /// <summary>
        /// Only mirrors the check box state into autolog; nothing else happens on toggle.
        /// </summary>
        private void checkBox1_Checked(object sender, RoutedEventArgs e)
        {

            this.autolog = true;
        }

        private void checkBox1_Unchecked(object sender, RoutedEventArgs e)
        {

            this.autolog = false;

        }

        /// <summary>
        /// readmonitor follows whether the polling radio button is checked.
        /// </summary>
        private void rb_FlagUpdateMethodPolling_Checked(object sender, RoutedEventArgs e)
        {
            this.readmonitor = true;
        }

        private void rb_FlagUpdateMethodPolling_Unchecked(object sender, RoutedEventArgs e)
        {
            this.readmonitor = false;
        }              
 
       
        /**************************************************************************
         * Function: For button b_StartStopMonitoring to control monitor status
         *          "Stop Monitoring" for stop monitor
         *          "Start Monitoring" for re start the monitor
         * ***********************************************************************/
        private void b_StopMonitoring_Click_1(object sender, RoutedEventArgs e)
        {
            
            // The branch depends on threadIsSleep, not on isPauseMonitor. If the monitor thread is
            // not sleeping, the click pauses it; otherwise it resumes it. In both cases the
            // caption is set to name the action the next click will take.
            if (!this.threadIsSleep)
            {
                //disable monitor
                this.PauseMonitor();
                //update button content and status
                this.isPauseMonitor = true;
                this.b_StopMonitoring.Content = "Resume Monitor";
                this.lb_DisplayStatus.Items.Clear();
                this.lb_DisplayStatus.Items.Add("Monitor is paused");

            }
            else
            {
                // On this path isPauseMonitor is cleared before ResumeMonitor runs, whereas the
                // pause path sets it after PauseMonitor.
                this.isPauseMonitor = false;
                this.b_StopMonitoring.Content = "Pause Monitor";
                this.ResumeMonitor();
                this.lb_DisplayStatus.Items.Clear();
                this.lb_DisplayStatus.Items.Add("Monitor is running");
            }

        }
        #endregion

        #region Memory Access Group

        #region event function for radio button 00 01 02 03 and none
        //
        //get memory page index from radio button 
        //
        private void rb_UpperPage00_Checked(object sender, RoutedEventArgs e)
        {
            // MemPage is the page number written to address 127 before each single- or multi-byte
            // access. Choosing a fixed page also clears and disables the custom page input.
            MemPage = 0;
            //disable other page input
            this.tbox_pageNum.Clear();
            this.tbox_pageNum.IsEnabled = false;
            this.btn_setPageNum.IsEnabled = false;
        }

        private void rb_UpperPage01_Checked(object sender, RoutedEventArgs e)
        {
            // Same pattern as page 00, selecting page 1.
            MemPage = 1;
            //disable other page input
            this.tbox_pageNum.Clear();
            this.tbox_pageNum.IsEnabled = false;
            this.btn_setPageNum.IsEnabled = false;
        }

        private void rb_UpperPage02_Checked(object sender, RoutedEventArgs e)
        {
            MemPage = 2;
            //disable other page input
            this.tbox_pageNum.Clear();
            this.tbox_pageNum.IsEnabled = false;
            this.btn_setPageNum.IsEnabled = false;
        }

        private void rb_UpperPage03_Checked(object sender, RoutedEventArgs e)
        {
            MemPage = 3;
            //disable other page input
            this.tbox_pageNum.Clear();
            this.tbox_pageNum.IsEnabled = false;
            this.btn_setPageNum.IsEnabled = false;
        }

        /// <summary>
        /// Selecting none only enables the custom page controls. MemPage keeps the value of the
        /// previously checked page.
        /// </summary>
        private void rb_none_Checked(object sender, RoutedEventArgs e)
        {

            this.tbox_pageNum.IsEnabled = true;
            this.btn_setPageNum.IsEnabled = true;

        }

        #endregion        
        #endregion 
 
        #region Event Function for Single Byte group

        /// <summary>
        /// Reads one byte from MemPage at the decimal address typed in and shows it as hex, 8-bit
        /// binary and a character.
        /// </summary>
        private void b_ReadSingleByte_Click(object sender, RoutedEventArgs e)
        {
            //check controller is connect or not
            if (!this.msaManager.IsConnected())
            {
                this.lb_DisplayStatus.Items.Clear();
                this.lb_DisplayStatus.Items.Add("Please Connect to the device");
                return;
            }

            // The monitor is paused before validation here, so both the error branch and the
            // success branch fall through to the single ResumeMonitor below.
            this.PauseMonitor();

            byte addr;
            Byte[] result = new Byte[1];

            String checkStr = tb_ByteAddressDecimal.Text;

            // VerifyAddress receives a copy of the text by reference; the address actually used is
            // parsed again from the text box afterwards.
            if (!this.msaManager.VerifyAddress(ref checkStr))
            {
                this.tb_ByteAddressDecimal.Text = "";
                MessageBox.Show("Error: Address Required (0 to 255)");
            }
            else
            {
                // The page select is written before every read. A 100 ms sleep follows the page
                // write and another follows the read.
                this.msaManager.I2CWrite(127, MemPage);
                Thread.Sleep(100);
                // The text is parsed to int and then narrowed with Convert.ToByte, so "200"
                // becomes byte 200.
                addr = Convert.ToByte(Convert.ToInt32(this.tb_ByteAddressDecimal.Text));

                result = this.msaManager.I2CRead(addr);
                Thread.Sleep(100);

                // Only the first element of the returned array is displayed.
                this.tb_SingleByteHexadecimal.Text = result[0].ToString("X2");

                //show the binary data in a bracket
                this.tb_SingleByteMEmoryContentbinary.Text = this.msaManager.hex2binary(this.tb_SingleByteHexadecimal.Text).
                                                         PadLeft(8, Convert.ToChar("0"));

                //show the ASCII value
                int tempVal = this.msaManager.StringIntoValue(this.tb_SingleByteHexadecimal.Text);

                // The value becomes a char by its code, so 0x41 shows as "A".
                this.tb_SingleByteASCII.Text = Convert.ToChar(tempVal).ToString();
            }

            this.ResumeMonitor();

            return;
        }

        /// <summary>
        /// Writes one hex byte to MemPage at the entered decimal address.
        /// </summary>
        private void b_WriteSingleByte_Click(object sender, RoutedEventArgs e)
        {
            //check controller is connect or not
            if (!this.msaManager.IsConnected())
            {
                this.lb_DisplayStatus.Items.Clear();
                this.lb_DisplayStatus.Items.Add("Please Connect to the device");
                return;
            }
          
            byte addr;
            Byte dat = 0;

            this.PauseMonitor();

            String checkStr = tb_ByteAddressDecimal.Text;

            // The data box needs at least two characters, and only its first two are parsed, so
            // "3F9" writes 0x3F.
            if (this.tb_SingleByteHexadecimal.Text.Length > 1)
            {
                if (!this.msaManager.VerifyAddress(ref checkStr))
                {
                    this.tb_ByteAddressDecimal.Text = "";
                    MessageBox.Show("Error: Address Required (0 to 255)");
                }
                else if (!Byte.TryParse(this.tb_SingleByteHexadecimal.Text.Substring(0, 2), System.Globalization.NumberStyles.HexNumber, null, out dat))
                {
                    MessageBox.Show("Error: Hexadecimal Data Required (00 to FF)");
                }
                else
                {
                    // The page select write and the data write follow each other with no delay in
                    // this handler.
                    addr = Convert.ToByte(Convert.ToInt32(this.tb_ByteAddressDecimal.Text));

                    this.msaManager.I2CWrite(127, MemPage);
                    this.msaManager.I2CWrite(addr, dat);
                }
            }
            else
                MessageBox.Show("Error: Insufficient Data to Write");

            // Reached on every branch, including the two validation errors, so it always balances
            // the PauseMonitor above.
            this.ResumeMonitor();

            return;
        }

        #endregion

        #region Event Function for Multi-Byte group

        private void b_EnterPasswordEntry_Click(object sender, RoutedEventArgs e)
        {

            if (!this.msaManager.IsConnected())
            {
                this.lb_DisplayStatus.Items.Clear();
                this.lb_DisplayStatus.Items.Add("Please Connect to the device");
            }
            else
            {
                // SendPassword does the actual entry and this handler only reports a false result.
                // When disconnected, the status message is shown instead and no password is sent.
                if (!this.SendPassword())
                {
                    MessageBox.Show("Password entry is not correct");
                    return;
                }
            }
        }

        /// <summary>
        /// Reads an inclusive address range from MemPage into the list box, one formatted row per
        /// byte.
        /// </summary>
        private void b_ReadMultiByte_Click(object sender, RoutedEventArgs e)
        {

            //check controller is connect or not
            if (!this.msaManager.IsConnected())
            {
                this.lb_DisplayStatus.Items.Clear();
                this.lb_DisplayStatus.Items.Add("Please Connect to the device");
                return;
            }
            
            byte addr;
            Byte[] result = new Byte[1];

            int count;

            int myAddrDec;

            String buf;
            int index = 0;

            String checkAStr = this.tb_StartingAddressDecimal.Text;
            String checkBStr = this.tb_EndAddress.Text;

            this.PauseMonitor();

            // Both addresses must pass VerifyAddress. If either fails, only the starting address
            // box is cleared and no message is shown.
            if (this.msaManager.VerifyAddress(ref checkAStr) && this.msaManager.VerifyAddress(ref checkBStr))
            {
                //read starting address value, end address - starting address 
                //interal value as number of bytes to be read
                count = Convert.ToInt32(this.tb_EndAddress.Text) - Convert.ToInt32(this.tb_StartingAddressDecimal.Text) + 1;

                // count is the inclusive length, end minus start plus one, and is accepted from 1
                // to 256. Start 10 and end 13 give 4 bytes; an end below the start gives zero or
                // less and shows the error.
                if ((count > 0) && (count < 257))
                {
                    buf = "";

                    //clear box stored messages
                    this.lb_MultiByteDisplay.Items.Clear();

                    // The starting address as a byte; the loop below adds index to it as an int.
                    addr = Convert.ToByte(Convert.ToUInt32(this.tb_StartingAddressDecimal.Text));

                    for (index = 0; index < count; index++)
                    {
                        // The sum is reduced modulo 256 so it always fits the Convert.ToByte call
                        // that follows.
                        myAddrDec = (addr + index) % 256;

                        // The page select is rewritten before each byte rather than once for the
                        // whole range.
                        this.msaManager.I2CWrite(127, MemPage);
                        result = this.msaManager.I2CRead(Convert.ToByte(myAddrDec));

                        // The row starts with the decimal address as three digits, right-aligned
                        // in five columns. Next come the hex byte right-aligned in seven columns
                        // and blank padding, then the 8-bit binary form. For 0x41 at address 100
                        // the fields are 100, 41 and 01000001.
                        buf = String.Format("{0,5:000}             {1,7:X2}       {2,4}   ", myAddrDec, result[0], "");
                        buf += Convert.ToString(Convert.ToUInt32(result[0]), 2).PadLeft(8, Convert.ToChar("0"));
                        // The row built so far goes in as the first argument, a string, and is
                        // kept whole. A field built from Convert.ToChar of the byte is then added
                        // after it. The save handler later turns these space-padded fields into
                        // CSV columns.
                        buf = String.Format("{0,5:000}{1,7:X2}{2,4}", buf, Convert.ToChar(result[0]), "");

                        this.lb_MultiByteDisplay.Items.Add(buf);
                    }

                }
                else
                {
                    MessageBox.Show("Error: Address Required (0 to 255)");
                }
            }
            else
            {
                this.tb_StartingAddressDecimal.Text = "";
            }
            this.ResumeMonitor();
            return;
        }

        #endregion

        #region Event functions for software/ hardware monitor mode controller
        /// <summary>
        /// HWInterrupt follows the hardware interrupt line radio button, and SWInterrupt below
        /// follows the software interrupt bit button.
        /// </summary>
        private void rb_FlagUpdateMethodHWInterruptLine_Checked(object sender, RoutedEventArgs e)
        {
            this.HWInterrupt = true;
        }

        private void rb_FlagUpdateMethodHWInterruptLine_Unchecked(object sender, RoutedEventArgs e)
        {
            this.HWInterrupt = false;
        }

        private void rb_FlagUpdateMethodSWinterruptBit_Unchecked(object sender, RoutedEventArgs e)
        {
            this.SWInterrupt = false;
        }

        private void rb_FlagUpdateMethodSWinterruptBit_Checked(object sender, RoutedEventArgs e)
        {
            this.SWInterrupt = true;
        }

        #endregion

        #region event function to save file dialog

        //save multiByte data
        private void b_SaveMultiByte_Click(object sender, RoutedEventArgs e)
        {

            // Saves the rows currently in the multi-byte list box, not a fresh read from the
            // device.
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

            dlg.DefaultExt = ".csv";                     
            dlg.Filter = "Comma Separated Values (.csv)|*.csv";

            // Show save file dialog box
            Nullable<bool> result = dlg.ShowDialog();

            // ShowDialog returns a nullable bool, and anything other than true aborts without
            // creating a file.
            if (result != true)
            {
                return;
            }

            // ".csv" is appended only when the chosen name does not already end with it, and
            // FileMode.Create overwrites an existing file.
            this.fMultiByte = new FileStream(dlg.FileName.EndsWith(".csv") ? dlg.FileName : dlg.FileName + ".csv",
                FileMode.Create, FileAccess.Write, FileShare.ReadWrite);

            this.sMultiByte = new StreamWriter(this.fMultiByte, System.Text.Encoding.ASCII);

            // Three header lines precede the data: the current time, a title and the column names.
            this.sMultiByte.WriteLine(DateTime.Now);
            this.sMultiByte.WriteLine("QSFP passive host: MultiByte Reading");
            this.sMultiByte.WriteLine("Address, Hex, Binary, ASCII");

            //all read contents stored in listbox and need preprocessing first
            String buf = "";

            // Each list box row becomes one CSV line.
            for (int i = 0; i < this.lb_MultiByteDisplay.Items.Count; i++)
            {
                //pre-porcess list box to standard for write in .csv file              
                buf = this.lb_MultiByteDisplay.Items[i].ToString().Replace(" ", ",").Replace(",,", ",").
                                Replace(",,", ",").Replace(",,", ",").Replace(",,", ",").Replace(",,", ",");

                // Spaces become commas, and the five Replace(",,") passes collapse runs of commas,
                // each pass roughly halving a run. Every row starts with padding, which leaves a
                // leading comma; Substring(1) drops it, so a row for address 100 begins "100,".
                this.sMultiByte.WriteLine(buf.Substring(1, buf.Length - 1));
            }

            //clear memmory buf
            this.sMultiByte.Flush();
            // Closing the writer also closes fMultiByte beneath it.
            this.sMultiByte.Close();
        }


        /********************************************************
         * Event function for exit event
         * 
         * When exit the monitor display software, need safely
         * clear all dynamical memmory, end all threads belonged to
         * this shell program include software monitor thread, 
         * port monitor thread, and controller CtrUSB:Disconnect
         * 
         * ********************************************************/
        private void Window_Closed_1(object sender, EventArgs e)
        {
            try
            {
                // Any exception from aborting MulThread is swallowed so that the disconnect and
                // the log close below still run.
                this.MulThread.Abort();
            }
            catch(Exception )
            {

            }

            //disconnect all functions from ControlUSB
            this.msaManager.Disconnect();

            //clear log file
            this.sw.Flush();
            // Flushing and then closing sw ends the log file when the window closes.
            this.sw.Close();
        }

        /*********************************************** 
         *  for b_RefreshLoadSave_Click
         *  load hardware register value and update 
         *  the grid
         * *********************************************/
        private void b_RefreshLoadSave_Click(object sender, RoutedEventArgs e)
        {
            //if no connect
            if (!this.msaManager.IsConnected())
            {
                this.lb_DisplayStatus.Items.Clear();
                this.lb_DisplayStatus.Items.Add("Please Connect to the device");
                return;
            }

            this.PauseMonitor();
            // softwarePause is raised together with PauseMonitor for the duration of the bulk read
            // and cleared after ResumeMonitor.
            this.softwarePause = true;

            byte[] i2cData;
            int cnt = 0;

            /* Read lower page and upper pages 00 to 03 */
            for (cnt = 0; cnt < 640; cnt += 32)
            {
              
                //check CE to change page table
                if (cnt % 128 == 0 && cnt != 0)
                {
                    // At each 128-row boundary after the first, the page select is written with
                    // cnt / 128 - 1. So cnt 128 selects page 0, 256 page 1, 384 page 2 and 512
                    // page 3.
                    this.msaManager.I2CWrite(127, (byte)((cnt / 128) - 1));
                }
                // Rows below 128 read the lower page at the same address. Later rows read upper
                // memory at cnt % 128 + 128, so cnt 288 reads address 160 of page 1.
                i2cData = this.msaManager.I2CRead((byte)( cnt < 128?cnt: cnt % 128 + 128));

                // The 32 returned bytes fill rows cnt to cnt + 31. Column 1 gets two hex digits,
                // column 2 the decimal value parsed back from them, and column 3 the character
                // with that code.
                for (int j = 0; j < 32; ++j)
                {
                    this.msaTable.Rows[cnt + j][1] = i2cData[j].ToString("X2");
                    this.msaTable.Rows[cnt + j][2] = int.Parse(this.msaTable.Rows[cnt + j][1].ToString(), System.Globalization.NumberStyles.HexNumber);
                    this.msaTable.Rows[cnt + j][3] = Convert.ToChar(int.Parse(this.msaTable.Rows[cnt + j][1].ToString(), System.Globalization.NumberStyles.HexNumber));
                }
            }

            // The grid is bound to a copy of msaTable, so the table and the grid hold separate
            // data from this point.
            this.msaGrid.DataSource = msaTable.Copy();            
            this.ResumeMonitor();
            this.softwarePause = false;

        }

        /***************************************************************************************** 
         *  Event function for Button1: Write
         *  Send bytes to hardware registers, but we can't send ALL bytes in one time for Optical
         *  So need category the write operation
         * *****************************************************************************************/

        private void b_WriteMSAtoHW_Click1(object sender, RoutedEventArgs e)
        {
            //if no connect
            if (!this.msaManager.IsConnected())
            {
                this.lb_DisplayStatus.Items.Clear();
                this.lb_DisplayStatus.Items.Add("Please Connect to the device");
                return;
            }            
            // Only selected rows are written: lower-page rows 86–107, 111–112 and 114–127, all of
            // pages 01 and 02, and page 03 rows 610–639. For the lower page the row index equals
            // the device address.
            int i = 0;
            this.PauseMonitor();

            // *** Lower Page Block ***
            //86-107 in Table
            for (i = 86; i <= 107; ++i)
            {
                // Row i holds the value for lower address i, parsed from its hex text, and
                // this.delay milliseconds are slept after each write.
                this.msaManager.I2CWrite((byte)i, byte.Parse(this.msaTable.Rows[i][1].ToString(), System.Globalization.NumberStyles.HexNumber));
                
                //delay between each write
                Thread.Sleep(this.delay);
            }

            //111-112 in Table
            for (i = 111; i < 113; ++i)
            {
                this.msaManager.I2CWrite((byte)i, byte.Parse(this.msaTable.Rows[i][1].ToString(), System.Globalization.NumberStyles.HexNumber));
                
                //delay
                Thread.Sleep(this.delay);
            }
            
            //114-127 in Table
            for (i = 114; i <= 127; ++i)
            {
                // This range ends at 127, so the page select register receives the table's value
                // for row 127.
                this.msaManager.I2CWrite((byte)i, byte.Parse(this.msaTable.Rows[i][1].ToString(), System.Globalization.NumberStyles.HexNumber));
                
                //delay
                Thread.Sleep(this.delay);
            }
            // *** Page 01 and 02 Block ***
            for (i = 256; i < 512; ++i)
            {
                // Rows 256–383 are page 1 and rows 384–511 are page 2; the page select is written
                // once at each 128-row boundary. Row 300, for example, goes to address 172 of page
                // 1.
                if (i % 128 == 0)
                {
                    this.msaManager.I2CWrite(127, (byte)((i / 128) - 1));
                }
                this.msaManager.I2CWrite((byte)((i % 128) + 128), byte.Parse(this.msaTable.Rows[i][1].ToString(), System.Globalization.NumberStyles.HexNumber));

                //delay
                Thread.Sleep(this.delay);
            }

            // *** Page 03 Block ***
            for (i = 610; i < 640; ++i)
            {
                // Page 3 is reselected before every byte. Rows 610–639 map to addresses 226–255,
                // since 610 % 128 is 98 and 98 + 128 is 226.
                this.msaManager.I2CWrite(127, 3);
                this.msaManager.I2CWrite((byte)((i % 128) + 128), byte.Parse(this.msaTable.Rows[i][1].ToString(), System.Globalization.NumberStyles.HexNumber));
                
                //delay
                Thread.Sleep(this.delay);
            }

            this.ResumeMonitor();
        }

        /*********************************************************************************** 
         *  Event function for Button3: Load
         *  Read file to cache, then assign every data and address to each element in cache
         *  !!!However, we need to consider NO MSA standard data in address, 
         *      we need to verify data in each element is a int format
         * *********************************************************************************/
        
        private void b_LoadMSA_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = "Comma Separated Values (.csv)|*.csv";

            //judge the file is empty or open operation failed
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;

            // sr is a field opened here and closed on both the error path and the success path
            // below.
            this.sr = new StreamReader(dlg.FileName);
            String[] token;

            byte temp = 0;
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;

            this.PauseMonitor();
            this.softwarePause = true;
            //an invalid file leaves the table as it was
            this.msaTable.AcceptChanges();

            // These three reads skip the three header lines that the save handler writes.
            sr.ReadLine();
            sr.ReadLine();
            sr.ReadLine();
            int i = 0;
            for (int j = 0; j < 640; ++j)
            {

                // A missing line becomes an empty string, which gives too few tokens and so fails
                // validation below. Exactly 640 data lines are consumed, and anything after them
                // is ignored.
                token = (sr.ReadLine() ?? "").Split(new char[] { ',' });

                
                // Only the second field is used, with its first two characters removed, so "0x3F"
                // becomes "3F". The other columns in the file are not read, so commas inside a
                // description do not affect this field.
                this.msaTable.Rows[i][1] = token.Length > 1 && token[1].Length > 1 ? token[1].Remove(0, 2) : "";

                // A value that is not a hex byte stops the load. RejectChanges reverts every row
                // changed since AcceptChanges, then the reader and the monitor are released before
                // returning.
                if (!(byte.TryParse(this.msaTable.Rows[i][1].ToString(), System.Globalization.NumberStyles.HexNumber, ci, out temp)))
                {
                    MessageBox.Show("Invalid File format.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    this.msaTable.RejectChanges();
                    this.sr.Close();
                    this.ResumeMonitor();
                    this.softwarePause = false;
                    return;
                }
                

                // The decimal and character columns are recomputed from the hex text, not taken
                // from the file.
                this.msaTable.Rows[i][2] = int.Parse(this.msaTable.Rows[i][1].ToString(), System.Globalization.NumberStyles.HexNumber);
                this.msaTable.Rows[i][3] = Convert.ToChar(int.Parse(this.msaTable.Rows[i][1].ToString(), System.Globalization.NumberStyles.HexNumber));
                // i advances together with j, so row i always matches the j-th data line.
                i++;
            }
            
            // As in the refresh handler, the grid receives a copy of the loaded table.
            this.msaGrid.DataSource = msaTable.Copy();

            this.sr.Close();
            this.ResumeMonitor();
            this.softwarePause = false;
        }

        
        /*****************************************************************
         * Event function for Button5: Save
         * Read values in gridview and store in a file
         * ***************************************************************/
        private void b_SaveMSA_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
            dlg.DefaultExt = ".csv";
            dlg.Filter = "Comma Separated Values (.csv)|*.csv";

            // This save uses the Windows Forms dialog and continues only on DialogResult.OK.
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            this.fGrid = new FileStream(dlg.FileName.EndsWith(".csv") ? dlg.FileName : dlg.FileName + ".csv",
                FileMode.Create, FileAccess.Write, FileShare.ReadWrite);

            this.sGrid = new StreamWriter(this.fGrid, System.Text.Encoding.ASCII);

            // This three-line header matches the three lines the load handler skips.
            this.sGrid.WriteLine(DateTime.Now);
            this.sGrid.WriteLine("QSFP passive host: MSA");
            this.sGrid.WriteLine("Address, Hex, Decimal, ASCII, MSA Description");

            //Read Data
            String buf;

            // All 640 rows are written, lower page first and then pages 00 to 03.
            for (int i = 0; i < 640; ++i)
            {
                // Each line holds address, hex with a 0x prefix that the loader strips, decimal,
                // character and description, separated by commas.
                buf = this.msaTable.Rows[i][0].ToString() 
                    + ",0x" + this.msaTable.Rows[i][1].ToString() 
                    + "," + this.msaTable.Rows[i][2].ToString()
                    + "," + this.msaTable.Rows[i][3].ToString() 
                    + "," + this.msaTable.Rows[i][4].ToString();

                // Line breaks inside any field become spaces so each table row stays on a single
                // file line, matching the one-row-per-line read in the load handler.
                this.sGrid.WriteLine(buf.Replace('\n', ' ').Replace('\r', ' '));

            }

            //clear memmory buf
            this.sGrid.Flush();
            // Closing sGrid also closes fGrid beneath it.
            this.sGrid.Close();
        }
        #endregion  
    }


}
