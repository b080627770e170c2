/*
 * Holds the shared setup for the tests. Engine configures the engine through environment
 * variables, starts it and returns its state data set. Host shows wizard steps in a ContainerForm
 * and drives its buttons and page controls. Engine.Start must run before a Host is built, because
 * Host names its log from Engine.LogDir. Both classes use process-wide state (environment
 * variables, the static message-box answer, LogDir), which is why test parallelization is switched
 * off.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using FormContainer;
using VPIProxy;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Alvovio.Installer.Common.Tests
{
    /// <summary>Sets the engine's settings and starts it with an empty state and a new log folder.</summary>
    static class Engine
    {
        /// <summary>
        /// The current run's log folder, kept with a trailing separator so file names can be
        /// appended directly.
        /// </summary>
        public static string LogDir { get; private set; }

        public static VPIRep Start(int mode = 1, string systems = null, bool reboot = false, bool telemetry = false, bool preInstallTasks = false, string patches = null)
        {
            // Each start gets a new GUID-named folder under the temp path, so logs and reports
            // from earlier starts never mix.
            LogDir = Path.Combine(Path.GetTempPath(), "vpitest-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            // The settings are set before the proxy is created and initialised. A null value, as
            // systems and patches default to, removes the variable.
            Environment.SetEnvironmentVariable("VPI_INSTALL_MODE", mode.ToString());
            Environment.SetEnvironmentVariable("VPI_SYSTEMS", systems);
            Environment.SetEnvironmentVariable("VPI_LOG_DIR", LogDir);
            Environment.SetEnvironmentVariable("VPI_REBOOT_REQUIRED", reboot.ToString());
            Environment.SetEnvironmentVariable("VPI_TELEMETRY_REQUIRED", telemetry.ToString());
            Environment.SetEnvironmentVariable("VPI_PREINSTALL_TASKS", preInstallTasks.ToString());
            Environment.SetEnvironmentVariable("VPI_PATCHES", patches);
            CVPIProxy engine = new CVPIProxy();
            DataSet state = null;
            engine.GetDataRW(ref state);
            // Clears rows left by earlier tests from the returned state before init runs.
            state.Clear();
            engine.setTelemetrySelection(false);
            // init must return 0. The bad-mode test changes the mode only after this call.
            Assert.Equal(0, engine.init());
            // No test waits for a person: every message is answered Yes unless a test says otherwise.
            CommonUtils.umiMsgBox.Answer = CCCommonInterfaces.enumMSGResults.IDYES;
            return (VPIRep)state;
        }

        public static string EngineLog()
        {
            return File.ReadAllText(LogDir + "VPIProxy.log");
        }

        public static void AddLicenseKey(string key, string host = "", string domain = "", string product = "Velocity")
        {
            DataSet state = null;
            // A new proxy is used here and the row goes into the data set it returns, which the
            // tests expect to be the engine's state.
            new CVPIProxy().GetDataRW(ref state);
            ((VPIRep)state).LicenseKeyInfo.AddLicenseKeyInfoRow(key, host, domain, product, "1.0", "Permanent", "Standard", "No", "CORE,REPL");
        }
    }

    /// <summary>Hosts steps in the wizard window as the example does, and clicks through it.</summary>
    sealed class Host : IDisposable
    {
        /// <summary>
        /// Initialised when the Host is built, so Engine.Start must run first. With LogDir still
        /// null the path would be just wizard.log.
        /// </summary>
        public readonly ContainerForm Form = new ContainerForm(new Logger.Log(Engine.LogDir + "wizard.log"));

        public Host(params object[] steps)
        {
            // Prompts raised by the wizard itself are answered Yes.
            Form.Prompt.Answer = CCCommonInterfaces.enumMSGResults.IDYES;
            foreach (object step in steps)
            {
                // Steps are added in the order given. Anything that isn't a WizardStep is cast to
                // WizardPageStep, so any other type throws InvalidCastException.
                if (step is WizardStep)
                {
                    Form.AddStep((WizardStep)step);
                }
                else
                {
                    Form.AddStep((WizardPageStep)step);
                }
            }
            // Show and one pump let the first step load before the test looks at it.
            Form.Show();
            Pump();
        }

        public string LastMessage
        {
            get { return Form.Prompt.LastMessage; }
        }

        public T Find<T>(string name) where T : Control
        {
            // Searches the current page's controls at every depth and takes the first match. No
            // match throws IndexOutOfRangeException, and a wrong type throws InvalidCastException.
            return (T)Form.CurrentPage.Controls.Find(name, true)[0];
        }

        public bool Enabled(string button)
        {
            // Looks only at the form's own controls, where the wizard buttons sit.
            return Form.Controls[button].Enabled;
        }

        /// <summary>Clicks a wizard button ("nextButton", ...) or a button of the current page.</summary>
        public void Click(string name)
        {
            ((Button)(Form.Controls.ContainsKey(name) ? Form.Controls[name] : Find<Control>(name))).PerformClick();
            Pump();
        }

        public void Choose(string radioButton)
        {
            Find<RadioButton>(radioButton).Checked = true;
            Pump();
        }

        public void Type(string textBox, string text)
        {
            // Unlike Choose, this is not followed by a pump.
            Find<TextBox>(textBox).Text = text;
        }

        public static void Pump()
        {
            Application.DoEvents();
        }

        /// <summary>Pumps messages until the condition holds, for work the engine does on its own thread.</summary>
        public static void PumpUntil(Func<bool> condition)
        {
            // Gives up after 30 seconds with a failed assertion, and otherwise pumps and sleeps 10
            // ms between checks.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }
    }
}
