namespace Tool.MainForm
{
    partial class RegexTest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegexTest));
            gbx = new System.Windows.Forms.GroupBox();
            panel1 = new System.Windows.Forms.Panel();
            cbx1 = new System.Windows.Forms.CheckBox();
            btnDiff = new System.Windows.Forms.Button();
            cbx2 = new System.Windows.Forms.CheckBox();
            cbx3 = new System.Windows.Forms.CheckBox();
            sc = new System.Windows.Forms.SplitContainer();
            lbl1 = new System.Windows.Forms.Label();
            tbxA = new System.Windows.Forms.TextBox();
            lbl2 = new System.Windows.Forms.Label();
            tbxB = new System.Windows.Forms.TextBox();
            lbl = new System.Windows.Forms.Label();
            gbx.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)sc).BeginInit();
            sc.Panel1.SuspendLayout();
            sc.Panel2.SuspendLayout();
            sc.SuspendLayout();
            SuspendLayout();
            // 
            // gbx
            // 
            gbx.Controls.Add(panel1);
            gbx.Controls.Add(sc);
            gbx.Dock = System.Windows.Forms.DockStyle.Fill;
            gbx.Location = new System.Drawing.Point(8, 30);
            gbx.Name = "gbx";
            gbx.Padding = new System.Windows.Forms.Padding(5);
            gbx.Size = new System.Drawing.Size(764, 524);
            gbx.TabIndex = 0;
            gbx.TabStop = false;
            // 
            // panel1
            // 
            panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panel1.BackColor = System.Drawing.Color.Gainsboro;
            panel1.Controls.Add(lbl);
            panel1.Controls.Add(cbx1);
            panel1.Controls.Add(btnDiff);
            panel1.Controls.Add(cbx2);
            panel1.Controls.Add(cbx3);
            panel1.Location = new System.Drawing.Point(14, 24);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(739, 50);
            panel1.TabIndex = 9;
            // 
            // cbx1
            // 
            cbx1.AutoSize = true;
            cbx1.Enabled = false;
            cbx1.Location = new System.Drawing.Point(125, 16);
            cbx1.Name = "cbx1";
            cbx1.Size = new System.Drawing.Size(99, 21);
            cbx1.TabIndex = 5;
            cbx1.Text = "不区分大小写";
            cbx1.UseVisualStyleBackColor = true;
            // 
            // btnDiff
            // 
            btnDiff.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnDiff.Location = new System.Drawing.Point(622, 10);
            btnDiff.Name = "btnDiff";
            btnDiff.Size = new System.Drawing.Size(100, 30);
            btnDiff.TabIndex = 8;
            btnDiff.Text = "查看文本差异";
            btnDiff.UseVisualStyleBackColor = true;
            // 
            // cbx2
            // 
            cbx2.AutoSize = true;
            cbx2.Enabled = false;
            cbx2.Location = new System.Drawing.Point(230, 16);
            cbx2.Name = "cbx2";
            cbx2.Size = new System.Drawing.Size(75, 21);
            cbx2.TabIndex = 6;
            cbx2.Text = "多行模式";
            cbx2.UseVisualStyleBackColor = true;
            // 
            // cbx3
            // 
            cbx3.AutoSize = true;
            cbx3.Enabled = false;
            cbx3.Location = new System.Drawing.Point(311, 16);
            cbx3.Name = "cbx3";
            cbx3.Size = new System.Drawing.Size(75, 21);
            cbx3.TabIndex = 7;
            cbx3.Text = "单行模式";
            cbx3.UseVisualStyleBackColor = true;
            // 
            // sc
            // 
            sc.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            sc.Location = new System.Drawing.Point(5, 80);
            sc.Name = "sc";
            // 
            // sc.Panel1
            // 
            sc.Panel1.Controls.Add(lbl1);
            sc.Panel1.Controls.Add(tbxA);
            sc.Panel1.Padding = new System.Windows.Forms.Padding(3);
            sc.Panel1MinSize = 100;
            // 
            // sc.Panel2
            // 
            sc.Panel2.Controls.Add(lbl2);
            sc.Panel2.Controls.Add(tbxB);
            sc.Panel2MinSize = 100;
            sc.Size = new System.Drawing.Size(754, 439);
            sc.SplitterDistance = 374;
            sc.SplitterIncrement = 20;
            sc.TabIndex = 4;
            // 
            // lbl1
            // 
            lbl1.AutoSize = true;
            lbl1.Location = new System.Drawing.Point(6, 3);
            lbl1.Name = "lbl1";
            lbl1.Size = new System.Drawing.Size(92, 17);
            lbl1.TabIndex = 2;
            lbl1.Text = "请输入测试内容";
            // 
            // tbxA
            // 
            tbxA.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tbxA.Location = new System.Drawing.Point(9, 23);
            tbxA.MaxLength = 999999;
            tbxA.Multiline = true;
            tbxA.Name = "tbxA";
            tbxA.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            tbxA.Size = new System.Drawing.Size(359, 410);
            tbxA.TabIndex = 3;
            // 
            // lbl2
            // 
            lbl2.AutoSize = true;
            lbl2.Location = new System.Drawing.Point(6, 2);
            lbl2.Name = "lbl2";
            lbl2.Size = new System.Drawing.Size(56, 17);
            lbl2.TabIndex = 4;
            lbl2.Text = "输出结果";
            // 
            // tbxB
            // 
            tbxB.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tbxB.Location = new System.Drawing.Point(9, 22);
            tbxB.MaxLength = 999999;
            tbxB.Multiline = true;
            tbxB.Name = "tbxB";
            tbxB.ReadOnly = true;
            tbxB.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            tbxB.Size = new System.Drawing.Size(361, 414);
            tbxB.TabIndex = 5;
            // 
            // lbl
            // 
            lbl.AutoSize = true;
            lbl.Location = new System.Drawing.Point(15, 16);
            lbl.Name = "lbl";
            lbl.Size = new System.Drawing.Size(104, 17);
            lbl.TabIndex = 9;
            lbl.Text = "正则表达式选项：";
            // 
            // RegexTest
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(780, 562);
            Controls.Add(gbx);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MinimizeBox = false;
            Name = "RegexTest";
            Padding = new System.Windows.Forms.Padding(8, 30, 8, 8);
            ShowInTaskbar = false;
            Text = "-";
            gbx.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            sc.Panel1.ResumeLayout(false);
            sc.Panel1.PerformLayout();
            sc.Panel2.ResumeLayout(false);
            sc.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)sc).EndInit();
            sc.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gbx;
        private System.Windows.Forms.TextBox tbxA;
        private System.Windows.Forms.Label lbl1;
        private System.Windows.Forms.SplitContainer sc;
        private System.Windows.Forms.Label lbl2;
        private System.Windows.Forms.TextBox tbxB;
        private System.Windows.Forms.CheckBox cbx1;
        private System.Windows.Forms.CheckBox cbx2;
        private System.Windows.Forms.CheckBox cbx3;
        private System.Windows.Forms.Button btnDiff;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbl;
    }
}
