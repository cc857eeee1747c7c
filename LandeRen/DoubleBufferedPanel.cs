/*
 * A Panel with double buffering switched on to reduce flicker.
 */
using System.Windows.Forms;

namespace CyberLock
{
    internal class DoubleBufferedPanel : Panel
    {
        internal DoubleBufferedPanel()
        {
            DoubleBuffered = true;
        }
    }
}
