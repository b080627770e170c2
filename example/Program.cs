/*
 * Main reads its arguments to pick one of three paths. It can show the licence dialog for one
 * system, or the apply-to-others dialog for a system and its extra hosts, printing each dialog's
 * results to standard output. With no arguments it builds and runs the full wizard, and any other
 * argument list prints the usage and exits with 2. BuildWizard makes the CommonUtils helper and
 * the patches step through reflection, because both are reached only by type name. It then gives
 * each page step enter and leave actions that call CommonUtils methods by name and copy rows
 * between its repository and the pages' repositories.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Alvovio.Installer.Common;
using Alvovio.Installer.Common.PatchesInstallPage;
using CCCommonInterfaces;
using FormContainer;
using VPIProxy;

namespace Example
{
    /// <summary>
    /// Does the wizard host's part: loads the project's steps in the installer's order, calls
    /// CommonUtils at the points of the flow and hands data between the repositories.
    /// "license-dialog HOST DOMAIN" and "apply-to-others HOST HOST..." show one dialog instead.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // Visual styles take effect only for windows created after this call, so it comes
            // before any dialog or wizard is made.
            Application.EnableVisualStyles();
            string programDir = AppDomain.CurrentDomain.BaseDirectory;
            // Exactly three arguments are needed: the verb, a host and a domain; "license-dialog
            // web01" alone falls through to the usage message.
            if (args.Length == 3 && args[0] == "license-dialog")
            {
                new CVPIProxy().init();
                LicenseDialog dialog = new LicenseDialog();
                dialog.SetSystem(args[1], args[2]);
                dialog.ShowDialog();
                // The exit code is 0 whatever the dialog did, so a caller learns the outcome only
                // from this printed line.
                Console.WriteLine("IsLicenseKeyUpdated: " + dialog.IsLicenseKeyUpdated);
                return 0;
            }
            // The second argument is the system the dialog is set to; "apply-to-others a b c" sets
            // system a and adds rows for b and c.
            if (args.Length >= 2 && args[0] == "apply-to-others")
            {
                ApplyToOthersDlg dialog = new ApplyToOthersDlg();
                dialog.SetSystem(args[1], "");
                for (int i = 2; i < args.Length; i++)
                {
                    // Rows are added before ShowDialog, so the dialog opens with every extra host
                    // already listed.
                    dialog.getRepository().HostInfo.AddHostInfoRow(false, args[i]);
                }
                // ShowDialog blocks until the dialog closes, so the selections printed next are
                // the ones it was left with.
                Console.WriteLine("Result: " + dialog.ShowDialog());
                Console.WriteLine("Install directory: " + dialog.isPathSelected());
                Console.WriteLine("Options and license keys: " + dialog.isOptionLicenseSelected());
                foreach (ApplyToOtherRep.HostInfoRow host in dialog.getRepository().HostInfo)
                {
                    Console.WriteLine("Host " + host.HostName + ": " + host.IsSelected);
                }
                return 0;
            }
            // No arguments means the wizard; any unrecognised list is refused with exit code 2.
            if (args.Length > 0)
            {
                Console.Error.WriteLine("usage: Example.exe [license-dialog HOST DOMAIN | apply-to-others HOST HOST...]");
                return 2;
            }
            Application.Run(BuildWizard(programDir));
            return 0;
        }

        static Form BuildWizard(string programDir)
        {
            // One log file in the temp folder is shared by the window, CommonUtils and every step
            // through SetHost.
            Logger.Log log = new Logger.Log(Path.Combine(Path.GetTempPath(), "AlvovioWizard.log"));
            ContainerForm wizard = new ContainerForm(log);
            // The library is found through a public type so that the two types it holds can be
            // looked up by name.
            Assembly library = typeof(LicenseGuiStep).Assembly;
            // Passing true lets CreateInstance use a non-public parameterless constructor; a
            // misspelt type name gives a null type, and CreateInstance then throws.
            CStep utils = (CStep)Activator.CreateInstance(library.GetType("Alvovio.Installer.Common.CommonUtils"), true);
            utils.SetHost(wizard, log);
            // GetMethod finds only public methods and the call passes no arguments; an exception
            // inside the method arrives wrapped in TargetInvocationException.
            Action<string> call = name => utils.GetType().GetMethod(name).Invoke(utils, null);
            // The lambdas below read this object only after their calls, so they rely on
            // CommonUtils filling this same DataSet.
            CommonUtilsRepository utilsRep = (CommonUtilsRepository)Repository(utils);
            // The engine is started here, before the key page is chosen, because that choice asks
            // the engine for the install mode.
            call("InitVPI");

            LicenseGuiStep license = new LicenseGuiStep();
            ((LicensePageRepository)Repository(license)).LicenseFile.AddLicenseFileRow(programDir + "license.txt");

            // Licence management (install mode 6) keeps a single key.
            WizardPageStep keys = new CVPIProxy().getInstallMode() == 6 ? (WizardPageStep)new SingleKeyInputPage() : new LicenseKeyInputPage();

            OptionSelectionPage options = new OptionSelectionPage();
            string product = Environment.GetEnvironmentVariable("VPI_PRODUCT");
            // VPI_PRODUCT, when set, replaces product.xml beside the program; IgnoreSchema reads
            // only data that fits the page's existing tables.
            Repository(options).ReadXml(string.IsNullOrEmpty(product) ? programDir + "product.xml" : product, XmlReadMode.IgnoreSchema);

            HtmlHostSummaryGUIStep summary = new HtmlHostSummaryGUIStep();
            HtmlHostSummaryPageRepository summaryRep = (HtmlHostSummaryPageRepository)Repository(summary);
            InstallationProgressPage progress = new InstallationProgressPage();
            HtmlHostSummaryGUIStep postSummary = new HtmlHostSummaryGUIStep();
            HtmlHostSummaryPageRepository postSummaryRep = (HtmlHostSummaryPageRepository)Repository(postSummary);
            WizardStep patches = (WizardStep)Activator.CreateInstance(library.GetType("Alvovio.Installer.Common.PatchInstallGuiStep"), true);

            wizard.AddStep(license, null, () => call("startTelemetryOperation"));
            wizard.AddStep(keys);
            wizard.AddStep(options);
            // The two calls must run first, because they fill the SummaryFilePath and ShowStatus
            // rows read next; with no SummaryFilePath row the page gets no report.
            wizard.AddStep(summary, () =>
            {
                call("SetNextActionStatus");
                call("LoadPreOperationReport");
                HandOverReport(summaryRep, utilsRep.SummaryFilePath.Count > 0 ? utilsRep.SummaryFilePath[0].PreOperationSummary : null, utilsRep.ShowStatus[0].ClickToInstall);
            }, () => call("CommitOperation"));
            wizard.AddStep(progress, () =>
            {
                // Next stays off until the page reports that every system is over.
                wizard.UpdateButtons(2222);
                // The table is cleared first so that arriving here again leaves one reboot row,
                // not two.
                progress.installationProgressPageRepository.SystemRebootInfo.Clear();
                if (summaryRep.SystemRebootInfo.Count > 0)
                {
                    progress.installationProgressPageRepository.SystemRebootInfo.AddSystemRebootInfoRow(summaryRep.SystemRebootInfo[0].IsRebootRequired);
                }
            }, () =>
            {
                // Leaving the progress page passes its local reboot flag to CommonUtils, which the
                // finish handler's call comes after.
                InstallationProgressPageRepository progressRep = progress.installationProgressPageRepository;
                utilsRep.LocalSystemRebootInfo.Clear();
                if (progressRep.LocalSystemRebootInfo.Count > 0)
                {
                    utilsRep.LocalSystemRebootInfo.AddLocalSystemRebootInfoRow(progressRep.LocalSystemRebootInfo[0].IsLocalRebootRequired);
                }
            });
            wizard.AddStep(postSummary, () =>
            {
                try
                {
                    call("LoadPostOperationReport");
                }
                catch (TargetInvocationException)
                {
                    // With no report name for the install mode the report can't be written and none is recorded.
                }
                // This call sets the ClickNext status that is read on the next line.
                call("SetClickNextStatus");
                HandOverReport(postSummaryRep, utilsRep.SummaryFilePath.Count > 0 ? utilsRep.SummaryFilePath[0].PostOperationSummary : null, utilsRep.ShowStatus[0].ClickNext);
                // Only this second summary gets a SummaryMode row, replaced each time with a
                // single true row.
                postSummaryRep.SummaryMode.Clear();
                postSummaryRep.SummaryMode.AddSummaryModeRow(true);
            });
            wizard.AddStep(patches, () =>
            {
                call("LoadPatchesInstallReport");
                PatchInstallPageRepository patchRep = (PatchInstallPageRepository)Repository(patches);
                patchRep.PatchReportInfo.Clear();
                // The patch report path comes from the first SummaryFilePath row after
                // LoadPatchesInstallReport has run.
                patchRep.PatchReportInfo.AddPatchReportInfoRow(utilsRep.SummaryFilePath[0].PatchesInstallSummary);
            });
            // This runs on an accepted Finish, after every step's data has been handed over.
            wizard.WizardFinished += delegate { call("RebootLocalSystem"); };
            return wizard;
        }

        /// <summary>
        /// A summary shows the report, with its save button, and the status line it is given; with
        /// no report (CommonUtils recorded none in this install mode) it gets none.
        /// </summary>
        static void HandOverReport(HtmlHostSummaryPageRepository summary, string htmlFile, string status)
        {
            // Both tables are cleared, so each call leaves one status row and at most one report
            // row; a null htmlFile leaves HtmlHostSummaryInfo empty.
            summary.HtmlHostSummaryInfo.Clear();
            if (htmlFile != null)
            {
                summary.HtmlHostSummaryInfo.AddHtmlHostSummaryInfoRow(htmlFile, true);
            }
            summary.ShowStatus.Clear();
            summary.ShowStatus.AddShowStatusRow(status);
        }

        /// <summary>
        /// The ref starts as null, so a step that does not set it yields null; the int result is
        /// dropped.
        /// </summary>
        static DataSet Repository(CStep step)
        {
            DataSet repository = null;
            step.GetDataRW(ref repository);
            return repository;
        }

        /// <summary>
        /// A second overload is needed because WizardPageStep does not derive from CStep, though
        /// both expose GetDataRW.
        /// </summary>
        static DataSet Repository(WizardPageStep step)
        {
            DataSet repository = null;
            step.GetDataRW(ref repository);
            return repository;
        }
    }
}
