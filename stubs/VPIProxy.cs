// Stand-in for the maker's install engine proxy, VPIProxy (not to be had): the engine that holds
// the install state and does the work on the selected systems.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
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
    /// folder's VPILogs), VPI_REBOOT_REQUIRED, VPI_TELEMETRY_REQUIRED, VPI_PREINSTALL_TASKS (false)
    /// and VPI_PRODUCT (product.xml beside the program).
    /// </summary>
    public class CVPIProxy : CStep
    {
        private static readonly VPIRep repository = new VPIRep();

        /// <summary>Reads the settings and creates the log folder; non-zero when a setting can't be read.</summary>
        public int init()
        {
            try
            {
                getInstallMode();
                GetSystems();
                isRebootRequired();
                getTelemetryRequired();
                BoolSetting("VPI_PREINSTALL_TASKS");
                string logDir;
                getLocalHostLogDir(out logDir);
                Directory.CreateDirectory(logDir);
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

        public int getInstallMode()
        {
            return int.Parse(Setting("VPI_INSTALL_MODE", "1"));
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

        public void setTelemetrySelection(bool selected) { throw new NotImplementedException(); }
        public bool getTelemetrySelection() { throw new NotImplementedException(); }
        public void startTelemetryOperation() { throw new NotImplementedException(); }

        public int isLicenseKeyValid(string licenseKey, ref string reason) { throw new NotImplementedException(); }
        public int registerLicenseKey(string licenseKey, ref string reason) { throw new NotImplementedException(); }
        public int addLicenseKey(string licenseKey, string systemName, string domainName, out string reason) { throw new NotImplementedException(); }
        public bool isOptionValidForLicense(string optionId) { throw new NotImplementedException(); }
        public void addEmbeddedEvalLicenseKey() { throw new NotImplementedException(); }
        public void addEmbeddedPermanentLicenseKey() { throw new NotImplementedException(); }
        public void getInstalledLicenseInfo() { throw new NotImplementedException(); }
        public void unRegisterLicenseKeyById() { throw new NotImplementedException(); }
        public void removeLicenseKey(string licenseKey) { throw new NotImplementedException(); }
        public void removeLicenseKey(string licenseKey, string systemName, string domainName) { throw new NotImplementedException(); }
        public void removeAllLicenseKeys() { throw new NotImplementedException(); }
        public bool licenseKeyCanBeRemoved(string licenseKey, string productName, ref string reason) { throw new NotImplementedException(); }
        public bool licenseKeyCanBeRemoved(string licenseKey, string productName, string systemName, string domainName, out string reason) { throw new NotImplementedException(); }

        public int addSolution(string solutionId) { throw new NotImplementedException(); }
        public int addSolOption(string optionId) { throw new NotImplementedException(); }
        public int removeSolution(string solutionId) { throw new NotImplementedException(); }
        public int removeSolOption(string optionId) { throw new NotImplementedException(); }

        public void getSelectedNodes(ref ArrayList systems, ref ArrayList domains) { throw new NotImplementedException(); }
        public bool isRebootRequired()
        {
            return BoolSetting("VPI_REBOOT_REQUIRED");
        }

        public void genreratePreXmlSummaryReport(string directory, string fileName, string titles, object reserved) { throw new NotImplementedException(); }
        public void genreratePostXmlSummaryReport(string directory, string fileName, string titles, object reserved) { throw new NotImplementedException(); }
        public void generatePatchesInstallReport(string filePath) { throw new NotImplementedException(); }
        public void executeOperation() { throw new NotImplementedException(); }
        public int rebootNode(string systemName, string domainName) { throw new NotImplementedException(); }
        public void setRebootStatus(string systemName, string domainName, RebootStatus status) { throw new NotImplementedException(); }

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
