// Replacement for MediaInfoLib.MediaInfo, the wrapper class of the MediaInfo library that the
// program called on Windows (MediaInfo.dll). This one calls Debian's libmediainfo0v5
// (libmediainfo.so.0) through its C API, using the narrow "MediaInfoA_*" functions with UTF-8
// text (on Linux the wide-char functions take 4-byte wchar_t). Only the members the program calls
// are here.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MediaInfoLib
{
    /// <summary>The kinds of stream a file holds, numbered as the library numbers them.</summary>
    public enum StreamKind
    {
        General,
        Video,
        Audio,
        Text,
        Other,
        Image,
        Menu
    }

    public class MediaInfo
    {
        private const string Library = "libmediainfo.so.0";

        [DllImport(Library)] private static extern IntPtr MediaInfoA_New();
        [DllImport(Library)] private static extern void MediaInfoA_Delete(IntPtr Handle);
        [DllImport(Library)] private static extern UIntPtr MediaInfoA_Open(IntPtr Handle, byte[] FileName);
        [DllImport(Library)] private static extern void MediaInfoA_Close(IntPtr Handle);
        [DllImport(Library)] private static extern IntPtr MediaInfoA_Get(IntPtr Handle, int StreamKind, UIntPtr StreamNumber, byte[] Parameter, int KindOfInfo, int KindOfSearch);
        [DllImport(Library)] private static extern IntPtr MediaInfoA_Option(IntPtr Handle, byte[] Option, byte[] Value);
        [DllImport(Library)] private static extern UIntPtr MediaInfoA_Count_Get(IntPtr Handle, int StreamKind, IntPtr StreamNumber);

        private IntPtr Handle;

        public MediaInfo()
        {
            Handle = MediaInfoA_New();
            MediaInfoA_Option(Handle, Utf8("CharSet"), Utf8("UTF-8"));
        }

        ~MediaInfo()
        {
            if (Handle != IntPtr.Zero)
            {
                MediaInfoA_Delete(Handle);
            }
        }

        /// <summary>Opens a file; 0 when the library cannot read it. Windows-style paths are accepted.</summary>
        public int Open(string FileName)
        {
            // The library opens the path itself, where MONO_IOMAP does not reach.
            string sPath = System.IO.Path.DirectorySeparatorChar == '/' ? FileName.Replace('\\', '/') : FileName;
            return (int)MediaInfoA_Open(Handle, Utf8(sPath));
        }

        public void Close()
        {
            MediaInfoA_Close(Handle);
        }

        /// <summary>The text value of Parameter in one stream, "" when the file has no such value.</summary>
        public string Get(StreamKind StreamKind, int StreamNumber, string Parameter)
        {
            // KindOfInfo 1 = text, KindOfSearch 0 = by name.
            return FromUtf8(MediaInfoA_Get(Handle, (int)StreamKind, (UIntPtr)(uint)StreamNumber, Utf8(Parameter), 1, 0));
        }

        /// <summary>The number of streams of a kind in the open file.</summary>
        public int Count_Get(StreamKind StreamKind)
        {
            return (int)MediaInfoA_Count_Get(Handle, (int)StreamKind, new IntPtr(-1));
        }

        public string Option(string Option, string Value)
        {
            return FromUtf8(MediaInfoA_Option(Handle, Utf8(Option), Utf8(Value)));
        }

        private static byte[] Utf8(string Text)
        {
            return Encoding.UTF8.GetBytes((Text ?? "") + "\0");
        }

        private static string FromUtf8(IntPtr Text)
        {
            if (Text == IntPtr.Zero)
            {
                return "";
            }
            int iLength = 0;
            while (Marshal.ReadByte(Text, iLength) != 0)
            {
                iLength++;
            }
            byte[] b = new byte[iLength];
            Marshal.Copy(Text, b, 0, iLength);
            return Encoding.UTF8.GetString(b);
        }
    }
}
