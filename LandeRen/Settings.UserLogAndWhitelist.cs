/*
 * Handles the settings form's user-log and whitelist grids, and fills in the language and
 * registration areas when the form loads. A mouse press on either grid stores its hit test in the
 * shared _HitTestInfo field and selects the row under the cursor. On the user log, the row's
 * Activity text decides the label and enabled state of the context-menu item, and whether the menu
 * appears at all. In both grids, columns 3 and 11 act as links: they underline on hover and open
 * the path in Explorer on a left click. Deleting whitelist entries asks for confirmation, removes
 * each entry from memory, storage and firewall rules, marks them for sync, then refreshes once and
 * restores the selection and scroll position. Settings_Load runs SettingsLoad and then
 * UpdateUILanguage.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CyberLock.Properties;

namespace CyberLock
{
	internal partial class Settings : Form
	{
		/// <summary>
		/// Asks for confirmation, then clears the command-line data and redraws it. Answering No
		/// leaves everything unchanged. Any exception is written to the developer log and not
		/// thrown again.
		/// </summary>
		private void btnUserLogClearLog_Click()
		{
			try
			{
				bool flag = MessageBox.Show(CurrentData.RM.GetString("SettingsUserLogClearConfirmation"), CurrentData.RM.GetString("MsgBoxCaptionConfirm"), MessageBoxButtons.YesNo) == DialogResult.Yes;
				if (flag)
				{
					// The data is cleared before RefreshCommandLines runs, so the refresh shows
					// the emptied state.
					CurrentData.ClearCommandLine();
					this.RefreshCommandLines();
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(" btnUserLogClearLog_Click " + ex.Message + " - " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Runs for both left and right presses. Each press first resets the menu item to the
		/// enabled open-folder label, so the state chosen for the previous row never carries over.
		/// </summary>
		private void dgvUserLog_CellMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left | e.Button == MouseButtons.Right)
			{
				dgvUserLog.ClearSelection();
				// _HitTestInfo is shared with the whitelist handler, so it always holds the hit on
				// whichever grid was pressed last.
				this._HitTestInfo = dgvUserLog.HitTest(e.X, e.Y);
				CellUserLogToolStripMenuItem.Text = CurrentData.RM.GetString("MnuFolderOpenFolder");
				CellUserLogToolStripMenuItem.Enabled = true;
				// Only a cell or a row header selects a row. Other hits, such as a column header
				// or empty space, leave the selection cleared and show no menu.
				bool flag = this._HitTestInfo.Type == DataGridViewHitTestType.Cell || this._HitTestInfo.Type == DataGridViewHitTestType.RowHeader;
				if (flag)
				{
					dgvUserLog.Rows[this._HitTestInfo.RowIndex].Selected = true;
					bool flag2 = e.Button == MouseButtons.Right;
					if (flag2)
					{
						// The Activity cell chooses the menu state. If the cell is null,
						// Convert.ToString returns an empty string, which matches no branch, so no
						// menu is shown.
						string text = Convert.ToString(dgvUserLog.Rows[this._HitTestInfo.RowIndex].Cells["ColumnUserLogActivity"].Value);
						// For these activities the menu still opens, but its item is disabled and
						// carries the copy-to-clipboard label.
						bool flag3 = text.Equals("Browse") || text.Equals("Web Document") || text.Equals(CurrentData.RM.GetString("TaskManagerSuccessFulCreation")) || text.Equals(CurrentData.RM.GetString("LogSavedSettingFile"));
						if (flag3)
						{
							CellUserLogToolStripMenuItem.Enabled = false;
							CellUserLogToolStripMenuItem.Text = CurrentData.RM.GetString("MnuCopyToClipboard");
							this.mnuUserLog.Show(this.dgvUserLog, new Point(e.X, e.Y));
						}
						else
						{
							// For these activities the menu opens with the default enabled
							// open-folder item.
							bool flag4 = text.Equals("Installing") || text.Equals("Saving Installer") || text.Equals("Opening Website") || text.Equals("Quarantined") || text.Equals(CurrentData.RM.GetString("QuarantineMsgBoxCaption")) || text.Equals(CurrentData.RM.GetString("LogFilePendingCreation")) || text.Equals(CurrentData.RM.GetString("LogFilePendingCreation")) || text.Equals(CurrentData.RM.GetString("LogSuppressedSuccessMessage"));
							if (flag4)
							{
								this.mnuUserLog.Show(this.dgvUserLog, new Point(e.X, e.Y));
							}
							else
							{
								// For a restore entry, the row's process path, command line and
								// parent path are compared with every whitelist item. Only an
								// exact match on all three disables the item and labels it
								// add-to-whitelist. With no match the item stays on open-folder
								// and enabled.
								bool flag5 = text.Equals(CurrentData.RM.GetString("OptionsRestoreWinMsgBox"));
								if (flag5)
								{
									string processPath = Convert.ToString(dgvUserLog.Rows[this._HitTestInfo.RowIndex].Cells["ColumnUserLogProcessPath"].Value);
									string commandLine = Convert.ToString(dgvUserLog.Rows[this._HitTestInfo.RowIndex].Cells["ColumnUserLogCmdLine"].Value);
									string parentProcessPath = Convert.ToString(dgvUserLog.Rows[this._HitTestInfo.RowIndex].Cells["ColumnUserLogParentProcess"].Value);
									bool flag6 = Enumerable.Any<ProcessItem>(CurrentData.WhiteListedItems, (ProcessItem wp) => wp.ProcessPath == processPath && wp.CommandLine == commandLine && wp.ParentProcessPath == parentProcessPath);
									if (flag6)
									{
										CellUserLogToolStripMenuItem.Enabled = false;
										CellUserLogToolStripMenuItem.Text = CurrentData.RM.GetString("MnuFolderAddToWhitelist");
									}
									this.mnuUserLog.Show(this.dgvUserLog, new Point(e.X, e.Y));
								}
								else
								{
									// A hide entry shows the menu with a disabled copy label. An
									// Activity text that matches none of the branches shows no
									// menu on a right press.
									bool flag7 = text.Equals(CurrentData.RM.GetString("TaskManagerHide"));
									if (flag7)
									{
										CellUserLogToolStripMenuItem.Enabled = false;
										CellUserLogToolStripMenuItem.Text = CurrentData.RM.GetString("MnuCopyToClipboard");
										this.mnuUserLog.Show(this.dgvUserLog, new Point(e.X, e.Y));
									}
								}
							}
						}
					}
				}
				// Repaints after every left or right press so the new selection shows, whichever
				// branch ran.
				this.Refresh();
			}
		}

		/// <summary>
		/// Undoes the underline set by the matching MouseEnter handler. Header positions (row -1)
		/// are ignored, and a new Font is built from the grid's default font.
		/// </summary>
		private void dgvUserLog_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
		{
			bool flag = e.RowIndex == -1;
			if (!flag)
			{
				bool flag2 = e.ColumnIndex == 3 || e.ColumnIndex == 11;
				if (flag2)
				{
					dgvUserLog.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.Font = new Font(dgvUserLog.DefaultCellStyle.Font, FontStyle.Regular);
				}
			}
		}

		/// <summary>
		/// Link-like columns are chosen by position (3 and 11), not by name. Reordering the grid's
		/// columns changes which cells get this hover and click behaviour.
		/// </summary>
		private void dgvUserLog_CellMouseEnter(object sender, DataGridViewCellMouseEventArgs e)
		{
			bool flag = e.RowIndex == -1;
			if (!flag)
			{
				bool flag2 = e.ColumnIndex == 3 || e.ColumnIndex == 11;
				if (flag2)
				{
					dgvUserLog.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.Font = new Font(dgvUserLog.DefaultCellStyle.Font, FontStyle.Underline);
				}
			}
		}

		/// <summary>
		/// A left click on a data cell in column 3 or 11 opens its value in Explorer. Negative
		/// indices from header clicks and empty values are skipped.
		/// </summary>
		private void dgvUserLog_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			bool flag = e.RowIndex < 0 || e.ColumnIndex < 0;
			if (!flag)
			{
				if (e.Button == MouseButtons.Left)
				{
					bool flag2 = e.ColumnIndex == 3 || e.ColumnIndex == 11;
					if (flag2)
					{
						string text = Convert.ToString(dgvUserLog.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
						bool flag3 = !string.IsNullOrEmpty(text);
						if (flag3)
						{
							Utilities.OpenPathInWindowsExplorer(text, true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gives the grid focus on any mouse press. A failure is only logged.
		/// </summary>
		private void dgvUserLog_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				dgvUserLog.Select();
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(" CorporateFooter_Click (Base) " + ex.Message + " - " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Colours only the Activity and FilePath columns. Header positions are skipped, and a null
		/// value is treated as an empty string.
		/// </summary>
		private void dgvUserLog_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
			{
				return;
			}

			if (dgvUserLog.Columns[e.ColumnIndex].Name == "ColumnUserLogActivity")
			{
				string text = e.Value?.ToString() ?? string.Empty;
				
				// Compared with the literal text TaskManagerSuccessFulCreation, not a resource
				// lookup. An exact match is drawn blue.
				bool flag3 = text.Equals("TaskManagerSuccessFulCreation");
				if (flag3)
				{
					e.CellStyle.ForeColor = Colors.BlueColor;
				}
				else
				{
					// Any of these literal or localized texts is drawn red. Every other value
					// keeps the grid's default colour.
					bool flag4 = text.Equals("No Changes") || text.Equals("Browse") || text.Equals("Quarantined") || text.Equals("Renaming") || text.Equals(CurrentData.RM.GetString("TaskManagerQuarantined")) || text.Equals(CurrentData.RM.GetString("QuarantineMsgBoxCaption")) || text.Equals(CurrentData.RM.GetString("QuarantineMsgBoxCaption")) || text.Equals(CurrentData.RM.GetString("TaskManagerSuccessFulCreation"));
					if (flag4)
					{
						e.CellStyle.ForeColor = Colors.RedTextColor;
					}
				}
			}
			else
			{
				bool flag5 = dgvUserLog.Columns[e.ColumnIndex].Name == "FilePath";
				if (flag5)
				{
					string text2 = e.Value?.ToString() ?? string.Empty;
					
					// In FilePath, the localized success text is drawn blue, any other non-empty
					// value red, and an empty value keeps the default colour.
					if (text2.Equals(CurrentData.RM.GetString("TaskManagerSuccessFulCreation")))
					{
						e.CellStyle.ForeColor = Colors.BlueColor;
					}
					else
					{
						bool flag6 = !string.IsNullOrEmpty(text2);
						if (flag6)
						{
							e.CellStyle.ForeColor = Colors.RedTextColor;
						}
					}
				}
			}
		}

		private void dgvUserLog_SelectionChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Does nothing on an empty grid. Otherwise it calls btnDeleteSelectedUserLog_Click, which
		/// clears the whole log, not just the selected rows.
		/// </summary>
		private void btnUserLogClearAll_Click(object sender, EventArgs e)
		{
			if (dgvUserLog.Rows.Count == 0)
			{
				return;
			}
			this.btnDeleteSelectedUserLog_Click();
		}

		private void btnDeleteSelectedUserLog_Click()
		{
			try
			{
				// The && skips the dialog when there are no rows. The grid is only cleared when
				// the user answers Yes.
				bool flag = dgvUserLog.Rows.Count > 0 && MessageBox.Show(CurrentData.RM.GetString("SettingsUserLogClearConfirmation"), CurrentData.RM.GetString("MsgBoxCaptionConfirm"), MessageBoxButtons.YesNo) == DialogResult.Yes;
				if (flag)
				{
					// Hides the panel, clears the stored log, and sets _SettingsTabIndex to 1
					// before RefreshUserLog is called.
					this.pnUserLog.Visible = false;
					CurrentData.ClearUserLog();
					this._SettingsTabIndex = 1;
					this.RefreshUserLog();
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(" btnUserLogClearLog_Click " + ex.Message + " - " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Reacts to right presses only. A hit on empty space clears the selection and shows no
		/// menu. Row headers and column headers do nothing.
		/// </summary>
		private void dgvWhitelist_CellMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
			{
				return;
			}

			this._HitTestInfo = dgvWhitelist.HitTest(e.X, e.Y);
			
			if (this._HitTestInfo.Type == DataGridViewHitTestType.None)
			{
				dgvWhitelist.ClearSelection();
				return;
			}
			
			if (this._HitTestInfo.Type == DataGridViewHitTestType.Cell)
			{
				// If the pressed row is already part of the selection, a multi-row selection is
				// kept so the menu acts on all of it. Otherwise the selection becomes that single
				// row.
				if (!dgvWhitelist.SelectedRows.Contains(dgvWhitelist.Rows[this._HitTestInfo.RowIndex]))
				{
					dgvWhitelist.ClearSelection();
					dgvWhitelist.Rows[this._HitTestInfo.RowIndex].Selected = true;
				}

				this.mnuWhitelist.Show(this.dgvWhitelist, new Point(e.X, e.Y));
			}
		}

		/// <summary>
		/// Same hover reset as the user log: columns 3 and 11 go back to a regular font when the
		/// pointer leaves.
		/// </summary>
		private void dgvWhitelist_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
		{
			bool flag = e.RowIndex == -1;
			if (!flag)
			{
				bool flag2 = e.ColumnIndex == 3 || e.ColumnIndex == 11;
				if (flag2)
				{
					dgvWhitelist.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.Font = new Font(dgvWhitelist.DefaultCellStyle.Font, FontStyle.Regular);
				}
			}
		}

		/// <summary>
		/// Underlines columns 3 and 11 while the pointer is over a data cell.
		/// </summary>
		private void dgvWhitelist_CellMouseEnter(object sender, DataGridViewCellMouseEventArgs e)
		{
			bool flag = e.RowIndex == -1;
			if (!flag)
			{
				bool flag2 = e.ColumnIndex == 3 || e.ColumnIndex == 11;
				if (flag2)
				{
					dgvWhitelist.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.Font = new Font(dgvWhitelist.DefaultCellStyle.Font, FontStyle.Underline);
				}
			}
		}

		/// <summary>
		/// A left click on a non-empty cell in column 3 or 11 opens that path in Explorer. Header
		/// clicks are ignored.
		/// </summary>
		private void dgvWhitelist_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			bool flag = e.RowIndex < 0 || e.ColumnIndex < 0;
			if (!flag)
			{
				if (e.Button == MouseButtons.Left)
				{
					bool flag2 = e.ColumnIndex == 3 || e.ColumnIndex == 11;
					if (flag2)
					{
						string text = Convert.ToString(dgvWhitelist.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
						bool flag3 = !string.IsNullOrEmpty(text);
						if (flag3)
						{
							Utilities.OpenPathInWindowsExplorer(text, true);
						}
					}
				}
			}
		}

		private void btnWhitelistDeleteSelected_Click(object sender, EventArgs e)
		{
			// Despite the name, the callee runs synchronously on the UI thread.
			this.btnWhitelistDeleteSelected_ClickAsync();
		}

		private void btnWhitelistDeleteSelected_ClickAsync()
		{
			try
			{
				// With no selected rows the method returns before any dialog is shown.
				int num = this.dgvWhitelist.SelectedRows.Count;
				if (num == 0)
				{
					return;
				}
				
				// The scroll position is saved so the view can be restored after the grid is
				// reloaded.
				int firstDisplayedScrollingRowIndex = this.dgvWhitelist.FirstDisplayedScrollingRowIndex;
				int num2 = 0;

				StringBuilder stringBuilder;
				
				// After the loop, num2 holds the RowIndex of the last entry in SelectedCells. That
				// index is reselected after the refresh.
				for (int i = 0; i <= this.dgvWhitelist.SelectedCells.Count - 1; i++)
				{
					num2 = this.dgvWhitelist.SelectedCells[i].RowIndex;
				}
				
				stringBuilder = new StringBuilder();
				foreach (DataGridViewRow dataGridViewRow in this.dgvWhitelist.SelectedRows)
				{
					// Each selected row adds its command line on its own line to the confirmation
					// text.
					stringBuilder.AppendFormat("{0}{1}", dataGridViewRow.Cells["ColumnWhitelistCommandLine"].Value, Environment.NewLine);
				}
				
				string text = CurrentData.RM.GetString("WhitelistDeleteConfirmation") + Environment.NewLine + Environment.NewLine + stringBuilder.ToString();

				// Above 10 selected rows, the full list is replaced by a short message with a
				// count, for example "(12 items)".
				if (num > 10)
				{
					text = CurrentData.RM.GetString("WhitelistDeleteConfirmation") + " (" + num.ToString() + " items) - " + CurrentData.RM.GetString("WhitelistDeleteConfirmation2");
				}

				if (MessageBox.Show(text, CurrentData.RM.GetString("MsgBoxCaptionConfirm"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// _WhitelistRefreshEnabled stays false while rows are removed. It is set back
					// to true just before the single RefreshWhitelistData call.
					this._WhitelistRefreshEnabled = false;

					foreach (DataGridViewRow dataGridViewRow2 in this.dgvWhitelist.SelectedRows)
					{
						// The ProcessItem is built from the process path (read twice, into two
						// arguments), the hash and the parent path. All other constructor
						// arguments are null or zero.
						string text2 = Convert.ToString(dataGridViewRow2.Cells["ColumnWhitelistProcessPath"].Value);
						string text3 = Convert.ToString(dataGridViewRow2.Cells["ColumnWhitelistProcessPath"].Value);
						string text4 = Convert.ToString(dataGridViewRow2.Cells["ColumnWhitelistProcessHash"].Value);
						string text5 = Convert.ToString(dataGridViewRow2.Cells["ColumnWhitelistParentProcess"].Value);
						ProcessItem processItem = new ProcessItem(DateTime.Now, CurrentData._CurrentUser, null, 0, 0u, text2, text3, text4, null, null, 0L, 0u, null, text5, 0, 0, 0, 0d, 0, 0, 0, null, 0, 0, 0, 0);
						
						// For each row: remove it from the in-memory list, then from storage,
						// check the firewall rule for its path, set the local sync flag, and mark
						// a cloud sync as pending.
						CurrentData.RemoveFromWhiteListItemsByParent(processItem);
						CurrentData._whitelistStorage.RemoveProcessByParent(processItem);
						CSM.Get().CheckRemoveFirewallRule("CommandLine", processItem.ProcessPath);
						this._WhitelistSyncNeeded = true;
						CurrentData.MarkWhitelistCloudSyncPending();
					}

					this._WhitelistRefreshEnabled = true;
					this.RefreshWhitelistData();

					// Restore selection if rows exist
					if (this.dgvWhitelist.RowCount > 0)
					{
						// If num2 is still inside the reloaded grid, that row is selected.
						// Otherwise the last row is. For example, num2 = 7 with 5 rows left
						// selects row 4.
						this.dgvWhitelist.ClearSelection();
						if (num2 < this.dgvWhitelist.RowCount)
						{
							this.dgvWhitelist.Rows[num2].Selected = true;
						}
						else
						{
							this.dgvWhitelist.Rows[this.dgvWhitelist.RowCount - 1].Selected = true;
						}

						// Clamps the saved scroll index to the rows that remain. For example, 20
						// saved with 15 rows left gives 14.
						this.dgvWhitelist.FirstDisplayedScrollingRowIndex = Math.Min(firstDisplayedScrollingRowIndex, this.dgvWhitelist.RowCount - 1);
					}
					else
					{
						// When no rows remain, the clear-all handler runs and focus returns to the
						// grid.
						this.btnWhitelistClearAll_Click();
						this.dgvWhitelist.Focus();
					}
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(" btnWhitelistDeleteSelected_ClickAsync " + ex.Message + " - " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Gives the whitelist grid focus on any mouse press. A failure is only logged.
		/// </summary>
		private void dgvWhitelist_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				this.dgvWhitelist.Select();
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(" CorporateFooter_Click (Base) " + ex.Message + " - " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Only the bullet column is coloured: the localized success text is blue, any other
		/// non-empty value red, and an empty value keeps the default colour.
		/// </summary>
		private void dgvWhitelist_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
			{
				return;
			}

			if (this.dgvWhitelist.Columns[e.ColumnIndex].Name == "ColumnWhitelistBullet")
			{
				string text = e.Value?.ToString() ?? string.Empty;
				
				bool flag = text.Equals(CurrentData.RM.GetString("TaskManagerSuccessFulCreation"));
				if (flag)
				{
					e.CellStyle.ForeColor = Colors.BlueColor;
				}
				else
				{
					bool flag2 = !string.IsNullOrEmpty(text);
					if (flag2)
					{
						e.CellStyle.ForeColor = Colors.RedTextColor;
					}
				}
			}
		}

		private void Settings_Load(object sender, EventArgs e)
		{
			// Registration labels are filled in first, then the language selector.
			SettingsLoad();
			UpdateUILanguage();
		}

        /// <summary>
        /// Maps the stored culture code to the combo text and flag image. An unknown code matches
        /// no case and leaves both as they were.
        /// </summary>
        private void UpdateUILanguage()
        {
            switch (LocalSettings._UILanguage)
            {
                case "en-US":
                    cbbUILanguage.Text = "English US";
                    pbFlag.BackgroundImage = Resources.flag_en_US;
                    break;
                case "bg-BG":
                    cbbUILanguage.Text = "Български BG";
                    pbFlag.BackgroundImage = Resources.flag_bg_BG;
                    break;
                case "zh-CN":
                    cbbUILanguage.Text = "中文 CN";
                    pbFlag.BackgroundImage = Resources.flag_zh_CN;
                    break;
                case "cs-CZ":
                    cbbUILanguage.Text = "Čeština CZ";
                    pbFlag.BackgroundImage = Resources.flag_cs_CZ;
                    break;
                case "da-DK":
                    cbbUILanguage.Text = "Dansk DK";
                    pbFlag.BackgroundImage = Resources.flag_da_DK;
                    break;
                case "nl-NL":
                    cbbUILanguage.Text = "Nederlands NL";
                    pbFlag.BackgroundImage = Resources.flag_nl_NL;
                    break;
                case "et-EE":
                    cbbUILanguage.Text = "Eesti keel EE";
                    pbFlag.BackgroundImage = Resources.flag_et_EE;
                    break;
                case "fi-FI":
                    cbbUILanguage.Text = "Suomi FI";
                    pbFlag.BackgroundImage = Resources.flag_fi_FI;
                    break;
                case "fr-FR":
                    cbbUILanguage.Text = "Français FR";
                    pbFlag.BackgroundImage = Resources.flag_fr_FR;
                    break;
                case "de-DE":
                    cbbUILanguage.Text = "Deutsch DE";
                    pbFlag.BackgroundImage = Resources.flag_de_DE;
                    break;
                case "el-GR":
                    cbbUILanguage.Text = "Ελληνικά GR";
                    pbFlag.BackgroundImage = Resources.flag_el_GR;
                    break;
                case "hu-HU":
                    cbbUILanguage.Text = "Magyar HU";
                    pbFlag.BackgroundImage = Resources.flag_hu_HU;
                    break;
                case "it-IT":
                    cbbUILanguage.Text = "Italiano IT";
                    pbFlag.BackgroundImage = Resources.flag_it_IT;
                    break;
                case "ja-JP":
                    cbbUILanguage.Text = "日本語 JP";
                    pbFlag.BackgroundImage = Resources.flag_ja_JP;
                    break;
                case "lv-LV":
                    cbbUILanguage.Text = "Latviešu LV";
                    pbFlag.BackgroundImage = Resources.flag_lv_LV;
                    break;
                case "lt-LT":
                    cbbUILanguage.Text = "Lietuvių LT";
                    pbFlag.BackgroundImage = Resources.flag_lt_LT;
                    break;
                case "pl-PL":
                    cbbUILanguage.Text = "Polski PL";
                    pbFlag.BackgroundImage = Resources.flag_pl_PL;
                    break;
                case "pt-PT":
                    cbbUILanguage.Text = "Português PT";
                    pbFlag.BackgroundImage = Resources.flag_pt_PT;
                    break;
                case "pt-BR":
                    cbbUILanguage.Text = "Português BR";
                    pbFlag.BackgroundImage = Resources.flag_pt_BR;
                    break;
                case "ro-RO":
                    cbbUILanguage.Text = "Română RO";
                    pbFlag.BackgroundImage = Resources.flag_ro_RO;
                    break;
                case "ru-RU":
                    cbbUILanguage.Text = "Русский RU";
                    pbFlag.BackgroundImage = Resources.flag_ru_RU;
                    break;
                case "sk-SK":
                    cbbUILanguage.Text = "Slovenčina SK";
                    pbFlag.BackgroundImage = Resources.flag_sk_SK;
                    break;
                case "sl-SI":
                    cbbUILanguage.Text = "Slovensko SI";
                    pbFlag.BackgroundImage = Resources.flag_sl_SI;
                    break;
                case "es-ES":
                    cbbUILanguage.Text = "Español ES";
                    pbFlag.BackgroundImage = Resources.flag_es_ES;
                    break;
                case "sv-SE":
                    cbbUILanguage.Text = "Svenska SE";
                    pbFlag.BackgroundImage = Resources.flag_sv_SE;
                    break;
                case "tr-TR":
                    cbbUILanguage.Text = "Türkçe TR";
                    pbFlag.BackgroundImage = Resources.flag_tr_TR;
                    break;
                case "uk-UA":
                    cbbUILanguage.Text = "Українська UA";
                    pbFlag.BackgroundImage = Resources.flag_uk_UA;
                    break;
            }
        }

        /// <summary>
        /// Fills in the registration area from LocalSettings. The Pro branch sets the
        /// active-subscription texts; the general expired block then runs for every user and
        /// overwrites the status and info texts.
        /// </summary>
        private void SettingsLoad()
        {

            if (LocalSettings._CyberLockPro)
            {
                // TimeSpan.Days truncates toward zero, so 2.9 days left shows as 2.
                TimeSpan daysLeft = LocalSettings._RegExpires.Subtract(DateTime.Now);
                lbRegisterStatus.Text = CurrentData.RM.GetString("GetProProduct");
                lbRegisterInfo1.Text = CurrentData.RM.GetString("GetProProduct") + " " + LocalSettings._RegExpires.ToString("dd MMM yyyy") + ".";
                // On Pro, both info lines are hidden once the expiry date has passed.
                if (LocalSettings._RegExpires < DateTime.Now)
                {
                    lbRegisterInfo1.Visible = false;
                }
                lbRegisterInfo2.Text = CurrentData.RM.GetString("YouHave") + " " + daysLeft.Days.ToString() + " " + CurrentData.RM.GetString("daysLeft");
                if (LocalSettings._RegExpires < DateTime.Now)
                {
                    lbRegisterInfo2.Visible = false;
                }
                lbRegisterInfo3.Text = CurrentData.RM.GetString("EmailForReactivation");
                btnRenew.Text = CurrentData.RM.GetString("RenewSubscription") + Environment.NewLine + CurrentData.RM.GetString("WillBeAddedInAdvance");
                btnSubmit.Text = CurrentData.RM.GetString("YouHave");
            }
            else
            {
                btnRenew.Text = CurrentData.RM.GetString("GetProProduct") + Environment.NewLine + CurrentData.RM.GetString("Instantly");
                btnSubmit.Text = CurrentData.RM.GetString("CancelActivation") + Environment.NewLine + CurrentData.RM.GetString("ActivationCancelType");
            }

            // DateTime.MinValue is excluded, so a default expiry date never produces the expired
            // message.
            if (LocalSettings._RegExpires < DateTime.Now && LocalSettings._RegExpires != DateTime.MinValue)
            {
                lbRegisterStatus.Text = CurrentData.RM.GetString("YourLastRegistrationHasExpiredOn") + " " + LocalSettings._RegExpires.ToString("dd MMM yyyy") + ".";
                lbRegisterInfo1.Text = CurrentData.RM.GetString("RegistrationExpiredInfo1");
                lbRegisterInfo2.Text = CurrentData.RM.GetString("RegistrationExpiredInfo2");
                lbRegisterInfo3.Visible = false;
            }

            // Missing machine name and GUID values are generated, saved through VSSettings, then
            // read back, so the labels show the stored values.
            txtEmail.Text = LocalSettings._Email;
            txtRegCode.Text = LocalSettings._RegCode;
            if (string.IsNullOrEmpty(LocalSettings._MachineName))
            {
                VSSettings.SetStringItem("MachineName", Environment.MachineName);
                LocalSettings._MachineName = VSSettings.GetStringItem("MachineName");
            }
            lblMachineName.Text = LocalSettings._MachineName;
            if (string.IsNullOrEmpty(LocalSettings._GUID))
            {
                // The GUID comes from CSM when none is stored yet. On later loads the stored GUID
                // is used.
                VSSettings.SetStringItem("GUID", CSM.Get().GetMachineGUID());
                LocalSettings._GUID = VSSettings.GetStringItem("GUID");
            }
            
            lblGUID.Text = LocalSettings._GUID;
            //End Registration information area
            

        }
	}
}
