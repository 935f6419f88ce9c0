namespace BrabeDex.Plugin.Journal
{
    partial class BackupSetting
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        //备份文件属性设置窗口
        private void InitializeComponent()
        {
            this.DocPath = new System.Windows.Forms.TextBox();
            this.SetPath = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.bt_OK = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.isBackUp_checkBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // DocPath
            // 
            this.DocPath.Location = new System.Drawing.Point(95, 36);
            this.DocPath.Name = "DocPath";
            this.DocPath.Size = new System.Drawing.Size(271, 21);
            this.DocPath.TabIndex = 1;
            this.DocPath.TextChanged += new System.EventHandler(this.DocPath_TextChanged);
            // 
            // SetPath
            // 
            this.SetPath.Location = new System.Drawing.Point(375, 35);
            this.SetPath.Name = "SetPath";
            this.SetPath.Size = new System.Drawing.Size(38, 23);
            this.SetPath.TabIndex = 2;
            this.SetPath.Text = "浏览";
            this.SetPath.UseVisualStyleBackColor = true;
            this.SetPath.Click += new System.EventHandler(this.SetPath_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "备份文件路径";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // bt_OK
            // 
            this.bt_OK.Location = new System.Drawing.Point(238, 85);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(75, 23);
            this.bt_OK.TabIndex = 4;
            this.bt_OK.Text = "确定";
            this.bt_OK.UseVisualStyleBackColor = true;
            this.bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.Location = new System.Drawing.Point(320, 85);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_Cancel.TabIndex = 5;
            this.bt_Cancel.Text = "取消";
            this.bt_Cancel.UseVisualStyleBackColor = true;
            this.bt_Cancel.Click += new System.EventHandler(this.bt_Cancel_Click);
            // 
            // isBackUp_checkBox
            // 
            this.isBackUp_checkBox.AutoSize = true;
            this.isBackUp_checkBox.Location = new System.Drawing.Point(19, 88);
            this.isBackUp_checkBox.Name = "isBackUp_checkBox";
            this.isBackUp_checkBox.Size = new System.Drawing.Size(120, 16);
            this.isBackUp_checkBox.TabIndex = 6;
            this.isBackUp_checkBox.Text = "进行文档备份提醒";
            this.isBackUp_checkBox.UseVisualStyleBackColor = true;
            // 
            // BackupSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(422, 119);
            this.Controls.Add(this.isBackUp_checkBox);
            this.Controls.Add(this.bt_Cancel);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SetPath);
            this.Controls.Add(this.DocPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackupSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置备份文件保存路径";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.BackupSetting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TextBox DocPath;
        private System.Windows.Forms.Button SetPath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bt_OK;
        private System.Windows.Forms.Button bt_Cancel;
        private System.Windows.Forms.CheckBox isBackUp_checkBox;
    }
}
