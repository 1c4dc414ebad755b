/*
 * Lists media files found on disk under the database's scan folders whose paths are not yet
 * recorded in the database. The caller sets DBPath and the two filters, and the Shown handler
 * checks them. btReport_Click loads the recorded paths and the matching filter, then runs BaseScan
 * on a BackgroundWorker. It blocks on a modal progress dialog until RunWorkerCompleted closes it,
 * and only then sorts the results and writes them to the text box. AllFiles, dtPaths, FilesFilter
 * and blVideoScan are set on the UI thread before the worker starts, filled or read by BaseScan,
 * and read back after the dialog closes.
 */
using System;
using System.Collections;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

namespace NMJToolbox2
{
  	public class frmScan : System.Windows.Forms.Form
  	{
	    private class AddBackWorkParams
	    {
		    public System.Data.DataTable dtDBPaths;
		    public string RunType;
		    public string SeriesID;
		    public string SeasonID;
		    public string[] FilePaths;
		    public System.Windows.Forms.TreeView tvTV;
		    public string SeriesIMDBID;
	    }

        private BackgroundWorker bwProgressBar;
        private frmProgress frmThreadProgress;
        /// <summary>
        /// DBPath, VideoFilter and AudioFilter must be set by the caller before the form is shown.
        /// </summary>
        public string DBPath = "";
        public string VideoFilter = "";
        public string AudioFilter = "";
        private string FilesFilter = "";
        /// <summary>
        /// Paths already recorded in the database, reloaded for each report; BaseScan looks entries
        /// up by their PATH column.
        /// </summary>
        private System.Data.DataTable dtPaths = new System.Data.DataTable();
        /// <summary>
        /// First holds every file found on disk, then is cleared and reused for the output lines.
        /// </summary>
        private System.Collections.ArrayList AllFiles = new System.Collections.ArrayList();
        private bool blVideoScan = true; // true - video, false - audio.
        /// <summary>
        /// Counts the output lines not found in the database; it is reset at the start of each
        /// report.
        /// </summary>
        private int MissingEntriesCount;
	    private System.ComponentModel.IContainer components;
	    private System.Windows.Forms.GroupBox groupBox1;
	    private System.Windows.Forms.Button btExit;
	    private System.Windows.Forms.Button btReport;
	    private System.Windows.Forms.StatusStrip ssReport;
	    private System.Windows.Forms.ToolStripStatusLabel slReport;
	    private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rbAudio;
	    private System.Windows.Forms.RadioButton rbVideo;
        private TextBox tbOutput;

	    public frmScan()
	    {
		    InitializeComponent();
	    }

  	    private void btExit_Click(object sender, System.EventArgs e)
  	    {
    	    // When the form is shown with ShowDialog, setting DialogResult closes it and returns
    	    // OK.
    	    DialogResult = DialogResult.OK;
  	    }

  	    private void btReport_Click(object sender, System.EventArgs e)
        {
            MissingEntriesCount = 0;
            slReport.Text = strings.GettingPaths + "...";
            // The radio buttons pick which recorded paths and which filter are used; BaseScan
            // separately uses blVideoScan for the search category and the summary label.
            if (rbAudio.Checked)
            {
                dtPaths = NMJCommon.ScannerGetPaths("MUSIC", DBPath);
                FilesFilter = AudioFilter;
            }
            if (rbVideo.Checked)
            {
                FilesFilter = VideoFilter;
                dtPaths = NMJCommon.ScannerGetPaths("VIDEO", DBPath);
            }

            #region  "Start the backgroundworker"
            AddBackWorkParams bwp = new AddBackWorkParams();

            // Create a background worker thread that ReportsProgress
            // Hook up the appropriate events.
            frmThreadProgress = new frmProgress();
            // A new worker is created for each report, and the handlers are attached to that new
            // instance.
            this.bwProgressBar = new System.ComponentModel.BackgroundWorker();
            this.bwProgressBar.WorkerReportsProgress = true;

            this.bwProgressBar.DoWork += new DoWorkEventHandler(this.bwProgressBar_DoWork);
            this.bwProgressBar.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwProgressBar_RunWorkerCompleted);
            this.bwProgressBar.ProgressChanged += new ProgressChangedEventHandler(this.bwProgressBar_ProgressChanged);

            // Run the background worker
            bwProgressBar.RunWorkerAsync(bwp);

            // Show the progress dialog and set its location
            frmThreadProgress.StartPosition = FormStartPosition.CenterParent;
            frmThreadProgress.Text = strings.ScanningFolders;
            // ShowDialog blocks here until bwProgressBar_RunWorkerCompleted closes the dialog, so
            // the code below runs only after the scan has finished or failed.
            frmThreadProgress.ShowDialog();
            #endregion
            // Sorting also moves the count line, which BaseScan appends last, into plain string
            // order among the paths.
            AllFiles.Sort();
            slReport.Text = "Reporting...";
            ssReport.Update();

            PopulateDisplay();
            slReport.Text = strings.ReportComplete + "...";
            Cursor.Current = Cursors.Default;
            ssReport.Update();
        }

        private void BaseScan()
        {
            // Clearing first keeps a repeated report from mixing in files from the previous run.
            AllFiles.Clear();
            System.Collections.ArrayList alPaths = new System.Collections.ArrayList();
            System.Collections.ArrayList alAllFiles = new System.Collections.ArrayList();
            alPaths = GetPaths(alPaths);
            if (alPaths.Count > 0)
            {
                Cursor.Current = Cursors.WaitCursor;

                // The extensions are the text between the first and second '|' of the filter with
                // '*' removed: "Video|*.avi;*.mkv|All|*.*" gives ".avi" and ".mkv". With fewer
                // than two '|' the Substring call throws, and the exception reaches
                // RunWorkerCompleted as e.Error.
                string sTemp = FilesFilter.Substring(FilesFilter.IndexOf("|") + 1);
                sTemp = sTemp.Substring(0, sTemp.IndexOf("|"));
                sTemp = sTemp.Replace("*", "");
                string[] sFilters = sTemp.Split(';');
                // The progress text packs fields separated by '|', and the last field is a
                // percentage written as text.
                bwProgressBar.ReportProgress(0, strings.ScanningPaths + "||0");
                foreach (string sPath in alPaths)
                {
                    // DirSearch is given the accumulated list and its result is stored back, so
                    // files from all scan folders end up in AllFiles.
                    if (blVideoScan)
                        AllFiles = NMJCommon.DirSearch(sPath, AllFiles, "VIDEO", bwProgressBar);
                    else
                        AllFiles = NMJCommon.DirSearch(sPath, AllFiles, "MUSIC", bwProgressBar);
                }
                int iCount = 0;
                foreach (string sFile in AllFiles)
                {
                    // The percentage in the text is the loop position: at 25 of 200 files, 12.5
                    // goes through Convert.ToInt16 to 12, because ties round to the even number.
                    bwProgressBar.ReportProgress(30, strings.Filtering + " " + sFile + "|...|" + Convert.ToInt16((double)iCount / (double)AllFiles.Count * (double)100).ToString());
                    // VIDEO_TS.IFO files never reach the output, whatever the filter holds.
                    if (!sFile.ToUpper().EndsWith("VIDEO_TS.IFO"))
                    {
                        // A file matching more than one extension, such as .ts and .m2ts for
                        // x.m2ts, is added once per match; the consecutive-path check below
                        // reduces this to one output line.
                        foreach (string sExtension in sFilters)
                        {
				            if (sFile.ToLower().EndsWith(sExtension.ToLower()))
                            {
                                alAllFiles.Add(sFile);
                            }
                        }
                    }
                    iCount++;
                }
                iCount = 0;                
                string sFilename = "";

                AllFiles.Clear();                
                foreach (string sFile in alAllFiles)
                {
                    // Element 3 of the converted path is the value compared against dtPaths.
                    // Single quotes are doubled so the path can sit inside the quoted Select
                    // filter.
                    string[] sWDBFilename = NMJCommon.WindowsToPCHPath(sFile, DBPath);
                    sWDBFilename[3] = sWDBFilename[3].Replace("'","''");
                    // Blu-ray and DVD structures are compared as their enclosing folder, so
                    // /Movies/X/BDMV/STREAM/1.m2ts is looked up as /Movies/X.
                    if (sWDBFilename[3].Contains("/BDMV"))
                    {
                        sWDBFilename[3] = sWDBFilename[3].Substring(0, sWDBFilename[3].LastIndexOf("/BDMV"));
                    }
                    if (sWDBFilename[3].Contains("/VIDEO_TS"))
                    {
                        sWDBFilename[3] = sWDBFilename[3].Substring(0, sWDBFilename[3].LastIndexOf("/VIDEO_TS"));
                    }
                    // sFilename remembers the last missing path, so a run of files from the same
                    // disc folder is checked and counted once.
                    if (sWDBFilename[3] != sFilename && dtPaths.Select("PATH='" + sWDBFilename[3] + "'").Length < 1)
                    {                        
                        sFilename = sWDBFilename[3];
                            bwProgressBar.ReportProgress(60, "Checking " + sFile + "|...|" + Convert.ToInt16((double)iCount / (double)alAllFiles.Count * (double)100).ToString());
                        string sLine = sFile;
                        // The displayed line is the Windows path cut at the first \BDMV or
                        // \VIDEO_TS plus a label, so D:\Movies\X\BDMV\STREAM\1.m2ts shows as
                        // D:\Movies\X (Blu-Ray).
                        if (sFile.Contains(@"\BDMV"))
                            sLine = sFile.Substring(0, sFile.IndexOf(@"\BDMV")) + " (Blu-Ray)";
                        if (sFile.Contains(@"\VIDEO_TS"))
                            sLine = sFile.Substring(0, sFile.IndexOf(@"\VIDEO_TS")) + " (DVD)";
                        // Consecutive duplicate lines are dropped, and only lines that are
                        // actually added raise MissingEntriesCount.
                        if (AllFiles.Count == 0 || sLine != AllFiles[AllFiles.Count - 1].ToString())
                        {
                            AllFiles.Add(sLine);
                            MissingEntriesCount++;
                        }
                    }
                    iCount++;
                }
                if (MissingEntriesCount > 0)
                {
                    if (blVideoScan)
                        AllFiles.Add(MissingEntriesCount.ToString() + " Video Files Not In The Database");
                    else
                        AllFiles.Add(MissingEntriesCount.ToString() + " Audio Files Not In The Database");
                }
                bwProgressBar.ReportProgress(100, "Complete|...|100");
            }
        }
        
  	    private System.Collections.ArrayList GetPaths(System.Collections.ArrayList alPaths)
  	    {
          // Scan folders come from the SCAN_DIRS table, and with none listed the database path
          // itself is scanned. Element 3 of each converted path is what DirSearch searches, and
          // the list passed in is filled and returned.
          System.Data.DataTable dtScanDirs = NMJCommon.GetTable("Select * FROM SCAN_DIRS", DBPath);
          if (dtScanDirs.Rows.Count == 0)
          {
              string[] sPath = NMJCommon.PCHToWindowsPath(DBPath, DBPath);
              alPaths.Add(sPath[3]);
          }
          else
          {
              foreach (DataRow drow in dtScanDirs.Rows)
              {
                  string[] sPath = NMJCommon.PCHToWindowsPath(drow["DIRECTORY"].ToString(), DBPath);
                  alPaths.Add(sPath[3]);
              }
          }
          return alPaths;
  	    }

  	    private void frmScan_Shown(object sender, System.EventArgs e)
  	    {
            string sErr = "";
            // Each later check overwrites sErr, so when several values are empty only the last
            // failing check's message is shown, with the database path message taking precedence.
            if (VideoFilter == "")
            {
                sErr = "Video File type filer is empty - cannot continue";
            }
            if (AudioFilter == "")
            {
                sErr = "Audio File type filer is empty - cannot continue";
            }
            if (DBPath == "")
            {
                sErr = "Database path is empty - cannot continue";
            }
            if (sErr != "")
            {
                MessageBox.Show(sErr, "Problem Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Closing from Shown ends the form before the user can start a report.
                Close();
            }
  	    }

        private void PopulateDisplay()
        {
            tbOutput.Clear();
            foreach (string s in AllFiles)
            {
                // Each line is appended to Text followed by a newline, so the output ends with an
                // empty line.
                tbOutput.Text += s + Environment.NewLine;
            }
        }

        #region  "BackgroundWorker Code"
        private void bwProgressBar_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; an exception thrown by BaseScan is delivered to
            // RunWorkerCompleted as e.Error.
            AddBackWorkParams bwp = (AddBackWorkParams)e.Argument;            
                    BaseScan();
        }

        private void bwProgressBar_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Raised on the UI thread that created the worker, so the progress dialog can be
            // updated directly with the percentage and the '|'-separated text.
            frmThreadProgress.ProgressValue = e.ProgressPercentage;
            frmThreadProgress.ProgressString = e.UserState.ToString();
        }

        private void bwProgressBar_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closing the dialog releases ShowDialog in btReport_Click. On failure AllFiles is
            // emptied, so that method shows a blank result after the error message.
            frmThreadProgress.Close();
            if (e.Error != null)
            {
                AllFiles.Clear();
                MessageBox.Show(e.Error.Message, "Problem Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
#endregion

        private void rbAudio_CheckedChanged(object sender, EventArgs e)
        {
            // These flags do not read the radio buttons' Checked state; each handler sets its
            // value whenever its own button's state changes.
            blVideoScan = false;
        }

        private void rbVideo_CheckedChanged(object sender, EventArgs e)
        {
            blVideoScan = true;
        }

	    /// <summary>
    	/// Clean up any resources being used.
    	/// </summary>
    	protected override void Dispose( bool disposing )
    	{
      		if( disposing )
      		{
        		if (components != null) 
        		{
          			components.Dispose();
        		}
      		}
      		base.Dispose( disposing );
    	}
	
  		#region Windows Form Designer generated code
  		/// <summary>
  		/// Required method for Designer support - do not modify
  		/// the contents of this method with the code editor.
  		/// </summary>
  		private void InitializeComponent()
  	    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmScan));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbOutput = new System.Windows.Forms.TextBox();
            this.btExit = new System.Windows.Forms.Button();
            this.btReport = new System.Windows.Forms.Button();
            this.ssReport = new System.Windows.Forms.StatusStrip();
            this.slReport = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbAudio = new System.Windows.Forms.RadioButton();
            this.rbVideo = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.ssReport.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tbOutput);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tbOutput
            // 
            resources.ApplyResources(this.tbOutput, "tbOutput");
            this.tbOutput.Name = "tbOutput";
            // 
            // btExit
            // 
            resources.ApplyResources(this.btExit, "btExit");
            this.btExit.Name = "btExit";
            this.btExit.UseVisualStyleBackColor = true;
            this.btExit.Click += new System.EventHandler(this.btExit_Click);
            // 
            // btReport
            // 
            resources.ApplyResources(this.btReport, "btReport");
            this.btReport.Name = "btReport";
            this.btReport.UseVisualStyleBackColor = true;
            this.btReport.Click += new System.EventHandler(this.btReport_Click);
            // 
            // ssReport
            // 
            resources.ApplyResources(this.ssReport, "ssReport");
            this.ssReport.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slReport});
            this.ssReport.Name = "ssReport";
            // 
            // slReport
            // 
            resources.ApplyResources(this.slReport, "slReport");
            this.slReport.Name = "slReport";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.rbAudio);
            this.groupBox2.Controls.Add(this.rbVideo);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // rbAudio
            // 
            resources.ApplyResources(this.rbAudio, "rbAudio");
            this.rbAudio.Name = "rbAudio";
            this.rbAudio.UseVisualStyleBackColor = true;
            this.rbAudio.CheckedChanged += new System.EventHandler(this.rbAudio_CheckedChanged);
            // 
            // rbVideo
            // 
            resources.ApplyResources(this.rbVideo, "rbVideo");
            this.rbVideo.Checked = true;
            this.rbVideo.Name = "rbVideo";
            this.rbVideo.TabStop = true;
            this.rbVideo.UseVisualStyleBackColor = true;
            this.rbVideo.CheckedChanged += new System.EventHandler(this.rbVideo_CheckedChanged);
            // 
            // frmScan
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.ssReport);
            this.Controls.Add(this.btReport);
            this.Controls.Add(this.btExit);
            this.Controls.Add(this.groupBox1);
            this.Name = "frmScan";
            this.Shown += new System.EventHandler(this.frmScan_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ssReport.ResumeLayout(false);
            this.ssReport.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
	    }
	    #endregion
	}
}
