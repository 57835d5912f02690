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
            // Settings load before any branch, so the console parse command also has
            // Current.Settings.
            Current.Settings = new SettingDa<Ssm>().Get();
            string cmd = args.Length > 0 ? args[0] : "";
            // parse prints to the console and creates no form; without args[1] and args[2] it
            // throws IndexOutOfRangeException.
            if (cmd == "parse")
            {
                Parse(File.ReadAllText(args[1]), args[2]);
                return;
            }
            // Both calls must come before the first window is created;
            // SetCompatibleTextRenderingDefault throws otherwise.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Form form;
            if (cmd == "crd")
            {
                form = new ClearCache();
            }
            else if (cmd == "srt")
            {
                // args[1] is both the title and the pattern. A bad pattern throws only when
                // Replace is called, not here.
                form = new RegexTest(new RegexTestArgs { Title = args[1], Text = "", Replace = t => Regex.Replace(t, args[1], args[2]) });
            }
            else
            {
                form = new Settings();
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
            // url must be absolute; otherwise the constructor throws UriFormatException.
            var uri = new Uri(url);
            Current.Host = uri.Host;
            var page = new Page { Doc = doc, Html = html, Url = url, ResUri = uri, Guid = Guid.NewGuid() };
            var data = new PageResources();
            foreach (var p in HtmlParser.GetHyperLinkUrl(false, page, true, true, false)) Console.WriteLine("hyperlink\t" + p.PageHyperLinkToUrl);
            HtmlParser.GetPictureUrl(page, ref data);
            HtmlParser.GetPictureUrlSrcset(page, ref data);
            HtmlParser.GetCssDocUrl(page, ref data, new CssOptions());
            HtmlParser.GetScriptUrl(page, ref data);
            HtmlParser.GetLinkUrl(page, ref data);
            HtmlParser.GetFlashUrl(page, ref data);
            HtmlParser.GetFileUrl(page, ref data);
            HtmlParser.GetFileQueryLink(page, ref data);
            // One line per address: kind, a tab, then the address.
            data.Pictures.ForEach(p => Console.WriteLine("picture\t" + p.PictureUrl));
            data.Scripts.ForEach(p => Console.WriteLine("script\t" + p.ScriptUrl));
            data.Links.ForEach(p => Console.WriteLine("link\t" + p.LinkUrl));
            data.Flashes.ForEach(p => Console.WriteLine("flash\t" + p.FlashUrl));
            data.Files.ForEach(p => Console.WriteLine("file\t" + p.FileUrl));
        }
    }
}
