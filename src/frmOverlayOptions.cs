using System;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>
    /// Edits the overlay settings that the image code reads: whether overlays are drawn on new
    /// images (with the resolution badge), which further badges are added, and the corner of each.
    /// </summary>
    public partial class frmOverlayOptions : Form
    {
        public frmOverlayOptions()
        {
            InitializeComponent();
        }

        private void frmOverlayOptions_Load(object sender, EventArgs e)
        {
            cbOverlaysOn.Checked = NMJCommon.GetParam("OverlaysOn", "") == "True";
            cbOverlayAudioOn.Checked = NMJCommon.GetParam("OverlayAudioOn", "") == "True";
            cbOverlayCodecOn.Checked = NMJCommon.GetParam("OverlayCodecOn", "") == "True";
            cbOverlayRatingOn.Checked = NMJCommon.GetParam("OverlayRatingOn", "") == "True";
            cboOverlayPosition.SelectedIndex = PositionIndex("OverlayPosition", 0);
            cboOverlayAudioPos.SelectedIndex = PositionIndex("OverlayAudioPos", 2);
            cboOverlayCodecPos.SelectedIndex = PositionIndex("OverlayCodecPos", 3);
            cboOverlayRatingPos.SelectedIndex = PositionIndex("OverlayRatingPos", 1);
        }

        // The stored position is the index of the corner in the list (0 top left to 3 bottom
        // right); a missing or unknown value gives the default.
        private int PositionIndex(string Param, int Default)
        {
            int i = Default;
            if (!int.TryParse(NMJCommon.GetParam(Param, ""), out i) || i < 0 || i > 3)
                i = Default;
            return i;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            NMJCommon.UpdateParam("OverlaysOn", cbOverlaysOn.Checked.ToString());
            NMJCommon.UpdateParam("OverlayAudioOn", cbOverlayAudioOn.Checked.ToString());
            NMJCommon.UpdateParam("OverlayCodecOn", cbOverlayCodecOn.Checked.ToString());
            NMJCommon.UpdateParam("OverlayRatingOn", cbOverlayRatingOn.Checked.ToString());
            NMJCommon.UpdateParam("OverlayPosition", cboOverlayPosition.SelectedIndex.ToString());
            NMJCommon.UpdateParam("OverlayAudioPos", cboOverlayAudioPos.SelectedIndex.ToString());
            NMJCommon.UpdateParam("OverlayCodecPos", cboOverlayCodecPos.SelectedIndex.ToString());
            NMJCommon.UpdateParam("OverlayRatingPos", cboOverlayRatingPos.SelectedIndex.ToString());
            Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
