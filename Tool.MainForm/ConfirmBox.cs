/*
 * Shows a yes/no prompt with a message and runs the caller's action for the chosen button before
 * closing. A button with a null action just closes the form. Otherwise the button disables both
 * buttons and uses a BackgroundWorker to defer its action back onto the UI thread, and closes the
 * form once the worker completes.
 */
using DwrUi.Forms;
using DwrUtility.Helpers;
using System;
using System.Windows.Forms;

namespace Tool.MainForm {
    internal class ConfirmBox : BaseForm {
        private System.ComponentModel.IContainer components;
        private GroupBox gbx;
        private Button btnYes;
        private PictureBox pbx;
        private Label lblMsg;
        private Button btnNo;

        public ConfirmBox(string msg, Action yes, Action no) {
            // This must run first, because the lines after it fill the label and override the no
            // button's DialogResult that it sets up.
            this.InitializeComponent();
            this.CloseBox = false;
            // Setting CancelButton gave the no button a Cancel result, which would end ShowDialog
            // before the no action has run; Escape still clicks it.
            this.btnNo.DialogResult = DialogResult.None;
            this.lblMsg.Text = msg;
            this.btnNo.Click += (s, e) => {
                if (no == null) {
                    this.Close();
                } else {
                    // Both buttons are disabled so that a second click cannot start another worker
                    // while the action is still pending.
                    this.btnYes.Enabled = this.btnNo.Enabled = false;
                    var bgw = new System.ComponentModel.BackgroundWorker();
                    bgw.WorkerReportsProgress = true;
                    bgw.DoWork += (a, b) => {
                        // DoWork runs off the UI thread and only reports progress. The worker was
                        // created on the UI thread, so ProgressChanged, and with it the action, is
                        // raised back on that thread.
                        bgw.ReportProgress(10);
                    };
                    bgw.ProgressChanged += (object a, System.ComponentModel.ProgressChangedEventArgs b) => {
                        no();
                    };
                    bgw.RunWorkerCompleted += (a, b) => {
                        this.Close();
                    };
                    bgw.RunWorkerAsync();
                }
            };
            this.btnYes.Click += (s, e) => {
                if (yes == null) {
                    this.Close();
                } else {
                    // This is the same flow as the no button, but it runs yes instead.
                    this.btnYes.Enabled = this.btnNo.Enabled = false;
                    var bgw = new System.ComponentModel.BackgroundWorker();
                    bgw.WorkerReportsProgress = true;
                    bgw.DoWork += (a, b) => {
                        bgw.ReportProgress(10);
                    };
                    bgw.ProgressChanged += (object a, System.ComponentModel.ProgressChangedEventArgs b) => {
                        yes();
                    };
                    bgw.RunWorkerCompleted += (a, b) => {
                        this.Close();
                    };
                    bgw.RunWorkerAsync();
                }
            };
        }

        protected override void Dispose(bool disposing) {
            // InitializeComponent never assigns components, so it stays null and only the base
            // dispose runs.
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmBox));
            this.gbx = new GroupBox();
            this.btnNo = new Button();
            this.lblMsg = new Label();
            this.pbx = new PictureBox();
            this.btnYes = new Button();
            this.gbx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbx).BeginInit();
            this.SuspendLayout();
            this.gbx.Controls.Add(this.btnNo);
            this.gbx.Controls.Add(this.lblMsg);
            this.gbx.Controls.Add(this.pbx);
            this.gbx.Controls.Add(this.btnYes);
            this.gbx.Location = new System.Drawing.Point(11, 30);
            this.gbx.Margin = new Padding(3, 2, 3, 2);
            this.gbx.Name = "gbx";
            this.gbx.Padding = new Padding(10);
            this.gbx.Size = new System.Drawing.Size(327, 159);
            this.gbx.TabIndex = 0;
            this.gbx.TabStop = false;
            this.btnNo.DialogResult = DialogResult.Cancel;
            this.btnNo.Location = new System.Drawing.Point(214, 104);
            this.btnNo.Margin = new Padding(3, 2, 3, 2);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(100, 35);
            this.btnNo.TabIndex = 6;
            this.btnNo.Text = "否(no)";
            this.btnNo.UseVisualStyleBackColor = true;
            this.lblMsg.Location = new System.Drawing.Point(67, 29);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(247, 48);
            this.lblMsg.TabIndex = 5;
            this.lblMsg.Text = "-";
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pbx.BackgroundImage = Tool.MainForm.Properties.Resources.confirm;
            this.pbx.Location = new System.Drawing.Point(13, 29);
            this.pbx.Name = "pbx";
            this.pbx.Size = new System.Drawing.Size(48, 48);
            this.pbx.TabIndex = 4;
            this.pbx.TabStop = false;
            this.btnYes.Location = new System.Drawing.Point(108, 104);
            this.btnYes.Margin = new Padding(3, 2, 3, 2);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(100, 35);
            this.btnYes.TabIndex = 10;
            this.btnYes.Text = "是(yes)";
            this.btnYes.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnNo;
            this.ClientSize = new System.Drawing.Size(350, 200);
            this.Controls.Add(this.gbx);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfirmBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "对话框";
            this.gbx.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.pbx).EndInit();
            this.ResumeLayout(false);
        }
    }
}
