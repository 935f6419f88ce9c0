namespace BrabeDex.Plugin.Journal
{
    partial class SettingForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.tbImageSize = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.gbDup = new System.Windows.Forms.GroupBox();
            this.dupLabel = new System.Windows.Forms.Label();
            this.tabSetup = new System.Windows.Forms.TabControl();
            this.pageReview = new System.Windows.Forms.TabPage();
            this.gbItems = new System.Windows.Forms.GroupBox();
            this.lpItems = new System.Windows.Forms.FlowLayoutPanel();
            this.gbChars = new System.Windows.Forms.GroupBox();
            this.formatsPanel = new System.Windows.Forms.Panel();
            this.lbFormats = new System.Windows.Forms.Label();
            this.cbFormats = new System.Windows.Forms.CheckBox();
            this.knowledgesPanel = new System.Windows.Forms.Panel();
            this.cbKnowledges = new System.Windows.Forms.CheckBox();
            this.lbKnowledges = new System.Windows.Forms.Label();
            this.charsPanel = new System.Windows.Forms.Panel();
            this.cbChars = new System.Windows.Forms.CheckBox();
            this.lbChars = new System.Windows.Forms.Label();
            this.lpFormats = new System.Windows.Forms.FlowLayoutPanel();
            this.lpKnowledges = new System.Windows.Forms.FlowLayoutPanel();
            this.lpChars = new System.Windows.Forms.FlowLayoutPanel();
            this.pageOtherSettings = new System.Windows.Forms.TabPage();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbtOther = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.rbtGB = new System.Windows.Forms.RadioButton();
            this.rdMagazineType = new System.Windows.Forms.RadioButton();
            this.rdBookType = new System.Windows.Forms.RadioButton();
            this.gbImage = new System.Windows.Forms.GroupBox();
            this.imageLabel = new System.Windows.Forms.Label();
            this.pageIgnoreWords = new System.Windows.Forms.TabPage();
            this.cboxAllSelect = new System.Windows.Forms.CheckBox();
            this.cbIgnoreType = new System.Windows.Forms.ComboBox();
            this.dgvIgnoreWords = new System.Windows.Forms.DataGridView();
            this.Id = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.words = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.butSearch = new System.Windows.Forms.Button();
            this.butDelete = new System.Windows.Forms.Button();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.pageReviewServer = new System.Windows.Forms.TabPage();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.butReviewBakFile = new System.Windows.Forms.Button();
            this.butBackupSetting = new System.Windows.Forms.Button();
            this.tbReviewBakFile = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.cbReviewAuto = new System.Windows.Forms.CheckBox();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.lbIndate = new System.Windows.Forms.Label();
            this.btReviewLogout = new System.Windows.Forms.Button();
            this.lbReviewName = new System.Windows.Forms.Label();
            this.lbReviewId = new System.Windows.Forms.Label();
            this.gbProofPanel = new System.Windows.Forms.GroupBox();
            this.tbProofURL = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbDup.SuspendLayout();
            this.tabSetup.SuspendLayout();
            this.pageReview.SuspendLayout();
            this.gbItems.SuspendLayout();
            this.gbChars.SuspendLayout();
            this.formatsPanel.SuspendLayout();
            this.knowledgesPanel.SuspendLayout();
            this.charsPanel.SuspendLayout();
            this.pageOtherSettings.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.panel2.SuspendLayout();
            this.gbImage.SuspendLayout();
            this.pageIgnoreWords.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIgnoreWords)).BeginInit();
            this.pageReviewServer.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.gbProofPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // butOk
            // 
            this.butOk.AutoSize = true;
            this.butOk.Location = new System.Drawing.Point(180, 395);
            this.butOk.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.butOk.Name = "butOk";
            this.butOk.Size = new System.Drawing.Size(75, 34);
            this.butOk.TabIndex = 2;
            this.butOk.Text = "确定";
            this.butOk.UseVisualStyleBackColor = true;
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            this.butCancel.Location = new System.Drawing.Point(312, 395);
            this.butCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 34);
            this.butCancel.TabIndex = 2;
            this.butCancel.Text = "取消";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(426, 24);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(89, 16);
            this.radioButton4.TabIndex = 3;
            this.radioButton4.Text = "字数≥100个";
            this.toolTip1.SetToolTip(this.radioButton4, "超过所选项字数的句子进行查重。");
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(294, 24);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(83, 16);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.Text = "字数≥50个";
            this.toolTip1.SetToolTip(this.radioButton3, "超过所选项字数的句子进行查重。");
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new System.Drawing.Point(162, 24);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(83, 16);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "字数≥30个";
            this.toolTip1.SetToolTip(this.radioButton2, "超过所选项字数的句子进行查重。");
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(30, 24);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(83, 16);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "字数≥15个";
            this.toolTip1.SetToolTip(this.radioButton1, "超过所选项字数的句子进行查重。");
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(166, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "dpi";
            this.toolTip1.SetToolTip(this.label2, "低于设置的分辨率图片检查时提醒。");
            // 
            // tbImageSize
            // 
            this.tbImageSize.Location = new System.Drawing.Point(116, 23);
            this.tbImageSize.MaxLength = 5;
            this.tbImageSize.Name = "tbImageSize";
            this.tbImageSize.Size = new System.Drawing.Size(44, 21);
            this.tbImageSize.TabIndex = 6;
            this.tbImageSize.Text = "300";
            this.toolTip1.SetToolTip(this.tbImageSize, "低于设置的分辨率图片检查时提醒。");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "分辨率检查：";
            this.toolTip1.SetToolTip(this.label1, "低于设置的分辨率图片检查时提醒。");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "(";
            this.toolTip1.SetToolTip(this.label3, "低于设置的分辨率图片检查时提醒。");
            // 
            // gbDup
            // 
            this.gbDup.Controls.Add(this.dupLabel);
            this.gbDup.Controls.Add(this.radioButton4);
            this.gbDup.Controls.Add(this.radioButton3);
            this.gbDup.Controls.Add(this.radioButton2);
            this.gbDup.Controls.Add(this.radioButton1);
            this.gbDup.Location = new System.Drawing.Point(6, 16);
            this.gbDup.Name = "gbDup";
            this.gbDup.Size = new System.Drawing.Size(547, 55);
            this.gbDup.TabIndex = 5;
            this.gbDup.TabStop = false;
            this.gbDup.Text = "上下文查重设置";
            // 
            // dupLabel
            // 
            this.dupLabel.AutoSize = true;
            this.dupLabel.Location = new System.Drawing.Point(26, 49);
            this.dupLabel.Name = "dupLabel";
            this.dupLabel.Size = new System.Drawing.Size(0, 12);
            this.dupLabel.TabIndex = 4;
            // 
            // tabSetup
            // 
            this.tabSetup.Controls.Add(this.pageReview);
            this.tabSetup.Controls.Add(this.pageOtherSettings);
            this.tabSetup.Controls.Add(this.pageIgnoreWords);
            this.tabSetup.Controls.Add(this.pageReviewServer);
            this.tabSetup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSetup.ItemSize = new System.Drawing.Size(60, 25);
            this.tabSetup.Location = new System.Drawing.Point(0, 0);
            this.tabSetup.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabSetup.Name = "tabSetup";
            this.tabSetup.SelectedIndex = 0;
            this.tabSetup.Size = new System.Drawing.Size(566, 395);
            this.tabSetup.TabIndex = 0;
            this.tabSetup.SelectedIndexChanged += new System.EventHandler(this.tabSetup_SelectedIndexChanged);
            // 
            // pageReview
            // 
            this.pageReview.Controls.Add(this.gbItems);
            this.pageReview.Controls.Add(this.gbChars);
            this.pageReview.Location = new System.Drawing.Point(4, 29);
            this.pageReview.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pageReview.Name = "pageReview";
            this.pageReview.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pageReview.Size = new System.Drawing.Size(558, 362);
            this.pageReview.TabIndex = 6;
            this.pageReview.Text = "审校项设置";
            this.pageReview.UseVisualStyleBackColor = true;
            // 
            // gbItems
            // 
            this.gbItems.Controls.Add(this.lpItems);
            this.gbItems.Location = new System.Drawing.Point(6, 4);
            this.gbItems.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbItems.Name = "gbItems";
            this.gbItems.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbItems.Size = new System.Drawing.Size(549, 55);
            this.gbItems.TabIndex = 5;
            this.gbItems.TabStop = false;
            this.gbItems.Text = "一键审校设置";
            // 
            // lpItems
            // 
            this.lpItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lpItems.Location = new System.Drawing.Point(8, 19);
            this.lpItems.Name = "lpItems";
            this.lpItems.Size = new System.Drawing.Size(535, 30);
            this.lpItems.TabIndex = 0;
            // 
            // gbChars
            // 
            this.gbChars.Controls.Add(this.formatsPanel);
            this.gbChars.Controls.Add(this.knowledgesPanel);
            this.gbChars.Controls.Add(this.charsPanel);
            this.gbChars.Controls.Add(this.lpFormats);
            this.gbChars.Controls.Add(this.lpKnowledges);
            this.gbChars.Controls.Add(this.lpChars);
            this.gbChars.Location = new System.Drawing.Point(6, 62);
            this.gbChars.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbChars.Name = "gbChars";
            this.gbChars.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbChars.Size = new System.Drawing.Size(549, 295);
            this.gbChars.TabIndex = 4;
            this.gbChars.TabStop = false;
            this.gbChars.Text = "审校项设置";
            // 
            // formatsPanel
            // 
            this.formatsPanel.Controls.Add(this.lbFormats);
            this.formatsPanel.Controls.Add(this.cbFormats);
            this.formatsPanel.Location = new System.Drawing.Point(9, 231);
            this.formatsPanel.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.formatsPanel.Name = "formatsPanel";
            this.formatsPanel.Size = new System.Drawing.Size(236, 26);
            this.formatsPanel.TabIndex = 10;
            // 
            // lbFormats
            // 
            this.lbFormats.AutoSize = true;
            this.lbFormats.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbFormats.Location = new System.Drawing.Point(0, 6);
            this.lbFormats.Margin = new System.Windows.Forms.Padding(3);
            this.lbFormats.Name = "lbFormats";
            this.lbFormats.Size = new System.Drawing.Size(57, 12);
            this.lbFormats.TabIndex = 7;
            this.lbFormats.Text = "格式检查";
            // 
            // cbFormats
            // 
            this.cbFormats.AutoSize = true;
            this.cbFormats.Location = new System.Drawing.Point(67, 5);
            this.cbFormats.Margin = new System.Windows.Forms.Padding(0);
            this.cbFormats.Name = "cbFormats";
            this.cbFormats.Size = new System.Drawing.Size(48, 16);
            this.cbFormats.TabIndex = 5;
            this.cbFormats.Text = "全选";
            this.cbFormats.UseVisualStyleBackColor = true;
            this.cbFormats.CheckedChanged += new System.EventHandler(this.cbFormats_CheckedChanged);
            // 
            // knowledgesPanel
            // 
            this.knowledgesPanel.Controls.Add(this.cbKnowledges);
            this.knowledgesPanel.Controls.Add(this.lbKnowledges);
            this.knowledgesPanel.Location = new System.Drawing.Point(9, 164);
            this.knowledgesPanel.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.knowledgesPanel.Name = "knowledgesPanel";
            this.knowledgesPanel.Size = new System.Drawing.Size(236, 26);
            this.knowledgesPanel.TabIndex = 9;
            // 
            // cbKnowledges
            // 
            this.cbKnowledges.AutoSize = true;
            this.cbKnowledges.Location = new System.Drawing.Point(67, 5);
            this.cbKnowledges.Margin = new System.Windows.Forms.Padding(0);
            this.cbKnowledges.Name = "cbKnowledges";
            this.cbKnowledges.Size = new System.Drawing.Size(48, 16);
            this.cbKnowledges.TabIndex = 2;
            this.cbKnowledges.Text = "全选";
            this.cbKnowledges.UseVisualStyleBackColor = true;
            this.cbKnowledges.CheckedChanged += new System.EventHandler(this.cbKnowledges_CheckedChanged);
            // 
            // lbKnowledges
            // 
            this.lbKnowledges.AutoSize = true;
            this.lbKnowledges.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbKnowledges.Location = new System.Drawing.Point(0, 7);
            this.lbKnowledges.Margin = new System.Windows.Forms.Padding(3);
            this.lbKnowledges.Name = "lbKnowledges";
            this.lbKnowledges.Size = new System.Drawing.Size(57, 12);
            this.lbKnowledges.TabIndex = 4;
            this.lbKnowledges.Text = "知识检查";
            // 
            // charsPanel
            // 
            this.charsPanel.Controls.Add(this.cbChars);
            this.charsPanel.Controls.Add(this.lbChars);
            this.charsPanel.Location = new System.Drawing.Point(9, 15);
            this.charsPanel.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.charsPanel.Name = "charsPanel";
            this.charsPanel.Size = new System.Drawing.Size(236, 26);
            this.charsPanel.TabIndex = 8;
            // 
            // cbChars
            // 
            this.cbChars.AutoSize = true;
            this.cbChars.Location = new System.Drawing.Point(87, 4);
            this.cbChars.Margin = new System.Windows.Forms.Padding(0);
            this.cbChars.Name = "cbChars";
            this.cbChars.Size = new System.Drawing.Size(48, 16);
            this.cbChars.TabIndex = 0;
            this.cbChars.Text = "全选";
            this.cbChars.UseVisualStyleBackColor = true;
            this.cbChars.CheckedChanged += new System.EventHandler(this.cbChars_CheckedChanged);
            // 
            // lbChars
            // 
            this.lbChars.AutoSize = true;
            this.lbChars.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbChars.Location = new System.Drawing.Point(0, 6);
            this.lbChars.Margin = new System.Windows.Forms.Padding(3);
            this.lbChars.Name = "lbChars";
            this.lbChars.Size = new System.Drawing.Size(83, 12);
            this.lbChars.TabIndex = 1;
            this.lbChars.Text = "字词符号检查";
            // 
            // lpFormats
            // 
            this.lpFormats.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lpFormats.Location = new System.Drawing.Point(8, 263);
            this.lpFormats.Name = "lpFormats";
            this.lpFormats.Size = new System.Drawing.Size(532, 27);
            this.lpFormats.TabIndex = 6;
            // 
            // lpKnowledges
            // 
            this.lpKnowledges.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lpKnowledges.Location = new System.Drawing.Point(8, 196);
            this.lpKnowledges.Name = "lpKnowledges";
            this.lpKnowledges.Size = new System.Drawing.Size(532, 33);
            this.lpKnowledges.TabIndex = 3;
            // 
            // lpChars
            // 
            this.lpChars.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lpChars.Location = new System.Drawing.Point(9, 43);
            this.lpChars.Name = "lpChars";
            this.lpChars.Size = new System.Drawing.Size(532, 116);
            this.lpChars.TabIndex = 0;
            // 
            // pageOtherSettings
            // 
            this.pageOtherSettings.Controls.Add(this.groupBox18);
            this.pageOtherSettings.Controls.Add(this.gbImage);
            this.pageOtherSettings.Controls.Add(this.gbDup);
            this.pageOtherSettings.Location = new System.Drawing.Point(4, 29);
            this.pageOtherSettings.Name = "pageOtherSettings";
            this.pageOtherSettings.Padding = new System.Windows.Forms.Padding(3);
            this.pageOtherSettings.Size = new System.Drawing.Size(558, 362);
            this.pageOtherSettings.TabIndex = 9;
            this.pageOtherSettings.Text = "审校专项设置";
            this.pageOtherSettings.UseVisualStyleBackColor = true;
            // 
            // groupBox18
            // 
            this.groupBox18.Controls.Add(this.panel2);
            this.groupBox18.Controls.Add(this.rdMagazineType);
            this.groupBox18.Controls.Add(this.rdBookType);
            this.groupBox18.Location = new System.Drawing.Point(6, 154);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(547, 55);
            this.groupBox18.TabIndex = 10;
            this.groupBox18.TabStop = false;
            this.groupBox18.Text = "审校稿件类型设置";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbtOther);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.rbtGB);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Location = new System.Drawing.Point(380, 13);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(161, 29);
            this.panel2.TabIndex = 1;
            // 
            // rbtOther
            // 
            this.rbtOther.AutoSize = true;
            this.rbtOther.Checked = true;
            this.rbtOther.Location = new System.Drawing.Point(73, 7);
            this.rbtOther.Name = "rbtOther";
            this.rbtOther.Size = new System.Drawing.Size(59, 16);
            this.rbtOther.TabIndex = 8;
            this.rbtOther.TabStop = true;
            this.rbtOther.Text = "非国标";
            this.rbtOther.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(131, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = ")";
            // 
            // rbtGB
            // 
            this.rbtGB.AutoSize = true;
            this.rbtGB.Location = new System.Drawing.Point(20, 7);
            this.rbtGB.Name = "rbtGB";
            this.rbtGB.Size = new System.Drawing.Size(47, 16);
            this.rbtGB.TabIndex = 0;
            this.rbtGB.Text = "国标";
            this.rbtGB.UseVisualStyleBackColor = true;
            // 
            // rdMagazineType
            // 
            this.rdMagazineType.AutoSize = true;
            this.rdMagazineType.Location = new System.Drawing.Point(302, 20);
            this.rdMagazineType.Name = "rdMagazineType";
            this.rdMagazineType.Size = new System.Drawing.Size(71, 16);
            this.rdMagazineType.TabIndex = 0;
            this.rdMagazineType.TabStop = true;
            this.rdMagazineType.Text = "期刊稿件";
            this.rdMagazineType.UseVisualStyleBackColor = true;
            this.rdMagazineType.CheckedChanged += new System.EventHandler(this.rdMagazineType_CheckedChanged);
            // 
            // rdBookType
            // 
            this.rdBookType.AutoSize = true;
            this.rdBookType.Location = new System.Drawing.Point(104, 20);
            this.rdBookType.Name = "rdBookType";
            this.rdBookType.Size = new System.Drawing.Size(71, 16);
            this.rdBookType.TabIndex = 0;
            this.rdBookType.TabStop = true;
            this.rdBookType.Text = "图书稿件";
            this.rdBookType.UseVisualStyleBackColor = true;
            this.rdBookType.CheckedChanged += new System.EventHandler(this.rdBookType_CheckedChanged);
            // 
            // gbImage
            // 
            this.gbImage.Controls.Add(this.imageLabel);
            this.gbImage.Controls.Add(this.label2);
            this.gbImage.Controls.Add(this.tbImageSize);
            this.gbImage.Controls.Add(this.label1);
            this.gbImage.Location = new System.Drawing.Point(6, 86);
            this.gbImage.Name = "gbImage";
            this.gbImage.Size = new System.Drawing.Size(547, 55);
            this.gbImage.TabIndex = 6;
            this.gbImage.TabStop = false;
            this.gbImage.Text = "图表管理设置";
            this.gbImage.Visible = false;
            // 
            // imageLabel
            // 
            this.imageLabel.AutoSize = true;
            this.imageLabel.Location = new System.Drawing.Point(206, 27);
            this.imageLabel.Name = "imageLabel";
            this.imageLabel.Size = new System.Drawing.Size(0, 12);
            this.imageLabel.TabIndex = 8;
            // 
            // pageIgnoreWords
            // 
            this.pageIgnoreWords.Controls.Add(this.cboxAllSelect);
            this.pageIgnoreWords.Controls.Add(this.cbIgnoreType);
            this.pageIgnoreWords.Controls.Add(this.dgvIgnoreWords);
            this.pageIgnoreWords.Controls.Add(this.butSearch);
            this.pageIgnoreWords.Controls.Add(this.butDelete);
            this.pageIgnoreWords.Controls.Add(this.tbSearch);
            this.pageIgnoreWords.Location = new System.Drawing.Point(4, 29);
            this.pageIgnoreWords.Name = "pageIgnoreWords";
            this.pageIgnoreWords.Padding = new System.Windows.Forms.Padding(3);
            this.pageIgnoreWords.Size = new System.Drawing.Size(558, 362);
            this.pageIgnoreWords.TabIndex = 8;
            this.pageIgnoreWords.Text = "忽略词条管理";
            this.pageIgnoreWords.UseVisualStyleBackColor = true;
            // 
            // cboxAllSelect
            // 
            this.cboxAllSelect.AutoSize = true;
            this.cboxAllSelect.Location = new System.Drawing.Point(21, 51);
            this.cboxAllSelect.Name = "cboxAllSelect";
            this.cboxAllSelect.Size = new System.Drawing.Size(15, 14);
            this.cboxAllSelect.TabIndex = 51;
            this.cboxAllSelect.UseVisualStyleBackColor = true;
            this.cboxAllSelect.CheckedChanged += new System.EventHandler(this.cboxAllSelect_CheckedChanged);
            // 
            // cbIgnoreType
            // 
            this.cbIgnoreType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIgnoreType.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbIgnoreType.FormattingEnabled = true;
            this.cbIgnoreType.ItemHeight = 14;
            this.cbIgnoreType.Location = new System.Drawing.Point(207, 16);
            this.cbIgnoreType.Name = "cbIgnoreType";
            this.cbIgnoreType.Size = new System.Drawing.Size(154, 22);
            this.cbIgnoreType.TabIndex = 50;
            this.cbIgnoreType.SelectedIndexChanged += new System.EventHandler(this.cbIgnoreType_SelectedIndexChanged);
            // 
            // dgvIgnoreWords
            // 
            this.dgvIgnoreWords.AllowUserToAddRows = false;
            this.dgvIgnoreWords.AllowUserToDeleteRows = false;
            this.dgvIgnoreWords.AllowUserToResizeColumns = false;
            this.dgvIgnoreWords.AllowUserToResizeRows = false;
            this.dgvIgnoreWords.BackgroundColor = System.Drawing.Color.White;
            this.dgvIgnoreWords.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvIgnoreWords.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvIgnoreWords.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Id,
            this.words,
            this.type,
            this.date,
            this.dataGridViewImageColumn1});
            this.dgvIgnoreWords.Location = new System.Drawing.Point(6, 46);
            this.dgvIgnoreWords.Margin = new System.Windows.Forms.Padding(0);
            this.dgvIgnoreWords.MultiSelect = false;
            this.dgvIgnoreWords.Name = "dgvIgnoreWords";
            this.dgvIgnoreWords.ReadOnly = true;
            this.dgvIgnoreWords.RowHeadersVisible = false;
            this.dgvIgnoreWords.RowTemplate.Height = 23;
            this.dgvIgnoreWords.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvIgnoreWords.Size = new System.Drawing.Size(546, 309);
            this.dgvIgnoreWords.StandardTab = true;
            this.dgvIgnoreWords.TabIndex = 49;
            this.dgvIgnoreWords.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvIgnoreWords_CellContentClick);
            this.dgvIgnoreWords.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvIgnoreWords_RowsAdded);
            // 
            // Id
            // 
            this.Id.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Id.FillWeight = 38F;
            this.Id.HeaderText = "";
            this.Id.MinimumWidth = 38;
            this.Id.Name = "Id";
            this.Id.ReadOnly = true;
            this.Id.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Id.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Id.Width = 38;
            // 
            // words
            // 
            this.words.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.words.DataPropertyName = "words";
            this.words.HeaderText = "词条名称";
            this.words.Name = "words";
            this.words.ReadOnly = true;
            // 
            // type
            // 
            this.type.DataPropertyName = "type";
            this.type.HeaderText = "错误类别";
            this.type.Name = "type";
            this.type.ReadOnly = true;
            this.type.Width = 150;
            // 
            // date
            // 
            this.date.DataPropertyName = "date";
            this.date.FillWeight = 120F;
            this.date.HeaderText = "添加时间";
            this.date.MinimumWidth = 100;
            this.date.Name = "date";
            this.date.ReadOnly = true;
            this.date.Width = 120;
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.FillWeight = 80F;
            this.dataGridViewImageColumn1.HeaderText = "操作";
            this.dataGridViewImageColumn1.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.delete;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Width = 60;
            // 
            // butSearch
            // 
            this.butSearch.Location = new System.Drawing.Point(494, 13);
            this.butSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.butSearch.Name = "butSearch";
            this.butSearch.Size = new System.Drawing.Size(56, 25);
            this.butSearch.TabIndex = 46;
            this.butSearch.Text = "检索";
            this.butSearch.UseVisualStyleBackColor = true;
            this.butSearch.Click += new System.EventHandler(this.butSearch_Click);
            // 
            // butDelete
            // 
            this.butDelete.Location = new System.Drawing.Point(18, 13);
            this.butDelete.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.butDelete.Name = "butDelete";
            this.butDelete.Size = new System.Drawing.Size(56, 25);
            this.butDelete.TabIndex = 46;
            this.butDelete.Text = "删除";
            this.butDelete.UseVisualStyleBackColor = true;
            this.butDelete.Click += new System.EventHandler(this.butDelete_Click);
            // 
            // tbSearch
            // 
            this.tbSearch.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbSearch.ForeColor = System.Drawing.Color.DimGray;
            this.tbSearch.Location = new System.Drawing.Point(374, 16);
            this.tbSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(114, 23);
            this.tbSearch.TabIndex = 45;
            this.tbSearch.Text = "输入关键词";
            this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
            this.tbSearch.Enter += new System.EventHandler(this.tbSearch_Enter);
            this.tbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSearch_KeyDown);
            this.tbSearch.Leave += new System.EventHandler(this.tbSearch_Leave);
            // 
            // pageReviewServer
            // 
            this.pageReviewServer.Controls.Add(this.groupBox17);
            this.pageReviewServer.Controls.Add(this.groupBox14);
            this.pageReviewServer.Controls.Add(this.groupBox15);
            this.pageReviewServer.Controls.Add(this.gbProofPanel);
            this.pageReviewServer.Location = new System.Drawing.Point(4, 29);
            this.pageReviewServer.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pageReviewServer.Name = "pageReviewServer";
            this.pageReviewServer.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pageReviewServer.Size = new System.Drawing.Size(558, 362);
            this.pageReviewServer.TabIndex = 7;
            this.pageReviewServer.Text = "本地及服务端设置";
            this.pageReviewServer.UseVisualStyleBackColor = true;
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.butReviewBakFile);
            this.groupBox17.Controls.Add(this.butBackupSetting);
            this.groupBox17.Controls.Add(this.tbReviewBakFile);
            this.groupBox17.Controls.Add(this.label16);
            this.groupBox17.Location = new System.Drawing.Point(6, 250);
            this.groupBox17.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox17.Size = new System.Drawing.Size(547, 50);
            this.groupBox17.TabIndex = 8;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "本地路径浏览";
            // 
            // butReviewBakFile
            // 
            this.butReviewBakFile.Location = new System.Drawing.Point(450, 15);
            this.butReviewBakFile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.butReviewBakFile.Name = "butReviewBakFile";
            this.butReviewBakFile.Size = new System.Drawing.Size(84, 25);
            this.butReviewBakFile.TabIndex = 2;
            this.butReviewBakFile.Text = "打开文件夹";
            this.butReviewBakFile.UseVisualStyleBackColor = true;
            this.butReviewBakFile.Click += new System.EventHandler(this.butReviewBakFile_Click);
            // 
            // butBackupSetting
            // 
            this.butBackupSetting.Location = new System.Drawing.Point(360, 15);
            this.butBackupSetting.Name = "butBackupSetting";
            this.butBackupSetting.Size = new System.Drawing.Size(84, 25);
            this.butBackupSetting.TabIndex = 3;
            this.butBackupSetting.Text = "备份设置";
            this.butBackupSetting.UseVisualStyleBackColor = true;
            this.butBackupSetting.Click += new System.EventHandler(this.butBackupSetting_Click);
            // 
            // tbReviewBakFile
            // 
            this.tbReviewBakFile.Enabled = false;
            this.tbReviewBakFile.Location = new System.Drawing.Point(95, 18);
            this.tbReviewBakFile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tbReviewBakFile.Name = "tbReviewBakFile";
            this.tbReviewBakFile.Size = new System.Drawing.Size(255, 21);
            this.tbReviewBakFile.TabIndex = 1;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(24, 22);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(65, 12);
            this.label16.TabIndex = 0;
            this.label16.Text = "备份路径：";
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.cbReviewAuto);
            this.groupBox14.Location = new System.Drawing.Point(6, 195);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(547, 40);
            this.groupBox14.TabIndex = 5;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "自动更新设置";
            // 
            // cbReviewAuto
            // 
            this.cbReviewAuto.AutoSize = true;
            this.cbReviewAuto.Location = new System.Drawing.Point(27, 19);
            this.cbReviewAuto.Name = "cbReviewAuto";
            this.cbReviewAuto.Size = new System.Drawing.Size(72, 16);
            this.cbReviewAuto.TabIndex = 0;
            this.cbReviewAuto.Text = "自动更新";
            this.cbReviewAuto.UseVisualStyleBackColor = true;
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.lbIndate);
            this.groupBox15.Controls.Add(this.btReviewLogout);
            this.groupBox15.Controls.Add(this.lbReviewName);
            this.groupBox15.Controls.Add(this.lbReviewId);
            this.groupBox15.Location = new System.Drawing.Point(6, 95);
            this.groupBox15.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox15.Size = new System.Drawing.Size(547, 85);
            this.groupBox15.TabIndex = 6;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "当前登录用户信息";
            // 
            // lbIndate
            // 
            this.lbIndate.AutoSize = true;
            this.lbIndate.Font = new System.Drawing.Font("宋体", 9F);
            this.lbIndate.Location = new System.Drawing.Point(21, 62);
            this.lbIndate.Name = "lbIndate";
            this.lbIndate.Size = new System.Drawing.Size(89, 12);
            this.lbIndate.TabIndex = 2;
            this.lbIndate.Text = "产品有效期至：";
            // 
            // btReviewLogout
            // 
            this.btReviewLogout.Location = new System.Drawing.Point(441, 29);
            this.btReviewLogout.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btReviewLogout.Name = "btReviewLogout";
            this.btReviewLogout.Size = new System.Drawing.Size(78, 34);
            this.btReviewLogout.TabIndex = 1;
            this.btReviewLogout.Text = "退出登录";
            this.btReviewLogout.UseVisualStyleBackColor = true;
            this.btReviewLogout.Click += new System.EventHandler(this.btReviewLogout_Click);
            // 
            // lbReviewName
            // 
            this.lbReviewName.AutoSize = true;
            this.lbReviewName.Font = new System.Drawing.Font("宋体", 9F);
            this.lbReviewName.Location = new System.Drawing.Point(21, 41);
            this.lbReviewName.Name = "lbReviewName";
            this.lbReviewName.Size = new System.Drawing.Size(77, 12);
            this.lbReviewName.TabIndex = 0;
            this.lbReviewName.Text = "登录用户名：";
            // 
            // lbReviewId
            // 
            this.lbReviewId.AutoSize = true;
            this.lbReviewId.Font = new System.Drawing.Font("宋体", 9F);
            this.lbReviewId.Location = new System.Drawing.Point(21, 20);
            this.lbReviewId.Name = "lbReviewId";
            this.lbReviewId.Size = new System.Drawing.Size(77, 12);
            this.lbReviewId.TabIndex = 0;
            this.lbReviewId.Text = "登录用户ID：";
            // 
            // gbProofPanel
            // 
            this.gbProofPanel.Controls.Add(this.tbProofURL);
            this.gbProofPanel.Controls.Add(this.label11);
            this.gbProofPanel.Controls.Add(this.label10);
            this.gbProofPanel.Location = new System.Drawing.Point(6, 15);
            this.gbProofPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbProofPanel.Name = "gbProofPanel";
            this.gbProofPanel.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbProofPanel.Size = new System.Drawing.Size(547, 65);
            this.gbProofPanel.TabIndex = 4;
            this.gbProofPanel.TabStop = false;
            this.gbProofPanel.Text = "审校引擎地址配置";
            // 
            // tbProofURL
            // 
            this.tbProofURL.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbProofURL.Location = new System.Drawing.Point(104, 16);
            this.tbProofURL.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tbProofURL.Name = "tbProofURL";
            this.tbProofURL.Size = new System.Drawing.Size(419, 23);
            this.tbProofURL.TabIndex = 1;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("宋体", 9F);
            this.label11.ForeColor = System.Drawing.Color.DarkGray;
            this.label11.Location = new System.Drawing.Point(107, 42);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(191, 12);
            this.label11.TabIndex = 0;
            this.label11.Text = "样例：proofserver.example";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("宋体", 9F);
            this.label10.Location = new System.Drawing.Point(21, 22);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(77, 12);
            this.label10.TabIndex = 0;
            this.label10.Text = "服务器地址：";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabSetup);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(566, 395);
            this.panel1.TabIndex = 1;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewCheckBoxColumn1.FillWeight = 40F;
            this.dataGridViewCheckBoxColumn1.HeaderText = "";
            this.dataGridViewCheckBoxColumn1.MinimumWidth = 40;
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewCheckBoxColumn1.Width = 40;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "words";
            this.dataGridViewTextBoxColumn1.HeaderText = "";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "words";
            this.dataGridViewTextBoxColumn2.HeaderText = "词条名称";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "type";
            this.dataGridViewTextBoxColumn3.HeaderText = "错误类别";
            this.dataGridViewTextBoxColumn3.MinimumWidth = 80;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 150;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "date";
            this.dataGridViewTextBoxColumn4.HeaderText = "添加时间";
            this.dataGridViewTextBoxColumn4.MinimumWidth = 80;
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Width = 120;
            // 
            // SettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(566, 433);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置";
            this.Load += new System.EventHandler(this.SettingForm_Load);
            this.gbDup.ResumeLayout(false);
            this.gbDup.PerformLayout();
            this.tabSetup.ResumeLayout(false);
            this.pageReview.ResumeLayout(false);
            this.gbItems.ResumeLayout(false);
            this.gbChars.ResumeLayout(false);
            this.formatsPanel.ResumeLayout(false);
            this.formatsPanel.PerformLayout();
            this.knowledgesPanel.ResumeLayout(false);
            this.knowledgesPanel.PerformLayout();
            this.charsPanel.ResumeLayout(false);
            this.charsPanel.PerformLayout();
            this.pageOtherSettings.ResumeLayout(false);
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.gbImage.ResumeLayout(false);
            this.gbImage.PerformLayout();
            this.pageIgnoreWords.ResumeLayout(false);
            this.pageIgnoreWords.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIgnoreWords)).EndInit();
            this.pageReviewServer.ResumeLayout(false);
            this.groupBox17.ResumeLayout(false);
            this.groupBox17.PerformLayout();
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.gbProofPanel.ResumeLayout(false);
            this.gbProofPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TabControl tabSetup;
        private System.Windows.Forms.TabPage pageReview;
        private System.Windows.Forms.GroupBox gbChars;
        private System.Windows.Forms.CheckBox cbChars;
        private System.Windows.Forms.FlowLayoutPanel lpChars;
        private System.Windows.Forms.TabPage pageReviewServer;
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.Button butReviewBakFile;
        private System.Windows.Forms.Button butBackupSetting;
        private System.Windows.Forms.TextBox tbReviewBakFile;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.CheckBox cbReviewAuto;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.Button btReviewLogout;
        private System.Windows.Forms.Label lbReviewName;
        private System.Windows.Forms.Label lbReviewId;
        private System.Windows.Forms.GroupBox gbProofPanel;
        private System.Windows.Forms.TextBox tbProofURL;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbItems;
        private System.Windows.Forms.FlowLayoutPanel lpItems;
        private System.Windows.Forms.Label lbIndate;
        private System.Windows.Forms.TabPage pageIgnoreWords;
        private System.Windows.Forms.ComboBox cbIgnoreType;
        private System.Windows.Forms.DataGridView dgvIgnoreWords;
        private System.Windows.Forms.Button butSearch;
        private System.Windows.Forms.Button butDelete;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.CheckBox cboxAllSelect;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Id;
        private System.Windows.Forms.DataGridViewTextBoxColumn words;
        private System.Windows.Forms.DataGridViewTextBoxColumn type;
        private System.Windows.Forms.DataGridViewTextBoxColumn date;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.TabPage pageOtherSettings;
        private System.Windows.Forms.GroupBox gbImage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbImageSize;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gbDup;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.GroupBox groupBox18;
        private System.Windows.Forms.RadioButton rdMagazineType;
        private System.Windows.Forms.RadioButton rdBookType;
        private System.Windows.Forms.Label dupLabel;
        private System.Windows.Forms.Label imageLabel;
        private System.Windows.Forms.Label lbChars;
        private System.Windows.Forms.Label lbFormats;
        private System.Windows.Forms.CheckBox cbFormats;
        private System.Windows.Forms.FlowLayoutPanel lpFormats;
        private System.Windows.Forms.Label lbKnowledges;
        private System.Windows.Forms.CheckBox cbKnowledges;
        private System.Windows.Forms.FlowLayoutPanel lpKnowledges;
        private System.Windows.Forms.Panel formatsPanel;
        private System.Windows.Forms.Panel knowledgesPanel;
        private System.Windows.Forms.Panel charsPanel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rbtOther;
        private System.Windows.Forms.RadioButton rbtGB;
    }
}
