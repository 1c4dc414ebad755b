/*
 * Writes the edits for the selected tree node back to the database and to the cached data row.
 * SaveRecord picks a branch from the active tab and from the tree depth of ndPrevNode. It builds
 * UPDATE, DELETE and INSERT statements from the edit controls and runs them with
 * NMJCommon.ExecuteSQL against the path in tbDBPath. After each write it copies the same values
 * into drSavedRow, and for series and seasons into the matching entries of liSeriesSeasonNames, so
 * the form's in-memory data follows what was written. The Save button calls SaveRecord, and the
 * refresh button rebuilds the series list and then the tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using System.Xml.XPath;
using Infralution.Localization;

namespace NMJToolbox2
{
	public partial class frmMainUI : Form
	{
		// define some local variables
		#region "Private Variables"

		private DataRow drSavedRow;
		private TabControl tabControl1;
		private TreeView treeView1;

		/// <summary>
		/// Its text is passed as the database path to every ExecuteSQL call and artist lookup
		/// below, and the tree refresh only runs when it is not empty.
		/// </summary>
		private TextBox tbDBPath;
		private ToolStripStatusLabel toolStripStatusLabel1;
		/// <summary>
		/// SaveRecord steps it up by 10 at the start of a save and sets it back to 0 at the end.
		/// </summary>
		private ToolStripProgressBar toolStripProgressBar1;
		#region "Controls"

		/// <summary>
		/// SaveRecord stores its SelectedIndex, not its text, as TITLE_TYPE and in column 15 of the
		/// saved row.
		/// </summary>
		private ComboBox cboShowTitleType;
		private TextBox tbShowTotalItems;
		private TextBox tbShowIMDBID;
		private TextBox tbShowContentID;
		private TextBox tbShowYear;
		private TextBox tbShowSearchTitle;
		private TextBox tbCertificate;
		private TextBox tbShowRating;
		private DateTimePicker dtiReleaseDate;
		private TextBox tbSynopsis;
		private TextBox tbMediaSystem;
		private TextBox tbMediaHeight;
		private TextBox tbMediaAspect;
		private TextBox tbMediaWidth;
		private TextBox tbMediaResolution;
		private TextBox tbMediaFPS;
		private TextBox tbMediaFileSize;
		private TextBox tbMediaCodec;
		private TextBox tbSeriesSynopsis;
		private TextBox tbSeriesContentID;
		private DateTimePicker dateSeriesRelease;
		private TextBox tbSeriesIMDBID;
		private TextBox tbSeriesTotalItems;
		private TextBox tbSeriesYear;
		private TextBox tbSeriesSearchText;
		private TextBox tbSeriesCert;
		private TextBox tbSeriesRating;
		private TextBox tbEpisodeSynopsis;
		private TextBox tbEpFPS;
		private TextBox tbEpCodec;
		private TextBox tbEpSystem;
		private TextBox tbEpWidth;
		private TextBox tbEpResolution;
		private TextBox tbEpHeight;
		private TextBox tbEpAspect;
		/// <summary>
		/// After an episode save it holds the runtime value that SaveRecord computed and wrote to
		/// column 11.
		/// </summary>
		private Label lblHiddenRuntimeSecs;
		private CheckBox chk3D;
		private TextBox tbEpIMDBID;
		private TextBox tbEpContentID;
		private TextBox tbEpisodeCert;
		private TextBox tbEpisodeNo;
		private DateTimePicker dtOriginalAired;
		private TextBox tbAlbumArtist;
		private DateTimePicker dtpAlbumReleased;
		private TextBox tbAlbumTotalTracks;
		private TextBox tbAlbumLanguage;
		private TextBox tbTrackArtist;
		private TextBox tbTrackBitrate;
		private TextBox tbTrackNumber;
		private TextBox tbTrackSize;
		private TextBox tbTrackPlayCount;
		private TextBox tbTrackFormat;
		private TextBox tbTrackRating;
		private TextBox tbTrackRuntime;
		private DateTimePicker dtpTrackReleased;
		/// <summary>
		/// The three movie spinners are passed as strings to NMJCommon.GetSeconds, and the result
		/// becomes the RUNTIME value.
		/// </summary>
		private NumericUpDown nudMovieMins;
		private NumericUpDown nudMovieSecs;
		private NumericUpDown nudMovieHours;
		private NumericUpDown nudVideoMins;
		private NumericUpDown nudVideoSecs;
		private NumericUpDown nudVideoHours;
		private NumericUpDown nudEpMins;
		private NumericUpDown nudEpSecs;
		private NumericUpDown nudEpHours;

		#endregion "Controls"

		// store previous tree node

		#endregion "Private Variables"

       
		# region "Procedures"
		// escape single quotes so a value can sit inside an SQL string literal
		private static string EscapeSql(string value)
		{
			// Null gives an empty string, so the concatenated SQL gets '' instead of failing on
			// Replace.
			if (value == null)
				return "";
			// Each quote is doubled so the value stays inside one quoted SQL literal, e.g. O'Brien
			// becomes O''Brien.
			return value.Replace("'", "''");
		}

		private void SaveRecord()
		{
			// With no node selected nothing is saved and the progress bar and status text are left
			// unchanged.
			if (treeView1.SelectedNode != null)
			{
				string sqlCmd = "";

				Application.UseWaitCursor = true;
				// DoEvents lets the wait cursor appear before the blocking database work starts.
				Application.DoEvents();
				toolStripProgressBar1.Maximum = 100;
				// The step is only taken while the value is 90 or less, so it never passes
				// Maximum; at 95 it stays at 95, and at 90 it becomes 100.
				if (toolStripProgressBar1.Value <= toolStripProgressBar1.Maximum - 10)
					toolStripProgressBar1.Value += 10;
				toolStripStatusLabel1.Text = strings.SavingChanges + "...";
				Application.DoEvents();
				
				// Index 0, 1 and 2 select movie, TV and music saves, and any other tab index saves
				// nothing but still resets the status bar below.
				switch (tabControl1.SelectedIndex)
				{
					case 0:  // MOVIES
						// Level 0 and level 1 are separate checks, so nodes deeper than level 1 on
						// this tab save nothing.
						if (ndPrevNode.Level == 0) // movie
						{
							string strDate = NMJCommon.DateToString(dtiReleaseDate.Value, true);

							// The checkbox becomes the string "1" or "0", which is written to
							// THREE_D.
							string strThreeD = "0";
							if (chk3D.Checked)
								strThreeD = "1";

							// The runtime is computed into column 11 first because the UPDATE on
							// the next statement reads it back from the row.
							drSavedRow[11] = NMJCommon.GetSeconds(nudMovieHours.Value.ToString(), nudMovieMins.Value.ToString(), nudMovieSecs.Value.ToString());

							// Every value from a free-text box goes through EscapeSql; the date,
							// combo index, 3D flag and row ID are concatenated as they are. The
							// show row is found by the ID in column 0.
							sqlCmd = "UPDATE SHOWS SET YEAR='" + EscapeSql(tbShowYear.Text) + "', RATING='" + EscapeSql(tbShowRating.Text) + "', RELEASE_DATE='" + strDate + "', PARENTAL_CONTROL='" + EscapeSql(tbCertificate.Text) + "', TTID='" + EscapeSql(tbShowIMDBID.Text) + "', CONTENT_TTID='" + EscapeSql(tbShowContentID.Text) + "', TOTAL_ITEM='" + EscapeSql(tbShowTotalItems.Text) + "', TITLE_TYPE='" + cboShowTitleType.SelectedIndex + "', RUNTIME='" + drSavedRow[11] + "', UPDATE_STATE='6', THREE_D='" + strThreeD + "' WHERE ID='" + drSavedRow[0].ToString() + "'";
							NMJCommon.ExecuteSQL(sqlCmd, tbDBPath.Text);

							// The synopsis goes through NMJCommon.MakeSafe, not EscapeSql, and
							// uses the same show ID as the SHOWS update.
							sqlCmd = "UPDATE SYNOPSISES SET SUMMARY='" + NMJCommon.MakeSafe(tbSynopsis.Text) + "' WHERE ID='" + drSavedRow[0].ToString() + "'";
							NMJCommon.ExecuteSQL(sqlCmd, tbDBPath.Text);

							// The row is updated only after both statements have run, and column
							// 44 gets the same MakeSafe string that was written to the database.
							drSavedRow[10] = tbCertificate.Text;
							drSavedRow[5] = tbShowYear.Text;
							drSavedRow[6] = strDate;
							drSavedRow[2] = tbShowSearchTitle.Text;
							drSavedRow[24] = tbShowContentID.Text;
							drSavedRow[13] = tbShowIMDBID.Text;
							drSavedRow[25] = tbShowRating.Text;
							drSavedRow[44] = NMJCommon.MakeSafe(tbSynopsis.Text);
							drSavedRow[4] = tbShowTotalItems.Text;
							drSavedRow[15] = cboShowTitleType.SelectedIndex.ToString();
						}
						if (ndPrevNode.Level == 1) // movie file
						{
							// The file runtime is kept in column 52 and read back when the
							// VIDEO_PROPERTIES statement is built.
							drSavedRow[52] = NMJCommon.GetSeconds(nudVideoHours.Value.ToString(), nudVideoMins.Value.ToString(), nudVideoSecs.Value.ToString());

							ArrayList liSqlCmds = new ArrayList();

							string strThreeD = "0";
							if (chk3D.Checked)
								strThreeD = "1";

							// The video property and video rows are keyed by the ID in column 26,
							// while the show row below is keyed by column 0.
							liSqlCmds.Add("UPDATE VIDEO_PROPERTIES SET RUNTIME='" + drSavedRow[52].ToString() + "', RESOLUTION='" + EscapeSql(tbMediaResolution.Text) + "', WIDTH='" + EscapeSql(tbMediaWidth.Text) + "', HEIGHT='" + EscapeSql(tbMediaHeight.Text) + "', ASPECT_RATIO='" + EscapeSql(tbMediaAspect.Text) + "', SYSTEM='" + EscapeSql(tbMediaSystem.Text) + "', VIDEO_CODEC='" + EscapeSql(tbMediaCodec.Text) + "', FPS='" + EscapeSql(tbMediaFPS.Text) + "' WHERE ID='" + drSavedRow[26].ToString() + "'");
							liSqlCmds.Add("UPDATE VIDEOS SET UPDATE_STATE='6', SIZE='" + EscapeSql(tbMediaFileSize.Text) + "', THREE_D='" + strThreeD + "' WHERE ID='" + drSavedRow[26].ToString() + "'");
							// The 3D flag is written to both the video and its show, so the two
							// stay in step.
							liSqlCmds.Add("UPDATE SHOWS SET THREE_D='" + strThreeD + "' WHERE ID='" + drSavedRow[0].ToString() + "'");

							// All three statements are passed in one list in a single ExecuteSQL
							// call, in the order they were added.
							NMJCommon.ExecuteSQL(liSqlCmds, tbDBPath.Text);

							drSavedRow[53] = tbMediaResolution.Text;
							drSavedRow[58] = tbMediaCodec.Text;
							drSavedRow[56] = tbMediaAspect.Text;
							drSavedRow[54] = tbMediaWidth.Text;
							drSavedRow[57] = tbMediaSystem.Text;
							drSavedRow[55] = tbMediaHeight.Text;
							drSavedRow[59] = tbMediaFPS.Text;
							drSavedRow[35] = strThreeD;
						}
						break;
					case 1:  // TV
						// Series and seasons both use the node's Name as the database ID rather
						// than a column of the saved row.
						if (ndPrevNode.Level == 0) // series
						{
							sqlCmd = "UPDATE SHOWS SET RELEASE_DATE='" + NMJCommon.DateToString(dateSeriesRelease.Value, true) + "', PARENTAL_CONTROL='" + EscapeSql(tbSeriesCert.Text) + "', YEAR='" + EscapeSql(tbSeriesYear.Text) + "', CONTENT_TTID='" + EscapeSql(tbSeriesContentID.Text) + "', TTID='" + EscapeSql(tbSeriesIMDBID.Text) + "', RATING='" + EscapeSql(tbSeriesRating.Text) + "', TOTAL_ITEM='" + EscapeSql(tbSeriesTotalItems.Text) + "' WHERE ID='" + ndPrevNode.Name + "'";
							NMJCommon.ExecuteSQL(sqlCmd, tbDBPath.Text);

							drSavedRow[73] = tbSeriesSearchText.Text;
							drSavedRow[19] = tbSeriesCert.Text;
							drSavedRow[40] = NMJCommon.DateToString(dateSeriesRelease.Value, true);
							drSavedRow[38] = tbSeriesContentID.Text;
							drSavedRow[22] = tbSeriesIMDBID.Text;
							drSavedRow[25] = tbSeriesRating.Text;
							// The rating is copied into both column 25 and column 62.
							drSavedRow[62] = tbSeriesRating.Text;
							drSavedRow[74] = tbSeriesTotalItems.Text;
							drSavedRow[63] = tbSeriesYear.Text;

                            sqlCmd = "UPDATE SYNOPSISES SET SUMMARY='" + NMJCommon.MakeSafe(tbSeriesSynopsis.Text) + "' WHERE ID='" + ndPrevNode.Name + "'";
							NMJCommon.ExecuteSQL(sqlCmd, tbDBPath.Text);

							// Every cached entry whose RecordID equals the node name is refreshed
							// with the node text and the new field values.
							foreach (ID_Text RecordIDCombo in liSeriesSeasonNames)
							{
								if (RecordIDCombo.RecordID == ndPrevNode.Name.ToString())
								{
									RecordIDCombo.RecordText = ndPrevNode.Text;
									RecordIDCombo.RecordText2 = tbSeriesSearchText.Text;
									RecordIDCombo.RecordText3 = tbSeriesTotalItems.Text;
									RecordIDCombo.RecordText4 = tbSeriesCert.Text;
									RecordIDCombo.RecordText5 = tbSeriesIMDBID.Text;
									RecordIDCombo.RecordText6 = tbSeriesContentID.Text;
									// Series entries take the date in RecordText7 and the year in
									// RecordText10, while seasons use RecordText8 and
									// RecordText11.
									RecordIDCombo.RecordText7 = NMJCommon.DateToString(dateSeriesRelease.Value, true);
									RecordIDCombo.RecordText10 = tbSeriesYear.Text;
								}
							}
						}
						// The SQL is the same as for a series; only the row columns and cached
						// list fields that receive the values differ.
						if (ndPrevNode.Level == 1) // season
						{
							sqlCmd = "UPDATE SHOWS SET RELEASE_DATE='" + NMJCommon.DateToString(dateSeriesRelease.Value, true) + "', PARENTAL_CONTROL='" + EscapeSql(tbSeriesCert.Text) + "', YEAR='" + EscapeSql(tbSeriesYear.Text) + "', CONTENT_TTID='" + EscapeSql(tbSeriesContentID.Text) + "', TTID='" + EscapeSql(tbSeriesIMDBID.Text) + "', RATING='" + EscapeSql(tbSeriesRating.Text) + "', TOTAL_ITEM='" + EscapeSql(tbSeriesTotalItems.Text) + "' WHERE ID='" + ndPrevNode.Name + "'";
							NMJCommon.ExecuteSQL(sqlCmd, tbDBPath.Text);

							drSavedRow[20] = tbSeriesSearchText.Text;
							drSavedRow[21] = tbSeriesCert.Text;
							drSavedRow[41] = NMJCommon.DateToString(dateSeriesRelease.Value, true);
							drSavedRow[39] = tbSeriesContentID.Text;
							drSavedRow[23] = tbSeriesIMDBID.Text;
							drSavedRow[25] = tbSeriesRating.Text;
							drSavedRow[62] = tbSeriesRating.Text;
							drSavedRow[74] = tbSeriesTotalItems.Text;
							drSavedRow[64] = tbSeriesYear.Text;

                            sqlCmd = "UPDATE SYNOPSISES SET SUMMARY='" + NMJCommon.MakeSafe(tbSeriesSynopsis.Text) + "' WHERE ID='" + ndPrevNode.Name + "'";
							NMJCommon.ExecuteSQL(sqlCmd, tbDBPath.Text);

							foreach (ID_Text RecordIDCombo2 in liSeriesSeasonNames)
							{
								if (RecordIDCombo2.RecordID == ndPrevNode.Name.ToString())
								{
									RecordIDCombo2.RecordText = ndPrevNode.Text;
									RecordIDCombo2.RecordText2 = tbSeriesSearchText.Text;
									RecordIDCombo2.RecordText3 = tbSeriesTotalItems.Text;
									RecordIDCombo2.RecordText4 = tbSeriesCert.Text;
									RecordIDCombo2.RecordText5 = tbSeriesIMDBID.Text;
									RecordIDCombo2.RecordText6 = tbSeriesContentID.Text;
									RecordIDCombo2.RecordText8 = NMJCommon.DateToString(dateSeriesRelease.Value, true);
									RecordIDCombo2.RecordText11 = tbSeriesYear.Text;
								}
							}
						}
						if (ndPrevNode.Level == 2) // episode
						{
							// The runtime is computed here from the episode spinners, then
							// computed again for columns 52 and 11, and each call gets the same
							// three inputs.
							sqlCmd = "UPDATE VIDEO_PROPERTIES SET RUNTIME='" + NMJCommon.GetSeconds(nudEpHours.Value.ToString(), nudEpMins.Value.ToString(), nudEpSecs.Value.ToString()) + "', RESOLUTION='" + EscapeSql(tbEpResolution.Text) + "', WIDTH='" + EscapeSql(tbEpWidth.Text) + "', HEIGHT='" + EscapeSql(tbEpHeight.Text) + "', ASPECT_RATIO='" + EscapeSql(tbEpAspect.Text) + "', SYSTEM='" + EscapeSql(tbEpSystem.Text) + "', VIDEO_CODEC='" + EscapeSql(tbEpCodec.Text) + "', FPS='" + EscapeSql(tbEpFPS.Text) + "' WHERE ID='" + drSavedRow[26].ToString() + "'";
							NMJCommon.ExecuteSQL(sqlCmd, tbDBPath.Text);

							drSavedRow[52] = NMJCommon.GetSeconds(nudEpHours.Value.ToString(), nudEpMins.Value.ToString(), nudEpSecs.Value.ToString());
							drSavedRow[53] = tbEpResolution.Text;
							drSavedRow[54] = tbEpWidth.Text;
							drSavedRow[55] = tbEpHeight.Text;
							drSavedRow[56] = tbEpAspect.Text;
							drSavedRow[57] = tbEpSystem.Text;
							drSavedRow[58] = tbEpCodec.Text;
							drSavedRow[59] = tbEpFPS.Text;
							// The aired date is stored in column 6 before the SHOWS update,
							// because that statement reads it back from the row.
							drSavedRow[6] = NMJCommon.DateToString(dtOriginalAired.Value, true);
							drSavedRow[11] = NMJCommon.GetSeconds(nudEpHours.Value.ToString(), nudEpMins.Value.ToString(), nudEpSecs.Value.ToString());

							lblHiddenRuntimeSecs.Text = drSavedRow[11].ToString();

							sqlCmd = "UPDATE SHOWS SET RELEASE_DATE='" + drSavedRow[6] + "', CONTENT_TTID='" + EscapeSql(tbEpContentID.Text) + "', PARENTAL_CONTROL='" + EscapeSql(tbEpisodeCert.Text) + "', RUNTIME='" + drSavedRow[11] + "', TTID='" + EscapeSql(tbEpIMDBID.Text) + "' WHERE ID='" + drSavedRow[0].ToString() + "'";
							NMJCommon.ExecuteSQL(sqlCmd, tbDBPath.Text);
							drSavedRow[10] = tbEpisodeCert.Text;
							drSavedRow[24] = tbEpContentID.Text;
							drSavedRow[13] = tbEpIMDBID.Text;

							// The episode number goes to the EPISODES row keyed by column 65, a
							// different ID from the show and video rows.
							sqlCmd = "UPDATE EPISODES SET EPISODE='" + EscapeSql(tbEpisodeNo.Text) + "' WHERE ID='" + drSavedRow[65].ToString() + "'";
							NMJCommon.ExecuteSQL(sqlCmd, tbDBPath.Text);
							drSavedRow[70] = tbEpisodeNo.Text;

                            sqlCmd = "UPDATE SYNOPSISES SET SUMMARY='" + NMJCommon.MakeSafe(tbEpisodeSynopsis.Text) + "' WHERE ID='" + ndPrevNode.Name + "'";
							NMJCommon.ExecuteSQL(sqlCmd, tbDBPath.Text);
							drSavedRow[44] = NMJCommon.MakeSafe(tbEpisodeSynopsis.Text);
						}
						// set series and season ratings
						sqlCmd = "UPDATE SHOWS SET RATING='" + EscapeSql(tbSeriesRating.Text) + "' WHERE ID='" + drSavedRow[0].ToString() + "' or ID='" + drSavedRow[67].ToString() + "' or ID='" + drSavedRow[68].ToString() + "'";
						NMJCommon.ExecuteSQL(sqlCmd, tbDBPath.Text);
						break;

					case 2: // Music
						// Only level 0 is an album, and every other level on the music tab falls
						// through to the track branch.
						if (ndPrevNode.Level == 0) // album
						{
							ArrayList liMusicSQLCommands = new ArrayList();

							// Update the database (Not interested in increasing album playcount atm)

							liMusicSQLCommands.Add("UPDATE SONG_ALBUMS SET LANGUAGE='" + EscapeSql(tbAlbumLanguage.Text) + "', TOTAL_ITEM='" + EscapeSql(tbAlbumTotalTracks.Text) + "', RELEASE_DATE='" + NMJCommon.DateToString(dtpAlbumReleased.Value, true) + "', UPDATE_STATE='6' WHERE ID='" + ndPrevNode.Name + "'");


							// Update Row
							drSavedRow[35] = tbAlbumLanguage.Text;
							// Column 35 gets the language and column 38 the release date, the same
							// string that goes into the SQL above.
							drSavedRow[37] = tbAlbumTotalTracks.Text;
							drSavedRow[38] = NMJCommon.DateToString(dtpAlbumReleased.Value, true);

							// Update Artist
							string sPerson_ID = NMJCommon.GetArtistID(tbAlbumArtist.Text, tbDBPath.Text);
							// An empty ID from GetArtistID means no artist link is changed, but
							// the album UPDATE still runs.
							if (sPerson_ID != "")
							{
								string[] sArtistResults = NMJCommon.GetArtist("ALBUM", drSavedRow[33].ToString());

								// The link is only rewritten when the typed name differs from the
								// name at index 1 of the current artist result.
								if (tbAlbumArtist.Text != sArtistResults[1])
								{
									string sOldPerson_ID = NMJCommon.GetArtistID(sArtistResults[1], tbDBPath.Text);
									string sSongGroups_ID = NMJCommon.GetSongGroupsID(tbAlbumArtist.Text, tbDBPath.Text);
									// The old link is removed by the previous artist's ID and the
									// new one is inserted with the song group ID in CUSTOM1. Both
									// are queued after the UPDATE, so they run after it in the
									// same ExecuteSQL call.
									liMusicSQLCommands.Add("DELETE FROM SONG_PERSONS_SONG_ALBUMS WHERE ALBUMS_ID='" + drSavedRow[33].ToString() + "' AND PERSON_TYPE='ARTIST' AND PERSONS_ID='" + sOldPerson_ID + "'");
									liMusicSQLCommands.Add("INSERT INTO SONG_PERSONS_SONG_ALBUMS (PERSONS_ID, ALBUMS_ID, PERSON_TYPE, CUSTOM1) VALUES('" + sPerson_ID + "', '" + drSavedRow[33].ToString() + "', 'ARTIST','" + sSongGroups_ID + "')");
								}
							}
							if (liMusicSQLCommands.Count > 0)
							{
								// The artist combo is repopulated after the write so it can pick
								// up a changed artist.
								NMJCommon.ExecuteSQL(liMusicSQLCommands, tbDBPath.Text);

								// refresh artist combo
								PopulateArtistCombo();
							}
						}
						else // track
						{
							// The UPDATE is keyed by the node's Name, while the artist lookup
							// further down uses column 0 of the saved row.
							ArrayList liMusicSQLCommands = new ArrayList();

							// Update the database

							liMusicSQLCommands.Add("UPDATE SONGS SET RUNTIME='" + EscapeSql(tbTrackRuntime.Text) + "', FORMAT='" + EscapeSql(tbTrackFormat.Text) + "', RATING='" + EscapeSql(tbTrackRating.Text) + "', SIZE='" + EscapeSql(tbTrackSize.Text) + "', PLAY_COUNT='" + EscapeSql(tbTrackPlayCount.Text) + "', BIT_RATE='" + EscapeSql(tbTrackBitrate.Text) + "', TRACK_POSITION='" + EscapeSql(tbTrackNumber.Text) + "', RELEASE_DATE='" + NMJCommon.DateToString(dtpTrackReleased.Value, true) + "', UPDATE_STATE='6' WHERE ID='" + ndPrevNode.Name + "'");

							// Update Row
							drSavedRow[6] = tbTrackRuntime.Text;
							drSavedRow[7] = tbTrackFormat.Text;
							drSavedRow[9] = tbTrackRating.Text;
							drSavedRow[11] = tbTrackSize.Text;
							drSavedRow[12] = tbTrackPlayCount.Text;
							drSavedRow[13] = tbTrackBitrate.Text;
							// An empty box becomes "0". Text that is not a number is stored in
							// the row as 0.
							if (tbTrackNumber.Text == "")
								tbTrackNumber.Text = "0";
							int iTrackNumber;
							// The value comes from TryParse, so "12" stores 12 in column 14 and
							// "7a" stores 0.
							int.TryParse(tbTrackNumber.Text, out iTrackNumber);
							drSavedRow[14] = iTrackNumber;
							drSavedRow[15] = NMJCommon.DateToString(dtpTrackReleased.Value, true);

							// Update Artist
							string sPerson_ID = NMJCommon.GetArtistID(tbTrackArtist.Text, tbDBPath.Text);
							if (sPerson_ID != "")
							{
								string[] sArtistResults = NMJCommon.GetArtist("TRACK", drSavedRow[0].ToString());

								if (tbTrackArtist.Text != sArtistResults[1])
								{
									// Every ARTIST link for the song is deleted, not only the
									// previous artist's, so the song ends up with just the one new
									// link.
									liMusicSQLCommands.Add("DELETE FROM SONG_PERSONS_SONGS WHERE SONGS_ID = '" + ndPrevNode.Name + "' AND PERSON_TYPE='ARTIST'");
									liMusicSQLCommands.Add("INSERT INTO SONG_PERSONS_SONGS (PERSONS_ID, SONGS_ID, PERSON_TYPE) VALUES('" + sPerson_ID + "', '" + ndPrevNode.Name + "', 'ARTIST')");
								}
							}
							if (liMusicSQLCommands.Count > 0)
							{
								NMJCommon.ExecuteSQL(liMusicSQLCommands, tbDBPath.Text);

								// refresh artist combo
								PopulateArtistCombo();
							}
						}
						break;
				}
				// The progress bar and status text are reset after any branch, including tab
				// indexes that saved nothing.
				toolStripProgressBar1.Value = 0;
				toolStripStatusLabel1.Text = strings.Ready + "...";
                Application.DoEvents();
				Application.UseWaitCursor = false;
				// The last DoEvents lets the normal cursor come back before control returns to the
				// caller.
				Application.DoEvents();
			}
		}

		# endregion "Procedures"

		# region "Control Events"

		private void btSave_Click(object sender, EventArgs e)
		{
			// The Save button calls SaveRecord directly.
			SaveRecord();
		}

		private void btRefreshTree_Click(object sender, EventArgs e)
		{
			if (tbDBPath.Text != "")
			{
				// The series and season list is set up before the tree view is refreshed, and both
				// calls are skipped while no database path is set.
				SetupSeriesSeasonList();
				RefreshTreeView();
			}
		}

		private void cmiMovieToNewTv_Click(object sender, EventArgs e)
		{
			MoveMovieToTV();
		}

		# endregion "Control Events"
	}
}
