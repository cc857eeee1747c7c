using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyberLock
{
    // Written from its caller (v7/Main.cs: OpenCaptcha, asked before exit when LocalSettings._RequireCaptcha is on):
    // a dialog that answers OK only when the shown code is typed back.
    internal class Captcha : Form
    {
        private readonly string _code = new Random().Next(10000, 99999).ToString();
        private readonly TextBox _answer = new TextBox { Location = new Point(12, 44), Width = 120 };

        internal Captcha()
        {
            Text = "Captcha";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ClientSize = new Size(240, 80);
            var code = new Label { Text = _code, Location = new Point(12, 12), AutoSize = true, Font = new Font(FontFamily.GenericMonospace, 14f, FontStyle.Bold) };
            var ok = new Button { Text = "OK", Location = new Point(144, 42) };
            ok.Click += (s, e) => { if (_answer.Text.Trim() == _code) { DialogResult = DialogResult.OK; } else { _answer.Clear(); } };
            AcceptButton = ok;
            Controls.AddRange(new Control[] { code, _answer, ok });
        }
    }
}
