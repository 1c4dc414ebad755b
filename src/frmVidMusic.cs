/*
 * Leaves the choice in public fields for a caller to read. Cancelled starts true, so closing by
 * any route other than OK leaves it set and both choices false.
 */
using System;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>Asks which indexes to rebuild: video, music or both.</summary>
    public partial class frmVidMusic : Form
    {
        public bool Cancelled = true;
        public bool ProcessVideo = false;
        public bool ProcessMusic = false;

        public frmVidMusic()
        {
            InitializeComponent();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            ProcessVideo = cbVideo.Checked;
            ProcessMusic = cbMusic.Checked;
            Cancelled = false;
            Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Cancelled = true;
            Close();
        }
    }
}
