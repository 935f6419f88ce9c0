using System.Drawing;

namespace BrabeDex.Plugin.Core
{
  partial class PermissionForm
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
    private void InitializeComponent()
    {
            this.MsgLabel = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btChar = new System.Windows.Forms.Button();
            this.lbText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // MsgLabel
            // 
            this.MsgLabel.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MsgLabel.Location = new System.Drawing.Point(59, 8);
            this.MsgLabel.Name = "MsgLabel";
            this.MsgLabel.Size = new System.Drawing.Size(358, 128);
            this.MsgLabel.TabIndex = 0;
            this.MsgLabel.Text = "您的账号专业版审校使用权已过期，只能使用word文件的字词符号检查，若要使用其他审校项请您重新购买。\r\n联系电话：010-55501234\r\n联系人：张老师\r\n邮箱：service@contact.example\r\n或扫描下方微" +
    "信二维码添加服务人员进行咨询。";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::BrabeDex.Plugin.Core.Properties.Resources.u18;
            this.pictureBox3.Location = new System.Drawing.Point(215, 142);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(26, 23);
            this.pictureBox3.TabIndex = 3;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::BrabeDex.Plugin.Core.Properties.Resources.二维码;
            this.pictureBox2.Location = new System.Drawing.Point(88, 177);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(250, 275);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::BrabeDex.Plugin.Core.Properties.Resources.info;
            this.pictureBox1.Location = new System.Drawing.Point(17, 14);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(33, 34);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // btChar
            // 
            this.btChar.BackColor = System.Drawing.SystemColors.Control;
            this.btChar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btChar.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(85)))), ((int)(((byte)(17)))));
            this.btChar.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(85)))), ((int)(((byte)(17)))));
            this.btChar.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.btChar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btChar.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btChar.Location = new System.Drawing.Point(245, 139);
            this.btChar.Name = "btChar";
            this.btChar.Size = new System.Drawing.Size(102, 28);
            this.btChar.TabIndex = 4;
            this.btChar.Text = "字词符号检查";
            this.btChar.UseVisualStyleBackColor = false;
            this.btChar.Click += new System.EventHandler(this.btChar_Click);
            // 
            // lbText
            // 
            this.lbText.AutoSize = true;
            this.lbText.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(85)))), ((int)(((byte)(17)))));
            this.lbText.Location = new System.Drawing.Point(85, 147);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(127, 14);
            this.lbText.TabIndex = 5;
            this.lbText.Text = "点击开始免费体验";
            // 
            // PermissionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(422, 464);
            this.Controls.Add(this.lbText);
            this.Controls.Add(this.btChar);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.MsgLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PermissionForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "星河审校";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    public bool clickChar = false;
    private System.Windows.Forms.Label MsgLabel;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.PictureBox pictureBox2;
    private System.Windows.Forms.PictureBox pictureBox3;
    private System.Windows.Forms.Button btChar;
    private System.Windows.Forms.Label lbText;
  }
}
