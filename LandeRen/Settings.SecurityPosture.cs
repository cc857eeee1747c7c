/*
 * Handles the security posture controls on the settings form. The help button shows a message box
 * built from localized resource strings and decoded literal pieces. A selection change stores the
 * chosen index in LocalSettings, persists it under "SecurityPosture", and saves to the cloud only
 * when backup is enabled.
 */
using System;
using System.Windows.Forms;

namespace CyberLock
{
	internal partial class Settings : Form
	{
		private void btnSecurityPostureHelp_Click(object c, EventArgs e)
		{
			// Resource lookups alternate with decoded separators, and paired NewLines split
			// paragraphs.
			MessageBox.Show(CurrentData.RM.GetString(StringResources.Decode("", 3)) + StringResources.Decode("", 4) + CurrentData.RM.GetString(StringResources.Decode("", 6)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(StringResources.Decode("", 2)) + StringResources.Decode("", 5) + CurrentData.RM.GetString(StringResources.Decode("", 7)) + StringResources.Decode("", 1) + CurrentData.RM.GetString(StringResources.Decode("", 6)) + StringResources.Decode("", 3) + CurrentData.RM.GetString(StringResources.Decode("", 6)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(StringResources.Decode("", 2)) + StringResources.Decode("", 2) + CurrentData.RM.GetString(StringResources.Decode("", 3)) + StringResources.Decode("", 3) + CurrentData.RM.GetString(StringResources.Decode("", 1)) + StringResources.Decode("", 3) + CurrentData.RM.GetString(StringResources.Decode("", 7)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(StringResources.Decode("", 6)) + StringResources.Decode("", 8) + CurrentData.RM.GetString(StringResources.Decode("", 0)) + StringResources.Decode("", 4) + CurrentData.RM.GetString(StringResources.Decode("", 7)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(StringResources.Decode("", 2)) + StringResources.Decode("", 7) + CurrentData.RM.GetString(StringResources.Decode("", 6)), CurrentData.RM.GetString(StringResources.Decode("", 7)), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		
		private void cbbSecurityPosture_SelectedIndexChanged(object c, EventArgs e)
		{
			try
			{
				// Ignores events fired before loading finishes and the -1 index meaning no
				// selection.
				if (!_FormLoaded || cbbSecurityPosture.SelectedIndex == -1)
				{
					return;
				}
				// The raw list index is stored, so reordering combo items changes what saved
				// values mean.
				LocalSettings._SecurityPosture = cbbSecurityPosture.SelectedIndex;
				VSSettings.SetIntegerItem("SecurityPosture", LocalSettings._SecurityPosture);
				if (LocalSettings._BackupSettings)
				{
					LorviTo.SaveSettingsToTheCloud();
				}
			}
			catch (Exception ex)
			{
				// Errors are logged and swallowed, so a failure after the assignment leaves memory
				// and storage out of step.
				DeveloperLog.LogError(StringResources.Decode("", 6) + ex.Message + StringResources.Decode("", 6) + ex.StackTrace);
			}
		}
	}
}
