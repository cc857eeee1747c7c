/*
 * A label that cannot take focus and turns a left double-click message into an ordinary left
 * mouse-down, so Label's own double-click handling never runs.
 */
using System.Drawing;


using System.Windows.Forms;


namespace CyberLock
{
	internal class NoCopyLabel : Label
	{
		public NoCopyLabel()
		{
			bool flag = false;
			while (!flag)
			{

				base.SetStyle(ControlStyles.Selectable, false);
				flag = true;
			}
		}

		/// <summary>
		/// The double-click message is swallowed and replaced by OnMouseDown with a click count of
		/// 2. The cursor position is converted to client coordinates.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			Point point = default(Point);
			if (m.Msg != 515)
			{
				base.WndProc(ref m);
				return;
			}
			point = base.PointToClient(Cursor.Position);
			bool flag = false;
			while (!flag)
			{
				this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 2, point.X, point.Y, 0));
				flag = true;
			}
		}

		private const int WM_LBUTTONDBLCLK = 515;
	}
}
