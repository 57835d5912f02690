using DwrUtility;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;

namespace Tool.Models
{
    /// <summary>
    /// 页面收集结果
    /// </summary>
    internal class PageResources
    {
        public List<Link> Links { get; set; } = new List<Link>();
        public List<Script> Scripts { get; set; } = new List<Script>();
        public List<Picture> Pictures { get; set; } = new List<Picture>();
        public List<Flash> Flashes { get; set; } = new List<Flash>();
        public List<FileLink> Files { get; set; } = new List<FileLink>();
    }

    /// <summary>
    /// 页面
    /// </summary>
    internal class Page
    {
        public HtmlDocument Doc { get; set; }
        public string Html { get; set; }
        public string Url { get; set; }
        public Uri ResUri { get; set; }
        public Uri BaseUrl { get; set; }
        public Guid Guid { get; set; }
    }

    /// <summary>
    /// 选择器
    /// </summary>
    internal class TagSelector
    {
        public string Selector { get; set; }
        public string Attribute { get; set; }
    }

    /// <summary>
    /// 动态链接选择器
    /// </summary>
    internal class DynamicLinkSelector
    {
        public string Selector { get; set; }
        public string Attribute { get; set; }
        public string Pre { get; set; }
        public string End { get; set; }
        public List<KeyValue> Replaces { get; set; }
    }

    /// <summary>
    /// CSS
    /// </summary>
    internal class CssSource
    {
        public Guid Guid { get; set; }
        public string Url { get; set; }
        public Uri Uri { get; set; }
        public string Css { get; set; }
    }

    /// <summary>
    /// 超链接
    /// </summary>
    internal class HyperLink
    {
        public Guid PageHyperLinkGuid { get; set; }
        public Guid PageGuid { get; set; }
        public string PageUrl { get; set; }
        public string PageHyperLink { get; set; }
        public string PageHyperLinkToUrl { get; set; }
        public string PageHyperLinkToUrlReal { get; set; }
        public DateTime CreateDate { get; set; }
        public HtmlAttribute HtmlAttribute { get; set; }
        public int PageType { get; set; }
        public bool IsIframe { get; set; }
    }

    /// <summary>
    /// 链接
    /// </summary>
    internal class Link
    {
        public Guid LinkGuid { get; set; }
        public Guid PageGuid { get; set; }
        public string PageUrl { get; set; }
        public string LinkHref { get; set; }
        public string LinkUrl { get; set; }
        public HtmlAttribute HtmlAttribute { get; set; }
        public HtmlNode HtmlNode { get; set; }
        public int LinkType { get; set; }
        public bool IsPreFile { get; set; }
        public bool IsDownload { get; set; }
    }

    /// <summary>
    /// 脚本
    /// </summary>
    internal class Script
    {
        public Guid ScriptGuid { get; set; }
        public Guid PageGuid { get; set; }
        public string PageUrl { get; set; }
        public string ScriptHref { get; set; }
        public string ScriptUrl { get; set; }
        public HtmlAttribute HtmlAttribute { get; set; }
        public HtmlNode HtmlNode { get; set; }
        public int ScriptType { get; set; }
        public bool IsDownload { get; set; }
    }

    /// <summary>
    /// Flash
    /// </summary>
    internal class Flash
    {
        public Guid FlashGuid { get; set; }
        public Guid PageGuid { get; set; }
        public string PageUrl { get; set; }
        public string FlashHref { get; set; }
        public string FlashUrl { get; set; }
        public HtmlAttribute HtmlAttribute { get; set; }
    }

    /// <summary>
    /// 图片
    /// </summary>
    internal class Picture
    {
        public Guid PictureGuid { get; set; }
        public Guid PageGuid { get; set; }
        public string PageUrl { get; set; }
        public string PictureHref { get; set; }
        public string PictureUrl { get; set; }
        public HtmlAttribute HtmlAttribute { get; set; }
        public int PictureType { get; set; }
    }

    /// <summary>
    /// 文件
    /// </summary>
    internal class FileLink
    {
        public Guid FileGuid { get; set; }
        public Guid PageGuid { get; set; }
        public string PageUrl { get; set; }
        public string FileHref { get; set; }
        public string FileUrl { get; set; }
        public int FileType { get; set; }
    }
}
