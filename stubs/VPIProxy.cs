// Stand-in for the maker's install engine proxy, VPIProxy (not to be had): the engine that holds
// the install state and does the work on the selected systems.
using System;
using System.Collections;
using System.Data;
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

    public class CVPIProxy : CStep
    {
        public int init() { throw new NotImplementedException(); }
        public void getVPIProcessDir(out string dir) { throw new NotImplementedException(); }
        public void getLocalHostLogDir(out string dir) { throw new NotImplementedException(); }
        public int getInstallMode() { throw new NotImplementedException(); }
        public override int GetDataRW(ref DataSet dataRepository) { throw new NotImplementedException(); }

        public bool getTelemetryRequired() { throw new NotImplementedException(); }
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
        public bool isRebootRequired() { throw new NotImplementedException(); }
        public void genreratePreXmlSummaryReport(string directory, string fileName, string titles, object reserved) { throw new NotImplementedException(); }
        public void genreratePostXmlSummaryReport(string directory, string fileName, string titles, object reserved) { throw new NotImplementedException(); }
        public void generatePatchesInstallReport(string filePath) { throw new NotImplementedException(); }
        public void executeOperation() { throw new NotImplementedException(); }
        public int rebootNode(string systemName, string domainName) { throw new NotImplementedException(); }
        public void setRebootStatus(string systemName, string domainName, RebootStatus status) { throw new NotImplementedException(); }
    }
}
