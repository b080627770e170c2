// Stand-in for the wizard host's CCCommonInterfaces library (the maker's own, not to be had):
// the step base class, the container interface and the message-box flags that the pages use.
// Message values follow the Win32 MessageBox numbering, so they convert to Windows Forms' own.
using System.Data;
using System.Globalization;

namespace CCCommonInterfaces
{
    public enum enumMSGFLAGS
    {
        MB_OK = 0, MF_OK = 0, MFLAG_OK = 0,
        MB_OKCANCEL = 1,
        MB_YESNO = 4, MF_YESNO = 4
    }

    public enum enumMSGDEFAULTBTN
    {
        MB_BUTTON1 = 0, MB_BTN1_DEFAULT = 0, MDB_BUTTON1 = 0, MB_BTN1 = 0
    }

    public enum enumMSGICON
    {
        MB_ICONHAND = 0x10, MICON_CRITICAL_ERR = 0x10,
        MB_ICONQUESTION = 0x20, MI_QUESTION = 0x20,
        MB_ICONWARNING = 0x30, MB_WARNING = 0x30, MI_WARNING = 0x30,
        MB_ICONINFORMATION = 0x40, MI_INFORMATION = 0x40, MSGICON_INFO = 0x40
    }

    public enum enumMSGResults
    {
        IDCANCEL = 2,
        IDYES = 6, MR_YES = 6
    }

    public enum ButtonsMode
    {
        CHANGE_NONE = 0
    }

    public enum PID_ERROR
    {
        NO_ERROR = 0
    }

    public static class CDKConstants
    {
        public enum WizardPageBehavior
        {
            STAY_IN_THE_PAGE = -1
        }
    }

    /// <summary>
    /// The wizard window as a step sees it.
    /// </summary>
    public interface ICCGUIStepContainer
    {
        void UpdateStatus(string status);
        void UpdateProgressStatus(string status);
        /// <summary>Four digits: Back, Next, Finish, Cancel; 1 enables a button, 2 disables it.</summary>
        void UpdateButtons(int buttons);
        enumMSGResults ShowMessage(object owner, string text, string caption, enumMSGFLAGS flags, enumMSGDEFAULTBTN defaultButton, enumMSGICON icon);
        enumMSGResults ShowMessage(object owner, string text, string caption, enumMSGFLAGS flags, enumMSGDEFAULTBTN defaultButton, enumMSGICON icon, string helpFile, object attachment);
    }

    /// <summary>
    /// A step of the wizard. The host hands it its container and log object before it is used.
    /// </summary>
    public abstract class CStep
    {
        protected DataSet m_dsStepRep;
        private ICCGUIStepContainer guiContainer;
        private Logger.Log logObject;

        public void SetHost(ICCGUIStepContainer guiContainer, Logger.Log logObject)
        {
            this.guiContainer = guiContainer;
            this.logObject = logObject;
        }

        public virtual int GetDataRW(ref DataSet dataRepository)
        {
            dataRepository = m_dsStepRep;
            return 0;
        }

        public ICCGUIStepContainer GetGuiContainer()
        {
            return guiContainer;
        }

        public Logger.Log GetLogObject()
        {
            return logObject;
        }

        /// <summary>The language of the host's user interface.</summary>
        public int GetLCID()
        {
            return CultureInfo.CurrentUICulture.LCID;
        }
    }
}
