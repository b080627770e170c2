/*
 * Supplies a wizard step's page and data store, building each on first request and caching it in a
 * field, so later calls hand back the same page and the same repository instance.
 */
using System.Data;

using FormContainer;

namespace Alvovio.Installer.Common
{
    class PatchInstallGuiStep : FormContainer.WizardStep
    {
        private PatchInstallPage page;
        private Alvovio.Installer.Common.PatchesInstallPage.PatchInstallPageRepository patchInstallPageRepository;

        public override FormContainer.WizardPage GetPage()
        {
            // The page is built only when first asked for.
            if (page == null)
            {
                page = new PatchInstallPage();
            }

            return page;
        }


        public override int GetDataRW(ref DataSet dataRepository)
        {
            if (patchInstallPageRepository == null)
            {
                // Created once, so data written by earlier steps persists.
                patchInstallPageRepository = new Alvovio.Installer.Common.PatchesInstallPage.PatchInstallPageRepository();
            }

            // Replaces the caller's DataSet reference with this step's repository; always returns
            // 0.
            dataRepository = patchInstallPageRepository;
            return 0;
        }
    }
}
