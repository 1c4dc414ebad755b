using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;

namespace NMJToolbox2
{
    /// <summary>
    /// The standard EXIF tag numbers of the photo details that are stored with a photo.
    /// </summary>
    internal enum PropertyTagId
    {
        Camera_Model = 0x0110,
        ResolutionUnit = 0x0128,
        DateTime = 0x0132,
        ExifExposureTime = 0x829A,
        ExifFNumber = 0x829D,
        ExifISOSpeed = 0x8827,
        ExifFlash = 0x9209,
        ExifFocalLength = 0x920A
    }

    /// <summary>
    /// The property items (EXIF values) of an image, kept so that they can still be read after the
    /// image itself has been disposed.
    /// </summary>
    internal class ImageInfo
    {
        private Hashtable htProperties = new Hashtable();

        public ImageInfo(Image image)
        {
            if (image == null)
            {
                throw new ArgumentException(strings.ImageInfoNotValid);
            }
            foreach (PropertyItem pi in image.PropertyItems)
            {
                htProperties[pi.Id] = pi;
            }
        }

        /// <summary>
        /// The property item with this tag, or null when the image has none.
        /// </summary>
        public PropertyItem GetProperty(PropertyTagId Tag)
        {
            return (PropertyItem)htProperties[(int)Tag];
        }
    }
}
