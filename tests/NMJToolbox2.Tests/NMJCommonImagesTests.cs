/*
 * Checks NMJCommon's image helpers on bitmaps drawn in memory. Solid makes plain test images,
 * Folder makes an empty scratch folder, and pixel reads show what resizing, greyscale and sepia,
 * and overlay merging produced. The EXIF test writes a TIFF-format block byte by byte with Order,
 * Ifd and Rational, for both byte orders. It splices that block into a JPEG the program saved,
 * then reads the values back as text. The last tests cover a file that is not an image and Base64
 * art split into several images.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Xunit;

namespace NMJToolbox2.Tests
{
    /// <summary>NMJCommon's image work: resizing, photo effects, overlays, EXIF values and Base64 art.</summary>
    public class NMJCommonImagesTests
    {
        /// <summary>
        /// A new bitmap cleared to one colour, so any pixel that differs shows what a helper
        /// changed.
        /// </summary>
        private static Bitmap Solid(int width, int height, Color color)
        {
            Bitmap bm = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bm)) g.Clear(color);
            return bm;
        }

        private static string Folder(string name)
        {
            string folder = "/tmp/nmjtests/images_" + name;
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            // The folder is made at its Unix path but returned in backslash form, which the tests
            // hand to NMJCommon and turn back with TestDb.Unix for direct file access.
            return "\\tmp\\nmjtests\\images_" + name;
        }

        [Fact]
        public void ResizeStretchesToTheSizeOrFitsInsideItKeepingTheAspect()
        {
            Image source = Solid(400, 200, Color.Green);
            Image stretched = NMJCommon.resizeImage(source, new Size(100, 100), false);
            Image kept = NMJCommon.resizeImage(source, new Size(100, 100), true);
            Assert.Equal(new Size(100, 100), stretched.Size);
            // Fitting 400x200 inside 100x100 scales both sides by 0.25, giving 100x50. Stretching
            // gives exactly 100x100.
            Assert.Equal(new Size(100, 50), kept.Size);
            Assert.Equal(Color.Green.ToArgb(), ((Bitmap)kept).GetPixel(50, 25).ToArgb());
        }

        [Fact]
        public void GreyscaleAndSepiaRecolourEachPixelFromItsLuminance()
        {
            // Luminance of (200,100,50): 0.299*200 + 0.587*100 + 0.114*50 = 124
            Image source = Solid(4, 4, Color.FromArgb(200, 100, 50));
            Color grey = ((Bitmap)NMJCommon.ApplyGreyscale(source)).GetPixel(1, 1);
            Color sepia = ((Bitmap)NMJCommon.SepiaProcess(source, 20)).GetPixel(1, 1);
            Assert.Equal(Color.FromArgb(124, 124, 124).ToArgb(), grey.ToArgb());
            // Sepia from luminance L and intensity i: (L+2i, L+i, L-i) = (124+40, 124+20, 124-20)
            // = (164, 144, 104).
            Assert.Equal(Color.FromArgb(164, 144, 104).ToArgb(), sepia.ToArgb());
            // Clamped at 0 and 255 for a strong intensity on white
            Color strong = ((Bitmap)NMJCommon.SepiaProcess(Solid(2, 2, Color.White), 100)).GetPixel(0, 0);
            // White, L=255, with i=100: red 455 and green 355 clamp to 255, and blue is 255-100 =
            // 155.
            Assert.Equal(Color.FromArgb(255, 255, 155).ToArgb(), strong.ToArgb());
        }

        [Theory]
        [InlineData(1)] // poster at the size the overlay art is made for
        [InlineData(2)] // a poster twice that size takes the overlay twice as big
        public void OverlayMergedInTheBottomRightCornerChangesOnlyItsArea(int scale)
        {
            Bitmap poster = Solid(220 * scale, 330 * scale, Color.Blue);
            Bitmap overlay = Solid(40, 20, Color.Red);
            // The overlay is sized against the 220x330 reference. At scale 2 the 40x20 overlay
            // covers 80x40 in the poster's bottom-right corner.
            Bitmap merged = NMJCommon.MergeTwoImages(poster, overlay, 0, 3, new Size(220, 330));
            Assert.Equal(poster.Size, merged.Size);
            Rectangle area = new Rectangle(poster.Width - 40 * scale, poster.Height - 20 * scale, 40 * scale, 20 * scale);
            // Outside the overlay's area the poster is untouched, inside it the overlay covers it
            // (libgdiplus may blend the scaled overlay's edge pixels a little).
            for (int x = 0; x < merged.Width; x++)
                for (int y = 0; y < merged.Height; y++)
                    Assert.True(area.Contains(x, y) == (merged.GetPixel(x, y).ToArgb() != Color.Blue.ToArgb()), x + "," + y);
            Assert.Equal(Color.Red.ToArgb(), merged.GetPixel(area.X + area.Width / 2, area.Y + area.Height / 2).ToArgb());
            // A null overlay gives null, not the poster unchanged.
            Assert.Null(NMJCommon.MergeTwoImages(poster, null, 0, 3, new Size(220, 330)));
        }

        // A number's bytes in the TIFF block's byte order ("MM" is big-endian, "II" little-endian).
        private static byte[] Order(bool mm, byte[] b)
        {
            // BitConverter gives the host's byte order, which these tests take as little-endian,
            // so reversing yields the "MM" order.
            if (mm) Array.Reverse(b);
            return b;
        }

        // One IFD of a TIFF block placed at offset; values longer than 4 bytes follow it.
        private static byte[] Ifd(bool mm, int offset, params object[][] entries)
        {
            MemoryStream ms = new MemoryStream();
            MemoryStream extra = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            // Values over 4 bytes start after the count (2 bytes), 12 bytes per entry and the
            // 4-byte next-IFD offset. For 3 entries at offset 8: 8+2+36+4 = 50.
            int dataStart = offset + 2 + 12 * entries.Length + 4;
            bw.Write(Order(mm, BitConverter.GetBytes((ushort)entries.Length)));
            foreach (object[] e in entries)
            {
                byte[] data = (byte[])e[3];
                // Each entry holds tag and type as 2-byte numbers and the count as 4 bytes, in the
                // block's byte order.
                bw.Write(Order(mm, BitConverter.GetBytes((ushort)(int)e[0]))); bw.Write(Order(mm, BitConverter.GetBytes((ushort)(int)e[1]))); bw.Write(Order(mm, BitConverter.GetBytes((int)e[2])));
                // Up to 4 bytes go inline, padded with zeros. Longer data is appended to extra,
                // and the entry stores its offset.
                if (data.Length <= 4) { bw.Write(data); bw.Write(new byte[4 - data.Length]); }
                else { bw.Write(Order(mm, BitConverter.GetBytes(dataStart + (int)extra.Length))); extra.Write(data, 0, data.Length); }
            }
            // A zero next-IFD offset ends the chain; zero is the same in either byte order.
            bw.Write(0);
            bw.Write(extra.ToArray());
            return ms.ToArray();
        }

        private static byte[] Rational(bool mm, int num, int den)
        {
            byte[] b = new byte[8];
            // Numerator, then denominator, as two 4-byte numbers, each in the block's byte order.
            Order(mm, BitConverter.GetBytes(num)).CopyTo(b, 0);
            Order(mm, BitConverter.GetBytes(den)).CopyTo(b, 4);
            return b;
        }

        // A little-endian ("II") and a big-endian ("MM") EXIF block give the same values.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ExifValuesOfAJpegAreReadAsText(bool mm)
        {
            // The program saves the photo; ".jpg" is added to a name without it.
            string path = NMJCommon.saveJpeg(Folder("exif") + "\\photo", Solid(16, 16, Color.Gray), 90);
            // The returned path shows ".jpg" appended to a name that lacked it.
            Assert.Equal("\\tmp\\nmjtests\\images_exif\\photo.jpg", path);

            // libgdiplus can't set property items on a Bitmap, so the EXIF block is written into the file.
            byte[] model = Encoding.ASCII.GetBytes("TestCam\0");
            byte[] date = Encoding.ASCII.GetBytes("2021:06:05 14:30:00\0");
            // This first build only measures the first IFD's length, with a zero pointer. The
            // pointer is 4 bytes inline, so the real build at 631 has the same length.
            byte[] ifd0Probe = Ifd(mm, 8, new object[] { 0x110, 2, model.Length, model }, new object[] { 0x132, 2, date.Length, date }, new object[] { 0x8769, 4, 1, new byte[4] });
            // Offsets count from the TIFF header's start: 8 header bytes, then the first IFD, then
            // the second.
            int exifOffset = 8 + ifd0Probe.Length;
            byte[] ifd0 = Ifd(mm, 8, new object[] { 0x110, 2, model.Length, model }, new object[] { 0x132, 2, date.Length, date }, new object[] { 0x8769, 4, 1, Order(mm, BitConverter.GetBytes(exifOffset)) });
            byte[] exif = Ifd(mm, exifOffset,
                new object[] { 0x829A, 5, 1, Rational(mm, 10, 2500) },
                new object[] { 0x829D, 5, 1, Rational(mm, 28, 10) },
                new object[] { 0x8827, 3, 1, Order(mm, BitConverter.GetBytes((ushort)200)) },
                new object[] { 0x9209, 3, 1, Order(mm, BitConverter.GetBytes((ushort)16)) },
                new object[] { 0x920A, 5, 1, Rational(mm, 500, 10) });
            MemoryStream app1 = new MemoryStream();
            // "Exif\0\0" followed by the byte order and the header marker, in that order's layout.
            // The next 4 bytes put the first IFD at offset 8.
            app1.Write(Encoding.ASCII.GetBytes(mm ? "Exif\0\0MM\0*" : "Exif\0\0II*\0"), 0, 10);
            app1.Write(Order(mm, BitConverter.GetBytes(8)), 0, 4);
            app1.Write(ifd0, 0, ifd0.Length);
            app1.Write(exif, 0, exif.Length);
            byte[] jpeg = File.ReadAllBytes(TestDb.Unix(path));
            MemoryStream file = new MemoryStream();
            // The first two bytes of the saved JPEG are kept, and the APP1 segment goes straight
            // after them.
            file.Write(jpeg, 0, 2);
            // The segment length is big-endian and counts its own 2 length bytes, hence
            // app1.Length + 2.
            file.Write(new byte[] { 0xFF, 0xE1, (byte)((app1.Length + 2) >> 8), (byte)((app1.Length + 2) & 0xFF) }, 0, 4);
            file.Write(app1.ToArray(), 0, (int)app1.Length);
            file.Write(jpeg, 2, jpeg.Length - 2);
            File.WriteAllBytes(TestDb.Unix(path), file.ToArray());

            Image photo = NMJCommon.ImageFromFile(path, false);
            ImageInfo info = new ImageInfo(photo);
            // The photo is disposed before the reads, which succeed, so ImageInfo keeps its own
            // values.
            photo.Dispose();
            Assert.Equal("2021-06-05 14:30:00", NMJCommon.GetImageMetadata(PropertyTagId.DateTime, info));
            // The stored rationals come back as text: 28/10 as "2.8", 10/2500 reduced to "1/250",
            // and 500/10 as "50". The date's colons become dashes in its date part.
            Assert.Equal("2.8", NMJCommon.GetImageMetadata(PropertyTagId.ExifFNumber, info));
            Assert.Equal("1/250", NMJCommon.GetImageMetadata(PropertyTagId.ExifExposureTime, info));
            Assert.Equal("50", NMJCommon.GetImageMetadata(PropertyTagId.ExifFocalLength, info));
            Assert.Equal("200", NMJCommon.GetImageMetadata(PropertyTagId.ExifISOSpeed, info));
            Assert.Equal("16", NMJCommon.GetImageMetadata(PropertyTagId.ExifFlash, info));
            Assert.Equal("TestCam", NMJCommon.GetImageMetadata(PropertyTagId.Camera_Model, info));
            // A photo without the value gives ""
            Assert.Equal("", NMJCommon.GetImageMetadata(PropertyTagId.Camera_Model, new ImageInfo(Solid(2, 2, Color.Gray))));
        }

        [Fact]
        public void AFileThatIsNoImageLoadsAsNull()
        {
            string path = Folder("notimage") + "\\cover.jpg";
            File.WriteAllText(TestDb.Unix(path), "not an image");
            // Text saved under a .jpg name loads as null rather than throwing.
            Assert.Null(NMJCommon.ImageFromFile(path, false));
        }

        [Fact]
        public void Base64ArtSplitsIntoImagesThatRoundTrip()
        {
            Bitmap art = Solid(3, 2, Color.Yellow);
            // One off-colour pixel shows after the round trip that pixel positions survived the
            // PNG encoding.
            art.SetPixel(2, 1, Color.Purple);
            MemoryStream ms = new MemoryStream();
            art.Save(ms, ImageFormat.Png);
            string base64 = Convert.ToBase64String(ms.ToArray());

            // The two parts are joined by " / " and come back as two entries, even though the
            // second decodes to bytes that are not an image.
            ArrayList images = NMJCommon.SplitBase64(base64 + " / " + Convert.ToBase64String(new byte[] { 1, 2, 3 }));
            Assert.Equal(2, images.Count);
            Bitmap back = (Bitmap)NMJCommon.Base64ToImage(images[0].ToString());
            Assert.Equal(new Size(3, 2), back.Size);
            Assert.Equal(Color.Purple.ToArgb(), back.GetPixel(2, 1).ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), back.GetPixel(0, 0).ToArgb());
        }
    }
}
