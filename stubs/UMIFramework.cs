// Stand-in for the maker's Alvovio.CCF.UMIFramework library (not to be had): the message box that
// CommonUtils and the dialogs show. It shows a real Windows Forms message box; a test may set
// Answer to answer in place of a person, and reads back the last text shown.
using System.Windows.Forms;
using CCCommonInterfaces;

namespace Alvovio.CCF.UMIFramework
{
    public class UMIMessageBox
    {
        public UMIMessageBox(int productId)
        {
        }

        /// <summary>When set, ShowMessage returns it without showing a box.</summary>
        public enumMSGResults? Answer { get; set; }

        public string LastMessage { get; private set; }

        public enumMSGResults ShowMessage(object owner, string messageId, string text, string caption, enumMSGFLAGS flags, enumMSGDEFAULTBTN defaultButton, enumMSGICON icon)
        {
            return ShowMessage(owner, text, caption, flags, defaultButton, icon);
        }

        public enumMSGResults ShowMessage(object owner, string text, string caption, enumMSGFLAGS flags, enumMSGDEFAULTBTN defaultButton, enumMSGICON icon)
        {
            LastMessage = text;
            if (Answer.HasValue)
            {
                return Answer.Value;
            }
            return (enumMSGResults)MessageBox.Show(owner as IWin32Window, text, caption,
                (MessageBoxButtons)flags, (MessageBoxIcon)icon, (MessageBoxDefaultButton)defaultButton);
        }
    }
}
