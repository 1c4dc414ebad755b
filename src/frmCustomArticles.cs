using System;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>
    /// Edits the user's own leading articles (one per line), kept in the CustomArticles setting
    /// that ProcessArticle reads beside the built-in ones.
    /// </summary>
    public partial class frmCustomArticles : Form
    {
        public frmCustomArticles()
        {
            InitializeComponent();
        }

        private void frmCustomArticles_Load(object sender, EventArgs e)
        {
            tbArticles.Text = NMJCommon.GetParam("CustomArticles", "").Replace(",", Environment.NewLine);
        }

        private void btSave_Click(object sender, EventArgs e)
        {
            string sArticles = "";
            foreach (string sLine in tbArticles.Lines)
            {
                if (sLine.Trim() != "")
                    sArticles += (sArticles == "" ? "" : ",") + sLine.Trim().Replace(",", "");
            }
            NMJCommon.UpdateParam("CustomArticles", sArticles);
            Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
