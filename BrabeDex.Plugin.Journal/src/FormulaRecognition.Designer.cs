namespace BrabeDex.Plugin.Journal
{
    partial class FormulaRecognition
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormulaRecognition));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnScreenCaptrue = new System.Windows.Forms.Button();
            this.btnAddImage = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnRecognition = new System.Windows.Forms.Button();
            this.btnModify = new System.Windows.Forms.Button();
            this.btnFormulaCheck = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.FormulaLabel = new System.Windows.Forms.Label();
            this.InsertcomboBox = new System.Windows.Forms.ComboBox();
            this.dgvImage = new System.Windows.Forms.DataGridView();
            this.ImageId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OriginImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.RecognitResult = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.lbText = new System.Windows.Forms.Label();
            this.toolTip_Formula = new System.Windows.Forms.ToolTip(this.components);
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImage)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanel1.Controls.Add(this.btnScreenCaptrue);
            this.flowLayoutPanel1.Controls.Add(this.btnAddImage);
            this.flowLayoutPanel1.Controls.Add(this.btnReset);
            this.flowLayoutPanel1.Controls.Add(this.btnRecognition);
            this.flowLayoutPanel1.Controls.Add(this.btnModify);
            this.flowLayoutPanel1.Controls.Add(this.btnFormulaCheck);
            this.flowLayoutPanel1.Controls.Add(this.btnClear);
            this.flowLayoutPanel1.Controls.Add(this.flowLayoutPanel2);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 11);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(691, 32);
            this.flowLayoutPanel1.TabIndex = 5;
            // 
            // btnScreenCaptrue
            // 
            this.btnScreenCaptrue.FlatAppearance.BorderSize = 0;
            this.btnScreenCaptrue.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnScreenCaptrue.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.截图;
            this.btnScreenCaptrue.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnScreenCaptrue.Location = new System.Drawing.Point(3, 3);
            this.btnScreenCaptrue.Name = "btnScreenCaptrue";
            this.btnScreenCaptrue.Size = new System.Drawing.Size(60, 25);
            this.btnScreenCaptrue.TabIndex = 8;
            this.btnScreenCaptrue.Text = "截图";
            this.btnScreenCaptrue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip_Formula.SetToolTip(this.btnScreenCaptrue, "在文稿中截取要识别的公式图片");
            this.btnScreenCaptrue.UseVisualStyleBackColor = true;
            this.btnScreenCaptrue.Click += new System.EventHandler(this.btnScreenCaptrue_Click);
            // 
            // btnAddImage
            // 
            this.btnAddImage.FlatAppearance.BorderSize = 0;
            this.btnAddImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddImage.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.添加;
            this.btnAddImage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddImage.Location = new System.Drawing.Point(69, 3);
            this.btnAddImage.Name = "btnAddImage";
            this.btnAddImage.Size = new System.Drawing.Size(62, 25);
            this.btnAddImage.TabIndex = 46;
            this.btnAddImage.Text = "添加";
            this.btnAddImage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip_Formula.SetToolTip(this.btnAddImage, "选中要识别的公式图片将其添加到公式识别面板");
            this.btnAddImage.UseVisualStyleBackColor = true;
            this.btnAddImage.Click += new System.EventHandler(this.btnAddImage_Click);
            // 
            // btnReset
            // 
            this.btnReset.FlatAppearance.BorderSize = 0;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.清除;
            this.btnReset.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReset.Location = new System.Drawing.Point(137, 3);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(60, 25);
            this.btnReset.TabIndex = 54;
            this.btnReset.Text = "删除";
            this.btnReset.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip_Formula.SetToolTip(this.btnReset, "删除公式识别面板中选中的内容");
            this.btnReset.UseCompatibleTextRendering = true;
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnRecognition
            // 
            this.btnRecognition.FlatAppearance.BorderSize = 0;
            this.btnRecognition.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRecognition.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.开始扫描;
            this.btnRecognition.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRecognition.Location = new System.Drawing.Point(203, 3);
            this.btnRecognition.Name = "btnRecognition";
            this.btnRecognition.Size = new System.Drawing.Size(60, 25);
            this.btnRecognition.TabIndex = 53;
            this.btnRecognition.Text = "识别";
            this.btnRecognition.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip_Formula.SetToolTip(this.btnRecognition, "识别公式识别面板中选中的公式图片");
            this.btnRecognition.UseVisualStyleBackColor = true;
            this.btnRecognition.Click += new System.EventHandler(this.btnRecognition_Click);
            // 
            // btnModify
            // 
            this.btnModify.FlatAppearance.BorderColor = System.Drawing.Color.Navy;
            this.btnModify.FlatAppearance.BorderSize = 0;
            this.btnModify.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.btnModify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnModify.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.修改;
            this.btnModify.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnModify.Location = new System.Drawing.Point(269, 3);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(62, 25);
            this.btnModify.TabIndex = 7;
            this.btnModify.Text = "更新";
            this.btnModify.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip_Formula.SetToolTip(this.btnModify, "将识别结果的mathtype公式替换文稿中的公式图片");
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnFormulaCheck
            // 
            this.btnFormulaCheck.FlatAppearance.BorderColor = System.Drawing.Color.Navy;
            this.btnFormulaCheck.FlatAppearance.BorderSize = 0;
            this.btnFormulaCheck.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.btnFormulaCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFormulaCheck.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.一致性检查;
            this.btnFormulaCheck.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFormulaCheck.Location = new System.Drawing.Point(337, 3);
            this.btnFormulaCheck.Name = "btnFormulaCheck";
            this.btnFormulaCheck.Size = new System.Drawing.Size(95, 25);
            this.btnFormulaCheck.TabIndex = 56;
            this.btnFormulaCheck.Text = "一致性检查";
            this.btnFormulaCheck.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip_Formula.SetToolTip(this.btnFormulaCheck, "检查公式显示内容与编辑内容是否一致");
            this.btnFormulaCheck.UseVisualStyleBackColor = true;
            this.btnFormulaCheck.Click += new System.EventHandler(this.btnFormulaCheck_Click);
            // 
            // btnClear
            // 
            this.btnClear.FlatAppearance.BorderSize = 0;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClear.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.清除;
            this.btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClear.Location = new System.Drawing.Point(438, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(60, 25);
            this.btnClear.TabIndex = 57;
            this.btnClear.Text = "清空";
            this.btnClear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip_Formula.SetToolTip(this.btnClear, "清空公式识别面板中所有的内容");
            this.btnClear.UseCompatibleTextRendering = true;
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.FormulaLabel);
            this.flowLayoutPanel2.Controls.Add(this.InsertcomboBox);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(504, 3);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(161, 25);
            this.flowLayoutPanel2.TabIndex = 7;
            // 
            // FormulaLabel
            // 
            this.FormulaLabel.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormulaLabel.Location = new System.Drawing.Point(3, 0);
            this.FormulaLabel.Name = "FormulaLabel";
            this.FormulaLabel.Size = new System.Drawing.Size(70, 28);
            this.FormulaLabel.TabIndex = 58;
            this.FormulaLabel.Text = "公式状态:";
            this.FormulaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // InsertcomboBox
            // 
            this.InsertcomboBox.BackColor = System.Drawing.SystemColors.Window;
            this.InsertcomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flowLayoutPanel2.SetFlowBreak(this.InsertcomboBox, true);
            this.InsertcomboBox.FormattingEnabled = true;
            this.InsertcomboBox.Items.AddRange(new object[] {
            "待处理",
            "已更新",
            "全部"});
            this.InsertcomboBox.Location = new System.Drawing.Point(79, 3);
            this.InsertcomboBox.Name = "InsertcomboBox";
            this.InsertcomboBox.Size = new System.Drawing.Size(69, 20);
            this.InsertcomboBox.TabIndex = 55;
            this.InsertcomboBox.SelectedIndexChanged += new System.EventHandler(this.InsertcomboBox_SelectedIndexChanged);
            // 
            // dgvImage
            // 
            this.dgvImage.AllowUserToAddRows = false;
            this.dgvImage.AllowUserToDeleteRows = false;
            this.dgvImage.AllowUserToResizeRows = false;
            this.dgvImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvImage.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvImage.BackgroundColor = System.Drawing.Color.White;
            this.dgvImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvImage.ColumnHeadersHeight = 30;
            this.dgvImage.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvImage.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ImageId,
            this.OriginImage,
            this.RecognitResult});
            this.dgvImage.Location = new System.Drawing.Point(3, 48);
            this.dgvImage.Name = "dgvImage";
            this.dgvImage.ReadOnly = true;
            this.dgvImage.RowHeadersVisible = false;
            this.dgvImage.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvImage.RowTemplate.Height = 65;
            this.dgvImage.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvImage.Size = new System.Drawing.Size(691, 637);
            this.dgvImage.StandardTab = true;
            this.dgvImage.TabIndex = 5;
            this.dgvImage.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvImage_CellDoubleClick);
            this.dgvImage.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvImage_CellMouseClick);
            this.dgvImage.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvImage_ColumnHeaderMouseClick);
            // 
            // ImageId
            // 
            this.ImageId.DataPropertyName = "ImageId";
            this.ImageId.HeaderText = "ImageId";
            this.ImageId.Name = "ImageId";
            this.ImageId.ReadOnly = true;
            this.ImageId.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ImageId.Visible = false;
            this.ImageId.Width = 72;
            // 
            // OriginImage
            // 
            this.OriginImage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.OriginImage.DataPropertyName = "OriginImage";
            this.OriginImage.HeaderText = "原图";
            this.OriginImage.Image = ((System.Drawing.Image)(resources.GetObject("OriginImage.Image")));
            this.OriginImage.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.OriginImage.Name = "OriginImage";
            this.OriginImage.ReadOnly = true;
            this.OriginImage.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // RecognitResult
            // 
            this.RecognitResult.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.RecognitResult.DataPropertyName = "RecognitResult";
            this.RecognitResult.HeaderText = "识别结果";
            this.RecognitResult.Image = ((System.Drawing.Image)(resources.GetObject("RecognitResult.Image")));
            this.RecognitResult.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.RecognitResult.Name = "RecognitResult";
            this.RecognitResult.ReadOnly = true;
            this.RecognitResult.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn1.Width = 19;
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewImageColumn1.DataPropertyName = "OriginImage";
            this.dataGridViewImageColumn1.HeaderText = "原图";
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewImageColumn2.DataPropertyName = "RecognitResult";
            this.dataGridViewImageColumn2.HeaderText = "识别结果";
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.ReadOnly = true;
            this.dataGridViewImageColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.DataPropertyName = "DataGridViewTextBoxColumn";
            this.dataGridViewCheckBoxColumn1.HeaderText = "";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewCheckBoxColumn1.Width = 19;
            // 
            // lbText
            // 
            this.lbText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbText.Location = new System.Drawing.Point(3, 713);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(364, 23);
            this.lbText.TabIndex = 6;
            this.lbText.Text = "总数：";
            this.lbText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormulaRecognition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbText);
            this.Controls.Add(this.dgvImage);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "FormulaRecognition";
            this.Size = new System.Drawing.Size(697, 755);
            this.Load += new System.EventHandler(this.FormulaRecognition_Load);
            this.SizeChanged += new System.EventHandler(this.FormulaRecognition_SizeChanged);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnScreenCaptrue;
        private System.Windows.Forms.Button btnAddImage;
        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.Button btnRecognition;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.DataGridView dgvImage;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.Label lbText;
        private System.Windows.Forms.ComboBox InsertcomboBox;
        private System.Windows.Forms.Button btnFormulaCheck;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.DataGridViewTextBoxColumn ImageId;
        private System.Windows.Forms.DataGridViewImageColumn OriginImage;
        private System.Windows.Forms.DataGridViewImageColumn RecognitResult;
        private System.Windows.Forms.Label FormulaLabel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.ToolTip toolTip_Formula;
    }
}
