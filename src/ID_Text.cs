namespace NMJToolbox2
{
    /// <summary>
    /// A record ID with up to twelve texts kept beside it, e.g. a series or season row of SHOWS
    /// held in the cached series/season list. Texts not set stay empty.
    /// </summary>
    public class ID_Text
    {
        public string RecordID = "";
        public string RecordText = "";
        public string RecordText2 = "";
        public string RecordText3 = "";
        public string RecordText4 = "";
        public string RecordText5 = "";
        public string RecordText6 = "";
        public string RecordText7 = "";
        public string RecordText8 = "";
        public string RecordText9 = "";
        public string RecordText10 = "";
        public string RecordText11 = "";
        public string RecordText12 = "";
    }
}
