using System.Drawing;
using System.Windows.Forms;

namespace CyberLock
{
    // Members of Settings that its pieces call and no piece defines, written from their callers.
    internal partial class Settings : Form
    {
        // Dragging the borderless window by its top bar and buttons,
        // as Form_MouseDown/Form_MouseMove/Form_MouseUp of LeftOut/LandeRen/LandeRen__source_/LandeRen/Forms/Settings.cs.
        private void MoveControlBox(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            _Dragging = true;
            _DragOffset = new Point(e.X, e.Y);
        }

        private void MoveControlHandle()
        {
            if (!_Dragging)
                return;
            Point cursor = Cursor.Position;
            Location = new Point(cursor.X - _DragOffset.X, cursor.Y - _DragOffset.Y);
        }

        private void UpForms()
        {
            _Dragging = false;
        }

        // Called between OpenMiniPrompt and the file copy of the two backups: lets the mini prompt paint first.
        private void UpdateTextBoxWhitelist()
        {
            Application.DoEvents();
        }

        // Called when deleting the selected entries left the trusted list empty: the counter beside the button shows it.
        private void btnWhitelistClearAll_Click()
        {
            lbWhitelistCount.Text = CurrentData.WhiteListedItems.Count.ToString();
        }
    }
}
