/*
 * Shows a permission notice; after it closes, clickChar tells the caller whether the user left
 * through the check button.
 */
using System;
using System.Windows.Forms;

namespace BrabeDex.Plugin.Core
{
  public partial class PermissionForm : Form
  {
    public PermissionForm(string msg = "", bool charBtnVisible = false)
    {
      InitializeComponent();

      if (!string.IsNullOrEmpty(msg))
      {
        this.MsgLabel.Text = msg;
      }

      // The hint label, its icon and the button are shown or hidden together.
      this.lbText.Visible = charBtnVisible;
      this.pictureBox3.Visible = charBtnVisible;
      this.btChar.Visible = charBtnVisible;
    }

    private void btChar_Click(object sender, EventArgs e)
    {
      // Set before Close so it is already true when the caller reads it.
      this.clickChar = true;
      this.Close();
    }
  }
}
