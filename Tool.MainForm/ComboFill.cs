/*
 * Fills WinForms combo boxes with fixed or enum-derived choices. Each extension method builds a
 * dictionary from display text to value. The private Set overloads turn that dictionary into an
 * ArrayList of ComboItem objects, bind it through DisplayMember and ValueMember, then select a
 * default index. Set<T> does the same for an enum using ComboIntItem, so its SelectedValue is an
 * int. Every other list yields string values, so callers get "0", "1" and so on rather than
 * numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DwrUtility;
using Tool.Models;
using Tool.Common;
using Tool.Handler;

namespace Tool.MainForm
{
    /// <summary>
    /// Binding target for string-valued lists: DisplayText is what the box shows and RealValue is
    /// what SelectedValue returns. The property names must match the strings given as DisplayMember
    /// and ValueMember.
    /// </summary>
    internal class ComboItem
    {
        public string DisplayText { get; }
        public string RealValue { get; }

        public ComboItem(string showText, string realVal)
        {
            DisplayText = showText;
            RealValue = realVal;
        }
    }
    /// <summary>
    /// Same as ComboItem but with an int value, used for enum-backed lists.
    /// </summary>
    internal class ComboIntItem
    {
        public string DisplayText { get; }
        public int RealValue { get; }

        public ComboIntItem(string showText, int realVal)
        {
            DisplayText = showText;
            RealValue = realVal;
        }
    }

    internal static class ComboFill
    {
        internal static void Set<T>(this ComboBox cbx) where T : struct
        {
            // The description dictionary's int keys become the values and its descriptions become
            // the display text; no index is set here, so the selection is left to the binding.
            var dict = EnumHelper.GetValueDescriptionDict<T>();
            var ar = new ArrayList();
            foreach (var pair in dict)
            {
                ar.Add(new ComboIntItem(pair.Value, pair.Key));
            }
            
            cbx.DisplayMember = "DisplayText";
            cbx.ValueMember = "RealValue";
            cbx.DataSource = ar;
        }

        /// <summary>
        /// Read from Inh.Same on every access and used as both text and value for the first entry
        /// of several lists.
        /// </summary>
        private static string Same => Inh.Same;

        private static void Set(ComboBox cb, Dictionary<string, string> dict, string text)
        {
            // Finds the position of the entry whose value IsEqual to text. With no match,
            // FindIndex returns -1, and setting SelectedIndex to -1 clears the selection.
            var index = dict.ToList().FindIndex(p => p.Value.IsEqual(text));

            Set(cb, dict, index);
        }

        private static void Set(ComboBox cb, Dictionary<string, string> dict, int selectedIndex)
        {
            // The list is bound before the index is set because SelectedIndex refers to the newly
            // bound items; an index outside -1 to count-1 throws ArgumentOutOfRangeException.
            Set(cb, dict);
            cb.SelectedIndex = selectedIndex;
        }

        private static void Set(ComboBox cb, Dictionary<string, string> dict)
        {
            var ar = new ArrayList();
            foreach (var pair in dict)
            {
                // The dictionary key becomes the shown text and its value becomes RealValue, so
                // each caller writes its dictionary as display text to value.
                ar.Add(new ComboItem(pair.Key, pair.Value));
            }

            // DisplayMember and ValueMember are set before DataSource, so the items appear with
            // the right members as soon as the list is bound.
            cb.DisplayMember = "DisplayText";
            cb.ValueMember = "RealValue";
            cb.DataSource = ar;
        }

        /// <summary>
        /// UA
        /// </summary>
        internal static void SetUserAgent(this ComboBox cb,TextBox tb)
        {
            // The text box starts with Mts.Ua, and index 0 selects the entry with that same value,
            // so the box and the text agree.
            tb.Text = Mts.Ua;

            var dict = new Dictionary<string, string> { { "电脑Chrome", Mts.Ua }, { "手机Chrome", "Mozilla/5.0 (iPhone; CPU iPhone OS 13_2_3 like Mac OS X) AppleWebKit/605.1.15 (KHTML, like Gecko) Version/13.0.3 Mobile/15E148 Safari/604.1" } };
            var custom = Current.UserAgents;

            // A null or empty custom list is skipped. Custom names must differ from the two
            // built-in names and from the final entry's name, because Dictionary.Add throws
            // ArgumentException on a repeated key.
            if (custom != null && custom.Count > 0)
            {
                foreach (var i in custom)
                {
                    dict.Add(i.Key, i.Value);
                }
            }

            // The last entry has an empty value, so selecting it gives an empty RealValue.
            dict.Add("自定义UA", "");
            Set(cb, dict, 0);
        }

        /// <summary>
        /// 保存
        /// </summary>
        internal static void SetCds(this ComboBox cb)
        {
            // Both entries use their text as their value, and index 1 preselects the second entry.
            var dict = new Dictionary<string, string> { { Same, Same }, { "保存到根目录", "保存到根目录" } };
            Set(cb, dict, 1);
        }

        /// <summary>
        /// 原文件
        /// </summary>
        internal static void SetOriginalFile(this ComboBox cb)
        {
            // The enum dictionary is flipped, so the description is shown and the enum number, as
            // a string, is the value.
            var dict = EnumHelper.GetValueDescriptionDict<OriginalFile>().ToDictionary(p => p.Value, p => p.Key.ToString());
            Set(cb, dict, 0);
        }

        /// <summary>
        /// 原JS
        /// </summary>
        internal static void SetOriginalJs(this ComboBox cb)
        {
            var dict = EnumHelper.GetValueDescriptionDict<OriginalJs>().ToDictionary(p => p.Value, p => p.Key.ToString());
            Set(cb, dict, 0);
        }

        /// <summary>
        /// path
        /// </summary>
        internal static void SetPath(this ComboBox cb)
        {
            var dict = new Dictionary<string, string> { { "相对路径", "0" }, { "绝对路径", "1" } };
            Set(cb, dict, 0);
        }

        /// <summary>
        /// 数量
        /// </summary>
        internal static void SetQuantity(this ComboBox cb, int sel = 0)
        {
            // SetQuantity lets callers choose the preselected index; sel must be within the item count.
            var dict = EnumHelper.GetValueDescriptionDict<Quantity>().ToDict(d => d.Value, d => d.Key.ToString());

            // With the default sel of 0, the first enum description is selected.
            Set(cb, dict, sel);
        }

        /// <summary>
        /// 文件操作
        /// </summary>
        internal static void SetLink(this ComboBox cb)
        {
            // The values are the strings "0" to "2" in display order, so a caller reading
            // SelectedValue gets a string, not an int.
            var dict = new Dictionary<string, string> { { "关闭", "0" }, { "智能识别", "1" }, { "匹配识别", "2" } };
            Set(cb, dict, 0);
        }

        /// <summary>
        /// 正则
        /// </summary>
        internal static void SetReg(this ComboBox cb)
        {
            var dict = new Dictionary<string, string> {
                { "-", "0" },
                { "匹配测试文本的开始", "1" },
                { "匹配测试文本的结束", "2" },
                { "匹配测试文本的开始和结束", "3" }
            };
            Set(cb, dict, 0);
        }

        /// <summary>
        /// 翻译
        /// </summary>
        internal static void SetTranslation(this ComboBox cb)
        {
            var dict = new Dictionary<string, string> {
                { "-", "0" },
                { "标准版[免费]（每秒翻译1个）", "1" },
                { "高级版（每秒翻译10个）", "2" },
                { "尊享版（每秒翻译100个）", "3" }
            };
            Set(cb, dict, 0);
        }

        /// <summary>
        /// 验证
        /// </summary>
        internal static void SetVerification(this ComboBox cb)
        {
            // Same flip as SetOriginalFile: description shown, enum number as a string for the
            // value, first entry selected.
            var dict = EnumHelper.GetValueDescriptionDict<Verification>().ToDict(p => p.Value, p => p.Key.ToString());
            Set(cb, dict, 0);
        }

        /// <summary>
        /// unique
        /// </summary>
        internal static void SetUnique(this ComboBox cb)
        {
            var dict = new Dictionary<string, string> { { "网址不区分大小写", "0" }, { "网址区分大小写", "1" } };
            Set(cb, dict, 0);
        }

        /// <summary>
        /// 繁体
        /// </summary>
        internal static void SetChineseConversion(this ComboBox cb)
        {
            // The values "0" to "4" follow the display order, and the unchanged option at index 0
            // is the default.
            var dict = new Dictionary<string, string> {
                { "默认(不改动)", "0" },
                { "首页简体转繁体", "1" },
                { "整站简体转繁体", "2" },
                { "首页繁体转简体", "3" },
                { "整站繁体转简体", "4" }
            };
            Set(cb, dict, 0);
        }

        /// <summary>
        /// 图片
        /// </summary>
        internal static void SetImg(this ComboBox cb)
        {
            // The values "0" to "4" follow the display order; index 0 is the default.
            var dict = new Dictionary<string, string> {
                { "默认全部下载", "0" },
                { "首页图片不下载", "1" },
                { "内页图片不下载", "2" },
                { "整站图片不下载", "3" },
                { "站外图片不下载", "4" },
            };
            Set(cb, dict, 0);
        }

        /// <summary>
        /// 代理
        /// </summary>
        internal static void SetProxy(this ComboBox cb)
        {
            var dict = new Dictionary<string, string> {
                { "不使用代理", "0" },
                { "HTTP代理", "1" }
            };
            Set(cb, dict, 0);
        }

        /// <summary>
        /// url
        /// </summary>
        internal static void SetNl(this ComboBox cb)
        {
            // Three entries with the values "0" to "2"; the first entry is preselected.
            var dict = new Dictionary<string, string> {
                { "填充【javascript:;】", "0" },
                { "填充【/】", "1" },
                { "与原站一致(链接不变)", "2" }
            };
            Set(cb, dict, 0);
        }

        /// <summary>
        /// ignore
        /// </summary>
        internal static void SetIgnore(this ComboBox cb)
        {
            var dict = new Dictionary<string, string> {
                { "设置为空", "0" },
                { "链接回原站", "1" },
                { "与原站一致(链接不变)", "2" }
            };
            Set(cb, dict, 0);
        }

        /// <summary>
        /// ignoreImg
        /// </summary>
        internal static void SetIgnoreImg(this ComboBox cb)
        {
            var dict = new Dictionary<string, string> {
                { "404.png", "0" },
                { "链接回原站", "1" },
                { "与原站一致(链接不变)", "2" }
            };
            Set(cb, dict, 0);
        }

        /// <summary>
        /// bat
        /// </summary>
        internal static void SetBat(this ComboBox cb)
        {
            // Text and value are the same Bt constant. The collection initializer calls Add, so
            // two equal constants would throw ArgumentException.
            var dict = new Dictionary<string, string> {
                { Bt.Bat0,    Bt.Bat0 },
                { Bt.Bat1,    Bt.Bat1 },
                { Bt.Bat2 ,   Bt.Bat2  }
            };
            Set(cb, dict, 0);
        }

        /// <summary>
        /// set
        /// </summary>
        internal static void SetSt(this ComboBox cb)
        {
            var dict = new Dictionary<string, string> { { Same, Same }, { "保存到配置目录", "保存到配置目录" } };
            // Same shape as SetCds with a different second entry, which index 1 preselects; SetFt
            // below preselects the Same entry at index 0 instead.
            Set(cb, dict, 1);
        }

        internal static void SetFt(this ComboBox cb)
        {
            var dict = new Dictionary<string, string> { { Same, Same }, { "保存根目录", "保存根目录" } };
            Set(cb, dict, 0);
        }

        internal static void SetEncoding(this ComboBox cb)
        {
            // Same comes first and is the default; the other three encoding names serve as both
            // text and value.
            var dict = new Dictionary<string, string> {
                { Same,Same },
                { "utf-8", "utf-8" },
                { "gb2312", "gb2312" },
                { "gbk","gbk" }
            };
            Set(cb, dict, 0);
        }

        internal static void SetAr(this ComboBox cb)
        {
            // The values "0" to "2" follow the display order; index 0 is the default.
            var dict = new Dictionary<string, string> {
                { "全部版本", "0" },
                { "仅下载最新版本（旧版本忽略）", "1" },
                { "仅下载最先爬到的版本（其他版本忽略）", "2" }
            };
            Set(cb, dict, 0);
        }
    }
}
