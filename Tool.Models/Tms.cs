/*
 * Declares nine enum members with explicit integer values, each carrying a Description attribute
 * whose text repeats that same number.
 */
using System.ComponentModel;

namespace Tool.Models
{
    enum Tms
    {
        /// <summary>
        /// Values are explicit and non-contiguous, so casting an arbitrary integer can yield a
        /// value matching no member.
        /// </summary>
        [Description("5")]
        A1=5,
        [Description("10")]
        A2 = 10,
        [Description("20")]
        A3 = 20,
        [Description("30")]
        A4 =30,
        [Description("60")]
        A5=60,
        [Description("90")]
        A6 = 90,
        [Description("120")]
        A7 = 120,
        [Description("180")]
        A8 = 180,
        [Description("600")]
        A9 = 600
    }
}
