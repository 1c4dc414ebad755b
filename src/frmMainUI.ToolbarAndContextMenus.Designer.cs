using System;
using System.Drawing;
using System.Windows.Forms;

namespace NMJToolbox2
{
    public partial class frmMainUI : System.Windows.Forms.Form
    {
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainUI));
            this.tscboLanguage.Items.AddRange(new object[] {
            resources.GetString("tscboLanguage.Items"),
            resources.GetString("tscboLanguage.Items1"),
            resources.GetString("tscboLanguage.Items2"),
            resources.GetString("tscboLanguage.Items3"),
            resources.GetString("tscboLanguage.Items4"),
            resources.GetString("tscboLanguage.Items5"),
            resources.GetString("tscboLanguage.Items6"),
            resources.GetString("tscboLanguage.Items7"),
            resources.GetString("tscboLanguage.Items8"),
            resources.GetString("tscboLanguage.Items9"),
            resources.GetString("tscboLanguage.Items10"),
            resources.GetString("tscboLanguage.Items11"),
            resources.GetString("tscboLanguage.Items12"),
            resources.GetString("tscboLanguage.Items13"),
            resources.GetString("tscboLanguage.Items14"),
            resources.GetString("tscboLanguage.Items15"),
            resources.GetString("tscboLanguage.Items16"),
            resources.GetString("tscboLanguage.Items17"),
            resources.GetString("tscboLanguage.Items18"),
            resources.GetString("tscboLanguage.Items19"),
            resources.GetString("tscboLanguage.Items20"),
            resources.GetString("tscboLanguage.Items21"),
            resources.GetString("tscboLanguage.Items22"),
            resources.GetString("tscboLanguage.Items23"),
            resources.GetString("tscboLanguage.Items24"),
            resources.GetString("tscboLanguage.Items25"),
            resources.GetString("tscboLanguage.Items26"),
            resources.GetString("tscboLanguage.Items27")});
            this.tscboLanguage.Name = "tscboLanguage";
            resources.ApplyResources(this.tscboLanguage, "tscboLanguage");
            this.tscboLanguage.Tag = "Bepaal de Taal van de Internet zoek opdrachten";
            this.tscboLanguage.SelectedIndexChanged += new System.EventHandler(this.tscboLanguage_SelectedIndexChanged);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // tsbMediaInfoUpdate
            // 
            this.tsbMediaInfoUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbMediaInfoUpdate, "tsbMediaInfoUpdate");
            this.tsbMediaInfoUpdate.Name = "tsbMediaInfoUpdate";
            this.tsbMediaInfoUpdate.Click += new System.EventHandler(this.tsbMediaInfoUpdate_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            resources.ApplyResources(this.toolStripSeparator17, "toolStripSeparator17");
            // 
            // tsbAddNewMovie
            // 
            this.tsbAddNewMovie.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbAddNewMovie, "tsbAddNewMovie");
            this.tsbAddNewMovie.Name = "tsbAddNewMovie";
            this.tsbAddNewMovie.Click += new System.EventHandler(this.tsbAddNewMovie_Click);
            // 
            // tsbAddNewTV
            // 
            this.tsbAddNewTV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbAddNewTV, "tsbAddNewTV");
            this.tsbAddNewTV.Name = "tsbAddNewTV";
            this.tsbAddNewTV.Click += new System.EventHandler(this.tsbAddNewTV_Click);
            // 
            // tsbAddAlbum
            // 
            this.tsbAddAlbum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbAddAlbum, "tsbAddAlbum");
            this.tsbAddAlbum.Name = "tsbAddAlbum";
            this.tsbAddAlbum.Click += new System.EventHandler(this.tsbAddAlbum_Click);
            // 
            // tsbAddPlaylist
            // 
            this.tsbAddPlaylist.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbAddPlaylist, "tsbAddPlaylist");
            this.tsbAddPlaylist.Name = "tsbAddPlaylist";
            this.tsbAddPlaylist.Click += new System.EventHandler(this.tsbAddPlaylist_Click);
            // 
            // tsbAddM3UFile
            // 
            this.tsbAddM3UFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbAddM3UFile, "tsbAddM3UFile");
            this.tsbAddM3UFile.Name = "tsbAddM3UFile";
            this.tsbAddM3UFile.Click += new System.EventHandler(this.tsbAddM3UFile_Click);
            // 
            // tsbAddPhotoAlbum
            // 
            this.tsbAddPhotoAlbum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbAddPhotoAlbum, "tsbAddPhotoAlbum");
            this.tsbAddPhotoAlbum.Name = "tsbAddPhotoAlbum";
            this.tsbAddPhotoAlbum.Click += new System.EventHandler(this.tsbAddPhotoAlbum_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // tsbEditCast
            // 
            this.tsbEditCast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbEditCast, "tsbEditCast");
            this.tsbEditCast.Name = "tsbEditCast";
            this.tsbEditCast.Click += new System.EventHandler(this.tsbEditCast_Click);
            // 
            // tsbEditKeywords
            // 
            this.tsbEditKeywords.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbEditKeywords, "tsbEditKeywords");
            this.tsbEditKeywords.Name = "tsbEditKeywords";
            this.tsbEditKeywords.Click += new System.EventHandler(this.tsbEditKeywords_Click);
            // 
            // tsbEditGenres
            // 
            this.tsbEditGenres.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbEditGenres, "tsbEditGenres");
            this.tsbEditGenres.Name = "tsbEditGenres";
            this.tsbEditGenres.Click += new System.EventHandler(this.tsbEditGenres_Click);
            // 
            // tsbEditSubtitles
            // 
            this.tsbEditSubtitles.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbEditSubtitles, "tsbEditSubtitles");
            this.tsbEditSubtitles.Name = "tsbEditSubtitles";
            this.tsbEditSubtitles.Click += new System.EventHandler(this.tsbEditSubtitles_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            resources.ApplyResources(this.toolStripSeparator18, "toolStripSeparator18");
            // 
            // tsbReport
            // 
            this.tsbReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbReport, "tsbReport");
            this.tsbReport.Name = "tsbReport";
            this.tsbReport.Click += new System.EventHandler(this.tsbReport_Click);
            // 
            // tsbScanReport
            // 
            this.tsbScanReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbScanReport, "tsbScanReport");
            this.tsbScanReport.Name = "tsbScanReport";
            this.tsbScanReport.Click += new System.EventHandler(this.tsbScanReport_Click);
            // 
            // toolStripSeparator34
            // 
            this.toolStripSeparator34.Name = "toolStripSeparator34";
            resources.ApplyResources(this.toolStripSeparator34, "toolStripSeparator34");
            // 
            // tsbMediaScan
            // 
            this.tsbMediaScan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbMediaScan, "tsbMediaScan");
            this.tsbMediaScan.Name = "tsbMediaScan";
            this.tsbMediaScan.Click += new System.EventHandler(this.tsbMediaScan_Click);
            // 
            // btSearchTree
            // 
            this.btSearchTree.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btSearchTree.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btSearchTree.Image = ((System.Drawing.Image)(icons.magnifier));
            resources.ApplyResources(this.btSearchTree, "btSearchTree");
            this.btSearchTree.Name = "btSearchTree";
            this.btSearchTree.Click += new System.EventHandler(this.btSearchTree_Click);
            // 
            // tbSearchPhrase
            // 
            this.tbSearchPhrase.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbSearchPhrase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSearchPhrase.Name = "tbSearchPhrase";
            resources.ApplyResources(this.tbSearchPhrase, "tbSearchPhrase");
            this.tbSearchPhrase.TextBox.MinimumSize = new System.Drawing.Size(this.tbSearchPhrase.Width, 0);
            this.tbSearchPhrase.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSearchPhrase_KeyDown);
            // 
            // toolStripSeparator33
            // 
            this.toolStripSeparator33.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator33.Name = "toolStripSeparator33";
            resources.ApplyResources(this.toolStripSeparator33, "toolStripSeparator33");
            // 
            // tsbVideoScan
            // 
            this.tsbVideoScan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbVideoScan, "tsbVideoScan");
            this.tsbVideoScan.Image = ((System.Drawing.Image)(icons.folder_movie));
            this.tsbVideoScan.Name = "tsbVideoScan";
            this.tsbVideoScan.Click += new System.EventHandler(this.tsbVideoScan_Click);
            // 
            // tsbMusicScan
            // 
            this.tsbMusicScan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbMusicScan, "tsbMusicScan");
            this.tsbMusicScan.Image = ((System.Drawing.Image)(icons.folder_music));
            this.tsbMusicScan.Name = "tsbMusicScan";
            this.tsbMusicScan.Click += new System.EventHandler(this.tsbMusicScan_Click);
            // 
            // tsbPhotoScan
            // 
            this.tsbPhotoScan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbPhotoScan, "tsbPhotoScan");
            this.tsbPhotoScan.Image = ((System.Drawing.Image)(icons.folder_photo));
            this.tsbPhotoScan.Name = "tsbPhotoScan";
            this.tsbPhotoScan.Click += new System.EventHandler(this.tsbPhotoScan_Click);
            // 
            // tslOverlays
            // 
            this.tslOverlays.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslOverlays.ForeColor = System.Drawing.Color.Blue;
            this.tslOverlays.Name = "tslOverlays";
            resources.ApplyResources(this.tslOverlays, "tslOverlays");
            this.tslOverlays.Click += new System.EventHandler(this.tslOverlays_Click);
            // 
            // toolStripSeparator38
            // 
            this.toolStripSeparator38.Name = "toolStripSeparator38";
            resources.ApplyResources(this.toolStripSeparator38, "toolStripSeparator38");
            // 
            // tsbViewingHistory
            // 
            this.tsbViewingHistory.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbViewingHistory.Image = ((System.Drawing.Image)(icons.clock_play));
            resources.ApplyResources(this.tsbViewingHistory, "tsbViewingHistory");
            this.tsbViewingHistory.Name = "tsbViewingHistory";
            this.tsbViewingHistory.Click += new System.EventHandler(this.tsbViewingHistory_Click);
            // 
            // tsbIMDBTop250
            // 
            this.tsbIMDBTop250.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbIMDBTop250, "tsbIMDBTop250");
            this.tsbIMDBTop250.Image = ((System.Drawing.Image)(icons.imdb250_sm));
            this.tsbIMDBTop250.Name = "tsbIMDBTop250";
            this.tsbIMDBTop250.Click += new System.EventHandler(this.tsbIMDBTop250_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(icons.two_disc));
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // lbMessages
            // 
            resources.ApplyResources(this.lbMessages, "lbMessages");
            this.lbMessages.Name = "lbMessages";
            // 
            // cmMovieFile
            // 
            this.cmMovieFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiMoviePlay,
            this.toolStripSeparator13,
            this.cmiMovieToNewTv,
            this.tsMovieToExistTv,
            this.cmiMoveToNewMovieEntry,
            this.toolStripSeparator25,
            this.cmiResetMovieVideoPlayCount,
            this.cmiMovieVideoWatched,
            this.toolStripSeparator9,
            this.cmiChangeVideoFile,
            this.miMoveMovieFileUp,
            this.miMoveMovieFileDown,
            this.toolStripSeparator7,
            this.cmiDeleteMovieFileEntry,
            this.miMovieFileOpenContainingFolder});
            this.cmMovieFile.Name = "cmMovieFile";
            resources.ApplyResources(this.cmMovieFile, "cmMovieFile");
            // 
            // cmiMoviePlay
            // 
            resources.ApplyResources(this.cmiMoviePlay, "cmiMoviePlay");
            this.cmiMoviePlay.Name = "cmiMoviePlay";
            this.cmiMoviePlay.Click += new System.EventHandler(this.cmiMoviePlay_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // cmiMovieToNewTv
            // 
            this.cmiMovieToNewTv.Name = "cmiMovieToNewTv";
            resources.ApplyResources(this.cmiMovieToNewTv, "cmiMovieToNewTv");
            this.cmiMovieToNewTv.Click += new System.EventHandler(this.cmiMovieToNewTv_Click);
            // 
            // tsMovieToExistTv
            // 
            this.tsMovieToExistTv.Name = "tsMovieToExistTv";
            resources.ApplyResources(this.tsMovieToExistTv, "tsMovieToExistTv");
            this.tsMovieToExistTv.Click += new System.EventHandler(this.tsMovieToExistTv_Click);
            // 
            // cmiMoveToNewMovieEntry
            // 
            resources.ApplyResources(this.cmiMoveToNewMovieEntry, "cmiMoveToNewMovieEntry");
            this.cmiMoveToNewMovieEntry.Name = "cmiMoveToNewMovieEntry";
            this.cmiMoveToNewMovieEntry.Click += new System.EventHandler(this.cmiMoveToNewMovieEntry_Click);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            resources.ApplyResources(this.toolStripSeparator25, "toolStripSeparator25");
            // 
            // cmiResetMovieVideoPlayCount
            // 
            this.cmiResetMovieVideoPlayCount.Name = "cmiResetMovieVideoPlayCount";
            resources.ApplyResources(this.cmiResetMovieVideoPlayCount, "cmiResetMovieVideoPlayCount");
            this.cmiResetMovieVideoPlayCount.Click += new System.EventHandler(this.cmiResetMovieVideoPlayCount_Click);
            // 
            // cmiMovieVideoWatched
            // 
            this.cmiMovieVideoWatched.Name = "cmiMovieVideoWatched";
            resources.ApplyResources(this.cmiMovieVideoWatched, "cmiMovieVideoWatched");
            this.cmiMovieVideoWatched.Click += new System.EventHandler(this.cmiMovieVideoWatched_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // cmiChangeVideoFile
            // 
            this.cmiChangeVideoFile.Name = "cmiChangeVideoFile";
            resources.ApplyResources(this.cmiChangeVideoFile, "cmiChangeVideoFile");
            this.cmiChangeVideoFile.Click += new System.EventHandler(this.cmiChangeVideoFile_Click);
            // 
            // miMoveMovieFileUp
            // 
            this.miMoveMovieFileUp.Image = ((System.Drawing.Image)(icons.arrow_up));
            this.miMoveMovieFileUp.Name = "miMoveMovieFileUp";
            resources.ApplyResources(this.miMoveMovieFileUp, "miMoveMovieFileUp");
            this.miMoveMovieFileUp.Click += new System.EventHandler(this.miMoveMovieFileUp_Click);
            // 
            // miMoveMovieFileDown
            // 
            this.miMoveMovieFileDown.Image = ((System.Drawing.Image)(icons.arrow_down));
            this.miMoveMovieFileDown.Name = "miMoveMovieFileDown";
            resources.ApplyResources(this.miMoveMovieFileDown, "miMoveMovieFileDown");
            this.miMoveMovieFileDown.Click += new System.EventHandler(this.miMoveMovieFileDown_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // cmiDeleteMovieFileEntry
            // 
            resources.ApplyResources(this.cmiDeleteMovieFileEntry, "cmiDeleteMovieFileEntry");
            this.cmiDeleteMovieFileEntry.Name = "cmiDeleteMovieFileEntry";
            this.cmiDeleteMovieFileEntry.Click += new System.EventHandler(this.cmiDeleteMovieFileEntry_Click);
            // 
            // miMovieFileOpenContainingFolder
            // 
            this.miMovieFileOpenContainingFolder.Name = "miMovieFileOpenContainingFolder";
            resources.ApplyResources(this.miMovieFileOpenContainingFolder, "miMovieFileOpenContainingFolder");
            this.miMovieFileOpenContainingFolder.Click += new System.EventHandler(this.miMovieFileOpenContainingFolder_Click);
            // 
            // cmTVEpisode
            // 
            this.cmTVEpisode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiPlayTVFile,
            this.cmiResetTVPlayCount,
            this.cmiTVWatched,
            this.toolStripSeparator14,
            this.cmiEpisodeTVDB,
            this.cmiTVDBUpdateEpisodeDVD,
            this.cmiTVtoMovie,
            this.cmiMoveToComleteyNewSeries,
            this.cmiMoveEpisodeToANewSeason,
            this.toolStripSeparator8,
            this.changeVideoFileToolStripMenuItem,
            this.toolStripSeparator26,
            this.cmiDeleteEpisode,
            this.miEpisodeOpenContainingFolder,
            this.cmiEpisodeExportNFO});
            this.cmTVEpisode.Name = "cmTVEpisode";
            resources.ApplyResources(this.cmTVEpisode, "cmTVEpisode");
            // 
            // cmiPlayTVFile
            // 
            resources.ApplyResources(this.cmiPlayTVFile, "cmiPlayTVFile");
            this.cmiPlayTVFile.Name = "cmiPlayTVFile";
            this.cmiPlayTVFile.Click += new System.EventHandler(this.cmiPlayTVFile_Click);
            // 
            // cmiResetTVPlayCount
            // 
            this.cmiResetTVPlayCount.Name = "cmiResetTVPlayCount";
            resources.ApplyResources(this.cmiResetTVPlayCount, "cmiResetTVPlayCount");
            this.cmiResetTVPlayCount.Click += new System.EventHandler(this.cmiResetTVPlayCount_Click);
            // 
            // cmiTVWatched
            // 
            this.cmiTVWatched.Name = "cmiTVWatched";
            resources.ApplyResources(this.cmiTVWatched, "cmiTVWatched");
            this.cmiTVWatched.Click += new System.EventHandler(this.cmiTVWatched_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            // 
            // cmiEpisodeTVDB
            // 
            resources.ApplyResources(this.cmiEpisodeTVDB, "cmiEpisodeTVDB");
            this.cmiEpisodeTVDB.Name = "cmiEpisodeTVDB";
            this.cmiEpisodeTVDB.Click += new System.EventHandler(this.cmiEpisodeTVDB_Click);
            // 
            // cmiTVDBUpdateEpisodeDVD
            // 
            this.cmiTVDBUpdateEpisodeDVD.Image = ((System.Drawing.Image)(icons.tvdb_alt));
            this.cmiTVDBUpdateEpisodeDVD.Name = "cmiTVDBUpdateEpisodeDVD";
            resources.ApplyResources(this.cmiTVDBUpdateEpisodeDVD, "cmiTVDBUpdateEpisodeDVD");
            this.cmiTVDBUpdateEpisodeDVD.Click += new System.EventHandler(this.cmiTVDBUpdateEpisodeDVD_Click);
            // 
            // cmiTVtoMovie
            // 
            resources.ApplyResources(this.cmiTVtoMovie, "cmiTVtoMovie");
            this.cmiTVtoMovie.Name = "cmiTVtoMovie";
            this.cmiTVtoMovie.Click += new System.EventHandler(this.cmiTVtoMovie_Click);
            // 
            // cmiMoveToComleteyNewSeries
            // 
            this.cmiMoveToComleteyNewSeries.Name = "cmiMoveToComleteyNewSeries";
            resources.ApplyResources(this.cmiMoveToComleteyNewSeries, "cmiMoveToComleteyNewSeries");
            this.cmiMoveToComleteyNewSeries.Click += new System.EventHandler(this.cmiMoveToComleteyNewSeries_Click);
            // 
            // cmiMoveEpisodeToANewSeason
            // 
            this.cmiMoveEpisodeToANewSeason.Name = "cmiMoveEpisodeToANewSeason";
            resources.ApplyResources(this.cmiMoveEpisodeToANewSeason, "cmiMoveEpisodeToANewSeason");
            this.cmiMoveEpisodeToANewSeason.Click += new System.EventHandler(this.cmiMoveEpisodeToANewSeason_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // changeVideoFileToolStripMenuItem
            // 
            this.changeVideoFileToolStripMenuItem.Name = "changeVideoFileToolStripMenuItem";
            resources.ApplyResources(this.changeVideoFileToolStripMenuItem, "changeVideoFileToolStripMenuItem");
            this.changeVideoFileToolStripMenuItem.Click += new System.EventHandler(this.changeVideoFileToolStripMenuItem_Click);
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            resources.ApplyResources(this.toolStripSeparator26, "toolStripSeparator26");
            // 
            // cmiDeleteEpisode
            // 
            resources.ApplyResources(this.cmiDeleteEpisode, "cmiDeleteEpisode");
            this.cmiDeleteEpisode.Name = "cmiDeleteEpisode";
            this.cmiDeleteEpisode.Click += new System.EventHandler(this.cmiDeleteEpisode_Click);
            // 
            // miEpisodeOpenContainingFolder
            // 
            this.miEpisodeOpenContainingFolder.Name = "miEpisodeOpenContainingFolder";
            resources.ApplyResources(this.miEpisodeOpenContainingFolder, "miEpisodeOpenContainingFolder");
            this.miEpisodeOpenContainingFolder.Click += new System.EventHandler(this.miEpisodeOpenContainingFolder_Click);
            // 
            // cmiEpisodeExportNFO
            // 
            this.cmiEpisodeExportNFO.Name = "cmiEpisodeExportNFO";
            resources.ApplyResources(this.cmiEpisodeExportNFO, "cmiEpisodeExportNFO");
            this.cmiEpisodeExportNFO.Click += new System.EventHandler(this.cmiEpisodeExportNFO_Click);
            // 
            // cmMovieEntry
            // 
            this.cmMovieEntry.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiMoveToNewTVShow,
            this.cmiAddFileToThisMovie,
            this.toolStripSeparator15,
            this.cmiResetMoviePlayCount,
            this.cmiMovieWatched,
            this.toolStripSeparator10,
            this.cmiDeleteCompleteMovie,
            this.miMovieOpenContainingFolder,
            this.cmiExportMovieNfo});
            this.cmMovieEntry.Name = "cmMovieEntry";
            resources.ApplyResources(this.cmMovieEntry, "cmMovieEntry");
            // 
            // cmiMoveToNewTVShow
            // 
            resources.ApplyResources(this.cmiMoveToNewTVShow, "cmiMoveToNewTVShow");
            this.cmiMoveToNewTVShow.Name = "cmiMoveToNewTVShow";
            this.cmiMoveToNewTVShow.Click += new System.EventHandler(this.cmiMoveToNewTVShow_Click);
            // 
            // cmiAddFileToThisMovie
            // 
            resources.ApplyResources(this.cmiAddFileToThisMovie, "cmiAddFileToThisMovie");
            this.cmiAddFileToThisMovie.Name = "cmiAddFileToThisMovie";
            this.cmiAddFileToThisMovie.Click += new System.EventHandler(this.cmiAddFileToThisMovie_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            // 
            // cmiResetMoviePlayCount
            // 
            this.cmiResetMoviePlayCount.Name = "cmiResetMoviePlayCount";
            resources.ApplyResources(this.cmiResetMoviePlayCount, "cmiResetMoviePlayCount");
            this.cmiResetMoviePlayCount.Click += new System.EventHandler(this.cmiResetMoviePlayCount_Click);
            // 
            // cmiMovieWatched
            // 
            this.cmiMovieWatched.Name = "cmiMovieWatched";
            resources.ApplyResources(this.cmiMovieWatched, "cmiMovieWatched");
            this.cmiMovieWatched.Click += new System.EventHandler(this.cmiMovieWatched_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // cmiDeleteCompleteMovie
            // 
            resources.ApplyResources(this.cmiDeleteCompleteMovie, "cmiDeleteCompleteMovie");
            this.cmiDeleteCompleteMovie.Name = "cmiDeleteCompleteMovie";
            this.cmiDeleteCompleteMovie.Click += new System.EventHandler(this.cmiDeleteCompleteMovie_Click);
            // 
            // miMovieOpenContainingFolder
            // 
            this.miMovieOpenContainingFolder.Name = "miMovieOpenContainingFolder";
            resources.ApplyResources(this.miMovieOpenContainingFolder, "miMovieOpenContainingFolder");
            this.miMovieOpenContainingFolder.Click += new System.EventHandler(this.miMovieOpenContainingFolder_Click);
            // 
            // cmiExportMovieNfo
            // 
            this.cmiExportMovieNfo.Name = "cmiExportMovieNfo";
            resources.ApplyResources(this.cmiExportMovieNfo, "cmiExportMovieNfo");
            this.cmiExportMovieNfo.Click += new System.EventHandler(this.cmiExportMovieNfo_Click);
            // 
            // cmTVSeason
            // 
            this.cmTVSeason.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiChangeSeasonNumber,
            this.cmiSeasonTVDB,
            this.cmiTVDBUpdateSeasonDVD,
            this.cmiMarkSeasonAsWatched,
            this.cmResetSeasonPlayCount,
            this.cmiAddEpisodesSeason,
            this.cmiMoveSeasonToNewSeries,
            this.toolStripSeparator11,
            this.cmiDeleteSeason,
            this.miSeasonOpenContainingFolder,
            this.cmiSeasonExportNFO});
            this.cmTVSeason.Name = "cmTVSeason";
            resources.ApplyResources(this.cmTVSeason, "cmTVSeason");
            // 
            // cmiChangeSeasonNumber
            // 
            this.cmiChangeSeasonNumber.Name = "cmiChangeSeasonNumber";
            resources.ApplyResources(this.cmiChangeSeasonNumber, "cmiChangeSeasonNumber");
            this.cmiChangeSeasonNumber.Click += new System.EventHandler(this.cmiChangeSeasonNumber_Click);
            // 
            // cmiSeasonTVDB
            // 
            resources.ApplyResources(this.cmiSeasonTVDB, "cmiSeasonTVDB");
            this.cmiSeasonTVDB.Name = "cmiSeasonTVDB";
            this.cmiSeasonTVDB.Click += new System.EventHandler(this.cmiSeasonTVDB_Click);
            // 
            // cmiTVDBUpdateSeasonDVD
            // 
            this.cmiTVDBUpdateSeasonDVD.Image = ((System.Drawing.Image)(icons.tvdb_alt));
            this.cmiTVDBUpdateSeasonDVD.Name = "cmiTVDBUpdateSeasonDVD";
            resources.ApplyResources(this.cmiTVDBUpdateSeasonDVD, "cmiTVDBUpdateSeasonDVD");
            this.cmiTVDBUpdateSeasonDVD.Click += new System.EventHandler(this.cmiTVDBUpdateSeasonDVD_Click);
            // 
            // cmiMarkSeasonAsWatched
            // 
            this.cmiMarkSeasonAsWatched.Name = "cmiMarkSeasonAsWatched";
            resources.ApplyResources(this.cmiMarkSeasonAsWatched, "cmiMarkSeasonAsWatched");
            this.cmiMarkSeasonAsWatched.Click += new System.EventHandler(this.cmiMarkSeasonAsWatched_Click);
            // 
            // cmResetSeasonPlayCount
            // 
            this.cmResetSeasonPlayCount.Name = "cmResetSeasonPlayCount";
            resources.ApplyResources(this.cmResetSeasonPlayCount, "cmResetSeasonPlayCount");
            this.cmResetSeasonPlayCount.Click += new System.EventHandler(this.cmResetSeasonPlayCount_Click);
            // 
            // cmiAddEpisodesSeason
            // 
            resources.ApplyResources(this.cmiAddEpisodesSeason, "cmiAddEpisodesSeason");
            this.cmiAddEpisodesSeason.Name = "cmiAddEpisodesSeason";
            this.cmiAddEpisodesSeason.Click += new System.EventHandler(this.cmiAddEpisodesSeason_Click);
            // 
            // cmiMoveSeasonToNewSeries
            // 
            this.cmiMoveSeasonToNewSeries.Name = "cmiMoveSeasonToNewSeries";
            resources.ApplyResources(this.cmiMoveSeasonToNewSeries, "cmiMoveSeasonToNewSeries");
            this.cmiMoveSeasonToNewSeries.Click += new System.EventHandler(this.cmiMoveSeasonToNewSeries_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // cmiDeleteSeason
            // 
            resources.ApplyResources(this.cmiDeleteSeason, "cmiDeleteSeason");
            this.cmiDeleteSeason.Name = "cmiDeleteSeason";
            this.cmiDeleteSeason.Click += new System.EventHandler(this.cmiDeleteSeason_Click);
            // 
            // miSeasonOpenContainingFolder
            // 
            this.miSeasonOpenContainingFolder.Name = "miSeasonOpenContainingFolder";
            resources.ApplyResources(this.miSeasonOpenContainingFolder, "miSeasonOpenContainingFolder");
            this.miSeasonOpenContainingFolder.Click += new System.EventHandler(this.miSeasonOpenContainingFolder_Click);
            // 
            // cmiSeasonExportNFO
            // 
            this.cmiSeasonExportNFO.Name = "cmiSeasonExportNFO";
            resources.ApplyResources(this.cmiSeasonExportNFO, "cmiSeasonExportNFO");
            this.cmiSeasonExportNFO.Click += new System.EventHandler(this.cmiSeasonExportNFO_Click);
            // 
            // cmiTVSeries
            // 
            this.cmiTVSeries.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiSeriesTVDB,
            this.cmiTVDBUpdateSeriesDVD,
            this.cmiAddEpisodesSeries,
            this.cmiMarkSeriesAsWatched,
            this.cmResetSeriesPlayCount,
            this.toolStripSeparator12,
            this.cmiDeleteTVSeries,
            this.miSeriesOpenContainingFolder,
            this.cmiSeriesExportNFO});
            this.cmiTVSeries.Name = "cmsTVSeries";
            resources.ApplyResources(this.cmiTVSeries, "cmiTVSeries");
            // 
            // cmiSeriesTVDB
            // 
            resources.ApplyResources(this.cmiSeriesTVDB, "cmiSeriesTVDB");
            this.cmiSeriesTVDB.Name = "cmiSeriesTVDB";
            this.cmiSeriesTVDB.Click += new System.EventHandler(this.cmiSeriesTVDB_Click);
            // 
            // cmiTVDBUpdateSeriesDVD
            // 
            this.cmiTVDBUpdateSeriesDVD.Image = ((System.Drawing.Image)(icons.tvdb_alt));
            this.cmiTVDBUpdateSeriesDVD.Name = "cmiTVDBUpdateSeriesDVD";
            resources.ApplyResources(this.cmiTVDBUpdateSeriesDVD, "cmiTVDBUpdateSeriesDVD");
            this.cmiTVDBUpdateSeriesDVD.Click += new System.EventHandler(this.cmiTVDBUpdateSeriesDVD_Click);
            // 
            // cmiAddEpisodesSeries
            // 
            resources.ApplyResources(this.cmiAddEpisodesSeries, "cmiAddEpisodesSeries");
            this.cmiAddEpisodesSeries.Name = "cmiAddEpisodesSeries";
            this.cmiAddEpisodesSeries.Click += new System.EventHandler(this.cmiAddEpisodesSeries_Click);
            // 
            // cmiMarkSeriesAsWatched
            // 
            this.cmiMarkSeriesAsWatched.Name = "cmiMarkSeriesAsWatched";
            resources.ApplyResources(this.cmiMarkSeriesAsWatched, "cmiMarkSeriesAsWatched");
            this.cmiMarkSeriesAsWatched.Click += new System.EventHandler(this.cmiMarkSeriesAsWatched_Click);
            // 
            // cmResetSeriesPlayCount
            // 
            this.cmResetSeriesPlayCount.Name = "cmResetSeriesPlayCount";
            resources.ApplyResources(this.cmResetSeriesPlayCount, "cmResetSeriesPlayCount");
            this.cmResetSeriesPlayCount.Click += new System.EventHandler(this.cmResetSeriesPlayCount_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // cmiDeleteTVSeries
            // 
            resources.ApplyResources(this.cmiDeleteTVSeries, "cmiDeleteTVSeries");
            this.cmiDeleteTVSeries.Name = "cmiDeleteTVSeries";
            this.cmiDeleteTVSeries.Click += new System.EventHandler(this.cmiDeleteTVSeries_Click);
            // 
            // miSeriesOpenContainingFolder
            // 
            this.miSeriesOpenContainingFolder.Name = "miSeriesOpenContainingFolder";
            resources.ApplyResources(this.miSeriesOpenContainingFolder, "miSeriesOpenContainingFolder");
            this.miSeriesOpenContainingFolder.Click += new System.EventHandler(this.miSeriesOpenContainingFolder_Click);
            // 
            // cmiSeriesExportNFO
            // 
            this.cmiSeriesExportNFO.Name = "cmiSeriesExportNFO";
            resources.ApplyResources(this.cmiSeriesExportNFO, "cmiSeriesExportNFO");
            this.cmiSeriesExportNFO.Click += new System.EventHandler(this.cmiSeriesExportNFO_Click);
            // 
            // cmAlbum
            // 
            this.cmAlbum.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiAddTrack,
            this.cmiMarkAllTracksPlayed,
            this.cmiResetPlayCountToZero,
            this.toolStripSeparator16,
            this.cmiBrowseAlbumImages,
            this.cmiGroupStrayTracks,
            this.toolStripSeparator28,
            this.cmiDeleteAlbum,
            this.miAlbumOpenContainingFolder,
            this.cmiEditAlbumTags,
            this.cmiUpdateTrackCount});
            this.cmAlbum.Name = "cmAlbum";
            resources.ApplyResources(this.cmAlbum, "cmAlbum");
            // 
            // cmiAddTrack
            // 
            resources.ApplyResources(this.cmiAddTrack, "cmiAddTrack");
            this.cmiAddTrack.Name = "cmiAddTrack";
            this.cmiAddTrack.Click += new System.EventHandler(this.cmiAddTrack_Click);
            // 
            // cmiMarkAllTracksPlayed
            // 
            this.cmiMarkAllTracksPlayed.Name = "cmiMarkAllTracksPlayed";
            resources.ApplyResources(this.cmiMarkAllTracksPlayed, "cmiMarkAllTracksPlayed");
            this.cmiMarkAllTracksPlayed.Click += new System.EventHandler(this.cmiMarkAllTracksPlayed_Click);
            // 
            // cmiResetPlayCountToZero
            // 
            this.cmiResetPlayCountToZero.Name = "cmiResetPlayCountToZero";
            resources.ApplyResources(this.cmiResetPlayCountToZero, "cmiResetPlayCountToZero");
            this.cmiResetPlayCountToZero.Click += new System.EventHandler(this.cmiResetPlayCountToZero_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
            // 
            // cmiBrowseAlbumImages
            // 
            this.cmiBrowseAlbumImages.Name = "cmiBrowseAlbumImages";
            resources.ApplyResources(this.cmiBrowseAlbumImages, "cmiBrowseAlbumImages");
            this.cmiBrowseAlbumImages.Click += new System.EventHandler(this.cmiBrowseAlbumImages_Click);
            // 
            // cmiGroupStrayTracks
            // 
            this.cmiGroupStrayTracks.Name = "cmiGroupStrayTracks";
            resources.ApplyResources(this.cmiGroupStrayTracks, "cmiGroupStrayTracks");
            this.cmiGroupStrayTracks.Click += new System.EventHandler(this.cmiGroupStrayTracks_Click);
            // 
            // toolStripSeparator28
            // 
            this.toolStripSeparator28.Name = "toolStripSeparator28";
            resources.ApplyResources(this.toolStripSeparator28, "toolStripSeparator28");
            // 
            // cmiDeleteAlbum
            // 
            resources.ApplyResources(this.cmiDeleteAlbum, "cmiDeleteAlbum");
            this.cmiDeleteAlbum.Name = "cmiDeleteAlbum";
            this.cmiDeleteAlbum.Click += new System.EventHandler(this.cmiDeleteAlbum_Click);
            // 
            // miAlbumOpenContainingFolder
            // 
            this.miAlbumOpenContainingFolder.Name = "miAlbumOpenContainingFolder";
            resources.ApplyResources(this.miAlbumOpenContainingFolder, "miAlbumOpenContainingFolder");
            this.miAlbumOpenContainingFolder.Click += new System.EventHandler(this.miAlbumOpenContainingFolder_Click);
            // 
            // cmiEditAlbumTags
            // 
            this.cmiEditAlbumTags.Name = "cmiEditAlbumTags";
            resources.ApplyResources(this.cmiEditAlbumTags, "cmiEditAlbumTags");
            this.cmiEditAlbumTags.Click += new System.EventHandler(this.cmiEditAlbumTags_Click);
            // 
            // cmiUpdateTrackCount
            // 
            this.cmiUpdateTrackCount.Name = "cmiUpdateTrackCount";
            resources.ApplyResources(this.cmiUpdateTrackCount, "cmiUpdateTrackCount");
            this.cmiUpdateTrackCount.Click += new System.EventHandler(this.cmiUpdateTrackCount_Click);
            // 
            // cmiTrack
            // 
            this.cmiTrack.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiMoveToNewAlbum,
            this.toolStripSeparator37,
            this.cmiMarkAsPlayed,
            this.cmiResetPlayCount,
            this.toolStripSeparator27,
            this.cmiDeleteTrack,
            this.miTrackOpenContainingFolder});
            this.cmiTrack.Name = "cmsTrack";
            resources.ApplyResources(this.cmiTrack, "cmiTrack");
            // 
            // cmiMoveToNewAlbum
            // 
            this.cmiMoveToNewAlbum.Name = "cmiMoveToNewAlbum";
            resources.ApplyResources(this.cmiMoveToNewAlbum, "cmiMoveToNewAlbum");
            this.cmiMoveToNewAlbum.Click += new System.EventHandler(this.cmiMoveToNewAlbum_Click);
            // 
            // toolStripSeparator37
            // 
            this.toolStripSeparator37.Name = "toolStripSeparator37";
            resources.ApplyResources(this.toolStripSeparator37, "toolStripSeparator37");
            // 
            // cmiMarkAsPlayed
            // 
            this.cmiMarkAsPlayed.Name = "cmiMarkAsPlayed";
            resources.ApplyResources(this.cmiMarkAsPlayed, "cmiMarkAsPlayed");
            this.cmiMarkAsPlayed.Click += new System.EventHandler(this.cmiMarkAsPlayed_Click);
            // 
            // cmiResetPlayCount
            // 
            this.cmiResetPlayCount.Name = "cmiResetPlayCount";
            resources.ApplyResources(this.cmiResetPlayCount, "cmiResetPlayCount");
            this.cmiResetPlayCount.Click += new System.EventHandler(this.cmiResetPlayCount_Click);
            // 
            // toolStripSeparator27
            // 
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            resources.ApplyResources(this.toolStripSeparator27, "toolStripSeparator27");
            // 
            // cmiDeleteTrack
            // 
            resources.ApplyResources(this.cmiDeleteTrack, "cmiDeleteTrack");
            this.cmiDeleteTrack.Name = "cmiDeleteTrack";
            this.cmiDeleteTrack.Click += new System.EventHandler(this.cmiDeleteTrack_Click);
            // 
            // miTrackOpenContainingFolder
            // 
            this.miTrackOpenContainingFolder.Name = "miTrackOpenContainingFolder";
            resources.ApplyResources(this.miTrackOpenContainingFolder, "miTrackOpenContainingFolder");
            this.miTrackOpenContainingFolder.Click += new System.EventHandler(this.miTrackOpenContainingFolder_Click);
            // 
            // cmPlaylist
            // 
            this.cmPlaylist.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiDeletePlaylist});
            this.cmPlaylist.Name = "cmPlaylist";
            resources.ApplyResources(this.cmPlaylist, "cmPlaylist");
            // 
            // cmiDeletePlaylist
            // 
            resources.ApplyResources(this.cmiDeletePlaylist, "cmiDeletePlaylist");
            this.cmiDeletePlaylist.Name = "cmiDeletePlaylist";
            this.cmiDeletePlaylist.Click += new System.EventHandler(this.cmiDeletePlaylist_Click);
            // 
            // cmPhotoAlbum
            // 
            this.cmPhotoAlbum.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiAddPhoto,
            this.cmiDeletePhotoAlbum});
            this.cmPhotoAlbum.Name = "cmPhotoAlbum";
            resources.ApplyResources(this.cmPhotoAlbum, "cmPhotoAlbum");
            // 
            // cmiAddPhoto
            // 
            resources.ApplyResources(this.cmiAddPhoto, "cmiAddPhoto");
            this.cmiAddPhoto.Name = "cmiAddPhoto";
            this.cmiAddPhoto.Click += new System.EventHandler(this.cmiAddPhoto_Click);
            // 
            // cmiDeletePhotoAlbum
            // 
            resources.ApplyResources(this.cmiDeletePhotoAlbum, "cmiDeletePhotoAlbum");
            this.cmiDeletePhotoAlbum.Name = "cmiDeletePhotoAlbum";
            this.cmiDeletePhotoAlbum.Click += new System.EventHandler(this.cmiDeletePhotoAlbum_Click);
            // 
            // cmPhoto
            // 
            this.cmPhoto.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiDeletePhoto});
            this.cmPhoto.Name = "cmPhoto";
            resources.ApplyResources(this.cmPhoto, "cmPhoto");
            // 
            // cmiDeletePhoto
            // 
            resources.ApplyResources(this.cmiDeletePhoto, "cmiDeletePhoto");
            this.cmiDeletePhoto.Name = "cmiDeletePhoto";
            this.cmiDeletePhoto.Click += new System.EventHandler(this.cmiDeletePhoto_Click);
            // 
            // cboSortOrder
            // 
            this.cboSortOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSortOrder.FormattingEnabled = true;
            this.cboSortOrder.Items.AddRange(new object[] {
            resources.GetString("cboSortOrder.Items"),
            resources.GetString("cboSortOrder.Items1"),
            resources.GetString("cboSortOrder.Items2")});
            resources.ApplyResources(this.cboSortOrder, "cboSortOrder");
            this.cboSortOrder.Name = "cboSortOrder";
            this.cboSortOrder.SelectedIndexChanged += new System.EventHandler(this.cboSortOrder_SelectedIndexChanged);
            // 
            // timRemoteUpdateTimer
            // 
            this.timRemoteUpdateTimer.Tick += new System.EventHandler(this.timRemoteUpdateTimer_Tick);
            // 
            // notifyIconNMJT2
            // 
            resources.ApplyResources(this.notifyIconNMJT2, "notifyIconNMJT2");
            this.notifyIconNMJT2.Tag = "Double Click to Restore ";
            this.notifyIconNMJT2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIconNMJT2_MouseDoubleClick);
            // 
            // cultureManager1
            // 
            this.cultureManager1.ManagedControl = this;
            // 
            // btDonate
            // 
            resources.ApplyResources(this.btDonate, "btDonate");
            this.btDonate.Name = "btDonate";
            this.toolTip1.SetToolTip(this.btDonate, resources.GetString("btDonate.ToolTip"));
            this.btDonate.UseVisualStyleBackColor = true;
            this.btDonate.Click += new System.EventHandler(this.btDonate_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbPLDebug);
            this.Controls.Add(this.btTest);
            this.Controls.Add(this.cboSortOrder);
            this.Controls.Add(this.btDonate);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tbDBPath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.lbMessages);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMainUI";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.tabPicRemote.ResumeLayout(false);
            this.Images.ResumeLayout(false);
            this.gbVideoImages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbPoster)).EndInit();
            this.cmImages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbWallpaper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbThumbnail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPhoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAlbumThumbnail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAlbumPoster)).EndInit();
            this.Remote.ResumeLayout(false);
            this.panRemote.ResumeLayout(false);
            this.gbPlaybackStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbPlaybackThumb)).EndInit();
            this.gbRemote.ResumeLayout(false);
            this.groupBox19.ResumeLayout(false);
            this.groupBox19.PerformLayout();
            this.Options.ResumeLayout(false);
            this.gbControlPad.ResumeLayout(false);
            this.gbSubtitleTracks.ResumeLayout(false);
            this.gbSubtitleTracks.PerformLayout();
            this.gbAudioTracks.ResumeLayout(false);
            this.gbAudioTracks.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tpMovies.ResumeLayout(false);
            this.panelVideoDetails.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudVideoMins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVideoSecs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVideoHours)).EndInit();
            this.gbMovieSubs.ResumeLayout(false);
            this.panelVideoTitle.ResumeLayout(false);
            this.gbMovieDetails.ResumeLayout(false);
            this.gbMovieDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMovieMins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMovieSecs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMovieHours)).EndInit();
            this.gbGenre.ResumeLayout(false);
            this.gbKeywords.ResumeLayout(false);
            this.gbMovieCast.ResumeLayout(false);
            this.gbSynopsis.ResumeLayout(false);
            this.gbSynopsis.PerformLayout();
            this.gbNMJParameters.ResumeLayout(false);
            this.gbNMJParameters.PerformLayout();
            this.tpTV.ResumeLayout(false);
            this.panelSeries.ResumeLayout(false);
            this.gbTVKeywords.ResumeLayout(false);
            this.gbTVGenres.ResumeLayout(false);
            this.gbTVShowCast.ResumeLayout(false);
            this.gbTVShowSynopsis.ResumeLayout(false);
            this.gbTVShowSynopsis.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSeasonNo)).EndInit();
            this.panelEpInfo.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEpMins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEpSecs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEpHours)).EndInit();
            this.gbTVSubs.ResumeLayout(false);
            this.gbEpisodeGenres.ResumeLayout(false);
            this.gbEpisodeKeywords.ResumeLayout(false);
            this.gbEpisodeCast.ResumeLayout(false);
            this.gbEpisodeSynopsis.ResumeLayout(false);
            this.gbEpisodeSynopsis.PerformLayout();
            this.tpMusic.ResumeLayout(false);
            this.gbAlbumDetails.ResumeLayout(false);
            this.gbAlbumDetails.PerformLayout();
            this.gbAlbumGenre.ResumeLayout(false);
            this.gbTrackDetails.ResumeLayout(false);
            this.gbTrackDetails.PerformLayout();
            this.gbTrackGenre.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.tpPlaylists.ResumeLayout(false);
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgPlaylist)).EndInit();
            this.tpPhoto.ResumeLayout(false);
            this.gbEffects.ResumeLayout(false);
            this.gbSepia.ResumeLayout(false);
            this.gbSepia.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkSepiaIntensity)).EndInit();
            this.gbPhotoAlbum.ResumeLayout(false);
            this.gbPhotoAlbum.PerformLayout();
            this.gbPhotoDetails.ResumeLayout(false);
            this.gbPhotoDetails.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.cmMovieFile.ResumeLayout(false);
            this.cmTVEpisode.ResumeLayout(false);
            this.cmMovieEntry.ResumeLayout(false);
            this.cmTVSeason.ResumeLayout(false);
            this.cmiTVSeries.ResumeLayout(false);
            this.cmAlbum.ResumeLayout(false);
            this.cmiTrack.ResumeLayout(false);
            this.cmPlaylist.ResumeLayout(false);
            this.cmPhotoAlbum.ResumeLayout(false);
            this.cmPhoto.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
