/*
 * Tests the install-side pages and CommonUtils against an engine started by Engine.Start. Covered
 * are the summary step before and after the operation, the progress page, the patch page, the HTML
 * reports written into Engine.LogDir, and how status texts and reboots depend on the install mode
 * and reboot settings. Utils builds a CommonUtils attached to its own ContainerForm, and Summary
 * builds a summary step from values CommonUtils produced. Report edits a VxProxyEvent row as the
 * engine would while the progress page listens. Results are read from repositories, the wizard's
 * status and prompts, the static message box and the engine log.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CCCommonInterfaces;
using FormContainer;
using VPIProxy;
using Xunit;

namespace Alvovio.Installer.Common.Tests
{
    public class InstallTests
    {
        [Fact]
        public void SummaryBeforeInstallShowsTheSystemsAndRecordsTheRebootChoice()
        {
            // Two systems, each given as host:domain, with a reboot required by the engine.
            Engine.Start(systems: "hosta:corp,hostb:corp", reboot: true);
            CommonUtils utils = Utils();
            // Fills ShowStatus's ClickToInstall and writes the pre-operation report, and the
            // summary step is then given both.
            utils.SetNextActionStatus();
            utils.LoadPreOperationReport();
            // The last argument false makes this a pre-operation summary, where the reboot box is
            // shown.
            HtmlHostSummaryGUIStep step = Summary(Repository(utils).SummaryFilePath[0].PreOperationSummary, Repository(utils).ShowStatus[0].ClickToInstall, false);
            using (Host host = new Host(step, new WizardPageStep()))
            {
                Assert.True(host.Find<Button>("saveButton").Visible);
                Assert.Equal(Strings.ClickNextToInstall, host.Form.StatusText);
                Assert.Equal(new[] { "hosta", "hostb" }, host.Find<ListView>("HostListBox").Items.Cast<ListViewItem>().Select(i => i.Text));
                CheckBox reboot = host.Find<CheckBox>("isRebootRequired");
                // The box starts ticked because the engine requires a reboot.
                Assert.True(reboot.Visible && reboot.Enabled && reboot.Checked);

                // With the box ticked, Next raises Warn_10, and the Cancel answer keeps the wizard
                // on this page.
                CommonUtils.umiMsgBox.Answer = enumMSGResults.IDCANCEL;
                host.Click("nextButton");
                Assert.Equal(Messages.Warn_10_RebootRequiredSelected, CommonUtils.umiMsgBox.LastMessage);
                Assert.Same(step.GetPage(), host.Form.CurrentPage);

                CommonUtils.umiMsgBox.Answer = enumMSGResults.IDYES;
                // With the box unticked, Next raises Warn_9 instead. Answering Yes lets the wizard
                // move on and records IsRebootRequired as false.
                reboot.Checked = false;
                host.Click("nextButton");
                Assert.Equal(Messages.Warn_9_RebootRequiredNotSelected, CommonUtils.umiMsgBox.LastMessage);
                Assert.NotSame(step.GetPage(), host.Form.CurrentPage);
                Assert.False(Repository(step).SystemRebootInfo[0].IsRebootRequired);
            }
        }

        [Fact]
        public void ProgressShowsEachSystemUntilTheOperationIsOver()
        {
            // bad!host is a system whose operation fails, giving one red row and one failure in
            // the details.
            Engine.Start(systems: "hosta:corp,bad!host:corp");
            using (Host host = new Host(new InstallationProgressPage(), new WizardPageStep()))
            {
                // A fresh proxy starts the operation. The page is updated from the engine's own
                // thread, so the test pumps until the status reads ClickNext.
                new CVPIProxy().executeOperation();
                Host.PumpUntil(() => host.Form.StatusText == Strings.ClickNext);

                DataGridView grid = host.Find<DataGridView>("installProgressDataGridView");
                Assert.True(grid.Visible);
                Assert.Equal(new[] { "hosta", "bad!host" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["SystemNameColumn"].Value));
                // hosta finished at 100%. The overall label also reads 100% because a failed
                // system counts as its whole share.
                Assert.Equal("100%", grid.Rows[0].Cells["ProgressIndicatorColumn"].Value);
                Assert.Equal(Color.Red, grid.Rows[1].DefaultCellStyle.ForeColor);
                Assert.Equal("100%", host.Find<Label>("ProgressPercentageLabel").Text);
                Assert.Contains(Strings.installationFailed + "1", host.Find<Label>("ProgressDetailsLabel").Text);
                // Once the operation is over, Back and Next are enabled, while Finish and Cancel
                // are not.
                Assert.True(host.Enabled("backButton") && host.Enabled("nextButton"));
                Assert.False(host.Enabled("finishButton") || host.Enabled("cancelButton"));

                // The toggle hides the grid and relabels itself ShowDetails.
                host.Click("DetailsToggleButton");
                Assert.False(grid.Visible);
                Assert.Equal(Strings.ShowDetails, host.Find<Button>("DetailsToggleButton").Text);
            }
        }

        [Fact]
        public void SummaryAfterInstallListsFailedSystemsFirstInRed()
        {
            VPIRep engine = Engine.Start(systems: "hosta:corp,bad!host:corp", reboot: true);
            // Events for the two systems: hosta completed at 100%, and bad!host failed at 40%.
            engine.VxProxyEvent.AddVxProxyEventRow("hosta", "corp", "Completed", 100, false, true);
            engine.VxProxyEvent.AddVxProxyEventRow("bad!host", "corp", "Failed", 40, true, true);
            CommonUtils utils = Utils();
            // Writes the post-operation report and fills ShowStatus's ClickNext, and the step
            // below is built from both.
            utils.LoadPostOperationReport();
            utils.SetClickNextStatus();
            // true makes this a post-operation summary, where the reboot box is hidden even though
            // a reboot is required.
            HtmlHostSummaryGUIStep step = Summary(Repository(utils).SummaryFilePath[0].PostOperationSummary, Repository(utils).ShowStatus[0].ClickNext, true);
            using (Host host = new Host(step, new WizardPageStep()))
            {
                Assert.False(host.Find<CheckBox>("isRebootRequired").Visible);
                ListViewItem[] items = host.Find<ListView>("HostListBox").Items.Cast<ListViewItem>().ToArray();
                // Failed systems are listed first in red, and completed ones follow in blue.
                Assert.Equal(new[] { "bad!host", "hosta" }, items.Select(i => i.Text));
                Assert.Equal(new[] { Color.Red, Color.Blue }, items.Select(i => i.ForeColor));
                Assert.Equal(Strings.ClickNext, host.Form.StatusText);
            }
        }

        [Fact]
        public void PatchPageShowsTheReportAndClearsItsStatusOnNext()
        {
            // A patch list of two entries. The report written by LoadPatchesInstallReport is
            // handed to the step as its PatchReportInfo row.
            Engine.Start(patches: "KB100,KB200");
            CommonUtils utils = Utils();
            utils.LoadPatchesInstallReport();
            PatchInstallGuiStep step = new PatchInstallGuiStep();
            DataSet repository = null;
            step.GetDataRW(ref repository);
            ((PatchesInstallPage.PatchInstallPageRepository)repository).PatchReportInfo.AddPatchReportInfoRow(Repository(utils).SummaryFilePath[0].PatchesInstallSummary);
            using (Host host = new Host(step, new WizardPageStep()))
            {
                Assert.Equal(Strings.PatchInstallHeading, host.Find<Label>("PatchInstallHeadinglbl").Text);
                Assert.Equal(Strings.ClickNext, host.Form.StatusText);
                // Next clears the status text to an empty string.
                host.Click("nextButton");
                Assert.Equal("", host.Form.StatusText);
            }
        }

        [Fact]
        public void ReportsAreWrittenToTheLogFolderAndTheirPathsKept()
        {
            VPIRep engine = Engine.Start(systems: "hosta:corp", patches: "KB100");
            // Adds CORE to the engine so the pre-operation report should mention it.
            new CVPIProxy().addSolOption("CORE");
            engine.VxProxyEvent.AddVxProxyEventRow("hosta", "corp", "Completed", 100, false, true);
            CommonUtils utils = Utils();
            utils.LoadPreOperationReport();
            utils.LoadPostOperationReport();
            utils.LoadPatchesInstallReport();

            // All three loads write into one SummaryFilePath row, so the table holds exactly one.
            Assert.Equal(1, Repository(utils).SummaryFilePath.Count);
            CommonUtilsRepository.SummaryFilePathRow paths = Repository(utils).SummaryFilePath[0];
            Assert.Equal(Engine.LogDir + "PreInstallReport.html", paths.PreOperationSummary);
            Assert.Equal(Engine.LogDir + "PostInstallReport.html", paths.PostOperationSummary);
            Assert.Equal(Engine.LogDir + "PatchInstallReport.html", paths.PatchesInstallSummary);
            string pre = File.ReadAllText(paths.PreOperationSummary);
            // The pre-report identifies hosta by host and domain joined together: hostacorp.
            Assert.Contains("id=\"hostacorp\"", pre);
            Assert.Contains("CORE", pre);
            Assert.Contains("check.gif", File.ReadAllText(paths.PostOperationSummary));
            // The two images are placed in the log folder beside the reports.
            Assert.True(File.Exists(Engine.LogDir + "check.gif") && File.Exists(Engine.LogDir + "uncheck.gif"));
            Assert.Contains("KB100", File.ReadAllText(paths.PatchesInstallSummary));
        }

        [Fact]
        public void InstallerActionsReachTheEngine()
        {
            // The local machine is the only system, so the reboot at the end applies to it.
            Engine.Start(systems: Environment.MachineName + ":corp");
            CommonUtils utils = Utils();
            ContainerForm wizard = (ContainerForm)utils.GetGuiContainer();
            // InitVPI shows loadingInstaller in the status of the form passed to SetHost.
            utils.InitVPI();
            Assert.Equal(Strings.loadingInstaller, wizard.StatusText);

            // Engine.Start left telemetry off, so this start writes nothing. After
            // setTelemetrySelection(true), the engine logs that telemetry started.
            utils.startTelemetryOperation();
            Assert.DoesNotContain("telemetry started", Engine.EngineLog());
            new CVPIProxy().setTelemetrySelection(true);
            utils.startTelemetryOperation();
            Assert.Contains("telemetry started", Engine.EngineLog());

            // The operation carries on by itself, so the test pumps until the engine logs its end
            // before asking for the reboot.
            utils.CommitOperation();
            Assert.Equal(Strings.OperationStatusMessage, wizard.StatusText);
            Host.PumpUntil(() => Engine.EngineLog().Contains("operation over"));

            // A flagged local reboot answered Yes shows Warn_16 and asks the engine to reboot this
            // machine.
            Repository(utils).LocalSystemRebootInfo.AddLocalSystemRebootInfoRow(true);
            CommonUtils.umiMsgBox.Answer = enumMSGResults.IDYES;
            utils.RebootLocalSystem();
            Assert.Equal(Messages.Warn_16_RebootLocalNode, CommonUtils.umiMsgBox.LastMessage);
            Assert.Contains("reboot of " + Environment.MachineName + " requested", Engine.EngineLog());
        }

        [Fact]
        public void ReportNamesFollowTheInstallMode()
        {
            // Each entry is mode, pre-report name, post-report name; mode 3 has neither report.
            string[][] expected =
            {
                new[] { "1", "PreInstallReport.html", "PostInstallReport.html" },
                new[] { "2", "PreModifyReport.html", "PostModifyReport.html" },
                new[] { "3", "", "" },
                new[] { "4", "PreRepairReport.html", "PostRepairReport.html" },
                new[] { "5", "PreUninstallReport.html", "PostUninstallReport.html" },
            };
            foreach (string[] mode in expected)
            {
                // Each start brings a new LogDir and mode, and the names are read from a fresh
                // CommonUtils.
                Engine.Start(mode: int.Parse(mode[0]));
                CommonUtils utils = Utils();
                Assert.Equal(mode[1], utils.GetPreOperationReportName());
                Assert.Equal(mode[2], utils.GetPostOperationReportName());
            }
            // The loop ends in mode 5, so loading the pre-operation report writes
            // PreUninstallReport.html into that run's folder.
            Utils().LoadPreOperationReport();
            Assert.True(File.Exists(Engine.LogDir + "PreUninstallReport.html"));
        }

        [Fact]
        public void ACustomStylesheetReplacesTheReportStylesheet()
        {
            Engine.Start();
            // The stylesheet sits in the enu folder of the test output and outputs plain text:
            // "custom " and then the number of System elements.
            string custom = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "enu", "Custom.xsl");
            File.WriteAllText(custom, "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:output method=\"text\"/>"
                + "<xsl:template match=\"/\">custom <xsl:value-of select=\"count(//System)\"/></xsl:template></xsl:stylesheet>");
            try
            {
                CommonUtils utils = Utils();
                // Naming the file in CustomXSLT makes the report use it, so the whole report is
                // that text; the report's single System element gives "custom 1".
                Repository(utils).CustomXSLT.AddCustomXSLTRow("Custom.xsl");
                utils.LoadPreOperationReport();
                Assert.Equal("custom 1", File.ReadAllText(Repository(utils).SummaryFilePath[0].PreOperationSummary));
            }
            finally
            {
                // Removed even when an assertion fails, so later tests get the normal stylesheet.
                File.Delete(custom);
            }
        }

        [Fact]
        public void ThePatchErrorReportIsShownWhenTheReportFailsOrTimesOut()
        {
            // A failing system leads to the error report in place of the patch details.
            Engine.Start(systems: "hosta:corp,bad!host:corp", patches: "KB100");
            CommonUtils utils = Utils();
            utils.LoadPatchesInstallReport();
            Assert.Contains("Patch details are not available", File.ReadAllText(Repository(utils).SummaryFilePath[0].PatchesInstallSummary));

            Engine.Start(patches: "KB100");
            utils = Utils();
            // With no failing system, a PatchDetails row holding 0 leads to the same error report.
            Repository(utils).PatchDetails.AddPatchDetailsRow(0);
            utils.LoadPatchesInstallReport();
            Assert.Contains("Patch details are not available", File.ReadAllText(Repository(utils).SummaryFilePath[0].PatchesInstallSummary));
        }

        [Fact]
        public void ProgressAddsOnlyIncreasesTopsUpFailedSystemsAndAverages()
        {
            // No systems are configured, so the two rows added below are all the page tracks.
            VPIRep engine = Engine.Start();
            using (Host host = new Host(new InstallationProgressPage(), new WizardPageStep()))
            {
                ProgressBar bar = host.Find<ProgressBar>("TotalProgressBar");
                Label average = host.Find<Label>("ProgressPercentageLabel");
                VPIRep.VxProxyEventRow a = engine.VxProxyEvent.AddVxProxyEventRow("hosta", "corp", "Preparing", 0, false, false);
                VPIRep.VxProxyEventRow b = engine.VxProxyEvent.AddVxProxyEventRow("hostb", "corp", "Preparing", 0, false, false);
                // Each system adds 100 to the bar's maximum, so two rows give 200.
                Assert.Equal(200, bar.Maximum);

                // The same 50% reported twice moves the bar only once: 50 of 200 is 25%.
                Report(a, 50, false, false);
                Report(a, 50, false, false);
                Assert.Equal(50, bar.Value);
                Assert.Equal("25%", average.Text);

                // A failure at 40% counts as the whole share of that system.
                Report(b, 40, true, true);
                // 50 + 100 = 150 of 200 gives 75%.
                Assert.Equal(150, bar.Value);
                Assert.Equal("75%", average.Text);
                // The details list the in-progress, failed and done counts, each followed by
                // spaceSeperater.
                Assert.Equal(Strings.installationInProgress + "1" + InstallationProgressPage.spaceSeperater + Strings.installationFailed + "1"
                    + InstallationProgressPage.spaceSeperater + Strings.installationDone + "0" + InstallationProgressPage.spaceSeperater,
                    host.Find<Label>("ProgressDetailsLabel").Text);
                // While one system is still running, the status doesn't read ClickNext.
                Assert.NotEqual(Strings.ClickNext, host.Form.StatusText);

                // Over without failure below 100% is done, and counted once however often it is reported.
                Report(a, 90, false, true);
                Report(a, 90, false, true);
                // a's 90% counts as 100, so 100 + 100 = 200 of 200.
                Assert.Equal(200, bar.Value);
                Assert.Equal("100%", average.Text);
                // With every system over, the status turns to ClickNext.
                Assert.Equal(Strings.ClickNext, host.Form.StatusText);
                Assert.Equal(Strings.installationInProgress + "0" + InstallationProgressPage.spaceSeperater + Strings.installationFailed + "1"
                    + InstallationProgressPage.spaceSeperater + Strings.installationDone + "1" + InstallationProgressPage.spaceSeperater,
                    host.Find<Label>("ProgressDetailsLabel").Text);
            }
        }

        [Fact]
        public void RebootsFollowTheChoiceForLocalAndRemoteSystems()
        {
            string local = Environment.MachineName;
            // The local machine, hostb and hostd are the engine's systems; hostc, added as a row
            // below, is not.
            VPIRep engine = Engine.Start(systems: local + ":corp,hostb:corp,hostd:corp", reboot: true);
            InstallationProgressPage page = new InstallationProgressPage();
            // The reboot row is added after OnStepLoad, and its true stands for the choice to
            // reboot, which the second part of the test leaves out.
            page.OnStepLoad();
            page.installationProgressPageRepository.SystemRebootInfo.AddSystemRebootInfoRow(true);
            using (Host host = new Host(page, new WizardPageStep()))
            {
                DataGridView grid = host.Find<DataGridView>("installProgressDataGridView");
                foreach (string system in new[] { local, "hostb", "hostc", "hostd" })
                {
                    engine.VxProxyEvent.AddVxProxyEventRow(system, "corp", "Preparing", 0, false, false);
                }
                // Rows 0 to 2 finish at 100%, and hostd fails at 60% but is still over.
                Report(engine.VxProxyEvent[0], 100, false, true);
                Report(engine.VxProxyEvent[1], 100, false, true);
                Report(engine.VxProxyEvent[2], 100, false, true);
                Report(engine.VxProxyEvent[3], 60, true, true);

                // The engine doesn't reboot the local system: its row reads pending and the page
                // flags a local reboot for later.
                Assert.Equal(Strings.OperationCompletedRebootPending, grid.Rows[0].Cells["StatusColumn"].Value);
                Assert.True(page.installationProgressPageRepository.LocalSystemRebootInfo[0].IsLocalRebootRequired);
                Assert.Equal(Strings.OperationCompletedRebootFired, grid.Rows[1].Cells["StatusColumn"].Value);
                // hostc is not one of the engine's systems, so its reboot fails.
                Assert.Equal(Strings.OperationCompletedRebootFailed, grid.Rows[2].Cells["StatusColumn"].Value);
                // The one failed reboot, hostc's, is counted at the end of the details.
                Assert.EndsWith(Strings.RebootFailedHeading + "1", host.Find<Label>("ProgressDetailsLabel").Text);
                string log = Engine.EngineLog();
                Assert.Contains("reboot status of " + local + " is Pending", log);
                Assert.DoesNotContain("reboot of " + local + " requested", log);
                Assert.Contains("reboot of hostb requested", log);
                // hostd's reboot status is Fired although its operation failed.
                Assert.Contains("reboot status of hostd is Fired", log);
            }

            // Not chosen, but required: the system is left for a manual reboot.
            engine = Engine.Start(reboot: true);
            using (Host host = new Host(new InstallationProgressPage(), new WizardPageStep()))
            {
                // No SystemRebootInfo row is added, so the required reboot is left manual and
                // nothing is asked of the engine.
                Report(engine.VxProxyEvent.AddVxProxyEventRow("hostb", "corp", "Preparing", 0, false, false), 100, false, true);
                Assert.Equal(Strings.OperationCompletedRebootManual, host.Find<DataGridView>("installProgressDataGridView").Rows[0].Cells["StatusColumn"].Value);
                Assert.DoesNotContain("reboot of hostb", Engine.EngineLog());
            }
        }

        [Fact]
        public void TheSummaryRebootBoxFollowsTheEngineAndAnEarlierChoice()
        {
            Engine.Start();
            // Without a required reboot and with ShowFileSaveOption null, neither the reboot box
            // nor the save button shows.
            HtmlHostSummaryGUIStep step = Summary("summary.html", "", false);
            Repository(step).HtmlHostSummaryInfo[0].SetShowFileSaveOptionNull();
            using (Host host = new Host(step, new WizardPageStep()))
            {
                Assert.False(host.Find<CheckBox>("isRebootRequired").Visible);
                Assert.False(host.Find<Button>("saveButton").Visible);
            }

            Engine.Start(reboot: true);
            step = Summary("summary.html", "", false);
            // With a SystemRebootInfo row already present, the box shows but is disabled.
            Repository(step).SystemRebootInfo.AddSystemRebootInfoRow(true, false);
            using (Host host = new Host(step, new WizardPageStep()))
            {
                CheckBox reboot = host.Find<CheckBox>("isRebootRequired");
                Assert.True(reboot.Visible);
                Assert.False(reboot.Enabled);
                // An earlier choice is overwritten without asking again.
                reboot.Checked = false;
                CommonUtils.umiMsgBox.Answer = enumMSGResults.IDCANCEL;
                // Cancel would keep the page if a warning were raised, yet the wizard still moves
                // on.
                host.Click("nextButton");
                Assert.NotSame(step.GetPage(), host.Form.CurrentPage);
                Assert.False(Repository(step).SystemRebootInfo[0].IsRebootRequired);
            }
        }

        [Fact]
        public void TheNextActionTextFollowsTheModeAndTheServiceStopWarning()
        {
            // Each entry is mode, whether pre-install tasks run, and the expected text. Mode 1
            // with tasks appends the warning after a space, mode 3 shows it alone, and mode 5
            // shows only its own wording.
            string[][] expected =
            {
                new[] { "1", "False", Strings.ClickNextToInstall },
                new[] { "2", "False", Strings.ClickNextToInstall },
                new[] { "4", "False", Strings.ClickNextToRepair },
                new[] { "5", "True", Strings.ClickNextToUninstall },
                new[] { "3", "True", Strings.ServiceStopWarning },
                new[] { "1", "True", Strings.ClickNextToInstall + " " + Strings.ServiceStopWarning },
            };
            foreach (string[] mode in expected)
            {
                Engine.Start(mode: int.Parse(mode[0]), preInstallTasks: bool.Parse(mode[1]));
                CommonUtils utils = Utils();
                utils.SetNextActionStatus();
                Assert.Equal(mode[2], Repository(utils).ShowStatus[0].ClickToInstall);
            }
            // With a reboot also required, the appended warning is the reboot variant.
            // SetClickNextStatus fills ClickNext on the same ShowStatus row.
            Engine.Start(preInstallTasks: true, reboot: true);
            CommonUtils rebootUtils = Utils();
            rebootUtils.SetClickNextStatus();
            rebootUtils.SetNextActionStatus();
            Assert.Equal(Strings.ClickNextToInstall + " " + Strings.ServiceStopWarningWithReboot, Repository(rebootUtils).ShowStatus[0].ClickToInstall);
            Assert.Equal(Strings.ClickNext, Repository(rebootUtils).ShowStatus[0].ClickNext);
        }

        [Fact]
        public void InitShowsErr1AndTheLocalRebootIsAskedOnlyWhenFlagged()
        {
            Engine.Start();
            // The bad mode is set after Engine.Start's init, so only InitVPI sees it, and it shows
            // Err_1 on the wizard's prompt.
            Environment.SetEnvironmentVariable("VPI_INSTALL_MODE", "x");
            CommonUtils utils = Utils();
            ContainerForm wizard = (ContainerForm)utils.GetGuiContainer();
            utils.InitVPI();
            Assert.Equal(Messages.Err_1_VPI_INIT_FAILED, wizard.Prompt.LastMessage);

            Engine.Start(systems: Environment.MachineName + ":corp");
            utils = Utils();
            CommonUtils.umiMsgBox.Answer = enumMSGResults.IDYES;
            // An unflagged local reboot asks nothing, and a flagged one answered Cancel is not
            // carried out, so the engine log never records a reboot request.
            Repository(utils).LocalSystemRebootInfo.AddLocalSystemRebootInfoRow(false);
            utils.RebootLocalSystem();
            CommonUtils.umiMsgBox.Answer = enumMSGResults.IDCANCEL;
            Repository(utils).LocalSystemRebootInfo[0].IsLocalRebootRequired = true;
            utils.RebootLocalSystem();
            Assert.DoesNotContain("reboot of", Engine.EngineLog());
        }

        /// <summary>What the engine does when a system's operation moves on.</summary>
        static void Report(VPIRep.VxProxyEventRow row, int percent, bool failed, bool over)
        {
            // EndEdit commits the four values as one change to the row, and the pump then lets the
            // page handle it before the test checks.
            row.BeginEdit();
            row.TaskCompletionPercent = percent;
            row.TaskStatus = failed ? "Failed" : "In progress";
            row.IsFailed = failed;
            row.IsOperationOver = over;
            row.EndEdit();
            Host.Pump();
        }

        static CommonUtils Utils()
        {
            // Each call gets a new wizard form and log, with the prompt answering Yes, and SetHost
            // attaches both to the utils.
            Logger.Log log = new Logger.Log(Engine.LogDir + "wizard.log");
            ContainerForm wizard = new ContainerForm(log);
            wizard.Prompt.Answer = enumMSGResults.IDYES;
            CommonUtils utils = new CommonUtils();
            utils.SetHost(wizard, log);
            return utils;
        }

        static CommonUtilsRepository Repository(CommonUtils utils)
        {
            DataSet repository = null;
            // GetDataRW returns the utils' data set through the ref argument.
            utils.GetDataRW(ref repository);
            return (CommonUtilsRepository)repository;
        }

        static HtmlHostSummaryPageRepository Repository(HtmlHostSummaryGUIStep step)
        {
            DataSet repository = null;
            step.GetDataRW(ref repository);
            return (HtmlHostSummaryPageRepository)repository;
        }

        /// <summary>A summary step given what the example hands it.</summary>
        static HtmlHostSummaryGUIStep Summary(string htmlFile, string status, bool postInstall)
        {
            HtmlHostSummaryGUIStep step = new HtmlHostSummaryGUIStep();
            HtmlHostSummaryPageRepository repository = Repository(step);
            // The info row takes the HTML file and true, ShowStatus takes the status text, and
            // SummaryMode takes whether the summary is post-operation.
            repository.HtmlHostSummaryInfo.AddHtmlHostSummaryInfoRow(htmlFile, true);
            repository.ShowStatus.AddShowStatusRow(status);
            repository.SummaryMode.AddSummaryModeRow(postInstall);
            return step;
        }
    }
}
