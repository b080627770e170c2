using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FormContainer;

namespace Alvovio.Installer.Common
{
    public partial class LicensePage : WizardPage
    {
        private bool isPageLoaded = false;
        VPIProxy.CVPIProxy vpiProxyObj = new VPIProxy.CVPIProxy();
        public LicensePage()
        {
            InitializeComponent();
        }

        public override bool OnSetActive()
        {
            // The page is loaded only once, so coming back to it keeps the user's acceptance and
            // opt-in choices.
            if (!isPageLoaded)
            {
                ReloadPage();
                isPageLoaded = true;
            }

            // The container's buttons are reset on every activation to match the current
            // acceptance state.
            UpdateButtons();

            return base.OnSetActive();
        }

        public override int OnWizardNext()
        {
            // Get a true or false on whether telemetery selection was checked before 
            // proceeding to next page.

            vpiProxyObj.setTelemetrySelection(telemetryCheckBox.Checked);

            // When telemetry is not required, the checkbox stays hidden and unchecked, so false is
            // recorded.
            return base.OnWizardNext();
        }

        private void ReloadPage()
        {
           LicensePageRepository licensePageRepObj = null;
           DataSet stepDataSet = null;

            GetStep().GetDataRW(ref stepDataSet);
            licensePageRepObj = stepDataSet as LicensePageRepository;

            if (licensePageRepObj.LicenseFile.Count > 0)
            {
                LicenseWebBrowser.Navigate(licensePageRepObj.LicenseFile[0].FileLocation);
            }

            // check here to see if we need to display the telemetery controls on this page
            if (vpiProxyObj.getTelemetryRequired())
            {
                // Adjust the control sizes and locations before showing to the user.
                LicenseWebBrowser.Size = new Size(609, 303);
                // The browser shrinks from 340 to 303 pixels high. The radios move up to 314 and
                // 337, leaving room for the liner at 370 and the checkbox at 378.
                AcceptRadioBtn.Location = new Point(0, 314);
                DontAcceptRadioBtn.Location = new Point(0, 337);
                SaveBtn.Location = new Point(534,314);
                groupBoxLiner.Visible = true;
                telemetryCheckBox.Visible = true;
                // since it is being seen for the first time, we need to enable it
                telemetryCheckBox.Checked = true;
            }
        }

        private void UpdateButtons()
        {
            // Next and Finish are offered only after acceptance. "Do not accept" starts checked,
            // so the page opens with only Back and Cancel.
            if (AcceptRadioBtn.Checked)
            {
                GetStep().GetGuiContainer().UpdateButtons((int)DisplayButtons.BackNextFinishCancel);
            }
            else
            {
                GetStep().GetGuiContainer().UpdateButtons((int)DisplayButtons.BackCancel);
            }
        }

        private void AcceptRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void DontAcceptRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void SaveBtn_Click(object sender, EventArgs e)
        {
            LicenseWebBrowser.ShowSaveAsDialog();
        }
    }
}
