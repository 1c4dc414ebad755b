/*
 * Asks for a playlist name: OK copies the text box into PlaylistName and sets DialogResult to OK.
 * Cancel only hides the form without setting DialogResult, so PlaylistName keeps its prior value.
 * Escape and Enter route to these same two handlers.
 */
using System.ComponentModel;

using System.Windows.Forms;

namespace NMJToolbox2
{
  public class frmPlaylistName : Form
  {
    /// <summary>
    /// Stays an empty string unless OK was pressed.
    /// </summary>
    public string PlaylistName = "";
    private IContainer components;
    private GroupBox groupBox1;
    private Label label1;
    private TextBox tbName;
    private Button btOK;
    private Button btCancel;

    public frmPlaylistName()
    {
      InitializeComponent();
    }

    private void btOK_Click(object sender, System.EventArgs e)
    {
      PlaylistName = tbName.Text;
      this.DialogResult = DialogResult.OK;
    }

    private void btCancel_Click(object sender, System.EventArgs e)
    {
      this.Hide();
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      try
      {
        // Key code 27 (Escape) cancels and 13 (Enter) confirms; the base processing still runs
        // after either, and handler exceptions are shown in a message box.
        if (msg.WParam.ToInt32() == 27)
        {
          btCancel_Click(this, System.EventArgs.Empty);
        }
        else if (msg.WParam.ToInt32() == 13)
        {
          btOK_Click(this, System.EventArgs.Empty);
        }
        else
        {
          // If we didn't handle the key, let the default key processing take action
          return base.ProcessCmdKey(ref msg, keyData);
        }
      }
      catch (System.Exception ex)
      {
        System.Windows.Forms.MessageBox.Show("Key Overridden Events Error:" + ex.Message);
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPlaylistName));
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.label1 = new System.Windows.Forms.Label();
      this.tbName = new System.Windows.Forms.TextBox();
      this.btOK = new System.Windows.Forms.Button();
      this.btCancel = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.tbName);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // tbName
      // 
      resources.ApplyResources(this.tbName, "tbName");
      this.tbName.Name = "tbName";
      // 
      // btOK
      // 
      resources.ApplyResources(this.btOK, "btOK");
      this.btOK.Name = "btOK";
      this.btOK.UseVisualStyleBackColor = true;
      this.btOK.Click += new System.EventHandler(this.btOK_Click);
      // 
      // btCancel
      // 
      resources.ApplyResources(this.btCancel, "btCancel");
      this.btCancel.Name = "btCancel";
      this.btCancel.UseVisualStyleBackColor = true;
      this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
      // 
      // frmPlaylistName
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btCancel);
      this.Controls.Add(this.btOK);
      this.Controls.Add(this.groupBox1);
      this.Name = "frmPlaylistName";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

    }
  }
}
