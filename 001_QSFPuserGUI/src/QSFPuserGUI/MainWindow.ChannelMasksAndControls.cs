/*
 * Mirrors radio-button states in the main window onto single bits of module registers: each
 * control's click handler pauses the monitor thread, writes one bit through
 * msaManager.RxTxTempVccCheckBox and resumes the monitor. Alarm and warning masks for four receive
 * and four transmit channels sit two channels per byte in 242-245. Squelch disables use 240 and
 * receive output disables use 241, while Vcc and temperature warning masks use 103 and 104 and
 * channel fault and LOS masks use 0x64 and 0x65. The set-all and clear-all buttons first change
 * every related control and then call a bulk helper, which for warnings and channel status writes
 * all those bits under one pause.
 */
using System.Windows;
using QSFPuserGUI.app_code;


namespace QSFPuserGUI {
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : Window {
        

        /// <summary>
        /// Copies the current state of all 20 warning-mask buttons to the module in one pass: 16
        /// channel bits in bytes 242-245, then the high and low Vcc and temperature bits in 104 and
        /// 103. It reads the controls, not any cached value, so callers must set IsChecked first.
        /// One PauseMonitor/ResumeMonitor pair brackets all 20 writes rather than one pair per bit.
        /// </summary>
        private void set_clear_all_warnings() {
        
            // Asks the monitor thread to sleep for the whole run of writes; the wait gives up
            // after roughly 200 polls of 10 ms even if the thread has not acknowledged.
            PauseMonitor();

            // Within each byte of 242-245 the upper nibble belongs to the odd channel and the
            // lower nibble to the even one, with warning bits at 5/4 and 1/0: Rx1 high warning is
            // 242 bit 5, Rx2 high warning 242 bit 1. The trailing 3 is passed for every byte at
            // 128 or above in this file and left off for the bytes below 128.
            msaManager.RxTxTempVccCheckBox(242, BITS.BIT5, rb_Rx1HighPowerWarningMask.IsChecked.Value, 3);
            msaManager.RxTxTempVccCheckBox(242, BITS.BIT1, rb_Rx2HighPowerWarningMask.IsChecked.Value, 3);

            msaManager.RxTxTempVccCheckBox(243, BITS.BIT5, rb_Rx3HighPowerWarningMask.IsChecked.Value, 3);
            msaManager.RxTxTempVccCheckBox(243, BITS.BIT1, rb_Rx4HighPowerWarningMask.IsChecked.Value, 3);

            msaManager.RxTxTempVccCheckBox(244, BITS.BIT5, rb_Tx1HighBiasWarningMask.IsChecked.Value, 3);
            msaManager.RxTxTempVccCheckBox(244, BITS.BIT1, rb_Tx2HighBiasWarningMask.IsChecked.Value, 3);

            msaManager.RxTxTempVccCheckBox(245, BITS.BIT5, rb_Tx3HighBiasWarningMask.IsChecked.Value, 3);
            msaManager.RxTxTempVccCheckBox(245, BITS.BIT1, rb_Tx4HighBiasWarningMask.IsChecked.Value, 3);

            // Vcc and temperature warning masks live in separate bytes, 104 and 103, with high at
            // bit 5 and low at bit 4; these calls take no fourth argument.
            msaManager.RxTxTempVccCheckBox(104, BITS.BIT5, rb_MODVccHighWarningMask.IsChecked.Value);
            msaManager.RxTxTempVccCheckBox(103, BITS.BIT5, rb_MODTempHighWarningMask.IsChecked.Value);

            // Low-warning bits sit one bit below the matching high-warning bits: Rx1 low is 242
            // bit 4, Rx2 low 242 bit 0.
            msaManager.RxTxTempVccCheckBox(242, BITS.BIT4, rb_Rx1LowPowerWarningMask.IsChecked.Value, 3);
            msaManager.RxTxTempVccCheckBox(242, BITS.BIT0, rb_Rx2LowPowerWarningMask.IsChecked.Value, 3);

            msaManager.RxTxTempVccCheckBox(243, BITS.BIT4, rb_Rx3LowPowerWarningMask.IsChecked.Value, 3);
            msaManager.RxTxTempVccCheckBox(243, BITS.BIT0, rb_Rx4LowPowerWarningMask.IsChecked.Value, 3);

            msaManager.RxTxTempVccCheckBox(244, BITS.BIT4, rb_Tx1LowBiasWarningMask.IsChecked.Value, 3);
            msaManager.RxTxTempVccCheckBox(244, BITS.BIT0, rb_Tx2LowBiasWarningMask.IsChecked.Value, 3);

            msaManager.RxTxTempVccCheckBox(245, BITS.BIT4, rb_Tx3LowBiasWarningMask.IsChecked.Value, 3);
            msaManager.RxTxTempVccCheckBox(245, BITS.BIT0, rb_Tx4LowBiasWarningMask.IsChecked.Value, 3);

            msaManager.RxTxTempVccCheckBox(104, BITS.BIT4, rb_MODVccLowWarningMask.IsChecked.Value);
            msaManager.RxTxTempVccCheckBox(103, BITS.BIT4, rb_MODTempLowWarningMask.IsChecked.Value);


            // Releases the monitor unless isPauseMonitor is set, in which case it stays asleep
            // after the writes.
            ResumeMonitor();

        }

        /// <summary>
        /// Writes the 12 channel-status mask buttons to bytes 0x65 (Tx fault) and 0x64 (Rx and Tx
        /// LOS) under one monitor pause. b_SetAll_Click and b_ClearAll_Click call it after they
        /// change the controls.
        /// </summary>
        private void set_clear_all_channelStatus() {
        
            PauseMonitor();
            
            //FAULT
            msaManager.RxTxTempVccCheckBox(0x65, BITS.BIT0, rb_Tx1MaskFault.IsChecked.Value);
            // Tx fault masks: channel n sits at bit n-1 of 0x65, so Tx2 is bit 1.
            msaManager.RxTxTempVccCheckBox(0x65, BITS.BIT1, rb_Tx2MaskFault.IsChecked.Value);
            msaManager.RxTxTempVccCheckBox(0x65, BITS.BIT2, rb_Tx3MaskFault.IsChecked.Value);
            msaManager.RxTxTempVccCheckBox(0x65, BITS.BIT3, rb_Tx4MaskFault.IsChecked.Value);
            //LOS
            msaManager.RxTxTempVccCheckBox(0x64, BITS.BIT0, rb_Rx1MaskLOS.IsChecked.Value);
            msaManager.RxTxTempVccCheckBox(0x64, BITS.BIT1, rb_Rx2MaskLOS.IsChecked.Value);
            msaManager.RxTxTempVccCheckBox(0x64, BITS.BIT2, rb_Rx3MaskLOS.IsChecked.Value);
            msaManager.RxTxTempVccCheckBox(0x64, BITS.BIT3, rb_Rx4MaskLOS.IsChecked.Value);
            // Tx LOS masks share byte 0x64 with Rx LOS: Tx1 at bit 4 through Tx4 at bit 7, so Tx3
            // is 0x64 bit 6.
            msaManager.RxTxTempVccCheckBox(0x64, BITS.BIT4, rb_Tx1MaskLOS.IsChecked.Value);
            msaManager.RxTxTempVccCheckBox(0x64, BITS.BIT5, rb_Tx2MaskLOS.IsChecked.Value);
            msaManager.RxTxTempVccCheckBox(0x64, BITS.BIT6, rb_Tx3MaskLOS.IsChecked.Value);
            msaManager.RxTxTempVccCheckBox(0x64, BITS.BIT7, rb_Tx4MaskLOS.IsChecked.Value);

            ResumeMonitor();
        }


        /// <summary>
        /// The button's new IsChecked value is written straight to byte 242 bit 7. IsChecked.Value
        /// needs a plain true or false; a null from an indeterminate state would throw
        /// InvalidOperationException. Every handler below repeats this pause-write-resume shape
        /// with a different byte and bit.
        /// </summary>
        private void rb_Rx1HighPowerAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(242, BITS.BIT7, rb_Rx1HighPowerAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        /// <summary>
        /// Rx1 low-power alarm mask, bit 6 of 242, just below the high-alarm bit.
        /// </summary>
        private void rb_Rx1LowPowerAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(242, BITS.BIT6, rb_Rx1LowPowerAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        /// <summary>
        /// Writes the same bit as the first call of set_clear_all_warnings, 242 bit 5, so a single
        /// click and the bulk helper agree on the position.
        /// </summary>
        private void rb_Rx1HighPowerWarningMask_Click_1(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(242, BITS.BIT5, rb_Rx1HighPowerWarningMask.IsChecked.Value, 3);
            ResumeMonitor();
        }

        /// <summary>
        /// Rx1 low-power warning: 242 bit 4, the lowest bit of the Rx1 upper nibble.
        /// </summary>
        private void rb_Rx1LowPowerWarningMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(242, BITS.BIT4, rb_Rx1LowPowerWarningMask.IsChecked.Value, 3);
            ResumeMonitor();
        }



        /// <summary>
        /// Rx2 takes the lower nibble of 242, so its high-power alarm is bit 3, four below the Rx1
        /// equivalent at bit 7.
        /// </summary>
        private void rb_Rx2HighPowerAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(242, BITS.BIT3, rb_Rx2HighPowerAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        /// <summary>
        /// Rx2 low-power alarm, 242 bit 2.
        /// </summary>
        private void rb_Rx2LowPowerAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(242, BITS.BIT2, rb_Rx2LowPowerAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }


        /// <summary>
        /// Rx2 high-power warning, 242 bit 1.
        /// </summary>
        private void rb_Rx2HighPowerWarningMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(242, BITS.BIT1, rb_Rx2HighPowerWarningMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        /// <summary>
        /// Rx2 low-power warning, 242 bit 0, the last bit of the byte.
        /// </summary>
        private void rb_Rx2LowPowerWarningMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(242, BITS.BIT0, rb_Rx2LowPowerWarningMask.IsChecked.Value, 3);
            ResumeMonitor();
        }



        /// <summary>
        /// Rx3 and Rx4 repeat the Rx1/Rx2 layout one byte higher: Rx3 uses the upper nibble of 243,
        /// bits 7 to 4.
        /// </summary>
        private void rb_Rx3HighPowerAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(243, BITS.BIT7, rb_Rx3HighPowerAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        /// <summary>
        /// Rx3 low-power alarm, 243 bit 6.
        /// </summary>
        private void rb_Rx3LowPowerAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(243, BITS.BIT6, rb_Rx3LowPowerAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        private void rb_Rx3HighPowerWarningMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(243, BITS.BIT5, rb_Rx3HighPowerWarningMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        private void rb_Rx3LowPowerWarningMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(243, BITS.BIT4, rb_Rx3LowPowerWarningMask.IsChecked.Value, 3);
            ResumeMonitor();

        }
        



        /// <summary>
        /// Rx4 takes the lower nibble of 243: high alarm bit 3, low alarm bit 2, high warning bit
        /// 1, low warning bit 0.
        /// </summary>
        private void rb_Rx4HighPowerAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(243, BITS.BIT3, rb_Rx4HighPowerAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        private void rb_Rx4LowPowerAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(243, BITS.BIT2, rb_Rx4LowPowerAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }


        private void rb_Rx4HighPowerWarningMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(243, BITS.BIT1, rb_Rx4HighPowerWarningMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        private void rb_Rx4LowPowerWarningMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(243, BITS.BIT0, rb_Rx4LowPowerWarningMask.IsChecked.Value, 3);
            ResumeMonitor();

        }



        /// <summary>
        /// Transmit bias masks follow the receive pattern in bytes 244 (Tx1 upper nibble, Tx2
        /// lower) and 245 (Tx3 upper, Tx4 lower), so Tx1 high bias alarm is 244 bit 7.
        /// </summary>
        private void rb_Tx1HighBiasAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(244, BITS.BIT7, rb_Tx1HighBiasAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        private void rb_Tx1LowBiasAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(244, BITS.BIT6, rb_Tx1LowBiasAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        private void rb_Tx1HighBiasWarningMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(244, BITS.BIT5, rb_Tx1HighBiasWarningMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        private void rb_Tx1LowBiasWarningMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(244, BITS.BIT4, rb_Tx1LowBiasWarningMask.IsChecked.Value, 3);
            ResumeMonitor();

        }



        /// <summary>
        /// Tx2 sits in the lower nibble of 244, so its high bias alarm is bit 3.
        /// </summary>
        private void rb_Tx2HighBiasAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(244, BITS.BIT3, rb_Tx2HighBiasAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        private void rb_Tx2LowBiasAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(244, BITS.BIT2, rb_Tx2LowBiasAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }


        private void rb_Tx2HighBiasWarningMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(244, BITS.BIT1, rb_Tx2HighBiasWarningMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        private void rb_Tx2LowBiasWarningMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(244, BITS.BIT0, rb_Tx2LowBiasWarningMask.IsChecked.Value, 3);
            ResumeMonitor();
        }



        /// <summary>
        /// Tx3 high bias alarm: 245 bit 7, the same position Tx1 has in 244.
        /// </summary>
        private void rb_Tx3HighBiasAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(245, BITS.BIT7, rb_Tx3HighBiasAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        private void rb_Tx3LowBiasAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(245, BITS.BIT6, rb_Tx3LowBiasAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        private void rb_Tx3HighBiasWarningMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(245, BITS.BIT5, rb_Tx3HighBiasWarningMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        private void rb_Tx3LowBiasWarningMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(245, BITS.BIT4, rb_Tx3LowBiasWarningMask.IsChecked.Value, 3);
            ResumeMonitor();

        }



        /// <summary>
        /// Any channel mask can be located this way: the byte is 242 for Rx1/Rx2, 243 for Rx3/Rx4,
        /// 244 for Tx1/Tx2 and 245 for Tx3/Tx4. The bit is 4 for an odd channel or 0 for an even
        /// one, plus 3 for high alarm, 2 for low alarm, 1 for high warning or 0 for low warning.
        /// For Tx4 high alarm that gives 0 + 3 = bit 3 of 245.
        /// </summary>
        private void rb_Tx4HighBiasAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(245, BITS.BIT3, rb_Tx4HighBiasAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        private void rb_Tx4LowBiasAlarmMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(245, BITS.BIT2, rb_Tx4LowBiasAlarmMask.IsChecked.Value, 3);
            ResumeMonitor();

        }


        private void rb_Tx4HighBiasWarningMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(245, BITS.BIT1, rb_Tx4HighBiasWarningMask.IsChecked.Value, 3);
            ResumeMonitor();

        }

        private void rb_Tx4LowBiasWarningMask_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(245, BITS.BIT0, rb_Tx4LowBiasWarningMask.IsChecked.Value, 3);
            ResumeMonitor();

        }



        /// <summary>
        /// Checks all 20 alarm-mask controls, the 16 channel ones plus the four Vcc and temperature
        /// alarm buttons, then calls set_clear_all_alarms. Setting IsChecked from code raises
        /// Checked and Unchecked but not Click, so the per-bit handlers above do not fire on these
        /// assignments.
        /// </summary>
        private void b_SetAllAlarms_Click(object sender, RoutedEventArgs e) {
        
            //RW 242
            rb_Rx1HighPowerAlarmMask.IsChecked = true;
            rb_Rx1LowPowerAlarmMask.IsChecked = true;

            rb_Rx2HighPowerAlarmMask.IsChecked = true;
            rb_Rx2LowPowerAlarmMask.IsChecked = true;

            //RW 243
            rb_Rx3HighPowerAlarmMask.IsChecked = true;
            rb_Rx3LowPowerAlarmMask.IsChecked = true;

            rb_Rx4HighPowerAlarmMask.IsChecked = true;
            rb_Rx4LowPowerAlarmMask.IsChecked = true;

            //RW 244
            rb_Tx1HighBiasAlarmMask.IsChecked = true;
            rb_Tx1LowBiasAlarmMask.IsChecked = true;

            rb_Tx2HighBiasAlarmMask.IsChecked = true;
            rb_Tx2LowBiasAlarmMask.IsChecked = true;

            //RW 245
            rb_Tx3HighBiasAlarmMask.IsChecked = true;
            rb_Tx3LowBiasAlarmMask.IsChecked = true;

            rb_Tx4HighBiasAlarmMask.IsChecked = true;
            rb_Tx4LowBiasAlarmMask.IsChecked = true;

            rb_MODVccHighAlarm.IsChecked = true;
            rb_MODVccLowAlarm.IsChecked = true;

            rb_MODTempHighAlarm.IsChecked = true;
            rb_MODTempLowAlarm.IsChecked = true;
            set_clear_all_alarms();
        
        }

        /// <summary>
        /// Unchecks the same 20 alarm controls that b_SetAllAlarms_Click checks and then calls the
        /// same helper.
        /// </summary>
        private void b_ClearAllAlarms_Click(object sender, RoutedEventArgs e) {
        
            rb_Rx1HighPowerAlarmMask.IsChecked = false;
            rb_Rx1LowPowerAlarmMask.IsChecked = false;
            rb_Rx2HighPowerAlarmMask.IsChecked = false;
            rb_Rx2LowPowerAlarmMask.IsChecked = false;

            rb_Rx3HighPowerAlarmMask.IsChecked = false;
            rb_Rx3LowPowerAlarmMask.IsChecked = false;
            rb_Rx4HighPowerAlarmMask.IsChecked = false;
            rb_Rx4LowPowerAlarmMask.IsChecked = false;

            rb_Tx1HighBiasAlarmMask.IsChecked = false;
            rb_Tx1LowBiasAlarmMask.IsChecked = false;
            rb_Tx2HighBiasAlarmMask.IsChecked = false;
            rb_Tx2LowBiasAlarmMask.IsChecked = false;

            rb_Tx3HighBiasAlarmMask.IsChecked = false;
            rb_Tx3LowBiasAlarmMask.IsChecked = false;
            rb_Tx4HighBiasAlarmMask.IsChecked = false;
            rb_Tx4LowBiasAlarmMask.IsChecked = false;

            rb_MODVccHighAlarm.IsChecked = false;
            rb_MODVccLowAlarm.IsChecked = false;
            rb_MODTempHighAlarm.IsChecked = false;
            rb_MODTempLowAlarm.IsChecked = false;
            set_clear_all_alarms();
        }

        /// <summary>
        /// Checks all 20 warning-mask controls and then lets set_clear_all_warnings write them. The
        /// assignments must come before the call because that helper reads IsChecked.Value from
        /// each control; the 20 controls here match its 20 writes one for one.
        /// </summary>
        private void b_SetAllWarningMask_Click(object sender, RoutedEventArgs e) {
        
            rb_Rx1HighPowerWarningMask.IsChecked = true;
            rb_Rx1LowPowerWarningMask.IsChecked = true;

            rb_Rx2HighPowerWarningMask.IsChecked = true;
            rb_Rx2LowPowerWarningMask.IsChecked = true;

            rb_Rx3HighPowerWarningMask.IsChecked = true;
            rb_Rx3LowPowerWarningMask.IsChecked = true;

            rb_Rx4HighPowerWarningMask.IsChecked = true;
            rb_Rx4LowPowerWarningMask.IsChecked = true;

            rb_Tx1HighBiasWarningMask.IsChecked = true;
            rb_Tx1LowBiasWarningMask.IsChecked = true;

            rb_Tx2HighBiasWarningMask.IsChecked = true;
            rb_Tx2LowBiasWarningMask.IsChecked = true;

            rb_Tx3HighBiasWarningMask.IsChecked = true;
            rb_Tx3LowBiasWarningMask.IsChecked = true;

            rb_Tx4HighBiasWarningMask.IsChecked = true;
            rb_Tx4LowBiasWarningMask.IsChecked = true;

            rb_MODVccHighWarningMask.IsChecked = true;
            rb_MODVccLowWarningMask.IsChecked = true;
            rb_MODTempHighWarningMask.IsChecked = true;
            rb_MODTempLowWarningMask.IsChecked = true;
            set_clear_all_warnings();
        }

        /// <summary>
        /// Unchecks the same 20 warning controls, so set_clear_all_warnings clears all 16 channel
        /// warning bits in 242-245 and bits 4 and 5 of 103 and 104.
        /// </summary>
        private void b_ClearAllWarningMask_Click(object sender, RoutedEventArgs e) {
        
            rb_Rx1HighPowerWarningMask.IsChecked = false;
            rb_Rx1LowPowerWarningMask.IsChecked = false;
            rb_Rx2HighPowerWarningMask.IsChecked = false;
            rb_Rx2LowPowerWarningMask.IsChecked = false;

            rb_Rx3HighPowerWarningMask.IsChecked = false;
            rb_Rx3LowPowerWarningMask.IsChecked = false;
            rb_Rx4HighPowerWarningMask.IsChecked = false;
            rb_Rx4LowPowerWarningMask.IsChecked = false;

            rb_Tx1HighBiasWarningMask.IsChecked = false;
            rb_Tx1LowBiasWarningMask.IsChecked = false;
            rb_Tx2HighBiasWarningMask.IsChecked = false;
            rb_Tx2LowBiasWarningMask.IsChecked = false;

            rb_Tx3HighBiasWarningMask.IsChecked = false;
            rb_Tx3LowBiasWarningMask.IsChecked = false;
            rb_Tx4HighBiasWarningMask.IsChecked = false;
            rb_Tx4LowBiasWarningMask.IsChecked = false;

            rb_MODVccHighWarningMask.IsChecked = false;
            rb_MODVccLowWarningMask.IsChecked = false;
            rb_MODTempHighWarningMask.IsChecked = false;
            rb_MODTempLowWarningMask.IsChecked = false;
            set_clear_all_warnings();
        }

        /// <summary>
        /// Checks the 12 fault and LOS mask controls, after which set_clear_all_channelStatus sets
        /// bits 0-3 of 0x65 and all eight bits of 0x64.
        /// </summary>
        private void b_SetAll_Click(object sender, RoutedEventArgs e) {
        
            rb_Tx1MaskFault.IsChecked = true;
            rb_Tx2MaskFault.IsChecked = true;
            rb_Tx3MaskFault.IsChecked = true;
            rb_Tx4MaskFault.IsChecked = true;

            rb_Rx1MaskLOS.IsChecked = true;
            rb_Rx2MaskLOS.IsChecked = true;
            rb_Rx3MaskLOS.IsChecked = true;
            rb_Rx4MaskLOS.IsChecked = true;

            rb_Tx1MaskLOS.IsChecked = true;
            rb_Tx2MaskLOS.IsChecked = true;
            rb_Tx3MaskLOS.IsChecked = true;
            rb_Tx4MaskLOS.IsChecked = true;

        
            set_clear_all_channelStatus();
        
        }

        /// <summary>
        /// Unchecks the same 12 controls before set_clear_all_channelStatus, clearing bits 0-3 of
        /// 0x65 and all of 0x64; bits 4-7 of 0x65 are written by neither button.
        /// </summary>
        private void b_ClearAll_Click(object sender, RoutedEventArgs e) {
        
            rb_Tx1MaskFault.IsChecked = false;
            rb_Tx2MaskFault.IsChecked = false;
            rb_Tx3MaskFault.IsChecked = false;
            rb_Tx4MaskFault.IsChecked = false;

            rb_Rx1MaskLOS.IsChecked = false;
            rb_Rx2MaskLOS.IsChecked = false;
            rb_Rx3MaskLOS.IsChecked = false;
            rb_Rx4MaskLOS.IsChecked = false;

            rb_Tx1MaskLOS.IsChecked = false;
            rb_Tx2MaskLOS.IsChecked = false;
            rb_Tx3MaskLOS.IsChecked = false;
            rb_Tx4MaskLOS.IsChecked = false;
            set_clear_all_channelStatus();
        }

        /// <summary>
        /// Squelch-disable bits share byte 240 in reverse channel order: Rx4 at bit 7 down to Rx1
        /// at bit 4, then Tx4 at bit 3 down to Tx1 at bit 0. So Rx channel n sits at bit n+3 and Tx
        /// channel n at bit n-1.
        /// </summary>
        private void rb_Rx4SquelchDisable_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(240, BITS.BIT7, rb_Rx4SquelchDisable.IsChecked.Value, 3);
            ResumeMonitor();
        }

        private void rb_Rx3SquelchDisable_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(240, BITS.BIT6, rb_Rx3SquelchDisable.IsChecked.Value, 3);
            ResumeMonitor();
        }

        private void rb_Rx2SquelchDisable_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(240, BITS.BIT5, rb_Rx2SquelchDisable.IsChecked.Value, 3);
            ResumeMonitor();
        }

        private void rb_Rx1SquelchDisable_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(240, BITS.BIT4, rb_Rx1SquelchDisable.IsChecked.Value, 3);
            ResumeMonitor();
        }

        /// <summary>
        /// Tx4 squelch disable, 240 bit 3, the top of the transmit half.
        /// </summary>
        private void rb_Tx4SquelchDisable_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(240, BITS.BIT3, rb_Tx4SquelchDisable.IsChecked.Value, 3);
            ResumeMonitor();
        }

        /// <summary>
        /// Tx3 squelch disable, 240 bit 2.
        /// </summary>
        private void rb_Tx3SquelchDisable_Click(object sender, RoutedEventArgs e) {
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(240, BITS.BIT2, rb_Tx3SquelchDisable.IsChecked.Value, 3);
            ResumeMonitor();
        }

        private void rb_Tx2SquelchDisable_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(240, BITS.BIT1, rb_Tx2SquelchDisable.IsChecked.Value, 3);
            ResumeMonitor();
        }

        private void rb_Tx1SquelchDisable_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(240, BITS.BIT0, rb_Tx1SquelchDisable.IsChecked.Value, 3);
            ResumeMonitor();
        }

        /// <summary>
        /// Receive output-disable bits use the upper nibble of 241 in the same order as squelch:
        /// Rx4 at bit 7 through Rx1 at bit 4. No handler here writes the lower nibble of 241.
        /// </summary>
        private void rb_Rx4OutputDisable_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(241, BITS.BIT7, rb_Rx4OutputDisable.IsChecked.Value, 3);
            ResumeMonitor();
        }

        private void rb_Rx3OutputDisable_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(241, BITS.BIT6, rb_Rx3OutputDisable.IsChecked.Value, 3);
            ResumeMonitor();
        }

        private void rb_Rx2OutputDisable_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(241, BITS.BIT5, rb_Rx2OutputDisable.IsChecked.Value, 3);
            ResumeMonitor();
        }

        /// <summary>
        /// Rx1 output disable, 241 bit 4.
        /// </summary>
        private void rb_Rx1OutputDisable_Click(object sender, RoutedEventArgs e) {
        
            PauseMonitor();
            msaManager.RxTxTempVccCheckBox(241, BITS.BIT4, rb_Rx1OutputDisable.IsChecked.Value, 3);
            ResumeMonitor();
        }
    }
}
