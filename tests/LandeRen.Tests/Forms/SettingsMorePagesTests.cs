using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyberLock;
using Xunit;

namespace LandeRen.Tests.Forms
{
    // stubs/ServiceHost (the app's ICyberLock client, CSM, pointed at it) and stubs/CloudServer with a free and a Pro account, on free ports.
    public sealed class MorePagesFixture : IDisposable
    {
        internal readonly string Url;
        readonly Process _service, _cloud;

        public MorePagesFixture()
        {
            int port = TestEnvironment.FreePort();
            _service = TestEnvironment.StandIn("ServiceHost", "--port " + port);
            TestEnvironment.UseService(port);
            port = TestEnvironment.FreePort();
            _cloud = TestEnvironment.StandIn("CloudServer", port + " --account fay:pw:free --account pia:pw:pro --account rex:pw:pro --account mia:pw:pro");
            Url = "http://127.0.0.1:" + port;
        }

        public void Dispose()
        {
            try { _service.Kill(); } catch { }
            try { _cloud.Kill(); } catch { }
        }
    }

    // Settings pages 4 (attack chains), 5 (custom folders), 13 (SiriusGPT) and 15 (register) under Xvfb, through the pages'
    // own handlers, on data stored as the program stores it (TestEnvironment's temp folder).
    public class SettingsMorePagesTests : IClassFixture<MorePagesFixture>
    {
        static SettingsMorePagesTests() { TestEnvironment.Use(); LocalSettings.LoadSettingsIntoVariables(); LocalSettings._ScreenDPI = Utilities.GetScreenDPI(); }

        readonly MorePagesFixture _stubs;
        public SettingsMorePagesTests(MorePagesFixture stubs) { _stubs = stubs; }

        // a handler the designer wires to an event the test cannot raise (a check by mouse, a double click, a key)
        static void Call(Form f, string handler, params object[] args) =>
            typeof(Settings).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, args);

        static System.Windows.Forms.Timer Answer(DialogResult answer)
        {
            var t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) => { foreach (Form m in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToList()) m.DialogResult = answer; };
            t.Start();
            return t;
        }

        // ---- 4: attack chains

        // pixels of a cell that differ from its background (its text as the page's CellPainting draws it)
        static int Ink(DataGridView g, int row, int column)
        {
            var cell = g.GetCellDisplayRectangle(column, row, true);
            cell.Inflate(-3, -3);
            using (var b = new Bitmap(g.Width, g.Height))
            {
                g.DrawToBitmap(b, new Rectangle(Point.Empty, g.Size));
                Color back = b.GetPixel(cell.Left, cell.Top);
                return Enumerable.Range(cell.Left, cell.Width).Sum(x => Enumerable.Range(cell.Top, cell.Height).Count(y => b.GetPixel(x, y) != back));
            }
        }

        [Fact]
        public void AttackChainsPageShowsTheChainOfAnAllowedChild()
        {
            string parent = @"c:\lr-pages\parent.exe", child = @"c:\lr-pages\" + Guid.NewGuid().ToString("N") + ".exe";
            File.WriteAllText(child, "MZ");
            var vc = new ProcessContainer
            {
                newProcess = new ProcessItem(DateTime.Now, "user", "", 0, 4244, "child.exe", child, Crypto.GetSHA256(child), "", child,
                    2, 778, "parent.exe", parent, 0, 0, -1, -1.0, -1, 0, 0, null, -1, -1, -1, -1)
            };
            CurrentData.AddItemToWhiteList(new ProcessItem(DateTime.Now, "user", "0", 0, 1, "child.exe", child, vc.newProcess.ProcessHash, "", child,
                2, 1, "parent.exe", parent, 1, 0, -1, -1, -1, 0, 0, "child", 0, 0, 0, 0), false);
            vc.currentMode = CurrentData.Mode = VSMode.SmartON;
            Assert.True(new NewProcessHandler(1).HandleProcess(vc));

            using (var settings = new Settings(4))
            {
                settings.Show();
                var row = settings.dgvAttackChains.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells[3].Value).Contains(child));
                string chain = Convert.ToString(row.Cells[3].Value);
                Assert.True(chain.IndexOf(parent, StringComparison.OrdinalIgnoreCase) < chain.IndexOf(child, StringComparison.OrdinalIgnoreCase));
                Assert.True(Ink(settings.dgvAttackChains, row.Index, 3) > 0);
            }
        }

        [Fact]
        public void AttackChainsPageDeletesTheChainRightClicked()
        {
            string chain = @"c:\lr-pages\p.exe" + CurrentData.ChainArrows + @"c:\lr-pages\" + Guid.NewGuid().ToString("N") + ".exe" + CurrentData.ChainArrows;
            CurrentData.AddAttackChain(new AttackChainItem(DateTime.Now, "Allow", "1", chain, ""));
            using (var settings = new Settings(4))
            using (Answer(DialogResult.Yes))
            {
                settings.Show();
                var g = settings.dgvAttackChains;
                var cell = g.GetCellDisplayRectangle(3, g.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells[3].Value) == chain).Index, true);
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(g, new object[] { new MouseEventArgs(MouseButtons.Right, 1, cell.X + 5, cell.Y + 5, 0) });
                settings.mnuAttackChains.Items[0].PerformClick();   // the menu the right click opens: delete, then the chain's processes
                Assert.DoesNotContain(g.Rows.Cast<DataGridViewRow>(), r => Convert.ToString(r.Cells[3].Value) == chain);
            }
            Assert.DoesNotContain(CurrentData.GetAllAttackChains(), c => c.ProcessPath == chain);
        }

        // ---- 5: custom folders (the drives' trees: under Mono there is no NTFS drive, so a folder of the temp folder stands as the tree's root)

        static TreeNode Expand(TreeView tree, string root)
        {
            tree.Nodes.Clear();
            var node = tree.Nodes.Add(root);
            node.Nodes.Add("");
            node.Expand();   // BeforeExpand lists the folder's subfolders, checked as the stored custom folders say
            return node;
        }

        static void Check(Settings settings, TreeNode folder, bool check)
        {
            folder.Checked = check;
            Call(settings, "tvVSON_AfterCheck", settings.tvVSON, new TreeViewEventArgs(folder, TreeViewAction.ByMouse));
        }

        static string Folders(params string[] names)
        {
            string root = Path.Combine(Paths.ProgramDataPath, "cf-" + Guid.NewGuid().ToString("N"));
            foreach (string n in names) Directory.CreateDirectory(Path.Combine(root, n));
            return root;
        }

        static Settings CustomFoldersPage()
        {
            LocalSettings._EnableCustomFolders = false;
            var settings = new Settings(5);
            settings.Show();
            settings.btnEnableCustomFolders.PerformClick();
            Assert.True(LocalSettings._EnableCustomFolders);
            return settings;
        }

        [Fact]
        public void CustomFoldersPageStoresACheckedFolderAndListsItAfterARestart()
        {
            string root = Folders("keep");
            using (var settings = CustomFoldersPage())
                Check(settings, Expand(settings.tvVSON, root).Nodes[0], true);

            CurrentData.LoadCustomFolderItems();   // as Main_Load reads them at the start
            Assert.Contains(CurrentData.CustomFoldersItems, i => i.Mode == "High" && i.Action == "Block" && i.Path == (root + @"\keep").ToLower());
            using (var settings = CustomFoldersPage())
            {
                var offRoot = settings.tvVSOFF.Nodes.Add(root + @"\keep");   // the other tree's root of the same folder: its own mode has no item for it
                Assert.True(Expand(settings.tvVSON, root).Nodes[0].Checked);
                Assert.False(offRoot.Checked);
            }
        }

        [Fact]
        public void CustomFoldersPageUnchecksOneFolderAndResetRemovesThemAll()
        {
            string root = Folders("a", "b"), off, kept;
            using (var settings = CustomFoldersPage())
            {
                var folders = Expand(settings.tvVSON, root).Nodes;
                Check(settings, folders[0], true);
                Check(settings, folders[1], true);
                Check(settings, folders[0], false);
                off = folders[0].Text; kept = folders[1].Text;
            }
            CurrentData.LoadCustomFolderItems();
            Assert.Equal(new[] { "Allow", "Block" }, new[] { off, kept }.Select(f => CurrentData.CustomFoldersItems.Single(i => i.Path == (root + @"\" + f).ToLower()).Action));

            using (var settings = CustomFoldersPage())
            using (Answer(DialogResult.Yes))
                settings.btnResetCustomFolders.PerformClick();
            CurrentData.LoadCustomFolderItems();
            Assert.DoesNotContain(CurrentData.CustomFoldersItems, i => i.Path.StartsWith(root.ToLower()));
            Assert.Contains(CurrentData.CustomFoldersItems, i => i.Mode == "High" && i.Action == "Allow" && i.Path == @"c:\program files\standard notes\standard notes.exe");   // the default folder
        }

        // ---- 13: SiriusGPT (its items are the whitelist's local files; SQL Server is absent, so the tokens line says so)

        static string WhitelistFile(string name, long size = 0)
        {
            string path = Path.Combine(Paths.ProgramDataPath, Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "MZ" + path);
            Assert.True(CurrentData._whitelistStorage.AddProcess(new ProcessItem(DateTime.Now, "user", "Allow", 1, 10, name, path, Crypto.GetSHA256(path), "pub|x|y|-",
                path, size > 0 ? size : 2 + path.Length, 1, "explorer.exe", @"c:\windows\explorer.exe", 1, 0, 0, 0, 0, 0, 0, "", 0, 0, 0, 0)));
            return path;
        }

        static string[] Listed(Settings s) => s.dgvSiriusGPT.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[2].Value)).ToArray();

        [Fact]
        public void SiriusGPTPageListsTheWhitelistsFilesAndSearchesThem()
        {
            string one = WhitelistFile("siriusone.exe", 10 << 20), two = WhitelistFile("siriustwo.exe", 9 << 20);
            using (var settings = new Settings(13))
            {
                settings.Show();
                Assert.Contains(one, Listed(settings));
                Assert.Contains(two, Listed(settings));
                Assert.EndsWith("Not configured", settings.lbTokens.Text);

                // the size column compares by the bytes, not "10.00 MB" < "9.00 MB" (.NET's grid raises SortCompare for each pair; Mono's sorts the text)
                var compare = new DataGridViewSortCompareEventArgs(settings.dgvSiriusGPT.Columns[5], "10.00 MB", "9.00 MB", Array.IndexOf(Listed(settings), one), Array.IndexOf(Listed(settings), two));
                Call(settings, "dgvSiriusGPT_SortCompare", settings.dgvSiriusGPT, compare);
                Assert.True(compare.Handled && compare.SortResult > 0);

                settings.txtSiriusGPTSearch.Text = "siriustwo";   // the key's release: the text holds the key typed
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(settings.txtSiriusGPTSearch, new object[] { new KeyEventArgs(Keys.O) });
                Assert.Equal(new[] { two }, Listed(settings));
            }
        }

        [Fact]
        public void SiriusGPTPageStoresTheTwoFirewallChoicesOfAnItem()
        {
            string path = WhitelistFile("siriusfw.exe");
            using (var settings = new Settings(13))
            {
                settings.Show();
                int row = Array.IndexOf(Listed(settings), path);
                foreach (int column in new[] { 7, 8 })
                    Call(settings, "dgvSiriusGPT_CellMouseDoubleClick", settings.dgvSiriusGPT, new DataGridViewCellMouseEventArgs(column, row, 1, 1, new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0)));
                Assert.Equal(true, settings.dgvSiriusGPT[7, row].Value);
                Assert.Equal(true, settings.dgvSiriusGPT[8, row].Value);
            }
            Assert.Equal(3, CurrentData._whitelistStorage.GetAllProcess(false).Single(p => p.ProcessPath == path).FirewallStatus);
        }

        // ---- 14: management console (an on-premise console's address: the app logs in there again with the register page's account)

        [Fact]
        public void ManagementConsolePageLogsInAtTheOnPremiseConsoleTyped()
        {
            CurrentData.CyberLockURL = "http://127.0.0.1:1";
            LocalSettings._OfflineMode = false;
            using (var settings = new Settings(14) { _Main = new Main() })   // Main left undisposed: its Dispose shuts the fixture's service client
            using (Answer(DialogResult.Yes))
            {
                settings.Show();
                Application.DoEvents();   // Shown: the page's handlers act from here on
                settings.txtEmail.Text = "mia";
                settings.txtRegCode.Text = "pw";
                foreach (char typed in _stubs.Url) settings.txtOnPremiseWMC.Text += typed;
                Assert.False(settings.IsDisposed);   // nothing asked or stored while the address is typed
                Assert.NotEqual(_stubs.Url, LocalSettings._OnPremiseWMC);
                typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(settings.txtOnPremiseWMC, new object[] { EventArgs.Empty });
                Assert.True(settings.IsDisposed);   // logged in there: the window closes
            }
            Assert.Equal(_stubs.Url, CurrentData.CyberLockURL);
            LocalSettings.LoadSettingsIntoVariables();
            Assert.Equal(_stubs.Url, LocalSettings._OnPremiseWMC);
            Assert.Equal("mia", LocalSettings._Email);
        }

        [Fact]
        public void ManagementConsolePageOffersTheProxyTypesOnceAfterASettingsChange()
        {
            LocalSettings._CustomProxy = true;
            using (var settings = new Settings(14))
            {
                settings.Show();
                Call(settings, "Settings_SettingsHasBeenChanged");   // the settings are loaded again
                Assert.Equal(new[] { "HTTP", "SOCKS_v4", "SOCKS_v5" }.Select(CurrentData.RM.GetString), settings.cbbProxyType.Items.Cast<string>());
            }
            LocalSettings._CustomProxy = false;
        }

        // ---- 15: register (the cloud stand-in's accounts; the shield window takes the page's notices)

        Settings Submit(Main main, string email)
        {
            CurrentData.CyberLockURL = _stubs.Url;
            LocalSettings._OfflineMode = false;
            LocalSettings._GUID = "more-pages-machine";
            var settings = new Settings(15) { _Main = main };
            settings.Show();
            settings.txtEmail.Text = email;
            settings.txtRegCode.Text = "pw";
            settings.btnSubmit.PerformClick();
            return settings;
        }

        [Fact]
        public void RegisterPageLogsInAFreeAndAProAccount()
        {
            using (var main = new Main())
            {
                using (var settings = Submit(main, "fay"))
                    Assert.True(settings.IsDisposed);   // the page closes after a login
                Assert.False(LocalSettings._CyberLockPro);
                Assert.Equal("fay", LocalSettings._Email);

                using (var settings = Submit(main, "pia"))
                    Assert.Equal(CurrentData.RM.GetString("msgRegisteredTo"), settings.lbRegisterStatus.Text);
                Assert.True(LocalSettings._CyberLockPro);
                LocalSettings.LoadSettingsIntoVariables();
                Assert.Equal("pia", LocalSettings._Email);
                using (var settings = new Settings(15))   // opened again, the page shows the account
                {
                    settings.Show();
                    Assert.Equal("pia", settings.txtEmail.Text);
                    Assert.Equal(CurrentData.RM.GetString("GetProProduct"), settings.lbRegisterStatus.Text);
                }
            }
        }

        [Fact]
        public void RegisterPageRefusesAnAccountWhoseRegistrationsAreTaken()
        {
            Assert.Equal("", LorviTo.LoginPro("rex", "pw", _stubs.Url));
            Assert.True(LorviTo.RegisterDevice());   // the stand-in's accounts allow no more registrations than they have
            using (var main = new Main())
            using (var settings = Submit(main, "rex"))
            {
                Assert.True(settings.lbProError.Visible);
                Assert.Equal(CurrentData.RM.GetString("Err_ExcessRegistrations"), settings.lbProError.Text);
            }
        }
    }
}
