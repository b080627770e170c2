namespace Alvovio.Installer.Common
{
    partial class LicenseDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.textBoxEnterLicenseKey = new System.Windows.Forms.TextBox();
            this.textBoxLicenseKeyDetails = new System.Windows.Forms.TextBox();
            this.buttonRemoveLicenseKey = new System.Windows.Forms.Button();
            this.buttonAddLicenseKey = new System.Windows.Forms.Button();
            this.dgvLicenseKeyTable = new System.Windows.Forms.DataGridView();
            this.ProductColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LicenseKeyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            System.Windows.Forms.Label labelSelectKey = new System.Windows.Forms.Label();
            System.Windows.Forms.Label labelLicenseKeyDetails = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLicenseKeyTable)).BeginInit();
            this.SuspendLayout();
            // 
            // labelSelectKey
            // 
            labelSelectKey.AutoSize = true;
            labelSelectKey.Location = new System.Drawing.Point(12, 46);
            labelSelectKey.Name = "labelSelectKey";
            labelSelectKey.Size = new System.Drawing.Size(186, 13);
            labelSelectKey.TabIndex = 2;
            labelSelectKey.Text = "Select a key to view licensed options.";
            // 
            // labelLicenseKeyDetails
            // 
            labelLicenseKeyDetails.AutoSize = true;
            labelLicenseKeyDetails.Location = new System.Drawing.Point(319, 46);
            labelLicenseKeyDetails.Name = "labelLicenseKeyDetails";
            labelLicenseKeyDetails.Size = new System.Drawing.Size(100, 13);
            labelLicenseKeyDetails.TabIndex = 3;
            labelLicenseKeyDetails.Text = "License key details:";
            // 
            // textBoxEnterLicenseKey
            // 
            this.textBoxEnterLicenseKey.Location = new System.Drawing.Point(12, 12);
            this.textBoxEnterLicenseKey.Name = "textBoxEnterLicenseKey";
            this.textBoxEnterLicenseKey.Size = new System.Drawing.Size(436, 21);
            this.textBoxEnterLicenseKey.TabIndex = 0;
            // 
            // textBoxLicenseKeyDetails
            // 
            this.textBoxLicenseKeyDetails.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxLicenseKeyDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxLicenseKeyDetails.Location = new System.Drawing.Point(322, 62);
            this.textBoxLicenseKeyDetails.Multiline = true;
            this.textBoxLicenseKeyDetails.Name = "textBoxLicenseKeyDetails";
            this.textBoxLicenseKeyDetails.ReadOnly = true;
            this.textBoxLicenseKeyDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxLicenseKeyDetails.Size = new System.Drawing.Size(207, 175);
            this.textBoxLicenseKeyDetails.TabIndex = 5;
            this.textBoxLicenseKeyDetails.WordWrap = false;
            // 
            // buttonRemoveLicenseKey
            // 
            this.buttonRemoveLicenseKey.Location = new System.Drawing.Point(12, 243);
            this.buttonRemoveLicenseKey.Name = "buttonRemoveLicenseKey";
            this.buttonRemoveLicenseKey.Size = new System.Drawing.Size(75, 22);
            this.buttonRemoveLicenseKey.TabIndex = 6;
            this.buttonRemoveLicenseKey.Text = "&Remove";
            this.buttonRemoveLicenseKey.UseVisualStyleBackColor = true;
            this.buttonRemoveLicenseKey.Click += new System.EventHandler(this.buttonRemoveLicenseKey_Click);
            // 
            // buttonAddLicenseKey
            // 
            this.buttonAddLicenseKey.Location = new System.Drawing.Point(454, 12);
            this.buttonAddLicenseKey.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.buttonAddLicenseKey.Name = "buttonAddLicenseKey";
            this.buttonAddLicenseKey.Size = new System.Drawing.Size(75, 22);
            this.buttonAddLicenseKey.TabIndex = 1;
            this.buttonAddLicenseKey.Text = "&Add";
            this.buttonAddLicenseKey.UseVisualStyleBackColor = true;
            this.buttonAddLicenseKey.Click += new System.EventHandler(this.buttonAddLicenseKey_Click);
            // 
            // dgvLicenseKeyTable
            // 
            this.dgvLicenseKeyTable.AllowUserToAddRows = false;
            this.dgvLicenseKeyTable.AllowUserToDeleteRows = false;
            this.dgvLicenseKeyTable.AllowUserToResizeRows = false;
            this.dgvLicenseKeyTable.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvLicenseKeyTable.BackgroundColor = System.Drawing.Color.White;
            this.dgvLicenseKeyTable.CausesValidation = false;
            this.dgvLicenseKeyTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLicenseKeyTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ProductColumn,
            this.LicenseKeyColumn});
            this.dgvLicenseKeyTable.GridColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dgvLicenseKeyTable.Location = new System.Drawing.Point(12, 62);
            this.dgvLicenseKeyTable.MultiSelect = false;
            this.dgvLicenseKeyTable.Name = "dgvLicenseKeyTable";
            this.dgvLicenseKeyTable.ReadOnly = true;
            this.dgvLicenseKeyTable.RowHeadersVisible = false;
            this.dgvLicenseKeyTable.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvLicenseKeyTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvLicenseKeyTable.Size = new System.Drawing.Size(304, 175);
            this.dgvLicenseKeyTable.TabIndex = 4;
            this.dgvLicenseKeyTable.SelectionChanged += new System.EventHandler(this.dgvLicenseKeyTable_SelectionChanged);
            // 
            // ProductColumn
            // 
            this.ProductColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ProductColumn.FillWeight = 81.21828F;
            this.ProductColumn.HeaderText = "Product";
            this.ProductColumn.Name = "ProductColumn";
            this.ProductColumn.ReadOnly = true;
            // 
            // LicenseKeyColumn
            // 
            this.LicenseKeyColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.LicenseKeyColumn.FillWeight = 118.7817F;
            this.LicenseKeyColumn.HeaderText = "License Key";
            this.LicenseKeyColumn.Name = "LicenseKeyColumn";
            this.LicenseKeyColumn.ReadOnly = true;
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(373, 271);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 7;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Visible = false;
            // 
            // okBtn
            // 
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(454, 271);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 8;
            this.okBtn.Text = "&Close";
            this.okBtn.UseVisualStyleBackColor = true;
            // 
            // LicenseDialog
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(541, 305);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.textBoxEnterLicenseKey);
            this.Controls.Add(this.textBoxLicenseKeyDetails);
            this.Controls.Add(labelSelectKey);
            this.Controls.Add(labelLicenseKeyDetails);
            this.Controls.Add(this.buttonRemoveLicenseKey);
            this.Controls.Add(this.buttonAddLicenseKey);
            this.Controls.Add(this.dgvLicenseKeyTable);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "License";
            this.Load += new System.EventHandler(this.LicenseDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLicenseKeyTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxEnterLicenseKey;
        private System.Windows.Forms.TextBox textBoxLicenseKeyDetails;
        private System.Windows.Forms.Button buttonRemoveLicenseKey;
        private System.Windows.Forms.Button buttonAddLicenseKey;
        private System.Windows.Forms.DataGridView dgvLicenseKeyTable;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProductColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn LicenseKeyColumn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button okBtn;
    }
}
