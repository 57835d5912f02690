using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DwrUi.Forms;
using DwrUi.HE;
using DwrUtility;
using Tool.Common;
using Tool.Models;

namespace Tool.MainForm
{
    internal partial class RegexTest : BaseForm
    {
        #region 本窗口中使用工具

        /// <summary>
        /// 根据当前要处理的数据，对结果进行处理
        /// </summary>
        /// <param name="pm">必要参数</param>
        void UpdateOutput(RegexTestArgs pm)
        {
            string inStr = tbxA.Text;
            // Blank or whitespace-only input clears the output and never calls pm.Replace.
            if (inStr.IsWhiteSpace())
            {
                tbxB.Text = "";
                return;
            }
            tbxB.Text = pm.Replace.Invoke(inStr);
        }

        #endregion 本窗口中使用工具

        #region 基础重写

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            => FormHelper.Esc(this, msg, keyData);

        #endregion 基础重写

        #region 构造

        internal RegexTest(RegexTestArgs pm)
        {
            InitializeComponent();
            this.Text = pm.Title;
            tbxA.SelectAllText();
            tbxB.SelectAllText();
            cbx1.Checked = pm.Options.IgnoreCase;
            cbx2.Checked = pm.Options.Multiline;
            cbx3.Checked = pm.Options.Singleline;

            // Subscribed before tbxA.Text is assigned, so loading pm.Text fires UpdateOutput and
            // fills the output at once; swapping the order leaves tbxB empty until the user types.
            tbxA.TextChanged += (s, e) =>
            {
                UpdateOutput(pm);
            };
            tbxA.Text = pm.Text;

            btnDiff.Click += (s, e) =>
           {
               string A = tbxA.Text;
               // Nothing is compared for blank input; focus goes back to the input box instead.
               if (A.IsWhiteSpace())
               {
                   tbxA.Focus();
                   return;
               }
               string outFile = DiffPage.Write(new DiffText { Old = A, New = tbxB.Text }, string.Format(Fs.Bq, Env.AppDir));
               if (File.Exists(outFile))
               {
                   Process.Start(outFile);
               }
           };
        }

        #endregion 构造
    }
}
