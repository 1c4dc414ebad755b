using System;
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

        /// <summary>
        /// Runs Show on the main window's thread and returns its answer. The dialogs and messages that
        /// background work shows come through here: a modal window opened on a worker thread, while
        /// the main thread waits in the progress dialog, stops taking input under Mono.
        /// </summary>
        internal static DialogResult OnMainThread(Func<DialogResult> Show)
        {
            Form fMain = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (fMain != null && fMain.InvokeRequired) { return (DialogResult)fMain.Invoke(Show); }
            return Show();
        }
    }

    /// <summary>
    /// The program's message box: System.Windows.Forms.MessageBox, shown on the main window's thread
    /// when background work calls it (NMJCommon.OnMainThread).
    /// </summary>
    internal static class MessageBox
    {
        public static DialogResult Show(string Text)
        {
            return NMJCommon.OnMainThread(() => System.Windows.Forms.MessageBox.Show(Text));
        }

        public static DialogResult Show(string Text, string Caption)
        {
            return NMJCommon.OnMainThread(() => System.Windows.Forms.MessageBox.Show(Text, Caption));
        }

        public static DialogResult Show(string Text, string Caption, MessageBoxButtons Buttons)
        {
            return NMJCommon.OnMainThread(() => System.Windows.Forms.MessageBox.Show(Text, Caption, Buttons));
        }

        public static DialogResult Show(string Text, string Caption, MessageBoxButtons Buttons, MessageBoxIcon Icon)
        {
            return NMJCommon.OnMainThread(() => System.Windows.Forms.MessageBox.Show(Text, Caption, Buttons, Icon));
        }

        public static DialogResult Show(string Text, string Caption, MessageBoxButtons Buttons, MessageBoxIcon Icon, MessageBoxDefaultButton DefaultButton)
        {
            return NMJCommon.OnMainThread(() => System.Windows.Forms.MessageBox.Show(Text, Caption, Buttons, Icon, DefaultButton));
        }
    }
}
