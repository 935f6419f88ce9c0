using BrabeDex.BusinessLogic;
using System.Windows.Forms;
namespace BrabeDex.Plugin.Journal
{
    partial class WordDicPanel
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dgvSymbol = new System.Windows.Forms.DataGridView();
            this.typeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Suspicious = new System.Windows.Forms.ToolStripMenuItem();
            this.All = new System.Windows.Forms.ToolStripMenuItem();
            this.CheckSameData = new System.Windows.Forms.ToolStripMenuItem();
            this.btnModify = new System.Windows.Forms.Button();
            this.btnLocalIgnore = new System.Windows.Forms.Button();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnFeedback = new System.Windows.Forms.Button();
            this.btnMissRptFb = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.lbText = new System.Windows.Forms.Label();
            this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ContentId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InspectType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Rule = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InspectCategory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Content = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Lookup = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Context = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RangeStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Revisability = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ContentIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSymbol)).BeginInit();
            this.typeMenu.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvSymbol
            // 
            this.dgvSymbol.AllowUserToAddRows = false;
            this.dgvSymbol.AllowUserToDeleteRows = false;
            this.dgvSymbol.AllowUserToResizeRows = false;
            this.dgvSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSymbol.BackgroundColor = System.Drawing.Color.White;
            this.dgvSymbol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvSymbol.ColumnHeadersHeight = 30;
            this.dgvSymbol.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvSymbol.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Id,
            this.ContentId,
            this.InspectType,
            this.Rule,
            this.InspectCategory,
            this.Content,
            this.Lookup,
            this.Context,
            this.Source,
            this.RangeStart,
            this.Revisability,
            this.ContentIndex});
            this.dgvSymbol.Location = new System.Drawing.Point(2, 46);
            this.dgvSymbol.Margin = new System.Windows.Forms.Padding(0);
            this.dgvSymbol.Name = "dgvSymbol";
            this.dgvSymbol.ReadOnly = true;
            this.dgvSymbol.RowHeadersVisible = false;
            this.dgvSymbol.RowTemplate.Height = 25;
            this.dgvSymbol.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSymbol.Size = new System.Drawing.Size(604, 632);
            this.dgvSymbol.StandardTab = true;
            this.dgvSymbol.TabIndex = 5;
            this.dgvSymbol.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvSymbol_CellFormatting);
            this.dgvSymbol.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvSymbol_CellMouseClick);
            this.dgvSymbol.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSymbol_CellMouseEnter);
            this.dgvSymbol.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgvSymbol_KeyUp);
            // 
            // typeMenu
            // 
            this.typeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Suspicious,
            this.All,
            this.CheckSameData});
            this.typeMenu.Name = "typeMenu";
            this.typeMenu.Size = new System.Drawing.Size(173, 70);
            this.typeMenu.Opened += new System.EventHandler(this.typeMenu_Opened);
            // 
            // Suspicious
            // 
            this.Suspicious.Name = "Suspicious";
            this.Suspicious.Size = new System.Drawing.Size(172, 22);
            this.Suspicious.Text = "显示可疑";
            this.Suspicious.Visible = false;
            this.Suspicious.Click += new System.EventHandler(this.Suspicious_Click);
            // 
            // All
            // 
            this.All.Name = "All";
            this.All.Size = new System.Drawing.Size(172, 22);
            this.All.Text = "显示全部";
            this.All.Visible = false;
            this.All.Click += new System.EventHandler(this.All_Click);
            // 
            // CheckSameData
            // 
            this.CheckSameData.Name = "CheckSameData";
            this.CheckSameData.Size = new System.Drawing.Size(172, 22);
            this.CheckSameData.Text = "批量选中相同结果";
            this.CheckSameData.ToolTipText = "选择项中存在不同的结果数据";
            this.CheckSameData.Click += new System.EventHandler(this.CheckSameData_Click);
            this.CheckSameData.MouseEnter += new System.EventHandler(this.CheckSameData_MouseEnter);
            // 
            // btnModify
            // 
            this.btnModify.Enabled = false;
            this.btnModify.FlatAppearance.BorderSize = 0;
            this.btnModify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnModify.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.修改;
            this.btnModify.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnModify.Location = new System.Drawing.Point(3, 4);
            this.btnModify.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(59, 28);
            this.btnModify.TabIndex = 46;
            this.btnModify.Text = "修改";
            this.btnModify.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnLocalIgnore
            // 
            this.btnLocalIgnore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLocalIgnore.Enabled = false;
            this.btnLocalIgnore.FlatAppearance.BorderSize = 0;
            this.btnLocalIgnore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLocalIgnore.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.本机忽略;
            this.btnLocalIgnore.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLocalIgnore.Location = new System.Drawing.Point(133, 4);
            this.btnLocalIgnore.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnLocalIgnore.Name = "btnLocalIgnore";
            this.btnLocalIgnore.Size = new System.Drawing.Size(59, 28);
            this.btnLocalIgnore.TabIndex = 47;
            this.btnLocalIgnore.Text = "忽略";
            this.btnLocalIgnore.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnLocalIgnore.UseVisualStyleBackColor = true;
            this.btnLocalIgnore.Click += new System.EventHandler(this.btnLocalIgnore_Click);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel2.Controls.Add(this.btnModify);
            this.flowLayoutPanel2.Controls.Add(this.btnReset);
            this.flowLayoutPanel2.Controls.Add(this.btnLocalIgnore);
            this.flowLayoutPanel2.Controls.Add(this.btnFeedback);
            this.flowLayoutPanel2.Controls.Add(this.btnMissRptFb);
            this.flowLayoutPanel2.Controls.Add(this.btnExport);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(3, 4);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(603, 39);
            this.flowLayoutPanel2.TabIndex = 49;
            // 
            // btnReset
            // 
            this.btnReset.Enabled = false;
            this.btnReset.FlatAppearance.BorderSize = 0;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.清除;
            this.btnReset.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReset.Location = new System.Drawing.Point(68, 4);
            this.btnReset.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(59, 28);
            this.btnReset.TabIndex = 50;
            this.btnReset.Text = "清除";
            this.btnReset.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnFeedback
            // 
            this.btnFeedback.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFeedback.FlatAppearance.BorderSize = 0;
            this.btnFeedback.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFeedback.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.误报反馈;
            this.btnFeedback.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFeedback.Location = new System.Drawing.Point(198, 4);
            this.btnFeedback.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFeedback.Name = "btnFeedback";
            this.btnFeedback.Size = new System.Drawing.Size(80, 28);
            this.btnFeedback.TabIndex = 53;
            this.btnFeedback.Text = "误报反馈";
            this.btnFeedback.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnFeedback.UseVisualStyleBackColor = true;
            this.btnFeedback.Click += new System.EventHandler(this.btnFeedback_Click);
            // 
            // btnMissRptFb
            // 
            this.btnMissRptFb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMissRptFb.FlatAppearance.BorderSize = 0;
            this.btnMissRptFb.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMissRptFb.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.误报反馈;
            this.btnMissRptFb.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMissRptFb.Location = new System.Drawing.Point(284, 4);
            this.btnMissRptFb.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnMissRptFb.Name = "btnMissRptFb";
            this.btnMissRptFb.Size = new System.Drawing.Size(80, 28);
            this.btnMissRptFb.TabIndex = 53;
            this.btnMissRptFb.Text = "漏报反馈";
            this.btnMissRptFb.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnMissRptFb.UseVisualStyleBackColor = true;
            this.btnMissRptFb.Click += new System.EventHandler(this.btnMissRptFb_Click);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.导出待修;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(370, 4);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(80, 28);
            this.btnExport.TabIndex = 52;
            this.btnExport.Text = "导出结果";
            this.btnExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // lbText
            // 
            this.lbText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbText.Location = new System.Drawing.Point(3, 727);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(83, 40);
            this.lbText.TabIndex = 1;
            this.lbText.Text = "     ";
            this.lbText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Id
            // 
            this.Id.HeaderText = "";
            this.Id.Name = "Id";
            this.Id.ReadOnly = true;
            this.Id.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Id.Width = 25;
            // 
            // ContentId
            // 
            this.ContentId.DataPropertyName = "ContentId";
            this.ContentId.HeaderText = "内容Id";
            this.ContentId.Name = "ContentId";
            this.ContentId.ReadOnly = true;
            this.ContentId.Visible = false;
            // 
            // InspectType
            // 
            this.InspectType.DataPropertyName = "InspectType";
            this.InspectType.HeaderText = "类别";
            this.InspectType.MinimumWidth = 100;
            this.InspectType.Name = "InspectType";
            this.InspectType.ReadOnly = true;
            this.InspectType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.InspectType.Width = 120;
            // 
            // Rule
            // 
            this.Rule.DataPropertyName = "Rule";
            this.Rule.HeaderText = "规则";
            this.Rule.MinimumWidth = 50;
            this.Rule.Name = "Rule";
            this.Rule.ReadOnly = true;
            this.Rule.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Rule.Visible = false;
            // 
            // InspectCategory
            // 
            this.InspectCategory.DataPropertyName = "InspectCategory";
            this.InspectCategory.HeaderText = "检查类型";
            this.InspectCategory.Name = "InspectCategory";
            this.InspectCategory.ReadOnly = true;
            this.InspectCategory.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.InspectCategory.Visible = false;
            // 
            // Content
            // 
            this.Content.DataPropertyName = "Content";
            this.Content.HeaderText = "结果";
            this.Content.MinimumWidth = 90;
            this.Content.Name = "Content";
            this.Content.ReadOnly = true;
            this.Content.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Content.Width = 90;
            // 
            // Lookup
            // 
            this.Lookup.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Lookup.DataPropertyName = "Lookup";
            this.Lookup.HeaderText = "建议内容";
            this.Lookup.MinimumWidth = 100;
            this.Lookup.Name = "Lookup";
            this.Lookup.ReadOnly = true;
            this.Lookup.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Context
            // 
            this.Context.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Context.DataPropertyName = "Context";
            this.Context.HeaderText = "详细信息";
            this.Context.MinimumWidth = 80;
            this.Context.Name = "Context";
            this.Context.ReadOnly = true;
            this.Context.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Context.Visible = false;
            // 
            // Source
            // 
            this.Source.DataPropertyName = "Source";
            this.Source.HeaderText = "来源";
            this.Source.Name = "Source";
            this.Source.ReadOnly = true;
            this.Source.Visible = false;
            // 
            // RangeStart
            // 
            this.RangeStart.DataPropertyName = "RangeStart";
            this.RangeStart.HeaderText = "Range起始";
            this.RangeStart.Name = "RangeStart";
            this.RangeStart.ReadOnly = true;
            this.RangeStart.Visible = false;
            // 
            // Revisability
            // 
            this.Revisability.DataPropertyName = "Revisability";
            this.Revisability.HeaderText = "可修改";
            this.Revisability.Name = "Revisability";
            this.Revisability.ReadOnly = true;
            this.Revisability.Visible = false;
            // 
            // ContentIndex
            // 
            this.ContentIndex.DataPropertyName = "ContentIndex";
            this.ContentIndex.HeaderText = "内容位置";
            this.ContentIndex.Name = "ContentIndex";
            this.ContentIndex.ReadOnly = true;
            this.ContentIndex.Visible = false;
            // 
            // WordDicPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.lbText);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.dgvSymbol);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "WordDicPanel";
            this.Size = new System.Drawing.Size(607, 779);
            this.Load += new System.EventHandler(this.WordDicPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSymbol)).EndInit();
            this.typeMenu.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.DataGridView dgvSymbol;
        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.Button btnLocalIgnore;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private Button btnReset;
        private System.Windows.Forms.Label lbText;
        private ContextMenuStrip typeMenu;
        private ToolStripMenuItem Suspicious;
        private ToolStripMenuItem All;
        public System.Windows.Forms.Button btnExport;
        private Button btnFeedback;
        private Button btnMissRptFb;
        private ToolStripMenuItem CheckSameData;
        private DataGridViewTextBoxColumn Id;
        private DataGridViewTextBoxColumn ContentId;
        private DataGridViewTextBoxColumn InspectType;
        private DataGridViewTextBoxColumn Rule;
        private DataGridViewTextBoxColumn InspectCategory;
        private DataGridViewTextBoxColumn Content;
        private DataGridViewTextBoxColumn Lookup;
        private DataGridViewTextBoxColumn Context;
        private DataGridViewTextBoxColumn Source;
        private DataGridViewTextBoxColumn RangeStart;
        private DataGridViewTextBoxColumn Revisability;
        private DataGridViewTextBoxColumn ContentIndex;
    }
}
