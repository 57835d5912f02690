using DwrUtility;
using DwrUtility.Helpers;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Tool.Common;
using Tool.Models;
using Tool.Parse;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tool.Tests
{
    public class ParseTests
    {
        private const string Url = "http://site.com/dir/index.html";

        internal static D3 Page(string html)
        {
            var doc = new HtmlDocument();
            doc.LoadHtml(html);
            Ind.Host = "site.com";
            return new D3 { Doc = doc, Html = html, Url = Url, ResUri = new Uri(Url), Guid = Guid.NewGuid() };
        }

        [Fact]
        public void BaseTagResolvesAndIsRemoved()
        {
            var page = Page("<html><head><base href=\"/b/\"></head><body><script src=\"x.js\"></script></body></html>");
            var data = new D1();
            Fph.GetScriptUrl(page, ref data);
            Assert.Equal("http://site.com/b/x.js", data.A2[0].ScriptUrl);

            var blank = Page("<base href=\" \"><embed src=\"m.swf\">");
            Fph.SetBaseHref(ref blank);
            Assert.Null(blank.BaseUrl);

            var doc = page.Doc;
            Fph.RemovePageBaseTag(ref doc);
            Assert.Null(doc.QuerySelector("base"));
        }

        [Fact]
        public void HyperLinksKeepOnlyTheFirstSelectorWithoutLicence()
        {
            typeof(Fph).GetProperty("IsRegistered", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            string html = "<a href=\"one.html\">1</a><a href=\"/two.html#top\">2</a><a href=\"mailto:a@b.c\">m</a>"
                + "<a href=\"http://off.com/o.html\">o</a><a href=\"http://off.com/f.zip\">f</a><a href=\"skip me.html\">s</a>"
                + "<area href=\"area.html\"><iframe src=\"http://ext.com/frame.html\"></iframe>";
            E.E5.Add("skip me");
            try
            {
                // A link may be dropped at random while unregistered: ask until none was dropped.
                List<D7> links = null;
                for (int i = 0; i < 60 && (links == null || links.Count(p => p.PageType == 1) < 3); i++)
                {
                    links = Fph.GetHyperLinkUrl(false, Page(html), true, true, true);
                }
                var byTag = links.Where(p => p.PageType == 1).ToList();
                Assert.Equal(new[] { "http://site.com/dir/one.html", "http://site.com/two.html", "http://off.com/f.zip" }, byTag.Select(p => p.PageHyperLinkToUrl));
                Assert.Equal("http://site.com/two.html#top", byTag[1].PageHyperLinkToUrlReal);
                Assert.Null(byTag[0].PageHyperLinkToUrlReal);
                Assert.Equal("href", byTag[0].HtmlAttribute.Name);
                Assert.Equal(new[] { "http://site.com/dir/one.html", "http://site.com/dir/area.html" }, links.Where(p => p.PageType == 2).Select(p => p.PageHyperLinkToUrl));
            }
            finally
            {
                E.E5.Clear();
            }
            string log = File.ReadAllText(E.D5 + Ea.Ft + "/" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            Assert.Contains(Sg.Em, log);
            Assert.False(Hrs.C);
            Assert.False(Obe.Hm(Mem.F1));
        }

        [Fact]
        public void IncludeAndExcludeListsAndAllDomains()
        {
            string html = "<script>var a=\"keep1.html\", b=\"keep-no.html\", c=\"other.html\", d=\"http://off.com/keep2.html\";</script>";
            E.A2.Add("keep");
            E.E5.Add("no");
            try
            {
                var only = Fph.GetHyperLinkUrl(false, Page(html), true, true, false).Where(p => p.PageType == 2);
                Assert.Equal(new[] { "http://site.com/dir/keep1.html" }, only.Select(p => p.PageHyperLinkToUrl));
                var all = Fph.GetHyperLinkUrl(true, Page(html), true, true, false).Where(p => p.PageType == 2);
                Assert.Equal(new[] { "http://site.com/dir/keep1.html", "http://off.com/keep2.html" }, all.Select(p => p.PageHyperLinkToUrl));
                var unfiltered = Fph.GetHyperLinkUrl(false, Page(html), false, false, false).Where(p => p.PageType == 2);
                Assert.Equal(3, unfiltered.Count());
            }
            finally
            {
                E.A2.Clear();
                E.E5.Clear();
            }
        }

        [Fact]
        public void PicturesAndSrcset()
        {
            string html = "<img src=\"a.png\"><img src=\"data:image/png;base64,AA\"><img src=\"http://off.com/b.png\"><img src=\"ex/c.png\">"
                + "<picture><source srcset=\"s1.png 1x, s2.png 2x\"></picture>";
            E.A3.Add("ex/");
            try
            {
                var data = new D1();
                Fph.GetPictureUrl(Page(html), ref data);
                Fph.GetPictureUrlSrcset(Page(html), ref data);
                Assert.Equal(new[] { "http://site.com/dir/a.png", "http://off.com/b.png" }, data.A4.Where(p => p.PicutureType == 1).Select(p => p.PictureUrl));
                Assert.Equal(new[] { "http://site.com/dir/s1.png", "http://site.com/dir/s2.png" }, data.A4.Where(p => p.PicutureType == 2).Select(p => p.PictureUrl));

                Ind.C = new Ssm { J1 = 4 };
                data = new D1();
                Fph.GetPictureUrl(Page(html), ref data);
                Assert.Equal(new[] { "http://site.com/dir/a.png" }, data.A4.Where(p => p.PicutureType == 1).Select(p => p.PictureUrl));
            }
            finally
            {
                E.A3.Clear();
                Ind.C = new Ssm();
            }
        }

        [Fact]
        public void CssUrlsAndImports()
        {
            var data = new D1();
            var texts = Fph.GetCssDocUrl(Page("<style>@import \"imp.css\"; .a{background:url(img/bg.png)}</style><div style=\"background-image:url('/body.jpg')\"></div>"), ref data, new Cdp());
            Assert.Equal(2, texts.Count);
            Assert.Equal(new[] { "http://site.com/dir/img/bg.png", "http://site.com/body.jpg" }, data.A4.Select(p => p.PictureUrl));
            Assert.Equal("http://site.com/dir/imp.css", Assert.Single(data.A1).LinkUrl);
        }

        [Fact]
        public void ScriptsInOrderOfTagCommentAndText()
        {
            var data = new D1();
            Fph.GetScriptUrl(Page("<script src=\"app.js\"></script><!--[if IE]><script src=\"old.js\"></script><![endif]--><script>var s='lib.js';</script>"), ref data);
            Assert.Equal(new[] { 1, 2 }, data.A2.Take(2).Select(p => p.ScriptType));
            Assert.Equal(new[] { "http://site.com/dir/app.js", "http://site.com/dir/old.js" }, data.A2.Take(2).Select(p => p.ScriptUrl));
            Assert.Contains(data.A2, p => p.ScriptType == 3 && p.ScriptUrl == "http://site.com/dir/lib.js");
            Assert.NotNull(data.A2[1].HtmlNode);
        }

        [Fact]
        public void LinksFlashAndFiles()
        {
            var page = Page("<link rel=\"stylesheet\" href=\"s.css\"><link rel=\"preload\" href=\"/f.woff2\"><!-- <link href=\"c.css\"> -->"
                + "<embed src=\"m.swf\"><script>var t=\"x.css\", f=\"files\\/r.pdf\";</script>");
            var data = new D1();
            Fph.GetLinkUrl(page, ref data);
            Fph.GetFlashUrl(page, ref data);
            Fph.GetFileUrl(page, ref data);
            Assert.Equal(new[] { "http://site.com/dir/s.css", "http://site.com/f.woff2", "http://site.com/dir/c.css" }, data.A1.Take(3).Select(p => p.LinkUrl));
            Assert.Equal(new[] { false, true, false }, data.A1.Take(3).Select(p => p.IsPreFile));
            Assert.Equal(new[] { 1, 1, 2 }, data.A1.Take(3).Select(p => p.LinkType));
            Assert.Contains(data.A1, p => p.LinkType == 3 && p.LinkUrl == "http://site.com/dir/x.css");
            Assert.Equal("http://site.com/dir/m.swf", Assert.Single(data.A6).FlashUrl);
            Assert.Equal("http://site.com/dir/files/r.pdf", Assert.Single(data.A16).FileUrl);
        }

        [Fact]
        public void QueryRulesGiveOneCandidateEachReplacePair()
        {
            var page = Page("<div data-f=\"ab\"></div><div></div>");
            var data = new D1();
            Ind.C = new Ssm { C12 = new List<Qlm> { new Qlm { Id = Guid.NewGuid(), A = "div", B = "data-f", C = "/dl/", D = ".zip", E = "a||b", F = "x" } }.ToSerialize() };
            try
            {
                Fph.GetFileQueryLink(page, ref data);
                Assert.Equal(new[] { "http://site.com/dl/xb.zip", "http://site.com/dl/a.zip" }, data.A16.Select(p => p.FileUrl));
                Assert.All(data.A16, p => Assert.Equal(2, p.FileType));

                Ind.C.C12 = new List<Qlm> { new Qlm { A = "div", B = "data-f", E = " ", F = "x" } }.ToSerialize();
                Assert.Null(Assert.Single(Qlk.B).Rpe);
                Ind.C.C12 = null;
                Assert.Null(Qlk.B);
            }
            finally
            {
                Ind.C = new Ssm();
            }
        }

        [Fact]
        public void SelectorTranslation()
        {
            var doc = new HtmlDocument();
            doc.LoadHtml("<div id=\"m\" class=\"x y\"><a class=\"y\" href=\"1\">1</a><p><a href=\"2\">2</a></p></div><span data-k=\"v\">s</span><a>3</a>");
            Assert.Equal(new[] { "1" }, doc.QuerySelectorAll("div#m > a.y[href]").Select(n => n.InnerText));
            Assert.Equal(new[] { "1", "2" }, doc.QuerySelectorAll(".x a").Select(n => n.InnerText));
            Assert.Equal(new[] { "2", "s" }, doc.QuerySelectorAll("p a, [data-k='v']").Select(n => n.InnerText));
            Assert.Equal(3, doc.QuerySelectorAll("a").Count);
            Assert.Empty(doc.QuerySelectorAll("table"));
            Assert.Equal("m", doc.QuerySelector("*[id]").Id);
            Assert.True(Obe.Iqo("a[href]"));
            Assert.False(Obe.Iqo("a["));
            Assert.False(Obe.Iqo("a >"));
            Assert.Throws<ArgumentException>(() => Css.ToXPath("a:hover"));
        }

        [Fact]
        public void UrlResolution()
        {
            var b = new Uri(Url);
            Assert.Equal("http://site.com/x/y.html", Obe.Tru(b, "../x/y.html"));
            Assert.Equal("http://cdn.com/a.js", Obe.Tru(b, "//cdn.com/a.js"));
            Assert.Null(Obe.Tru(b, "  "));
            Assert.Null(Obe.Tru(null, "rel.html"));
            Assert.False(Mlk.B("ftp://site.com/a"));
            string real = null;
            Assert.Equal("http://a.com/p", Aog.B("http://a.com/p#f", ref real));
            Assert.Equal("http://a.com/p#f", real);
            Ind.Host = "site.com";
            Assert.True("http://SITE.com/a".IsDomainUrl());
            Assert.True("http://off.com/a/b.PDF?x=1".IsFileByUrl());
            Assert.False("http://off.com/a/b.html".IsFileByUrl());
            Assert.Equal("a/b.js", "\"a\\/b.js\"".Es());
        }
    }
}
