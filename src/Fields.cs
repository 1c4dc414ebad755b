/*
 * Names integer positions for the fields of several record layouts, so code can pick a value by a
 * named constant instead of a bare number. The constants fall into separate runs, each numbered
 * from 0 with no gaps: Shows through Episodes 0..75, CastShows 0..3, ShowSearchKeyword with
 * Keyword 0..15, ShowSubjGenre with Genre 0..15, TMDB 0..20, TracksMusic 0..63, Playlist 0..46 and
 * Photos 0..53. Within a run every value is distinct, but the same numbers recur across runs, so a
 * constant only fits rows laid out for its own run.
 */
namespace NMJToolbox2
{
    internal static class Fields
    {
        #region Shows
        /// <summary>
        /// The Shows, Videos, Synopses, Video Properties, Seasons and Episodes regions form one
        /// unbroken run from 0 to 75, so they share a single numbering; inserting a field anywhere
        /// in it means shifting every later constant in the run by one.
        /// </summary>
        public const int ShowID = 0;
        public const int ShowTitle = 1;
        public const int ShowSearchTitle = 2;
        public const int ShowLastPlay = 3;
        public const int ShowTotalItems = 4;
        public const int ShowYear = 5;
        public const int ShowReleaseDate = 6;
        public const int ShowPosterID = 7;
        public const int ShowDoNotUse1 = 8;
        public const int ShowResolution = 9;
        public const int ShowParentalControl = 10;
        public const int ShowRuntime = 11;
        public const int ShowCreated = 12;
        public const int ShowTTID = 13;
        public const int ShowUpdateState = 14;
        public const int ShowTitleType = 15;
        public const int ShowContentID = 16;
        public const int ShowDoNotUse = 17;
        public const int Show3D = 18;
        /// <summary>
        /// Series and season positions 19 to 24 sit inside the Shows range rather than under
        /// Seasons, so a search for season fields has to cover this block too.
        /// </summary>
        public const int SeriesCertificate = 19;
        public const int SeasonSearchTitle = 20;
        public const int SeasonCertificate = 21;
        public const int SeriesTTID = 22;
        public const int SeasonTTID = 23;
        public const int ShowContentTTID = 24;
        public const int ShowRating = 25;
        #endregion

        #region Videos
        /// <summary>
        /// Videos does not restart at 0; it continues at 26, directly after ShowRating at 25,
        /// because it belongs to the same run as Shows.
        /// </summary>
        public const int VideoID = 26;
        public const int VideoPath = 27;
        public const int VideoFileType = 28;
        public const int VideoScanDir = 29;
        public const int VideoCreated = 30;
        public const int VideoUpdateState = 31;
        public const int VideoFileStatus = 32;
        public const int VideoHash = 33;
        public const int VideoSize = 34;
        public const int Video3D = 35;
        public const int VideoResolution = 36;
        public const int VideoPlayCount = 37;

        /// <summary>
        /// These five positions, 38 to 42, continue the Videos numbering even though they carry
        /// series and season names; together with 19 to 24 and 62 to 64 they make up the series and
        /// season fields of this run.
        /// </summary>
        public const int TVDBSeriesID = 38;
        public const int TVDBSeasonID = 39;
        public const int SeriesReleased = 40;
        public const int SeasonReleased = 41;
        public const int SeriesCreated = 42;
        #endregion

        #region Synopises

        /// <summary>
        /// Synopsis positions continue the shared run at 43 to 50, right after SeriesCreated at 42.
        /// </summary>
        public const int SynopID = 43;
        public const int SynopText = 44;
        public const int SynopTagline = 45;
        public const int SynopCustom1 = 46;
        public const int SynopCustom2 = 47;
        public const int SynopCustom3 = 48;
        public const int SynopCustom4 = 49;
        public const int SynopCustom5 = 50;
        #endregion

        #region Video Properties

        /// <summary>
        /// Video property positions take 51 to 61, following SynopCustom5 at 50.
        /// </summary>
        public const int VidPropID = 51;
        public const int VidPropRunTime = 52;
        public const int VidPropResolution = 53;
        public const int VidPropWidth = 54;
        public const int VidPropHeight = 55;
        public const int VidPropAspect = 56;
        public const int VidPropSystem = 57;
        public const int VidPropCodec = 58;
        public const int VidPropFPS = 59;
        public const int VidPropCustom1 = 60;
        public const int VidPropCustom2 = 61;
        #endregion

        #region Seasons
        /// <summary>
        /// Only three positions, 62 to 64, are grouped here; the run's other series and season
        /// positions are spread across the Shows and Videos regions.
        /// </summary>
        public const int SeriesSeasonRating = 62;
        public const int SeriesYear = 63;
        public const int SeasonYear = 64;
        #endregion

        #region Episodes

        /// <summary>
        /// Episode positions 65 to 75 close the shared run, so its highest position is 75 and it
        /// spans 76 positions in all.
        /// </summary>
        public const int EpisodesID = 65;
        public const int EpisodesEpisodeID = 66;
        public const int EpisodesSeriesID = 67;
        public const int EpisodesSeasonID = 68;
        public const int EpisodesSeasonNum = 69;
        public const int EpisodesEpisodeNum = 70;
        public const int EpisodesSeriesTitle = 71;
        public const int EpisodesSeasonTitle = 72;
        public const int EpisodesSeriesSearchTitle = 73;
        public const int EpisodesShowCount = 74;
        public const int EpisodesSeasonCount = 75;
        #endregion

        #region CastShows

        /// <summary>
        /// Numbering restarts at 0 here, so these four values overlap ShowID through ShowLastPlay;
        /// reading a Shows row with CastShowsID (1) would return the ShowTitle position instead.
        /// </summary>
        public const int CastShowPeronsID = 0;
        public const int CastShowsID = 1;
        public const int CastPersonType = 2;
        public const int CastVPName = 3;
        #endregion

        #region ShowSearchKeyword

        /// <summary>
        /// ShowSearchKeyword takes 0 to 7 and Keyword continues at 8 to 15, so the two groups form
        /// one run of 16 positions with the keyword fields after the search-keyword fields.
        /// </summary>
        public const int SKID = 0;
        public const int SKKeywordsID = 1;
        public const int SKShowsID = 2;
        public const int SKCustom1 = 3;
        public const int SKCustom2 = 4;
        public const int SKCustom3 = 5;
        public const int SKCustom4 = 6;
        public const int SKCustom5 = 7;
        #endregion

        #region Keyword

        /// <summary>
        /// Keyword positions start at 8, directly after SKCustom5 at 7, rather than at 0.
        /// </summary>
        public const int KeywordsID = 8;
        public const int Keyword = 9;
        public const int KeywordDescription = 10;
        public const int KeywordCustom1 = 11;
        public const int KeywordCustom2 = 12;
        public const int KeywordCustom3 = 13;
        public const int KeywordCustom4 = 14;
        public const int KeywordCustom5 = 15;
        #endregion

        #region ShowSubjGenre

        /// <summary>
        /// The genre pair repeats the keyword layout position for position: SGGenresID and
        /// SKKeywordsID are both 1, and VGGenre and Keyword are both 9, so rows of either pair can
        /// be read with the same offsets.
        /// </summary>
        public const int SGID = 0;
        public const int SGGenresID = 1;
        public const int SGShowsID = 2;
        public const int SGCustom1 = 3;
        public const int SGCustom2 = 4;
        public const int SGCustom3 = 5;
        public const int SGCustom4 = 6;
        public const int SGCustom5 = 7;
        #endregion

        #region Genre

        /// <summary>
        /// Genre positions start at 8, after SGCustom5 at 7, just as Keyword follows SKCustom5.
        /// </summary>
        public const int VGID = 8;
        public const int VGGenre = 9;
        public const int VGDescription = 10;
        public const int VGCustom1 = 11;
        public const int VGCustom2 = 12;
        public const int VGCustom3 = 13;
        public const int VGCustom4 = 14;
        public const int VGCustom5 = 15;
        #endregion

        #region TMDB

        /// <summary>
        /// TMDB positions form their own run from 0 to 20, independent of the video run above.
        /// </summary>
        public const int TMDBPopularity = 0;
        public const int TMDBTranslated = 1;
        public const int TMDBAdult = 2;
        public const int TMDBLanguage = 3;
        public const int TMDBOriginalName = 4;
        public const int TMDBName = 5;
        public const int TMDBAlternativeName = 6;
        public const int TMDBType = 7;
        /// <summary>
        /// TMDBID (8), TMDBMovie_ID (17) and TMDBMoviesID (20) are three distinct positions, so
        /// each identifier is read from its own slot.
        /// </summary>
        public const int TMDBID = 8;
        public const int TMDBImdbID = 9;
        public const int TMDBURL = 10;
        public const int TMDBOverview = 11;
        public const int TMDBVotes = 12;
        public const int TMDBRating = 13;
        public const int TMDBCertification = 14;
        public const int TMDBReleased = 15;
        public const int TMDBRuntime = 16;
        public const int TMDBMovie_ID = 17;
        public const int TMDBVersion = 18;
        public const int TMDBLasModifiedAt = 19;
        public const int TMDBMoviesID = 20;
        #endregion

        #region TracksMusic

        /// <summary>
        /// The music run covers five groups in sequence: tracks 0 to 23, SAS 24 to 32, albums 33 to
        /// 44, SPS 45 to 53 and artists 54 to 63, so changing the size of one group shifts every
        /// later group.
        /// </summary>
        public const int TrackID = 0;
        public const int TrackTitle = 1;
        public const int TrackSearchTitle = 2;
        public const int TrackPath = 3;
        public const int TrackScanDirsID = 4;
        public const int TrackFoldersID = 5;
        public const int TrackRuntime = 6;
        public const int TrackFormat = 7;
        public const int TrackLyric = 8;
        public const int TrackRating = 9;
        public const int TrackHash = 10;
        public const int TrackSize = 11;
        public const int TrackPlayCount = 12;
        public const int TrackBitRate = 13;
        public const int TrackPosition = 14;
        public const int TrackReleaseDate = 15;
        public const int TrackCreateTime = 16;
        public const int TrackUpdateState = 17;
        public const int TrackFileStatus = 18;
        public const int TrackCustom1 = 19;
        public const int TrackCustom2 = 20;
        public const int TrackCustom3 = 21;
        public const int TrackCustom4 = 22;
        public const int TrackCustom5 = 23;


        /// <summary>
        /// SAS positions continue at 24, right after TrackCustom5 at 23.
        /// </summary>
        public const int SASID = 24;
        public const int SASAlbumsID = 25;
        public const int SASSongsID = 26;
        public const int SASSequence = 27;
        public const int SASCustom1 = 28;
        public const int SASCustom2 = 29;
        public const int SASCustom3 = 30;
        public const int SASCustom4 = 31;
        public const int SASCustom5 = 32;

        /// <summary>
        /// Album positions take 33 to 44, after SASCustom5 at 32.
        /// </summary>
        public const int AlbumID = 33;
        public const int AlbumTitle = 34;
        public const int AlbumLanguage = 35;
        public const int AlbumSearchTitle = 36;
        public const int AlbumTotalItem = 37;
        public const int AlbumReleaseDate = 38;
        public const int AlbumUpdateState = 39;
        public const int AlbumCustom1 = 40;
        public const int AlbumCustom2 = 41;
        public const int AlbumCustom3 = 42;
        public const int AlbumCustom4 = 43;
        public const int AlbumCustom5 = 44;

        /// <summary>
        /// SPS positions take 45 to 53, after AlbumCustom5 at 44.
        /// </summary>
        public const int SPSID = 45;
        public const int SPSPersonsID = 46;
        public const int SPSSongsID = 47;
        public const int SPSPersonType = 48;
        public const int SPSCustom1 = 49;
        public const int SPSCustom2 = 50;
        public const int SPSCustom3 = 51;
        public const int SPSCustom4 = 52;
        public const int SPSCustom5 = 53;

        /// <summary>
        /// Artist positions 54 to 63 close the music run.
        /// </summary>
        public const int ArtistID = 54;
        public const int ArtistName = 55;
        public const int ArtistPoster = 56;
        public const int ArtistThumbNail = 57;
        public const int ArtistBiography = 58;
        public const int ArtistCustom1 = 59;
        public const int ArtistCustom2 = 60;
        public const int ArtistCustom3 = 61;
        public const int ArtistCustom4 = 62;
        public const int ArtistCustom5 = 63;
        #endregion

        #region Playlist

        /// <summary>
        /// The playlist run restarts at 0: playlist fields take 0 to 13 and item fields 14 to 22,
        /// followed by the item's track fields.
        /// </summary>
        public const int PLSID = 0;
        public const int PLSName = 1;
        public const int PLSPath = 2;
        public const int PLSFormat = 3;
        public const int PLSScanDirID = 4;
        public const int PLSSize = 5;
        public const int PLSTotalItems = 6;
        public const int PLSCreated = 7;
        public const int PLSUpdateState = 8;
        public const int PLSCust1 = 9;
        public const int PLSCust2 = 10;
        public const int PLSCust3 = 11;
        public const int PLSCust4 = 12;
        public const int PLSCust5 = 13;

        public const int PLSItemID = 14;
        public const int PLSItemPLSID = 15;
        public const int PLSItemSongsID = 16;
        public const int PLSItemSequence = 17;
        public const int PLSItemCust1 = 18;
        public const int PLSItemCust2 = 19;
        public const int PLSItemCust3 = 20;
        public const int PLSItemCust4 = 21;
        public const int PLSItemCust5 = 22;

        /// <summary>
        /// The item track fields repeat the track fields 0 to 23 in the same order, shifted by 23:
        /// TrackPath 3 becomes 26 and TrackCustom5 23 becomes 46, so any change to the track fields
        /// needs the same change here.
        /// </summary>
        public const int PLSItemTrackID = 23;
        public const int PLSItemTrackTitle = 24;
        public const int PLSItemTrackSearchTitle = 25;
        public const int PLSItemTrackPath = 26;
        public const int PLSItemTrackScanDirsID = 27;
        public const int PLSItemTrackFoldersID = 28;
        public const int PLSItemTrackRuntime = 29;
        public const int PLSItemTrackFormat = 30;
        public const int PLSItemTrackLyric = 31;
        public const int PLSItemTrackRating = 32;
        public const int PLSItemTrackHash = 33;
        public const int PLSItemTrackSize = 34;
        public const int PLSItemTrackPlayCount = 35;
        public const int PLSItemTrackBitRate = 36;
        public const int PLSItemTrackPosition = 37;
        public const int PLSItemTrackReleaseDate = 38;
        public const int PLSItemTrackCreateTime = 39;
        public const int PLSItemTrackUpdateState = 40;
        public const int PLSItemTrackFileStatus = 41;
        public const int PLSItemTrackCustom1 = 42;
        public const int PLSItemTrackCustom2 = 43;
        public const int PLSItemTrackCustom3 = 44;
        public const int PLSItemTrackCustom4 = 45;
        public const int PLSItemTrackCustom5 = 46;
        #endregion

        #region Photos
        /// <summary>
        /// The photo run restarts at 0 with 26 photo positions, 0 to 25.
        /// </summary>
        public const int PhotoID = 0;
        public const int PhotoTitle = 1;
        public const int PhotoSearchTitle = 2;
        public const int PhotoPath = 3;
        public const int PhotoScanDirID = 4;
        public const int PhotoThumbnail = 5;
        public const int PhotoPreview = 6;
        public const int PhotoFormat = 7;
        public const int PhotoWidth = 8;
        public const int PhotoHeight = 9;
        public const int PhotoCaptureTime = 10;
        public const int PhotoFocalNo = 11;
        public const int PhotoShutterSpeed = 12;
        public const int PhotoFocalLength = 13;
        public const int PhotoISOSpeed = 14;
        public const int PhotoFlash = 15;
        public const int PhotoModel = 16;
        public const int PhotoSize = 17;
        public const int PhotoCreateTime = 18;
        public const int PhotoUpdateState = 19;
        public const int PhotoFileStatus = 20;
        public const int PhotoCustom1 = 21;
        public const int PhotoCustom2 = 22;
        public const int PhotoCustom3 = 23;
        public const int PhotoCustom4 = 24;
        public const int PhotoCustom5 = 25;

        /// <summary>
        /// PhotoDt positions continue at 26 to 33.
        /// </summary>
        public const int PhotoDtID = 26;
        public const int PhotoDtCapTime = 27;
        public const int PhotoDtTotalItem = 28;
        public const int PhotoDtCustom1 = 29;
        public const int PhotoDtCustom2 = 30;
        public const int PhotoDtCustom3 = 31;
        public const int PhotoDtCustom4 = 32;
        public const int PhotoDtCustom5 = 33;

        /// <summary>
        /// Album-photo positions take 34 to 42, after PhotoDtCustom5 at 33.
        /// </summary>
        public const int PhotoAlbumPhotoID = 34;
        public const int PhotoAlbumPhotoAlbumID = 35;
        public const int PhotoAlbumPhotoPhotosID = 36;
        public const int PhotoAlbumPhotoSequence = 37;
        public const int PhotoAlbumPhotoCustom1 = 38;
        public const int PhotoAlbumPhotoCustom2 = 39;
        public const int PhotoAlbumPhotoCustom3 = 40;
        public const int PhotoAlbumPhotoCustom4 = 41;
        public const int PhotoAlbumPhotoCustom5 = 42;

        /// <summary>
        /// Photo album positions 43 to 53 close the photo run, so its highest position is 53.
        /// </summary>
        public const int PhotoAlbumsID = 43;
        public const int PhotoAlbumsTitle = 44;
        public const int PhotoAlbumsSearchTitle = 45;
        public const int PhotoAlbumsPath = 46;
        public const int PhotoAlbumsTotalItem = 47;
        public const int PhotoAlbumsCreateTime = 48;
        public const int PhotoAlbumsCustom1 = 49;
        public const int PhotoAlbumsCustom2 = 50;
        public const int PhotoAlbumsCustom3 = 51;
        public const int PhotoAlbumsCustom4 = 52;
        public const int PhotoAlbumsCustom5 = 53;

        #endregion
    }
}
