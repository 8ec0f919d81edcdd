/*
 * Builds the main window: the constructor creates the MSAManager, a 640-row MSA memory table and
 * an append-mode log before the XAML loads. The UI thread and the monitor thread held in MulThread
 * coordinate through the requestSleep and threadIsSleep flags, and PauseMonitor and ResumeMonitor
 * bracket register writes made from the UI. LED, group-box and text-box updates go through
 * Dispatcher.Invoke helpers that run small setters on the UI thread. Connecting, disconnecting and
 * writing the four-byte password are handled here too.
 */
namespace QSFPuserGUI
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows.Threading;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using QSFPuserGUI.app_code.MSA;
    using QSFPuserGUI.app_code.Connection;
    using QSFPuserGUI.app_code.GUI;
    using WrapperQSFPPassiveHost;
    using GroupBox = System.Windows.Controls.GroupBox;
    using TextBox = System.Windows.Controls.TextBox;

    public partial class MainWindow : Window 
    {

        /// <summary>
        /// All six delegate types share the object[] signature. Dispatcher.Invoke receives the
        /// array as its single argument, so each setter reads objects[0] as the control and
        /// objects[1] as the value.
        /// </summary>
        private delegate void SetChangeStatusDelegate(object[] objects);
        private delegate void SetGroupBoxDelegate(object[] objects);
        private delegate void SetMonitorTextBoxDelegate(object[] objects);
        private delegate void SetSliderValueDelegate(object[] objects);
        private delegate void SetTextBoxDelegate(object[] objects);
        private delegate void SetWarningDelegate(object[] objects);

        #region Variables

        private MSAManager msaManager;
        private DataTable msaTable;
        private StreamWriter sw;
        private SetTextBoxDelegate UpdateTextBox;
        private object[] parameters = new object[2];

        public Thread MulThread;
        /// <summary>
        /// Handshake with MulThread: PauseMonitor sets requestSleep and waits for threadIsSleep to
        /// become true, and ResumeMonitor clears both.
        /// </summary>
        public bool threadIsSleep;
        public bool requestSleep;
        /// <summary>
        /// When true, ResumeMonitor leaves the monitor asleep, so the short pauses around writes do
        /// not lift it.
        /// </summary>
        private bool isPauseMonitor;
        private bool softwarePause;
        private bool autolog;
        private bool readmonitor;
        private bool SWInterrupt;
        private bool HWInterrupt;
        private bool AOCUpdateWithMonitor;
        private bool is_mw;
        private bool initialized;
        private bool isDetectHWdone;
        private uint deviceCount;
        private int delay;
        private byte MemPage;
        private int rateSelectByte;
        private StreamReader sp;
        private StreamReader sr;
        private FileStream fPage00;
        private StreamWriter sPage00;
        private FileStream fGrid;
        private StreamWriter sGrid;
        private FileStream fMultiByte;
        private StreamWriter sMultiByte;
        #endregion

        #region Constructor

        public MainWindow()
        {
            // XAML defaults raise handlers while InitializeComponent runs: their fields come first
            msaManager = new MSAManager();
            msaTable = CreateMsaTable();
            // Opens QSFPuserGUI.log against the current working directory and appends to it rather
            // than truncating it.
            sw = new StreamWriter("QSFPuserGUI.log", true);
            UpdateTextBox = new SetTextBoxDelegate(SetText);
            InitializeComponent();
            // Becomes true only after InitializeComponent returns, so it is still false during the
            // events raised while the XAML loads.
            initialized = true;
        }
        #endregion

        #region Monitor control

        //asks the monitor thread to sleep and waits for it, keeping this window's dispatcher working so that
        //the monitor's Dispatcher.Invoke calls can finish meanwhile
        public void PauseMonitor()
        {
            requestSleep = true;
            // The loop stops early once the thread reports it is asleep, is null or has ended.
            // Otherwise 200 rounds of at least 10 ms give a wait of about 2 s, after which the
            // caller continues whether or not the thread acknowledged.
            for (int i = 0; i < 200 && !threadIsSleep && MulThread != null && MulThread.IsAlive; i++)
            {
                Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
                Thread.Sleep(10);
            }
        }

        public void ResumeMonitor()
        {
            if (!isPauseMonitor)
            {
                requestSleep = false;
                // threadIsSleep is reset as well, so the next PauseMonitor waits for a fresh
                // acknowledgement instead of returning on a stale true.
                threadIsSleep = false;
            }
        }
        #endregion

        #region Cross-thread GUI updates

        /// <summary>
        /// Blocks the calling thread until the UI thread has painted the LED: LimeGreen for true
        /// and DarkGray for false. ChangeStatusWarning uses Red instead of LimeGreen for the active
        /// state.
        /// </summary>
        private void ChangeStatus(ref Ellipse led, bool status)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, new SetChangeStatusDelegate(SetLed), new object[] { led, status ? Brushes.LimeGreen : Brushes.DarkGray });
        }

        private void ChangeStatusWarning(ref Ellipse led, bool status)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, new SetWarningDelegate(SetLed), new object[] { led, status ? Brushes.Red : Brushes.DarkGray });
        }

        private void GroupBoxStatus(GroupBox groupBox, bool status)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, new SetGroupBoxDelegate(SetEnabled), new object[] { groupBox, status });
        }

        private void SetTextBoxt(TextBox textBox, string text)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, new SetMonitorTextBoxDelegate(SetText), new object[] { textBox, text });
        }

        private void SetLed(object[] objects)
        {
            ((Ellipse)objects[0]).Fill = (Brush)objects[1];
        }

        private void SetEnabled(object[] objects)
        {
            ((UIElement)objects[0]).IsEnabled = (bool)objects[1];
        }

        private void SetText(object[] objects)
        {
            ((TextBox)objects[0]).Text = (string)objects[1];
        }
        #endregion

        #region MSA table

        //lower page 0-127, then upper pages 00, 01, 02, 03 at rows 128-255, 256-383, 384-511, 512-639
        private static DataTable CreateMsaTable()
        {
            DataTable table = new DataTable("MSA");
            foreach (string column in new string[] { "Address", "Hex", "Decimal", "ASCII", "MSA Description" })
            {
                // Columns.Add with only a name creates string columns, so the Decimal value 0 is
                // stored as the text "0".
                table.Columns.Add(column);
            }
            // Example: row 300 lies in 256-383, so its Address is 300 % 128 + 128 = 172, byte 172
            // of upper page 01.
            for (int row = 0; row < 640; row++)
            {
                table.Rows.Add(row < 128 ? row : row % 128 + 128, "00", 0, "", "");
            }
            //each line of the description file: first row, last row, description
            foreach (string line in File.ReadAllLines(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MSADescription.csv")).Skip(1))
            {
                // The limit of 3 keeps any commas inside the description in field[2]. A line with
                // fewer than three fields, a non-numeric bound or a row above 639 throws, and the
                // exception leaves the constructor.
                string[] field = line.Split(new char[] { ',' }, 3);
                // Bounds are table row indices 0-639, not on-module addresses, and both ends are
                // included: a line starting 128,135 fills rows 128 to 135.
                for (int row = int.Parse(field[0]); row <= int.Parse(field[1]); row++)
                {
                    table.Rows[row][4] = field[2];
                }
            }
            return table;
        }
        #endregion

        #region Connection and password

        /// <summary>
        /// With no connection this connects, selects the module, pings it and lists the firmware
        /// details before releasing the monitor. When already connected it pauses the monitor and
        /// disconnects without resuming, so the monitor stays asleep until the next connect.
        /// </summary>
        private void b_Initialize_Click(object sender, RoutedEventArgs e)
        {
            lb_DisplayStatus.Items.Clear();
            if (!msaManager.IsConnected())
            {
                if (!msaManager.Connect())
                {
                    lb_DisplayStatus.Items.Add("Could not connect to the device " + msaManager.MSAUsbInstance);
                    // On failure the button text, connection LED and Stop Monitoring button keep
                    // their previous state.
                    return;
                }
                msaManager.SelectModule();
                FWInfo pingInfo = new FWInfo();
                msaManager.Ping(ref pingInfo);
                lb_DisplayStatus.Items.Add("Device ID: " + pingInfo.FWDeviceID + ", FW revision: " + pingInfo.FWRev + ", built: " + pingInfo.DateAndTime);
                b_Initialize.Content = "Disconnect";
                elps_connection.Fill = Brushes.LimeGreen;
                b_StopMonitoring.IsEnabled = true;
                ResumeMonitor();
            }
            else
            {
                PauseMonitor();
                msaManager.Disconnect();
                b_Initialize.Content = "Initialize";
                elps_connection.Fill = Brushes.Red;
                b_StopMonitoring.IsEnabled = false;
            }
        }

        //writes the 4-byte password, typed as 8 hex digits, to the password entry bytes 123-126 of the lower page
        private bool SendPassword()
        {
            string password = tb_PasswordEntry.Text;
            uint value;
            // The length test plus the hex parse accept only eight hex digits. The parsed value is
            // not used further, because the bytes are taken from the text two digits at a time.
            if (password.Length != 8 || !uint.TryParse(password, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }
            bool written = true;
            PauseMonitor();
            for (int i = 0; i < 4; i++)
            {
                // Digits go most significant first: 1A2B3C4D writes 0x1A to 123, 0x2B to 124, 0x3C
                // to 125 and 0x4D to 126. The non-short-circuit &= still attempts all four writes
                // after a failure and makes the result false if any one of them failed.
                written &= msaManager.I2CWrite(123 + i, Convert.ToByte(password.Substring(2 * i, 2), 16));
            }
            ResumeMonitor();
            return written;
        }
        #endregion
    }
}
