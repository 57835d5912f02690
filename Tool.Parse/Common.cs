using DwrUtility;
using System;
using System.Collections.Generic;
using System.IO;
using Tool.Models;

namespace Tool.Common
{
    /// <summary>
    /// 环境与收集规则
    /// </summary>
    internal static class Env
    {
        /// <summary>
        /// 程序目录（以分隔符结尾）
        /// </summary>
        internal static readonly string AppDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;

        /// <summary>
        /// 超链接选择器
        /// </summary>
        internal static List<TagSelector> HyperLinkSelectors { get; } = new List<TagSelector>
        {
            new TagSelector { Selector = "a", Attribute = Go.Gp },
            new TagSelector { Selector = "area", Attribute = Go.Gp },
            new TagSelector { Selector = Ss.Xw, Attribute = Go.Wh }
        };

        /// <summary>
        /// 图片选择器
        /// </summary>
        internal static List<TagSelector> PictureSelectors { get; } = new List<TagSelector> { new TagSelector { Selector = "img", Attribute = Go.Wh } };

        /// <summary>
        /// SRCSET选择器
        /// </summary>
        internal static List<TagSelector> SrcsetSelectors { get; } = new List<TagSelector>
        {
            new TagSelector { Selector = "img", Attribute = "srcset" },
            new TagSelector { Selector = "source", Attribute = "srcset" }
        };

        /// <summary>
        /// 脚本选择器
        /// </summary>
        internal static List<TagSelector> ScriptSelectors { get; } = new List<TagSelector> { new TagSelector { Selector = "script", Attribute = Go.Wh } };

        /// <summary>
        /// 跳过的链接前缀
        /// </summary>
        internal static List<string> SkippedPrefixes { get; } = new List<string> { "javascript:", "mailto:", "tel:", "#", "data:" };

        /// <summary>
        /// 预加载rel值
        /// </summary>
        internal static List<string> PreloadRels { get; } = new List<string> { "preload", "prefetch" };

        /// <summary>
        /// 排除
        /// </summary>
        internal static List<string> Excludes { get; } = new List<string>();

        /// <summary>
        /// 包含
        /// </summary>
        internal static List<string> Includes { get; } = new List<string>();

        /// <summary>
        /// 图片排除
        /// </summary>
        internal static List<string> PictureExcludes { get; } = new List<string>();
    }

    internal static class Go
    {
        internal const string Fv = "base";
        internal const string Gp = "href";
        internal const string Wh = "src";
    }

    internal static class Cx
    {
        internal const string Mv = "link";
        internal const string En = "rel";
        internal const string Md = "embed";
        internal const string Ey = "style";
        internal const string Sb = "inline-style";
    }

    internal static class Ss
    {
        internal const string Xw = "iframe";
    }

    internal static class Co
    {
        internal static readonly StringComparer Sc = StringComparer.Ordinal;
    }

    internal static class Sg
    {
        internal const string Em = "未注册：超链接只收集第一类";
    }

    internal static class Tw
    {
        internal const string Jf = "未注册：本页其余超链接未收集（{0}）";
        /// <summary>
        /// 上次配置页的签名密钥
        /// </summary>
        internal const string Na = "Stg.Last";
        /// <summary>
        /// 上次配置页文件，{0}为程序目录
        /// </summary>
        internal const string Fg = "{0}Setting/Stg.tk";
    }

    internal static class Ea
    {
        internal const string Ft = "Logs";
    }

    internal static class Ns
    {
        internal const int O = 0;
        internal const int I = 1;
        internal const int Q = 2;
        internal const int E = 3;
    }

    /// <summary>
    /// 授权状态。没有授权存储：无令牌、无密钥，检查始终有效。
    /// </summary>
    internal static class Gv
    {
        internal static string A7 => Environment.MachineName;
        internal static string[] A8 { get; } = new string[0];
        internal static List<Kls> A9 { get; } = new List<Kls>();
        internal static int A10 => Ns.I;
        internal static long A11 => DateTime.Now.Ticks;
        internal static bool A15 => A9.Count == 0;
        /// <summary>
        /// 规则匹配与注释收集开关
        /// </summary>
        internal static bool A19 => true;
    }

    internal static class Hrs
    {
        /// <summary>
        /// 已注册
        /// </summary>
        internal static bool C { get; }
    }

    /// <summary>
    /// 当前运行数据
    /// </summary>
    internal static class Current
    {
        internal static Ssm Settings { get; set; } = new Ssm();

        /// <summary>
        /// 自定义UA
        /// </summary>
        internal static List<KeyValue> UserAgents { get; set; }

        /// <summary>
        /// 当前站点主机名
        /// </summary>
        internal static string Host { get; set; }
    }
}
