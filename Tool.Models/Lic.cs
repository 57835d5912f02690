using System;

namespace Tool.Models
{
    /// <summary>
    /// 授权令牌
    /// </summary>
    internal class Kls
    {
        public Guid Id { get; set; }
        public string A { get; set; }
        public string B { get; set; }
    }

    /// <summary>
    /// 本机校验参数
    /// </summary>
    internal class Ckx
    {
        public string McId { get; set; }
        public long Ticks { get; set; }
    }

    /// <summary>
    /// 授权内容
    /// </summary>
    internal class Rif
    {
        public string McId { get; set; }
        public long End { get; set; }
    }

    /// <summary>
    /// 会员功能
    /// </summary>
    internal enum Mem
    {
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, Q, W
    }
}
