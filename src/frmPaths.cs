/*
 * Edits the scan directories stored in the SCAN_DIRS table of the database at sDBPath, so sDBPath
 * must be set before the form is shown. When the form is shown it fills the grid and takes a
 * snapshot of the directory values. Local folder mappings and the two combo box choices are saved
 * as parameters as soon as they change. Removed rows and category checkboxes are written to the
 * database only when button1 is clicked, which then calls PathsChanged and ends the dialog with
 * OK.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using System.Data;

namespace NMJToolbox2
{
    public partial class frmPaths : Form
    {
        /// <summary>
        /// Database path handed to every query and to the multishare dialog.
        /// </summary>
        public string sDBPath;
        /// <summary>
        /// Holds the selected index of cboMediaDBLocation as text, which is "-1" when nothing is
        /// selected.
        /// </summary>
        public string sMediaDB;
        public string sMediaPath;
        /// <summary>
        /// Rebuilt by SetRemovedPaths on OK and left public so the caller can read it after the
        /// dialog ends.
        /// </summary>
        public ArrayList alRemovedPaths = new ArrayList();

        /// <summary>
        /// DIRECTORY values as they were when the form was shown; SetRemovedPaths compares the grid
        /// against this list.
        /// </summary>
        private ArrayList alOriginalPaths = new ArrayList();

        public frmPaths()
        {
            InitializeComponent();
        }

        private void frmPaths_Shown(object sender, EventArgs e)
        {
            DisplayPaths();

            // Runs after DisplayPaths and queries the table again; if DisplayPaths found no rows,
            // the dialog is already ending with Cancel.
            SetOriginalPaths();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SetRemovedPaths();
            if (alRemovedPaths != null && alRemovedPaths.Count > 0)
            {
                ArrayList aSQL = new ArrayList();

                foreach (string sRemovePath in alRemovedPaths)
                {
                    // Rows are deleted by their DIRECTORY text, with single quotes doubled so the
                    // value stays inside the SQL literal.
                    aSQL.Add("DELETE FROM SCAN_DIRS WHERE DIRECTORY='" + sRemovePath.Replace("'", "''") + "'");
                }
                if (aSQL != null && aSQL.Count > 0)
                {
                    NMJCommon.ExecuteSQL(aSQL, sDBPath);
                }
            }

             ArrayList aUpdatePaths = new ArrayList();

            foreach (DataGridViewRow dgRow in dgPaths.Rows)
            {
                // Category is a bitmask of Movie 1, TV 2, HomeVideo 4, Audio 8, Photo 16 and
                // Playlist 32; for example, Movie plus Audio gives 9. The bool casts expect every
                // checkbox cell to hold a bool, which DisplayPaths sets for each row.
                int iIndex = 0;

                if ((bool)dgRow.Cells["colMovie"].Value)
                    iIndex += 1;

                if ((bool)dgRow.Cells["colTV"].Value)
                    iIndex += 2;

                if ((bool)dgRow.Cells["colHomeVideo"].Value)
                    iIndex += 4;

                if ((bool)dgRow.Cells["colAudio"].Value)
                    iIndex += 8;

                if ((bool)dgRow.Cells["colPhoto"].Value)
                    iIndex += 16;

                if ((bool)dgRow.Cells["colPlaylist"].Value)
                    iIndex += 32;

                // Runs one UPDATE per remaining grid row, keyed on Path_ID; rows removed from the
                // grid were already deleted above.
                NMJCommon.ExecuteSQL("UPDATE SCAN_DIRS SET CATEGORY='" + iIndex.ToString() + "' WHERE ID='" + dgRow.Cells["Path_ID"].Value.ToString().Replace("'", "''") + "'", sDBPath);
            }

            NMJCommon.PathsChanged();
            // Ending the dialog rather than closing it leaves the form object alive, so its public
            // fields stay readable (hiding a modal form does not end it under Mono).
            this.DialogResult = DialogResult.OK;
        }

        private void dgPaths_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Reads the row from CurrentCell rather than from the event args. It fires after an
            // edit in any column, and then saves the row's mapping whenever WINDOWS_PATH has a
            // value.
            if (dgPaths.Rows[dgPaths.CurrentCell.RowIndex].Cells["WINDOWS_PATH"].Value != null)
            {
                UpdatePathParam(dgPaths.Rows[dgPaths.CurrentCell.RowIndex].Cells["PCH_PATH"].Value.ToString(), dgPaths.Rows[dgPaths.CurrentCell.RowIndex].Cells["WINDOWS_PATH"].Value.ToString());
            }
        }

        /// <summary>
        /// The mapping is stored as a parameter keyed by the PCH path. It is saved only if the
        /// folder exists on this machine; otherwise a warning is shown and the typed text stays in
        /// the grid unsaved.
        /// </summary>
        private void UpdatePathParam(string PCHPath, string WindowsPath)
        {
            if (WindowsPath != null)
            {
                if (System.IO.Directory.Exists(WindowsPath))
                {
                    NMJCommon.UpdateParam(PCHPath, WindowsPath);
                }
                else
                {
                    MessageBox.Show("The path entered does not appear to be valid - setting will not be saved.", "Path Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void cboMediaDBLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A missing selection is stored as an empty string, which DisplayPaths treats as
            // nothing to restore. When DisplayPaths sets SelectedIndex, this handler runs and
            // writes the same value back.
            if (cboMediaDBLocation.SelectedIndex > -1)
            {
                NMJCommon.UpdateParam("MediaDBLocation", cboMediaDBLocation.SelectedIndex.ToString());
            }
            else
            {
                NMJCommon.UpdateParam("MediaDBLocation", "");
            }
            sMediaDB = cboMediaDBLocation.SelectedIndex.ToString();
        }

        private void cboMediaLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same rules as the database location combo, applied to the MediaLocation parameter.
            if (cboMediaLocation.SelectedIndex > -1)
            {
                NMJCommon.UpdateParam("MediaLocation", cboMediaLocation.SelectedIndex.ToString());
            }
            else
            {
                NMJCommon.UpdateParam("MediaLocation", "");
            }
            sMediaPath = cboMediaLocation.SelectedIndex.ToString();
        }

        private void btMultiShare_Click(object sender, EventArgs e)
        {
            frmMultishare mshare = new frmMultishare();
            mshare.StartPosition = FormStartPosition.CenterParent;
            mshare.sDBPath = sDBPath;
            mshare.ShowDialog();
            mshare.Close();

            // Reloads the grid from the database, but alOriginalPaths is not refreshed, so paths
            // added in the multishare dialog are never counted as removed on OK.
            DisplayPaths();
        }

        private void DisplayPaths()
        {
            DataTable dtPaths = NMJCommon.GetTable("Select * FROM SCAN_DIRS", sDBPath);

            // Clearing first keeps a reload from duplicating rows.
            dgPaths.Rows.Clear();
            if (dtPaths.Rows.Count > 0)
            {
                string sParam = "";
                DataGridViewRow dgRow = new DataGridViewRow();
                int RowIndex;

                foreach (DataRow dr in dtPaths.Rows)
                {
                    RowIndex = dgPaths.Rows.Add();

                    dgPaths.Rows[RowIndex].Cells["Path_ID"].Value = dr["ID"].ToString();

                    dgPaths.Rows[RowIndex].Cells["PCH_PATH"].Value = dr["DIRECTORY"].ToString();

                    // An empty DIRECTORY gets an empty mapping without a parameter lookup.
                    if (dr["DIRECTORY"].ToString() != "")
                    {
                        sParam = NMJCommon.GetParam(dr["DIRECTORY"].ToString(), "");
                    }
                    else
                    {
                        sParam = "";
                    }
                    dgPaths.Rows[RowIndex].Cells["WINDOWS_PATH"].Value = sParam;

                    dgPaths.Rows[RowIndex].Cells["BROWSE"].Value = "...";

                    // CATEGORY is parsed as an Int16 once per column. Each checkbox comes from
                    // ValidScanDirType, called with the same bit value that button1_Click adds
                    // back.
                    dgPaths.Rows[RowIndex].Cells["colMovie"].Value = NMJCommon.ValidScanDirType(1, Convert.ToInt16(dr["CATEGORY"].ToString()));
                    dgPaths.Rows[RowIndex].Cells["colTV"].Value = NMJCommon.ValidScanDirType(2, Convert.ToInt16(dr["CATEGORY"].ToString()));
                    dgPaths.Rows[RowIndex].Cells["colHomeVideo"].Value = NMJCommon.ValidScanDirType(4, Convert.ToInt16(dr["CATEGORY"].ToString()));
                    dgPaths.Rows[RowIndex].Cells["colAudio"].Value = NMJCommon.ValidScanDirType(8, Convert.ToInt16(dr["CATEGORY"].ToString()));
                    dgPaths.Rows[RowIndex].Cells["colPhoto"].Value = NMJCommon.ValidScanDirType(16, Convert.ToInt16(dr["CATEGORY"].ToString()));
                    dgPaths.Rows[RowIndex].Cells["colPlaylist"].Value = NMJCommon.ValidScanDirType(32, Convert.ToInt16(dr["CATEGORY"].ToString()));
                }

                // The combo selections are restored only when the table has rows; an empty
                // parameter leaves the combo unchanged.
                string sSelIndex = NMJCommon.GetParam("MediaDBLocation", "");
                if (sSelIndex != "")
                {
                    cboMediaDBLocation.SelectedIndex = Convert.ToInt32(sSelIndex);
                }

                sSelIndex = "";
                sSelIndex = NMJCommon.GetParam("MediaLocation", "");
                if (sSelIndex != "")
                {
                    cboMediaLocation.SelectedIndex = Convert.ToInt32(sSelIndex);
                }         
            }
            else
            {
                MessageBox.Show("No scan paths found in database.", "No Paths Found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // With no scan paths there is nothing to edit, so the dialog ends itself.
                this.DialogResult = DialogResult.Cancel;
            }
        }  

        private void btRemovePath_Click(object sender, EventArgs e)
        {
            // Requires more than one row, so the grid always keeps at least one path. The row is
            // removed only from the grid; the database delete waits for button1.
            if (dgPaths.SelectedCells != null && dgPaths.Rows.Count > 1)
            {
                DialogResult dr = MessageBox.Show("Removing this path will delete ALL media entries linked to it from the DB.\n\nAre you sure you wish to continue?", "Remove all Media entries?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (dr == DialogResult.Yes)
                {
                    // Removes the row holding the current cell, whichever cells are selected.
                    dgPaths.Rows.RemoveAt(dgPaths.CurrentRow.Index);
                }
            }
            else
            {
                // The else branch is reached with one row or none; with none, the user is asked to
                // select a path.
                if (dgPaths.Rows.Count == 1)
                {
                    MessageBox.Show("You must have at least one path in your database.", "Path Not Removed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("You need to select a path in the list to remove.", "Select A Path First", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }    

        private void SetOriginalPaths()
        {
            alOriginalPaths.Clear();
            DataTable dtPaths = NMJCommon.GetTable("Select * FROM SCAN_DIRS", sDBPath);

            if (dtPaths.Rows.Count > 0)
            {
                foreach (DataRow dr in dtPaths.Rows)
                {
                    alOriginalPaths.Add(dr["DIRECTORY"].ToString());
                }
            }
        }

        private void SetRemovedPaths()
        {
            alRemovedPaths.Clear();
            bool IsFound;

            // For each non-empty original directory, every grid PCH_PATH cell is checked with an
            // exact string match, and directories with no match are recorded. For example,
            // originals A and B with only A left in the grid give [B]. Empty originals are
            // skipped, so they are never deleted.
            foreach (string sOrigPath in alOriginalPaths)
            {
                if (sOrigPath != "")
                {
                    IsFound = false;
                    foreach (DataGridViewRow dgRow in dgPaths.Rows)
                    {
                        // Column 1 is PCH_PATH in the designer's column order.
                        if (dgRow.Cells[1].Value.ToString() != "")
                        {
                            if (sOrigPath == dgRow.Cells[1].Value.ToString())
                            {
                                IsFound = true;
                            }
                        }
                    }
                    if (!IsFound)
                    {
                        alRemovedPaths.Add(sOrigPath);
                    }
                }
            }
        }

        private void dgPaths_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on the BROWSE column react, and RowIndex -1 excludes the header row.
            if (e.RowIndex >= 0 && e.ColumnIndex == dgPaths.Columns["BROWSE"].Index)
            {
                // Cleared so the folder dialog does not start from the previous row's folder.
                folderBrowserDialog1.SelectedPath = "";
                DialogResult result = folderBrowserDialog1.ShowDialog();
                if (result != DialogResult.Cancel)
                {
                    if (folderBrowserDialog1.SelectedPath != "")
                    {
                        // Columns 2 and 1 are WINDOWS_PATH and PCH_PATH by position. Setting the
                        // value in code does not raise CellEndEdit, so the parameter is saved
                        // directly below.
                        dgPaths[2, e.RowIndex].Value = folderBrowserDialog1.SelectedPath;
                        UpdatePathParam(dgPaths[1, e.RowIndex].Value.ToString(), folderBrowserDialog1.SelectedPath);
                    }
                }
            }
        }

    }
}
