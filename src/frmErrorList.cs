using System;
using System.Collections;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>
    /// Shows a list of lines (errors, scan results, help text). Callers set alErrors, and
    /// optionally sGroupBoxLabel for the caption above the list, before ShowDialog.
    /// </summary>
    public partial class frmErrorList : Form
    {
        public ArrayList alErrors = new ArrayList();
        public string sGroupBoxLabel = "";

        public frmErrorList()
        {
            InitializeComponent();
        }

        private void frmErrorList_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(sGroupBoxLabel))
            {
                groupBox1.Text = sGroupBoxLabel;
            }
            lbErrors.Items.Clear();
            if (alErrors != null)
            {
                foreach (object oLine in alErrors)
                {
                    lbErrors.Items.Add(oLine == null ? "" : oLine.ToString());
                }
            }
        }

        /// <summary>Shows the window modally; called from background work, it comes up on the main window's thread.</summary>
        public new DialogResult ShowDialog()
        {
            return NMJCommon.OnMainThread(base.ShowDialog);
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
