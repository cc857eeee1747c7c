using System.Windows.Forms;

namespace CyberLock
{
    // The part of Utilities that asks about the app's open windows (Settings, MiniPrompt).
    internal partial class Utilities
    {
        internal static bool IsCyberLockSettingsOpen()
        {
            foreach (object obj in Application.OpenForms)
            {
                if ((Form)obj is Settings)
                {
                    return true;
                }
            }
            return false;
        }

        internal static bool IsMiniPromptOpen()
        {
            foreach (object obj in Application.OpenForms)
            {
                if ((Form)obj is MiniPrompt)
                {
                    return true;
                }
            }
            return false;
        }

        internal static bool IsCyberLockSettingsOrMiniPromptOpen()
        {
            foreach (object obj in Application.OpenForms)
            {
                Form form = (Form)obj;
                if (form is Settings || form is MiniPrompt)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
