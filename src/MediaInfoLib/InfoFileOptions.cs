/*
 * Non-zero values are distinct powers of two, so they combine with bitwise OR.
 */
namespace MediaInfoLib {
    public enum InfoFileOptions {
        FileOption_Nothing = 0,
        FileOption_NoRecursive = 0x00000001,
        FileOption_CloseAll = 0x00000002,
        FileOption_Max = 0x00000004
    }
}
