using System;
using System.Windows.Forms;

namespace Tool.MainForm
{
    /// <summary>
    /// 窗口公共操作
    /// </summary>
    internal static class FormHelper
    {
        private static readonly ToolTip Tt = new ToolTip();

        /// <summary>
        /// Closes the form on Escape and returns true, else false.
        /// </summary>
        internal static bool Esc(this Form form, Message msg, Keys keys)
        {
            if (keys != Keys.Escape) return false;
            form.Close();
            return true;
        }

        /// <summary>
        /// 确认对话框
        /// </summary>
        internal static void Confirm(IWin32Window owner, string msg, Action yes, Action no)
        {
            using (var f = new ConfirmBox(msg, yes, no))
            {
                f.ShowDialog(owner);
            }
        }

        internal static void Message<T>(this T form, string msg, int ms) where T : Form => Show(form, msg, ms);

        internal static void Success<T>(this T form, string msg, int ms) where T : Form => Show(form, msg, ms);

        /// <summary>
        /// Shows the text in a NoticeBox that closes itself after ms.
        /// </summary>
        private static void Show(Form owner, string msg, int ms)
        {
            using (var d = new NoticeBox(msg))
            using (var t = new Timer { Interval = ms })
            {
                t.Tick += (s, e) => d.Close();
                d.Shown += (s, e) => t.Start();
                d.ShowDialog(owner);
            }
        }

        internal static void Tip(Label lbl) => Tt.SetToolTip(lbl, lbl.Text);

        internal static void Tip(Control c, string text) => Tt.SetToolTip(c, text);

        /// <summary>
        /// Labels and buttons get their own text as tip.
        /// </summary>
        internal static void AddTip(Control.ControlCollection cs)
        {
            foreach (Control c in cs)
            {
                if ((c is Label || c is ButtonBase) && !string.IsNullOrWhiteSpace(c.Text)) Tt.SetToolTip(c, c.Text);
                AddTip(c.Controls);
            }
        }
    }
}
