/*
 * Shows a notice with one button that closes the form; the constructor can replace the default
 * label text.
 */
using System;
using System.Windows.Forms;

namespace BrabeDex.Plugin.Core
{
  public partial class JournalPermissionForm : Form
  {
    public JournalPermissionForm(string msg = "", bool charBtnVisible = false)
    {
      InitializeComponent();

      // A null or empty msg keeps the designer's default text.
      if (!string.IsNullOrEmpty(msg))
      {
        this.JournalMsgLabel.Text = msg;
      }
    }

    private void button1_Click(object sender, EventArgs e)
    {
      this.Close();
    }
  }
}
