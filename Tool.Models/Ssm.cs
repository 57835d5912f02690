using System;

namespace Tool.Models
{
    /// <summary>
    /// 配置
    /// </summary>
    internal class Ssm
    {
        /// <summary>
        /// 动态链接规则（DynamicLinkRule列表JSON）
        /// </summary>
        public string C12 { get; set; }

        /// <summary>
        /// 图片下载方式（0–4，4为站外图片不下载）
        /// </summary>
        public int J1 { get; set; }

        public Ssm() : this(true)
        {
        }

        /// <summary>
        /// 默认值
        /// </summary>
        public Ssm(bool b)
        {
            C12 = null;
            J1 = 0;
        }
    }

    /// <summary>
    /// 动态链接规则
    /// </summary>
    internal class DynamicLinkRule
    {
        public Guid Id { get; set; }
        /// <summary>查询标签</summary>
        public string A { get; set; }
        /// <summary>标签属性</summary>
        public string B { get; set; }
        /// <summary>拼接前缀</summary>
        public string C { get; set; }
        /// <summary>拼接后缀</summary>
        public string D { get; set; }
        /// <summary>替换前</summary>
        public string E { get; set; }
        /// <summary>替换后</summary>
        public string F { get; set; }
    }
}
