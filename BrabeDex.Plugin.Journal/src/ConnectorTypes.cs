/*
 * A modal WinForms dialog lets the user pick one of five connector styles and exposes the choice
 * through the public join field. OK maps the checked radio button to a JoinSymbol value. While
 * join is still Non, it shows a warning and stays open; otherwise it sets isClose and closes.
 * Cancel closes through DialogResult. Callers read isClose and then join once the dialog returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrabeDex.BusinessLogic;
using Microsoft.Office.Interop.Word;
using BrabeDex.Common;
namespace BrabeDex.Plugin.Journal
{
    public class ConnectorTypes : Form  
    {
        /// <summary>
        /// Set only by btOk_Click, so it stays false after Cancel or after the window is closed any
        /// other way.
        /// </summary>
        public bool isClose;
        /// <summary>
        /// Starts as Non, the value btOk_Click treats as no choice made; after a successful OK it
        /// holds the picked style.
        /// </summary>
        public JoinSymbol join = JoinSymbol.Non;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbTypes;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.RadioButton rbWholeKreakLine;
        private System.Windows.Forms.RadioButton rbTwoLongLine;
        private System.Windows.Forms.RadioButton rbShortLine;
        private System.Windows.Forms.RadioButton rbOneLongLine;
        private System.Windows.Forms.RadioButton rbHalfKreakLine;
        public ConnectorTypes()
        {
            InitializeComponent();
        }
        private void btOk_Click(object sender, EventArgs e)
        {
            if (this.rbOneLongLine.Checked)
            {
                join = JoinSymbol.OneLongLine;
            }
            if (this.rbTwoLongLine.Checked)
            {
                join =JoinSymbol.TwoLongLine;
            }
            if (this.rbHalfKreakLine.Checked)
            {
                join = JoinSymbol.HalfKreakLine;
            }
            if (this.rbWholeKreakLine.Checked)
            {
                join = JoinSymbol.WholeKreakLine;
            }
            if (this.rbShortLine.Checked)
            {
                join = JoinSymbol.ShortLine;
            }

            // All five radio buttons share gbTypes, so at most one branch above assigns. With none
            // checked, join keeps its earlier value.
            if (join == JoinSymbol.Non)
            {
                MessageBoxEx.Show("请先选择处理方式。", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                return;
            }

            // isClose is the OK signal, not DialogResult: Close on a dialog shown with ShowDialog
            // reports Cancel when no result was set. Callers must check isClose.
            isClose = true;
            this.Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // On a form shown with ShowDialog, setting DialogResult closes it and leaves isClose
            // false.
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Placing all five radio buttons in gbTypes makes them one exclusive group. None starts
        /// checked, so pressing OK without a pick triggers the warning.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbTypes = new System.Windows.Forms.GroupBox();
            this.rbHalfKreakLine = new System.Windows.Forms.RadioButton();
            this.rbWholeKreakLine = new System.Windows.Forms.RadioButton();
            this.rbTwoLongLine = new System.Windows.Forms.RadioButton();
            this.rbShortLine = new System.Windows.Forms.RadioButton();
            this.rbOneLongLine = new System.Windows.Forms.RadioButton();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.gbTypes.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbTypes
            // 
            this.gbTypes.Controls.Add(this.rbHalfKreakLine);
            this.gbTypes.Controls.Add(this.rbWholeKreakLine);
            this.gbTypes.Controls.Add(this.rbTwoLongLine);
            this.gbTypes.Controls.Add(this.rbShortLine);
            this.gbTypes.Controls.Add(this.rbOneLongLine);
            this.gbTypes.Location = new System.Drawing.Point(12, 12);
            this.gbTypes.Name = "gbTypes";
            this.gbTypes.Size = new System.Drawing.Size(349, 126);
            this.gbTypes.TabIndex = 0;
            this.gbTypes.TabStop = false;
            this.gbTypes.Text = "处理方式";
            // 
            // rbHalfKreakLine
            // 
            this.rbHalfKreakLine.AutoSize = true;
            this.rbHalfKreakLine.Location = new System.Drawing.Point(33, 61);
            this.rbHalfKreakLine.Name = "rbHalfKreakLine";
            this.rbHalfKreakLine.Size = new System.Drawing.Size(125, 16);
            this.rbHalfKreakLine.TabIndex = 4;
            this.rbHalfKreakLine.Text = "半字符波浪线“~”";
            this.rbHalfKreakLine.UseVisualStyleBackColor = true;
            // 
            // rbWholeKreakLine
            // 
            this.rbWholeKreakLine.AutoSize = true;
            this.rbWholeKreakLine.Location = new System.Drawing.Point(199, 61);
            this.rbWholeKreakLine.Name = "rbWholeKreakLine";
            this.rbWholeKreakLine.Size = new System.Drawing.Size(131, 16);
            this.rbWholeKreakLine.TabIndex = 3;
            this.rbWholeKreakLine.Text = "全字符波浪线“～”";
            this.rbWholeKreakLine.UseVisualStyleBackColor = true;
            // 
            // rbTwoLongLine
            // 
            this.rbTwoLongLine.AutoSize = true;
            this.rbTwoLongLine.Location = new System.Drawing.Point(199, 20);
            this.rbTwoLongLine.Name = "rbTwoLongLine";
            this.rbTwoLongLine.Size = new System.Drawing.Size(131, 16);
            this.rbTwoLongLine.TabIndex = 2;
            this.rbTwoLongLine.Text = "两字长横线“——”";
            this.rbTwoLongLine.UseVisualStyleBackColor = true;
            // 
            // rbShortLine
            // 
            this.rbShortLine.AutoSize = true;
            this.rbShortLine.Location = new System.Drawing.Point(33, 94);
            this.rbShortLine.Name = "rbShortLine";
            this.rbShortLine.Size = new System.Drawing.Size(89, 16);
            this.rbShortLine.TabIndex = 1;
            this.rbShortLine.Text = "短横线“-”";
            this.rbShortLine.UseVisualStyleBackColor = true;
            // 
            // rbOneLongLine
            // 
            this.rbOneLongLine.AutoSize = true;
            this.rbOneLongLine.Location = new System.Drawing.Point(33, 20);
            this.rbOneLongLine.Name = "rbOneLongLine";
            this.rbOneLongLine.Size = new System.Drawing.Size(119, 16);
            this.rbOneLongLine.TabIndex = 0;
            this.rbOneLongLine.Text = "一字长横线“—”";
            this.rbOneLongLine.UseVisualStyleBackColor = true;
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(59, 158);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 0;
            this.btOK.Text = "确认";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(227, 158);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "取消";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // ConnectorTypes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(373, 193);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.gbTypes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectorTypes";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "连接符处理";
            this.gbTypes.ResumeLayout(false);
            this.gbTypes.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
