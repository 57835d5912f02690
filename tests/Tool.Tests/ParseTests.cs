/*
 * Tests HtmlParser's extraction of links, scripts, pictures, styles, flash and file URLs from
 * HTML, plus the URL, fragment and CSS-selector helpers those extractors use. Each test builds a
 * Page through the Page helper and reads the lists that the parser calls fill in PageResources, or
 * the links that GetHyperLinkUrl returns. Current.Host, Current.Settings and the Env include and
 * exclude lists are static and shared, so tests that change them restore them in finally blocks,
 * and the assembly turns off parallel test runs so one test's settings cannot leak into another
 * that is running at the same time.
 */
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

        /// <summary>
        /// Parses the markup and sets Current.Host to site.com, so the parser treats site.com as
        /// on-site and other hosts as off-site; each call gets a new Guid.
        /// </summary>
        internal static Page Page(string html)
        {
            var doc = new HtmlDocument();
            doc.LoadHtml(html);
            Current.Host = "site.com";
            return new Page { Doc = doc, Html = html, Url = Url, ResUri = new Uri(Url), Guid = Guid.NewGuid() };
        }

        [Fact]
        public void BaseTagResolvesAndIsRemoved()
        {
            // The base tag's href "/b/" replaces the page directory, so x.js resolves to /b/x.js
            // instead of /dir/x.js.
            var page = Page("<html><head><base href=\"/b/\"></head><body><script src=\"x.js\"></script></body></html>");
            var data = new PageResources();
            HtmlParser.GetScriptUrl(page, ref data);
            Assert.Equal("http://site.com/b/x.js", data.Scripts[0].ScriptUrl);

            // An href that holds only whitespace leaves BaseUrl null rather than setting a blank
            // base.
            var blank = Page("<base href=\" \"><embed src=\"m.swf\">");
            HtmlParser.SetBaseHref(ref blank);
            Assert.Null(blank.BaseUrl);

            var doc = page.Doc;
            HtmlParser.RemovePageBaseTag(ref doc);
            Assert.Null(doc.QuerySelector("base"));
        }

        [Fact]
        public void HyperLinksKeepOnlyTheFirstSelectorWithoutLicence()
        {
            // Sets the private static IsRegistered property to null through reflection, which puts
            // the parser into its unregistered state.
            typeof(HtmlParser).GetProperty("IsRegistered", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            string html = "<a href=\"one.html\">1</a><a href=\"/two.html#top\">2</a><a href=\"mailto:a@b.c\">m</a>"
                + "<a href=\"http://off.com/o.html\">o</a><a href=\"http://off.com/f.zip\">f</a><a href=\"skip me.html\">s</a>"
                + "<area href=\"area.html\"><iframe src=\"http://ext.com/frame.html\"></iframe>";
            // Any href containing "skip me" is to be dropped.
            Env.Excludes.Add("skip me");
            try
            {
                // A link may be dropped at random while unregistered: ask until none was dropped.
                List<HyperLink> links = null;
                // Calls the parser up to 60 times and stops as soon as all three expected PageType
                // 1 links are present.
                for (int i = 0; i < 60 && (links == null || links.Count(p => p.PageType == 1) < 3); i++)
                {
                    links = HtmlParser.GetHyperLinkUrl(false, Page(html), true, true, true);
                }
                var byTag = links.Where(p => p.PageType == 1).ToList();
                // Expected PageType 1 links: one.html resolves under /dir/ and /two.html#top loses
                // its fragment. The mailto link, the off-site page o.html and the excluded "skip
                // me" link are dropped, while the off-site f.zip is kept.
                Assert.Equal(new[] { "http://site.com/dir/one.html", "http://site.com/two.html", "http://off.com/f.zip" }, byTag.Select(p => p.PageHyperLinkToUrl));
                // The Real URL keeps the fragment only for the link that had one; for links
                // without a fragment it stays null.
                Assert.Equal("http://site.com/two.html#top", byTag[1].PageHyperLinkToUrlReal);
                Assert.Null(byTag[0].PageHyperLinkToUrlReal);
                Assert.Equal("href", byTag[0].HtmlAttribute.Name);
                // The iframe on ext.com appears in neither list.
                Assert.Equal(new[] { "http://site.com/dir/one.html", "http://site.com/dir/area.html" }, links.Where(p => p.PageType == 2).Select(p => p.PageHyperLinkToUrl));
            }
            finally
            {
                Env.Excludes.Clear();
            }
            // Reads the log file named after today's date in yyyyMMdd form, so it finds the file
            // written during this run.
            string log = File.ReadAllText(Env.AppDir + Ea.Ft + "/" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            Assert.Contains(Sg.Em, log);
            Assert.False(Hrs.C);
            Assert.False(Obe.Hm(Mem.F1));
        }

        [Fact]
        public void IncludeAndExcludeListsAndAllDomains()
        {
            // The URLs come only from string literals inside the script, which are returned with
            // PageType 2.
            string html = "<script>var a=\"keep1.html\", b=\"keep-no.html\", c=\"other.html\", d=\"http://off.com/keep2.html\";</script>";
            Env.Includes.Add("keep");
            Env.Excludes.Add("no");
            try
            {
                // With the lists on, only keep1.html passes: keep-no.html matches the exclude
                // "no", other.html lacks the include "keep", and keep2.html is on another host.
                var only = HtmlParser.GetHyperLinkUrl(false, Page(html), true, true, false).Where(p => p.PageType == 2);
                Assert.Equal(new[] { "http://site.com/dir/keep1.html" }, only.Select(p => p.PageHyperLinkToUrl));
                // A true first argument also admits other domains, so off.com/keep2.html now
                // passes the same filters.
                var all = HtmlParser.GetHyperLinkUrl(true, Page(html), true, true, false).Where(p => p.PageType == 2);
                Assert.Equal(new[] { "http://site.com/dir/keep1.html", "http://off.com/keep2.html" }, all.Select(p => p.PageHyperLinkToUrl));
                // With the include and exclude filters off and other domains still excluded, the
                // three on-site literals all come back.
                var unfiltered = HtmlParser.GetHyperLinkUrl(false, Page(html), false, false, false).Where(p => p.PageType == 2);
                Assert.Equal(3, unfiltered.Count());
            }
            finally
            {
                Env.Includes.Clear();
                Env.Excludes.Clear();
            }
        }

        [Fact]
        public void PicturesAndSrcset()
        {
            // The data URI is skipped and ex/c.png is dropped by the picture exclude list. srcset
            // splits on commas and drops the 1x and 2x descriptors, giving two PictureType 2
            // entries.
            string html = "<img src=\"a.png\"><img src=\"data:image/png;base64,AA\"><img src=\"http://off.com/b.png\"><img src=\"ex/c.png\">"
                + "<picture><source srcset=\"s1.png 1x, s2.png 2x\"></picture>";
            Env.PictureExcludes.Add("ex/");
            try
            {
                var data = new PageResources();
                HtmlParser.GetPictureUrl(Page(html), ref data);
                HtmlParser.GetPictureUrlSrcset(Page(html), ref data);
                Assert.Equal(new[] { "http://site.com/dir/a.png", "http://off.com/b.png" }, data.Pictures.Where(p => p.PictureType == 1).Select(p => p.PictureUrl));
                Assert.Equal(new[] { "http://site.com/dir/s1.png", "http://site.com/dir/s2.png" }, data.Pictures.Where(p => p.PictureType == 2).Select(p => p.PictureUrl));

                // With this setting the off-site b.png is no longer returned and only the on-site
                // a.png remains.
                Current.Settings = new Ssm { J1 = 4 };
                data = new PageResources();
                HtmlParser.GetPictureUrl(Page(html), ref data);
                Assert.Equal(new[] { "http://site.com/dir/a.png" }, data.Pictures.Where(p => p.PictureType == 1).Select(p => p.PictureUrl));
            }
            finally
            {
                Env.PictureExcludes.Clear();
                Current.Settings = new Ssm();
            }
        }

        [Fact]
        public void CssUrlsAndImports()
        {
            var data = new PageResources();
            // Two CSS texts come back, one from the style block and one from the style attribute.
            // The url() values in them become pictures, and the @import becomes the only link.
            var texts = HtmlParser.GetCssDocUrl(Page("<style>@import \"imp.css\"; .a{background:url(img/bg.png)}</style><div style=\"background-image:url('/body.jpg')\"></div>"), ref data, new CssOptions());
            Assert.Equal(2, texts.Count);
            Assert.Equal(new[] { "http://site.com/dir/img/bg.png", "http://site.com/body.jpg" }, data.Pictures.Select(p => p.PictureUrl));
            Assert.Equal("http://site.com/dir/imp.css", Assert.Single(data.Links).LinkUrl);
        }

        [Fact]
        public void ScriptsInOrderOfTagCommentAndText()
        {
            var data = new PageResources();
            // Type 1 is a script tag's src, type 2 is a script inside a conditional comment, and
            // type 3 is a .js string literal in inline script text.
            HtmlParser.GetScriptUrl(Page("<script src=\"app.js\"></script><!--[if IE]><script src=\"old.js\"></script><![endif]--><script>var s='lib.js';</script>"), ref data);
            Assert.Equal(new[] { 1, 2 }, data.Scripts.Take(2).Select(p => p.ScriptType));
            Assert.Equal(new[] { "http://site.com/dir/app.js", "http://site.com/dir/old.js" }, data.Scripts.Take(2).Select(p => p.ScriptUrl));
            Assert.Contains(data.Scripts, p => p.ScriptType == 3 && p.ScriptUrl == "http://site.com/dir/lib.js");
            // The entry taken from the comment keeps an HtmlNode.
            Assert.NotNull(data.Scripts[1].HtmlNode);
        }

        [Fact]
        public void LinksFlashAndFiles()
        {
            // The preload link is flagged IsPreFile. The link inside an HTML comment has type 2
            // and the script literal has type 3. The escaped "files\/r.pdf" is unescaped before it
            // resolves.
            var page = Page("<link rel=\"stylesheet\" href=\"s.css\"><link rel=\"preload\" href=\"/f.woff2\"><!-- <link href=\"c.css\"> -->"
                + "<embed src=\"m.swf\"><script>var t=\"x.css\", f=\"files\\/r.pdf\";</script>");
            var data = new PageResources();
            HtmlParser.GetLinkUrl(page, ref data);
            HtmlParser.GetFlashUrl(page, ref data);
            HtmlParser.GetFileUrl(page, ref data);
            Assert.Equal(new[] { "http://site.com/dir/s.css", "http://site.com/f.woff2", "http://site.com/dir/c.css" }, data.Links.Take(3).Select(p => p.LinkUrl));
            Assert.Equal(new[] { false, true, false }, data.Links.Take(3).Select(p => p.IsPreFile));
            Assert.Equal(new[] { 1, 1, 2 }, data.Links.Take(3).Select(p => p.LinkType));
            Assert.Contains(data.Links, p => p.LinkType == 3 && p.LinkUrl == "http://site.com/dir/x.css");
            Assert.Equal("http://site.com/dir/m.swf", Assert.Single(data.Flashes).FlashUrl);
            Assert.Equal("http://site.com/dir/files/r.pdf", Assert.Single(data.Files).FileUrl);
        }

        [Fact]
        public void QueryRulesGiveOneCandidateEachReplacePair()
        {
            // The second div has no data-f attribute, and the expected file list shows nothing
            // from it.
            var page = Page("<div data-f=\"ab\"></div><div></div>");
            var data = new PageResources();
            Current.Settings = new Ssm { C12 = new List<DynamicLinkRule> { new DynamicLinkRule { Id = Guid.NewGuid(), A = "div", B = "data-f", C = "/dl/", D = ".zip", E = "a||b", F = "x" } }.ToSerialize() };
            try
            {
                // The value "ab" with the replace pairs "a||b" and "x" yields two candidates, each
                // placed between the /dl/ prefix and the .zip suffix, all with FileType 2.
                HtmlParser.GetFileQueryLink(page, ref data);
                Assert.Equal(new[] { "http://site.com/dl/xb.zip", "http://site.com/dl/a.zip" }, data.Files.Select(p => p.FileUrl));
                Assert.All(data.Files, p => Assert.Equal(2, p.FileType));

                // Selectors reflects the current C12 string, and a whitespace-only replace list
                // leaves Replaces null.
                Current.Settings.C12 = new List<DynamicLinkRule> { new DynamicLinkRule { A = "div", B = "data-f", E = " ", F = "x" } }.ToSerialize();
                Assert.Null(Assert.Single(DynamicLinkRules.Selectors).Replaces);
                Current.Settings.C12 = null;
                Assert.Null(DynamicLinkRules.Selectors);
            }
            finally
            {
                Current.Settings = new Ssm();
            }
        }

        [Fact]
        public void SelectorTranslation()
        {
            var doc = new HtmlDocument();
            doc.LoadHtml("<div id=\"m\" class=\"x y\"><a class=\"y\" href=\"1\">1</a><p><a href=\"2\">2</a></p></div><span data-k=\"v\">s</span><a>3</a>");
            // Covers id, class and attribute selectors joined by a child combinator, then
            // descendant and comma-grouped selectors, and an attribute with a quoted value.
            Assert.Equal(new[] { "1" }, doc.QuerySelectorAll("div#m > a.y[href]").Select(n => n.InnerText));
            Assert.Equal(new[] { "1", "2" }, doc.QuerySelectorAll(".x a").Select(n => n.InnerText));
            Assert.Equal(new[] { "2", "s" }, doc.QuerySelectorAll("p a, [data-k='v']").Select(n => n.InnerText));
            Assert.Equal(3, doc.QuerySelectorAll("a").Count);
            Assert.Empty(doc.QuerySelectorAll("table"));
            Assert.Equal("m", doc.QuerySelector("*[id]").Id);
            Assert.True(Obe.IsSelector("a[href]"));
            // Selectors with an unclosed bracket or a trailing combinator are rejected.
            Assert.False(Obe.IsSelector("a["));
            Assert.False(Obe.IsSelector("a >"));
            // A pseudo-class such as :hover cannot be translated and throws.
            Assert.Throws<ArgumentException>(() => Css.ToXPath("a:hover"));
        }

        [Fact]
        public void UrlResolution()
        {
            var b = new Uri(Url);
            // "../" climbs out of /dir/, and a protocol-relative URL takes the base's http scheme.
            Assert.Equal("http://site.com/x/y.html", Obe.ToAbsoluteUrl(b, "../x/y.html"));
            Assert.Equal("http://cdn.com/a.js", Obe.ToAbsoluteUrl(b, "//cdn.com/a.js"));
            // A blank URL or a null base gives null.
            Assert.Null(Obe.ToAbsoluteUrl(b, "  "));
            Assert.Null(Obe.ToAbsoluteUrl(null, "rel.html"));
            Assert.False(UrlCheck.IsHttp("ftp://site.com/a"));
            string real = null;
            // Cut returns the URL without its fragment and puts the full URL in real.
            Assert.Equal("http://a.com/p", Fragment.Cut("http://a.com/p#f", ref real));
            Assert.Equal("http://a.com/p#f", real);
            // Set here because this test does not build a Page, which is what sets the host in the
            // other tests.
            Current.Host = "site.com";
            // The host comparison ignores case, and the file check ignores the query string and
            // the case of the extension.
            Assert.True("http://SITE.com/a".IsDomainUrl());
            Assert.True("http://off.com/a/b.PDF?x=1".IsFileByUrl());
            Assert.False("http://off.com/a/b.html".IsFileByUrl());
            // Unquote strips the surrounding quotes and the escaping backslash before "/".
            Assert.Equal("a/b.js", "\"a\\/b.js\"".Unquote());
        }
    }
}
