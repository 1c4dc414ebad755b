using System;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>Asks which sections get NFO files written and whether existing ones are overwritten.</summary>
    public partial class frmNFOChoose : Form
    {
        public bool Movies = false;
        public bool TV = false;
        public bool Overwrite = false;

        public frmNFOChoose()
        {
            InitializeComponent();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            Movies = cbMovies.Checked;
            TV = cbTV.Checked;
            Overwrite = cbOverwrite.Checked;
            Close();
        }
    }
}
