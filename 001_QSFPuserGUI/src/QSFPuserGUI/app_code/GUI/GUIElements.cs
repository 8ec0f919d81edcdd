/*
 * Holds an empty GUIManager class with a no-argument constructor and no members or behaviour.
 */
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
}
