using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tool.Models;

namespace Tool.MainForm
{
    /// <summary>
    /// 配置页
    /// </summary>
    internal interface IUc
    {
        string Name { get; }

        /// <summary>
        /// 绑定数据
        /// </summary>
        Action<IUc, Ssm, bool> Gdv { get; set; }

        /// <summary>
        /// 获取数据
        /// </summary>
        Func<IUc, Ssm, Rcm> Sdv { get; set; }
    }

    /// <summary>
    /// 配置页保存结果
    /// </summary>
    internal class Rcm
    {
        public bool Ok { get; set; } = true;
        public string Msg { get; set; }
        public TextBox Tbx { get; set; }
        public ComboBox Cbx { get; set; }
        public NumericUpDown Nud { get; set; }
    }

    /// <summary>
    /// 配置树节点
    /// </summary>
    internal class Nt
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public IUc Uc { get; set; }
        public List<Nt> Childs { get; set; }
    }

    /// <summary>
    /// 动态链接弹窗参数
    /// </summary>
    internal class Pql
    {
        /// <summary>
        /// 是否添加
        /// </summary>
        public bool A { get; set; }
        public Qlm M { get; set; }
        public Action<Qlm> F { get; set; }
    }

    /// <summary>
    /// 正则测试参数
    /// </summary>
    internal class Stp
    {
        public string T { get; set; }
        public string S { get; set; }
        /// <summary>
        /// 不区分大小写、多行模式、单行模式
        /// </summary>
        public (bool A, bool B, bool C) P { get; set; }
        public Func<string, string> Fun { get; set; }
    }

    /// <summary>
    /// 文本差异
    /// </summary>
    internal class Dfm
    {
        public string A { get; set; }
        public string B { get; set; }
    }

    internal static class Tnh
    {
        /// <summary>
        /// Tree nodes and page controls; null pages and groups left empty are skipped. A group
        /// node carries its first page's Name.
        /// </summary>
        internal static void Generate(List<Nt> nodes, out TreeNode[] tns, out List<IUc> ucs)
        {
            var list = new List<TreeNode>();
            ucs = new List<IUc>();
            foreach (var g in nodes)
            {
                var pages = (g.Childs ?? new List<Nt>()).Where(p => p != null).ToList();
                if (pages.Count == 0) continue;
                var gn = new TreeNode(g.Text) { Name = pages[0].Name };
                foreach (var p in pages)
                {
                    gn.Nodes.Add(new TreeNode(p.Text) { Name = p.Name });
                    ucs.Add(p.Uc);
                }
                gn.Expand();
                list.Add(gn);
            }
            tns = list.ToArray();
        }
    }
}
