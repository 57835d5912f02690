/*
 * Shows a notice with a warning image and one wide button that closes the form.
 */
using DwrUi.Forms;
using DwrUtility.Helpers;
using System.Windows.Forms;

namespace Tool.MainForm {
    internal class NoticeBox : BaseForm {
        private System.ComponentModel.IContainer components;
        private GroupBox gbx;
        private Button btnClose;
        private PictureBox pbx;
        private Label lblMsg;

        /// <summary>
        /// Unlike ConfirmBox, it runs no caller action and sets no CancelButton. Closing comes from
        /// the button or from the key handling below.
        /// </summary>
        public NoticeBox(string msg) {
            this.InitializeComponent();
            this.lblMsg.Text = msg;
            this.btnClose.Click += (s, e) => this.Close();
        }
        /// <summary>
        /// Every command key goes to FormHelper.Esc and its result is returned. The base handler is
        /// never called here.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            return FormHelper.Esc(this, msg, keyData);
        }

        protected override void Dispose(bool disposing) {
            // As in ConfirmBox, components is never assigned, so this check is false.
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(NoticeBox));
            this.gbx = new GroupBox();
            this.lblMsg = new Label();
            this.pbx = new PictureBox();
            this.btnClose = new Button();
            this.gbx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbx).BeginInit();
            this.SuspendLayout();
            this.gbx.Controls.Add(this.lblMsg);
            this.gbx.Controls.Add(this.pbx);
            this.gbx.Controls.Add(this.btnClose);
            this.gbx.Location = new System.Drawing.Point(11, 30);
            this.gbx.Margin = new Padding(3, 2, 3, 2);
            this.gbx.Name = "gbx";
            this.gbx.Padding = new Padding(30);
            this.gbx.Size = new System.Drawing.Size(477, 309);
            this.gbx.TabIndex = 0;
            this.gbx.TabStop = false;
            this.lblMsg.Location = new System.Drawing.Point(98, 49);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(346, 171);
            this.lblMsg.TabIndex = 5;
            this.lblMsg.Text = "-";
            this.pbx.BackgroundImage = Tool.MainForm.Properties.Resources.warn;
            this.pbx.Location = new System.Drawing.Point(33, 49);
            this.pbx.Name = "pbx";
            this.pbx.Size = new System.Drawing.Size(48, 48);
            this.pbx.TabIndex = 4;
            this.pbx.TabStop = false;
            this.btnClose.Location = new System.Drawing.Point(33, 233);
            this.btnClose.Margin = new Padding(3, 2, 3, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(411, 44);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "好的，我知道了";
            this.btnClose.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 350);
            this.Controls.Add(this.gbx);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NoticeBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "温馨提示";
            this.gbx.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.pbx).EndInit();
            this.ResumeLayout(false);
        }
    }
}
