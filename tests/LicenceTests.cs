/*
 * Drives the licence wizard pages and the licence dialog against the Engine test harness, acting
 * on controls by name. Each test calls Engine.Start first because the pages query the engine as
 * they are built, as the evaluation-key log check shows. Keys are seeded with
 * Engine.AddLicenseKey, a page is hosted in a Host beside a WizardPageStep or a LicenseDialog is
 * shown, and the results are read back. Page messages come through host.LastMessage, dialog
 * messages through CommonUtils.umiMsgBox, whose Answer is set beforehand to reply to
 * confirmations.
 */
using System.Windows.Forms;
using CCCommonInterfaces;
using FormContainer;
using VPIProxy;
using Xunit;

namespace Alvovio.Installer.Common.Tests
{
    public class LicenceTests
    {
        /// <summary>
        /// Text expected when a key reaches the engine and is rejected; a test that sees it knows
        /// the key passed every format and duplicate check on its way there.
        /// </summary>
        const string Refusal = "The license key could not be verified: no license server can be reached.";

        [Fact]
        public void AcceptingTheAgreementOffersNextAndTheTelemetryChoiceReachesTheEngine()
        {
            // The engine starts with telemetry on, so the checkbox should show as checked and the
            // same choice should read back through CVPIProxy after Next.
            Engine.Start(telemetry: true);
            LicenseGuiStep step = new LicenseGuiStep();
            using (Host host = new Host(step, new WizardPageStep()))
            {
                Assert.True(host.Enabled("backButton") && host.Enabled("cancelButton"));
                Assert.False(host.Enabled("nextButton") || host.Enabled("finishButton"));
                CheckBox telemetry = host.Find<CheckBox>("telemetryCheckBox");
                Assert.True(telemetry.Visible && telemetry.Checked);

                host.Choose("AcceptRadioBtn");
                Assert.True(host.Enabled("nextButton") && host.Enabled("finishButton"));
                // Switching back to refusal disables Next and Finish again, so their state follows
                // the selected radio button rather than staying on after the first accept.
                host.Choose("DontAcceptRadioBtn");
                Assert.False(host.Enabled("nextButton") || host.Enabled("finishButton"));

                host.Choose("AcceptRadioBtn");
                host.Click("nextButton");
                Assert.True(new CVPIProxy().getTelemetrySelection());
                // NotSame is enough because only leaving this step's page matters, not which page
                // comes next.
                Assert.NotSame(step.GetPage(), host.Form.CurrentPage);
            }
        }

        [Fact]
        public void NewInstallStartsOnTheEvaluationKeyAndEnteringKeysClearsTheEngineKeys()
        {
            // The engine reference is kept so its LicenseKeyInfo list can be counted directly.
            VPIRep engine = Engine.Start();
            using (Host host = new Host(new LicenseKeyInputPage(), new WizardPageStep()))
            {
                Assert.True(host.Find<RadioButton>("radioEvaluationKey").Checked);
                Assert.Contains("addEmbeddedEvalLicenseKey", Engine.EngineLog());
                Assert.False(host.Find<TextBox>("textBoxEnterLicenseKey").Enabled);

                // A key is put into the engine after the page is built, and choosing the user-key
                // option then empties the list from 1 to 0, so switching to that option discards
                // the keys registered so far.
                Engine.AddLicenseKey("EVAL-0001");
                host.Choose("radioUserLicenseKey");
                Assert.Equal(0, engine.LicenseKeyInfo.Count);
                Assert.True(host.Find<TextBox>("textBoxEnterLicenseKey").Enabled);
                Assert.True(host.Find<Button>("buttonAddLicenseKey").Enabled && host.Find<Button>("buttonRemoveLicenseKey").Enabled);

                // With nothing in the grid, Remove reports Err_23; Next with no key entered
                // reports Err_14 and the wizard stays on this page.
                host.Click("buttonRemoveLicenseKey");
                Assert.Equal(Messages.Err_23_NoLicenseKeySelected, host.LastMessage);
                host.Click("nextButton");
                Assert.Equal(Messages.Err_14_NoUserInputLicenseKey, host.LastMessage);
                Assert.IsType<LicenseKeyInputPage>(host.Form.CurrentPage);
            }
        }

        [Fact]
        public void LicenceManagementLocksTheEvaluationKeyAndShowsTheInstalledKey()
        {
            // With the engine in mode 6 and one installed key, the single-key page opens on that
            // key, with its button labelled &Update.
            Engine.Start(mode: 6);
            Engine.AddLicenseKey("INST-4242");
            using (Host host = new Host(new SingleKeyInputPage(), new WizardPageStep()))
            {
                Assert.False(host.Find<RadioButton>("radioEvaluationKey").Enabled);
                Assert.True(host.Find<RadioButton>("radioUserLicenseKey").Checked);
                Assert.Equal("&Update", host.Find<Button>("buttonShowDetails").Text);
                Assert.Equal("INST-4242", host.Find<TextBox>("textBoxEnterLicenseKey").Text);
                Assert.Contains("Velocity", host.Find<TextBox>("textBoxLicenseKeyDetails").Text);

                // The installed key is already listed, so Next goes on without asking the engine.
                host.Click("nextButton");
                Assert.IsNotType<SingleKeyInputPage>(host.Form.CurrentPage);
            }
        }

        [Fact]
        public void LicenceDialogListsTheSystemsKeysAndRemovesOneOnConfirmation()
        {
            VPIRep engine = Engine.Start();
            // Three keys across two systems, two on hosta and one on hostb, so a dialog set to
            // hosta must show exactly two rows.
            Engine.AddLicenseKey("HOST-0001", "hosta", "corp", "Velocity");
            Engine.AddLicenseKey("HOST-0003", "hosta", "corp", "Velocity Agent");
            Engine.AddLicenseKey("OTHR-0002", "hostb", "corp", "Velocity");
            using (LicenseDialog dialog = new LicenseDialog())
            {
                dialog.SetSystem("hosta", "corp");
                dialog.Show();
                Host.Pump();
                Assert.Equal("License details for hosta", dialog.Text);
                DataGridView grid = (DataGridView)dialog.Controls["dgvLicenseKeyTable"];
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("HOST-0001", grid.Rows[0].Cells["LicenseKeyColumn"].Value);

                // IDYES answers the Warn_36 confirmation, so the removal goes ahead: the grid
                // drops from 2 rows to 1 and the engine's list from 3 keys to 2, and the dialog
                // records the change in IsLicenseKeyUpdated.
                CommonUtils.umiMsgBox.Answer = enumMSGResults.IDYES;
                ((Button)dialog.Controls["buttonRemoveLicenseKey"]).PerformClick();
                Assert.Equal(Messages.Warn_36_RemoveLicenseKey, CommonUtils.umiMsgBox.LastMessage);
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal(2, engine.LicenseKeyInfo.Count);
                Assert.True(dialog.IsLicenseKeyUpdated);
            }
        }

        [Fact]
        public void KeyFormatRuleAsEachPageAppliesIt()
        {
            Engine.Start();
            using (Host host = new Host(new LicenseKeyInputPage(), new WizardPageStep()))
            {
                host.Choose("radioUserLicenseKey");
                // The multi-key page rejects a key without a hyphen, one with a space, and an
                // empty one with the same Err_15, so empty input has no separate message here.
                foreach (string key in new[] { "AB12CD", "AB 12-CD", "" })
                {
                    host.Type("textBoxEnterLicenseKey", key);
                    host.Click("buttonAddLicenseKey");
                    Assert.Equal(Messages.Err_15_InvalidLicenseKey, host.LastMessage);
                }
            }
            using (Host host = new Host(new SingleKeyInputPage(), new WizardPageStep()))
            {
                host.Choose("radioUserLicenseKey");
                // The spaced key still fails on this page; only the hyphen rule differs, as the
                // next step shows.
                host.Type("textBoxEnterLicenseKey", "AB 12-CD");
                host.Click("buttonShowDetails");
                Assert.Equal(Messages.Err_15_InvalidLicenseKey, host.LastMessage);
                // This page asks for no hyphen: the key goes on to the engine.
                host.Type("textBoxEnterLicenseKey", "AB12CD");
                host.Click("buttonShowDetails");
                Assert.Equal(Refusal, host.LastMessage);
            }
            // The dialog checks for blank input first, so whitespace gives Err_32; unlike the
            // single-key page it then rejects AB12CD with Err_15.
            using (LicenseDialog dialog = ShowDialog("hosta", "corp"))
            {
                TypeAndAdd(dialog, "   ");
                Assert.Equal(Messages.Err_32_NoKeySpecified, CommonUtils.umiMsgBox.LastMessage);
                TypeAndAdd(dialog, "AB12CD");
                Assert.Equal(Messages.Err_15_InvalidLicenseKey, CommonUtils.umiMsgBox.LastMessage);
            }
        }

        [Fact]
        public void DuplicateKeysAreNotSentToTheEngine()
        {
            Engine.Start();
            using (Host host = new Host(new LicenseKeyInputPage(), new WizardPageStep()))
            {
                host.Choose("radioUserLicenseKey");
                // The key is seeded straight into the engine, not through the page, and the page
                // still reports Info_37 when it is typed again.
                Engine.AddLicenseKey("DUPL-0001");
                host.Type("textBoxEnterLicenseKey", "DUPL-0001");
                host.Click("buttonAddLicenseKey");
                Assert.Equal(Messages.Info_37_DuplicateLicenseKey, host.LastMessage);
            }

            // The dialog counts a key as listed only on its own system.
            Engine.AddLicenseKey("DUPL-0002", "hosta", "corp");
            using (LicenseDialog dialog = ShowDialog("hosta", "corp"))
            {
                TypeAndAdd(dialog, "DUPL-0002");
                Assert.Equal(Messages.Info_37_DuplicateLicenseKey, CommonUtils.umiMsgBox.LastMessage);
            }
            // No DUPL-0002 is listed on hostb, so the same key passes the duplicate check there
            // and reaches the engine, which refuses it.
            using (LicenseDialog dialog = ShowDialog("hostb", "corp"))
            {
                TypeAndAdd(dialog, "DUPL-0002");
                Assert.Equal(Refusal, CommonUtils.umiMsgBox.LastMessage);
            }
        }

        [Fact]
        public void TheEnginesRefusalIsShownAndNothingChanges()
        {
            VPIRep engine = Engine.Start();
            using (Host host = new Host(new LicenseKeyInputPage(), new WizardPageStep()))
            {
                host.Choose("radioUserLicenseKey");
                host.Type("textBoxEnterLicenseKey", "GOOD-0001");
                host.Click("buttonAddLicenseKey");
                Assert.Equal(Refusal, host.LastMessage);
                // After a refusal the typed text stays in the box and the grid gains no row.
                Assert.Equal("GOOD-0001", host.Find<TextBox>("textBoxEnterLicenseKey").Text);
                Assert.Equal(0, host.Find<DataGridView>("dgvLicenseKeyTable").Rows.Count);
            }
            using (Host host = new Host(new SingleKeyInputPage(), new WizardPageStep()))
            {
                // Next adds the typed key first, and stays when the engine refuses it.
                host.Choose("radioUserLicenseKey");
                host.Type("textBoxEnterLicenseKey", "GOOD-0001");
                host.Click("nextButton");
                Assert.Equal(Refusal, host.LastMessage);
                Assert.IsType<SingleKeyInputPage>(host.Form.CurrentPage);
            }
            // Seeding GONE-0001 on hosta gives the dialog one row to select and remove later.
            Engine.AddLicenseKey("GONE-0001", "hosta", "corp");
            using (LicenseDialog dialog = ShowDialog("hosta", "corp"))
            {
                TypeAndAdd(dialog, "GOOD-0001");
                Assert.Equal(Refusal, CommonUtils.umiMsgBox.LastMessage);
                Assert.False(dialog.IsLicenseKeyUpdated);

                // A key the engine no longer lists can't be removed; its reason is shown.
                engine.LicenseKeyInfo.Clear();
                ((Button)dialog.Controls["buttonRemoveLicenseKey"]).PerformClick();
                // Clearing the engine's list under the open dialog makes the removal fail: the
                // message names the key, its row stays, and the updated flag stays false.
                Assert.Contains("GONE-0001", CommonUtils.umiMsgBox.LastMessage);
                Assert.Equal(1, ((DataGridView)dialog.Controls["dgvLicenseKeyTable"]).Rows.Count);
                Assert.False(dialog.IsLicenseKeyUpdated);
            }
            using (LicenseDialog dialog = ShowDialog("hostb", "corp"))
            {
                ((Button)dialog.Controls["buttonRemoveLicenseKey"]).PerformClick();
                // In this test nothing is seeded on hostb, so its grid is empty and Remove reports
                // Err_23.
                Assert.Equal(Messages.Err_23_NoLicenseKeySelected, CommonUtils.umiMsgBox.LastMessage);
            }
        }

        [Fact]
        public void RepairModeUpdatesTheInstalledKeys()
        {
            // In mode 4 the two installed keys fill the grid with 2 rows, the add button reads
            // &Update, and the evaluation option is disabled.
            Engine.Start(mode: 4);
            Engine.AddLicenseKey("INST-0001");
            Engine.AddLicenseKey("INST-0002");
            using (Host host = new Host(new LicenseKeyInputPage(), new WizardPageStep()))
            {
                Assert.Equal("&Update", host.Find<Button>("buttonAddLicenseKey").Text);
                Assert.False(host.Find<RadioButton>("radioEvaluationKey").Enabled);
                Assert.Equal(2, host.Find<DataGridView>("dgvLicenseKeyTable").Rows.Count);

                // The new key is registered at once, which the engine refuses.
                host.Type("textBoxEnterLicenseKey", "NEWK-0003");
                host.Click("buttonAddLicenseKey");
                Assert.Equal(Refusal, host.LastMessage);
                // The log shows that the page read the installed licence info from the engine.
                Assert.Contains("getInstalledLicenseInfo", Engine.EngineLog());
            }
        }

        /// <summary>
        /// Shows a dialog set to one system and calls Host.Pump before handing it back; the caller
        /// disposes of it through using.
        /// </summary>
        static LicenseDialog ShowDialog(string system, string domain)
        {
            LicenseDialog dialog = new LicenseDialog();
            dialog.SetSystem(system, domain);
            dialog.Show();
            Host.Pump();
            return dialog;
        }

        /// <summary>
        /// Sets the text directly and clicks Add; callers read the outcome from
        /// CommonUtils.umiMsgBox, since the dialog is not hosted in a Host.
        /// </summary>
        static void TypeAndAdd(LicenseDialog dialog, string key)
        {
            dialog.Controls["textBoxEnterLicenseKey"].Text = key;
            ((Button)dialog.Controls["buttonAddLicenseKey"]).PerformClick();
        }
    }
}
