// Stand-in for the maker's DwrUi library (not served by any registry): only the members the
// project calls, written from their callers.
using System.Windows.Forms;

namespace DwrUi.Forms
{
    public class BaseForm : Form
    {
        /// <summary>
        /// Whether the title bar shows its close box.
        /// </summary>
        public bool CloseBox
        {
            get => ControlBox;
            set => ControlBox = value;
        }
    }
}

namespace DwrUi.HE
{
    public static class TextBoxExt
    {
        /// <summary>
        /// Ctrl+A selects all text of the box.
        /// </summary>
        public static void SelectAllText(this TextBox tbx)
        {
            tbx.KeyDown += (s, e) =>
            {
                if (e.Control && e.KeyCode == Keys.A)
                {
                    tbx.SelectAll();
                    e.SuppressKeyPress = true;
                }
            };
        }
    }
}
