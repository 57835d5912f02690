using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;
using DwrUtility;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using Tool.Common;

namespace Tool.MainForm
{
    /// <summary>
    /// 签名令牌（HS256）
    /// </summary>
    internal static class SignedToken
    {
        internal static string GetToken(object obj, string key)
        {
            var en = new En();
            // The header text is fixed and the signature covers body exactly as built here, so
            // changing the header or the serialized payload changes every token.
            var body = en.Encode(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}")) + "." + en.Encode(Encoding.UTF8.GetBytes(obj.ToSerialize()));
            return body + "." + en.Encode(new C3().Sign(key, body));
        }

        /// <summary>
        /// Null for a bad or foreign token.
        /// </summary>
        internal static T GetModel<T>(string text, string key) where T : class
        {
            try
            {
                // Trim drops whitespace around pasted text. A null text throws inside the try and
                // so also returns null.
                return new Dej(new En(), new C3()).GetModel<T>(text.Trim(), key);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// 文本差异
    /// </summary>
    internal static class DiffPage
    {
        /// <summary>
        /// Writes an HTML page of the line differences of A and B into dir and returns its path.
        /// </summary>
        internal static string Write(DiffText m, string dir)
        {
            var sb = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>文本差异</title>"
                + "<style>del{background:#fdd}ins{background:#dfd}del,ins,span{display:block;text-decoration:none}</style></head><body><pre>");
            foreach (var line in InlineDiffBuilder.Diff(m.Old, m.New).Lines)
            {
                // Every line type other than inserted or deleted, unchanged included, is shown as
                // a plain span.
                var tag = line.Type == ChangeType.Inserted ? "ins" : line.Type == ChangeType.Deleted ? "del" : "span";
                // Encoded so the diffed text cannot add markup to the page.
                sb.Append($"<{tag}>{WebUtility.HtmlEncode(line.Text)}</{tag}>");
            }
            sb.Append("</pre></body></html>");
            var path = Path.Combine(dir, DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".html").CreateDirByFilePath();
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
            return path;
        }
    }

    internal static class Shell
    {
        /// <summary>
        /// 打开目录
        /// </summary>
        internal static void Open(string path) => Process.Start(path);
    }
}
