namespace TALLENEX.Applications.StruWalker
{
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using Infragistics.Win.Printing;
    using TALLENEX.Shared.Controls;
    using TALLENEX.Shared.Controls.Forms;

    /// <summary>
    /// The shell: the MDI parent whose ribbon shows the ribbon of its StruWalker forms merged,
    /// and which gives them the print preview, the options and the opening of recent files.
    /// </summary>
    public partial class StruWalkerShellForm : BaseRibbonForm, IShellInterface, IPrintPreviewInterface, IStruWalkerShellInterface
    {
        private readonly string mLicenseKey;

        public StruWalkerShellForm(string licenseKey)
        {
            this.InitializeComponent();
            this.mLicenseKey = licenseKey;
        }

        public bool PreventClose { get; set; }

        /// <summary>
        /// Opens a StruWalker form in the shell, its recent files loaded, and the model file in it
        /// when one is named.
        /// </summary>
        public void LoadStruWalker(string fileName)
        {
            MainStruWalkerForm form = new MainStruWalkerForm(this.mLicenseKey);
            form.MdiParent = this;
            form.WindowState = FormWindowState.Maximized;
            form.EnableRibbonTools(true);
            form.UpdateMRU();
            form.Show();
            if (fileName != null)
            {
                form.LoadDocument(fileName, false, true);
            }
        }

        public T GetApplicationInterface<T>() where T : class
        {
            return this as T;
        }

        public void ShowOptionsForm(string groupKey)
        {
            using (StruWalkerOptionsForm frmOptions = new StruWalkerOptionsForm(groupKey))
            {
                frmOptions.ShowDialog(this);
            }
        }

        public void ShowPrintPreview(PrintDocument document)
        {
            UltraPrintPreviewDialog printPreviewDialog = new UltraPrintPreviewDialog { Document = document };
            printPreviewDialog.Show(this);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // A StruWalker form that kept its model open (its save was cancelled) keeps the shell open.
            if (this.PreventClose)
            {
                e.Cancel = true;
            }
        }
    }
}
