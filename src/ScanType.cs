/*
 * Distinct powers of two, so kinds combine into one mask: Movie|TV gives 3.
 */
namespace NMJToolbox2
{
    internal static class ScanType
    {
        public const int Movie = 1;
        public const int TV = 2;
        public const int HomeMovie = 4;
        public const int Audio = 8;
        public const int Photo = 16;
        public const int Playlist = 32;
    }
}
