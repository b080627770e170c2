// Stand-in for the maker's FormContainer wizard host (not to be had): the step and page base
// classes that the host loads.
using System.Data;
using System.Windows.Forms;
using CCCommonInterfaces;

namespace FormContainer
{
    /// <summary>Codes for UpdateButtons: Back, Next, Finish, Cancel; 1 enabled, 2 disabled.</summary>
    public enum DisplayButtons
    {
        BackNextFinishCancel = 1111,
        BackCancel = 1221
    }

    /// <summary>A step that shows a page of its own.</summary>
    public abstract class WizardStep : CStep
    {
        public abstract WizardPage GetPage();
    }

    public class WizardPage : UserControl
    {
        private CStep step;

        public void SetStep(CStep step)
        {
            this.step = step;
        }

        public CStep GetStep()
        {
            return step;
        }

        public virtual bool OnSetActive()
        {
            return true;
        }

        public virtual int OnWizardNext()
        {
            return 0;
        }

        public virtual int OnWizardBack()
        {
            return 0;
        }

        public virtual int OnWizardFinish()
        {
            return 0;
        }

        public virtual void OnWizardCancel()
        {
        }
    }

    /// <summary>A page that is its own step.</summary>
    public class WizardPageStep : WizardPage
    {
        private ICCGUIStepContainer guiContainer;
        private Logger.Log logObject;

        public void SetHost(ICCGUIStepContainer guiContainer, Logger.Log logObject)
        {
            this.guiContainer = guiContainer;
            this.logObject = logObject;
        }

        public virtual int GetDataRW(ref DataSet o_pdsStepDS)
        {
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

        public virtual int OnStepLoad()
        {
            return 0;
        }
    }
}
