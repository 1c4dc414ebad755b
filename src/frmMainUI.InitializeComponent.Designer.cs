using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Compression;
using System.Resources;
using System.Text;
using System.Timers;
using System.Windows.Forms;


namespace NMJToolbox2
{
  public partial class frmMainUI : Form
  {

    #region Designer Code for the main UI

    // This code is needed as the main UI is just too big

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainUI));
      this.splitContainer1 = new SplitContainer();
      this.tabPicRemote = new TabControl();
      this.Images = new TabPage();
      this.gbVideoImages = new GroupBox();
      this.btSelectImages = new Button();
      this.pbPoster = new PictureBox();
      this.cmImages = new ContextMenuStrip(this.components);
      this.cmiBrowseForNewImage = new ToolStripMenuItem();
      this.addAudioOverlayToolStripMenuItem = new ToolStripMenuItem();
      this.cmiOverlayDTSHD = new ToolStripMenuItem();
      this.cmiOverlayDTSX = new ToolStripMenuItem();
      this.cmiOverlayDTS = new ToolStripMenuItem();
      this.cmiOverlayTrueHD = new ToolStripMenuItem();
      this.cmiOverlayAtmos = new ToolStripMenuItem();
      this.cmiOverlayDDPlus = new ToolStripMenuItem();
      this.cmiOverlayDolbyDigital = new ToolStripMenuItem();
      this.cmiOverlayPCM = new ToolStripMenuItem();
      this.cmiOverlayFLAC = new ToolStripMenuItem();
      this.cmiOverlayMP3 = new ToolStripMenuItem();
      this.cmiOverlayAAC = new ToolStripMenuItem();
      this.cmiOverlayOGG = new ToolStripMenuItem();
      this.cmAddRatingOverlay = new ToolStripMenuItem();
      this.cmiRemoveImageReference = new ToolStripMenuItem();
      this.cmiAddResolutionOverlay = new ToolStripMenuItem();
      this.pbWallpaper = new PictureBox();
      this.pbThumbnail = new PictureBox();
      this.pbPhoto = new PictureBox();
      this.pbAlbumThumbnail = new PictureBox();
      this.pbAlbumPoster = new PictureBox();
      this.Remote = new TabPage();
      this.panRemote = new Panel();
      this.gbPlaybackStatus = new GroupBox();
      this.rtbPlaybackStatus = new RichTextBox();
      this.btRefreshRemInfo = new Button();
      this.pbPlaybackThumb = new PictureBox();
      this.gbRemote = new GroupBox();
      this.btRemoteStandby = new Button();
      this.btRemPause = new Button();
      this.btRemotePlayPlus = new Button();
      this.btRemInfo = new Button();
      this.btRemMute = new Button();
      this.btRemRew = new Button();
      this.btRemFF = new Button();
      this.btRemSkipBack = new Button();
      this.btRemSkipFwd = new Button();
      this.btRemEnter = new Button();
      this.btRemStop = new Button();
      this.btRemPlay = new Button();
      this.groupBox19 = new GroupBox();
      this.btRefreshRemoteCombos = new Button();
      this.label89 = new Label();
      this.label88 = new Label();
      this.cboDBShare = new ComboBox();
      this.cboPCH = new ComboBox();
      this.Options = new TabPage();
      this.gbControlPad = new GroupBox();
      this.btHome = new Button();
      this.btTitle = new Button();
      this.btReturn = new Button();
      this.btRemLeft = new Button();
      this.btRemDown = new Button();
      this.btRemRight = new Button();
      this.bt4 = new Button();
      this.bt7 = new Button();
      this.bt8 = new Button();
      this.bt0 = new Button();
      this.btRemUp = new Button();
      this.btRemoteEnter = new Button();
      this.bt9 = new Button();
      this.bt6 = new Button();
      this.bt5 = new Button();
      this.bt3 = new Button();
      this.bt2 = new Button();
      this.bt1 = new Button();
      this.gbSubtitleTracks = new GroupBox();
      this.label91 = new Label();
      this.cboSubtitles = new ComboBox();
      this.gbAudioTracks = new GroupBox();
      this.label90 = new Label();
      this.cboAudio = new ComboBox();
      this.cboGenreFilter = new ComboBox();
      this.chkHideWatched = new CheckBox();
      this.treeView1 = new TreeView();
      this.menuStrip1 = new MenuStrip();
      this.fileToolStripMenuItem = new ToolStripMenuItem();
      this.openToolStripMenuItem = new ToolStripMenuItem();
      this.miSave = new ToolStripMenuItem();
      this.miRecentFiles = new ToolStripMenuItem();
      this.toolStripSeparator31 = new ToolStripSeparator();
      this.miExit = new ToolStripMenuItem();
      this.settingsToolStripMenuItem = new ToolStripMenuItem();
      this.pathsToolStripMenuItem = new ToolStripMenuItem();
      this.systemToolStripMenuItem = new ToolStripMenuItem();
      this.tsmCheckForUpdatesAtStartup = new ToolStripMenuItem();
      this.miCompressDatabaseOnExit = new ToolStripMenuItem();
      this.toolStripSeparator29 = new ToolStripSeparator();
      this.autoSaveToolStripMenuItem = new ToolStripMenuItem();
      this.mRUListItemsToolStripMenuItem = new ToolStripMenuItem();
      this.miMaxMRUItems = new ToolStripComboBox();
      this.miAutoOpenLastDB = new ToolStripMenuItem();
      this.miMinimizeOnCommandlineScan = new ToolStripMenuItem();
      this.iMDBTop250ParametersToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripSeparator32 = new ToolStripSeparator();
      this.miCreateNMJT2Indices = new ToolStripMenuItem();
      this.miRemoveNMJT2Indices = new ToolStripMenuItem();
      this.toolStripSeparator35 = new ToolStripSeparator();
      this.miDeleteMediaFiles = new ToolStripMenuItem();
      this.audioTagApplicationToolStripMenuItem = new ToolStripMenuItem();
      this.mitbTagApplication = new ToolStripTextBox();
      this.webQueryTimeoutSecondsToolStripMenuItem = new ToolStripMenuItem();
      this.miWebTimeout = new ToolStripTextBox();
      this.toolStripSeparator36 = new ToolStripSeparator();
      this.miDebug = new ToolStripMenuItem();
      this.languageToolStripMenuItem = new ToolStripMenuItem();
      this.micboLanguage = new ToolStripComboBox();
      this.toolStripSeparator30 = new ToolStripSeparator();
      this.miOverlays = new ToolStripMenuItem();
      this.miIgnoreWords = new ToolStripMenuItem();
      this.miCustomArticles = new ToolStripMenuItem();
      this.toolStripMenuItem1 = new ToolStripMenuItem();
      this.tsmSeasonWording = new ToolStripTextBox();
      this.maximumCastEntriesToolStripMenuItem = new ToolStripMenuItem();
      this.miMaxCast = new ToolStripTextBox();
      this.preferencesToolStripMenuItem1 = new ToolStripMenuItem();
      this.tsmUseIMDBRating = new ToolStripMenuItem();
      this.tsmRoundUpIMDB = new ToolStripMenuItem();
      this.tsmDontProcessArticle = new ToolStripMenuItem();
      this.mi720PWallpapers = new ToolStripMenuItem();
      this.tsmAllowPrompts = new ToolStripMenuItem();
      this.miDefaultToEnglish = new ToolStripMenuItem();
      this.chkDoNotImportnfo = new ToolStripMenuItem();
      this.miSkipTrailers = new ToolStripMenuItem();
      this.miKeepAspect = new ToolStripMenuItem();
      this.miMakeTitlesAllCapitals = new ToolStripMenuItem();
      this.miPrefixTrackNumber = new ToolStripMenuItem();
      this.preferencesToolStripMenuItem = new ToolStripMenuItem();
      this.blahToolStripMenuItem = new ToolStripMenuItem();
      this.chkRecentByTime = new ToolStripMenuItem();
      this.moActions = new ToolStripMenuItem();
      this.miNewEntry = new ToolStripMenuItem();
      this.miAddEntry = new ToolStripMenuItem();
      this.miDeleteEntry = new ToolStripMenuItem();
      this.toolStripSeparator21 = new ToolStripSeparator();
      this.miMediaInfoUpdate = new ToolStripMenuItem();
      this.toolStripSeparator22 = new ToolStripSeparator();
      this.miPlay = new ToolStripMenuItem();
      this.miMarkAsWatched = new ToolStripMenuItem();
      this.miResetPlayCount = new ToolStripMenuItem();
      this.miEditItemGenre = new ToolStripMenuItem();
      this.toolStripSeparator23 = new ToolStripSeparator();
      this.miRefreshTree = new ToolStripMenuItem();
      this.miExpandTree = new ToolStripMenuItem();
      this.miCollapseTree = new ToolStripMenuItem();
      this.toolStripSeparator24 = new ToolStripSeparator();
      this.miBulkGenreEdit = new ToolStripMenuItem();
      this.miMarkAllWatched = new ToolStripMenuItem();
      this.miUnmarkAllWatched = new ToolStripMenuItem();
      this.miExecuteSQL = new ToolStripMenuItem();
      this.miScanSpecificFolder = new ToolStripMenuItem();
      this.miMassAddOverlays = new ToolStripMenuItem();
      this.moviesToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripSeparator19 = new ToolStripSeparator();
      this.miMoveToNewTVShow = new ToolStripMenuItem();
      this.miMoveToNewMovieEntry = new ToolStripMenuItem();
      this.toolStripSeparator20 = new ToolStripSeparator();
      this.miUpdateInfoFromTheMovieDB = new ToolStripMenuItem();
      this.tVShowsToolStripMenuItem = new ToolStripMenuItem();
      this.miChangeSeasonNumber = new ToolStripMenuItem();
      this.miMoveToMovies = new ToolStripMenuItem();
      this.miUpdateInfoFromTheTVDB = new ToolStripMenuItem();
      this.tsbMoveToNewSeries = new ToolStripMenuItem();
      this.miReportOnAllMissingEpisodes = new ToolStripMenuItem();
      this.musicToolStripMenuItem = new ToolStripMenuItem();
      this.miBrowseAlbumImages = new ToolStripMenuItem();
      this.miGroupStrayTracksToThisAlbum = new ToolStripMenuItem();
      this.miAddNMJBasedPlaylist = new ToolStripMenuItem();
      this.miAddM3uPlaylistFile = new ToolStripMenuItem();
      this.utilitiesToolStripMenuItem = new ToolStripMenuItem();
      this.miFixVideoCount = new ToolStripMenuItem();
      this.miFixOrphanedSeasons = new ToolStripMenuItem();
      this.miFixInPaths = new ToolStripMenuItem();
      this.miBulkGetIMDBRatings = new ToolStripMenuItem();
      this.miDeleteOrphanedRecords = new ToolStripMenuItem();
      this.mRebuildIndex = new ToolStripMenuItem();
      this.miCleanUpImageFolders = new ToolStripMenuItem();
      this.miCleanImageAll = new ToolStripMenuItem();
      this.miCleanImageVideoPosters = new ToolStripMenuItem();
      this.miCleanImageVideoThumbnails = new ToolStripMenuItem();
      this.miCleanImageMusicCovers = new ToolStripMenuItem();
      this.miCleanImageMusicThumbnails = new ToolStripMenuItem();
      this.miFixSubs = new ToolStripMenuItem();
      this.miEditIndices = new ToolStripMenuItem();
      this.miRemoveBackups = new ToolStripMenuItem();
      this.miTrimCastEntries = new ToolStripMenuItem();
      this.miRebuildSCANDIRSIDs = new ToolStripMenuItem();
      this.findDuplicatesCurrentTabToolStripMenuItem = new ToolStripMenuItem();
      this.bulkActionsToolStripMenuItem = new ToolStripMenuItem();
      this.miUpdateAllAudioMI = new ToolStripMenuItem();
      this.miScanAndAddNewMedia = new ToolStripMenuItem();
      this.miCleanCoverImagePaths = new ToolStripMenuItem();
      this.miUpdateAllMoviesFromTheMovieDB = new ToolStripMenuItem();
      this.miUpdateAllTVSeriesFromTheTVDB = new ToolStripMenuItem();
      this.miFillInMissingVideoImages = new ToolStripMenuItem();
      this.miFillInMissingAudioImages = new ToolStripMenuItem();
      this.miRemoveDeletedFileEntries = new ToolStripMenuItem();
      this.tsmRemoveDeletedAll = new ToolStripMenuItem();
      this.tsmRemoveDeletedVideo = new ToolStripMenuItem();
      this.tsmRemoveDeletedMusic = new ToolStripMenuItem();
      this.tsmRemoveDeletedPhoto = new ToolStripMenuItem();
      this.miOptimiseImages = new ToolStripMenuItem();
      this.miOptimiseAll = new ToolStripMenuItem();
      this.miOptimseVideoPosters = new ToolStripMenuItem();
      this.miOptimiseVideoThumbs = new ToolStripMenuItem();
      this.miOptimiseVideoWall = new ToolStripMenuItem();
      this.miOptimiseMusicCovers = new ToolStripMenuItem();
      this.miOptimiseMusicThumb = new ToolStripMenuItem();
      this.miBulkExportnfoFiles = new ToolStripMenuItem();
      this.helpToolStripMenuItem = new ToolStripMenuItem();
      this.nMJToolboxnetToolStripMenuItem = new ToolStripMenuItem();
      this.nMJForumThreadToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripSeparator3 = new ToolStripSeparator();
      this.helpToolStripMenuItem1 = new ToolStripMenuItem();
      this.toolStripSeparator2 = new ToolStripSeparator();
      this.tsmAbout = new ToolStripMenuItem();
      this.tabControl1 = new TabControl();
      this.tpMovies = new TabPage();
      this.panelVideoDetails = new Panel();
      this.groupBox1 = new GroupBox();
      this.nudVideoMins = new NumericUpDown();
      this.label22 = new Label();
      this.tbMediaCodec = new TextBox();
      this.nudVideoSecs = new NumericUpDown();
      this.nudVideoHours = new NumericUpDown();
      this.label87 = new Label();
      this.tbMovieVideoPlayCount = new TextBox();
      this.label23 = new Label();
      this.tbVideoID = new TextBox();
      this.gbMovieSubs = new GroupBox();
      this.rtbMovieSubtitles = new RichTextBox();
      this.chk3D = new CheckBox();
      this.label27 = new Label();
      this.lblHiddenRuntimeSecs = new Label();
      this.tbMediaFPS = new TextBox();
      this.label20 = new Label();
      this.label21 = new Label();
      this.tbMediaFileSize = new TextBox();
      this.tbMediaSystem = new TextBox();
      this.label19 = new Label();
      this.label18 = new Label();
      this.label17 = new Label();
      this.label16 = new Label();
      this.label15 = new Label();
      this.label2 = new Label();
      this.tbMediaWidth = new TextBox();
      this.tbMediaResolution = new TextBox();
      this.tbMediaHeight = new TextBox();
      this.tbMediaAspect = new TextBox();
      this.panelVideoTitle = new Panel();
      this.gbMovieDetails = new GroupBox();
      this.nudMovieMins = new NumericUpDown();
      this.nudMovieSecs = new NumericUpDown();
      this.nudMovieHours = new NumericUpDown();
      this.btTMDB = new Button();
      this.btIMDB = new Button();
      this.lbHiddenShowRuntime = new Label();
      this.dtiReleaseDate = new DateTimePicker();
      this.label9 = new Label();
      this.label7 = new Label();
      this.label8 = new Label();
      this.tbShowYear = new TextBox();
      this.label6 = new Label();
      this.label10 = new Label();
      this.label11 = new Label();
      this.tbShowContentID = new TextBox();
      this.tbShowIMDBID = new TextBox();
      this.label5 = new Label();
      this.label4 = new Label();
      this.tbShowSearchTitle = new TextBox();
      this.tbCertificate = new TextBox();
      this.tbShowRating = new TextBox();
      this.gbGenre = new GroupBox();
      this.rtbMovieGenre = new RichTextBox();
      this.gbKeywords = new GroupBox();
      this.rtbMovieKeywords = new RichTextBox();
      this.gbMovieCast = new GroupBox();
      this.rtbMovieCast = new RichTextBox();
      this.gbSynopsis = new GroupBox();
      this.tbSynopsis = new TextBox();
      this.gbNMJParameters = new GroupBox();
      this.tbMoviePlayCount = new TextBox();
      this.label48 = new Label();
      this.label24 = new Label();
      this.tbShowID = new TextBox();
      this.cboShowUpdateState = new ComboBox();
      this.cboShowTitleType = new ComboBox();
      this.label14 = new Label();
      this.label13 = new Label();
      this.label12 = new Label();
      this.tbShowTotalItems = new TextBox();
      this.tpTV = new TabPage();
      this.panelSeries = new Panel();
      this.gbTVKeywords = new GroupBox();
      this.rtbTVShowKeywords = new RichTextBox();
      this.gbTVGenres = new GroupBox();
      this.rtbTVShowGenres = new RichTextBox();
      this.gbTVShowCast = new GroupBox();
      this.rtbTVShowCast = new RichTextBox();
      this.gbTVShowSynopsis = new GroupBox();
      this.tbSeriesSynopsis = new TextBox();
      this.groupBox8 = new GroupBox();
      this.btLaunchTVDB = new Button();
      this.btLaunchTVIMDB = new Button();
      this.nudSeasonNo = new NumericUpDown();
      this.lblSeasonNo = new Label();
      this.label30 = new Label();
      this.label25 = new Label();
      this.tbSeriesContentID = new TextBox();
      this.dateSeriesRelease = new DateTimePicker();
      this.tbSeriesShowID = new TextBox();
      this.label31 = new Label();
      this.label29 = new Label();
      this.label28 = new Label();
      this.tbSeriesIMDBID = new TextBox();
      this.tbSeriesTotalItems = new TextBox();
      this.label32 = new Label();
      this.tbSeriesYear = new TextBox();
      this.label34 = new Label();
      this.label35 = new Label();
      this.label36 = new Label();
      this.tbSeriesSearchText = new TextBox();
      this.tbSeriesCert = new TextBox();
      this.tbSeriesRating = new TextBox();
      this.panelEpInfo = new Panel();
      this.groupBox7 = new GroupBox();
      this.label39 = new Label();
      this.tbEpCodec = new TextBox();
      this.nudEpMins = new NumericUpDown();
      this.nudEpSecs = new NumericUpDown();
      this.nudEpHours = new NumericUpDown();
      this.dtOriginalAired = new DateTimePicker();
      this.label50 = new Label();
      this.label49 = new Label();
      this.tbTVPlayCount = new TextBox();
      this.tbEpisodeNo = new TextBox();
      this.label47 = new Label();
      this.tbEpisodeCert = new TextBox();
      this.label46 = new Label();
      this.label3 = new Label();
      this.label37 = new Label();
      this.tbEpContentID = new TextBox();
      this.label26 = new Label();
      this.tbEpFPS = new TextBox();
      this.tbSeriesMediaPath = new TextBox();
      this.label33 = new Label();
      this.label38 = new Label();
      this.tbEpFileSize = new TextBox();
      this.tbEpSystem = new TextBox();
      this.label40 = new Label();
      this.label41 = new Label();
      this.label42 = new Label();
      this.label43 = new Label();
      this.label44 = new Label();
      this.label45 = new Label();
      this.tbEpWidth = new TextBox();
      this.tbEpResolution = new TextBox();
      this.tbEpHeight = new TextBox();
      this.tbEpAspect = new TextBox();
      this.tbEpIMDBID = new TextBox();
      this.gbTVSubs = new GroupBox();
      this.rtbTVSubs = new RichTextBox();
      this.gbEpisodeGenres = new GroupBox();
      this.rtbTVEpisodeGenres = new RichTextBox();
      this.gbEpisodeKeywords = new GroupBox();
      this.rtbTVEpisodeKeywords = new RichTextBox();
      this.gbEpisodeCast = new GroupBox();
      this.rtbTVEpisodeCast = new RichTextBox();
      this.gbEpisodeSynopsis = new GroupBox();
      this.tbEpisodeSynopsis = new TextBox();
      this.tpMusic = new TabPage();
      this.gbAlbumDetails = new GroupBox();
      this.gbAlbumGenre = new GroupBox();
      this.rtbAlbumGenre = new RichTextBox();
      this.label66 = new Label();
      this.label55 = new Label();
      this.tbAlbumArtist = new TextBox();
      this.label54 = new Label();
      this.label53 = new Label();
      this.label51 = new Label();
      this.dtpAlbumReleased = new DateTimePicker();
      this.tbAlbumTotalTracks = new TextBox();
      this.tbAlbumLanguage = new TextBox();
      this.tbAlbumSearchTitle = new TextBox();
      this.gbTrackDetails = new GroupBox();
      this.gbTrackGenre = new GroupBox();
      this.rtbTrackGenre = new RichTextBox();
      this.label65 = new Label();
      this.tbTrackArtist = new TextBox();
      this.label64 = new Label();
      this.tbTrackBitrate = new TextBox();
      this.label63 = new Label();
      this.tbTrackNumber = new TextBox();
      this.label62 = new Label();
      this.tbTrackSize = new TextBox();
      this.label61 = new Label();
      this.tbTrackPlayCount = new TextBox();
      this.label60 = new Label();
      this.tbTrackFormat = new TextBox();
      this.label59 = new Label();
      this.tbTrackRating = new TextBox();
      this.label58 = new Label();
      this.tbTrackPath = new TextBox();
      this.label57 = new Label();
      this.tbTrackRuntime = new TextBox();
      this.label56 = new Label();
      this.dtpTrackReleased = new DateTimePicker();
      this.label52 = new Label();
      this.tbTrackSearchTitle = new TextBox();
      this.groupBox10 = new GroupBox();
      this.btFilterArtist = new Button();
      this.cboArtistFilter = new ComboBox();
      this.tpPlaylists = new TabPage();
      this.groupBox13 = new GroupBox();
      this.btRemove = new Button();
      this.btAdd = new Button();
      this.btDown = new Button();
      this.btUp = new Button();
      this.dgPlaylist = new DataGridView();
      this.label69 = new Label();
      this.label68 = new Label();
      this.label67 = new Label();
      this.tbPlaylistTrackCount = new TextBox();
      this.tbPlaylistPath = new TextBox();
      this.tbPlaylistType = new TextBox();
      this.tpPhoto = new TabPage();
      this.gbEffects = new GroupBox();
      this.btPhotoAdd = new Button();
      this.btPhotoOverwrite = new Button();
      this.gbSepia = new GroupBox();
      this.btApplySepia = new Button();
      this.tbSepiaIntensity = new TextBox();
      this.trkSepiaIntensity = new TrackBar();
      this.cboPhotoEffect = new ComboBox();
      this.gbPhotoAlbum = new GroupBox();
      this.label84 = new Label();
      this.tbPAlbumCreated = new TextBox();
      this.label85 = new Label();
      this.tbPhotoCount = new TextBox();
      this.label83 = new Label();
      this.tbPAlbumPath = new TextBox();
      this.label81 = new Label();
      this.tbPAlbumSearchTitle = new TextBox();
      this.gbPhotoDetails = new GroupBox();
      this.label86 = new Label();
      this.tbPhotoSequence = new TextBox();
      this.label82 = new Label();
      this.label80 = new Label();
      this.label79 = new Label();
      this.label78 = new Label();
      this.label77 = new Label();
      this.label76 = new Label();
      this.label75 = new Label();
      this.label74 = new Label();
      this.label73 = new Label();
      this.label72 = new Label();
      this.label71 = new Label();
      this.label70 = new Label();
      this.tbFlash = new TextBox();
      this.tbModel = new TextBox();
      this.tbSize = new TextBox();
      this.tbFocalNumber = new TextBox();
      this.tbCreated = new TextBox();
      this.tbShutterSpeed = new TextBox();
      this.tbFormat = new TextBox();
      this.tbDimensions = new TextBox();
      this.tbCaptureTime = new TextBox();
      this.tbFocalLength = new TextBox();
      this.tbISOSpeed = new TextBox();
      this.tbPhotoSearchTitle = new TextBox();
      this.tbPLDebug = new TextBox();
      this.btTest = new Button();
      this.openFileDialog1 = new OpenFileDialog();
      this.statusStrip1 = new StatusStrip();
      this.toolStripStatusLabel2 = new ToolStripStatusLabel();
      this.toolStripStatusLabel1 = new ToolStripStatusLabel();
      this.toolStripProgressBar1 = new ToolStripProgressBar();
      this.label1 = new Label();
      this.tbDBPath = new TextBox();
      this.toolStrip1 = new ToolStrip();
      this.btOpenDB = new ToolStripButton();
      this.btSave = new ToolStripButton();
      this.toolStripSeparator1 = new ToolStripSeparator();
      this.btTreeExpand = new ToolStripButton();
      this.btTreeCollapse = new ToolStripButton();
      this.btRefreshTree = new ToolStripButton();
      this.toolStripSeparator4 = new ToolStripSeparator();
      this.tsbTMDB = new ToolStripButton();
      this.tsbQueryTVDB = new ToolStripButton();
      this.tscboLanguage = new ToolStripComboBox();
      this.toolStripSeparator6 = new ToolStripSeparator();
      this.tsbMediaInfoUpdate = new ToolStripButton();
      this.toolStripSeparator17 = new ToolStripSeparator();
      this.tsbAddNewMovie = new ToolStripButton();
      this.tsbAddNewTV = new ToolStripButton();
      this.tsbAddAlbum = new ToolStripButton();
      this.tsbAddPlaylist = new ToolStripButton();
      this.tsbAddM3UFile = new ToolStripButton();
      this.tsbAddPhotoAlbum = new ToolStripButton();
      this.toolStripSeparator5 = new ToolStripSeparator();
      this.tsbEditCast = new ToolStripButton();
      this.tsbEditKeywords = new ToolStripButton();
      this.tsbEditGenres = new ToolStripButton();
      this.tsbEditSubtitles = new ToolStripButton();
      this.toolStripSeparator18 = new ToolStripSeparator();
      this.tsbReport = new ToolStripButton();
      this.tsbScanReport = new ToolStripButton();
      this.toolStripSeparator34 = new ToolStripSeparator();
      this.tsbMediaScan = new ToolStripButton();
      this.btSearchTree = new ToolStripButton();
      this.tbSearchPhrase = new ToolStripTextBox();
      this.toolStripSeparator33 = new ToolStripSeparator();
      this.tsbVideoScan = new ToolStripButton();
      this.tsbMusicScan = new ToolStripButton();
      this.tsbPhotoScan = new ToolStripButton();
      this.tslOverlays = new ToolStripLabel();
      this.toolStripSeparator38 = new ToolStripSeparator();
      this.tsbViewingHistory = new ToolStripButton();
      this.tsbIMDBTop250 = new ToolStripButton();
      this.toolStripButton2 = new ToolStripButton();
      this.lbMessages = new Label();
      this.toolTip1 = new ToolTip(this.components);
      this.cmMovieFile = new ContextMenuStrip(this.components);
      this.cmiMoviePlay = new ToolStripMenuItem();
      this.toolStripSeparator13 = new ToolStripSeparator();
      this.cmiMovieToNewTv = new ToolStripMenuItem();
      this.tsMovieToExistTv = new ToolStripMenuItem();
      this.cmiMoveToNewMovieEntry = new ToolStripMenuItem();
      this.toolStripSeparator25 = new ToolStripSeparator();
      this.cmiResetMovieVideoPlayCount = new ToolStripMenuItem();
      this.cmiMovieVideoWatched = new ToolStripMenuItem();
      this.toolStripSeparator9 = new ToolStripSeparator();
      this.cmiChangeVideoFile = new ToolStripMenuItem();
      this.miMoveMovieFileUp = new ToolStripMenuItem();
      this.miMoveMovieFileDown = new ToolStripMenuItem();
      this.toolStripSeparator7 = new ToolStripSeparator();
      this.cmiDeleteMovieFileEntry = new ToolStripMenuItem();
      this.miMovieFileOpenContainingFolder = new ToolStripMenuItem();
      this.cmTVEpisode = new ContextMenuStrip(this.components);
      this.cmiPlayTVFile = new ToolStripMenuItem();
      this.cmiResetTVPlayCount = new ToolStripMenuItem();
      this.cmiTVWatched = new ToolStripMenuItem();
      this.toolStripSeparator14 = new ToolStripSeparator();
      this.cmiEpisodeTVDB = new ToolStripMenuItem();
      this.cmiTVDBUpdateEpisodeDVD = new ToolStripMenuItem();
      this.cmiTVtoMovie = new ToolStripMenuItem();
      this.cmiMoveToComleteyNewSeries = new ToolStripMenuItem();
      this.cmiMoveEpisodeToANewSeason = new ToolStripMenuItem();
      this.toolStripSeparator8 = new ToolStripSeparator();
      this.changeVideoFileToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripSeparator26 = new ToolStripSeparator();
      this.cmiDeleteEpisode = new ToolStripMenuItem();
      this.miEpisodeOpenContainingFolder = new ToolStripMenuItem();
      this.cmiEpisodeExportNFO = new ToolStripMenuItem();
      this.cmMovieEntry = new ContextMenuStrip(this.components);
      this.cmiMoveToNewTVShow = new ToolStripMenuItem();
      this.cmiAddFileToThisMovie = new ToolStripMenuItem();
      this.toolStripSeparator15 = new ToolStripSeparator();
      this.cmiResetMoviePlayCount = new ToolStripMenuItem();
      this.cmiMovieWatched = new ToolStripMenuItem();
      this.toolStripSeparator10 = new ToolStripSeparator();
      this.cmiDeleteCompleteMovie = new ToolStripMenuItem();
      this.miMovieOpenContainingFolder = new ToolStripMenuItem();
      this.cmiExportMovieNfo = new ToolStripMenuItem();
      this.cmTVSeason = new ContextMenuStrip(this.components);
      this.cmiChangeSeasonNumber = new ToolStripMenuItem();
      this.cmiSeasonTVDB = new ToolStripMenuItem();
      this.cmiTVDBUpdateSeasonDVD = new ToolStripMenuItem();
      this.cmiMarkSeasonAsWatched = new ToolStripMenuItem();
      this.cmResetSeasonPlayCount = new ToolStripMenuItem();
      this.cmiAddEpisodesSeason = new ToolStripMenuItem();
      this.cmiMoveSeasonToNewSeries = new ToolStripMenuItem();
      this.toolStripSeparator11 = new ToolStripSeparator();
      this.cmiDeleteSeason = new ToolStripMenuItem();
      this.miSeasonOpenContainingFolder = new ToolStripMenuItem();
      this.cmiSeasonExportNFO = new ToolStripMenuItem();
      this.cmiTVSeries = new ContextMenuStrip(this.components);
      this.cmiSeriesTVDB = new ToolStripMenuItem();
      this.cmiTVDBUpdateSeriesDVD = new ToolStripMenuItem();
      this.cmiAddEpisodesSeries = new ToolStripMenuItem();
      this.cmiMarkSeriesAsWatched = new ToolStripMenuItem();
      this.cmResetSeriesPlayCount = new ToolStripMenuItem();
      this.toolStripSeparator12 = new ToolStripSeparator();
      this.cmiDeleteTVSeries = new ToolStripMenuItem();
      this.miSeriesOpenContainingFolder = new ToolStripMenuItem();
      this.cmiSeriesExportNFO = new ToolStripMenuItem();
      this.cmAlbum = new ContextMenuStrip(this.components);
      this.cmiAddTrack = new ToolStripMenuItem();
      this.cmiMarkAllTracksPlayed = new ToolStripMenuItem();
      this.cmiResetPlayCountToZero = new ToolStripMenuItem();
      this.toolStripSeparator16 = new ToolStripSeparator();
      this.cmiBrowseAlbumImages = new ToolStripMenuItem();
      this.cmiGroupStrayTracks = new ToolStripMenuItem();
      this.toolStripSeparator28 = new ToolStripSeparator();
      this.cmiDeleteAlbum = new ToolStripMenuItem();
      this.miAlbumOpenContainingFolder = new ToolStripMenuItem();
      this.cmiEditAlbumTags = new ToolStripMenuItem();
      this.cmiUpdateTrackCount = new ToolStripMenuItem();
      this.cmiTrack = new ContextMenuStrip(this.components);
      this.cmiMoveToNewAlbum = new ToolStripMenuItem();
      this.toolStripSeparator37 = new ToolStripSeparator();
      this.cmiMarkAsPlayed = new ToolStripMenuItem();
      this.cmiResetPlayCount = new ToolStripMenuItem();
      this.toolStripSeparator27 = new ToolStripSeparator();
      this.cmiDeleteTrack = new ToolStripMenuItem();
      this.miTrackOpenContainingFolder = new ToolStripMenuItem();
      this.cmPlaylist = new ContextMenuStrip(this.components);
      this.cmiDeletePlaylist = new ToolStripMenuItem();
      this.cmPhotoAlbum = new ContextMenuStrip(this.components);
      this.cmiAddPhoto = new ToolStripMenuItem();
      this.cmiDeletePhotoAlbum = new ToolStripMenuItem();
      this.cmPhoto = new ContextMenuStrip(this.components);
      this.cmiDeletePhoto = new ToolStripMenuItem();
      this.cboSortOrder = new ComboBox();
      this.timRemoteUpdateTimer = new System.Windows.Forms.Timer(this.components);
      this.notifyIconNMJT2 = new NotifyIcon(this.components);
      this.cultureManager1 = new Infralution.Localization.CultureManager(this.components);
      this.folderBrowserDialog1 = new FolderBrowserDialog();
      this.btDonate = new Button();
      this.toolStripButton1 = new ToolStripButton();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.tabPicRemote.SuspendLayout();
      this.Images.SuspendLayout();
      this.gbVideoImages.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbPoster)).BeginInit();
      this.cmImages.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbWallpaper)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbThumbnail)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbPhoto)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbAlbumThumbnail)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbAlbumPoster)).BeginInit();
      this.Remote.SuspendLayout();
      this.panRemote.SuspendLayout();
      this.gbPlaybackStatus.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbPlaybackThumb)).BeginInit();
      this.gbRemote.SuspendLayout();
      this.groupBox19.SuspendLayout();
      this.Options.SuspendLayout();
      this.gbControlPad.SuspendLayout();
      this.gbSubtitleTracks.SuspendLayout();
      this.gbAudioTracks.SuspendLayout();
      this.menuStrip1.SuspendLayout();
      this.tabControl1.SuspendLayout();
      this.tpMovies.SuspendLayout();
      this.panelVideoDetails.SuspendLayout();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudVideoMins)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudVideoSecs)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudVideoHours)).BeginInit();
      this.gbMovieSubs.SuspendLayout();
      this.panelVideoTitle.SuspendLayout();
      this.gbMovieDetails.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudMovieMins)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudMovieSecs)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudMovieHours)).BeginInit();
      this.gbGenre.SuspendLayout();
      this.gbKeywords.SuspendLayout();
      this.gbMovieCast.SuspendLayout();
      this.gbSynopsis.SuspendLayout();
      this.gbNMJParameters.SuspendLayout();
      this.tpTV.SuspendLayout();
      this.panelSeries.SuspendLayout();
      this.gbTVKeywords.SuspendLayout();
      this.gbTVGenres.SuspendLayout();
      this.gbTVShowCast.SuspendLayout();
      this.gbTVShowSynopsis.SuspendLayout();
      this.groupBox8.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudSeasonNo)).BeginInit();
      this.panelEpInfo.SuspendLayout();
      this.groupBox7.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudEpMins)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudEpSecs)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudEpHours)).BeginInit();
      this.gbTVSubs.SuspendLayout();
      this.gbEpisodeGenres.SuspendLayout();
      this.gbEpisodeKeywords.SuspendLayout();
      this.gbEpisodeCast.SuspendLayout();
      this.gbEpisodeSynopsis.SuspendLayout();
      this.tpMusic.SuspendLayout();
      this.gbAlbumDetails.SuspendLayout();
      this.gbAlbumGenre.SuspendLayout();
      this.gbTrackDetails.SuspendLayout();
      this.gbTrackGenre.SuspendLayout();
      this.groupBox10.SuspendLayout();
      this.tpPlaylists.SuspendLayout();
      this.groupBox13.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgPlaylist)).BeginInit();
      this.tpPhoto.SuspendLayout();
      this.gbEffects.SuspendLayout();
      this.gbSepia.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trkSepiaIntensity)).BeginInit();
      this.gbPhotoAlbum.SuspendLayout();
      this.gbPhotoDetails.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.toolStrip1.SuspendLayout();
      this.cmMovieFile.SuspendLayout();
      this.cmTVEpisode.SuspendLayout();
      this.cmMovieEntry.SuspendLayout();
      this.cmTVSeason.SuspendLayout();
      this.cmiTVSeries.SuspendLayout();
      this.cmAlbum.SuspendLayout();
      this.cmiTrack.SuspendLayout();
      this.cmPlaylist.SuspendLayout();
      this.cmPhotoAlbum.SuspendLayout();
      this.cmPhoto.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      resources.ApplyResources(this.splitContainer1, "splitContainer1");
      this.splitContainer1.BackColor = SystemColors.Control;
      this.splitContainer1.BorderStyle = BorderStyle.Fixed3D;
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.tabPicRemote);
      this.splitContainer1.Panel2.BackColor = SystemColors.Control;
      this.splitContainer1.Panel2.Controls.Add(this.cboGenreFilter);
      this.splitContainer1.Panel2.Controls.Add(this.chkHideWatched);
      this.splitContainer1.Panel2.Controls.Add(this.treeView1);
      this.splitContainer1.SplitterMoved += new SplitterEventHandler(this.splitContainer1_SplitterMoved);
      // 
      // tabPicRemote
      // 
      resources.ApplyResources(this.tabPicRemote, "tabPicRemote");
      this.tabPicRemote.Controls.Add(this.Images);
      this.tabPicRemote.Controls.Add(this.Remote);
      this.tabPicRemote.Controls.Add(this.Options);
      this.tabPicRemote.Name = "tabPicRemote";
      this.tabPicRemote.SelectedIndex = 0;
      this.tabPicRemote.SelectedIndexChanged += new EventHandler(this.tabPicRemote_SelectedIndexChanged);
      // 
      // Images
      // 
      this.Images.Controls.Add(this.gbVideoImages);
      resources.ApplyResources(this.Images, "Images");
      this.Images.Name = "Images";
      this.Images.UseVisualStyleBackColor = true;
      // 
      // gbVideoImages
      // 
      resources.ApplyResources(this.gbVideoImages, "gbVideoImages");
      this.gbVideoImages.Controls.Add(this.btSelectImages);
      this.gbVideoImages.Controls.Add(this.pbPoster);
      this.gbVideoImages.Controls.Add(this.pbWallpaper);
      this.gbVideoImages.Controls.Add(this.pbThumbnail);
      this.gbVideoImages.Controls.Add(this.pbPhoto);
      this.gbVideoImages.Controls.Add(this.pbAlbumThumbnail);
      this.gbVideoImages.Controls.Add(this.pbAlbumPoster);
      this.gbVideoImages.Name = "gbVideoImages";
      this.gbVideoImages.TabStop = false;
      // 
      // btSelectImages
      // 
      resources.ApplyResources(this.btSelectImages, "btSelectImages");
      this.btSelectImages.Name = "btSelectImages";
      this.btSelectImages.UseVisualStyleBackColor = true;
      this.btSelectImages.Click += new EventHandler(this.btSelectImages_Click);
      // 
      // pbPoster
      // 
      this.pbPoster.AllowDrop = true;
      resources.ApplyResources(this.pbPoster, "pbPoster");
      this.pbPoster.BorderStyle = BorderStyle.Fixed3D;
      this.pbPoster.ContextMenuStrip = this.cmImages;
      this.pbPoster.Name = "pbPoster";
      this.pbPoster.TabStop = false;
      this.toolTip1.SetToolTip(this.pbPoster, resources.GetString("pbPoster.ToolTip"));
      this.pbPoster.DragDrop += new DragEventHandler(this.pbPoster_DragDrop);
      this.pbPoster.DragEnter += new DragEventHandler(this.pbPoster_DragEnter);
      this.pbPoster.DoubleClick += new EventHandler(this.pbPoster_DoubleClick);
      // 
      // cmImages
      // 
      this.cmImages.Items.AddRange(new ToolStripItem[] {
            this.cmiBrowseForNewImage,
            this.addAudioOverlayToolStripMenuItem,
            this.cmAddRatingOverlay,
            this.cmiRemoveImageReference,
            this.cmiAddResolutionOverlay});
      this.cmImages.Name = "cmImages";
      resources.ApplyResources(this.cmImages, "cmImages");
      // 
      // cmiBrowseForNewImage
      // 
      this.cmiBrowseForNewImage.Name = "cmiBrowseForNewImage";
      resources.ApplyResources(this.cmiBrowseForNewImage, "cmiBrowseForNewImage");
      this.cmiBrowseForNewImage.Click += new EventHandler(this.cmiBrowseForNewImage_Click);
      // 
      // addAudioOverlayToolStripMenuItem
      // 
      this.addAudioOverlayToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.cmiOverlayDTSHD,
            this.cmiOverlayDTSX,
            this.cmiOverlayDTS,
            this.cmiOverlayTrueHD,
            this.cmiOverlayAtmos,
            this.cmiOverlayDDPlus,
            this.cmiOverlayDolbyDigital,
            this.cmiOverlayPCM,
            this.cmiOverlayFLAC,
            this.cmiOverlayMP3,
            this.cmiOverlayAAC,
            this.cmiOverlayOGG});
      this.addAudioOverlayToolStripMenuItem.Name = "addAudioOverlayToolStripMenuItem";
      resources.ApplyResources(this.addAudioOverlayToolStripMenuItem, "addAudioOverlayToolStripMenuItem");
      // 
      // cmiOverlayDTSHD
      // 
      this.cmiOverlayDTSHD.Name = "cmiOverlayDTSHD";
      resources.ApplyResources(this.cmiOverlayDTSHD, "cmiOverlayDTSHD");
      this.cmiOverlayDTSHD.Click += new EventHandler(this.cmiOverlayDTSHD_Click);
      // 
      // cmiOverlayDTSX
      // 
      this.cmiOverlayDTSX.Name = "cmiOverlayDTSX";
      resources.ApplyResources(this.cmiOverlayDTSX, "cmiOverlayDTSX");
      this.cmiOverlayDTSX.Click += new EventHandler(this.cmiOverlayDTSX_Click);
      // 
      // cmiOverlayDTS
      // 
      this.cmiOverlayDTS.Name = "cmiOverlayDTS";
      resources.ApplyResources(this.cmiOverlayDTS, "cmiOverlayDTS");
      this.cmiOverlayDTS.Click += new EventHandler(this.cmiOverlayDTS_Click);
      // 
      // cmiOverlayTrueHD
      // 
      this.cmiOverlayTrueHD.Name = "cmiOverlayTrueHD";
      resources.ApplyResources(this.cmiOverlayTrueHD, "cmiOverlayTrueHD");
      this.cmiOverlayTrueHD.Click += new EventHandler(this.cmiOverlayTrueHD_Click);
      // 
      // cmiOverlayAtmos
      // 
      this.cmiOverlayAtmos.Name = "cmiOverlayAtmos";
      resources.ApplyResources(this.cmiOverlayAtmos, "cmiOverlayAtmos");
      this.cmiOverlayAtmos.Click += new EventHandler(this.cmiOverlayAtmos_Click);
      // 
      // cmiOverlayDDPlus
      // 
      this.cmiOverlayDDPlus.Name = "cmiOverlayDDPlus";
      resources.ApplyResources(this.cmiOverlayDDPlus, "cmiOverlayDDPlus");
      this.cmiOverlayDDPlus.Click += new EventHandler(this.cmiOverlayDDPlus_Click);
      // 
      // cmiOverlayDolbyDigital
      // 
      this.cmiOverlayDolbyDigital.Name = "cmiOverlayDolbyDigital";
      resources.ApplyResources(this.cmiOverlayDolbyDigital, "cmiOverlayDolbyDigital");
      this.cmiOverlayDolbyDigital.Click += new EventHandler(this.cmiOverlayDolbyDigital_Click);
      // 
      // cmiOverlayPCM
      // 
      this.cmiOverlayPCM.Name = "cmiOverlayPCM";
      resources.ApplyResources(this.cmiOverlayPCM, "cmiOverlayPCM");
      this.cmiOverlayPCM.Click += new EventHandler(this.cmiOverlayPCM_Click);
      // 
      // cmiOverlayFLAC
      // 
      this.cmiOverlayFLAC.Name = "cmiOverlayFLAC";
      resources.ApplyResources(this.cmiOverlayFLAC, "cmiOverlayFLAC");
      this.cmiOverlayFLAC.Click += new EventHandler(this.cmiOverlayFLAC_Click);
      // 
      // cmiOverlayMP3
      // 
      this.cmiOverlayMP3.Name = "cmiOverlayMP3";
      resources.ApplyResources(this.cmiOverlayMP3, "cmiOverlayMP3");
      this.cmiOverlayMP3.Click += new EventHandler(this.cmiOverlayMP3_Click);
      // 
      // cmiOverlayAAC
      // 
      this.cmiOverlayAAC.Name = "cmiOverlayAAC";
      resources.ApplyResources(this.cmiOverlayAAC, "cmiOverlayAAC");
      this.cmiOverlayAAC.Click += new EventHandler(this.cmiOverlayAAC_Click);
      // 
      // cmiOverlayOGG
      // 
      this.cmiOverlayOGG.Name = "cmiOverlayOGG";
      resources.ApplyResources(this.cmiOverlayOGG, "cmiOverlayOGG");
      this.cmiOverlayOGG.Click += new EventHandler(this.cmiOverlayOGG_Click);
      // 
      // cmAddRatingOverlay
      // 
      this.cmAddRatingOverlay.Name = "cmAddRatingOverlay";
      resources.ApplyResources(this.cmAddRatingOverlay, "cmAddRatingOverlay");
      this.cmAddRatingOverlay.Click += new EventHandler(this.cmAddRatingOverlay_Click);
      // 
      // cmiRemoveImageReference
      // 
      this.cmiRemoveImageReference.Name = "cmiRemoveImageReference";
      resources.ApplyResources(this.cmiRemoveImageReference, "cmiRemoveImageReference");
      this.cmiRemoveImageReference.Click += new EventHandler(this.cmiRemoveImageReference_Click);
      // 
      // cmiAddResolutionOverlay
      // 
      this.cmiAddResolutionOverlay.Name = "cmiAddResolutionOverlay";
      resources.ApplyResources(this.cmiAddResolutionOverlay, "cmiAddResolutionOverlay");
      this.cmiAddResolutionOverlay.Click += new EventHandler(this.cmiAddResolutionOverlay_Click);
      // 
      // pbWallpaper
      // 
      this.pbWallpaper.AllowDrop = true;
      resources.ApplyResources(this.pbWallpaper, "pbWallpaper");
      this.pbWallpaper.BorderStyle = BorderStyle.Fixed3D;
      this.pbWallpaper.ContextMenuStrip = this.cmImages;
      this.pbWallpaper.Name = "pbWallpaper";
      this.pbWallpaper.TabStop = false;
      this.toolTip1.SetToolTip(this.pbWallpaper, resources.GetString("pbWallpaper.ToolTip"));
      this.pbWallpaper.DragDrop += new DragEventHandler(this.pbWallpaper_DragDrop);
      this.pbWallpaper.DragEnter += new DragEventHandler(this.pbWallpaper_DragEnter);
      this.pbWallpaper.DoubleClick += new EventHandler(this.pbWallpaper_DoubleClick);
      // 
      // pbThumbnail
      // 
      this.pbThumbnail.AllowDrop = true;
      resources.ApplyResources(this.pbThumbnail, "pbThumbnail");
      this.pbThumbnail.BorderStyle = BorderStyle.Fixed3D;
      this.pbThumbnail.ContextMenuStrip = this.cmImages;
      this.pbThumbnail.Name = "pbThumbnail";
      this.pbThumbnail.TabStop = false;
      this.toolTip1.SetToolTip(this.pbThumbnail, resources.GetString("pbThumbnail.ToolTip"));
      this.pbThumbnail.DragDrop += new DragEventHandler(this.pbThumbnail_DragDrop);
      this.pbThumbnail.DragEnter += new DragEventHandler(this.pbThumbnail_DragEnter);
      this.pbThumbnail.DoubleClick += new EventHandler(this.pbThumbnail_DoubleClick);
      // 
      // pbPhoto
      // 
      this.pbPhoto.BorderStyle = BorderStyle.Fixed3D;
      resources.ApplyResources(this.pbPhoto, "pbPhoto");
      this.pbPhoto.Name = "pbPhoto";
      this.pbPhoto.TabStop = false;
      // 
      // pbAlbumThumbnail
      // 
      this.pbAlbumThumbnail.AllowDrop = true;
      this.pbAlbumThumbnail.BorderStyle = BorderStyle.Fixed3D;
      resources.ApplyResources(this.pbAlbumThumbnail, "pbAlbumThumbnail");
      this.pbAlbumThumbnail.Name = "pbAlbumThumbnail";
      this.pbAlbumThumbnail.TabStop = false;
      this.toolTip1.SetToolTip(this.pbAlbumThumbnail, resources.GetString("pbAlbumThumbnail.ToolTip"));
      this.pbAlbumThumbnail.DragDrop += new DragEventHandler(this.pbAlbumThumbnail_DragDrop);
      this.pbAlbumThumbnail.DragEnter += new DragEventHandler(this.pbAlbumThumbnail_DragEnter);
      this.pbAlbumThumbnail.DoubleClick += new EventHandler(this.pbAlbumThumbnail_DoubleClick);
      // 
      // pbAlbumPoster
      // 
      this.pbAlbumPoster.AllowDrop = true;
      resources.ApplyResources(this.pbAlbumPoster, "pbAlbumPoster");
      this.pbAlbumPoster.BorderStyle = BorderStyle.Fixed3D;
      this.pbAlbumPoster.Name = "pbAlbumPoster";
      this.pbAlbumPoster.TabStop = false;
      this.toolTip1.SetToolTip(this.pbAlbumPoster, resources.GetString("pbAlbumPoster.ToolTip"));
      this.pbAlbumPoster.DragDrop += new DragEventHandler(this.pbAlbumPoster_DragDrop);
      this.pbAlbumPoster.DragEnter += new DragEventHandler(this.pbAlbumPoster_DragEnter);
      this.pbAlbumPoster.DoubleClick += new EventHandler(this.pbAlbumPoster_DoubleClick);
      // 
      // Remote
      // 
      this.Remote.Controls.Add(this.panRemote);
      resources.ApplyResources(this.Remote, "Remote");
      this.Remote.Name = "Remote";
      this.Remote.UseVisualStyleBackColor = true;
      // 
      // panRemote
      // 
      resources.ApplyResources(this.panRemote, "panRemote");
      this.panRemote.Controls.Add(this.gbPlaybackStatus);
      this.panRemote.Controls.Add(this.gbRemote);
      this.panRemote.Controls.Add(this.groupBox19);
      this.panRemote.Name = "panRemote";
      // 
      // gbPlaybackStatus
      // 
      resources.ApplyResources(this.gbPlaybackStatus, "gbPlaybackStatus");
      this.gbPlaybackStatus.Controls.Add(this.rtbPlaybackStatus);
      this.gbPlaybackStatus.Controls.Add(this.btRefreshRemInfo);
      this.gbPlaybackStatus.Controls.Add(this.pbPlaybackThumb);
      this.gbPlaybackStatus.Name = "gbPlaybackStatus";
      this.gbPlaybackStatus.TabStop = false;
      // 
      // rtbPlaybackStatus
      // 
      resources.ApplyResources(this.rtbPlaybackStatus, "rtbPlaybackStatus");
      this.rtbPlaybackStatus.ForeColor = Color.Black;
      this.rtbPlaybackStatus.Name = "rtbPlaybackStatus";
      this.rtbPlaybackStatus.ReadOnly = true;
      // 
      // btRefreshRemInfo
      // 
      resources.ApplyResources(this.btRefreshRemInfo, "btRefreshRemInfo");
      this.btRefreshRemInfo.Image = (Image)icons.arrow_refresh_small;
      this.btRefreshRemInfo.Name = "btRefreshRemInfo";
      this.btRefreshRemInfo.UseVisualStyleBackColor = true;
      this.btRefreshRemInfo.Click += new EventHandler(this.btRefreshRemInfo_Click);
      // 
      // pbPlaybackThumb
      // 
      resources.ApplyResources(this.pbPlaybackThumb, "pbPlaybackThumb");
      this.pbPlaybackThumb.BorderStyle = BorderStyle.Fixed3D;
      this.pbPlaybackThumb.Name = "pbPlaybackThumb";
      this.pbPlaybackThumb.TabStop = false;
      // 
      // gbRemote
      // 
      resources.ApplyResources(this.gbRemote, "gbRemote");
      this.gbRemote.Controls.Add(this.btRemoteStandby);
      this.gbRemote.Controls.Add(this.btRemPause);
      this.gbRemote.Controls.Add(this.btRemotePlayPlus);
      this.gbRemote.Controls.Add(this.btRemInfo);
      this.gbRemote.Controls.Add(this.btRemMute);
      this.gbRemote.Controls.Add(this.btRemRew);
      this.gbRemote.Controls.Add(this.btRemFF);
      this.InitializeComponentPart2();
      this.InitializeComponentPart3();
      this.InitializeComponentPart4();
    }

    #endregion

  }
}
