/*
 * Shows a dialog that downloads the IMDb top chart page, pulls rank, title id, title and year from
 * it line by line, and lists each film in a grid. Rows are coloured by whether the caller-supplied
 * dtMovies table holds a row with the same TTID. The Shown event starts the download. A button
 * records the owned films under the 'IMDB Top 250' genre in the database at sDBPath. Both public
 * fields must be set before the form is shown or the button is pressed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace NMJToolbox2
{
    public class Top250 : Form
    {
        /// <summary>
        /// Movies the user owns, matched on its TTID column, with ID used as SHOWS_ID; when null or
        /// empty, no rows are coloured and the genre button links nothing.
        /// </summary>
        public DataTable dtMovies;
        /// <summary>
        /// Database location handed to every NMJCommon query and statement.
        /// </summary>
        public string sDBPath;
        private IContainer components;
        private Button btClose;
        private GroupBox groupBox1;
        private DataGridView dataGridView1;
        private Button btAddToGenre;
        private DataGridViewTextBoxColumn Pos;
        private DataGridViewTextBoxColumn Title;
        private DataGridViewTextBoxColumn Year;
        private DataGridViewTextBoxColumn IMDBID;

        public Top250()
        {
            InitializeComponent();
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Fills dataGridView1 and the group box caption directly; the DataTable it returns gets no
        /// rows.
        /// </summary>
        private DataTable GetIMDBInfo()
        {
            string sRankStart = "<span name=\"rk\"";
            string sRankRegex = "^.*data-value=\"(.*)\">.*";
            string sTTIDStart = "<a href=\"/title/tt";
            string sTTIDTitleRegex = "^.*(tt\\d{1,7}).*>(.*)<.*";
            string sYearStart = "<span class=\"secondaryInfo\">(";
            string sYearRegex = "^.*\\((\\d{4})\\).*";

            // Each built-in marker or pattern is replaced by a parameter of the same name only
            // when that parameter is non-empty.
            if (NMJCommon.GetParam("RankStart", null) != "")
                sRankStart = NMJCommon.GetParam("RankStart", null);
            if (NMJCommon.GetParam("RankRegex", null) != "")
                sRankRegex = NMJCommon.GetParam("RankRegex", null);
            if (NMJCommon.GetParam("TTIDStart", null) != "")
                sTTIDStart = NMJCommon.GetParam("TTIDStart", null);
            if (NMJCommon.GetParam("TTIDTitleRegex", null) != "")
                sTTIDTitleRegex = NMJCommon.GetParam("TTIDTitleRegex", null);
            if (NMJCommon.GetParam("YearStart", null) != "")
                sYearStart = NMJCommon.GetParam("YearStart", null);
            if (NMJCommon.GetParam("YearRegex", null) != "")
                sYearRegex = NMJCommon.GetParam("YearRegex", null);

            int iOwned = 0;
            int iTotal = 0;
            DataTable dtResult = new DataTable("Top250");
            string sPage = NMJCommon.GetWebPage("http://www.imdb.com/chart/top");
            // Lines are trimmed before the StartsWith tests, so leading indentation in the page
            // does not stop a marker from matching.
            string[] sLines = sPage.Split(new char[] { '\n' });
            if (sLines.Length > 0)
            {
                string sRank = "";
                string sTTID = "";
                string sTitle = "";
                string sYear = "";
                // Rank, id, title and year build up across lines; a grid row is added only once
                // all four are non-empty, and then all four reset for the next film.
                for (int i = 0; i < sLines.Length; i++)
                {
                    if (sLines[i].Trim().StartsWith(sRankStart))
                    {
                        string sPattern = sRankRegex;
                        Match mRank = Regex.Match(sLines[i], sPattern);
                        if (mRank.Success)
                            sRank = mRank.Groups[1].Value.Trim();
                    }
                    if (sLines[i].Trim().StartsWith(sTTIDStart))
                    {
                        // When the link's text runs onto the next line, the two lines are joined
                        // so the title can be captured. For example, `tt0111161/">The Title</a>`
                        // gives group 1 "tt0111161" and group 2 "The Title".
                        if (!sLines[i].Contains("</a>") && i + 1 < sLines.Length)
                            sLines[i] = sLines[i] + sLines[i + 1];
                        string sPattern = sTTIDTitleRegex;
                        Match mTitle = Regex.Match(sLines[i], sPattern);
                        if (mTitle.Success)
                        {
                            sTTID = mTitle.Groups[1].Value;
                            sTitle = mTitle.Groups[2].Value.Trim();
                        }
                    }
                    if (sLines[i].Trim().StartsWith(sYearStart))
                    {
                        string sPattern = sYearRegex;
                        Match mYear = Regex.Match(sLines[i], sPattern);
                        if (mYear.Success)
                            sYear = mYear.Groups[1].Value.Trim();
                    }
                    if (sRank != "" && sTitle != "" && sYear != "" && sTTID != "")
                    {
                        int iRow = dataGridView1.Rows.Add();
                        // Throws if the captured rank is not a whole number in Int16 range;
                        // data-value="7" stores 7.
                        dataGridView1.Rows[iRow].Cells[0].Value = Convert.ToInt16(sRank);
                        dataGridView1.Rows[iRow].Cells[1].Value = sTitle;
                        dataGridView1.Rows[iRow].Cells[2].Value = sYear;
                        dataGridView1.Rows[iRow].Cells[3].Value = sTTID;
                        iTotal++;
                        // Doubling apostrophes keeps the TTID a single literal inside the Select
                        // filter; found rows turn PaleGreen, others PaleVioletRed.
                        if (dtMovies != null && dtMovies.Rows.Count > 0 && sTTID.Trim() != "")
                        {
                            DataRow[] drFound = dtMovies.Select("TTID='" + sTTID.Replace("'", "''") + "'");
                            if (drFound.Length > 0)
                            {
                                dataGridView1.Rows[iRow].DefaultCellStyle.BackColor = Color.PaleGreen;
                                iOwned++;
                            }
                            else
                            {
                                dataGridView1.Rows[iRow].DefaultCellStyle.BackColor = Color.PaleVioletRed;
                            }
                        }
                        sRank = "";
                        sTitle = "";
                        sYear = "";
                        sTTID = "";
                    }
                }
            }
            // For example, 3 owned matches out of 250 added rows reads "You have 3 of 250".
            groupBox1.Text = "Current IMDB Top Films - You have " + iOwned.ToString() + " of " + iTotal.ToString();
            return dtResult;
        }

        private void Top250_Shown(object sender, EventArgs e)
        {
            GetIMDBInfo();
        }

        /// <summary>
        /// Takes the id from the fourth selected cell, which the row-wide selection mode supplies,
        /// and opens that title's IMDb page with the system's default handler.
        /// </summary>
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            string sTTID = dataGridView1.SelectedCells[3].Value.ToString();
            if (sTTID != "")
                Process.Start("http://www.imdb.com/title/" + sTTID + "/");
        }

        /// <summary>
        /// Looks up the genre, creating it if absent, then replaces its whole membership: every
        /// existing link is deleted and one link is inserted per PaleGreen row. If no genre ID can
        /// be read back, nothing is changed.
        /// </summary>
        private void btAddToGenre_Click(object sender, EventArgs e)
        {
            string sGenreID = "";
            object oID = NMJCommon.GetDBObject("SELECT ID FROM VIDEO_GENRES WHERE NAME='IMDB Top 250' LIMIT 1", sDBPath);
            if (oID != null)
            {
                sGenreID = oID.ToString();
            }
            else
            {
                // The new ID is found by querying the name again after the insert.
                NMJCommon.ExecuteSQL("INSERT INTO VIDEO_GENRES (NAME) VALUES('IMDB Top 250')", sDBPath);
                oID = NMJCommon.GetDBObject("SELECT ID FROM VIDEO_GENRES WHERE NAME='IMDB Top 250' LIMIT 1", sDBPath);
                if (oID != null)
                    sGenreID = oID.ToString();
            }
            ArrayList alSQL = new ArrayList();
            if (sGenreID != "")
            {
                string sSafeGenreID = sGenreID.Replace("'", "''");
                alSQL.Add("DELETE FROM SHOWS_GENRES WHERE GENRES_ID='" + sSafeGenreID + "'");
                DataRow[] drFound;
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    if (row.DefaultCellStyle.BackColor == Color.PaleGreen)
                    {
                        // Colour is the only record of ownership here, so only rows matched while
                        // loading are linked.
                        drFound = dtMovies.Select("TTID='" + row.Cells[3].Value.ToString().Replace("'", "''") + "'");
                        if (drFound.Length > 0)
                            alSQL.Add("INSERT INTO SHOWS_GENRES (SHOWS_ID, GENRES_ID) VALUES('" + drFound[0]["ID"].ToString().Replace("'", "''") + "','" + sSafeGenreID + "')");
                    }
                }
                // The list keeps its order, so the DELETE runs before the INSERTs.
                NMJCommon.ExecuteSQL(alSQL, sDBPath);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column order Pos, Title, Year, IMDBID matches the Cells indexes 0 to 3 used when
        /// filling and reading rows; the resource file supplies texts, sizes and positions.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Top250));
            btClose = new Button();
            groupBox1 = new GroupBox();
            dataGridView1 = new DataGridView();
            btAddToGenre = new Button();
            Pos = new DataGridViewTextBoxColumn();
            Title = new DataGridViewTextBoxColumn();
            Year = new DataGridViewTextBoxColumn();
            IMDBID = new DataGridViewTextBoxColumn();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)dataGridView1).BeginInit();
            this.SuspendLayout();
            // 
            // btClose
            // 
            resources.ApplyResources(btClose, "btClose");
            btClose.Name = "btClose";
            btClose.UseVisualStyleBackColor = true;
            btClose.Click += new EventHandler(btClose_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(dataGridView1);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // dataGridView1
            // 
            resources.ApplyResources(dataGridView1, "dataGridView1");
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            dataGridView1.BackgroundColor = SystemColors.ControlLightLight;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] { Pos, Title, Year, IMDBID });
            dataGridView1.Name = "dataGridView1";
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(dataGridView1_CellDoubleClick);
            // 
            // btAddToGenre
            // 
            resources.ApplyResources(btAddToGenre, "btAddToGenre");
            btAddToGenre.Name = "btAddToGenre";
            btAddToGenre.UseVisualStyleBackColor = true;
            btAddToGenre.Click += new EventHandler(btAddToGenre_Click);
            // 
            // Pos
            // 
            Pos.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            resources.ApplyResources(Pos, "Pos");
            Pos.Name = "Pos";
            Pos.ReadOnly = true;
            // 
            // Title
            // 
            Title.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            resources.ApplyResources(Title, "Title");
            Title.Name = "Title";
            Title.ReadOnly = true;
            // 
            // Year
            // 
            Year.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            resources.ApplyResources(Year, "Year");
            Year.Name = "Year";
            Year.ReadOnly = true;
            // 
            // IMDBID
            // 
            IMDBID.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(IMDBID, "IMDBID");
            IMDBID.Name = "IMDBID";
            IMDBID.ReadOnly = true;
            // 
            // Top250
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(btAddToGenre);
            this.Controls.Add(groupBox1);
            this.Controls.Add(btClose);
            this.Name = "Top250";
            this.Shown += new EventHandler(Top250_Shown);
            groupBox1.ResumeLayout(false);
            ((ISupportInitialize)dataGridView1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
