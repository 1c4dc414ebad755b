using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>
    /// Images: loading and saving, resizing, the photo effects, the overlays (badges) drawn on
    /// posters and thumbnails, embedded album art and the photo metadata.
    /// </summary>
    internal static partial class NMJCommon
    {
        // The player's poster width: overlays drawn on smaller images (thumbnails) take the
        // "_thumb" variant of the overlay art.
        private const int iPosterWidth = 220;
        // The corners of the audio and video codec overlays (see MergeTwoImages).
        private const int iAudioOverlayPos = 2;
        private const int iCodecOverlayPos = 3;

        /// <summary>
        /// Loads an image without keeping its file open, so the file can be overwritten while the
        /// image is shown. Returns null when the file can't be read as an image; with ShowError
        /// the user is told so.
        /// </summary>
        internal static Image ImageFromFile(string FileName, bool ShowError)
        {
            Image img = null;
            try
            {
                MemoryStream msImage = new MemoryStream(File.ReadAllBytes(FileName));
                img = Image.FromStream(msImage);
                // Mono's libgdiplus reads a photo's EXIF values only when it loads from a file name
                // (and keeps no file open there), so a photo that came without them is read again.
                if (img.PropertyIdList.Length == 0 && (img.RawFormat.Equals(ImageFormat.Jpeg) || img.RawFormat.Equals(ImageFormat.Tiff)))
                {
                    Image imgFile = Image.FromFile(Path.GetFullPath(FileName));
                    if (imgFile.PropertyIdList.Length > 0)
                    {
                        img.Dispose();
                        img = imgFile;
                    }
                    else
                    {
                        imgFile.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                img = null;
                if (ShowError)
                {
                    MessageBox.Show(strings.UnableDisplayImage + "\n\n" + FileName + "\n\n" + ex.Message, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            return img;
        }

        /// <summary>
        /// Saves the image as a JPEG of the given quality (0-100), adding ".jpg" to a path without
        /// it and creating the folder when needed. Returns the path that was written.
        /// </summary>
        internal static string saveJpeg(string FilePath, Bitmap img, long Quality)
        {
            if (!FilePath.ToLower().EndsWith(".jpg") && !FilePath.ToLower().EndsWith(".jpeg"))
            {
                FilePath += ".jpg";
            }
            if (FilePath.LastIndexOf("\\") > 0 && !Directory.Exists(FilePath.Substring(0, FilePath.LastIndexOf("\\"))))
            {
                Directory.CreateDirectory(FilePath.Substring(0, FilePath.LastIndexOf("\\")));
            }

            ImageCodecInfo icJpeg = null;
            foreach (ImageCodecInfo ic in ImageCodecInfo.GetImageEncoders())
            {
                if (ic.MimeType == "image/jpeg")
                {
                    icJpeg = ic;
                }
            }
            EncoderParameters epQuality = new EncoderParameters(1);
            epQuality.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Quality);

            // Written through a stream: the image may have been loaded from this same file.
            using (MemoryStream msJpeg = new MemoryStream())
            {
                img.Save(msJpeg, icJpeg, epQuality);
                File.WriteAllBytes(FilePath, msJpeg.ToArray());
            }
            return FilePath;
        }

        /// <summary>
        /// Returns a copy of the image at the given size. With KeepAspect the image is scaled to
        /// fit inside the size without changing its shape, so one side may come out shorter.
        /// </summary>
        internal static Image resizeImage(Image img, Size size, bool KeepAspect)
        {
            int iWidth = size.Width;
            int iHeight = size.Height;
            if (KeepAspect)
            {
                double dScale = Math.Min((double)size.Width / img.Width, (double)size.Height / img.Height);
                iWidth = Math.Max(1, (int)Math.Round(img.Width * dScale));
                iHeight = Math.Max(1, (int)Math.Round(img.Height * dScale));
            }

            Bitmap bmResized = new Bitmap(iWidth, iHeight);
            using (Graphics g = Graphics.FromImage(bmResized))
            using (ImageAttributes ia = new ImageAttributes())
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                // Stops the edge pixels from fading into the transparent border.
                ia.SetWrapMode(WrapMode.TileFlipXY);
                g.DrawImage(img, new Rectangle(0, 0, iWidth, iHeight), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, ia);
            }
            return bmResized;
        }

        /// <summary>
        /// Draws the overlay on a copy of the image in one of its corners (Position 0 top left,
        /// 1 top right, 2 bottom left, 3 bottom right), Margin pixels in from the edges. The overlay
        /// art is made for images of TargetSize and is scaled with the image's width. Returns null
        /// when either image is missing.
        /// </summary>
        internal static Bitmap MergeTwoImages(Image BaseImage, Image Overlay, int Margin, int Position, Size TargetSize)
        {
            if (BaseImage == null || Overlay == null)
            {
                return null;
            }
            double dScale = TargetSize.Width > 0 ? (double)BaseImage.Width / TargetSize.Width : 1;
            int iWidth = (int)Math.Round(Overlay.Width * dScale);
            int iHeight = (int)Math.Round(Overlay.Height * dScale);
            int iX = (Position == 1 || Position == 3) ? BaseImage.Width - iWidth - Margin : Margin;
            int iY = (Position == 2 || Position == 3) ? BaseImage.Height - iHeight - Margin : Margin;

            Bitmap bmMerged = new Bitmap(BaseImage.Width, BaseImage.Height);
            using (Graphics g = Graphics.FromImage(bmMerged))
            using (ImageAttributes ia = new ImageAttributes())
            {
                g.DrawImage(BaseImage, 0, 0, BaseImage.Width, BaseImage.Height);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                // Keeps the scaled overlay's edges from fading into the poster.
                ia.SetWrapMode(WrapMode.TileFlipXY);
                g.DrawImage(Overlay, new Rectangle(iX, iY, iWidth, iHeight), 0, 0, Overlay.Width, Overlay.Height, GraphicsUnit.Pixel, ia);
            }
            return bmMerged;
        }

        /// <summary>
        /// Draws the overlays that the options turn on (OverlaysOn: the resolution and rating
        /// badges at their chosen corners; with OverlayAudioOn and OverlayCodecOn also the audio
        /// badge, bottom left, and the video codec badge, bottom right) on a poster or thumbnail
        /// of the given size. Overlay art that isn't in the Overlays folder is skipped.
        /// </summary>
        internal static Image MergeTwoImages(Image img, int VideoWidth, string ContainerType, string AudioCodec, string Rating, Size size, string VidCodec)
        {
            if (img == null || GetParam("OverlaysOn", "") != "True")
            {
                return img;
            }
            img = AddOverlay(img, GetResolutionOverlayName(ContainerType, VideoWidth), OverlayPosition("OverlayPosition"), size);
            if (GetParam("OverlayAudioOn", "") == "True")
            {
                img = AddOverlay(img, GetAudioOverlayName(AudioCodec), iAudioOverlayPos, size);
            }
            if (GetParam("OverlayCodecOn", "") == "True" && VidCodec != null && VidCodec.Trim() != "")
            {
                img = AddOverlay(img, VidCodec.Trim().Replace(" ", "").ToLower() + ".png", iCodecOverlayPos, size);
            }
            double dRating = 0;
            if (Rating != null && double.TryParse(Rating, NumberStyles.Float, CultureInfo.InvariantCulture, out dRating) && dRating > 0)
            {
                img = AddOverlay(img, "rating_" + (Convert.ToInt16(dRating) * 10).ToString() + ".png", OverlayPosition("OverlayRatingPos"), size);
            }
            return img;
        }

        /// <summary>
        /// Draws an audio overlay (a file of the Overlays folder, e.g. "DTS.png", with its
        /// "_thumb" variant for the thumbnail) on the poster and thumbnail of a show, and saves
        /// them in place.
        /// </summary>
        internal static void OverlayAudio(string OverlayFile, string ShowID, string DBPath, string NMJFolder, string NMJFolderPath, Size PosterSize, Size ThumbnailSize)
        {
            if (!File.Exists(OverlaysFolder() + OverlayFile))
            {
                MessageBox.Show(strings.OverlayErrorMessage + "\n\n" + OverlaysFolder() + OverlayFile, strings.OverlayError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DataTable dt = GetTable("SELECT POSTER, THUMBNAIL FROM VIDEO_POSTERS WHERE ID=@ID", DBPath, new SQLiteParameter("@ID", ShowID));
            if (dt.Rows.Count > 0)
            {
                int Pos = iAudioOverlayPos;
                OverlayImageFile(dt.Rows[0]["POSTER"].ToString(), OverlayFile, Pos, PosterSize, NMJFolder, NMJFolderPath, DBPath);
                OverlayImageFile(dt.Rows[0]["THUMBNAIL"].ToString(), OverlayFile, Pos, ThumbnailSize, NMJFolder, NMJFolderPath, DBPath);
            }
        }

        /// <summary>
        /// The resolution overlay's file name for a video: DVD and Blu-ray folders (and ISO
        /// images, by their width) get their disc badge, other files a badge for their width;
        /// "" when the width is unknown.
        /// </summary>
        internal static string GetResolutionOverlayName(string ContainerType, int VideoWidth)
        {
            string sContainer = (ContainerType ?? "").ToUpper().Replace("-", "").Replace(" ", "");
            if (sContainer.Contains("BLURAY") || sContainer.Contains("BDMV") || (sContainer == "ISO" && VideoWidth > 720))
            {
                return "bluray.png";
            }
            if (sContainer.Contains("DVD") || sContainer.Contains("VIDEO_TS") || sContainer == "ISO")
            {
                return "dvd.png";
            }
            if (VideoWidth >= 3500)
            {
                return "2160p.png";
            }
            if (VideoWidth >= 1800)
            {
                return "1080p.png";
            }
            if (VideoWidth >= 1200)
            {
                return "720p.png";
            }
            if (VideoWidth > 0)
            {
                return "sd.png";
            }
            return "";
        }

        /// <summary>
        /// Sepia tone: each pixel's grey value, warmed by the intensity (0-100) in red and green
        /// and cooled by it in blue.
        /// </summary>
        internal static Image SepiaProcess(Image img, int Intensity)
        {
            Bitmap bmSepia = new Bitmap(img);
            byte[] bPixels = ReadPixels(bmSepia);
            for (int i = 0; i < bPixels.Length; i += 4)
            {
                int iGrey = (int)(0.299 * bPixels[i + 2] + 0.587 * bPixels[i + 1] + 0.114 * bPixels[i]);
                bPixels[i + 2] = (byte)Math.Min(255, iGrey + 2 * Intensity);
                bPixels[i + 1] = (byte)Math.Min(255, iGrey + Intensity);
                bPixels[i] = (byte)Math.Max(0, iGrey - Intensity);
            }
            WritePixels(bmSepia, bPixels);
            return bmSepia;
        }

        /// <summary>
        /// A greyscale copy of the image (each pixel's luminance).
        /// </summary>
        internal static Image ApplyGreyscale(Image img)
        {
            Bitmap bmGrey = new Bitmap(img);
            byte[] bPixels = ReadPixels(bmGrey);
            for (int i = 0; i < bPixels.Length; i += 4)
            {
                byte bGrey = (byte)(0.299 * bPixels[i + 2] + 0.587 * bPixels[i + 1] + 0.114 * bPixels[i]);
                bPixels[i] = bGrey;
                bPixels[i + 1] = bGrey;
                bPixels[i + 2] = bGrey;
            }
            WritePixels(bmGrey, bPixels);
            return bmGrey;
        }

        /// <summary>
        /// The image held in a Base64 string.
        /// </summary>
        internal static Image Base64ToImage(string Base64)
        {
            MemoryStream msImage = new MemoryStream(Convert.FromBase64String(Base64));
            return Image.FromStream(msImage);
        }

        /// <summary>
        /// Splits the embedded art of a media file, Base64 images separated by " / " as the media
        /// information gives them, into one Base64 string per image.
        /// </summary>
        internal static ArrayList SplitBase64(string Base64List)
        {
            ArrayList alImages = new ArrayList();
            foreach (string s in (Base64List ?? "").Split(new string[] { " / " }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (s.Trim() != "")
                {
                    alImages.Add(s.Trim());
                }
            }
            return alImages;
        }

        /// <summary>
        /// The first picture embedded in the album's tracks (in track order), or null when none
        /// of them carries one.
        /// </summary>
        internal static Image GetFirstAlbumEmbeddedImage(string AlbumID, string DBPath)
        {
            DataTable dt = GetTable("SELECT SONGS.PATH FROM SONGS, SONG_ALBUMS_SONGS WHERE SONG_ALBUMS_SONGS.ALBUMS_ID=@ID AND SONGS.ID=SONG_ALBUMS_SONGS.SONGS_ID ORDER BY SONGS.ID", DBPath, new SQLiteParameter("@ID", AlbumID));
            foreach (DataRow dr in dt.Rows)
            {
                string[] sPath = PCHToWindowsPath(dr["PATH"].ToString(), DBPath);
                if (sPath[3] != "" && File.Exists(sPath[3]))
                {
                    // Entry 10 of a track's media information is its embedded art.
                    ArrayList alMedia = GetAudioMediaInfo(sPath[3]);
                    ArrayList alArt = alMedia.Count > 10 ? SplitBase64(alMedia[10].ToString()) : new ArrayList();
                    if (alArt.Count > 0)
                    {
                        try
                        {
                            return Base64ToImage(alArt[0].ToString());
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// One EXIF value of a photo as text: dates as yyyy-MM-dd HH:mm:ss, the exposure time as
        /// a fraction of a second (1/250) or in seconds, other fractions as decimals, numbers and
        /// texts as they are; "" when the photo lacks it.
        /// </summary>
        internal static string GetImageMetadata(PropertyTagId Tag, ImageInfo Info)
        {
            PropertyItem pi = Info.GetProperty(Tag);
            if (pi == null || pi.Value == null)
            {
                return "";
            }
            // libgdiplus hands the numbers over in the photo's byte order, GDI+ in the machine's. Its
            // ResolutionUnit (1 to 3, added by libexif where the file lacks it) starts with 0 in a big-endian ("MM") photo.
            byte[] bValue = (byte[])pi.Value.Clone();
            PropertyItem piUnit = Info.GetProperty(PropertyTagId.ResolutionUnit);
            int iSize = pi.Type == 3 ? 2 : 4;
            for (int i = 0; piUnit != null && piUnit.Value[0] == 0 && pi.Type > 2 && i + iSize <= bValue.Length; i += iSize)
            {
                Array.Reverse(bValue, i, iSize);
            }
            switch (pi.Type)
            {
                case 2: // ASCII
                    string sText = Encoding.ASCII.GetString(pi.Value).TrimEnd('\0').Trim();
                    if (Tag == PropertyTagId.DateTime && sText.Length >= 10 && sText[4] == ':' && sText[7] == ':')
                    {
                        sText = sText.Substring(0, 4) + "-" + sText.Substring(5, 2) + "-" + sText.Substring(8);
                    }
                    return sText;
                case 3: // SHORT
                    return BitConverter.ToUInt16(bValue, 0).ToString();
                case 4: // LONG
                    return BitConverter.ToUInt32(bValue, 0).ToString();
                case 5: // RATIONAL
                case 10: // SRATIONAL
                    double dNum = pi.Type == 5 ? BitConverter.ToUInt32(bValue, 0) : BitConverter.ToInt32(bValue, 0);
                    double dDen = pi.Type == 5 ? BitConverter.ToUInt32(bValue, 4) : BitConverter.ToInt32(bValue, 4);
                    if (dDen == 0)
                    {
                        return "";
                    }
                    if (Tag == PropertyTagId.ExifExposureTime && dNum > 0 && dNum < dDen)
                    {
                        return "1/" + Math.Round(dDen / dNum).ToString(CultureInfo.InvariantCulture);
                    }
                    return (dNum / dDen).ToString("0.##", CultureInfo.InvariantCulture);
            }
            return "";
        }

        // The Overlays folder beside the program (Mono gives the program's path in Unix form).
        private static string OverlaysFolder()
        {
            string sExe = Application.ExecutablePath.Replace('/', '\\');
            return sExe.Substring(0, sExe.LastIndexOf("\\") + 1) + "Overlays\\";
        }

        // An overlay corner kept in the settings (0, top left, when it isn't set).
        private static int OverlayPosition(string Param)
        {
            int iPos = 0;
            int.TryParse(GetParam(Param, ""), out iPos);
            return iPos;
        }

        // Draws an overlay of the Overlays folder on the image ("_thumb" art below poster size);
        // the image is returned unchanged when the overlay art isn't there.
        private static Image AddOverlay(Image img, string OverlayFile, int Position, Size size)
        {
            if (OverlayFile == "")
            {
                return img;
            }
            if (size.Width < iPosterWidth)
            {
                OverlayFile = OverlayFile.Replace(".png", "_thumb.png");
            }
            if (!File.Exists(OverlaysFolder() + OverlayFile))
            {
                return img;
            }
            Image imgOverlay = ImageFromFile(OverlaysFolder() + OverlayFile, false);
            Bitmap bmMerged = MergeTwoImages(img, imgOverlay, 0, Position, size);
            return bmMerged ?? img;
        }

        // Draws an overlay on a saved poster or thumbnail (a player path) and saves it in place.
        private static void OverlayImageFile(string PlayerPath, string OverlayFile, int Position, Size size, string NMJFolder, string NMJFolderPath, string DBPath)
        {
            if (PlayerPath == null || PlayerPath.Trim() == "")
            {
                return;
            }
            string sFilename = GetImageWindowsPath(PlayerPath, NMJFolder, NMJFolderPath, DBPath);
            if (sFilename != null && File.Exists(sFilename))
            {
                Image imgImage = ImageFromFile(sFilename, true);
                if (imgImage != null)
                {
                    Image imgMerged = AddOverlay(imgImage, OverlayFile, Position, size);
                    if (imgMerged != imgImage)
                    {
                        saveJpeg(sFilename, new Bitmap(imgMerged), 100);
                    }
                }
            }
        }

        // The pixels of a bitmap as 32 bpp BGRA bytes.
        private static byte[] ReadPixels(Bitmap bm)
        {
            BitmapData bd = bm.LockBits(new Rectangle(0, 0, bm.Width, bm.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            byte[] bPixels = new byte[bd.Stride * bm.Height];
            Marshal.Copy(bd.Scan0, bPixels, 0, bPixels.Length);
            bm.UnlockBits(bd);
            return bPixels;
        }

        private static void WritePixels(Bitmap bm, byte[] bPixels)
        {
            BitmapData bd = bm.LockBits(new Rectangle(0, 0, bm.Width, bm.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            Marshal.Copy(bPixels, 0, bd.Scan0, bPixels.Length);
            bm.UnlockBits(bd);
        }

        // The audio overlay for a codec given as "format!profile" (as the media information
        // gives it), "" when there is none for it.
        private static string GetAudioOverlayName(string AudioCodec)
        {
            string[] sParts = (AudioCodec ?? "").ToUpper().Split('!');
            string sFormat = sParts[0].Trim();
            string sAll = sFormat + " " + (sParts.Length > 1 ? sParts[1] : "");
            if (sAll.Contains("ATMOS")) { return "atmos.png"; }
            if (sFormat.StartsWith("DTS"))
            {
                if (sAll.Contains("DTS:X") || sAll.Contains("XLL X")) { return "DTS-X.png"; }
                if (sAll.Contains("MA") || sAll.Contains("XLL") || sAll.Contains("HRA") || sAll.Contains("HD")) { return "DTS-HD.png"; }
                return "DTS.png";
            }
            if (sFormat.Contains("TRUEHD") || sFormat == "MLP FBA") { return "TrueHD.png"; }
            if (sFormat == "E-AC-3") { return "DDPlus.png"; }
            if (sFormat == "AC-3") { return "DolbyDigital.png"; }
            if (sFormat == "PCM" || sFormat == "LPCM") { return "PCM.png"; }
            if (sFormat == "FLAC") { return "flac.png"; }
            if (sFormat == "MP3" || (sFormat == "MPEG AUDIO" && sAll.Contains("LAYER 3"))) { return "MP3.png"; }
            if (sFormat == "AAC") { return "aac.png"; }
            if (sFormat == "VORBIS" || sFormat == "OGG") { return "ogg.png"; }
            return "";
        }
    }
}
