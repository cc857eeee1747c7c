using System.Windows.Forms;

namespace CyberLock
{
    internal partial class Main : Form
    {
        #region Public Objects & Variables

        #region Delegates

        internal delegate void AutoToggleDelegate(VSMode currentMode);
        internal delegate void CheckForProgramsAndFeaturesDelegate(VSMode currentMode);
        internal delegate void CloseDelegate();
        internal delegate void HideShieldProgressBarDelegate();
        internal delegate void MainOnTopDelegate();
        internal delegate void NotifyTimerElapsedDelegate();
        internal delegate void OpenMiniPromptDelegate(string miniPromptMessage);
        internal delegate void PerformDoubleMouseClickDelegate();
        internal delegate void PerformSingleMouseClickDelegate();
        internal delegate void ReactivateTimerElapsedDelegate();
        internal delegate void SetModeDelegate(VSMode currentMode);
        internal delegate void ShowShieldProgressBarDelegate();
        internal delegate void StartBlinkTimerDelegate();
        internal delegate void StopBlinkTimerDelegate();
        internal delegate void UpdateMenuItemDelegate(VSMode currentMode);
        internal delegate void UpdateUIForModeChangeDelegate(VSMode currentMode);

        private delegate void cb();

        #endregion

        #endregion

        #region Events

        private bool IsShuttingDown()
        {
            return _isClosing;
        }

        private bool IsShuttingDownForMaintenance()
        {
            return _isClosing;
        }

        private void RestoreSavedMode()
        {

            SetMode((VSMode)LocalSettings._SavedMode);
        }

        private void ApplyOpacitySetting()
        {

            Opacity = LocalSettings._Opacity / 100.0;
        }

        internal enum WM_DEVICECHANGE_WPPARAMS
        {

            DBT_CONFIGCHANGECANCELED = 25,
            DBT_CONFIGCHANGED = 24,
            DBT_CUSTOMEVENT = 32774,
            DBT_DEVICEARRIVAL = 32768,
            DBT_DEVICEQUERYREMOVE = 32769,
            DBT_DEVICEQUERYREMOVEFAILED = 32770,
            DBT_DEVICEREMOVECOMPLETE = 32772,
            DBT_DEVICEREMOVEPENDING = 32771,
            DBT_DEVICETYPESPECIFIC = 32773,
            DBT_DEVNODES_CHANGED = 7,
            DBT_QUERYCHANGECONFIG = 23,
            DBT_USERDEFINED = 65535

        }
        #endregion
    }
}
