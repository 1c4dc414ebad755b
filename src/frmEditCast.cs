/*
 * Lets the user view and change which people are linked to one show as directors or cast, writing
 * straight to the database at sDBPath. On Shown, the form loads every show-person link into
 * dtPeople, fills the name picker from it, then filters the same table down to sShowID to fill the
 * director and cast lists. Each add or remove button writes one row change for SHOWS_PERSONS and
 * mirrors it in the matching list box. The caller sets sShowID and sDBPath before showing the form
 * and reads blUpdated afterwards.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace NMJToolbox2
{
    public partial class frmEditCast : Form
    {
        /// <summary>
        /// Set after any insert or delete is issued, so the caller can tell that the show's people
        /// changed.
        /// </summary>
        public bool blUpdated = false;
        /// <summary>
        /// Holds every SHOWS_PERSONS row joined to its person. PopulateFullPeopleList fills it and
        /// PopulateTitleCast reuses it, so PopulateTitleCast must run second.
        /// </summary>
        private DataTable dtPeople;
        public string sShowID = "";
        public string sDBPath = "";

        public frmEditCast()
        {
            InitializeComponent();
        }

        private void PopulateFullPeopleList()
        {
            string sLastGenre = "";
            // Only people linked to at least one show appear, one row per link, sorted by name so
            // that repeats of a name sit next to each other.
            string sSQL = "SELECT SHOWS_PERSONS.*, VIDEO_PERSONS.* from SHOWS_PERSONS ";
            sSQL += "INNER JOIN VIDEO_PERSONS ON SHOWS_PERSONS.PERSONS_ID = VIDEO_PERSONS.ID ";
            sSQL += "ORDER BY VIDEO_PERSONS.NAME";
            dtPeople = NMJCommon.GetTable(sSQL, sDBPath);
            // When the query returns no rows, the combo keeps its current items rather than being
            // cleared.
            if (dtPeople.Rows.Count > 0)
            {
                cboCastList.Items.Clear();
                foreach (DataRow dr in dtPeople.Rows)
                {
                    // sLastGenre holds the previous row's name, so sorted rows A, A, B add only A
                    // and B to the combo.
                    if (dr["NAME"].ToString() != sLastGenre)
                    {
                        cboCastList.Items.Add(NMJCommon.MakeUnsafe(dr["NAME"].ToString()));
                        sLastGenre = dr["NAME"].ToString();
                    }
                }
            }
        }

        private void PopulateTitleCast()
        {
            // Filters the cached table instead of querying again. If no row matches the show, both
            // list boxes keep their current contents.
            DataRow[] drGenres = dtPeople.Select("SHOWS_ID='" + this.sShowID + "'");
            if (drGenres.Length > 0)
            {
                lbTitleCast.Items.Clear();
                lbTitleDirectors.Items.Clear();
                foreach (DataRow dr in drGenres)
                {
                    // Any other PERSON_TYPE value, including an empty one, is shown as cast.
                    if (dr["PERSON_TYPE"].ToString() == "DIRECTOR")
                    {
                        lbTitleDirectors.Items.Add(NMJCommon.MakeUnsafe(dr["NAME"].ToString()));
                    }
                    else
                    {
                        lbTitleCast.Items.Add(NMJCommon.MakeUnsafe(dr["NAME"].ToString()));
                    }
                }
            }
        }

        private void frmEditCast_Shown(object sender, EventArgs e)
        {
            // Both values must be set before the form is shown. Setting DialogResult to Cancel
            // closes a form opened with ShowDialog.
            if (this.sDBPath != "")
            {
                if (this.sShowID != "")
                {
                    PopulateFullPeopleList();
                    PopulateTitleCast();
                    ResizeForm();
                }
                else
                {
                    MessageBox.Show("Invalid SHOWS_ID supplied, edit aborted", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.DialogResult = DialogResult.Cancel;
                }
            }
            else
            {
                MessageBox.Show("Invalid database path supplied, edit aborted", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void btExit_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void btAddDirector_Click(object sender, EventArgs e)
        {
            AddPerson("DIRECTOR");
            // The combo text is appended to the list box whether or not AddPerson found a matching
            // ID.
            this.lbTitleDirectors.Items.Add(this.cboCastList.Text);
        }

        private void btAddCast_Click(object sender, EventArgs e)
        {
            AddPerson("CAST");
            this.lbTitleCast.Items.Add(this.cboCastList.Text);
        }

        private void AddPerson(string sType)
        {
            string sSQL = "";
            string sPersonID = "";
            // Resolves the typed or picked name to a person ID. An empty result means no match, so
            // nothing is inserted.
            sPersonID = NMJCommon.GetCastID(this.cboCastList.Text, this.sDBPath);
            if (sPersonID != "")
            {
                // sType is stored as PERSON_TYPE, which PopulateTitleCast reads back to split
                // directors from cast.
                sSQL = "INSERT INTO SHOWS_PERSONS (PERSONS_ID, SHOWS_ID, PERSON_TYPE) VALUES ('" + sPersonID + "', '" + this.sShowID + "','" + sType + "')";
                NMJCommon.ExecuteSQL(sSQL, this.sDBPath);
                this.blUpdated = true;
            }
            else
            {
                MessageBox.Show("An Error occurred adding the new cast member record.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        private void btRemoveDirector_Click(object sender, EventArgs e)
        {
            if (this.lbTitleDirectors.SelectedIndex != -1)
            {
                // Fewer than two entries means the selection is the last one, so this button never
                // removes the only director.
                if (this.lbTitleDirectors.Items.Count < 2)
                {
                    MessageBox.Show("You cannot remove the only director.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // The person ID is looked up again from the displayed name. The list item is
                    // removed only after DeleteCast returns.
                    NMJCommon.DeleteCast(this.sShowID, NMJCommon.GetCastID(this.lbTitleDirectors.SelectedItem.ToString(), this.sDBPath), "DIRECTOR", this.sDBPath);
                    this.lbTitleDirectors.Items.RemoveAt(this.lbTitleDirectors.SelectedIndex);
                    this.blUpdated = true;
                }
            }
            else
            {
                MessageBox.Show("You must select a director entry to remove.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btRemoveCast_Click(object sender, EventArgs e)
        {
            if (this.lbTitleCast.SelectedIndex != -1)
            {
                // Applies the same last-entry rule to the cast list.
                if (this.lbTitleCast.Items.Count < 2)
                {
                    MessageBox.Show("You cannot remove the only cast member.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    NMJCommon.DeleteCast(this.sShowID, NMJCommon.GetCastID(this.lbTitleCast.SelectedItem.ToString(), this.sDBPath), "CAST", this.sDBPath);
                    this.lbTitleCast.Items.RemoveAt(this.lbTitleCast.SelectedIndex);
                    this.blUpdated = true;
                }
            }
            else
            {
                MessageBox.Show("You must select a cast entry to remove.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void frmEditCast_Resize(object sender, EventArgs e)
        {
            ResizeForm();
        }

        private void ResizeForm()
        {
            // Example: Width 753 leaves 600. That gives 252 for groupBox1 and 348 for each of
            // groupBox2 and groupBox3, with Convert.ToInt16 rounding each product to a whole
            // number.
            this.groupBox1.Width = Convert.ToInt16((this.Width - 153) * .42);
            this.groupBox2.Width = Convert.ToInt16((this.Width - 153) * .58);
            this.groupBox3.Width = Convert.ToInt16((this.Width - 153) * .58);
            // With groupBox1 at 252, both add buttons sit at 270 and the two right-hand boxes
            // start at 377.
            this.btAddDirector.Left = this.groupBox1.Width + 18;
            this.btAddCast.Left = this.groupBox1.Width + 18;
            this.groupBox2.Left = this.btAddDirector.Left + 107;
            this.groupBox3.Left = this.btAddDirector.Left + 107;
            this.cboCastList.Height = this.groupBox1.Height - 20;
            // Example: Height 492 gives two boxes 200 high, and groupBox3 is placed at top 218,
            // below groupBox2.
            this.groupBox2.Height = Convert.ToInt16((this.Height - 92) / 2);
            this.groupBox3.Height = Convert.ToInt16((this.Height - 92) / 2);
            this.groupBox3.Top = groupBox2.Height + 18;
            this.cboCastList.Width = this.groupBox1.Width - 12;
        }
    }
}
