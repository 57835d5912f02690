/*
 * Lets the user pick folders under the application directory to clear, and clears them off the UI
 * thread. A click copies the check boxes into a ClearOptions and passes it to the
 * BackgroundWorker. DoWork runs each selected block in a fixed order (logs, temp, setting,
 * WebView, website), calls DeleteDirectory and records a message whenever a block's after-check
 * fails. ProgressChanged writes every status text to lbMsg and also pops up the error summary.
 * RunWorkerCompleted re-enables the button and shows the final toast.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DwrUtility;
using Tool.Common;

namespace Tool.MainForm
{
    internal class ClearCache : DwrUi.Forms.BaseForm
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private CheckBox cbTemp;
        private CheckBox cbSetting;
        private CheckBox cbWebSite;
        private Button BtnClear;
        /// <summary>
        /// Created in InitializeComponent with WorkerReportsProgress set to true; without that,
        /// every ReportProgress call in DoWork would throw InvalidOperationException.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private CheckBox cbLogs;
        /// <summary>
        /// Status line whose text is replaced on every progress report; it is styled green with no
        /// underline so it reads as plain text.
        /// </summary>
        private LinkLabel lbMsg;
        private CheckBox cbxWv;

        public ClearCache()
        {
            InitializeComponent();

            // Checking the website box asks for confirmation first. The second callback unchecks
            // the box, which raises CheckedChanged again with Checked false, so the prompt does
            // not appear a second time.
            cbWebSite.CheckedChanged += (s, e) =>
            {
                if (cbWebSite.Checked)
                {
                    FormHelper.Confirm(this, So.Mg, () => { }, () => { cbWebSite.CheckState = CheckState.Unchecked; });
                }
            };
        }

        /// <summary>
        /// Read once when the type is initialized, so every block and the final Shell.Open share
        /// the same directory.
        /// </summary>
        private static readonly string Root = Env.AppDir;

        /// <summary>
        /// Copies the check box states into a ClearOptions so the worker thread never reads controls.
        /// </summary>
        private void BtnClear_Click(object sender, EventArgs e)
        {
            var option = new ClearOptions
            {
                Logs = cbLogs.Checked,
                Temp = cbTemp.Checked,
                Website = cbWebSite.Checked,
                Setting = cbSetting.Checked,
                WebView = this.cbxWv.Checked
            };

            // Stays disabled until RunWorkerCompleted, because calling RunWorkerAsync while the
            // worker is still busy throws InvalidOperationException.
            BtnClear.Enabled = false;
            backgroundWorker1.RunWorkerAsync(option);
        }

        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var option = (ClearOptions)e.Argument;
            // Each failed after-check appends one message; whether this list is empty decides
            // between the error branch and the plain finish report at the end.
            var errorMsgs = new List<string>();

            if (option.Logs)
            {
                backgroundWorker1.ReportProgress(5, $"{Wa.Hk}{Wa.Ir}");

                var path = Root + Ea.Ft;
                if (Directory.Exists(path))
                {
                    path.DeleteDirectory(true);
                    // The folder is checked again after DeleteDirectory instead of using a return
                    // value; if it still exists, Ro.Kx is recorded and the later blocks still run.
                    if (Directory.Exists(path))
                    {
                        errorMsgs.Add(Ro.Kx);
                    }
                }

                backgroundWorker1.ReportProgress(6, $"{Wa.Ft}{Wa.Ir}");
                // Every block ends with a 100 ms pause, so its final status text stays in lbMsg
                // briefly before the next report replaces it.
                Thread.Sleep(100);
            }

            if (option.Temp)
            {
                backgroundWorker1.ReportProgress(10, $"{Wa.Hk}{Wa.Ax}");
                var cachePath = Env.AppDir + Wa.Bx;

                if (Directory.Exists(cachePath))
                {
                    var cacheFileList = Directory.GetDirectories(cachePath).ToList();

                    if (cacheFileList.Count > 0)
                    {
                        var i = 1;

                        foreach (var cacheDir in cacheFileList)
                        {
                            cacheDir.DeleteDirectory(true);
                            // The counter is reported only when there are two or more subfolders.
                            // For example, three subfolders report 1/3, 2/3 and 3/3, while a
                            // single one reports no count.
                            if (cacheFileList.Count > 1)
                            {
                                backgroundWorker1.ReportProgress(15, $"{Wa.Ft}{Wa.Ax} {i++}/{cacheFileList.Count}");
                            }
                        }
                    }

                    // The cache folder itself is cleared after its children; its existence
                    // afterwards decides whether Ro.Np is recorded.
                    cachePath.DeleteDirectory(true);
                    if (Directory.Exists(cachePath))
                    {
                        errorMsgs.Add(Ro.Np);
                    }
                }

                backgroundWorker1.ReportProgress(20, $"{Wa.Ft}{Wa.Ax}");
                Thread.Sleep(100);
            }

            if (option.Setting)
            {
                backgroundWorker1.ReportProgress(50, $"{Wa.Hk}{Wa.Jm}");

                var path = Root + Wa.Jj;

                // Unlike the other blocks, success here comes from DeleteDirectory's return value,
                // and there is no Directory.Exists check first.
                if (!path.DeleteDirectory(false))
                {
                    errorMsgs.Add(Ro.Nf);
                }

                backgroundWorker1.ReportProgress(60, $"{Wa.Ft}{Wa.Jm}");

                Thread.Sleep(100);
            }

            if (option.WebView)
            {
                backgroundWorker1.ReportProgress(70, So.Xa);

                // So.Ck is a format string with Root as its only argument. The call's result is
                // ignored, so this block never records an error.
                var path = string.Format(So.Ck, Root);

                path.DeleteDirectory(false);

                backgroundWorker1.ReportProgress(80, So.Fh);

                Thread.Sleep(100);
            }

            // This block runs last even though its progress values (30 to 40) are lower than the
            // WebView block's. ProgressChanged only tests the percentage for 93, so the numbers do
            // not change what is displayed.
            if (option.Website)
            {
                backgroundWorker1.ReportProgress(30, $"{Wa.Hk}{Wa.Ev}");

                var path = $"{Env.AppDir}{Wa.Uw}";

                if (Directory.Exists(path))
                {
                    var cacheFileList = Directory.GetDirectories(path).ToList();

                    if (cacheFileList.Count > 0)
                    {
                        var i = 1;
                        foreach (var pathItem in cacheFileList)
                        {
                            pathItem.DeleteDirectory(true);

                            if (cacheFileList.Count > 1)
                            {
                                backgroundWorker1.ReportProgress(35, $"{Wa.Ft}{Wa.Ev} {i++}/{cacheFileList.Count}");
                            }
                        }
                    }

                    path.DeleteDirectory(true);
                    if (Directory.Exists(path))
                    {
                        errorMsgs.Add(Ro.Tj);
                    }
                }

                backgroundWorker1.ReportProgress(40, $"{Wa.Ft}{Wa.Ev}");
                Thread.Sleep(100);
            }

            if (errorMsgs.Count > 0)
            {
                // The messages are joined with the ideographic comma and followed by Ro.Tq; the
                // value 93 is what makes ProgressChanged also show this text as a popup.
                backgroundWorker1.ReportProgress(93, $"{string.Join("、", errorMsgs)} {Ro.Tq}");
                
                // Keeps the worker alive while the 1500 ms message from ProgressChanged is shown,
                // before Shell.Open is called with the root.
                Thread.Sleep(1500);

                Shell.Open(Root);
            }
            else
            {
                // The value 90 only sends Wa.Ak to the label; no popup follows.
                backgroundWorker1.ReportProgress(90, Wa.Ak);
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Raised on the thread that created the worker, so the label can be set here directly.
            lbMsg.Text = e.UserState.ToString();
            if (e.ProgressPercentage == 93) this.Message<ClearCache>(e.UserState.ToString(), 1500);
        }

        /// <summary>
        /// Runs even when errors were reported, so the success toast appears after the error
        /// message as well. When the worker threw, the clear stopped partway and Ro.Tq is shown
        /// instead.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            BtnClear.Enabled = true;
            if (e.Error != null) this.Message<ClearCache>(Ro.Tq, 1500);
            else this.Success<ClearCache>(Wa.Te, 800);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Every key goes through this.Esc, and its result is returned as the handled flag.
            return this.Esc(msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Logs, Temp, Setting and WebView start checked and Website starts unchecked, so the
        /// confirmation prompt appears only when the user ticks it. The button click and the
        /// worker's three events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ClearCache));
            this.groupBox1 = new GroupBox();
            this.lbMsg = new LinkLabel();
            this.cbLogs = new CheckBox();
            this.BtnClear = new Button();
            this.cbSetting = new CheckBox();
            this.cbWebSite = new CheckBox();
            this.cbTemp = new CheckBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.cbxWv = new CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbxWv);
            this.groupBox1.Controls.Add(this.lbMsg);
            this.groupBox1.Controls.Add(this.cbLogs);
            this.groupBox1.Controls.Add(this.BtnClear);
            this.groupBox1.Controls.Add(this.cbSetting);
            this.groupBox1.Controls.Add(this.cbWebSite);
            this.groupBox1.Controls.Add(this.cbTemp);
            this.groupBox1.Location = new System.Drawing.Point(11, 30);
            this.groupBox1.Margin = new Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(20);
            this.groupBox1.Size = new System.Drawing.Size(327, 242);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // lbMsg
            // 
            this.lbMsg.ActiveLinkColor = System.Drawing.Color.Green;
            this.lbMsg.AutoSize = true;
            this.lbMsg.Cursor = Cursors.Arrow;
            this.lbMsg.ForeColor = System.Drawing.Color.Green;
            this.lbMsg.LinkBehavior = LinkBehavior.NeverUnderline;
            this.lbMsg.LinkColor = System.Drawing.Color.Green;
            this.lbMsg.Location = new System.Drawing.Point(23, 171);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(116, 17);
            this.lbMsg.TabIndex = 6;
            this.lbMsg.TabStop = true;
            this.lbMsg.Text = "请点击下面按钮清除";
            this.lbMsg.VisitedLinkColor = System.Drawing.Color.Green;
            // 
            // cbLogs
            // 
            this.cbLogs.AutoSize = true;
            this.cbLogs.Checked = true;
            this.cbLogs.CheckState = CheckState.Checked;
            this.cbLogs.Location = new System.Drawing.Point(23, 38);
            this.cbLogs.Margin = new Padding(3, 2, 3, 2);
            this.cbLogs.Name = "cbLogs";
            this.cbLogs.Size = new System.Drawing.Size(187, 21);
            this.cbLogs.TabIndex = 5;
            this.cbLogs.Text = "清除日志文件（Logs文件夹）";
            this.cbLogs.UseVisualStyleBackColor = true;
            // 
            // BtnClear
            // 
            this.BtnClear.Location = new System.Drawing.Point(23, 190);
            this.BtnClear.Margin = new Padding(3, 2, 3, 2);
            this.BtnClear.Name = "BtnClear";
            this.BtnClear.Size = new System.Drawing.Size(281, 30);
            this.BtnClear.TabIndex = 3;
            this.BtnClear.Text = "清除选择项";
            this.BtnClear.UseVisualStyleBackColor = true;
            this.BtnClear.Click += new EventHandler(this.BtnClear_Click);
            // 
            // cbSetting
            // 
            this.cbSetting.AutoSize = true;
            this.cbSetting.Checked = true;
            this.cbSetting.CheckState = CheckState.Checked;
            this.cbSetting.Location = new System.Drawing.Point(23, 88);
            this.cbSetting.Margin = new Padding(3, 2, 3, 2);
            this.cbSetting.Name = "cbSetting";
            this.cbSetting.Size = new System.Drawing.Size(199, 21);
            this.cbSetting.TabIndex = 2;
            this.cbSetting.Text = "清除网站配置（Setting文件夹）";
            this.cbSetting.UseVisualStyleBackColor = true;
            // 
            // cbWebSite
            // 
            this.cbWebSite.AutoSize = true;
            this.cbWebSite.ForeColor = System.Drawing.Color.Red;
            this.cbWebSite.Location = new System.Drawing.Point(23, 138);
            this.cbWebSite.Margin = new Padding(3, 2, 3, 2);
            this.cbWebSite.Name = "cbWebSite";
            this.cbWebSite.Size = new System.Drawing.Size(238, 21);
            this.cbWebSite.TabIndex = 1;
            this.cbWebSite.Text = "[慎用]清除全部网站（Website文件夹）";
            this.cbWebSite.UseVisualStyleBackColor = true;
            // 
            // cbTemp
            // 
            this.cbTemp.AutoSize = true;
            this.cbTemp.Checked = true;
            this.cbTemp.CheckState = CheckState.Checked;
            this.cbTemp.Location = new System.Drawing.Point(23, 63);
            this.cbTemp.Margin = new Padding(3, 2, 3, 2);
            this.cbTemp.Name = "cbTemp";
            this.cbTemp.Size = new System.Drawing.Size(194, 21);
            this.cbTemp.TabIndex = 0;
            this.cbTemp.Text = "清除缓存文件（Cache文件夹）";
            this.cbTemp.UseVisualStyleBackColor = true;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // cbxWv
            // 
            this.cbxWv.AutoSize = true;
            this.cbxWv.Checked = true;
            this.cbxWv.CheckState = CheckState.Checked;
            this.cbxWv.Location = new System.Drawing.Point(23, 113);
            this.cbxWv.Margin = new Padding(3, 2, 3, 2);
            this.cbxWv.Name = "cbxWv";
            this.cbxWv.Size = new System.Drawing.Size(267, 21);
            this.cbxWv.TabIndex = 7;
            this.cbxWv.Text = "清除浏览缓存（XFT.exe.WebView2文件夹）";
            this.cbxWv.UseVisualStyleBackColor = true;
            // 
            // ClearCache
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 283);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClearCache";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "清理缓存";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// A snapshot passed as the worker argument; each flag enables one block of DoWork, and all
    /// flags default to false.
    /// </summary>
    internal class ClearOptions
    {
        public bool Logs { get; set; }

        public bool Temp { get; set; }

        public bool Website { get; set; }

        public bool Setting { get; set; }

        public bool WebView { get; set; }
    }
}
