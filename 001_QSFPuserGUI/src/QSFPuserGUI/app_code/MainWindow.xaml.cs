namespace QSFPuserGUI
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using QSFPuserGUI.app_code.MSA;
    using QSFPuserGUI.app_code.Connection;
    using QSFPuserGUI.app_code.GUI;

    public partial class MainWindow : Window 
    {

        private delegate void SetChangeStatusDelegate(object[] objects);
        private delegate void SetGroupBoxDelegate(object[] objects);
        private delegate void SetMonitorTextBoxDelegate(object[] objects);
        private delegate void SetSliderValueDelegate(object[] objects);
        private delegate void SetTextBoxDelegate(object[] objects);
        private delegate void SetWarningDelegate(object[] objects);
    }
}
