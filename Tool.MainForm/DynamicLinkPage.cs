/*
 * Keeps a list of DynamicLinkRule objects, shows it in a grid, and lets the user add, edit, delete
 * or clear rules through a panel inside the page. BindData loads the list from the serialized text
 * in C12 and attaches the grid click handler, and GetData writes the list back to C12. Every
 * change to Rules is followed by Bind, which rebinds the grid. OpenEditPanel fills the text boxes
 * and stores a RuleEdit in Editing. The save handler then checks the input, builds or updates a
 * rule and passes it to that RuleEdit's Done callback, which applies the change to Rules.
 */
using DwrUi;
using DwrUtility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Tool.Common;
using Tool.Models;

namespace Tool.MainForm {
    /// <summary>
    /// 动态链接处理
    /// </summary>
    [ToolboxItem(false)]
    internal class DynamicLinkPage : System.Windows.Forms.UserControl, IPage {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbx;
        private System.Windows.Forms.DataGridView gv;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Label lblTip;
        private System.Windows.Forms.Panel pnEdit;
        private System.Windows.Forms.GroupBox gbxP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbxA;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.PictureBox ptbClose;
        private System.Windows.Forms.Panel pnEditSon;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox tbxB;
        private System.Windows.Forms.TextBox tbxD;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbxC;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblPre;
        private System.Windows.Forms.Label lblAv;
        private System.Windows.Forms.Label lblNext;
        private System.Windows.Forms.Label lblQr;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.TextBox tbxE;
        private System.Windows.Forms.TextBox tbxF;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblRp;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Grid columns bound to rule properties through DataPropertyName; Id is hidden and carries
        /// each rule's Guid.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Id;
        private System.Windows.Forms.DataGridViewTextBoxColumn A;
        private System.Windows.Forms.DataGridViewTextBoxColumn B;
        private System.Windows.Forms.DataGridViewTextBoxColumn E;
        private System.Windows.Forms.DataGridViewTextBoxColumn F;
        private System.Windows.Forms.DataGridViewTextBoxColumn C;
        private System.Windows.Forms.DataGridViewTextBoxColumn D;
        private System.Windows.Forms.DataGridViewLinkColumn Edit;
        private System.Windows.Forms.DataGridViewLinkColumn Delete;

        /// <summary>
        /// 数据集合
        /// </summary>
        private List<DynamicLinkRule> Rules { get; set; } = new List<DynamicLinkRule>();

        /// <summary>
        /// Null until the first BindData runs; removing a null handler from an event does nothing,
        /// so the first load needs no special case.
        /// </summary>
        private DataGridViewCellEventHandler CellClickHandler { get; set; }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public Action<IPage, Ssm, bool> BindData { get; set; } = (t, m, b) => {
            // The lambda is a property initializer and cannot use this, so the page arrives as t;
            // any other IPage type makes this cast throw InvalidCastException.
            var self = (DynamicLinkPage)t;

            // Clearing first makes a reload replace the rules rather than append to them; a C12
            // without a value leaves the list empty.
            self.Rules.Clear();
            if (m.C12.HasValue()) {
                var data = m.C12.ToDeserialize<List<DynamicLinkRule>>();
                if (data.Count > 0) {
                    self.Rules.AddRange(data);
                }
            }

            Bind(self);

            // Rows are matched to rules by the Guid in the hidden Id column, not by row position.
            // The handler of an earlier load is removed, so a click acts once.
            self.gv.CellClick -= self.CellClickHandler;
            self.gv.CellClick += self.CellClickHandler = (s, e) => {
                DataGridView g = (DataGridView)s;

                int ri = e.RowIndex;
                // A click on the column header gives row index -1 and a click on the row header
                // gives column index -1; both are ignored.
                if (ri < 0 || ri > g.Rows.Count || e.ColumnIndex < 0) {
                    return;
                }

                Guid id;
                // If reading the cell or converting it to a Guid throws, the click is dropped
                // silently.
                try {
                    id = g.Rows[ri].Cells[Srs.Kn].Value.ToString().ToGuid();
                }
                catch (Exception) {
                    return;
                }

                // Warns instead of editing when no rule in Rules has this Id.
                DynamicLinkRule obj = self.Rules.Find(p => p.Id == id);
                if (obj == null) {
                    FormHelper.Message<System.Windows.Forms.Form>(self.ParentForm, Srs.Nj, 1000);
                    return;
                }

                // The clicked column is identified by name; clicks on the data columns do nothing
                // after the rule is found.
                string ColumnName = g.Columns[e.ColumnIndex].Name;
                if (ColumnName == Srs.Yh) {
                    OpenEditPanel(self, new RuleEdit {
                        IsAdd = false,
                        Rule = obj,
                        Done = (qlm) => {
                            // Copies the saved values onto the rule held by this row; the Bind
                            // call that follows makes the grid show them.
                            obj.A = qlm.A;
                            obj.B = qlm.B;
                            obj.C = qlm.C;
                            obj.D = qlm.D;
                            obj.E = qlm.E;
                            obj.F = qlm.F;

                            Bind(self);
                        }
                    });
                }
                else if (ColumnName == Srs.Bf) {
                    // Deletes at once with no confirmation, and removes every rule that has this
                    // Id.
                    self.Rules.RemoveAll(p => p.Id == id);
                    Bind(self);
                }
            };
        };

        /// <summary>
        /// 获取数据
        /// </summary>
        public Func<IPage, Ssm, SaveResult> GetData { get; set; } = (t, m) => {
            var self = (DynamicLinkPage)t;
            // An empty list is stored as null, which BindData's HasValue check reads back as an empty
            // list.
            m.C12 = self.Rules.Count == 0 ? null : self.Rules.ToSerialize();
            return new SaveResult();
        };

        public DynamicLinkPage() {
            InitializeComponent();

            btnAdd.Click += (s, e) => {
                // With no Rule set, OpenEditPanel leaves all text boxes empty; Done appends the
                // new rule and rebinds.
                OpenEditPanel(this, new RuleEdit {
                    IsAdd = true,
                    Done = (qlm) => {
                        Rules.Add(qlm);
                        Bind(this);
                    }
                });
            };

            btnClear.Click += (s, e) => {
                // With nothing to clear, a message is shown instead of the confirmation.
                if (Rules.Count == 0) {
                    FormHelper.Message<System.Windows.Forms.Form>(this.ParentForm, So.Xk, 1000);
                    return;
                }

                // Rules are cleared and rebound only inside the callback given to Confirm.
                FormHelper.Confirm(this, Srs.Nu, () => {
                    Rules.Clear();
                    Bind(this);
                }, null);
            };

            FormHelper.Tip(lblTip);
            FormHelper.Tip(lblQr);
            FormHelper.Tip(lblAv);
            FormHelper.Tip(lblPre);
            FormHelper.Tip(lblNext);
            FormHelper.Tip(lblRp);
            FormHelper.Tip(lblMsg);
            FormHelper.AddTip(Controls);
            FormHelper.Tip(tbxA, So.Il);
            FormHelper.Tip(tbxB, So.Fj);
            FormHelper.Tip(tbxE, So.Gm);
            FormHelper.Tip(tbxF, So.Lk);
            FormHelper.Tip(tbxC, So.Wl);
            FormHelper.Tip(tbxD, So.Ux);

            // Runs after InitializeComponent because it attaches handlers to btnSave and ptbClose,
            // which must already exist.
            InitEditPanel();
        }

        private static void Bind(DynamicLinkPage self) {
            // Only the designer columns are shown; they read DynamicLinkRule properties through
            // DataPropertyName.
            self.gv.AutoGenerateColumns = false;
            // A new BindingList is assigned after every change so the grid shows the current
            // contents of Rules.
            self.gv.DataSource = new BindingList<DynamicLinkRule>(self.Rules);
        }

        /// <summary>
        /// 弹窗数据
        /// </summary>
        private RuleEdit Editing { get; set; }

        /// <summary>
        /// 弹窗处理
        /// </summary>
        private void InitEditPanel() {
            // Reads the RuleEdit that OpenEditPanel stored in Editing. A to D are trimmed, but E
            // and F are kept as typed, so leading or trailing spaces in replacement text survive.
            btnSave.Click += (s, ev) => {
                string A = tbxA.Text.Trim();

                string B = tbxB.Text.Trim();

                string C = tbxC.Text.Trim();

                string D = tbxD.Text.Trim();

                string E = tbxE.Text;
                string F = tbxF.Text;
                // For example, E = "  " and F = "x" are saved as E = "  " and F = "".
                if (E.IsWhiteSpace()) {
                    F = "";//替换前为空，替换后也设置为为空
                }

                // A and B are required. A failed check keeps the panel open and moves focus to the
                // empty field.
                if (A.IsWhiteSpace()) {
                    FormHelper.Message<System.Windows.Forms.Form>(this.ParentForm, So.Au, 1000);
                    tbxA.Focus();
                    return;
                }
                if (B.IsWhiteSpace()) {
                    FormHelper.Message<System.Windows.Forms.Form>(this.ParentForm, So.Jc, 1000);
                    tbxB.Focus();
                    return;
                }

                // The selector and attribute are checked together in the form A[B], for example
                // "a" and "href" become "a[href]". It runs before an edited rule is changed, so a
                // rejected pair leaves the rule as it was.
                if (!Obe.IsSelector(A + "[" + B + "]")) {
                    FormHelper.Message<System.Windows.Forms.Form>(this.ParentForm, So.Pv, 1000);
                    return;
                }

                DynamicLinkRule t;
                // A new rule gets a fresh Guid; an edited rule is changed in place, so it keeps
                // its Id and its position in Rules.
                if (Editing.IsAdd) {
                    t = new DynamicLinkRule {
                        Id = Guid.NewGuid(),
                        A = A,
                        B = B,
                        C = C,
                        D = D,
                        E = E,
                        F = F,
                    };
                }
                else {
                    t = Editing.Rule;
                    t.A = A;
                    t.B = B;
                    t.C = C;
                    t.D = D;
                    t.E = E;
                    t.F = F;
                }

                // Done runs before the panel is hidden; it updates Rules and rebinds the grid.
                Editing.Done(t);

                ShowEditPanel(this, false);
            };

            // Closing discards the typed values. They stay in the text boxes only until the next
            // OpenEditPanel clears them.
            ptbClose.Click += (s, e) => {
                ShowEditPanel(this, false);
            };
        }

        private static void OpenEditPanel(DynamicLinkPage self, RuleEdit pm) {
            // The title and the save button show the same text, chosen by IsAdd.
            self.lblTitle.Text = self.btnSave.Text = (pm.IsAdd ? Srs.Pq : Srs.Vj);

            // All boxes are emptied first, so an add starts blank and an edit shows only the
            // rule's values.
            self.tbxA.Text = self.tbxB.Text = self.tbxC.Text = self.tbxD.Text = self.tbxE.Text = self.tbxF.Text = "";
            if (pm.Rule != null) {
                self.tbxA.Text = pm.Rule.A;
                self.tbxB.Text = pm.Rule.B;
                self.tbxC.Text = pm.Rule.C;
                self.tbxD.Text = pm.Rule.D;
                self.tbxE.Text = pm.Rule.E;
                self.tbxF.Text = pm.Rule.F;
            }
            // Set before the panel is shown, so the save handler always acts on this request.
            self.Editing = pm;


            ShowEditPanel(self, true);

            if (pm.IsAdd) {
                self.tbxA.Focus();
            }
        }

        /// <summary>
        /// Disabling the grid while the panel is open blocks cell clicks, so Editing cannot be
        /// replaced during an edit.
        /// </summary>
        private static void ShowEditPanel(DynamicLinkPage self, bool b) {
            self.pnEdit.Visible = b;
            self.gv.Enabled = !b;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. pnEdit starts hidden, and the grid is read-only and does not let the
        /// user add or delete rows, so every change goes through the buttons and the Edit and
        /// Delete links.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gbx = new System.Windows.Forms.GroupBox();
            this.lblMsg = new System.Windows.Forms.Label();
            this.pnEdit = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.ptbClose = new System.Windows.Forms.PictureBox();
            this.pnEditSon = new System.Windows.Forms.Panel();
            this.gbxP = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblRp = new System.Windows.Forms.Label();
            this.tbxF = new System.Windows.Forms.TextBox();
            this.tbxE = new System.Windows.Forms.TextBox();
            this.lblQr = new System.Windows.Forms.Label();
            this.lblNext = new System.Windows.Forms.Label();
            this.lblAv = new System.Windows.Forms.Label();
            this.lblPre = new System.Windows.Forms.Label();
            this.tbxD = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbxC = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxB = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxA = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblTip = new System.Windows.Forms.Label();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.gv = new System.Windows.Forms.DataGridView();
            this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.A = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.B = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.E = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.F = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.D = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Edit = new System.Windows.Forms.DataGridViewLinkColumn();
            this.Delete = new System.Windows.Forms.DataGridViewLinkColumn();
            this.gbx.SuspendLayout();
            this.pnEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbClose)).BeginInit();
            this.pnEditSon.SuspendLayout();
            this.gbxP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gv)).BeginInit();
            this.SuspendLayout();
            // 
            // gbx
            // 
            this.gbx.Controls.Add(this.lblMsg);
            this.gbx.Controls.Add(this.pnEdit);
            this.gbx.Controls.Add(this.lblTip);
            this.gbx.Controls.Add(this.btnClear);
            this.gbx.Controls.Add(this.btnAdd);
            this.gbx.Controls.Add(this.gv);
            this.gbx.Location = new System.Drawing.Point(3, 3);
            this.gbx.Name = "gbx";
            this.gbx.Padding = new System.Windows.Forms.Padding(18);
            this.gbx.Size = new System.Drawing.Size(717, 540);
            this.gbx.TabIndex = 0;
            this.gbx.TabStop = false;
            this.gbx.Text = "动态链接";
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.ForeColor = System.Drawing.Color.DarkGray;
            this.lblMsg.Location = new System.Drawing.Point(21, 505);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(436, 17);
            this.lblMsg.TabIndex = 152;
            this.lblMsg.Text = "提示：由动态链接下载的文件保存地址默认是[与原站一致]，不受其他配置影响。";
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnEdit
            // 
            this.pnEdit.BackColor = System.Drawing.Color.FromArgb(27, 123, 210);
            this.pnEdit.Controls.Add(this.lblTitle);
            this.pnEdit.Controls.Add(this.ptbClose);
            this.pnEdit.Controls.Add(this.pnEditSon);
            this.pnEdit.Location = new System.Drawing.Point(114, 99);
            this.pnEdit.Name = "pnEdit";
            this.pnEdit.Padding = new System.Windows.Forms.Padding(2, 25, 2, 2);
            this.pnEdit.Size = new System.Drawing.Size(480, 360);
            this.pnEdit.TabIndex = 151;
            this.pnEdit.Visible = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(10, 4);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(32, 17);
            this.lblTitle.TabIndex = 9;
            this.lblTitle.Text = "标题";
            // 
            // ptbClose
            // 
            this.ptbClose.BackColor = System.Drawing.Color.Tomato;
            this.ptbClose.Image = Properties.Resources.close;
            this.ptbClose.Location = new System.Drawing.Point(455, 1);
            this.ptbClose.Name = "ptbClose";
            this.ptbClose.Size = new System.Drawing.Size(22, 22);
            this.ptbClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ptbClose.TabIndex = 8;
            this.ptbClose.TabStop = false;
            // 
            // pnEditSon
            // 
            this.pnEditSon.BackColor = System.Drawing.Color.White;
            this.pnEditSon.Controls.Add(this.gbxP);
            this.pnEditSon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnEditSon.Location = new System.Drawing.Point(2, 25);
            this.pnEditSon.Name = "pnEditSon";
            this.pnEditSon.Padding = new System.Windows.Forms.Padding(10);
            this.pnEditSon.Size = new System.Drawing.Size(476, 333);
            this.pnEditSon.TabIndex = 1;
            // 
            // gbxP
            // 
            this.gbxP.BackColor = System.Drawing.Color.White;
            this.gbxP.Controls.Add(this.label7);
            this.gbxP.Controls.Add(this.label6);
            this.gbxP.Controls.Add(this.lblRp);
            this.gbxP.Controls.Add(this.tbxF);
            this.gbxP.Controls.Add(this.tbxE);
            this.gbxP.Controls.Add(this.lblQr);
            this.gbxP.Controls.Add(this.lblNext);
            this.gbxP.Controls.Add(this.lblAv);
            this.gbxP.Controls.Add(this.lblPre);
            this.gbxP.Controls.Add(this.tbxD);
            this.gbxP.Controls.Add(this.label4);
            this.gbxP.Controls.Add(this.tbxC);
            this.gbxP.Controls.Add(this.label1);
            this.gbxP.Controls.Add(this.tbxB);
            this.gbxP.Controls.Add(this.btnSave);
            this.gbxP.Controls.Add(this.label2);
            this.gbxP.Controls.Add(this.tbxA);
            this.gbxP.Controls.Add(this.label3);
            this.gbxP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxP.Location = new System.Drawing.Point(10, 10);
            this.gbxP.Name = "gbxP";
            this.gbxP.Padding = new System.Windows.Forms.Padding(10);
            this.gbxP.Size = new System.Drawing.Size(456, 313);
            this.gbxP.TabIndex = 0;
            this.gbxP.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(116, 103);
            this.label7.Margin = new System.Windows.Forms.Padding(0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(44, 17);
            this.label7.TabIndex = 154;
            this.label7.Text = "替换为";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(13, 80);
            this.label6.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 17);
            this.label6.TabIndex = 153;
            this.label6.Text = "替换处理";
            // 
            // lblRp
            // 
            this.lblRp.AutoSize = true;
            this.lblRp.ForeColor = System.Drawing.Color.DarkGray;
            this.lblRp.Location = new System.Drawing.Point(75, 80);
            this.lblRp.Name = "lblRp";
            this.lblRp.Size = new System.Drawing.Size(335, 17);
            this.lblRp.TabIndex = 152;
            this.lblRp.Text = "对属性值做一次替换，留空不做替换，产生多条使用“|”分隔\r\n";
            this.lblRp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbxF
            // 
            this.tbxF.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxF.Location = new System.Drawing.Point(163, 100);
            this.tbxF.Name = "tbxF";
            this.tbxF.Size = new System.Drawing.Size(278, 23);
            this.tbxF.TabIndex = 10;
            // 
            // tbxE
            // 
            this.tbxE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxE.Location = new System.Drawing.Point(13, 100);
            this.tbxE.Name = "tbxE";
            this.tbxE.Size = new System.Drawing.Size(100, 23);
            this.tbxE.TabIndex = 9;
            // 
            // lblQr
            // 
            this.lblQr.AutoSize = true;
            this.lblQr.ForeColor = System.Drawing.Color.DarkGray;
            this.lblQr.Location = new System.Drawing.Point(75, 24);
            this.lblQr.Name = "lblQr";
            this.lblQr.Size = new System.Drawing.Size(98, 17);
            this.lblQr.TabIndex = 149;
            this.lblQr.Text = "如：#id 或 .类名";
            this.lblQr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNext
            // 
            this.lblNext.AutoSize = true;
            this.lblNext.ForeColor = System.Drawing.Color.DarkGray;
            this.lblNext.Location = new System.Drawing.Point(76, 192);
            this.lblNext.Name = "lblNext";
            this.lblNext.Size = new System.Drawing.Size(188, 17);
            this.lblNext.TabIndex = 148;
            this.lblNext.Text = "在属性值后添加后缀，留空不添加\r\n";
            this.lblNext.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAv
            // 
            this.lblAv.AutoSize = true;
            this.lblAv.ForeColor = System.Drawing.Color.DarkGray;
            this.lblAv.Location = new System.Drawing.Point(328, 24);
            this.lblAv.Name = "lblAv";
            this.lblAv.Size = new System.Drawing.Size(80, 17);
            this.lblAv.TabIndex = 147;
            this.lblAv.Text = "获取此属性值";
            this.lblAv.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPre
            // 
            this.lblPre.AutoSize = true;
            this.lblPre.ForeColor = System.Drawing.Color.DarkGray;
            this.lblPre.Location = new System.Drawing.Point(76, 136);
            this.lblPre.Name = "lblPre";
            this.lblPre.Size = new System.Drawing.Size(308, 17);
            this.lblPre.TabIndex = 146;
            this.lblPre.Text = "在属性值前添加前缀，相对于页面地址路径，留空不添加\r\n";
            this.lblPre.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbxD
            // 
            this.tbxD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxD.Location = new System.Drawing.Point(13, 212);
            this.tbxD.Name = "tbxD";
            this.tbxD.Size = new System.Drawing.Size(428, 23);
            this.tbxD.TabIndex = 20;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 192);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 17);
            this.label4.TabIndex = 11;
            this.label4.Text = "拼接后缀";
            // 
            // tbxC
            // 
            this.tbxC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxC.Location = new System.Drawing.Point(14, 156);
            this.tbxC.Name = "tbxC";
            this.tbxC.Size = new System.Drawing.Size(428, 23);
            this.tbxC.TabIndex = 15;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 136);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 17);
            this.label1.TabIndex = 9;
            this.label1.Text = "拼接前缀";
            // 
            // tbxB
            // 
            this.tbxB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxB.Location = new System.Drawing.Point(269, 44);
            this.tbxB.Name = "tbxB";
            this.tbxB.Size = new System.Drawing.Size(172, 23);
            this.tbxB.TabIndex = 8;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(13, 265);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(430, 35);
            this.btnSave.TabIndex = 100;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(266, 24);
            this.label2.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 17);
            this.label2.TabIndex = 5;
            this.label2.Text = "标签属性";
            // 
            // tbxA
            // 
            this.tbxA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxA.Location = new System.Drawing.Point(13, 44);
            this.tbxA.Name = "tbxA";
            this.tbxA.Size = new System.Drawing.Size(250, 23);
            this.tbxA.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 17);
            this.label3.TabIndex = 3;
            this.label3.Text = "查询标签";
            // 
            // lblTip
            // 
            this.lblTip.AutoSize = true;
            this.lblTip.ForeColor = System.Drawing.Color.DarkGray;
            this.lblTip.Location = new System.Drawing.Point(127, 34);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(152, 17);
            this.lblTip.TabIndex = 146;
            this.lblTip.Text = "点击右下角的保存才生效哦";
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(596, 31);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(100, 23);
            this.btnClear.TabIndex = 3;
            this.btnClear.Text = "清空列表";
            this.btnClear.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(21, 31);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(100, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            // 
            // gv
            // 
            this.gv.AllowUserToAddRows = false;
            this.gv.AllowUserToDeleteRows = false;
            this.gv.AllowUserToResizeRows = false;
            this.gv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gv.BackgroundColor = System.Drawing.Color.White;
            this.gv.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Id,
            this.A,
            this.B,
            this.E,
            this.F,
            this.C,
            this.D,
            this.Edit,
            this.Delete});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gv.DefaultCellStyle = dataGridViewCellStyle1;
            this.gv.GridColor = System.Drawing.Color.WhiteSmoke;
            this.gv.Location = new System.Drawing.Point(21, 60);
            this.gv.MultiSelect = false;
            this.gv.Name = "gv";
            this.gv.ReadOnly = true;
            this.gv.RowHeadersWidth = 30;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.gv.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.gv.RowTemplate.Height = 23;
            this.gv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gv.Size = new System.Drawing.Size(675, 442);
            this.gv.TabIndex = 0;
            // 
            // Id
            // 
            this.Id.DataPropertyName = "Id";
            this.Id.Frozen = true;
            this.Id.HeaderText = "Id";
            this.Id.Name = "Id";
            this.Id.ReadOnly = true;
            this.Id.Visible = false;
            // 
            // A
            // 
            this.A.DataPropertyName = "A";
            this.A.Frozen = true;
            this.A.HeaderText = "查询标签";
            this.A.MaxInputLength = 999999;
            this.A.MinimumWidth = 20;
            this.A.Name = "A";
            this.A.ReadOnly = true;
            this.A.Width = 80;
            // 
            // B
            // 
            this.B.DataPropertyName = "B";
            this.B.Frozen = true;
            this.B.HeaderText = "标签属性";
            this.B.MaxInputLength = 999999;
            this.B.MinimumWidth = 20;
            this.B.Name = "B";
            this.B.ReadOnly = true;
            this.B.Width = 80;
            // 
            // E
            // 
            this.E.DataPropertyName = "E";
            this.E.Frozen = true;
            this.E.HeaderText = "替换前";
            this.E.MaxInputLength = 999999;
            this.E.MinimumWidth = 20;
            this.E.Name = "E";
            this.E.ReadOnly = true;
            this.E.Width = 80;
            // 
            // F
            // 
            this.F.DataPropertyName = "F";
            this.F.Frozen = true;
            this.F.HeaderText = "替换后";
            this.F.MaxInputLength = 999999;
            this.F.MinimumWidth = 20;
            this.F.Name = "F";
            this.F.ReadOnly = true;
            this.F.Width = 80;
            // 
            // C
            // 
            this.C.DataPropertyName = "C";
            this.C.Frozen = true;
            this.C.HeaderText = "拼接前缀";
            this.C.MaxInputLength = 999999;
            this.C.MinimumWidth = 20;
            this.C.Name = "C";
            this.C.ReadOnly = true;
            this.C.Width = 80;
            // 
            // D
            // 
            this.D.DataPropertyName = "D";
            this.D.Frozen = true;
            this.D.HeaderText = "拼接后缀";
            this.D.MaxInputLength = 999999;
            this.D.MinimumWidth = 20;
            this.D.Name = "D";
            this.D.ReadOnly = true;
            this.D.Width = 80;
            // 
            // Edit
            // 
            this.Edit.ActiveLinkColor = System.Drawing.Color.RoyalBlue;
            this.Edit.Frozen = true;
            this.Edit.HeaderText = "编辑";
            this.Edit.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.Edit.LinkColor = System.Drawing.Color.RoyalBlue;
            this.Edit.Name = "Edit";
            this.Edit.ReadOnly = true;
            this.Edit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Edit.Text = "编辑";
            this.Edit.UseColumnTextForLinkValue = true;
            this.Edit.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.Edit.Width = 60;
            // 
            // Delete
            // 
            this.Delete.ActiveLinkColor = System.Drawing.Color.FromArgb(255, 128, 128);
            this.Delete.Frozen = true;
            this.Delete.HeaderText = "删除";
            this.Delete.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.Delete.LinkColor = System.Drawing.Color.FromArgb(255, 128, 128);
            this.Delete.Name = "Delete";
            this.Delete.ReadOnly = true;
            this.Delete.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Delete.Text = "删除";
            this.Delete.UseColumnTextForLinkValue = true;
            this.Delete.VisitedLinkColor = System.Drawing.Color.FromArgb(255, 128, 128);
            this.Delete.Width = 60;
            // 
            // DynamicLinkPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.gbx);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.Name = "DynamicLinkPage";
            this.Size = new System.Drawing.Size(723, 580);
            this.gbx.ResumeLayout(false);
            this.gbx.PerformLayout();
            this.pnEdit.ResumeLayout(false);
            this.pnEdit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptbClose)).EndInit();
            this.pnEditSon.ResumeLayout(false);
            this.gbxP.ResumeLayout(false);
            this.gbxP.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gv)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
