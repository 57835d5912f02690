/*
 * Collects resource references from a parsed HTML page: hyperlinks, pictures (including srcset
 * candidates), inline CSS, scripts, link tags, flash embeds and file links. Each public entry
 * point first calls SetBaseHref, so relative values resolve against param.BaseUrl when the page
 * declares one and against param.ResUri otherwise. It then runs the configured selector passes
 * over param.Doc, plus comment and raw-pattern passes over the page when Gv.A19 is set. Results go
 * into a returned HyperLink list or into the collections of a PageResources model, each entry
 * stamped with the page Guid, page URL and a numeric type that records which pass produced it. The
 * static IsRegistered value is shared by every GetHyperLinkUrl call.
 */
using DwrUtility;
using DwrUtility.Randoms;
using ExCSS;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Web;
using Tool.Common;
using Tool.Models;

namespace Tool.Parse
{
    /// <summary>
    /// HTML解析
    /// </summary>
    internal abstract class HtmlParser
    {
        #region BASE HREF

        /// <summary>
        /// SET BASE HREF
        /// </summary>
        /// <param name="param"></param>
        internal static void SetBaseHref(ref Page param)
        {
            // Without a document there is nothing to read, and without ResUri a relative value
            // cannot be resolved, so BaseUrl keeps whatever value it already had.
            if (param.Doc == null || param.ResUri == null)
            {
                return;
            }
            // Takes the Go.Gp attribute of the first element matching Go.Fv. The null-conditional
            // yields null when no such element exists, which the next check treats the same as a
            // blank value.
            HtmlAttribute attribute = param.Doc.QuerySelector(Go.Fv)?.Attributes[Go.Gp];
            if (attribute == null || attribute.Value.IsWhiteSpace())
            {
                return;
            }
            // The attribute value is resolved against ResUri, so a relative value becomes
            // absolute. If parsing fails, BaseUrl is left unchanged rather than cleared.
            if (Obe.TryParseUri(param.ResUri, attribute.Value, out Uri uri))
            {
                param.BaseUrl = uri;
            }
        }

        /// <summary>
        /// REMOVE PAGE BASE TAG
        /// </summary>
        /// <param name="doc"></param>
        internal static void RemovePageBaseTag(ref HtmlDocument doc)
        {
            // Only the first element matching Go.Fv is removed. If none exists, the
            // null-conditional makes this a no-op.
            doc.QuerySelector(Go.Fv)?.Remove();
        }

        #endregion

        #region 页面HYPER LINK

        /// <summary>
        /// Tri-state cache. Null means the check has not run yet; true or false is its result.
        /// Because it is static, the first result is reused by every later GetHyperLinkUrl call.
        /// </summary>
        private static bool? IsRegistered { get; set; }

        /// <summary>
        /// GET HYPER LINK URL
        /// </summary>
        /// <param name="isAllDomain"></param>
        /// <param name="param"></param>
        /// <param name="useExclusion"></param>
        /// <param name="useInclusion"></param>
        /// <param name="keepAttribute"></param>
        /// <returns></returns>
        internal static List<HyperLink> GetHyperLinkUrl(bool isAllDomain, Page param, bool useExclusion, bool useInclusion, bool keepAttribute)
        {
            // Sets param.BaseUrl before any resolution, because GetToUrl reads param.BaseUrl ??
            // param.ResUri.
            SetBaseHref(ref param);
            List<HyperLink> hyperLinks = new List<HyperLink>();
            // With no selectors configured, only the raw-pattern pass below can contribute links.
            if (Env.HyperLinkSelectors != null && Env.HyperLinkSelectors.Count > 0)
            {
                foreach (TagSelector querySelector in Env.HyperLinkSelectors)
                {
                    // The selector is processed before the check below, so the first selector's
                    // links are added even when the check then sets IsRegistered to false.
                    GetHyperLinkUrlDetail(isAllDomain, param, querySelector, ref hyperLinks, useExclusion, useInclusion, keepAttribute);
                    // The check runs only once, while IsRegistered is still null, and then starts
                    // from true.
                    if (IsRegistered == null)
                    {
                        IsRegistered = true;
                        // Validation happens only when Gv.A10 equals Ns.I. Otherwise IsRegistered
                        // stays true.
                        if (Gv.A10 == Ns.I)
                        {
                            // When Gv.A15 is set, the result is false without decoding anything.
                            if (Gv.A15)
                            {
                                IsRegistered = false;
                            }
                            else
                            {
                                // cp holds the two values that the decoded model is compared
                                // against on the next steps.
                                Ckx cp = new Ckx
                                {
                                    McId = Gv.A7,
                                    Ticks = Gv.A11
                                };
                                string[] secrets = Gv.A8;
                                // The entries are sorted by Id converted to SqlGuid, so the order
                                // follows SqlGuid comparison rather than Guid or string order. The
                                // indexes used below depend on this order.
                                List<Kls> orderedIds = Gv.A9.OrderBy(p => p.Id.ToSqlGui()).ToList();
                                // The key is the concatenation of one secrets element with the B
                                // field of one ordered entry. Both indexes come from Ns constants.
                                var str = secrets[Ns.E + Ns.Q] + orderedIds[Ns.I].B;
                                Dej jwtBut = new Dej(new En(), new C3());
                                // Decodes the A field of another ordered entry with that key into
                                // a Rif model.
                                Rif res = jwtBut.GetModel<Rif>(orderedIds[Ns.Q].A, str);
                                // Succeeds only if McId matches exactly and End is strictly
                                // greater than cp.Ticks. Any other combination sets false.
                                if (!(res.McId == cp.McId && res.End > cp.Ticks))
                                {
                                    IsRegistered = false;
                                }
                            }
                        }
                    }
                    // Once false, this stays false for all later calls. Each of them adds links
                    // from only the first selector, logs, and then skips the remaining selectors.
                    if (IsRegistered == false)
                    {
                        Sg.Em.Log();
                        // Only the foreach over Env.HyperLinkSelectors ends here. Execution
                        // continues with GetPageMatchLink.
                        break;
                    }
                }
            }
            // Runs whatever the selector loop did, appending links of PageType 2 after the
            // selector links of PageType 1. The two lists are not deduplicated against each other.
            GetPageMatchLink(isAllDomain, param, useExclusion, useInclusion, ref hyperLinks);
            return hyperLinks;
        }

        private static void GetPageMatchLink(bool isAllDomain, Page param, bool useExclusion, bool useInclusion, ref List<HyperLink> hyperLinks)
        {
            // Gv.A19 gates every raw-pattern pass in this class. When it is false, only
            // selector-based results are produced.
            if (!Gv.A19)
            {
                return;
            }
            if (RawPatterns.HyperLink == null)
            {
                return;
            }
            // Finds candidate strings in the raw HTML text rather than in the parsed document, so
            // references outside attributes can also be found.
            List<string> aList = RawMatch.Find(param.Html, RawPatterns.HyperLink, MatchKind.d1);
            if (aList == null || aList.Count == 0)
            {
                return;
            }
            List<HyperLink> tempHas = new List<HyperLink>();
            foreach (string p in aList)
            {
                // Quotes are stripped before resolving, so a quoted match still resolves as a URL.
                string a = p.Unquote();
                // isIframe is false here, so a raw match keeps the same-domain rule unless
                // isAllDomain is set.
                bool isUrl = GetToUrl(isAllDomain, param, useExclusion, useInclusion, a, out string toUrl, false, out string toRealUrl);
                if (isUrl)
                {
                    // PageHyperLink keeps the raw match p, while the URL is built from the value
                    // p.Unquote() returns.
                    HyperLink model = new HyperLink
                    {
                        PageHyperLinkGuid = Guid.NewGuid(),
                        PageGuid = param.Guid,
                        PageUrl = param.Url,
                        PageHyperLink = p,
                        PageHyperLinkToUrl = toUrl,
                        PageHyperLinkToUrlReal = toRealUrl,
                        CreateDate = DateTime.Now,
                        HtmlAttribute = null,
                        PageType = 2
                    };
                    tempHas.Add(model);
                }
            }
            // Matches are gathered in a local list and added in one step, so hyperLinks is only
            // touched once the loop has finished.
            hyperLinks.AddRange(tempHas);
        }

        /// <summary>
        /// This adds one HyperLink for each node whose attribute passes GetToUrl. The attribute is
        /// attached only when keepAttribute is set, so callers that rewrite links must pass
        /// keepAttribute.
        /// </summary>
        private static void GetHyperLinkUrlDetail(bool isAllDomain, Page param, TagSelector querySelector, ref List<HyperLink> hyperLinks, bool useExclusion, bool useInclusion, bool keepAttribute)
        {
            // Every node matching the selector is visited, including nodes whose attribute will
            // later be rejected.
            HtmlNodeCollection nodeCol = param.Doc.QuerySelectorAll(querySelector.Selector);
            foreach (HtmlNode node in nodeCol)
            {
                // Takes the first attribute whose name IsEqual treats as equal to the configured
                // attribute name. Nodes without it are skipped.
                HtmlAttribute attribute = node.Attributes.FirstOrDefault(attr => attr.Name.IsEqual(querySelector.Attribute));
                if (attribute != null)
                {
                    string value = attribute.Value;
                    // Values starting with any prefix in Env.SkippedPrefixes are skipped before
                    // resolving.
                    if (Env.SkippedPrefixes.Exists(p => value.IsStartsWith(p)))
                    {
                        continue;
                    }
                    // Only an exact match of the selector text with Ss.Xw counts as an iframe.
                    // Such links bypass the domain restriction in GetToUrl.
                    bool isIframe = querySelector.Selector == Ss.Xw;
                    bool isUrl = GetToUrl(isAllDomain, param, useExclusion, useInclusion, value, out string toUrl, isIframe, out string toRealUrl);
                    if (isUrl)
                    {
                        // A random value from RandomHelper.NewValue(0, 5) picks the branch. Only
                        // case 1 runs the Hrs.C check, and every other value falls through to
                        // building the link.
                        switch (RandomHelper.NewValue(0, 5))
                        {
                            case 1:
                                {
                                    // When Hrs.C is false, this returns from the whole method
                                    // after logging. The current node and all remaining nodes of
                                    // this selector are dropped, while links added earlier stay in
                                    // hyperLinks.
                                    if (!Hrs.C)
                                    {
                                        // Builds the log text by formatting Tw.Jf with the two Ns
                                        // values written one after the other.
                                        string log = $"{Ns.I}" + $"{Ns.O}";
                                        string logText = string.Format(Tw.Jf, log);
                                        logText.Log();
                                        return;
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                        // PageHyperLink stores the attribute text exactly as written, while
                        // PageHyperLinkToUrl stores the resolved and processed URL.
                        HyperLink model = new HyperLink
                        {
                            PageHyperLinkGuid = Guid.NewGuid(),
                            PageGuid = param.Guid,
                            PageUrl = param.Url,
                            PageHyperLink = value,
                            PageHyperLinkToUrl = toUrl,
                            PageHyperLinkToUrlReal = toRealUrl,
                            CreateDate = DateTime.Now,
                            PageType = 1,
                            IsIframe = isIframe
                        };
                        if (keepAttribute)
                        {
                            model.HtmlAttribute = attribute;
                        }
                        hyperLinks.Add(model);
                    }
                }
            }
        }

        /// <summary>
        /// This returns true only if the value resolves, passes the domain, exclusion and inclusion
        /// rules, and UrlCheck.IsHttp accepts it. toUrl is then replaced by the output of
        /// Fragment.Cut, which may also fill toRealUrl.
        /// </summary>
        private static bool GetToUrl(bool isAllDomain, Page param, bool useExclusion, bool useInclusion, string value, out string toUrl, bool isIframe, out string toRealUrl)
        {
            // toRealUrl is set first so that it is null on every false return.
            toRealUrl = null;
            // A base URL declared by the page takes priority over the resource URI.
            toUrl = Obe.ToAbsoluteUrl(param.BaseUrl ?? param.ResUri, value);
            if (string.IsNullOrWhiteSpace(toUrl))
            {
                return false;
            }
            // Example: with isAllDomain false, a normal link that resolves to a URL for which
            // IsDomainUrl and IsFileByUrl both return false is rejected. The same URL from an
            // iframe passes this step.
            if (!isAllDomain && !isIframe && !toUrl.IsDomainUrl() && !toUrl.IsFileByUrl())
            {
                return false;
            }
            string url = toUrl;
            // Both the raw and the URL-decoded forms are tested, so an exclusion written as "a b"
            // also matches "a%20b" in the link.
            string deUrl = HttpUtility.UrlDecode(url);
            // Exclusions are tested before inclusions, so a URL that matches both lists is
            // rejected.
            if (useExclusion && Env.Excludes.Count > 0 && Env.Excludes.Exists(p => url.IsContain(p) || deUrl.IsContain(p)))
            {
                return false;
            }
            // With an empty Includes list every URL passes this step. Otherwise at least one entry
            // must be contained in either form.
            if (useInclusion && Env.Includes.Count > 0 && !Env.Includes.Exists(p => url.IsContain(p) || deUrl.IsContain(p)))
            {
                return false;
            }
            // Only URLs that UrlCheck.IsHttp accepts are kept. This runs after the list filters,
            // on the undecoded URL.
            if (!UrlCheck.IsHttp(url))
            {
                return false;
            }
            // Everything up to here tests the resolved URL. Only the stored value comes from
            // Fragment.Cut.
            toUrl = Fragment.Cut(toUrl, ref toRealUrl);
            return true;
        }

        #endregion

        #region 图片

        /// <summary>
        /// GET PICTURE URL
        /// </summary>
        /// <param name="param"></param>
        /// <param name="dataModel"></param>
        internal static void GetPictureUrl(Page param, ref PageResources dataModel)
        {
            // The base href must be set before both the selector passes and the raw pass, because
            // both resolve against it.
            SetBaseHref(ref param);
            if (Env.PictureSelectors != null && Env.PictureSelectors.Count > 0)
            {
                foreach (TagSelector querySelector in Env.PictureSelectors)
                {
                    // Each selector adds its pictures independently, so an image matched by two
                    // selectors is added twice.
                    GetPictureUrlDetail(param, querySelector, ref dataModel);
                }
            }
            // Always called, but it returns at once unless Gv.A19 is set. Its entries are appended
            // after the selector results.
            GetPictureMatchLink(param, ref dataModel);
        }

        /// <summary>
        /// This collects images found by pattern matching over the raw HTML, marked PictureType 3
        /// with no attribute attached.
        /// </summary>
        private static void GetPictureMatchLink(Page param, ref PageResources dataModel)
        {
            if (!Gv.A19)
            {
                return;
            }
            if (RawPatterns.Picture == null)
            {
                return;
            }
            // Finds candidate strings in the raw HTML using the picture pattern.
            List<string> imgList = RawMatch.Find(param.Html, RawPatterns.Picture, MatchKind.d2);
            if (imgList == null || imgList.Count == 0)
            {
                return;
            }
            foreach (string p in imgList)
            {
                // Quotes are removed for resolving, while PictureHref keeps the original quoted
                // match p.
                string data = p.Unquote();
                string pictureSrc = Obe.ToAbsoluteUrl(param.BaseUrl ?? param.ResUri, data);
                if (string.IsNullOrWhiteSpace(pictureSrc))
                {
                    continue;
                }
                // Any picture URL containing an entry of Env.PictureExcludes is skipped. An empty
                // list skips nothing.
                if (Env.PictureExcludes.Count > 0 && Env.PictureExcludes.Exists(e => pictureSrc.IsContain(e)))
                {
                    continue;
                }
                // In mode 4, a picture on another domain is dropped here even after it passes the
                // exclude list.
                if (!IsAllowedPictureUrl(pictureSrc))
                {
                    continue;
                }
                Picture model = new Picture
                {
                    PictureGuid = Guid.NewGuid(),
                    PageGuid = param.Guid,
                    PageUrl = param.Url,
                    PictureHref = p,
                    PictureUrl = pictureSrc,
                    HtmlAttribute = null,
                    PictureType = 3
                };
                dataModel.Pictures.Add(model);
            }
        }

        /// <summary>
        /// Collects pictures from the attribute that each selector names and keeps the attribute
        /// for later rewriting, marked PictureType 1.
        /// </summary>
        private static void GetPictureUrlDetail(Page param, TagSelector querySelector, ref PageResources dataModel)
        {
            // A node without the configured attribute is skipped, not reported.
            HtmlNodeCollection nodeCol = param.Doc.QuerySelectorAll(querySelector.Selector);
            foreach (HtmlNode node in nodeCol)
            {
                HtmlAttribute attribute = node.Attributes.FirstOrDefault(attr => attr.Name.IsEqual(querySelector.Attribute));
                if (attribute == null)
                {
                    continue;
                }
                string data = attribute.Value;
                // IsDataUrl and IsUsableUrl act as filters before resolving. Values rejected by
                // either are never resolved or stored.
                if (data.IsDataUrl())
                {
                    continue;
                }
                if (!data.IsUsableUrl())
                {
                    continue;
                }
                // Resolution happens only after both pre-filters, so data URLs never reach
                // ToAbsoluteUrl.
                string pictureSrc = Obe.ToAbsoluteUrl(param.BaseUrl ?? param.ResUri, data);
                if (string.IsNullOrWhiteSpace(pictureSrc))
                {
                    continue;
                }
                // Exclusion is a substring test on the resolved URL. An empty list excludes
                // nothing.
                if (Env.PictureExcludes.Count > 0 && Env.PictureExcludes.Exists(p => pictureSrc.IsContain(p)))
                {
                    continue;
                }
                if (!IsAllowedPictureUrl(pictureSrc))
                {
                    continue;
                }
                // PictureHref keeps the raw attribute value, so a later rewrite can find the exact
                // text inside the attribute.
                Picture model = new Picture
                {
                    PictureGuid = Guid.NewGuid(),
                    PageGuid = param.Guid,
                    PageUrl = param.Url,
                    PictureHref = data,
                    PictureUrl = pictureSrc,
                    HtmlAttribute = attribute,
                    PictureType = 1
                };
                dataModel.Pictures.Add(model);
            }
        }

        /// <summary>
        /// The domain restriction applies only when the Current.Settings.J1 mode equals 4. In every
        /// other mode, all resolved picture URLs are allowed.
        /// </summary>
        private static bool IsAllowedPictureUrl(string u)
        {
            // Any mode value other than 4, including an unset one, returns true without looking at
            // the URL.
            if (Current.Settings.J1 != 4)
            {
                return true;
            }
            return u.IsDomainUrl();
        }

        #endregion

        #region SRCSET图片

        /// <summary>
        /// GET PICTURE URL SRCTSET
        /// </summary>
        /// <param name="param"></param>
        /// <param name="dataModel"></param>
        internal static void GetPictureUrlSrcset(Page param, ref PageResources dataModel)
        {
            // Unlike GetPictureUrl, this whole pass, including the selector loop, is skipped when
            // Gv.A19 is false.
            if (!Gv.A19)
            {
                return;
            }
            SetBaseHref(ref param);
            if (Env.SrcsetSelectors != null && Env.SrcsetSelectors.Count > 0)
            {
                foreach (TagSelector querySelector in Env.SrcsetSelectors)
                {
                    GetPictureUrlDetailSrcset(param, querySelector, ref dataModel);
                }
            }
        }

        /// <summary>
        /// Example: "a.png 1x, b.png 2x" splits on commas into "a.png 1x" and " b.png 2x", and then
        /// on spaces into "a.png" and "b.png". Each one becomes its own Picture sharing the same
        /// attribute.
        /// </summary>
        private static void GetPictureUrlDetailSrcset(Page param, TagSelector querySelector, ref PageResources dataModel)
        {
            HtmlNodeCollection nodeCol = param.Doc.QuerySelectorAll(querySelector.Selector);
            foreach (HtmlNode node in nodeCol)
            {
                HtmlAttribute attribute = node.Attributes.FirstOrDefault(attr => attr.Name.IsEqual(querySelector.Attribute));
                if (attribute == null)
                {
                    continue;
                }
                string data = attribute.Value;
                // A data URL is skipped as a whole and is never split into candidates.
                if (data.IsDataUrl())
                {
                    continue;
                }
                List<string> sourceList = data.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                if (sourceList.Count == 0)
                {
                    continue;
                }
                foreach (string item in sourceList)
                {
                    // Splitting on spaces with RemoveEmptyEntries drops the leading space left by
                    // the comma split.
                    List<string> itemList = item.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    if (itemList.Count == 0)
                    {
                        continue;
                    }
                    // The first token is the URL. Width or density descriptors after it are
                    // ignored.
                    string itemUrl = itemList[0];
                    if (string.IsNullOrWhiteSpace(itemUrl))
                    {
                        continue;
                    }
                    string pictureSrc = Obe.ToAbsoluteUrl(param.BaseUrl ?? param.ResUri, itemUrl);
                    if (string.IsNullOrWhiteSpace(pictureSrc))
                    {
                        continue;
                    }
                    // Each candidate is filtered separately, so one srcset can yield some pictures
                    // and skip others.
                    if (Env.PictureExcludes.Count > 0 && Env.PictureExcludes.Exists(p => pictureSrc.IsContain(p)))
                    {
                        continue;
                    }
                    if (!IsAllowedPictureUrl(pictureSrc))
                    {
                        continue;
                    }
                    // PictureHref is the single candidate URL, not the whole attribute, and
                    // PictureType 2 marks it as a srcset entry.
                    Picture model = new Picture
                    {
                        PictureGuid = Guid.NewGuid(),
                        PageGuid = param.Guid,
                        PageUrl = param.Url,
                        PictureHref = itemUrl,
                        PictureUrl = pictureSrc,
                        HtmlAttribute = attribute,
                        PictureType = 2
                    };
                    dataModel.Pictures.Add(model);
                }
            }
        }

        #endregion

        #region CSS

        /// <summary>
        /// GET CSS DOC URL
        /// </summary>
        /// <param name="param"></param>
        /// <param name="dataModel"></param>
        /// <param name="pm"></param>
        internal static List<string> GetCssDocUrl(Page param, ref PageResources dataModel, CssOptions pm)
        {
            // tList collects the raw CSS texts found and is returned whether or not parsing
            // succeeds.
            List<string> tList = new List<string>();
            SetBaseHref(ref param);
            // Takes the inner text of each element matching Cx.Ey, drops whitespace-only texts,
            // and removes duplicates using the comparer Co.Sc.
            List<string> cssList = param.Doc.QuerySelectorAll(Cx.Ey).Select(p => p.InnerText).Where(p => !p.IsWhiteSpace()).Distinct(Co.Sc).ToList();
            tList.AddRange(cssList);
            // Takes the value of the Cx.Ey attribute from every element that has one, with the
            // same filtering and deduplication as above.
            List<string> styleList = param.Doc.QuerySelectorAll($"[{Cx.Ey}]").Select(p => p.Attributes.FirstOrDefault(g => g.Name == Cx.Ey)?.Value).Where(p => !p.IsWhiteSpace()).Distinct(Co.Sc).ToList();
            tList.AddRange(styleList);
            // Inline declarations are not a stylesheet, so they are wrapped in one rule under the
            // class Cx.Sb. Example: "color:red" and "margin:0" become a single rule whose body is
            // "color:red;margin:0".
            string supCss = $".{Cx.Sb}{{{string.Join(";", styleList)}}}";
            List<string> totalCss = new List<string>();
            totalCss.AddRange(cssList);
            totalCss.Add(supCss);
            // The element CSS and the synthetic rule are joined with newlines and parsed as one
            // sheet, so all references are collected in a single Collect call.
            string cssText = string.Join("\n", totalCss);
            // If the combined text does not parse as a sheet, no CSS references are added, but
            // tList is still returned.
            bool isSheet = CssParser.AsSheet(cssText, out Stylesheet styleSheet);
            if (isSheet)
            {
                // Uri prefers the base URL, so references inside the CSS resolve the same way as
                // the page's other resources.
                CssSource data = new CssSource
                {
                    Guid = param.Guid,
                    Url = param.Url,
                    Uri = param.BaseUrl ?? param.ResUri,
                    Css = cssText
                };
                CssReferences.Collect(styleSheet, data, ref dataModel, pm);
            }
            return tList;
        }

        #endregion

        #region JS

        /// <summary>
        /// GET SCRIPT URL
        /// </summary>
        /// <param name="param"></param>
        /// <param name="dataModel"></param>
        internal static void GetScriptUrl(Page param, ref PageResources dataModel)
        {
            // The base href is set first because the selector, comment and raw passes all resolve
            // against it.
            SetBaseHref(ref param);
            if (Env.ScriptSelectors != null && Env.ScriptSelectors.Count > 0)
            {
                foreach (TagSelector querySelector in Env.ScriptSelectors)
                {
                    GetScriptUrlDetail(param, querySelector, ref dataModel);
                }
            }
            // Script references inside HTML comments are collected only when Gv.A19 is set.
            if (Gv.A19)
            {
                GetCommentScriptUrlDetail(param, ref dataModel);
            }
            // Called unconditionally, but it checks Gv.A19 itself, so all three passes append to
            // dataModel.Scripts in order.
            GetJsMatchLink(param, ref dataModel);
        }

        private static void GetJsMatchLink(Page param, ref PageResources dataModel)
        {
            if (!Gv.A19)
            {
                return;
            }
            if (RawPatterns.Script == null)
            {
                return;
            }
            // Finds script candidates in the raw HTML with the script pattern.
            List<string> aList = RawMatch.Find(param.Html, RawPatterns.Script, MatchKind.d4);
            if (aList == null || aList.Count == 0)
            {
                return;
            }
            foreach (string p in aList)
            {
                string a = p.Unquote();
                string toUrl = Obe.ToAbsoluteUrl(param.BaseUrl ?? param.ResUri, a);
                if (string.IsNullOrWhiteSpace(toUrl))
                {
                    continue;
                }
                // ScriptHref keeps the quoted raw match and ScriptType 3 marks the raw pass. With
                // no attribute or node stored, there is nothing in the document to rewrite.
                Script model = new Script
                {
                    ScriptGuid = Guid.NewGuid(),
                    PageGuid = param.Guid,
                    PageUrl = param.Url,
                    ScriptHref = p,
                    ScriptUrl = toUrl,
                    HtmlAttribute = null,
                    ScriptType = 3,
                    IsDownload = false
                };
                dataModel.Scripts.Add(model);
            }
        }

        /// <summary>
        /// Adds a Script of type 1 for every matching node attribute that resolves. Unlike
        /// hyperlinks and pictures, no exclusion or domain filter is applied.
        /// </summary>
        private static void GetScriptUrlDetail(Page param, TagSelector querySelector, ref PageResources dataModel)
        {
            HtmlNodeCollection nodeCol = param.Doc.QuerySelectorAll(querySelector.Selector);
            foreach (HtmlNode node in nodeCol)
            {
                HtmlAttribute attribute = node.Attributes.FirstOrDefault(attr => attr.Name.IsEqual(querySelector.Attribute));
                if (attribute != null)
                {
                    string value = attribute.Value;
                    // Only an empty resolution result skips a value here. Data URLs and other
                    // schemes are not filtered out.
                    string toUrl = Obe.ToAbsoluteUrl(param.BaseUrl ?? param.ResUri, value);
                    if (string.IsNullOrWhiteSpace(toUrl))
                    {
                        continue;
                    }
                    Script model = new Script
                    {
                        ScriptGuid = Guid.NewGuid(),
                        PageGuid = param.Guid,
                        PageUrl = param.Url,
                        ScriptHref = value,
                        ScriptUrl = toUrl,
                        HtmlAttribute = attribute,
                        ScriptType = 1,
                        IsDownload = false
                    };
                    dataModel.Scripts.Add(model);
                }
            }
        }

        /// <summary>
        /// Finds the comment nodes in the document, extracts script sources from each comment's
        /// inner HTML, and stores the comment node rather than an attribute, with ScriptType 2.
        /// </summary>
        private static void GetCommentScriptUrlDetail(Page param, ref PageResources dataModel)
        {
            List<HtmlNode> nodeCol = Comments.GetComments(param.Doc);
            foreach (HtmlNode node in nodeCol)
            {
                // One comment can yield several sources, and each one becomes its own Script that
                // points to the same node.
                List<string> srcList = Comments.GetCommentScriptSrc(node.InnerHtml);
                foreach (string value in srcList)
                {
                    string toUrl = Obe.ToAbsoluteUrl(param.BaseUrl ?? param.ResUri, value);
                    if (string.IsNullOrWhiteSpace(toUrl))
                    {
                        continue;
                    }
                    Script model = new Script
                    {
                        ScriptGuid = Guid.NewGuid(),
                        PageGuid = param.Guid,
                        PageUrl = param.Url,
                        ScriptHref = value,
                        ScriptUrl = toUrl,
                        HtmlNode = node,
                        ScriptType = 2,
                        IsDownload = false
                    };
                    dataModel.Scripts.Add(model);
                }
            }
        }

        #endregion

        #region 链接

        /// <summary>
        /// GET LINK URL
        /// </summary>
        /// <param name="param"></param>
        /// <param name="dataModel"></param>
        internal static void GetLinkUrl(Page param, ref PageResources dataModel)
        {
            SetBaseHref(ref param);
            // Visits every element matching Cx.Mv. The href attribute name is compared with ==,
            // not IsEqual as in the selector passes.
            HtmlNodeCollection nodeCol = param.Doc.QuerySelectorAll(Cx.Mv);
            foreach (HtmlNode node in nodeCol)
            {
                HtmlAttribute href = node.Attributes.FirstOrDefault(attr => attr.Name == Go.Gp);
                if (href == null)
                {
                    continue;
                }
                // The preload flag defaults to false, so a link without a rel attribute is never a
                // pre-file.
                bool isPre = false;
                HtmlAttribute rel = node.Attributes.FirstOrDefault(attr => attr.Name == Cx.En);
                if (rel != null)
                {
                    // A rel value marks the link as a pre-file only on an exact match with an
                    // entry in Env.PreloadRels.
                    if (Env.PreloadRels.Contains(rel.Value))
                    {
                        isPre = true;
                    }
                }
                string value = href.Value;
                // No exclusion, inclusion or domain filter is applied. Every href that resolves is
                // stored with LinkType 1.
                string toUrl = Obe.ToAbsoluteUrl(param.BaseUrl ?? param.ResUri, value);
                if (string.IsNullOrWhiteSpace(toUrl))
                {
                    continue;
                }
                Link model = new Link
                {
                    LinkGuid = Guid.NewGuid(),
                    PageGuid = param.Guid,
                    PageUrl = param.Url,
                    LinkHref = value,
                    LinkUrl = toUrl,
                    HtmlAttribute = href,
                    LinkType = 1,
                    IsPreFile = isPre,
                    IsDownload = false
                };
                dataModel.Links.Add(model);
            }
            // Links inside HTML comments are added only when Gv.A19 is set.
            if (Gv.A19)
            {
                // dataModel is passed without ref. The callee only adds to dataModel.Links and
                // never replaces the model.
                GetCommentLinkUrl(param, dataModel);
            }
            // Runs last and checks Gv.A19 itself, so raw-pattern links come after the selector and
            // comment links.
            GetCssMatchLink(param, ref dataModel);
        }

        private static void GetCssMatchLink(Page param, ref PageResources dataModel)
        {
            if (!Gv.A19)
            {
                return;
            }
            if (RawPatterns.Css == null)
            {
                return;
            }
            // Finds candidates in the raw HTML with the CSS pattern.
            List<string> aList = RawMatch.Find(param.Html, RawPatterns.Css, MatchKind.d3);
            if (aList == null || aList.Count == 0)
            {
                return;
            }
            foreach (string p in aList)
            {
                string a = p.Unquote();
                string toUrl = Obe.ToAbsoluteUrl(param.BaseUrl ?? param.ResUri, a);
                if (string.IsNullOrWhiteSpace(toUrl))
                {
                    continue;
                }
                // LinkType 3 marks a raw match. LinkHref keeps the quoted text, and HtmlNode is
                // null because no document node is tied to it.
                Link model = new Link
                {
                    LinkGuid = Guid.NewGuid(),
                    PageGuid = param.Guid,
                    PageUrl = param.Url,
                    LinkHref = p,
                    LinkUrl = toUrl,
                    HtmlNode = null,
                    LinkType = 3,
                    IsDownload = false
                };
                dataModel.Links.Add(model);
            }
        }

        /// <summary>
        /// Extracts link hrefs from the inner HTML of each comment node and stores the comment node
        /// with LinkType 2, so a rewrite would act on the comment.
        /// </summary>
        private static void GetCommentLinkUrl(Page param, PageResources dataModel)
        {
            List<HtmlNode> nodeCol = Comments.GetComments(param.Doc);
            foreach (HtmlNode node in nodeCol)
            {
                List<string> srcList = Comments.GetCommentLinkHref(node.InnerHtml);
                foreach (string value in srcList)
                {
                    string toUrl = Obe.ToAbsoluteUrl(param.BaseUrl ?? param.ResUri, value);
                    if (string.IsNullOrWhiteSpace(toUrl))
                    {
                        continue;
                    }
                    Link model = new Link
                    {
                        LinkGuid = Guid.NewGuid(),
                        PageGuid = param.Guid,
                        PageUrl = param.Url,
                        LinkHref = value,
                        LinkUrl = toUrl,
                        HtmlNode = node,
                        LinkType = 2,
                        IsDownload = false
                    };
                    dataModel.Links.Add(model);
                }
            }
        }

        #endregion

        #region 扩展名Flash

        /// <summary>
        /// GET FLASH URL
        /// </summary>
        /// <param name="param"></param>
        /// <param name="dataModel"></param>
        internal static void GetFlashUrl(Page param, ref PageResources dataModel)
        {
            SetBaseHref(ref param);
            // Reads the Go.Wh attribute of every element matching Cx.Md. No filter beyond a
            // successful resolution is applied, and Flash entries carry no type field.
            HtmlNodeCollection nodeCol = param.Doc.QuerySelectorAll(Cx.Md);
            foreach (HtmlNode node in nodeCol)
            {
                HtmlAttribute attribute = node.Attributes.FirstOrDefault(attr => attr.Name == Go.Wh);
                if (attribute != null)
                {
                    string value = attribute.Value;
                    string toUrl = Obe.ToAbsoluteUrl(param.BaseUrl ?? param.ResUri, value);
                    if (string.IsNullOrWhiteSpace(toUrl))
                    {
                        continue;
                    }
                    Flash model = new Flash
                    {
                        FlashGuid = Guid.NewGuid(),
                        PageGuid = param.Guid,
                        PageUrl = param.Url,
                        FlashHref = value,
                        FlashUrl = toUrl,
                        HtmlAttribute = attribute
                    };
                    dataModel.Flashes.Add(model);
                }
            }
        }

        #endregion

        #region 文件

        /// <summary>
        /// GET FILE URL
        /// </summary>
        /// <param name="param"></param>
        /// <param name="dataModel"></param>
        internal static void GetFileUrl(Page param, ref PageResources dataModel)
        {
            // Files come only from the raw-pattern pass, so nothing is collected unless Gv.A19 is
            // set and RawPatterns.File exists.
            SetBaseHref(ref param);
            GetFileMatchLink(param, ref dataModel);
        }

        /// <summary>
        /// Internal, so it can also be called without SetBaseHref. Values then resolve against
        /// whatever BaseUrl the page already holds, or against ResUri.
        /// </summary>
        internal static void GetFileMatchLink(Page param, ref PageResources dataModel)
        {
            if (!Gv.A19)
            {
                return;
            }
            if (RawPatterns.File == null)
            {
                return;
            }
            List<string> aList = RawMatch.Find(param.Html, RawPatterns.File, MatchKind.d5);
            if (aList == null || aList.Count == 0)
            {
                return;
            }
            foreach (string src in aList)
            {
                // Quotes are stripped for resolving, while FileHref keeps the original match with
                // FileType 1.
                string data = src.Unquote();
                string fileSrc = Obe.ToAbsoluteUrl(param.BaseUrl ?? param.ResUri, data);
                if (string.IsNullOrWhiteSpace(fileSrc))
                {
                    continue;
                }
                FileLink model = new FileLink
                {
                    FileGuid = Guid.NewGuid(),
                    PageGuid = param.Guid,
                    PageUrl = param.Url,
                    FileHref = src,
                    FileUrl = fileSrc,
                    FileType = 1
                };
                dataModel.Files.Add(model);
            }
        }

        /// <summary>
        /// A null DynamicLinkRules.Selectors means no query rules are configured, and then the base
        /// tag is not even read.
        /// </summary>
        internal static void GetFileQueryLink(Page param, ref PageResources dataModel)
        {
            List<DynamicLinkSelector> p = DynamicLinkRules.Selectors;
            if (p == null)
            {
                return;
            }
            // The base href is read only after a rule list is known to exist, and it is read once
            // for all selectors.
            SetBaseHref(ref param);
            foreach (DynamicLinkSelector selector in p)
            {
                GetFileQueryLinkDetail(param, selector, ref dataModel);
            }
        }

        /// <summary>
        /// Reads the configured attribute from each matching node and turns its non-blank value
        /// into one or more file links through GetFileQueryLinkDetailNext.
        /// </summary>
        private static void GetFileQueryLinkDetail(Page param, DynamicLinkSelector querySelector, ref PageResources dataModel)
        {
            HtmlNodeCollection nodeCol = param.Doc.QuerySelectorAll(querySelector.Selector);
            foreach (HtmlNode node in nodeCol)
            {
                HtmlAttribute attribute = node.Attributes.FirstOrDefault(attr => attr.Name.IsEqual(querySelector.Attribute));
                if (attribute == null)
                {
                    continue;
                }
                string value = attribute.Value;
                if (string.IsNullOrWhiteSpace(value))
                {
                    continue;
                }
                // Each replacement is applied to the original value, not chained. Example: value
                // "x", with two replacement rows, gives two links, even when a row changes
                // nothing.
                if (querySelector.Replaces.HasRow())
                {
                    foreach (KeyValue replace in querySelector.Replaces)
                    {
                        string valueTemp = value.Replace(replace.Key, replace.Value);
                        GetFileQueryLinkDetailNext(param, querySelector, dataModel, valueTemp);
                    }
                }
                else
                {
                    GetFileQueryLinkDetailNext(param, querySelector, dataModel, value);
                }
            }
        }

        private static void GetFileQueryLinkDetailNext(Page param, DynamicLinkSelector querySelector, PageResources dataModel, string text)
        {
            // The URL is composed from the rule's Pre, the text and End before resolving. Example:
            // Pre "/dl?f=", text "a.pdf" and End "" give "/dl?f=a.pdf", resolved against the base.
            string value = querySelector.Pre + text + querySelector.End;
            string toUrl = Obe.ToAbsoluteUrl(param.BaseUrl ?? param.ResUri, value);
            if (string.IsNullOrWhiteSpace(toUrl))
            {
                return;
            }
            // FileHref keeps the composed value, not the attribute text, and FileType 2 marks a
            // query-rule link.
            FileLink model = new FileLink
            {
                FileGuid = Guid.NewGuid(),
                PageGuid = param.Guid,
                PageUrl = param.Url,
                FileHref = value,
                FileUrl = toUrl,
                FileType = 2
            };
            dataModel.Files.Add(model);
        }

        #endregion
    }
}
