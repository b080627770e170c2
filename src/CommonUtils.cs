/*
 * Wizard step that drives the VPI proxy for an installer GUI. It initialises the proxy, starts
 * telemetry, commits the operation, offers a local reboot and builds HTML summary reports. The
 * constructor fetches the VPI process directory and the VPI repository once, and later methods
 * rely on these together with the step repository. Each report follows the same path: the proxy
 * writes an XML report into its log directory, GetTransofromedHTML applies a locale-specific XSLT,
 * CreateFile writes the HTML beside it, and the HTML path is stored in the first SummaryFilePath
 * row. Wizard status text is kept the same way in the first ShowStatus row.
 */
using System;
using System.Text;
using System.Reflection;
using CCCommonInterfaces;
using System.Data;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;
using Alvovio.CCF.UMIFramework;
using System.Globalization;
using System.Threading;


namespace Alvovio.Installer.Common
{
    /// <summary>
    /// This is common utility class used accross all GUI products
    /// </summary>
    class CommonUtils:CCCommonInterfaces.CStep
    {
        /// <summary>
        /// The two XML names are handed to the proxy, which writes those files into the log
        /// directory; the HTML names are chosen by install mode in GetPreOperationReportName and
        /// GetPostOperationReportName.
        /// </summary>
        private const string postSummaryXmlFile = "PostReport.xml";
        private const string preSummaryXmlFile = "PreReport.xml";
        private const string preInstallSummaryFile = "PreInstallReport.html";
        private const string postInstallSummaryFile = "PostInstallReport.html";
        private const string preUninstallSummaryFile = "PreUninstallReport.html";
        private const string postUninstallSummaryFile = "PostUninstallReport.html";
        private const string preModifySummaryFile = "PreModifyReport.html";
        private const string postModifySummaryFile = "PostModifyReport.html";
        private const string preRepairSummaryFile = "PreRepairReport.html";
        private const string postRepairSummaryFile = "PostRepairReport.html";
        private const string xsltFileName = "InstallReport.xsl";
        /// <summary>
        /// Both images are copied from the process directory into the log directory before each
        /// post-operation report is generated.
        /// </summary>
        private const string successTickImageName = "check.gif";
        private const string crossMarkImageName = "uncheck.gif";
        /// <summary>
        /// Locale folder used when no folder exists under the process directory for the culture
        /// returned by GetLCID.
        /// </summary>
        private const string defaultLocale = "enu";
        private const string installSummaryRunOnce = "InstallSummary";
        private const string patchInstallXsltFileName = "PatchInstallReport.xsl";
        private const string patchInstallXmlFile = "PatchInstallReport.xml";
        private const string patchInstallHTMLFile = "PatchInstallReport.html";
        /// <summary>
        /// Minutes that LoadPatchesInstallReport waits for the patch report thread when no
        /// PatchDetails row supplies its own timeout.
        /// </summary>
        public const int GET_PATCH_REPORT_DEFAULT_TIMEOUT = 3;

        /// <summary>
        /// Paths are built by plain concatenation with this directory, so it must end with a path
        /// separator for names such as check.gif to land inside it.
        /// </summary>
        private string vpiProcessDir;
        private VPIProxy.CVPIProxy vpiProxy;
        /// <summary>
        /// Same object as m_dsStepRep, held with its concrete type so typed tables such as
        /// SummaryFilePath and ShowStatus can be reached.
        /// </summary>
        private CommonUtilsRepository stepReposiotry;
        /// <summary>
        /// Null if the proxy's data set is not a VPIRep, because the cast uses as;
        /// SetNextActionStatus reads ProdAttributes from it.
        /// </summary>
        private VPIProxy.VPIRep vpiRepository;
        public static UMIMessageBox umiMsgBox = new UMIMessageBox(12);

        public CommonUtils()
        {
            vpiProxy = new VPIProxy.CVPIProxy();
            m_dsStepRep = new CommonUtilsRepository();
            stepReposiotry = m_dsStepRep as CommonUtilsRepository;
            // The process directory and the VPI repository are fetched once here; path building
            // and SetNextActionStatus later use these cached values.
            vpiProxy.getVPIProcessDir(out vpiProcessDir);
            DataSet dataRep = null;
            vpiProxy.GetDataRW(ref dataRep);
            vpiRepository = dataRep as VPIProxy.VPIRep;
        }

        /// <summary>
        /// returns the step repository.
        /// </summary>
        /// <param name="dataRepository"></param>
        /// <returns></returns>
        public override int GetDataRW(ref DataSet dataRepository)
        {
            // The repository is rebuilt only when missing, so repeated calls hand back the same
            // data set and its rows persist between calls.
            if (stepReposiotry == null)
            {
                m_dsStepRep = new CommonUtilsRepository();
                stepReposiotry = m_dsStepRep as CommonUtilsRepository;
            }
            dataRepository = stepReposiotry;
            return 0;
        }

        /// <summary>
        /// This function will initialise VPI by calling the proxy 
        /// </summary>
        public void InitVPI()
        {
            GetGuiContainer().UpdateProgressStatus(Strings.loadingInstaller);
            // A nonzero result from init is treated as failure; the error box is shown, but the
            // method still returns normally.
            if (vpiProxy.init() != 0)
            {
                this.GetGuiContainer().ShowMessage(this, Messages.Err_1_VPI_INIT_FAILED, "", enumMSGFLAGS.MB_OK, enumMSGDEFAULTBTN.MB_BUTTON1, enumMSGICON.MB_ICONHAND);
            }
        }

        public void startTelemetryOperation()
        {
            GetLogObject().LogFunctionEntry(MethodBase.GetCurrentMethod().Name);

            bool telListFound;

            //query the telemetry list state
            telListFound = vpiProxy.getTelemetrySelection();
            GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "TelemtrySelection is " + telListFound);
            //if the list is found, launch the dialog
            if (telListFound)
            {
                // The progress text is shown only while telemetry runs and is cleared afterwards.
                GetGuiContainer().UpdateProgressStatus(Strings.startingTelemetry);
                vpiProxy.startTelemetryOperation();
                GetGuiContainer().UpdateProgressStatus("");
            }
            GetLogObject().LogFunctionExit(MethodBase.GetCurrentMethod().Name);
        }

        private string GetPatchInstallXsltFilePath()
        {
            string filepath;
            // Resolves to process directory + locale folder + backslash + file name, for example
            // process directory + "ENU\PatchInstallReport.xsl".
            filepath = vpiProcessDir + GetLocaleFolderName() + @"\";
            filepath += patchInstallXsltFileName;
            return filepath;
        }

        private string GetPatchInstallXmlFilePath()
        {
            string logDir = "";
            vpiProxy.getLocalHostLogDir(out logDir);
            string path = logDir + patchInstallXmlFile;
            return path;
        }

        private string GetReportXsltFilePath()
        {
            string filepath;
            filepath = vpiProcessDir + GetLocaleFolderName() + @"\";
            // A file name in the first CustomXSLT row replaces InstallReport.xsl; a missing row or
            // a null FileName falls back to the default, still inside the locale folder.
            if (stepReposiotry.CustomXSLT.Rows.Count > 0 && !stepReposiotry.CustomXSLT[0].IsFileNameNull())
            {
                filepath += stepReposiotry.CustomXSLT[0].FileName;
            }
            else
            {
                filepath += xsltFileName;
            }
            return filepath;
        }

        /// <summary>
        /// This function generates the pre summary report by consuming the log
        /// file genereted by VPI.
        /// </summary>
        public void LoadPreOperationReport()
        {
            GetLogObject().LogFunctionEntry(MethodBase.GetCurrentMethod().Name);
            try
            {
                string logDir = "";
                //fetch the log directory
                vpiProxy.getLocalHostLogDir(out logDir);
                // The proxy writes PreReport.xml into logDir, and the next line reads it back by
                // concatenating logDir and the same name.
                vpiProxy.genreratePreXmlSummaryReport(logDir, preSummaryXmlFile,GetReportTitles(), null);
                string transformedHTML = GetTransofromedHTML(logDir + preSummaryXmlFile, GetReportXsltFilePath());
                // The HTML name depends on the install mode, and the file is written next to the
                // XML in logDir.
                string filePath = logDir + GetPreOperationReportName();
                CreateFile(filePath, transformedHTML);
                // The first SummaryFilePath row is reused when present; otherwise a new row gets
                // the pre-report path in its first column and empty strings in the other two.
                if (stepReposiotry.SummaryFilePath.Count > 0)
                {
                    stepReposiotry.SummaryFilePath[0].PreOperationSummary = filePath;
                }
                else
                {
                    stepReposiotry.SummaryFilePath.AddSummaryFilePathRow(filePath, "", "");
                }
            }
            catch (Exception e)
            {
                // Any failure, including a missing stylesheet, is only logged, so no pre-report
                // path is recorded for that run.
                GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, e.Message);
            }
            GetLogObject().LogFunctionExit(MethodBase.GetCurrentMethod().Name);
        }

        private string GetLocaleFolderName()
        {
            // The culture comes from GetLCID and its three-letter Windows language name is the
            // folder; LCID 1033 gives "ENU", and if process directory + "ENU" does not exist,
            // "enu" is used instead.
            CultureInfo currentCulture = new CultureInfo(GetLCID());
            string applicationLocaleFolder = currentCulture.ThreeLetterWindowsLanguageName;
            DirectoryInfo applicationDirInfo = new DirectoryInfo(vpiProcessDir + applicationLocaleFolder);
            if (!applicationDirInfo.Exists)
            {
                //If locale folder is not present then use default culture.
                applicationLocaleFolder = defaultLocale;
            }
            return applicationLocaleFolder;
        }

        /// <summary>
        /// This function generates patch summary report by calling the proxy function that generates
        /// the Patch summary XML in turn. The XML file is converted to HTML report which would be consumed by UI.
        /// </summary>
        public void GeneratePatchesInstallReport()
        {
            GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "Entered");
            string transformedHTML;

            //fetch the log directory
            string patchXmlFile = GetPatchInstallXmlFilePath();
            //get the xslt path location from VPI
            string patchXsltFilePath = GetPatchInstallXsltFilePath();
            try
            {
                // The proxy writes the patch XML first; the transform below reads that file back.
                vpiProxy.generatePatchesInstallReport(patchXmlFile);
                transformedHTML = GetTransofromedHTML(patchXmlFile, patchXsltFilePath);
            }
            catch (Exception e)
            {
                GetLogObject().LogError(MethodBase.GetCurrentMethod().Name, e.StackTrace);
                // On any failure the HTML becomes the fixed error page, which is still saved below
                // so the patch page has a file to show.
                transformedHTML = GeneratePatchErrorReport();
            }
            SavePatchInstallReport(transformedHTML);
            GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "Exiting");
        }

        private void SavePatchInstallReport(string transformedHTML)
        {
            string logDir = "";
            vpiProxy.getLocalHostLogDir(out logDir);
            string patchHTMLFile = logDir + patchInstallHTMLFile;
            CreateFile(patchHTMLFile, transformedHTML);
            // Only the PatchesInstallSummary column of an existing row is set; a new row gets the
            // patch path as its third column.
            if (stepReposiotry.SummaryFilePath.Count > 0)
            {
                stepReposiotry.SummaryFilePath[0].PatchesInstallSummary = patchHTMLFile;
            }
            else
            {
                stepReposiotry.SummaryFilePath.AddSummaryFilePathRow("", "", patchHTMLFile);
            }
        }

        private string GeneratePostOperationReport()
        {
            GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "Entered");
            string logDir = "";
            vpiProxy.getLocalHostLogDir(out logDir);
            // Copies the tick and cross images before generating the post report, overwriting any
            // earlier copies.
            CopyReqSummaryFilesToLogDir(logDir);
            vpiProxy.genreratePostXmlSummaryReport(logDir, postSummaryXmlFile, GetReportTitles(), null);
            string transformedHTML = GetTransofromedHTML(logDir + postSummaryXmlFile, GetReportXsltFilePath());
            // Unlike the pre-report, this sequence has no try/catch, so errors reach the caller of
            // LoadPostOperationReport.
            string filePath = logDir + GetPostOperationReportName();
            CreateFile(filePath, transformedHTML);
            GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "Exiting");
            return filePath;
        }

        public void LoadPostOperationReport()
        {
            GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "Entered");
            string filePath = GeneratePostOperationReport();
            // Stores the returned path in the PostOperationSummary column, or as the second column
            // of a new row.
            if (stepReposiotry.SummaryFilePath.Count > 0)
            {
                stepReposiotry.SummaryFilePath[0].PostOperationSummary = filePath;
            }
            else
            {
                stepReposiotry.SummaryFilePath.AddSummaryFilePathRow("", filePath, "");
            }
            GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "Exiting");
        }

        public void LoadPatchesInstallReport()
        {
            GetGuiContainer().UpdateProgressStatus("Loading patch details...");
            GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "Entered");
            // The wait is in minutes: the default 3 becomes 3 * 60 * 1000 = 180000 ms for the Join
            // below.
            int minutes = GET_PATCH_REPORT_DEFAULT_TIMEOUT;
            if (stepReposiotry.PatchDetails.Count > 0)
            {
                minutes = stepReposiotry.PatchDetails[0].GetPatchReportTimeout;
            }
            // Report generation runs on a separate thread so that a stalled proxy call can be
            // bounded by the timeout.
            Thread t = new Thread(new ThreadStart(GeneratePatchesInstallReport));
            // A background thread does not keep the process alive if the installer exits while it
            // runs.
            t.IsBackground = true;
            t.Start();
            t.Join((minutes * 60) * 1000);
            
            // If the thread is still running after the wait, it is aborted and the error page is
            // saved in place of the real report.
            if (t.IsAlive)
            {
                t.Abort();
                string transformedHTML = GeneratePatchErrorReport();
                SavePatchInstallReport(transformedHTML);
            }
            GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "Exiting");
        }

        /// <summary>
        /// This function reboots the local system
        /// </summary>
        public void RebootLocalSystem()
        {
            // The prompt appears only when the first LocalSystemRebootInfo row asks for a reboot,
            // and the proxy reboots this machine only after the user answers Yes.
            if (stepReposiotry.LocalSystemRebootInfo.Count > 0)
            {
                if (stepReposiotry.LocalSystemRebootInfo[0].IsLocalRebootRequired)
                {
                    enumMSGResults returnValue = umiMsgBox.ShowMessage(this, "Warn_16_RebootLocalNode", Messages.Warn_16_RebootLocalNode, "", enumMSGFLAGS.MB_YESNO, enumMSGDEFAULTBTN.MB_BUTTON1, enumMSGICON.MB_ICONWARNING);
                    if (returnValue == enumMSGResults.IDYES)
                    {
                        vpiProxy.rebootNode(System.Environment.MachineName, "");
                    }             
                }
            }
        }

        private string GetReportTitles()
        {
            // Produces the title XML passed to the proxy: Strings.ReportTitleXml followed by an
            // ImageLocation element holding the process directory.
            StringBuilder titleString= new StringBuilder(Strings.ReportTitleXml);
            titleString.Append("\n<ImageLocation>");
            titleString.Append(vpiProcessDir);
            titleString.Append("</ImageLocation>");
            return titleString.ToString();
        }

        private void CreateFile(string filePath, string fileContents)
        {
            // FileMode.Create overwrites any existing report with the same name; the using block
            // flushes and closes the writer.
            using (StreamWriter sw = new StreamWriter(new FileStream(filePath, FileMode.Create)))
            {
                sw.Write(fileContents);
            }
        }

        private void CopyReqSummaryFilesToLogDir(string logDir)
        {
            System.IO.File.Copy(vpiProcessDir + successTickImageName, logDir + successTickImageName, true);
            System.IO.File.Copy(vpiProcessDir + crossMarkImageName, logDir + crossMarkImageName, true);
        }

        /// <summary>
        /// Loads the XML into a DOM and runs the compiled XSLT over a navigator on it; load and
        /// transform errors propagate to the caller.
        /// </summary>
        private string GetTransofromedHTML(string xmlFilePath, string xsltFilePath)
        {
            string transformedHTML;
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading the report does not fetch external DTDs or entities.
            doc.XmlResolver = null;
            XPathNavigator nav = null;
            
            XslCompiledTransform trans = null;
            StringWriter sw = new StringWriter();
            doc.Load(xmlFilePath);
            nav = doc.CreateNavigator();

             trans = new XslCompiledTransform();
            trans.Load(xsltFilePath);

            // No XSLT arguments are passed; the whole HTML output is collected in memory and
            // returned as one string.
            trans.Transform(nav, null, sw);
            transformedHTML = sw.ToString();
            sw.Close();
            return transformedHTML;
        }

        public string GeneratePatchErrorReport()
        {
            string transformedHTML="";
            try
            {
                XslCompiledTransform trans = new XslCompiledTransform();
                trans.Load(GetPatchInstallXsltFilePath());
                StringWriter sw = new StringWriter();
                // Transforms a fixed document holding an empty Error element through the patch
                // XSLT, so the page shows the stylesheet's error form instead of patch data.
                XmlReader read = XmlReader.Create(new StringReader("<PatchDetails><Error></Error></PatchDetails>"));
                trans.Transform(read, null, sw);
                transformedHTML = sw.ToString();
                sw.Close();
            }
            catch (FileNotFoundException e)
            {
                // Only a missing stylesheet is caught, and the method then returns an empty
                // string; other exceptions reach the caller.
                GetLogObject().LogError(MethodBase.GetCurrentMethod().Name, e.StackTrace);
                // ignore
            }

            return transformedHTML;
        }

        public void CommitOperation()
        {
            GetGuiContainer().UpdateStatus(Strings.OperationStatusMessage);
            // The status text is set before the proxy runs the operation.
            vpiProxy.executeOperation();   
        }

        public string GetPreOperationReportName()
        {
            string reportName = "";
            // The mode is compared against two enum values and the raw values 5 and 2; a mode
            // matching none of them leaves the name empty.
            int currentMode = vpiProxy.getInstallMode();
            if (currentMode == (int)VPIProxy.ValidateInstallMode.MODE_NEWINSTALL)
            {
                reportName = preInstallSummaryFile;
            }
            else if(currentMode == 5)
            {
                reportName = preUninstallSummaryFile;
            }
            else if (currentMode == 2)
            {
                reportName = preModifySummaryFile;
            }
            else if (currentMode == (int)VPIProxy.ValidateInstallMode.MODE_REINSTALL)
            {
                reportName = preRepairSummaryFile;
            }
            return reportName;
        }

        public string GetPostOperationReportName()
        {
            string reportName = "";
            // Uses the same mode mapping as GetPreOperationReportName, so the pre and post names
            // stay paired.
            int currentMode = vpiProxy.getInstallMode();
            if (currentMode == (int)VPIProxy.ValidateInstallMode.MODE_NEWINSTALL)
            {
                reportName = postInstallSummaryFile;
            }
            else if (currentMode == 5)
            {
                reportName = postUninstallSummaryFile;
            }
            else if (currentMode == 2)
            {
                reportName = postModifySummaryFile;
            }
            else if (currentMode == (int)VPIProxy.ValidateInstallMode.MODE_REINSTALL)
            {
                reportName = postRepairSummaryFile;
            }
            return reportName;
        }

        public void SetNextActionStatus()
        {
            string nextActionStatus = "";
            // Mode 2 reuses the install prompt text; any mode matching none of the branches leaves
            // the text empty.
            int currentMode = vpiProxy.getInstallMode();
            if (currentMode == (int)VPIProxy.ValidateInstallMode.MODE_NEWINSTALL)
            {
                nextActionStatus = Strings.ClickNextToInstall;
            }
            else if (currentMode == 5)
            {
                nextActionStatus = Strings.ClickNextToUninstall;
            }
            else if (currentMode == (int)VPIProxy.ValidateInstallMode.MODE_REINSTALL)
            {
                nextActionStatus = Strings.ClickNextToRepair;
            }
            else if (currentMode == 2)
            {
                nextActionStatus = Strings.ClickNextToInstall;
            }

            // Adds a service-stop warning when the first ProdAttributes row requires pre-install
            // tasks, except in mode 5; the reboot variant is chosen when the proxy reports a
            // reboot is required, and a space separates it from any prompt already present.
            if (vpiRepository.ProdAttributes.Count > 0 && vpiRepository.ProdAttributes[0].IsPreInstallTasksRequired && currentMode != 5)
            {
                if (!string.IsNullOrEmpty(nextActionStatus))
                {
                    nextActionStatus += " ";
                }
                if (vpiProxy.isRebootRequired())
                {
                    nextActionStatus += Strings.ServiceStopWarningWithReboot;
                }
                else
                {
                    nextActionStatus += Strings.ServiceStopWarning;
                }
            }

            // ShowStatus rows hold ClickNext first and ClickToInstall second, as the two
            // AddShowStatusRow calls show; only ClickToInstall is changed here.
            if (stepReposiotry.ShowStatus.Count > 0)
            {
                stepReposiotry.ShowStatus[0].ClickToInstall = nextActionStatus;
            }
            else
            {
                stepReposiotry.ShowStatus.AddShowStatusRow("", nextActionStatus);
            }
        }

        public void SetClickNextStatus()
        {
            // Mirrors SetNextActionStatus but fills only the ClickNext column of the shared first
            // row.
            if (stepReposiotry.ShowStatus.Count > 0)
            {
                stepReposiotry.ShowStatus[0].ClickNext = Strings.ClickNext;
            }
            else
            {
                stepReposiotry.ShowStatus.AddShowStatusRow(Strings.ClickNext, "");
            }
        }
    }
}
