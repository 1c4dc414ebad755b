/*
 * Handles a drop on treeView1 by moving the dragged node (the form's sourceNode) onto the node
 * under the pointer, for the tab that is selected: movies (0), TV series (1), music (2) or photo
 * albums (4). Each case queues SQL statements that relink the item in the database, adjust the
 * TOTAL_ITEM counters and delete parent records left empty. It then mirrors the move in the tree
 * by inserting a clone under the target and removing the original, and patches the matching rows
 * of the in-memory dtTitles table. The movie case runs its own batch and reloads the affected rows
 * at once; the other cases rely on the ExecuteSQL call at the end. When that call succeeds, the
 * method refreshes TV totals, series data or the whole tree, clears the detail fields, re-expands
 * the saved node and re-runs the selection handler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Data.SQLite;
using System.Security.Cryptography;
using System.Timers;
using System.Windows.Forms;
using System.DirectoryServices;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        private void treeView1_DragDrop(object sender, DragEventArgs e)
        {
            //return the coordinates of the mouse pointer
            System.Drawing.Point pt;
            //defines the position of the TreeNode that the mouse is currently over
            TreeNode mynode;
            // Node that is re-expanded after a successful drop; it keeps the originally dragged
            // node unless the album merge switches it to the target.
            TreeNode tempNode;

            // For TV moves these four ids pair each series with a season so SetTVTotalTime can
            // recalculate both sides after the batch; they stay empty for every other tab, which
            // skips that step.
            String KeepParentId = "";
            String KeepNewParentId = "";
            String KeepNodeId = "";
            String KeepParentParentId = "";

            //Point where to start looking for a TreeNode when seeing if the mouse cursor is over a TreeNode
            pt = treeView1.PointToClient(new System.Drawing.Point(e.X, e.Y));
            //find the TreeNode the mouse is currently over and return that node
            TreeNode targetNode = treeView1.GetNodeAt(pt);

            // Statements are collected here in order and run as one batch by NMJCommon.ExecuteSQL,
            // so later statements see the effects of earlier ones.
            ArrayList MyArraySQL = new ArrayList();

            // Captured before any case reassigns sourceNode to the moved clone, so the final
            // ExpandNode call still has the dragged node's name and level.
            tempNode = sourceNode;

            switch (tabControl1.SelectedIndex)
            {
                // Movie
                case 0:

                    // Runtime of the dragged video, read from column 52 of drSavedRow and pasted
                    // unquoted into the arithmetic updates below, so it must be a numeric string.
                    string RuntimeString = drSavedRow[52].ToString();

                    // The source show is the dragged video's parent node, and the drop target node
                    // is taken as the destination show; both ids are needed later to reload their
                    // rows.
                    string SourceShowId = sourceNode.Parent.Name;
                    string DestinationShowId = targetNode.Name;

                    // Relinks the video to the target show; the target then gets one more item and
                    // TITLE_TYPE 6.
                    MyArraySQL.Add("UPDATE SHOWS_VIDEOS SET SHOWS_ID='" + targetNode.Name + "' WHERE VIDEOS_ID='" + sourceNode.Name + "'");

                    MyArraySQL.Add("UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM + 1, TITLE_TYPE='6' WHERE ID='" + targetNode.Name + "'");

                    // The clone is added under the target before the original is removed, because
                    // the removal below may take the whole parent show node with it.
                    mynode = (TreeNode)this.sourceNode.Clone();
                    targetNode.Nodes.Add(mynode);

                    MyArraySQL.Add("UPDATE SHOWS SET RUNTIME=RUNTIME + " + RuntimeString + " WHERE ID='" + DestinationShowId + "'");
                    MyArraySQL.Add("UPDATE SHOWS SET RUNTIME=RUNTIME - " + RuntimeString + " WHERE ID='" + SourceShowId + "'");

                    // GetNodeCount(true) counts every descendant of the source show, including the
                    // dragged video, so a count above 1 means the show keeps at least one video.
                    if (sourceNode.Parent.GetNodeCount(true) > 1)
                    {
                        // Exactly two children means one video will remain, so the show is reset
                        // to TOTAL_ITEM 1 and TITLE_TYPE 1 instead of being decremented.
                        if (sourceNode.Parent.GetNodeCount(true) == 2)
                        {
                            MyArraySQL.Add("UPDATE SHOWS SET TOTAL_ITEM ='1', TITLE_TYPE='1' WHERE ID='" + sourceNode.Parent.Name + "'");
                        }
                        else
                        {
                            MyArraySQL.Add("UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM - 1 WHERE ID='" + sourceNode.Parent.Name + "'");
                        }
                        sourceNode.Remove();
                    }
                    else
                    {
                        // The dragged video was the show's only child, so the show and its linked
                        // genre, keyword, person, group, poster and synopsis rows are deleted and
                        // its tree node removed.
                        MyArraySQL.Add("DELETE FROM SHOWS WHERE ID='" + sourceNode.Parent.Name + "'");
                        MyArraySQL.Add("DELETE FROM SHOW_GROUPS_SHOWS WHERE SHOWS_ID='" + sourceNode.Parent.Name + "'");
                        MyArraySQL.Add("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID='" + sourceNode.Parent.Name + "'");
                        MyArraySQL.Add("DELETE FROM SHOWS_KEYWORDS WHERE SHOWS_ID='" + sourceNode.Parent.Name + "'");
                        MyArraySQL.Add("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID='" + sourceNode.Parent.Name + "'");
                        MyArraySQL.Add("DELETE FROM VIDEO_POSTERS WHERE ID='" + sourceNode.Parent.Name + "'");
                        MyArraySQL.Add("DELETE FROM SYNOPSISES WHERE ID='" + sourceNode.Parent.Name + "'");
                        sourceNode.Parent.Remove();
                    }

                    // The movie batch is run here, not at the end, because the query below must
                    // read the updated links; the list is cleared so the final ExecuteSQL call
                    // does not repeat these statements.
                    NMJCommon.ExecuteSQL(MyArraySQL, tbDBPath.Text);

                    MyArraySQL.Clear();

                    // Reloads every row for the two affected shows, joining show, video, synopsis
                    // and property data, and leaves out shows whose TITLE_TYPE is 2, 3 or 5.
                    string dbMovieNodes = "SELECT SHOWS.*, CAST(SHOWS.CONTENT_TTID AS TEXT), CAST(SHOWS.RATING AS TEXT), VIDEOS.ID, VIDEOS.PATH, VIDEOS.FILE_TYPE, VIDEOS.SCAN_DIRS_ID, VIDEOS.CREATE_TIME, VIDEOS.UPDATE_STATE, VIDEOS.FILE_STATUS, VIDEOS.HASH, VIDEOS.SIZE, VIDEOS.THREE_D, VIDEOS.RESOLUTION, VIDEOS.PLAY_COUNT, VIDEOS.CUSTOM1, VIDEOS.CUSTOM2, VIDEOS.CUSTOM3,VIDEOS.CUSTOM4,VIDEOS.CUSTOM5,SYNOPSISES.*, VIDEO_PROPERTIES.ID, VIDEO_PROPERTIES.RUNTIME, VIDEO_PROPERTIES.RESOLUTION, VIDEO_PROPERTIES.WIDTH, VIDEO_PROPERTIES.HEIGHT, VIDEO_PROPERTIES.ASPECT_RATIO, VIDEO_PROPERTIES.SYSTEM, VIDEO_PROPERTIES.VIDEO_CODEC, VIDEO_PROPERTIES.FPS, VIDEO_PROPERTIES.CUSTOM1, VIDEO_PROPERTIES.CUSTOM2, VIDEO_PROPERTIES.CUSTOM3, VIDEO_PROPERTIES.CUSTOM4, VIDEO_PROPERTIES.CUSTOM5 "
                            + " FROM SHOWS INNER JOIN SHOWS_VIDEOS ON SHOWS.ID = SHOWS_VIDEOS.SHOWS_ID INNER JOIN VIDEOS ON SHOWS_VIDEOS.VIDEOS_ID = VIDEOS.ID INNER JOIN SYNOPSISES ON SHOWS.ID = SYNOPSISES.ID INNER JOIN VIDEO_PROPERTIES ON VIDEOS.ID = VIDEO_PROPERTIES.ID"
                            + " WHERE (SHOWS.TITLE_TYPE <>'2' AND SHOWS.TITLE_TYPE <>'3' AND SHOWS.TITLE_TYPE <>'5') "
                            + " AND (SHOWS_ID='" + SourceShowId + "' OR SHOWS_ID='" + DestinationShowId + "')";

                    DataTable MyMovieDataTable = NMJCommon.GetTable(dbMovieNodes, tbDBPath.Text);

                    // Stale rows for both shows are dropped from dtTitles and replaced by the
                    // fresh rows; a deleted source show returns no rows, so its entries simply
                    // disappear.
                    DataRow[] drIDs = dtTitles.Select("ID='" + SourceShowId + "' OR ID='" + DestinationShowId + "'");
                    foreach (DataRow dr in drIDs)
                    {
                        dtTitles.Rows.Remove(dr);
                    }

                    foreach (DataRow dr in MyMovieDataTable.Rows)
                    {
                        dtTitles.ImportRow(dr);
                    }

                    break;

                // TV Show
                case 1:

                    // Level 1 nodes are seasons under a series, and level 2 nodes are episodes
                    // under a season; other levels queue nothing in this tab.
                    switch (sourceNode.Level)
                    {
                        // Season
                        case 1:
                            // For a season move the old series is paired with the moved season and
                            // the new series with no season id for the later SetTVTotalTime calls.
                            KeepParentId = sourceNode.Parent.Name;
                            KeepNewParentId = targetNode.Name;
                            KeepParentParentId = "";
                            KeepNodeId = sourceNode.Name;

                            Boolean MergeSeasons = false;

                            // Retrieve the selected season and get the season number
                            DataRow[] drSourceSeason = dtTitles.Select("SEASON_ID='" + sourceNode.Name + "'");
                            // If dtTitles has no row for the dragged season, nothing is queued and
                            // the tree is left unchanged.
                            if (drSourceSeason.Length > 0)
                            {
                                // Retrieve all seasons and get the one that matches the season number
                                DataRow[] drSourceTitles = dtTitles.Select("SERIES_ID='" + KeepNewParentId + "'");

                                // Column 69 is used as the season number and column 68 as the
                                // season id; the kept season starts out as the dragged season
                                // itself.
                                string tvSeasonNo = drSourceSeason[0][69].ToString();
                                string KeepExistingSeasonId = drSourceSeason[0][68].ToString();

                                // A row in the target series with the same SEASONNO means the
                                // season already exists there, so the episodes are merged into
                                // that season instead of moving the season node.
                                DataRow[] drSeasonNo = dtTitles.Select("SERIES_ID='" + targetNode.Name + "' AND SEASONNO='" + tvSeasonNo + "'");
                                if (drSeasonNo.Length > 0)
                                {
                                    MergeSeasons = true;
                                    KeepExistingSeasonId = drSeasonNo[0][68].ToString();
                                    // Once merging, the dragged season's own show record and its
                                    // linked rows are deleted, unless it is the same record as the
                                    // kept season.
                                    if (sourceNode.Name != KeepExistingSeasonId)
                                    {
                                        MyArraySQL.Add("DELETE FROM SHOWS WHERE ID='" + sourceNode.Name + "'");
                                        MyArraySQL.Add("DELETE FROM VIDEO_POSTERS WHERE ID='" + sourceNode.Name + "'");
                                        MyArraySQL.Add("DELETE FROM SYNOPSISES WHERE ID='" + sourceNode.Name + "'");
                                        MyArraySQL.Add("DELETE FROM SHOW_GROUPS_SHOWS WHERE SHOWS_ID='" + sourceNode.Name + "'");
                                        MyArraySQL.Add("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID='" + sourceNode.Name + "'");
                                        MyArraySQL.Add("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID='" + sourceNode.Name + "'");                                        
                                    }
                                }

                                if (KeepExistingSeasonId != "")
                                {
                                    // One set of statements per episode node: the episode is
                                    // pointed at the target series and kept season, the target
                                    // series gains one, the source series loses one. Moving a
                                    // three-episode season therefore adds 3 to the target series
                                    // and subtracts 3 from the source series.
                                    foreach (TreeNode myepnode in sourceNode.Nodes)
                                    {
                                        MyArraySQL.Add("UPDATE EPISODES SET SERIES_ID='" + targetNode.Name + "', SEASON_ID='" + KeepExistingSeasonId + "' WHERE EPISODE_ID='" + myepnode.Name + "'");

                                        MyArraySQL.Add("UPDATE SHOWS SET TOTAL_ITEM= TOTAL_ITEM + 1 WHERE ID='" + targetNode.Name + "'");

                                        // This compares a season ID with column 68, the dragged
                                        // season's ID.
                                        if (KeepExistingSeasonId != drSourceSeason[0][68].ToString())
                                        {
                                            // Only during a merge does the kept season differ from
                                            // the dragged one, so only then does the existing
                                            // season's counter grow by one per episode.
                                            MyArraySQL.Add("UPDATE SHOWS SET TOTAL_ITEM= TOTAL_ITEM + 1 WHERE ID='" + KeepExistingSeasonId + "'");
                                        }
                                        MyArraySQL.Add("UPDATE SHOWS SET TOTAL_ITEM= TOTAL_ITEM - 1 WHERE ID='" + sourceNode.Parent.Name + "'");
                                    }

                                    // When the kept season id differs from the value in the
                                    // dragged row's column 69, the kept season is retitled as the
                                    // target series name, the season wording and the season
                                    // number, and its search title and index entry are rebuilt.
                                    if (KeepExistingSeasonId != drSourceSeason[0][69].ToString())
                                    {
                                        // The TTID and CONTENT_TTID are copied from the first row
                                        // of the target series when that series has rows;
                                        // otherwise only the titles change.
                                        if (drSourceTitles.Length > 0)
                                        {
                                            MyArraySQL.Add("UPDATE SHOWS SET TITLE='" + NMJCommon.MakeSafe(targetNode.Text + " " + tsmSeasonWording.Text + " " + tvSeasonNo) + "', SEARCH_TITLE='" + NMJCommon.MakeSafe(NMJCommon.ProcessArticle(targetNode.Text) + " " + tsmSeasonWording.Text + " " + tvSeasonNo) + "', TTID='" + drSourceTitles[0][22].ToString() + "', CONTENT_TTID='" + drSourceTitles[0][38].ToString() + "' WHERE ID='" + KeepExistingSeasonId + "'");
                                        }
                                        else
                                        {
                                            MyArraySQL.Add("UPDATE SHOWS SET TITLE='" + NMJCommon.MakeSafe(targetNode.Text + " " + tsmSeasonWording.Text + " " + tvSeasonNo) + "', SEARCH_TITLE='" + NMJCommon.MakeSafe(NMJCommon.ProcessArticle(targetNode.Text) + " " + tsmSeasonWording.Text + " " + tvSeasonNo) + "' WHERE ID='" + KeepExistingSeasonId + "'");

                                        }
                                        sourceNode.Text = targetNode.Text + " " + tsmSeasonWording.Text + " " + tvSeasonNo;

                                        // IndexTitle is called directly with the database path
                                        // rather than queued, so it runs before the batched
                                        // statements at the end of the method.
                                        NMJCommon.IndexTitle(KeepExistingSeasonId, NMJCommon.MakeSafe(NMJCommon.ProcessArticle(targetNode.Text) + " " + tsmSeasonWording.Text + " " + tvSeasonNo), "5", tbDBPath.Text);
                                    }

                                    // If the season being moved is the only child of its series,
                                    // the old series and its linked rows are deleted, because the
                                    // series would be left empty.
                                    if (sourceNode.Parent.Nodes.Count == 1)
                                    {
                                        MyArraySQL.Add("DELETE FROM SHOWS WHERE ID='" + sourceNode.Parent.Name + "'");
                                        MyArraySQL.Add("DELETE FROM VIDEO_POSTERS WHERE ID='" + sourceNode.Parent.Name + "'");
                                        MyArraySQL.Add("DELETE FROM SYNOPSISES WHERE ID='" + sourceNode.Parent.Name + "'");
                                        MyArraySQL.Add("DELETE FROM SHOW_GROUPS_SHOWS WHERE SHOWS_ID='" + sourceNode.Parent.Name + "'");
                                        MyArraySQL.Add("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID='" + sourceNode.Parent.Name + "'");
                                        MyArraySQL.Add("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID='" + sourceNode.Parent.Name + "'");
                                    }

                                }

                                int TVInsertPoint = 0;

                                // Merge case: the moved episode nodes are placed inside the
                                // existing season node of the target series, in order of their
                                // column 70 view order.
                                if (MergeSeasons == true)
                                {
                                    // What is the is of the season we are merging to?
                                    foreach (TreeNode mysn in targetNode.Nodes)
                                    {
                                        // Finds the tree index of the kept season so it can be
                                        // addressed by index below and reselected afterwards.
                                        if (KeepExistingSeasonId == mysn.Name)
                                        {
                                            TVInsertPoint = mysn.Index;
                                        }
                                    }

                                    foreach (TreeNode srcsubnode in sourceNode.Nodes)
                                    {
                                        Int16 ViewOrder = 0;
                                        // Get value of episode we are moving from dtTitles
                                        DataRow[] drEpSrc = dtTitles.Select("ID='" + srcsubnode.Name + "'");
                                        if (drEpSrc.Length > 0)
                                        {
                                            // The episode's view order is read and its dtTitles
                                            // row is repointed at the target series through column
                                            // 67.
                                            ViewOrder = Convert.ToInt16(drEpSrc[0][70].ToString());
                                            // Update this parent id to new parent
                                            drEpSrc[0][67] = targetNode.Name;
                                        }

                                        Int16 destpoint = 0;
                                        // destpoint ends as one past the last destination episode
                                        // with a smaller view order; with destination orders 1, 2,
                                        // 5 and a moved order of 3, it becomes 2.
                                        foreach (TreeNode destSubNode in targetNode.Nodes[KeepExistingSeasonId].Nodes)
                                        {
                                            // Get data into dtTitles
                                            DataRow[] drDest = dtTitles.Select("ID='" + destSubNode.Name + "'");
                                            if (drDest.Length > 0)
                                            {
                                                if (ViewOrder > Convert.ToInt16(drDest[0][70].ToString()))
                                                {
                                                    destpoint = (Int16)(destSubNode.Index + 1);
                                                }
                                            }
                                            
                                        }

                                        mynode = (TreeNode)srcsubnode.Clone();
                                        targetNode.Nodes[TVInsertPoint].Nodes.Insert(destpoint, mynode);
                                    }
                                    // If the dragged season was the only child of its series, the
                                    // whole series node is removed; otherwise just the season
                                    // node.
                                    if (sourceNode.Parent.Nodes.Count == 1)
                                    {
                                        sourceNode.Parent.Remove();
                                    }
                                    else
                                    {
                                        sourceNode.Remove();
                                    }

                                    // sourceNode now refers to the season node that received the
                                    // episodes.
                                    sourceNode = targetNode.Nodes[TVInsertPoint];
                                }
                                else
                                {
                                    // Get season order number
                                    DataRow[] drSeasonToMove = dtTitles.Select("SEASON_ID='" + sourceNode.Name + "'");
                                    if (drSeasonToMove.Length > 0)
                                    {
                                        Int16 SeasonOrderToMove = Convert.ToInt16(drSeasonToMove[0][69].ToString());

                                        foreach (TreeNode destIndex in targetNode.Nodes)
                                        {
                                            // Get data into dtTitles
                                            DataRow[] drDestIndex = dtTitles.Select("SEASON_ID='" + destIndex.Name + "'");
                                            // With target seasons numbered 1, 2 and 4 and a moved
                                            // season 3, TVInsertPoint becomes 2.
                                            if (SeasonOrderToMove > Convert.ToInt16(drDestIndex[0][69].ToString()))
                                            {
                                                TVInsertPoint = (Int16)(destIndex.Index + 1);
                                            }
                                        }

                                        // Update epsides SERIES_ID to new ID
                                        DataRow[] dDestNewSeason = dtTitles.Select("SEASON_ID='" + drSeasonToMove[0][68].ToString() + "'");
                                        foreach (DataRow dNewSea in dDestNewSeason)
                                        {
                                            dNewSea[67]=targetNode.Name;
                                        }

                                        // The clone is inserted before the original is removed;
                                        // sourceNode then refers to the inserted clone.
                                        mynode = (TreeNode)sourceNode.Clone();
                                        targetNode.Nodes.Insert(TVInsertPoint, mynode);
                                        if (sourceNode.Parent.Nodes.Count == 1)
                                        {
                                            sourceNode.Parent.Remove();
                                        }
                                        else
                                        {
                                            sourceNode.Remove();
                                        }

                                        sourceNode = targetNode.Nodes[TVInsertPoint];

                                    }
                                }
                            }
                            break;
                        // Episode
                        case 2:
                            // For an episode move the target node is a season: the source series
                            // is paired with the source season, and the target series with the
                            // target season.
                            KeepParentId = sourceNode.Parent.Parent.Name;
                            KeepNewParentId = targetNode.Parent.Name;
                            KeepParentParentId = targetNode.Name;
                            KeepNodeId = sourceNode.Parent.Name;

                            // The season number written to the episode is read from an existing
                            // episode already in the target season.
                            string MySeasonNumber = NMJCommon.GetDBObject("SELECT SEASON FROM EPISODES WHERE SEASON_ID='" + targetNode.Name + "' LIMIT 1", tbDBPath.Text).ToString();

                            // The target season and series each gain one item and get UPDATE_STATE
                            // 6; the source season and series each lose one.
                            MyArraySQL.Add("UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM + 1, UPDATE_STATE='6' WHERE ID='" + targetNode.Name + "'");
                            MyArraySQL.Add("UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM + 1, UPDATE_STATE='6' WHERE ID='" + targetNode.Parent.Name + "'");
                            MyArraySQL.Add("UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM - 1 WHERE ID='" + sourceNode.Parent.Parent.Name + "'");
                            MyArraySQL.Add("UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM - 1 WHERE ID='" + sourceNode.Parent.Name + "'");

                            MyArraySQL.Add("UPDATE EPISODES SET SERIES_ID='" + targetNode.Parent.Name + "', SEASON_ID='" + targetNode.Name + "', SEASON='" + MySeasonNumber + "' WHERE EPISODE_ID='" + sourceNode.Name + "'");
                            
                            // Is the whole TV show going to be empty?
                            DataRow[] drCheckSeason = dtTitles.Select("season_id='" + sourceNode.Parent.Name + "'");
                            // The source season is deleted only when the dragged episode is its
                            // only node and dtTitles holds fewer than two rows for that season.
                            if (sourceNode.Parent.GetNodeCount(true) == 1 && drCheckSeason.Length < 2)
                            {
                                MyArraySQL.Add("DELETE FROM SHOWS WHERE ID='" + sourceNode.Parent.Name + "'");
                                MyArraySQL.Add("DELETE FROM VIDEO_POSTERS WHERE ID='" + sourceNode.Parent.Name + "'");
                                MyArraySQL.Add("DELETE FROM SYNOPSISES WHERE ID='" + sourceNode.Parent.Name + "'");
                                MyArraySQL.Add("DELETE FROM SHOW_GROUPS_SHOWS WHERE SHOWS_ID='" + sourceNode.Parent.Name + "'");
                                MyArraySQL.Add("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID='" + sourceNode.Parent.Name + "'");
                                MyArraySQL.Add("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID='" + sourceNode.Parent.Name + "'");
                            }

                            DataRow[] drCheckParent = dtTitles.Select("series_id='" + sourceNode.Parent.Parent.Name + "'");
                            // A descendant count of 2 means the source series holds just this
                            // season and this episode; with fewer than two series rows in
                            // dtTitles, the series is deleted as well.
                            if (sourceNode.Parent.Parent.GetNodeCount(true) == 2 && drCheckParent.Length < 2)
                            {
                                MyArraySQL.Add("DELETE FROM SHOWS WHERE ID='" + sourceNode.Parent.Parent.Name + "'");
                                MyArraySQL.Add("DELETE FROM VIDEO_POSTERS WHERE ID='" + sourceNode.Parent.Parent.Name + "'");
                                MyArraySQL.Add("DELETE FROM SYNOPSISES WHERE ID='" + sourceNode.Parent.Parent.Name + "'");
                                MyArraySQL.Add("DELETE FROM SHOW_GROUPS_SHOWS WHERE SHOWS_ID='" + sourceNode.Parent.Parent.Name + "'");
                                MyArraySQL.Add("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID='" + sourceNode.Parent.Parent.Name + "'");
                                MyArraySQL.Add("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID='" + sourceNode.Parent.Parent.Name + "'");
                             }

                            int epInsertPoint = 0;

                            DataRow[] drEpisodeCurrent = dtTitles.Select("ID='" + sourceNode.Name + "'");

                            // Target episodes are sorted by EPISODENO and the insert point counts
                            // those with a smaller column 70 value, stopping at the first that is
                            // equal or larger. With values 1, 2, 4 and a moved value of 3,
                            // epInsertPoint becomes 2.
                            DataRow[] drEpisodes = dtTitles.Select("SERIES_ID='" + targetNode.Parent.Name + "' AND SEASON_ID='" + targetNode.Name + "'", "EPISODENO");
                            // The tree and dtTitles are only changed when the target season has
                            // rows and the dragged episode has a row; the queued SQL still runs
                            // either way.
                            if (drEpisodes.Length  > 0 && drEpisodeCurrent.Length > 0)
                            {
                                Int16 MoveEpisode = Convert.ToInt16(drEpisodeCurrent[0][70].ToString());
                                foreach (DataRow drep in drEpisodes)
                                {
                                    if (MoveEpisode <= Convert.ToInt16(drep[70].ToString()))
                                    {
                                        break;
                                    }
                                    epInsertPoint++;
                                }

                                // The episode row is repointed at the new season (column 68) and
                                // series (column 67).
                                drEpisodeCurrent[0][68] = targetNode.Name;
                                drEpisodeCurrent[0][67] = targetNode.Parent.Name;
                                mynode = (TreeNode)sourceNode.Clone();
                                targetNode.Nodes.Insert(epInsertPoint, mynode);

                                // Removing the original also removes any season or series node it
                                // leaves empty, matching the deletes queued above.
                                if (sourceNode.Parent.Nodes.Count == 1)
                                {
                                    if (sourceNode.Parent.Parent.Nodes.Count == 1)
                                    {
                                        sourceNode.Parent.Parent.Remove();
                                    }
                                    else
                                    {
                                        sourceNode.Parent.Remove();
                                    }
                                }
                                else
                                {
                                    sourceNode.Remove();
                                }

                                // When an episode moves within its own season, removing the
                                // original can leave fewer nodes than the insert index. For
                                // example, with 3 episodes and an index of 3, the count is 4 after
                                // insertion and 3 after removal, so the last node is taken
                                // instead.
                                if (epInsertPoint >= targetNode.Nodes.Count)
                                {
                                    sourceNode = targetNode.Nodes[targetNode.Nodes.Count - 1];
                                }
                                else
                                {
                                    sourceNode = targetNode.Nodes[epInsertPoint];
                                }

                            }
                            break;
                    }

                    break;

                // Music
                case 2:

                    // Set when the song's old album is queued for deletion, so the tree removes
                    // the album node rather than just the song node.
                    Boolean _AlbumDeleted = false;

                    // Level 1 is a song dragged onto another album; any other level is a whole
                    // album dropped onto an album, which is a merge.
                    if (sourceNode.Level == 1)
                    {
                        string OldAlbumId = sourceNode.Parent.Name.ToString();
                        MyArraySQL.Add("UPDATE SONG_ALBUMS_SONGS SET ALBUMS_ID='" + targetNode.Name + "' WHERE SONGS_ID='" + sourceNode.Name + "'");

                        MyArraySQL.Add("UPDATE SONG_ALBUMS SET TOTAL_ITEM=TOTAL_ITEM - 1 WHERE ID='" + sourceNode.Parent.Name + "'");
                        MyArraySQL.Add("UPDATE SONG_ALBUMS SET TOTAL_ITEM=TOTAL_ITEM + 1 WHERE ID='" + targetNode.Name + "'");

                        // A count of 1 means the old album holds only this song, so
                        // NMJCommon.DeleteAlbum adds that album's delete statements to the same
                        // batch.
                        if (sourceNode.Parent.Nodes.Count == 1)
                        {
                            NMJCommon.DeleteAlbum(MyArraySQL, sourceNode.Parent.Name.ToString());
                            _AlbumDeleted = true;
                        }

                        DataRow[] drTrackAlbum = dtTitles.Select("ID='" + sourceNode.Name + "'");
                        if (drTrackAlbum.Length > 0)
                        {
                            // The song's track position (column 14) is compared with the target's
                            // tracks sorted by TRACK_POSITION; trackpoint counts those at or below
                            // it. With positions 1, 3, 5 and a moved position of 3, it becomes 2,
                            // placing the song after the equal track.
                            int TrackPosition = Convert.ToInt16(drTrackAlbum[0][14]);
                            DataRow[] drTracksNewAlbum = dtTitles.Select("ALBUMS_ID='" + targetNode.Name + "'", "TRACK_POSITION");
                            if (drTracksNewAlbum.Length > 0)
                            {
                                Int16 trackpoint = 0;
                                foreach (DataRow drnpos in drTracksNewAlbum)
                                {
                                    if (TrackPosition >= Convert.ToInt16(drnpos[14]))
                                    {
                                        trackpoint++;
                                    }
                                    // Column 37 of every row in the target album gets the album's
                                    // new song count, which includes the moved song; three
                                    // existing tracks become 4.
                                    drnpos[37] = (drTracksNewAlbum.Length + 1).ToString();
                                }

                                // The tree is only updated when the target album already has rows
                                // in dtTitles.
                                mynode = (TreeNode)this.sourceNode.Clone();
                                targetNode.Nodes.Insert(trackpoint, mynode);

                                if (_AlbumDeleted == true)
                                {
                                    sourceNode.Parent.Remove();
                                }
                                else
                                {
                                    sourceNode.Remove();
                                }

                                sourceNode = mynode;
                                // The moved row takes the new count, and columns 36 and 34 from
                                // the first track of the target album, so it matches its new
                                // album.
                                drTrackAlbum[0][37] = (drTracksNewAlbum.Length + 1).ToString();
                                drTrackAlbum[0][36] = drTracksNewAlbum[0][36].ToString();
                                drTrackAlbum[0][34] = drTracksNewAlbum[0][34];
                                
                            }
                            drTrackAlbum[0][33] = targetNode.Name;
                            drTrackAlbum[0][25] = targetNode.Name;

                            // ReReNumber Old Album
                            DataRow[] drTrackOld = dtTitles.Select("ALBUMS_ID='" + OldAlbumId + "'");
                            if (drTrackOld.Length > 0)
                            {
                                foreach (DataRow drTrackOldData in drTrackOld)
                                {
                                    drTrackOldData[37] = drTrackOld.Length.ToString();
                                }
                            }
                        }
                    }
                    else
                    {
                        // The merge asks for confirmation, with the second button (No) as the
                        // default; declining queues nothing.
                        DialogResult dr = MessageBox.Show(String.Format(strings.MergeAlbums, sourceNode.Text, targetNode.Text), strings.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (dr == DialogResult.Yes)
                        {
                            DataRow[] drAllSourceTracks = dtTitles.Select("ALBUMS_ID='" + sourceNode.Name + "'");
                            DataRow[] drAllDestTracks = dtTitles.Select("ALBUMS_ID='" + targetNode.Name + "'");

                            // Every source track copies columns 36 and 34 from the first
                            // destination track and takes the target id. The combined count also
                            // goes into column 37 of both albums' rows; for example, 4 source and
                            // 6 destination tracks give 10.
                            foreach(DataRow drSrcR in drAllSourceTracks)
                            {
                                drSrcR[36] = drAllDestTracks[0][36].ToString();
                                drSrcR[34] = drAllDestTracks[0][34];
                                drSrcR[33] = targetNode.Name;
                                drSrcR[25] = targetNode.Name;
                                drSrcR[37] = (drAllDestTracks.Length + drAllSourceTracks.Length).ToString();
                            }

                            foreach (DataRow drD in drAllDestTracks)
                            {
                                drD[37] = (drAllDestTracks.Length + drAllSourceTracks.Length).ToString();
                            }
                            
                            // All songs of the source album are relinked in one statement, and the
                            // target's TOTAL_ITEM is set to the combined count rather than
                            // incremented.
                            MyArraySQL.Add("UPDATE SONG_ALBUMS_SONGS SET ALBUMS_ID='" + targetNode.Name + "' WHERE ALBUMS_ID='" + sourceNode.Name + "'");
                            MyArraySQL.Add("UPDATE SONG_ALBUMS SET TOTAL_ITEM='" + (drAllDestTracks.Length + drAllSourceTracks.Length) + "' WHERE ID='" + targetNode.Name + "'");

                            foreach(TreeNode SrcNode in sourceNode.Nodes)
                            {
                                mynode = (TreeNode)SrcNode.Clone();
                                targetNode.Nodes.Add(mynode);
                            }


                            // DeleteAlbum queues the source album's removal after the relinking,
                            // so it no longer matches the moved songs.
                            NMJCommon.DeleteAlbum(MyArraySQL, sourceNode.Name);
                            sourceNode.Remove();
                            // The source node is gone, so the surviving target album becomes the
                            // node re-expanded at the end.
                            tempNode = targetNode;
                        }
                    }
                    break;

                // Photo Albums
                case 4:

                    // The next photo sequence is one past the highest SEQUENCE in the target
                    // album; if the result does not parse as an integer, the fallback is 999.
                    string mySeq = NMJCommon.GetDBObject("SELECT SEQUENCE FROM PHOTO_ALBUMS_PHOTOS WHERE PHOTO_ALBUMS_ID='" + targetNode.Name + "' ORDER BY SEQUENCE DESC LIMIT 1", tbDBPath.Text).ToString();
                    int newSeq = 999;
                    Boolean cC = int.TryParse(mySeq, out newSeq);
                    if (cC == true)
                    {
                        mySeq = (newSeq + 1).ToString();
                    }
                    else
                    {
                        mySeq = "999";
                    }

                    if (sourceNode.Level == 1)
                    {
                        // A single photo is relinked with that sequence, and the album counters
                        // move by one in each direction; the clone is appended at the end of the
                        // target.
                        MyArraySQL.Add("UPDATE PHOTO_ALBUMS_PHOTOS SET PHOTO_ALBUMS_ID='" + targetNode.Name + "', SEQUENCE='" + mySeq + "' WHERE PHOTOS_ID='" + sourceNode.Name + "'");
                        MyArraySQL.Add("UPDATE PHOTO_ALBUMS SET TOTAL_ITEM=TOTAL_ITEM - 1 WHERE ID='" + sourceNode.Parent.Name + "'");
                        MyArraySQL.Add("UPDATE PHOTO_ALBUMS SET TOTAL_ITEM=TOTAL_ITEM + 1 WHERE ID='" + targetNode.Name + "'");

                        mynode = (TreeNode)sourceNode.Clone();
                        targetNode.Nodes.Add(mynode);

                        // If the photo was the old album's only child, the album and its remaining
                        // links are deleted. This comes after the relink in the same batch, so the
                        // moved photo is no longer matched.
                        if (sourceNode.Parent.Nodes.Count == 1)
                        {
                            MyArraySQL.Add("DELETE FROM PHOTO_ALBUMS WHERE ID='" + sourceNode.Parent.Name + "'");
                            MyArraySQL.Add("DELETE FROM PHOTO_ALBUMS_PHOTOS WHERE PHOTO_ALBUMS_ID='" + sourceNode.Parent.Name + "'");
                            sourceNode.Parent.Remove();
                        }
                        else
                        {
                            sourceNode.Remove();
                        }
                    }
                    else
                    {
                        // Get current photo album
                        DataRow[] drCurPhotoAlbum=dtTitles.Select("PHOTO_ALBUMS_ID='" + targetNode.Name + "'");

                        foreach (TreeNode node in sourceNode.Nodes)
                        {
                           // Photos from the dropped album get consecutive sequences starting at
                           // mySeq; if the target's highest sequence is 7, three photos get 8, 9
                           // and 10.
                           MyArraySQL.Add("UPDATE PHOTO_ALBUMS_PHOTOS SET PHOTO_ALBUMS_ID='" + targetNode.Name + "', SEQUENCE='" + mySeq + "' WHERE PHOTOS_ID='" + node.Name + "'");

                           DataRow[] drUP = dtTitles.Select("PHOTOS_ID='" + node.Name + "'");
                           if (drUP.Length > 0)
                           {
                               // Each moved photo's row takes the target id in columns 35 and 43,
                               // the target name passed through MakeSafe in column 44, and its new
                               // sequence in column 37.
                               drUP[0][35] = targetNode.Name;
                               drUP[0][43] = targetNode.Name;
                               drUP[0][44] = NMJCommon.MakeSafe(targetNode.Text);
                               drUP[0][45] = drCurPhotoAlbum[0][45];
                               drUP[0][37] = mySeq;
                           }

                             
                            mynode = (TreeNode)node.Clone();
                            targetNode.Nodes.Add(mynode);

                            newSeq = (Convert.ToInt16(mySeq) + 1);
                            mySeq = newSeq.ToString();

                        }

                        // After the loop, the rows matching the target album are counted, and that
                        // count is written into their column 47 and into TOTAL_ITEM.
                        DataRow[] drUPAlbum = dtTitles.Select("PHOTO_ALBUMS_ID='" + targetNode.Name + "'");
                        foreach (DataRow drAl in drUPAlbum)
                        {
                            drAl[47] = drUPAlbum.Length;
                        }

                        MyArraySQL.Add("UPDATE PHOTO_ALBUMS SET TOTAL_ITEM='" + drUPAlbum.Length + "' WHERE ID='" + targetNode.Name + "'");
                        // The source album is deleted only after its photos were relinked in the
                        // same batch, so the link delete no longer matches them.
                        MyArraySQL.Add("DELETE FROM PHOTO_ALBUMS WHERE ID='" + sourceNode.Name + "'");
                        MyArraySQL.Add("DELETE FROM PHOTO_ALBUMS_PHOTOS WHERE PHOTO_ALBUMS_ID='" + sourceNode.Name + "'");
                        sourceNode.Remove();
                    }
                    break;

            }

            // Refreshing happens only when the batch succeeds; tab 3 has no case above, so it
            // reaches here with nothing queued.
            if (NMJCommon.ExecuteSQL(MyArraySQL, tbDBPath.Text))
            {
                // Only the TV cases fill these ids: each series is recalculated together with the
                // season paired with it above.
                if (KeepParentId != "" && KeepNewParentId != "")
                {
                    SetTVTotalTime(KeepParentId, KeepNodeId);
                    SetTVTotalTime(KeepNewParentId, KeepParentParentId);
                }

                // For Season/Episode Changes 
                DeleteInProgress = true;

                // After TV moves, the series and season list is rebuilt and the series data is
                // merged back into dtTitles.
                if (tabControl1.SelectedIndex == 1)
                {
                    SetupSeriesSeasonList();
                    MergeSeriesData(ref dtTitles);
                }

                if (tabControl1.SelectedIndex == 3)
                {
                    // Not the usual deal here to update with dtTitles - trash it and redo it as there are two parents and it's playlists.
                    Application.DoEvents();
                    PopulateTreeView();
                }
                // Clears the detail fields and re-expands the saved node by name, level and
                // expanded state before the after-select handler runs again with a null event.
                ClearAllFields();
                Application.DoEvents();
                ExpandNode(tempNode.Name, tempNode.Level, tempNode.IsExpanded);
                treeView1_AfterSelect(this, null);
                DeleteInProgress = false;
            }
        }
    }
}
