-- Sample data for tries and tests: a small library as the player would have filed it, to load
-- into a media.db made from schema.sql (sqlite3 media.db < schema.sql; sqlite3 media.db < sample.sql).
-- Every item is filled in all the tables the program's tree and detail queries join, so each shows:
--   movies   The Glass Harbour (two files, CD1/CD2), Orchard Street (watched), Lantern Season
--   TV       The Quarry: Season 1 (Chalk - watched, Spoil Heap), Season 2 (Blasting Day)
--   music    Salt Roads by Tidewater Choir (3 tracks), Night Ferry by Fenna Lowe (2 tracks)
--   playlist Evening Mix (3 tracks)
--   photos   album Coast Walk (2 photos)
-- The titles are those of the web stand-in's catalogue (stubs/web/catalogue.json), so online lookups
-- find them. Paths are player paths under the one scan folder (share "Media"); its Windows folder is
-- a setting of the program (Paths dialog), not part of media.db. Texts are stored as the program
-- stores them (' as &apos;, & as &amp;).

INSERT INTO SCAN_DIRS (ID, DIRECTORY, CATEGORY, STATUS) VALUES
 (1, '/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/', '63', '3');

-- Shows. TITLE_TYPE: 1 movie, 2 TV series, 5 season, 3 episode. UPDATE_STATE 6: edited.
INSERT INTO SHOWS (ID, TITLE, SEARCH_TITLE, TOTAL_ITEM, YEAR, RELEASE_DATE, RATING, PARENTAL_CONTROL,
    RUNTIME, CREATE_TIME, TTID, UPDATE_STATE, TITLE_TYPE, CONTENT_ID, CONTENT_TTID) VALUES
 (1,  'The Glass Harbour',    'Glass Harbour',       2, '2004', '2004-05-14', '7.4', 'PG-13', 7080, '2012-03-01 20:00:00', 'tt0910001', '6', '1', '', 'tmdb91001'),
 (2,  'Orchard Street',       'Orchard Street',      1, '1998', '1998-10-09', '6.8', 'PG',    5820, '2012-03-02 20:00:00', 'tt0910002', '6', '1', '', 'tmdb91002'),
 (3,  'Lantern Season',       'Lantern Season',      1, '2011', '2011-02-25', '8.1', 'PG-13', 7860, '2012-03-03 20:00:00', 'tt0910003', '6', '1', '', 'tmdb91003'),
 (10, 'The Quarry',           'Quarry',              3, '2009', '2009-09-14', '8.2', 'TV-14', 0,    '2012-04-01 20:00:00', 'tt0920001', '6', '2', '', '78001'),
 (11, 'The Quarry Season 1',  'Quarry Season 1',     2, '2009', '2009-09-14', '8.2', 'TV-14', 0,    '2012-04-01 20:00:00', 'tt0920001', '6', '5', '', '78001'),
 (12, 'The Quarry Season 2',  'Quarry Season 2',     1, '2010', '2010-10-04', '8.2', 'TV-14', 0,    '2012-04-01 20:00:00', 'tt0920001', '6', '5', '', '78001'),
 (13, 'Chalk',                'Chalk',               1, '2009', '2009-09-14', '8.0', 'TV-14', 2700, '2012-04-01 20:00:00', '',          '6', '3', '', '330101'),
 (14, 'Spoil Heap',           'Spoil Heap',          1, '2009', '2009-09-21', '7.9', 'TV-14', 2700, '2012-04-01 20:00:00', '',          '6', '3', '', '330102'),
 (15, 'Blasting Day',         'Blasting Day',        1, '2010', '2010-10-04', '8.3', 'TV-14', 2700, '2012-04-02 20:00:00', '',          '6', '3', '', '330201');

INSERT INTO SYNOPSISES (ID, SUMMARY, TAGLINE) VALUES
 (1,  'A harbour pilot finds a drowned man and a harbour that keeps its secrets.', ''),
 (2,  'Three brothers try to save the family orchard.', ''),
 (3,  'When the lights over the valley return, a surveyor goes looking.', ''),
 (10, 'A chalk quarry, a closed village and a detective who grew up there.', ''),
 (11, '', ''),
 (12, '', ''),
 (13, 'A body turns up at the foot of the east face.', ''),
 (14, 'The village closes ranks around the quarry foreman.', ''),
 (15, 'A scheduled blast is moved forward, and someone knew.', '');

-- Images are set with the program (Select images); the rows only have to exist.
INSERT INTO VIDEO_POSTERS (ID, POSTER, THUMBNAIL, WALLPAPER, CREATE_TIME) VALUES
 (1, '', '', '', '2012-03-01 20:00:00'), (2, '', '', '', '2012-03-02 20:00:00'),
 (3, '', '', '', '2012-03-03 20:00:00'), (10, '', '', '', '2012-04-01 20:00:00'),
 (11, '', '', '', '2012-04-01 20:00:00'), (12, '', '', '', '2012-04-01 20:00:00'),
 (13, '', '', '', '2012-04-01 20:00:00'), (14, '', '', '', '2012-04-01 20:00:00'),
 (15, '', '', '', '2012-04-02 20:00:00');

INSERT INTO VIDEOS (ID, PATH, FILE_TYPE, SCAN_DIRS_ID, CREATE_TIME, UPDATE_STATE, FILE_STATUS, SIZE,
    THREE_D, RESOLUTION, PLAY_COUNT) VALUES
 (1, '/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/Movies/The Glass Harbour (2004)/The Glass Harbour CD1.avi', '43', 1, '2012-03-01 20:00:00', '6', '', '734003200', '0', '720x400', 0),
 (2, '/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/Movies/The Glass Harbour (2004)/The Glass Harbour CD2.avi', '43', 1, '2012-03-01 20:00:00', '6', '', '731906048', '0', '720x400', 0),
 (3, '/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/Movies/Orchard Street (1998).mkv', '43', 1, '2012-03-02 20:00:00', '6', '', '4404019200', '0', '1920x1080', 1),
 (4, '/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/Movies/Lantern Season (2011).mkv', '43', 1, '2012-03-03 20:00:00', '6', '', '8808038400', '0', '1920x1080', 0),
 (5, '/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/TV/The Quarry/Season 1/The Quarry S01E01.mkv', '43', 1, '2012-04-01 20:00:00', '6', '', '1101004800', '0', '1280x720', 1),
 (6, '/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/TV/The Quarry/Season 1/The Quarry S01E02.mkv', '43', 1, '2012-04-01 20:00:00', '6', '', '1101004800', '0', '1280x720', 0),
 (7, '/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/TV/The Quarry/Season 2/The Quarry S02E01.mkv', '43', 1, '2012-04-02 20:00:00', '6', '', '1101004800', '0', '1280x720', 0);

INSERT INTO SHOWS_VIDEOS (ID, SHOWS_ID, VIDEOS_ID) VALUES
 (1, 1, 1), (2, 1, 2), (3, 2, 3), (4, 3, 4), (5, 13, 5), (6, 14, 6), (7, 15, 7);

INSERT INTO VIDEO_PROPERTIES (ID, RUNTIME, RESOLUTION, WIDTH, HEIGHT, ASPECT_RATIO, SYSTEM, VIDEO_CODEC, FPS) VALUES
 (1, 3540, '720x400',   '720',  '400',  '1.800', 'PAL', 'XVID', '25.000'),
 (2, 3540, '720x400',   '720',  '400',  '1.800', 'PAL', 'XVID', '25.000'),
 (3, 5820, '1920x1080', '1920', '1080', '1.778', 'NTSC', 'AVC', '23.976'),
 (4, 7860, '1920x1080', '1920', '1080', '2.400', 'NTSC', 'AVC', '23.976'),
 (5, 2700, '1280x720',  '1280', '720',  '1.778', 'PAL', 'AVC', '25.000'),
 (6, 2700, '1280x720',  '1280', '720',  '1.778', 'PAL', 'AVC', '25.000'),
 (7, 2700, '1280x720',  '1280', '720',  '1.778', 'PAL', 'AVC', '25.000');

-- EPISODE_ID: the episode's show; SERIES_ID and SEASON_ID: its series and season shows.
INSERT INTO EPISODES (ID, EPISODE_ID, SERIES_ID, SEASON_ID, SEASON, EPISODE) VALUES
 (1, 13, 10, 11, '1', '1'), (2, 14, 10, 11, '1', '2'), (3, 15, 10, 12, '2', '1');

INSERT INTO VIDEO_SUBTITLES (ID, VIDEOS_ID, FILE_NAME, LANGUAGE, SIZE, CREATE_TIME, TYPE) VALUES
 (1, 4, 'Lantern Season (2011).srt', 'English', '61440', '2012-03-03 20:00:00', 'EXTERNAL');

INSERT INTO VIDEO_GENRES (ID, NAME) VALUES
 (1, 'Drama'), (2, 'Thriller'), (3, 'Comedy'), (4, 'Family'), (5, 'Science Fiction'), (6, 'Crime');
INSERT INTO SHOWS_GENRES (ID, GENRES_ID, SHOWS_ID) VALUES
 (1, 1, 1), (2, 2, 1), (3, 3, 2), (4, 4, 2), (5, 5, 3), (6, 6, 10), (7, 1, 10), (8, 6, 13);

INSERT INTO KEYWORDS (ID, KEYWORD) VALUES (1, 'harbour'), (2, 'corruption'), (3, 'brothers'), (4, 'valley');
INSERT INTO SHOWS_KEYWORDS (ID, KEYWORDS_ID, SHOWS_ID) VALUES (1, 1, 1), (2, 2, 1), (3, 3, 2), (4, 4, 3);

INSERT INTO VIDEO_PERSONS (ID, NAME) VALUES
 (1, 'Mara O&apos;Keefe'), (2, 'Alma Strand'), (3, 'Dev Alcott'), (4, 'Roy Penhale'),
 (5, 'Kaia Brandt'), (6, 'Noor Castell'), (7, 'Hollis Grange');
INSERT INTO SHOWS_PERSONS (ID, PERSONS_ID, SHOWS_ID, PERSON_TYPE) VALUES
 (1, 1, 1, 'CAST'), (2, 2, 1, 'DIRECTOR'), (3, 3, 2, 'CAST'), (4, 4, 2, 'DIRECTOR'),
 (5, 5, 3, 'CAST'), (6, 6, 3, 'DIRECTOR'), (7, 7, 10, 'CAST'), (8, 7, 13, 'CAST');

-- The player's index: each show but episodes under the first letter of its search title.
INSERT INTO SHOW_GROUPS (ID, NAME) VALUES (1, 'G'), (2, 'O'), (3, 'L'), (4, 'Q');
INSERT INTO SHOW_GROUPS_SHOWS (ID, GROUPS_ID, SHOWS_ID) VALUES
 (1, 1, 1), (2, 2, 2), (3, 3, 3), (4, 4, 10), (5, 4, 11), (6, 4, 12);

-- Music.
INSERT INTO SONG_PERSONS (ID, NAME) VALUES (1, 'Tidewater Choir'), (2, 'Fenna Lowe');
INSERT INTO SONG_GROUPS (ID, NAME) VALUES (1, 'S'), (2, 'N'), (3, 'T'), (4, 'F');
INSERT INTO SONG_ALBUMS (ID, TITLE, LANGUAGE, SEARCH_TITLE, TOTAL_ITEM, RELEASE_DATE, UPDATE_STATE) VALUES
 (1, 'Salt Roads', 'English', 'Salt Roads', 3, '2007-06-04', '6'),
 (2, 'Night Ferry', 'English', 'Night Ferry', 2, '2010-11-22', '6');
INSERT INTO SONG_ALBUM_POSTERS (ID, POSTER, THUMBNAIL, CREATE_TIME) VALUES
 (1, '', '', '2012-05-01 20:00:00'), (2, '', '', '2012-05-02 20:00:00');
-- CUSTOM1 of an album artist: the index group of the artist's name.
INSERT INTO SONG_PERSONS_SONG_ALBUMS (ID, PERSONS_ID, ALBUMS_ID, PERSON_TYPE, CUSTOM1) VALUES
 (1, 1, 1, 'ARTIST', '3'), (2, 2, 2, 'ARTIST', '4');
INSERT INTO SONG_GROUPS_SONG_ALBUMS (ID, GROUPS_ID, ALBUMS_ID) VALUES (1, 1, 1), (2, 2, 2);
INSERT INTO SONG_GENRES (ID, NAME) VALUES (1, 'Folk'), (2, 'Jazz');
INSERT INTO SONG_GENRES_SONG_ALBUMS (ID, GENRES_ID, ALBUMS_ID) VALUES (1, 1, 1), (2, 2, 2);

INSERT INTO SONGS (ID, TITLE, SEARCH_TITLE, PATH, SCAN_DIRS_ID, RUNTIME, FORMAT, RATING, SIZE,
    PLAY_COUNT, BIT_RATE, TRACK_POSITION, RELEASE_DATE, CREATE_TIME, UPDATE_STATE) VALUES
 (1, 'Low Tide',       'Low Tide',       '/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/Music/Tidewater Choir/Salt Roads/01 - Low Tide.mp3',       1, '214', 'mp3', '0', '5150720', 2, '192', '1', '2007-06-04', '2012-05-01 20:00:00', '6'),
 (2, 'The Causeway',   'Causeway',       '/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/Music/Tidewater Choir/Salt Roads/02 - The Causeway.mp3',   1, '187', 'mp3', '0', '4499456', 0, '192', '2', '2007-06-04', '2012-05-01 20:00:00', '6'),
 (3, 'Salt Roads',     'Salt Roads',     '/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/Music/Tidewater Choir/Salt Roads/03 - Salt Roads.mp3',     1, '251', 'mp3', '0', '6033408', 0, '192', '3', '2007-06-04', '2012-05-01 20:00:00', '6'),
 (4, 'Lights Aboard',  'Lights Aboard',  '/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/Music/Fenna Lowe/Night Ferry/01 - Lights Aboard.mp3', 1, '302', 'mp3', '0', '9666560', 0, '256', '1', '2010-11-22', '2012-05-02 20:00:00', '6'),
 (5, 'Harbour Clock',  'Harbour Clock',  '/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/Music/Fenna Lowe/Night Ferry/02 - Harbour Clock.mp3', 1, '276', 'mp3', '0', '8835072', 0, '256', '2', '2010-11-22', '2012-05-02 20:00:00', '6');
INSERT INTO SONG_ALBUMS_SONGS (ID, ALBUMS_ID, SONGS_ID, SEQUENCE) VALUES
 (1, 1, 1, '1'), (2, 1, 2, '2'), (3, 1, 3, '3'), (4, 2, 4, '1'), (5, 2, 5, '2');
INSERT INTO SONG_PERSONS_SONGS (ID, PERSONS_ID, SONGS_ID, PERSON_TYPE) VALUES
 (1, 1, 1, 'ARTIST'), (2, 1, 2, 'ARTIST'), (3, 1, 3, 'ARTIST'), (4, 2, 4, 'ARTIST'), (5, 2, 5, 'ARTIST');
INSERT INTO SONG_GENRES_SONGS (ID, GENRES_ID, SONGS_ID) VALUES (1, 1, 1), (2, 1, 2), (3, 1, 3), (4, 2, 4), (5, 2, 5);

-- A playlist kept in the database (no file of its own), its tracks in sequence 1, 2, 3.
INSERT INTO SONG_PLS (ID, NAME, PATH, FORMAT, TOTAL_ITEM, CREATE_TIME, UPDATE_STATE) VALUES
 (1, 'Evening Mix', 'MUSIC/PLAYLIST/Evening Mix.M3U', '', 3, '2012-05-03 20:00:00', '6');
INSERT INTO SONG_PLS_ITEM (ID, PLS_ID, SONGS_ID, SEQUENCE) VALUES (1, 1, 4, '1'), (2, 1, 1, '2'), (3, 1, 5, '3');

-- Photos. PHOTO_DATE is the player's index by capture day.
INSERT INTO PHOTO_ALBUMS (ID, TITLE, SEARCH_TITLE, PATH, TOTAL_ITEM, CREATE_TIME) VALUES
 (1, 'Coast Walk', 'Coast Walk', 'Coast Walk', 2, '2012-06-01 20:00:00');
INSERT INTO PHOTOS (ID, TITLE, SEARCH_TITLE, PATH, SCAN_DIRS_ID, THUMBNAIL, PREVIEW, FORMAT, WIDTH, HEIGHT,
    CAPTURE_TIME, F_NUMBER, SHUTTLE_SPEED, FOCAL_LENGTH, ISO_SPEED, FLASH, MODEL, SIZE, CREATE_TIME, UPDATE_STATE) VALUES
 (1, 'IMG_0101', 'IMG_0101', '/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/Photos/Coast Walk/IMG_0101.jpg', 1, '', '', 'jpg', '640', '480',
     '2012:05:19 10:31:05', 'f/8', '1/250', '35 mm', '100', 'No flash', 'Sample Camera', '184320', '2012-06-01 20:00:00', '6'),
 (2, 'IMG_0102', 'IMG_0102', '/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/Photos/Coast Walk/IMG_0102.jpg', 1, '', '', 'jpg', '480', '640',
     '2012:05:19 11:02:40', 'f/5.6', '1/125', '50 mm', '200', 'No flash', 'Sample Camera', '172032', '2012-06-01 20:00:00', '6');
INSERT INTO PHOTO_ALBUMS_PHOTOS (ID, PHOTO_ALBUMS_ID, PHOTOS_ID, SEQUENCE) VALUES (1, 1, 1, '1'), (2, 1, 2, '2');
INSERT INTO PHOTO_DATE (ID, CAPTURE_TIME, TOTAL_ITEM) VALUES (1, '2012:05:19', 2);
