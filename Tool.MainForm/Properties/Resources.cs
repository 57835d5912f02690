using System.Drawing;
using System.Resources;

namespace Tool.MainForm.Properties
{
    /// <summary>
    /// 图片资源（空白占位图）
    /// </summary>
    internal class Resources
    {
        private static readonly ResourceManager Rm = new ResourceManager(typeof(Resources));

        /// <summary>
        /// Read on every access; a name missing from the resources yields null, not an exception.
        /// </summary>
        internal static Bitmap confirm => (Bitmap)Rm.GetObject(nameof(confirm));

        internal static Bitmap warn => (Bitmap)Rm.GetObject(nameof(warn));

        internal static Bitmap close => (Bitmap)Rm.GetObject(nameof(close));
    }
}
