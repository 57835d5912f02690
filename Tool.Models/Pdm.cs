using DwrUtility;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;

namespace Tool.Models
{
    /// <summary>
    /// 页面收集结果
    /// </summary>
    internal class D1
    {
        public List<D8> A1 { get; set; } = new List<D8>();
        public List<D10> A2 { get; set; } = new List<D10>();
        public List<D16> A4 { get; set; } = new List<D16>();
        public List<D14> A6 { get; set; } = new List<D14>();
        public List<D20A> A16 { get; set; } = new List<D20A>();
    }

    /// <summary>
    /// 页面
    /// </summary>
    internal class D3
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
    internal class D4
    {
        public string Selector { get; set; }
        public string Attribute { get; set; }
    }

    /// <summary>
    /// 动态链接选择器
    /// </summary>
    internal class D4I
    {
        public string Selector { get; set; }
        public string Attribute { get; set; }
        public string Pre { get; set; }
        public string End { get; set; }
        public List<KeyValue> Rpe { get; set; }
    }

    /// <summary>
    /// CSS
    /// </summary>
    internal class D5
    {
        public Guid Guid { get; set; }
        public string Url { get; set; }
        public Uri Uri { get; set; }
        public string Css { get; set; }
    }

    /// <summary>
    /// 超链接
    /// </summary>
    internal class D7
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
    internal class D8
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
    internal class D10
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
    internal class D14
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
    internal class D16
    {
        public Guid PictureGuid { get; set; }
        public Guid PageGuid { get; set; }
        public string PageUrl { get; set; }
        public string PictureHref { get; set; }
        public string PictureUrl { get; set; }
        public HtmlAttribute HtmlAttribute { get; set; }
        public int PicutureType { get; set; }
    }

    /// <summary>
    /// 文件
    /// </summary>
    internal class D20A
    {
        public Guid FileGuid { get; set; }
        public Guid PageGuid { get; set; }
        public string PageUrl { get; set; }
        public string FileHref { get; set; }
        public string FileUrl { get; set; }
        public int FileType { get; set; }
    }
}
