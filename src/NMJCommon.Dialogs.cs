using System.Collections;
using System.Windows.Forms;

namespace NMJToolbox2
{
    internal static partial class NMJCommon
    {
        /// <summary>
        /// Shows the lines of alErrors in the list dialog and waits until it is closed.
        /// </summary>
        public static void ShowErrorList(ArrayList alErrors)
        {
            frmErrorList frmEL = new frmErrorList();
            frmEL.StartPosition = FormStartPosition.CenterParent;
            frmEL.Text = strings.Error;
            frmEL.sGroupBoxLabel = strings.Error;
            frmEL.alErrors = alErrors;
            frmEL.ShowDialog();
        }
    }
}
