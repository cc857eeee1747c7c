// NativeInput: called by LoginDialog (ClickControl) and defined nowhere in the tree; written from that caller.
using System.Windows.Forms;

namespace CyberLock
{
    internal static class NativeInput
    {
        // Puts the input focus on the control, as the user's click on it would.
        internal static void ClickControl(Control control)
        {
            control.Select();
            control.Focus();
        }
    }
}
