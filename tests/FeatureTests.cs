/*
 * Exercises the option-selection page and the apply-to-others dialog through their real controls.
 * Each tree test starts the engine with Engine.Start and builds a page with NewPage, which loads
 * the page's repository from product.xml. It then shows the page in a Host and drives the tree by
 * raising the TreeView's protected event methods through reflection, as a mouse click would. Node
 * finds a tree node by its key, Ids reads one column of a data table, and Repository fetches the
 * page's data set. With these, assertions compare the page's own selection with what the engine's
 * ProdSolutions and ProdOptions hold after Next.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FormContainer;
using VPIProxy;
using Xunit;

namespace Alvovio.Installer.Common.Tests
{
    public class FeatureTests
    {
        [Fact]
        public void TheTreeComesFromTheProductAndNextRegistersTheSelection()
        {
            // The returned state is the engine's, so after Next its ProdSolutions and ProdOptions
            // show what the page registered.
            VPIRep engine = Engine.Start();
            OptionSelectionPage page = NewPage();
            // The leading empty step makes the first Next move onto the page, and the trailing one
            // gives the page's own Next a step to move to.
            using (Host host = new Host(new WizardPageStep(), page, new WizardPageStep()))
            {
                host.Click("nextButton");
                TreeView tree = host.Find<TreeView>("treeViewOptions");
                Assert.Equal(new[] { "Alvovio Velocity", "Velocity Agent" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Core services", "Documentation", "Advanced" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Monitoring agent", Node(tree, "MON").Text);
                Assert.Equal("Agents", Node(tree, "MON").Parent.Text);
                // The total for the options ticked as loaded from product.xml; the cascade test
                // shows it rising to 920 MB once MON is ticked.
                Assert.Equal("860 MB", host.Find<Label>("totalDiskSpace").Text);
                // Only AfterSelect is raised, so the description box follows the selected node
                // without any check state changing.
                Select(tree, Node(tree, "DOCS"));
                Assert.Equal("Guides and reference pages.", host.Find<TextBox>("textBoxDescription").Text);

                host.Click("nextButton");
                // The page's own record of the choice is read back first, then compared with what
                // the engine's tables received.
                OptionSelectionPageRepository selection = Repository(page);
                Assert.Equal(new[] { "VEL", "VELAGENT" }, Ids(selection.SelectedSolutions, "SolutionID"));
                Assert.Equal(new[] { "CORE", "DOCS" }, Ids(selection.SelectedOptions, "OptionID"));
                // Next also wrote the same IDs into the engine's tables, one row per solution and
                // per option.
                Assert.Equal(new[] { "VEL", "VELAGENT" }, Ids(engine.ProdSolutions));
                Assert.Equal(new[] { "CORE", "DOCS" }, Ids(engine.ProdOptions));

                // Coming back removes what was registered, so Next registers the new choice once.
                host.Click("backButton");
                // DOCS starts ticked, as the first Next showed, so this click unticks it and the
                // second Next should register only CORE.
                Click(tree, Node(tree, "DOCS"));
                host.Click("nextButton");
                Assert.Equal(new[] { "VEL", "VELAGENT" }, Ids(engine.ProdSolutions));
                Assert.Equal(new[] { "CORE" }, Ids(engine.ProdOptions));
            }
        }

        [Fact]
        public void ApplyToOthersOffersTheHostsOnceAnOptionIsTicked()
        {
            // No engine or Host is used here: the dialog is shown on its own and Host.Pump lets it
            // finish loading.
            using (ApplyToOthersDlg dialog = new ApplyToOthersDlg())
            {
                // hosta is the system named in the label, while hostb and hostc, added to
                // HostInfo, become the grid rows, so the grid holds 2 rows, not 3.
                dialog.SetSystem("hosta", "corp");
                dialog.getRepository().HostInfo.AddHostInfoRow(false, "hostb");
                dialog.getRepository().HostInfo.AddHostInfoRow(false, "hostc");
                dialog.Show();
                Host.Pump();
                Assert.Contains("hosta", dialog.Controls["systemLabel"].Text);
                DataGridView grid = (DataGridView)dialog.Controls["hostSelectionDataGrid"];
                CheckBox all = (CheckBox)dialog.Controls["allSystemCheckBox"];
                Assert.Equal(2, grid.Rows.Count);
                // The grid and the select-all box stay disabled until an option is ticked.
                Assert.False(grid.Enabled || all.Enabled);

                ((CheckBox)dialog.Controls.Find("optionLicenseCheck", true)[0]).Checked = true;
                Assert.True(grid.Enabled && all.Enabled);
                // Select-all sets IsSelected on every HostInfo row, giving { true, true }.
                all.Checked = true;
                Assert.Equal(new object[] { true, true }, dialog.getRepository().HostInfo.Select().Select(row => row["IsSelected"]));
                // Unticking one host's box unticks select-all and leaves the other hosts selected.
                dialog.getRepository().HostInfo[0].IsSelected = false;
                // Changing the row's data alone raises no grid event, so CellContentClick for cell
                // (0, 0) is raised through reflection as a click on that box would raise it.
                typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
                Assert.False(all.Checked);

                // Only the license option was ticked, so the path option reads as not selected.
                Assert.True(dialog.isOptionLicenseSelected());
                Assert.False(dialog.isPathSelected());
                // The filter keeps rows whose IsSelected is true: hostb was unticked, which leaves
                // hostc.
                Assert.Equal(new[] { "hostc" }, Ids(dialog.getRepository().HostInfo, "HostName", "IsSelected = true"));
            }
        }

        [Fact]
        public void TheOptionBoxNamesWhatIsNotHidden()
        {
            // Hiding one kind of option leaves the box naming the other kind, and hiding both
            // hides the box, which OptionBox reports as null.
            Assert.Equal(Strings.OnlyProductOptions, OptionBox(dialog => dialog.hideLicenseOption()));
            Assert.Equal(Strings.OnlyLicenseOptions, OptionBox(dialog => dialog.hideFeatureOption()));
            Assert.Null(OptionBox(dialog => { dialog.hideLicenseOption(); dialog.hideFeatureOption(); }));
        }

        /// <summary>The option box's text as the dialog shows it, or null when it is hidden.</summary>
        static string OptionBox(Action<ApplyToOthersDlg> hide)
        {
            using (ApplyToOthersDlg dialog = new ApplyToOthersDlg())
            {
                // The hiding calls run before Show and the pump, so Visible and Text are read
                // after the dialog has loaded with them applied.
                hide(dialog);
                dialog.Show();
                Host.Pump();
                Control box = dialog.Controls.Find("optionLicenseCheck", true)[0];
                return box.Visible ? box.Text : null;
            }
        }

        [Fact]
        public void CheckingCascadesToChildrenAndParentsAndTheTotalFollows()
        {
            Engine.Start();
            using (Host host = new Host(NewPage(), new WizardPageStep()))
            {
                TreeView tree = host.Find<TreeView>("treeViewOptions");
                // Ticking MON below ticks both of these, so VELAdvancedAgents sits under
                // VELAdvanced, with MON and ALERT under VELAdvancedAgents.
                TreeNode advanced = Node(tree, "VELAdvanced"), agents = Node(tree, "VELAdvancedAgents");
                // Ticking MON ticks its parents but not its sibling ALERT, and adds 60 MB to the
                // total: 920 minus 860.
                Click(tree, Node(tree, "MON"));
                Assert.True(agents.Checked && advanced.Checked);
                Assert.False(Node(tree, "ALERT").Checked);
                Assert.Equal("920 MB", host.Find<Label>("totalDiskSpace").Text);

                // Unticking the group unticks both of its children and its parent VELAdvanced, and
                // ticking it again ticks all three.
                Click(tree, agents);
                Assert.False(Node(tree, "MON").Checked || Node(tree, "ALERT").Checked);
                Assert.False(advanced.Checked);
                Click(tree, agents);
                Assert.True(Node(tree, "MON").Checked && Node(tree, "ALERT").Checked && advanced.Checked);
                // With MON and ALERT ticked, unticking DOCS leaves 910 MB, so 860 + 60 + ALERT -
                // DOCS = 910 and ALERT is 10 MB smaller than DOCS.
                Click(tree, Node(tree, "DOCS"));
                Assert.Equal("910 MB", host.Find<Label>("totalDiskSpace").Text);
            }
        }

        [Fact]
        public void OptionsTheLicenceDoesNotCoverAreRefusedAndPreselectedOnesLocked()
        {
            Engine.Start();
            using (Host host = new Host(NewPage(), new WizardPageStep()))
            {
                TreeView tree = host.Find<TreeView>("treeViewOptions");
                // BeforeCheck is cancelled for REPL, so Click never flips it.
                Click(tree, Node(tree, "REPL"));
                Assert.False(Node(tree, "REPL").Checked);
                // The group is checked for its other options, never for the refused one.
                Click(tree, Node(tree, "VELAdvanced"));
                Assert.True(Node(tree, "MON").Checked);
                Assert.False(Node(tree, "REPL").Checked);

                // Clicking CORE and then the top node leaves both ticked: an option selected
                // beforehand can't be unticked.
                Click(tree, Node(tree, "CORE"));
                Click(tree, tree.Nodes[0]);
                Assert.True(Node(tree, "CORE").Checked && tree.Nodes[0].Checked);
            }
            // In mode 2 the same click leaves CORE unticked.
            Engine.Start(mode: 2);
            using (Host host = new Host(NewPage(), new WizardPageStep()))
            {
                TreeView tree = host.Find<TreeView>("treeViewOptions");
                Click(tree, Node(tree, "CORE"));
                Assert.False(Node(tree, "CORE").Checked);
            }
        }

        [Fact]
        public void NextStaysWithErr13WhenThePrimarySolutionNeedsAnOption()
        {
            Engine.Start(mode: 2);
            using (Host host = new Host(NewPage(), new WizardPageStep()))
            {
                TreeView tree = host.Find<TreeView>("treeViewOptions");
                // After this click CORE is unticked, so the primary solution is left with no
                // option.
                Click(tree, Node(tree, "CORE"));
                // Next shows Err_13 through the wizard's prompt and the wizard stays on the page.
                host.Click("nextButton");
                Assert.Equal(Messages.Err_13_SelectOption, host.LastMessage);
                Assert.IsType<OptionSelectionPage>(host.Form.CurrentPage);
            }
        }

        [Fact]
        public void TheInstallModeDecidesWhatIsListedAndRegistered()
        {
            VPIRep engine = Engine.Start(mode: 3);
            // No options are listed in an upgrade, so the product must not require one.
            engine.ProdSolutions[0].IsOptionSelectionRequired = false;
            using (Host host = new Host(NewPage(), new WizardPageStep()))
            {
                TreeView tree = host.Find<TreeView>("treeViewOptions");
                // In this mode nothing is listed under the first solution and the disk total is
                // hidden.
                Assert.Empty(tree.Nodes[0].Nodes);
                Assert.False(host.Find<Label>("totalDiskSpace").Visible);
                // Both solutions are registered with no options.
                host.Click("nextButton");
                Assert.Equal(new[] { "VEL", "VELAGENT" }, Ids(engine.ProdSolutions));
                Assert.Empty(Ids(engine.ProdOptions));
            }
            engine = Engine.Start(mode: 4);
            using (Host host = new Host(NewPage(), new WizardPageStep()))
            {
                // A reinstall lists no included solution, and registers the options again.
                Assert.Single(host.Find<TreeView>("treeViewOptions").Nodes);
                host.Click("nextButton");
                // Only VEL is registered, and CORE is registered again.
                Assert.Equal(new[] { "VEL" }, Ids(engine.ProdSolutions));
                Assert.Equal(new[] { "CORE" }, Ids(engine.ProdOptions));
            }
            // With the options as loaded in mode 2 and no click, Next registers only VEL and no
            // option.
            engine = Engine.Start(mode: 2);
            using (Host host = new Host(NewPage(), new WizardPageStep()))
            {
                host.Click("nextButton");
                Assert.Equal(new[] { "VEL" }, Ids(engine.ProdSolutions));
                Assert.Empty(Ids(engine.ProdOptions));
            }
        }

        /// <summary>
        /// Each call gives a new page. IgnoreSchema skips any schema inside product.xml and reads
        /// its data into the repository's own typed tables, dropping what doesn't fit them.
        /// </summary>
        static OptionSelectionPage NewPage()
        {
            OptionSelectionPage page = new OptionSelectionPage();
            Repository(page).ReadXml(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "product.xml"), XmlReadMode.IgnoreSchema);
            return page;
        }

        /// <summary>
        /// GetDataRW hands back the page's data set through the ref argument, and the cast expects
        /// the typed repository class.
        /// </summary>
        static OptionSelectionPageRepository Repository(OptionSelectionPage page)
        {
            DataSet repository = null;
            page.GetDataRW(ref repository);
            return (OptionSelectionPageRepository)repository;
        }

        /// <summary>
        /// A null filter returns every row. Each value in the column is cast to string, so a DBNull
        /// or a non-string value throws.
        /// </summary>
        static string[] Ids(DataTable table, string column = "ID", string filter = null)
        {
            return table.Select(filter).Select(row => (string)row[column]).ToArray();
        }

        /// <summary>
        /// Searches all levels for nodes whose Name equals key and takes the first, so a key with
        /// no node throws IndexOutOfRangeException.
        /// </summary>
        static TreeNode Node(TreeView tree, string key)
        {
            return tree.Nodes.Find(key, true)[0];
        }

        /// <summary>What a click on a node's check box raises: BeforeCheck, the change, AfterCheck.</summary>
        static void Click(TreeView tree, TreeNode node)
        {
            // ByMouse marks both events as a user's action. If a handler sets Cancel in
            // BeforeCheck, the node keeps its state and AfterCheck is not raised, which is how
            // refused options stay unticked.
            TreeViewCancelEventArgs before = new TreeViewCancelEventArgs(node, false, TreeViewAction.ByMouse);
            Raise(tree, "OnBeforeCheck", before);
            if (!before.Cancel)
            {
                node.Checked = !node.Checked;
                Raise(tree, "OnAfterCheck", new TreeViewEventArgs(node, TreeViewAction.ByMouse));
            }
        }

        /// <summary>
        /// Raises only AfterSelect, so the tree's SelectedNode itself is not changed.
        /// </summary>
        static void Select(TreeView tree, TreeNode node)
        {
            Raise(tree, "OnAfterSelect", new TreeViewEventArgs(node, TreeViewAction.ByMouse));
        }

        static void Raise(TreeView tree, string method, EventArgs args)
        {
            // The On... methods are protected, so they are found with NonPublic instance binding
            // and invoked on the tree, which runs the page's handlers. A misspelt name gives a
            // null method and a NullReferenceException.
            typeof(TreeView).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { args });
        }
    }
}
