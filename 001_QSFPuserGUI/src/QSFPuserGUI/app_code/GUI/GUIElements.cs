namespace QSFPuserGUI.app_code.GUI
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using WrapperQSFPPassiveHost;


    class GUIManager
    {
        #region Constructor

        public GUIManager()
        {
            
        }
        #endregion

        #region Functions



       
        #endregion

    }

    //a ListBox that the view shows and the code fills through listBox
    public class ListBoxElement : System.Windows.Controls.UserControl
    {
        public System.Windows.Controls.ListBox listBox = new System.Windows.Controls.ListBox();

        public ListBoxElement()
        {
            Content = listBox;
        }
    }

    //a TextBox that the view shows and the code fills through textBox
    public class TextBoxElement : System.Windows.Controls.UserControl
    {
        public System.Windows.Controls.TextBox textBox = new System.Windows.Controls.TextBox();

        public TextBoxElement()
        {
            Content = textBox;
        }
    }
}
