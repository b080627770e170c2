/*
 * Supplies a wizard step's summary page and data set, creating each on first request and handing
 * back that same instance on every later call.
 */
using FormContainer;

namespace Alvovio.Installer.Common
{
    /// <summary>
    /// SummaryGUIStep
    /// </summary>
    public class HtmlHostSummaryGUIStep : WizardStep
    {
        #region Private Member Variable
        private HtmlHostSummaryPage page = null;
        private HtmlHostSummaryPageRepository pageRepository = null;
        #endregion

        #region WizardStep Overrides
        /// <summary>
        /// The page is built once and cached, so repeated calls share one instance.
        /// </summary>
        public override WizardPage GetPage()
        {
            if (page == null)
            {
                page = new HtmlHostSummaryPage();
            }
            return page;
        }

        public override int GetDataRW(ref System.Data.DataSet dataRepository)
        {
            if (pageRepository == null)
            {
                pageRepository = new HtmlHostSummaryPageRepository();

            }
            // Replaces the caller's reference with this step's own repository instead of filling
            // the passed data set, then always returns 0.
            dataRepository = pageRepository;
            return 0;
        }
        #endregion
    }
}
