namespace Alvovio.Installer.Common
{
    partial class ApplyToOthersDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.BindingSource applyToOtherBindingSource;
        private ApplyToOtherRep applyToOtherRep;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.CheckBox allSystemCheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox installPathCheck;
        private System.Windows.Forms.CheckBox optionLicenseCheck;
        private System.Windows.Forms.Label systemLabel;
        private System.Windows.Forms.DataGridView hostSelectionDataGrid;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isSelectedColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn hostNameDataGridViewTextBoxColumn;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplyToOthersDlg));
            this.applyToOtherBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.applyToOtherRep = new Alvovio.Installer.Common.ApplyToOtherRep();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.allSystemCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.installPathCheck = new System.Windows.Forms.CheckBox();
            this.optionLicenseCheck = new System.Windows.Forms.CheckBox();
            this.systemLabel = new System.Windows.Forms.Label();
            this.hostSelectionDataGrid = new System.Windows.Forms.DataGridView();
            this.isSelectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.hostNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.applyToOtherBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applyToOtherRep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hostSelectionDataGrid)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // applyToOtherBindingSource
            // 
            this.applyToOtherBindingSource.DataMember = "HostInfo";
            this.applyToOtherBindingSource.DataSource = this.applyToOtherRep;
            // 
            // applyToOtherRep
            // 
            this.applyToOtherRep.DataSetName = "ApplyToOtherRep";
            this.applyToOtherRep.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // okBtn
            // 
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(274, 302);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 4;
            this.okBtn.Text = "OK";
            this.okBtn.UseVisualStyleBackColor = true;
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(355, 302);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 5;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            // 
            // allSystemCheckBox
            // 
            this.allSystemCheckBox.AutoSize = true;
            this.allSystemCheckBox.Location = new System.Drawing.Point(210, 76);
            this.allSystemCheckBox.Name = "allSystemCheckBox";
            this.allSystemCheckBox.Size = new System.Drawing.Size(110, 17);
            this.allSystemCheckBox.TabIndex = 2;
            this.allSystemCheckBox.Text = "Select &all systems";
            this.allSystemCheckBox.UseVisualStyleBackColor = true;
            this.allSystemCheckBox.CheckedChanged += new System.EventHandler(this.allSystemCheckBox_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Installation Options";
            // 
            // installPathCheck
            // 
            this.installPathCheck.AutoSize = true;
            this.installPathCheck.Location = new System.Drawing.Point(3, 3);
            this.installPathCheck.Name = "installPathCheck";
            this.installPathCheck.Size = new System.Drawing.Size(101, 17);
            this.installPathCheck.TabIndex = 0;
            this.installPathCheck.Text = "&Install directory";
            this.installPathCheck.UseVisualStyleBackColor = true;
            this.installPathCheck.CheckedChanged += new System.EventHandler(this.installPathCheck_CheckedChanged);
            // 
            // optionLicenseCheck
            // 
            this.optionLicenseCheck.AutoSize = true;
            this.optionLicenseCheck.Location = new System.Drawing.Point(3, 26);
            this.optionLicenseCheck.Name = "optionLicenseCheck";
            this.optionLicenseCheck.Size = new System.Drawing.Size(182, 17);
            this.optionLicenseCheck.TabIndex = 1;
            this.optionLicenseCheck.Text = "&Product options and license keys";
            this.optionLicenseCheck.UseVisualStyleBackColor = true;
            this.optionLicenseCheck.CheckedChanged += new System.EventHandler(this.optionLicenseCheck_CheckedChanged);
            // 
            // systemLabel
            // 
            this.systemLabel.Location = new System.Drawing.Point(9, 9);
            this.systemLabel.Name = "systemLabel";
            this.systemLabel.Size = new System.Drawing.Size(418, 64);
            this.systemLabel.TabIndex = 0;
            this.systemLabel.Text = resources.GetString("systemLabel.Text");
            // 
            // hostSelectionDataGrid
            // 
            this.hostSelectionDataGrid.AllowUserToAddRows = false;
            this.hostSelectionDataGrid.AllowUserToDeleteRows = false;
            this.hostSelectionDataGrid.AllowUserToResizeColumns = false;
            this.hostSelectionDataGrid.AllowUserToResizeRows = false;
            this.hostSelectionDataGrid.AutoGenerateColumns = false;
            this.hostSelectionDataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.hostSelectionDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hostSelectionDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.hostSelectionDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.isSelectedColumn,
            this.hostNameDataGridViewTextBoxColumn});
            this.hostSelectionDataGrid.DataSource = this.applyToOtherBindingSource;
            this.hostSelectionDataGrid.Location = new System.Drawing.Point(210, 99);
            this.hostSelectionDataGrid.MultiSelect = false;
            this.hostSelectionDataGrid.Name = "hostSelectionDataGrid";
            this.hostSelectionDataGrid.RowHeadersVisible = false;
            this.hostSelectionDataGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.hostSelectionDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.hostSelectionDataGrid.Size = new System.Drawing.Size(220, 193);
            this.hostSelectionDataGrid.TabIndex = 3;
            this.hostSelectionDataGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.hostSelectionDataGrid_CellContentClick);
            // 
            // isSelectedColumn
            // 
            this.isSelectedColumn.DataPropertyName = "IsSelected";
            this.isSelectedColumn.HeaderText = "";
            this.isSelectedColumn.MinimumWidth = 20;
            this.isSelectedColumn.Name = "isSelectedColumn";
            this.isSelectedColumn.Width = 20;
            // 
            // hostNameDataGridViewTextBoxColumn
            // 
            this.hostNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.hostNameDataGridViewTextBoxColumn.DataPropertyName = "HostName";
            this.hostNameDataGridViewTextBoxColumn.HeaderText = "Select systems";
            this.hostNameDataGridViewTextBoxColumn.Name = "hostNameDataGridViewTextBoxColumn";
            this.hostNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.installPathCheck);
            this.flowLayoutPanel1.Controls.Add(this.optionLicenseCheck);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 99);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(192, 65);
            this.flowLayoutPanel1.TabIndex = 10;
            // 
            // ApplyToOthersDlg
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(442, 336);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.hostSelectionDataGrid);
            this.Controls.Add(this.systemLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.allSystemCheckBox);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplyToOthersDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Apply Installation Options";
            this.Load += new System.EventHandler(this.ApplyToOthersDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.applyToOtherBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applyToOtherRep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hostSelectionDataGrid)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
