/*
 * Two click handlers for the form: one joins strings from RM.GetString into a credits text shown
 * in a message box, the other opens the license page through Process.Start.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;
using static CyberLock.CurrentData;
using static CyberLock.LocalSettings;
using CyberLock.Properties;

namespace CyberLock
{
	internal partial class Settings : Form
	{
		private void btnCredits_Click(object sender, EventArgs e)
		{
			// Double Environment.NewLine pairs leave a blank line between groups, and single ones
			// split each group's first line from its second.
			string message =
				RM.GetString("") + "" + RM.GetString("")
				+ Environment.NewLine + Environment.NewLine
				+ RM.GetString("") + Environment.NewLine
				+ RM.GetString("") + "" + RM.GetString("") + "" + RM.GetString("")
				+ Environment.NewLine + Environment.NewLine
				+ RM.GetString("") + Environment.NewLine
				+ RM.GetString("") + "" + RM.GetString("")
				+ Environment.NewLine + Environment.NewLine
				+ "" + RM.GetString("") + Environment.NewLine
				+ "" + RM.GetString("") + ""
				+ Environment.NewLine + Environment.NewLine
				+ RM.GetString("") + Environment.NewLine
				+ RM.GetString("") + "" + RM.GetString("") + "" + RM.GetString("")
				+ Environment.NewLine + Environment.NewLine
				+ "" + RM.GetString("") + Environment.NewLine
				+ "" + RM.GetString("") + ""
				+ Environment.NewLine + Environment.NewLine
				+ RM.GetString("") + Environment.NewLine
				+ RM.GetString("");
			// The box is modal, so the handler waits until OK is pressed.
			MessageBox.Show(message, RM.GetString(""), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}



		private void linkLblGPL_LinkClicked(object sender, EventArgs e)
		{
			// No exception from Process.Start is caught here, so a launch failure leaves this
			// handler.
			Process.Start("http://www.gnu.org/licenses/gpl-2.0.html");
		}
	}
}
