/*
 * Shows six stored parameters in text boxes when the form loads and writes all six back when Save
 * is clicked. Cancel closes without writing, so any edits made since loading are dropped.
 */
using System;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>
    /// Edits the markers and patterns that the Top 250 list uses to read the chart page. An empty
    /// value keeps the built-in one.
    /// </summary>
    public partial class frmTop250Params : Form
    {
        public frmTop250Params()
        {
            InitializeComponent();
        }

        private void frmTop250Params_Load(object sender, EventArgs e)
        {
            tbRankStart.Text = NMJCommon.GetParam("RankStart", "");
            tbRankRegex.Text = NMJCommon.GetParam("RankRegex", "");
            tbTTIDStart.Text = NMJCommon.GetParam("TTIDStart", "");
            tbTTIDTitleRegex.Text = NMJCommon.GetParam("TTIDTitleRegex", "");
            tbYearStart.Text = NMJCommon.GetParam("YearStart", "");
            tbYearRegex.Text = NMJCommon.GetParam("YearRegex", "");
        }

        private void btSave_Click(object sender, EventArgs e)
        {
            // Every box is passed to UpdateParam whether or not it changed, so a box left or made
            // empty is written as empty rather than skipped.
            NMJCommon.UpdateParam("RankStart", tbRankStart.Text);
            NMJCommon.UpdateParam("RankRegex", tbRankRegex.Text);
            NMJCommon.UpdateParam("TTIDStart", tbTTIDStart.Text);
            NMJCommon.UpdateParam("TTIDTitleRegex", tbTTIDTitleRegex.Text);
            NMJCommon.UpdateParam("YearStart", tbYearStart.Text);
            NMJCommon.UpdateParam("YearRegex", tbYearRegex.Text);
            // Close runs only after all six writes, so the form stays open if one of them throws.
            Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
