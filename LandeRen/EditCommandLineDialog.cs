using System;
using System.Drawing;
using System.Windows.Forms;

// The dialog the Settings form opens to add or edit a command-line rule (Settings.CommandLines.cs, Settings.GridRefresh.cs);
// the first commit has no copy of it: written from its callers (command line, action, process path, parent process path).
namespace CyberLock
{
    internal class EditCommandLineDialog : Form
    {
        private readonly string _CommandLine;
        private readonly string _Action;
        private readonly string _ProcessPath;
        private readonly string _ParentProcessPath;
        private readonly TextBox txtCommandLine = new TextBox();
        private readonly ComboBox cbbAction = new ComboBox();
        private readonly Button btnSave = new Button();
        private readonly Button btnCancel = new Button();

        internal EditCommandLineDialog(string commandLine, string action, string processPath, string parentProcessPath)
        {
            _CommandLine = commandLine;
            _Action = action;
            _ProcessPath = processPath;
            _ParentProcessPath = parentProcessPath;

            Text = action;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(520, 110);

            txtCommandLine.SetBounds(10, 10, 500, 24);
            txtCommandLine.Text = commandLine;
            cbbAction.SetBounds(10, 44, 200, 24);
            cbbAction.DropDownStyle = ComboBoxStyle.DropDownList;
            //stored actions: "2" allow, "1" block (as the grid's Allow/Block menu items store them)
            cbbAction.Items.AddRange(new object[] { CurrentData.RM.GetString("v156"), CurrentData.RM.GetString("scanSettingBlocked") });
            cbbAction.SelectedIndex = action == CurrentData.RM.GetString("scanSettingBlocked") || action == "1" ? 1 : 0;
            btnSave.SetBounds(330, 76, 85, 26);
            btnSave.Text = "OK";
            btnSave.Click += btnSave_Click;
            btnCancel.SetBounds(425, 76, 85, 26);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { txtCommandLine, cbbAction, btnSave, btnCancel });
            AcceptButton = btnSave;
            CancelButton = btnCancel;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string newAction = cbbAction.SelectedIndex == 1 ? "1" : "2";
            if (string.IsNullOrWhiteSpace(txtCommandLine.Text))
            {
                return;
            }

            if (string.IsNullOrEmpty(_CommandLine))
            {
                CurrentData.UpdateCommandLine(txtCommandLine.Text, newAction, _ProcessPath, _ParentProcessPath, 0);
            }
            else
            {
                CurrentData.ReplaceCommandLine(
                    new CommandLineItem(_CommandLine, _Action, _ProcessPath, _ParentProcessPath, 0, string.Empty, string.Empty, string.Empty),
                    new CommandLineItem(txtCommandLine.Text, newAction, _ProcessPath, _ParentProcessPath, 0, string.Empty, string.Empty, string.Empty));
            }

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
