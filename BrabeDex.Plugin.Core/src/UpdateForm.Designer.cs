namespace BrabeDex.Plugin.Core
{
    partial class UpdateForm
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
            this.serverLable = new System.Windows.Forms.Label();
            this.UpdateVersion = new System.Windows.Forms.Label();
            this.UpdateBt = new System.Windows.Forms.Button();
            this.ignoreBt = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.locallabel = new System.Windows.Forms.Label();
            this.cancelBt = new System.Windows.Forms.Button();
            this.progressLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // serverLable
            // 
            this.serverLable.AutoSize = true;
            this.serverLable.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.serverLable.Location = new System.Drawing.Point(19, 91);
            this.serverLable.Name = "serverLable";
            this.serverLable.Size = new System.Drawing.Size(120, 13);
            this.serverLable.TabIndex = 0;
            this.serverLable.Text = "服务器版本：1.2.1";
            // 
            // UpdateVersion
            // 
            this.UpdateVersion.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.UpdateVersion.Location = new System.Drawing.Point(19, 117);
            this.UpdateVersion.Name = "UpdateVersion";
            this.UpdateVersion.Size = new System.Drawing.Size(337, 51);
            this.UpdateVersion.TabIndex = 4;
            this.UpdateVersion.Text = "本次主要更新：修改bug。\r\n111\r\n222";
            // 
            // UpdateBt
            // 
            this.UpdateBt.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.UpdateBt.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.UpdateBt.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.UpdateBt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.UpdateBt.Location = new System.Drawing.Point(121, 176);
            this.UpdateBt.Name = "UpdateBt";
            this.UpdateBt.Size = new System.Drawing.Size(108, 31);
            this.UpdateBt.TabIndex = 6;
            this.UpdateBt.Text = "更新并重启文档";
            this.UpdateBt.Click += new System.EventHandler(this.UpdateBt_Click);
            // 
            // ignoreBt
            // 
            this.ignoreBt.Location = new System.Drawing.Point(292, 56);
            this.ignoreBt.Name = "ignoreBt";
            this.ignoreBt.Size = new System.Drawing.Size(65, 31);
            this.ignoreBt.TabIndex = 7;
            this.ignoreBt.Text = "忽略";
            this.ignoreBt.Visible = false;
            this.ignoreBt.Click += new System.EventHandler(this.ignoreBt_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = global::BrabeDex.Plugin.Core.Properties.Resources.proof_update_png;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(370, 50);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // locallabel
            // 
            this.locallabel.AutoSize = true;
            this.locallabel.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.locallabel.Location = new System.Drawing.Point(19, 66);
            this.locallabel.Name = "locallabel";
            this.locallabel.Size = new System.Drawing.Size(107, 13);
            this.locallabel.TabIndex = 0;
            this.locallabel.Text = "本地版本：1.0.1";
            // 
            // cancelBt
            // 
            this.cancelBt.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.cancelBt.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.cancelBt.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.cancelBt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelBt.Location = new System.Drawing.Point(248, 176);
            this.cancelBt.Name = "cancelBt";
            this.cancelBt.Size = new System.Drawing.Size(108, 31);
            this.cancelBt.TabIndex = 7;
            this.cancelBt.Text = "取消更新";
            this.cancelBt.Click += new System.EventHandler(this.cancelBt_Click);
            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.Location = new System.Drawing.Point(17, 185);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(71, 12);
            this.progressLabel.TabIndex = 8;
            this.progressLabel.Text = "下载：12.1%";
            this.progressLabel.Visible = false;
            // 
            // UpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(369, 218);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.cancelBt);
            this.Controls.Add(this.ignoreBt);
            this.Controls.Add(this.UpdateBt);
            this.Controls.Add(this.UpdateVersion);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.locallabel);
            this.Controls.Add(this.serverLable);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Word星河审校";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UpdateForm_FormClosing);
            this.Load += new System.EventHandler(this.UpdateForm_Load);
            this.Shown += new System.EventHandler(this.UpdateForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label serverLable;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label UpdateVersion;
        private System.Windows.Forms.Button UpdateBt;
        private System.Windows.Forms.Button ignoreBt;
        private System.Windows.Forms.Label locallabel;
        private System.Windows.Forms.Button cancelBt;
        private System.Windows.Forms.Label progressLabel;
    }
}
