/*
 * Shows an HTML host summary in an embedded browser, next to a list of host systems, and decides
 * whether to offer a reboot checkbox. On activation, LoadRepository fetches the shared VPI data
 * set through the proxy and the page's own data set through its step. ReloadPage then reads the
 * first row of each page table to choose the HTML file, save button, status text and summary mode.
 * In pre-install mode the host list comes from the proxy's selected nodes; in post-install mode it
 * comes from the event table, with failed hosts first. OnWizardNext stores the checkbox choice, or
 * confirms it with the user and adds a reboot row when none exists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using FormContainer;

using VPIProxy;
using CCCommonInterfaces;
using Alvovio.CCF.UMIFramework;
using System.Security;
using System.Collections;



namespace Alvovio.Installer.Common
{
    public class HtmlHostSummaryPage : WizardPage
    {
        /// <summary>
        /// Typed data set from the proxy that holds the per-node event table; it is fetched once by
        /// LoadRepository and read only in post-install mode.
        /// </summary>
        private VPIRep vpiRepository = null;

        private VPIProxy.CVPIProxy vpiProxy = new VPIProxy.CVPIProxy();

        /// <summary>
        /// Page data set obtained from the wizard step; ReloadPage and OnWizardNext read only the
        /// first row of each of its tables.
        /// </summary>
        private HtmlHostSummaryPageRepository pageRepository=null;

        /// <summary>
        /// Path of the HTML summary; it is set from the first summary-info row each time the page
        /// reloads.
        /// </summary>
        private string htmlFileName = null;

        private System.ComponentModel.IContainer components = null;
        private WebBrowser webBrowserContent;
        private Button saveButton;
        private ListView HostListBox;
        private ColumnHeader columnHeader1;
        private CheckBox isRebootRequired;

        public HtmlHostSummaryPage()
        {
            InitializeComponent();
        }

        private void AddSystemToList(string systemName, string domainName)
        {
            AddSystemToList(systemName, domainName, false);
        }

        /// <summary>
        /// The system name fills the first column and the domain is a sub-item; NavigateToAnchor
        /// joins these two texts to find the browser anchor.
        /// </summary>
        private void AddSystemToList(string systemName, string domainName, bool isFailed)
        {
            ListViewItem item = new ListViewItem(systemName);
            if (isFailed)
            {
                item.ForeColor = Color.Red;
            }
            else
            {
                item.ForeColor = Color.Blue;
            }
            item.SubItems.Add(domainName);
            HostListBox.Items.Add(item);
        }

        /// <summary>
        /// Rebuilds the list from the event table, and the two Select calls put every failed host
        /// ahead of every successful one: events for A (succeeded) then B (failed) list as B, A.
        /// </summary>
        private void PopulatePostInstallHostList()
        {
            this.HostListBox.Items.Clear();

            DataRow[] failedRows = this.vpiRepository.VxProxyEvent.Select("IsFailed = true");
            foreach (DataRow failedRow in failedRows)
            {
                VPIRep.VxProxyEventRow vxproxyFailedRow = failedRow as VPIRep.VxProxyEventRow;
                AddSystemToList(vxproxyFailedRow.NodeName, vxproxyFailedRow.DomainName, vxproxyFailedRow.IsFailed);
            }

            DataRow[] sucessRows = this.vpiRepository.VxProxyEvent.Select("IsFailed = false");
            foreach (DataRow sucessRow in sucessRows)
            {
                VPIRep.VxProxyEventRow vxproxySuccessRow = sucessRow as VPIRep.VxProxyEventRow;
                AddSystemToList(vxproxySuccessRow.NodeName, vxproxySuccessRow.DomainName, vxproxySuccessRow.IsFailed); 
            }
        }

        /// <summary>
        /// The proxy returns two parallel lists matched by index, so the i-th domain belongs to the
        /// i-th system.
        /// </summary>
        private void PopulatePreInstallHostList()
        {
            ArrayList systems = new ArrayList();
            ArrayList domains = new ArrayList();
            vpiProxy.getSelectedNodes(ref systems, ref domains);
            this.HostListBox.Items.Clear();
            for (int i = 0; i < systems.Count; i++)
            {
                string systemName = systems[i] as string;
                string domainName = domains[i] as string;
                AddSystemToList(systemName, domainName);
            }
        }

        /// <summary>
        /// Builds the element id from the system name followed directly by the domain, so "HOST1"
        /// and "CORP" give "HOST1CORP", and scrolls that element to the top of the view. Nothing
        /// happens while no document is loaded or when the id is not found; MultiSelect is off, so
        /// at most one item is handled.
        /// </summary>
        private void NavigateToAnchor()
        {
            ListView.SelectedListViewItemCollection items = this.HostListBox.SelectedItems;

            foreach (ListViewItem item in items)
            {
                if (null == webBrowserContent.Document)
                {
                    continue;
                }
                HtmlElement anchor = webBrowserContent.Document.GetElementById(item.SubItems[0].Text + item.SubItems[1].Text);
                if (null != anchor)
                {
                    anchor.ScrollIntoView(true);
                }
            }
        }

  
        /// <summary>
        /// Applies the page data set to the controls; with no summary-info row nothing changes, and
        /// the method returns true in every case.
        /// </summary>
        private bool ReloadPage()
        {
            if (this.pageRepository.HtmlHostSummaryInfo.Count > 0)
            {
                HtmlHostSummaryPageRepository.HtmlHostSummaryInfoRow htmlInfoRow = this.pageRepository.HtmlHostSummaryInfo[0];
                this.htmlFileName = htmlInfoRow.HtmlFileLocation;
                // Navigation completes in the background, so the document can still be null when a
                // host is selected; NavigateToAnchor checks for this.
                webBrowserContent.Navigate(htmlFileName);

                // A null save option is written back as false, which changes the row in the data
                // set and keeps the button hidden.
                if (htmlInfoRow.IsShowFileSaveOptionNull())
                {
                    htmlInfoRow.ShowFileSaveOption  = false;
                }

                saveButton.Visible = htmlInfoRow.ShowFileSaveOption;

                string statusMessage = "";
            
                if (this.pageRepository.ShowStatus.Count > 0)
                {
                    HtmlHostSummaryPageRepository.ShowStatusRow currentStatusRow = this.pageRepository.ShowStatus[0];
                    if (!currentStatusRow.IsStatusMessageNull())
                    {
                        statusMessage = currentStatusRow.StatusMessage;
                    }
                }

                // An empty message is sent when there is no status row or message, which replaces
                // any earlier status text.
                GetStep().GetGuiContainer().UpdateStatus(statusMessage);

                bool isPostInstallSummary = false;
                // Without a reboot-info row, the user can still change the checkbox.
                bool canChangeRebootRequired = true;

                // The page defaults to pre-install mode when the mode row or its value is missing.
                if (this.pageRepository.SummaryMode.Count > 0 && false == this.pageRepository.SummaryMode[0].IsIsPostInstallSummaryNull())
                {
                    isPostInstallSummary = this.pageRepository.SummaryMode[0].IsPostInstallSummary;
                }

                if (this.pageRepository.SystemRebootInfo.Count > 0 && false == this.pageRepository.SystemRebootInfo[0].IsCanChangeRebootRequiredNull())
                {
                    canChangeRebootRequired = this.pageRepository.SystemRebootInfo[0].CanChangeRebootRequired;
                }

                if (isPostInstallSummary)
                {
                    this.isRebootRequired.Visible = false;
                    PopulatePostInstallHostList();
                }
                else
                {
                    // Before installation, the checkbox appears only when the proxy reports that a
                    // reboot is needed; OnWizardNext then reads the choice because the checkbox is
                    // visible.
                    if (this.vpiProxy.isRebootRequired())
                    {
                        this.isRebootRequired.Visible = true;
                        this.isRebootRequired.Enabled = canChangeRebootRequired;
                    }
                    else
                    {
                        this.isRebootRequired.Visible = false;
                    }
                    PopulatePreInstallHostList();                
                }
               
            }
            return true;
        }

        /// <summary>
        /// Each data set is fetched only while its field is null, so later activations reuse the
        /// cached references. The same local variable is passed by ref to both calls.
        /// </summary>
        public void LoadRepository()
        {
            DataSet repository = null;

            if (null == vpiRepository)
            {
                this.vpiProxy.GetDataRW(ref repository);
                this.vpiRepository = repository as VPIRep;
            }

            if (null == this.pageRepository)
            {
                this.GetStep().GetDataRW(ref repository);
                this.pageRepository = repository as HtmlHostSummaryPageRepository;
            }

        }


        public override bool OnSetActive()
        {   
            LoadRepository();

            ReloadPage();

            return base.OnSetActive();
        }


        private void saveButton_Click(object sender, EventArgs e)
        {
            webBrowserContent.ShowSaveAsDialog();
        }

        private void HostListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            NavigateToAnchor();
        }

        private void HostListBox_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                NavigateToAnchor();
            }
        }

        /// <summary>
        /// Acts only when the reboot checkbox is shown. If a reboot row exists, the choice is
        /// simply stored. Otherwise the user gets an OK/Cancel warning that matches the checked
        /// state: Cancel returns -1 without calling the base method, and OK adds a row holding the
        /// choice and true.
        /// </summary>
        public override int OnWizardNext()
        {
            if (this.isRebootRequired.Visible)
            {
                if (this.pageRepository.SystemRebootInfo.Count > 0)
                {
                    this.pageRepository.SystemRebootInfo[0].IsRebootRequired = this.isRebootRequired.Checked;
                }
                else
                {
                    if (false == this.isRebootRequired.Checked)
                    {
                        if (CommonUtils.umiMsgBox.ShowMessage(this,
                            "Warn_9_RebootRequiredNotSelected",
                            Messages.Warn_9_RebootRequiredNotSelected,
                            "",
                            enumMSGFLAGS.MB_OKCANCEL,
                            enumMSGDEFAULTBTN.MB_BUTTON1,
                            enumMSGICON.MB_WARNING)
                            == enumMSGResults.IDCANCEL)
                        {
                            return -1;
                        }
                    }
                    else if (this.isRebootRequired.Checked)
                    {
                        if (CommonUtils.umiMsgBox.ShowMessage(this,
                          "Warn_10_RebootRequiredSelected",
                          Messages.Warn_10_RebootRequiredSelected,
                          "",
                          enumMSGFLAGS.MB_OKCANCEL,
                           enumMSGDEFAULTBTN.MB_BUTTON1,
                              enumMSGICON.MB_WARNING)
                              == enumMSGResults.IDCANCEL)
                        {
                            return -1;
                        }
                    }

                    this.pageRepository.SystemRebootInfo.AddSystemRebootInfoRow(this.isRebootRequired.Checked, true);
                }
            }

            return base.OnWizardNext();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HtmlHostSummaryPage));
            this.webBrowserContent = new WebBrowser();
            this.saveButton = new Button();
            this.HostListBox = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.isRebootRequired = new CheckBox();
            this.SuspendLayout();
            // 
            // webBrowserContent
            // 
            this.webBrowserContent.AllowWebBrowserDrop = false;
            this.webBrowserContent.IsWebBrowserContextMenuEnabled = false;
            resources.ApplyResources(this.webBrowserContent, "webBrowserContent");
            this.webBrowserContent.MinimumSize = new Size(20, 20);
            this.webBrowserContent.Name = "webBrowserContent";
            this.webBrowserContent.WebBrowserShortcutsEnabled = false;
            // 
            // saveButton
            // 
            resources.ApplyResources(this.saveButton, "saveButton");
            this.saveButton.Name = "saveButton";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            // 
            // HostListBox
            // 
            this.HostListBox.Activation = ItemActivation.OneClick;
            this.HostListBox.BorderStyle = BorderStyle.FixedSingle;
            this.HostListBox.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1});
            resources.ApplyResources(this.HostListBox, "HostListBox");
            this.HostListBox.HeaderStyle = ColumnHeaderStyle.None;
            this.HostListBox.MultiSelect = false;
            this.HostListBox.Name = "HostListBox";
            this.HostListBox.ShowItemToolTips = true;
            this.HostListBox.UseCompatibleStateImageBehavior = false;
            this.HostListBox.View = View.Details;
            this.HostListBox.MouseClick += new MouseEventHandler(this.HostListBox_MouseClick);
            this.HostListBox.SelectedIndexChanged += new EventHandler(this.HostListBox_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // isRebootRequired
            // 
            resources.ApplyResources(this.isRebootRequired, "isRebootRequired");
            this.isRebootRequired.Checked = true;
            this.isRebootRequired.CheckState = CheckState.Checked;
            this.isRebootRequired.Name = "isRebootRequired";
            this.isRebootRequired.UseVisualStyleBackColor = true;
            // 
            // HtmlHostSummaryPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.isRebootRequired);
            this.Controls.Add(this.HostListBox);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.webBrowserContent);
            this.Name = "HtmlHostSummaryPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
