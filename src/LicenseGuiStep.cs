/*
 * Wizard step for the license page that creates its page and repository lazily and returns the
 * same instances on every later call.
 */
using System.Data;
using FormContainer;

namespace Alvovio.Installer.Common
{
    /// <summary>
    /// This class creates the license step page for Cccommon library.
    /// </summary>
    public class LicenseGuiStep : WizardStep
    {
        private Alvovio.Installer.Common.LicensePage page;
        private LicensePageRepository pageRepository;

        public override WizardPage GetPage()
        {
            if (page == null)
            {
                page = new Alvovio.Installer.Common.LicensePage();
            }
            return page;
        }

        public override int GetDataRW(ref DataSet dataRepository)
        {
            // Handing out the cached repository keeps values set through the page between calls to
            // GetDataRW.
            if (pageRepository == null)
            {
                pageRepository = new LicensePageRepository();
            }
            dataRepository = pageRepository;
            return 0;
        }
    }
}
