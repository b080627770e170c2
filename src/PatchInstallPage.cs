using System;
using System.Data;
using System.Windows.Forms;
using CCCommonInterfaces;
using FormContainer;
using Alvovio.Installer.Common.PatchesInstallPage;

namespace Alvovio.Installer.Common
{
    /// <summary>
    /// This class is the UI for showing patch installatin details.
    /// </summary>
    public partial class PatchInstallPage : FormContainer.WizardPage
    {
        PatchesInstallPage.PatchInstallPageRepository patchInstallPageRepository;

        public PatchInstallPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the repository required for this page
        /// </summary>
        public void LoadRepository()
        {
            DataSet dataRepository = null;
            // The repository is fetched once and cached. OnSetActive needs GetDataRW to yield a
            // PatchInstallPageRepository, otherwise the Count check throws.
            if (patchInstallPageRepository == null)
            {
                GetStep().GetDataRW(ref dataRepository);
                patchInstallPageRepository = dataRepository as PatchInstallPageRepository;
            }
        }

        /// <summary>
        /// This function will be triggered whenever Patch page is triggered.
        /// </summary>
        /// <returns></returns>
        public override bool OnSetActive()
        {
            LoadRepository();
            // Only the first report row is used. With no rows the browser is left on whatever it
            // showed before.
            if (patchInstallPageRepository.PatchReportInfo.Count > 0)
            {
                string filePath = patchInstallPageRepository.PatchReportInfo[0].HtmlFileLocation;
                preInstallPatchWebBrowser.Navigate(filePath);
            }
            PatchInstallHeadinglbl.Text = Strings.PatchInstallHeading;
            GetStep().GetGuiContainer().UpdateStatus(Strings.ClickNext);
            return base.OnSetActive();
        }

        /// <summary>
        /// This will be called whenever a user clicks on Next button.
        /// </summary>
        /// <returns></returns>
        public override int OnWizardNext()
        {
            // Clears the "click next" status set when the page was activated, so it does not carry
            // over to the next page.
            GetStep().GetGuiContainer().UpdateStatus("");
            return base.OnWizardNext();
        }

        public override int OnWizardFinish()
        {
            return base.OnWizardFinish();
        }

        public override void OnWizardCancel()
        {
            base.OnWizardCancel();
        }

        public override int OnWizardBack()
        {
            return base.OnWizardBack();
        }

        private void saveButton_Click(object sender, EventArgs e)
        {

            // Saves whatever document the browser is showing at that moment.
            preInstallPatchWebBrowser.ShowSaveAsDialog();
        }
    }
}
