using System;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>
    /// Progress dialog shown while a background job runs. The job's ProgressChanged handler sets
    /// ProgressValue and ProgressString ("heading|detail|percent") and reads blCancelled back; the
    /// RunWorkerCompleted handler closes the form.
    /// </summary>
    public partial class frmProgress : Form
    {
        public bool blCancelled = false;

        public frmProgress()
        {
            InitializeComponent();
            btCancel.Visible = false;
        }

        /// <summary>
        /// Shows or hides the cancel button. Callers set it before ShowDialog.
        /// </summary>
        public bool ShowCancel
        {
            get { return btCancel.Visible; }
            set { btCancel.Visible = value; }
        }

        /// <summary>
        /// The bar position. Values outside 0 to 100 are clamped, as some jobs report 1000 when
        /// done.
        /// </summary>
        public int ProgressValue
        {
            get { return progressBar1.Value; }
            set { progressBar1.Value = Math.Max(0, Math.Min(100, value)); }
        }

        /// <summary>
        /// "heading|detail|percent". An empty heading keeps the previous one; a percent that is
        /// missing, not a number or negative (jobs send -1) leaves the bar as ProgressValue set
        /// it. The percent may carry decimals.
        /// </summary>
        public string ProgressString
        {
            set
            {
                string[] sParts = (value ?? "").Split('|');
                if (sParts[0] != "")
                {
                    lbHeading.Text = sParts[0];
                }
                lbDetail.Text = sParts.Length > 1 ? sParts[1] : "";
                double dPercent;
                if (sParts.Length > 2 && double.TryParse(sParts[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dPercent) && dPercent >= 0)
                {
                    ProgressValue = (int)Math.Min(100, dPercent);
                }
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // The job sees the flag at its next progress report and stops; the form stays open
            // until the job's completed handler closes it.
            blCancelled = true;
            btCancel.Enabled = false;
            lbDetail.Text = "Cancelling...";
        }
    }
}
