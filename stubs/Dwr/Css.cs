// Stand-in part of DwrUtility: the CSS selector translation behind QuerySelector(All).
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace DwrUtility.Helpers
{
    /// <summary>
    /// Turns a CSS selector into XPath: tag, *, #id, .class, [attr], [attr=value], descendant and
    /// child combinators, comma groups. Anything else throws.
    /// </summary>
    public static class Css
    {
        private static readonly Regex Token = new Regex(
            @"\G(?:(?<ws>\s*>\s*|\s*,\s*|\s+)|(?<tag>\*|[A-Za-z][\w-]*)|#(?<id>[\w-]+)|\.(?<cls>[\w-]+)|\[\s*(?<an>[\w:-]+)\s*(?:=\s*(?:""(?<av>[^""]*)""|'(?<av>[^']*)'|(?<av>[\w-]+))\s*)?\])");

        public static string ToXPath(string selector)
        {
            var s = (selector ?? "").Trim();
            if (s.Length == 0) throw new ArgumentException("empty selector");
            var groups = new List<string>();
            var sb = new StringBuilder("//");
            bool hasStep = false, hasTag = false;
            int pos = 0;
            while (pos < s.Length)
            {
                var m = Token.Match(s, pos);
                if (!m.Success || m.Length == 0) throw new ArgumentException("invalid selector: " + s);
                pos += m.Length;
                if (m.Groups["ws"].Success)
                {
                    var c = m.Value.Trim();
                    if (!hasStep || pos >= s.Length) throw new ArgumentException("invalid selector: " + s);
                    if (c == ",")
                    {
                        groups.Add(sb.ToString());
                        sb.Clear().Append("//");
                    }
                    else
                    {
                        sb.Append(c == ">" ? "/" : "//");
                    }
                    hasStep = hasTag = false;
                    continue;
                }
                if (m.Groups["tag"].Success)
                {
                    if (hasStep) throw new ArgumentException("invalid selector: " + s);
                    sb.Append(m.Value == "*" ? "*" : m.Value.ToLowerInvariant());
                    hasStep = hasTag = true;
                    continue;
                }
                if (!hasTag)
                {
                    sb.Append('*');
                    hasTag = true;
                }
                hasStep = true;
                if (m.Groups["id"].Success)
                {
                    sb.Append("[@id=").Append(Lit(m.Groups["id"].Value)).Append(']');
                }
                else if (m.Groups["cls"].Success)
                {
                    sb.Append("[contains(concat(' ',normalize-space(@class),' '),").Append(Lit(" " + m.Groups["cls"].Value + " ")).Append(")]");
                }
                else
                {
                    sb.Append("[@").Append(m.Groups["an"].Value.ToLowerInvariant());
                    if (m.Groups["av"].Success) sb.Append('=').Append(Lit(m.Groups["av"].Value));
                    sb.Append(']');
                }
            }
            groups.Add(sb.ToString());
            return string.Join(" | ", groups);
        }

        private static string Lit(string v)
        {
            if (!v.Contains("'")) return "'" + v + "'";
            if (!v.Contains("\"")) return "\"" + v + "\"";
            return "concat('" + v.Replace("'", "',\"'\",'") + "')";
        }
    }
}
