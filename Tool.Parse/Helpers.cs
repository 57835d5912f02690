using DwrUtility;
using ExCSS;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Tool.Models;

namespace Tool.Common
{
    internal static class Obe
    {
        internal static bool TryParseUri(Uri baseUri, string value, out Uri uri)
        {
            uri = null;
            if (value.IsWhiteSpace())
            {
                return false;
            }
            return baseUri == null
                ? Uri.TryCreate(value.Trim(), UriKind.Absolute, out uri)
                : Uri.TryCreate(baseUri, value.Trim(), out uri);
        }

        /// <summary>
        /// The absolute URL, or null for blank or unresolvable input.
        /// </summary>
        internal static string ToAbsoluteUrl(Uri baseUri, string value)
        {
            return TryParseUri(baseUri, value, out Uri uri) ? uri.AbsoluteUri : null;
        }

        /// <summary>
        /// True when QuerySelectorAll accepts the selector.
        /// </summary>
        internal static bool IsSelector(string selector)
        {
            try
            {
                new HtmlDocument().QuerySelectorAll(selector);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 会员功能（未注册时关闭）
        /// </summary>
        internal static bool Hm(Mem mem) => Hrs.C;
    }

    internal static class StringExtensions
    {
        /// <summary>
        /// A raw match without its quotes and \/ escapes.
        /// </summary>
        internal static string Unquote(this string s) => s.Trim().Trim('"', '\'').Replace("\\/", "/");

        internal static bool IsDataUrl(this string s) => s != null && s.Trim().IsStartsWith("data:");

        internal static bool IsUsableUrl(this string s) => !s.IsWhiteSpace() && !s.Trim().IsStartsWith("javascript:");

        internal static bool IsDomainUrl(this string url)
            => Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && uri.Host.IsEqual(Current.Host);

        internal static bool IsFileByUrl(this string url)
        {
            string path = Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ? uri.AbsolutePath : url;
            return RawPatterns.FileExtensions.Any(p => path.EndsWith("." + p, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Appends a dated line to the day's file in the Logs folder.
        /// </summary>
        internal static void Log(this string text)
        {
            string path = (Env.AppDir + Ea.Ft + "/" + DateTime.Now.ToString("yyyyMMdd") + ".log").CreateDirByFilePath();
            File.AppendAllText(path, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {text}{Environment.NewLine}");
        }
    }

    /// <summary>
    /// 原文匹配规则
    /// </summary>
    internal static class RawPatterns
    {
        /// <summary>
        /// 文件扩展名
        /// </summary>
        internal static readonly string[] FileExtensions = { "zip", "rar", "7z", "gz", "tar", "pdf", "doc", "docx", "xls", "xlsx", "ppt", "pptx", "exe", "msi", "apk", "mp3", "mp4", "avi", "wmv" };

        internal static readonly string HyperLink = Pattern("html?|shtml|php|aspx?|jsp");
        internal static readonly string Script = Pattern("js");
        internal static readonly string Css = Pattern("css");
        internal static readonly string Picture = Pattern("jpe?g|png|gif|webp|svg|bmp|ico");
        internal static readonly string File = Pattern(string.Join("|", FileExtensions));

        /// <summary>
        /// A quoted address ending in one of the extensions, with an optional query.
        /// </summary>
        private static string Pattern(string ext) => @"([""'])[^""'\s<>()]*?\.(?:" + ext + @")(?:\?[^""'\s<>]*)?\1";
    }

    internal static class RawMatch
    {
        /// <summary>
        /// The distinct raw matches of the pattern.
        /// </summary>
        internal static List<string> Find(string html, string pattern, MatchKind kind)
        {
            return Regex.Matches(html ?? "", pattern, RegexOptions.IgnoreCase).Cast<Match>().Select(m => m.Value).Distinct().ToList();
        }
    }

    internal static class UrlCheck
    {
        internal static bool IsHttp(string url)
            => Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
    }

    internal static class Fragment
    {
        /// <summary>
        /// The URL without its #fragment; where one was cut, real gets the whole URL.
        /// </summary>
        internal static string Cut(string url, ref string real)
        {
            int i = url.IndexOf('#');
            if (i < 0)
            {
                return url;
            }
            real = url;
            return url.Substring(0, i);
        }
    }

    /// <summary>
    /// 注释
    /// </summary>
    internal static class Comments
    {
        internal static List<HtmlNode> GetComments(HtmlDocument doc)
            => doc.DocumentNode.Descendants().Where(n => n.NodeType == HtmlNodeType.Comment).ToList();

        internal static List<string> GetCommentScriptSrc(string text) => AttributeValues(text, "script", Go.Wh);

        internal static List<string> GetCommentLinkHref(string text) => AttributeValues(text, Cx.Mv, Go.Gp);

        private static List<string> AttributeValues(string text, string tag, string attr)
        {
            var doc = new HtmlDocument();
            doc.LoadHtml(Regex.Replace(text ?? "", @"^\s*<!--|-->\s*$", ""));
            return doc.QuerySelectorAll($"{tag}[{attr}]").Select(n => n.GetAttributeValue(attr, "")).Where(v => !v.IsWhiteSpace()).ToList();
        }
    }

    internal static class CssParser
    {
        /// <summary>
        /// ExCSS parse; false where it fails.
        /// </summary>
        internal static bool AsSheet(string text, out Stylesheet sheet)
        {
            try
            {
                sheet = new StylesheetParser().Parse(text);
                return sheet != null;
            }
            catch (Exception)
            {
                sheet = null;
                return false;
            }
        }
    }

    /// <summary>
    /// CSS收集参数
    /// </summary>
    internal class CssOptions
    {
    }

    /// <summary>
    /// CSS引用
    /// </summary>
    internal static class CssReferences
    {
        private static readonly Regex Url = new Regex(@"url\(\s*([""']?)(.*?)\1\s*\)", RegexOptions.IgnoreCase);

        /// <summary>
        /// Adds each url(...) of the sheet as a picture and each @import as a link, resolved
        /// against CssSource.Uri.
        /// </summary>
        internal static void Collect(Stylesheet sheet, CssSource data, ref PageResources dataModel, CssOptions pm)
        {
            Collect((IStylesheetNode)sheet, data, dataModel);
        }

        private static void Collect(IStylesheetNode node, CssSource data, PageResources dataModel)
        {
            if (node is IImportRule import)
            {
                string toUrl = Obe.ToAbsoluteUrl(data.Uri, import.Href);
                if (toUrl != null)
                {
                    dataModel.Links.Add(new Link { LinkGuid = Guid.NewGuid(), PageGuid = data.Guid, PageUrl = data.Url, LinkHref = import.Href, LinkUrl = toUrl, LinkType = 4 });
                }
            }
            else if (node is IProperty property && property.Value != null)
            {
                foreach (Match m in Url.Matches(property.Value))
                {
                    string href = m.Groups[2].Value;
                    string toUrl = href.IsDataUrl() ? null : Obe.ToAbsoluteUrl(data.Uri, href);
                    if (toUrl != null)
                    {
                        dataModel.Pictures.Add(new Picture { PictureGuid = Guid.NewGuid(), PageGuid = data.Guid, PageUrl = data.Url, PictureHref = href, PictureUrl = toUrl, PictureType = 4 });
                    }
                }
            }
            foreach (IStylesheetNode child in node.Children)
            {
                Collect(child, data, dataModel);
            }
        }
    }

    /// <summary>
    /// 动态链接规则
    /// </summary>
    internal static class DynamicLinkRules
    {
        /// <summary>
        /// The DynamicLinkPage's rules (Current.Settings.C12) as selectors; null where there are none.
        /// </summary>
        internal static List<DynamicLinkSelector> Selectors
        {
            get
            {
                string json = Current.Settings?.C12;
                List<DynamicLinkRule> rules = json.HasValue() ? json.ToDeserialize<List<DynamicLinkRule>>() : null;
                if (!rules.HasRow())
                {
                    return null;
                }
                return rules.Select(p => new DynamicLinkSelector { Selector = p.A, Attribute = p.B, Pre = p.C, End = p.D, Replaces = ReplacePairs(p.E, p.F) }).ToList();
            }
        }

        /// <summary>
        /// E and F split on | and paired by position; none where E is blank.
        /// </summary>
        private static List<KeyValue> ReplacePairs(string e, string f)
        {
            if (e.IsWhiteSpace())
            {
                return null;
            }
            string[] fs = (f ?? "").Split('|');
            return e.Split('|').Select((k, i) => new KeyValue { Key = k, Value = i < fs.Length ? fs[i] : "" }).Where(p => p.Key.Length > 0).ToList();
        }
    }
}
