/*
 * Shows an About dialog whose buttons close it or open a release-notes document stored beside the
 * executable, and whose hyperlinks open their targets through the shell.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Diagnostics;
using System.Windows.Documents;

namespace QSFPuserGUI
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        Hyperlink mylink;
        public About()
        {
            InitializeComponent();
        }

        private void b_OkAbout_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Btn_ReleaseNote_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                 // The document is looked up in the running executable's folder, so it must be
                 // deployed alongside it; Process.Start hands it to the program associated with
                 // .docx files.
                 string thisExePath =System.Windows.Forms.Application.StartupPath;
                 Process.Start(thisExePath + "\\Full MSA QSFP+ LoopBack v0.2-e Software Release Notes.docx");
            }
            catch (Exception ex)
            {
                // A missing file or an absent .docx handler is reported here in a message box, and
                // the dialog stays open.
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void RequestNavigateHandler(object sender, RequestNavigateEventArgs e)
        {
            // Opens the link's address with the system's default handler for that kind of URI.
            Process.Start(e.Uri.ToString());
        }
        private void image1_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
