/*
 * Dialog that edits a delay: the caller passes the current value, and reads the public delay field
 * after the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace QSFPuserGUI
{
    /// <summary>
    /// Interaction logic for DelayWindow.xaml
    /// </summary>
    public partial class DelayWindow : Window
    {
        public int delay = 0;
        public DelayWindow(int delay)
        {
            InitializeComponent();
            this.delay = delay;
            this.txt_delay.Text = delay.ToString();
        }
        /// <summary>
        /// The window closes only on a non-negative integer; otherwise it shows an error, resets
        /// both the text box and the field to 0, and stays open.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Convert.ToInt32 throws on non-numeric or out-of-range text, such as "abc" or
                // "3000000000".
                delay = Convert.ToInt32(this.txt_delay.Text);
            }
            catch (Exception)
            {
                MessageBox.Show("Invalid value. Delay must be a positive integer.", "QSFP Host", MessageBoxButton.OK, MessageBoxImage.Hand);
                this.txt_delay.Text = "0";
                delay = 0;
                return;
            }
            // For example, "-5" parses without error but is rejected here.
            if (delay < 0)
            {

                MessageBox.Show("Invalid value. Delay must be a positive integer.", "QSFP Host", MessageBoxButton.OK, MessageBoxImage.Hand);
                this.txt_delay.Text = "0";
                delay = 0;

            }
            else
            {
                this.Close();
            }
        }


    }
}
