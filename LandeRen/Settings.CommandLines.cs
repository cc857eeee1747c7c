/*
 * Right-click and button handlers for the quarantine and command-line grids of the settings form,
 * each acting on the rows the user picked. The command-line right-click handler records its hit
 * test in the shared _HitTestInfo field and sets which context-menu items are visible. Block and
 * allow work out each row's new state and write it through CurrentData. Delete works the same way.
 * Each of them clears _CommandLinesRefreshEnabled around its batch of store updates, then rebuilds
 * the grid once with RefreshCommandLines. Quarantine deletion removes the files on disk and their
 * log entries, then reloads and re-sorts the quarantine grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace CyberLock
{
	internal partial class Settings : Form
	{
		/// <summary>
		/// Acts on the quarantine row at _HitTestInfo.RowIndex, so that field must already hold a
		/// cell hit when the menu item fires.
		/// </summary>
		private void DeleteQuarantineItem_Click(object sender, EventArgs e)
		{
			try
			{
				string fileName = Convert.ToString(dgvQuarantine.Rows[_HitTestInfo.RowIndex].Cells["ID"].Value);
				string FileName = Convert.ToString(dgvQuarantine.Rows[_HitTestInfo.RowIndex].Cells["itemPathRow"].Value);
				string StartInfo = Convert.ToString(dgvQuarantine.Rows[_HitTestInfo.RowIndex].Cells["hashRow"].Value);
				// The ID cell names the stored file: an ID of "42" maps to QuarantinePath +
				// "42.quarantine".
				string text = $"{CurrentData.QuarantinePath}{fileName}.quarantine";
				if (MessageBox.Show(CurrentData.RM.GetString("hashRow") + Convert.ToString(Environment.NewLine) + Environment.NewLine + FileName, CurrentData.RM.GetString("quarantineTitle"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// A missing file is skipped rather than treated as an error, so the log entry
					// is still removed.
					if (File.Exists(text))
					{
						File.Delete(text);
					}
					// Only the ID, path and hash carry row data; every other ProcessItem argument
					// is zero, null or a label, so the log removal must go by those three values.
					CurrentData.RemoveFromQuarantineLog(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, "quarantineTitle", 0, 0u, fileName, FileName, StartInfo, null, null, 0L, 0u, null, null, 0, 0, 0, 0d, 0, 0, 0, null, 0, 0, 0, 0));
					RefreshQuarantineGrid();
					dgvQuarantine.Sort(dgvQuarantine.Columns["QuarantineDateIsolated"], ListSortDirection.Descending);
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("Clear all error: " + ex.Message + Convert.ToString(Environment.NewLine) + ex.StackTrace);
			}
		}

		/// <summary>
		/// Confirms with the user, deletes every file directly inside the quarantine folder, then
		/// empties the quarantine log.
		/// </summary>
		private void ClearAllQuarantine_Click(object sender, EventArgs e)
		{
			try
			{
				if (MessageBox.Show(CurrentData.RM.GetString("v251"), CurrentData.RM.GetString("v251"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					if (Directory.Exists(CurrentData.QuarantinePath))
					{
						string[] files = Directory.GetFiles(CurrentData.QuarantinePath);
						int num = 0;
						// Walks indices 0 through Length - 1; with no files num3 is -1 and the
						// loop breaks at once.
						while (true)
						{
							int num2 = num;
							int num3 = files.Length - 1;
							if (num2 <= num3)
							{
								// A file that cannot be deleted throws; the catch below logs it
								// and the log is left uncleared.
								File.Delete(files[num]);
								num++;
								continue;
							}
							break;
						}
					}
					CurrentData.ClearQuarantineLog();
					RefreshQuarantineGrid();
					dgvQuarantine.Sort(dgvQuarantine.Columns["virusNameRow"], ListSortDirection.Descending);
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("Clear all error: " + ex.Message + Convert.ToString(Environment.NewLine) + ex.StackTrace);
			}
		}

		/// <summary>
		/// Does nothing when the grid is empty, so the prompt in ClearQuarantine never appears for
		/// an empty list.
		/// </summary>
		private void ClearQuarantineButton_Click(object sender, EventArgs e)
		{
			if (dgvQuarantine.Rows.Count != 0)
			{
				ClearQuarantine();
			}
		}

		private void ClearQuarantine()
		{
			try
			{
				// GetFiles runs before the Directory.Exists check below; if the folder is absent
				// it throws and the catch logs it. Because of the short-circuit &&, the prompt
				// only shows when the folder holds at least one file.
				if (Directory.GetFiles(CurrentData.QuarantinePath).Length != 0 && MessageBox.Show(CurrentData.RM.GetString("v156"), CurrentData.RM.GetString("v246"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// The quarantine panel is hidden before any file is deleted and is not shown
					// again here.
					pnQuarantine.Visible = false;
					if (Directory.Exists(CurrentData.QuarantinePath))
					{
						string[] files = Directory.GetFiles(CurrentData.QuarantinePath);
						int num = 0;
						while (true)
						{
							int num2 = num;
							int num3 = files.Length - 1;
							if (num2 <= num3)
							{
								File.Delete(files[num]);
								num++;
								continue;
							}
							break;
						}
					}
					CurrentData.ClearQuarantineLog();
					RefreshQuarantineGrid();
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("Clear all error: " + ex.Message + Convert.ToString(Environment.NewLine) + ex.StackTrace);
			}
		}

		private void CommandLinesGrid_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// Stored in the shared field so that later menu-item handlers know which row was
				// right-clicked.
				_HitTestInfo = dgvCommandLines.HitTest(e.X, e.Y);
				// A click on empty grid space offers only Add, plus Delete All when the grid has
				// any rows.
				if (_HitTestInfo.Type == DataGridViewHitTestType.None)
				{
					dgvCommandLines.ClearSelection();
					CellAllowCommandLineToolStripMenuItem.Visible = false;
					CellBlockCommandLineToolStripMenuItem.Visible = false;
					mnuCommandLineCellToolStripSeparator.Visible = false;
					CellAddCommandLineToolStripMenuItem.Visible = true;
					CellEditCommandLineToolStripMenuItem.Visible = false;
					CellDeleteCommandLineToolStripMenuItem.Visible = false;
					if (dgvCommandLines.RowCount > 0)
					{
						CellDeleteAllCommandLineToolStripMenuItem.Visible = true;
					}
					else
					{
						CellDeleteAllCommandLineToolStripMenuItem.Visible = false;
					}
					mnuCommandLine.Show(dgvCommandLines, new Point(e.X, e.Y));
					return;
				}
				// Hits such as a column header match neither branch, so no menu is shown for them.
				if (_HitTestInfo.Type == DataGridViewHitTestType.Cell)
				{
					// Right-clicking a row outside the current selection replaces the selection.
					// Right-clicking inside it keeps a multi-row selection intact.
					if (!dgvCommandLines.SelectedRows.Contains(dgvCommandLines.Rows[_HitTestInfo.RowIndex]))
					{
						dgvCommandLines.ClearSelection();
					}
					dgvCommandLines.Rows[_HitTestInfo.RowIndex].Selected = true;
					// Edit is hidden for several rows because the edit dialog works on only one
					// row.
					if (dgvCommandLines.SelectedRows.Count > 1)
					{
						CellAllowCommandLineToolStripMenuItem.Visible = true;
						CellBlockCommandLineToolStripMenuItem.Visible = true;
						mnuCommandLineCellToolStripSeparator.Visible = true;
						CellAddCommandLineToolStripMenuItem.Visible = true;
						CellEditCommandLineToolStripMenuItem.Visible = false;
						CellDeleteCommandLineToolStripMenuItem.Visible = true;
						CellDeleteAllCommandLineToolStripMenuItem.Visible = true;
						mnuCommandLine.Show(dgvCommandLines, new Point(e.X, e.Y));
						return;
					}
					if (dgvCommandLines.Rows[_HitTestInfo.RowIndex].Cells[1].Value != null && Convert.ToString(dgvCommandLines.Rows[_HitTestInfo.RowIndex].Cells[1].Value) != null)
					{
						// Only the opposite action is offered: a row labelled with the v156 text
						// offers Block, and one labelled scanSettingBlocked offers Allow. For any
						// other label, these three items keep the visibility left from the
						// previous menu.
						if (Convert.ToString(dgvCommandLines.Rows[_HitTestInfo.RowIndex].Cells[0].Value).Equals(CurrentData.RM.GetString("v156")))
						{
							CellAllowCommandLineToolStripMenuItem.Visible = false;
							CellBlockCommandLineToolStripMenuItem.Visible = true;
							mnuCommandLineCellToolStripSeparator.Visible = true;
						}
						else if (Convert.ToString(dgvCommandLines.Rows[_HitTestInfo.RowIndex].Cells[0].Value).Equals(CurrentData.RM.GetString("scanSettingBlocked")))
						{
							CellAllowCommandLineToolStripMenuItem.Visible = true;
							CellBlockCommandLineToolStripMenuItem.Visible = false;
							mnuCommandLineCellToolStripSeparator.Visible = true;
						}
					}
					CellAddCommandLineToolStripMenuItem.Visible = true;
					CellEditCommandLineToolStripMenuItem.Visible = true;
					CellDeleteCommandLineToolStripMenuItem.Visible = true;
					CellDeleteAllCommandLineToolStripMenuItem.Visible = true;
					mnuCommandLine.Show(dgvCommandLines, new Point(e.X, e.Y));
				}
			}
		}

		private void CommandLinesGrid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// A row or column index of -1 means a header was double-clicked, which is ignored.
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
			{
				// The dialog takes the cells in the order 1, 0, 2, 3, not in column order.
				using (EditCommandLineDialog editCommandLineDialog = new EditCommandLineDialog(Convert.ToString(dgvCommandLines.Rows[e.RowIndex].Cells[1].Value), Convert.ToString(dgvCommandLines.Rows[e.RowIndex].Cells[0].Value), Convert.ToString(dgvCommandLines.Rows[e.RowIndex].Cells[2].Value), Convert.ToString(dgvCommandLines.Rows[e.RowIndex].Cells[3].Value)))
				{
					editCommandLineDialog.ShowDialog();
				}
				// The grid is reloaded after the dialog closes whatever result it returned, so
				// saved edits appear.
				RefreshCommandLines();
			}
		}

		private void CommandLinePanel_MouseClick(object sender, MouseEventArgs e)
		{
			try
			{
				dgvCommandLines.Select();
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("commandLineDataGridPanel_Click error: " + ex.Message + Convert.ToString(Environment.NewLine) + ex.StackTrace);
			}
		}

		private void CommandLinesGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// The first test already ensures ColumnIndex >= 0, so the column-name test does not
			// narrow it. Every cell in a row whose isBlockedRow value is "1" is painted red.
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && ((string.Equals(dgvCommandLines.Columns[e.ColumnIndex].Name, "commandActionRow", StringComparison.OrdinalIgnoreCase) || e.ColumnIndex >= 0) && Convert.ToString(dgvCommandLines.Rows[e.RowIndex].Cells["isBlockedRow"].Value).Equals("1")))
			{
				e.CellStyle.ForeColor = Colors.RedTextColor;
			}
		}

		private void ResizeAltFillCommandLineColumns()
		{
			try
			{
				if (!(dgvCommandLines.Rows == null))
				{
					// When maximized, column 1 takes the width that columns 0, 2 and 3 leave free,
					// and only while the four together are narrower than the grid. When not
					// maximized, only column 0 is subtracted.
					if (LocalSettings._MaximizeSettings)
					{
						if (dgvCommandLines.Columns[0].Width + dgvCommandLines.Columns[1].Width + dgvCommandLines.Columns[2].Width + dgvCommandLines.Columns[3].Width < dgvCommandLines.Width)
						{
							// If the visible rows need at least the grid's height, a vertical
							// scrollbar is assumed and its width is also taken off. Example: grid
							// 800, columns 100, 150, 120, scrollbar 17 gives 800-100-150-120-17-1
							// = 412.
							if (dgvCommandLines.Height > dgvCommandLines.Rows.GetRowsHeight(DataGridViewElementStates.Visible))
							{
								dgvCommandLines.Columns[1].Width = dgvCommandLines.Width - dgvCommandLines.Columns[0].Width - dgvCommandLines.Columns[2].Width - dgvCommandLines.Columns[3].Width - 1;
							}
							else
							{
								dgvCommandLines.Columns[1].Width = dgvCommandLines.Width - dgvCommandLines.Columns[0].Width - dgvCommandLines.Columns[2].Width - dgvCommandLines.Columns[3].Width - _ScrollBarWidth - 1;
							}
						}
					}
					else if (dgvCommandLines.Height > dgvCommandLines.Rows.GetRowsHeight(DataGridViewElementStates.Visible))
					{
						dgvCommandLines.Columns[1].Width = dgvCommandLines.Width - dgvCommandLines.Columns[0].Width - 1;
					}
					else
					{
						dgvCommandLines.Columns[1].Width = dgvCommandLines.Width - dgvCommandLines.Columns[0].Width - _ScrollBarWidth - 1;
					}
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("ResizeAltFillCommandLineColumns error: " + ex.Message + Convert.ToString(Environment.NewLine) + ex.StackTrace);
			}
		}

		private void DeleteCommandLines_Click(object sender, EventArgs e)
		{
			int count = dgvCommandLines.SelectedRows.Count;
			if (count == 0)
			{
				return;
			}
			// Saved so the scroll position can be restored after the grid is rebuilt.
			int firstDisplayedScrollingRowIndex = dgvCommandLines.FirstDisplayedScrollingRowIndex;
			int num = 0;
			int num2 = 0;
			int num3 = dgvCommandLines.SelectedCells.Count - 1;
			// Leaves num at the row index of the last entry in SelectedCells, which becomes the
			// anchor for reselection after the delete.
			while (num2 <= num3)
			{
				num = dgvCommandLines.SelectedCells[num2].RowIndex;
				num2++;
			}
			try
			{
				StringBuilder stringBuilder = new StringBuilder();
				foreach (DataGridViewRow item in dgvCommandLines.SelectedRows)
				{
					// {1} is two newlines written three times, so each path is followed by six
					// line breaks.
					stringBuilder.AppendFormat("{0}{1}{1}{1}", RuntimeHelpers.GetObjectValue(item.Cells["fullPathRow"].Value), Environment.NewLine + Environment.NewLine);
				}
				string text = CurrentData.RM.GetString("v165") + Environment.NewLine + Environment.NewLine + stringBuilder.ToString();
				// For more than five rows the path list is replaced by a count, for example "7"
				// plus a non-breaking space and the v166 text.
				if (count > 5)
				{
					text = CurrentData.RM.GetString("v165") + Environment.NewLine + Environment.NewLine + count + "\u00a0" + CurrentData.RM.GetString("v166");
				}
				if (MessageBox.Show(text, CurrentData.RM.GetString("v156"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// Kept false while items are removed, then set true again before the single
					// refresh below.
					_CommandLinesRefreshEnabled = false;
					foreach (DataGridViewRow item2 in dgvCommandLines.SelectedRows)
					{
						// The item is rebuilt from the command, action, path and comment cells;
						// its remaining fields are zero or empty strings.
						CurrentData.RemoveCommandLineItem(new CommandLineItem(Convert.ToString(item2.Cells["commandRow"].Value), Convert.ToString(item2.Cells["commandActionRow"].Value), Convert.ToString(item2.Cells["fullPathRow"].Value), Convert.ToString(item2.Cells["userCommentRow"].Value), 0, string.Empty, string.Empty, string.Empty));
					}
					_CommandLinesRefreshEnabled = true;
					RefreshCommandLines();
					if (dgvCommandLines.RowCount > 0)
					{
						dgvCommandLines.ClearSelection();
						// Selects the row that moved into the anchor's position. For example, with
						// 10 rows and anchor 9, deleting one row leaves 9, so row 8 is selected
						// instead.
						if (num < dgvCommandLines.RowCount)
						{
							dgvCommandLines.Rows[num].Selected = true;
						}
						else
						{
							dgvCommandLines.Rows[num - 1].Selected = true;
						}
						dgvCommandLines.FirstDisplayedScrollingRowIndex = firstDisplayedScrollingRowIndex;
					}
					else
					{
						RefreshCommandLines();
						dgvCommandLines.Focus();
					}
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("Delete AllCommandLineInventory error: " + ex.Message + Convert.ToString(Environment.NewLine) + ex.StackTrace);
			}
		}

		private void CellDeleteAllCommandLine_Click(object sender, EventArgs e)
		{
			// Passes straight to btnUserLogClearLog_Click without the row-count check that
			// DeleteAllCommandLines_Click makes.
			btnUserLogClearLog_Click();
		}

		private void BlockCommandLines_Click(object sender, EventArgs e)
		{
			_CommandLinesRefreshEnabled = false;
			foreach (DataGridViewRow item in dgvCommandLines.SelectedRows)
			{
				string a = Convert.ToString(item.Cells["isBlockedRow"].Value);
				// In isBlockedRow "1" marks blocked. Rows already holding "1" or the blocked label
				// text are skipped, so only rows that change are written.
				if (!string.Equals(a, "1", StringComparison.OrdinalIgnoreCase) && !string.Equals(a, CurrentData.RM.GetString("scanSettingBlocked"), StringComparison.OrdinalIgnoreCase))
				{
					// Passes the old value as well as the new "1", together with command, path and
					// comment, so the store can find the entry.
					CurrentData.UpdateCommandLineAction(Convert.ToString(item.Cells["commandRow"].Value), a, "1", Convert.ToString(item.Cells["fullPathRow"].Value), Convert.ToString(item.Cells["userCommentRow"].Value));
				}
			}
			_CommandLinesRefreshEnabled = true;
			RefreshCommandLines();
		}

		private void AllowCommandLines_Click(object sender, EventArgs e)
		{
			_CommandLinesRefreshEnabled = false;
			foreach (DataGridViewRow item in dgvCommandLines.SelectedRows)
			{
				string a = Convert.ToString(item.Cells["isBlockedRow"].Value);
				// Mirror of block: "2" marks allowed, and rows already holding "2" or the v156
				// label text are left alone.
				if (!string.Equals(a, "2", StringComparison.OrdinalIgnoreCase) && !string.Equals(a, CurrentData.RM.GetString("v156"), StringComparison.OrdinalIgnoreCase))
				{
					CurrentData.UpdateCommandLineAction(Convert.ToString(item.Cells["commandRow"].Value), a, "2", Convert.ToString(item.Cells["fullPathRow"].Value), Convert.ToString(item.Cells["userCommentRow"].Value));
				}
			}
			_CommandLinesRefreshEnabled = true;
			RefreshCommandLines();
		}

		private void DeleteAllCommandLines_Click(object sender, EventArgs e)
		{
			if (dgvCommandLines.Rows.Count != 0)
			{
				btnUserLogClearLog_Click();
			}
		}
	}
}
