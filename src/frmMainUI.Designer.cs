using System;
using System.Data;
using System.Windows.Forms;

namespace NMJToolbox2
{
    public partial class frmMainUI : System.Windows.Forms.Form
    {

        #region Designer Management

        private void cmiDeleteMovieFileEntry_Click(object sender, System.EventArgs e)
        {
            //Ask for delete
            bool blDeleteMediaFiles = CheckMediaDelete();
            toolStripProgressBar1.Value = 0;
            toolStripProgressBar1.Maximum = 3;
            toolStripStatusLabel1.Text = strings.SettingUpSQL + "...";
            Application.UseWaitCursor = true;
            Application.DoEvents();

            //Create the commands for SQL
            System.Collections.ArrayList cmdarray = new System.Collections.ArrayList();
            cmdarray.Add("DELETE FROM VIDEO_PROPERTIES WHERE ID='" + this.treeView1.SelectedNode.Name + "'");
            cmdarray.Add("DELETE FROM VIDEOS WHERE ID='" + this.treeView1.SelectedNode.Name + "'");
            cmdarray.Add("DELETE FROM SHOWS_VIDEOS WHERE VIDEOS_ID='" + this.treeView1.SelectedNode.Name + "'");
            cmdarray.Add("DELETE FROM VIDEO_SUBTITLES WHERE VIDEOS_ID='" + this.treeView1.SelectedNode.Name + "'");
            cmdarray.Add("DELETE FROM MOVIE_LAST_OPEN WHERE VIDEOS_ID='" + this.treeView1.SelectedNode.Name + "'");
            cmdarray.Add("DELETE FROM VIDEO_BOOKMARKS WHERE VIDEOS_ID='" + this.treeView1.SelectedNode.Name + "'");

            toolStripProgressBar1.Value = 1;
            if (this.treeView1.SelectedNode.Parent.GetNodeCount(true) > 1)
            {
                //More than one node remaining so need to update totals
                if (this.treeView1.SelectedNode.Parent.GetNodeCount(true) == 2)
                {
                    //Two nodes at present so setting SHOWS back to not episodic
                    cmdarray.Add("UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM - 1, TITLE_TYPE='1' WHERE ID='" + this.treeView1.SelectedNode.Parent.Name + "'");
                }
                else
                {
                    cmdarray.Add("UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM - 1 WHERE ID='" + this.treeView1.SelectedNode.Parent.Name + "'");
                }
                cmdarray.Add("UPDATE SHOWS SET RUNTIME=RUNTIME - " + drSavedRow[52].ToString() + " WHERE ID='" + this.treeView1.SelectedNode.Parent.Name + "'");
                DataRow[] rows = dtTitles.Select("ID='" + drSavedRow[0].ToString() + "'");
                int tot = Convert.ToInt32(drSavedRow[11]) - Convert.ToInt32(drSavedRow[52]);
                foreach (DataRow dr in rows)
                {
                    dr[11] = tot.ToString();
                }
            }
            else
            {
                cmdarray.Add("DELETE FROM SHOWS WHERE ID='" + this.treeView1.SelectedNode.Parent.Name + "'");
                cmdarray.Add("DELETE FROM SHOW_GROUPS_SHOWS WHERE SHOWS_ID='" + this.treeView1.SelectedNode.Parent.Name + "'");
                cmdarray.Add("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID='" + this.treeView1.SelectedNode.Parent.Name + "'");
                cmdarray.Add("DELETE FROM SHOWS_KEYWORDS WHERE SHOWS_ID='" + this.treeView1.SelectedNode.Parent.Name + "'");
                cmdarray.Add("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID='" + this.treeView1.SelectedNode.Parent.Name + "'");
                cmdarray.Add("DELETE FROM VIDEO_POSTERS WHERE ID='" + this.treeView1.SelectedNode.Parent.Name + "'");
                cmdarray.Add("DELETE FROM SYNOPSISES WHERE ID='" + this.treeView1.SelectedNode.Parent.Name + "'");
            }

            toolStripProgressBar1.Value = 2;
            toolStripStatusLabel1.Text = strings.RemovingRecords + "...";
            Application.DoEvents();
            string[] nextNode = GetAdjacentNode();

            if (NMJCommon.ExecuteSQL(cmdarray, this.tbDBPath.Text))
            {
                this.DeleteInProgress = true;

                //Reset the previous node
                ndPrevNode = null;

                //Row is gone from the database so can remove it from the data table object
                DataRow[] rows = dtTitles.Select("ID1='" + this.treeView1.SelectedNode.Name + "'");
                if (rows.Length > 0)
                {
                    //Remove it
                    dtTitles.Rows.Remove(rows[0]);
                }

                //Remove the node from the treeView
                if (this.treeView1.SelectedNode.Parent.GetNodeCount(true) > 1)
                {
                    this.treeView1.SelectedNode.Remove();
                }
                else
                {
                    this.treeView1.SelectedNode.Parent.Remove();
                }

                if (blDeleteMediaFiles)
                {
                    DeleteMediaFile(drSavedRow[27].ToString());
                }
                Application.DoEvents();

                if (nextNode[0] != "")
                {
                    //Find the next node
                    this.ExpandNode(nextNode[0], Convert.ToInt16(nextNode[1]), Convert.ToBoolean(nextNode[2]));
                }

                DeleteInProgress = false;
            }
            toolStripProgressBar1.Value = 3;
            toolStripStatusLabel1.Text = strings.Ready + "...";
            Application.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            Application.DoEvents();
            toolStripProgressBar1.Value = 0;
        }

        private void cmiDeleteEpisode_Click(object sender, System.EventArgs e)
        {
            //Ask for delete
            bool blDeleteMediaFiles = CheckMediaDelete();
            toolStripProgressBar1.Maximum = 3;
            toolStripProgressBar1.Value = 0;
            toolStripStatusLabel1.Text = strings.SettingUpSQL + "...";
            Application.UseWaitCursor = true;
            Application.DoEvents();

            string treeViewIDSeries = this.treeView1.SelectedNode.Parent.Parent.Name;
            string treeViewIDSeason = this.treeView1.SelectedNode.Parent.Name;

            //Create the commands for SQL
            System.Collections.ArrayList cmdarray = new System.Collections.ArrayList();

            cmdarray = DeleteEpisode(cmdarray, drSavedRow[0].ToString(), drSavedRow[26].ToString());

            //Now deleting media files if requested
            if (blDeleteMediaFiles)
            {
                DeleteMediaFile(drSavedRow[27].ToString());
            }

            cmdarray.Add("UPDATE SHOWS SET TOTAL_ITEM=TOTAL_ITEM - 1 WHERE ID='" + this.treeView1.SelectedNode.Parent.Name + "'");
            cmdarray.Add("UPDATE SHOWS SET TOTAL_ITEM=TOTAL_ITEM - 1 WHERE ID='" + this.treeView1.SelectedNode.Parent.Parent.Name + "'");
            DataRow[] rows1 = dtTitles.Select("SEASON_ID='" + this.treeView1.SelectedNode.Parent.Name + "'");
            if (((this.treeView1.SelectedNode.Parent.Nodes.Count == 1) && (rows1.Length < 2)))
            {
                cmdarray = DeleteSeason(cmdarray, this.treeView1.SelectedNode.Parent.Name);
                treeViewIDSeason = "";
            }
            DataRow[] rows2 = dtTitles.Select("SERIES_ID='" + this.treeView1.SelectedNode.Parent.Parent.Name + "'");
            if (((this.treeView1.SelectedNode.Parent.Parent.Nodes.Count == 1) && (rows2.Length < 2)))
            {
                cmdarray = DeleteSeries(cmdarray, this.treeView1.SelectedNode.Parent.Parent.Name);
                treeViewIDSeries = "";
            }

            toolStripProgressBar1.Value = 1;
            toolStripStatusLabel1.Text = strings.RemovingRecords + "...";
            Application.DoEvents();
            if (NMJCommon.ExecuteSQL(cmdarray, this.tbDBPath.Text))
            {
                if (treeViewIDSeries != "")
                {
                    SetTVTotalTime(treeViewIDSeries, treeViewIDSeason);
                }
                SetupSeriesSeasonList();
                string nextNode = "";
                int level = 0;

                this.DeleteInProgress = true;
                if (this.treeView1.SelectedNode.Parent.GetNodeCount(true) == 1)
                {
                    if (this.treeView1.SelectedNode.Parent.Parent.Nodes.Count == 1)
                    {
                        if (this.treeView1.SelectedNode.Parent.Parent.NextNode != null)
                        {
                            nextNode = this.treeView1.SelectedNode.Parent.Parent.NextNode.Name;
                        }
                        else if (this.treeView1.SelectedNode.Parent.Parent.PrevNode != null)
                        {
                            nextNode = this.treeView1.SelectedNode.Parent.Parent.PrevNode.Name;
                        }
                        this.treeView1.SelectedNode.Parent.Parent.Remove();
                    }
                    else
                    {
                        if (this.treeView1.SelectedNode.Parent.NextNode != null)
                        {
                            nextNode = this.treeView1.SelectedNode.Parent.NextNode.Name;
                        }
                        else
                        {
                            nextNode = this.treeView1.SelectedNode.Parent.PrevNode.Name;
                        }
                        level = 1;
                        this.treeView1.SelectedNode.Parent.Remove();
                    }
                }
                else
                {
                    if (treeView1.SelectedNode.NextNode != null)
                    {
                        nextNode = treeView1.SelectedNode.NextNode.Name;
                    }
                    else
                    {
                        nextNode = treeView1.SelectedNode.PrevNode.Name;
                    }
                    level = 2;
                    PopulateTreeView();
                }

                toolStripProgressBar1.Value = 2;
                toolStripStatusLabel1.Text = strings.ClearingDown + "...";
                Application.DoEvents();
                ClearAllFields();
                Application.DoEvents();
                if (nextNode != "")
                {
                    this.ExpandNode(nextNode, level, true);
                }
                DeleteInProgress = false;

            }
            Application.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            toolStripProgressBar1.Value = 0;
            toolStripStatusLabel1.Text = strings.Ready + "...";
            Application.DoEvents();
        }

        private System.Collections.ArrayList DeleteEpisode(System.Collections.ArrayList SQLList, string ShowID, string VideoID)
        {
            SQLList.Add("DELETE FROM VIDEO_PROPERTIES WHERE ID='" + VideoID + "'");
            SQLList.Add("DELETE FROM VIDEOS WHERE ID='" + VideoID + "'");
            SQLList.Add("DELETE FROM SHOWS_VIDEOS WHERE VIDEOS_ID='" + VideoID + "'");
            SQLList.Add("DELETE FROM VIDEO_SUBTITLES WHERE VIDEOS_ID='" + VideoID + "'");
            SQLList.Add("DELETE FROM TV_LAST_OPEN WHERE VIDEOS_ID='" + VideoID + "'");
            SQLList.Add("DELETE FROM VIDEO_BOOKMARKS WHERE VIDEOS_ID='" + VideoID + "'");

            SQLList.Add("DELETE FROM SHOWS WHERE ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM SHOW_GROUPS_SHOWS WHERE SHOWS_ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM SHOWS_KEYWORDS WHERE SHOWS_ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM VIDEO_POSTERS WHERE ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM SYNOPSISES WHERE ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM EPISODES WHERE EPISODE_ID='" + ShowID + "'");
            return SQLList;
        }

        private System.Collections.ArrayList DeleteSeason(System.Collections.ArrayList SQLList, string ShowID)
        {
            SQLList.Add("DELETE FROM SHOWS WHERE ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM SHOW_GROUPS_SHOWS WHERE SHOWS_ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM SYNOPSISES WHERE ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM VIDEO_POSTERS WHERE ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID='" + ShowID + "'");

            return SQLList;
        }

        private System.Collections.ArrayList DeleteSeries(System.Collections.ArrayList SQLList, string ShowID)
        {
            SQLList.Add("DELETE FROM SHOWS WHERE ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM SYNOPSISES WHERE ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM VIDEO_POSTERS WHERE ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM SHOW_GROUPS_SHOWS WHERE SHOWS_ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID='" + ShowID + "'");
            SQLList.Add("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID='" + ShowID + "'");

            return SQLList;
        }

        private void cmiDeleteSeason_Click(object sender, System.EventArgs e)
        {
            //Ask for delete
            bool blDeleteMediaFiles;
            blDeleteMediaFiles = CheckMediaDelete();
            toolStripProgressBar1.Maximum = 3;
            toolStripProgressBar1.Value = 0;
            toolStripStatusLabel1.Text = strings.SettingUpSQL + "...";
            Application.UseWaitCursor = true;
            Application.DoEvents();

            //Create the commands for SQL
            System.Collections.ArrayList cmdarray = new System.Collections.ArrayList();

            string[] nextNode = GetAdjacentNode();
            foreach (TreeNode T in this.treeView1.SelectedNode.Nodes)
            {
                string StrFileSQL = "SELECT VIDEOS_ID FROM SHOWS_VIDEOS WHERE SHOWS_ID='" + T.Name + "'";
                string VideoID = NMJCommon.GetDBObject(StrFileSQL, this.tbDBPath.Text).ToString();
                //Build up the deletion stuff
                cmdarray = DeleteEpisode(cmdarray, T.Name, VideoID);
                if (blDeleteMediaFiles)
                {
                    string VideoPath = "SELECT PATH FROM VIDEOS WHERE ID='" + VideoID + "'";
                    var VideoFile = NMJCommon.GetDBObject(VideoPath, this.tbDBPath.Text);
                    DeleteMediaFile(VideoFile.ToString());
                }
                cmdarray.Add("UPDATE SHOWS SET TOTAL_ITEM=TOTAL_ITEM - 1 WHERE ID='" + T.Parent.Parent.Name + "'");
            }
            cmdarray = DeleteSeason(cmdarray, this.treeView1.SelectedNode.Name);
            if (this.treeView1.SelectedNode.Parent.Nodes.Count == 1)
            {
                cmdarray = DeleteSeries(cmdarray, this.treeView1.SelectedNode.Parent.Name);
            }

            toolStripProgressBar1.Value = 1;
            toolStripStatusLabel1.Text = strings.RemovingRecords + "...";
            Application.DoEvents();
            if (NMJCommon.ExecuteSQL(cmdarray, this.tbDBPath.Text))
            {
                toolStripProgressBar1.Value = 2;
                toolStripStatusLabel1.Text = strings.ClearingDown + "...";
                Application.DoEvents();
                this.DeleteInProgress = true;
                PopulateTreeView();
                ClearAllFields();

                if (nextNode[0] != "")
                {
                    this.ExpandNode(nextNode[0], Convert.ToInt32(nextNode[1]), Convert.ToBoolean(nextNode[2]));
                }
                Application.DoEvents();
                DeleteInProgress = false;
            }
            toolStripProgressBar1.Value = 0;
            toolStripStatusLabel1.Text = strings.Ready + "...";
            Application.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            Application.DoEvents();
        }

        private void cmiDeleteTVSeries_Click(object sender, System.EventArgs e)
        {
            //Ask for delete
            bool blDeleteMediaFiles = CheckMediaDelete();
            toolStripProgressBar1.Maximum = 3;
            toolStripProgressBar1.Value = 0;
            toolStripStatusLabel1.Text = strings.SettingUpSQL + "...";
            Application.UseWaitCursor = true;
            Application.DoEvents();

            //Create the commands for SQL
            System.Collections.ArrayList cmdarray = new System.Collections.ArrayList();

            foreach (TreeNode T in this.treeView1.SelectedNode.Nodes)
            {
                toolStripProgressBar1.Value = 1;
                toolStripStatusLabel1.Text = strings.AddingEpisodesToDelete + "...";
                Application.DoEvents();
                foreach (TreeNode T1 in T.Nodes)
                {
                    string StrFileSQL = "SELECT VIDEOS_ID FROM SHOWS_VIDEOS WHERE SHOWS_ID='" + T1.Name + "'";
                    string VideoID = NMJCommon.GetDBObject(StrFileSQL, this.tbDBPath.Text).ToString();
                    if (VideoID != "")
                    {
                        cmdarray = DeleteEpisode(cmdarray, T1.Name, VideoID);
                        if (blDeleteMediaFiles)
                        {
                            string VideoPath = "SELECT PATH FROM VIDEOS WHERE ID='" + VideoID + "'";
                            var VideoFile = NMJCommon.GetDBObject(VideoPath, this.tbDBPath.Text);
                            DeleteMediaFile(VideoFile.ToString());
                        }
                    }
                }
                cmdarray = DeleteSeason(cmdarray, T.Name);
            }
            toolStripProgressBar1.Value = 2;
            toolStripStatusLabel1.Text = strings.RemovingRecords + "...";
            Application.DoEvents();
            cmdarray = DeleteSeries(cmdarray, this.treeView1.SelectedNode.Name);
            if (NMJCommon.ExecuteSQL(cmdarray, this.tbDBPath.Text))
            {
                toolStripProgressBar1.Value = 3;
                toolStripStatusLabel1.Text = strings.ClearingDown + "...";
                Application.DoEvents();
                this.DeleteInProgress = true;
                PopulateTreeView();
                ClearAllFields();
                Application.DoEvents();
                DeleteInProgress = false;
            }
            toolStripProgressBar1.Value = 0;
            toolStripStatusLabel1.Text = strings.Ready + "...";
            Application.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            Application.DoEvents();
        }

        private void cmiMoveToNewMovieEntry_Click(object sender, System.EventArgs e)
        {
            System.Collections.ArrayList SQLList = new System.Collections.ArrayList();
            //Check to see if there is only one video in this entry
            if (this.treeView1.SelectedNode.Parent.GetNodeCount(true) > 1)
            {
                //Ok create an entry in shows table first
                string dte = NMJCommon.Now();
                string newTitle = this.treeView1.SelectedNode.Text;
                newTitle = newTitle.Substring(newTitle.LastIndexOf("/") + 1);
                if (newTitle.Contains("."))
                {
                    newTitle = newTitle.Substring(0, newTitle.LastIndexOf("."));
                }
                newTitle = NMJCommon.MakeSafe(newTitle);
                if (miMakeTitlesAllCapitals.Checked)
                {
                    newTitle = newTitle.ToUpper();
                }
                string strsql = "INSERT INTO SHOWS (TITLE, SEARCH_TITLE, TOTAL_ITEM, CREATE_TIME, UPDATE_STATE, TITLE_TYPE, RELEASE_DATE) VALUES('" + newTitle + "', '" + NMJCommon.ProcessArticle(newTitle) + "', '1', '" + dte + "', '6', '1', '9998-12-01')";
                NMJCommon.ExecuteSQL(strsql, this.tbDBPath.Text);
                //Get ShowID
                strsql = "SELECT ID FROM SHOWS WHERE CREATE_TIME='" + dte + "'";
                string ShowID = NMJCommon.GetDBObject(strsql, this.tbDBPath.Text).ToString();
                //Decrease totals
                if (this.treeView1.SelectedNode.Parent.GetNodeCount(true) == 2)
                {
                    SQLList.Add("UPDATE SHOWS SET TOTAL_ITEM ='1', TITLE_TYPE='1' WHERE ID='" + this.treeView1.SelectedNode.Parent.Name + "'");
                }
                else
                {
                    SQLList.Add("UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM - 1 WHERE ID='" + this.treeView1.SelectedNode.Parent.Name + "'");
                }
                //Change the SHOWS_VIDEO reference
                SQLList.Add("UPDATE SHOWS_VIDEOS SET SHOWS_ID='" + ShowID + "' WHERE VIDEOS_ID='" + this.treeView1.SelectedNode.Name + "'");
                SQLList.Add("INSERT OR REPLACE INTO SYNOPSISES (ID, SUMMARY) VALUES('" + ShowID + "', '')");
                SQLList.Add("INSERT OR REPLACE INTO VIDEO_POSTERS (ID) VALUES('" + ShowID + "')");
                if (NMJCommon.ExecuteSQL(SQLList, this.tbDBPath.Text))
                {
                    this.DeleteInProgress = true;
                    PopulateTreeView();
                    ClearAllFields();
                    Application.DoEvents();
                    DeleteInProgress = false;
                }
                else
                {
                    NMJCommon.ExecuteSQL("DELETE FROM SHOWS WHERE ID='" + ShowID + "'", this.tbDBPath.Text);
                }
            }
            else
            {
                MessageBox.Show(strings.NoMoveOnlyVideo, strings.Error);
            }
        }
        #endregion

        #region Drag and drop management

        private void treeView1_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            //Set up variables
            sourceNode = (TreeNode)e.Item;
            this.tbPLDebug.Text = "Lvl:" + sourceNode.Level.ToString() + " Index:" + tabControl1.SelectedIndex.ToString();
            //Lock to separate drag and drop operations
            if ((int)(Control.MouseButtons) != 0)
            {
                if (((sourceNode.Level == 1) && (this.tabControl1.SelectedIndex == 0)) || //Allow movies to be dragged, but not to top level
                    ((sourceNode.Level == 2) && (this.tabControl1.SelectedIndex == 1)) || //Allow away from episodes
                    ((sourceNode.Level == 1) && (this.tabControl1.SelectedIndex == 1)) || //Allow anywhere away from seasons
                    ((sourceNode.Level == 1) && (this.tabControl1.SelectedIndex == 2)) || //Allow make new series away from seasons
                    ((sourceNode.Level == 0) && (this.tabControl1.SelectedIndex == 2)) || //Allow make new series away from series
                    ((sourceNode.Level == 1) && (this.tabControl1.SelectedIndex == 4)) || //Allow collection of seasons
                    ((sourceNode.Level == 0) && (this.tabControl1.SelectedIndex == 4)))  //Allow collection of tv series
                {
                    this.DoDragDrop(e.Item.ToString(), DragDropEffects.Move);
                }
                else
                {
                    this.DoDragDrop(e.Item.ToString(), DragDropEffects.None);
                }
            }
            else
            {
                this.DoDragDrop(e.Item.ToString(), DragDropEffects.None);
            }
        }

        private void treeView1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            //Turn the screen coords into treeview coords
            System.Drawing.Point pt;
            pt = treeView1.PointToClient(new System.Drawing.Point(e.X, e.Y));
            //Get the node we are dragging over as destination
            TreeNode oDestinationNode = treeView1.GetNodeAt(pt);
            try
            {
                //Lock to a separate drag and drop activity
                if ((int)(Control.MouseButtons) != 0 && oDestinationNode != null)
                {
                    //Need to define the drag and drop options so that we are only changing records within same database and only if same type
                    if (((oDestinationNode.Level == 0) && (this.tabControl1.SelectedIndex == 0)) || //Allow movie to be dragged onto another movie
                        ((oDestinationNode.Level == 1) && (this.sourceNode.Level == 2) && (this.tabControl1.SelectedIndex == 1)) || //Allow episode to be dragged onto a different season
                        ((oDestinationNode.Level == 0) && (this.sourceNode.Level == 1) && (this.tabControl1.SelectedIndex == 1)) || //Allow season to be dragged onto a different series
                        ((oDestinationNode.Level == 0) && (this.sourceNode.Level == 1) && (this.tabControl1.SelectedIndex == 2)) || //Season into a different group
                        ((oDestinationNode.Level == 0) && (this.sourceNode.Level == 0) && (this.tabControl1.SelectedIndex == 2)) || //Series onto a different group
                        ((oDestinationNode.Level == 0) && (this.sourceNode.Level == 1) && (this.tabControl1.SelectedIndex == 4)) || //season to any group
                        ((oDestinationNode.Level == 0) && (this.sourceNode.Level == 0) && (this.tabControl1.SelectedIndex == 4))) //series to any group
                    {
                        if (sourceNode.Parent != null && oDestinationNode.Name != sourceNode.Parent.Name || sourceNode.Parent == null)
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch
            {
                e.Effect = DragDropEffects.None;
            }
        }
        #endregion

    }
}
