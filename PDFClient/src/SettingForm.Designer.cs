namespace PDFClient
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.tabSetup = new System.Windows.Forms.TabControl();
            this.pageReview = new System.Windows.Forms.TabPage();
            this.gbItems = new System.Windows.Forms.GroupBox();
            this.lpItems = new System.Windows.Forms.FlowLayoutPanel();
            this.gbChars = new System.Windows.Forms.GroupBox();
            this.lpPolitic = new System.Windows.Forms.FlowLayoutPanel();
            this.politicPanel = new System.Windows.Forms.Panel();
            this.cbPolitic = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.knowledgesPanel = new System.Windows.Forms.Panel();
            this.cbKnowledges = new System.Windows.Forms.CheckBox();
            this.lbKnowledges = new System.Windows.Forms.Label();
            this.charsPanel = new System.Windows.Forms.Panel();
            this.cbChars = new System.Windows.Forms.CheckBox();
            this.lbChars = new System.Windows.Forms.Label();
            this.lpKnowledges = new System.Windows.Forms.FlowLayoutPanel();
            this.lpChars = new System.Windows.Forms.FlowLayoutPanel();
            this.pageOtherSettings = new System.Windows.Forms.TabPage();
            this.gpStrictness = new System.Windows.Forms.GroupBox();
            this.rbtStrictness_H = new System.Windows.Forms.RadioButton();
            this.rbtStrictness_M = new System.Windows.Forms.RadioButton();
            this.rbtStrictness_L = new System.Windows.Forms.RadioButton();
            this.gbDup = new System.Windows.Forms.GroupBox();
            this.dupLabel = new System.Windows.Forms.Label();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.pageReviewServer = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btModifySave = new System.Windows.Forms.Button();
            this.tbSaveUrl = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.butReviewBakFile = new System.Windows.Forms.Button();
            this.tbPdfExePath = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.cbReviewAuto = new System.Windows.Forms.CheckBox();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.lbCharLimit = new System.Windows.Forms.Label();
            this.lbIndate = new System.Windows.Forms.Label();
            this.btReviewLogout = new System.Windows.Forms.Button();
            this.lbReviewName = new System.Windows.Forms.Label();
            this.lbReviewId = new System.Windows.Forms.Label();
            this.gbProofPanel = new System.Windows.Forms.GroupBox();
            this.tbProofURL = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabSetup.SuspendLayout();
            this.pageReview.SuspendLayout();
            this.gbItems.SuspendLayout();
            this.gbChars.SuspendLayout();
            this.politicPanel.SuspendLayout();
            this.knowledgesPanel.SuspendLayout();
            this.charsPanel.SuspendLayout();
            this.pageOtherSettings.SuspendLayout();
            this.gpStrictness.SuspendLayout();
            this.gbDup.SuspendLayout();
            this.pageReviewServer.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            // tabSetup
            // 
            this.tabSetup.Controls.Add(this.pageReview);
            this.tabSetup.Controls.Add(this.pageOtherSettings);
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
            this.gbItems.Size = new System.Drawing.Size(549, 76);
            this.gbItems.TabIndex = 5;
            this.gbItems.TabStop = false;
            this.gbItems.Text = "开始审校设置";
            // 
            // lpItems
            // 
            this.lpItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lpItems.Location = new System.Drawing.Point(8, 19);
            this.lpItems.Name = "lpItems";
            this.lpItems.Size = new System.Drawing.Size(535, 51);
            this.lpItems.TabIndex = 0;
            // 
            // gbChars
            // 
            this.gbChars.Controls.Add(this.lpPolitic);
            this.gbChars.Controls.Add(this.politicPanel);
            this.gbChars.Controls.Add(this.knowledgesPanel);
            this.gbChars.Controls.Add(this.charsPanel);
            this.gbChars.Controls.Add(this.lpKnowledges);
            this.gbChars.Controls.Add(this.lpChars);
            this.gbChars.Location = new System.Drawing.Point(6, 84);
            this.gbChars.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbChars.Name = "gbChars";
            this.gbChars.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbChars.Size = new System.Drawing.Size(549, 274);
            this.gbChars.TabIndex = 4;
            this.gbChars.TabStop = false;
            this.gbChars.Text = "审校项设置";
            // 
            // lpPolitic
            // 
            this.lpPolitic.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lpPolitic.Location = new System.Drawing.Point(8, 145);
            this.lpPolitic.Name = "lpPolitic";
            this.lpPolitic.Size = new System.Drawing.Size(532, 44);
            this.lpPolitic.TabIndex = 11;
            // 
            // politicPanel
            // 
            this.politicPanel.Controls.Add(this.cbPolitic);
            this.politicPanel.Controls.Add(this.label2);
            this.politicPanel.Location = new System.Drawing.Point(9, 116);
            this.politicPanel.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.politicPanel.Name = "politicPanel";
            this.politicPanel.Size = new System.Drawing.Size(236, 26);
            this.politicPanel.TabIndex = 10;
            // 
            // cbPolitic
            // 
            this.cbPolitic.AutoSize = true;
            this.cbPolitic.Location = new System.Drawing.Point(100, 5);
            this.cbPolitic.Margin = new System.Windows.Forms.Padding(0);
            this.cbPolitic.Name = "cbPolitic";
            this.cbPolitic.Size = new System.Drawing.Size(48, 16);
            this.cbPolitic.TabIndex = 2;
            this.cbPolitic.Text = "全选";
            this.cbPolitic.UseVisualStyleBackColor = true;
            this.cbPolitic.CheckedChanged += new System.EventHandler(this.CbPolitic_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(0, 7);
            this.label2.Margin = new System.Windows.Forms.Padding(3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "政治性错误检查";
            // 
            // knowledgesPanel
            // 
            this.knowledgesPanel.Controls.Add(this.cbKnowledges);
            this.knowledgesPanel.Controls.Add(this.lbKnowledges);
            this.knowledgesPanel.Location = new System.Drawing.Point(9, 195);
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
            this.cbKnowledges.CheckedChanged += new System.EventHandler(this.CbKnowledges_CheckedChanged);
            // 
            // lbKnowledges
            // 
            this.lbKnowledges.AutoSize = true;
            this.lbKnowledges.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbKnowledges.Location = new System.Drawing.Point(0, 7);
            this.lbKnowledges.Margin = new System.Windows.Forms.Padding(3);
            this.lbKnowledges.Name = "lbKnowledges";
            this.lbKnowledges.Size = new System.Drawing.Size(53, 12);
            this.lbKnowledges.TabIndex = 4;
            this.lbKnowledges.Text = "知识检查";
            // 
            // charsPanel
            // 
            this.charsPanel.Controls.Add(this.cbChars);
            this.charsPanel.Controls.Add(this.lbChars);
            this.charsPanel.Location = new System.Drawing.Point(9, 18);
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
            this.cbChars.CheckedChanged += new System.EventHandler(this.CbChars_CheckedChanged);
            // 
            // lbChars
            // 
            this.lbChars.AutoSize = true;
            this.lbChars.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbChars.Location = new System.Drawing.Point(0, 6);
            this.lbChars.Margin = new System.Windows.Forms.Padding(3);
            this.lbChars.Name = "lbChars";
            this.lbChars.Size = new System.Drawing.Size(77, 12);
            this.lbChars.TabIndex = 1;
            this.lbChars.Text = "字词符号检查";
            // 
            // lpKnowledges
            // 
            this.lpKnowledges.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lpKnowledges.Location = new System.Drawing.Point(8, 225);
            this.lpKnowledges.Name = "lpKnowledges";
            this.lpKnowledges.Size = new System.Drawing.Size(532, 34);
            this.lpKnowledges.TabIndex = 3;
            // 
            // lpChars
            // 
            this.lpChars.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lpChars.Location = new System.Drawing.Point(9, 46);
            this.lpChars.Name = "lpChars";
            this.lpChars.Size = new System.Drawing.Size(532, 64);
            this.lpChars.TabIndex = 0;
            // 
            // pageOtherSettings
            // 
            this.pageOtherSettings.Controls.Add(this.gpStrictness);
            this.pageOtherSettings.Controls.Add(this.gbDup);
            this.pageOtherSettings.Location = new System.Drawing.Point(4, 29);
            this.pageOtherSettings.Name = "pageOtherSettings";
            this.pageOtherSettings.Padding = new System.Windows.Forms.Padding(3);
            this.pageOtherSettings.Size = new System.Drawing.Size(558, 362);
            this.pageOtherSettings.TabIndex = 8;
            this.pageOtherSettings.Text = "审校专项设置";
            this.pageOtherSettings.UseVisualStyleBackColor = true;
            // 
            // gpStrictness
            // 
            this.gpStrictness.Controls.Add(this.rbtStrictness_H);
            this.gpStrictness.Controls.Add(this.rbtStrictness_M);
            this.gpStrictness.Controls.Add(this.rbtStrictness_L);
            this.gpStrictness.Location = new System.Drawing.Point(8, 80);
            this.gpStrictness.Name = "gpStrictness";
            this.gpStrictness.Size = new System.Drawing.Size(262, 55);
            this.gpStrictness.TabIndex = 12;
            this.gpStrictness.TabStop = false;
            this.gpStrictness.Text = "敏感词检查严格程度";
            // 
            // rbtStrictness_H
            // 
            this.rbtStrictness_H.AutoSize = true;
            this.rbtStrictness_H.Location = new System.Drawing.Point(206, 24);
            this.rbtStrictness_H.Name = "rbtStrictness_H";
            this.rbtStrictness_H.Size = new System.Drawing.Size(47, 16);
            this.rbtStrictness_H.TabIndex = 8;
            this.rbtStrictness_H.Text = "严格";
            this.rbtStrictness_H.UseVisualStyleBackColor = true;
            // 
            // rbtStrictness_M
            // 
            this.rbtStrictness_M.AutoSize = true;
            this.rbtStrictness_M.Location = new System.Drawing.Point(117, 24);
            this.rbtStrictness_M.Name = "rbtStrictness_M";
            this.rbtStrictness_M.Size = new System.Drawing.Size(47, 16);
            this.rbtStrictness_M.TabIndex = 6;
            this.rbtStrictness_M.Text = "一般";
            this.rbtStrictness_M.UseVisualStyleBackColor = true;
            // 
            // rbtStrictness_L
            // 
            this.rbtStrictness_L.AutoSize = true;
            this.rbtStrictness_L.Checked = true;
            this.rbtStrictness_L.Location = new System.Drawing.Point(22, 24);
            this.rbtStrictness_L.Name = "rbtStrictness_L";
            this.rbtStrictness_L.Size = new System.Drawing.Size(47, 16);
            this.rbtStrictness_L.TabIndex = 0;
            this.rbtStrictness_L.TabStop = true;
            this.rbtStrictness_L.Text = "宽松";
            this.rbtStrictness_L.UseVisualStyleBackColor = true;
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
            this.gbDup.TabIndex = 11;
            this.gbDup.TabStop = false;
            this.gbDup.Text = "查重设置";
            // 
            // dupLabel
            // 
            this.dupLabel.AutoSize = true;
            this.dupLabel.Location = new System.Drawing.Point(26, 49);
            this.dupLabel.Name = "dupLabel";
            this.dupLabel.Size = new System.Drawing.Size(0, 12);
            this.dupLabel.TabIndex = 4;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(426, 24);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(101, 16);
            this.radioButton4.TabIndex = 3;
            this.radioButton4.Text = "字符数≥100个";
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(294, 24);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(95, 16);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.Text = "字符数≥50个";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new System.Drawing.Point(162, 24);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(95, 16);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "字符数≥30个";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(30, 24);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(95, 16);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "字符数≥15个";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // pageReviewServer
            // 
            this.pageReviewServer.Controls.Add(this.groupBox1);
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btModifySave);
            this.groupBox1.Controls.Add(this.tbSaveUrl);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(5, 123);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Size = new System.Drawing.Size(547, 50);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "审校结果保存路径";
            // 
            // btModifySave
            // 
            this.btModifySave.Location = new System.Drawing.Point(457, 15);
            this.btModifySave.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btModifySave.Name = "btModifySave";
            this.btModifySave.Size = new System.Drawing.Size(76, 25);
            this.btModifySave.TabIndex = 2;
            this.btModifySave.Text = "修改路径";
            this.btModifySave.UseVisualStyleBackColor = true;
            this.btModifySave.Click += new System.EventHandler(this.btModifySave_Click);
            // 
            // tbSaveUrl
            // 
            this.tbSaveUrl.Enabled = false;
            this.tbSaveUrl.Location = new System.Drawing.Point(95, 18);
            this.tbSaveUrl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tbSaveUrl.Name = "tbSaveUrl";
            this.tbSaveUrl.ReadOnly = true;
            this.tbSaveUrl.Size = new System.Drawing.Size(338, 21);
            this.tbSaveUrl.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "保存地址：";
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.butReviewBakFile);
            this.groupBox17.Controls.Add(this.tbPdfExePath);
            this.groupBox17.Controls.Add(this.label16);
            this.groupBox17.Location = new System.Drawing.Point(5, 229);
            this.groupBox17.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox17.Size = new System.Drawing.Size(547, 50);
            this.groupBox17.TabIndex = 8;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "PDF阅读器路径设置";
            // 
            // butReviewBakFile
            // 
            this.butReviewBakFile.Location = new System.Drawing.Point(457, 15);
            this.butReviewBakFile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.butReviewBakFile.Name = "butReviewBakFile";
            this.butReviewBakFile.Size = new System.Drawing.Size(76, 25);
            this.butReviewBakFile.TabIndex = 2;
            this.butReviewBakFile.Text = "修改路径";
            this.butReviewBakFile.UseVisualStyleBackColor = true;
            this.butReviewBakFile.Click += new System.EventHandler(this.ButReviewBakFile_Click);
            // 
            // tbPdfExePath
            // 
            this.tbPdfExePath.Location = new System.Drawing.Point(95, 18);
            this.tbPdfExePath.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tbPdfExePath.Name = "tbPdfExePath";
            this.tbPdfExePath.Size = new System.Drawing.Size(338, 21);
            this.tbPdfExePath.TabIndex = 1;
            this.tbPdfExePath.TextChanged += new System.EventHandler(this.tbPdfExePath_TextChanged);
            this.tbPdfExePath.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbPdfExePath_MouseDown);
            this.tbPdfExePath.MouseEnter += new System.EventHandler(this.tbPdfExePath_MouseEnter);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(13, 22);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(77, 12);
            this.label16.TabIndex = 0;
            this.label16.Text = "阅读器路径：";
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.cbReviewAuto);
            this.groupBox14.Location = new System.Drawing.Point(6, 181);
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
            this.groupBox15.Controls.Add(this.lbCharLimit);
            this.groupBox15.Controls.Add(this.lbIndate);
            this.groupBox15.Controls.Add(this.btReviewLogout);
            this.groupBox15.Controls.Add(this.lbReviewName);
            this.groupBox15.Controls.Add(this.lbReviewId);
            this.groupBox15.Location = new System.Drawing.Point(5, 8);
            this.groupBox15.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox15.Size = new System.Drawing.Size(547, 104);
            this.groupBox15.TabIndex = 6;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "当前登录用户信息";
            // 
            // lbCharLimit
            // 
            this.lbCharLimit.AutoSize = true;
            this.lbCharLimit.Location = new System.Drawing.Point(21, 83);
            this.lbCharLimit.Name = "lbCharLimit";
            this.lbCharLimit.Size = new System.Drawing.Size(125, 12);
            this.lbCharLimit.TabIndex = 4;
            this.lbCharLimit.Text = "今日剩余审校项次数：";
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
            this.btReviewLogout.Click += new System.EventHandler(this.BtReviewLogout_Click);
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
            this.gbProofPanel.Location = new System.Drawing.Point(5, 289);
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
            this.label11.Text = "样例：gateway.proofread.example";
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
            this.tabSetup.ResumeLayout(false);
            this.pageReview.ResumeLayout(false);
            this.gbItems.ResumeLayout(false);
            this.gbChars.ResumeLayout(false);
            this.politicPanel.ResumeLayout(false);
            this.politicPanel.PerformLayout();
            this.knowledgesPanel.ResumeLayout(false);
            this.knowledgesPanel.PerformLayout();
            this.charsPanel.ResumeLayout(false);
            this.charsPanel.PerformLayout();
            this.pageOtherSettings.ResumeLayout(false);
            this.gpStrictness.ResumeLayout(false);
            this.gpStrictness.PerformLayout();
            this.gbDup.ResumeLayout(false);
            this.gbDup.PerformLayout();
            this.pageReviewServer.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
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
        private System.Windows.Forms.TabControl tabSetup;
        private System.Windows.Forms.TabPage pageReview;
        private System.Windows.Forms.GroupBox gbChars;
        private System.Windows.Forms.CheckBox cbChars;
        private System.Windows.Forms.FlowLayoutPanel lpChars;
        private System.Windows.Forms.TabPage pageReviewServer;
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.Button butReviewBakFile;
        private System.Windows.Forms.TextBox tbPdfExePath;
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
        private System.Windows.Forms.Label lbChars;
        private System.Windows.Forms.Label lbKnowledges;
        private System.Windows.Forms.CheckBox cbKnowledges;
        private System.Windows.Forms.FlowLayoutPanel lpKnowledges;
        private System.Windows.Forms.Panel knowledgesPanel;
        private System.Windows.Forms.Panel charsPanel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btModifySave;
        private System.Windows.Forms.TextBox tbSaveUrl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbCharLimit;
        private System.Windows.Forms.TabPage pageOtherSettings;
        private System.Windows.Forms.GroupBox gbDup;
        private System.Windows.Forms.Label dupLabel;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.GroupBox gpStrictness;
        private System.Windows.Forms.RadioButton rbtStrictness_H;
        private System.Windows.Forms.RadioButton rbtStrictness_M;
        private System.Windows.Forms.RadioButton rbtStrictness_L;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel politicPanel;
        private System.Windows.Forms.CheckBox cbPolitic;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.FlowLayoutPanel lpPolitic;
    }
}
