/// <summary>
/// Holds eight shared static string-to-int dictionaries that are declared but not created here, so
/// each stays null until some code assigns it; because they are static, one assignment is seen by
/// every caller.
/// </summary>
internal class LookupTables {
    internal static System.Collections.Generic.Dictionary<string, int> Table1;
    internal static System.Collections.Generic.Dictionary<string, int> Table2;
    internal static System.Collections.Generic.Dictionary<string, int> Table3;
    internal static System.Collections.Generic.Dictionary<string, int> Table4;
    internal static System.Collections.Generic.Dictionary<string, int> Table5;
    internal static System.Collections.Generic.Dictionary<string, int> Table6;
    internal static System.Collections.Generic.Dictionary<string, int> Table7;
    internal static System.Collections.Generic.Dictionary<string, int> Table8;
}
