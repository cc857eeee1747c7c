using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CyberLock
{
    // The on/off toggle of the settings pages: a CheckBox drawn as a rounded track with a sliding knob.
    internal class RJToggleButton : CheckBox
    {
        internal Color OnBackColor { get; set; } = Color.MediumSlateBlue;
        internal Color OnToggleColor { get; set; } = Color.WhiteSmoke;
        internal Color OffBackColor { get; set; } = Color.Gray;
        internal Color OffToggleColor { get; set; } = Color.Gainsboro;

        public RJToggleButton()
        {
            MinimumSize = new Size(45, 22);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            int toggleSize = Height - 5;
            Graphics g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(Parent?.BackColor ?? BackColor);
            using (GraphicsPath track = new GraphicsPath())
            using (SolidBrush trackBrush = new SolidBrush(Checked ? OnBackColor : OffBackColor))
            using (SolidBrush knobBrush = new SolidBrush(Checked ? OnToggleColor : OffToggleColor))
            {
                int arc = Height - 1;
                track.AddArc(0, 0, arc, arc, 90, 180);
                track.AddArc(Width - arc - 1, 0, arc, arc, 270, 180);
                track.CloseFigure();
                g.FillPath(trackBrush, track);
                int x = Checked ? Width - Height + 1 : 2;
                g.FillEllipse(knobBrush, new Rectangle(x, 2, toggleSize, toggleSize));
            }
        }
    }
}
