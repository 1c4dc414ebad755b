/*
 * Lists the subtitle rows of one video from VIDEO_SUBTITLES and lets the user change the language
 * and type of the selected row or delete it. Loading calls PopulateSubtitles, selecting a row
 * copies its values into the text boxes, and Update or Delete writes through NMJCommon and then
 * reloads the list. The caller sets DBPath and VideoID before showing the form and reads
 * SubsUpdated after it closes.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>Edits the language and type of a video's subtitle records, or removes them.</summary>
    public partial class frmEditSubtitles : Form
    {
        public string DBPath = "";
        public string VideoID = "";
        /// <summary>
        /// Set after any write, so the caller can tell whether the stored subtitles changed.
        /// </summary>
        public bool SubsUpdated = false;

        public frmEditSubtitles()
        {
            InitializeComponent();
        }

        private void frmEditSubtitles_Load(object sender, EventArgs e)
        {
            PopulateSubtitles();
        }

        private void PopulateSubtitles()
        {
            lvSubs.Items.Clear();
            DataTable dtSubs = NMJCommon.GetTable("SELECT ID, FILE_NAME, LANGUAGE, TYPE FROM VIDEO_SUBTITLES WHERE VIDEOS_ID=@id", DBPath, new SQLiteParameter("@id", VideoID));
            foreach (DataRow dr in dtSubs.Rows)
            {
                ListViewItem lvi = new ListViewItem(dr["FILE_NAME"].ToString());
                // The item's Name keeps the row's ID, which Update and Delete use as the key.
                lvi.Name = dr["ID"].ToString();
                lvi.SubItems.Add(dr["LANGUAGE"].ToString());
                lvi.SubItems.Add(dr["TYPE"].ToString());
                lvSubs.Items.Add(lvi);
            }
            // After the reload nothing is selected, so the boxes are emptied to match.
            tbLanguage.Text = "";
            tbType.Text = "";
        }

        private void lvSubs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires when a row is deselected; the boxes then keep their last text.
            if (lvSubs.SelectedItems.Count > 0)
            {
                tbLanguage.Text = lvSubs.SelectedItems[0].SubItems[1].Text;
                tbType.Text = lvSubs.SelectedItems[0].SubItems[2].Text;
            }
        }

        private void btUpdate_Click(object sender, EventArgs e)
        {
            if (lvSubs.SelectedItems.Count == 0)
            {
                MessageBox.Show(strings.NoEntrySelected, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Empty boxes are saved as empty strings.
            NMJCommon.ExecuteSQL("UPDATE VIDEO_SUBTITLES SET LANGUAGE=@lang, TYPE=@type WHERE ID=@id", DBPath,
                new SQLiteParameter("@lang", tbLanguage.Text.Trim()), new SQLiteParameter("@type", tbType.Text.Trim()),
                new SQLiteParameter("@id", lvSubs.SelectedItems[0].Name));
            SubsUpdated = true;
            PopulateSubtitles();
        }

        private void btDelete_Click(object sender, EventArgs e)
        {
            if (lvSubs.SelectedItems.Count == 0)
            {
                MessageBox.Show(strings.NoEntryToDelete, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            NMJCommon.ExecuteSQL("DELETE FROM VIDEO_SUBTITLES WHERE ID=@id", DBPath, new SQLiteParameter("@id", lvSubs.SelectedItems[0].Name));
            SubsUpdated = true;
            PopulateSubtitles();
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
