using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Tool.Common;
using Tool.DataAccess;
using Tool.Models;
using Tool.Parse;

namespace Tool.MainForm
{
    internal static class Program
    {
        /// <summary>
        /// No argument: settings; crd: clear cache; srt PATTERN REPLACEMENT: regex test;
        /// parse FILE URL: the addresses of a saved page.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Ind.C = new ScDa<Ssm>().Get();
            string cmd = args.Length > 0 ? args[0] : "";
            if (cmd == "parse")
            {
                Parse(File.ReadAllText(args[1]), args[2]);
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Form form;
            if (cmd == "crd")
            {
                form = new Crd();
            }
            else if (cmd == "srt")
            {
                form = new Srt(new Stp { T = args[1], S = "", Fun = t => Regex.Replace(t, args[1], args[2]) });
            }
            else
            {
                form = new Stg();
            }
            Application.Run(form);
        }

        /// <summary>
        /// Runs every collector on one page as fetched from url and prints kind and address.
        /// </summary>
        internal static void Parse(string html, string url)
        {
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(html);
            var uri = new Uri(url);
            Ind.Host = uri.Host;
            var page = new D3 { Doc = doc, Html = html, Url = url, ResUri = uri, Guid = Guid.NewGuid() };
            var data = new D1();
            foreach (var p in Fph.GetHyperLinkUrl(false, page, true, true, false)) Console.WriteLine("hyperlink\t" + p.PageHyperLinkToUrl);
            Fph.GetPictureUrl(page, ref data);
            Fph.GetPictureUrlSrcset(page, ref data);
            Fph.GetCssDocUrl(page, ref data, new Cdp());
            Fph.GetScriptUrl(page, ref data);
            Fph.GetLinkUrl(page, ref data);
            Fph.GetFlashUrl(page, ref data);
            Fph.GetFileUrl(page, ref data);
            Fph.GetFileQueryLink(page, ref data);
            data.A4.ForEach(p => Console.WriteLine("picture\t" + p.PictureUrl));
            data.A2.ForEach(p => Console.WriteLine("script\t" + p.ScriptUrl));
            data.A1.ForEach(p => Console.WriteLine("link\t" + p.LinkUrl));
            data.A6.ForEach(p => Console.WriteLine("flash\t" + p.FlashUrl));
            data.A16.ForEach(p => Console.WriteLine("file\t" + p.FileUrl));
        }
    }
}
