/*
 * Drives one wizard step where the user either uses an embedded evaluation key or types a license
 * key, and pushes that choice into a VPIProxy COM object that holds, validates and registers the
 * keys. The constructor builds the controls, adds the single PageAttributes row every handler
 * writes to, and creates the proxy. OnSetActive clears the LicenseKeyUpdated flag and runs
 * LoadPage the first time, or on every activation when the proxy reports license management mode.
 * LoadPage picks the default radio button, and setting Checked raises the CheckedChanged handlers
 * that add or remove keys on the proxy. OnWizardNext calls AddLicenseKey for a typed key and
 * returns -1 to keep the wizard on this page when the key is rejected or the proxy dataset holds
 * no key rows. The container reads LicenseKeyUpdated through GetDataRW.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Reflection;
using FormContainer;
using System.Management;

// Added for VPIProxy COM component
using VPIProxy;
using CCCommonInterfaces;


namespace Alvovio.Installer.Common
{
    /// <summary>
    /// This is for Single-Key License Management Project
    /// </summary>
    public class SingleKeyInputPage : FormContainer.WizardPageStep
    {
        // install mode reported by VPIProxy when managing the license of an installed product
        private const int LicenseManagementInstallMode = 6;

        /// <summary>
        /// Makes LoadPage apply the default selections once per page instance; OnSetActive clears
        /// it in license management mode so that mode reapplies them on every activation.
        /// </summary>
        private bool isPageLoaded = false;
        /// <summary>
        /// The single proxy used by every handler; each method fetches its VPIRep dataset again
        /// through GetDataRW, so the key rows read there reflect the latest add or remove call.
        /// </summary>
        private VPIProxy.CVPIProxy vpiProxyObj = null;
        // this flag to let login page know user has clicked Next button, needed to handle a case in uninstall license key management scenario
        private static bool bRadioUserLicenseKeySelected =false;

        /// <summary>
        /// Returned to the container by GetDataRW; after InitializePageRepository it holds exactly
        /// one PageAttributes row, addressed everywhere as PageAttributes[0].
        /// </summary>
        private LicenseKeyInputPageRepository licenseKeyInputPageRepository = new LicenseKeyInputPageRepository();

        /// <summary>
        /// Order matters: the controls must exist before the repository row is added, and the proxy
        /// before any handler that calls it runs.
        /// </summary>
        public SingleKeyInputPage()
        {
            InitializeComponent();

            InitializePageRepository();

            // initialize VPI Proxy object
            vpiProxyObj = new VPIProxy.CVPIProxy();
        }

        // Adds empty rows to datasets
        private void InitializePageRepository()
        {
            // Creates row 0 with LicenseKeyUpdated false; without this row every PageAttributes[0]
            // access in the handlers would throw an index exception.
            this.licenseKeyInputPageRepository.PageAttributes.AddPageAttributesRow(false);
        }

        #region "Overriden class methods"
        /// <summary>
        /// Hands the container this page's repository object itself rather than a copy, so later
        /// flag changes stay visible through the returned reference; always returns 0.
        /// </summary>
        override public int GetDataRW(ref DataSet o_pdsStepDS)
        {
            o_pdsStepDS = this.licenseKeyInputPageRepository;			// else return the modified page repository
            return (0);
        }

        /// <summary>
        /// Called when the page is loaded.
        /// </summary>
        /// <returns></returns>
        public override bool OnSetActive()
        {
            GetLogObject().LogFunctionEntry(MethodBase.GetCurrentMethod().Name);

            // Resets the flag on each activation; it becomes true again only through LoadPage, a
            // radio handler or a successful AddLicenseKey.
            this.licenseKeyInputPageRepository.PageAttributes[0].LicenseKeyUpdated = false;

            // In license management mode the evaluation option is locked out, and clearing
            // isPageLoaded forces LoadPage to reselect the typed-key option and reload the
            // installed key every time.
            if (vpiProxyObj.getInstallMode() == LicenseManagementInstallMode)
            {
                this.radioEvaluationKey.Enabled = false;
                isPageLoaded = false;
            }
           
            if (!isPageLoaded)
                LoadPage();

            GetLogObject().LogFunctionExit(MethodBase.GetCurrentMethod().Name);
            // The base implementation decides the final return value of the activation.
            return base.OnSetActive();
        }

        /// <summary>
        /// Called when the user clicks Next button on page. The control passes to another page.
        /// </summary>
        /// <returns></returns>
        public override int OnWizardNext()
        {
            GetLogObject().LogFunctionEntry(MethodBase.GetCurrentMethod().Name);

            // A typed key must pass AddLicenseKey before the wizard can move on; a false result
            // means a message was already shown.
            if (this.radioUserLicenseKey.Checked)
            {
                if (!AddLicenseKey())
                    return -1; //Retains the control on the same page as call stack is returned to container class        
            }

            DataSet inputDataSet = null;
            VPIProxy.VPIRep vpiLicenseData = null;
            // Reads the proxy's current key table after any add, to check that at least one key
            // row exists.
            vpiProxyObj.GetDataRW(ref inputDataSet);
            vpiLicenseData = inputDataSet as VPIProxy.VPIRep;

            // Only the typed-key option requires a row here. A key already present in the table
            // makes AddLicenseKey return true, and the row it matched also satisfies this count.
            if (vpiLicenseData.LicenseKeyInfo.Rows.Count == 0 && this.radioUserLicenseKey.Checked)
            {
                // Show license key not entered message
                GetGuiContainer().ShowMessage(this, Messages.Err_14_NoUserInputLicenseKey, "", enumMSGFLAGS.MFLAG_OK, enumMSGDEFAULTBTN.MDB_BUTTON1, enumMSGICON.MICON_CRITICAL_ERR, "", null);
                // Returning -1 keeps the wizard on this page.
                return -1;
            }

            GetLogObject().LogFunctionExit(MethodBase.GetCurrentMethod().Name);

            return base.OnWizardNext();
        }

        /// <summary>
        /// Called when the Finish button is clicked.
        /// </summary>
        /// <returns></returns>
        public override int OnWizardFinish()
        {
            // Finish adds no checks of its own and defers entirely to the base page.
            return base.OnWizardFinish();
        }
        #endregion

        /// <summary>
        /// Applies the default choice for the current install mode. Radio changes made here raise
        /// their CheckedChanged handlers, and those handlers change the proxy's keys.
        /// </summary>
        private void LoadPage()
        {
            GetLogObject().LogFunctionEntry(MethodBase.GetCurrentMethod().Name);

            try
            {
                // Set first, so a load that throws partway through is not retried on later
                // activations outside license management mode.
                isPageLoaded = true;

                // wizard's next and fnish buttons are always enabled.
                this.licenseKeyInputPageRepository.PageAttributes[0].LicenseKeyUpdated = true;

                GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "LicenseKeyUpdated set to true");
                
                // An empty ContextMenu replaces the text box's built-in right-click menu, so the
                // read-only details box shows no menu.
                this.textBoxLicenseKeyDetails.ContextMenu = new ContextMenu();

                // Radio button Permanet License Key is hidden for now - according to Spec 1.8 - March 10 2008
                if (vpiProxyObj.getInstallMode() == LicenseManagementInstallMode)
                {
                    // Checking the typed-key radio raises radioUserLicenseKey_CheckedChanged,
                    // which reloads and shows the installed key; the button label changes to
                    // Update for this mode.
                    this.buttonShowDetails.Text = "&Update";
                    this.radioUserLicenseKey.Checked = true;
                    this.radioEvaluationKey.Enabled = false;
                }
                else
                {
                    // In install mode this raises radioEvaluationKey_CheckedChanged when the value
                    // changes, which clears all keys and adds the embedded evaluation key.
                    this.radioEvaluationKey.Checked = true;
                }                                                                   

                // Repeated here because setting Checked to a value it already holds raises no
                // event, so the handler would not update these controls.
                this.textBoxEnterLicenseKey.Enabled = this.radioUserLicenseKey.Checked;
                this.buttonShowDetails.Enabled = this.radioUserLicenseKey.Checked;
            }
            catch (System.Exception exc)
            {
                // Failures are logged and not rethrown, so the page still shows with whatever
                // state was reached.
                GetLogObject().LogFatalError(MethodBase.GetCurrentMethod().Name, exc.Message);
            }

            GetLogObject().LogFunctionExit(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Enable/Disable License Key edit box.
        /// </summary>
        private void radioUserLicenseKey_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on both check and uncheck of the typed-key radio, so the entry box and button
            // are disabled again when the user switches away.
            GetLogObject().LogFunctionEntry(MethodBase.GetCurrentMethod().Name);

            try
            {
                // wizard's next and fnish buttons are always enabled.
                this.licenseKeyInputPageRepository.PageAttributes[0].LicenseKeyUpdated = true;

                GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "LicenseKeyUpdated set to true");

                // The entry box and the details button follow the typed-key radio exactly.
                this.textBoxEnterLicenseKey.Enabled = this.radioUserLicenseKey.Checked;
                this.buttonShowDetails.Enabled = this.radioUserLicenseKey.Checked;

                if (this.radioUserLicenseKey.Checked)
                {
                    // In license management mode, selecting the typed key records the static flag
                    // and loads the installed key into the proxy dataset before displaying it.
                    if (vpiProxyObj.getInstallMode() == LicenseManagementInstallMode)
                    {
                        bRadioUserLicenseKeySelected = true;

                        // need this to update of current version of ChooseLicense dataset with licenseid and licensesource
                        vpiProxyObj.getInstalledLicenseInfo();
                        vpiProxyObj.getInstalledLicenseInfo();

                        // update its license key details
                        DisplayLicenseKey();
                    }
                    else
                    {
                        // remove all existing keys
                        vpiProxyObj.removeAllLicenseKeys();

                        // In install mode, choosing to type a key drops any embedded key, and both
                        // boxes start empty.
                        this.textBoxLicenseKeyDetails.Text = "";
                        this.textBoxEnterLicenseKey.Text = "";
                    }
                }
            }
            catch (Exception exc)
            {
                GetLogObject().LogFatalError(MethodBase.GetCurrentMethod().Name, exc.Message);
            }

            GetLogObject().LogFunctionExit(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Use built key radio button check event.
        /// </summary>
        private void radioEvaluationKey_CheckedChanged(object sender, EventArgs e)
        {
            // Swaps whatever keys the proxy holds for the embedded evaluation key; the work runs
            // only when the radio becomes checked.
            GetLogObject().LogFunctionEntry(MethodBase.GetCurrentMethod().Name);

            try
            {
                // wizard's next and fnish buttons are always enabled.
                this.licenseKeyInputPageRepository.PageAttributes[0].LicenseKeyUpdated = true;
                GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "LicenseKeyUpdated set to true");

                // Unchecking also raises this event, and no key work is done in that case.
                if (this.radioEvaluationKey.Checked)
                {
                    if (vpiProxyObj.getInstallMode() == LicenseManagementInstallMode)
                    {
                        // First time user is arriving at Single License Key license management
                        // and chooses Build license over radioUserLicenseKey! How do we know? It is back door entry.
                        if (bRadioUserLicenseKeySelected == false)
                            return;

                        // Unregisters the installed key before the local key list is cleared.
                        vpiProxyObj.unRegisterLicenseKeyById();
                    }

                    // remove all existing keys
                    vpiProxyObj.removeAllLicenseKeys();

                    // Clearing the entry box also raises its TextChanged handler, which clears the
                    // details box again; both are empty either way.
                    this.textBoxLicenseKeyDetails.Text = "";
                    this.textBoxEnterLicenseKey.Text = "";

                    // Update button enable status.
                    this.buttonShowDetails.Enabled = false;

                    // Added after removeAllLicenseKeys, so the evaluation key replaces earlier
                    // keys rather than joining them.
                    vpiProxyObj.addEmbeddedEvalLicenseKey();
                }
            }
            catch (System.Exception exc)
            {
                GetLogObject().LogFatalError(MethodBase.GetCurrentMethod().Name, exc.Message);
            }

            GetLogObject().LogFunctionExit(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Use permanent key radio button check event.
        /// </summary>
        private void radioPermanentKey_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the evaluation handler for the permanent embedded key, but unregisters in
            // license management mode without checking the static flag and leaves the details
            // button's state as it is.
            GetLogObject().LogFunctionEntry(MethodBase.GetCurrentMethod().Name);

            try
            {
                // wizard's next and fnish buttons are always enabled.
                this.licenseKeyInputPageRepository.PageAttributes[0].LicenseKeyUpdated = true;
                GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "LicenseKeyUpdated set to true");

                // The radio is created with Visible false, so this branch runs only when something
                // sets its Checked value.
                if (this.radioPermanentKey.Checked)
                {
                    if (vpiProxyObj.getInstallMode() == LicenseManagementInstallMode)
                    {
                        vpiProxyObj.unRegisterLicenseKeyById();
                    }

                    // remove all existing keys
                    vpiProxyObj.removeAllLicenseKeys();

                    this.textBoxLicenseKeyDetails.Text = "";
                    this.textBoxEnterLicenseKey.Text = "";

                    vpiProxyObj.addEmbeddedPermanentLicenseKey();
                }
            }
            catch (System.Exception exc)
            {
                GetLogObject().LogFatalError(MethodBase.GetCurrentMethod().Name, exc.Message);
            }

            GetLogObject().LogFunctionExit(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Returns true when the key is added, or is already present in the proxy table; returns
        /// false after showing a message when the format check, validation or registration fails,
        /// or when any exception occurs.
        /// </summary>
        private bool AddLicenseKey()
        {
            GetLogObject().LogFunctionEntry(MethodBase.GetCurrentMethod().Name);

            bool bReturnValue = true;
            int errorCode = (int) PID_ERROR.NO_ERROR;
            string errorDescription;
            string licenseKey;

            try
            {
                // Trim(' ') removes only space characters, so a tab or other whitespace stays and
                // fails the format check.
                licenseKey = this.textBoxEnterLicenseKey.Text.Trim(' ');

                // Throwing sends a bad format into the catch below, which shows the invalid-key
                // message.
                if (InvalidLicenseKeyText(licenseKey))
                {
                    // exception reraised properly and this will display 
                    throw new Exception();
                }

                GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "License key format found valid");

                DataSet inputDataSet = null;
                VPIProxy.VPIRep vpiLicenseData = null;
                vpiProxyObj.GetDataRW(ref inputDataSet);
                vpiLicenseData = inputDataSet as VPIProxy.VPIRep;

                // The filter is built by string formatting; keys reaching this point contain only
                // letters, digits and hyphens, so no quote can break the expression.
                string strFilterExpr = string.Format("LicenseKey = '{0}'", licenseKey);
                DataRow[] foundRows = vpiLicenseData.LicenseKeyInfo.Select(strFilterExpr);
                // A key already in the table is neither validated nor registered again, and the
                // method still reports success.
                if (foundRows.Length > 0)
                {
                    GetLogObject().LogError(MethodBase.GetCurrentMethod().Name, "Attempt to add duplicate license key");

                    return bReturnValue;                    
                }

                // Must be assigned before it is passed by ref; it carries the proxy's reason text
                // for the error message.
                errorDescription = "";

                // Install mode: all keys are cleared first, then the typed key is validated; on
                // success its row is looked up and shown.
                if (vpiProxyObj.getInstallMode() != LicenseManagementInstallMode)
                {
                    GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "AddLicenseKey in install mode");

                    // AddLicenseKey called only in user License Key radio button selection scenario
                    // remove all existing keys
                   vpiProxyObj.removeAllLicenseKeys();

                   // The return value is compared with PID_ERROR.NO_ERROR; any other value leads
                   // to the error message below.
                   errorCode = vpiProxyObj.isLicenseKeyValid(licenseKey, ref errorDescription);

                    if (errorCode == (int)PID_ERROR.NO_ERROR)
                    {
                        // wizard's next and fnish buttons are always enabled.
                        this.licenseKeyInputPageRepository.PageAttributes[0].LicenseKeyUpdated = true;
                        GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "LicenseKeyUpdated set to true");

                        // Update UI with this info
                        ShowLicenseKeyInfo(ref licenseKey);
                    }
                }
                else
                {
                    GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "AddLicenseKey in license mgmt mode");

                    // In Installed Application Mgmt Mode                     
                    errorCode = vpiProxyObj.isLicenseKeyValid(licenseKey, ref errorDescription);
                    // In license management mode the key is validated before anything is removed,
                    // so a rejected key leaves the installed keys untouched.
                    if (errorCode == (int)PID_ERROR.NO_ERROR)
                    {
                        GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "new license key found valid");

                        //Delete existing keys
                        vpiProxyObj.getInstalledLicenseInfo();
                        // Installed keys are loaded into the proxy and then removed before the new
                        // key is registered.
                        vpiProxyObj.removeAllLicenseKeys();

                        GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "existing license keys deleted");
                        // Reuses errorCode, so a registration failure reaches the shared message
                        // check below.
                        errorCode = vpiProxyObj.registerLicenseKey(licenseKey, ref errorDescription);
                        if (errorCode == (int)PID_ERROR.NO_ERROR)
                        {
                            GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "new license key registered successfully");

                            // wizard's next and fnish buttons are always enabled.
                            this.licenseKeyInputPageRepository.PageAttributes[0].LicenseKeyUpdated = true;
                            GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "LicenseKeyUpdated set to true");

                            // Reloads installed license info after registering so
                            // DisplayLicenseKey reads the newly registered key.
                            vpiProxyObj.getInstalledLicenseInfo();

                            // need this to update of current version of ChooseLicense dataset with licenseid and licensesource
                            vpiProxyObj.getInstalledLicenseInfo();

                            // update its license key details
                            DisplayLicenseKey();
                        }
                        else
                        {
                            GetLogObject().LogError(MethodBase.GetCurrentMethod().Name, string.Format("VPIProxy registerLicenseKey failed with error {0} and reason {1}.", errorCode.ToString(), errorDescription));
                        }
                    }
                    else
                    {
                        GetLogObject().LogError(MethodBase.GetCurrentMethod().Name, string.Format("VPIProxy isLicenseKeyValid failed with error {0} and reason {1}.", errorCode.ToString(), errorDescription));
                    }                
                }

                // Reached when either validation or registration returned an error; the proxy's
                // own description is shown to the user.
                if (errorCode != (int)PID_ERROR.NO_ERROR)
                {
                    // Show message to user as specified by VPIProxy.
                    GetGuiContainer().ShowMessage(this, errorDescription, "", enumMSGFLAGS.MFLAG_OK, enumMSGDEFAULTBTN.MDB_BUTTON1, enumMSGICON.MICON_CRITICAL_ERR, "", null);
                    bReturnValue = false;
                }
            }
            catch (Exception exc)
            {
                // Catches both the format failure above and any exception from the proxy or the
                // dataset, and shows the same invalid-key message for each.
                GetLogObject().LogError(MethodBase.GetCurrentMethod().Name, exc.Message);
                GetLogObject().LogError(MethodBase.GetCurrentMethod().Name, "Attempt to add invalid license key");

                GetGuiContainer().ShowMessage(this, Messages.Err_15_InvalidLicenseKey, "", enumMSGFLAGS.MFLAG_OK, enumMSGDEFAULTBTN.MDB_BUTTON1, enumMSGICON.MICON_CRITICAL_ERR, "", null);
                bReturnValue = false;
            }

            GetLogObject().LogFunctionExit(MethodBase.GetCurrentMethod().Name);

            return bReturnValue;
        }

        /// <summary>
        /// True for an empty key or for any character other than A-Z, 0-9 or '-' once uppercased,
        /// so lowercase input passes. For example, "ab12-cd" becomes "AB12-CD" and is valid, while
        /// "AB 12" fails on the space.
        /// </summary>
        private bool InvalidLicenseKeyText(string inputText)
        {
            bool bInvalidEntry = false;

            if(inputText.Length == 0)
                bInvalidEntry = true;

            char[] userInput = inputText.ToUpper().ToCharArray();
            foreach (char ch in userInput)
            {
                // The nested tests together mean the character is not a letter, not a digit and
                // not a hyphen.
                if (ch < 'A'|| ch > 'Z')
                    if (ch < '0' || ch > '9')
                        if (ch != '-')
                        {
                            bInvalidEntry = true;
                            // One bad character decides the result, so the scan stops there.
                            break;
                        }
            }

            return bInvalidEntry;
        }

        /// <summary>
        /// This function shows License Key with additional details available.
        /// </summary>
        /// <param name="licenseKey"></param>
        private void ShowLicenseKeyInfo(ref string licenseKey)
        {
            // Finds the row for one key in the proxy table and shows it; when no row matches, the
            // boxes are left unchanged.
            GetLogObject().LogFunctionEntry(MethodBase.GetCurrentMethod().Name);

            try
            {
                string strFilterExpr = string.Format("LicenseKey = '{0}'", licenseKey);
                DataSet inputDataSet = null;
                VPIProxy.VPIRep vpiLicenseData = null;
                vpiProxyObj.GetDataRW(ref inputDataSet);
                vpiLicenseData = inputDataSet as VPIProxy.VPIRep;
                GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "applying filter " + strFilterExpr);

                DataRow[] foundRows = vpiLicenseData.LicenseKeyInfo.Select(strFilterExpr);
                // Relies on Select returning an array of the typed row class; otherwise vpiRows is
                // null, indexing it throws, and the catch only logs the error.
                VPIProxy.VPIRep.LicenseKeyInfoRow[] vpiRows = foundRows as VPIProxy.VPIRep.LicenseKeyInfoRow[];                
                if (foundRows.Length > 0)
                {
                    GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "license key found " + vpiRows[0].LicenseKey);
                    // Only the first matching row is shown.
                    PopulateLicenseDetails(vpiRows[0]);
                }
            }
            catch (System.Exception exc)
            {
                GetLogObject().LogError(MethodBase.GetCurrentMethod().Name, exc.Message);
            }

            GetLogObject().LogFunctionExit(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Builds the details text from six named columns in the table's column order, one
        /// "Caption:&lt;tab&gt;value" line per column, and copies the LicenseKey column into the
        /// entry box.
        /// </summary>
        private void PopulateLicenseDetails(VPIProxy.VPIRep.LicenseKeyInfoRow vpiRow)
        {
            GetLogObject().LogFunctionEntry(MethodBase.GetCurrentMethod().Name);

            try
            {
                DataSet inputDataSet = null;
                VPIProxy.VPIRep vpiLicenseData = null;
                vpiProxyObj.GetDataRW(ref inputDataSet);
                vpiLicenseData = inputDataSet as VPIProxy.VPIRep;

                this.textBoxLicenseKeyDetails.Clear();

                StringBuilder LicenseInfoBuilder = new StringBuilder();
                // The details text starts with a blank line.
                LicenseInfoBuilder.Append(System.Environment.NewLine);

                foreach (DataColumn column in vpiLicenseData.LicenseKeyInfo.Columns)
                {
                    if (column.ColumnName == "ProductName"
                        || column.ColumnName == "KeyVersion"
                        || column.ColumnName == "KeyType"
                        || column.ColumnName == "KeyTier"
                        || column.ColumnName == "SiteKey"
                        || column.ColumnName == "KeyFeatures")
                    {
                        LicenseInfoBuilder.Append(column.Caption);
                        LicenseInfoBuilder.Append(":\t");

                        /* Split the string 'LicenseFeatures' and display each feature in each line. */
                        LicenseInfoBuilder.Append(FormatLicenseData(vpiRow[column].ToString()));
                        // Each column's entry ends with a newline, so every caption starts on its
                        // own line.
                        LicenseInfoBuilder.Append(System.Environment.NewLine);
                    }
                    else if (column.ColumnName == "LicenseKey")
                    {
                        // Setting the entry text raises its TextChanged handler, which clears the
                        // details box. The built details are assigned only after this loop, so
                        // they survive.
                        this.textBoxEnterLicenseKey.Text = vpiRow[column].ToString();
                    }
                }

                // Replaces the whole details text in one assignment.
                this.textBoxLicenseKeyDetails.Text = LicenseInfoBuilder.ToString();
            }
            catch (System.Exception exc)
            {
                GetLogObject().LogError(MethodBase.GetCurrentMethod().Name, exc.Message);
            }

            GetLogObject().LogFunctionExit(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Formats the license string
        /// </summary>
        /// <param name="rawLicenseData"></param>
        /// <returns></returns>
        private string FormatLicenseData(string rawLicenseData)
        {
            // Splits on commas and joins the parts with a newline plus a tab, so continuation
            // items line up under the first value. For example, "A,B,C" becomes "A", newline, tab
            // "B", newline, tab "C". Parts are not trimmed, and an empty string comes back empty.
            StringBuilder strBuilder = new StringBuilder();
            string[] strArr = rawLicenseData.Split(',');
            for (int j = 0; j < strArr.Length; j++)
            {
                strBuilder.Append(strArr[j]);
                // No separator is added after the last part.
                if (j < strArr.Length - 1)
                {
                    strBuilder.Append(System.Environment.NewLine);
                    strBuilder.Append("\t");
                }
            }
            return strBuilder.ToString();
        }

        private void textBoxEnterLicenseKey_Leave(object sender, EventArgs e) 
        {
            
        }

        /// <summary>
        /// Updates the license key details.
        /// </summary>
        private void buttonShowDetails_Click(object sender, EventArgs e) 
        {
            // Shared by the Show Details and Update labels; the result is not used because
            // AddLicenseKey already shows its own messages.
            AddLicenseKey();
        }

        private void textBoxEnterLicenseKey_TextChanged(object sender, EventArgs e) 
        {
            // Any change to the entry text, typed or set by code, clears the details so they
            // cannot describe an earlier key.
            this.textBoxLicenseKeyDetails.Text = "";
        }

        /// <summary>
        /// Update License includes processing of Single License Key case i.e. Re-Registration Case
        /// </summary>
        private void DisplayLicenseKey()
        {
            // Clears both boxes, then populates them from each row in the proxy table. Each call
            // overwrites both boxes, so with several rows the last row's details remain, and with
            // none both boxes stay empty.
            GetLogObject().LogFunctionEntry(MethodBase.GetCurrentMethod().Name);

            try
            {
                this.textBoxLicenseKeyDetails.Text = "";
                this.textBoxEnterLicenseKey.Text = "";

                DataSet inputDataSet = null;
                VPIProxy.VPIRep vpiLicenseData = null;
                vpiProxyObj.GetDataRW(ref inputDataSet);
                vpiLicenseData = inputDataSet as VPIProxy.VPIRep;

                // Select with no filter returns every row of the key table.
                DataRow[] foundRows = vpiLicenseData.LicenseKeyInfo.Select();
                VPIProxy.VPIRep.LicenseKeyInfoRow[] vpiRows = foundRows as VPIProxy.VPIRep.LicenseKeyInfoRow[];
                GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "No. of keys is " + vpiRows.Length.ToString());
                foreach (VPIProxy.VPIRep.LicenseKeyInfoRow vpiRow in vpiRows)
                {
                    GetLogObject().LogInfo(MethodBase.GetCurrentMethod().Name, "license key found " + vpiRow.LicenseKey);
                    PopulateLicenseDetails(vpiRow);
                }
            }
            catch (System.Exception exc)
            {
                GetLogObject().LogError(MethodBase.GetCurrentMethod().Name, exc.Message);
            }

            GetLogObject().LogFunctionExit(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit Dispose call; the base call
            // disposes the page's child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>        
        private void InitializeComponent()
        {
            this.radioEvaluationKey = new System.Windows.Forms.RadioButton();
            this.radioPermanentKey = new System.Windows.Forms.RadioButton();
            this.radioUserLicenseKey = new System.Windows.Forms.RadioButton();
            this.textBoxLicenseKeyDetails = new System.Windows.Forms.TextBox();
            this.textBoxEnterLicenseKey = new System.Windows.Forms.TextBox();
            this.labelHeader = new System.Windows.Forms.Label();
            this.buttonShowDetails = new System.Windows.Forms.Button();
            System.Windows.Forms.Label labelLicenseKeyDetails = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelLicenseKeyDetails
            // 
            labelLicenseKeyDetails.AutoSize = true;
            labelLicenseKeyDetails.Location = new System.Drawing.Point(34, 123);
            labelLicenseKeyDetails.Name = "labelLicenseKeyDetails";
            labelLicenseKeyDetails.Size = new System.Drawing.Size(100, 13);
            labelLicenseKeyDetails.TabIndex = 3;
            labelLicenseKeyDetails.Text = "License key details:";
            // 
            // radioEvaluationKey
            // 
            this.radioEvaluationKey.AutoSize = true;
            this.radioEvaluationKey.Location = new System.Drawing.Point(18, 40);
            this.radioEvaluationKey.Name = "radioEvaluationKey";
            this.radioEvaluationKey.Size = new System.Drawing.Size(210, 17);
            this.radioEvaluationKey.TabIndex = 1;
            this.radioEvaluationKey.TabStop = true;
            this.radioEvaluationKey.Text = "Use embedded 2-month e&valuation key";
            this.radioEvaluationKey.UseVisualStyleBackColor = true;
            this.radioEvaluationKey.CheckedChanged += new System.EventHandler(this.radioEvaluationKey_CheckedChanged);
            // 
            // radioPermanentKey
            // 
            this.radioPermanentKey.AutoSize = true;
            this.radioPermanentKey.Location = new System.Drawing.Point(18, 40);
            this.radioPermanentKey.Name = "radioPermanentKey";
            this.radioPermanentKey.Size = new System.Drawing.Size(206, 17);
            this.radioPermanentKey.TabIndex = 1;
            this.radioPermanentKey.TabStop = true;
            this.radioPermanentKey.Text = "Use embedded &permanent license key";
            this.radioPermanentKey.UseVisualStyleBackColor = true;
            this.radioPermanentKey.Visible = false;
            this.radioPermanentKey.CheckedChanged += new System.EventHandler(this.radioPermanentKey_CheckedChanged);
            // 
            // radioUserLicenseKey
            // 
            this.radioUserLicenseKey.AutoSize = true;
            this.radioUserLicenseKey.Location = new System.Drawing.Point(18, 63);
            this.radioUserLicenseKey.Name = "radioUserLicenseKey";
            this.radioUserLicenseKey.Size = new System.Drawing.Size(106, 17);
            this.radioUserLicenseKey.TabIndex = 2;
            this.radioUserLicenseKey.TabStop = true;
            this.radioUserLicenseKey.Text = "&Enter license key";
            this.radioUserLicenseKey.UseVisualStyleBackColor = true;
            this.radioUserLicenseKey.CheckedChanged += new System.EventHandler(this.radioUserLicenseKey_CheckedChanged);
            // 
            // textBoxLicenseKeyDetails
            // 
            this.textBoxLicenseKeyDetails.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxLicenseKeyDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxLicenseKeyDetails.Location = new System.Drawing.Point(37, 139);
            this.textBoxLicenseKeyDetails.Multiline = true;
            this.textBoxLicenseKeyDetails.Name = "textBoxLicenseKeyDetails";
            this.textBoxLicenseKeyDetails.ReadOnly = true;
            this.textBoxLicenseKeyDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxLicenseKeyDetails.Size = new System.Drawing.Size(375, 175);
            this.textBoxLicenseKeyDetails.TabIndex = 5;
            this.textBoxLicenseKeyDetails.TabStop = false;
            this.textBoxLicenseKeyDetails.WordWrap = false;
            // 
            // textBoxEnterLicenseKey
            // 
            this.textBoxEnterLicenseKey.Location = new System.Drawing.Point(37, 86);
            this.textBoxEnterLicenseKey.Name = "textBoxEnterLicenseKey";
            this.textBoxEnterLicenseKey.Size = new System.Drawing.Size(289, 20);
            this.textBoxEnterLicenseKey.TabIndex = 3;
            this.textBoxEnterLicenseKey.TextChanged += new System.EventHandler(this.textBoxEnterLicenseKey_TextChanged);
            this.textBoxEnterLicenseKey.Leave += new System.EventHandler(this.textBoxEnterLicenseKey_Leave);
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.Location = new System.Drawing.Point(15, 16);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(373, 13);
            this.labelHeader.TabIndex = 8;
            this.labelHeader.Text = "Please enter the license key for the product or use the evaluation license key.";
            // 
            // buttonShowDetails
            // 
            this.buttonShowDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonShowDetails.Location = new System.Drawing.Point(332, 84);
            this.buttonShowDetails.Name = "buttonShowDetails";
            this.buttonShowDetails.Size = new System.Drawing.Size(80, 23);
            this.buttonShowDetails.TabIndex = 4;
            this.buttonShowDetails.Text = "Show &Details";
            this.buttonShowDetails.UseVisualStyleBackColor = true;
            this.buttonShowDetails.Click += new System.EventHandler(this.buttonShowDetails_Click);
            // 
            // SingleKeyInputPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonShowDetails);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.radioEvaluationKey);
            this.Controls.Add(this.textBoxEnterLicenseKey);
            this.Controls.Add(this.textBoxLicenseKeyDetails);
            this.Controls.Add(labelLicenseKeyDetails);
            this.Controls.Add(this.radioUserLicenseKey);
            this.Controls.Add(this.radioPermanentKey);
            this.Name = "SingleKeyInputPage";
            this.Size = new System.Drawing.Size(504, 337);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Private attributes for controls
        private System.ComponentModel.IContainer components;        
        private RadioButton radioEvaluationKey;
        /// <summary>
        /// Hidden at creation and placed at the same position as radioEvaluationKey.
        /// </summary>
        private RadioButton radioPermanentKey;
        /// <summary>
        /// Selects typed-key mode, which enables the entry box and the details button.
        /// </summary>
        private RadioButton radioUserLicenseKey;
        /// <summary>
        /// Read-only, without word wrap and with both scroll bars; it is filled only by
        /// PopulateLicenseDetails.
        /// </summary>
        private TextBox textBoxLicenseKeyDetails;
        private TextBox textBoxEnterLicenseKey;
        private Label labelHeader;
        /// <summary>
        /// Runs AddLicenseKey; LoadPage changes its label to Update in license management mode.
        /// </summary>
        private Button buttonShowDetails;
        #endregion                
    }
}
