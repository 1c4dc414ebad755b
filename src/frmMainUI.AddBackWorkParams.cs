using System.Data;
using System.Windows.Forms;

namespace NMJToolbox2
{
    public partial class frmMainUI
    {
        /// <summary>
        /// What the background worker is asked to do (RunType) and the values it needs for it;
        /// each run type reads only the members its caller sets.
        /// </summary>
        internal class AddBackWorkParams
        {
            public string RunType = "";
            public string SeriesID = "";
            public string SeasonID = "";
            public string[] FilePaths;
            public TreeView tvTV;
            public string SeriesIMDBID = "";
            public string Language = "";
            public string Option1 = "";
            public DataRow[] PassedDataRowArray;
            public string SpecificFolder = "";
        }
    }
}
