using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using CyberLock.Properties;

namespace CyberLock
{
/// <summary>
/// Setting Options
/// </summary>
internal partial class Settings : Form
{
    private void DgvAttackChains_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        try
        {
            if (e.KeyValue == 46)
            {
                CellDeleteAttackChainToolStripMenuItem_Click(sender, e);
            }
        }
        catch (Exception ex)
        {
            DeveloperLog.LogError(crypto.i6jLZDhCUtndF889(-617766394) + ex.Message + crypto.i6jLZDhCUtndF889(-617766394) + ex.StackTrace);
        }
    }

    private void DgvAttackChains_ParentChanged(object sender, EventArgs e)
    {
        dgvAttackChains.ClearSelection();
    }

    private void DgvAttackChains_MouseDown(object sender, MouseEventArgs e)
    {
        string color;
        if (e.Button == MouseButtons.Left)
        {
            var hitInfo = dgvAttackChains.HitTest(e.X, e.Y);
            if (hitInfo.Type == DataGridViewHitTestType.Cell)
            {
                color = Utilities.PollPixel(Cursor.Position, dgvAttackChains.BackgroundColor);
                if (string.IsNullOrEmpty(color))
                {
                }
                else
                {
                    if (toolTip1 == null)
                    {
                        toolTip1 = new ToolTip();
                    }
                    toolTip1.SetToolTip(dgvAttackChains, color);
                    toolTip1.Active = true;
                }
            }
        }
        else if (e.Button == MouseButtons.Right)
        {
            _HitTestInfo = dgvAttackChains.HitTest(e.X, e.Y);
            if (_HitTestInfo.Type == DataGridViewHitTestType.None)
            {
                dgvAttackChains.ClearSelection();
                CellAllowAttackChainToolStripMenuItem.Visible = false;
                CellBlockAttackChainToolStripMenuItem.Visible = false;
                CellDeleteAttackChainToolStripMenuItem.Visible = false;
                mnuAttackChainCellToolStripSeparator.Visible = false;
                CellAddAttackChainToolStripMenuItem.Visible = false;
                CellEditAttackChainToolStripMenuItem.Visible = false;
                mnuAttackChains.Show(dgvAttackChains, new Point(e.X, e.Y));
            }
            if (_HitTestInfo.Type != DataGridViewHitTestType.Cell)
            {
                return;
            }
            if (!dgvAttackChains.SelectedRows.Contains(dgvAttackChains.Rows[_HitTestInfo.RowIndex]))
            {
                dgvAttackChains.ClearSelection();
                dgvAttackChains.Rows[_HitTestInfo.RowIndex].Selected = true;
                _CurrentText = dgvAttackChains.Rows[_HitTestInfo.RowIndex].Cells[3].Value.ToString();
                List<string> attackList = CurrentData.GetAttackChainStrings(_CurrentText);
                mnuAttackChains.Items.Clear();
                mnuAttackChains.Items.Add(CellDeleteAttackChainToolStripMenuItem);
                mnuAttackChains.Items.Add(mnuAttackChainCellToolStripSeparator);
                mnuAttackChains.ForeColor = Colors.ContextMenuForeColor;
                foreach (string _key in attackList)
                {
                    mnuAttackChains.Items.Add(_key);
                }

            }
            if (dgvAttackChains.SelectedRows.Count > 1)
            {
                CellAllowAttackChainToolStripMenuItem.Visible = false;
                CellBlockAttackChainToolStripMenuItem.Visible = false;
                CellDeleteAttackChainToolStripMenuItem.Visible = true;
                mnuAttackChainCellToolStripSeparator.Visible = false;
                CellAddAttackChainToolStripMenuItem.Visible = false;
                CellEditAttackChainToolStripMenuItem.Visible = false;
            }
            else
            {
                if (dgvAttackChains.Rows[_HitTestInfo.RowIndex].Cells[1].Value != null && Convert.ToString(dgvAttackChains.Rows[_HitTestInfo.RowIndex].Cells[1].Value) != null)
                {
                    if (Convert.ToString(dgvAttackChains.Rows[_HitTestInfo.RowIndex].Cells[0].Value).Equals(CurrentData.RM.GetString(crypto.i6jLZDhCUtndF889(-554621818))))
                    {
                        CellAllowAttackChainToolStripMenuItem.Visible = false;
                        CellBlockAttackChainToolStripMenuItem.Visible = false;
                        mnuAttackChainCellToolStripSeparator.Visible = false;
                    }
                    else if (Convert.ToString(dgvAttackChains.Rows[_HitTestInfo.RowIndex].Cells[0].Value).Equals(CurrentData.RM.GetString(crypto.i6jLZDhCUtndF889(-554621814))))
                    {
                        CellAllowAttackChainToolStripMenuItem.Visible = false;
                        CellBlockAttackChainToolStripMenuItem.Visible = false;
                        mnuAttackChainCellToolStripSeparator.Visible = false;
                    }
                }
                CellDeleteAttackChainToolStripMenuItem.Visible = true;
                CellAddAttackChainToolStripMenuItem.Visible = false;
                CellEditAttackChainToolStripMenuItem.Visible = false;
            }
            mnuAttackChains.Show(dgvAttackChains, new Point(e.X, e.Y));
        }
    }

    private void DgvAttackChains_MouseLeave(object sender, EventArgs e)
    {
        toolTip1.Active = false;
    }

    private void DgvAttackChains_Scroll(object sender, ScrollEventArgs e)
    {
        toolTip1.Active = false;
    }

    private void CASCellToolStripMenuItem_Click(object sender, ToolStripItemClickedEventArgs e)
    {
        string data = e.ClickedItem.Text;
        if (data == CurrentData.RM.GetString(crypto.i6jLZDhCUtndF889(-554621354)))
        {
            return;
        }
        Utilities.OpenPathInWindowsExplorer(data, true);
    }

    private void CellDeleteAttackChainToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(_CurrentText))
        {
            return;
        }
        try
        {
            if (MessageBox.Show(CurrentData.RM.GetString(crypto.i6jLZDhCUtndF889(-554621354)) + Environment.NewLine + Environment.NewLine + _CurrentText.Remove(_CurrentText.LastIndexOf(crypto.i6jLZDhCUtndF889(-554621354))), CurrentData.RM.GetString(crypto.i6jLZDhCUtndF889(-554621350)), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                _AttackChainsRefreshEnabled = false;
                CurrentData.RemoveAttackChainItem(new AttackChainItem(DateTime.Now, null, null, _CurrentText, null));
                _AttackChainsRefreshEnabled = true;
                RefreshAttackChainsGrid();
                dgvAttackChains.Focus();
            }
        }
        catch (Exception ex)
        {
            DeveloperLog.LogError(crypto.i6jLZDhCUtndF889(-617766392) + ex.Message + crypto.i6jLZDhCUtndF889(-617766394) + ex.StackTrace);
        }
    }

    private void btnClearThreatBlockedCount_Click(object sender, EventArgs e)
    {
        if (MessageBox.Show(CurrentData.RM.GetString(crypto.i6jLZDhCUtndF889(-554621354)), CurrentData.RM.GetString(crypto.i6jLZDhCUtndF889(-554621306)), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
        {
            LocalSettings._ThreatsBlocked = 0;
            VSSettings.SetIntegerItem("ThreatsBlocked", 0);
            lbThreatsBlocked.Text = CurrentData.RM.GetString(crypto.i6jLZDhCUtndF889(-554621339)) + crypto.i6jLZDhCUtndF889(-617766402) + LocalSettings._ThreatsBlocked.ToString();
            btnClearThreatBlockedCount.Visible = false;
        }
    }
    private void CreateTree()
    {
        DriveInfo[] drives;
        DriveInfo drive;
        TreeNode tvParentNode, tvDGNode;
        try
        {
            tvVSON.Nodes.Clear();
            tvVSOFF.Nodes.Clear();
            drives = System.IO.DriveInfo.GetDrives();
            for (int i = 0; i < drives.Length; i++)
            {
                drive = drives[i];
                if (drive.IsReady && (drive.DriveFormat.ToString().Equals("NTFS") || drive.DriveFormat.ToString().Equals(crypto.i6jLZDhCUtndF889(-554621361)) || drive.DriveFormat.ToString().Equals(crypto.i6jLZDhCUtndF889(-554621361)) || drive.DriveFormat.ToString().Equals(crypto.i6jLZDhCUtndF889(-554621361))))
                {
                    tvParentNode = new TreeNode(drive.Name);
                    tvDGNode = new TreeNode(drive.Name);
                    tvParentNode.Nodes.Add(new TreeNode(crypto.i6jLZDhCUtndF889(-554621357)));
                    tvDGNode.Nodes.Add(new TreeNode(crypto.i6jLZDhCUtndF889(-554621359)));
                    tvParentNode.Checked = true;
                    tvVSON.Nodes.Add(tvParentNode);
                    tvVSOFF.Nodes.Add(tvDGNode);
                }
            }

            pnCustom.Visible = true;
            tvVSON.TopNode.Expand();
            tvVSOFF.TopNode.Expand();
        }
        catch (Exception ex)
        {
            DeveloperLog.LogError(crypto.i6jLZDhCUtndF889(-617766394) + ex.Message + crypto.i6jLZDhCUtndF889(-617766394) + ex.StackTrace);
        }
    }

    private TreeNode[] GetSubFolders(TreeNode node, string _path)
    {
        string fullPath;
        TreeNode dgParentNode;
        List<TreeNode> list = new List<TreeNode>();
        try
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(_path);
            DirectoryInfo[] array = directoryInfo.GetDirectories().Where((DirectoryInfo x) => (x.Attributes & FileAttributes.System) != FileAttributes.System).ToArray();
            foreach (DirectoryInfo dI in array)
            {
                fullPath = dI.FullName;
                dgParentNode = new TreeNode(dI.Name);
                string[] directories = new string[0];
                try
                {
                    directories = System.IO.Directory.GetDirectories(fullPath);
                }
                catch (UnauthorizedAccessException)
                {
                }
                catch (IOException)
                {
                }

                if (directories != null && directories.Length != 0)
                {
                    dgParentNode.Nodes.Add(new TreeNode(crypto.i6jLZDhCUtndF889(-554621411)));
                }

                if (!dI.Name.Equals(crypto.i6jLZDhCUtndF889(-554621367)) && !dI.Name.Equals(crypto.i6jLZDhCUtndF889(-554621416)) && !dI.Name.Equals(crypto.i6jLZDhCUtndF889(-554621369)))
                {
                    list.Add(dgParentNode);
                }
            }
        }
        catch (UnauthorizedAccessException)
        {
        }
        catch (IOException)
        {
        }

        TreeNode[] result = list.ToArray();
        return result;
    }

    private void CheckCustomPath(string _mode, TreeNode node, bool _isVolumeShadowEnabled)
    {
        foreach (TreeNode item in node.Nodes)
        {
            foreach (CustomFoldersItem customFoldersItems in CurrentData.CustomFoldersItems)
            {
                if (customFoldersItems.Mode.Equals(_mode) && item.FullPath.Replace(@"\\", @"\").ToLower().Equals(customFoldersItems.Path.ToLower()))
                {
                    if (customFoldersItems.Action.Equals(Mode_library.allowedCustomAction))
                    {
                        item.Checked = false;
                    }
                    else
                    {
                        item.Checked = true;
                    }

                    CheckAllChildNodes(item, item.Checked);
                }
            }
        }

        foreach (TreeNode treeNode in tvVSON.Nodes)
        {
            if (treeNode == GetRootNode(treeNode) && _mode.Equals(Mode_library.allowedMode)) // each tree's roots from its own mode's folders
            {
                foreach (CustomFoldersItem customFoldersItems2 in CurrentData.CustomFoldersItems)
                {
                    if (customFoldersItems2.Mode.Equals(_mode) && treeNode.FullPath.Replace(@"\\", @"\").ToLower().Equals(customFoldersItems2.Path.ToLower()))
                    {
                        if (customFoldersItems2.Action.Equals(Mode_library.allowedCustomAction))
                        {
                            treeNode.Checked = false;
                        }
                        else
                        {
                            treeNode.Checked = true;
                        }
                    }
                }
            }
        }

        foreach (TreeNode treeNode2 in tvVSOFF.Nodes)
        {
            if (treeNode2 == GetRootNode(treeNode2) && _mode.Equals(Mode_library.deniedMode))
            {
                foreach (CustomFoldersItem customFoldersItems3 in CurrentData.CustomFoldersItems)
                {
                    if (customFoldersItems3.Mode.Equals(_mode) && treeNode2.FullPath.Replace(@"\\", @"\").ToLower().Equals(customFoldersItems3.Path.ToLower()))
                    {
                        if (customFoldersItems3.Action.Equals(Mode_library.allowedCustomAction))
                        {
                            treeNode2.Checked = false;
                        }
                        else
                        {
                            treeNode2.Checked = true;
                        }
                    }
                }
            }
        }
    }

    private void VolumeShadowEnabled(TreeNode node, bool _isVolumeShadowEnabled)
    {
        CheckCustomPath(Mode_library.allowedMode, node, _isVolumeShadowEnabled);
    }

    private void VolumeShadowDisabled(TreeNode node, bool _isVolumeShadowEnabled)
    {
        CheckCustomPath(Mode_library.deniedMode, node, _isVolumeShadowEnabled);
    }

    private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
    {
        foreach (TreeNode node in treeNode.Nodes)
        {
            node.Checked = nodeChecked;
            if (node.Nodes.Count > 0)
            {
                CheckAllChildNodes(node, nodeChecked);
            }
        }
    }

    private TreeNode GetRootNode(TreeNode currNode)
    {
        if (currNode == null)
        {
            return null;
        }

        TreeNode parent;
        for (parent = currNode; parent.Parent != null; parent = parent.Parent)
        {
        }

        return parent;
    }

    private void tvVSON_AfterCheck(object sender, TreeViewEventArgs e)
    {
        if (e.Action != TreeViewAction.Unknown)
        {
            if (e.Node == GetRootNode(e.Node) & e.Node.ToString().Equals(crypto.i6jLZDhCUtndF889(-554621392)))
            {
                e.Node.Checked = true;
                MessageBox.Show(CurrentData.RM.GetString(crypto.i6jLZDhCUtndF889(-554621350)), crypto.i6jLZDhCUtndF889(-554621306), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            tvVSON.Tag = e.Node.FullPath.Replace(@"\\", @"\").ToLower();

            if (e.Node.Nodes.Count > 0)
            {
                CheckAllChildNodes(e.Node, e.Node.Checked);
            }

            if (e.Node.Checked)
            {
                CurrentData.UpdateCustomFolder(new CustomFoldersItem(Mode_library.allowedMode, Mode_library.deniedCustomAction, Convert.ToString(tvVSON.Tag), Mode_library.allExtensions, crypto.i6jLZDhCUtndF889(-554621324)));
            }
            else
            {
                CurrentData.UpdateCustomFolder(new CustomFoldersItem(Mode_library.allowedMode, Mode_library.allowedCustomAction, Convert.ToString(tvVSON.Tag), Mode_library.allExtensions, crypto.i6jLZDhCUtndF889(-554621374)));
            }

            CurrentData.RemoveCustomSubFolder(new CustomFoldersItem(Mode_library.allowedMode, "", Convert.ToString(tvVSON.Tag), crypto.i6jLZDhCUtndF889(-554621324), crypto.i6jLZDhCUtndF889(-554621349)));
        }
    }

    private void tvVSOFF_AfterCheck(object sender, TreeViewEventArgs e)
    {
        if (e.Action != TreeViewAction.Unknown)
        {
            if (e.Node == GetRootNode(e.Node) & e.Node.ToString().Equals(crypto.i6jLZDhCUtndF889(-554621357)))
            {
                e.Node.Checked = false;
                MessageBox.Show(CurrentData.RM.GetString(crypto.i6jLZDhCUtndF889(-554621307)), crypto.i6jLZDhCUtndF889(-554621349), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            tvVSOFF.Tag = e.Node.FullPath.Replace(@"\\", @"\").ToLower();

            if (e.Node.Nodes.Count > 0)
            {
                CheckAllChildNodes(e.Node, e.Node.Checked);
            }

            if (e.Node.Checked)
            {
                CurrentData.UpdateCustomFolder(new CustomFoldersItem(Mode_library.deniedMode, Mode_library.deniedCustomAction, Convert.ToString(tvVSOFF.Tag), Mode_library.allExtensions, crypto.i6jLZDhCUtndF889(-554621350)));
            }
            else
            {
                CurrentData.UpdateCustomFolder(new CustomFoldersItem(Mode_library.deniedMode, Mode_library.allowedCustomAction, Convert.ToString(tvVSOFF.Tag), Mode_library.allExtensions, crypto.i6jLZDhCUtndF889(-554621377)));
            }

            CurrentData.RemoveCustomSubFolder(new CustomFoldersItem(Mode_library.deniedMode, "", Convert.ToString(tvVSOFF.Tag), crypto.i6jLZDhCUtndF889(-554621348), crypto.i6jLZDhCUtndF889(-554621307)));
        }
    }

    private void tvVSON_BeforeExpand(object sender, TreeViewCancelEventArgs e)
    {
        TreeNode treeNode = e.Node;
        string fullPath = treeNode.FullPath;
        treeNode.Nodes.Clear();
        treeNode.Nodes.AddRange(GetSubFolders(treeNode, fullPath));
        CheckAllChildNodes(treeNode, treeNode.Checked);
        VolumeShadowEnabled(treeNode, treeNode.Checked);
    }

    private void tvVSOFF_BeforeExpand(object sender, TreeViewCancelEventArgs e)
    {
        TreeNode treeNode = e.Node;
        string fullPath = treeNode.FullPath;
        treeNode.Nodes.Clear();
        treeNode.Nodes.AddRange(GetSubFolders(treeNode, fullPath));
        CheckAllChildNodes(treeNode, treeNode.Checked);
        VolumeShadowDisabled(treeNode, treeNode.Checked);
    }
}
}
