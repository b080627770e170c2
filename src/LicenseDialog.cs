/*
 * Shows and edits the license keys recorded for one host and domain. The constructor gets a VPIRep
 * data set from a VPI proxy, and Load fills a two-column grid from the LicenseKeyInfo rows that
 * match systemName and domainName. Because of that, SetSystem has to be called before the form
 * loads. Adding a key checks its text, turns away a key already listed for that host, asks the
 * proxy to add it, then looks the row up in the data set to show it. Removing a key asks the proxy
 * whether removal is allowed and then asks the user to confirm. Selecting a row fills the details
 * box, and IsLicenseKeyUpdated records whether any add or remove went through.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using CCCommonInterfaces;
using VPIProxy;



namespace Alvovio.Installer.Common
{
    public partial class LicenseDialog : Form
    {
        /// <summary>
        /// Set to true after a successful add or a confirmed remove. Nothing in this class sets it
        /// back to false, so a caller can read it after the dialog closes.
        /// </summary>
        bool isLicenseKeyUpdated = false;

        public bool IsLicenseKeyUpdated
        {
            get { return isLicenseKeyUpdated; }
            set { isLicenseKeyUpdated = value; }
        }

        /// <summary>
        /// systemName and domainName form the filter used by every LicenseKeyInfo query below.
        /// Until SetSystem runs they are null.
        /// </summary>
        string systemName;
        string domainName;
        CCCommonInterfaces.ICCGUIStepContainer guiContainer;
        VPIProxy.CVPIProxy vpiProxyObj = null;
        /// <summary>
        /// The data set that all lookups read. It is obtained once, in the constructor.
        /// </summary>
        VPIRep vpiProxyStepRep;
 
        public LicenseDialog()
        {
            // The proxy is created before InitializeComponent. The Add and Remove handlers call
            // it, and it is also the source of the step data set.
            vpiProxyObj = new VPIProxy.CVPIProxy();
            InitializeComponent();
            DataSet stepDataSet = null;
            vpiProxyObj.GetDataRW(ref stepDataSet);
            // The "as" cast gives null when the returned data set is not a VPIRep. In that case
            // every later query throws.
            vpiProxyStepRep = stepDataSet as VPIRep;
        }

        /// <summary>
        /// Must run before the dialog loads. Load builds both the window title and the row filter
        /// from these values.
        /// </summary>
        public void SetSystem(string systemName, string domainName)
        {
            this.systemName = systemName;
            this.domainName = domainName;
        }

        public void SetGuiContainer(CCCommonInterfaces.ICCGUIStepContainer guiContainer)
        {
            this.guiContainer = guiContainer;
        }

        private CCCommonInterfaces.ICCGUIStepContainer GetGuiContainer()
        {
            return guiContainer;
        }

        /// <summary>
        /// DataTable.Select filters delimit strings with single quotes, so each quote is doubled to
        /// stay literal: O'Neil becomes O''Neil. A null input stays null, and string.Format then
        /// writes it as nothing between the quotes.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Rebuilds the grid and clears both text boxes, so reopening the dialog never shows stale
        /// rows. Any exception is swallowed, which can leave the grid partly filled.
        /// </summary>
        private void LicenseDialog_Load(object sender, EventArgs e)
        {
            try
            {
                dgvLicenseKeyTable.Rows.Clear();
                textBoxLicenseKeyDetails.Text = "";
                textBoxEnterLicenseKey.Text = "";

                this.Text = string.Format(Strings.LicenseDetailsFor, systemName);

                string whereClause = string.Format("HostName = '{0}' AND Domain = '{1}'",
                                                    EscapeFilterValue(systemName), EscapeFilterValue(domainName));
                DataRow[] licenseKeyInfoRows = vpiProxyStepRep.LicenseKeyInfo.Select(whereClause);
                // If Select returns an array whose runtime type is not the typed row array, this
                // cast gives null. The foreach then throws, and the catch below hides it.
                VPIRep.LicenseKeyInfoRow[] vpiRows = licenseKeyInfoRows as VPIRep.LicenseKeyInfoRow[];

                foreach (VPIRep.LicenseKeyInfoRow vpiRow in vpiRows)
                {
                    object[] vpiDataRow = new object[] { vpiRow.ProductName, vpiRow.LicenseKey };
                    dgvLicenseKeyTable.Rows.Add(vpiDataRow);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true when the key text is rejected. That happens when the text is empty, when it
        /// holds any character other than A-Z, 0-9 or a hyphen after upper-casing, or when it has
        /// no hyphen. For example, "ab-12" passes, "AB12" fails for lack of a hyphen, and "AB 12-3"
        /// fails on the space.
        /// </summary>
        private bool InvalidLicenseKeyText(string inputText)
        {
            bool error = false;
            if (inputText.Length == 0)
            {
                error = true;
            }

            bool hyphenFound = false;
            char[] inputTextArray = inputText.ToUpper().ToCharArray();

            foreach (char aChar in inputTextArray)
            {

                if ((aChar < 'A' || aChar > 'Z') &&    // alphabet
                    (aChar < '0' || aChar > '9') &&    // digit
                    aChar != '-')                      // hypen
                {
                    error = true;
                    break;
                }

                if (aChar == '-')
                {
                    hyphenFound = true;
                }
            }

            // An empty string also reaches this point with no hyphen, so it is rejected twice
            // over.
            if (!hyphenFound)
            {
                error = true;
            }

            return error;
        }

        /// <summary>
        /// Returns the first LicenseKeyInfo row whose key, host and domain all match, or null when
        /// none does. Both the duplicate check and the grid and detail lookups rely on the null
        /// result.
        /// </summary>
        VPIRep.LicenseKeyInfoRow getLicenseRow(string licKey)
        {
            VPIRep.LicenseKeyInfoRow row = null;

            string whereClause = string.Format("LicenseKey = '{0}' AND HostName = '{1}' AND Domain = '{2}'",
                                                EscapeFilterValue(licKey), EscapeFilterValue(systemName), EscapeFilterValue(domainName));
            DataRow[] tmpRow = vpiProxyStepRep.LicenseKeyInfo.Select(whereClause);
            VPIRep.LicenseKeyInfoRow[] vpiRow = tmpRow as VPIRep.LicenseKeyInfoRow[];

            if (tmpRow.Length > 0)
            {
                row = vpiRow[0];
            }

            return row;
        }

        /// <summary>
        /// Looks the newly added key up in the data set. If no row is found, reading vpiRow throws,
        /// and the catch leaves the grid unchanged.
        /// </summary>
        void AddLicenseKeyInGrid(ref string licenseKey)
        {
            try
            {
                VPIRep.LicenseKeyInfoRow vpiRow = getLicenseRow(licenseKey);
                object[] vpiDataRow = new object[] { vpiRow.ProductName, vpiRow.LicenseKey };
                dgvLicenseKeyTable.Rows.Add(vpiDataRow);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Splits a comma-separated value and rejoins the parts with a newline and a tab, so that
        /// later parts line up under the value that follows "Caption:\t". For example, "A,B,C"
        /// becomes A, newline, tab, B, newline, tab, C, with no trailing separator.
        /// </summary>
        string FormatLicenseData(string rawLicenseData)
        {
            StringBuilder sb = new StringBuilder();
            string[] licenseDataParts = rawLicenseData.Split(',');
            int i;
            for (i = 0; i < licenseDataParts.Length; i++)
            {
                sb.Append(licenseDataParts[i]);

                if (i < (licenseDataParts.Length - 1))
                {
                    sb.Append(Environment.NewLine);
                    sb.Append("\t");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes one "Caption:&lt;tab&gt;value" line for each of the six named columns. The lines
        /// follow the table's column order, not the order of the test, and start after one blank
        /// line. A failure leaves the box cleared.
        /// </summary>
        void PopulateLicenseDetails(VPIRep.LicenseKeyInfoRow vpiRow)
        {

            try
            {
                textBoxLicenseKeyDetails.Clear();
                StringBuilder sb = new StringBuilder();
                sb.Append(Environment.NewLine);
                foreach (DataColumn col in vpiProxyStepRep.LicenseKeyInfo.Columns)
                {
                    if (col.ColumnName == "ProductName" || 
                        col.ColumnName == "KeyVersion" || 
                        col.ColumnName == "KeyType" || 
                        col.ColumnName == "KeyTier" ||
                        col.ColumnName == "SiteKey" ||
                        col.ColumnName == "KeyFeatures")
                    {
                        sb.Append(col.Caption);
                        sb.Append(":\t");
                        sb.Append(FormatLicenseData(vpiRow[col].ToString()));
                        sb.Append(Environment.NewLine);
                    }
                }
                textBoxLicenseKeyDetails.Text = sb.ToString();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Checks run in this order: blank text, character rules, duplicate for this host, then the
        /// proxy call. Each of the first three stops before the proxy is contacted.
        /// </summary>
        private void buttonAddLicenseKey_Click(object sender, EventArgs e)
        {
            try
            {
                string inputLicenseKey = textBoxEnterLicenseKey.Text;
                // Only spaces are trimmed. A leading tab survives and then fails the character
                // check.
                string cleanInputLicenseKey = inputLicenseKey.Trim(new char[] { ' ' });               
                if (cleanInputLicenseKey.Length == 0)
                {
                    CommonUtils.umiMsgBox.ShowMessage(this,
                        "Err_32_NoKeySpecified",
                        Messages.Err_32_NoKeySpecified,
                        "",
                        enumMSGFLAGS.MB_OK,
                        enumMSGDEFAULTBTN.MB_BTN1_DEFAULT,
                        enumMSGICON.MB_ICONWARNING);

                    return;
                }
                else if (InvalidLicenseKeyText(cleanInputLicenseKey))
                {
                    // Throwing sends control to the catch, which shows the invalid-key message.
                    // Any other exception raised in this handler ends in the same message.
                    throw new Exception();
                }
                int errorCode = 0;
                VPIRep.LicenseKeyInfoRow vpiRow = getLicenseRow(cleanInputLicenseKey);
                if (vpiRow != null)
                {
                    CommonUtils.umiMsgBox.ShowMessage(this,
                        "Info_37_DuplicateLicenseKey",
                        Messages.Info_37_DuplicateLicenseKey,
                        "",
                        enumMSGFLAGS.MB_OK,
                        enumMSGDEFAULTBTN.MB_BTN1_DEFAULT,
                        enumMSGICON.MB_ICONINFORMATION);
                    return;
                }
                string errorMessage = "";
                errorCode = vpiProxyObj.addLicenseKey(cleanInputLicenseKey, systemName, domainName, out errorMessage);
                // An errorCode of zero means success. Only then is the flag set, the row added and
                // the input cleared.
                if (errorCode == 0)
                {
                    IsLicenseKeyUpdated = true;
                    AddLicenseKeyInGrid(ref cleanInputLicenseKey);
                    textBoxEnterLicenseKey.Text = "";
                }

                // For a non-zero code, the text the proxy returned in errorMessage is shown as-is.
                if (errorCode != 0)
                {
                        CommonUtils.umiMsgBox.ShowMessage(this,
                        errorMessage,
                        "",
                        enumMSGFLAGS.MB_OK,
                        enumMSGDEFAULTBTN.MB_BTN1_DEFAULT,
                        enumMSGICON.MB_ICONWARNING);
                }
            }
            catch (Exception)
            {
                CommonUtils.umiMsgBox.ShowMessage(this,
                    "Err_15_InvalidLicenseKey",
                    Messages.Err_15_InvalidLicenseKey,
                    "",
                    enumMSGFLAGS.MB_OK,
                    enumMSGDEFAULTBTN.MB_BTN1_DEFAULT,
                    enumMSGICON.MB_ICONWARNING);
            }
        }

        private void dgvLicenseKeyTable_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvLicenseKeyTable.CurrentRow != null)
            {
                // Mono makes a new row current before its cells hold values, so an empty cell reads as "".
                string licenseKey = Convert.ToString(dgvLicenseKeyTable.CurrentRow.Cells["LicenseKeyColumn"].Value);
                // When the cell reads as "", no row matches, and the details box keeps whatever it
                // showed before.
                VPIRep.LicenseKeyInfoRow vpiRow = getLicenseRow(licenseKey);
                if (vpiRow != null)
                {
                    PopulateLicenseDetails(vpiRow);
                }
            }
        }

        /// <summary>
        /// The proxy is asked first whether the selected key may be removed, and the user is asked
        /// to confirm only after that. When removal is refused, its reason is shown and nothing
        /// changes.
        /// </summary>
        private void buttonRemoveLicenseKey_Click(object sender, EventArgs e)
        {
            if (dgvLicenseKeyTable.CurrentRow != null)
            {
                // Unlike the selection handler, this reads Value.ToString() directly, so an empty
                // cell would throw here.
                string licenseKey = dgvLicenseKeyTable.CurrentRow.Cells["LicenseKeyColumn"].Value.ToString();
                string productName = dgvLicenseKeyTable.CurrentRow.Cells["ProductColumn"].Value.ToString();
                string removeLicenseError = "";
                if (!vpiProxyObj.licenseKeyCanBeRemoved(licenseKey, productName, systemName, domainName, out removeLicenseError))
                {
                    CommonUtils.umiMsgBox.ShowMessage(this,
                        removeLicenseError,
                        "",
                        enumMSGFLAGS.MB_OK,
                        enumMSGDEFAULTBTN.MB_BTN1_DEFAULT,
                        enumMSGICON.MB_ICONWARNING);
                }
                else
                {
                    enumMSGResults answer = CommonUtils.umiMsgBox.ShowMessage(this,
                       "Warn_36_RemoveLicenseKey",
                       Messages.Warn_36_RemoveLicenseKey,
                       "",
                       enumMSGFLAGS.MB_YESNO,
                       enumMSGDEFAULTBTN.MB_BTN1_DEFAULT,
                       enumMSGICON.MB_ICONQUESTION);

                    if (answer == enumMSGResults.IDYES)
                    {
                        IsLicenseKeyUpdated = true;
                        vpiProxyObj.removeLicenseKey(licenseKey,systemName,domainName);
                        // The grid row is removed after the proxy call, whatever that call does.
                        dgvLicenseKeyTable.Rows.Remove(dgvLicenseKeyTable.CurrentRow);
                        // The details box is cleared only when no rows remain.
                        if (dgvLicenseKeyTable.Rows.Count == 0)
                        {
                            textBoxLicenseKeyDetails.Text = "";
                        }
                    }

                }
            }
            else
            {
                // Reached when the grid has no current row, for example because it is empty.
                CommonUtils.umiMsgBox.ShowMessage(this,
                    "Err_23_NoLicenseKeySelected",
                    Messages.Err_23_NoLicenseKeySelected,
                    "",
                    enumMSGFLAGS.MB_OK,
                    enumMSGDEFAULTBTN.MB_BTN1_DEFAULT,
                    enumMSGICON.MB_ICONWARNING);
            }
        }
    }
}
