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
    internal partial class Stg : DwrUi.Forms.BaseForm
    {
        private static readonly ScDa<Ssm> Da = new ScDa<Ssm>();

        private TreeNode Sn { get; set; }

        private List<IUc> Ucs { get; set; }

        public TreeNode[] Ns { get; set; }

        private void InitData()
        {
            var nodes = new List<Nt>();

            nodes.Add(Ant(So.Sb,
                new[]{
                        Ant<Dft>(So.Oy), Ant<Crh>(So.Qr), Ant<Ssc>(So.Vp),
                        Ant<Aus>(So.Gl), Ant<Fsp>(So.Nn)
                }));
            nodes.Add(Ant(So.Vl,
                new[] {
                        Ant<Sag>(So.Lg), Ant<Slk>(So.Jq), Ant<Sql>(So.Rj),
                        Ant<Svd>(So.Vm)
                }));
            nodes.Add(Ant(So.Jd,
                new[] {
                        Ant<Msl>(So.Ne), Ant<Ecd>(So.Es)
                }));
            nodes.Add(Ant(So.Hz,
                new[] {
                        Ant<Srq>(So.Bp), Ant<Dcs>(So.Pz)
                }));
            nodes.Add(Ant(So.Gp,
                new[] {
                        Ant<Scf>(So.Bh,Mem.F2),
                        Ant<Dcd>(So.Cz),
                        Ant<Rsr>(So.Eo, Mem.F1),
                        Ant<Rrp>(So.Ea, Mem.F5),
                        Ant<Edg>(So.Em),
                        Ant<Rds>(So.He),
                        Ant<Hlk>(So.Be, Mem.F7),
                        Ant<Itc>(So.Wn, Mem.F3),
                        Ant<Kls>(So.Kx)
                }));
            nodes.Add(Ant(So.Vc,
                new[] {
                        Ant<Qrp>(So.Dc),
                        Ant<Srr>(So.Uz),
                        Ant<Sqi>(So.Pm),
                        Ant<Sri>(So.Ih,Mem.Q),
                        Ant<Tdk>(So.Fz,Mem.W),
                        Ant<Ilk>(So.Dh),
                        Ant<Skl>(So.Ia),
                }));
            nodes.Add(Ant(So.Pa,
                new[] {
                        Ant<Str>(So.Ri),
                        Ant<Stns>(So.Ew),
                }));
            nodes.Add(Ant(So.Qe,
                new[] {
                        Ant<Gf>(So.Gu, Mem.F8),
                        Ant<Srn>(So.Al),
                }));
            nodes.Add(Ant(So.Uk,
                new[] {
                        Ant<Btd>(So.Nt,Mem.F9),
                        Ant<Brr>(So.Vd,Mem.F10)
                }));
            nodes.Add(Ant(So.Gy,
                new[] {
                        Ant<Spy>(So.Ps,Mem.F6),
                }));
            nodes.Add(Ant(So.Aq,
                new[] {
                        Ant<Rce>(So.Bj,Mem.F4),
                        Ant<Mfs>(So.Od),
                }));
            Tnh.Generate(nodes, out var tns, out var ucs);
            Ns = tns;
            Ucs = ucs;
        }

        public Stg()
        {
            InitializeComponent();
            this.InitData();

            var pd = Tw.Na;
            var ph = string.Format(Tw.Fg, E.D5).CreateDirByFilePath();

            tv.Nodes.AddRange(Ns);
            tv.NodeMouseClick += (sender, e) =>
            {
                // A click on a group node stores the group's own index with child 0, so reopening
                // lands on that group's first page.
                var pidx = e.Node.Parent == null ? e.Node.Index : e.Node.Parent.Index;
                var cidx = e.Node.Parent == null ? 0 : e.Node.Index;
                var controlname = e.Node.Name;
                var item = new KeyValue<int, int> { Key = pidx, Value = cidx };
                var tag = Thr.GetToken(item, pd);
                // Rewritten on every click, with a byte order mark, so the dialog reopens on the
                // last page clicked.
                File.WriteAllText(ph, tag, new UTF8Encoding(true));
                Suc(controlname, e.Node.FullPath);
            };
            tv.ItemHeight = 22;

            for (int i = 0; i < Ucs.Count; i++)
            {
                var uc = (UserControl)Ucs[i];
                // Only the first page starts visible; Suc below shows the selected one instead.
                uc.Visible = i == 0;
                uc.AutoScaleMode = AutoScaleMode.None;
                uc.BackColor = Color.White;
                uc.Size = new Size(723, 580);
                panel1.Controls.Add(uc);
            }

            if (tv.Nodes.Count > 0)
            {
                // Assumes the first group has at least one page. This default is replaced below
                // when a valid saved position exists.
                var node = tv.Nodes[0].Nodes[0];
                tv.SelectedNode = node;
                Suc(node.Name, node.FullPath);
            }

            if (File.Exists(ph))
            {
                var tags = Thr.GetModel<KeyValue<int, int>>(File.ReadAllText(ph, Encoding.UTF8), pd);
                // The saved indices can point past the current tree, because pages whose feature
                // is off are left out. Both indices are checked against the live node counts
                // before use, and a bad or unreadable file keeps the default page.
                if (tags != null && tags.Key >= 0 && tags.Value >= 0 && tags.Key < tv.Nodes.Count && tags.Value < tv.Nodes[tags.Key].Nodes.Count)
                {
                    var node = tv.Nodes[tags.Key].Nodes[tags.Value];
                    tv.SelectedNode = node;
                    Suc(node.Name, node.FullPath);
                }
            }

            Reload(true);
        }

        private void Sc(TreeNodeCollection ns)
        {
            if (ns.Count == 0) return;
            foreach (TreeNode tn in ns)
            {
                tn.BackColor = Color.White;
                tn.ForeColor = Color.Black;
                Sc(tn.Nodes);
            }
        }

        private void Ss(TreeNode tn)
        {
            tn.BackColor = Color.FromArgb(64, 150, 236);
            tn.ForeColor = Color.White;
            // Read on save to tell whether the failing page is already shown.
            Sn = tn;
        }

        private TreeNode Gn(TreeNode[] nodes, string fp = null)
        {
            foreach (var node in nodes)
            {
                if (node.FullPath == fp) return node;
                if (node.Nodes.Count > 0)
                {
                    var tn = Gn(node.Nodes.Cast<TreeNode>().ToArray(), fp);
                    if (tn != null) return tn;
                }
            }
            return null;
        }

        private TreeNode Gnn(TreeNode[] nodes, string nn)
        {
            foreach (var node in nodes)
            {
                if (node.Name == nn)
                {
                    // A child with the same name as the matching node wins over that node.
                    var tnp = node.Nodes.Cast<TreeNode>().ToList().Find(p => p.Name == nn);
                    return tnp ?? node;
                }
                if (node.Nodes.Count > 0)
                {
                    var tn = Gnn(node.Nodes.Cast<TreeNode>().ToArray(), nn);
                    if (tn != null) return tn;
                }
            }
            return null;
        }

        internal void Suc(string nn, string fp = null)
        {
            // With no path, the page is found by control name alone, as when validation jumps to a
            // failing page.
            var tn = fp == null ? Gnn(Ns, nn) : Gn(Ns, fp);
            Sc(tv.Nodes);
            Ss(tn);

            var tmps = panel1.Controls.Find(nn, true);

            // Every page is hidden first; if no control has the name, the panel stays empty.
            foreach (var item in panel1.Controls)
            {
                ((Control)item).Visible = false;
            }

            if (tmps.Length > 0)
                tmps[0].Visible = true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            var model = Da.Get();
            // Pages are checked in tree order and the first failure stops the save, so the model
            // is stored only once every page has written into it without error.
            foreach (var item in Ucs)
            {
                var rcm = item.Sdv(item, model);
                if (!rcm.Ok)
                {
                    // Switches pages only when the failing page isn't already shown, so the
                    // message and focus land on the right page.
                    if (Sn?.Name != item.Name) Suc(item.Name);
                    if (!rcm.Msg.IsWhiteSpace())
                        Oet.Message<Stg>(this, rcm.Msg, 2500);
                    Sv(rcm);
                    return;
                }
            }
            // A failed write keeps the pages as edited, so nothing is lost.
            if (!((BsDa<Ssm>)Da).Upone(model))
            {
                Oet.Message<Stg>(this, Wa.Sf, 2500);
                return;
            }
            Oet.Success<Stg>(this, Wa.Tx, 500);
            // Pages are refilled from the stored model so they show what was saved, and Ind.C gets
            // the same model.
            Reload(false);
        }

        private static void Sv(Rcm res)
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
                // The text is selected only when it isn't a whole number.
                if (!int.TryParse(res.Nud.Text, out _))
                    res.Nud.Select();
            }
        }

        private void lblReset_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var model = new Ssm(Gv.A19);
            // Pages are refilled only when the defaults were stored.
            if (((BsDa<Ssm>)Da).Upone(model))
            {
                Oet.Success<Stg>(this, Tg.Jc, 500);
                Reload(false);
            }
        }

        private void Reload(bool first)
        {
            var model = Da.Get();
            foreach (var uc in Ucs)
            {
                uc.Gdv(uc, model, first);
            }
            Ind.C = model;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) => Oet.Esc(this, msg, keyData);

        private static Nt Ant(string text, Nt[] ns) => new Nt { Text = text, Childs = ns.ToList() };

        private static Nt Ant<T>(string text, Mem mem) where T : IUc, new()
        {
            // Returns null when the feature is off, so that page gets no node and no control.
            if (!Obe.Hm(mem)) return null;
            return Ant<T>(text);
        }

        private static Nt Ant<T>(string text) where T : IUc, new()
        {
            var uc = new T();
            var name = (uc as UserControl)?.Name;
            return new Nt
            {
                Name = name,
                Uc = uc,
                Text = text,
                Childs = null
            };
        }
    }
}
