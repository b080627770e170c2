// Stand-in for the maker's install engine proxy, VPIProxy (not to be had): the engine that holds
// the install state and does the work on the selected systems.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Xml;
using CCCommonInterfaces;

namespace VPIProxy
{
    /// <summary>
    /// Install modes, one numbering under every name the callers use: 1 install, 2 modify,
    /// 3 upgrade, 4 repair (reinstall), 5 uninstall, 6 licence management, 7 patch.
    /// </summary>
    public class ProductInstaller
    {
        public enum INSTALLMODE
        {
            REPAIR = 4
        }

        public enum VPIErrorCode
        {
            SYKNC_E_SUCCESS = 0
        }
    }

    public enum ValidateInstallMode
    {
        MODE_NEWINSTALL = 1,
        MODE_UPDATE = 3,
        MODE_REINSTALL = 4,
        MODE_PATCH = 7
    }

    public enum RebootStatus
    {
        Pending,
        Fired
    }

    /// <summary>
    /// The engine. Every instance shares one engine state. Its settings are environment variables,
    /// each with a default that runs on this machine:
    /// VPI_INSTALL_MODE (1), VPI_SYSTEMS ("name:domain,..."; this machine), VPI_LOG_DIR (the temp
    /// folder's VPILogs), VPI_REBOOT_REQUIRED, VPI_TELEMETRY_REQUIRED, VPI_PREINSTALL_TASKS (false),
    /// VPI_PRODUCT (product.xml beside the program) and VPI_PATCHES (none).
    /// </summary>
    public class CVPIProxy : CStep
    {
        private const int NothingToChange = 1;
        private const int UnknownSystem = 2;
        private const int StepMilliseconds = 300;
        private const int LicenseNotVerified = 1;
        private const string NoLicenseServer = "The license key could not be verified: no license server can be reached.";

        private static readonly VPIRep repository = new VPIRep();
        private static bool telemetrySelection;

        /// <summary>Reads the settings and creates the log folder; non-zero when a setting can't be read.</summary>
        public int init()
        {
            try
            {
                int.Parse(Setting("VPI_INSTALL_MODE", "1"));
                GetSystems();
                isRebootRequired();
                getTelemetryRequired();
                string logDir;
                getLocalHostLogDir(out logDir);
                Directory.CreateDirectory(logDir);
                LoadProductDefinition();
                repository.ProdAttributes.Clear();
                repository.ProdAttributes.AddProdAttributesRow(BoolSetting("VPI_PREINSTALL_TASKS"));
                Log("init", "engine started in install mode " + getInstallMode());
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("VPIProxy init failed: " + e.Message);
                return 1;
            }
        }

        public void getVPIProcessDir(out string dir)
        {
            dir = WithSeparator(AppDomain.CurrentDomain.BaseDirectory);
        }

        public void getLocalHostLogDir(out string dir)
        {
            dir = WithSeparator(Setting("VPI_LOG_DIR", Path.Combine(Path.GetTempPath(), "VPILogs")));
        }

        /// <summary>The install mode; 0 (no install mode) when the setting can't be read, which init() reports.</summary>
        public int getInstallMode()
        {
            int mode;
            return int.TryParse(Setting("VPI_INSTALL_MODE", "1"), out mode) ? mode : 0;
        }

        public override int GetDataRW(ref DataSet dataRepository)
        {
            dataRepository = repository;
            return 0;
        }

        public bool getTelemetryRequired()
        {
            return BoolSetting("VPI_TELEMETRY_REQUIRED");
        }

        public void setTelemetrySelection(bool selected)
        {
            telemetrySelection = selected;
        }

        public bool getTelemetrySelection()
        {
            return telemetrySelection;
        }

        public void startTelemetryOperation()
        {
            Log("startTelemetryOperation", "telemetry started");
        }

        // The licence check stands in for a licence server, which can't be reached: every key is
        // refused, and the engine holds no embedded or installed key.
        public int isLicenseKeyValid(string licenseKey, ref string reason)
        {
            reason = NoLicenseServer;
            return LicenseNotVerified;
        }

        public int registerLicenseKey(string licenseKey, ref string reason)
        {
            reason = NoLicenseServer;
            return LicenseNotVerified;
        }

        public int addLicenseKey(string licenseKey, string systemName, string domainName, out string reason)
        {
            reason = NoLicenseServer;
            return LicenseNotVerified;
        }

        public bool isOptionValidForLicense(string optionId)
        {
            return false;
        }

        public void addEmbeddedEvalLicenseKey()
        {
            Log("addEmbeddedEvalLicenseKey", "no embedded evaluation key; none added");
        }

        public void addEmbeddedPermanentLicenseKey()
        {
            Log("addEmbeddedPermanentLicenseKey", "no embedded permanent key; none added");
        }

        public void getInstalledLicenseInfo()
        {
            Log("getInstalledLicenseInfo", "no installed key; nothing read");
        }

        public void unRegisterLicenseKeyById()
        {
            Log("unRegisterLicenseKeyById", "no registered key; nothing unregistered");
        }

        public void removeLicenseKey(string licenseKey)
        {
            foreach (VPIRep.LicenseKeyInfoRow row in FindLicenseKeys(licenseKey, null, null))
            {
                repository.LicenseKeyInfo.RemoveLicenseKeyInfoRow(row);
            }
        }

        public void removeLicenseKey(string licenseKey, string systemName, string domainName)
        {
            foreach (VPIRep.LicenseKeyInfoRow row in FindLicenseKeys(licenseKey, systemName, domainName))
            {
                repository.LicenseKeyInfo.RemoveLicenseKeyInfoRow(row);
            }
        }

        public void removeAllLicenseKeys()
        {
            repository.LicenseKeyInfo.Clear();
        }

        public bool licenseKeyCanBeRemoved(string licenseKey, string productName, ref string reason)
        {
            return LicenseKeyListed(FindLicenseKeys(licenseKey, null, null), licenseKey, out reason);
        }

        public bool licenseKeyCanBeRemoved(string licenseKey, string productName, string systemName, string domainName, out string reason)
        {
            return LicenseKeyListed(FindLicenseKeys(licenseKey, systemName, domainName), licenseKey, out reason);
        }

        public int addSolution(string solutionId)
        {
            return AddRow(repository.ProdSolutions, solutionId, false);
        }

        public int addSolOption(string optionId)
        {
            return AddRow(repository.ProdOptions, optionId);
        }

        public int removeSolution(string solutionId)
        {
            return RemoveRow(repository.ProdSolutions, solutionId);
        }

        public int removeSolOption(string optionId)
        {
            return RemoveRow(repository.ProdOptions, optionId);
        }

        public void getSelectedNodes(ref ArrayList systems, ref ArrayList domains)
        {
            systems.Clear();
            domains.Clear();
            foreach (string[] system in GetSystems())
            {
                systems.Add(system[0]);
                domains.Add(system[1]);
            }
        }

        public bool isRebootRequired()
        {
            return BoolSetting("VPI_REBOOT_REQUIRED");
        }

        /// <summary>Writes, for each selected system, the solutions and options registered for the operation.</summary>
        public void genreratePreXmlSummaryReport(string directory, string fileName, string titles, object reserved)
        {
            using (XmlWriter report = StartReport(directory + fileName, "Pre", titles))
            {
                foreach (string[] system in GetSystems())
                {
                    StartSystem(report, system[0], system[1]);
                    foreach (VPIRep.ProdSolutionsRow solution in repository.ProdSolutions)
                    {
                        report.WriteStartElement("Solution");
                        report.WriteAttributeString("ID", solution.ID);
                        report.WriteEndElement();
                    }
                    foreach (VPIRep.ProdOptionsRow option in repository.ProdOptions)
                    {
                        report.WriteStartElement("Option");
                        report.WriteAttributeString("ID", option.ID);
                        report.WriteEndElement();
                    }
                    report.WriteEndElement();
                }
            }
        }

        /// <summary>Writes each system's result as the operation left it.</summary>
        public void genreratePostXmlSummaryReport(string directory, string fileName, string titles, object reserved)
        {
            using (XmlWriter report = StartReport(directory + fileName, "Post", titles))
            {
                foreach (VPIRep.VxProxyEventRow result in repository.VxProxyEvent)
                {
                    StartSystem(report, result.NodeName, result.DomainName);
                    report.WriteAttributeString("Failed", XmlConvert.ToString(result.IsFailed));
                    report.WriteAttributeString("Status", result.TaskStatus);
                    report.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Asks each selected system for the patches to install (the VPI_PATCHES setting, "id,id,...").
        /// A system that can't be reached fails the report.
        /// </summary>
        public void generatePatchesInstallReport(string filePath)
        {
            string[] patches = Setting("VPI_PATCHES", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            using (XmlWriter report = XmlWriter.Create(filePath, new XmlWriterSettings { Indent = true }))
            {
                report.WriteStartElement("PatchDetails");
                foreach (string[] system in GetSystems())
                {
                    Thread.Sleep(StepMilliseconds);
                    if (!Reachable(system[0]))
                    {
                        throw new IOException("The patches of " + system[0] + " could not be read: it can't be reached.");
                    }
                    StartSystem(report, system[0], system[1]);
                    foreach (string patch in patches)
                    {
                        report.WriteElementString("Patch", patch.Trim());
                    }
                    report.WriteEndElement();
                }
                report.WriteEndElement();
            }
        }

        /// <summary>
        /// Runs the operation on every selected system on a background thread, reporting through
        /// VxProxyEvent: a row at 0%, then steps of 20% until the operation is over. A system that
        /// can't be reached (its name is not a valid host name) fails after 40%.
        /// </summary>
        public void executeOperation()
        {
            List<string[]> systems = GetSystems();
            repository.VxProxyEvent.Clear();
            Thread worker = new Thread(delegate () { RunOperation(systems); });
            worker.IsBackground = true;
            worker.Start();
        }

        /// <summary>Records the request; this machine is never rebooted. Non-zero for a system the engine does not know.</summary>
        public int rebootNode(string systemName, string domainName)
        {
            foreach (string[] system in GetSystems())
            {
                if (string.Compare(system[0], systemName, true) == 0)
                {
                    Log("rebootNode", "reboot of " + systemName + " requested");
                    return 0;
                }
            }
            Log("rebootNode", "reboot of " + systemName + " refused: not a selected system");
            return UnknownSystem;
        }

        public void setRebootStatus(string systemName, string domainName, RebootStatus status)
        {
            Log("setRebootStatus", "reboot status of " + systemName + " is " + status);
        }

        private void RunOperation(List<string[]> systems)
        {
            List<VPIRep.VxProxyEventRow> rows = new List<VPIRep.VxProxyEventRow>();
            foreach (string[] system in systems)
            {
                rows.Add(repository.VxProxyEvent.AddVxProxyEventRow(system[0], system[1], "Preparing", 0, false, false));
            }
            for (int percent = 20; percent <= 100; percent += 20)
            {
                Thread.Sleep(StepMilliseconds);
                foreach (VPIRep.VxProxyEventRow row in rows)
                {
                    if (row.IsOperationOver)
                    {
                        continue;
                    }
                    row.BeginEdit();
                    if (!Reachable(row.NodeName) && percent > 40)
                    {
                        row.TaskStatus = "Failed: " + row.NodeName + " can't be reached.";
                        row.IsFailed = true;
                        row.IsOperationOver = true;
                    }
                    else
                    {
                        row.TaskCompletionPercent = percent;
                        row.TaskStatus = percent < 100 ? "In progress" : "Completed";
                        row.IsOperationOver = percent == 100;
                    }
                    row.EndEdit();
                }
            }
            Log("executeOperation", "operation over");
        }

        private static bool Reachable(string systemName)
        {
            return Uri.CheckHostName(systemName) != UriHostNameType.Unknown;
        }

        private XmlWriter StartReport(string filePath, string phase, string titles)
        {
            XmlWriter report = XmlWriter.Create(filePath, new XmlWriterSettings { Indent = true });
            report.WriteStartElement("InstallReport");
            report.WriteAttributeString("Phase", phase);
            report.WriteAttributeString("Mode", getInstallMode().ToString());
            report.WriteStartElement("Titles");
            report.WriteRaw(titles);
            report.WriteEndElement();
            return report;
        }

        private static void StartSystem(XmlWriter report, string name, string domain)
        {
            report.WriteStartElement("System");
            report.WriteAttributeString("Name", name);
            report.WriteAttributeString("Domain", domain);
        }

        /// <summary>
        /// The product definition's main solution becomes the engine's primary solution, with its
        /// IsOptionSelectionRequired.
        /// </summary>
        private static void LoadProductDefinition()
        {
            XmlDocument product = new XmlDocument();
            product.Load(Setting("VPI_PRODUCT", WithSeparator(AppDomain.CurrentDomain.BaseDirectory) + "product.xml"));
            string mainSolution = product.SelectSingleNode("//MainSolution/SolutionID").InnerText;
            XmlNode required = product.SelectSingleNode("//MainSolution/IsOptionSelectionRequired");
            repository.Solutions.Clear();
            repository.Solutions.AddSolutionsRow(mainSolution);
            repository.ProdSolutions.Clear();
            repository.ProdSolutions.AddProdSolutionsRow(mainSolution, required != null && XmlConvert.ToBoolean(required.InnerText));
            repository.ProdOptions.Clear();
        }

        private static DataRow FindRow(DataTable table, string id)
        {
            foreach (DataRow row in table.Rows)
            {
                if ((string)row["ID"] == id)
                {
                    return row;
                }
            }
            return null;
        }

        private static int AddRow(DataTable table, string id, params object[] otherValues)
        {
            if (FindRow(table, id) != null)
            {
                return NothingToChange;
            }
            List<object> values = new List<object> { id };
            values.AddRange(otherValues);
            table.Rows.Add(values.ToArray());
            return 0;
        }

        private static int RemoveRow(DataTable table, string id)
        {
            DataRow row = FindRow(table, id);
            if (row == null)
            {
                return NothingToChange;
            }
            table.Rows.Remove(row);
            return 0;
        }

        /// <summary>The LicenseKeyInfo rows of the key, on the given system when one is named.</summary>
        private static List<VPIRep.LicenseKeyInfoRow> FindLicenseKeys(string licenseKey, string systemName, string domainName)
        {
            List<VPIRep.LicenseKeyInfoRow> rows = new List<VPIRep.LicenseKeyInfoRow>();
            foreach (VPIRep.LicenseKeyInfoRow row in repository.LicenseKeyInfo)
            {
                if (row.LicenseKey == licenseKey && (systemName == null || (row.HostName == systemName && row.Domain == domainName)))
                {
                    rows.Add(row);
                }
            }
            return rows;
        }

        private static bool LicenseKeyListed(List<VPIRep.LicenseKeyInfoRow> rows, string licenseKey, out string reason)
        {
            reason = rows.Count > 0 ? "" : "The license key " + licenseKey + " is not listed.";
            return rows.Count > 0;
        }

        private static string Setting(string name, string defaultValue)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        private static bool BoolSetting(string name)
        {
            return bool.Parse(Setting(name, "false"));
        }

        /// <summary>The systems setting as (name, domain) pairs.</summary>
        private static List<string[]> GetSystems()
        {
            List<string[]> systems = new List<string[]>();
            foreach (string entry in Setting("VPI_SYSTEMS", Environment.MachineName + ":" + Environment.UserDomainName).Split(','))
            {
                string[] parts = entry.Trim().Split(':');
                if (parts.Length != 2 || parts[0].Length == 0)
                {
                    throw new FormatException("VPI_SYSTEMS entry '" + entry + "' is not name:domain");
                }
                systems.Add(parts);
            }
            return systems;
        }

        private static string WithSeparator(string dir)
        {
            return dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;
        }

        /// <summary>Appends a line to the engine's log in the log folder.</summary>
        private void Log(string functionName, string text)
        {
            string logDir;
            getLocalHostLogDir(out logDir);
            new Logger.Log(logDir + "VPIProxy.log").LogInfo(functionName, text);
        }
    }
}
