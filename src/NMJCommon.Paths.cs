using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace NMJToolbox2
{
    internal static partial class NMJCommon
    {
        /// <summary>
        /// The player's scan folders (SCAN_DIRS) with the Windows folder each maps to. The Windows
        /// folder is the setting stored under the player folder as key (frmPaths.UpdatePathParam).
        /// Kept until ClearPaths or PathsChanged, or until another database is asked for.
        /// </summary>
        private static DataTable dtPathPairs = null;
        private static string sPathPairsDB = "";

        /// <summary>The main title of a Blu-ray folder: the playlist that plays the most data.</summary>
        internal class BigMPLS
        {
            public string MPLSName = "";
            public long Size = 0;
        }

        internal static void ClearPaths()
        {
            dtPathPairs = null;
            sPathPairsDB = "";
        }

        /// <summary>Called once frmPaths has saved its changes: the pairs are read again on next use.</summary>
        internal static void PathsChanged()
        {
            ClearPaths();
        }

        private static DataTable GetPathPairs(string DBPath)
        {
            if (dtPathPairs == null || sPathPairsDB != DBPath)
            {
                DataTable dt = GetTable("SELECT ID, DIRECTORY, CATEGORY FROM SCAN_DIRS", DBPath);
                if (dt == null)
                {
                    dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("DIRECTORY");
                    dt.Columns.Add("CATEGORY");
                }
                dt.Columns.Add("WINDOWS_PATH", typeof(string));
                foreach (DataRow dr in dt.Rows)
                {
                    string sWindows = "";
                    if (dr["DIRECTORY"].ToString() != "")
                    {
                        sWindows = GetParam(dr["DIRECTORY"].ToString(), "");
                    }
                    dr["WINDOWS_PATH"] = sWindows == null ? "" : sWindows;
                }
                dtPathPairs = dt;
                sPathPairsDB = DBPath;
            }
            return dtPathPairs;
        }

        /// <summary>
        /// Maps a player path to the Windows path. Returns { SCAN_DIRS ID, player folder, Windows
        /// folder, Windows path, CATEGORY }, or "-1" in every element when no pair holds the path.
        /// The longest matching folder wins. A Windows path that is given (such as the database
        /// path itself) comes back as the share it lies in: the folder above nmj_database.
        /// </summary>
        internal static string[] PCHToWindowsPath(string PCHPath, string DBPath)
        {
            string[] sResult = new string[] { "-1", "-1", "-1", "-1", "-1" };
            if (PCHPath == null || PCHPath == "")
            {
                return sResult;
            }
            if (!PCHPath.Contains("/") && PCHPath.Contains("\\"))
            {
                sResult[3] = PCHPath;
                if (PCHPath.ToLower().Contains("\\nmj_database"))
                {
                    sResult[3] = PCHPath.Substring(0, PCHPath.ToLower().IndexOf("\\nmj_database"));
                }
                return sResult;
            }
            int iBest = -1;
            foreach (DataRow dr in GetPathPairs(DBPath).Rows)
            {
                string sDir = dr["DIRECTORY"].ToString();
                string sWindows = dr["WINDOWS_PATH"].ToString();
                if (sDir == "" || sWindows == "")
                {
                    continue;
                }
                string sDirSlash = sDir.EndsWith("/") ? sDir : sDir + "/";
                if ((PCHPath + "/").StartsWith(sDirSlash) && sDirSlash.Length > iBest)
                {
                    iBest = sDirSlash.Length;
                    string sRest = PCHPath.Length > sDirSlash.Length ? PCHPath.Substring(sDirSlash.Length) : "";
                    sResult[0] = dr["ID"].ToString();
                    sResult[1] = sDir;
                    sResult[2] = sWindows;
                    sResult[3] = sWindows.TrimEnd('\\') + (sRest == "" ? "" : "\\" + sRest.Replace('/', '\\'));
                    sResult[4] = dr["CATEGORY"].ToString();
                }
            }
            return sResult;
        }

        /// <summary>
        /// Maps a Windows path to the player path. Returns { SCAN_DIRS ID, player folder, Windows
        /// folder, player path, CATEGORY }, or "-1" in every element when the path lies under no
        /// mapped folder. Folders compare without regard to case, as Windows does.
        /// </summary>
        internal static string[] WindowsToPCHPath(string WindowsPath, string DBPath)
        {
            string[] sResult = new string[] { "-1", "-1", "-1", "-1", "-1" };
            if (WindowsPath == null || WindowsPath == "")
            {
                return sResult;
            }
            int iBest = -1;
            foreach (DataRow dr in GetPathPairs(DBPath).Rows)
            {
                string sDir = dr["DIRECTORY"].ToString();
                string sWindows = dr["WINDOWS_PATH"].ToString();
                if (sDir == "" || sWindows == "")
                {
                    continue;
                }
                string sWinSlash = sWindows.TrimEnd('\\') + "\\";
                if ((WindowsPath + "\\").StartsWith(sWinSlash, StringComparison.OrdinalIgnoreCase) && sWinSlash.Length > iBest)
                {
                    iBest = sWinSlash.Length;
                    string sRest = WindowsPath.Length > sWinSlash.Length ? WindowsPath.Substring(sWinSlash.Length) : "";
                    sResult[0] = dr["ID"].ToString();
                    sResult[1] = sDir;
                    sResult[2] = sWindows;
                    sResult[3] = (sDir.EndsWith("/") ? sDir : sDir + "/") + sRest.Replace('\\', '/');
                    sResult[4] = dr["CATEGORY"].ToString();
                }
            }
            return sResult;
        }

        /// <summary>
        /// The Windows path of an image named in the database. Images the program saves are stored
        /// as [/share/]nmj_database/media/...; they lie under the database's own folder
        /// (NMJFolderPath). Any other image path is mapped as a player path. "" when unknown.
        /// </summary>
        internal static string GetImageWindowsPath(string ImagePath, string NMJFolder, string NMJFolderPath, string DBPath)
        {
            if (ImagePath == null || ImagePath.Trim() == "")
            {
                return "";
            }
            if (NMJFolder != "" && ImagePath.Contains(NMJFolder + "/"))
            {
                string sRest = ImagePath.Substring(ImagePath.IndexOf(NMJFolder + "/") + NMJFolder.Length + 1);
                return NMJFolderPath + sRest.Replace('/', '\\');
            }
            string[] sPath = PCHToWindowsPath(ImagePath, DBPath);
            if (sPath[0] != "-1")
            {
                return sPath[3];
            }
            return "";
        }

        /// <summary>
        /// "VIDEO", "MUSIC" or "PHOTO": the PATH of every file of that kind already in the database.
        /// </summary>
        internal static DataTable ScannerGetPaths(string ScanType, string DBPath)
        {
            string sSQL = "SELECT PATH FROM VIDEOS";
            if (ScanType == "MUSIC")
            {
                sSQL = "SELECT PATH FROM SONGS";
            }
            else if (ScanType == "PHOTO")
            {
                sSQL = "SELECT PATH FROM PHOTOS";
            }
            DataTable dt = GetTable(sSQL, DBPath);
            if (dt == null)
            {
                dt = new DataTable();
                dt.Columns.Add("PATH");
            }
            return dt;
        }

        /// <summary>
        /// Adds the Windows folder of each scan folder that has one. With no scan folders, the share
        /// that holds the database is used.
        /// </summary>
        internal static ArrayList ScannerGetPaths(ArrayList Paths, string DBPath)
        {
            DataTable dt = GetPathPairs(DBPath);
            if (dt.Rows.Count == 0)
            {
                Paths.Add(PCHToWindowsPath(DBPath, DBPath)[3]);
            }
            foreach (DataRow dr in dt.Rows)
            {
                string sWindows = dr["WINDOWS_PATH"].ToString();
                if (sWindows != "" && !Paths.Contains(sWindows))
                {
                    Paths.Add(sWindows);
                }
            }
            return Paths;
        }

        /// <summary>True when the scan folder's CATEGORY mask holds the ScanType bit (see ScanType).</summary>
        internal static bool ValidScanDirType(int ScanTypeBit, int Category)
        {
            return (Category & ScanTypeBit) == ScanTypeBit;
        }

        /// <summary>
        /// The folder of a DVD or Blu-ray rip from a path inside it, e.g. X:\Film\VIDEO_TS\VTS_01_1.VOB
        /// gives X:\Film. A player path is mapped to Windows first. Other paths come back unchanged.
        /// </summary>
        internal static string GetFolderRipPath(string MediaPath, string DBPath)
        {
            if (MediaPath.Contains("/"))
            {
                string[] sPath = PCHToWindowsPath(MediaPath, DBPath);
                if (sPath[0] != "-1")
                {
                    MediaPath = sPath[3];
                }
            }
            string sUpper = MediaPath.ToUpper();
            if (sUpper.Contains("\\VIDEO_TS"))
            {
                return MediaPath.Substring(0, sUpper.IndexOf("\\VIDEO_TS"));
            }
            if (sUpper.Contains("\\BDMV"))
            {
                return MediaPath.Substring(0, sUpper.IndexOf("\\BDMV"));
            }
            return MediaPath;
        }

        /// <summary>
        /// Adds every file below Dir to FoundFiles, Windows-style. The database's own folder
        /// (nmj_database) and the recycle bin are skipped, and the search stops when the progress
        /// dialog is cancelled.
        /// </summary>
        internal static ArrayList DirSearch(string Dir, ArrayList FoundFiles, string ScanType, BackgroundWorker Progress)
        {
            if (ProgressCancelled || Dir == null || !Directory.Exists(Dir))
            {
                return FoundFiles;
            }
            string sDir = Dir.TrimEnd('\\');
            if (Progress != null && Progress.WorkerReportsProgress)
            {
                Progress.ReportProgress(20, Dir + "|" + strings.ScanningPaths + " (" + ScanType + ")...|20");
            }
            try
            {
                foreach (string sFile in Directory.GetFiles(Dir))
                {
                    FoundFiles.Add(sDir + "\\" + Path.GetFileName(sFile));
                }
                foreach (string sSubDir in Directory.GetDirectories(Dir))
                {
                    string sName = Path.GetFileName(sSubDir);
                    if (sName.ToLower() == "nmj_database" || sName.ToUpper() == "$RECYCLE.BIN")
                    {
                        continue;
                    }
                    DirSearch(sDir + "\\" + sName, FoundFiles, ScanType, Progress);
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
            return FoundFiles;
        }

        /// <summary>
        /// The IFO of the DVD's main title: of the title sets in the VIDEO_TS folder holding File,
        /// the one whose VOB files are largest in total. "" when there is none.
        /// </summary>
        internal static string GetBigIFO(string File)
        {
            string sFolder = File;
            if (!Directory.Exists(sFolder))
            {
                sFolder = File.Contains("\\") ? File.Substring(0, File.LastIndexOf("\\")) : "";
            }
            if (sFolder == "" || !Directory.Exists(sFolder))
            {
                return "";
            }
            Hashtable htSizes = new Hashtable();
            foreach (string sVob in Directory.GetFiles(sFolder))
            {
                Match m = Regex.Match(Path.GetFileName(sVob), @"^VTS_(\d\d)_\d\.VOB$", RegexOptions.IgnoreCase);
                if (m.Success)
                {
                    long lSize = new FileInfo(sVob).Length;
                    htSizes[m.Groups[1].Value] = (htSizes.ContainsKey(m.Groups[1].Value) ? (long)htSizes[m.Groups[1].Value] : 0) + lSize;
                }
            }
            string sBest = "";
            long lBest = -1;
            foreach (DictionaryEntry de in htSizes)
            {
                string sIFO = sFolder.TrimEnd('\\') + "\\VTS_" + de.Key + "_0.IFO";
                if ((long)de.Value > lBest && System.IO.File.Exists(sIFO))
                {
                    lBest = (long)de.Value;
                    sBest = sIFO;
                }
            }
            return sBest;
        }

        /// <summary>
        /// The main playlist of a Blu-ray: File is a path inside the BDMV folder or the PLAYLIST
        /// folder. Each .mpls is read for the clips it plays, and the one that plays the most
        /// STREAM data wins. MPLSName is "" when there is none.
        /// </summary>
        internal static BigMPLS GetBigMPLS(string File)
        {
            BigMPLS bmBest = new BigMPLS();
            string sBDMV = File;
            if (File.ToUpper().Contains("\\BDMV"))
            {
                sBDMV = File.Substring(0, File.ToUpper().LastIndexOf("\\BDMV") + 5);
            }
            string sPlaylists = sBDMV + "\\PLAYLIST";
            if (!Directory.Exists(sPlaylists))
            {
                return bmBest;
            }
            foreach (string sFile in Directory.GetFiles(sPlaylists))
            {
                if (!sFile.ToLower().EndsWith(".mpls"))
                {
                    continue;
                }
                string sMPLS = sPlaylists + "\\" + Path.GetFileName(sFile);
                long lSize = 0;
                try
                {
                    byte[] b = System.IO.File.ReadAllBytes(sMPLS);
                    if (b.Length < 20 || Encoding.ASCII.GetString(b, 0, 4) != "MPLS")
                    {
                        continue;
                    }
                    int iList = (b[8] << 24) | (b[9] << 16) | (b[10] << 8) | b[11];
                    int iItems = (b[iList + 6] << 8) | b[iList + 7];
                    int iPos = iList + 10;
                    for (int i = 0; i < iItems && iPos + 7 <= b.Length; i++)
                    {
                        int iLength = (b[iPos] << 8) | b[iPos + 1];
                        string sClip = Encoding.ASCII.GetString(b, iPos + 2, 5);
                        string sStream = sBDMV + "\\STREAM\\" + sClip + ".m2ts";
                        if (System.IO.File.Exists(sStream))
                        {
                            lSize += new FileInfo(sStream).Length;
                        }
                        iPos += 2 + iLength;
                    }
                }
                catch (Exception)
                {
                    continue;
                }
                if (lSize > bmBest.Size || bmBest.MPLSName == "")
                {
                    bmBest.Size = lSize;
                    bmBest.MPLSName = sMPLS;
                }
            }
            return bmBest;
        }

        /// <summary>
        /// "DVD" for a VIDEO_TS rip, "BluRay" for a BDMV rip, otherwise the file's extension in
        /// capitals, e.g. "ISO" or "MKV". A player path is mapped to Windows first.
        /// </summary>
        internal static string GetContainerType(string MediaPath, string DBPath)
        {
            if (MediaPath == null)
            {
                return "";
            }
            if (MediaPath.Contains("/"))
            {
                string[] sPath = PCHToWindowsPath(MediaPath, DBPath);
                if (sPath[0] != "-1")
                {
                    MediaPath = sPath[3];
                }
            }
            string sUpper = MediaPath.ToUpper();
            if (sUpper.Contains("\\VIDEO_TS") || Directory.Exists(MediaPath + "\\VIDEO_TS"))
            {
                return "DVD";
            }
            if (sUpper.Contains("\\BDMV") || Directory.Exists(MediaPath + "\\BDMV"))
            {
                return "BluRay";
            }
            string sName = sUpper.Substring(sUpper.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            if (sName.Contains("."))
            {
                return sName.Substring(sName.LastIndexOf(".") + 1);
            }
            return "";
        }

        /// <summary>
        /// Series, season and episode from a file name or path:
        /// [0] series name, [1] season, [2] episode, [3] episode title, [4] the name looked at,
        /// [5] season as read, [6..] further episodes of a multi-episode file (S01E01E02).
        /// Patterns: S01E02, 1x02 and "Season 1 Episode 2". A name with none gives the name in
        /// [0] and [3] and "" for season and episode (a movie). With no series text before the
        /// pattern, the folder name is used (skipping a "Season n" folder).
        /// </summary>
        internal static string[] GetEpisodeDetails(string FileName)
        {
            string sPath = FileName == null ? "" : FileName;
            string[] sParts = sPath.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            string sName = sParts.Length > 0 ? sParts[sParts.Length - 1] : "";
            if (Regex.IsMatch(sName, @"\.[A-Za-z0-9]{2,4}$"))
            {
                sName = sName.Substring(0, sName.LastIndexOf("."));
            }
            ArrayList alResult = new ArrayList(new string[] { sName, "", "", sName, sName, "" });

            Match m = Regex.Match(sName, @"^(?<series>.*?)[\s._\-\[]*(?<![A-Za-z])S(?<season>\d{1,2})[\s._\-]*E(?<ep>\d{1,3})(?<more>([\s._\-]*E\d{1,3})*)(?<title>.*)$", RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                m = Regex.Match(sName, @"^(?<series>.*?)[\s._\-\[]*(?<![0-9])(?<season>\d{1,2})x(?<ep>\d{2,3})(?![0-9])(?<more>(x\d{2,3})*)(?<title>.*)$", RegexOptions.IgnoreCase);
            }
            if (!m.Success)
            {
                m = Regex.Match(sName, @"^(?<series>.*?)[\s._\-]*Season[\s._\-]*(?<season>\d{1,2})[\s._\-]*Episode[\s._\-]*(?<ep>\d{1,3})(?<more>)(?<title>.*)$", RegexOptions.IgnoreCase);
            }
            if (!m.Success)
            {
                return (string[])alResult.ToArray(typeof(string));
            }

            string sSeries = CleanEpisodeText(m.Groups["series"].Value);
            if (sSeries == "")
            {
                for (int i = sParts.Length - 2; i >= 0 && sSeries == ""; i--)
                {
                    if (!Regex.IsMatch(sParts[i], @"^(Season|Series|S)[\s._\-]*\d+$", RegexOptions.IgnoreCase))
                    {
                        sSeries = CleanEpisodeText(sParts[i]);
                    }
                }
            }
            string sSeason = Convert.ToInt32(m.Groups["season"].Value).ToString();
            string sEpisode = Convert.ToInt32(m.Groups["ep"].Value).ToString();
            string sTitle = CleanEpisodeText(m.Groups["title"].Value);
            alResult[0] = sSeries;
            alResult[1] = sSeason;
            alResult[2] = sEpisode;
            alResult[3] = sTitle != "" ? sTitle : "Episode " + sEpisode;
            alResult[5] = m.Groups["season"].Value;
            foreach (Match mMore in Regex.Matches(m.Groups["more"].Value, @"\d+"))
            {
                alResult.Add(Convert.ToInt32(mMore.Value).ToString());
            }
            return (string[])alResult.ToArray(typeof(string));
        }

        private static string CleanEpisodeText(string Text)
        {
            return Regex.Replace(Text.Replace('.', ' ').Replace('_', ' '), @"\s+", " ").Trim(new char[] { ' ', '-', '[', ']', '(' });
        }

        /// <summary>
        /// The text encoding of a subtitle or playlist file: from its byte order mark, else UTF-8
        /// when every byte sequence is valid UTF-8, else the Windows-1252 code page.
        /// </summary>
        internal static Encoding GetEncoding(string FilePath)
        {
            byte[] b = File.ReadAllBytes(FilePath);
            if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xFE && b[2] == 0 && b[3] == 0) return Encoding.UTF32;
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return Encoding.UTF8;
            if (b.Length >= 2 && b[0] == 0xFF && b[1] == 0xFE) return Encoding.Unicode;
            if (b.Length >= 2 && b[0] == 0xFE && b[1] == 0xFF) return Encoding.BigEndianUnicode;
            try
            {
                new UTF8Encoding(false, true).GetString(b);
                return new UTF8Encoding(false);
            }
            catch (DecoderFallbackException)
            {
                return Encoding.GetEncoding(1252);
            }
        }

        /// <summary>
        /// Replaces the video's subtitle rows with the embedded subtitle languages that
        /// GetMediaInfo lists from index 10 on.
        /// </summary>
        internal static void AddSubtitles(string VideoID, ArrayList MediaInfo, string DBPath)
        {
            ExecuteSQL("DELETE FROM VIDEO_SUBTITLES WHERE VIDEOS_ID=@id", DBPath, new SQLiteParameter("@id", VideoID));
            for (int i = 10; i < MediaInfo.Count; i++)
            {
                ExecuteSQL("INSERT INTO VIDEO_SUBTITLES (VIDEOS_ID, LANGUAGE, CREATE_TIME, TYPE) VALUES(@id, @language, @created, 'INTERNAL')", DBPath,
                    new SQLiteParameter("@id", VideoID), new SQLiteParameter("@language", MediaInfo[i].ToString()), new SQLiteParameter("@created", Now()));
            }
        }

        /// <summary>
        /// Video file details through MediaInfo: [0] width, [1] height, [2] display aspect ratio,
        /// [3] system (PAL/NTSC, or "3D BluRay" for a two-view stream), [4] video codec, [5] frame
        /// rate, [6] runtime in whole seconds ("0" when unknown), [7] file size in bytes, [8] audio
        /// format, [9] audio format profile, then from [10] the language of each embedded subtitle.
        /// </summary>
        internal static ArrayList GetMediaInfo(string FilePath)
        {
            ArrayList alInfo = new ArrayList(new string[] { "", "", "", "", "", "", "0", "0", "", "" });
            MediaInfoLib.MediaInfo mi = new MediaInfoLib.MediaInfo();
            try
            {
                if (mi.Open(FilePath) == 0)
                {
                    if (File.Exists(FilePath))
                    {
                        alInfo[7] = new FileInfo(FilePath).Length.ToString();
                    }
                    return alInfo;
                }
                alInfo[0] = mi.Get(MediaInfoLib.StreamKind.Video, 0, "Width");
                alInfo[1] = mi.Get(MediaInfoLib.StreamKind.Video, 0, "Height");
                alInfo[2] = mi.Get(MediaInfoLib.StreamKind.Video, 0, "DisplayAspectRatio/String");
                alInfo[3] = mi.Get(MediaInfoLib.StreamKind.Video, 0, "MultiView_Count") == "2" ? "3D BluRay" : mi.Get(MediaInfoLib.StreamKind.Video, 0, "Standard");
                alInfo[4] = mi.Get(MediaInfoLib.StreamKind.Video, 0, "Format");
                alInfo[5] = mi.Get(MediaInfoLib.StreamKind.Video, 0, "FrameRate");
                alInfo[6] = MillisecondsToSeconds(mi.Get(MediaInfoLib.StreamKind.General, 0, "Duration"));
                string sSize = mi.Get(MediaInfoLib.StreamKind.General, 0, "FileSize");
                alInfo[7] = sSize != "" ? sSize : "0";
                alInfo[8] = mi.Get(MediaInfoLib.StreamKind.Audio, 0, "Format");
                alInfo[9] = mi.Get(MediaInfoLib.StreamKind.Audio, 0, "Format_Profile");
                int iSubs = mi.Count_Get(MediaInfoLib.StreamKind.Text);
                for (int i = 0; i < iSubs; i++)
                {
                    string sLanguage = mi.Get(MediaInfoLib.StreamKind.Text, i, "Language/String");
                    alInfo.Add(sLanguage != "" ? sLanguage : "Unknown");
                }
            }
            finally
            {
                mi.Close();
            }
            return alInfo;
        }

        /// <summary>
        /// Audio file details through MediaInfo: [0] album, [1] track title (the file name when
        /// untagged), [2] track position, [3] format, [4] runtime in whole seconds, [5] file size,
        /// [6] bit rate, [7] performer, [8] genre, [9] album performer, [10] embedded cover art
        /// (base64), [11] track count, [12] recorded date, [13] composer.
        /// </summary>
        internal static ArrayList GetAudioMediaInfo(string FilePath)
        {
            string sName = FilePath.Substring(FilePath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            if (sName.Contains("."))
            {
                sName = sName.Substring(0, sName.LastIndexOf("."));
            }
            ArrayList alInfo = new ArrayList(new string[] { "", sName, "", "", "0", "0", "", "", "", "", "", "", "", "" });
            MediaInfoLib.MediaInfo mi = new MediaInfoLib.MediaInfo();
            try
            {
                if (mi.Open(FilePath) == 0)
                {
                    return alInfo;
                }
                MediaInfoLib.StreamKind g = MediaInfoLib.StreamKind.General;
                alInfo[0] = mi.Get(g, 0, "Album");
                string sTitle = mi.Get(g, 0, "Title");
                if (sTitle == "")
                {
                    sTitle = mi.Get(g, 0, "Track");
                }
                if (sTitle != "")
                {
                    alInfo[1] = sTitle;
                }
                alInfo[2] = mi.Get(g, 0, "Track/Position");
                alInfo[3] = mi.Get(g, 0, "Format");
                alInfo[4] = MillisecondsToSeconds(mi.Get(g, 0, "Duration"));
                alInfo[5] = mi.Get(g, 0, "FileSize");
                alInfo[6] = mi.Get(g, 0, "OverallBitRate");
                alInfo[7] = mi.Get(g, 0, "Performer");
                alInfo[8] = mi.Get(g, 0, "Genre");
                alInfo[9] = mi.Get(g, 0, "Album/Performer");
                alInfo[10] = mi.Get(g, 0, "Cover_Data");
                alInfo[11] = mi.Get(g, 0, "Track/Position_Total");
                alInfo[12] = mi.Get(g, 0, "Recorded_Date");
                alInfo[13] = mi.Get(g, 0, "Composer");
            }
            finally
            {
                mi.Close();
            }
            return alInfo;
        }

        private static string MillisecondsToSeconds(string Milliseconds)
        {
            double dMs;
            if (double.TryParse(Milliseconds, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dMs))
            {
                return ((long)(dMs / 1000)).ToString();
            }
            return "0";
        }
    }
}
