/*
 * Runs the main window that opens and maintains a media.db SQLite database. Opening goes through
 * OpenDBClicked, which backs up the chosen file and then calls LoadAll. LoadAll calls LoadDB,
 * which checks the path with ParseDBName and the schema version with CheckDBVersion before the
 * lists, tree and stored parameters are loaded. Before the new database replaces the old one,
 * SaveRecent writes history rows into the previously open database for IDs added since it was
 * opened. Most steps read the current database path from the tbDBPath text box, and blBusy stops a
 * second open from starting while one runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Net.Sockets;
using System.Data.SQLite;
using System.Globalization;


namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        /// <summary>
        /// File dialog filters in the FileDialog.Filter form of description, pipe, then
        /// semicolon-separated patterns. Each offers its media types first and All Files as the
        /// second choice.
        /// </summary>
        private string AudioFilter = @"Audio Files (*.mp3,*.flac,*.ogg,*.wav,*.wma,*.mpa,*.mp1,*.mp2,*.m4a,*.aac,*.ape,*.dsf,*.dff)|*.mp3;*.flac;*.ogg;*.wav;*.wma;*.mpa;*.mp1;*.mp2;*.m4a;*.aac;*.ape;*.dsf;*.dff|All Files(*.*)|*.*";
        private string PhotoFilter = @"Image Files (*.jpg,*.jpeg,*.bmp,*.png,*.gif)|*.jpg;*.jpeg;*.bmp;*.png;*.gif|All Files(*.*)|*.*";
        private string VideoFilesFilter = @"Video Files (*.mkv,*.avi,*.ts,*.m2ts,*.mpg,*.mp4,*.mov,*.ifo,*.mpls,*.divx,*.xvid,*.wmv, *.iso, *.mk3d, *.m4v, *.img, *.mts, *.flv)|*.mkv;*.avi;*.ts;*.m2ts;*.mpg;*.mp4;*.mov;*.ifo;*.mpls;*.divx;*.xvid;*.wmv;*.iso;*.mk3d;*.m4v;*.img;*.mts;*.flv|All Files(*.*)|*.*";

        private string MediaInfoVersionReqd = "MediaInfoLib - v0.7.83";
        private string MediaInfoFile = @"MediaInfo(0.7.83.0).zip";

        /// <summary>
        /// The two lists hold parallel path entries, and ndPrevNode starts as an empty detached
        /// node so it is never null before a real node is remembered.
        /// </summary>
        private ArrayList alPCHPath = new ArrayList();
        private ArrayList alWinPath = new ArrayList();
        private TreeNode ndPrevNode = new TreeNode();

        /// <summary>
        /// Folder parts derived from the database path in LoadAll; they stay empty until a database
        /// loads successfully.
        /// </summary>
        private string sNMJFolderPath = "";
        private string sDropPath = "";
        private string sNMJFolder = "";

        private List <ID_Text> liSeriesSeasonNames = new List<ID_Text>();
        private string Param = "";
        private string sTempTitle = "";
        private string sMediaPath = "";
        private string sMediaDB = "";
        private bool blSave = true;
        private string DefaultDate = "9998-12-31";

        /// <summary>
        /// Created with the form so the constructor can set its position and culture before it is
        /// shown; it stays hidden on scheduled runs.
        /// </summary>
        private frmSplash Splash = new frmSplash();

        private string SavedArtist = "";
        private List<string> _mru = new List<string>();
        private int iMRUCount = 5;

        private string ExpandNodeID = "";

        private string QueryLanguage = "";
        private string sDBPath = "";

        private TreeNode SelectedNode = new TreeNode();

        private string sLastShowID = "";
        private string slastTTID = "";
        private string slastTMDBID = "";

        private string LastAddedMediaName = "";
        private string LastAddedPath = "";

        /// <summary>
        /// Highest video, music and photo IDs recorded when a database was opened. SaveRecent
        /// compares them with the current highest IDs to find what was added during the session.
        /// </summary>
        private string VideoStartupID = "";
        private string MusicStartupID = "";
        private string PhotoStartupID = "";

        private string gsSeasonNo = "";

        /// <summary>
        /// Image target sizes as width by height in pixels. Poster and thumbnail sizes are close to
        /// 2:3 portrait, the wallpaper sizes are 16:9, and the album sizes are square.
        /// </summary>
        private Size szPoster = new Size(220, 330);
        private Size szThumbnailSmall = new Size(124, 185);
        private Size szThumbnail = new Size(201, 301);
        private Size szWallpaper = new Size(1920, 1080);
        private Size szWallpaper720 = new Size(1280, 720);
        private Size szAlbum = new Size(500, 500);
        private Size szAlbumThumb = new Size(124, 124);

        /// <summary>
        /// Holds a copy of the command-line arguments; SetupArgs treats any argument at all as a
        /// scheduled run.
        /// </summary>
        private ArrayList alArgs = new ArrayList();


        public frmMainUI(string[] args)
        {
            InitializeComponent();
            // Must run before the blScheduleRun checks below, because SetupArgs is what sets that
            // flag.
            SetupArgs(args);
            Splash.StartPosition = FormStartPosition.CenterScreen;
            // All four panels share the origin so they stack in one spot. The code shows one panel
            // and hides the others rather than moving them.
            Point pPoint = new Point(0, 0);
            this.panelEpInfo.Location = pPoint;
            this.panelSeries.Location = pPoint;
            this.panelVideoDetails.Location = pPoint;
            this.panelVideoTitle.Location = pPoint;

            this.toolStripStatusLabel1.Text = "";
            this.toolStripStatusLabel2.Spring = true;
            this.panelVideoTitle.Show();
            this.panelVideoTitle.BringToFront();
            this.panelVideoDetails.Hide();

            if (!blScheduleRun)
            {
                Splash.Update();
            }

            // Images are added in a fixed order, so their positions 0 to 11 serve as the tree's
            // image indexes. Reordering these lines changes which icon each index shows.
            this.treeView1.ImageList = new ImageList();
            this.treeView1.ImageList.Images.Add(icons.folder_film);
            this.treeView1.ImageList.Images.Add(icons.document_film);
            this.treeView1.ImageList.Images.Add(icons.films);
            this.treeView1.ImageList.Images.Add(icons.tv);
            this.treeView1.ImageList.Images.Add(icons.cd);
            this.treeView1.ImageList.Images.Add(icons.music);
            this.treeView1.ImageList.Images.Add(icons.cd_add);
            this.treeView1.ImageList.Images.Add(icons.cd_delete);
            this.treeView1.ImageList.Images.Add(icons.playlist);
            this.treeView1.ImageList.Images.Add(icons.album);
            this.treeView1.ImageList.Images.Add(icons.photo);
            this.treeView1.ImageList.Images.Add(icons.ThreeDMovie);
            this.lbMessages.Text = strings.NoDBSelected;
            // Controls stay disabled until a database loads, and LoadParams runs after this so
            // stored settings are in place before SetHeader builds the header.
            EnableAll(false);
            LoadParams();
            SetHeader();

            // Falls back to the first language if none was restored. The selected item's text must
            // be a valid culture name, or the CultureInfo constructor throws.
            if (micboLanguage.SelectedIndex < 0) { micboLanguage.SelectedIndex = 0; }
            Splash.CurrentCultureInfo = new CultureInfo(micboLanguage.SelectedItem.ToString());
            if (!blScheduleRun) { Splash.Show(); }
        }

        private void SetupArgs(string[] args)
        {
            alArgs.Clear();
            // Earlier arguments are cleared first, so calling this again replaces the list rather
            // than appending to it.
            foreach (string sArg in args)
            {
                alArgs.Add(sArg);
            }
            if (alArgs.Count > 0)
            {
                blScheduleRun = true;
            }
        }

        private void btOpenDB_Click(object sender, EventArgs e)
        {
            OpenDBClicked();
        }

        private void OpenDBClicked()
        {
            // A click while an open is already running does nothing. The flag is cleared at the
            // end whatever the dialog result.
            if (!blBusy)
            {
                if (tbDBPath.Text != "")
                {
                    // The database that is about to be replaced goes into the recent list, and its
                    // path is kept so history can be written to it after the new one loads.
                    AddMRU(tbDBPath.Text);
                }
                string sSavedFile = tbDBPath.Text;
                blBusy = true;

                openFileDialog1.Filter = "Database Files (*.db)|*.db";
                openFileDialog1.FileName = "media.db";
                openFileDialog1.FileName = "";
                DialogResult dlgResult = openFileDialog1.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    // Forward slashes are changed to backslashes because ParseDBName and LoadAll
                    // search for backslash-separated parts.
                    tbDBPath.Text = openFileDialog1.FileName.Replace('/', '\\');

                    if (tbDBPath.Text != "")
                    {
                        tabControl1.Enabled = false;
                        // The startup IDs belong to the outgoing database. They are copied here
                        // because they are overwritten below once the new database loads.
                        string sSaveVideoID = VideoStartupID;
                        string sSaveMusicID = MusicStartupID;
                        string sSavePhotoID = PhotoStartupID;
                        Application.UseWaitCursor = true;
                        this.UseWaitCursor = true;

                        // Copies the newly chosen file to the same path with .NMJ2BKUP appended,
                        // before LoadAll or FixBadData can change it.
                        BackupDB(tbDBPath.Text + ".NMJ2BKUP");

                        if (LoadAll())
                        {
                            // History is written only when a previous database was open and at
                            // least one of its startup IDs was recorded.
                            if (sSavedFile != "")
                            {
                                if ((sSaveVideoID != "") || (sSaveMusicID != "") || (sSavePhotoID != ""))
                                {
                                    SaveRecent(sSaveVideoID, sSaveMusicID, sSavePhotoID, sSavedFile);
                                }
                            }

                            toolStripStatusLabel1.Text = strings.FixingBadData;
                            // DoEvents lets the status text repaint before FixBadData starts its
                            // work.
                            System.Windows.Forms.Application.DoEvents();
                            FixBadData();
                            SetupSeriesSeasonList();
                            toolStripProgressBar1.Value = 0;
                            toolStripStatusLabel1.Text = strings.Ready + "...";
                            System.Windows.Forms.Application.DoEvents();
                            tabControl1.SelectedIndex = 0;

                            if (tbDBPath.Text != "")
                            {
                                // New baselines are taken for the database just opened, so the
                                // next switch can record what was added during this session.
                                VideoStartupID = NMJCommon.GetLastVideoID(tbDBPath.Text);
                                MusicStartupID = NMJCommon.GetLastMusicID(tbDBPath.Text);
                                PhotoStartupID = NMJCommon.GetLastPhotoID(tbDBPath.Text);
                            }
                            tabControl1.Enabled = true;
                        }
                        else
                        // NOT LOADED WITHOUR ERROR CONDITION
                        {
                            // On a failed load, the text box goes back to the previous path and
                            // the tabs stay disabled.
                            tbDBPath.Text = sSavedFile;
                            tabControl1.Enabled = false;
                        }
                    }
                }
                blBusy = false;
                Application.UseWaitCursor = false;
                Application.DoEvents();
            }
        }

        private void BackupDB(string FullNewFilePath)
        {
            try
            {
                // An existing backup is replaced. If there is no backup and the source file is
                // missing, nothing is copied.
                if (File.Exists(FullNewFilePath))
                {
                    File.Delete(FullNewFilePath);
                    File.Copy(tbDBPath.Text, FullNewFilePath);
                }
                else
                {
                    if (File.Exists(tbDBPath.Text))
                    {
                        File.Copy(tbDBPath.Text, FullNewFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed copy only warns the user and does not rethrow, so the open goes on
                // without a backup.
                MessageBox.Show(string.Format(strings.BackupFailed, ex.Message), strings.BackupError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private bool LoadAll()
        {
            string PassedPCHID = "";
            string PassedDBShare = "";
            bool blValidDB = true;

            Application.UseWaitCursor = true;
            if (LoadDB())
            {
                // CLEAR EXISTING

                NMJCommon.ClearPaths();
                ClearAllFields();
                // The artist combo is rebuilt now only when tab index 2 is showing, and the series
                // list only when tab index 1 is showing.
                if (tabControl1.SelectedIndex == 2) { PopulateArtistCombo(); }

                // SETUP ATTRIBUTES
                sNMJFolderPath = tbDBPath.Text.Substring(0, tbDBPath.Text.LastIndexOf("media.db"));
                // For example, D:\share\nmj_database\media.db gives sNMJFolderPath
                // D:\share\nmj_database\ and sNMJFolder nmj_database. Replacing
                // nmj_database\media.db then leaves sDropPath as D:\share\.
                sNMJFolder = tbDBPath.Text.Substring(0, tbDBPath.Text.LastIndexOf("\\"));
                sNMJFolder = sNMJFolder.Substring(sNMJFolder.LastIndexOf("\\") + 1);
                sDropPath = tbDBPath.Text.Replace(sNMJFolder + "\\media.db", "");

                // Each step adds 10 to the progress bar only while it is below its maximum, so the
                // bar can never be pushed past it.
                if (toolStripProgressBar1.Value < toolStripProgressBar1.Maximum) { toolStripProgressBar1.Value += 10; }
                toolStripStatusLabel1.Text = strings.SetUpSeriesInfo;
                toolStrip1.Update();

                if (tabControl1.SelectedIndex == 1)
                { SetupSeriesSeasonList(); }

                if (toolStripProgressBar1.Value < toolStripProgressBar1.Maximum) { toolStripProgressBar1.Value += 10; }
                toolStripStatusLabel1.Text = strings.PopulatingTree;
                toolStrip1.Update();

                PopulateTreeView();

                // The progress bar is reset before the path list and parameters load, so those
                // steps show no progress.
                toolStripProgressBar1.Value = 0;
                LoadPathList();

                sMediaPath = NMJCommon.GetParam("MediaLocation", "");
                sMediaDB = NMJCommon.GetParam("MediaDBLocation", "");
                // Only the exact string True turns the option on. An empty or missing value leaves
                // it off.
                if (NMJCommon.GetParam("NoProcessArticle", "") == "True")
                { tsmDontProcessArticle.Checked = true; }
                else { tsmDontProcessArticle.Checked = false; }
            

                NMJCommon.ClearPaths();

                toolStripStatusLabel1.Text = strings.Ready + "...";
                toolStrip1.Update();
                sDBPath = tbDBPath.Text;
                
                // These settings are stored under keys made from the prefix plus the full database
                // path, so each database keeps its own pair.
                if (NMJCommon.GetParam("PCH"+ tbDBPath.Text, "") != "")
                { 
                    PassedPCHID = NMJCommon.GetParam("PCH"+ tbDBPath.Text, "");
                }
                if (NMJCommon.GetParam("DB"+ tbDBPath.Text, "") != "")
                { 
                    PassedDBShare = NMJCommon.GetParam("DB"+ tbDBPath.Text, "");
                }

                // The value that contains media.db goes into the share box. If the stored DB value
                // has no media.db, the two stored values go the other way round.
                if (PassedDBShare.Contains("media.db"))
                {
                    cboDBShare.Text = PassedDBShare;
                    cboPCH.Text = PassedPCHID;
                }
                else
                {
                    cboDBShare.Text = PassedPCHID;
                    cboPCH.Text = PassedDBShare;
                }

                NMJCommon.CheckSetup(sDBPath);
            }
            else
            { // LoadDB Failed
                // On failure, the path and the tree are cleared and the tabs are disabled, so
                // nothing from the previous database stays visible.
                blValidDB = false;
                tbDBPath.Text = "";
                tabControl1.Enabled = false;
                treeView1.Nodes.Clear();
                ClearAllFields();
            }

            Application.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            // The scan buttons are enabled only after a successful load; a failed load leaves them
            // as they were.
            if (blValidDB)
            {
                tsbMediaScan.Enabled = true;
                tsbMusicScan.Enabled = true;
                tsbVideoScan.Enabled = true;
                tsbPhotoScan.Enabled = true;
                SetHeader();
            }
            return blValidDB;

        }

        /// <summary>
        /// Records which video, song and photo IDs were added to DBPath since it was opened, as
        /// HISTORY_SCAN rows in SCAN_SYSTEM. CUSTOM1 and CUSTOM2 hold the first and last ID of each
        /// range. Any exception, for example an ID that is not numeric, ends all remaining inserts
        /// with one warning.
        /// </summary>
        private void SaveRecent(string PassedVideoStartupID, string PassedMusicStartupID, string PassedPhotoStartupID, string DBPath)
        { // Save recent 

            string ID = "";
            string sNow = NMJCommon.Now();

            if (DBPath != "")
            {
                try
                {
                    if (PassedVideoStartupID != "")
                    {
                        ID = NMJCommon.GetLastVideoID(DBPath);

                        // Time mode splits videos into bands by show creation time instead of one
                        // session range. The three queries take the lowest video ID among shows
                        // created after 7, 30 and 90 days ago.
                        if (chkRecentByTime.Checked)
                        {
                            DataTable dtMinVideo, dtFirstRange, dtSecondRange;
                            string sFirstDate, sSecondDate, sThirdDate;
                            
                            sFirstDate = NMJCommon.DateToString(DateTime.Today.AddDays(-7), true);
                            sSecondDate = NMJCommon.DateToString(DateTime.Today.AddDays(-30), true);
                            sThirdDate = NMJCommon.DateToString(DateTime.Today.AddDays(-90), true);

                            dtMinVideo = NMJCommon.GetTable("SELECT MIN(SHOWS_VIDEOS.VIDEOS_ID) FROM SHOWS_VIDEOS, SHOWS on SHOWS.ID = SHOWS_VIDEOS.SHOWS_ID WHERE SHOWS.CREATE_TIME > '" + sSecondDate + "' ORDER BY CREATE_TIME LIMIT 1", DBPath);
                            dtFirstRange = NMJCommon.GetTable("SELECT MIN(SHOWS_VIDEOS.VIDEOS_ID) FROM SHOWS_VIDEOS, SHOWS on SHOWS.ID = SHOWS_VIDEOS.SHOWS_ID WHERE SHOWS.CREATE_TIME > '" + sFirstDate + "' ORDER BY CREATE_TIME LIMIT 1", DBPath);
                            dtSecondRange = NMJCommon.GetTable("SELECT MIN(SHOWS_VIDEOS.VIDEOS_ID) FROM SHOWS_VIDEOS, SHOWS on SHOWS.ID = SHOWS_VIDEOS.SHOWS_ID WHERE SHOWS.CREATE_TIME > '" + sThirdDate + "' ORDER BY CREATE_TIME LIMIT 1", DBPath);

                            // Each bound falls back to one below the next. lVideoEnd defaults to
                            // the current highest ID, lVideoStart to lVideoEnd minus 1, and
                            // lVideoSecondStart to lVideoStart minus 1, so a band with no shows
                            // ends up empty.
                            long lVideoEnd = System.Convert.ToInt64(ID);
                            if (dtFirstRange!=null && dtFirstRange.Rows.Count > 0)
                            {
                                if (dtFirstRange.Rows[0][0].ToString() != "")
                                {
                                    lVideoEnd = System.Convert.ToInt64(dtFirstRange.Rows[0][0].ToString());
                                }
                            }

                            long lVideoStart = lVideoEnd - 1;
                            if (dtMinVideo!=null && dtMinVideo.Rows.Count > 0)
                            {
                                if (dtMinVideo.Rows[0][0].ToString() != "")
                                {
                                    lVideoStart = System.Convert.ToInt64(dtMinVideo.Rows[0][0].ToString());
                                }
                            }
                            long lVideoSecondStart = lVideoStart - 1;
                            if (dtSecondRange!=null && dtSecondRange.Rows.Count > 0)
                            {
                                if (dtSecondRange.Rows[0][0].ToString() != "")
                                {
                                    lVideoSecondStart = System.Convert.ToInt64(dtSecondRange.Rows[0][0].ToString());
                                }
                            }
                            
                            // Existing video history rows are deleted when any of the three
                            // comparisons holds, before the bands are inserted.
                            if ((lVideoSecondStart <= lVideoStart) || (lVideoStart <= lVideoEnd) || (lVideoEnd <= System.Convert.ToInt64(ID)))
                            {
                                NMJCommon.ExecuteSQL("DELETE FROM SCAN_SYSTEM WHERE TYPE='HISTORY_SCAN_VIDEOS'", DBPath);
                            }
                            // Example: highest ID 500 with minimums of 300 (90 days), 420 (30
                            // days) and 480 (7 days) inserts ranges 300 to 419, 420 to 479, and
                            // 480 to 500.
                            if (lVideoSecondStart < lVideoStart)
                            {
                              NMJCommon.ExecuteSQL("INSERT INTO SCAN_SYSTEM (TYPE, VALUE,CUSTOM1, CUSTOM2, CUSTOM3) VALUES('HISTORY_SCAN_VIDEOS','" + sSecondDate + " 00:00:00','" + lVideoSecondStart.ToString() + "','" + (lVideoStart - 1).ToString() + "','0')", DBPath);
                            }
                            if (lVideoStart < lVideoEnd)
                            {
                                if (dtFirstRange.Rows[0][0].ToString() == "") { dtFirstRange.Rows[0][0] = ID; }
                                NMJCommon.ExecuteSQL("INSERT INTO SCAN_SYSTEM (TYPE, VALUE,CUSTOM1, CUSTOM2, CUSTOM3) VALUES('HISTORY_SCAN_VIDEOS','" + sFirstDate + " 00:00:00','" + lVideoStart.ToString() + "','" + (lVideoEnd - 1).ToString() + "','0')", DBPath);
                            }
                            if (lVideoEnd <= System.Convert.ToInt64(ID))
                            {
                                NMJCommon.ExecuteSQL("INSERT INTO SCAN_SYSTEM (TYPE, VALUE,CUSTOM1, CUSTOM2, CUSTOM3) VALUES('HISTORY_SCAN_VIDEOS','" + sNow + "','" + lVideoEnd.ToString() + "','" + ID + "','0')", DBPath);
                            }
                        }
                        else
                        {
                            // Session mode inserts one range from the startup ID plus one to the
                            // current highest ID, and only if the ID grew. For example, startup
                            // 120 and current 135 give 121 to 135.
                            if ((ID != "") && (System.Convert.ToInt64(ID) > System.Convert.ToInt64(PassedVideoStartupID)))
                            {
                                NMJCommon.ExecuteSQL("INSERT INTO SCAN_SYSTEM (TYPE, VALUE,CUSTOM1, CUSTOM2, CUSTOM3) VALUES('HISTORY_SCAN_VIDEOS','" + sNow + "','" + (System.Convert.ToInt64(PassedVideoStartupID) + 1).ToString() + "','" + ID + "','0')", DBPath);
                            }
                        }
                    }
                    // Songs and photos use only session mode, and they are skipped when the
                    // database returns no highest ID.
                    if (PassedMusicStartupID != "")
                    {
                        ID = NMJCommon.GetLastMusicID(DBPath);
                        if (ID != "")
                        {
                            if (System.Convert.ToInt64(ID) > System.Convert.ToInt64(PassedMusicStartupID))
                            {
                                NMJCommon.ExecuteSQL("INSERT INTO SCAN_SYSTEM (TYPE, VALUE,CUSTOM1, CUSTOM2, CUSTOM3) VALUES('HISTORY_SCAN_SONGS','" + sNow + "','" + (System.Convert.ToInt64(PassedMusicStartupID) + 1).ToString() + "','" + ID + "','0')", DBPath);
                            }
                        }
                    }
                    if (PassedPhotoStartupID != "")
                    {
                        ID = NMJCommon.GetLastPhotoID(DBPath);
                        if (ID != "")
                        {
                            if (System.Convert.ToInt64(ID) > System.Convert.ToInt64(PassedPhotoStartupID))
                            {
                                NMJCommon.ExecuteSQL("INSERT INTO SCAN_SYSTEM (TYPE, VALUE,CUSTOM1, CUSTOM2, CUSTOM3) VALUES('HISTORY_SCAN_PHOTOS','" + sNow + "','" + (System.Convert.ToInt32(PassedPhotoStartupID) + 1).ToString() + "','" + ID + "','0')", DBPath);
                            }
                        }
                    }
                }
                catch
                {
                    MessageBox.Show(strings.RecentAddError, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private bool LoadDB()
        {
            // A missing file or empty path disables the controls and returns false. A read-only
            // file returns false after a message and leaves the controls as they were.
            if (tbDBPath.Text != "" && File.Exists(tbDBPath.Text))
            {
                FileInfo file = new FileInfo(tbDBPath.Text);
                if (file.IsReadOnly)
                {
                    MessageBox.Show(strings.DBReadOnly, strings.Error);
                    return false;
                }

                // The path is checked before any query runs, so a file with the wrong name or
                // folder is never opened as a database.
                if (ParseDBName())
                {
                    toolStripProgressBar1.Maximum = 100;
                    toolStripProgressBar1.Value = 0;

                    if (toolStripProgressBar1.Value < toolStripProgressBar1.Maximum)
                    { toolStripProgressBar1.Value += 10; }
                    toolStripStatusLabel1.Text = strings.GettingDBVersion;
                    toolStrip1.Update();
                    System.Windows.Forms.Application.DoEvents();

                    // When the version is too old, CheckDBVersion has already shown a message and
                    // asked the application to exit, and this method returns false.
                    bool bDBOK = CheckDBVersion();

                    if (bDBOK)
                    {
                        if (toolStripProgressBar1.Value< toolStripProgressBar1.Maximum)
                            {toolStripProgressBar1.Value += 10;}
                        toolStripStatusLabel1.Text = strings.LoadingCast;
                        toolStrip1.Update();
                        System.Windows.Forms.Application.DoEvents();
                        // The current tab index is passed so loading can depend on which tab is
                        // showing.
                        LoadCastGenresKeywords(tabControl1.SelectedIndex);
                        if (toolStripProgressBar1.Value< toolStripProgressBar1.Maximum)
                            {toolStripProgressBar1.Value += 10;}

                        // The path box is locked once a valid database is loaded.
                        tbDBPath.Enabled = false;
                        tsbScanReport.Enabled = true;
                        tsbReport.Enabled = true;

                        // NOW CHECK FOR INDEXES
                        DataTable dtScan = NMJCommon.GetTable("SELECT name FROM sqlite_master WHERE type='index' AND name LIKE 'NMJT%'", tbDBPath.Text);
                        // SQLite's LIKE ignores ASCII case, so any index whose name starts with
                        // NMJT in any case counts. Exactly one of the create and remove menu items
                        // is left enabled.
                        if (dtScan != null && dtScan.Rows.Count > 0)
                        {
                            this.miRemoveNMJT2Indices.Enabled = true;
                            this.miCreateNMJT2Indices.Enabled = false;
                        }
                        else
                        {
                            this.miCreateNMJT2Indices.Enabled = true;
                            this.miRemoveNMJT2Indices.Enabled = false;
                        }

                        return true;
                    }
                    return false;
                }
            }
            EnableAll(false);
            return false;
        }

        private bool ParseDBName()
        {
            // The path must contain both \nmj_database and \media.db. Each failure shows its own
            // warning, and the folder check comes first.
            if (tbDBPath.Text != "" && tbDBPath.Text.Contains("\\nmj_database"))
            {
                if (tbDBPath.Text.Contains("\\media.db"))
                {
                    return true;
                }
                else
                {
                    MessageBox.Show(@strings.BadDBName, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            MessageBox.Show(@strings.BadDBPath, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>
        /// Reads only the first digit as the major version and the digits after the first dot as
        /// the minor. For example, "1.10" reads as minor 10 and passes, as does "2.0". A version
        /// with no digit after the dot throws.
        /// </summary>
        private bool CheckDBVersion()
        {
            string DBVersionQuery = "SELECT VERSION FROM DB_VERSION";

            object o = NMJCommon.GetDBObject(DBVersionQuery, tbDBPath.Text);
            string sResult = o.ToString();
            iDBMajor = System.Convert.ToInt16(sResult.Substring(0, 1));
            string sMinor = sResult.Substring(sResult.IndexOf(".") + 1);
            int iMinorLen = 0;
            while (iMinorLen < sMinor.Length && char.IsDigit(sMinor[iMinorLen])) { iMinorLen++; }
            iDBMinor = System.Convert.ToInt16(sMinor.Substring(0, iMinorLen));
            // Versions below 1.9 are rejected. For example, 1.8 reads as major 1 minor 8 and
            // fails, while 0.99 fails on the major alone.
            if ((iDBMajor < 1) || ((iDBMajor == 1) && (iDBMinor < 9)))
            {
                System.Windows.Forms.MessageBox.Show(string.Format(strings.WrongDBVersion, sResult), strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Exit is requested, and false is still returned so callers stop loading right
                // away.
                System.Windows.Forms.Application.Exit();
                return false;
            }
            return true;

        }
        
    }
}
