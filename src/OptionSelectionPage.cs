/*
 * Builds an installer wizard page that shows the main product solution, its options and its
 * included solutions as a checkable tree. The page keeps a running disk-space total and, on Next,
 * writes the checked items both to its own DataSet and to the install engine reached through
 * CVPIProxy. OnSetActive drives loading: it may rebuild the tree through LoadPage, then fills the
 * system list and removes options and secondary solutions already registered with the engine. The
 * tree's BeforeCheck, AfterCheck and AfterSelect handlers apply licence and default-selection
 * rules, keep parent and child check states consistent, recompute the total and show descriptions.
 * Each node's Tag holds either a marker string (root solution, group title, group subtitle) or an
 * option's size in MB, and every tree walk depends on that convention.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CCCommonInterfaces; // for imessageboxxx interface
using FormContainer; // for wizardpagestep class
using SymWidgetLibrary;
using VPIProxy;
using Logger;

namespace Alvovio.Installer.Common
{
    /// <summary>
    /// Lets the user select options to install.
    /// </summary>
    public class OptionSelectionPage : WizardPageStep
    {
        /// <summary>
        /// Tag marker for the root solution node. It lets size summing and option checks tell the
        /// root apart from nodes whose Tag is a size.
        /// </summary>
        const string ProductSolution = "ProductSolution";
        /// <summary>
        /// Tag marker for group-title nodes. These are containers only: they are never stored as
        /// options and never add to the disk total.
        /// </summary>
        const string GroupTitle = "GroupTitle";
        /// <summary>
        /// Tag marker for group-subtitle nodes, which sit one level below a group title and follow
        /// the same rules.
        /// </summary>
        const string GroupSubTitle = "GroupSubTitle";
        /// <summary>
        /// Appended to the whole-number total shown in the label, so 350 is displayed as "350 MB".
        /// </summary>
        const string SuffixMB = " MB";

        private IContainer components = null;
        private Label labelSelectSystem;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private DataGridViewImageColumn dataGridViewImageColumn2;
        private VpiTreeView treeViewOptions;
        private Label labelSelectOptions;
        /// <summary>
        /// The page's DataSet, handed out by GetDataRW. This class reads ProdSolutions,
        /// MainSolution, IncludedSolutions and ProdOptions from it, and writes SelectedOptions and
        /// SelectedSolutions on Next.
        /// </summary>
        private OptionSelectionPageRepository optionSelectionPageRepository;
        private CheckBox checkBoxAllSystems;
        private ListBox listBoxSystems;
        private TextBox textBoxDescription;
        private Label labelDescription;
        private Label labelTotalDiskSpaceRequired;
        private Label totalDiskSpace;
        /// <summary>
        /// Running total in MB: the main solution's size plus the sizes of selected options and
        /// included solutions. UpdateTotalDiskSpaceRequired rebuilds it from the tree after each
        /// user check.
        /// </summary>
        private int nTotalDiskSpace;
        /// <summary>
        /// Set by SetMainSolutionRow. It stays null when the MainSolution ID matches no
        /// ProdSolutions row, and LoadTreeViewOptions stops early in that case.
        /// </summary>
        private OptionSelectionPageRepository.ProdSolutionsRow mainSolutionRow;

        /// <summary>
        /// Key of the root node, which is the main solution ID. It scopes the ProdOptions filters
        /// in LicenseValidForOption and AfterSelect, and it stays empty until the tree is first
        /// loaded.
        /// </summary>
        private string solutionID = "";
        /// <summary>
        /// Forces LoadPage on the first activation even when PageAttributes asks not to reset the
        /// selection.
        /// </summary>
        private bool bFirstTimeLoad = true;
        
        public OptionSelectionPage() : base()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the repository that receives the
            // attributes row.
            InitializePageRepository();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates and lays out the page controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelSelectSystem = new Label();
            this.dataGridViewImageColumn1 = new DataGridViewImageColumn();
            this.dataGridViewImageColumn2 = new DataGridViewImageColumn();
            this.treeViewOptions = new VpiTreeView();
            this.labelSelectOptions = new Label();
            this.optionSelectionPageRepository = new OptionSelectionPageRepository();
            this.checkBoxAllSystems = new CheckBox();
            this.listBoxSystems = new ListBox();
            this.textBoxDescription = new TextBox();
            this.labelDescription = new Label();
            this.labelTotalDiskSpaceRequired = new Label();
            this.totalDiskSpace = new Label();
            ((ISupportInitialize)(this.optionSelectionPageRepository)).BeginInit();
            this.SuspendLayout();
            // 
            // labelSelectSystem
            // 
            this.labelSelectSystem.AutoSize = true;
            this.labelSelectSystem.Location = new Point(0, 29);
            this.labelSelectSystem.Name = "labelSelectSystem";
            this.labelSelectSystem.Size = new Size(77, 13);
            this.labelSelectSystem.TabIndex = 0;
            this.labelSelectSystem.Text = "Select System:";
            this.labelSelectSystem.Visible = false;
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewImageColumn1.FillWeight = 46.94671F;
            this.dataGridViewImageColumn1.HeaderText = "";
            this.dataGridViewImageColumn1.Image = ImageResources.crossMarkImage;
            this.dataGridViewImageColumn1.MinimumWidth = 30;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Resizable = DataGridViewTriState.False;
            this.dataGridViewImageColumn1.SortMode = DataGridViewColumnSortMode.Automatic;
            this.dataGridViewImageColumn1.ToolTipText = "<review>click for description";
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewImageColumn2.FillWeight = 46.94671F;
            this.dataGridViewImageColumn2.HeaderText = "";
            this.dataGridViewImageColumn2.Image = ImageResources.crossMarkImage;
            this.dataGridViewImageColumn2.MinimumWidth = 29;
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.ReadOnly = true;
            this.dataGridViewImageColumn2.Resizable = DataGridViewTriState.False;
            // 
            // treeViewOptions
            // 
            this.treeViewOptions.CheckBoxes = true;
            this.treeViewOptions.Location = new Point(4, 45);
            this.treeViewOptions.Name = "treeViewOptions";
            this.treeViewOptions.ShowNodeToolTips = true;
            this.treeViewOptions.Size = new Size(497, 212);
            this.treeViewOptions.TabIndex = 3;
            this.treeViewOptions.AfterCheck += new TreeViewEventHandler(this.treeViewOptions_AfterCheck);
            this.treeViewOptions.AfterSelect += new TreeViewEventHandler(this.treeViewOptions_AfterSelect);
            this.treeViewOptions.BeforeCheck += new TreeViewCancelEventHandler(this.treeViewOptions_BeforeCheck);
            // 
            // labelSelectOptions
            // 
            this.labelSelectOptions.AutoSize = true;
            this.labelSelectOptions.Location = new Point(3, 29);
            this.labelSelectOptions.Name = "labelSelectOptions";
            this.labelSelectOptions.Size = new Size(238, 13);
            this.labelSelectOptions.TabIndex = 0;
            this.labelSelectOptions.Text = "Select features on the selected systems:";
            // 
            // optionSelectionPageRepository
            // 
            this.optionSelectionPageRepository.DataSetName = "OptionSelectionPageRepository";
            this.optionSelectionPageRepository.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // checkBoxAllSystems
            // 
            this.checkBoxAllSystems.AutoSize = true;
            this.checkBoxAllSystems.Checked = true;
            this.checkBoxAllSystems.CheckState = CheckState.Checked;
            this.checkBoxAllSystems.Location = new Point(3, 0);
            this.checkBoxAllSystems.Name = "checkBoxAllSystems";
            this.checkBoxAllSystems.Size = new Size(168, 17);
            this.checkBoxAllSystems.TabIndex = 1;
            this.checkBoxAllSystems.Text = "Select features for all systems.";
            this.checkBoxAllSystems.UseVisualStyleBackColor = true;
            this.checkBoxAllSystems.Visible = false;
            this.checkBoxAllSystems.CheckedChanged += new EventHandler(this.checkBoxAllSystems_CheckedChanged);
            // 
            // listBoxSystems
            // 
            this.listBoxSystems.Enabled = false;
            this.listBoxSystems.FormattingEnabled = true;
            this.listBoxSystems.Location = new Point(3, 45);
            this.listBoxSystems.Name = "listBoxSystems";
            this.listBoxSystems.Size = new Size(126, 212);
            this.listBoxSystems.TabIndex = 2;
            this.listBoxSystems.Visible = false;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.BackColor = SystemColors.Window;
            this.textBoxDescription.Location = new Point(4, 290);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.ScrollBars = ScrollBars.Both;
            this.textBoxDescription.Size = new Size(497, 46);
            this.textBoxDescription.TabIndex = 4;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new Point(3, 274);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new Size(102, 13);
            this.labelDescription.TabIndex = 5;
            this.labelDescription.Text = "Feature Description:";
            // 
            // labelTotalDiskSpaceRequired
            // 
            this.labelTotalDiskSpaceRequired.AutoSize = true;
            this.labelTotalDiskSpaceRequired.Location = new Point(283, 259);
            this.labelTotalDiskSpaceRequired.Name = "labelTotalDiskSpaceRequired";
            this.labelTotalDiskSpaceRequired.Size = new Size(138, 13);
            this.labelTotalDiskSpaceRequired.TabIndex = 6;
            this.labelTotalDiskSpaceRequired.Text = "Total Disk Space Required:";
            // 
            // totalDiskSpace
            // 
            this.totalDiskSpace.AutoSize = true;
            this.totalDiskSpace.Location = new Point(418, 259);
            this.totalDiskSpace.Name = "totalDiskSpace";
            this.totalDiskSpace.Size = new Size(59, 13);
            this.totalDiskSpace.TabIndex = 7;
            this.totalDiskSpace.Text = "1220.5 MB";
            // 
            // OptionSelectionPage
            // 
            this.Controls.Add(this.totalDiskSpace);
            this.Controls.Add(this.labelTotalDiskSpaceRequired);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.listBoxSystems);
            this.Controls.Add(this.checkBoxAllSystems);
            this.Controls.Add(this.labelSelectOptions);
            this.Controls.Add(this.treeViewOptions);
            this.Controls.Add(this.labelSelectSystem);
            this.Name = "OptionSelectionPage";
            this.Size = new Size(533, 367);
            ((ISupportInitialize)(this.optionSelectionPageRepository)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Set the default values.
        /// </summary>
        private void InitializePageRepository()
        {
            // Adds the single PageAttributes row that OnSetActive reads at index 0, so those
            // checks find a row even before outside code sets any values.
            optionSelectionPageRepository.PageAttributes.AddPageAttributesRow(0, false);
        }
        /// <summary>
        /// Sets object referenced by reference variable to 
        /// reference StepDS, the Web Panel's DataSet object.
        /// </summary>
        public override int GetDataRW(ref DataSet o_pdsStepDS)
        {
            // Gives the wizard the page's own repository, so outside code reads and writes the
            // same DataSet instance the page uses. The return value 0 is the status.
            o_pdsStepDS = this.optionSelectionPageRepository;
            return 0;
        }
        /// <summary>
        /// Loads all the systems and product options.
        /// </summary>
        private void LoadPage()
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                CVPIProxy vpiProxy = new CVPIProxy();
                // In update mode the size labels are hidden, but the total is still computed and
                // written to the label below.
                if (vpiProxy.getInstallMode() == (uint)ValidateInstallMode.MODE_UPDATE)
                {
                    labelTotalDiskSpaceRequired.Visible = false;
                    totalDiskSpace.Visible = false;
                }
                // Builds the tree and sets nTotalDiskSpace, so it must run before the label text
                // is written.
                LoadTreeViewOptions();
                totalDiskSpace.Text = Convert.ToString(nTotalDiskSpace) + SuffixMB;
                // Cleared only once the tree has been built, so later activations reload only when
                // PageAttributes requests a reset. An exception before this line leaves the flag
                // set.
                bFirstTimeLoad = false;
            }
            catch (Exception ex)
            {
                GetLogObject().LogFatalError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodBase.GetCurrentMethod().Name);
        }
        /// <summary>
        /// Each call appends a System row named after Environment.MachineName and then lists every
        /// row, so the table and the list grow by one entry per call. StoreUserSelectedOption
        /// always attributes selections to System[0].
        /// </summary>
        private void LoadListBoxSystems()
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);

            listBoxSystems.Items.Clear();

            optionSelectionPageRepository.System.AddSystemRow(Environment.MachineName);
            foreach (OptionSelectionPageRepository.SystemRow row in optionSelectionPageRepository.System)
            {
                GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "Adding system " + row.SystemName);
                listBoxSystems.Items.Add(row.SystemName);
            }
            if (listBoxSystems.Items.Count > 0)
            {
                // Selects the first system so the disabled list still shows a current entry.
                listBoxSystems.SelectedIndex = 0;
            }

            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }
        /// <summary>
        /// Gets all the options to be shown in the treeview.
        /// </summary>
        private void LoadTreeViewOptions()
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                // With no solutions the method returns before touching the tree, leaving any
                // earlier nodes and the total as they were.
                if (this.optionSelectionPageRepository.ProdSolutions.Count == 0)
                {
                    GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, "No Solution to display.");
                    return;
                }

                // Clearing first means a reload after a reset rebuilds the tree from scratch
                // instead of adding duplicate nodes.
                treeViewOptions.Nodes.Clear();
                treeViewOptions.BeginUpdate();

                SetMainSolutionRow();

                if (mainSolutionRow == null)
                {
                    GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, "No primary solution! Repository incorrect.");
                    return;
                }
                // Add the root node.
                TreeNode rootNode = treeViewOptions.Nodes.Add(mainSolutionRow.SolutionID, mainSolutionRow.Title);
                rootNode.Tag = ProductSolution;
                solutionID = rootNode.Name;
                // Starts the total from the main solution's own size, with a null size counted as
                // 0. Option and included-solution sizes are added on top of it.
                nTotalDiskSpace = (mainSolutionRow.IsDiskSpaceRequiredNull()) ? 0 : mainSolutionRow.DiskSpaceRequired;
                // Setting Checked from code raises AfterCheck with TreeViewAction.Unknown, which
                // the handlers ignore, so building the tree does not trigger cascades.
                rootNode.Checked = true;

                GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "Added root treeNode");
                
                CVPIProxy vpiProxy = new CVPIProxy();
                // Options are added only outside update mode. In update mode the tree holds just
                // the root and any included solutions.
                if (vpiProxy.getInstallMode() != (uint)ValidateInstallMode.MODE_UPDATE)
                {
                    AddProductOptions(ref rootNode);
                    treeViewOptions.Nodes[rootNode.Name].Expand();
                }
                // Included solutions become extra top-level nodes, siblings of the root rather
                // than its children.
                AddIncludedSolutions();
                treeViewOptions.EndUpdate();
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }
        /// <summary>
        /// Gets main solution row.
        /// </summary>
        private void SetMainSolutionRow()
        {
            // Builds a DataTable filter from the first MainSolution row. With no such row the
            // indexer throws, and the caller's catch block logs it.
            string sMainSolutionID = "SolutionID = '" + this.optionSelectionPageRepository.MainSolution[0].SolutionID + "'";
            OptionSelectionPageRepository.ProdSolutionsRow[] lastAddedRows = this.optionSelectionPageRepository.ProdSolutions.Select(sMainSolutionID) as OptionSelectionPageRepository.ProdSolutionsRow[];
            if (lastAddedRows.Length > 0)
            {
                // Keeps the first match. With no match, mainSolutionRow keeps whatever value it
                // had before, possibly null.
                mainSolutionRow = lastAddedRows[0];
            }
        }
        /// <summary>
        /// Add the included solutions.
        /// </summary>
        private void AddIncludedSolutions()
        {
            try
            {
                CVPIProxy vpiProxy = new CVPIProxy();
                // Reinstall and patch modes show no included-solution nodes at all.
                if ((vpiProxy.getInstallMode() == (uint)ValidateInstallMode.MODE_REINSTALL)
                    || (vpiProxy.getInstallMode() == (uint)ValidateInstallMode.MODE_PATCH))
                {
                    return;
                }
                // The first pass copies Title, IsSelected and size from the matching ProdSolutions
                // row into each IncludedSolutions row. Rows with no match keep their own values.
                foreach (OptionSelectionPageRepository.IncludedSolutionsRow row in optionSelectionPageRepository.IncludedSolutions)
                {
                    string sSolutionID = string.Format("SolutionID = '{0}'", row.SolutionID);
                    OptionSelectionPageRepository.ProdSolutionsRow[] lastAddedRows = this.optionSelectionPageRepository.ProdSolutions.Select(sSolutionID) as OptionSelectionPageRepository.ProdSolutionsRow[];
                    if (lastAddedRows.Length > 0)
                    {
                        row.Title = lastAddedRows[0].Title;
                        row.IsSelected = lastAddedRows[0].IsSelected;
                        row.DiskSpaceRequired = lastAddedRows[0].DiskSpaceRequired;
                    }
                }
                // Only included solutions whose parent is the main solution get a node. Each
                // starts checked and its size is added, so a 500 MB main solution with a 200 MB
                // included solution starts at 700 MB plus any selected options.
                foreach (OptionSelectionPageRepository.IncludedSolutionsRow row in optionSelectionPageRepository.IncludedSolutions)
                {
                    if (row.ParentSolutionID == mainSolutionRow.SolutionID)
                    {
                        TreeNode rootNode = treeViewOptions.Nodes.Add(row.SolutionID, row.Title);
                        rootNode.Checked = true;
                        // The size is stored as an int Tag, which UpdateDiskSpaceRequired reads
                        // back through Convert.ToInt32(Tag.ToString()).
                        rootNode.Tag = (row.IsDiskSpaceRequiredNull()) ? 0 : row.DiskSpaceRequired;
                        nTotalDiskSpace += (row.IsDiskSpaceRequiredNull()) ? 0 : row.DiskSpaceRequired;
                    }
                }
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
        }
        /// <summary>
        /// Add the product options.
        /// </summary>
        private void AddProductOptions(ref TreeNode rootNode)
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                // Routes each of the main solution's options by its grouping columns. An empty or
                // null GroupTitle places it directly under the root; a GroupTitle with no subtitle
                // places it under the group node; both together place it under a subtitle node.
                foreach (OptionSelectionPageRepository.ProdOptionsRow optionRow in optionSelectionPageRepository.ProdOptions)
                {
                    if (optionRow.SolutionID == mainSolutionRow.SolutionID)
                    {
                        if (optionRow.IsGroupTitleNull() || ("" == optionRow.GroupTitle))
                        {
                            AddNormalOption(ref rootNode, optionRow);
                        }
                        else if (optionRow.IsGroupSubTitleNull() || ("" == optionRow.GroupSubTitle))
                        {
                            AddGroupedOption(ref rootNode, optionRow);
                        }
                        else
                        {
                            AddGroupedSubOption(ref rootNode, optionRow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }
        /// <summary>
        /// Add a normal option
        /// </summary>
        private void AddNormalOption(ref TreeNode rootNode, OptionSelectionPageRepository.ProdOptionsRow optionRow)
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                string sOptionID = optionRow.OptionID;
                string sTitle = optionRow.Title;
                // Find with searchAllChildren set scans the whole tree by key. An OptionID already
                // present as any node's key is skipped, so duplicate rows produce only one node.
                TreeNode[] nodes = treeViewOptions.Nodes.Find(sOptionID, true);
                if (nodes.Length == 0)
                {
                    CVPIProxy vpiProxy = new CVPIProxy();
                    // Preselected when the row's IsSelected is set, or when IsDefaultSelected is
                    // set and this is a new install.
                    bool bIsSelected = optionRow.IsSelected || (optionRow.IsDefaultSelected && vpiProxy.getInstallMode() == (uint)ValidateInstallMode.MODE_NEWINSTALL);
                    TreeNode optionNode = treeViewOptions.Nodes[rootNode.Name].Nodes.Add(sOptionID, sTitle);
                    // A selected option is shown checked only when its licence check passes, so an
                    // unlicensed default appears unchecked.
                    optionNode.Checked = bIsSelected && LicenseValidForOption(optionRow.OptionID);
                    // Tag holds the option's size, with a null size stored as 0.
                    optionNode.Tag = (optionRow.IsDiskSpaceRequiredNull()) ? 0 : optionRow.DiskSpaceRequired;
                    if (bIsSelected)
                    {
                        // Adds to the total based on bIsSelected, not on the node's final check
                        // state. UpdateTotalDiskSpaceRequired later recomputes the total from
                        // check states.
                        nTotalDiskSpace += (optionRow.IsDiskSpaceRequiredNull()) ? 0 : optionRow.DiskSpaceRequired;
                    }
                }
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }
        /// <summary>
        /// Add a grouped option.
        /// </summary>
        private void AddGroupedOption(ref TreeNode rootNode, OptionSelectionPageRepository.ProdOptionsRow optionRow)
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                TreeNode groupTitleNode = null;
                string sOptionID = optionRow.OptionID;
                string sTitle = optionRow.Title;
                TreeNode[] nodes = treeViewOptions.Nodes.Find(sOptionID, true);
                if (nodes.Length == 0)
                {
                    // Returns the existing group node or a new one. It stays null if AddGroupTitle
                    // failed, and the indexer chain below then throws into this method's catch.
                    AddGroupTitle(ref rootNode, out groupTitleNode, optionRow);
                    CVPIProxy vpiProxy = new CVPIProxy();
                    bool bIsSelected = optionRow.IsSelected || (optionRow.IsDefaultSelected && vpiProxy.getInstallMode() == (uint)ValidateInstallMode.MODE_NEWINSTALL);
                    // Reaches the group node through key lookups from the root, so the group key
                    // must be a direct child key of the root.
                    TreeNode optionNode = treeViewOptions.Nodes[rootNode.Name].Nodes[groupTitleNode.Name].Nodes.Add(sOptionID, sTitle);
                    optionNode.Checked = bIsSelected && LicenseValidForOption(optionRow.OptionID);
                    optionNode.Tag = (optionRow.IsDiskSpaceRequiredNull()) ? 0 : optionRow.DiskSpaceRequired;
                    // A checked option also checks its group and the root. An unchecked option
                    // leaves the group unchecked when no sibling is checked.
                    SynchParentNode(optionNode, optionNode.Checked);
                    if (bIsSelected)
                    {
                        nTotalDiskSpace += (optionRow.IsDiskSpaceRequiredNull()) ? 0 : optionRow.DiskSpaceRequired;
                    }
                }
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }
        /// <summary>
        /// Add a grouped sub option.
        /// </summary>
        private void AddGroupedSubOption(ref TreeNode rootNode, OptionSelectionPageRepository.ProdOptionsRow optionRow)
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                TreeNode groupTitleNode = null;
                TreeNode groupSubTitleNode = null;
                string sOptionID = optionRow.OptionID;
                string sTitle = optionRow.Title;
                TreeNode[] nodes = treeViewOptions.Nodes.Find(sOptionID, true);
                if (nodes.Length == 0)
                {
                    // Creates or reuses both the group-title node and the subtitle node beneath it
                    // before the option is added.
                    AddGroupSubTitle(ref rootNode, out groupTitleNode, out groupSubTitleNode, optionRow);
                    CVPIProxy vpiProxy = new CVPIProxy();
                    bool bIsSelected = optionRow.IsSelected || (optionRow.IsDefaultSelected && vpiProxy.getInstallMode() == (uint)ValidateInstallMode.MODE_NEWINSTALL);
                    // The key path root, group, subtitle must match the keys built in
                    // AddGroupTitle and AddGroupSubTitle.
                    TreeNode optionNode = treeViewOptions.Nodes[rootNode.Name].Nodes[groupTitleNode.Name].Nodes[groupSubTitleNode.Name].Nodes.Add(sOptionID, sTitle);
                    optionNode.Checked = bIsSelected && LicenseValidForOption(optionRow.OptionID);
                    optionNode.Tag = (optionRow.IsDiskSpaceRequiredNull()) ? 0 : optionRow.DiskSpaceRequired;
                    SynchParentNode(optionNode, optionNode.Checked);
                    if (bIsSelected)
                    {
                        nTotalDiskSpace += (optionRow.IsDiskSpaceRequiredNull()) ? 0 : optionRow.DiskSpaceRequired;
                    }
                }
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }
        /// <summary>
        /// Add a group title node if not added.
        /// </summary>
        private void AddGroupTitle(ref TreeNode rootNode, out TreeNode groupTitleNode, OptionSelectionPageRepository.ProdOptionsRow optionRow)
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            groupTitleNode = null;
            try
            {
                // The key joins SolutionID and GroupTitle, so "S1" with "Tools" gives "S1Tools".
                // The same title under a different solution therefore gets a different key, while
                // the node shows the plain title.
                string sGroupTitle = optionRow.SolutionID + optionRow.GroupTitle;
                string sTitle = optionRow.GroupTitle;
                // Finds the key anywhere in the tree and reuses the first match, so each group
                // title is created only once.
                TreeNode[] tempNodes = treeViewOptions.Nodes.Find(sGroupTitle, true);
                groupTitleNode = null;
                if (tempNodes.Length == 0)
                {
                    groupTitleNode = treeViewOptions.Nodes[rootNode.Name].Nodes.Add(sGroupTitle, sTitle);
                    groupTitleNode.Tag = GroupTitle;
                    // Starts unchecked. SynchParentNode checks it later when a checked option is
                    // added beneath it.
                    groupTitleNode.Checked = false;
                }
                else
                {
                    groupTitleNode = tempNodes[0];
                }
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }
        /// <summary>
        /// Add a group sub title node if not already added. 
        /// </summary>
        private void AddGroupSubTitle(ref TreeNode rootNode, out TreeNode groupTitleNode, out TreeNode groupSubTitleNode, OptionSelectionPageRepository.ProdOptionsRow optionRow)
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            groupTitleNode = null;
            groupSubTitleNode = null;
            try
            {
                // The group-title node must exist first because it is the parent of the subtitle
                // node.
                AddGroupTitle(ref rootNode, out groupTitleNode, optionRow);
                // The subtitle key joins solution, title and subtitle, so "S1", "Tools" and
                // "Extras" give "S1ToolsExtras". This keeps identical subtitles under different
                // groups apart.
                string sGroupSubTitle = optionRow.SolutionID + optionRow.GroupTitle + optionRow.GroupSubTitle;
                string sTitle = optionRow.GroupSubTitle;
                TreeNode[] tempNodes = treeViewOptions.Nodes.Find(sGroupSubTitle, true);
                groupSubTitleNode = null;
                if (tempNodes.Length == 0)
                {
                    groupSubTitleNode = treeViewOptions.Nodes[rootNode.Name].Nodes[groupTitleNode.Name].Nodes.Add(sGroupSubTitle, sTitle);
                    groupSubTitleNode.Tag = GroupSubTitle;
                    groupSubTitleNode.Checked = false;
                }
                else
                {
                    groupSubTitleNode = tempNodes[0];
                }
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }
        /// <summary>
        /// Check if license is valid for this option.
        /// </summary>
        private bool LicenseValidForOption(string optionId)
        {
            // Defaults to true. The option is therefore treated as valid when no ProdOptions row
            // matches it, or when an exception occurs before the licence answer is assigned.
            bool bRetVal = true;
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                CVPIProxy vpiProxy = new CVPIProxy();
                // The filter uses the root key, so only the main solution's options are found. Any
                // other node key falls through to the default of true.
                string sSolutionIDOptionID = string.Format("SolutionID = '{0}' AND OptionID = '{1}'", solutionID, optionId);
                DataRow[] optionRow = this.optionSelectionPageRepository.ProdOptions.Select(sSolutionIDOptionID);
                if (optionRow.Length > 0)
                {
                    OptionSelectionPageRepository.ProdOptionsRow row = optionRow[0] as OptionSelectionPageRepository.ProdOptionsRow;
                    // The engine's licence check is consulted only for options marked licensable.
                    if (row.IsLicenseable)
                    {
                        bRetVal = vpiProxy.isOptionValidForLicense(optionId);
                    }
                    else
                    {
                        bRetVal = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
            return bRetVal;
        }
        /// <summary>
        /// Sets the Web Panel to active state.
        /// </summary>
        public override bool OnSetActive()
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);

            try
            {
                // Defaults to true, so the page reloads when there is no PageAttributes row or the
                // reset flag is null.
                bool bResetUserSelection = true;
                if (optionSelectionPageRepository.PageAttributes.Count > 0)
                {
                    // Forwards ButtonsMode to the container unless it is null or CHANGE_NONE.
                    if (!optionSelectionPageRepository.PageAttributes[0].IsButtonsModeNull()
                        && (optionSelectionPageRepository.PageAttributes[0].ButtonsMode != (int)ButtonsMode.CHANGE_NONE))
                    {
                        GetGuiContainer().UpdateButtons(optionSelectionPageRepository.PageAttributes[0].ButtonsMode);
                    }
                    if (!optionSelectionPageRepository.PageAttributes[0].IsResetUserSelectionNull())
                    {
                        // The reset request is one-shot. It is read and then cleared, so the next
                        // activation keeps the user's choices unless it is set again.
                        bResetUserSelection = optionSelectionPageRepository.PageAttributes[0].ResetUserSelection;
                        // Clear the flag.
                        optionSelectionPageRepository.PageAttributes[0].ResetUserSelection = false;
                    }
                }
                // Rebuilds the tree on the first activation or on request. Otherwise the tree
                // keeps the user's earlier check states.
                if (bResetUserSelection || bFirstTimeLoad)
                {
                    LoadPage();
                }
                // These three calls run on every activation, whether or not the tree was rebuilt.
                LoadListBoxSystems();
                // Runs again here so mainSolutionRow matches the current repository even when
                // LoadPage was skipped.
                SetMainSolutionRow();
                // Removes every option and every non-primary solution from the engine each time
                // the page is shown. OnWizardNext then adds the current choices again through
                // StoreUserSelectedOptions.
                ClearSelectedOptions();
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
            return base.OnSetActive();
        }

        /// <summary>
        /// Only logs entry and exit, then defers to the base implementation.
        /// </summary>
        public override int OnWizardBack()
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
            return base.OnWizardBack();
        }
        /// <summary>
        /// Go the Next page.
        /// </summary>
        /// <returns></returns>
        public override int OnWizardNext()
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                // Nodes[0] is the root solution. With an empty tree the indexer throws, the catch
                // logs it, and the page still advances through the base call.
                if (!treeViewOptions.Nodes[0].Checked)
                {
                    GetGuiContainer().ShowMessage(
                     this, 										//our window handle
                     Messages.Err_13_SelectOption,    //message text             
                     "",                                //message title
                     enumMSGFLAGS.MB_OK,                     //message flags
                     enumMSGDEFAULTBTN.MB_BTN1,       //which is the default button?
                     enumMSGICON.MSGICON_INFO,                 //which icon to display?
                     "",                                //help file name (or null if helpid == 0)
                     null);                             //attachment object(s)  
                    // Returning -1 keeps the wizard on this page.
                    return -1;
                }
                // Storing can fail when a required option is missing, and that also keeps the
                // page.
                if (!StoreUserSelectedOptions())
                {
                    return -1;
                }
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "Exiting");
            return base.OnWizardNext();
        }
        /// <summary>
        /// Recursively check all child nodes after check.
        /// </summary>
        private void treeViewOptions_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Reacts only to mouse or keyboard checks. The Checked changes made below raise
            // AfterCheck with an Unknown action, which stops the cascade from recursing through
            // this handler.
            if (e.Action != TreeViewAction.Unknown)
            {
                // Children are updated first, then parents are synced to the node, and finally the
                // total is recomputed from the resulting check states.
                CheckAllChildNodes(e.Node, e.Node.Checked);
                SynchParentNode(e.Node, e.Node.Checked);
                UpdateTotalDiskSpaceRequired();
            }
        }
        /// <summary>
        /// Recursively check all child nodes.
        /// </summary>
        private void CheckAllChildNodes(TreeNode treeNode, bool check)
        {
            // Checking applies to an option only if it is licensed, and to a group node only if
            // some option under it is licensed. Unchecking applies everywhere. The recursion then
            // visits every descendant either way.
            if (check)
            {
                // The root and included-solution nodes also take this branch. Their keys have no
                // ProdOptions row under the root filter, so the licence check returns true for
                // them.
                if ((GroupTitle != treeNode.Tag.ToString()) && (GroupSubTitle != treeNode.Tag.ToString()))
                {
                    if (LicenseValidForOption(treeNode.Name))
                    {
                        treeNode.Checked = check;
                    }
                }
                else if (IsAnyChildOptionValid(treeNode.Nodes[0]))
                {
                    // Nodes[0] assumes the group has a child, because group nodes are created just
                    // before an option is added under them.
                    treeNode.Checked = check;
                }
            }
            else
            {
                treeNode.Checked = check;
            }
            foreach (TreeNode node in treeNode.Nodes)
            {
                CheckAllChildNodes(node, check);
            }
        }
        /// <summary>
        /// Check all parent nodes.
        /// </summary>
        private void SynchParentNode(TreeNode treeNode, bool check)
        {
            // Checking a node checks every ancestor up to and including the root.
            if (check)
            {
                for (TreeNode node = treeNode.Parent; node != null; node = node.Parent)
                {
                    node.Checked = true;
                }
            }
            else
            {
                // Unchecking climbs only while the parent has no checked child. With options A and
                // B under group G and B already unchecked, unchecking A unchecks G and then tests
                // the root's level.
                TreeNode node = treeNode.Parent;
                if (node != null)
                {
                    bool bSyncParent = true;
                    foreach (TreeNode child in node.Nodes)
                    {
                        if (child.Checked)
                        {
                            bSyncParent = false;
                            break;
                        }
                    }
                    if (bSyncParent)
                    {
                        // The root is never unchecked this way. BeforeCheck also blocks the user
                        // from unchecking it.
                        if (node != treeViewOptions.Nodes[0])
                        {
                            node.Checked = check;
                        }
                        SynchParentNode(node, check);
                    }
                }
            }
        }
        private void ClearSelectedOptions()
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                CVPIProxy vpiProxy = new CVPIProxy();
                DataSet ds = null;
                VPIProxy.VPIRep vpiRep = null;

                // Fetches the engine's DataSet by reference and casts it to VPIRep. A failed cast
                // leaves vpiRep null, and the loop then throws into the catch.
                vpiProxy.GetDataRW(ref ds);
                vpiRep = ds as VPIProxy.VPIRep;
                
                // Walks a copy of the rows, since the engine takes each removed row out of its table.
                foreach (VPIProxy.VPIRep.ProdOptionsRow row in vpiRep.ProdOptions.Select())
                {
                    string optionID = row.ID;
                    // The result code is only logged, and a failed removal does not stop the loop.
                    int result = vpiProxy.removeSolOption(optionID);
                    GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, string.Format("removeSolOption returned error code {0} for option {1}", result.ToString(), optionID));
                }
                // Solutions are cleared after their options.
                ClearSelectedSolutions();
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }
        private void ClearSelectedSolutions()
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                CVPIProxy vpiProxy = new CVPIProxy();
                DataSet ds = null;
                VPIProxy.VPIRep vpiRep = null;

                vpiProxy.GetDataRW(ref ds);
                vpiRep = ds as VPIProxy.VPIRep;
                // Loops over a snapshot array, as the option loop does.
                foreach (VPIProxy.VPIRep.ProdSolutionsRow row in vpiRep.ProdSolutions.Select())
                {
                    // This local hides the page's solutionID field within the loop.
                    string solutionID = row.ID;
                    // The first Solutions row names the primary solution, which is kept. All other
                    // solutions are removed.
                    if (solutionID != vpiRep.Solutions[0].Solution)
                    {
                        int result = vpiProxy.removeSolution(solutionID);
                        GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, string.Format("removeSolution returned error code {0} for solution {1}", result.ToString(), solutionID));
                    }
                }
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }
        /// <summary>
        /// Recursively store the user selected options.
        /// </summary>
        private bool StoreUserSelectedOptions()
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            // Both tables are cleared first, so each Next records only the current check states.
            optionSelectionPageRepository.SelectedOptions.Clear();
            optionSelectionPageRepository.SelectedSolutions.Clear();
            // An empty tree or an empty system table returns true, so the wizard advances with
            // nothing stored.
            if (treeViewOptions.Nodes.Count < 1)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, "No product options to store.");
                return true;
            }
            if (optionSelectionPageRepository.System.Rows.Count < 1)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, "No systems to store options for.");
                return true;
            }
            // Fills SelectedOptions and SelectedSolutions from the tree before any validation.
            StoreUserSelectedOption(treeViewOptions.Nodes[0]);
            // The required-option check runs before anything is sent to the engine, so a failure
            // sends nothing.
            if (!RequiredOptionsSelected())
            {
                return false;
            }
            CVPIProxy vpiProxy = new CVPIProxy();
            // SelectedSolutions holds only checked top-level nodes, meaning the root and any
            // checked included solutions.
            foreach (OptionSelectionPageRepository.SelectedSolutionsRow rowS in optionSelectionPageRepository.SelectedSolutions)
            {
                // Solutions are sent in new-install, reinstall and update modes.
                if ((vpiProxy.getInstallMode() == (uint)ValidateInstallMode.MODE_NEWINSTALL) 
                    || (vpiProxy.getInstallMode() == (uint)ValidateInstallMode.MODE_REINSTALL) 
                    || (vpiProxy.getInstallMode() == (uint)ValidateInstallMode.MODE_UPDATE))
                {
                    vpiProxy.addSolution(rowS.SolutionID);
                    GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "added solution " + rowS.SolutionID);
                }
            }
            foreach (OptionSelectionPageRepository.SelectedOptionsRow rowO in optionSelectionPageRepository.SelectedOptions)
            {
                // Options are sent only in new-install and reinstall modes, which matches update
                // mode showing no options.
                if ((vpiProxy.getInstallMode() == (uint)ValidateInstallMode.MODE_NEWINSTALL) 
                    || (vpiProxy.getInstallMode() == (uint)ValidateInstallMode.MODE_REINSTALL))
                {
                    vpiProxy.addSolOption(rowO.OptionID);
                    GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "added option " + rowO.OptionID);
                }
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
            return true;
        }
        private bool RequiredOptionsSelected()
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);

            try
            {
                CVPIProxy vpiProxy = new CVPIProxy();
                DataSet ds = null;
                VPIProxy.VPIRep vpiRep = null;

                vpiProxy.GetDataRW(ref ds);
                vpiRep = ds as VPIProxy.VPIRep;
                // The first Solutions row identifies the primary solution. Its ProdSolutions row
                // decides whether at least one option is required.
                string sSolutionID = vpiRep.Solutions[0].Solution;
                string sPattern = string.Format("ID = '{0}'", sSolutionID);
                DataRow[] rows = vpiRep.ProdSolutions.Select(sPattern);
                bool bOptionSelectionRequired = false;
                // It should have one solution only.
                if (rows.Length > 0)
                {
                    VPIProxy.VPIRep.ProdSolutionsRow row = rows[0] as VPIProxy.VPIRep.ProdSolutionsRow;
                    bOptionSelectionRequired = row.IsOptionSelectionRequired;
                }
                // For example, with the requirement set and zero stored options, the message is
                // shown and false is returned. With one stored option, or with the requirement
                // unset, the result is true. An exception also ends with true.
                if (optionSelectionPageRepository.SelectedOptions.Rows.Count < 1)
                {
                    if (bOptionSelectionRequired)
                    {
                        GetGuiContainer().ShowMessage(
                         this, 										        //our window handle
                         Messages.Err_13_SelectOption,   			        //message text             
                         "",                                        //message title
                         enumMSGFLAGS.MB_OK,                       //message flags
                         enumMSGDEFAULTBTN.MB_BTN1,                 //which is the default button?
                         enumMSGICON.MSGICON_INFO,                  //which icon to display?
                         "",                                        //help file name (or null if helpid == 0)
                         null);                                     //attachment object(s)
                        GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, "At least one or more options required to be selected, Exiting.");
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "Exiting");
            return true;
        }
        /// <summary>
        /// Recursively store the user selected options.
        /// </summary>
        private void StoreUserSelectedOption(TreeNode treeNode)
        {
            // Nodes with a null Tag, a size Tag or the root marker are stored when checked. Group
            // nodes are skipped, but their children are still visited.
            if ((treeNode.Tag == null) || (
                (treeNode.Tag != null) && 
                ((GroupTitle != treeNode.Tag.ToString()) && (GroupSubTitle != treeNode.Tag.ToString())))
                )
            {
                if (treeNode.Checked)
                {
                    // A checked node with a parent is stored as an option. A checked top-level
                    // node, either the root or an included solution, is stored as a solution.
                    if (treeNode.Parent != null)
                    {
                        // Every option is recorded against System[0] and against the root key,
                        // which is the main solution ID.
                        optionSelectionPageRepository.SelectedOptions.AddSelectedOptionsRow(optionSelectionPageRepository.System[0], treeNode.Name, treeViewOptions.Nodes[0].Name);
                    }
                    else
                    {
                        optionSelectionPageRepository.SelectedSolutions.AddSelectedSolutionsRow(optionSelectionPageRepository.System[0], treeNode.Name);
                    }
                }
            }
            if (treeNode.Nodes.Count > 0)
            {
                // Visits the first child and then the next sibling, so the walk covers the root,
                // all its descendants and every later top-level node. Recursion depth grows with
                // sibling count as well as tree depth.
                StoreUserSelectedOption(treeNode.Nodes[0]);
            }
            if (treeNode.NextNode != null)
            {
                StoreUserSelectedOption(treeNode.NextNode);
            }
        }
        private void checkBoxAllSystems_CheckedChanged(object sender, EventArgs e)
        {
            // The system list is usable only while the all-systems box is unchecked. Both controls
            // are hidden by default.
            if (checkBoxAllSystems.Checked)
            {
                this.listBoxSystems.Enabled = false;
            }
            else
            {
                this.listBoxSystems.Enabled = true;
            }
        }
        private void treeViewOptions_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only user selection updates the description, not selection made from code.
            if (e.Action != TreeViewAction.Unknown)
            {
                // Only the main solution's options have description rows. The root, group nodes
                // and included solutions fall back to showing their node text.
                string sSolutionIDOptionID = string.Format("SolutionID = '{0}' AND OptionID = '{1}'", solutionID, e.Node.Name);
                DataRow[] optionRow = this.optionSelectionPageRepository.ProdOptions.Select(sSolutionIDOptionID);
                if (optionRow.Length > 0)
                {
                    OptionSelectionPageRepository.ProdOptionsRow row = optionRow[0] as OptionSelectionPageRepository.ProdOptionsRow;
                    // A null description shows as an empty box.
                    textBoxDescription.Text = row.IsDescriptionNull() ? "" : row.Description;
                }
                else
                {
                    textBoxDescription.Text = e.Node.Text;
                }
            }
        }
        /// <summary>
        /// Recomputes the total from scratch on each user check. For example, a 500 MB main
        /// solution, a checked 120 MB option, an unchecked 80 MB option and a checked 200 MB
        /// included solution give 820 MB.
        /// </summary>
        private void UpdateTotalDiskSpaceRequired()
        {
            GetLogObject().LogFunctionEntry(MethodInfo.GetCurrentMethod().Name);
            try
            {
                // With no nodes, both the total and its label are left unchanged.
                if (treeViewOptions.Nodes.Count < 1)
                {
                    GetLogObject().LogInfo(MethodInfo.GetCurrentMethod().Name, "No install options to compute space. Exiting.");
                    return;
                }
                // The main solution's size is always counted, whatever the check states are.
                nTotalDiskSpace = (mainSolutionRow.IsDiskSpaceRequiredNull()) ? 0 : mainSolutionRow.DiskSpaceRequired;
                UpdateDiskSpaceRequired(treeViewOptions.Nodes[0]);
                totalDiskSpace.Text = Convert.ToString(nTotalDiskSpace) + SuffixMB;
            }
            catch (Exception ex)
            {
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            GetLogObject().LogFunctionExit(MethodInfo.GetCurrentMethod().Name);
        }
        /// <summary>
        /// Recursively add the disk space of the checked options.
        /// </summary>
        private void UpdateDiskSpaceRequired(TreeNode treeNode)
        {
            try
            {
                // Only checked nodes whose Tag is a size are counted. Null tags and all three
                // marker tags are excluded, while included-solution nodes count.
                if (
                    (treeNode.Tag != null)
                    && (ProductSolution != treeNode.Tag.ToString())
                    && (GroupTitle != treeNode.Tag.ToString()) 
                    && (GroupSubTitle != treeNode.Tag.ToString()) 
                    && treeNode.Checked
                    ) 
                {
                    // The Tag is an int size, converted back through its string form.
                    nTotalDiskSpace += Convert.ToInt32(treeNode.Tag.ToString());
                }
                if (treeNode.Nodes.Count > 0)
                {
                    // Walks first child then next sibling, which reaches every node from the root
                    // onward, including later top-level nodes.
                    UpdateDiskSpaceRequired(treeNode.Nodes[0]);
                }
                if (treeNode.NextNode != null)
                {
                    UpdateDiskSpaceRequired(treeNode.NextNode);
                }
            }
            catch (Exception ex)
            {
                // An exception at a node skips that node's children and later siblings within this
                // call. The caller's remaining walk still continues.
                GetLogObject().LogError(MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
        }
        /// <summary>
        /// Check if license is valid for this option.
        /// </summary>
        private void treeViewOptions_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // Only user actions are filtered. Checks set from code always go through.
            if (e.Action != TreeViewAction.Unknown)
            {
                CVPIProxy vpiProxy = new CVPIProxy();
                bool bIsNewInstallMode = (vpiProxy.getInstallMode() == (uint)ValidateInstallMode.MODE_NEWINSTALL);
                
                // The root can be checked but never unchecked by the user.
                if (e.Node == treeViewOptions.Nodes[0])
                {
                    if (e.Node.Checked)
                    {
                        e.Cancel = true;
                    }
                }
                else if (GroupTitle == e.Node.Tag.ToString())
                {
                    // In a new install, a group that has any option with IsSelected set cannot be
                    // toggled either way. The filter matches the group title across all solutions,
                    // and the quotes in the title are doubled.
                    string sGrpTitleSelected = string.Format("GroupTitle = '{0}' AND IsSelected = 'true'", EscapeFilterValue(e.Node.Text));
                    DataRow[] grpTitleDefaultOptions = this.optionSelectionPageRepository.ProdOptions.Select(sGrpTitleSelected);
                    if (bIsNewInstallMode && (grpTitleDefaultOptions.Length > 0))
                    {
                        e.Cancel = true;
                    }
                    // An unchecked group cannot be checked unless at least one option beneath it
                    // is licensed. It can still be unchecked.
                    if (!IsAnyChildOptionValid(e.Node.Nodes[0]) && !e.Node.Checked)
                    {
                        e.Cancel = true;
                    }
                }
                else if (GroupSubTitle == e.Node.Tag.ToString())
                {
                    // A subtitle node's parent is its group-title node, and the filter needs both
                    // titles to find the options under it.
                    TreeNode grpTitle = e.Node.Parent;
                    string sGrpSubTitleSelected = string.Format("GroupTitle = '{0}' AND GroupSubTitle = '{1}' AND IsSelected = 'true'", EscapeFilterValue(grpTitle.Text), EscapeFilterValue(e.Node.Text));
                    DataRow[] grpSubTtlDefaultOptions = this.optionSelectionPageRepository.ProdOptions.Select(sGrpSubTitleSelected);
                    if (bIsNewInstallMode && (grpSubTtlDefaultOptions.Length > 0))
                    {
                        e.Cancel = true;
                    }
                    if (!IsAnyChildOptionValid(e.Node.Nodes[0]) && !e.Node.Checked)
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    // In a new install, an option with IsSelected set is locked. An unlicensed
                    // option cannot be checked but can be unchecked. Included-solution nodes reach
                    // this branch and, unless their key is also an OptionID, they are neither
                    // locked nor blocked.
                    string sNameIsSelected = string.Format("OptionID = '{0}' AND IsSelected = 'true'", e.Node.Name);
                    DataRow[] defaultOptions = this.optionSelectionPageRepository.ProdOptions.Select(sNameIsSelected);
                    if (bIsNewInstallMode && (defaultOptions.Length > 0))
                    {
                        e.Cancel = true;
                    }
                    if (!LicenseValidForOption(e.Node.Name) && !e.Node.Checked)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }
        /// <summary>
        /// Doubles single quotes so a value can be used in a filter expression.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // Doubling quotes turns "A'B" into "A''B", which a DataTable filter reads as a literal
            // quote inside the string. Null is returned unchanged.
            return (value == null) ? value : value.Replace("'", "''");
        }
        /// <summary>
        /// Finds if any of the child roptions is valid.
        /// </summary>
        private bool IsAnyChildOptionValid(TreeNode treeNode)
        {
            // Scans the given node's subtree and then its later siblings, returning true at the
            // first licensed option. For example, with unlicensed X and licensed Y under a group,
            // X fails and the sibling step reaches Y.
            bool bRetVal = false;
            if (treeNode.Nodes.Count > 0)
            {
                bRetVal = IsAnyChildOptionValid(treeNode.Nodes[0]);
                if (bRetVal)
                {
                    return bRetVal;
                }
            }
            // Marker nodes are not tested themselves, though their children are. Nodes with a null
            // Tag are not tested.
            if (
                (treeNode.Tag != null)
                && (ProductSolution != treeNode.Tag.ToString())
                && (GroupTitle != treeNode.Tag.ToString())
                && (GroupSubTitle != treeNode.Tag.ToString())
            )
            {
                bRetVal = LicenseValidForOption(treeNode.Name);
                if (bRetVal)
                {
                    return bRetVal;
                }
            }
            if (treeNode.NextNode != null)
            {
                // When no earlier node passed, the result comes from the remaining siblings, and
                // it is false if there are none.
                bRetVal = IsAnyChildOptionValid(treeNode.NextNode);
            }
            return bRetVal;
        }
    }
}
