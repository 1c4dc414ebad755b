/*
 * Runs the main window's startup and shutdown bookkeeping. When the form is first shown it loads
 * saved settings, may self-update, checks that the native media-info library and the SQLite
 * assembly sit beside the executable, and reopens the last database. In a scheduled or
 * command-line run it instead parses arguments, opens the given database, cleans and scans media,
 * and then exits. UpdateParams copies window geometry and option states into the parameter store,
 * and SaveParams persists them unless this is a scheduled run. CheckRecordsChanged compares the
 * bound row with the editor controls on the active tab before the selection moves, and offers to
 * save.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Data.SQLite;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        /// <summary>
        /// Copies current UI state into the in-memory parameter store through
        /// NMJCommon.UpdateParam; nothing is written out until SaveParams calls
        /// NMJCommon.SaveParam. Booleans are stored with bool.ToString, so "True" or "False", and
        /// combo boxes by SelectedIndex rather than by text, so reordering their items changes what
        /// a saved value means.
        /// </summary>
        private void UpdateParams()
        {
            NMJCommon.UpdateParam("MainWindowPosX", Location.X.ToString());
            NMJCommon.UpdateParam("MainWindowPosY", Location.Y.ToString());
            NMJCommon.UpdateParam("MainWindowWidth", Width.ToString());
            NMJCommon.UpdateParam("MainWindowHeight", Height.ToString());
            NMJCommon.UpdateParam("MainSplitterDistance", splitContainer1.SplitterDistance.ToString());
            // An empty path is skipped so closing with no database open keeps the previously
            // remembered database.
            if (tbDBPath.Text != "") { NMJCommon.UpdateParam("LastDBOpen", tbDBPath.Text); }
            NMJCommon.UpdateParam("Language", tscboLanguage.SelectedIndex.ToString());
            NMJCommon.UpdateParam("AutoSave", autoSaveToolStripMenuItem.Checked.ToString());
            NMJCommon.UpdateParam("CheckForUpdates", tsmCheckForUpdatesAtStartup.Checked.ToString());
            NMJCommon.UpdateParam("MRUcount", iMRUCount.ToString());
            NMJCommon.UpdateParam("AllowPrompts", tsmAllowPrompts.Checked.ToString());
            NMJCommon.UpdateParam("UseIMDBRating", tsmUseIMDBRating.Checked.ToString());
            NMJCommon.UpdateParam("RoundUpIMDB", tsmRoundUpIMDB.Checked.ToString());
            NMJCommon.UpdateParam("720PWallpapers", this.mi720PWallpapers.Checked.ToString());
            NMJCommon.UpdateParam("TrackNoPrefix", this.miPrefixTrackNumber.Checked.ToString());
            NMJCommon.UpdateParam("SeasonWord", tsmSeasonWording.Text);
            NMJCommon.UpdateParam("MaxCast", miMaxCast.Text);
            NMJCommon.UpdateParam("CompressDB", miCompressDatabaseOnExit.Checked.ToString());
            // The most-recently-used list is flattened into one string by EncodeMRU so it fits in
            // a single parameter.
            NMJCommon.UpdateParam("MRU", EncodeMRU());
            NMJCommon.UpdateParam("MinimizeCommandline", miMinimizeOnCommandlineScan.Checked.ToString());
            NMJCommon.UpdateParam("UILanguage", micboLanguage.SelectedIndex.ToString());
            NMJCommon.UpdateParam("AutoOpenLastDB", miAutoOpenLastDB.Checked.ToString());
            NMJCommon.UpdateParam("DefaultToEnglish", miDefaultToEnglish.Checked.ToString());
            NMJCommon.UpdateParam("DeleteMedia", miDeleteMediaFiles.Checked.ToString());
            NMJCommon.UpdateParam("TreeSortOrder", cboSortOrder.SelectedIndex.ToString());
            NMJCommon.UpdateParam("TagAppPath", this.mitbTagApplication.Text);
            NMJCommon.UpdateParam("TitleCaps", this.miMakeTitlesAllCapitals.Checked.ToString());
            NMJCommon.UpdateParam("KeepAspect", this.miKeepAspect.Checked.ToString());
            NMJCommon.UpdateParam("SkipTrailers", this.miSkipTrailers.Checked.ToString());
            NMJCommon.UpdateParam("NoImportNfo", this.chkDoNotImportnfo.Checked.ToString());
            NMJCommon.UpdateParam("WebTimeout", this.miWebTimeout.Text);
            NMJCommon.UpdateParam("NoProcessArticle", this.tsmDontProcessArticle.Checked.ToString());
            NMJCommon.UpdateParam("RecentByTime", this.chkRecentByTime.Checked.ToString());

            // Only the maximised flag is kept here; the position and size saved above are the
            // form's current bounds.
            if (this.WindowState == FormWindowState.Maximized)
            {
                NMJCommon.UpdateParam("Maximised", true.ToString());
            }
            else
            {
                NMJCommon.UpdateParam("Maximised", false.ToString());
            }
            // The share and player names are stored per database by prefixing the database path,
            // so a database at nmj.db is saved under the keys DBnmj.db and PCHnmj.db; an empty
            // combo leaves any earlier value for that database untouched.
            if (cboDBShare.Text != "")
            {
                NMJCommon.UpdateParam("DB" + tbDBPath.Text, cboDBShare.Text);
            }
            if (cboPCH.Text != "")
            {
                NMJCommon.UpdateParam("PCH" + tbDBPath.Text, cboPCH.Text);
            }
        }

        /// <summary>
        /// Writes the parameter store to persistent storage, except in a scheduled run, so
        /// command-line scans never overwrite interactive settings such as window layout.
        /// </summary>
        private void SaveParams()
        {
            if (!blScheduleRun) { NMJCommon.SaveParam(); }
        }
        /// <summary>
        /// Startup sequence once the form is visible: settings are loaded, then the update check
        /// and dependency check run, then the last database is reopened, and finally command-line
        /// work is done if this is a scheduled run. The order matters because LoadParams sets the
        /// menu checks, such as update checking and auto-open, that the later steps read.
        /// </summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            // A file with the .old suffix is left behind by a successful self-update in
            // CheckProgramUpdate, which renames the running executable before unpacking the new
            // one and restarts; it can only be deleted once that old process has exited.
            if (System.IO.File.Exists(Application.ExecutablePath + ".old") == true) { System.IO.File.Delete(Application.ExecutablePath + ".old"); }
            if (blScheduleRun == false) { this.Splash.BringToFront(); }
            // Forces a valid selection before LoadParams runs, so an empty or out-of-range saved
            // index still leaves both language combos with an item selected.
            if (tscboLanguage.SelectedIndex < 0) { tscboLanguage.SelectedIndex = 0; }
            if (micboLanguage.SelectedIndex < 0) { micboLanguage.SelectedIndex = 0; }

            // NMJCommon.LoadParam fills the shared store first; LoadParams then applies it to the
            // controls, and FormResize lays out the window using the restored size.
            NMJCommon.LoadParam();
            LoadParams();
            FormResize();

            this.btOpenDB.Image = global::NMJToolbox2.icons.Open_Folder;
            this.btSave.Image = global::NMJToolbox2.icons.Save_Disk;

            // Short-circuit evaluation means CheckProgramUpdate only runs when update checking is
            // enabled. If it returns true, an update was installed and a restart started, so the
            // rest of the interactive startup is skipped. In a scheduled run with update checking
            // on, CheckProgramUpdate returns true at once, so this block is skipped and control
            // goes straight to the command-line handling below.
            if (!tsmCheckForUpdatesAtStartup.Checked || CheckProgramUpdate() == false)
            {
                // In a scheduled run a failed dependency check is not reported here and startup
                // continues.
                if (MediaInfoCheck() == false && blScheduleRun == false)
                {
                    MessageBox.Show(NMJToolbox2.strings.ReqDLLMissing, NMJToolbox2.strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Application.Exit();
                    return;
                }

                // Param is passed as the source store; an empty result means no database was
                // remembered.
                tbDBPath.Text = NMJCommon.GetParam("LastDBOpen", Param);
                if (tbDBPath.Text != "" && blScheduleRun == false)
                {
                    if (miAutoOpenLastDB.Checked)
                    {
                        OpenPreviousDB(tbDBPath.Text);
                    }
                    else
                    {
                        // Without auto-open the user is asked; answering No clears the path box so
                        // UpdateParams will not re-save a database that was declined.
                        DialogResult r;
                        r = MessageBox.Show(NMJToolbox2.strings.OpenLastDB, NMJToolbox2.strings.ConfirmOpen, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (r == DialogResult.Yes)
                        {
                            OpenPreviousDB(tbDBPath.Text);
                        }
                        else
                        {
                            tbDBPath.Text = "";
                        }
                    }
                }

                // The splash screen is only hidden and disposed in an interactive run, matching
                // the earlier check that only brings it to the front in that case.
                if (blScheduleRun == false) { this.Splash.Hide(); }
                if (blScheduleRun == false) { this.Splash.Dispose(); }
                Application.UseWaitCursor = false;
                Application.UseWaitCursor = Application.UseWaitCursor;
            }


            // Command-line mode. The first argument is always treated as the database path, or as
            // a help request, and every later argument is a switch compared without regard to
            // case.
            if (blScheduleRun == true)
            {
                // A scheduled run with no arguments does nothing further and leaves the window
                // open.
                if (alArgs.Count == 0)
                {
                    return;

                }
                // Prompts are switched off and the form disabled so the unattended scan cannot
                // stop on a dialog or be disturbed by user input.
                if (miMinimizeOnCommandlineScan.Checked == true)
                {
                    this.WindowState = FormWindowState.Minimized;
                }
                tsmAllowPrompts.Checked = false;
                this.Enabled = false;

                string sDBFile = alArgs[0].ToString();
                bool blDisplayHelp = false;
                bool blScanVideo = false;
                bool blScanMusic = false;
                bool blScanPhoto = false;
                bool blScanIMDB = false;
                bool blCleanVideo = false;
                bool blCleanMusic = false;
                bool blCleanPhoto = false;
                if (alArgs[0].ToString().ToUpper() == "/HELP" || alArgs[0].ToString() == "/?")
                {
                    blDisplayHelp = true;
                }

                // With only the database argument, every scan and clean is enabled, so an argument
                // list of just mydb.db behaves like mydb.db /ALL. With any extra argument only the
                // named switches apply: mydb.db /MUSIC /CLEANMUSIC scans and cleans music only.
                if (alArgs.Count < 2)
                {
                    blScanVideo = true;
                    blScanMusic = true;
                    blScanPhoto = true;
                    blScanIMDB = true;
                    blCleanVideo = true;
                    blCleanMusic = true;
                    blCleanPhoto = true;
                }

                // Arguments equal to the database path are skipped by value, not by position, so a
                // repeated path is ignored as well.
                foreach (string sParam in alArgs)
                {
                    if (sParam != sDBFile)
                    {
                        if (sParam.ToUpper() == "/HELP" || sParam == "/?") { blDisplayHelp = true; }
                        if (sParam.ToUpper() == "/VIDEO") { blScanVideo = true; }
                        if (sParam.ToUpper() == "/PHOTO") { blScanPhoto = true; }
                        if (sParam.ToUpper() == "/MUSIC") { blScanMusic = true; }
                        if (sParam.ToUpper() == "/IMDB") { blScanIMDB = true; }
                        if (sParam.ToUpper() == "/CLEANVIDEO") { blCleanVideo = true; }
                        if (sParam.ToUpper() == "/CLEANMUSIC") { blCleanMusic = true; }
                        if (sParam.ToUpper() == "/CLEANPHOTO") { blCleanPhoto = true; }
                        if (sParam.ToUpper() == "/ALL")
                        {
                            blScanVideo = true;
                            blScanMusic = true;
                            blScanPhoto = true;
                            blScanIMDB = true;
                            blCleanVideo = true;
                            blCleanMusic = true;
                            blCleanPhoto = true;
                        }
                    }
                }
                // Help takes precedence over every other switch; when it is requested no database
                // is opened or scanned.
                if (blDisplayHelp == true)
                {
                    ArrayList alCommandline = new ArrayList();
                    alCommandline.Add(NMJToolbox2.strings.Help1);
                    alCommandline.Add("");
                    alCommandline.Add(NMJToolbox2.strings.Help2);
                    alCommandline.Add("");
                    // The help resource strings contain a literal backslash-t sequence, which is
                    // turned into a real tab so the switch names and descriptions line up in
                    // columns.
                    alCommandline.Add(NMJToolbox2.strings.Help3.Replace("\\t", "\t"));
                    alCommandline.Add(NMJToolbox2.strings.Help4.Replace("\\t", "\t"));
                    alCommandline.Add(NMJToolbox2.strings.Help5.Replace("\\t", "\t"));
                    alCommandline.Add(NMJToolbox2.strings.Help6.Replace("\\t", "\t"));
                    alCommandline.Add(NMJToolbox2.strings.Help7.Replace("\\t", "\t"));
                    alCommandline.Add(NMJToolbox2.strings.Help8.Replace("\\t", "\t"));
                    alCommandline.Add(NMJToolbox2.strings.Help9.Replace("\\t", "\t"));
                    alCommandline.Add(NMJToolbox2.strings.Help10.Replace("\\t", "\t"));
                    alCommandline.Add("");
                    alCommandline.Add(NMJToolbox2.strings.Help11);
                    alCommandline.Add(NMJToolbox2.strings.Help12);
                    // The error-list dialog is reused as a plain text viewer, with its list set to
                    // the help lines and its title and group label set to the argument-help
                    // caption.
                    frmErrorList errList = new frmErrorList
                    {
                        alErrors = alCommandline,
                        StartPosition = FormStartPosition.CenterScreen,
                        Text = NMJToolbox2.strings.ArgumentHelp,
                        sGroupBoxLabel = NMJToolbox2.strings.ArgumentHelp,
                        Width = 750,
                        Height = 350
                    };

                    errList.ShowDialog();
                }
                else
                {
                    tbDBPath.Text = sDBFile;
                    if (System.IO.File.Exists(sDBFile))
                    {
                        // DoEvents lets the UI finish processing after the database opens before
                        // the long-running operations start.
                        OpenPreviousDB(tbDBPath.Text);
                        Application.DoEvents();
                        // Cleaning of entries whose files are gone runs before scanning, and the
                        // three media scans run one after another, each with a single media type
                        // flag set, followed by the bulk rating fetch.
                        if (blCleanVideo || blCleanMusic || blCleanPhoto)
                        {
                            RemoveDeletedEntries(blCleanVideo, blCleanMusic, blCleanPhoto);
                        }
                        if (blScanVideo) { MediaScan(true, false, false, ""); }
                        if (blScanMusic) { MediaScan(false, true, false, ""); }
                        if (blScanPhoto) { MediaScan(false, false, true, ""); }
                        if (blScanIMDB) { BulkGetIMDBRatings(); }

                    }
                    else
                    {
                        MessageBox.Show(NMJToolbox2.strings.InvalidDBParam, NMJToolbox2.strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                // Pending messages are pumped before exiting so the UI can finish its last
                // updates; every scheduled run that reaches here ends the application, whether or
                // not the database file existed.
                Application.DoEvents();
                Application.Exit();
            }
        }
        /// <summary>
        /// Returns true when a new build has been installed and a restart launched, or immediately
        /// in a scheduled run; returns false when there is no update, the user declines, or the
        /// download or unpacking fails.
        /// </summary>
        private bool CheckProgramUpdate()
        {
            bool blReturn = false;
            if (blScheduleRun == true)
            {
                return true;
            }
            System.Type intType = System.Type.GetType("System.Int32");
            System.Reflection.Assembly FWAssembly = System.Reflection.Assembly.GetAssembly(intType);
            AssemblyName FWName = FWAssembly.GetName();
            System.Reflection.Assembly executing = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName name = executing.GetName();
            string sVersion = name.Version.ToString();
            // DownloadItem returns a local file path for the fetched item, or null when nothing
            // was obtained.
            string sFile = NMJCommon.DownloadItem("http://downloads.example/files/nmjt2latest.txt");
            if (sFile != null)
            {
                if (File.Exists(sFile))
                {
                    using (StreamReader w = File.OpenText(sFile))
                    {
                        ArrayList alVersion = new ArrayList();
                        string sLine = "";
                        while ((sLine = w.ReadLine()) != null)
                        {
                            alVersion.Add(sLine);
                        }
                        if (alVersion.Count > 1)
                        {
                            // Any difference in the string counts as an update, so a published
                            // version that is older than the running one also triggers the prompt.
                            if (sVersion != alVersion[0].ToString())
                            {
                                DialogResult rr;
                                rr = MessageBox.Show(string.Format(NMJToolbox2.strings.NewVersionAvailable, sVersion, alVersion[0].ToString()), NMJToolbox2.strings.UpdateVersion, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (rr == DialogResult.Yes)
                                {
                                    string sDownload = NMJCommon.DownloadItem("http://downloads.example/files/" + alVersion[1].ToString());
                                    if (sDownload != "")
                                    {
                                        if (System.IO.File.Exists(Application.ExecutablePath))
                                        {
                                            try
                                            {
                                                // A stale .old copy is removed first because
                                                // File.Move fails when the destination already
                                                // exists.
                                                if (System.IO.File.Exists(Application.ExecutablePath + ".old"))
                                                {
                                                    System.IO.File.Delete(Application.ExecutablePath + ".old");
                                                }
                                                // The running executable can be renamed but not
                                                // overwritten, so it is moved aside to make room for
                                                // the file unpacked from the archive.
                                                System.IO.File.Move(Application.ExecutablePath, Application.ExecutablePath + ".old");
                                                // On unpack failure, any partly extracted executable
                                                // is deleted and the original is renamed back, so
                                                // the installed program stays runnable.
                                                if (NMJCommon.UnzipFile(sDownload) == false)
                                                {
                                                    MessageBox.Show(NMJToolbox2.strings.UnzipErrorMessage, NMJToolbox2.strings.UnzipError);
                                                    System.IO.File.Delete(Application.ExecutablePath);
                                                    System.IO.File.Move(Application.ExecutablePath + ".old", Application.ExecutablePath);
                                                    return false;
                                                }
                                                blReturn = true;
                                            }
                                            catch (System.Exception errx)
                                            {
                                                MessageBox.Show(errx.Message);
                                                MessageBox.Show(string.Format(NMJToolbox2.strings.UpdateFailed, "NMJToolbox2.exe"), NMJToolbox2.strings.UpdateError);
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show(NMJToolbox2.strings.DownloadFailed, NMJToolbox2.strings.DownloadError);
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // After a successful swap a new process starts from the same path, now the new build,
            // and this instance exits; that new process removes the .old file on its own startup.
            if (blReturn == true)
            {
                System.Diagnostics.Process.Start(Application.ExecutablePath);
                Application.Exit();
            }
            return blReturn;
        }
        /// <summary>
        /// Returns true only when MediaInfo.dll exists beside the executable with the required
        /// version, after an optional download and replace, and System.Data.SQLite.dll is also
        /// present. A missing MediaInfo.dll returns false without any prompt.
        /// </summary>
        private bool MediaInfoCheck()
        {
            //check MediaInfo version and SQLite is loaded, if not, download
            bool blMediaInfo = false;
            string sInfoVersion;

            // Forward slashes are normalised to backslashes so the last separator can be found
            // reliably; cutting at it leaves the executable's folder, to which the DLL name is
            // appended.
            string s = Application.ExecutablePath.Replace('/', '\\');
            s = s.Substring(0, s.LastIndexOf("\\"));
            s += "\\MediaInfo.dll";

            if (File.Exists(s))
            {
                MediaInfoLib.MediaInfo MI = new MediaInfoLib.MediaInfo();
                // The Info_Version option both passes the application's identity string and
                // returns the library's version text, which must match MediaInfoVersionReqd
                // exactly.
                sInfoVersion = MI.Option("Info_Version", "0.7.0.0;NMJToolbox2;2.0.0.0");

                if (sInfoVersion != MediaInfoVersionReqd)
                {
                    DialogResult r;
                    r = MessageBox.Show(string.Format(NMJToolbox2.strings.InvalidMediaInfoDLL, sInfoVersion, MediaInfoVersionReqd), NMJToolbox2.strings.MediaInfoDLLError, MessageBoxButtons.YesNo, MessageBoxIcon.Hand);
                    // Choosing No on the version-mismatch prompt returns false, which makes an
                    // interactive startup show the missing-DLL error and exit.
                    if (r == DialogResult.Yes)
                    {
                        string sDownload = NMJCommon.DownloadItem("http://downloads.example/files/" + MediaInfoFile);
                        if (sDownload != "")
                        {
                            if (File.Exists(s))
                            {
                                try
                                {
                                    // The loaded DLL is renamed aside rather than deleted so it
                                    // can be restored; on unpack failure the new file is removed
                                    // and the old one moved back, and on success the renamed copy
                                    // is deleted.
                                    File.Move(s, s + ".old");
                                    if (NMJCommon.UnzipFile(sDownload) == false)
                                    {
                                        MessageBox.Show(NMJToolbox2.strings.UnzipErrorMessage, NMJToolbox2.strings.UnzipError);
                                        File.Delete(s);
                                        File.Move(s + ".old", s);
                                        return false;
                                    }
                                    File.Delete(s + ".old");
                                    blMediaInfo = true;
                                }
                                catch
                                {
                                    MessageBox.Show(string.Format(NMJToolbox2.strings.UpdateFailed, "MediaInfo.dll"), NMJToolbox2.strings.UpdateError);
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(NMJToolbox2.strings.DownloadFailed, NMJToolbox2.strings.DownloadError);
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    blMediaInfo = true;
                }
            }

            // s still holds the MediaInfo.dll path, so trimming it back to the last separator
            // gives the executable's folder again before the SQLite assembly name is appended.
            s = s.Substring(0, s.LastIndexOf("\\"));
            s += "\\System.Data.SQLite.dll";
            // The SQLite check only lowers the result; it never makes a failed MediaInfo check
            // succeed.
            if (blMediaInfo && !File.Exists(s))
            {
                blMediaInfo = false;
            }
            return blMediaInfo;
        }
        /// <summary>
        /// Decides whether the selection may move away from the record being edited. It returns
        /// true to continue and false to stop, either because a delete is in progress or because
        /// the user cancelled the save prompt. It compares drSavedRow, the row loaded into the
        /// editor, with the current control values, choosing the fields by tab index and tree level
        /// through ndPrevNode.
        /// </summary>
        private bool CheckRecordsChanged()
        {
            // With no row, or a row already removed from its table, there is nothing to compare,
            // so navigation is allowed.
            if (drSavedRow == null)
            {
                return true;
            }
            if (drSavedRow.RowState == DataRowState.Detached)
            {
                return true;
            }
            // Tab index 3 is never compared and always allows navigation; on the other tabs a
            // delete in progress returns false before any comparison.
            if (tabControl1.SelectedIndex == 3)
            {
                return true;
            }
            else
            {
                if (DeleteInProgress == true) { return false; }
            }
            if (drSavedRow.ItemArray.Length < 1)
            {
                return true;
            }
            bool blTagChanged = false;
            bool blReturn = true;
            // oData receives a copy of the row's values through ItemArray.CopyTo.
            object[] oData = new object[drSavedRow.ItemArray.GetLength(0)];
            drSavedRow.ItemArray.CopyTo(oData, 0);

            string sDate = "";
            string sDateGB = "";
            DialogResult r;
            switch (tabControl1.SelectedIndex)
            {
                // Tab 0, movies: a level 0 node compares the show-level fields, and deeper nodes
                // compare the video's technical fields.
                case 0:
                    // The date picker is formatted with DateToString before comparison, so the
                    // stored column and the control are compared as strings in the same format.
                    sDate = NMJCommon.DateToString(dtiReleaseDate.Value, true);
                    if (ndPrevNode.Level == 0)
                    {
                        // Columns are matched by position, for example column 10 against the
                        // certificate box and column 11 against the runtime in seconds. The
                        // synopsis is passed through MakeSafe before comparison, so it is compared
                        // in its stored form.
                        if (drSavedRow[10].ToString() == tbCertificate.Text && drSavedRow[5].ToString() == tbShowYear.Text && drSavedRow[6].ToString() == sDate
                            && drSavedRow[24].ToString() == tbShowContentID.Text && drSavedRow[13].ToString() == tbShowIMDBID.Text && drSavedRow[25].ToString() == tbShowRating.Text
                            && drSavedRow[11].ToString() == NMJCommon.GetSeconds(nudMovieHours.Value.ToString(), nudMovieMins.Value.ToString(), nudMovieSecs.Value.ToString())
                            && drSavedRow[44].ToString() == NMJCommon.MakeSafe(tbSynopsis.Text) && drSavedRow[4].ToString() == tbShowTotalItems.Text
                            && drSavedRow[15].ToString() == cboShowTitleType.SelectedIndex.ToString())
                        {
                        }
                        else
                        {
                            blTagChanged = true;
                        }
                    }
                    else
                    {
                        // videos
                        lblHiddenRuntimeSecs.Text = NMJCommon.GetSeconds(nudVideoHours.Value.ToString(), nudVideoMins.Value.ToString(), nudVideoSecs.Value.ToString());

                        if (drSavedRow[53].ToString() != tbMediaResolution.Text || drSavedRow[58].ToString() != tbMediaCodec.Text ||
                            drSavedRow[56].ToString() != tbMediaAspect.Text || drSavedRow[54].ToString() != tbMediaWidth.Text ||
                            drSavedRow[52].ToString() != lblHiddenRuntimeSecs.Text || drSavedRow[57].ToString() != tbMediaSystem.Text ||
                            drSavedRow[55].ToString() != tbMediaHeight.Text || drSavedRow[59].ToString() != tbMediaFPS.Text ||
                            ((drSavedRow[35].ToString() == "1" && !chk3D.Checked) || (drSavedRow[35].ToString() != "1" && chk3D.Checked)))
                        {
                            blTagChanged = true;
                        }
                    }
                    break;
                // Tab 1, TV: tree level 0 is a series, level 1 a season and level 2 an episode.
                // Each level compares against its own columns.
                case 1:
                    sDate = DefaultDate;
                    if (drSavedRow[6].ToString() != "")
                    {
                        // Stored dates are parsed with the en-GB culture, day before month, so
                        // they read the same on any machine locale before being reformatted; an
                        // empty column falls back to DefaultDate.
                        sDate = NMJCommon.DateToString(Convert.ToDateTime(drSavedRow[6], new System.Globalization.CultureInfo("en-GB")), true);
                    }
                    switch (ndPrevNode.Level)
                    {
                        case 0:
                            sDate = DefaultDate;
                            if (drSavedRow[40].ToString() != "")
                            {
                                sDate = NMJCommon.DateToString(Convert.ToDateTime(drSavedRow[40], new System.Globalization.CultureInfo("en-GB")), true);
                            }
                            if (NMJCommon.DateToString(dateSeriesRelease.Value, true) != sDate ||
                                tbSeriesYear.Text != drSavedRow[63].ToString() ||
                                tbSeriesContentID.Text != drSavedRow[38].ToString() ||
                                tbSeriesIMDBID.Text != drSavedRow[22].ToString() || tbSeriesCert.Text != drSavedRow[19].ToString() ||
                                tbSeriesRating.Text != drSavedRow[25].ToString() || tbSeriesSynopsis.Text != NMJCommon.GetSeriesSynopsis((drSavedRow[67].ToString()), tbDBPath.Text))
                            {
                                blTagChanged = true;
                            }
                            break;
                        case 1:
                            sDate = DefaultDate;
                            if (drSavedRow[41].ToString() != "")
                            {
                                sDate = NMJCommon.DateToString(Convert.ToDateTime(drSavedRow[41], new System.Globalization.CultureInfo("en-GB")), true);
                            }
                            if (NMJCommon.DateToString(dateSeriesRelease.Value, true) != sDate)
                            {
                                blTagChanged = true;
                            }
                            if (tbSeriesYear.Text != drSavedRow[64].ToString())
                            {
                                blTagChanged = true;
                            }
                            if (tbSeriesContentID.Text != drSavedRow[39].ToString())
                            {
                                blTagChanged = true;
                            }
                            if (tbSeriesIMDBID.Text != drSavedRow[23].ToString())
                            {
                                blTagChanged = true;
                            }
                            if (tbSeriesCert.Text != drSavedRow[21].ToString())
                            {
                                blTagChanged = true;
                            }
                            if (tbSeriesRating.Text != drSavedRow[25].ToString())
                            {
                                blTagChanged = true;
                            }
                            if (tbSeriesSynopsis.Text != NMJCommon.GetSeriesSynopsis((drSavedRow[68].ToString()), tbDBPath.Text))
                            {
                                blTagChanged = true;
                            }
                            break;
                        case 2:
                            sDateGB = DefaultDate;
                            if (drSavedRow[6].ToString() != "")
                            {
                                // The episode date uses DateToString with false, so it matches the
                                // aired-date control's Text rather than a DateTimePicker value.
                                sDateGB = NMJCommon.DateToString(Convert.ToDateTime(drSavedRow[6], new System.Globalization.CultureInfo("en-GB")), false);
                            }
                            if (tbEpResolution.Text != drSavedRow[53].ToString() ||
                                tbEpisodeCert.Text != drSavedRow[10].ToString() ||
                                tbEpWidth.Text != drSavedRow[54].ToString() ||
                                tbEpHeight.Text != drSavedRow[55].ToString() ||
                                tbEpCodec.Text != drSavedRow[58].ToString() ||
                                tbEpFPS.Text != drSavedRow[59].ToString() ||
                                tbEpAspect.Text != drSavedRow[56].ToString() ||
                                NMJCommon.GetSeconds(nudEpHours.Value.ToString(), nudEpMins.Value.ToString(), nudEpSecs.Value.ToString()) != drSavedRow[11].ToString() ||
                                tbEpSystem.Text != drSavedRow[57].ToString() ||
                                tbEpFileSize.Text != drSavedRow[34].ToString() ||
                                tbEpisodeSynopsis.Text != NMJCommon.MakeUnsafe(drSavedRow[44].ToString()) ||
                                tbEpContentID.Text != drSavedRow[24].ToString() ||
                                tbEpIMDBID.Text != drSavedRow[13].ToString() ||
                                tbEpisodeNo.Text != drSavedRow[70].ToString() ||
                                dtOriginalAired.Text != sDateGB)
                            {
                                blTagChanged = true;
                            }
                            break;
                    }
                    break;
                // Tab 2, music: tree level 0 is an album and deeper levels are tracks. Search
                // titles are run through MakeUnsafe before comparison, like the episode synopsis.
                case 2:
                    if (ndPrevNode.Level == 0)
                    {
                        if (tbAlbumSearchTitle.Text != NMJCommon.MakeUnsafe(drSavedRow[36].ToString()) || tbAlbumLanguage.Text != drSavedRow[35].ToString() ||
                            tbAlbumTotalTracks.Text != drSavedRow[37].ToString() || NMJCommon.DateToString(dtpAlbumReleased.Value, true) != drSavedRow[38].ToString())
                        {
                            blTagChanged = true;
                        }
                    }
                    else
                    {
                        // The stored track date is parsed with StringToDate and reformatted with
                        // the short form so it lines up with the picker's Text.
                        if (dtpTrackReleased.Text != NMJCommon.DateToString(NMJCommon.StringToDate(drSavedRow[15].ToString(), true), false) ||
                            tbTrackBitrate.Text != drSavedRow[13].ToString() || tbTrackFormat.Text != drSavedRow[7].ToString() ||
                            tbTrackNumber.Text != drSavedRow[14].ToString() || tbTrackPath.Text != drSavedRow[3].ToString() ||
                            tbTrackPlayCount.Text != drSavedRow[12].ToString() || tbTrackRating.Text != drSavedRow[9].ToString() ||
                            tbTrackRuntime.Text != drSavedRow[6].ToString() || tbTrackSearchTitle.Text != NMJCommon.MakeUnsafe(drSavedRow[2].ToString()) ||
                            tbTrackSize.Text != drSavedRow[11].ToString())
                        {
                            blTagChanged = true;
                        }
                    }
                    break;
            }
            // When AutoSave is checked a change is saved without asking. Otherwise Yes saves, No
            // discards and continues, and Cancel returns false so the caller keeps the current
            // selection.
            if (blTagChanged == true)
            {
                if (this.autoSaveToolStripMenuItem.Checked)
                {
                    r = DialogResult.Yes;
                }
                else
                {
                    r = MessageBox.Show(NMJToolbox2.strings.DataChangedSave, NMJToolbox2.strings.SaveChanges, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                }
                if (r == DialogResult.Yes)
                {
                    SaveRecord();
                }
                if (r == DialogResult.Cancel)
                {
                    blReturn = false;
                }
            }
            return blReturn;
        }
    }
}
