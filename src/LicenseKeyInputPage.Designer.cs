namespace Alvovio.Installer.Common
{
    partial class LicenseKeyInputPage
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.radioEvaluationKey = new System.Windows.Forms.RadioButton();
            this.radioPermanentKey = new System.Windows.Forms.RadioButton();
            this.radioUserLicenseKey = new System.Windows.Forms.RadioButton();
            this.buttonAddLicenseKey = new System.Windows.Forms.Button();
            this.dgvLicenseKeyTable = new System.Windows.Forms.DataGridView();
            this.ProductColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LicenseKeyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textBoxLicenseKeyDetails = new System.Windows.Forms.TextBox();
            this.buttonRemoveLicenseKey = new System.Windows.Forms.Button();
            this.licenseKeyInputPageRepository = new Alvovio.Installer.Common.LicenseKeyInputPageRepository();
            this.textBoxEnterLicenseKey = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label labelLicenseKeyDetails = new System.Windows.Forms.Label();
            System.Windows.Forms.Label labelSelectKey = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLicenseKeyTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licenseKeyInputPageRepository)).BeginInit();
            this.SuspendLayout();
            // 
            // labelLicenseKeyDetails
            // 
            labelLicenseKeyDetails.AutoSize = true;
            labelLicenseKeyDetails.Location = new System.Drawing.Point(310, 72);
            labelLicenseKeyDetails.Name = "labelLicenseKeyDetails";
            labelLicenseKeyDetails.Size = new System.Drawing.Size(100, 13);
            labelLicenseKeyDetails.TabIndex = 3;
            labelLicenseKeyDetails.Text = "License key details:";
            // 
            // labelSelectKey
            // 
            labelSelectKey.AutoSize = true;
            labelSelectKey.Location = new System.Drawing.Point(3, 72);
            labelSelectKey.Name = "labelSelectKey";
            labelSelectKey.Size = new System.Drawing.Size(185, 13);
            labelSelectKey.TabIndex = 5;
            labelSelectKey.Text = "Select a key to view licensed options.";
            // 
            // radioEvaluationKey
            // 
            this.radioEvaluationKey.AutoSize = true;
            this.radioEvaluationKey.Location = new System.Drawing.Point(3, 3);
            this.radioEvaluationKey.Name = "radioEvaluationKey";
            this.radioEvaluationKey.Size = new System.Drawing.Size(210, 17);
            this.radioEvaluationKey.TabIndex = 0;
            this.radioEvaluationKey.TabStop = true;
            this.radioEvaluationKey.Text = "Use embedded 2-month e&valuation key";
            this.radioEvaluationKey.UseVisualStyleBackColor = true;
            this.radioEvaluationKey.CheckedChanged += new System.EventHandler(this.radioEvaluationKey_CheckedChanged);
            // 
            // radioPermanentKey
            // 
            this.radioPermanentKey.AutoSize = true;
            this.radioPermanentKey.Location = new System.Drawing.Point(3, 3);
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
            this.radioUserLicenseKey.Location = new System.Drawing.Point(3, 26);
            this.radioUserLicenseKey.Name = "radioUserLicenseKey";
            this.radioUserLicenseKey.Size = new System.Drawing.Size(117, 17);
            this.radioUserLicenseKey.TabIndex = 2;
            this.radioUserLicenseKey.TabStop = true;
            this.radioUserLicenseKey.Text = "&Enter license key(s)";
            this.radioUserLicenseKey.UseVisualStyleBackColor = true;
            this.radioUserLicenseKey.CheckedChanged += new System.EventHandler(this.radioUserLicenseKey_CheckedChanged);
            // 
            // buttonAddLicenseKey
            // 
            this.buttonAddLicenseKey.Location = new System.Drawing.Point(425, 24);
            this.buttonAddLicenseKey.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.buttonAddLicenseKey.Name = "buttonAddLicenseKey";
            this.buttonAddLicenseKey.Size = new System.Drawing.Size(75, 22);
            this.buttonAddLicenseKey.TabIndex = 4;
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
            this.dgvLicenseKeyTable.BackgroundColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dgvLicenseKeyTable.CausesValidation = false;
            this.dgvLicenseKeyTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLicenseKeyTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ProductColumn,
            this.LicenseKeyColumn});
            this.dgvLicenseKeyTable.GridColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dgvLicenseKeyTable.Location = new System.Drawing.Point(3, 88);
            this.dgvLicenseKeyTable.MultiSelect = false;
            this.dgvLicenseKeyTable.Name = "dgvLicenseKeyTable";
            this.dgvLicenseKeyTable.ReadOnly = true;
            this.dgvLicenseKeyTable.RowHeadersVisible = false;
            this.dgvLicenseKeyTable.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvLicenseKeyTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvLicenseKeyTable.Size = new System.Drawing.Size(304, 175);
            this.dgvLicenseKeyTable.TabIndex = 5;
            this.dgvLicenseKeyTable.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvLicenseKeyTable_RowEnter);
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
            // textBoxLicenseKeyDetails
            // 
            this.textBoxLicenseKeyDetails.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxLicenseKeyDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxLicenseKeyDetails.Location = new System.Drawing.Point(313, 88);
            this.textBoxLicenseKeyDetails.Multiline = true;
            this.textBoxLicenseKeyDetails.Name = "textBoxLicenseKeyDetails";
            this.textBoxLicenseKeyDetails.ReadOnly = true;
            this.textBoxLicenseKeyDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxLicenseKeyDetails.Size = new System.Drawing.Size(187, 175);
            this.textBoxLicenseKeyDetails.TabIndex = 7;
            this.textBoxLicenseKeyDetails.WordWrap = false;
            // 
            // buttonRemoveLicenseKey
            // 
            this.buttonRemoveLicenseKey.Location = new System.Drawing.Point(3, 269);
            this.buttonRemoveLicenseKey.Name = "buttonRemoveLicenseKey";
            this.buttonRemoveLicenseKey.Size = new System.Drawing.Size(75, 22);
            this.buttonRemoveLicenseKey.TabIndex = 6;
            this.buttonRemoveLicenseKey.Text = "&Remove";
            this.buttonRemoveLicenseKey.UseVisualStyleBackColor = true;
            this.buttonRemoveLicenseKey.Click += new System.EventHandler(this.buttonRemoveLicenseKey_Click);
            // 
            // licenseKeyInputPageRepository
            // 
            this.licenseKeyInputPageRepository.DataSetName = "LicenseKeyInputPageRepository";
            this.licenseKeyInputPageRepository.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // textBoxEnterLicenseKey
            // 
            this.textBoxEnterLicenseKey.Location = new System.Drawing.Point(129, 26);
            this.textBoxEnterLicenseKey.Name = "textBoxEnterLicenseKey";
            this.textBoxEnterLicenseKey.Size = new System.Drawing.Size(290, 20);
            this.textBoxEnterLicenseKey.TabIndex = 3;
            // 
            // LicenseKeyInputPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radioEvaluationKey);
            this.Controls.Add(this.textBoxEnterLicenseKey);
            this.Controls.Add(this.textBoxLicenseKeyDetails);
            this.Controls.Add(labelSelectKey);
            this.Controls.Add(labelLicenseKeyDetails);
            this.Controls.Add(this.buttonRemoveLicenseKey);
            this.Controls.Add(this.buttonAddLicenseKey);
            this.Controls.Add(this.dgvLicenseKeyTable);
            this.Controls.Add(this.radioUserLicenseKey);
            this.Controls.Add(this.radioPermanentKey);
            this.Name = "LicenseKeyInputPage";
            this.Size = new System.Drawing.Size(504, 337);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLicenseKeyTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licenseKeyInputPageRepository)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton radioEvaluationKey;
        private System.Windows.Forms.RadioButton radioPermanentKey;
        private System.Windows.Forms.RadioButton radioUserLicenseKey;
        private System.Windows.Forms.Button buttonAddLicenseKey;
        private System.Windows.Forms.DataGridView dgvLicenseKeyTable;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProductColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn LicenseKeyColumn;
        private System.Windows.Forms.TextBox textBoxLicenseKeyDetails;
        private System.Windows.Forms.Button buttonRemoveLicenseKey;
        private System.Windows.Forms.TextBox textBoxEnterLicenseKey;
    }
}
