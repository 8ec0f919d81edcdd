/*
 * Builds the main window, starts a background thread that runs its Monitor method, then shows the
 * window; an exception during startup is reported and shuts the application down.
 */
using System.Windows;

namespace QSFPuserGUI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                MainWindow mw = new MainWindow();
                // The thread is started before Show, so Monitor may already run while the window
                // is still appearing.
                mw.MulThread = new System.Threading.Thread(delegate()
                {
                    mw.threadIsSleep = false;
                    mw.requestSleep = true;
                    mw.Monitor();
                });
                mw.MulThread.Start();
                mw.Show();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                Shutdown();
            }
        }
    }
}
