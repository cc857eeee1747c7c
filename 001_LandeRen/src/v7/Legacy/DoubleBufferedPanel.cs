using System.Windows.Forms;

namespace LandeRen
{
    internal class DoubleBufferedPanel : Panel
    {
        internal DoubleBufferedPanel()
        {
            DoubleBuffered = true;
        }
    }
}
