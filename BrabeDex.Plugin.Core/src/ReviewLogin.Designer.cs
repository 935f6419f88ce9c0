namespace BrabeDex.Plugin.Core
{
    partial class ReviewLogin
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReviewLogin));
            this.UserName = new System.Windows.Forms.TextBox();
            this.Password = new System.Windows.Forms.TextBox();
            this.OkBtn = new System.Windows.Forms.Button();
            this.labelRemark = new System.Windows.Forms.Label();
            this.cbUser = new System.Windows.Forms.CheckBox();
            this.lbUser = new System.Windows.Forms.Label();
            this.lbPassWord = new System.Windows.Forms.Label();
            this.Code = new System.Windows.Forms.TextBox();
            this.CodeBtn = new System.Windows.Forms.Button();
            this.RegisterBtn = new System.Windows.Forms.Label();
            this.forget = new System.Windows.Forms.LinkLabel();
            this.hostName = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbHost = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // UserName
            // 
            this.UserName.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.UserName.ForeColor = System.Drawing.Color.LightGray;
            this.UserName.Location = new System.Drawing.Point(39, 114);
            this.UserName.Name = "UserName";
            this.UserName.Size = new System.Drawing.Size(275, 26);
            this.UserName.TabIndex = 1;
            this.UserName.Text = "请输入手机号";
            this.UserName.Click += new System.EventHandler(this.UserName_Click);
            this.UserName.TextChanged += new System.EventHandler(this.UserName_TextChanged);
            // 
            // Password
            // 
            this.Password.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Password.ForeColor = System.Drawing.Color.LightGray;
            this.Password.Location = new System.Drawing.Point(39, 160);
            this.Password.Name = "Password";
            this.Password.Size = new System.Drawing.Size(275, 26);
            this.Password.TabIndex = 4;
            this.Password.Text = "请输入登录密码";
            this.Password.Click += new System.EventHandler(this.Password_Click);
            this.Password.TextChanged += new System.EventHandler(this.Password_TextChanged);
            // 
            // OkBtn
            // 
            this.OkBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(85)))), ((int)(((byte)(31)))));
            this.OkBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.OkBtn.FlatAppearance.BorderColor = System.Drawing.Color.OrangeRed;
            this.OkBtn.FlatAppearance.BorderSize = 0;
            this.OkBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OkBtn.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.OkBtn.ForeColor = System.Drawing.Color.White;
            this.OkBtn.Location = new System.Drawing.Point(98, 262);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(160, 35);
            this.OkBtn.TabIndex = 6;
            this.OkBtn.Text = "登    录";
            this.OkBtn.UseVisualStyleBackColor = false;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // labelRemark
            // 
            this.labelRemark.AutoSize = true;
            this.labelRemark.BackColor = System.Drawing.Color.Transparent;
            this.labelRemark.Font = new System.Drawing.Font("宋体", 9F);
            this.labelRemark.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelRemark.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelRemark.Location = new System.Drawing.Point(39, 241);
            this.labelRemark.Name = "labelRemark";
            this.labelRemark.Size = new System.Drawing.Size(149, 12);
            this.labelRemark.TabIndex = 9;
            this.labelRemark.Text = "请使用平台账号登录客户端";
            // 
            // cbUser
            // 
            this.cbUser.Checked = true;
            this.cbUser.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUser.Location = new System.Drawing.Point(341, 317);
            this.cbUser.Name = "cbUser";
            this.cbUser.Size = new System.Drawing.Size(75, 16);
            this.cbUser.TabIndex = 11;
            this.cbUser.Text = "记住用户名和密码";
            this.cbUser.UseVisualStyleBackColor = true;
            this.cbUser.Visible = false;
            // 
            // lbUser
            // 
            this.lbUser.AutoSize = true;
            this.lbUser.BackColor = System.Drawing.Color.Transparent;
            this.lbUser.Font = new System.Drawing.Font("宋体", 9F);
            this.lbUser.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbUser.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbUser.Location = new System.Drawing.Point(43, 144);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new System.Drawing.Size(77, 12);
            this.lbUser.TabIndex = 12;
            this.lbUser.Text = "密码不能为空";
            // 
            // lbPassWord
            // 
            this.lbPassWord.AutoSize = true;
            this.lbPassWord.BackColor = System.Drawing.Color.Transparent;
            this.lbPassWord.Font = new System.Drawing.Font("宋体", 9F);
            this.lbPassWord.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbPassWord.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbPassWord.Location = new System.Drawing.Point(42, 189);
            this.lbPassWord.Name = "lbPassWord";
            this.lbPassWord.Size = new System.Drawing.Size(77, 12);
            this.lbPassWord.TabIndex = 13;
            this.lbPassWord.Text = "密码不能为空";
            // 
            // Code
            // 
            this.Code.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Code.ForeColor = System.Drawing.Color.LightGray;
            this.Code.Location = new System.Drawing.Point(39, 208);
            this.Code.Name = "Code";
            this.Code.Size = new System.Drawing.Size(174, 21);
            this.Code.TabIndex = 15;
            this.Code.Text = "请输入验证码";
            this.Code.Visible = false;
            this.Code.Click += new System.EventHandler(this.Code_Click);
            // 
            // CodeBtn
            // 
            this.CodeBtn.Location = new System.Drawing.Point(238, 203);
            this.CodeBtn.Name = "CodeBtn";
            this.CodeBtn.Size = new System.Drawing.Size(75, 30);
            this.CodeBtn.TabIndex = 16;
            this.CodeBtn.Text = "发送验证码";
            this.CodeBtn.UseVisualStyleBackColor = true;
            this.CodeBtn.Visible = false;
            this.CodeBtn.Click += new System.EventHandler(this.CodeBtn_Click);
            // 
            // RegisterBtn
            // 
            this.RegisterBtn.AutoSize = true;
            this.RegisterBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RegisterBtn.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.RegisterBtn.ForeColor = System.Drawing.Color.OrangeRed;
            this.RegisterBtn.Location = new System.Drawing.Point(150, 305);
            this.RegisterBtn.Name = "RegisterBtn";
            this.RegisterBtn.Size = new System.Drawing.Size(53, 12);
            this.RegisterBtn.TabIndex = 19;
            this.RegisterBtn.Text = "注册账号";
            this.RegisterBtn.Click += new System.EventHandler(this.RegisterBtn_Click);
            // 
            // forget
            // 
            this.forget.AutoSize = true;
            this.forget.Location = new System.Drawing.Point(249, 240);
            this.forget.Name = "forget";
            this.forget.Size = new System.Drawing.Size(65, 12);
            this.forget.TabIndex = 20;
            this.forget.TabStop = true;
            this.forget.Text = "忘记密码？";
            this.forget.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.forget_LinkClicked);
            // 
            // hostName
            // 
            this.hostName.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.hostName.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.hostName.ForeColor = System.Drawing.Color.LightGray;
            this.hostName.Location = new System.Drawing.Point(39, 68);
            this.hostName.Name = "hostName";
            this.hostName.Size = new System.Drawing.Size(275, 26);
            this.hostName.TabIndex = 1;
            this.hostName.Text = "请输入租户域名";
            this.toolTip1.SetToolTip(this.hostName, "例如：tenant.journal.example");
            this.hostName.Click += new System.EventHandler(this.hostName_Click);
            this.hostName.TextChanged += new System.EventHandler(this.hostName_TextChanged);
            this.hostName.Leave += new System.EventHandler(this.hostName_Leave);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = global::BrabeDex.Plugin.Core.Properties.Resources.proof_Login_panel;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(350, 52);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // lbHost
            // 
            this.lbHost.AutoSize = true;
            this.lbHost.BackColor = System.Drawing.Color.Transparent;
            this.lbHost.Font = new System.Drawing.Font("宋体", 9F);
            this.lbHost.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbHost.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbHost.Location = new System.Drawing.Point(42, 98);
            this.lbHost.Name = "lbHost";
            this.lbHost.Size = new System.Drawing.Size(77, 12);
            this.lbHost.TabIndex = 12;
            this.lbHost.Text = "密码不能为空";
            // 
            // ReviewLogin
            // 
            this.AcceptButton = this.OkBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(350, 332);
            this.Controls.Add(this.forget);
            this.Controls.Add(this.RegisterBtn);
            this.Controls.Add(this.CodeBtn);
            this.Controls.Add(this.Code);
            this.Controls.Add(this.lbPassWord);
            this.Controls.Add(this.lbHost);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.cbUser);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelRemark);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.Password);
            this.Controls.Add(this.hostName);
            this.Controls.Add(this.UserName);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReviewLogin";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "登录";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Login_FormClosing);
            this.Load += new System.EventHandler(this.Login_Load);
            this.Shown += new System.EventHandler(this.ReviewLogin_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public System.Windows.Forms.TextBox UserName;
        public System.Windows.Forms.TextBox Password;
        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.Label labelRemark;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox cbUser;
        private System.Windows.Forms.Label lbUser;
        private System.Windows.Forms.Label lbPassWord;
        private System.Windows.Forms.TextBox Code;
        private System.Windows.Forms.Button CodeBtn;
        private System.Windows.Forms.Label RegisterBtn;
        private System.Windows.Forms.LinkLabel forget;
        public System.Windows.Forms.TextBox hostName;
        private System.Windows.Forms.Label lbHost;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
