/*
 * Builds a settings window with a two-level tree of groups and option pages, and loads and saves
 * the settings model through a shared data accessor. InitData creates every page and its tree
 * item. The constructor then adds the nodes and pages to the form, selects a default page and
 * restores the last page the user clicked from a signed file. Saving asks each page in turn to
 * copy its fields into one model and stops at the first page that refuses. After a successful save
 * or reset, Reload pushes the stored model back into every page and into Current.Settings.
 */
using DwrUtility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Tool.Common;
using Tool.DataAccess;
using Tool.Models;

namespace Tool.MainForm
{
    [ToolboxItem(false)]
    internal partial class Settings : DwrUi.Forms.BaseForm
    {
        /// <summary>
        /// Static, so every Settings window reads and writes through the same accessor.
        /// </summary>
        private static readonly SettingDa<Ssm> Da = new SettingDa<Ssm>();

        /// <summary>
        /// Set only by Highlight; btnOk_Click compares against it so it does not switch to a page
        /// that is already showing.
        /// </summary>
        private TreeNode SelectedNode { get; set; }

        private List<IPage> Pages { get; set; }

        public TreeNode[] Nodes { get; set; }

        /// <summary>
        /// Each call to Node&lt;T&gt; creates its page at once, so all pages exist before the form
        /// is shown. Entries built with a Mem argument are null when Obe.Hm rejects that value, so
        /// a group's child array can hold nulls.
        /// </summary>
        private void InitData()
        {
            var nodes = new List<TreeItem>();

            nodes.Add(Node(So.Sb,
                new[]{
                        Node<Dft>(So.Oy), Node<Crh>(So.Qr), Node<Ssc>(So.Vp),
                        Node<Aus>(So.Gl), Node<Fsp>(So.Nn)
                }));
            nodes.Add(Node(So.Vl,
                new[] {
                        Node<Sag>(So.Lg), Node<Slk>(So.Jq), Node<DynamicLinkPage>(So.Rj),
                        Node<Svd>(So.Vm)
                }));
            nodes.Add(Node(So.Jd,
                new[] {
                        Node<Msl>(So.Ne), Node<Ecd>(So.Es)
                }));
            nodes.Add(Node(So.Hz,
                new[] {
                        Node<Srq>(So.Bp), Node<Dcs>(So.Pz)
                }));
            nodes.Add(Node(So.Gp,
                new[] {
                        Node<Scf>(So.Bh,Mem.F2),
                        Node<Dcd>(So.Cz),
                        Node<Rsr>(So.Eo, Mem.F1),
                        Node<Rrp>(So.Ea, Mem.F5),
                        Node<Edg>(So.Em),
                        Node<Rds>(So.He),
                        Node<Hlk>(So.Be, Mem.F7),
                        Node<Itc>(So.Wn, Mem.F3),
                        Node<Kls>(So.Kx)
                }));
            nodes.Add(Node(So.Vc,
                new[] {
                        Node<Qrp>(So.Dc),
                        Node<Srr>(So.Uz),
                        Node<Sqi>(So.Pm),
                        Node<Sri>(So.Ih,Mem.Q),
                        Node<Tdk>(So.Fz,Mem.W),
                        Node<Ilk>(So.Dh),
                        Node<Skl>(So.Ia),
                }));
            nodes.Add(Node(So.Pa,
                new[] {
                        Node<Str>(So.Ri),
                        Node<Stns>(So.Ew),
                }));
            nodes.Add(Node(So.Qe,
                new[] {
                        Node<Gf>(So.Gu, Mem.F8),
                        Node<Srn>(So.Al),
                }));
            nodes.Add(Node(So.Uk,
                new[] {
                        Node<Btd>(So.Nt,Mem.F9),
                        Node<Brr>(So.Vd,Mem.F10)
                }));
            nodes.Add(Node(So.Gy,
                new[] {
                        Node<Spy>(So.Ps,Mem.F6),
                }));
            nodes.Add(Node(So.Aq,
                new[] {
                        Node<Rce>(So.Bj,Mem.F4),
                        Node<Mfs>(So.Od),
                }));
            // Pages must come out as IPage instances that are also UserControls, because the
            // constructor casts each one.
            TreeBuilder.Generate(nodes, out var tns, out var ucs);
            Nodes = tns;
            Pages = ucs;
        }

        public Settings()
        {
            InitializeComponent();
            this.InitData();

            // The file at this path holds the position of the last clicked node and is reread the
            // next time the form opens.
            var lastPagePath = string.Format(Tw.Fg, Env.AppDir).CreateDirByFilePath();

            tv.Nodes.AddRange(Nodes);
            tv.NodeMouseClick += (sender, e) =>
            {
                // Stores the position as group index and child index. For example, the third child
                // of the second group gives Key 1, Value 2. A group node itself gives its own
                // index and 0.
                var pidx = e.Node.Parent == null ? e.Node.Index : e.Node.Parent.Index;
                var cidx = e.Node.Parent == null ? 0 : e.Node.Index;
                var controlname = e.Node.Name;
                var item = new KeyValue<int, int> { Key = pidx, Value = cidx };
                // The position is signed with Tw.Na, and GetModel reads it back with the same key.
                var tag = SignedToken.GetToken(item, Tw.Na);
                File.WriteAllText(lastPagePath, tag, new UTF8Encoding(true));
                ShowPage(controlname, e.Node.FullPath);
            };
            tv.ItemHeight = 22;

            for (int i = 0; i < Pages.Count; i++)
            {
                // This cast throws if a page is not a UserControl.
                var uc = (UserControl)Pages[i];
                // Only the first page starts visible; ShowPage below shows the selected one instead.
                uc.Visible = i == 0;
                uc.AutoScaleMode = AutoScaleMode.None;
                uc.BackColor = Color.White;
                // Matches panel1's size in the designer, so each page fills the panel.
                uc.Size = new Size(723, 580);
                panel1.Controls.Add(uc);
            }

            if (tv.Nodes.Count > 0)
            {
                // This needs the first group to have at least one child.
                var node = tv.Nodes[0].Nodes[0];
                tv.SelectedNode = node;
                ShowPage(node.Name, node.FullPath);
            }

            if (File.Exists(lastPagePath))
            {
                var tags = SignedToken.GetModel<KeyValue<int, int>>(File.ReadAllText(lastPagePath, Encoding.UTF8), Tw.Na);
                // The bounds checks stop a stale file from indexing past the current tree. In that
                // case the default page from above stays selected.
                if (tags != null && tags.Key >= 0 && tags.Value >= 0 && tags.Key < tv.Nodes.Count && tags.Value < tv.Nodes[tags.Key].Nodes.Count)
                {
                    var node = tv.Nodes[tags.Key].Nodes[tags.Value];
                    tv.SelectedNode = node;
                    ShowPage(node.Name, node.FullPath);
                }
            }

            // The true flag tells each page's BindData that this is the first fill.
            Reload(true);
        }

        /// <summary>
        /// Clears the highlight from every node at every depth before Highlight marks one.
        /// </summary>
        private void ResetColors(TreeNodeCollection ns)
        {
            if (ns.Count == 0) return;
            foreach (TreeNode tn in ns)
            {
                tn.BackColor = Color.White;
                tn.ForeColor = Color.Black;
                ResetColors(tn.Nodes);
            }
        }

        private void Highlight(TreeNode tn)
        {
            tn.BackColor = Color.FromArgb(64, 150, 236);
            tn.ForeColor = Color.White;
            SelectedNode = tn;
        }

        /// <summary>
        /// Depth-first search that returns the first node whose FullPath equals fp. FullPath works
        /// here because these same TreeNode objects were added to tv.
        /// </summary>
        private TreeNode FindByPath(TreeNode[] nodes, string fp = null)
        {
            foreach (var node in nodes)
            {
                if (node.FullPath == fp) return node;
                if (node.Nodes.Count > 0)
                {
                    var tn = FindByPath(node.Nodes.Cast<TreeNode>().ToArray(), fp);
                    if (tn != null) return tn;
                }
            }
            return null;
        }

        /// <summary>
        /// Depth-first search by name. When a node matches, a direct child with the same name wins
        /// over the node itself.
        /// </summary>
        private TreeNode FindByName(TreeNode[] nodes, string nn)
        {
            foreach (var node in nodes)
            {
                if (node.Name == nn)
                {
                    var tnp = node.Nodes.Cast<TreeNode>().ToList().Find(p => p.Name == nn);
                    return tnp ?? node;
                }
                if (node.Nodes.Count > 0)
                {
                    var tn = FindByName(node.Nodes.Cast<TreeNode>().ToArray(), nn);
                    if (tn != null) return tn;
                }
            }
            return null;
        }

        internal void ShowPage(string nn, string fp = null)
        {
            // A path names a single node. A name is used when no path is given, as in btnOk_Click.
            var tn = fp == null ? FindByName(Nodes, nn) : FindByPath(Nodes, fp);
            ResetColors(tv.Nodes);
            Highlight(tn);

            // The search is recursive, but only panel1's direct children are hidden below.
            // Afterwards the first control found by name is made visible.
            var tmps = panel1.Controls.Find(nn, true);

            foreach (var item in panel1.Controls)
            {
                ((Control)item).Visible = false;
            }

            if (tmps.Length > 0)
                tmps[0].Visible = true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // All pages write into this one model, so nothing reaches storage unless every page
            // accepts its input.
            var model = Da.Get();
            foreach (var item in Pages)
            {
                var rcm = item.GetData(item, model);
                if (!rcm.Ok)
                {
                    // Later pages are not checked once one fails. The user is taken to the failing
                    // page and its field gets focus.
                    if (SelectedNode?.Name != item.Name) ShowPage(item.Name);
                    if (!rcm.Msg.IsWhiteSpace())
                        FormHelper.Message<Settings>(this, rcm.Msg, 2500);
                    FocusField(rcm);
                    return;
                }
            }
            // A failed write keeps the pages as edited, so nothing is lost.
            if (!Da.Save(model))
            {
                FormHelper.Message<Settings>(this, Wa.Sf, 2500);
                return;
            }
            FormHelper.Success<Settings>(this, Wa.Tx, 500);
            // Pages are refilled from the stored model so they show what was saved, and
            // Current.Settings gets the same model.
            Reload(false);
        }

        /// <summary>
        /// Uses only the first field that is set, in the order Tbx, Cbx, Nud. Text is selected so
        /// the user can retype it.
        /// </summary>
        private static void FocusField(SaveResult res)
        {
            if (res.Tbx != null)
            {
                res.Tbx.Focus();
                if (!res.Tbx.Text.IsWhiteSpace())
                    res.Tbx.SelectAll();
            }
            else if (res.Cbx != null)
            {
                res.Cbx.Focus();
                if (!res.Cbx.Text.IsWhiteSpace() || !res.Cbx.SelectedText.IsWhiteSpace())
                    res.Cbx.SelectAll();
            }
            else if (res.Nud != null)
            {
                res.Nud.Focus();
                // For the numeric box, Select runs only when its text is not a whole number.
                if (!int.TryParse(res.Nud.Text, out _))
                    res.Nud.Select();
            }
        }

        private void lblReset_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Nothing is shown if this save fails, and the pages keep their current values.
            var model = new Ssm(Gv.A19);
            if (Da.Save(model))
            {
                FormHelper.Success<Settings>(this, Tg.Jc, 500);
                Reload(false);
            }
        }

        private void Reload(bool first)
        {
            var model = Da.Get();
            foreach (var uc in Pages)
            {
                uc.BindData(uc, model, first);
            }
            // The same model instance that fills the pages also becomes Current.Settings.
            Current.Settings = model;
        }

        /// <summary>
        /// Every key message goes through FormHelper.Esc, and its return value decides whether the
        /// key counts as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) => FormHelper.Esc(this, msg, keyData);

        /// <summary>
        /// Builds a group item. Its children are the array as given, null entries included.
        /// </summary>
        private static TreeItem Node(string text, TreeItem[] ns) => new TreeItem { Text = text, Children = ns.ToList() };

        private static TreeItem Node<T>(string text, Mem mem) where T : IPage, new()
        {
            // Returning null leaves that page out of its group wherever TreeBuilder skips null
            // items.
            if (!Obe.Hm(mem)) return null;
            return Node<T>(text);
        }

        private static TreeItem Node<T>(string text) where T : IPage, new()
        {
            var uc = new T();
            // This name is what ShowPage and FindByName use to match a tree node to its control in
            // panel1. It is null when T is not a UserControl.
            var name = (uc as UserControl)?.Name;
            return new TreeItem
            {
                Name = name,
                Page = uc,
                Text = text,
                Children = null
            };
        }
    }
}
