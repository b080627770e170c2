/*
 * Runs the license-key wizard page, where the user picks the embedded evaluation key, the embedded
 * permanent key (its radio starts hidden) or typed-in keys. The key list itself lives in the VPI
 * proxy's VPIRep dataset, in its LicenseKeyInfo table; the grid and details box are rebuilt from
 * that table by hand after each change. The page's own dataset holds one PageAttributes row, and
 * its LicenseKeyUpdated flag is cleared on each activation and set again by any radio change, add
 * or remove. In repair mode the page registers keys at once and reloads the installed list,
 * instead of only validating them.
 */
using System;
using System.Windows.Forms;
using FormContainer;
using CCCommonInterfaces;
using VPIProxy;
using System.Data;
using System.Text;
using System.Reflection;

namespace Alvovio.Installer.Common 
{
    public partial class LicenseKeyInputPage : WizardPageStep
    {
        /// <summary>
        /// InitializeComponent assigns a new repository to this same field, so the instance created
        /// here is replaced before the constructor body ends; the designer's instance is the one
        /// GetDataRW hands out.
        /// </summary>
        LicenseKeyInputPageRepository licenseKeyInputPageRepository = new LicenseKeyInputPageRepository();
        /// <summary>
        /// Makes LoadPage run once per page instance; in repair mode OnSetActive clears it, so
        /// LoadPage runs on every activation there.
        /// </summary>
        bool isPageLoaded = false;
        /// <summary>
        /// Created in the constructor; every key lookup, validation, registration and removal on
        /// this page goes through this object and its VPIRep dataset.
        /// </summary>
        VPIProxy.CVPIProxy vpiProxyObj = null;
        /// <summary>
        /// Static, so it is shared by all instances of the page for the life of the process; it is
        /// only ever set to true, when the user-key radio is checked in repair mode, and the
        /// evaluation handler reads it.
        /// </summary>
        static bool bRadioUserLicenseKeySelected = false;

        public LicenseKeyInputPage()
        {
            // Must come before InitializePageRepository, because it replaces the repository
            // instance; a row added earlier would sit in the discarded dataset.
            InitializeComponent();
            InitializePageRepository();
            vpiProxyObj = new CVPIProxy();
        }

        void InitializePageRepository()
        {
            // Adds the single PageAttributes row; every handler reads PageAttributes[0], and
            // without this row that indexing throws.
            licenseKeyInputPageRepository.PageAttributes.AddPageAttributesRow(false);
        }

        //interface methods
        public override int GetDataRW(ref DataSet o_pdsStepDS)
        {
            // Passes out the live repository rather than a copy, so the caller sees later changes
            // to LicenseKeyUpdated.
            o_pdsStepDS = licenseKeyInputPageRepository;
            return 0;
        }

        public override bool OnSetActive()
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);

            // Cleared on each visit; LoadPage sets it back to true, so it stays false only on
            // later non-repair visits where the user changes nothing.
            licenseKeyInputPageRepository.PageAttributes[0].LicenseKeyUpdated = false;

            // Repair mode never offers the evaluation key, and it forces LoadPage again so the
            // user-key radio is re-selected each time.
            if (vpiProxyObj.getInstallMode() == (int)VPIProxy.ProductInstaller.INSTALLMODE.REPAIR)
            {
                radioEvaluationKey.Enabled = false;
                isPageLoaded = false;
            }

            if (!isPageLoaded)
            {
                LoadPage();
            }

            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
            return base.OnSetActive();
        }

        public override int OnWizardNext()
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);

            DataSet ds = null;
            VPIProxy.VPIRep vpiDataset = null;
            vpiProxyObj.GetDataRW(ref ds);
            vpiDataset = ds as VPIProxy.VPIRep;
                                                                        
            // The evaluation and permanent paths each add an embedded key, so an empty list only
            // blocks the user-key path; entering that mode in a new install empties the list, so
            // at least one key must be added first.
            if (vpiDataset.LicenseKeyInfo.Rows.Count == 0 && radioUserLicenseKey.Checked)
            {
                GetGuiContainer().ShowMessage(this, Messages.Err_14_NoUserInputLicenseKey, "", enumMSGFLAGS.MF_OK, enumMSGDEFAULTBTN.MDB_BUTTON1, enumMSGICON.MI_WARNING, "", null);
                return (int)CDKConstants.WizardPageBehavior.STAY_IN_THE_PAGE;
            }
           
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);

            return base.OnWizardNext();
        }

        public override int OnWizardFinish()
        {
            return base.OnWizardFinish();
        }

        //end of interface methods

        private void LoadPage()
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);

            try
            {
                // Set before the riskier steps, so a failure below still counts as loaded and is
                // not retried on the next non-repair visit.
                isPageLoaded = true;
                licenseKeyInputPageRepository.PageAttributes[0].LicenseKeyUpdated = true;
                GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "LicenseKeyUpdated set to true");

                // An empty ContextMenu replaces the text box's built-in edit menu, so
                // right-clicking the details shows nothing.
                textBoxLicenseKeyDetails.ContextMenu = new ContextMenu();
                
                if (vpiProxyObj.getInstallMode() == (int)VPIProxy.ProductInstaller.INSTALLMODE.REPAIR)
                {
                    // Setting Checked raises CheckedChanged only when the value changes; the first
                    // time, this runs the user-key handler, which loads the installed keys, and on
                    // later repair visits the radio is already checked and nothing reloads.
                    buttonAddLicenseKey.Text = "&Update";
                    radioUserLicenseKey.Checked = true;
                    radioEvaluationKey.Enabled = false;
                }
                else
                {
                    // On first load this fires radioEvaluationKey_CheckedChanged, which empties
                    // the proxy's key list and adds the embedded evaluation key.
                    radioEvaluationKey.Checked = true;
                }
                
                // Repeated here because, when Checked did not change, the CheckedChanged handler
                // that normally sets these never runs.
                textBoxEnterLicenseKey.Enabled = radioUserLicenseKey.Checked;
                buttonAddLicenseKey.Enabled = radioUserLicenseKey.Checked;
                buttonRemoveLicenseKey.Enabled = radioUserLicenseKey.Checked;
            }
            catch (Exception ex)
            {
                GetLogObject().LogFatalError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }

            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Raised both when this radio is checked and when a sibling radio unchecks it, so the
        /// enable states below follow both directions.
        /// </summary>
        private void radioUserLicenseKey_CheckedChanged(object sender, EventArgs e)
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                licenseKeyInputPageRepository.PageAttributes[0].LicenseKeyUpdated = true;
                GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "LicenseKeyUpdated set to true");

                textBoxEnterLicenseKey.Enabled = radioUserLicenseKey.Checked;
                buttonAddLicenseKey.Enabled = radioUserLicenseKey.Checked;
                buttonRemoveLicenseKey.Enabled = radioUserLicenseKey.Checked;
                if (radioUserLicenseKey.Checked)
                {                    
                    if (vpiProxyObj.getInstallMode() == (int)VPIProxy.ProductInstaller.INSTALLMODE.REPAIR)
                    {
                        // Records that installed keys were shown, which lets a later
                        // evaluation-key choice in repair mode unregister them.
                        bRadioUserLicenseKeySelected = true;
                        // Refreshes the proxy's LicenseKeyInfo from what is installed before the
                        // grid is rebuilt from it.
                        vpiProxyObj.getInstalledLicenseInfo();
                        DisplayAllLicenseKeys();
                    }
                    else
                    {
                        // Outside repair mode the user starts from an empty list: the embedded key
                        // added by the other radios is dropped from the proxy and the UI is
                        // cleared to match.
                        vpiProxyObj.removeAllLicenseKeys();
                        dgvLicenseKeyTable.Rows.Clear();
                        textBoxLicenseKeyDetails.Text = "";
                        textBoxEnterLicenseKey.Text = "";
                    }
                }                
            }
            catch (Exception ex)
            {
                GetLogObject().LogFatalError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }

            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }

        private void radioEvaluationKey_CheckedChanged(object sender, EventArgs e)
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                licenseKeyInputPageRepository.PageAttributes[0].LicenseKeyUpdated = true;
                GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "LicenseKeyUpdated set to true");

                // Only the newly checked radio acts; the unchecked one just sets the flag.
                if (radioEvaluationKey.Checked)
                {
                    if (vpiProxyObj.getInstallMode() == (int)VPIProxy.ProductInstaller.INSTALLMODE.REPAIR)
                    {
                        // In repair mode nothing is unregistered or replaced unless the user-key
                        // radio was chosen earlier in this process.
                        if (!bRadioUserLicenseKeySelected)
                        {
                            return;
                        }
                        vpiProxyObj.unRegisterLicenseKeyById();
                    }
                    // The proxy list, the grid and both text boxes are emptied together, so the
                    // grid never shows keys the proxy no longer holds.
                    vpiProxyObj.removeAllLicenseKeys();
                    dgvLicenseKeyTable.Rows.Clear();
                    textBoxLicenseKeyDetails.Text = "";
                    textBoxEnterLicenseKey.Text = "";
                    vpiProxyObj.addEmbeddedEvalLicenseKey();
                }
            }
            catch (Exception ex)
            {
                GetLogObject().LogFatalError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }

            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }

        private void radioPermanentKey_CheckedChanged(object sender, EventArgs e)
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                licenseKeyInputPageRepository.PageAttributes[0].LicenseKeyUpdated = true;
                GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "LicenseKeyUpdated set to true");

                // Works like the evaluation handler but adds the embedded permanent key, and in
                // repair mode it unregisters without the static guard.
                if (radioPermanentKey.Checked)
                {
                    if (vpiProxyObj.getInstallMode() == (int)VPIProxy.ProductInstaller.INSTALLMODE.REPAIR)
                    {
                        vpiProxyObj.unRegisterLicenseKeyById();
                    }
                    vpiProxyObj.removeAllLicenseKeys();
                    dgvLicenseKeyTable.Rows.Clear();
                    textBoxLicenseKeyDetails.Text = "";
                    textBoxEnterLicenseKey.Text = "";
                    vpiProxyObj.addEmbeddedPermanentLicenseKey();
                }
            }
            catch(Exception ex)
            {
                GetLogObject().LogFatalError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }

            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }

        private void buttonAddLicenseKey_Click(object sender, EventArgs e)
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            string licenseKey = textBoxEnterLicenseKey.Text;
            try
            {
                // Only spaces are trimmed; a tab or other whitespace stays and fails the format
                // check. For example " ab12-cd34 " becomes "ab12-cd34", and the original case is
                // passed on to the proxy.
                licenseKey = licenseKey.Trim(new char[] { ' ' });
                
                if (InvalidLicenseKeyText(licenseKey))
                {
                    // A bad format is sent to the catch below, which shows the invalid-key
                    // message; any other exception in this block ends in the same message.
                    throw new Exception();
                }

                GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "License key format found valid");

                DataSet ds = null;
                VPIProxy.VPIRep vpiDataset = null;
                vpiProxyObj.GetDataRW(ref ds);
                vpiDataset = ds as VPIProxy.VPIRep;
                int result = 1;

                // The format check allows only letters, digits and hyphens, so the key cannot
                // break the quoted filter expression.
                String queryString = string.Format("LicenseKey = '{0}'", licenseKey);
                DataRow[] vpiRows = vpiDataset.LicenseKeyInfo.Select(queryString);
                // A key already in the proxy's table is reported as a duplicate and nothing else
                // happens.
                if (vpiRows.Length > 0)
                {
                    GetGuiContainer().ShowMessage(this, Messages.Info_37_DuplicateLicenseKey, "", enumMSGFLAGS.MF_OK, enumMSGDEFAULTBTN.MDB_BUTTON1, enumMSGICON.MI_INFORMATION, "", null);
                    return;
                }

                string errString = "";
                if (vpiProxyObj.getInstallMode() != (int)VPIProxy.ProductInstaller.INSTALLMODE.REPAIR)
                {
                    // A new install only validates the key here; ShowLicenseKeyInfo then adds a
                    // grid row only if the key is found in the proxy's table.
                    result = vpiProxyObj.isLicenseKeyValid(licenseKey, ref errString);
                    if (result == (int)(VPIProxy.ProductInstaller.VPIErrorCode.SYKNC_E_SUCCESS))
                    {
                        licenseKeyInputPageRepository.PageAttributes[0].LicenseKeyUpdated = true;
                        GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "LicenseKeyUpdated set to true");
                        ShowLicenseKeyInfo(ref licenseKey);
                        // The entry box is cleared only on success, so a rejected key stays there
                        // for editing.
                        textBoxEnterLicenseKey.Text = "";
                    }
                }
                else
                {
                    // Repair mode registers the key at once, then reloads the whole installed
                    // list, since DisplayAllLicenseKeys rebuilds the grid and clears the entry
                    // box.
                    result = vpiProxyObj.registerLicenseKey(licenseKey, ref errString);
                    if (result == (int)(VPIProxy.ProductInstaller.VPIErrorCode.SYKNC_E_SUCCESS))
                    {
                        licenseKeyInputPageRepository.PageAttributes[0].LicenseKeyUpdated = true;
                        GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "LicenseKeyUpdated set to true");
                        vpiProxyObj.getInstalledLicenseInfo();
                        DisplayAllLicenseKeys();
                    }
                }

                // Both branches share this check; the proxy's errString is shown as given.
                if (result != (int)(VPIProxy.ProductInstaller.VPIErrorCode.SYKNC_E_SUCCESS))
                {
                    GetGuiContainer().ShowMessage(this, errString, "", enumMSGFLAGS.MF_OK, enumMSGDEFAULTBTN.MDB_BUTTON1, enumMSGICON.MI_WARNING, "", null);
                }
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, "Attempt to add invalid license key");
                GetGuiContainer().ShowMessage(this, Messages.Err_15_InvalidLicenseKey, "", enumMSGFLAGS.MF_OK, enumMSGDEFAULTBTN.MDB_BUTTON1, enumMSGICON.MI_WARNING, "", null);
            }

            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Returns true when the text is NOT a usable key. Letters are checked after ToUpper, so
        /// lower case passes: "ab12-cd34" is valid, "ABCD1234" fails for lack of a hyphen, "AB_1-2"
        /// fails on the underscore, and empty text fails both because of the length test and
        /// because no hyphen is found.
        /// </summary>
        bool InvalidLicenseKeyText(string inputText)
        {
            bool bRetValue = false;
            if (inputText.Length == 0)
            {
                bRetValue = true;
            }
            bool hyphenFound = false;
            char [] chars = inputText.ToUpper().ToCharArray();
            //only letters, digits and '-' are accepted, and at least one '-' must be present
            foreach (Char c in chars)
            {
                // Any character outside A–Z, 0–9 and '-', including accented letters after
                // upper-casing, marks the key invalid and stops the scan.
                if (((c < 'A' || c > 'Z') && (c < '0' || c > '9') && c != '-'))
                {
                    bRetValue = true;
                    break;
                }
                if (c == '-')
                {
                    hyphenFound = true;
                }
            }
            if (!hyphenFound)
            {
                bRetValue = true;
            }
            return bRetValue;
        }

        /// <summary>
        /// The ref parameter is only read; only the first matching row is added to the grid and
        /// shown in the details box.
        /// </summary>
        private void ShowLicenseKeyInfo(ref string licenseKey)
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                String queryString = String.Format("LicenseKey = '{0}'", licenseKey);

                DataSet ds = null;
                VPIProxy.VPIRep vpiDataset = null;
                vpiProxyObj.GetDataRW(ref ds);
                vpiDataset = ds as VPIProxy.VPIRep;

                DataRow [] vpiRows = vpiDataset.LicenseKeyInfo.Select(queryString);

                // The as cast gives null unless the array's runtime type is LicenseKeyInfoRow[];
                // the indexing below would then throw, and the catch only logs it.
                VPIProxy.VPIRep.LicenseKeyInfoRow [] licenseInfoRows = vpiRows as VPIProxy.VPIRep.LicenseKeyInfoRow [];

                if (vpiRows.Length > 0)
                {
                    GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "license key found " + licenseInfoRows[0].LicenseKey);
                    object[] vpiRowObject = new object[2] { licenseInfoRows[0].ProductName, licenseInfoRows[0].LicenseKey };
                    dgvLicenseKeyTable.Rows.Add(vpiRowObject);
                    PopulateLicenseDetails(licenseInfoRows[0]);
                }
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Walks the table's columns in their own order, so the lines come out in column order, not
        /// in the order of this if chain; only the six named columns are shown, each labelled by
        /// its Caption.
        /// </summary>
        private void PopulateLicenseDetails(VPIProxy.VPIRep.LicenseKeyInfoRow vpiRow)
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                DataSet ds = null;
                VPIProxy.VPIRep vpiDataset = null;
                vpiProxyObj.GetDataRW(ref ds);
                vpiDataset = ds as VPIProxy.VPIRep;

                // Cleared first, so if anything below throws, the box is left empty.
                textBoxLicenseKeyDetails.Clear();
                StringBuilder licenseDetails = new StringBuilder();
                // The text starts with a blank line before the first caption.
                licenseDetails.Append(Environment.NewLine);
                foreach (DataColumn dc in vpiDataset.LicenseKeyInfo.Columns)
                {
                    if (dc.ColumnName == "ProductName")
                    {
                        licenseDetails.Append(dc.Caption);
                        licenseDetails.Append(":\t");
                        licenseDetails.Append(FormatLicenseData(vpiRow[dc].ToString()));
                        licenseDetails.Append(Environment.NewLine);

                    }
                    else if (dc.ColumnName == "KeyVersion")
                    {
                        licenseDetails.Append(dc.Caption);
                        licenseDetails.Append(":\t");
                        licenseDetails.Append(FormatLicenseData(vpiRow[dc].ToString()));
                        licenseDetails.Append(Environment.NewLine);

                    }
                    else if (dc.ColumnName == "KeyType")
                    {
                        licenseDetails.Append(dc.Caption);
                        licenseDetails.Append(":\t");
                        licenseDetails.Append(FormatLicenseData(vpiRow[dc].ToString()));
                        licenseDetails.Append(Environment.NewLine);

                    }
                    else if (dc.ColumnName == "KeyTier")
                    {
                        licenseDetails.Append(dc.Caption);
                        licenseDetails.Append(":\t");
                        licenseDetails.Append(FormatLicenseData(vpiRow[dc].ToString()));
                        licenseDetails.Append(Environment.NewLine);

                    }
                    else if (dc.ColumnName == "SiteKey")
                    {
                        licenseDetails.Append(dc.Caption);
                        licenseDetails.Append(":\t");
                        licenseDetails.Append(FormatLicenseData(vpiRow[dc].ToString()));
                        licenseDetails.Append(Environment.NewLine);
                    }
                    else if (dc.ColumnName == "KeyFeatures")
                    {
                        licenseDetails.Append(dc.Caption);
                        licenseDetails.Append(":\t");
                        licenseDetails.Append(FormatLicenseData(vpiRow[dc].ToString()));
                        licenseDetails.Append(Environment.NewLine);

                    }
                }
                textBoxLicenseKeyDetails.Text = licenseDetails.ToString();
            }
            catch (Exception e)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, e.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Puts each comma-separated part on its own line, indented with a tab so it lines up under
        /// the value after "Caption:\t". "A,B,C" becomes "A", NewLine, tab, "B", NewLine, tab, "C";
        /// text without commas, including an empty string, comes back unchanged.
        /// </summary>
        private string FormatLicenseData(string rawLicenseData)
        {
            StringBuilder output = new StringBuilder();
            string[] stringArray = rawLicenseData.Split(',');
            for (int i = 0; i < stringArray.Length; i++)
            {
                output.Append(stringArray[i]);
                if (i < stringArray.Length - 1)
                {
                    output.Append(Environment.NewLine);
                    output.Append("\t");
                }
            }
            return output.ToString();
        }

        private void buttonRemoveLicenseKey_Click(object sender, EventArgs e)
        {
            // Acts on the grid's current row; with no current row the user gets the no-selection
            // warning instead.
            DataGridViewRow dgrv = dgvLicenseKeyTable.CurrentRow;
            if (dgrv != null)
            {
                string licenseKey = dgvLicenseKeyTable.CurrentRow.Cells["LicenseKeyColumn"].Value.ToString();
                string productName = dgvLicenseKeyTable.CurrentRow.Cells["ProductColumn"].Value.ToString();
                string errString = "";
                // The proxy decides whether this key may be removed, and its errString is shown
                // when it may not.
                if (!vpiProxyObj.licenseKeyCanBeRemoved(licenseKey, productName, ref errString))
                {
                    GetGuiContainer().ShowMessage(this, errString, "", enumMSGFLAGS.MF_OK, enumMSGDEFAULTBTN.MDB_BUTTON1, enumMSGICON.MI_WARNING, "", null);
                    return;
                }

                if (GetGuiContainer().ShowMessage(this, Messages.Warn_36_RemoveLicenseKey, "", enumMSGFLAGS.MF_YESNO, enumMSGDEFAULTBTN.MDB_BUTTON1, enumMSGICON.MI_QUESTION, "", null) == enumMSGResults.MR_YES)
                {
                    licenseKeyInputPageRepository.PageAttributes[0].LicenseKeyUpdated = true;
                    GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "LicenseKeyUpdated set to true");
                    textBoxLicenseKeyDetails.Text = "";
                    // The proxy entry and the grid row are removed together, keeping the grid in
                    // step with LicenseKeyInfo.
                    vpiProxyObj.removeLicenseKey(licenseKey);
                    dgvLicenseKeyTable.Rows.Remove(dgvLicenseKeyTable.CurrentRow);
                }
            }
            else
            {
                GetGuiContainer().ShowMessage(this, Messages.Err_23_NoLicenseKeySelected, "", enumMSGFLAGS.MF_OK, enumMSGDEFAULTBTN.MDB_BUTTON1, enumMSGICON.MI_WARNING, "", null);     
            }
        }

        /// <summary>
        /// Raised when a row becomes current; e.RowIndex indexes the grid, and its key is matched
        /// back to the proxy's row to fill the details box.
        /// </summary>
        private void dgvLicenseKeyTable_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                DataSet ds = null;
                VPIProxy.VPIRep vpiDataset = null;
                vpiProxyObj.GetDataRW(ref ds);
                vpiDataset = ds as VPIProxy.VPIRep;

                string selectedProductKey = dgvLicenseKeyTable.Rows[e.RowIndex].Cells["LicenseKeyColumn"].Value.ToString();

                String queryString = String.Format("LicenseKey = '{0}'", selectedProductKey);
                DataRow[] vpiRows = vpiDataset.LicenseKeyInfo.Select(queryString);

                // With no match the details box keeps its old text; a failed row cast gives null,
                // and PopulateLicenseDetails then throws inside its own try and logs it.
                if (vpiRows.Length > 0)
                {
                    PopulateLicenseDetails(vpiRows[0] as VPIProxy.VPIRep.LicenseKeyInfoRow);
                }

            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Rebuilds the grid from every LicenseKeyInfo row, clearing both text boxes first; it does
        /// not fill the details box, which waits for a row to be selected.
        /// </summary>
        private void DisplayAllLicenseKeys()
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                dgvLicenseKeyTable.Rows.Clear();
                textBoxLicenseKeyDetails.Text = "";
                textBoxEnterLicenseKey.Text = "";
                DataSet ds = null;
                VPIProxy.VPIRep vpiDataset = null;
                vpiProxyObj.GetDataRW(ref ds);
                vpiDataset = ds as VPIProxy.VPIRep;

                // Select with no filter returns all rows of the table.
                DataRow[] vpiRows = vpiDataset.LicenseKeyInfo.Select();

                VPIProxy.VPIRep.LicenseKeyInfoRow[] licenseInfoRows = vpiRows as VPIProxy.VPIRep.LicenseKeyInfoRow[];
                foreach (VPIProxy.VPIRep.LicenseKeyInfoRow licenseInfoRow in licenseInfoRows)
                {
                    GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "license key found " + licenseInfoRow.LicenseKey);
                    object[] vpiRowObject = new object[2] { licenseInfoRow.ProductName, licenseInfoRow.LicenseKey };
                    dgvLicenseKeyTable.Rows.Add(vpiRowObject);
                }
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);        
        }
    }

}
