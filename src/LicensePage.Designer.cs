namespace Alvovio.Installer.Common
{
    partial class LicensePage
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
            this.LicenseWebBrowser = new System.Windows.Forms.WebBrowser();
            this.AcceptRadioBtn = new System.Windows.Forms.RadioButton();
            this.DontAcceptRadioBtn = new System.Windows.Forms.RadioButton();
            this.SaveBtn = new System.Windows.Forms.Button();
            this.telemetryCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBoxLiner = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // LicenseWebBrowser
            // 
            this.LicenseWebBrowser.AllowWebBrowserDrop = false;
            this.LicenseWebBrowser.IsWebBrowserContextMenuEnabled = false;
            this.LicenseWebBrowser.Location = new System.Drawing.Point(0, 0);
            this.LicenseWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.LicenseWebBrowser.Name = "LicenseWebBrowser";
            this.LicenseWebBrowser.Size = new System.Drawing.Size(609, 340);
            this.LicenseWebBrowser.TabIndex = 1;
            this.LicenseWebBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // AcceptRadioBtn
            // 
            this.AcceptRadioBtn.AutoSize = true;
            this.AcceptRadioBtn.Location = new System.Drawing.Point(0, 373);
            this.AcceptRadioBtn.Name = "AcceptRadioBtn";
            this.AcceptRadioBtn.Size = new System.Drawing.Size(220, 17);
            this.AcceptRadioBtn.TabIndex = 2;
            this.AcceptRadioBtn.TabStop = true;
            this.AcceptRadioBtn.Text = "I &accept the terms of License Agreement";
            this.AcceptRadioBtn.UseVisualStyleBackColor = true;
            this.AcceptRadioBtn.CheckedChanged += new System.EventHandler(this.AcceptRadioBtn_CheckedChanged);
            // 
            // DontAcceptRadioBtn
            // 
            this.DontAcceptRadioBtn.AutoSize = true;
            this.DontAcceptRadioBtn.Checked = true;
            this.DontAcceptRadioBtn.Location = new System.Drawing.Point(0, 396);
            this.DontAcceptRadioBtn.Name = "DontAcceptRadioBtn";
            this.DontAcceptRadioBtn.Size = new System.Drawing.Size(254, 17);
            this.DontAcceptRadioBtn.TabIndex = 3;
            this.DontAcceptRadioBtn.TabStop = true;
            this.DontAcceptRadioBtn.Text = "I &do not accept the terms of License Agreement";
            this.DontAcceptRadioBtn.UseVisualStyleBackColor = true;
            this.DontAcceptRadioBtn.CheckedChanged += new System.EventHandler(this.DontAcceptRadioBtn_CheckedChanged);
            // 
            // SaveBtn
            // 
            this.SaveBtn.Location = new System.Drawing.Point(534, 346);
            this.SaveBtn.Name = "SaveBtn";
            this.SaveBtn.Size = new System.Drawing.Size(75, 23);
            this.SaveBtn.TabIndex = 4;
            this.SaveBtn.Text = "&Save";
            this.SaveBtn.UseVisualStyleBackColor = true;
            this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            // 
            // telemetryCheckBox
            // 
            this.telemetryCheckBox.Location = new System.Drawing.Point(0, 378);
            this.telemetryCheckBox.Name = "telemetryCheckBox";
            this.telemetryCheckBox.Size = new System.Drawing.Size(609, 38);
            this.telemetryCheckBox.TabIndex = 13;
            this.telemetryCheckBox.Text = "&Participate in the Alvovio Product Improvement Program by submitting system and usage information anonymously.";
            this.telemetryCheckBox.UseVisualStyleBackColor = true;
            this.telemetryCheckBox.Visible = false;
            // 
            // groupBoxLiner
            // 
            this.groupBoxLiner.BackColor = System.Drawing.SystemColors.ControlText;
            this.groupBoxLiner.Location = new System.Drawing.Point(0, 370);
            this.groupBoxLiner.Name = "groupBoxLiner";
            this.groupBoxLiner.Size = new System.Drawing.Size(612, 1);
            this.groupBoxLiner.TabIndex = 14;
            this.groupBoxLiner.TabStop = false;
            this.groupBoxLiner.Visible = false;
            // 
            // LicensePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.groupBoxLiner);
            this.Controls.Add(this.telemetryCheckBox);
            this.Controls.Add(this.SaveBtn);
            this.Controls.Add(this.DontAcceptRadioBtn);
            this.Controls.Add(this.AcceptRadioBtn);
            this.Controls.Add(this.LicenseWebBrowser);
            this.Name = "LicensePage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.WebBrowser LicenseWebBrowser;
        private System.Windows.Forms.RadioButton AcceptRadioBtn;
        private System.Windows.Forms.RadioButton DontAcceptRadioBtn;
        private System.Windows.Forms.Button SaveBtn;
        private System.Windows.Forms.CheckBox telemetryCheckBox;
        private System.Windows.Forms.GroupBox groupBoxLiner;
    }
}
