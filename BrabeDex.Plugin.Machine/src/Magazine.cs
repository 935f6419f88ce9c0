/*
 * A modal dialog lets the user pick one magazine from a list of MagazineMap entries. On confirm it
 * stores the chosen entry's id, which the caller reads through GetMagazineId. The combo box holds
 * a placeholder at index 0, followed by the entries' labels. A selected label is matched back to
 * its entry by label. Cancelling or closing leaves the id at its empty default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrabeDex.Common;

namespace BrabeDex.Plugin.Machine
{
    public class Magazine : Form
    {
        public string _magazineId = string.Empty;
        private List<MagazineMap> _maps;
        private IContainer components;
        private Label lbSave;
        private ComboBox cbxMagazine;
        private Button btOk;
        private Button btCancel;

        public Magazine(List<MagazineMap> maps)
        {
            this.InitializeComponent();

            foreach (var map in maps)
            {
                // Entries whose id and label are both empty are skipped.
                if (!string.IsNullOrEmpty(map.id) || !string.IsNullOrEmpty(map.label))
                {
                    this.cbxMagazine.Items.Add(map.label);
                }
            }

            _maps = maps;
            // Index 0 is the placeholder added in InitializeComponent, so the dialog opens with no
            // real choice made.
            cbxMagazine.SelectedIndex = 0;
        }

        private void Magazine_FormClosed(object sender, FormClosedEventArgs e)
        {
            Close();
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // Choosing the placeholder shows a prompt and keeps the dialog open.
            if (cbxMagazine.SelectedIndex == 0)
            {
                MessageBoxEx.Show("请选择提交的刊物。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
               return;
            }
            
            string selectedMagazine = cbxMagazine.SelectedItem.ToString();
            // Find returns the first entry with a matching label, so duplicate labels resolve to
            // the first entry's id.
            MagazineMap tmpMagazine = _maps.Find(m => m.label.Equals(selectedMagazine));
            this._magazineId = tmpMagazine.id;
            Close();
        }

        public string GetMagazineId()
        {
            // This is empty unless OK confirmed a real selection.
            return _magazineId;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbSave = new Label();
            this.cbxMagazine = new ComboBox();
            this.btOk = new Button();
            this.btCancel = new Button();
            this.SuspendLayout();
            // lbSave
            this.lbSave.AutoSize = true;
            this.lbSave.Enabled = false;
            this.lbSave.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lbSave.ImageAlign = ContentAlignment.MiddleLeft;
            this.lbSave.Location = new Point(24, 37);
            this.lbSave.Name = "lbSave";
            this.lbSave.Size = new Size(119, 14);
            this.lbSave.TabIndex = 0;
            this.lbSave.Text = "请选择提交刊物：";
            this.lbSave.TextAlign = ContentAlignment.MiddleCenter;
            // cbxMagazine
            this.cbxMagazine.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxMagazine.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.cbxMagazine.FormattingEnabled = true;
            this.cbxMagazine.Items.AddRange(new object[] { "请选择" });
            this.cbxMagazine.Location = new Point(149, 32);
            this.cbxMagazine.Name = "cbxMagazine";
            this.cbxMagazine.Size = new Size(219, 24);
            this.cbxMagazine.TabIndex = 4;
            // btOk
            this.btOk.Location = new Point(286, 88);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(82, 31);
            this.btOk.TabIndex = 5;
            this.btOk.Text = "确认";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new EventHandler(this.btOk_Click);
            // btCancel
            this.btCancel.Location = new Point(178, 88);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(82, 31);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "取消";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            // Magazine
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(391, 137);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.cbxMagazine);
            this.Controls.Add(this.lbSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Magazine";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "稿件审校";
            this.FormClosed += new FormClosedEventHandler(this.Magazine_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
