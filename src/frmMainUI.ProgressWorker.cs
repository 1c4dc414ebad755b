/*
 * Runs long database and media jobs on a BackgroundWorker and relays their progress to a progress
 * form. DoWork reads the AddBackWorkParams argument, resets the shared cancel flags and dispatches
 * on its RunType string to one job method, such as bwDeleteOrphans. Each job calls ReportProgress
 * with a percentage and a pipe-separated status string. ProgressChanged copies these to
 * frmThreadProgress and reads the form's cancel flag back into ProgressCancelled and
 * NMJCommon.ProgressCancelled, and RunWorkerCompleted closes the form. Small UI handlers also open
 * an IMDb page or route double-clicks to the genre and keyword editor.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Infralution.Localization;
using System.Reflection;

namespace NMJToolbox2 {
    public partial class frmMainUI : Form {
        // Progress screen
        private System.ComponentModel.BackgroundWorker bwProgressBar;
        /// <summary>
        /// Copy of the progress dialog's cancel flag. It is refreshed only when ProgressChanged
        /// runs, so it lags until the running job next reports progress, and DoWork clears it at
        /// the start of each job.
        /// </summary>
        private bool ProgressCancelled = false;
        /// <summary>
        /// Progress dialog that ProgressChanged updates and RunWorkerCompleted closes; both
        /// dereference it, so it has to be assigned before the worker reports its first progress.
        /// </summary>
        private frmProgress frmThreadProgress;

        /// <summary>
        /// Finds orphaned, duplicated or missing rows across the video, show, music, playlist and
        /// photo tables of the database at tbDBPath.Text. Most steps only read here and queue
        /// DELETE or INSERT statements in SQLQueries, with a matching message in Errors. The queue
        /// runs as one batch at the end, so every later detection query still sees rows that
        /// earlier steps queued for deletion. Steps that call ExecuteSQL directly change the
        /// database at once, and later queries see those changes. Returns true only when the queue
        /// was non-empty.
        /// </summary>
        private Boolean bwDeleteOrphans(Boolean ShowFixList) {
            // Readable record of each queued change, shown in frmErrorList when ShowFixList is
            // true; most entries use localized formats from strings, while the album and photo
            // album steps add literal English text.
            ArrayList Errors = new ArrayList();
            ArrayList SQLQueries = new ArrayList();
            DataTable dtemp = new DataTable();
            // 0% Linked VIDEO and SHOW, but wrong type (Movie/Movie part or Series)
            bwProgressBar.ReportProgress(0, strings.Updating + ":|" + strings.RemoveUnreferencedVideos + "...|" + "0");
            // Rows come sorted by SHOWS_ID then VIDEOS_ID, so all links of one title-type '3' show
            // are adjacent and the loop only has to compare each row with the one before it.
            dtemp = NMJCommon.GetTable("SELECT * FROM SHOWS_VIDEOS, SHOWS WHERE SHOWS.ID=SHOWS_VIDEOS.SHOWS_ID AND SHOWS.TITLE_TYPE='3' ORDER BY SHOWS_ID, VIDEOS_ID", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                // should be 1:1, if it's not get rid of one.  Tv Episodes should only have 1 entry
                String prevShow = "";
                foreach (DataRow dataRow in dtemp.Rows) {
                    // The first row of each show is kept, and every further row for the same show
                    // is queued for removal together with its video and video properties. Example:
                    // rows (show 7, video 10) and (show 7, video 12) keep video 10 and drop video
                    // 12, because the second row's SHOWS_ID equals prevShow.
                    if (prevShow == dataRow["SHOWS_ID"].ToString()) {
                        Errors.Add(String.Format(strings.DeleteOrpanVIDEO, dataRow["VIDEOS_ID"].ToString()));
                        SQLQueries.Add("DELETE FROM SHOWS_VIDEOS WHERE ID='" + dataRow["ID"].ToString() + "'");
                        SQLQueries.Add("DELETE FROM VIDEOS WHERE ID='" + dataRow["VIDEOS_ID"].ToString() + "'");
                        SQLQueries.Add("DELETE FROM VIDEO_PROPERTIES WHERE ID='" + dataRow["VIDEOS_ID"].ToString() + "'");
                    }
                    // Updated for every row, kept or not, so a third or later link to the same
                    // show is also caught.
                    prevShow = dataRow["SHOWS_ID"].ToString();
                }
            }
            // Missing Video_Properties Records Insert
            dtemp = NMJCommon.GetTable("SELECT * FROM VIDEOS LEFT OUTER JOIN VIDEO_PROPERTIES ON VIDEOS.ID=VIDEO_PROPERTIES.ID WHERE VIDEO_PROPERTIES.ID is null", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    // dataRow[0] is the first column of the VIDEOS side of the join and is used as
                    // the key that VIDEO_PROPERTIES shares with VIDEOS.
                    Errors.Add(String.Format(strings.AddedRecord, "VIDEO_PROPERTIES (" + dataRow[0].ToString() + ")"));
                    // The inserted row carries only the ID; every other column gets its default or
                    // NULL.
                    SQLQueries.Add("INSERT INTO VIDEO_PROPERTIES (ID) VALUES('" + dataRow[0].ToString() + "')");
                }
            }
            // Missing Series Synopsis Insert
            dtemp = NMJCommon.GetTable("SELECT * FROM SHOWS LEFT OUTER JOIN SYNOPSISES ON SHOWS.ID=SYNOPSISES.ID WHERE SYNOPSISES.ID is null", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.AddedRecord, "SYNOPSISES (" + dataRow[0].ToString() + ")"));
                    // Same pattern as the step above: a show with no SYNOPSISES row of the same ID
                    // gets an ID-only row.
                    SQLQueries.Add("INSERT INTO SYNOPSISES (ID) VALUES('" + dataRow[0].ToString() + "')");
                }
            }
            // 5% Series Actors not related to Series delete
            bwProgressBar.ReportProgress(5, strings.Updating + ":|" + strings.RemovingUnusedCast + "...|" + "5");
            // Runs immediately instead of joining the queue, so it adds nothing to Errors and does
            // not affect the return value. It removes VIDEO_PERSONS rows whose ID no SHOWS_PERSONS
            // row references as PERSONS_ID.
            NMJCommon.ExecuteSQL("DELETE FROM VIDEO_PERSONS WHERE VIDEO_PERSONS.ID IN (SELECT VIDEO_PERSONS.ID FROM VIDEO_PERSONS LEFT OUTER JOIN SHOWS_PERSONS ON VIDEO_PERSONS.ID=SHOWS_PERSONS.PERSONS_ID WHERE SHOWS_PERSONS.ID IS NULL)", tbDBPath.Text);
            // 10% TVEpisode Shows not related to any Episodes record delete
            bwProgressBar.ReportProgress(10, strings.Updating + ":|" + strings.RemoveUnreferencedTVEpisode + "...|" + "10");
            // An episode-type show counts as orphaned when no EPISODES row names it as EPISODE_ID;
            // the left join leaves the EPISODES columns null for such shows.
            dtemp = NMJCommon.GetTable("SELECT * FROM SHOWS LEFT OUTER JOIN EPISODES ON SHOWS.ID=EPISODES.EPISODE_ID WHERE SHOWS.TITLE_TYPE='3' AND EPISODES.ID is null", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.DeleteOrpanTVEpisode, dataRow[1].ToString(), dataRow[0].ToString()));
                    SQLQueries.Add("DELETE FROM SHOWS WHERE ID='" + dataRow[0].ToString() + "'");
                }
            }
            // 15% Video_Properties not related to Videos records delete
            bwProgressBar.ReportProgress(15, strings.Updating + ":|" + strings.RemoveUnreferencedVideoProperties + "...|" + "15");
            dtemp = NMJCommon.GetTable("SELECT * FROM VIDEO_PROPERTIES LEFT OUTER JOIN VIDEOS ON VIDEO_PROPERTIES.ID=VIDEOS.ID WHERE VIDEOS.ID is null", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.DeleteOrpanVideoProperties, dataRow[1].ToString(), dataRow[0].ToString()));
                    // VIDEO_PROPERTIES rows are keyed by the video ID, so a properties row whose
                    // video is gone is queued for deletion.
                    SQLQueries.Add("DELETE FROM VIDEO_PROPERTIES WHERE ID='" + dataRow[0].ToString() + "'");
                }
            }
            // 20% Videos Genre not related to Shows_Genre Records delete
            bwProgressBar.ReportProgress(20, strings.Updating + ":|" + strings.RemoveUnreferencedGenre + "...|" + "20");
            dtemp = NMJCommon.GetTable("SELECT * FROM VIDEO_GENRES LEFT OUTER JOIN SHOWS_GENRES ON VIDEO_GENRES.ID=SHOWS_GENRES.GENRES_ID WHERE SHOWS_GENRES.ID is null", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.DeleteOrpanGenre, dataRow[1].ToString(), dataRow[0].ToString()));
                    // A genre stays only while at least one SHOWS_GENRES row references it as
                    // GENRES_ID.
                    SQLQueries.Add("DELETE FROM VIDEO_GENRES WHERE ID='" + dataRow[0].ToString() + "'");
                }
            }
            // 25% Videos not related to any Series or Movie records delete
            bwProgressBar.ReportProgress(25, strings.Updating + ":|" + strings.RemoveUnreferencedVideos + "...|" + "25");

            // Left joins through SHOWS_VIDEOS to SHOWS, so a video is picked both when it has no
            // link at all and when its link points to a missing show. Its VIDEOS row and any
            // SHOWS_VIDEOS rows for it are both queued.
            dtemp = NMJCommon.GetTable("Select * from videos left outer join shows_videos on shows_videos.videos_id=videos.id left outer join shows on shows.id=shows_videos.shows_id where shows.id is null", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.DeleteOrpanVIDEO, dataRow[0].ToString()));
                    SQLQueries.Add("DELETE FROM videos WHERE ID='" + dataRow[0].ToString() + "'");
                    SQLQueries.Add("DELETE FROM SHOWS_VIDEOS WHERE VIDEOS_ID='" + dataRow[0].ToString() + "'");
                }
            }
            // 30% SHOWS_VIDEOS not related to any Videos            
            bwProgressBar.ReportProgress(30, strings.Updating + ":|" + strings.RemoveOrphanSHOWS_VIDEOS + "...|" + "30");
            // Catches links whose video no longer exists. Links to videos only queued in the step
            // above still match a video here, so they are removed by that step's own DELETE.
            dtemp = NMJCommon.GetTable("Select * from shows_videos left outer join videos on shows_videos.videos_id=videos.id where videos.id is null", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.DeletedOrphanSHOWS_VIDEOS, dataRow[0].ToString()));
                    SQLQueries.Add("DELETE FROM SHOWS_VIDEOS WHERE ID='" + dataRow[0].ToString() + "'");
                }
            }
            // 35% Movies not related to any Shows_Video record delete
            bwProgressBar.ReportProgress(35, strings.Updating + ":|" + strings.RemoveShowNoVideo + "...|" + "35");
            // Any show other than title types '2' and '5' needs at least one SHOWS_VIDEOS link.
            // Episode-type shows are included, so a show can be queued both here and in the 10%
            // step.
            dtemp = NMJCommon.GetTable("Select * from shows left outer join shows_videos on shows_videos.shows_id=shows.id where shows.title_type <> '2' and shows.title_type <> '5' and shows_videos.id is null", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.DeleteOrphanedShow, dataRow[0].ToString()));
                    SQLQueries.Add("DELETE FROM SHOWS WHERE ID='" + dataRow[0].ToString() + "'");
                }
            }
            // 40% Series not related to any Episodes Delete
            bwProgressBar.ReportProgress(40, strings.Updating + ":|" + strings.RemoveSeriesNoEpisodes + "...|" + "40");
            // Selects only SHOWS.ID, so dataRow[0] is the series ID. A series stays while any
            // EPISODES row has it as SERIES_ID.
            dtemp = NMJCommon.GetTable("SELECT SHOWS.ID FROM SHOWS LEFT OUTER JOIN EPISODES ON SHOWS.ID=EPISODES.SERIES_ID WHERE SHOWS.TITLE_TYPE='2' AND EPISODES.SERIES_ID IS NULL", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.DeleteUnreferencedSeries, dataRow[0].ToString()));
                    SQLQueries.Add("DELETE FROM SHOWS WHERE ID='" + dataRow[0].ToString() + "'");
                }
            }
            // 45% Season Shows not related to any Episodes delete
            bwProgressBar.ReportProgress(45, strings.Updating + ":|" + strings.RemoveSeasonNoEpisodes + "...|" + "45");
            // Joins on SEASON_ID but tests EPISODES.SERIES_ID. A season that no episode points to
            // is selected, because an unmatched left join leaves every EPISODES column null.
            dtemp = NMJCommon.GetTable("SELECT SHOWS.ID FROM SHOWS LEFT OUTER JOIN EPISODES ON SHOWS.ID=EPISODES.SEASON_ID WHERE SHOWS.TITLE_TYPE='5' AND EPISODES.SERIES_ID IS NULL", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.DeleteUnreferencedSeason, dataRow[0].ToString()));
                    SQLQueries.Add("DELETE FROM SHOWS WHERE ID='" + dataRow[0].ToString() + "'");
                }
            }
            // 50% Remove any invalid Posters records
            bwProgressBar.ReportProgress(50, strings.Updating + ":|" + strings.RemoveInvalidPosters + "...|" + "50");
            // VIDEO_POSTERS rows share the show's ID, so a poster row whose ID matches no show is
            // queued for deletion.
            dtemp = NMJCommon.GetTable("SELECT VIDEO_POSTERS.ID FROM VIDEO_POSTERS LEFT OUTER JOIN SHOWS ON SHOWS.ID=VIDEO_POSTERS.ID WHERE SHOWS.ID IS NULL", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.PosterRecordDeleted, dataRow[0].ToString()));
                    SQLQueries.Add("DELETE FROM VIDEO_POSTERS WHERE ID='" + dataRow[0].ToString() + "'");
                }
            }
            // 55% Remove any Synopsis records with no link to Show
            bwProgressBar.ReportProgress(55, strings.Updating + ":|" + strings.RemoveSynopsisNoLink + "...|" + "55");
            dtemp = NMJCommon.GetTable("SELECT SYNOPSISES.ID FROM SYNOPSISES LEFT OUTER JOIN SHOWS ON SHOWS.ID=SYNOPSISES.ID WHERE SHOWS.ID IS NULL", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.SynopsisDeleted, dataRow[0].ToString()));
                    SQLQueries.Add("DELETE FROM SYNOPSISES WHERE ID='" + dataRow[0].ToString() + "'");
                }
            }
            // 60% Remove any Person records with no link to Show
            bwProgressBar.ReportProgress(60, strings.Updating + ":|" + strings.RemovePersonNoLink + "...|" + "60");
            // Removes show-to-person links whose show is gone. The person rows themselves are
            // handled by the immediate 5% step.
            dtemp = NMJCommon.GetTable("SELECT SHOWS_PERSONS.ID FROM SHOWS_PERSONS LEFT OUTER JOIN SHOWS ON SHOWS.ID=SHOWS_PERSONS.SHOWS_ID WHERE SHOWS.ID IS NULL", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.PersonDeleted, dataRow[0].ToString()));
                    SQLQueries.Add("DELETE FROM SHOWS_PERSONS WHERE ID='" + dataRow[0].ToString() + "'");
                }
            }
            // 70% Remove any Show_Group_Show Indexes that don't exist as a show
            bwProgressBar.ReportProgress(70, strings.Updating + ":|" + strings.RemoveUnusedShowIndex + "...|" + "70");
            // Selects both the cross-reference ID and the missing SHOWS_ID. The message names the
            // show (dataRow[1]), while the DELETE targets the link row itself (dataRow[0]).
            dtemp = NMJCommon.GetTable("SELECT SHOW_GROUPS_SHOWS.ID, SHOW_GROUPS_SHOWS.SHOWS_ID FROM SHOW_GROUPS_SHOWS LEFT OUTER JOIN SHOWS ON SHOWS.ID=SHOW_GROUPS_SHOWS.SHOWS_ID WHERE SHOWS.ID IS NULL", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.IndexEntryDeleted, dataRow[1].ToString()));
                    SQLQueries.Add("DELETE FROM SHOW_GROUPS_SHOWS WHERE ID='" + dataRow[0].ToString() + "'");
                }
            }
            // 85% Remove any GenreXrefs, not linked to a show
            bwProgressBar.ReportProgress(85, strings.Updating + ":|" + strings.RemoveUnusedGenre + "...|" + "85");
            dtemp = NMJCommon.GetTable("SELECT SHOWS_GENRES.ID FROM SHOWS_GENRES LEFT OUTER JOIN SHOWS ON SHOWS.ID=SHOWS_GENRES.SHOWS_ID WHERE SHOWS.ID IS NULL", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.GenreDeleted, dataRow[0].ToString()));
                    SQLQueries.Add("DELETE FROM SHOWS_GENRES WHERE ID='" + dataRow[0].ToString() + "'");
                }
            }
            // 90% Add Missing Video_Posters
            bwProgressBar.ReportProgress(90, strings.Updating + ":|" + strings.AddMissingShowPosters + "...|" + "90");
            // Inverse of the 50% step: every show is expected to have a VIDEO_POSTERS row with the
            // same ID, so each missing one is inserted with just that ID.
            dtemp = NMJCommon.GetTable("SELECT SHOWS.ID FROM SHOWS LEFT OUTER JOIN VIDEO_POSTERS ON SHOWS.ID=VIDEO_POSTERS.ID WHERE VIDEO_POSTERS.ID IS NULL", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.AddPOSTERSshow, dataRow[0].ToString()));
                    SQLQueries.Add("INSERT INTO VIDEO_POSTERS (ID) VALUES('" + dataRow[0].ToString() + "')");
                }
            }
            // 90%
            // Remove Song_Albums_Songs xrefs that have no matching song
            bwProgressBar.ReportProgress(90, strings.Updating + ":|" + strings.RemoveAlbumsNoSongs + "...|" + "90");
            // A song-to-album link is dropped when its song no longer exists.
            dtemp = NMJCommon.GetTable("SELECT SONG_ALBUMS_SONGS.ID FROM SONG_ALBUMS_SONGS LEFT OUTER JOIN SONGS ON SONGS.ID=SONG_ALBUMS_SONGS.SONGS_ID WHERE SONGS.ID IS NULL", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.AlbumXrefDeleted, dataRow[0].ToString()));
                    SQLQueries.Add("DELETE FROM SONG_ALBUMS_SONGS WHERE ID='" + dataRow[0].ToString() + "'");
                }
            }
            // Remove Songs_Album that has no related songs
            bwProgressBar.ReportProgress(90, strings.Updating + ":|" + strings.RemoveAlbumsNoIndex + "...|" + "90");
            // Albums are judged against SONG_ALBUMS_SONGS as it stands before the batch runs. An
            // album whose only links were just queued in the step above still has links here, so
            // it is left for a later run.
            dtemp = NMJCommon.GetTable("SELECT SONG_ALBUMS.ID FROM SONG_ALBUMS LEFT OUTER JOIN SONG_ALBUMS_SONGS ON SONG_ALBUMS.ID=SONG_ALBUMS_SONGS.ALBUMS_ID WHERE SONG_ALBUMS_SONGS.ID IS NULL", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add("Album " + dataRow[0].ToString() + " deleted.");
                    // The album, its poster and its group, genre and person cross-reference rows
                    // are all removed by the same album ID.
                    SQLQueries.Add("DELETE FROM SONG_ALBUMS WHERE ID='" + dataRow[0].ToString() + "'");
                    SQLQueries.Add("DELETE FROM SONG_ALBUM_POSTERS WHERE ID='" + dataRow[0].ToString() + "'");
                    SQLQueries.Add("DELETE FROM SONG_GROUPS_SONG_ALBUMS WHERE ALBUMS_ID='" + dataRow[0].ToString() + "'");
                    SQLQueries.Add("DELETE FROM SONG_GENRES_SONG_ALBUMS WHERE ALBUMS_ID='" + dataRow[0].ToString() + "'");
                    SQLQueries.Add("DELETE FROM SONG_PERSONS_SONG_ALBUMS WHERE ALBUMS_ID='" + dataRow[0].ToString() + "'");
                }
            }
            // Remove any SongPLS_Item with no SongPLS Record
            bwProgressBar.ReportProgress(90, strings.Updating + ":|" + strings.RemovePLSItem + "...|" + "90");
            // Playlist items whose PLS_ID matches no SONG_PLS row are queued for deletion.
            dtemp = NMJCommon.GetTable("SELECT SONG_PLS_ITEM.ID FROM SONG_PLS_ITEM LEFT OUTER JOIN SONG_PLS ON SONG_PLS.ID=SONG_PLS_ITEM.PLS_ID WHERE SONG_PLS.ID IS NULL", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.PLSItemNoPLS, dataRow[0].ToString()));
                    SQLQueries.Add("DELETE FROM SONG_PLS_ITEM WHERE ID='" + dataRow[0].ToString() + "'");
                }
            }
            // Remove Song_PLS without a pls detail record
            bwProgressBar.ReportProgress(90, strings.Updating + ":|" + strings.RemovePLS + "...|" + "90");
            // The same read-before-batch rule applies: a playlist whose items are all queued for
            // deletion above still has items here and is not selected in this run.
            dtemp = NMJCommon.GetTable("SELECT * FROM SONG_PLS LEFT OUTER JOIN SONG_PLS_ITEM ON SONG_PLS.ID=SONG_PLS_ITEM.PLS_ID WHERE SONG_PLS_ITEM.ID is null", tbDBPath.Text);
            if (dtemp.Rows.Count > 0) {
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add(String.Format(strings.PLSNoTracks, dataRow[0].ToString()));
                    SQLQueries.Add("DELETE FROM SONG_PLS WHERE ID='" + dataRow[0].ToString() + "'");
                }
            }
            // Remove any photo albums with no photos
            dtemp = NMJCommon.GetTable("SELECT PHOTO_ALBUMS.ID FROM PHOTO_ALBUMS LEFT OUTER JOIN PHOTO_ALBUMS_PHOTOS ON PHOTO_ALBUMS.ID=PHOTO_ALBUMS_PHOTOS.PHOTO_ALBUMS_ID WHERE PHOTO_ALBUMS_PHOTOS.ID IS NULL", tbDBPath.Text);
            // One set-based DELETE with the same subquery is queued instead of one per ID. It is
            // evaluated when the batch reaches it, after the statements queued before it, and the
            // loop only adds the messages.
            if (dtemp.Rows.Count > 0) {
                // Deleting from photo albums with no album links
                SQLQueries.Add("DELETE FROM PHOTO_ALBUMS WHERE ID in (SELECT PHOTO_ALBUMS.ID FROM PHOTO_ALBUMS LEFT OUTER JOIN PHOTO_ALBUMS_PHOTOS ON PHOTO_ALBUMS.ID=PHOTO_ALBUMS_PHOTOS.PHOTO_ALBUMS_ID WHERE PHOTO_ALBUMS_PHOTOS.ID IS NULL)");
                foreach (DataRow dataRow in dtemp.Rows) {
                    Errors.Add("Unused Photo Album " + dataRow[0].ToString() + " deleted.");
                }
            }
            // Remove Song_Persons WHERE NO SongPersonsXref
            NMJCommon.ExecuteSQL("DELETE FROM SONG_PERSONS WHERE SONG_PERSONS.ID NOT IN (SELECT SONG_PERSONS_SONG_ALBUMS.PERSONS_ID FROM SONG_PERSONS_SONG_ALBUMS) AND SONG_PERSONS.ID NOT IN (SELECT SONG_PERSONS_SONGS.PERSONS_ID FROM SONG_PERSONS_SONGS)", tbDBPath.Text);
            // Remove SongGenres WHERE NO SongGenreXref
            NMJCommon.ExecuteSQL("DELETE FROM SONG_GENRES WHERE SONG_GENRES.ID NOT IN (SELECT SONG_GENRES_SONG_ALBUMS.GENRES_ID FROM SONG_GENRES_SONG_ALBUMS) AND SONG_GENRES.ID NOT IN (SELECT SONG_GENRES_SONGS.GENRES_ID FROM SONG_GENRES_SONGS)", tbDBPath.Text);
            // Only queued statements count. With an empty queue the method returns false with no
            // 95% or 100% report and no fix list, even though the immediate person and genre
            // deletes above may already have changed the database.
            if (SQLQueries.Count > 0) {
                bwProgressBar.ReportProgress(95, strings.Updating + ":|" + strings.UpdatingDB + "...|" + "95");
                // The whole queue is passed to ExecuteSQL in list order, so statements run in the
                // same order as the steps above.
                NMJCommon.ExecuteSQL(SQLQueries, tbDBPath.Text);
                // ShowFixList lets a caller run the cleanup without the dialog; the ORPHANS job
                // passes true.
                if (ShowFixList) {
                    frmErrorList SFEL = new frmErrorList();
                    SFEL.alErrors = Errors;
                    SFEL.StartPosition = FormStartPosition.CenterParent;
                    SFEL.ShowDialog();
                }
                bwProgressBar.ReportProgress(100, strings.Updating + ":|" + strings.Complete + "!...|" + "100");
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Opens the IMDb title page for the ID in tbShowIMDBID through the shell's default
        /// handler. An empty box does nothing.
        /// </summary>
        private void btIMDB_Click(object sender, EventArgs e) {
            if (tbShowIMDBID.Text != "") {
                System.Diagnostics.Process.Start("http://www.imdb.com/title/" + tbShowIMDBID.Text + "/");
            }
        }
        /// <summary>
        /// These six double-click handlers share EditGenreKeywords and pass only a mode string. The
        /// TV show, TV episode and movie boxes all use the same two values, "Keywords" and
        /// "Genres".
        /// </summary>
        private void rtbTVShowKeywords_DoubleClick(object sender, EventArgs e) {
            EditGenreKeywords("Keywords");
        }
        private void rtbTVShowGenres_DoubleClick(object sender, EventArgs e) {
            EditGenreKeywords("Genres");
        }
        private void rtbTVEpisodeKeywords_DoubleClick(object sender, EventArgs e) {
            EditGenreKeywords("Keywords");
        }
        private void rtbTVEpisodeGenres_DoubleClick(object sender, EventArgs e) {
            EditGenreKeywords("Genres");
        }
        private void rtbMovieKeywords_DoubleClick(object sender, EventArgs e) {
            EditGenreKeywords("Keywords");
        }
        private void rtbMovieGenre_DoubleClick(object sender, EventArgs e) {
            EditGenreKeywords("Genres");
        }
        /// <summary>
        /// Raised on the thread that started the worker for each ReportProgress call. It pushes the
        /// percentage and status string to the dialog and pulls the dialog's cancel flag back into
        /// both ProgressCancelled and NMJCommon.ProgressCancelled, which is how a cancel click
        /// reaches a running job. UserState must be non-null; every call shown passes a string.
        /// </summary>
        private void bwProgressBar_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            frmThreadProgress.ProgressValue = e.ProgressPercentage;
            frmThreadProgress.ProgressString = e.UserState.ToString();
            ProgressCancelled = frmThreadProgress.blCancelled;
            NMJCommon.ProgressCancelled = ProgressCancelled;
        }
        /// <summary>
        /// Closes the progress dialog on every completion, including when a job threw, because
        /// e.Error and e.Cancelled are not examined.
        /// </summary>
        private void bwProgressBar_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            frmThreadProgress.Close();
        }
        /// <summary>
        /// Runs on the worker thread. The argument must be an AddBackWorkParams: the as-cast yields
        /// null otherwise, and reading RunType would then throw. Both cancel flags are reset first
        /// so that a cancel left over from the previous job does not stop this one. An unknown
        /// RunType does nothing, and the worker completes at once.
        /// </summary>
        private void bwProgressBar_DoWork(object sender, DoWorkEventArgs e) {
            Boolean ScanForNewEpisodes = false;
            frmMainUI.AddBackWorkParams InboundData = e.Argument as frmMainUI.AddBackWorkParams;
            NMJCommon.ProgressCancelled = false;
            ProgressCancelled = false;
            switch (InboundData.RunType) {
                case "TVDBINFO":
                    Boolean blRebuild = true;
                    // A non-empty SeriesIMDBID turns rebuild mode off; an empty one leaves
                    // blRebuild true.
                    if (InboundData.SeriesIMDBID != "") { blRebuild = false; }
                    // Option1 must equal true.ToString(), which is "True". The comparison is
                    // case-sensitive, so "true" leaves ScanForNewEpisodes false.
                    if (InboundData.Option1 == true.ToString()) { ScanForNewEpisodes = true; }
                    bwTVDBUpdate(blRebuild, InboundData.tvTV, InboundData.SeriesID, InboundData.Language, InboundData.SeriesIMDBID, true, ScanForNewEpisodes);
                    break;
                case "BULKTVDBINFO":
                    if (InboundData.Option1 == true.ToString()) { ScanForNewEpisodes = true; }
                    bwBulkTVDBUpdate(InboundData.Language, ScanForNewEpisodes);
                    break;
                case "VIDEOSCANNER":
                    bwVideoScan(InboundData);
                    break;
                case "MUSICSCANNER":
                    bwMusicScan(InboundData);
                    break;
                case "ADDTVFILE":
                    bwAddTVEpisode(InboundData, "", true);
                    break;
                case "ORPHANS":
                    // The bool result is discarded; passing true makes the fix list appear
                    // whenever anything was queued.
                    bwDeleteOrphans(true);
                    break;
                case "BULKAUDIOMI":
                    BulkAudioMIUpdate();
                    break;
                case "BULKVIDEOIMAGES":
                    bwBulkVideoImages();
                    break;
                case "BULKAUDIOIMAGES":
                    bwAudioArtScan();
                    break;
                case "ADDPLAYLIST":
                    bwAddPlaylist(InboundData.Option1);
                    break;
                case "ADDMOVIE":
                    // This status string has an empty middle part, unlike the heading|step|percent
                    // shape used by the orphan cleanup.
                    bwProgressBar.ReportProgress(0, strings.AddingMovieInfo + "||" + "0");
                    // SeriesID carries a flag for this job: "true" in any casing makes the third
                    // argument true. Only the first entry of FilePaths is used.
                    if (InboundData.SeriesID.ToLower() == "true") { AddNewMovie(InboundData.FilePaths[0], true, true, InboundData.Language); }
                    else { AddNewMovie(InboundData.FilePaths[0], true, false, InboundData.Language); }
                    bwProgressBar.ReportProgress(100, strings.ProcessComplete + "|" + strings.Complete + "|" + "100");
                    break;
                case "DELETEREMOVED":
                    bwRemoveDeletedEntries(InboundData.Option1);
                    break;
                case "NFOSCAN":
                    Boolean RecreateSeasons = false;
                    // SeasonID carries the recreate-seasons flag and is matched without regard to
                    // case.
                    if (InboundData.SeasonID.ToUpper() == "TRUE") { RecreateSeasons = true; }
                    bwCreateNFOFiles(InboundData.SeriesID, RecreateSeasons);
                    break;
                case "ALBUMMIUPDATE":
                    bwAlbumMIUpdate(InboundData.PassedDataRowArray);
                    break;
                case "OPTIMISEIMAGES":
                    int intseriesid = -1;
                    // SeriesID must parse as an int. For example, "42" runs bwOptimiseImages(42),
                    // while an empty or non-numeric value skips the job silently with no progress
                    // report.
                    Boolean ParseSuccess = int.TryParse(InboundData.SeriesID, out intseriesid);
                    if (ParseSuccess == true) { bwOptimiseImages(intseriesid); }
                    break;
                case "PHOTOSCANNER":
                    bwPhotoScan(InboundData);
                    break;
                case "BULKTMDBUPDATE":
                    bwBulkTMDBUpdate(InboundData);
                    break;
                case "DUPESCAN":
                    bwFindDuplicates(InboundData);
                    break;
                default: break;
            }
        }
    }
}
