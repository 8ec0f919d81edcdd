namespace QSFPuserGUI.app_code
{
}
