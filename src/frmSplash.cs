using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>
    /// The splash screen shown while the main window starts, and the About box (blShowOK shows
    /// the OK button that closes it).
    /// </summary>
    public partial class frmSplash : Form
    {
        public bool blShowOK = false;
        public CultureInfo CurrentCultureInfo = null;

        public frmSplash()
        {
            InitializeComponent();
            lbTitle.Text = Application.ProductName;
            lbVersion.Text = "Version " + typeof(frmSplash).Assembly.GetName().Version.ToString();
        }

        private void frmSplash_Load(object sender, EventArgs e)
        {
            if (CurrentCultureInfo != null)
            {
                ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSplash));
                resources.ApplyResources(this, "$this", CurrentCultureInfo);
            }
            btOK.Visible = blShowOK;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
