/*
 * WPF event handlers that turn user edits to per-channel controls into writes on the module's
 * memory map through msaManager. Each handler wraps its module access between PauseMonitor and
 * ResumeMonitor. Output-disable checkboxes toggle one bit of byte 86. Rate-range combo boxes read
 * byte 87 (Rx) or 88 (Tx), change one channel's two-bit field and write the whole byte back,
 * sharing the rateSelectByte field as scratch. Application-select text boxes send the raw text to
 * RxApplicationSelect, one address per channel.
 */
using System.Windows.Controls;
using QSFPuserGUI.app_code;
using QSFPuserGUI.app_code.MSA;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;

namespace QSFPuserGUI
{
    public partial class MainWindow
    {
	#region Events
		/// <summary>
		/// Channel 4 uses BIT3 of byte 86; channels 3, 2 and 1 follow with BIT2, BIT1 and BIT0.
		/// IsChecked is a nullable bool, so .Value throws InvalidOperationException if the control
		/// is ever in the indeterminate (null) state.
		/// </summary>
		private void rb_Tx4OutputDisable_Click(object sender, System.Windows.RoutedEventArgs e)
        {
			// The pause comes before the call so the module access happens while monitoring is
			// paused.
			PauseMonitor();
			// The current checked state is passed as a bool rather than toggled, so the bit
			// follows the control's state on every click.
			msaManager.RxTxTempVccCheckBox(86, BITS.BIT3, rb_Tx4OutputDisable.IsChecked.Value);
            this.ResumeMonitor();
        }

        /// <summary>
        /// Same as the channel 4 handler, on BIT2 of byte 86.
        /// </summary>
        private void rb_Tx3OutputDisable_Click(object sender, System.Windows.RoutedEventArgs e)
        {
			PauseMonitor();
			msaManager.RxTxTempVccCheckBox(86, BITS.BIT2, rb_Tx3OutputDisable.IsChecked.Value);
            this.ResumeMonitor();
        }

        /// <summary>
        /// Same pattern, on BIT1 of byte 86.
        /// </summary>
        private void rb_Tx2OutputDisable_Click(object sender, System.Windows.RoutedEventArgs e)
        {
			PauseMonitor();
			msaManager.RxTxTempVccCheckBox(86, BITS.BIT1, rb_Tx2OutputDisable.IsChecked.Value);
            this.ResumeMonitor();
        }

        /// <summary>
        /// Same pattern, on BIT0 of byte 86.
        /// </summary>
        private void rb_Tx1OutputDisable_Click(object sender, System.Windows.RoutedEventArgs e)
        {
			PauseMonitor();
			msaManager.RxTxTempVccCheckBox(86, BITS.BIT0, rb_Tx1OutputDisable.IsChecked.Value);
			this.ResumeMonitor();
        }

        /// <summary>
        /// Read-modify-write of byte 87 that changes only BIT0 and BIT1, leaving the other three
        /// channels' fields untouched.
        /// </summary>
        private void cb_Rx1RateRange_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
			PauseMonitor();
			// The byte is re-read from the module on every change instead of reusing the cached
			// field, so the bits written back for other channels are the module's current values.
			rateSelectByte = msaManager.ReadAddress(87, 0);
			// SelectedIndex is treated as a two-bit number with BIT0 as its low bit: 0 clears
			// both, 1 sets BIT0 only, 2 sets BIT1 only, 3 sets both. Any other index, such as -1
			// when nothing is selected, matches no case, so the byte is read but never written.
			switch (cb_Rx1RateRange.SelectedIndex) { 
				case 0:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT0);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT1);
					// Each case writes the whole byte back itself, so only indexes 0 to 3 cause a
					// write.
					msaManager.I2CWrite(87, rateSelectByte);
					break;
				case 1:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT0);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT1);
                    msaManager.I2CWrite(87, rateSelectByte);
					break;
				case 2:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT0);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT1);
					msaManager.I2CWrite(87, rateSelectByte);
					break;
				case 3:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT0);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT1);
					msaManager.I2CWrite(87, rateSelectByte);
					break;
			}
			ResumeMonitor();
        }

        /// <summary>
        /// Same read-modify-write on byte 87, using BIT2 and BIT3. Example: if byte 87 reads 0x05
        /// and index 2 is chosen, clearing BIT2 gives 0x01, setting BIT3 gives 0x09, and 0x09 is
        /// written, so the BIT0 field is kept.
        /// </summary>
        private void cb_Rx2RateRange_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
			PauseMonitor();
			rateSelectByte = msaManager.ReadAddress(87, 0);
			switch (cb_Rx2RateRange.SelectedIndex)
			{
				case 0:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT2);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT3);
					msaManager.I2CWrite(87, rateSelectByte);
					break;
				case 1:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT2);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT3);
					msaManager.I2CWrite(87, rateSelectByte);
					break;
				case 2:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT2);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT3);
					msaManager.I2CWrite(87, rateSelectByte);
					break;
				case 3:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT2);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT3);
					msaManager.I2CWrite(87, rateSelectByte);
					break;
			}
			ResumeMonitor();
        }

        /// <summary>
        /// Channel 4 uses the top field of byte 87, BIT6 and BIT7, with the same index-to-bits
        /// mapping.
        /// </summary>
        private void cb_Rx4RateRange_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
			PauseMonitor();
			rateSelectByte = msaManager.ReadAddress(87, 0);
			switch (cb_Rx4RateRange.SelectedIndex)
			{
				case 0:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT6);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT7);
					msaManager.I2CWrite(87, rateSelectByte);
					break;
				case 1:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT6);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT7);
					msaManager.I2CWrite(87, rateSelectByte);
					break;
				case 2:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT6);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT7);
					msaManager.I2CWrite(87, rateSelectByte);
					break;
				case 3:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT6);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT7);
					msaManager.I2CWrite(87, rateSelectByte);
					break;
			}
			ResumeMonitor();
        }

        /// <summary>
        /// Channel 3 uses BIT4 and BIT5 of byte 87.
        /// </summary>
        private void cb_Rx3RateRange_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
			PauseMonitor();
			rateSelectByte = msaManager.ReadAddress(87, 0);
			switch (cb_Rx3RateRange.SelectedIndex)
			{
				case 0:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT4);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT5);
					msaManager.I2CWrite(87, rateSelectByte);
					break;
				case 1:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT4);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT5);
					msaManager.I2CWrite(87, rateSelectByte);
					break;
				case 2:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT4);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT5);
					msaManager.I2CWrite(87, rateSelectByte);
					break;
				case 3:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT4);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT5);
					msaManager.I2CWrite(87, rateSelectByte);
					break;
			}
			ResumeMonitor();
        }

        /// <summary>
        /// Tx rate selection mirrors the Rx layout on byte 88: channel 4 uses BIT6 and BIT7, down
        /// to channel 1 on BIT0 and BIT1.
        /// </summary>
        private void cb_Tx4RateRange_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
			PauseMonitor();
			// rateSelectByte is shared with the Rx handlers. It is safe to reuse only because each
			// handler reloads it before modifying it.
			rateSelectByte = msaManager.ReadAddress(88, 0);
			switch (cb_Tx4RateRange.SelectedIndex)
			{
				case 0:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT6);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT7);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
				case 1:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT6);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT7);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
				case 2:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT6);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT7);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
				case 3:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT6);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT7);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
			}
			ResumeMonitor();
        }

        /// <summary>
        /// Channel 3 uses BIT4 and BIT5 of byte 88.
        /// </summary>
        private void cb_Tx3RateRange_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
			PauseMonitor();
			rateSelectByte = msaManager.ReadAddress(88, 0);
			switch (cb_Tx3RateRange.SelectedIndex)
			{
				case 0:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT4);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT5);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
				case 1:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT4);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT5);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
				case 2:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT4);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT5);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
				case 3:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT4);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT5);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
			}
			ResumeMonitor();
        }

        /// <summary>
        /// Channel 2 uses BIT2 and BIT3 of byte 88.
        /// </summary>
        private void cb_Tx2RateRange_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
			PauseMonitor();
			rateSelectByte = msaManager.ReadAddress(88, 0);
			switch (cb_Tx2RateRange.SelectedIndex)
			{
				case 0:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT2);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT3);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
				case 1:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT2);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT3);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
				case 2:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT2);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT3);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
				case 3:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT2);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT3);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
			}
			ResumeMonitor();
        }

        /// <summary>
        /// Channel 1 uses BIT0 and BIT1 of byte 88. An index outside 0 to 3 leaves the module
        /// unchanged.
        /// </summary>
        private void cb_Tx1RateRange_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
			PauseMonitor();
			rateSelectByte = msaManager.ReadAddress(88, 0);
			switch (cb_Tx1RateRange.SelectedIndex) { 
				case 0:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT0);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT1);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
				case 1:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT0);
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT1);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
				case 2:
					msaManager.ClearBit(ref rateSelectByte, BITS.BIT0);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT1);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
				case 3:
					msaManager.SetBit(ref rateSelectByte, BITS.BIT0);
					msaManager.SetBit(ref rateSelectByte, BITS.BIT1);
					msaManager.I2CWrite(88, rateSelectByte);
					break;
			}

			ResumeMonitor();
        }

        /// <summary>
        /// TextChanged fires on every edit, including each keystroke and any change made in code.
        /// Every partial or empty entry is therefore passed on as typed, and RxApplicationSelect
        /// alone decides what to do with it.
        /// </summary>
        private void tb_Rx4ApplicationTableSelect_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
			// The text is captured before pausing. The value written is the box's content when the
			// event fired.
			string userValue = tb_Rx4ApplicationTableSelect.Text;
			PauseMonitor();
			// Rx channels map to descending addresses: Rx4 uses 89, Rx3 90, Rx2 91 and Rx1 92.
			msaManager.RxApplicationSelect(89, userValue);
			ResumeMonitor();
        }

        private void tb_Rx3ApplicationTableSelect_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
			string userValue = tb_Rx3ApplicationTableSelect.Text;
			PauseMonitor();
			// Address 90 belongs to Rx3.
			msaManager.RxApplicationSelect(90, userValue);
			ResumeMonitor();
        }

        private void tb_Rx2ApplicationTableSelect_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
			string userValue = tb_Rx2ApplicationTableSelect.Text;
			PauseMonitor();
			// Address 91 belongs to Rx2.
			msaManager.RxApplicationSelect(91, userValue);
			ResumeMonitor();
        }

        private void tb_Rx1ApplicationTableSelect_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
			string userValue = tb_Rx1ApplicationTableSelect.Text;
			PauseMonitor();
			// Address 92 belongs to Rx1, the last of the Rx addresses.
			msaManager.RxApplicationSelect(92, userValue);
			ResumeMonitor();
        }

        /// <summary>
        /// Tx channels use addresses 94 to 97 (Tx4 to Tx1), and address 93 is not used by these
        /// handlers. They call the same RxApplicationSelect method as the Rx boxes, with only the
        /// address differing.
        /// </summary>
        private void tb_Tx4ApplicationTableSelect_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
			string userValue = tb_Tx4ApplicationTableSelect.Text;
			PauseMonitor();
			msaManager.RxApplicationSelect(94, userValue);
			ResumeMonitor();
        }

        private void tb_Tx3ApplicationTableSelect_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
			string userValue = tb_Tx3ApplicationTableSelect.Text;
			PauseMonitor();
			// Address 95 belongs to Tx3.
			msaManager.RxApplicationSelect(95, userValue);
			ResumeMonitor();
        }

        private void tb_Tx2ApplicationTableSelect_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
			string userValue = tb_Tx2ApplicationTableSelect.Text;
			PauseMonitor();
			// Address 96 belongs to Tx2.
			msaManager.RxApplicationSelect(96, userValue);
			ResumeMonitor();
        }

        private void tb_Tx1ApplicationTableSelect_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
			string userValue = tb_Tx1ApplicationTableSelect.Text;
			PauseMonitor();
			// Address 97 belongs to Tx1, the last of the application-select addresses.
			msaManager.RxApplicationSelect(97, userValue);
			ResumeMonitor();
        }

		#endregion

    }
}
