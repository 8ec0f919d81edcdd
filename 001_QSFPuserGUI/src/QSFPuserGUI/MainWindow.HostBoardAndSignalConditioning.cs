/*
 * Handles the main window's hardware controls. It loads, saves and writes the MSA memory table,
 * drives host-board outputs (PWM, fan, power code, module control pins) and reads board sensors.
 * It also packs per-channel EQ, pre-emphasis and RX amplitude settings into shared register bytes.
 * Most handlers that talk to msaManager wrap their device access in PauseMonitor and
 * ResumeMonitor, and the bulk table operations also hold softwarePause true while they run.
 * msaTable is the shared in-memory image: rows 0–127 hold the lower addresses, each later block of
 * 128 rows holds addresses 128–255 of one page, and column 1 is the hex text that loads and writes
 * rely on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Threading;
using QSFPuserGUI.app_code;
using QSFPuserGUI.app_code.MSA;
using MessageBox = System.Windows.MessageBox;
using MenuItem = System.Windows.Controls.MenuItem;
using UserControl = System.Windows.Controls.UserControl;


namespace QSFPuserGUI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Page00
        /// <summary>
        /// Replaces only rows 128–255 of msaTable from a CSV in the layout
        /// b_SavePage00ToFile_Click_2 writes, then rebinds msaGrid. It reads and writes nothing on
        /// the device, although it still requires a connection.
        /// </summary>
        private void b_LoadPage00toHW_Click_1(object sender, RoutedEventArgs e)
        {
            if (!msaManager.IsConnected())
            {
                lb_DisplayStatus.Items.Clear();
                lb_DisplayStatus.Items.Add("Please Connect to the device");
                return;
            }
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = "Comma Separated Values (.csv)|*.csv";
            if (dlgOpen.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            // sp is a field, not a local, and is closed on both the error path and the normal path
            // below.
            sp = new StreamReader(dlgOpen.FileName);
            PauseMonitor();
            softwarePause = true;
            //an invalid file leaves the table as it was
            msaTable.AcceptChanges();
            // Skips the three header lines (timestamp, title, column names) that the save handler
            // writes before the data rows.
            sp.ReadLine();
            sp.ReadLine();
            sp.ReadLine();
            string[] data;
            byte intOut = 0;
            int cnt = 128;
            // Stops at end of file, where Peek returns -1, or after 128 rows. A short file
            // therefore updates only its leading addresses and leaves the remaining rows as they
            // were.
            while (sp.Peek() > 0 && cnt < 256)
            {
                data = sp.ReadLine().Split(',');
                // Column 1 holds text such as 0x3F, and Remove(0, 2) drops the 0x prefix. A row
                // with no second column, or a one-character one, yields an empty string, which the
                // parse below rejects.
                msaTable.Rows[cnt][1] = data.Length > 1 && data[1].Length > 1 ? data[1].Remove(0, 2) : "";
                // A failed row rolls msaTable back to the state committed by AcceptChanges above,
                // so rows already overwritten earlier in this loop are undone too. The monitor is
                // resumed before returning.
                if (!byte.TryParse(msaTable.Rows[cnt][1].ToString(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out intOut))
                {
                    MessageBox.Show("Invalid File format.", "Error", MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    msaTable.RejectChanges();
                    sp.Close();
                    ResumeMonitor();
                    softwarePause = false;
                    return;
                }
                // Columns 2 and 3 are derived from the parsed byte: its decimal value and the
                // character with that code. For example, 0x41 gives 65 and A.
                msaTable.Rows[cnt][2] = intOut;
                msaTable.Rows[cnt][3] = Convert.ToChar(intOut);
                cnt++;
            }
            // The grid is bound to a copy, so later edits to msaTable do not appear in it until it
            // is rebound.
            msaGrid.DataSource = msaTable.Copy();
            sp.Close();
            ResumeMonitor();
            softwarePause = false;
        }

        /// <summary>
        /// Writes rows 128–255 of msaTable to a CSV. It starts with a timestamp line, a title line
        /// and a header line, then writes one line per address: address, 0x-prefixed hex, decimal,
        /// character and description. The loaders skip exactly these three header lines.
        /// </summary>
        private void b_SavePage00ToFile_Click_2(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlgSave = new System.Windows.Forms.SaveFileDialog();
            dlgSave.DefaultExt = ".csv";
            dlgSave.Filter = "Comma Separated Values (.csv)|*.csv";
            if (dlgSave.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            // Appends .csv when the chosen name lacks it. FileMode.Create truncates an existing
            // file of that name.
            fPage00 = new FileStream(dlgSave.FileName.EndsWith(".csv") ? dlgSave.FileName : dlgSave.FileName + ".csv", FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            sPage00 = new StreamWriter(fPage00, Encoding.ASCII);
            sPage00.WriteLine(DateTime.Now);
            sPage00.WriteLine("QSFP passive host: Page00");
            sPage00.WriteLine("Address, Hex, Decimal, ASCII, MSA Description");

            string str;
            for (int cnt = 128; cnt < 256; cnt++)
            {
                str = msaTable.Rows[cnt][0].ToString() + "," + "0x" + msaTable.Rows[cnt][1].ToString() + "," + msaTable.Rows[cnt][2].ToString() + "," + msaTable.Rows[cnt][3].ToString() + "," + msaTable.Rows[cnt][4].ToString();
                // Line breaks inside a field become spaces so each address stays on one CSV line.
                // The character column itself holds a line break for bytes 0x0A and 0x0D.
                sPage00.WriteLine(str.Replace('\n', ' ').Replace('\r', ' '));
            }
            sPage00.Flush();
            sPage00.Close();
        }

        #endregion

        #region Host board
        private void b_AboutUs_Click(object sender, RoutedEventArgs e)
        {
            About abt = new About();
            abt.Show();
        }
        private void dockPanel1_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Passes a web address to Process.Start, which opens it with the system's default
            // handler.
            System.Diagnostics.Process.Start("http://www.vendor.example");

        }
        /// <summary>
        /// Each sensor reader fills a local through a ref argument, formats it, and passes the
        /// target text box and text to UpdateTextBox through the shared parameters array.
        /// Dispatcher.Invoke runs synchronously on the UI thread, so these readers can run off the
        /// UI thread, and the array is free for reuse once Invoke returns.
        /// </summary>
        private void GetTemperature()
        {
            double temp = 0;
            msaManager.Get_temperature(ref temp);
            parameters[0] = tbox_GetTemperature;
            // Temperature is shown unrounded, unlike the three supply readings below.
            parameters[1] = temp + " °C";
            Dispatcher.Invoke(DispatcherPriority.Normal, UpdateTextBox, parameters);
        }

        private void GetVCC()
        {
            double vcc = 0;
            msaManager.Get_VCC(ref vcc);
            // Rounded to three decimals; for example, 3.29871 becomes 3.299.
            vcc = Math.Round(vcc, 3);
            parameters[0] = tbox_GetVCC;
            parameters[1] = vcc.ToString();
            Dispatcher.Invoke(DispatcherPriority.Normal, UpdateTextBox, parameters);
        }

        private void GetVCCTX()
        {
            double tx = 0;
            msaManager.Get_VCCTX(ref tx);
            tx = Math.Round(tx, 3);
            parameters[0] = tbox_GetVccTX;
            parameters[1] = tx.ToString();
            Dispatcher.Invoke(DispatcherPriority.Normal, UpdateTextBox, parameters);
        }

        private void GetVCCRX()
        {
            double rx = 0;
            msaManager.Get_VCCRX(ref rx);
            rx = Math.Round(rx, 3);
            parameters[0] = tbox_GetVccRX;
            parameters[1] = rx.ToString();
            Dispatcher.Invoke(DispatcherPriority.Normal, UpdateTextBox, parameters);
        }

        private void ReadCurrentSens()
        {
            double current = 0.0;
            // Queries sense input 0 only, and the value is shown unrounded.
            msaManager.GetCurrent_sens(0, ref current);
            parameters[0] = tbox_ReadCurrentSens;
            parameters[1] = current.ToString();
            Dispatcher.Invoke(DispatcherPriority.Normal, UpdateTextBox, parameters);
        }

        /// <summary>
        /// The slider value (0–255) is shown as a percentage truncated toward zero and sent as the
        /// PWM 1 duty byte. For example, 128 gives 12800 / 255 = 50.2, shown as 50 %. A fractional
        /// slider value is truncated by the byte cast.
        /// </summary>
        private void SL_PWM1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double value = 0;
            PauseMonitor();
            value = SL_PWM1.Value;
            tbox_PWM1.Text = ((int)(value * 100 / 255)) + " %";
            msaManager.Set_PWM(1, (byte)value);
            ResumeMonitor();
        }

        /// <summary>
        /// Same conversion as SL_PWM1_ValueChanged, sent to output 2.
        /// </summary>
        private void SL_PWM2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double value = 0;
            PauseMonitor();
            value = SL_PWM2.Value;
            tbox_PWM2.Text = ((int)(value * 100 / 255)) + " %";
            msaManager.Set_PWM(2, (byte)value);
            ResumeMonitor();
        }

        /// <summary>
        /// Sends 1 when the box is checked and 0 otherwise, so a null IsChecked also counts as off.
        /// </summary>
        private void cbox_FanONOFF_Click(object sender, RoutedEventArgs e)
        {
            PauseMonitor();
            if (cbox_FanONOFF.IsChecked == true)
            {
                msaManager.SetFan_ON_OFF(1);
            }
            else
            {
                msaManager.SetFan_ON_OFF(0);
            }
            ResumeMonitor();
        }

        /// <summary>
        /// Each of the three power radios sends its own code (0, 1 or 2) to SetPower. The handlers
        /// fire only on checking, so switching radios sends one code.
        /// </summary>
        private void rbtn_315_Checked(object sender, RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.SetPower(0);
            ResumeMonitor();
        }

        private void rbtn_33_Checked(object sender, RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.SetPower(1);
            ResumeMonitor();
        }

        private void rbtn_345_Checked(object sender, RoutedEventArgs e)
        {
            PauseMonitor();
            msaManager.SetPower(2);
            ResumeMonitor();
        }

        /// <summary>
        /// AOCUpdateWithMonitor follows the checkbox, and an indeterminate state counts as false.
        /// </summary>
        private void cbox_UpdateWithMonitor_Click(object sender, RoutedEventArgs e)
        {
            if (cbox_UpdateWithMonitor.IsChecked == true)
            {
                AOCUpdateWithMonitor = true;
            }
            else
            {
                AOCUpdateWithMonitor = false;
            }
        }


        #endregion

        #region Module pins and page number
        /// <summary>
        /// The module control lines live in port 3. Bit 2 follows chk_lpmodeL directly, while bit 1
        /// (chk_resetL) and bit 0 (chk_modeselL) are inverted, so a checked box drives the bit low.
        /// Each handler reads the port, changes one bit and writes the byte back, leaving the other
        /// bits as read.
        /// </summary>
        private void chk_lpmodeL_Click(object sender, RoutedEventArgs e)
        {
            if (!msaManager.IsConnected())
            {
                return;
            }

            try
            {
                byte temp = 0;
                PauseMonitor();
                // Read-modify-write example: port 0x03 with the box checked becomes 0x07, and with
                // it unchecked it stays 0x03.
                temp = msaManager.GetPort(3);
                temp &= 0xFB;

                if ((chk_lpmodeL.IsChecked == false))
                {
                    temp &= 0xFB;
                }
                else
                {
                    temp |= 0x04;
                }

                msaManager.SetPort(3, temp);
                ResumeMonitor();

            }
            catch (Exception ex)
            {
                // On any failure the monitor is resumed before the message box, so device polling
                // is not left paused.
                ResumeMonitor();
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Checked clears bit 1 and unchecked sets it. For example, port 0x07 with the box checked
        /// becomes 0x05.
        /// </summary>
        private void chk_resetL_Click(object sender, RoutedEventArgs e)
        {
            if (!msaManager.IsConnected())
            {
                return;
            }

            try
            {
                byte temp = 0;
                PauseMonitor();
                temp = msaManager.GetPort(3);
                temp &= 0xFD;

                if ((chk_resetL.IsChecked == false))
                {
                    temp |= (0x02);
                }
                else
                {
                    temp &= (0xFD);
                }

                msaManager.SetPort(3, temp);
                ResumeMonitor();

            }
            catch (Exception ex)
            {
                // Resumes the monitor before reporting, as in the other pin handlers.
                ResumeMonitor();
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Checked clears bit 0 and unchecked sets it. For example, port 0x06 with the box
        /// unchecked becomes 0x07.
        /// </summary>
        private void chk_modeselL_Click(object sender, RoutedEventArgs e)
        {
            if (!msaManager.IsConnected())
            {
                return;
            }

            try
            {
                byte temp = 0;
                PauseMonitor();
                temp = msaManager.GetPort(3);
                temp &= 0xFE;


                if ((chk_modeselL.IsChecked == false))
                {
                    temp |= 0x01;
                }
                else
                {
                    temp &= 0xFE;
                }

                msaManager.SetPort(3, temp);
                ResumeMonitor();
            }
            catch (Exception ex)
            {
                ResumeMonitor();
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// byte.TryParse accepts decimal text from 0 to 255. Any other text keeps the previous
        /// MemPage and shows an error.
        /// </summary>
        private void btn_setPageNum_Click(object sender, RoutedEventArgs e)
        {
            byte page;
            if (byte.TryParse(tbox_pageNum.Text, out page))
            {
                MemPage = page;
            }
            else
            {
                MessageBox.Show("Error: Page Required (0 to 255)");
            }
        }
        #endregion

        #region AOC_Connection
        /// <summary>
        /// Rescans devices only when the count differs from the last scan. It then rebuilds the
        /// list with one entry per index and selects the first, which runs cb_usb_SelectionChanged
        /// for index 0.
        /// </summary>
        private void cb_usb_DropDownOpened(object sender, EventArgs e)
        {
            if (initialized)
            {
                if (deviceCount != msaManager.GetDeviceCount())
                {
                    PauseMonitor();
                    // Disable configuration menu auto detect function
                    isDetectHWdone = false;

                    // re-scan for in case physical hw has been changed since.
                    deviceCount = msaManager.GetDeviceCount();

                    // isDetectHWdone is false while the items are cleared and refilled, so
                    // selection changes raised by Clear are ignored. It is set true before
                    // SelectedIndex is assigned, so that assignment is handled.
                    cb_usb.Items.Clear();
                    for (int i = 0; i < deviceCount; i++)
                    {
                        cb_usb.Items.Add(i);
                    }

                    isDetectHWdone = true;

                    cb_usb.SelectedIndex = 0;
                    ResumeMonitor();
                }
            }
        }

        /// <summary>
        /// Points msaManager at the chosen USB instance, then reflects the result in the button
        /// text, the status colour and the stop button. When connected, it reads port 3 once and
        /// sets the three pin checkboxes with the same polarity the pin handlers write: bit 2 set
        /// shows lpmode checked, while bit 1 or bit 0 low shows as checked.
        /// </summary>
        private void cb_usb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores selection changes raised while the list is being rebuilt.
            if (isDetectHWdone == false)
            {
                return;
            }

            msaManager.MSAUsbInstance = (ushort)cb_usb.SelectedIndex;

            if (msaManager.IsConnected() == false)
            {
                b_Initialize.Content = "Initialize";
                elps_connection.Fill = Brushes.Red;

                b_StopMonitoring.IsEnabled = false;
            }
            else
            {
                b_Initialize.Content = "Disconnect";
                elps_connection.Fill = Brushes.LimeGreen;
                b_StopMonitoring.IsEnabled = true;
                try
                {
                    byte temp = 0;
                    PauseMonitor();
                    temp = msaManager.GetPort(3);
                    // Setting IsChecked raises Checked and Unchecked but not Click, so this sync
                    // does not make the pin handlers write the port back.
                    if (msaManager.IsBitSet(temp, BITS.BIT2))
                    {
                        chk_lpmodeL.IsChecked = true;
                    }
                    else
                    {
                        chk_lpmodeL.IsChecked = false;
                    }

                    if (msaManager.IsBitSet(temp, BITS.BIT1) == false)
                    {
                        chk_resetL.IsChecked = true;
                    }
                    else
                    {
                        chk_resetL.IsChecked = false;
                    }

                    if (msaManager.IsBitSet(temp, BITS.BIT0) == false)
                    {
                        chk_modeselL.IsChecked = true;
                    }
                    else
                    {
                        chk_modeselL.IsChecked = false;
                    }
                    ResumeMonitor();
                }
                catch (Exception ex)
                {
                    ResumeMonitor();
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs the same rescan as cb_usb_DropDownOpened when the window loads. It does nothing
        /// unless initialized is set and the device count differs from deviceCount.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (initialized)
            {
                if (deviceCount != msaManager.GetDeviceCount())
                {
                    PauseMonitor();
                    // Disable configuration menu auto detect function
                    isDetectHWdone = false;

                    // re-scan for in case physical hw has been changed since.
                    deviceCount = msaManager.GetDeviceCount();

                    cb_usb.Items.Clear();
                    for (int i = 0; i < deviceCount; i++)
                    {
                        cb_usb.Items.Add(i);
                    }

                    isDetectHWdone = true;

                    cb_usb.SelectedIndex = 0;
                    ResumeMonitor();
                }
            }
        }
        #endregion

        /// <summary>
        /// Opens DelayWindow modally with the current delay and keeps the value it returns.
        /// b_WriteMSAtoHW_Click sleeps for this delay after every byte it writes.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DelayWindow dw = new DelayWindow(delay);
            dw.ShowDialog();
            delay = dw.delay;
        }

        private void rb_Click(object sender, RoutedEventArgs e)
        {
            // is_mw is true whenever the dBm radio is not checked.
            if (rb_dbm.IsChecked.Value)
                is_mw = false;
            else
                is_mw = true;
        }

        /// <summary>
        /// The write happens only when the mouse button is released, not on every value change.
        /// After writing 3 to address 127, the address the bulk loops use for the page number, it
        /// reads the byte holding two channels, keeps the other channel's nibble and merges in the
        /// new value. st_equ1 and st_equ3 go to the low nibble of 234 and 235; st_equ0 and st_equ2
        /// go to the high nibble.
        /// </summary>
        private void s_equ_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Get intensity of de/emphasis
            Slider slider = sender as Slider;
            int inputdata = 0;
            int ee0_data = 0;
            int ee1_data = 0;
            int eq_value = (int)slider.Value;
            PauseMonitor();

            msaManager.I2CWrite(127, 3);

            switch (slider.Name)
            {
                //channel EQ 
                case "st_equ1":
                    // Example: register 0x57 with the slider at 9 gives 0x50 | 0x09 = 0x59. The
                    // slider value is ORed in unmasked, so the packing relies on it being 0–15.
                    ee1_data = msaManager.ReadAddress(234, 0); //Get the EQ Ch1 and 2
                    ee1_data = ee1_data & 0xf0;
                    inputdata = ee1_data | eq_value;  //Update ch1
                    msaManager.I2CWrite(234, inputdata);
                    break;
                case "st_equ0":
                    ee1_data = msaManager.ReadAddress(234, 0);
                    // Shifts the value into the high nibble: register 0x37 with the slider at 5
                    // gives 0x07 | 0x50 = 0x57.
                    eq_value = eq_value << 4;
                    ee1_data = ee1_data & 0x0f;
                    inputdata = ee1_data | eq_value;  //Update ch2
                    msaManager.I2CWrite(234, inputdata);
                    break;
                case "st_equ3":
                    // Same low-nibble merge as st_equ1, on address 235.
                    ee0_data = msaManager.ReadAddress(235, 0); //Get the EQ Ch3 and 4                        
                    ee0_data = ee0_data & 0xf0;
                    inputdata = ee0_data | eq_value; //update ch3
                    msaManager.I2CWrite(235, inputdata); //update ch3                        
                    break;
                case "st_equ2":
                    ee0_data = msaManager.ReadAddress(235, 0);
                    eq_value = eq_value << 4;
                    ee0_data = ee0_data & 0x0f;
                    inputdata = ee0_data | eq_value; //update ch4
                    msaManager.I2CWrite(235, inputdata); //update ch4
                    break;
            }

            ResumeMonitor();
        }

        /// <summary>
        /// Only updates the value labels; the device write waits for
        /// s_equ_PreviewMouseLeftButtonUp. The labels are numbered one higher than the sliders, so
        /// st_equ0 feeds tb_eq1.
        /// </summary>
        private void s_equ_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = sender as Slider;
            int eq_value = (int)slider.Value;

            switch (slider.Name)
            {
                //channel0
                case "st_equ0":
                    tb_eq1.Text = eq_value.ToString();
                    break;
                case "st_equ1":
                    tb_eq2.Text = eq_value.ToString();
                    break;
                case "st_equ2":
                    tb_eq3.Text = eq_value.ToString();
                    break;
                case "st_equ3":
                    tb_eq4.Text = eq_value.ToString();
                    break;
            }
        }

        /// <summary>
        /// Uses the same read-merge-write scheme as s_equ_PreviewMouseLeftButtonUp, for
        /// pre-emphasis on 0xEC (236) and 0xED (237) after writing 3 to 127. s_pre1 and s_pre3 take
        /// the low nibble; s_pre0 and s_pre2 take the high nibble. Unlike the EQ handler, failures
        /// here are caught and the monitor resumed.
        /// </summary>
        private void s_pre_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                Slider slider = sender as Slider;

                int inputdata = 0;
                int pre_ee0_data = 0;
                int pre_ee1_data = 0;
                int pre_value = (int)slider.Value;
                PauseMonitor();

                msaManager.I2CWrite(127, 3);

                switch (slider.Name)
                {
                    //channel Pre
                    case "s_pre1":
                        pre_ee1_data = msaManager.ReadAddress(0xec, 0);     //Get the EQ Ch1 and 2
                        pre_ee1_data = pre_ee1_data & 0xf0;
                        inputdata = pre_ee1_data | pre_value;       //update ch1
                        msaManager.I2CWrite(0xec, inputdata);
                        break;
                    case "s_pre0":
                        pre_ee1_data = msaManager.ReadAddress(0xec, 0);
                        // Example: 0xEC holding 0x2B with s_pre0 at 4 gives 0x0B | 0x40 = 0x4B.
                        pre_value = pre_value << 4;
                        pre_ee1_data = pre_ee1_data & 0x0f;
                        inputdata = pre_ee1_data | pre_value;       //update ch2
                        msaManager.I2CWrite(0xec, inputdata);
                        break;
                    case "s_pre3":
                        pre_ee0_data = msaManager.ReadAddress(0xed, 0);     //Get the EQ Ch3 and 4                        
                        pre_ee0_data = pre_ee0_data & 0xF0;                
                        inputdata = pre_ee0_data | pre_value;               //update ch3
                        msaManager.I2CWrite(0xed, inputdata);                      //update ch3                        
                        break;
                    case "s_pre2":
                        pre_ee0_data = msaManager.ReadAddress(0xed, 0);
                        pre_value = pre_value << 4;
                        pre_ee0_data = pre_ee0_data & 0x0F;                 
                        inputdata = pre_ee0_data | pre_value;               //update ch4
                        msaManager.I2CWrite(0xed, inputdata);                      //update ch4
                        break;
                }

                ResumeMonitor();
            }
            catch (Exception ex)
            {
                // Keeps the monitor running even when a read or write fails.
                ResumeMonitor();
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Mirrors slider values into labels only, offset by one like the EQ labels.
        /// </summary>
        private void s_pre_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = sender as Slider;
            int pre_value = (int)slider.Value;

            switch (slider.Name)
            {
                //channel0
                case "s_pre0":
                    tb_pre1.Text = pre_value.ToString();
                    break;
                case "s_pre1":
                    tb_pre2.Text = pre_value.ToString();
                    break;
                case "s_pre2":
                    tb_pre3.Text = pre_value.ToString();
                    break;
                case "s_pre3":
                    tb_pre4.Text = pre_value.ToString();
                    break;
            }


        }

        /// <summary>
        /// Rx_amp0 and Rx_amp1 share register 0xEE. Rx_amp0 writes the selected index (0–3) into
        /// the high nibble and keeps the low nibble. For example, 0xEE holding 0x5A with index 2
        /// gives 0x0A | 0x20 = 0x2A. Any other index, such as -1 when nothing is selected, writes
        /// nothing, though 3 has already been written to 127.
        /// </summary>
        private void Rx_amp0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int ee0_data = 0;
            int Rx_ee0_data = 0;
            PauseMonitor();
            msaManager.I2CWrite(127, 3);
            switch (Rx_amp0.SelectedIndex)
            {
                case 0:
                    ee0_data = msaManager.ReadAddress(0xee, 0); //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0x0F;                 //clear the Ch0 amp
                    int value0 = 0;
                    value0 = value0 << 4;
                    Rx_ee0_data = ee0_data | value0;            //update ch0
                    msaManager.I2CWrite(0xee, Rx_ee0_data);
                    break;
                case 1:
                    ee0_data = msaManager.ReadAddress(0xee, 0); //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0x0F;                 //clear the Ch0 amp
                    int value1 = 1;
                    value1 = value1 << 4;
                    Rx_ee0_data = ee0_data | value1;            //update ch0
                    msaManager.I2CWrite(0xee, Rx_ee0_data);
                    break;
                case 2:
                    ee0_data = msaManager.ReadAddress(0xee, 0); //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0x0F;                 //clear the Ch0 amp
                    int value2 = 2;
                    value2 = value2 << 4;
                    Rx_ee0_data = ee0_data | value2;            //update ch0
                    msaManager.I2CWrite(0xee, Rx_ee0_data);
                    break;
                case 3:
                    ee0_data = msaManager.ReadAddress(0xee, 0); //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0x0F;                 //clear the Ch0 amp
                    int value3 = 3;
                    value3 = value3 << 4;
                    Rx_ee0_data = ee0_data | value3;            //update ch0
                    msaManager.I2CWrite(0xee, Rx_ee0_data);
                    break;
            }
            ResumeMonitor();
        }

        /// <summary>
        /// Writes the index into the low nibble of 0xEE and keeps Rx_amp0's high nibble. For
        /// example, 0x2A with index 1 gives 0x20 | 0x01 = 0x21.
        /// </summary>
        private void Rx_amp1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int ee0_data = 0;
            int Rx_ee0_data = 0;
            PauseMonitor();
            msaManager.I2CWrite(127, 3);
            switch (Rx_amp1.SelectedIndex)
            {
                case 0:
                    ee0_data = msaManager.ReadAddress(0xee, 0);   //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0xf0;                 //clear the Ch1 amp
                    int value0 = 0;
                    Rx_ee0_data = ee0_data | value0;            //update ch1
                    msaManager.I2CWrite(0xee, Rx_ee0_data);
                    break;
                case 1:
                    ee0_data = msaManager.ReadAddress(0xee, 0);   //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0xf0;                 //clear the Ch1 amp
                    int value1 = 1;
                    Rx_ee0_data = ee0_data | value1;            //update ch1
                    msaManager.I2CWrite(0xee, Rx_ee0_data);
                    break;
                case 2:
                    ee0_data = msaManager.ReadAddress(0xee, 0);   //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0xf0;                 //clear the Ch1 amp
                    int value2 = 2;
                    Rx_ee0_data = ee0_data | value2;            //update ch1
                    msaManager.I2CWrite(0xee, Rx_ee0_data);
                    break;
                case 3:
                    ee0_data = msaManager.ReadAddress(0xee, 0);   //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0xf0;                 //clear the Ch1 amp
                    int value3 = 3;
                    Rx_ee0_data = ee0_data | value3;            //update ch1
                    msaManager.I2CWrite(0xee, Rx_ee0_data);
                    break;
            }

            ResumeMonitor();
        }

        /// <summary>
        /// Same as Rx_amp0_SelectionChanged but on register 0xEF; the index goes to the high
        /// nibble.
        /// </summary>
        private void Rx_amp2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int ee0_data = 0;
            int Rx_ee0_data = 0;
            PauseMonitor();
            msaManager.I2CWrite(127, 3);
            switch (Rx_amp2.SelectedIndex)
            {
                case 0:
                    ee0_data = msaManager.ReadAddress(0xef, 0);   //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0x0f;                 //clear the Ch0 amp
                    int value0 = 0;
                    value0 <<= 4;
                    Rx_ee0_data = ee0_data | value0;            //update ch0
                    msaManager.I2CWrite(0xef, Rx_ee0_data);
                    break;
                case 1:
                    ee0_data = msaManager.ReadAddress(0xef, 0);   //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0x0f;                 //clear the Ch0 amp
                    int value1 = 1;
                    value1 <<= 4;
                    Rx_ee0_data = ee0_data | value1;            //update ch0
                    msaManager.I2CWrite(0xef, Rx_ee0_data);
                    break;
                case 2:
                    ee0_data = msaManager.ReadAddress(0xef, 0);   //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0x0f;                 //clear the Ch0 amp
                    int value2 = 2;
                    value2 <<= 4;
                    Rx_ee0_data = ee0_data | value2;            //update ch0
                    msaManager.I2CWrite(0xef, Rx_ee0_data);
                    break;
                case 3:
                    ee0_data = msaManager.ReadAddress(0xef, 0);   //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0x0f;                 //clear the Ch0 amp
                    int value3 = 3;
                    value3 <<= 4;
                    Rx_ee0_data = ee0_data | value3;            //update ch0
                    msaManager.I2CWrite(0xef, Rx_ee0_data);
                    break;
            }
            ResumeMonitor();
        }

        /// <summary>
        /// Writes the low nibble of 0xEF, paired with Rx_amp2's high nibble. For example, 0x3C with
        /// index 3 gives 0x30 | 0x03 = 0x33.
        /// </summary>
        private void Rx_amp3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int ee0_data = 0;
            int Rx_ee0_data = 0;
            PauseMonitor();
            msaManager.I2CWrite(127, 3);
            switch (Rx_amp3.SelectedIndex)
            {
                case 0:
                    ee0_data = msaManager.ReadAddress(0xef, 0);   //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0xf0;                 //clear the Ch1 amp
                    int value0 = 0;
                    Rx_ee0_data = ee0_data | value0;            //update ch1
                    msaManager.I2CWrite(0xef, Rx_ee0_data);
                    break;
                case 1:
                    ee0_data = msaManager.ReadAddress(0xef, 0);   //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0xf0;                 //clear the Ch1 amp
                    int value1 = 1;
                    Rx_ee0_data = ee0_data | value1;            //update ch1
                    msaManager.I2CWrite(0xef, Rx_ee0_data);
                    break;
                case 2:
                    ee0_data = msaManager.ReadAddress(0xef, 0);   //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0xf0;                 //clear the Ch1 amp
                    int value2 = 2;
                    Rx_ee0_data = ee0_data | value2;            //update ch1
                    msaManager.I2CWrite(0xef, Rx_ee0_data);
                    break;
                case 3:
                    ee0_data = msaManager.ReadAddress(0xef, 0);   //Get the RX amp Ch0 and Ch1
                    ee0_data = ee0_data & 0xf0;                 //clear the Ch1 amp
                    int value3 = 3;
                    Rx_ee0_data = ee0_data | value3;            //update ch1
                    msaManager.I2CWrite(0xef, Rx_ee0_data);
                    break;
            }
            ResumeMonitor();
        }

        /// <summary>
        /// Reads 640 bytes in 32-byte blocks into msaTable. Blocks 0–96 come from addresses 0–127.
        /// At each multiple of 128 the next page number is written to 127, so the following four
        /// blocks come from addresses 128–255 of that page. Rows 128–255 therefore hold page 0,
        /// 256–383 page 1, and so on up to 512–639 for page 3.
        /// </summary>
        private void b_RefreshLoadSave_Click1(object sender, RoutedEventArgs e)
        {
            if (!msaManager.IsConnected())
            {
                lb_DisplayStatus.Items.Clear();
                lb_DisplayStatus.Items.Add("Please Connect to the device");
                return;
            }
            PauseMonitor();
            softwarePause = true;
            for (int i = 0; i < 640; i = i + 32) //Retrieve all the MSA data
            {
                // Page numbers follow i / 128 - 1: i = 128 writes 0, i = 256 writes 1, and i = 512
                // writes 3.
                if (i % 128 == 0 && i != 0)
                {
                    msaManager.I2CWrite(127, (byte)(i / 128 - 1));
                }
                // Maps the row to an address: i = 288 reads from 288 % 128 + 128 = 160 on page 1.
                // Only the first 32 returned values are stored.
                var data = msaManager.I2CRead((byte)(i < 128 ? i : i % 128 + 128));
                for (int j = 0; j < 32; j++)
                {
                    // Each byte fills the hex text, decimal and character columns; for example,
                    // 0x41 gives 41, 65 and A.
                    msaTable.Rows[i + j][1] = data[j].ToString("X2");
                    msaTable.Rows[i + j][2] = int.Parse(msaTable.Rows[i + j][1].ToString(), System.Globalization.NumberStyles.HexNumber);
                    msaTable.Rows[i + j][3] = (Convert.ToChar(int.Parse(msaTable.Rows[i + j][1].ToString(), System.Globalization.NumberStyles.HexNumber)));
                }
            }
            // Only msaGrid1 is rebound with the fresh copy.
            msaGrid1.DataSource = msaTable.Copy();
            ResumeMonitor();
            softwarePause = false;
        }

        // Loading Page00 from file
        private void b_LoadPage00toHW_Click_11(object sender, RoutedEventArgs e)
        {
            // Same steps as b_LoadPage00toHW_Click_1, except the result is bound to msaGrid1.
            if (!msaManager.IsConnected())
            {
                lb_DisplayStatus.Items.Clear();
                lb_DisplayStatus.Items.Add("Please Connect to the device");
                return;
            }
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = "Comma Separated Values (.csv)|*.csv";
            if (dlgOpen.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            sp = new StreamReader(dlgOpen.FileName);
            PauseMonitor();
            softwarePause = true;
            //an invalid file leaves the table as it was
            msaTable.AcceptChanges();
            sp.ReadLine();
            sp.ReadLine();
            sp.ReadLine();
            string[] data;
            byte intOut = 0;
            int cnt = 128;
            // Reads at most 128 data rows, into rows 128–255, stopping early at end of file.
            while (sp.Peek() > 0 && cnt < 256)
            {
                data = sp.ReadLine().Split(',');
                msaTable.Rows[cnt][1] = data.Length > 1 && data[1].Length > 1 ? data[1].Remove(0, 2) : "";
                if (!byte.TryParse(msaTable.Rows[cnt][1].ToString(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out intOut))
                {
                    MessageBox.Show("Invalid File format.", "Error", MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    msaTable.RejectChanges();
                    sp.Close();
                    ResumeMonitor();
                    softwarePause = false;
                    return;
                }
                msaTable.Rows[cnt][2] = intOut;
                msaTable.Rows[cnt][3] = Convert.ToChar(intOut);
                cnt++;
            }
            msaGrid1.DataSource = msaTable.Copy();
            sp.Close();
            ResumeMonitor();
            softwarePause = false;
        }

        /// <summary>
        /// Replaces all 640 rows of msaTable from a full-memory CSV: three header lines, then one
        /// line per row in address order. It needs no connection and writes nothing to the device;
        /// b_WriteMSAtoHW_Click does that.
        /// </summary>
        private void b_LoadMSA_Click1(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = "Comma Separated Values (.csv)|*.csv";
            if (dlgOpen.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            sr = new StreamReader(dlgOpen.FileName);
            string[] data;
            byte intOut = 0;
            var provider = CultureInfo.InvariantCulture;
            PauseMonitor();
            softwarePause = true;
            //an invalid file leaves the table as it was
            msaTable.AcceptChanges();
            sr.ReadLine();
            sr.ReadLine();
            sr.ReadLine();
            int incrementor = 0;
            for (int cnt = 0; cnt < 640; cnt++)
            {
                // A missing line becomes an empty string. A file with fewer than 640 data lines
                // therefore fails the parse and rolls the whole table back rather than loading
                // partially.
                data = (sr.ReadLine() ?? "").Split(',');
                msaTable.Rows[incrementor][1] = data.Length > 1 && data[1].Length > 1 ? data[1].Remove(0, 2) : "";
                if (!byte.TryParse(msaTable.Rows[incrementor][1].ToString(), System.Globalization.NumberStyles.HexNumber, provider, out intOut))
                {
                    MessageBox.Show("Invalid File format.", "Error", MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    msaTable.RejectChanges();
                    sr.Close();
                    ResumeMonitor();
                    softwarePause = false;
                    return;
                }
                // The decimal value is reparsed from the stored hex text and equals intOut.
                msaTable.Rows[incrementor][2] = int.Parse(msaTable.Rows[incrementor][1].ToString(), System.Globalization.NumberStyles.HexNumber);
                msaTable.Rows[incrementor][3] = (Convert.ToChar(int.Parse(msaTable.Rows[incrementor][1].ToString(), System.Globalization.NumberStyles.HexNumber)));
                incrementor++;
            }
            msaGrid1.DataSource = msaTable.Copy();
            sr.Close();
            ResumeMonitor();
            softwarePause = false;
        }

        /// <summary>
        /// Writes all 640 rows to the device one byte at a time, using the same address and page
        /// mapping as b_RefreshLoadSave_Click1. Row 127 is address 127 itself, so its table value
        /// is written first and then replaced by the page write made for row 128.
        /// </summary>
        private void b_WriteMSAtoHW_Click(object sender, RoutedEventArgs e)
        {
            if (!msaManager.IsConnected())
            {
                lb_DisplayStatus.Items.Clear();
                lb_DisplayStatus.Items.Add("Please Connect to the device");
                return;
            }
            PauseMonitor();
            for (int cnt = 0; cnt < 640; cnt++)
            {
                if (cnt % 128 == 0 && cnt != 0)
                {
                    msaManager.I2CWrite(127, (byte)(cnt / 128 - 1));
                }

                // Column 1's hex text is parsed to the byte written. For example, row 300 goes to
                // address 300 % 128 + 128 = 172 on page 1.
                msaManager.I2CWrite((byte)(cnt < 128 ? cnt : cnt % 128 + 128), byte.Parse(msaTable.Rows[cnt][1].ToString(), System.Globalization.NumberStyles.HexNumber));
                // Sleeps for delay (set through Button_Click) after every byte, so a full write
                // takes at least 640 times that delay.
                Thread.Sleep(delay);
            }
            ResumeMonitor();
        }
    }
}
