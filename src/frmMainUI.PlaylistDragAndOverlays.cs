/*
 * Handles a group of main-form actions: reordering playlist rows by mouse drag and renumbering
 * their sequence in the database, blanking image references whose files are missing, running a
 * bulk movie info refresh on a background worker, and stamping audio, resolution and rating
 * overlay images onto posters and thumbnails. Drag reordering is spread over three handlers:
 * MouseDown records the pressed row and a small drag box, MouseMove starts the drag once the
 * cursor leaves that box, and DragDrop moves the row and renumbers the rows it passed over. The
 * overlay handlers depend on drSavedRow and the tree selection set elsewhere on the form, and they
 * read overlay images from an Overlays folder beside the executable. Database changes are built as
 * SQL strings in an ArrayList and handed to NMJCommon.ExecuteSQL.
 */
using System;
using System.Data;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;
using NMJToolbox2;

namespace NMJToolbox2
{
	public partial class frmMainUI : System.Windows.Forms.Form
	{
		/// <summary>
		/// Finishes a drag started in dgPlaylist_MouseMove, using rowIndexFromMouseDown recorded by
		/// dgPlaylist_MouseDown as the source row and the row under the cursor as the target.
		/// </summary>
		private void dgPlaylist_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// DragEventArgs carries screen coordinates, so they are converted to grid client
			// coordinates before hit testing.
			Point dragCursor = dgPlaylist.PointToClient(new Point(e.X, e.Y));

			// HitTest gives -1 when the cursor is over no row, such as the empty area under the
			// last row.
			rowIndexOfItemUnderMouseToDrop = dgPlaylist.HitTest(dragCursor.X, dragCursor.Y).RowIndex;

			// If we drop below the last row, we count it as dropping at the last row
			Rectangle rowBounds = dgPlaylist.GetRowDisplayRectangle(dgPlaylist.Rows.Count - 1, true);
			// A drop below the last row only counts as the last row when the cursor is also
			// horizontally within that row's bounds; a drop off to the side keeps the hit test
			// result.
			if (rowBounds.Bottom < dragCursor.Y && rowBounds.Left < dragCursor.X && rowBounds.Right > dragCursor.X)
			{
				rowIndexOfItemUnderMouseToDrop = dgPlaylist.Rows.Count - 1;
			}

			// Nothing happens unless this is a move onto a real row different from the source row,
			// so dropping a row onto itself or into empty space changes nothing.
			if (e.Effect == DragDropEffects.Move && rowIndexOfItemUnderMouseToDrop > -1 && rowIndexOfItemUnderMouseToDrop != rowIndexFromMouseDown)
			{
				DataGridViewRow rowToMove = e.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow;
				// iOldRow and iNewRow only define the range of rows to renumber; the UI move below
				// still uses the unswapped field values.
				int iOldRow = (int)rowIndexFromMouseDown;
				int iNewRow = (int)rowIndexOfItemUnderMouseToDrop;

				int world;
				// save start points of both rows
				if (iOldRow > iNewRow)
				{
					// Swapped so the loop always runs upward; dragging row 5 to row 2 gives the
					// range 2..5, which holds every row whose position changed.
					world = iOldRow;
					iOldRow = iNewRow;
					iNewRow = world;
				}

				// Do the update in the UI
				dgPlaylist.Rows.RemoveAt(rowIndexFromMouseDown);
				// Insert runs after RemoveAt, so the index refers to the shortened list; moving
				// row 1 to row 4 removes it, shifts rows 2..4 up, then puts it back at index 4.
				dgPlaylist.Rows.Insert(rowIndexOfItemUnderMouseToDrop, rowToMove);
				dgPlaylist.Refresh();
				// The moved row is selected at its new index, then a row near the old position is
				// deselected: the old index itself when the row came from above or from the last
				// row, otherwise the old index plus one.
				dgPlaylist.Rows[rowIndexOfItemUnderMouseToDrop].Selected = true;
				if (rowIndexFromMouseDown < rowIndexOfItemUnderMouseToDrop || rowIndexFromMouseDown == dgPlaylist.Rows.Count - 1)
				{
					dgPlaylist.Rows[rowIndexFromMouseDown].Selected = false;
				}
				else
				{
					dgPlaylist.Rows[rowIndexFromMouseDown + 1].Selected = false;
				}

				// Lets the grid repaint the new order before the database work runs.
				Application.DoEvents();

				// Update the database
				ArrayList SQLCol = new ArrayList();
				// Each row in the range gets the previous row's column 0 value plus one, with row
				// 0 always getting 1; since row i-1 was rewritten in the previous pass, the
				// numbers chain, so for range 2..4 with row 1 holding 2, rows 2, 3 and 4 become 3,
				// 4 and 5.
				for (int i = iOldRow; i <= iNewRow; i++)
				{
					int iWorld = 1;
					if (i > 0)
					{
						// The previous row's sequence is read as a 16-bit integer.
						iWorld = Convert.ToInt16(dgPlaylist.Rows[i - 1].Cells[0].Value) + 1;
					}
					// Single quotes are doubled because these values are embedded in quoted
					// literals for both the DataTable filter and the SQL statement.
					string sPlsID = treeView1.SelectedNode.Name.Replace("'", "''");
					string sItemID = dgPlaylist.Rows[i].Cells[2].Value.ToString().Replace("'", "''");
					// The old sequence is read before column 0 is overwritten below, because the
					// old value is what identifies the row in both dtTitles and SONG_PLS_ITEM.
					string sSequence = dgPlaylist.Rows[i].Cells[0].Value.ToString().Replace("'", "''");
					// Keeps the cached dtTitles row in step with the grid by setting both SEQUENCE
					// and REALSEQ; when no cached row matches, only the database and grid are
					// updated.
					DataRow[] drV = dtTitles.Select("PLS_ID='" + sPlsID + "' AND ID1='" + sItemID + "' AND SEQUENCE='" + sSequence + "'");
					if (drV.Length > 0)
					{
						drV[0]["SEQUENCE"] = iWorld;
						drV[0]["REALSEQ"] = iWorld;
					}
					SQLCol.Add("UPDATE SONG_PLS_ITEM SET SEQUENCE=" + iWorld + " WHERE SONG_PLS_ITEM.PLS_ID='" + sPlsID + "' AND SONG_PLS_ITEM.ID='" + sItemID + "' AND SONG_PLS_ITEM.SEQUENCE='" + sSequence + "'");
					// Writing the new number into the grid is what lets the next iteration read it
					// through Rows[i - 1].
					dgPlaylist.Rows[i].Cells[0].Value = iWorld;
				}

				if (SQLCol.Count > 0)
				{
					// All renumbering statements for the move go to the database together.
					NMJCommon.ExecuteSQL(SQLCol, tbDBPath.Text);
				}
			}
		}

		/// <summary>
		/// Starts a drag only while the left button is held and the cursor has left the box built
		/// on mouse down; Rectangle.Empty means the press was not on a row, so no drag starts.
		/// </summary>
		private void dgPlaylist_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
				{
					// The dragged data is the grid row itself, which DragDrop reads back as a
					// DataGridViewRow.
					dgPlaylist.DoDragDrop(dgPlaylist.Rows[rowIndexFromMouseDown], DragDropEffects.Move);
				}
			}
		}

		/// <summary>
		/// Records the pressed row and centres a SystemInformation.DragSize box on the press point;
		/// with a 4 by 4 drag size and a press at (100, 50), the box spans (98, 48) to (102, 54).
		/// </summary>
		private void dgPlaylist_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			rowIndexFromMouseDown = dgPlaylist.HitTest(e.X, e.Y).RowIndex;
			if (rowIndexFromMouseDown != -1)
			{
				Size dragSize = SystemInformation.DragSize;
				dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
			}
			else
			{
				dragBoxFromMouseDown = Rectangle.Empty;
			}
		}

		/// <summary>
		/// Only runs CleanPosterPaths.
		/// </summary>
		private void miCleanCoverImagePaths_Click(object sender, System.EventArgs e)
		{
			// Clean movie image tables first
			CleanPosterPaths();
		}

		/// <summary>
		/// For every movie poster row and album poster row, each stored image path is resolved to a
		/// Windows path, and the column is blanked when that path is non-empty but no file exists
		/// there. A path that resolves to an empty string leaves the column unchanged. Each removal
		/// also adds a message line, the list dialog appears only when something was removed, and
		/// the Complete box is shown in every case.
		/// </summary>
		private void CleanPosterPaths()
		{
			ArrayList alErrors = new ArrayList();
			string sImagePath = "";
			ArrayList SQLCols = new ArrayList();

			// Joining with SHOWS supplies TITLE for the messages, so poster rows with no matching
			// show are never examined.
			DataTable dtImages = NMJCommon.GetTable("SELECT VIDEO_POSTERS.*, SHOWS.TITLE FROM VIDEO_POSTERS, SHOWS WHERE SHOWS.ID=VIDEO_POSTERS.ID", tbDBPath.Text);
			foreach (DataRow drImage in dtImages.Rows)
			{
				// A DBNull value turns into an empty string through ToString, so it is skipped the
				// same as an empty path.
				if (drImage["POSTER"] != null && drImage["POSTER"].ToString() != "")
				{
					sImagePath = NMJCommon.GetImageWindowsPath(drImage["POSTER"].ToString(), sNMJFolder, sNMJFolderPath, tbDBPath.Text);
					if (sImagePath != "" && !File.Exists(sImagePath))
					{
						// Each column gets its own UPDATE keyed on ID, so a row with all three
						// images missing produces three statements.
						SQLCols.Add("UPDATE VIDEO_POSTERS SET POSTER='' WHERE ID='" + drImage["ID"].ToString().Replace("'", "''") + "'");
						alErrors.Add("Removed Video Poster: " + NMJCommon.MakeUnsafe(drImage["TITLE"].ToString()) + "(" + sImagePath + ")");
					}
				}
				if (drImage["THUMBNAIL"] != null && drImage["THUMBNAIL"].ToString() != "")
				{
					sImagePath = NMJCommon.GetImageWindowsPath(drImage["THUMBNAIL"].ToString(), sNMJFolder, sNMJFolderPath, tbDBPath.Text);
					if (sImagePath != "" && !File.Exists(sImagePath))
					{
						SQLCols.Add("UPDATE VIDEO_POSTERS SET THUMBNAIL='' WHERE ID='" + drImage["ID"].ToString().Replace("'", "''") + "'");
						alErrors.Add("Removed Video Thumbnail: " + NMJCommon.MakeUnsafe(drImage["TITLE"].ToString()) + "(" + sImagePath + ")");
					}
				}
				if (drImage["WALLPAPER"] != null && drImage["WALLPAPER"].ToString() != "")
				{
					sImagePath = NMJCommon.GetImageWindowsPath(drImage["WALLPAPER"].ToString(), sNMJFolder, sNMJFolderPath, tbDBPath.Text);
					if (sImagePath != "" && !File.Exists(sImagePath))
					{
						SQLCols.Add("UPDATE VIDEO_POSTERS SET WALLPAPER='' WHERE ID='" + drImage["ID"].ToString().Replace("'", "''") + "'");
						alErrors.Add("Removed Video Wallpaper: " + NMJCommon.MakeUnsafe(drImage["TITLE"].ToString()) + "(" + sImagePath + ")");
					}
				}
			}

			// Clean song image tables
			dtImages = NMJCommon.GetTable("SELECT SONG_ALBUM_POSTERS.*, SONG_ALBUMS.TITLE FROM SONG_ALBUM_POSTERS, SONG_ALBUMS WHERE SONG_ALBUM_POSTERS.ID=SONG_ALBUMS.ID", tbDBPath.Text);
			foreach (DataRow drImage in dtImages.Rows)
			{
				if (drImage["POSTER"] != null && drImage["POSTER"].ToString() != "")
				{
					sImagePath = NMJCommon.GetImageWindowsPath(drImage["POSTER"].ToString(), sNMJFolder, sNMJFolderPath, tbDBPath.Text);
					if (sImagePath != "" && !File.Exists(sImagePath))
					{
						SQLCols.Add("UPDATE SONG_ALBUM_POSTERS SET POSTER='' WHERE ID='" + drImage["ID"].ToString().Replace("'", "''") + "'");
						alErrors.Add("Removed Album Poster: " + NMJCommon.MakeUnsafe(drImage["TITLE"].ToString()) + "(" + sImagePath + ")");
					}
				}
				if (drImage["THUMBNAIL"] != null && drImage["THUMBNAIL"].ToString() != "")
				{
					sImagePath = NMJCommon.GetImageWindowsPath(drImage["THUMBNAIL"].ToString(), sNMJFolder, sNMJFolderPath, tbDBPath.Text);
					if (sImagePath != "" && !File.Exists(sImagePath))
					{
						SQLCols.Add("UPDATE SONG_ALBUM_POSTERS SET THUMBNAIL='' WHERE ID='" + drImage["ID"].ToString().Replace("'", "''") + "'");
						alErrors.Add("Removed Album Thumbnail: " + NMJCommon.MakeUnsafe(drImage["TITLE"].ToString()) + "(" + sImagePath + ")");
					}
				}
			}

			if (SQLCols.Count > 0)
			{
				NMJCommon.ExecuteSQL(SQLCols, tbDBPath.Text);
				frmErrorList frmMI = new frmErrorList();
				frmMI.StartPosition = FormStartPosition.CenterParent;
				frmMI.Text = strings.ImagePathsRemoved;
				frmMI.alErrors = alErrors;
				frmMI.sGroupBoxLabel = strings.ImagePathsRemoved;

				frmMI.ShowDialog();
			}
			MessageBox.Show(strings.Complete, strings.Complete);
		}

		/// <summary>
		/// Packs the options into AddBackWorkParams, reusing its fields: SeasonID carries the IMDB
		/// rating flag, SeriesIMDBID the rounding flag and SpecificFolder the max cast text, which
		/// bwBulkTMDBUpdate(AddBackWorkParams) unpacks. The worker is started before ShowDialog so
		/// the modal progress form is open while the work runs; ShowDialog blocks until that form
		/// closes, after which the tree is rebuilt and the wait cursor cleared.
		/// </summary>
		private void miUpdateAllMoviesFromTheMovieDB_Click(object sender, System.EventArgs e)
		{
			AddBackWorkParams p = new AddBackWorkParams();
			p.RunType = "BULKTMDBUPDATE";
			p.Language = tscboLanguage.Text;
			p.SeasonID = tsmUseIMDBRating.Checked.ToString();
			p.SeriesIMDBID = tsmRoundUpIMDB.Checked.ToString();
			p.SpecificFolder = miMaxCast.Text;
			frmThreadProgress = new frmProgress();
			bwProgressBar = new System.ComponentModel.BackgroundWorker();
			bwProgressBar.WorkerReportsProgress = true;
			bwProgressBar.DoWork += new DoWorkEventHandler(bwProgressBar_DoWork);
			bwProgressBar.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bwProgressBar_RunWorkerCompleted);
			bwProgressBar.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(bwProgressBar_ProgressChanged);
			bwProgressBar.RunWorkerAsync(p);
			frmThreadProgress.ShowCancel = true;
			frmThreadProgress.StartPosition = FormStartPosition.CenterScreen;
			frmThreadProgress.Text = strings.GettingMediaInfo;
			frmThreadProgress.ShowDialog();
			frmThreadProgress.ShowCancel = false;
			RefreshTreeView();
			this.Cursor = Cursors.Default;
			Application.UseWaitCursor = false;
		}

		/// <summary>
		/// Reverses the packing done in the click handler: bool.ToString gave "True" or "False",
		/// which Convert.ToBoolean reads back, and the max cast text must parse as an Int32.
		/// </summary>
		private void bwBulkTMDBUpdate(AddBackWorkParams Params)
		{
			int maxCast = Convert.ToInt32(Params.SpecificFolder);
			bwBulkTMDBUpdate(Params.Language, Convert.ToBoolean(Params.SeasonID), Convert.ToBoolean(Params.SeriesIMDBID), maxCast);
		}

		/// <summary>
		/// Runs on the worker thread and calls UpdateTMDBInfo for each movie from the joined query,
		/// reporting progress as pipe-separated strings of the title, a status text and a whole
		/// percent.
		/// </summary>
		private void bwBulkTMDBUpdate(string Language, bool IMDBRating, bool IMDBRound, int MaxCast)
		{
			// The percent argument to ReportProgress is always 0; the real percentage travels as
			// the third field of the string.
			bwProgressBar.ReportProgress(0, strings.Processing + "|...|0");

			// Get List of Movies
			DataTable dt = NMJCommon.GetTable("SELECT SHOWS.*, CAST(SHOWS.CONTENT_TTID AS TEXT), CAST(SHOWS.RATING AS TEXT), VIDEOS.ID, VIDEOS.PATH, VIDEOS.FILE_TYPE, VIDEOS.SCAN_DIRS_ID, VIDEOS.CREATE_TIME, VIDEOS.UPDATE_STATE, VIDEOS.FILE_STATUS, VIDEOS.HASH, VIDEOS.SIZE, VIDEOS.THREE_D, VIDEOS.RESOLUTION, VIDEOS.PLAY_COUNT, VIDEOS.CUSTOM1, VIDEOS.CUSTOM2, VIDEOS.CUSTOM3,VIDEOS.CUSTOM4,VIDEOS.CUSTOM5,SYNOPSISES.*, VIDEO_PROPERTIES.ID, VIDEO_PROPERTIES.RUNTIME, VIDEO_PROPERTIES.RESOLUTION, VIDEO_PROPERTIES.WIDTH, VIDEO_PROPERTIES.HEIGHT, VIDEO_PROPERTIES.ASPECT_RATIO, VIDEO_PROPERTIES.SYSTEM, VIDEO_PROPERTIES.VIDEO_CODEC, VIDEO_PROPERTIES.FPS, VIDEO_PROPERTIES.CUSTOM1, VIDEO_PROPERTIES.CUSTOM2, VIDEO_PROPERTIES.CUSTOM3, VIDEO_PROPERTIES.CUSTOM4, VIDEO_PROPERTIES.CUSTOM5  FROM SHOWS INNER JOIN SHOWS_VIDEOS ON SHOWS.ID = SHOWS_VIDEOS.SHOWS_ID INNER JOIN VIDEOS ON SHOWS_VIDEOS.VIDEOS_ID = VIDEOS.ID INNER JOIN SYNOPSISES ON SHOWS.ID = SYNOPSISES.ID INNER JOIN VIDEO_PROPERTIES ON VIDEOS.ID = VIDEO_PROPERTIES.ID WHERE (SHOWS.TITLE_TYPE <>'2' AND SHOWS.TITLE_TYPE <>'3' AND SHOWS.TITLE_TYPE <>'5') ", sDBPath);
			if (dt.Rows.Count > 0)
			{
				// dVal is the share of 100 for each row; with 8 rows it is 12.5, so after 3 rows
				// dPercent is 37.5, which Convert.ToInt16 rounds to 38.
				decimal dVal = 100m / dt.Rows.Count;
				decimal dPercent = 0;
				string sLastMovie = "";
				int iCount = 0;
				foreach (DataRow drRow in dt.Rows)
				{
					bwProgressBar.ReportProgress(0, NMJCommon.MakeUnsafe(drRow[1].ToString()) + "|" + strings.GettingMovieInfo + "...|" + Convert.ToInt16(dPercent));
					// Columns are read by position, so these indexes depend on the column order of
					// the SELECT above; a value in column 24 that does not start with "tmdb" is
					// blanked before being passed on as the TMDB ID.
					if (!drRow[24].ToString().StartsWith("tmdb"))
					{
						drRow[24] = "";
					}

					// The current title and IDs are stored in form fields before each update call.
					LastAddedMediaName = NMJCommon.PathSafe(NMJCommon.MakeUnsafe(drRow["TITLE"].ToString()));
					sLastShowID = drRow["ID"].ToString();
					slastTMDBID = drRow[24].ToString();
					slastTTID = drRow["TTID"].ToString();

					// The joins can return several rows for one show, and consecutive rows with
					// the same first column value trigger only one update; duplicates that are not
					// next to each other are updated again.
					if ((sLastMovie == "") || (drRow[0].ToString() != sLastMovie))
					{
						UpdateTMDBInfo(drRow["ID"].ToString(), NMJCommon.MakeUnsafe(drRow["TITLE"].ToString()), drRow[24].ToString(), drRow["TTID"].ToString(), Language, IMDBRating, IMDBRound, drRow[27].ToString(), drRow[15].ToString(), MaxCast, true);
					}
					sLastMovie = drRow[0].ToString();

					iCount++;
					dPercent = dVal * iCount;
					bwProgressBar.ReportProgress(0, NMJCommon.MakeUnsafe(drRow[1].ToString()) + "|" + strings.Complete + "...|" + Convert.ToInt16(dPercent).ToString());

					// Cancellation is checked only after a movie finishes, so the movie in
					// progress always completes.
					if (ProgressCancelled)
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// On the first two tabs, rebuilds the tree after the hide-watched setting changes, saving
		/// the selected node's name, level and expanded state first and passing them to ExpandNode
		/// afterwards, which only happens when a node is selected after the rebuild.
		/// </summary>
		private void chkHideWatched_CheckedChanged(object sender, System.EventArgs e)
		{
			string sKey = "";
			int iLevel = 0;
			bool bExpanded = false;

			if (tabControl1.SelectedIndex == 0 || tabControl1.SelectedIndex == 1)
			{
				if (treeView1.SelectedNode != null)
				{
					sKey = treeView1.SelectedNode.Name;
					iLevel = treeView1.SelectedNode.Level;
					bExpanded = treeView1.SelectedNode.IsExpanded;
				}
				BuildTreeView();
				if (treeView1.SelectedNode != null)
				ExpandNode(sKey, iLevel, bExpanded);
			}
		}

		/// <summary>
		/// After the options dialog closes, the status label shows red with the on text when the
		/// OverlaysOn setting is the string "True", and blue with the off text for any other value.
		/// </summary>
		private void miOverlays_Click(object sender, System.EventArgs e)
		{
			frmOverlayOptions frmOO = new frmOverlayOptions();
			frmOO.StartPosition = FormStartPosition.CenterParent;
			frmOO.ShowDialog();
			if (NMJCommon.GetParam("OverlaysOn","").ToString() =="True")
			{
				tslOverlays.ForeColor = System.Drawing.Color.Red;
				tslOverlays.Text = strings.OverlaysOnFlag;
			}
			else
			{
				tslOverlays.ForeColor = System.Drawing.Color.Blue;
				tslOverlays.Text = strings.OverlaysOffFlag;
			}
		}

		/// <summary>
		/// This and the audio overlay handlers below all work the same way: with a tree node
		/// selected and a saved row present, they pass their own PNG name and the ID in column 0 of
		/// drSavedRow to NMJCommon.OverlayAudio, then redraw the images.
		/// </summary>
		private void cmiOverlayDTSHD_Click(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode != null && drSavedRow != null)
			{
				NMJCommon.OverlayAudio("DTS-HD.png", drSavedRow[0].ToString(), sDBPath, sNMJFolder, sNMJFolderPath, szPoster, szThumbnail);
				DisplayVideoImages(drSavedRow[0].ToString());
			}
		}

		private void cmiOverlayDTS_Click(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode != null && drSavedRow != null)
			{
				NMJCommon.OverlayAudio("DTS.png", drSavedRow[0].ToString(), sDBPath, sNMJFolder, sNMJFolderPath, szPoster, szThumbnail);
				DisplayVideoImages(drSavedRow[0].ToString());
			}
		}

		private void cmiOverlayTrueHD_Click(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode != null && drSavedRow != null)
			{
				NMJCommon.OverlayAudio("TrueHD.png", drSavedRow[0].ToString(), sDBPath, sNMJFolder, sNMJFolderPath, szPoster, szThumbnail);
				DisplayVideoImages(drSavedRow[0].ToString());
			}
		}

		private void cmiOverlayDDPlus_Click(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode != null && drSavedRow != null)
			{
				NMJCommon.OverlayAudio("DDPlus.png", drSavedRow[0].ToString(), sDBPath, sNMJFolder, sNMJFolderPath, szPoster, szThumbnail);
				DisplayVideoImages(drSavedRow[0].ToString());
			}
		}

		private void cmiOverlayDolbyDigital_Click(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode != null && drSavedRow != null)
			{
				NMJCommon.OverlayAudio("DolbyDigital.png", drSavedRow[0].ToString(), sDBPath, sNMJFolder, sNMJFolderPath, szPoster, szThumbnail);
				DisplayVideoImages(drSavedRow[0].ToString());
			}
		}

		private void cmiOverlayPCM_Click(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode != null && drSavedRow != null)
			{
				NMJCommon.OverlayAudio("PCM.png", drSavedRow[0].ToString(), sDBPath, sNMJFolder, sNMJFolderPath, szPoster, szThumbnail);
				DisplayVideoImages(drSavedRow[0].ToString());
			}
		}

		private void cmiOverlayFLAC_Click(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode != null && drSavedRow != null)
			{
				NMJCommon.OverlayAudio("flac.png", drSavedRow[0].ToString(), sDBPath, sNMJFolder, sNMJFolderPath, szPoster, szThumbnail);
				DisplayVideoImages(drSavedRow[0].ToString());
			}
		}

		private void cmiOverlayMP3_Click(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode != null && drSavedRow != null)
			{
				NMJCommon.OverlayAudio("MP3.png", drSavedRow[0].ToString(), sDBPath, sNMJFolder, sNMJFolderPath, szPoster, szThumbnail);
				DisplayVideoImages(drSavedRow[0].ToString());
			}
		}

		private void cmiOverlayAAC_Click(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode != null && drSavedRow != null)
			{
				NMJCommon.OverlayAudio("aac.png", drSavedRow[0].ToString(), sDBPath, sNMJFolder, sNMJFolderPath, szPoster, szThumbnail);
				DisplayVideoImages(drSavedRow[0].ToString());
			}
		}

		private void cmiOverlayOGG_Click(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode != null && drSavedRow != null)
			{
				NMJCommon.OverlayAudio("ogg.png", drSavedRow[0].ToString(), sDBPath, sNMJFolder, sNMJFolderPath, szPoster, szThumbnail);
				DisplayVideoImages(drSavedRow[0].ToString());
			}
		}

		/// <summary>
		/// Picks a resolution overlay name from the container type and video width, and does
		/// nothing when that file is missing from the Overlays folder or the show has no
		/// VIDEO_POSTERS row. The poster gets the named overlay and the thumbnail gets its
		/// "_thumb.png" variant, and each merged image is written back over the original file as a
		/// quality 100 JPEG.
		/// </summary>
		private void OverlayResolution(string ShowID, string VideoWinPath, int VideoWidth)
		{
			string s = NMJCommon.GetResolutionOverlayName(NMJCommon.GetContainerType(VideoWinPath,sDBPath), VideoWidth);
			// The executable's folder is found by normalising slashes to backslashes and keeping
			// everything up to and including the last backslash.
			if (File.Exists(Application.ExecutablePath.Substring(0,Application.ExecutablePath.Replace('/', '\\').LastIndexOf("\\")+1) + "Overlays\\" + s))
			{
				DataTable dt = NMJCommon.GetTable("SELECT * FROM VIDEO_POSTERS WHERE ID='" + ShowID.Replace("'", "''") + "'",sDBPath);
				if (dt.Rows.Count > 0)
				{
					int Pos = 0;
					// The OverlayPosition setting defaults to 0 when unset, and the same position
					// is used for poster and thumbnail.
					if (NMJCommon.GetParam("OverlayPosition", "") != "")
					{
						Pos = Convert.ToInt16(NMJCommon.GetParam("OverlayPosition", ""));
					}
					System.Drawing.Image imgMask = NMJCommon.ImageFromFile(Application.ExecutablePath.Substring(0,Application.ExecutablePath.Replace('/', '\\').LastIndexOf("\\")+1) + "Overlays\\" + s, true);
					if (dt.Rows[0]["POSTER"].ToString() != null && dt.Rows[0]["POSTER"].ToString() != "")
					{
						string sFilename = NMJCommon.GetImageWindowsPath(dt.Rows[0]["POSTER"].ToString(), sNMJFolder, sNMJFolderPath, tbDBPath.Text);
						if (sFilename != null && File.Exists(sFilename))
						{
							System.Drawing.Image imgImage = NMJCommon.ImageFromFile(sFilename, true);
							if (imgImage != null)
							{
								System.Drawing.Bitmap newImage = NMJCommon.MergeTwoImages(imgImage, imgMask, 0, Pos,szPoster);
								if (newImage != null)
								{
									NMJCommon.saveJpeg(sFilename, newImage, 100);
								}
							}
						}
					}
					if (dt.Rows[0]["THUMBNAIL"].ToString() != null && dt.Rows[0]["THUMBNAIL"].ToString() != "")
					{
						string sFilename = NMJCommon.GetImageWindowsPath(dt.Rows[0]["THUMBNAIL"].ToString(), sNMJFolder, sNMJFolderPath, tbDBPath.Text);
						if (sFilename != null && File.Exists(sFilename))
						{
							// s is switched to the thumbnail variant here; unlike the poster
							// overlay, this file's existence is not checked first.
							s = s.Replace(".png", "_thumb.png");
							imgMask = NMJCommon.ImageFromFile(Application.ExecutablePath.Substring(0,Application.ExecutablePath.Replace('/', '\\').LastIndexOf("\\")+1) + "Overlays\\" + s, true);
							System.Drawing.Image imgImage = NMJCommon.ImageFromFile(sFilename, true);
							if (imgImage != null)
							{
								System.Drawing.Bitmap newImage = NMJCommon.MergeTwoImages(imgImage, imgMask, 0, Pos,szThumbnail);
								if (newImage != null)
								{
									NMJCommon.saveJpeg(sFilename, newImage, 100);
								}
							}
						}
					}
					// The images are redrawn after both writes so the form shows the updated
					// files.
					DisplayVideoImages(ShowID);
				}
			}
		}

		/// <summary>
		/// Reads the video width from column 54 of drSavedRow, falling back to 0 when it is not an
		/// integer, and column 27 as the video path. On the first tab, a top-level node's name is
		/// the show ID and deeper nodes use their parent's name; on the second tab only levels 0
		/// and 1 are handled, and deeper nodes do nothing.
		/// </summary>
		private void cmiAddResolutionOverlay_Click(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode != null && drSavedRow != null)
			{
				int Width = 0;
				if (!int.TryParse(drSavedRow[54].ToString(), out Width))
				{
					Width = 0;
				}
				if (tabControl1.SelectedIndex == 0)
				{
					if (treeView1.SelectedNode.Level == 0)
					{
						OverlayResolution(treeView1.SelectedNode.Name, drSavedRow[27].ToString(), Width);
					}
					else
					{
						OverlayResolution(treeView1.SelectedNode.Parent.Name, drSavedRow[27].ToString(), Width);
					}
				}
				else if (tabControl1.SelectedIndex == 1)
				{
					if (treeView1.SelectedNode.Level == 0 || treeView1.SelectedNode.Level == 1)
					{
						OverlayResolution(treeView1.SelectedNode.Name, drSavedRow[27].ToString(), Width);
					}
				}
			}
		}

		private void miMassAddOverlays_Click(object sender, System.EventArgs e)
		{
			if (dtTitles.Rows.Count > 0)
			{
				if (tabControl1.SelectedIndex == 0 || tabControl1.SelectedIndex == 1)
				{
					frmMassOverlays frmMO = new frmMassOverlays();
					frmMO.TVMOVIESection = tabControl1.SelectedIndex == 0 ? "MOVIE" : "TV";
					frmMO.sDBPath = sDBPath;
					frmMO.NMJFolder = sNMJFolder;
					frmMO.NMJFolderPath = sNMJFolderPath;
					frmMO.dtShows = dtTitles;
					frmMO.StartPosition = FormStartPosition.CenterParent;
					frmMO.ShowDialog();

					if (treeView1.SelectedNode != null)
					{
						DisplayVideoImages(treeView1.SelectedNode.Name);
					}
				}
			}
		}

		/// <summary>
		/// Reads a rating from column 25 on the first tab or column 62 on the second tab at levels
		/// 0 and 1, rounds it to a whole number, and overlays the matching rating image on the
		/// poster and thumbnail.
		/// </summary>
		private void cmAddRatingOverlay_Click(object sender, System.EventArgs e)
		{
			string showID = "";
			if (treeView1.SelectedNode != null && drSavedRow != null)
			{
				double dRating = -1;
				int ratingFloor = -1;
				if (tabControl1.SelectedIndex == 0)
				{
					double.TryParse(drSavedRow[25].ToString(), out dRating);
				}
				else if (tabControl1.SelectedIndex == 1)
				{
					if (treeView1.SelectedNode.Level == 0 || treeView1.SelectedNode.Level == 1)
					{
						double.TryParse(drSavedRow[62].ToString(), out dRating);
					}
				}

				// -1 means no rating was read, for example on the second tab below level 1.
				if (dRating != -1)
				{
					// Convert.ToInt16 rounds half to even, so 7.5 becomes 8 and 6.5 becomes 6.
					ratingFloor = Convert.ToInt16(dRating);
				}

				if (ratingFloor != -1)
				{
					DataTable dtPosters = null;
					if (tabControl1.SelectedIndex == 0 && drSavedRow != null)
					{
						showID = drSavedRow[0].ToString();
					}
					// The show ID comes from column 0 on the first tab, and from column 67 or 68
					// on the second tab depending on the node level.
					if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 0 && drSavedRow != null)
					{
						showID = drSavedRow[67].ToString(); ;
					}
					else if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 1 && drSavedRow != null)
					{
						showID = drSavedRow[68].ToString(); ;
					}

					dtPosters = NMJCommon.GetTable("SELECT * FROM VIDEO_POSTERS WHERE ID='" + showID.Replace("'", "''") + "'", sDBPath);
					if (dtPosters.Rows.Count > 0)
					{
						int Pos = 0;
						// The rating overlay uses its own OverlayRatingPos setting, defaulting to
						// 0, separate from the resolution overlay position.
						if (NMJCommon.GetParam("OverlayRatingPos", "") != "")
						{
							Pos = Convert.ToInt16(NMJCommon.GetParam("OverlayRatingPos", ""));
						}
						string p = NMJCommon.GetImageWindowsPath(dtPosters.Rows[0]["POSTER"].ToString(), sNMJFolder, sNMJFolderPath,sDBPath);
						string t = NMJCommon.GetImageWindowsPath(dtPosters.Rows[0]["THUMBNAIL"].ToString(), sNMJFolder, sNMJFolderPath, sDBPath);

						if (p.Trim() != "" && System.IO.File.Exists(p))
						{
							System.Drawing.Image posterImage = NMJCommon.ImageFromFile(p, false);
							// The rating is multiplied by ten to form the file name, so a rating
							// of 8 selects rating_80.png; when that file is absent the poster is
							// left alone.
							string mergeImage = Application.ExecutablePath.Substring(0, Application.ExecutablePath.Replace('/', '\\').LastIndexOf("\\") + 1) + "Overlays\\rating_" + (ratingFloor * 10).ToString() + ".png";
							if (System.IO.File.Exists(mergeImage))
							{
								System.Drawing.Image imgImage = NMJCommon.ImageFromFile(mergeImage, true);
								System.Drawing.Bitmap newImage = NMJCommon.MergeTwoImages(posterImage, imgImage, 0, Pos, szPoster);
								if (newImage != null)
								{
									NMJCommon.saveJpeg(p, newImage, 100);
								}
							}
						}
						if (t.Trim() != "" && System.IO.File.Exists(t))
						{
							System.Drawing.Image thumbnailImage = NMJCommon.ImageFromFile(t, false);
							// Thumbnails use the matching _thumb variant, for example
							// rating_80_thumb.png.
							string mergeImage = Application.ExecutablePath.Substring(0, Application.ExecutablePath.Replace('/', '\\').LastIndexOf("\\") + 1) + "Overlays\\rating_" + (ratingFloor * 10).ToString() + "_thumb.png";
							if (System.IO.File.Exists(mergeImage))
							{
								System.Drawing.Image imgImage = NMJCommon.ImageFromFile(mergeImage, true);
								System.Drawing.Bitmap newImage = NMJCommon.MergeTwoImages(thumbnailImage, imgImage, 0, Pos, szThumbnail);
								if (newImage != null)
								{
									NMJCommon.saveJpeg(t, newImage, 100);
								}
							}
						}
						DisplayVideoImages(showID);
					}
				}
			}
		}

		/// <summary>
		/// Opens the viewing history dialog on the current database.
		/// </summary>
		private void tsbViewingHistory_Click(object sender, System.EventArgs e)
		{
			frmWatchedHistory frmWH = new frmWatchedHistory();
			frmWH.StartPosition = FormStartPosition.CenterParent;
			frmWH.sDBPath = sDBPath;
			frmWH.ShowDialog();
		}

		/// <summary>
		/// Text that is not an integer is replaced by "100" when focus leaves the box; any integer,
		/// including a negative one, is kept as typed.
		/// </summary>
		private void miWebTimeout_Leave(object sender, System.EventArgs e)
		{
			int iWeb = 100;
			if (!int.TryParse(miWebTimeout.Text, out iWeb))
			{
				miWebTimeout.Text = "100";
			}
		}

		/// <summary>
		/// Passes the selected season node to MarkSeasonAsWatched with false, runs the returned
		/// statements, then turns the parent node's text black.
		/// </summary>
		private void cmResetSeasonPlayCount_Click(object sender, System.EventArgs e)
		{
			ArrayList SQLCol = new ArrayList();
			if (treeView1.SelectedNode != null)
			{
				SQLCol = MarkSeasonAsWatched(treeView1.SelectedNode, SQLCol, false);

				if (SQLCol.Count > 0)
				{
					NMJCommon.ExecuteSQL(SQLCol, tbDBPath.Text);
				}
				treeView1.SelectedNode.Parent.ForeColor = System.Drawing.Color.Black;
			}
		}

		/// <summary>
		/// Treats the selected node as a series and passes each level 1 child to
		/// MarkSeasonAsWatched, running the statements gathered so far after each season, then
		/// turns the series node's text black.
		/// </summary>
		private void cmResetSeriesPlayCount_Click(object sender, System.EventArgs e)
		{
			ArrayList SQLCol = new ArrayList();
			if (treeView1.SelectedNode != null)
			{
				foreach (TreeNode tn3 in treeView1.SelectedNode.Nodes)
				{
					if (tn3.Level == 1)
					{
						SQLCol = MarkSeasonAsWatched(tn3, SQLCol, false);

						if (SQLCol.Count > 0)
						{
							NMJCommon.ExecuteSQL(SQLCol, tbDBPath.Text);
						}
					}
				}
				treeView1.SelectedNode.ForeColor = System.Drawing.Color.Black;
			}
		}

		/// <summary>
		/// Mirrors the menu check state into the SkipTrailers field.
		/// </summary>
		private void miSkipTrailers_CheckedChanged(object sender, EventArgs e)
		{
			SkipTrailers = miSkipTrailers.Checked;
		}

		/// <summary>
		/// The episode, season and series DVD handlers all pass the selected node's name with the
		/// same arguments to BackgroundWorkTVDBUpdate.
		/// </summary>
		private void cmiTVDBUpdateEpisodeDVD_Click(object sender, EventArgs e)
		{
			BackgroundWorkTVDBUpdate(treeView1.SelectedNode.Name, false, true);
		}

		private void cmiTVDBUpdateSeasonDVD_Click(object sender, EventArgs e)
		{
			BackgroundWorkTVDBUpdate(treeView1.SelectedNode.Name, false, true);
		}

		private void cmiTVDBUpdateSeriesDVD_Click(object sender, EventArgs e)
		{
			BackgroundWorkTVDBUpdate(treeView1.SelectedNode.Name, false, true);
		}

		/// <summary>
		/// The movie table is passed only on the first tab; once the dialog closes, genres and show
		/// details are reloaded for the current tab.
		/// </summary>
		private void tsbIMDBTop250_Click(object sender, EventArgs e)
		{
			Top250 frmTop250 = new Top250();
			frmTop250.StartPosition = FormStartPosition.CenterScreen;
			frmTop250.sDBPath = sDBPath;
			if (tabControl1.SelectedIndex == 0)
			{
				frmTop250.dtMovies = dtTitles;
			}
			frmTop250.ShowDialog();
			ReloadGenres(tabControl1.SelectedIndex);
			PopulateShowDetails();
		}

		/// <summary>
		/// Opens the custom articles dialog with no data passed in.
		/// </summary>
		private void miCustomArticles_Click(object sender, EventArgs e)
		{
			frmCustomArticles frmCI = new frmCustomArticles();
			frmCI.StartPosition = FormStartPosition.CenterParent;
			frmCI.ShowDialog();
		}
	}
}
