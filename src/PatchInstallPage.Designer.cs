namespace Alvovio.Installer.Common
{
    partial class PatchInstallPage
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

        private void InitializeComponent()
        {
            this.preInstallPatchWebBrowser = new System.Windows.Forms.WebBrowser();
            this.PatchInstallHeadinglbl = new System.Windows.Forms.Label();
            this.savePatchButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // preInstallPatchWebBrowser
            // 
            this.preInstallPatchWebBrowser.Location = new System.Drawing.Point(3, 32);
            this.preInstallPatchWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.preInstallPatchWebBrowser.Name = "preInstallPatchWebBrowser";
            this.preInstallPatchWebBrowser.Size = new System.Drawing.Size(606, 352);
            this.preInstallPatchWebBrowser.TabIndex = 1;
            // 
            // PatchInstallHeadinglbl
            // 
            this.PatchInstallHeadinglbl.AutoSize = true;
            this.PatchInstallHeadinglbl.Location = new System.Drawing.Point(3, 5);
            this.PatchInstallHeadinglbl.Name = "PatchInstallHeadinglbl";
            this.PatchInstallHeadinglbl.Size = new System.Drawing.Size(0, 13);
            this.PatchInstallHeadinglbl.TabIndex = 4;
            // 
            // savePatchButton
            // 
            this.savePatchButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.savePatchButton.Location = new System.Drawing.Point(534, 391);
            this.savePatchButton.Name = "savePatchButton";
            this.savePatchButton.Size = new System.Drawing.Size(75, 23);
            this.savePatchButton.TabIndex = 5;
            this.savePatchButton.Text = "&Save Report";
            this.savePatchButton.UseVisualStyleBackColor = true;
            this.savePatchButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // PatchInstallPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.savePatchButton);
            this.Controls.Add(this.PatchInstallHeadinglbl);
            this.Controls.Add(this.preInstallPatchWebBrowser);
            this.Name = "PatchInstallPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.WebBrowser preInstallPatchWebBrowser;
        private System.Windows.Forms.Label PatchInstallHeadinglbl;
        private System.Windows.Forms.Button savePatchButton;
    }
}
