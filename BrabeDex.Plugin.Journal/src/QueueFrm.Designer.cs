namespace BrabeDex.Plugin.Journal
{
    partial class QueueFrm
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BtNext = new System.Windows.Forms.Button();
            this.BtPrev = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // BtNext
            // 
            this.BtNext.AutoSize = true;
            this.BtNext.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.next;
            this.BtNext.Location = new System.Drawing.Point(287, 5);
            this.BtNext.Name = "BtNext";
            this.BtNext.Size = new System.Drawing.Size(103, 23);
            this.BtNext.TabIndex = 1;
            this.BtNext.Text = "字词符号检查";
            this.BtNext.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolTip1.SetToolTip(this.BtNext, "点击快速切换到对应勘误表。");
            this.BtNext.UseVisualStyleBackColor = true;
            this.BtNext.Click += new System.EventHandler(this.BtNext_Click);
            // 
            // BtPrev
            // 
            this.BtPrev.AutoSize = true;
            this.BtPrev.Image = global::BrabeDex.Plugin.Journal.Properties.Resources.pre;
            this.BtPrev.Location = new System.Drawing.Point(62, 5);
            this.BtPrev.Name = "BtPrev";
            this.BtPrev.Size = new System.Drawing.Size(103, 23);
            this.BtPrev.TabIndex = 0;
            this.BtPrev.Text = "字词符号检查";
            this.BtPrev.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.BtPrev, "点击快速切换到对应勘误表。");
            this.BtPrev.UseVisualStyleBackColor = true;
            this.BtPrev.Click += new System.EventHandler(this.BtPrev_Click);
            // 
            // QueueFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.Controls.Add(this.BtNext);
            this.Controls.Add(this.BtPrev);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "QueueFrm";
            this.Size = new System.Drawing.Size(445, 35);
            this.Load += new System.EventHandler(this.QueueFrm_Load);
            this.SizeChanged += new System.EventHandler(this.QueueFrm_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button BtPrev;
        private System.Windows.Forms.Button BtNext;
        private System.Windows.Forms.ToolTip toolTip1;


    }
}
