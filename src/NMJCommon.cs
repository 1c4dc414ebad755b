using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace NMJToolbox2
{
    /// <summary>
    /// Helpers that every part of the program calls. This file holds the database access, the
    /// program's own settings and the text and date rules; the other areas are in the
    /// NMJCommon.*.cs files.
    /// </summary>
    internal static partial class NMJCommon
    {
        #region Database

        /// <summary>Set by the progress dialog; long loops here stop when it turns true.</summary>
        public static bool ProgressCancelled = false;

        /// <summary>The artists linked to tracks (ID, NAME), filled by RefreshArtistList.</summary>
        public static DataTable dtTrackArtistList = null;

        private static bool blDebug = false;

        /// <summary>The database last opened here; GetArtist, which gets no path, reads it.</summary>
        private static string sLastDBPath = "";

        public static void SetDebug(bool Debug)
        {
            blDebug = Debug;
        }

        /// <summary>
        /// Opens media.db. The path arrives Windows-style; the native SQLite library does not see
        /// Mono's path mapping, so on Unix the separators are turned round here. A missing file
        /// is an error, not a new empty database.
        /// </summary>
        private static SQLiteConnection OpenDB(string DBPath)
        {
            sLastDBPath = DBPath;
            string sFile = DBPath ?? "";
            if (Path.DirectorySeparatorChar == '/')
            {
                sFile = sFile.Replace('\\', '/');
            }
            SQLiteConnectionStringBuilder csb = new SQLiteConnectionStringBuilder();
            csb.DataSource = sFile;
            csb.FailIfMissing = true;
            SQLiteConnection con = new SQLiteConnection(csb.ToString());
            con.Open();
            return con;
        }

        private static void LogError(string SQL, Exception ex)
        {
            if (blDebug)
            {
                try
                {
                    File.AppendAllText(Path.Combine(AppFolder(), "SQLErrors.txt"), Now() + " " + ex.Message + Environment.NewLine + SQL + Environment.NewLine);
                }
                catch { }
            }
        }

        /// <summary>
        /// Runs the statements as one transaction: either all of them take effect or, when one
        /// fails, none does and the result is false. An item is SQL text or a SQLiteCommand
        /// carrying its own parameters; empty items are skipped.
        /// </summary>
        public static bool ExecuteSQL(ArrayList SQL, string DBPath)
        {
            SQLiteConnection con = null;
            SQLiteTransaction tr = null;
            string sCurrent = "";
            try
            {
                con = OpenDB(DBPath);
                tr = con.BeginTransaction();
                foreach (object oStatement in SQL)
                {
                    SQLiteCommand cmd = oStatement as SQLiteCommand;
                    if (cmd == null)
                    {
                        sCurrent = Convert.ToString(oStatement);
                        if (sCurrent.Trim() == "")
                            continue;
                        cmd = new SQLiteCommand(sCurrent);
                    }
                    else
                    {
                        sCurrent = cmd.CommandText;
                    }
                    cmd.Connection = con;
                    cmd.Transaction = tr;
                    cmd.ExecuteNonQuery();
                }
                tr.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tr != null)
                {
                    try { tr.Rollback(); } catch { }
                }
                LogError(sCurrent, ex);
                return false;
            }
            finally
            {
                if (con != null)
                    con.Dispose();
            }
        }

        /// <summary>
        /// Runs one statement outside a transaction (so VACUUM works too). False when it fails.
        /// Values are bound as in AddParameters.
        /// </summary>
        public static bool ExecuteSQL(string SQL, string DBPath, params object[] Parameters)
        {
            try
            {
                using (SQLiteConnection con = OpenDB(DBPath))
                using (SQLiteCommand cmd = new SQLiteCommand(SQL, con))
                {
                    AddParameters(cmd, Parameters);
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                LogError(SQL, ex);
                return false;
            }
        }

        /// <summary>
        /// The rows of a query. Columns with the same name in a join come back as NAME, NAME1, ...
        /// On an error the table is empty, with the error message in its ExtendedProperties["Error"].
        /// </summary>
        public static DataTable GetTable(string SQL, string DBPath, params object[] Parameters)
        {
            DataTable dt = new DataTable();
            try
            {
                using (SQLiteConnection con = OpenDB(DBPath))
                using (SQLiteCommand cmd = new SQLiteCommand(SQL, con))
                {
                    AddParameters(cmd, Parameters);
                    using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                    {
                        da.Fill(dt);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(SQL, ex);
                dt = new DataTable();
                dt.ExtendedProperties["Error"] = ex.Message;
            }
            return dt;
        }

        /// <summary>
        /// The first column of the first row, DBNull for a NULL value, null when there is no row
        /// or the query fails.
        /// </summary>
        public static object GetDBObject(string SQL, string DBPath, params object[] Parameters)
        {
            try
            {
                using (SQLiteConnection con = OpenDB(DBPath))
                using (SQLiteCommand cmd = new SQLiteCommand(SQL, con))
                {
                    AddParameters(cmd, Parameters);
                    return cmd.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                LogError(SQL, ex);
                return null;
            }
        }

        /// <summary>
        /// Binds the values of a statement: a SQLiteParameter as it is, any other value to @p0,
        /// @p1, ... by its position.
        /// </summary>
        private static void AddParameters(SQLiteCommand cmd, object[] Parameters)
        {
            for (int i = 0; i < Parameters.Length; i++)
            {
                SQLiteParameter p = Parameters[i] as SQLiteParameter;
                cmd.Parameters.Add(p ?? new SQLiteParameter("@p" + i, Parameters[i] ?? DBNull.Value));
            }
        }

        /// <summary>
        /// A statement with its values (bound as in ExecuteSQL) for the statement lists that
        /// ExecuteSQL runs as one transaction.
        /// </summary>
        public static SQLiteCommand SQL(string SQL, params object[] Parameters)
        {
            SQLiteCommand cmd = new SQLiteCommand(SQL);
            AddParameters(cmd, Parameters);
            return cmd;
        }

        private static SQLiteCommand Command(string SQL, params object[] NamesAndValues)
        {
            SQLiteCommand cmd = new SQLiteCommand(SQL);
            for (int i = 0; i + 1 < NamesAndValues.Length; i += 2)
            {
                cmd.Parameters.Add(new SQLiteParameter((string)NamesAndValues[i], NamesAndValues[i + 1]));
            }
            return cmd;
        }

        /// <summary>
        /// Prepares an opened media.db for this program. VIDEOS.PATH is kept in the file-safe form
        /// (MakeFileSafe) while the program works, so that the paths the program looks up match;
        /// on exit frmMain_FormClosing turns them back into plain paths for the player.
        /// </summary>
        public static void CheckSetup(string DBPath)
        {
            DataTable dt = GetTable("SELECT ID, PATH FROM VIDEOS WHERE PATH LIKE '%''%' OR PATH LIKE '%&%'", DBPath);
            ArrayList alSQL = new ArrayList();
            foreach (DataRow dr in dt.Rows)
            {
                string sPath = dr["PATH"].ToString();
                string sSafe = MakeFileSafe(MakeUnsafe(sPath));
                if (sSafe != sPath)
                {
                    alSQL.Add(Command("UPDATE VIDEOS SET PATH=@path WHERE ID=@id", "@path", sSafe, "@id", dr["ID"]));
                }
            }
            if (alSQL.Count > 0)
            {
                ExecuteSQL(alSQL, DBPath);
            }
            sLastDBPath = DBPath;
        }

        private static string GetLastID(string Table, string DBPath)
        {
            object o = GetDBObject("SELECT MAX(ID) FROM " + Table, DBPath);
            if (o == null)
                return "";
            if (o == DBNull.Value)
                return "0";
            return o.ToString();
        }

        /// <summary>The highest VIDEOS ID, "0" for none, "" when the database can't be read.</summary>
        public static string GetLastVideoID(string DBPath)
        {
            return GetLastID("VIDEOS", DBPath);
        }

        public static string GetLastMusicID(string DBPath)
        {
            return GetLastID("SONGS", DBPath);
        }

        public static string GetLastPhotoID(string DBPath)
        {
            return GetLastID("PHOTOS", DBPath);
        }

        /// <summary>
        /// The ID of the row of Table whose Column holds Value, added when there is none yet. ""
        /// for an empty value or when the database can't be written.
        /// </summary>
        private static string GetOrAddID(string Table, string Column, string Value, string DBPath)
        {
            if (Value == null || Value.Trim() == "")
                return "";
            string sSQL = "SELECT ID FROM " + Table + " WHERE " + Column + "=@value ORDER BY ID LIMIT 1";
            object o = GetDBObject(sSQL, DBPath, new SQLiteParameter("@value", Value));
            if (o == null || o == DBNull.Value)
            {
                if (!ExecuteSQL("INSERT INTO " + Table + " (" + Column + ") VALUES (@value)", DBPath, new SQLiteParameter("@value", Value)))
                    return "";
                o = GetDBObject(sSQL, DBPath, new SQLiteParameter("@value", Value));
            }
            return (o == null || o == DBNull.Value) ? "" : o.ToString();
        }

        /// <summary>The stored (MakeSafe) form of a name, whether it arrives plain or stored.</summary>
        private static string StoredName(string Name)
        {
            return MakeSafe(MakeUnsafe(Name ?? "").Trim());
        }

        /// <summary>The SONG_PERSONS ID of an artist, added when new; "" for no name.</summary>
        public static string GetArtistID(string Artist, string DBPath)
        {
            return GetOrAddID("SONG_PERSONS", "NAME", StoredName(Artist), DBPath);
        }

        /// <summary>
        /// The ARTIST of an album (Type "ALBUM") or a track (Type "TRACK") in the database last
        /// opened: [0] the SONG_PERSONS ID, [1] the stored name; both "" when there is none.
        /// </summary>
        public static string[] GetArtist(string Type, string ID)
        {
            string sSQL;
            if (Type.ToUpper() == "ALBUM")
            {
                sSQL = "SELECT SONG_PERSONS.ID, SONG_PERSONS.NAME FROM SONG_PERSONS JOIN SONG_PERSONS_SONG_ALBUMS ON SONG_PERSONS_SONG_ALBUMS.PERSONS_ID=SONG_PERSONS.ID " +
                       "WHERE SONG_PERSONS_SONG_ALBUMS.ALBUMS_ID=@id AND SONG_PERSONS_SONG_ALBUMS.PERSON_TYPE='ARTIST' LIMIT 1";
            }
            else
            {
                sSQL = "SELECT SONG_PERSONS.ID, SONG_PERSONS.NAME FROM SONG_PERSONS JOIN SONG_PERSONS_SONGS ON SONG_PERSONS_SONGS.PERSONS_ID=SONG_PERSONS.ID " +
                       "WHERE SONG_PERSONS_SONGS.SONGS_ID=@id AND SONG_PERSONS_SONGS.PERSON_TYPE='ARTIST' LIMIT 1";
            }
            string[] saResult = new string[] { "", "" };
            DataTable dt = GetTable(sSQL, sLastDBPath, new SQLiteParameter("@id", ID));
            if (dt.Rows.Count > 0)
            {
                saResult[0] = dt.Rows[0][0].ToString();
                saResult[1] = dt.Rows[0][1].ToString();
            }
            return saResult;
        }

        /// <summary>A genre's ID for Section "video" (VIDEO_GENRES) or music (SONG_GENRES), added when new.</summary>
        public static string GetGenreID(string Section, string Genre, string DBPath)
        {
            if (Section.ToLower() == "video")
                return GetOrAddID("VIDEO_GENRES", "NAME", StoredName(Genre), DBPath);
            return GetMusicGenreID(Genre, DBPath);
        }

        public static string GetMusicGenreID(string Genre, string DBPath)
        {
            return GetOrAddID("SONG_GENRES", "NAME", StoredName(Genre), DBPath);
        }

        public static string GetKeywordID(string Keyword, string DBPath)
        {
            return GetOrAddID("KEYWORDS", "KEYWORD", StoredName(Keyword), DBPath);
        }

        /// <summary>The VIDEO_PERSONS ID of a cast member or director, added when new.</summary>
        public static string GetCastID(string Name, string DBPath)
        {
            return GetOrAddID("VIDEO_PERSONS", "NAME", StoredName(Name), DBPath);
        }

        /// <summary>
        /// The group of the player's alphabetical index that a name falls in: its first letter,
        /// upper case, or "#" when it starts with anything else.
        /// </summary>
        private static string IndexGroup(string Name)
        {
            string s = MakeUnsafe(Name ?? "").Trim();
            if (s == "")
                return "";
            char c = char.ToUpperInvariant(s[0]);
            return char.IsLetter(c) ? c.ToString() : "#";
        }

        /// <summary>The SONG_GROUPS ID of the index group of a name (artist or album), added when new.</summary>
        public static string GetSongGroupsID(string Name, string DBPath)
        {
            return GetOrAddID("SONG_GROUPS", "NAME", IndexGroup(Name), DBPath);
        }

        /// <summary>
        /// Files a show under the index group of its search title (SHOW_GROUPS_SHOWS); episodes
        /// (type 3) are not indexed. "**INDEX_ALL**" as the title re-indexes every show.
        /// </summary>
        public static void IndexTitle(string ShowID, string SearchTitle, string TitleType, string DBPath)
        {
            if (SearchTitle == "**INDEX_ALL**")
            {
                DataTable dt = GetTable("SELECT ID, TITLE, SEARCH_TITLE, TITLE_TYPE FROM SHOWS", DBPath);
                foreach (DataRow dr in dt.Rows)
                {
                    if (ProgressCancelled)
                        break;
                    string sTitle = dr["SEARCH_TITLE"].ToString() != "" ? dr["SEARCH_TITLE"].ToString() : dr["TITLE"].ToString();
                    IndexTitle(dr["ID"].ToString(), sTitle, dr["TITLE_TYPE"].ToString(), DBPath);
                }
                return;
            }
            if (ShowID == null || ShowID == "")
                return;

            ArrayList alSQL = new ArrayList();
            alSQL.Add(Command("DELETE FROM SHOW_GROUPS_SHOWS WHERE SHOWS_ID=@show", "@show", ShowID));
            if (TitleType != "3")
            {
                string sGroupID = GetOrAddID("SHOW_GROUPS", "NAME", IndexGroup(SearchTitle), DBPath);
                if (sGroupID != "")
                    alSQL.Add(Command("INSERT INTO SHOW_GROUPS_SHOWS (GROUPS_ID, SHOWS_ID) VALUES (@group, @show)", "@group", sGroupID, "@show", ShowID));
            }
            ExecuteSQL(alSQL, DBPath);
        }

        /// <summary>Files an album under the index group of its search title (SONG_GROUPS_SONG_ALBUMS).</summary>
        public static void IndexMusic(string AlbumID, string SearchTitle, string DBPath)
        {
            ArrayList alSQL = new ArrayList();
            alSQL.Add(Command("DELETE FROM SONG_GROUPS_SONG_ALBUMS WHERE ALBUMS_ID=@album", "@album", AlbumID));
            string sGroupID = GetSongGroupsID(SearchTitle, DBPath);
            if (sGroupID != "")
                alSQL.Add(Command("INSERT INTO SONG_GROUPS_SONG_ALBUMS (GROUPS_ID, ALBUMS_ID) VALUES (@group, @album)", "@group", sGroupID, "@album", AlbumID));
            ExecuteSQL(alSQL, DBPath);
        }

        /// <summary>
        /// Repairs the music part of the index: each album's track count and index group, and the
        /// group kept with each album artist (SONG_PERSONS_SONG_ALBUMS.CUSTOM1).
        /// </summary>
        public static void FixMusic(string DBPath)
        {
            ArrayList alSQL = new ArrayList();
            alSQL.Add("UPDATE SONG_ALBUMS SET TOTAL_ITEM=(SELECT COUNT(*) FROM SONG_ALBUMS_SONGS WHERE SONG_ALBUMS_SONGS.ALBUMS_ID=SONG_ALBUMS.ID)");
            ExecuteSQL(alSQL, DBPath);

            DataTable dt = GetTable("SELECT ID, TITLE, SEARCH_TITLE FROM SONG_ALBUMS", DBPath);
            foreach (DataRow dr in dt.Rows)
            {
                if (ProgressCancelled)
                    return;
                string sTitle = dr["SEARCH_TITLE"].ToString() != "" ? dr["SEARCH_TITLE"].ToString() : dr["TITLE"].ToString();
                IndexMusic(dr["ID"].ToString(), sTitle, DBPath);
            }

            alSQL = new ArrayList();
            dt = GetTable("SELECT SONG_PERSONS_SONG_ALBUMS.ID, SONG_PERSONS.NAME FROM SONG_PERSONS_SONG_ALBUMS JOIN SONG_PERSONS ON SONG_PERSONS.ID=SONG_PERSONS_SONG_ALBUMS.PERSONS_ID WHERE SONG_PERSONS_SONG_ALBUMS.PERSON_TYPE='ARTIST'", DBPath);
            foreach (DataRow dr in dt.Rows)
            {
                alSQL.Add(Command("UPDATE SONG_PERSONS_SONG_ALBUMS SET CUSTOM1=@group WHERE ID=@id", "@group", GetSongGroupsID(dr["NAME"].ToString(), DBPath), "@id", dr["ID"]));
            }
            if (alSQL.Count > 0)
                ExecuteSQL(alSQL, DBPath);
        }

        /// <summary>
        /// Adds to alSQL the statements that remove an album and its links (poster, index group,
        /// genres, artists, track links). The tracks themselves are the caller's to delete.
        /// </summary>
        public static ArrayList DeleteAlbum(ArrayList alSQL, string AlbumID)
        {
            alSQL.Add(Command("DELETE FROM SONG_ALBUMS WHERE ID=@album", "@album", AlbumID));
            alSQL.Add(Command("DELETE FROM SONG_ALBUM_POSTERS WHERE ID=@album", "@album", AlbumID));
            alSQL.Add(Command("DELETE FROM SONG_GROUPS_SONG_ALBUMS WHERE ALBUMS_ID=@album", "@album", AlbumID));
            alSQL.Add(Command("DELETE FROM SONG_GENRES_SONG_ALBUMS WHERE ALBUMS_ID=@album", "@album", AlbumID));
            alSQL.Add(Command("DELETE FROM SONG_PERSONS_SONG_ALBUMS WHERE ALBUMS_ID=@album", "@album", AlbumID));
            alSQL.Add(Command("DELETE FROM SONG_ALBUMS_SONGS WHERE ALBUMS_ID=@album", "@album", AlbumID));
            return alSQL;
        }

        /// <summary>Removes one person (Type "CAST" or "DIRECTOR") from a show.</summary>
        public static bool DeleteCast(string ShowID, string PersonID, string Type, string DBPath)
        {
            return ExecuteSQL("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID=@show AND PERSONS_ID=@person AND PERSON_TYPE=@type", DBPath,
                new SQLiteParameter("@show", ShowID), new SQLiteParameter("@person", PersonID), new SQLiteParameter("@type", Type));
        }

        /// <summary>Reloads dtTrackArtistList: each artist linked to a track, by name.</summary>
        public static void RefreshArtistList(string DBPath)
        {
            dtTrackArtistList = GetTable("SELECT DISTINCT SONG_PERSONS.ID, SONG_PERSONS.NAME FROM SONG_PERSONS " +
                "JOIN SONG_PERSONS_SONGS ON SONG_PERSONS_SONGS.PERSONS_ID=SONG_PERSONS.ID " +
                "WHERE SONG_PERSONS_SONGS.PERSON_TYPE='ARTIST' ORDER BY SONG_PERSONS.NAME", DBPath);
        }

        /// <summary>
        /// Adds up the runtimes (seconds) of a movie's videos and, when there is any, stores the
        /// total as the movie's runtime. Returns the total, 0 when there is none.
        /// </summary>
        public static int SaveTotalMovieRuntime(string ShowID, string DBPath)
        {
            object o = GetDBObject("SELECT SUM(VIDEO_PROPERTIES.RUNTIME) FROM VIDEO_PROPERTIES JOIN SHOWS_VIDEOS ON SHOWS_VIDEOS.VIDEOS_ID=VIDEO_PROPERTIES.ID WHERE SHOWS_VIDEOS.SHOWS_ID=@show",
                DBPath, new SQLiteParameter("@show", ShowID));
            double dTotal = 0;
            if (o != null && o != DBNull.Value)
                double.TryParse(o.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out dTotal);
            int iTotal = (int)Math.Round(dTotal);
            if (iTotal > 0)
            {
                ExecuteSQL("UPDATE SHOWS SET RUNTIME=@runtime WHERE ID=@show", DBPath, new SQLiteParameter("@runtime", iTotal), new SQLiteParameter("@show", ShowID));
            }
            return iTotal;
        }

        /// <summary>
        /// Writes the .nfo file of a movie ("MOVIE") or TV episode ("TVSHOW") row of the Movie or
        /// TVSeries query beside its video: name.nfo for a file, folder.nfo beside a disc folder.
        /// An existing file is kept unless Overwrite.
        /// </summary>
        public static void BuildNfoXML(DataRow Row, string Type, string DBPath, bool Overwrite)
        {
            try
            {
                string[] saPath = PCHToWindowsPath(Row["PATH"].ToString(), DBPath);
                if (saPath[0] == "-1" || saPath[3] == "")
                    return;
                string sNfo;
                if (Directory.Exists(saPath[3]))
                {
                    sNfo = saPath[3].TrimEnd('\\') + ".nfo";
                }
                else
                {
                    int iDot = saPath[3].LastIndexOf('.');
                    sNfo = (iDot > saPath[3].LastIndexOf('\\') ? saPath[3].Substring(0, iDot) : saPath[3]) + ".nfo";
                }
                if (File.Exists(sNfo) && !Overwrite)
                    return;

                bool blTV = Type.ToUpper() == "TVSHOW";
                string sShowID = Row[Fields.ShowID].ToString();
                XmlWriterSettings xws = new XmlWriterSettings();
                xws.Indent = true;
                xws.Encoding = new UTF8Encoding(false);
                using (XmlWriter xw = XmlWriter.Create(sNfo, xws))
                {
                    xw.WriteStartDocument(true);
                    xw.WriteStartElement(blTV ? "episodedetails" : "movie");
                    xw.WriteElementString("title", MakeUnsafe(Row[Fields.ShowTitle].ToString()));
                    if (blTV && Row.Table.Columns.Count > Fields.EpisodesSeasonCount)
                    {
                        xw.WriteElementString("showtitle", MakeUnsafe(Row[Fields.EpisodesSeriesTitle].ToString()));
                        xw.WriteElementString("season", Row[Fields.EpisodesSeasonNum].ToString());
                        xw.WriteElementString("episode", Row[Fields.EpisodesEpisodeNum].ToString());
                    }
                    else
                    {
                        xw.WriteElementString("sorttitle", MakeUnsafe(Row[Fields.ShowSearchTitle].ToString()));
                        xw.WriteElementString("year", Row[Fields.ShowYear].ToString());
                    }
                    xw.WriteElementString("rating", Row[Fields.ShowRating].ToString());
                    xw.WriteElementString("mpaa", Row[Fields.ShowParentalControl].ToString());
                    double dRuntime;
                    if (double.TryParse(Row[Fields.ShowRuntime].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out dRuntime) && dRuntime > 0)
                        xw.WriteElementString("runtime", ((int)Math.Round(dRuntime / 60)).ToString());
                    xw.WriteElementString("plot", MakeUnsafe(Row[Fields.SynopText].ToString()));
                    string sReleased = Row[Fields.ShowReleaseDate].ToString();
                    if (sReleased != "" && !sReleased.StartsWith("9998"))
                        xw.WriteElementString(blTV ? "aired" : "premiered", sReleased);
                    xw.WriteElementString("id", Row[Fields.ShowTTID].ToString());
                    if (Row[Fields.ShowContentTTID].ToString().StartsWith("tmdb"))
                        xw.WriteElementString("tmdbid", Row[Fields.ShowContentTTID].ToString().Substring(4));

                    DataTable dt = GetTable("SELECT VIDEO_GENRES.NAME FROM VIDEO_GENRES JOIN SHOWS_GENRES ON SHOWS_GENRES.GENRES_ID=VIDEO_GENRES.ID WHERE SHOWS_GENRES.SHOWS_ID=@show ORDER BY VIDEO_GENRES.NAME",
                        DBPath, new SQLiteParameter("@show", sShowID));
                    foreach (DataRow dr in dt.Rows)
                        xw.WriteElementString("genre", MakeUnsafe(dr[0].ToString()));

                    dt = GetTable("SELECT VIDEO_PERSONS.NAME, SHOWS_PERSONS.PERSON_TYPE FROM VIDEO_PERSONS JOIN SHOWS_PERSONS ON SHOWS_PERSONS.PERSONS_ID=VIDEO_PERSONS.ID WHERE SHOWS_PERSONS.SHOWS_ID=@show ORDER BY SHOWS_PERSONS.ID",
                        DBPath, new SQLiteParameter("@show", sShowID));
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (dr[1].ToString() == "DIRECTOR")
                        {
                            xw.WriteElementString("director", MakeUnsafe(dr[0].ToString()));
                        }
                        else
                        {
                            xw.WriteStartElement("actor");
                            xw.WriteElementString("name", MakeUnsafe(dr[0].ToString()));
                            xw.WriteEndElement();
                        }
                    }
                    xw.WriteEndElement();
                    xw.WriteEndDocument();
                }
            }
            catch (Exception ex)
            {
                LogError("BuildNfoXML " + Type, ex);
            }
        }

        /// <summary>
        /// Writes each item as a line (a command as its SQL). A bare name goes into the program's
        /// own folder, with ".txt" when it has no extension; a full path is written as given.
        /// </summary>
        public static void DumpArrlist(string FileName, ArrayList Items)
        {
            try
            {
                string sFile = FileName;
                if (!Path.IsPathRooted(sFile))
                {
                    if (Path.GetExtension(sFile) == "")
                        sFile += ".txt";
                    sFile = Path.Combine(AppFolder(), sFile);
                }
                List<string> liLines = new List<string>();
                foreach (object o in Items)
                {
                    SQLiteCommand cmd = o as SQLiteCommand;
                    liLines.Add(cmd != null ? cmd.CommandText : Convert.ToString(o));
                }
                File.WriteAllLines(sFile, liLines.ToArray());
            }
            catch (Exception ex)
            {
                LogError("DumpArrlist " + FileName, ex);
            }
        }
        #endregion

        #region Settings

        /// <summary>
        /// The program's own settings file: one XML element per setting, in the user's
        /// application-data folder, read by LoadParam and written by SaveParam.
        /// </summary>
        internal static string ParamFile = Path.Combine(AppFolder(), "NMJToolbox2.settings.xml");

        private static Dictionary<string, string> dParams = null;

        /// <summary>The folder of the program's own files (settings, logs), made when missing.</summary>
        private static string AppFolder()
        {
            string sFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NMJToolbox2");
            try { Directory.CreateDirectory(sFolder); } catch { }
            return sFolder;
        }

        /// <summary>Reads the settings file; a missing or unreadable file gives no settings.</summary>
        public static void LoadParam()
        {
            dParams = new Dictionary<string, string>();
            try
            {
                if (File.Exists(ParamFile))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(ParamFile);
                    foreach (XmlElement xe in doc.DocumentElement.SelectNodes("param"))
                    {
                        dParams[xe.GetAttribute("name")] = xe.GetAttribute("value");
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("LoadParam " + ParamFile, ex);
            }
        }

        /// <summary>A setting's value; Default (or "" when that is null) when it is not set.</summary>
        public static string GetParam(string Name, string Default)
        {
            if (dParams == null)
                LoadParam();
            string sValue;
            if (dParams.TryGetValue(Name, out sValue))
                return sValue;
            return Default ?? "";
        }

        /// <summary>Sets a setting in memory; SaveParam writes it to the file.</summary>
        public static void UpdateParam(string Name, string Value)
        {
            if (dParams == null)
                LoadParam();
            dParams[Name] = Value ?? "";
        }

        public static void SaveParam()
        {
            if (dParams == null)
                LoadParam();
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ParamFile));
                XmlWriterSettings xws = new XmlWriterSettings();
                xws.Indent = true;
                using (XmlWriter xw = XmlWriter.Create(ParamFile, xws))
                {
                    xw.WriteStartElement("settings");
                    foreach (KeyValuePair<string, string> kv in dParams)
                    {
                        xw.WriteStartElement("param");
                        xw.WriteAttributeString("name", kv.Key);
                        xw.WriteAttributeString("value", kv.Value);
                        xw.WriteEndElement();
                    }
                    xw.WriteEndElement();
                }
            }
            catch (Exception ex)
            {
                LogError("SaveParam " + ParamFile, ex);
            }
        }
        #endregion

        #region Text and dates

        /// <summary>
        /// The stored form of a text value: '&amp;' and the single quote become the entities
        /// &amp;amp; and &amp;apos;, so it sits inside single-quoted SQL and the player's pages as
        /// it is. MakeUnsafe gives the text back.
        /// </summary>
        public static string MakeSafe(string Text)
        {
            if (Text == null)
                return "";
            return Text.Replace("&", "&amp;").Replace("'", "&apos;");
        }

        public static string MakeUnsafe(string Text)
        {
            if (Text == null)
                return "";
            return Text.Replace("&apos;", "'").Replace("&amp;", "&");
        }

        /// <summary>The stored form of a file path (as MakeSafe); frmMain_FormClosing turns VIDEOS paths back.</summary>
        public static string MakeFileSafe(string FilePath)
        {
            return MakeSafe(FilePath);
        }

        /// <summary>
        /// A plain or stored value in its stored form for a LIKE or row filter, with '%' turned
        /// into the one-character wildcard '_'.
        /// </summary>
        public static string MakeLikeSafe(string Text)
        {
            return MakeSafe(MakeUnsafe(Text)).Replace("%", "_");
        }

        /// <summary>A text usable as a file name: characters that no file name may hold become '_'.</summary>
        public static string PathSafe(string Text)
        {
            if (Text == null)
                return "";
            StringBuilder sb = new StringBuilder(Text);
            foreach (char c in new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' })
                sb.Replace(c, '_');
            for (int i = 0; i < sb.Length; i++)
            {
                if (char.IsControl(sb[i]))
                    sb[i] = '_';
            }
            return sb.ToString().Trim();
        }

        /// <summary>
        /// A date as the database holds it (DBFormat true) or as the date boxes show it (their
        /// custom format, DBFormat false): both "yyyy-MM-dd", since the code stores a date box's
        /// text as it is and sets the boxes to the default date "9998-12-31".
        /// </summary>
        public static string DateToString(DateTime Date, bool DBFormat)
        {
            return Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The date in a database string ("yyyy-MM-dd", a time may follow; DBFormat true) or a
        /// shown one (DBFormat false). A year alone gives 1 January. Anything else, or a date
        /// outside what a date box takes, gives the default date 9998-12-31.
        /// </summary>
        public static DateTime StringToDate(string Date, bool DBFormat)
        {
            DateTime dtDefault = new DateTime(9998, 12, 31);
            string s = (Date ?? "").Trim();
            DateTime dt = dtDefault;
            int iYear;
            bool blOK;
            if (s.Length == 4 && int.TryParse(s, out iYear) && iYear > 0)
            {
                dt = new DateTime(iYear, 1, 1);
                blOK = true;
            }
            else if (DBFormat)
            {
                blOK = s.Length >= 10 && DateTime.TryParseExact(s.Substring(0, 10), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
            }
            else
            {
                blOK = DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt);
            }
            if (!blOK || dt < new DateTime(1753, 1, 1) || dt > dtDefault)
                return dtDefault;
            return dt.Date;
        }

        /// <summary>The current time as the database holds times: "yyyy-MM-dd HH:mm:ss".</summary>
        public static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>Hours, minutes and seconds (as the number boxes give them) as whole seconds.</summary>
        public static string GetSeconds(string Hours, string Minutes, string Seconds)
        {
            decimal dTotal = ToDecimal(Hours) * 3600 + ToDecimal(Minutes) * 60 + ToDecimal(Seconds);
            return decimal.Truncate(dTotal).ToString(CultureInfo.InvariantCulture);
        }

        private static decimal ToDecimal(string Value)
        {
            decimal d;
            if (!decimal.TryParse(Value, NumberStyles.Any, CultureInfo.CurrentCulture, out d))
                decimal.TryParse(Value, NumberStyles.Any, CultureInfo.InvariantCulture, out d);
            return d;
        }

        /// <summary>
        /// The search (sort) title: a leading article, one of "The", "A", "An" or the user's
        /// CustomArticles setting (comma separated), is dropped, so "The Matrix" files under M.
        /// Nothing changes when the NoProcessArticle setting is "True" or the title is only the
        /// article.
        /// </summary>
        public static string ProcessArticle(string Title)
        {
            if (Title == null)
                return "";
            if (GetParam("NoProcessArticle", "") == "True")
                return Title;
            List<string> liArticles = new List<string>(new string[] { "The", "A", "An" });
            foreach (string sCustom in GetParam("CustomArticles", "").Split(','))
            {
                if (sCustom.Trim() != "")
                    liArticles.Add(sCustom.Trim());
            }
            string sTitle = Title.TrimStart();
            foreach (string sArticle in liArticles)
            {
                // An article written with its own apostrophe (L', D') joins the next word directly.
                string sPrefix = sArticle.EndsWith("'") ? sArticle : sArticle + " ";
                if (sTitle.Length > sPrefix.Length && sTitle.StartsWith(sPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    string sRest = sTitle.Substring(sPrefix.Length).TrimStart();
                    if (sRest != "")
                        return sRest;
                }
            }
            return Title;
        }

        /// <summary>
        /// Makes a title to search for from a file name: [1] the words before the first year or
        /// ignore word (IgnoreWords setting, comma separated, or a built-in list of release tags),
        /// with dots and underscores as spaces; [0] the year found, or "".
        /// </summary>
        public static string[] StripIgnoreWords(string FileName)
        {
            string sName = FileName ?? "";
            int iDot = sName.LastIndexOf('.');
            if (iDot > 0 && sName.Length - iDot <= 5)
                sName = sName.Substring(0, iDot);
            sName = Regex.Replace(sName, @"[._]+", " ");

            string sWords = GetParam("IgnoreWords", "");
            if (sWords.Trim() == "")
                sWords = "480p,576p,720p,1080p,2160p,4k,bluray,blu-ray,brrip,bdrip,dvdrip,dvdscr,dvd,hdtv,webrip,web-dl,web,x264,x265,h264,h265,hevc,xvid,divx,ac3,dts,aac,remux,proper,repack,extended,unrated,limited,internal";
            string sYear = "";
            int iCut = sName.Length;
            Match m = Regex.Match(sName, @"(?<![0-9])(19|20)[0-9]{2}(?![0-9])");
            if (m.Success && m.Index > 0)
            {
                sYear = m.Value;
                iCut = m.Index;
            }
            foreach (string sWord in sWords.Split(','))
            {
                if (sWord.Trim() == "")
                    continue;
                Match mw = Regex.Match(sName, @"(?<![^\s\[\(-])" + Regex.Escape(sWord.Trim()) + @"(?![^\s\]\)-])", RegexOptions.IgnoreCase);
                if (mw.Success && mw.Index < iCut)
                    iCut = mw.Index;
            }
            string sTitle = Regex.Replace(sName.Substring(0, iCut), @"[\s\[\(\-]+$", "");
            sTitle = Regex.Replace(sTitle, @"\s+", " ").Trim();
            return new string[] { sYear, sTitle };
        }
        #endregion
    }
}
