/*
 * Builds the host summary page and checks that its resources lay it out correctly: the host list
 * sits right of the browser, the save button and reboot box sit below both, the reboot box is left
 * of save, and the page is 612 by 416.
 */
using System.Windows.Forms;
using Alvovio.Installer.Common;
using Xunit;

namespace Alvovio.Installer.Common.Tests
{
    public class LayoutTests
    {
        [Fact]
        public void SummaryPageIsLaidOutFromItsResources()
        {
            Control page = new HtmlHostSummaryGUIStep().GetPage();
            // A name with no matching child gives null here, so a renamed control fails on the
            // next asserts with a null reference rather than an assertion message.
            Control browser = page.Controls["webBrowserContent"];
            Control hosts = page.Controls["HostListBox"];
            Control save = page.Controls["saveButton"];
            Control reboot = page.Controls["isRebootRequired"];

            Assert.True(browser.Width > 0 && browser.Height > 0);
            Assert.True(hosts.Left >= browser.Right, "host list beside the browser");
            Assert.True(save.Top >= browser.Bottom && save.Top >= hosts.Bottom, "save button below them");
            Assert.True(reboot.Top >= browser.Bottom && reboot.Right <= save.Left, "reboot box below, left of the save button");
            Assert.False(string.IsNullOrEmpty(save.Text));
            Assert.False(string.IsNullOrEmpty(reboot.Text));
            Assert.Equal(page.Size, new System.Drawing.Size(612, 416));
        }
    }
}
