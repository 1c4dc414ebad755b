/*
 * Lets the user add one video genre to, or remove it from, many shows at once. Set sDBConnString
 * and then call SetUpForm: it fills both genre combo boxes from VIDEO_GENRES and loads the shows
 * grid, which can be filtered by genre. The add and remove handlers build one SQL statement per
 * selected grid row against SHOWS_GENRES and run them as a single batch through
 * NMJCommon.ExecuteSQL. When the form closes, every genre no longer linked to any show is deleted,
 * and the deletions are listed in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NMJToolbox2
{
    public class frmBulkGenres : Form
    {
        public DataTable dtGenres = new DataTable();

        /// <summary>
        /// Connection string passed to every NMJCommon call in this form; it must be set before
        /// SetUpForm, because ReadGenres queries with it.
        /// </summary>
        public string sDBConnString;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView dgGenre;
        private System.Data.SQLite.SQLiteConnection sqLiteConnection1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ComboBox cboGenreEdit;
        private System.Windows.Forms.ComboBox cboGenreFilter;
        private System.Windows.Forms.Button btAddGenre;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btRemoveGenre;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btExit;

        public frmBulkGenres()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ReadGenres sets the filter index, which raises SelectedIndexChanged and already rebuilds
        /// the grid; the explicit RefreshDataGrid then loads the grid once more.
        /// </summary>
        public void SetUpForm()
        {
            ReadGenres();
            RefreshDataGrid();
        }

        private void btRemoveGenre_Click(object sender, EventArgs e)
        {
            ArrayList arSQL = new ArrayList(); ;

            // only the selected rows are updated, at least one must be selected
            if (dgGenre.SelectedRows.Count > 0)
            {
                if (cboGenreEdit.Text != "")
                {
                    // The genre is looked up by the typed name, and cell 0 of each row holds
                    // shows.id, the first column of the grid query.
                    string sGenreID = NMJCommon.GetGenreID("video", cboGenreEdit.Text, sDBConnString);

                    // The bar counts queued statements, one per selected row, and is reset to 0
                    // before the batch runs, so it shows how far building has got, not execution.
                    progressBar1.Maximum = dgGenre.SelectedRows.Count;
                    progressBar1.Value = 0;

                    foreach (DataGridViewRow dr in dgGenre.SelectedRows)
                    {
                        arSQL.Add("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID='" + dr.Cells[0].Value.ToString() + "' AND GENRES_ID='" + sGenreID + "';");
                        progressBar1.Value++;
                    }

                    progressBar1.Value = 0;
                    if (arSQL.Count > 0)
                    {
                        // Unlike the add handler, this one does not call ReadGenres, so the grid
                        // is not reloaded after the delete.
                        NMJCommon.ExecuteSQL(arSQL, sDBConnString);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("The genre to remove can not be blank.", "Blank Genre", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("At least one row should be selected to remove genres.", "Blank Genre", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A link is queued for insert only when the existence query returns null, so no duplicate
        /// rows are written. For example, with 3 rows selected and one already linked, the bar
        /// still reaches 3 but only 2 INSERTs run.
        /// </summary>
        private void btAddGenre_Click(object sender, EventArgs e)
        {
            ArrayList arSQL = new ArrayList(); ;

            // only the selected rows are updated, at least one must be selected
            if (dgGenre.SelectedRows.Count > 0) 
            {
                if (cboGenreEdit.Text != "")
                {
                    progressBar1.Value = 0;
                    progressBar1.Maximum = dgGenre.SelectedRows.Count;
                    string sGenreID = NMJCommon.GetGenreID("video", cboGenreEdit.Text, sDBConnString);
                    object objReturn;

                    foreach (DataGridViewRow dr in dgGenre.SelectedRows)
                    {
                        objReturn = NMJCommon.GetDBObject("select * from SHOWS_GENRES where SHOWS_ID = '" + dr.Cells[0].Value.ToString() + "' and GENRES_ID = '" + sGenreID + "';", sDBConnString);
                        if (objReturn == null)
                        {
                            arSQL.Add("INSERT INTO SHOWS_GENRES (SHOWS_ID, GENRES_ID) VALUES ('" + dr.Cells[0].Value.ToString() + "', '" + sGenreID + "')");
                        }
                        progressBar1.Value++;
                    }
                    if (arSQL.Count > 0)
                    {
                        NMJCommon.ExecuteSQL(arSQL, sDBConnString);
                    }
                    progressBar1.Value = 0;
                    // Reloads both combo lists and, through the filter's index change, the grid,
                    // so the grid reflects the links just written.
                    ReadGenres();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("The genre to add can not be blank.", "Blank Genre", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("At least one row should be selected to update genres.", "Nothing Selected", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <remarks>
        /// Read genres reads the database, and loads the genre combo boxes for the single row edit and filtering.
        /// Setting the filter selection raises the index change event, which rebuilds the grid through RefreshDataGrid.
        /// </remarks>
        private void ReadGenres()
        {
            // Clearing the items wipes the filter text, so it is saved here to reselect the same
            // genre afterwards.
            string sCurrentGenre = cboGenreFilter.Text;

            cboGenreEdit.Items.Clear();
            cboGenreFilter.Items.Clear();
            // "All" sits at index 0, and RefreshDataGrid treats index 0 as "no filter".
            cboGenreFilter.Items.Add("All");
            DataTable dt = NMJCommon.GetTable("SELECT DISTINCT NAME FROM VIDEO_GENRES", sDBConnString);

            foreach (DataRow dr in dt.Rows)
            {
                cboGenreFilter.Items.Add(dr[0].ToString());
                cboGenreEdit.Items.Add(dr[0].ToString());
            }

            if (sCurrentGenre != "")
            {
                // FindString matches by prefix and returns -1 if the genre is gone.
                // RefreshDataGrid then sees an index that is not above 0 and lists all shows.
                cboGenreFilter.SelectedIndex = cboGenreFilter.FindString(sCurrentGenre);
            }
            else
            {
                cboGenreFilter.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Controls are placed at fixed pixel offsets from the form size. For example, a form 600
        /// wide gives a group box 566 wide and a grid 557 wide. The progress bar is centred over
        /// the status strip.
        /// </summary>
        protected override void OnResize(EventArgs e) 
        {
            groupBox1.Width = this.Width - 34;
            groupBox1.Height = this.Height - 65;
            dgGenre.Width = groupBox1.Width - 9;
            dgGenre.Height = groupBox1.Height - 68;
            cboGenreEdit.Top = groupBox1.Height - 29;
            cboGenreFilter.Top = groupBox1.Height - 29;
            btAddGenre.Top = groupBox1.Height - 30;
            btRemoveGenre.Top = groupBox1.Height - 30;
            label1.Top = groupBox1.Height - 46;
            progressBar1.Top = this.statusStrip1.Top;
            progressBar1.Left = (this.statusStrip1.Width / 2) - (progressBar1.Width / 2);
        }
 
        private void RefreshDataGrid()
        {
            string sSQL;
            // A genre name containing a quote is escaped by doubling it, so Kids' TV becomes
            // 'Kids'' TV' in the query.
            if (cboGenreFilter.SelectedIndex > 0 && cboGenreFilter.Text != "")
            {
                sSQL = "select distinct shows.id, title, ttid, title_type from shows " +
                           "left join shows_genres on shows.id=shows_genres.shows_id " +
                           "left join video_genres on shows_genres.genres_id=video_genres.id " +
                           "where video_genres.name='" + cboGenreFilter.Text.Replace("'", "''") + "';";
            }
            else
            {
                sSQL = "select distinct shows.id, title, ttid, title_type from shows;";
            }

            // Drops the columns left from the previous binding before the new table is bound.
            dgGenre.Columns.Clear();
            DataTable dt = NMJCommon.GetTable(sSQL, sDBConnString);
            try
            {
                dgGenre.DataSource = dt;
                foreach (DataGridViewRow dgr in dgGenre.Rows)
                {
                    // Cell 3 is title_type, by the column order of the query. Codes 0 to 6 are
                    // replaced with readable labels, so "2" shows as "TV Series"; any other value
                    // is left as it is.
                    switch (dgr.Cells[3].Value.ToString())
                    {
                        case "0":
                            dgr.Cells[3].Value = "Undefined";
                            break;

                        case "1":
                            dgr.Cells[3].Value = "Movie (Single File)";
                            break;

                        case "2":
                            dgr.Cells[3].Value = "TV Series";
                            break;

                        case "3":
                            dgr.Cells[3].Value = "TV Episode";
                            break;

                        case "4":
                            dgr.Cells[3].Value = "Home Video";
                            break;

                        case "5":
                            dgr.Cells[3].Value = "TV Season";
                            break;

                        case "6":
                            dgr.Cells[3].Value = "Movie (Multiple Files)";
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while binding or relabelling is shown to the user, and rows already
                // relabelled keep their labels.
                MessageBox.Show(ex.Message.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cboGenreFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshDataGrid();
        }

        /// <summary>
        /// The left outer join keeps genres that have no SHOWS_GENRES row, which shows up as a null
        /// SHOWS_GENRES.ID. Columns 0 and 1 are used as the genre ID and name in the message. This
        /// runs on every close, including through btExit, and the dialog appears only when
        /// something was deleted.
        /// </summary>
        private void frmBulkGenres_FormClosing(object sender, FormClosingEventArgs e)
        {
            ArrayList arSQL = new ArrayList();
            ArrayList alErrors = new ArrayList();

            DataTable dt = NMJCommon.GetTable("SELECT * FROM VIDEO_GENRES LEFT OUTER JOIN SHOWS_GENRES ON VIDEO_GENRES.ID=SHOWS_GENRES.GENRES_ID WHERE SHOWS_GENRES.ID is null", sDBConnString);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    alErrors.Add("Deleted unused genre record " + dr[1].ToString() + " (" + dr[0].ToString() + ") from VIDEOS_GENRES.");
                    arSQL.Add("DELETE FROM VIDEO_GENRES WHERE ID='" + dr[0].ToString() + "'");
                }

                if (arSQL.Count > 0)
                {
                    NMJCommon.ExecuteSQL(arSQL, sDBConnString);
                }

                frmErrorList frmEL = new frmErrorList();
                frmEL.StartPosition = FormStartPosition.CenterParent;
                frmEL.alErrors = alErrors;
                frmEL.ShowDialog();
            }
        }

        private void btExit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so the cleanup of unused genres runs from here too.
            this.Close();
        }

        /// <summary>
        /// Disposes the designer-created components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and applies their layout from resources. The grid is read-only with
        /// full-row selection, which is what SelectedRows in the add and remove handlers relies on.
        /// The filter is a drop-down list, so its Text is always one of the listed items, while the
        /// edit box accepts free text and suggests list items.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBulkGenres));
            this.dgGenre = new System.Windows.Forms.DataGridView();
            this.sqLiteConnection1 = new System.Data.SQLite.SQLiteConnection();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.cboGenreEdit = new System.Windows.Forms.ComboBox();
            this.cboGenreFilter = new System.Windows.Forms.ComboBox();
            this.btAddGenre = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btRemoveGenre = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btExit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgGenre)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgGenre
            // 
            resources.ApplyResources(this.dgGenre, "dgGenre");
            this.dgGenre.AllowUserToAddRows = false;
            this.dgGenre.AllowUserToDeleteRows = false;
            this.dgGenre.AllowUserToResizeRows = false;
            this.dgGenre.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgGenre.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgGenre.Name = "dgGenre";
            this.dgGenre.ReadOnly = true;
            this.dgGenre.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // sqLiteConnection1
            // 
            this.sqLiteConnection1.DefaultTimeout = 30;
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // cboGenreEdit
            // 
            resources.ApplyResources(this.cboGenreEdit, "cboGenreEdit");
            this.cboGenreEdit.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cboGenreEdit.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboGenreEdit.FormattingEnabled = true;
            this.cboGenreEdit.Name = "cboGenreEdit";
            // 
            // cboGenreFilter
            // 
            resources.ApplyResources(this.cboGenreFilter, "cboGenreFilter");
            this.cboGenreFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGenreFilter.FormattingEnabled = true;
            this.cboGenreFilter.Name = "cboGenreFilter";
            this.cboGenreFilter.SelectedIndexChanged += new System.EventHandler(this.cboGenreFilter_SelectedIndexChanged);
            // 
            // btAddGenre
            // 
            resources.ApplyResources(this.btAddGenre, "btAddGenre");
            this.btAddGenre.Name = "btAddGenre";
            this.btAddGenre.UseVisualStyleBackColor = true;
            this.btAddGenre.Click += new System.EventHandler(this.btAddGenre_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btRemoveGenre
            // 
            resources.ApplyResources(this.btRemoveGenre, "btRemoveGenre");
            this.btRemoveGenre.Name = "btRemoveGenre";
            this.btRemoveGenre.UseVisualStyleBackColor = true;
            this.btRemoveGenre.Click += new System.EventHandler(this.btRemoveGenre_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.btExit);
            this.groupBox1.Controls.Add(this.dgGenre);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btRemoveGenre);
            this.groupBox1.Controls.Add(this.cboGenreFilter);
            this.groupBox1.Controls.Add(this.btAddGenre);
            this.groupBox1.Controls.Add(this.cboGenreEdit);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btExit
            // 
            resources.ApplyResources(this.btExit, "btExit");
            this.btExit.Name = "btExit";
            this.btExit.UseVisualStyleBackColor = true;
            this.btExit.Click += new System.EventHandler(this.btExit_Click);
            // 
            // frmBulkGenres
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.groupBox1);
            this.Name = "frmBulkGenres";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBulkGenres_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgGenre)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
