/*
 * Defines what a settings page must provide and the small data carriers passed around the settings
 * dialog. IPage exposes a name plus two delegates: one fills the page from an Ssm model, the other
 * writes the page back into the model and returns a SaveResult. TreeBuilder turns groups of
 * TreeItems into TreeNodes and a page list in one pass. Pages are added in the same order as their
 * nodes, so tree order and page order line up.
 */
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
    internal interface IPage
    {
        string Name { get; }

        /// <summary>
        /// 绑定数据
        /// </summary>
        Action<IPage, Ssm, bool> BindData { get; set; }

        /// <summary>
        /// 获取数据
        /// </summary>
        Func<IPage, Ssm, SaveResult> GetData { get; set; }
    }

    /// <summary>
    /// 配置页保存结果
    /// </summary>
    internal class SaveResult
    {
        /// <summary>
        /// Defaults to true, so a page signals failure only by setting it to false. The dialog
        /// focuses Tbx, then Cbx, then Nud, whichever is set first.
        /// </summary>
        public bool Ok { get; set; } = true;
        public string Msg { get; set; }
        public TextBox Tbx { get; set; }
        public ComboBox Cbx { get; set; }
        public NumericUpDown Nud { get; set; }
    }

    /// <summary>
    /// 配置树节点
    /// </summary>
    internal class TreeItem
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public IPage Page { get; set; }
        public List<TreeItem> Children { get; set; }
    }

    /// <summary>
    /// 动态链接弹窗参数
    /// </summary>
    internal class RuleEdit
    {
        /// <summary>
        /// 是否添加
        /// </summary>
        public bool IsAdd { get; set; }
        public DynamicLinkRule Rule { get; set; }
        public Action<DynamicLinkRule> Done { get; set; }
    }

    /// <summary>
    /// 正则测试参数
    /// </summary>
    internal class RegexTestArgs
    {
        public string Title { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// 不区分大小写、多行模式、单行模式
        /// </summary>
        public (bool IgnoreCase, bool Multiline, bool Singleline) Options { get; set; }
        public Func<string, string> Replace { get; set; }
    }

    /// <summary>
    /// 文本差异
    /// </summary>
    internal class DiffText
    {
        public string Old { get; set; }
        public string New { get; set; }
    }

    internal static class TreeBuilder
    {
        /// <summary>
        /// Tree nodes and page controls; null pages and groups left empty are skipped. A group
        /// node carries its first page's Name.
        /// </summary>
        internal static void Generate(List<TreeItem> nodes, out TreeNode[] tns, out List<IPage> ucs)
        {
            var list = new List<TreeNode>();
            ucs = new List<IPage>();
            foreach (var g in nodes)
            {
                // A group with null Children counts as empty. Null entries, the pages whose
                // feature is off, are dropped here.
                var pages = (g.Children ?? new List<TreeItem>()).Where(p => p != null).ToList();
                if (pages.Count == 0) continue;
                // The group node shares its first page's Name, so clicking a group shows that
                // first page.
                var gn = new TreeNode(g.Text) { Name = pages[0].Name };
                foreach (var p in pages)
                {
                    gn.Nodes.Add(new TreeNode(p.Text) { Name = p.Name });
                    // Pages are appended in tree order, which is also the order in which saving
                    // checks them.
                    ucs.Add(p.Page);
                }
                gn.Expand();
                list.Add(gn);
            }
            // Skipped groups get no node, so the indices of later groups shift down.
            tns = list.ToArray();
        }
    }
}
