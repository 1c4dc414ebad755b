using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>
    /// Lists the shares (SCAN_DIRS folders) that this database is scanned from and adds further
    /// shares to it. Set sDBPath before showing. A new share gets no media kinds; they are ticked
    /// in the paths grid, which reloads from the database when this dialog closes.
    /// </summary>
    public partial class frmMultishare : Form
    {
        public string sDBPath;

        public frmMultishare()
        {
            InitializeComponent();
        }

        private void frmMultishare_Shown(object sender, EventArgs e)
        {
            DisplayShares();
        }

        private void DisplayShares()
        {
            lbShares.Items.Clear();
            DataTable dtPaths = NMJCommon.GetTable("SELECT DIRECTORY FROM SCAN_DIRS ORDER BY ID", sDBPath);
            foreach (DataRow dr in dtPaths.Rows)
            {
                lbShares.Items.Add(dr["DIRECTORY"].ToString());
            }
        }

        private void btAdd_Click(object sender, EventArgs e)
        {
            string sShare = tbShare.Text.Trim();
            if (sShare == "")
            {
                MessageBox.Show("Enter the player path of the share to add.", "No Share Entered", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The player's folders end with '/', as the stored ones do.
            if (!sShare.EndsWith("/"))
            {
                sShare += "/";
            }
            if (lbShares.Items.Contains(sShare))
            {
                MessageBox.Show("This share is already in the database.", "Share Exists", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            NMJCommon.ExecuteSQL("INSERT INTO SCAN_DIRS (DIRECTORY, CATEGORY) VALUES (@DIRECTORY, 0)", sDBPath, new SQLiteParameter("@DIRECTORY", sShare));
            tbShare.Text = "";
            DisplayShares();
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }
    }
}
