/*
 * Scans folders for media files and turns new ones into database records. ScannerBaseScan gathers
 * folders, searches them, filters by extension, reduces DVD and Blu-ray structures to their parent
 * folder and drops paths already stored. bwVideoScan sorts that list, adds movies one at a time
 * through AddNewMovie, and groups consecutive episodes of one series and season into batches for
 * bwAddTVEpisode. AddNewAlbum builds one album, with its links and tracks, from a list of track
 * paths. Progress goes out through bwProgressBar.ReportProgress as pipe-separated text, and
 * ProgressCancelled is checked between steps and cleared when the scan ends.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using System.Data.SQLite;
using System.DirectoryServices;
using System.Text.RegularExpressions;
using Infralution.Localization;
namespace NMJToolbox2
{
    public partial class frmMainUI : System.Windows.Forms.Form
    {
        /// <summary>
        /// Creates one SONG_ALBUMS row for all tracks in TrackPaths, taking title, release date,
        /// artist and genre from the first track only. It then queues poster, artist, group, genre
        /// and track statements, runs them in one batch and saves cover art. Returns the new album
        /// ID as a string, or "" when TrackPaths is empty or the failure comes before the ID is
        /// read. If anything throws after the ID is known, that album's rows are deleted.
        /// </summary>
        private string AddNewAlbum(ArrayList TrackPaths)
		{
			string addNewAlbumReturn = "";
			ArrayList alSQL = new ArrayList();

			if (TrackPaths.Count > 0)
			{
				try {
					
					Image ImageFile = null;
					string sGenreID = "";
					// Create the song Album record

					//  Get Media Metadata
					if (this.InvokeRequired) {
                        // Progress is reported only when InvokeRequired is true, that is, when
                        // this runs off the UI thread.
                        this.bwProgressBar.ReportProgress(0, strings.GettingMediaInfo + "|" + TrackPaths[0].ToString() + "...|-1");
					}
				    
					// The shown code reads these indexes of the result: 0 album title, 8 genre, 9
					// artist, 10 the value passed to SaveAlbumArt when no folder image exists, and
					// 12 release date.
					ArrayList alMedia = NMJCommon.GetAudioMediaInfo(TrackPaths[0].ToString());
					
					string sAlbumTitle = NMJCommon.MakeSafe(alMedia[0].ToString());

					// Look for existing album cover and work with it.
					String sDirPath = TrackPaths[0].ToString();
					if (this.InvokeRequired)
                        this.bwProgressBar.ReportProgress(20, strings.GettingImages + "|" + TrackPaths[0].ToString() + "...|-1");
					// Cuts off the file name to get the folder, e.g. "D:\Music\Album\01.mp3"
					// becomes "D:\Music\Album". A path with no backslash gives -1 and Substring
					// throws into the catch.
					sDirPath = sDirPath.Substring(0, sDirPath.LastIndexOf("\\"));
					if (Directory.Exists(sDirPath))
					{
						// Folder images are tried in this order: cover.jpg, then front.jpg, then
						// folder.jpg. The first one found is used.
						if (File.Exists(sDirPath + @"\cover.jpg"))
						{
							ImageFile = NMJCommon.ImageFromFile(sDirPath + @"\cover.jpg", false);
						}
						else if (File.Exists(sDirPath + @"\front.jpg"))
						{
							ImageFile = NMJCommon.ImageFromFile(sDirPath + @"\front.jpg", false);
						}
						else if (File.Exists(sDirPath + @"\folder.jpg"))
						{
							ImageFile = NMJCommon.ImageFromFile(sDirPath + @"\folder.jpg", false);
						}
					}

					if (this.InvokeRequired)
                        this.bwProgressBar.ReportProgress(40, strings.AddingNewAlbum + "|" + alMedia[0].ToString() + "...|-1");
					// Save number of items (tracks) in this album
					string sSQL = "INSERT INTO SONG_ALBUMS (TITLE, TOTAL_ITEM, SEARCH_TITLE, RELEASE_DATE, UPDATE_STATE) VALUES ('" + NMJCommon.MakeSafe(sAlbumTitle) + "', '" + TrackPaths.Count + "','" + NMJCommon.MakeSafe(NMJCommon.ProcessArticle(sAlbumTitle)) + "','" + Convert.ToString(alMedia[12]).Replace("'", "''") + "', '99')";
					// UPDATE_STATE '99' marks the new row so the next query can find it by title.
					// TOTAL_ITEM stores the track count.
					NMJCommon.ExecuteSQL(sSQL, this.tbDBPath.Text);

					// Created the new Album entry, now get its ID
					DataTable dtGetID = new DataTable();
					// If no row matches, Rows[0] throws and the catch runs with no ID, so nothing
					// is rolled back. If several '99' rows share the title, the first one returned
					// is used.
					dtGetID = NMJCommon.GetTable("SELECT SONG_ALBUMS.ID FROM SONG_ALBUMS WHERE UPDATE_STATE = '99' AND TITLE='" + NMJCommon.MakeSafe(sAlbumTitle) + "'", this.tbDBPath.Text);
					addNewAlbumReturn = dtGetID.Rows[0]["ID"].ToString();
					

					// Add SongAlbum Poster "placeholder"
					if (this.InvokeRequired)
                        this.bwProgressBar.ReportProgress(60, strings.ImageUpdateComplete + "|" + alMedia[0].ToString() + "...|-1");
					// These statements are only queued here. The UPDATE moves the row from '99' to
					// '6', so the marker lookup above stops matching it.
					alSQL.Add("INSERT INTO SONG_ALBUM_POSTERS (ID) VALUES('" + addNewAlbumReturn + "')");
					alSQL.Add("UPDATE SONG_ALBUMS SET UPDATE_STATE = '6' WHERE ID ='" + addNewAlbumReturn + "'");


					// Update Names table with Artit value, Song Titles with the track paths, Update Song Persons and Song Groups - Artist
					if (this.InvokeRequired)
                        this.bwProgressBar.ReportProgress(80, strings.Updating + "|" + alMedia[0].ToString() + "...|-1");

					//  Get this artist's Values
					string sArtistID = NMJCommon.GetArtistID(NMJCommon.ProcessArticle(alMedia[9].ToString()), this.tbDBPath.Text);
					// The artist group ID is stored in CUSTOM1 of the person link. A second group
					// ID is looked up by album title for the group link.
					string sGroupNameID = NMJCommon.GetSongGroupsID(NMJCommon.MakeSafe(NMJCommon.ProcessArticle(alMedia[9].ToString())), this.tbDBPath.Text);
					string sGroupTvalID = NMJCommon.GetSongGroupsID(alMedia[0].ToString(), this.tbDBPath.Text);
					
					if (this.InvokeRequired)
                        this.bwProgressBar.ReportProgress(80, strings.CompletingTask + "|" + alMedia[0].ToString() + "...|-1");
                    alSQL.Add("INSERT INTO SONG_PERSONS_SONG_ALBUMS (PERSONS_ID, ALBUMS_ID, PERSON_TYPE, CUSTOM1) VALUES('" + sArtistID + "', '" + addNewAlbumReturn + "', 'ARTIST','" + sGroupNameID + "')");
					alSQL.Add("INSERT INTO SONG_GROUPS_SONG_ALBUMS (GROUPS_ID, ALBUMS_ID) VALUES('" + sGroupTvalID + "', '" + addNewAlbumReturn + "')");

					//  Get the Genre 
					if (alMedia[8].ToString() == "")
					{
						// An empty genre tag falls back to "General". If no genre ID comes back,
						// no genre link is queued.
						sGenreID = NMJCommon.GetMusicGenreID("General", this.tbDBPath.Text);
					}
					else
					{
						sGenreID = NMJCommon.GetMusicGenreID(alMedia[8].ToString(), this.tbDBPath.Text);
					}
					if (sGenreID != "")
					{
						alSQL.Add("INSERT INTO SONG_GENRES_SONG_ALBUMS (ALBUMS_ID, GENRES_ID) VALUES('" + addNewAlbumReturn + "', '" + sGenreID + "')");
					}
			
					// Add Media Details - Song title, album id link

					string[] sMedia = (string[])TrackPaths.ToArray(typeof(string));
					// AddTrack adds the per-track statements to the same list, so every queued
					// statement runs in one ExecuteSQL call.
					alSQL = this.AddTrack(alSQL, addNewAlbumReturn, sMedia);

					if (alSQL.Count > 0)
					{
						
						NMJCommon.ExecuteSQL(alSQL, this.tbDBPath.Text);

					}
					// && binds tighter than ||. Art is saved when a folder image was found, or
					// when metadata index 10 exists and is non-blank. A folder image wins, and
					// then null is passed instead of the metadata value.
					if(alMedia.Count > 10 && alMedia[10].ToString().Trim() != "" || ImageFile != null)
					{

						if(ImageFile != null)
							this.SaveAlbumArt(addNewAlbumReturn, null, sAlbumTitle, ImageFile);
						else
							this.SaveAlbumArt(addNewAlbumReturn, alMedia[10].ToString(), sAlbumTitle, ImageFile);
					}
					
					// sLastShowID is set to the album ID only on this success path.
					sLastShowID = addNewAlbumReturn;
					if (this.InvokeRequired)
						this.bwProgressBar.ReportProgress(1000, strings.Completed + "|" + alMedia[0].ToString() + "...|-1");
					
				}
				catch
				{
					// Rollback needs an ID. DeleteAlbum refills the cleared list with statements
					// that remove this album's rows. The error box is suppressed on scheduled
					// runs.
					if (addNewAlbumReturn != "")
					{
						alSQL.Clear();
						alSQL = NMJCommon.DeleteAlbum(alSQL, addNewAlbumReturn);
						if (alSQL.Count > 0)
						{
							NMJCommon.ExecuteSQL(alSQL, this.tbDBPath.Text);
						}
						if (!( this.blScheduleRun))
							MessageBox.Show(strings.Error + " " + strings.AddingNewAlbum + ": " + addNewAlbumReturn, strings.Error);
						
					}
				}
				
			}
			return addNewAlbumReturn;
			
		}

		/// <summary>
		/// Runs the video scan on the background worker. It reads stored paths and a cache of TV
		/// series and season rows, gets new files from ScannerBaseScan, backs up the database, then
		/// walks the sorted list. Movies are added at once. Episodes collect in alFilesFound while
		/// series and season stay the same. The batch is flushed to bwAddTVEpisode when either
		/// changes, and once more after the loop. Added entries go to alScanLog, which is shown in
		/// a dialog or written to a file on scheduled runs.
		/// </summary>
		private void bwVideoScan(AddBackWorkParams Params)
		{
			int iFile = 1;
           
			System.Collections.ArrayList alScanLog = new System.Collections.ArrayList();
			// The worker thread takes the culture manager's UI culture, so strings.* texts come
			// out in the selected language.
			System.Threading.Thread.CurrentThread.CurrentUICulture = cultureManager1.UICulture;
			string sScanDateTime = NMJCommon.Now();
			this.bwProgressBar.ReportProgress(0, strings.GettingPaths + "...|" + strings.ScanningSettings + "...|0");
			DataTable dtExistingPaths = NMJCommon.ScannerGetPaths("VIDEO", this.tbDBPath.Text);

			if (!(this.ProgressCancelled))
			{
				this.bwProgressBar.ReportProgress(0, strings.GettingTVSeriesInfo + "...|" + strings.ScanningSettings + "...|0");
				// dtTVTitles holds series (TITLE_TYPE 2) and season (TITLE_TYPE 5) shows that have
				// episodes. Later steps search it with DataTable.Select instead of the database,
				// and it grows in memory as new series and seasons appear during this scan.
				DataTable dtTVTitles = NMJCommon.GetTable("SELECT DISTINCT SHOWS.ID, SHOWS.TITLE,SHOWS.TITLE_TYPE, SHOWS.TTID ,EPISODES.SEASON FROM SHOWS  JOIN EPISODES ON  (SHOWS.ID=EPISODES.SEASON_ID OR SHOWS.ID=EPISODES.SERIES_ID) WHERE TITLE_TYPE='2' OR TITLE_TYPE='5'", this.tbDBPath.Text);
				
				if (!(this.ProgressCancelled))
				{
                    this.bwProgressBar.ReportProgress(10, strings.ExtractingValidFiles + "...|" + strings.ScanningPaths + "...|10");
					// A non-blank Params.SpecificFolder limits the scan to that folder.
					ArrayList alScannerVideoResults = this.ScannerBaseScan(dtExistingPaths, this.VideoFilesFilter, this.tbDBPath.Text, "VIDEO", Params.SpecificFolder);
					if (this.QueryLanguage == "")
						this.QueryLanguage = "en-GB";
					if (!(this.ProgressCancelled))
					{


						this.bwProgressBar.ReportProgress(20, "|" + strings.AddingFiles + "...|50");
						if (((alScannerVideoResults != null) && (alScannerVideoResults.Count > 0)))
						{

							try
							{
								
								this.bwProgressBar.ReportProgress(20, "|" + strings.BackingUpDB + "...|50");
								
								sScanDateTime = NMJCommon.MakeFileSafe(sScanDateTime);
								// The backup is named as the database path plus ".Scan_" plus the
								// timestamp, with colons made underscores.
								this.BackupDB(tbDBPath.Text + ".Scan_" + sScanDateTime.Replace(":", "_"));
							
								this.bwProgressBar.ReportProgress(20, "|" + strings.AddingFiles + "...|50");
								System.Collections.ArrayList alFilesFound = new System.Collections.ArrayList();
								System.Collections.ArrayList alEpSeriesTitles = new System.Collections.ArrayList();

								System.Collections.ArrayList alSQL = new System.Collections.ArrayList();
								string sLastVid = "";
								string sLastSeries = "";
								string sLastSeason = "";

								// iAddValue spreads movie progress over the 50–100 range. With 4
								// files it is 12.5, so iFile 3 starts at (3-1)*12.5+50 = 75.
								// iProgressValue spreads 0–100 over all files for the
								// per-iteration report.
								double iAddValue = 50d / alScannerVideoResults.Count;
								// Sorting puts paths of one folder next to each other. The
								// sLastVid, sLastSeries and sLastSeason comparisons only look at
								// the previous file, so they depend on this order.
								alScannerVideoResults.Sort();
								double iProgressValue = 100d / alScannerVideoResults.Count;
								double iProgress = 0;

								foreach (string file in alScannerVideoResults)
								{
									// Find and skip TUX Media Trailer files - FR101 - skip TUX Media trailers
									
									if ((!this.ProgressCancelled))
									{
										
										// Matches a path containing "[TRAILER" followed later by
										// "]", in any case. Matching files are skipped only when
										// SkipTrailers is on.
										string strReg = @"^(.*)\[TRAILER.*\](.*)";
										System.Text.RegularExpressions.Match A = System.Text.RegularExpressions.Regex.Match(file, strReg, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
										if ((!A.Success || !(this.SkipTrailers)))
										{
											string sStackPath = file;
											// Index 0 is compared as the series, 1 as the season
											// and 2 is stored as the episode title. An empty
											// season sends the file down the movie branch.
											string[] sEpPresults = NMJCommon.GetEpisodeDetails(file);

											// Movies have no season value

											if (sEpPresults[1] == "")
											{
                                                #region " Movie Stream blue-ray/DVD "
												// If its an VIDEO_TS/.IFO Its a Movie take path only
												if ((file.ToUpper().Contains("VIDEO_TS")))
												{

													//added  2009-05-05 FR-56  Scan big VIFO 
													string sNewFolder = NMJCommon.GetBigIFO(file);
													// The disc path is replaced only when GetBigIFO
													// returns a non-empty value. The same holds for
													// GetBigMPLS below.
													if (sNewFolder != "")
													{
														sStackPath = sNewFolder;
													}
												}
												// BDMV/index.bdmv && BDMV/mltstreeclip/XXXXXX.mpls and test size
												
												//added  2009-05-05 FR-56  Scan big VIFO 
												if ((file.Contains("BDMV")))
												{

													string sNewFolder = NMJCommon.GetBigMPLS(file).MPLSName;
													if (sNewFolder != "")
													{
														sStackPath = sNewFolder;
													}
												}
                                                #endregion
												// If Both Empty then was not a TV Series
												if (sStackPath != sLastVid)
												{
													// Consecutive files that resolve to the same stack
													// path are added once. For the log, the disc folder
													// is shown, e.g. "D:\Film\VIDEO_TS\VTS_01_1.VOB"
													// becomes "D:\Film".
													string sAddTrue = sStackPath;
                                                    if (sStackPath.ToUpper().Contains(@"\BDMV\"))
														sAddTrue = sStackPath.Substring(0, sStackPath.ToUpper().LastIndexOf(@"\BDMV\"));
                                                    else if (sStackPath.ToUpper().Contains(@"\VIDEO_TS\"))
														sAddTrue = sStackPath.Substring(0, sStackPath.ToUpper().LastIndexOf(@"\VIDEO_TS\"));
												
													alScanLog.Add(strings.AddedMovie + ": " + sAddTrue);
													this.bwProgressBar.ReportProgress(0, strings.AddingFiles + "...|" + sAddTrue + "|" + Convert.ToInt32(((iFile - 1) * iAddValue + 50)));
													// The three progress reports mark the start, middle
													// and end of this file's share of the 50–100 range.
													this.AddNewMovie(sStackPath, true, this.AllowScanPrompts, this.QueryLanguage);
													this.bwProgressBar.ReportProgress(50, strings.GettingImages + "...|" + sAddTrue + "|" + Convert.ToInt32(((iFile - 1) * iAddValue + 50 + iAddValue / 2)));
													this.bwProgressBar.ReportProgress(100, strings.AddingFiles + "...|" + strings.Completed + " " + sAddTrue + "|" + Convert.ToInt32(((iFile) * iAddValue + 50)));

													sLastVid = sStackPath;

												}
											}

											else
											{
												// Its a TV Series
                                                //******************************

												#region " Tv Series "
												bool blSkip = true;
										
												// If its an VIDEO_TS/.IFO Its a TV Series take path only
												// FR-187 - Support Detection of DVD: For TV Folders: VIDEO_TS/VTS_XX_X.IFO
												if ((file.ToUpper().EndsWith(".IFO")))
												{
										
													//added  2009-05-05 FR-56  Scan big VIFO 
                                                    string sNewFolder = NMJCommon.GetBigIFO(file);
                                                    // For disc episodes, blSkip becomes false when the
                                                    // resolved path equals the previous one, so the file
                                                    // is not batched again. sLastVid is updated either
                                                    // way.
                                                    if (sNewFolder != "")
                                                    {
                                                        sStackPath = sNewFolder;
                                                    }
													if (sStackPath == sLastVid)
														blSkip = false;

													sLastVid = sStackPath;
												}

												// BDMV/PLAYLIST/XXXXX.mpls or CLIPINF/XXXXX.clpi
												//added  2009-05-05 FR-56  Scan big VIFO 
												if ((file.Contains("BDMV")))
												{
                                                    string sNewFolder = NMJCommon.GetBigMPLS(file).MPLSName;
                                                    if (sNewFolder != "")
                                                    {
                                                        sStackPath = sNewFolder;
                                                    }
                                                    if (sStackPath == sLastVid)
                                                        blSkip = false;

													sLastVid = sStackPath;
												}

												if (blSkip)
												{
													// Parsed as (same series && same season) || nothing
													// started yet. In either case the file joins the
													// current batch.
													if ((sEpPresults[0] == sLastSeries) && (sEpPresults[1] == sLastSeason) || (sLastSeries == "" && sLastSeason == ""))
													{

														alFilesFound.Add(file);
														alEpSeriesTitles.Add(sEpPresults[2]);
												
														sLastSeries = sEpPresults[0];
														sLastSeason = sEpPresults[1];
														alScanLog.Add(strings.AddedTVEpisode + ": " + file);
													}
													else
													{
															// Check for existing Series, Season or Epsiode
													string sSeriesID = "";
													// A new series or season flushes the previous batch.
													// Its series and season IDs are looked up in the
													// cache first and stay "" when not found.
													string sSeasonID = "";
													string sTTID = "";
													DataRow[] dtM;
													// A cached series match also queues a CREATE_TIME
													// update. The season is then found by TTID when the
													// series has one. Otherwise it is found by the title
													// "<series> <wording> <n>", e.g. "Lost Season 2"
													// when the menu text is "Season".
													dtM = dtTVTitles.Select("TITLE='" + NMJCommon.MakeSafe(sLastSeries) + "' AND TITLE_TYPE='2'");
													if ((dtM.Length > 0))
													{
														sSeriesID = dtM[0]["ID"].ToString();
														if (sSeriesID != "")
														{
															alSQL.Add("UPDATE SHOWS SET CREATE_TIME='" + NMJCommon.Now() + "' WHERE ID='" + sSeriesID + "'");
														}
														sTTID = dtM[0]["TTID"].ToString();
														if (sTTID.Trim() != "")
														{
															dtM = dtTVTitles.Select("TTID ='" + sTTID + "' AND TITLE_TYPE='5'" + " AND SEASON='" + sLastSeason + "'");
														}
														else
														{
															dtM = dtTVTitles.Select("TITLE ='" + NMJCommon.MakeSafe(sLastSeries) + " " + this.tsmSeasonWording.Text + " " + sLastSeason + "' AND TITLE_TYPE='5'" + " AND SEASON='" + sLastSeason + "'");
														}
														if ((dtM.Length > 0))
														{
															
															sSeasonID = dtM[0]["ID"].ToString();
														}
													
													}
													// Save previous files, this would have been last season, but might have been a new season		
													AddBackWorkParams ep = new AddBackWorkParams();
													// The batch goes out with whatever IDs were found.
													// The third argument is true when scan prompts are
													// not allowed.
													ep.FilePaths = (string[])alFilesFound.ToArray(typeof(string));
													ep.SeriesID = sSeriesID;
													ep.SeasonID = sSeasonID;
													ep.RunType = "ADDTVFILE";
													ep.SeriesIMDBID = sTTID;
													ep.Language = this.QueryLanguage;
													if ((this.AllowScanPrompts))
													{
														this.bwAddTVEpisode(ep, sLastSeason, false);

													}
													else
													{
														this.bwAddTVEpisode(ep, sLastSeason, true);
													}

													string sNewTTID = "";
													long iSeason;
													// A series missing from the cache is read again from
													// the database after the batch is added. If it now
													// exists, a cache row is added so later batches of
													// that series find it without a query.
													if ((sSeriesID == ""))
													{
														object objtSeriesID = NMJCommon.GetDBObject("SELECT ID FROM SHOWS WHERE TITLE='" + NMJCommon.MakeSafe(sLastSeries) + "' AND TITLE_TYPE='2'", this.sDBPath);
														string sGetSeriesID = "";
														if ((objtSeriesID != null))
														{
															sGetSeriesID = objtSeriesID.ToString();
														}
														if ((sGetSeriesID != null && sGetSeriesID != ""))
														{
															alScanLog.Add(strings.AddedSeries + ": " + sLastSeries);

															// The new series' TTID is copied into the cache
															// rows, including the season row below. If the
															// series was already cached, sNewTTID stays "".
															sNewTTID = NMJCommon.GetDBObject("SELECT TTID FROM SHOWS WHERE ID='" + sGetSeriesID + "'", this.sDBPath).ToString();
															if (sNewTTID == null)
																sNewTTID = "";

															DataRow dtrNew = dtTVTitles.NewRow();
															dtrNew["ID"] = sGetSeriesID;
															// add 2009-05-02 FR-49 Support searching for TV series names with different features
                                                            dtrNew["TITLE"] = NMJCommon.MakeSafe(sLastSeries);
															dtrNew["TITLE_TYPE"] = "2";
															dtrNew["TTID"] = sNewTTID;
															// SEASON is filled only when the season text parses
															// as an integer. Otherwise it stays empty in the
															// cache row.
															if ((sLastSeason != "" && Int64.TryParse(sLastSeason, out iSeason)))
															{
																dtrNew["SEASON"] = iSeason;
															}

															dtTVTitles.Rows.Add(dtrNew);
														}
													}
													if ((sSeasonID == ""))
													{
														string sGetSeasonID = "";
														// Same as above for the season, looked up by its
														// composed title with TITLE_TYPE 5.
														object objtSeasonID = NMJCommon.GetDBObject("SELECT ID FROM SHOWS WHERE TITLE='" + NMJCommon.MakeSafe(sLastSeries) + " " + this.tsmSeasonWording.Text + " " + sLastSeason + "' AND TITLE_TYPE='5'", this.sDBPath);
														if ((objtSeasonID != null))
														{
															sGetSeasonID = objtSeasonID.ToString();
														}
														if ((sGetSeasonID != null && sGetSeasonID != ""))
														{
															alScanLog.Add(strings.AddedSeason + ": " + sLastSeries + " " + this.tsmSeasonWording.Text + " " + sLastSeason);
															DataRow dtrNew = dtTVTitles.NewRow();
															dtrNew["ID"] = sGetSeasonID;
															dtrNew["TITLE"] = NMJCommon.MakeSafe(sLastSeries) + " " + this.tsmSeasonWording.Text + " " + sLastSeason;
															dtrNew["TITLE_TYPE"] = "5";
															dtrNew["TTID"] = sNewTTID;
															if ((sLastSeason != "" && Int64.TryParse(sLastSeason, out iSeason)))
															{
																dtrNew["SEASON"] = iSeason;
															}

															dtTVTitles.Rows.Add(dtrNew);
														}
													}
													// Starts a new batch with the current file, which
													// becomes the new series and season reference.
													alFilesFound.Clear();
													alEpSeriesTitles.Clear();
												
													alFilesFound.Add(file);
													alEpSeriesTitles.Add(sEpPresults[2]);
												
													sLastSeries = sEpPresults[0];
													sLastSeason = sEpPresults[1];
													alScanLog.Add(strings.AddedTVEpisode + ": " + file);
													}
												}

												iFile += 1;
											}
											#endregion
										}
									}
						
									// Overall progress moves for every file, including skipped
									// trailers and repeated disc paths.
									iProgress += iProgressValue;
									this.bwProgressBar.ReportProgress(0, strings.Added + "...|" + file + "|" + Convert.ToInt16(iProgress));
								}
								// Add Last TV Series

								if (alFilesFound.Count > 0)
								{
									// Check for existing Series, Season or Epsiode
									string sSeriesID = "";
									// Flushes the last pending batch the same way. Here the log
									// entries for new series and seasons come from the cache
									// lookup alone, before the batch is added.
									string sSeasonID = "";
									string sTTID = "";
									DataRow[] dtM;
									dtM = dtTVTitles.Select("TITLE='" + NMJCommon.MakeSafe(sLastSeries) + "' AND TITLE_TYPE='2'");
									if ((dtM.Length > 0))
									{
										sSeriesID = dtM[0]["ID"].ToString();
										if (sSeriesID != "")
										{
											alSQL.Add("UPDATE SHOWS SET CREATE_TIME='" + NMJCommon.Now() + "' WHERE ID='" + sSeriesID + "'");
										}
										sTTID = dtM[0]["TTID"].ToString();
										if (sTTID.Trim() != "")
										{
											dtM = dtTVTitles.Select("TTID ='" + sTTID + "' AND TITLE_TYPE='5'" + " AND SEASON='" + sLastSeason + "'");
										}
										else
										{
											dtM = dtTVTitles.Select("TITLE ='" + NMJCommon.MakeSafe(sLastSeries) + " " + this.tsmSeasonWording.Text + " " + sLastSeason + "' AND TITLE_TYPE='5' AND SEASON='" + sLastSeason + "'");
										}

										if ((dtM.Length > 0))
										{
											sSeasonID = dtM[0]["ID"].ToString();
										}
										else
										{
											alScanLog.Add(strings.AddedSeason + ": " + sLastSeries + " " + this.tsmSeasonWording.Text + " " + sLastSeason);
										}
									}
									else
									{
										alScanLog.Add(strings.AddedSeries + ": " + sLastSeries);
										alScanLog.Add(strings.AddedSeason + ": " + sLastSeries + " " + this.tsmSeasonWording.Text + " " + sLastSeason);
									}
									// Not yet saved - save it
									AddBackWorkParams ep = new AddBackWorkParams();
									ep.FilePaths = (string[])alFilesFound.ToArray(typeof(string));
									ep.SeriesID = sSeriesID;
									ep.SeasonID = sSeasonID;
									ep.RunType = "ADDTVFILE";
									ep.SeriesIMDBID = sTTID;

									if ((this.AllowScanPrompts))
									{
										this.bwAddTVEpisode(ep, sLastSeason, false);

									}
									else
									{
										this.bwAddTVEpisode(ep, sLastSeason, true);
									}



									alFilesFound.Clear();

								}
								// Queued CREATE_TIME updates run together at the end, and only if
								// nothing threw earlier.
								if (alSQL.Count > 0)
								{
									NMJCommon.ExecuteSQL(alSQL, this.tbDBPath.Text);
								}
							}
							
							catch (Exception ex)
							{
								// Interactive runs show message, source and inner exception and
								// also write them to ScanException.txt. Scheduled runs end with no
								// report.
								if (!(this.blScheduleRun))
								{
									ArrayList alError = new ArrayList();
									alError.Add("Error: " + ex.Message + " \n\nSource: " + ex.Source + "\n\nInner Exception: " + ex.InnerException);
									MessageBox.Show(alError[0].ToString(), strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
									NMJCommon.DumpArrlist("ScanException.txt", alError);
								}

							}
						}
						else
						{
							if (!(this.blScheduleRun))
								MessageBox.Show(strings.NoNewFiles, strings.ScanResults, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						
					}
					this.bwProgressBar.ReportProgress(100, strings.AddingFiles + "...|" + strings.Complete + "|100");
					// The dialog lists added entries, not errors, although it reuses the
					// frmErrorList form.
					if (alScanLog.Count > 0)
					{
						if (!(this.blScheduleRun))
						{

							frmErrorList oForm = new frmErrorList();

							oForm.StartPosition = FormStartPosition.CenterParent;
							oForm.Text = strings.EntriesAdded;
							oForm.alErrors = alScanLog;
							oForm.sGroupBoxLabel = strings.ScanResults;
							oForm.ShowDialog();
						}
						else
						{
							// Scheduled runs write the log to a file named after the scan
							// timestamp.
							NMJCommon.DumpArrlist("ScanResults_" + sScanDateTime.Replace(":", "_"), alScanLog);
						}

					}
				}

			}
			// Both cancel flags are cleared so the next run does not start cancelled.
			this.ProgressCancelled = false;
			NMJCommon.ProgressCancelled = false;
         
		}

		/// <summary>
		/// Builds the list of candidate new files. It takes SpecificFolder alone or the stored scan
		/// paths, and searches each folder whose settings allow sScanType. It keeps files whose
		/// extension is in the filter. Each file is mapped through WindowsToPCHPath and disc
		/// structures are cut to their parent folder. A file is kept when its mapped path is not
		/// empty, differs from the previous one and is not in dtExistingPaths. Returns a sorted
		/// list, which is empty when the scan is cancelled during the folder search.
		/// </summary>
		private ArrayList ScannerBaseScan(DataTable dtExistingPaths, string FilesFilter, string DBPath, string sScanType, string SpecificFolder)
		{
			//dtExistingPaths Is the table of all existingPaths
			System.Collections.ArrayList alTmp = new System.Collections.ArrayList();
			System.Collections.ArrayList alFoundGoodFiles = new System.Collections.ArrayList();
			System.Collections.ArrayList alFoundFilesAll = new System.Collections.ArrayList();
			// Add the directory
			if (SpecificFolder.Trim() != "")
			{
				alTmp.Add(SpecificFolder);
			}
			else
			{
				alTmp = NMJCommon.ScannerGetPaths(alTmp, DBPath);
			}
			int iCnt = 0;
			if ((alTmp.Count > 0)  &&  !(this.ProgressCancelled))
			{
                foreach (string dir in alTmp)
                {
                    if (!(this.ProgressCancelled))
                    {

                        // Index 4 of the result holds the folder's scan-setting bitmask. Index 3
                        // is the converted path compared with stored paths below.
                        string[] sPCH = NMJCommon.WindowsToPCHPath(dir, DBPath);

                        // 63 is 1+2+4+8+16+32, so a folder without a parsable setting passes every
                        // type test below.
                        int iScanSettings = 63;

                        if (sPCH[4] != "")
                        {
                            int iTemp = 0;
                            if (int.TryParse(sPCH[4], out iTemp))
                            {
                                iScanSettings = iTemp;
                            }
                        }

                        // A specific folder skips the check. Video needs bit 1, 2 or 4, music bit
                        // 8, photo bit 16. A setting of 8 scans the folder for music only.
                        if (SpecificFolder.Trim() != "" ||
                            ((sScanType == "VIDEO") && NMJCommon.ValidScanDirType(1, iScanSettings)) ||
                            ((sScanType == "VIDEO") && NMJCommon.ValidScanDirType(2, iScanSettings)) ||
                            ((sScanType == "VIDEO") && NMJCommon.ValidScanDirType(4, iScanSettings)) ||
                            ((sScanType == "MUSIC") && NMJCommon.ValidScanDirType(8, iScanSettings)) ||
                            ((sScanType == "PHOTO") && NMJCommon.ValidScanDirType(16, iScanSettings))
                            )
                        {
                            alFoundFilesAll = NMJCommon.DirSearch(dir, alFoundFilesAll, sScanType, this.bwProgressBar);
                        }

                        iCnt += 1;
                        // iCnt / alTmp.Count is integer division, so the value is 0 until the last
                        // folder, where it becomes 100.
                        this.bwProgressBar.ReportProgress(Convert.ToInt32(iCnt / alTmp.Count * 100), dir + "|" + strings.ScanningPaths + "...|20");
                    }
                    else
                    {
                        // On cancel, both lists are emptied and the loop stops, so the later steps
                        // run over nothing.
                        alFoundFilesAll.Clear();
                        alFoundGoodFiles.Clear();
                        break;
                    }
                }

				// File Limeiter before file existance check
				string sFileExt = FilesFilter.Substring(FilesFilter.IndexOf("|") + 1);
				sFileExt = sFileExt.Substring(0, sFileExt.IndexOf("|"));
				sFileExt = sFileExt.Replace("*", "");
				string[] FileExtAr = sFileExt.Split(new char[]{';'});

				iCnt = 0;

                // Keep only files with an accepted extension
				foreach (string strFile in alFoundFilesAll)
				{
					foreach (string sExt in FileExtAr)
					{
						// The match ignores case and skips recycle-bin paths. A file matching two
						// extensions is added twice, e.g. "x.m2ts" with both ".ts" and ".m2ts"
						// listed.
						if ((strFile.ToLower().EndsWith(sExt.ToLower())  && !strFile.ToUpper().Contains("$RECYCLE")))
						{
							alFoundGoodFiles.Add(strFile);
						}
					}
					iCnt += 1;
					this.bwProgressBar.ReportProgress(Convert.ToInt32(iCnt / alFoundFilesAll.Count * 100), strFile + "|" + strings.ExaminingFile + "...|30");
				}

				// The emptied list is reused to hold the result.
				alFoundFilesAll.Clear();
				string sLastPath = "";


                //***********************************************
				// Find the directory of this file (strip off last \folder

				iCnt = 0;
				foreach (string strFile in alFoundGoodFiles)
				{
					string[] sPCH = NMJCommon.WindowsToPCHPath(strFile, DBPath);

					// Doubles quotes so the path can sit inside the DataTable.Select filter
					// string.
					sPCH[3] = sPCH[3].Replace("'", "''");


					// Is this a stack | Handle BluRay & HD-DVD stacks (over 2GB mpls)
					if ((sPCH[3].Contains("/BDMV")))
					{
						// "/BDMV" with no slash after it clears the path, so the file is dropped.
						// Otherwise the path is cut above BDMV, e.g.
						// "/share/Film/BDMV/STREAM/00001.m2ts" becomes "/share/Film".
						if (!(sPCH[3].Contains("/BDMV/")))
						{
							sPCH[3] = "";
						}
						else
						{
							sPCH[3] = sPCH[3].Substring(0, sPCH[3].LastIndexOf(@"/BDMV"));
						}
					}
					// Is this a stack | Handle DVD stacks (over 1GB VOB)
					if ((sPCH[3].ToUpper().Contains("/VIDEO_TS")))
					{
						// Same for DVDs, ignoring case. A path ending in VIDEO_TS.IFO is also
						// cleared.
						if (!(sPCH[3].ToUpper().Contains("/VIDEO_TS/")) || sPCH[3].ToUpper().EndsWith("VIDEO_TS.IFO"))
						{
							sPCH[3] = "";
						}
						else
						{
							sPCH[3] = sPCH[3].Substring(0, sPCH[3].ToUpper().LastIndexOf(@"/VIDEO_TS"));
						}
					}

					// Only add paths that are not already stored
					if ((sPCH[3] != "" && sPCH[3] != sLastPath) && dtExistingPaths.Select("PATH='" + sPCH[3] + "'").Length < 1)
					{
						// Only the first of consecutive files mapping to one path is kept, because
						// sLastPath holds just the previous accepted path.
						sLastPath = sPCH[3];
						// Only add the actual file so we can extract the file name
						string sAddFoundFile = strFile;
						if ((!sAddFoundFile.ToUpper().Contains("VIDEO_TS.IFO")))
						{
							alFoundFilesAll.Add(sAddFoundFile);
						}
					}
					iCnt += 1;
					this.bwProgressBar.ReportProgress(Convert.ToInt32(iCnt / alFoundGoodFiles.Count * 100), strings.ExaminingFile + ":\n" + strFile + "|" + strings.DeterminingNewFiles + "...|40");
				}
				
				alFoundFilesAll.Sort();

				Cursor.Current = Cursors.Default;
			}
			// In debug mode the result is dumped to "scanresults".
			if (blDebug)
			{
				NMJCommon.DumpArrlist("scanresults", alFoundFilesAll);
			}
			return alFoundFilesAll;
		}

	}
}
