using System.ComponentModel;

namespace Tool.Models
{
    /// <summary>
    /// 原文件
    /// </summary>
    enum OriginalFile
    {
        [Description("保留原文件")]
        A0 = 0,
        [Description("删除原文件")]
        A1 = 1
    }

    /// <summary>
    /// 原JS
    /// </summary>
    enum OriginalJs
    {
        [Description("保留原JS")]
        A0 = 0,
        [Description("清空原JS")]
        A1 = 1
    }

    /// <summary>
    /// 数量; each member's numeric value equals its Description text.
    /// </summary>
    enum Quantity
    {
        [Description("1")]
        A1 = 1,
        [Description("2")]
        A2 = 2,
        [Description("3")]
        A3 = 3,
        [Description("5")]
        A4 = 5,
        [Description("10")]
        A5 = 10
    }

    /// <summary>
    /// 验证
    /// </summary>
    enum Verification
    {
        [Description("不验证")]
        A0 = 0,
        [Description("验证")]
        A1 = 1
    }

    /// <summary>
    /// 匹配类别
    /// </summary>
    enum MatchKind
    {
        d1 = 1,
        d2,
        d3,
        d4,
        d5
    }
}
