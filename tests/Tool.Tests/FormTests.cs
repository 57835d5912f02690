using DwrUtility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Tool.Common;
using Tool.DataAccess;
using Tool.MainForm;
using Tool.Models;
using Xunit;

namespace Tool.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Setting is the folder the settings form saves into. Stored is the file a successful save
        /// must create there.
        /// </summary>
        private static readonly string Setting = Env.AppDir + Wa.Jj;
        private static readonly string Stored = Setting + "/Ssm.json";

        private static Settings OpenSettings()
        {
            var settings = new Settings();
            settings.Show();
            return settings;
        }

        /// <summary>
        /// Calls the protected OnNodeMouseClick by name, so NodeMouseClick handlers run as on a
        /// left click. Setting SelectedNode would raise only the selection events.
        /// </summary>
        private static void Click(TreeView tv, TreeNode node)
            => Ui.Call(tv, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));

        [Fact]
        public void SettingsTreeSaveAndLastPage()
        {
            // Empties the folder but keeps it, so the form starts with no stored settings and no
            // stored last page.
            Setting.DeleteDirectory(false);
            Ui.Run(() =>
            {
                var settings = OpenSettings();
                var tv = Ui.Find<TreeView>(settings, "tv");
                // Member-only pages, and the groups they leave empty, are absent without a licence.
                Assert.Equal(new[] { So.Sb, So.Vl, So.Jd, So.Hz, So.Gp, So.Vc, So.Pa, So.Qe, So.Aq }, tv.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Dcd", "Edg", "Rds", "Kls" }, tv.Nodes[4].Nodes.Cast<TreeNode>().Select(n => n.Name));
                // A group node carries the Name of its first page, here "Dcd".
                Assert.Equal("Dcd", tv.Nodes[4].Name);
                // With no last page stored, the page named Dft is the one shown on opening.
                Assert.True(Ui.Find<Control>(settings, "Dft").Visible);

                var sqlNode = tv.Nodes[1].Nodes[2];
                // Showing one page hides the page shown before it.
                Click(tv, sqlNode);
                Assert.True(Ui.Find<Control>(settings, "DynamicLinkPage").Visible);
                Assert.False(Ui.Find<Control>(settings, "Dft").Visible);
                // A group node can be clicked too. The test clicks sqlNode again afterwards so
                // that DynamicLinkPage is the last page when OK is pressed.
                Click(tv, tv.Nodes[2]);
                Assert.True(Ui.Find<Control>(settings, "Msl").Visible);
                Click(tv, sqlNode);

                var seen = Ui.Answer(true, () => Ui.Find<Button>(settings, "btnOk").PerformClick());
                Assert.Equal(new[] { Wa.Tx }, seen);
                Assert.True(File.Exists(Stored));
                settings.Close();

                // The reopened form must select the page clicked last, not Dft.
                settings = OpenSettings();
                Assert.Equal("DynamicLinkPage", Ui.Find<TreeView>(settings, "tv").SelectedNode.Name);
            });
        }

        [Fact]
        public void FailingPageIsShownWithItsMessageAndFocus()
        {
            Setting.DeleteDirectory(false);
            Ui.Run(() =>
            {
                var settings = OpenSettings();
                var page = Ui.Find<UserControl>(settings, "Mfs");
                var tbx = new TextBox { Name = "x", Text = "bad" };
                page.Controls.Add(tbx);
                ((IPage)page).GetData = (t, m) => new SaveResult { Ok = false, Msg = "错误", Tbx = tbx };

                // A page whose GetData fails stops the save. That page is shown again, the TextBox
                // it names gets focus, and no file is written.
                var seen = Ui.Answer(true, () => Ui.Find<Button>(settings, "btnOk").PerformClick());
                Assert.Equal(new[] { "错误" }, seen);
                Assert.True(page.Visible);
                Assert.True(tbx.Focused);
                Assert.False(File.Exists(Stored));
            });
        }

        [Fact]
        public void ResetStoresDefaultsAndReloadsPages()
        {
            // Stored values are saved before the form opens, so the reset has something to undo.
            // J1 starts at 4 and there is one rule.
            new SettingDa<Ssm>().Save(new Ssm { J1 = 4, C12 = new List<DynamicLinkRule> { new DynamicLinkRule { Id = Guid.NewGuid(), A = "a", B = "href" } }.ToSerialize() });
            Ui.Run(() =>
            {
                var settings = OpenSettings();
                Assert.Equal(4, Current.Settings.J1);
                Assert.Equal(1, Ui.Find<DataGridView>(settings, "gv").Rows.Count);
                // The handler is called by name with null sender and null args. After the reset
                // the grid is empty, J1 is back to 0 and the stored C12 is null.
                var seen = Ui.Answer(true, () => Ui.Call(settings, "lblReset_LinkClicked", null, null));
                Assert.Equal(new[] { Tg.Jc }, seen);
                Assert.Equal(0, Ui.Find<DataGridView>(settings, "gv").Rows.Count);
                Assert.Equal(0, Current.Settings.J1);
                Assert.Null(new SettingDa<Ssm>().Get().C12);
            });
        }

        [Fact]
        public void DynamicLinkRules()
        {
            Ui.Run(() =>
            {
                var form = new Form { Size = new System.Drawing.Size(800, 700) };
                var linkPage = new DynamicLinkPage();
                form.Controls.Add(linkPage);
                form.Show();
                // The controls are looked up only after BindData has filled the page.
                linkPage.BindData(linkPage, new Ssm(), true);
                var gv = Ui.Find<DataGridView>(linkPage, "gv");
                TextBox A = Ui.Find<TextBox>(linkPage, "tbxA"), B = Ui.Find<TextBox>(linkPage, "tbxB"), E = Ui.Find<TextBox>(linkPage, "tbxE"), F = Ui.Find<TextBox>(linkPage, "tbxF");
                Button add = Ui.Find<Button>(linkPage, "btnAdd"), save = Ui.Find<Button>(linkPage, "btnSave"), clear = Ui.Find<Button>(linkPage, "btnClear");

                Assert.Equal(new[] { So.Xk }, Ui.Answer(true, () => clear.PerformClick()));

                // A new rule with A empty is refused and focus moves to A. With A set but B empty,
                // focus moves to B.
                add.PerformClick();
                Assert.Equal(new[] { So.Au }, Ui.Answer(true, () => save.PerformClick()));
                Assert.True(A.Focused);
                A.Text = "div";
                Assert.Equal(new[] { So.Jc }, Ui.Answer(true, () => save.PerformClick()));
                Assert.True(B.Focused);
                B.Text = "data-f";
                // A must translate as a CSS selector: "div[" is refused even once B is set.
                A.Text = "div[";
                Assert.Equal(new[] { So.Pv }, Ui.Answer(true, () => save.PerformClick()));
                A.Text = "div";
                E.Text = "a|b";
                F.Text = "x|y";
                save.PerformClick();
                Assert.False(Ui.Find<Panel>(linkPage, "pnEdit").Visible);
                Assert.Equal(1, gv.Rows.Count);
                Assert.Equal("div", gv.Rows[0].Cells["A"].Value);

                // Edit on row 0 loads that rule back into the text boxes.
                Ui.Call(gv, "OnCellClick", new DataGridViewCellEventArgs(gv.Columns["Edit"].Index, 0));
                Assert.Equal("data-f", B.Text);
                A.Text = "div[";
                B.Text = "href";
                // A refused edit must not touch the stored rule, so GetData still gives the old B,
                // "data-f".
                Assert.Equal(new[] { So.Pv }, Ui.Answer(true, () => save.PerformClick()));
                var m = new Ssm();
                linkPage.GetData(linkPage, m);
                Assert.Equal("data-f", m.C12.ToDeserialize<List<DynamicLinkRule>>()[0].B);
                A.Text = "div";
                save.PerformClick();
                Assert.Equal("href", gv.Rows[0].Cells["B"].Value);

                // E and F are stored exactly as typed, pipes included.
                Assert.True(linkPage.GetData(linkPage, m).Ok);
                var rule = Assert.Single(m.C12.ToDeserialize<List<DynamicLinkRule>>());
                Assert.Equal(new[] { "div", "href", "a|b", "x|y" }, new[] { rule.A, rule.B, rule.E, rule.F });

                Ui.Call(gv, "OnCellClick", new DataGridViewCellEventArgs(gv.Columns["Delete"].Index, 0));
                Assert.Equal(0, gv.Rows.Count);

                add.PerformClick();
                A.Text = "a";
                B.Text = "href";
                save.PerformClick();
                Assert.Equal(new[] { Srs.Nu }, Ui.Answer(false, () => clear.PerformClick()));
                Assert.Equal(1, gv.Rows.Count);
                Assert.Equal(new[] { Srs.Nu }, Ui.Answer(true, () => clear.PerformClick()));
                Assert.Equal(0, gv.Rows.Count);
                // An emptied rule list is stored as a null C12, not as an empty list.
                linkPage.GetData(linkPage, m);
                Assert.Null(m.C12);

                // A second load leaves one handler, so Delete removes one rule.
                m.C12 = new List<DynamicLinkRule> { new DynamicLinkRule { Id = Guid.NewGuid(), A = "a", B = "href" }, new DynamicLinkRule { Id = Guid.NewGuid(), A = "img", B = "src" } }.ToSerialize();
                linkPage.BindData(linkPage, m, true);
                Ui.Call(gv, "OnCellClick", new DataGridViewCellEventArgs(gv.Columns["Delete"].Index, 0));
                Assert.Equal("img", Assert.Single(gv.Rows.Cast<DataGridViewRow>()).Cells["A"].Value);
            });
        }

        [Fact]
        public void ClearCacheRemovesTickedFolders()
        {
            string root = Env.AppDir, wv = string.Format(So.Ck, root);
            // One folder is created under each place the dialog clears. A settings file is also
            // written, to check that Wa.Jj is emptied rather than deleted.
            foreach (var d in new[] { Ea.Ft + "/a", Wa.Bx + "/x/y", Wa.Bx + "/z", Wa.Jj + "/s", Wa.Uw + "/site1" }) Directory.CreateDirectory(root + d);
            Directory.CreateDirectory(wv + "/w");
            File.WriteAllText(root + Wa.Jj + "/Ssm.json", "{}");
            Ui.Run(() =>
            {
                var crd = new ClearCache();
                crd.Show();
                var web = Ui.Find<CheckBox>(crd, "cbWebSite");
                // Declining the prompt for the website box must leave the box unticked.
                Assert.Equal(new[] { So.Mg }, Ui.Answer(false, () => web.Checked = true));
                Ui.Pump(() => !web.Checked, 2000);
                Assert.False(web.Checked);
                Ui.Answer(true, () => web.Checked = true);
                Assert.True(web.Checked);

                var btn = Ui.Find<Button>(crd, "BtnClear");
                var seen = Ui.Answer(true, () =>
                {
                    btn.PerformClick();
                    // Clearing counts as finished once the button is enabled again.
                    Ui.Pump(() => btn.Enabled);
                });
                Assert.Equal(new[] { Wa.Te }, seen);
                Assert.Equal(Wa.Ak, Ui.Find<LinkLabel>(crd, "lbMsg").Text);
            });
            // These checks run after Ui.Run returns. Wa.Jj and wv must still exist but be empty,
            // while the other folders are gone.
            Assert.False(Directory.Exists(root + Ea.Ft));
            Assert.False(Directory.Exists(root + Wa.Bx));
            Assert.False(Directory.Exists(root + Wa.Uw));
            Assert.Empty(Directory.GetFileSystemEntries(root + Wa.Jj));
            Assert.Empty(Directory.GetFileSystemEntries(wv));
        }

        [Fact]
        public void RegexTestAndDiff()
        {
            string dir = string.Format(Fs.Bq, Env.AppDir);
            dir.DeleteDirectory(true);
            Ui.Run(() =>
            {
                // Replace feeds tbxB: b shows the replaced text of a, and it updates on every
                // change of a.
                var srt = new RegexTest(new RegexTestArgs { Title = @"(\d+)", Text = "a1", Replace = t => Regex.Replace(t, @"(\d+)", "[$1]") });
                srt.Show();
                Assert.Equal(@"(\d+)", srt.Text);
                TextBox a = Ui.Find<TextBox>(srt, "tbxA"), b = Ui.Find<TextBox>(srt, "tbxB");
                Assert.Equal("a[1]", b.Text);
                a.Text = "x 22\ny";
                Assert.Equal("x [22]\ny", b.Text);

                // Opening the page with its associated program is not supported under Mono.
                Record.Exception(() => Ui.Find<Button>(srt, "btnDiff").PerformClick());
                // The diff writes exactly one page into dir. The lines of a appear as deletions
                // and the replaced lines as insertions.
                string page = File.ReadAllText(Assert.Single(Directory.GetFiles(dir)));
                Assert.Contains("<del>x 22</del>", page);
                Assert.Contains("<ins>x [22]</ins>", page);

                // Whitespace-only input clears b. Diff then only focuses a, and no second page is
                // written.
                a.Text = "  ";
                Assert.Equal("", b.Text);
                Ui.Find<Button>(srt, "btnDiff").PerformClick();
                Assert.True(a.Focused);
                Assert.Single(Directory.GetFiles(dir));
            });
        }

        [Fact]
        public void ConfirmAndNoticeDialogs()
        {
            Ui.Run(() =>
            {
                var owner = new Form();
                owner.Show();
                string ran = null;
                Assert.Equal(new[] { "确定？" }, Ui.Answer(true, () => FormHelper.Confirm(owner, "确定？", () => ran = "yes", () => ran = "no")));
                // Only the yes action has run after the first call.
                Assert.Equal("yes", ran);
                // The no action runs while the dialog is still shown, as the yes action does.
                bool shown = false;
                Ui.Answer(false, () => FormHelper.Confirm(owner, "确定？", () => ran = "yes", () => { ran = "no"; shown = Application.OpenForms.OfType<ConfirmBox>().Any(f => f.Visible); }));
                Assert.Equal("no", ran);
                Assert.True(shown);

                // The notice closes itself after the given time.
                var sw = System.Diagnostics.Stopwatch.StartNew();
                // Two 300 ms notices shown one after the other take about 600 ms. The lower bound
                // of 550 allows for timer granularity, and both must be closed afterwards.
                owner.Message<Form>("提示", 300);
                owner.Success<Form>("成功", 300);
                Assert.InRange(sw.ElapsedMilliseconds, 550, 5000);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is NoticeBox);
            });
        }

        [Fact]
        public void OptionFillers()
        {
            Ui.Run(() =>
            {
                var form = new Form();
                var cb = new ComboBox();
                var tb = new TextBox();
                form.Controls.Add(cb);
                form.Show();

                // Fills three items, selects Mts.Ua and copies it into tb.
                cb.SetUserAgent(tb);
                Assert.Equal(Tool.Handler.Mts.Ua, tb.Text);
                Assert.Equal(Tool.Handler.Mts.Ua, cb.SelectedValue);
                Assert.Equal(3, cb.Items.Count);
                cb.SetCds();
                Assert.Equal(1, cb.SelectedIndex);
                cb.SetFt();
                Assert.Equal(Tool.Handler.Inh.Same, cb.SelectedValue);
                cb.SetOriginalFile();
                Assert.Equal("保留原文件", cb.Text);
                Assert.Equal("0", cb.SelectedValue);
                cb.SetQuantity(2);
                Assert.Equal("3", cb.SelectedValue);
                cb.SetVerification();
                Assert.Equal(2, cb.Items.Count);
                cb.SetBat();
                Assert.Equal(Tool.Handler.Bt.Bat0, cb.SelectedValue);
                cb.Set<Tms>();
                // Index 3 of the Tms items carries the value 30.
                cb.SelectedIndex = 3;
                Assert.Equal(30, cb.SelectedValue);
            });
        }

        [Fact]
        public void ParseCommandPrintsAddressesWithRules()
        {
            Current.Settings = new Ssm { C12 = new List<DynamicLinkRule> { new DynamicLinkRule { Id = Guid.NewGuid(), A = "div", B = "data-f", C = "/dl/" } }.ToSerialize() };
            var old = Console.Out;
            var w = new StringWriter();
            Console.SetOut(w);
            try
            {
                Program.Parse("<img src=\"a.png\"><div data-f=\"r.zip\"></div><script src=\"s.js\"></script>", "http://site.com/d/i.html");
            }
            finally
            {
                Console.SetOut(old);
                Current.Settings = new Ssm();
            }
            var lines = w.ToString().Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Contains("picture\thttp://site.com/d/a.png", lines);
            Assert.Contains("script\thttp://site.com/d/s.js", lines);
            Assert.Contains("file\thttp://site.com/dl/r.zip", lines);
            // Parse sets Current.Host from the host of the page URL.
            Assert.Equal("site.com", Current.Host);
        }

        [Fact]
        public void TreeSkipsNullPagesAndEmptyGroups()
        {
            // Null children are skipped. g2 holds only null, so it gives no node at all, and the
            // remaining group takes the Name of its first page, "B".
            var p = new TreeItem { Name = "B", Text = "b", Page = new Dft() };
            TreeBuilder.Generate(new List<TreeItem>
            {
                new TreeItem { Text = "g1", Children = new List<TreeItem> { null, p, new TreeItem { Name = "C", Text = "c", Page = new Crh() } } },
                new TreeItem { Text = "g2", Children = new List<TreeItem> { null } }
            }, out var tns, out var ucs);
            var g = Assert.Single(tns);
            Assert.Equal("B", g.Name);
            Assert.Equal(new[] { "B", "C" }, g.Nodes.Cast<TreeNode>().Select(n => n.Name));
            Assert.Equal(2, ucs.Count);
        }

        [Fact]
        public void DeleteDirectoryKeepsTheFolderWhenAsked()
        {
            string dir = Env.AppDir + "del-test";
            Directory.CreateDirectory(dir + "/a/b");
            File.WriteAllText(dir + "/f.txt", "x");
            Assert.True(dir.DeleteDirectory(false));
            Assert.True(Directory.Exists(dir));
            Assert.Empty(Directory.GetFileSystemEntries(dir));
            Assert.True(dir.DeleteDirectory(true));
            Assert.False(Directory.Exists(dir));
            // Deleting a folder that no longer exists still returns true.
            Assert.True(dir.DeleteDirectory(true));
        }

        [Fact]
        public void LastPageTokenIsSignedAndABadFileIsIgnored()
        {
            var token = SignedToken.GetToken(new KeyValue<int, int> { Key = 2, Value = 1 }, Tw.Na);
            var back = SignedToken.GetModel<KeyValue<int, int>>(token, Tw.Na);
            Assert.Equal(2, back.Key);
            Assert.Equal(1, back.Value);
            // A token checked with another key, or a string that is not a token, gives null rather
            // than throwing.
            Assert.Null(SignedToken.GetModel<KeyValue<int, int>>(token, "other"));
            Assert.Null(SignedToken.GetModel<KeyValue<int, int>>("garbage", Tw.Na));

            // Both a stored file that is not a token and a token whose Key 99 matches no page must
            // fall back to Dft.
            File.WriteAllText(string.Format(Tw.Fg, Env.AppDir).CreateDirByFilePath(), "garbage");
            Ui.Run(() => Assert.Equal("Dft", Ui.Find<TreeView>(OpenSettings(), "tv").SelectedNode.Name));
            File.WriteAllText(string.Format(Tw.Fg, Env.AppDir), SignedToken.GetToken(new KeyValue<int, int> { Key = 99, Value = 0 }, Tw.Na));
            Ui.Run(() => Assert.Equal("Dft", Ui.Find<TreeView>(OpenSettings(), "tv").SelectedNode.Name));
        }
    }
}
