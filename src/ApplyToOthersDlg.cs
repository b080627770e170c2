/*
 * A dialog for choosing which installation settings (install directory, product options and
 * license keys) to copy to other hosts, picked in a grid bound to the HostInfo table of the
 * ApplyToOtherRep dataset. The caller sets the system name and the hide flags before showing the
 * form, because the Load handler reads them to set the label and the option checkbox. After the
 * dialog closes, the caller reads the two checkbox getters and the rows' IsSelected values. The
 * host grid and the select-all box stay enabled only while at least one settings checkbox is
 * ticked.
 */
using System;
using System.Windows.Forms;

namespace Alvovio.Installer.Common
{
    public partial class ApplyToOthersDlg : Form
    {       
        string systemName;
        string domainName;
        /// <summary>
        /// Only the Load handler reads these flags, so hideFeatureOption and hideLicenseOption take
        /// effect only if called before the dialog is shown.
        /// </summary>
        bool isOptionRequired = true;
        bool isLicenseRequired = true;
        
        public ApplyToOthersDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the dataset behind the grid: rows added before showing appear as hosts, and
        /// their IsSelected values hold the user's picks afterwards.
        /// </summary>
        public ApplyToOtherRep getRepository()
        {
            return applyToOtherRep;
        }

        public void SetSystem(string systemName, string domainName)
        {
            this.systemName = systemName;
            this.domainName = domainName;
        }

        public void hideLicenseOption()
        {
            isLicenseRequired = false;
        }

        public void hideFeatureOption()
        {
            isOptionRequired = false;
        }

        public void hidePathOption()
        {
            installPathCheck.Visible = false;
        }

        public bool isPathSelected()
        {
            return installPathCheck.Checked;
        }

        public bool isOptionLicenseSelected()
        {
            return optionLicenseCheck.Checked;
        }

        private void allSystemCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Overwrites every row's IsSelected both ways, so unticking the box also clears all
            // rows; a host's own click unticks it without this (see CellContentClick).
            foreach (ApplyToOtherRep.HostInfoRow hostInfo in applyToOtherRep.HostInfo)
            {
                hostInfo.IsSelected = allSystemCheckBox.Checked;
            }
        }

        private void UpdateRightHandArea()
        {
            // Example: with both settings unticked, the select-all box and the grid are disabled;
            // ticking either one enables them again.
            bool enabled = true;
            if (!installPathCheck.Checked && !optionLicenseCheck.Checked)
            {
                enabled = false;
            }
            allSystemCheckBox.Enabled = enabled;
            hostSelectionDataGrid.Enabled = enabled;
        }

        private void hostSelectionDataGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The click counts only in the checkbox column, found by the Name set in the designer.
            if (hostSelectionDataGrid.Columns[e.ColumnIndex].Name.Equals("isSelectedColumn"))
            {
                // The handler is detached so that unticking the select-all box does not clear
                // every row and wipe the user's other picks.
                allSystemCheckBox.CheckedChanged -= allSystemCheckBox_CheckedChanged;
                allSystemCheckBox.Checked = false;
                allSystemCheckBox.CheckedChanged += allSystemCheckBox_CheckedChanged;
            }            
        }

        private void ApplyToOthersDlg_Load(object sender, EventArgs e)
        {
            systemLabel.Text = string.Format(Strings.ApplyParameterLabel, systemName);
            // Hiding both parts hides the combined checkbox, and hiding one part relabels it to
            // the part that remains.
            if (!isOptionRequired && !isLicenseRequired)
            {
                optionLicenseCheck.Visible = false;
            }

            if (isOptionRequired && !isLicenseRequired)
            {
                optionLicenseCheck.Text = Strings.OnlyProductOptions;
            }

            if (!isOptionRequired && isLicenseRequired)
            {
                optionLicenseCheck.Text = Strings.OnlyLicenseOptions;
            }

            // Sets the starting enabled state, since CheckedChanged has not fired yet when the
            // form loads.
            UpdateRightHandArea();
        }

        private void installPathCheck_CheckedChanged(object sender, EventArgs e)
        {
            UpdateRightHandArea();
        }

        private void optionLicenseCheck_CheckedChanged(object sender, EventArgs e)
        {
            UpdateRightHandArea();
        }

    }
}
