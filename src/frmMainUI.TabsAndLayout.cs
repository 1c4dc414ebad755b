/*
 * Reconfigures the main window whenever the media tab changes, keeps the image boxes, group boxes
 * and tree view sized to the window, and empties the edit fields. It also saves database and
 * window state on close and applies stored settings at startup. The tab handler works in order: it
 * updates the toolbar and menus, shows the right panel and image boxes, clears and disables
 * fields, rebuilds the tree, and then calls FormResize. Flags such as blProcessingTab,
 * blClearingDown and blBusy are set to true around these steps. The clear and busy flags go back
 * to their earlier values afterwards, while blProcessingTab is set back to false at the end of the
 * tab handler.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace NMJToolbox2
{
	
	public partial class frmMainUI : Form
	{
		/// <summary>
		/// Runs every time a different tab is chosen. The progress bar moves through three stages
		/// (0 while setting fields, 1 while clearing down, 2 while building the tree) and returns
		/// to 0 at the end. blProcessingTab stays true for the whole run and is cleared only after
		/// the tree and layout are finished.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			//  Note this is the routing responsible for swapping between all the edit panels, checkboxes and so forth
			bool blTemp = tabControl1.Enabled;
			// The tab control is turned off so the user cannot switch tabs again while the
			// DoEvents calls below process messages. At the end it gets back its earlier value
			// from blTemp, not a forced true, so a control that was already disabled stays
			// disabled.
			tabControl1.Enabled = false;
			blProcessingTab = true;
			// Genres are reloaded for the new index before any controls are reconfigured.
			ReloadGenres(tabControl1.SelectedIndex);
			// A maximum of 2 matches the three stage values set here, after the switch, and before
			// the tree is populated.
			toolStripProgressBar1.Maximum = 2;
			toolStripProgressBar1.Value = 0;
			toolStripStatusLabel1.Text = strings.EnablingFields + "...";
			// DoEvents lets the status text repaint before the slow work starts. The second call
			// below makes the wait cursor appear.
			Application.DoEvents();
			Application.UseWaitCursor = true;
			Application.DoEvents();
			// The cast, keyword and genre edit buttons are disabled for every tab here, and no
			// case below turns them back on.
			tsbEditCast.Enabled = false;
			this.tsbEditKeywords.Enabled = false;
			this.tsbEditGenres.Enabled = false;

			//  Display the sort order combo only when it has a use
			if (dtTitles != null && tabControl1.SelectedIndex < 3)
			{
				// Only tab indexes 0 to 2 (movies, TV, music by the case labels) use the sort
				// combo, and only after dtTitles has been loaded.
				this.cboSortOrder.Visible = true;
			}
			else
			{
				this.cboSortOrder.Visible = false;
			}
			// Called for every tab, before the per-tab settings.
			EnableRemote();
			// Each case shows the image boxes and add and query actions for one media type. A
			// control that a case does not set keeps the state the previous tab left it in. For
			// example, tsbMediaInfoUpdate is disabled only in the playlist case and is not
			// re-enabled anywhere in this method.
			switch (tabControl1.SelectedIndex)
			{
				case 0:   //  Movies
					this.cboGenreFilter.Visible = true;
					this.chkHideWatched.Visible = true;
					musicToolStripMenuItem.Enabled = false;
					moviesToolStripMenuItem.Enabled = true;
					tVShowsToolStripMenuItem.Enabled = false;
					tsbAddPhotoAlbum.Enabled = false;
					tsbAddNewMovie.Enabled = true;
					tsbAddNewTV.Enabled = false;
					tsbAddAlbum.Enabled = false;
					tsbQueryTVDB.Enabled = false;
					tsbAddPlaylist.Enabled = false;
					this.miAddNMJBasedPlaylist.Enabled = false;
					tsbAddM3UFile.Enabled = false;
					this.miAddM3uPlaylistFile.Enabled = false;
					tsbTMDB.Enabled = true;
					// Only the movie tab brings panelVideoTitle to the front. The TV, music,
					// playlist and photo cases bring panelSeries forward instead.
					panelVideoTitle.BringToFront();
					// The image button is shown with a label for its source but left disabled by
					// this method.
					btSelectImages.Enabled = false;
					btSelectImages.Visible = true;
					btSelectImages.Text = "TMDB Images";
					pbWallpaper.Visible = true;
					pbThumbnail.Visible = true;
					pbPoster.Visible = true;
					pbPhoto.Visible = false;
					pbAlbumPoster.Visible = false;
					pbAlbumThumbnail.Visible = false;
					gbVideoImages.Text = strings.MovieImages;
					moviesToolStripMenuItem.Enabled = true;
					tVShowsToolStripMenuItem.Enabled = false;
					break;
				case 1:   //  TV shows
					this.chkHideWatched.Visible = true;
					this.cboGenreFilter.Visible = false;
					musicToolStripMenuItem.Enabled = false;
					moviesToolStripMenuItem.Enabled = false;
					tVShowsToolStripMenuItem.Enabled = true;
					tsbAddPhotoAlbum.Enabled = false;
					tsbAddNewTV.Enabled = true;
					tsbAddNewMovie.Enabled = false;
					tsbAddAlbum.Enabled = false;
					tsbQueryTVDB.Enabled = true;
					tsbTMDB.Enabled = false;
					tsbAddPlaylist.Enabled = false;
					this.miAddNMJBasedPlaylist.Enabled = false;
					tsbAddM3UFile.Enabled = false;
					this.miAddM3uPlaylistFile.Enabled = false;
					panelSeries.BringToFront();
					btSelectImages.Enabled = false;
					btSelectImages.Visible = true;
					btSelectImages.Text = "TVDB Images";
					pbWallpaper.Visible = true;
					pbThumbnail.Visible = true;
					pbPoster.Visible = true;
					pbPhoto.Visible = false;
					pbAlbumPoster.Visible = false;
					pbAlbumThumbnail.Visible = false;
					gbVideoImages.Text = strings.TVShowImages;
					moviesToolStripMenuItem.Enabled = false;
					tVShowsToolStripMenuItem.Enabled = true;
					break;
				case 2:   //  Music
					this.chkHideWatched.Visible = false;
					this.cboGenreFilter.Visible = true;
					musicToolStripMenuItem.Enabled = true;
					moviesToolStripMenuItem.Enabled = false;
					tVShowsToolStripMenuItem.Enabled = false;
					tsbAddPhotoAlbum.Enabled = false;
					tsbAddNewTV.Enabled = false;
					tsbAddNewMovie.Enabled = false;
					tsbAddAlbum.Enabled = true;
					tsbQueryTVDB.Enabled = false;
					tsbTMDB.Enabled = false;
					tsbAddPlaylist.Enabled = false;
					this.miAddNMJBasedPlaylist.Enabled = false;
					tsbAddM3UFile.Enabled = false;
					this.miAddM3uPlaylistFile.Enabled = false;
					// Music reuses panelSeries and hides the video image boxes and the image
					// button, leaving only the two album boxes.
					panelSeries.BringToFront();
					btSelectImages.Visible = false;
					pbWallpaper.Visible = false;
					pbThumbnail.Visible = false;
					pbPoster.Visible = false;
					pbPhoto.Visible = false;
					pbAlbumPoster.Visible = true;
					pbAlbumThumbnail.Visible = true;
					gbVideoImages.Text = strings.AlbumImages;
					// The artist combo is filled only when the music tab is opened.
					PopulateArtistCombo();
					break;
				case 3:  //  Playlists
					this.chkHideWatched.Visible = false;
					this.cboGenreFilter.Visible = false;
					musicToolStripMenuItem.Enabled = false;
					moviesToolStripMenuItem.Enabled = false;
					tVShowsToolStripMenuItem.Enabled = false;
					tsbAddPhotoAlbum.Enabled = false;
					// The playlist and photo tabs both empty the playlist grid and the path, track
					// count and type boxes, so details from an earlier selection are not shown.
					if (dgPlaylist.DataBindings != null)
					{
						dgPlaylist.DataSource = null;
					}
					else
					{
						dgPlaylist.Rows.Clear();
					}
					tbPlaylistPath.Text = "";
					tbPlaylistTrackCount.Text = "";
					tbPlaylistType.Text = "";

					tsbAddNewTV.Enabled = false;
					tsbAddNewMovie.Enabled = false;
					tsbAddAlbum.Enabled = false;
					tsbQueryTVDB.Enabled = false;
					tsbTMDB.Enabled = false;
					tsbAddPlaylist.Enabled = true;
					this.miAddNMJBasedPlaylist.Enabled = true;
					tsbAddM3UFile.Enabled = true;
					this.miAddM3uPlaylistFile.Enabled = true;
					panelSeries.BringToFront();
					btSelectImages.Visible = false;
					pbWallpaper.Visible = false;
					pbThumbnail.Visible = false;
					pbPoster.Visible = false;
					pbPhoto.Visible = false;
					pbAlbumPoster.Visible = false;
					pbAlbumThumbnail.Visible = false;
					tsbMediaInfoUpdate.Enabled = false;
					gbVideoImages.Text = "";
					break;
				case 4:   //  Photography
					this.chkHideWatched.Visible = false;
					this.cboGenreFilter.Visible = false;
					musicToolStripMenuItem.Enabled = false;
					moviesToolStripMenuItem.Enabled = false;
					tVShowsToolStripMenuItem.Enabled = false;
					tsbAddPhotoAlbum.Enabled = true;
					// The photo tab starts with no image and all three photo groups disabled. The
					// effect combo is reset to its first entry and the sepia intensity to 20.
					pbPhoto.Image = null;
					gbEffects.Enabled = false;
					gbPhotoAlbum.Enabled = false;
					gbPhotoDetails.Enabled = false;
					if (dgPlaylist.DataBindings != null)
					{
						dgPlaylist.DataSource = null;
					}
					else
					{
						dgPlaylist.Rows.Clear();
					}
					tbPlaylistPath.Text = "";
					tbPlaylistTrackCount.Text = "";
					tbPlaylistType.Text = "";

					tsbAddNewTV.Enabled = false;
					tsbAddNewMovie.Enabled = false;
					tsbAddAlbum.Enabled = false;
					tsbQueryTVDB.Enabled = false;
					tsbTMDB.Enabled = false;
					tsbAddPlaylist.Enabled = false;
					this.miAddNMJBasedPlaylist.Enabled = false;
					tsbAddM3UFile.Enabled = false;
					this.miAddM3uPlaylistFile.Enabled = false;
					panelSeries.BringToFront();
					btSelectImages.Visible = false;
					pbWallpaper.Visible = false;
					pbThumbnail.Visible = false;
					pbPoster.Visible = false;
					pbPhoto.Visible = true;
					pbAlbumPoster.Visible = false;
					pbAlbumThumbnail.Visible = false;
					this.cboPhotoEffect.SelectedIndex = 0;
					this.cboPhotoEffect.SelectedItem = 0;
					gbVideoImages.Text = strings.Photograph;
					tbSepiaIntensity.Text = "20";
					break;
				// Any index past 4 hides every image box and filter control and blanks the group
				// caption.
				default:
					this.chkHideWatched.Visible = false;
					this.cboGenreFilter.Visible = false;
					this.miAddNMJBasedPlaylist.Enabled = false;
					musicToolStripMenuItem.Enabled = false;
					moviesToolStripMenuItem.Enabled = false;
					tVShowsToolStripMenuItem.Enabled = false;
					pbWallpaper.Visible = false;
					pbThumbnail.Visible = false;
					pbPoster.Visible = false;
					pbAlbumPoster.Visible = false;
					pbAlbumThumbnail.Visible = false;
					pbPhoto.Visible = false;
					gbVideoImages.Text = "";
					btSelectImages.Enabled = false;
					break;
			}
			//  Adjust the treeview position to allow for extra controls being displayed
			if (this.chkHideWatched.Visible == true || this.cboGenreFilter.Visible == true)
			{
				// When the hide-watched box or the genre filter is visible, the tree starts at 26
				// to leave room for them. It then loses 38 pixels of height (26 at the top plus
				// 12). Otherwise it starts at 6 and loses 12. For example, with Panel2 at 500 high
				// the tree is 462 or 488. FormResize, called further down, recomputes the height
				// as Panel2 height minus (Top + 6) when the window is normal or maximized.
				treeView1.Top = 26;
				treeView1.Height = splitContainer1.Panel2.Height - 38;
			}
			else
			{
				treeView1.Top = 6;
				treeView1.Height = splitContainer1.Panel2.Height -12;
			}

			toolStripProgressBar1.Value = 1;
			toolStripStatusLabel1.Text = strings.ClearingDown + "...";
			Application.DoEvents();
			// The fields are emptied and then disabled before the tree is rebuilt. ClearAllFields
			// also drops drSavedRow and ndPrevNode.
			ClearAllFields();
			EnableAll(false);
			toolStripProgressBar1.Value = 2;
			toolStripStatusLabel1.Text = strings.PopulatingTree + "...";
			Application.DoEvents();
			// The sort combo is set before the tree is populated.
			SetSortCombo();
			PopulateTreeView();
			// ndPrevNode is cleared again after the tree is rebuilt, so no node from the old tab
			// counts as the previous selection.
			this.ndPrevNode = null;
			FormResize();
			this.toolStripStatusLabel2.Text = "";
			toolStrip1.Update();
			toolStripProgressBar1.Value = 0;
			toolStripStatusLabel1.Text = strings.Ready + "...";
			Application.UseWaitCursor = false;
			Application.DoEvents();
			// The flag is cleared and the tab control restored last, once all the layout work is
			// done.
			blProcessingTab = false;
			tabControl1.Enabled = blTemp;
		}

		/// <summary>
		/// Rebuilds liSeriesSeasonNames from the SHOWS rows whose TITLE_TYPE is '2' or '5', and
		/// keeps the raw table in dtSeriesInfo. The list is cleared first, so repeated calls do not
		/// add duplicates.
		/// </summary>
		private void SetupSeriesSeasonList()
		{
			liSeriesSeasonNames.Clear();
			string s;

			// The dr[n] indexes below depend on this column order (0 ID through 11 RATING). Adding
			// or reordering columns shifts every one of them.
			s = "SELECT ID, TITLE, SEARCH_TITLE, TOTAL_ITEM, PARENTAL_CONTROL, TTID, CAST(CONTENT_TTID AS TEXT), RELEASE_DATE, TITLE_TYPE, CREATE_TIME, YEAR, RATING FROM SHOWS ";
			s += "WHERE TITLE_TYPE = '2' OR TITLE_TYPE = '5'";
			dtSeriesInfo = NMJCommon.GetTable(s, tbDBPath.Text);
			ID_Text li;
			foreach (DataRow dr in dtSeriesInfo.Rows)
			{
				li = new ID_Text();
				li.RecordID = NMJCommon.MakeUnsafe(dr[0].ToString());
				li.RecordText = NMJCommon.MakeUnsafe(dr[1].ToString());
				li.RecordText2 = NMJCommon.MakeUnsafe(dr[2].ToString());
				li.RecordText3 = NMJCommon.MakeUnsafe(dr[3].ToString());
				li.RecordText4 = NMJCommon.MakeUnsafe(dr[4].ToString());
				li.RecordText5 = NMJCommon.MakeUnsafe(dr[5].ToString());
				li.RecordText6 = NMJCommon.MakeUnsafe(dr[6].ToString());
				// Rating, create time and year are copied as plain text, while the other text
				// columns go through MakeUnsafe.
				li.RecordText12 = dr[11].ToString();
				// TITLE_TYPE is compared as the string "2". A type-2 row puts RELEASE_DATE in
				// RecordText7, CREATE_TIME in RecordText9 and YEAR in RecordText10, with
				// RecordText11 set to "9999". A type-5 row puts RELEASE_DATE in RecordText8 and
				// YEAR in RecordText11, with RecordText10 set to "9999" and RecordText9 left
				// unset.
				if (dr[8].ToString() == "2")
				{
					li.RecordText7 = NMJCommon.MakeUnsafe(dr[7].ToString());
					li.RecordText9 = dr[9].ToString();
					li.RecordText10 = dr[10].ToString();
					li.RecordText11 = "9999";
				}
				else
				{
					li.RecordText8 = NMJCommon.MakeUnsafe(dr[7].ToString());
					li.RecordText10 = "9999";
					li.RecordText11 = dr[10].ToString();
				}
				liSeriesSeasonNames.Add(li);
			}

		}

		private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{

		}

		/// <summary>
		/// Scales the stacked thumbnail, poster and wallpaper from a base layout 214 wide by 369
		/// high. It uses the smaller of the width and height factors so the stack fits both ways.
		/// For example, a group box of 434 by 388 gives factors 2.0 and 1.0, so the scale is 1.0.
		/// The boxes are then 77x107, 91x122 and 167x108, and the stack ends at 19+107+8+122+8+108
		/// = 372.
		/// </summary>
		private void ResizePictureBoxes()
		{
			double dblScale;
			double dblWidthFactor = (Convert.ToDouble(gbVideoImages.Width-6) / 214);
			double dblHeightFactor = (Convert.ToDouble(gbVideoImages.Height - 19) / (369));  //  One more than we need

			//  Work out what constrains us - the width or the height?
			if (dblWidthFactor > dblHeightFactor)
			{
				dblScale = dblHeightFactor;
			}
			else
			{
				dblScale = dblWidthFactor;
			}
			pbThumbnail.Top = 19;
			pbThumbnail.Height = Convert.ToInt32(107 * dblScale);
			pbThumbnail.Width = Convert.ToInt32(77 * dblScale);
			pbPoster.Top = pbThumbnail.Top + pbThumbnail.Height+8;
			pbPoster.Height = Convert.ToInt32(122 * dblScale);
			pbPoster.Width = Convert.ToInt32(91 * dblScale);
			pbWallpaper.Top = pbPoster.Top + pbPoster.Height+8;
			pbWallpaper.Height = Convert.ToInt32(108 * dblScale);
			pbWallpaper.Width = Convert.ToInt32(167 * dblScale);
			// The album poster is square. Its side is the width minus 12 when the box is more than
			// twice as tall as it is wide. Otherwise it is half the height minus 12, so the poster
			// never takes more than half the height. For example, 200x500 gives 188 and 300x500
			// gives 238.
			if (gbVideoImages.Width * 2 < gbVideoImages.Height)
			{
				pbAlbumPoster.Width = Convert.ToInt32(gbVideoImages.Width - 12);
				pbAlbumPoster.Height = Convert.ToInt32(gbVideoImages.Width - 12);
			}
			else
			{
				pbAlbumPoster.Width= Convert.ToInt32((gbVideoImages.Height / 2) -12);
				pbAlbumPoster.Height = Convert.ToInt32((gbVideoImages.Height / 2) - 12);
			}

			// The photo is square, with its side equal to the smaller dimension of the group box
			// minus 12.
			if (gbVideoImages.Width < gbVideoImages.Height)
			{
				pbPhoto.Width = Convert.ToInt32((gbVideoImages.Width) - 12);
				pbPhoto.Height = Convert.ToInt32((gbVideoImages.Width) - 12);
			}
			else
			{
				pbPhoto.Width = Convert.ToInt32((gbVideoImages.Height) - 12);
				pbPhoto.Height = Convert.ToInt32((gbVideoImages.Height) - 12);
			}

			//  Attach the album poster to the bottom
			pbAlbumPoster.Top = gbVideoImages.Height - (pbAlbumPoster.Height + 6);
			//  Resize the thumbnail to match
			pbAlbumThumbnail.Width = Convert.ToInt32(pbAlbumPoster.Width * 0.75);
			// Height is taken from the poster width too, so the thumbnail stays square at three
			// quarters of the poster. A 188 poster gives a 141 thumbnail.
			pbAlbumThumbnail.Height = Convert.ToInt32(pbAlbumPoster.Width * 0.75);
			//  Size the playbackstatus box
			gbPlaybackStatus.Height = Convert.ToInt32(Convert.ToDouble(gbPlaybackStatus.Width) * 0.61);
			// The playback box keeps a 0.61 height-to-width ratio. The thumbnail takes 0.39 of the
			// width, and the text box fills the rest with an 18-pixel total gap, starting 12
			// pixels right of the thumbnail. For example, width 200 gives height 122, thumbnail
			// 78, text width 104 and left 90.
			pbPlaybackThumb.Width = Convert.ToInt32(Convert.ToDouble(gbPlaybackStatus.Width) * 0.39);
			rtbPlaybackStatus.Width = Convert.ToInt32(gbPlaybackStatus.Width - (pbPlaybackThumb.Width + 18));
			rtbPlaybackStatus.Left = (pbPlaybackThumb.Width + 12);

		}

		private void frmMain_Resize(object sender, EventArgs e)
		{
			// Every resize of the form goes through the shared layout routine.
			FormResize();
		}

		/// <summary>
		/// Also called at the end of a tab change. If the window is minimized during a scheduled
		/// run, it shows the tray icon and a 500 ms balloon, hides the form and returns without
		/// doing any layout. If the window is minimized outside a scheduled run, nothing changes.
		/// </summary>
		private void FormResize()
		{
			if (FormWindowState.Minimized == this.WindowState && blScheduleRun)
			{
				this.notifyIconNMJT2.Visible = true;
				this.notifyIconNMJT2.ShowBalloonTip(500);
				this.Hide();
				return;
			}
			//  Resize all the elements that can be resized - picture boxes, any button controls
			if (this.WindowState == FormWindowState.Normal || this.WindowState == FormWindowState.Maximized)
			{
				notifyIconNMJT2.Visible = false;
				ResizePictureBoxes();
				//  Video tab
				gbGenre.Height = (panelVideoTitle.Height - gbGenre.Top)/2;
				// Genre, keywords and cast each get half the panel height below their own top. The
				// synopsis sits 6 pixels under the genre box and fills to 6 pixels from the
				// bottom. For example, a 600-high panel with tops at 10 gives 295, and the
				// synopsis gets top 311 and height 283.
				gbKeywords.Height = (panelVideoTitle.Height - gbKeywords.Top) / 2;
				gbMovieCast.Height = (panelVideoTitle.Height - gbMovieCast.Top) / 2;
				gbSynopsis.Top = gbGenre.Top + gbGenre.Height + 6;
				gbSynopsis.Height = panelVideoTitle.Height - (gbSynopsis.Top+6);
				//  Ep Info tab
				gbEpisodeCast.Height = (panelEpInfo.Height -gbEpisodeCast.Top) / 2;
				// The episode panel uses the same half-height rule, measured from each group's own
				// top.
				gbEpisodeGenres.Height = (panelEpInfo.Height - gbEpisodeGenres.Top) / 2;
				gbEpisodeKeywords.Height = (panelEpInfo.Height - gbEpisodeKeywords.Top) / 2;
				gbEpisodeSynopsis.Top = gbEpisodeGenres.Top + gbEpisodeGenres.Height + 6;
				gbEpisodeSynopsis.Height = panelEpInfo.Height - (gbEpisodeSynopsis.Top + 6);

				// The subtitles group gets exactly the same top and height as the episode
				// synopsis, so the two occupy the same area.
				gbTVSubs.Top = gbEpisodeGenres.Top + gbEpisodeGenres.Height + 6;
				gbTVSubs.Height = panelEpInfo.Height - (gbTVSubs.Top + 6);
				//  Series Info tab
				gbTVShowCast.Height = (panelSeries.Height - gbTVShowCast.Top) / 2;
				// The series panel follows the same half-height and fill-the-rest pattern.
				gbTVGenres.Height = (panelSeries.Height - gbTVGenres.Top) / 2;
				gbTVKeywords.Height = (panelSeries.Height - gbTVKeywords.Top) / 2;
				gbTVShowSynopsis.Top = gbTVGenres.Top + gbTVGenres.Height + 6;
				gbTVShowSynopsis.Height = panelSeries.Height - (gbTVShowSynopsis.Top + 6);



				// Keeps whatever Top the tab handler chose and leaves a 6-pixel bottom margin.
				treeView1.Height = splitContainer1.Panel2.Height - (treeView1.Top+6);
			}
		}

		private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// Moving the splitter resizes only the image and playback boxes, not the group boxes
			// handled in FormResize.
			ResizePictureBoxes();
		}

		/// <summary>
		/// Empties every picture, text and time field on all tabs. Each picture box loses both its
		/// Image and its ImageLocation and gets the NoImage tooltip again.
		/// </summary>
		private void ClearAllFields()
		{
			//  Clear down every field
			bool blTemp = this.blClearingDown;
			// The earlier flag value is saved and restored, not reset to false, so a caller that
			// already set it keeps its true value.
			blClearingDown = true;
			this.drSavedRow = null;
			this.ndPrevNode = null;
			pbThumbnail.ImageLocation = null;
			pbThumbnail.Image = null;
			toolTip1.SetToolTip(pbThumbnail, strings.NoImage);
			pbPoster.ImageLocation = null;
			pbPoster.Image = null;
			toolTip1.SetToolTip(pbPoster, strings.NoImage);
			pbWallpaper.ImageLocation = null;
			pbWallpaper.Image = null;
			toolTip1.SetToolTip(pbWallpaper, strings.NoImage);

			pbAlbumPoster.ImageLocation = null;
			pbAlbumPoster.Image = null;
			toolTip1.SetToolTip(pbAlbumPoster, strings.NoImage);
			pbAlbumThumbnail.ImageLocation = null;
			pbAlbumThumbnail.Image = null;
			toolTip1.SetToolTip(pbAlbumThumbnail, strings.NoImage);
			pbPhoto.ImageLocation = null;
			pbPhoto.Image = null;
			toolTip1.SetToolTip(pbPhoto, strings.NoImage);

			tbShowTotalItems.Text = "";
			tbShowIMDBID.Text = "";
			tbShowContentID.Text = "";
			// All six time spinners go back to zero.
			this.nudVideoHours.Value = 0;
			this.nudVideoMins.Value = 0;
			this.nudVideoSecs.Value = 0;
			this.nudMovieHours.Value = 0;
			this.nudMovieMins.Value = 0;
			this.nudMovieSecs.Value = 0;
			tbShowYear.Text = "";
			tbShowSearchTitle.Text = "";
			tbCertificate.Text = "";
			tbShowRating.Text = "";
			tbSynopsis.Text = "";
			tbMediaSystem.Text = "";
			tbVideoID.Text = "";
			tbMediaHeight.Text = "";
			tbMediaAspect.Text = "";
			tbMediaWidth.Text = "";
			tbMediaResolution.Text = "";
			tbMediaFPS.Text = "";
			tbMediaFileSize.Text = "";
			tbMediaCodec.Text = "";
			tbShowID.Text = "";
			tbSeriesSynopsis.Text = "";
			tbSeriesContentID.Text = "";
			tbSeriesShowID.Text = "";
			tbSeriesIMDBID.Text = "";
			tbSeriesTotalItems.Text = "";
			tbSeriesYear.Text = "";
			tbSeriesSearchText.Text = "";
			tbSeriesCert.Text = "";
			tbSeriesRating.Text = "";
			tbEpisodeSynopsis.Text = "";
			tbEpFPS.Text = "";
			tbEpFileSize.Text = "";
			tbEpCodec.Text = "";
			tbEpSystem.Text = "";
			tbEpWidth.Text = "";
			tbEpResolution.Text = "";
			tbEpHeight.Text = "";
			tbEpAspect.Text = "";
			tbSeriesMediaPath.Text = "";
			rtbTVShowCast.Text = "";
			rtbTVEpisodeCast.Text = "";
			rtbMovieCast.Clear();
			rtbMovieKeywords.Clear();
			rtbMovieGenre.Clear();
			blClearingDown = blTemp;
			rtbMovieSubtitles.Clear();
		}

		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Runs only for an existing database. It adds the path to the MRU list and then runs
			// three statements. Two turn &apos; and &amp; in VIDEOS.PATH back into a literal quote
			// (written '''' in SQL) and an ampersand. The third sets every SCAN_DIRS status to
			// '3'.
			if (tbDBPath.Text != "" && System.IO.File.Exists(tbDBPath.Text))
			{
				AddMRU(tbDBPath.Text);
				NMJCommon.ExecuteSQL(new ArrayList()
				{
					"UPDATE VIDEOS SET PATH=REPLACE(PATH,'&apos;','''') WHERE PATH LIKE '%&apos;%'",
					"UPDATE VIDEOS SET PATH=REPLACE(PATH,'&amp;','&') WHERE PATH LIKE '%&amp;%'",
					"UPDATE SCAN_DIRS SET STATUS='3'"
				}, tbDBPath.Text);
			}
			//  Check if user wants auto save
			UpdateParams();

			//  Save where we are
			if (System.IO.File.Exists(tbDBPath.Text)) {
				// Recent IDs are saved only when at least one of the three is non-empty.
				if (VideoStartupID != "" || MusicStartupID != "" || PhotoStartupID != "")
				{
					SaveRecent(VideoStartupID, MusicStartupID, PhotoStartupID, tbDBPath.Text);
				}

				if (miCompressDatabaseOnExit.Checked)
				{
					// VACUUM runs last against the database, after all the updates above, and only
					// when the exit option is checked.
					NMJCommon.ExecuteSQL("VACUUM", tbDBPath.Text);
				}
			}

			// Settings are saved on every close, even when no database is open, because
			// File.Exists fails on an empty path.
			this.SaveParams();

		}

		/// <summary>
		/// Each setting is applied only when GetParam returns a non-empty value, so a missing key
		/// keeps the control's current state. Convert calls assume the stored text parses as the
		/// expected type.
		/// </summary>
		private void LoadParams()
		{
			Rectangle resolution = Screen.PrimaryScreen.Bounds;


			if (NMJCommon.GetParam("MainWindowWidth", Param) != "") { this.Width = Convert.ToInt32(NMJCommon.GetParam("MainWindowWidth", Param)); }
			if (NMJCommon.GetParam("MainWindowHeight", Param) != "") { this.Height = Convert.ToInt32(NMJCommon.GetParam("MainWindowHeight", Param)); }

			if (NMJCommon.GetParam("MainWindowPosX", Param) != "") { this.Left = Convert.ToInt32(NMJCommon.GetParam("MainWindowPosX", Param)); }
			// The saved position is reset to 0 when it falls outside the primary screen's bounds.
			// For example, Left 2500 on a 1920-wide screen becomes 0.
			if (this.Left <0 || this.Left > resolution.Width) { this.Left = 0; }
			if (NMJCommon.GetParam("MainWindowPosY", Param) != "") { this.Top = Convert.ToInt32(NMJCommon.GetParam("MainWindowPosY", Param)); }
			if (this.Top < 0 || this.Top > resolution.Height) { this.Top = 0; }

			if (NMJCommon.GetParam("MainSplitterDistance", Param) != "") { this.splitContainer1.SplitterDistance = Convert.ToInt32(NMJCommon.GetParam("MainSplitterDistance", Param)); }

			if (NMJCommon.GetParam("AutoSave", Param) != "") { this.autoSaveToolStripMenuItem.Checked = Convert.ToBoolean(NMJCommon.GetParam("AutoSave", Param)); }

			if (NMJCommon.GetParam("CheckForUpdates", Param) != "") { this.tsmCheckForUpdatesAtStartup.Checked = Convert.ToBoolean(NMJCommon.GetParam("CheckForUpdates", Param)); }

			if (NMJCommon.GetParam("MRU", Param) != "") { DecodeMRU(NMJCommon.GetParam("MRU", Param)); }
			if (NMJCommon.GetParam("MRUcount", Param) != "") { this.iMRUCount = Convert.ToInt16(NMJCommon.GetParam("MRUcount", Param)); }
			if (NMJCommon.GetParam("AllowPrompts", Param) != "") {this.tsmAllowPrompts.Checked = Convert.ToBoolean(NMJCommon.GetParam("AllowPrompts", Param));}
			if (NMJCommon.GetParam("UseIMDBRating", Param) != "") {this.tsmUseIMDBRating.Checked = Convert.ToBoolean(NMJCommon.GetParam("UseIMDBRating", Param));}
			if (NMJCommon.GetParam("RoundUpIMDB", Param) != "") {this.tsmRoundUpIMDB.Checked = Convert.ToBoolean(NMJCommon.GetParam("RoundUpIMDB", Param));}
			if (NMJCommon.GetParam("720PWallpapers", Param) != "") {this.mi720PWallpapers.Checked = Convert.ToBoolean(NMJCommon.GetParam("720PWallpapers", Param));}
			if (NMJCommon.GetParam("TrackNoPrefix", Param) != "") {this.miPrefixTrackNumber.Checked = Convert.ToBoolean(NMJCommon.GetParam("TrackNoPrefix", Param));}
			// The sort index 0 and the word "Season" are set first, then replaced by the saved
			// SeasonWord and TreeSortOrder when those exist.
			this.cboSortOrder.SelectedIndex = 0;
			this.tsmSeasonWording.Text = "Season";
			if (NMJCommon.GetParam("SeasonWord", Param) != "") {this.tsmSeasonWording.Text = Convert.ToString(NMJCommon.GetParam("SeasonWord", Param));}
			if (NMJCommon.GetParam("CompressDB", Param) != "") {this.miCompressDatabaseOnExit.Checked = Convert.ToBoolean(NMJCommon.GetParam("CompressDB", Param));}
			if (NMJCommon.GetParam("MaxCast", Param) != "") {this.miMaxCast.Text = NMJCommon.GetParam("MaxCast", Param);}
			if (NMJCommon.GetParam("MinimizeCommandline", Param) != "") { this.miMinimizeOnCommandlineScan.Checked = Convert.ToBoolean(NMJCommon.GetParam("MinimizeCommandline", Param)); }

			// The combo is zero-based, so a count of 1 selects item 0. iMRUCount comes from
			// MRUcount or keeps its earlier value.
			this.miMaxMRUItems.SelectedIndex = this.iMRUCount - 1;
			tabControl1.Enabled = false;
			if (NMJCommon.GetParam("Maximised", Param) != "" && Convert.ToBoolean(NMJCommon.GetParam("Maximised", Param))) {this.WindowState = FormWindowState.Maximized;}
			if (NMJCommon.GetParam("AutoOpenLastDB", Param) != "") {miAutoOpenLastDB.Checked = Convert.ToBoolean(NMJCommon.GetParam("AutoOpenLastDB", Param));}
			if (NMJCommon.GetParam("DefaultToEnglish", Param) != "") {miDefaultToEnglish.Checked = Convert.ToBoolean( NMJCommon.GetParam("DefaultToEnglish", Param));}
			if (NMJCommon.GetParam("TagAppPath", Param) != "") {mitbTagApplication.Text = NMJCommon.GetParam("TagAppPath", Param);}
			if (NMJCommon.GetParam("TitleCaps", Param) != "") {this.miMakeTitlesAllCapitals.Checked = Convert.ToBoolean(NMJCommon.GetParam("TitleCaps", Param));}
			if (NMJCommon.GetParam("KeepAspect", Param) != "") {this.miKeepAspect.Checked = Convert.ToBoolean(NMJCommon.GetParam("KeepAspect", Param));}
			if (NMJCommon.GetParam("SkipTrailers", Param) != "") {this.miSkipTrailers.Checked = Convert.ToBoolean(NMJCommon.GetParam("SkipTrailers", Param));}
			if (NMJCommon.GetParam("NoImportNfo", Param) != "") {this.chkDoNotImportnfo.Checked = Convert.ToBoolean(NMJCommon.GetParam("NoImportNfo", Param));}
			if (NMJCommon.GetParam("NoProcessArticle", Param) != "") {this.tsmDontProcessArticle.Checked = Convert.ToBoolean(NMJCommon.GetParam("NoProcessArticle", Param));}
			if (NMJCommon.GetParam("RecentByTime", Param) != "") { this.chkRecentByTime.Checked = Convert.ToBoolean(NMJCommon.GetParam("RecentByTime", Param)); }
			if (NMJCommon.GetParam("WebTimeout", Param) != "") {this.miWebTimeout.Text = NMJCommon.GetParam("WebTimeout", Param);}
			// The field copies the menu check once, after SkipTrailers may have changed it.
			SkipTrailers = miSkipTrailers.Checked;
			if (NMJCommon.GetParam("OverlaysOn", "") == "True")
			{
				// The status label shows red with the "on" text and blue with the "off" text,
				// based on whether OverlaysOn reads exactly "True".
				tslOverlays.ForeColor = Color.Red;
				tslOverlays.Text = strings.OverlaysOnFlag;
			}
			else
			{
				tslOverlays.ForeColor = Color.Blue;
				tslOverlays.Text = strings.OverlaysOffFlag;
			}
			bool blTemp = this.blBusy;
			// blBusy is held true only while the DeleteMedia check is set, then put back to its
			// previous value.
			this.blBusy = true;

			if (NMJCommon.GetParam("DeleteMedia", Param) != "") { miDeleteMediaFiles.Checked = Convert.ToBoolean(NMJCommon.GetParam("DeleteMedia", Param)); }
			this.blBusy = blTemp;
			// Language selections are restored last, once all the menu items above are in place.
			if (NMJCommon.GetParam("Language", Param) != "") { tscboLanguage.SelectedIndex = Convert.ToInt32(NMJCommon.GetParam("Language", Param)); }
			if (NMJCommon.GetParam("UILanguage", Param) != "") { micboLanguage.SelectedIndex = Convert.ToInt32(NMJCommon.GetParam("UILanguage", Param)); }
			if (NMJCommon.GetParam("TreeSortOrder", Param) != "") { this.cboSortOrder.SelectedIndex = Convert.ToInt32(NMJCommon.GetParam("TreeSortOrder", Param)); }
		}
	}
}
