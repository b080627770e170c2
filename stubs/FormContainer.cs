// Stand-in for the maker's FormContainer wizard host (not to be had): the step and page base
// classes that the host loads, and a plain wizard window that shows them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Alvovio.CCF.UMIFramework;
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

    /// <summary>
    /// The wizard window: shows one page at a time with Back, Next, Finish and Cancel and a status
    /// line. A step's onEnter runs when Next (or the start) arrives at its page, its onLeave when
    /// Next leaves it. Messages go through Prompt, whose Answer a test may set.
    /// </summary>
    public class ContainerForm : Form, ICCGUIStepContainer
    {
        private class Entry
        {
            public WizardPage Page;
            public WizardPageStep PageStep;
            public Action OnEnter;
            public Action OnLeave;
            public bool Loaded;
        }

        private readonly List<Entry> entries = new List<Entry>();
        private readonly Logger.Log logObject;
        private readonly Panel pagePanel = new Panel();
        private readonly Label statusLabel = new Label();
        private readonly Button backButton = new Button();
        private readonly Button nextButton = new Button();
        private readonly Button finishButton = new Button();
        private readonly Button cancelButton = new Button();
        private int current = -1;

        public ContainerForm(Logger.Log logObject)
        {
            this.logObject = logObject;
            Prompt = new UMIMessageBox(0);
            Text = "Installer";
            ClientSize = new Size(744, 540);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            // Room beyond the pages' 612 x 416, which Mono's wider fonts scale up.
            pagePanel.SetBounds(12, 12, 720, 460);
            statusLabel.SetBounds(12, 480, 720, 18);
            statusLabel.Name = "statusLabel";
            Controls.Add(pagePanel);
            Controls.Add(statusLabel);
            AddButton(backButton, "backButton", "< &Back", 414, delegate { Back(); });
            AddButton(nextButton, "nextButton", "&Next >", 494, delegate { Next(); });
            AddButton(finishButton, "finishButton", "&Finish", 574, delegate { Finish(); });
            AddButton(cancelButton, "cancelButton", "Cancel", 657, delegate { CurrentPage.OnWizardCancel(); Close(); });
        }

        /// <summary>Raised when Finish is accepted, before the window closes.</summary>
        public event EventHandler WizardFinished;

        public UMIMessageBox Prompt { get; private set; }

        public WizardPage CurrentPage
        {
            get { return entries[current].Page; }
        }

        public string StatusText
        {
            get { return statusLabel.Text; }
        }

        public void AddStep(WizardStep step, Action onEnter = null, Action onLeave = null)
        {
            step.SetHost(this, logObject);
            WizardPage page = step.GetPage();
            page.SetStep(step);
            AddPage(page, null, onEnter, onLeave);
        }

        public void AddStep(WizardPageStep step, Action onEnter = null, Action onLeave = null)
        {
            step.SetHost(this, logObject);
            AddPage(step, step, onEnter, onLeave);
        }

        public void UpdateStatus(string status)
        {
            statusLabel.Text = status;
        }

        public void UpdateProgressStatus(string status)
        {
            statusLabel.Text = status;
            statusLabel.Refresh();
        }

        public void UpdateButtons(int buttons)
        {
            backButton.Enabled = buttons / 1000 % 10 == 1;
            nextButton.Enabled = buttons / 100 % 10 == 1;
            finishButton.Enabled = buttons / 10 % 10 == 1;
            cancelButton.Enabled = buttons % 10 == 1;
        }

        public enumMSGResults ShowMessage(object owner, string text, string caption, enumMSGFLAGS flags, enumMSGDEFAULTBTN defaultButton, enumMSGICON icon)
        {
            return Prompt.ShowMessage(owner as IWin32Window ?? this, text, caption, flags, defaultButton, icon);
        }

        public enumMSGResults ShowMessage(object owner, string text, string caption, enumMSGFLAGS flags, enumMSGDEFAULTBTN defaultButton, enumMSGICON icon, string helpFile, object attachment)
        {
            return ShowMessage(owner, text, caption, flags, defaultButton, icon);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Every page's handle is made now, so that a page can take events from other threads
            // before it is first shown.
            foreach (Entry entry in entries)
            {
                IntPtr handle = entry.Page.Handle;
            }
            ShowPage(0, true);
        }

        private void AddButton(Button button, string name, string text, int left, EventHandler click)
        {
            button.Name = name;
            button.Text = text;
            button.SetBounds(left, 506, 75, 23);
            button.Click += click;
            Controls.Add(button);
        }

        private void AddPage(WizardPage page, WizardPageStep pageStep, Action onEnter, Action onLeave)
        {
            page.Visible = false;
            page.Dock = DockStyle.Fill;
            pagePanel.Controls.Add(page);
            entries.Add(new Entry { Page = page, PageStep = pageStep, OnEnter = onEnter, OnLeave = onLeave });
        }

        private void ShowPage(int index, bool forward)
        {
            if (current >= 0)
            {
                CurrentPage.Visible = false;
            }
            current = index;
            Entry entry = entries[index];
            if (!entry.Loaded)
            {
                entry.Loaded = true;
                if (entry.PageStep != null)
                {
                    entry.PageStep.OnStepLoad();
                }
            }
            int last = entries.Count - 1;
            UpdateButtons((index > 0 ? 1000 : 2000) + (index < last ? 100 : 200) + (index == last ? 10 : 20) + 1);
            if (forward && entry.OnEnter != null)
            {
                entry.OnEnter();
            }
            entry.Page.Visible = true;
            entry.Page.OnSetActive();
        }

        private void Next()
        {
            Entry entry = entries[current];
            if (entry.Page.OnWizardNext() == (int)CDKConstants.WizardPageBehavior.STAY_IN_THE_PAGE)
            {
                return;
            }
            if (entry.OnLeave != null)
            {
                entry.OnLeave();
            }
            ShowPage(current + 1, true);
        }

        private void Back()
        {
            if (CurrentPage.OnWizardBack() != (int)CDKConstants.WizardPageBehavior.STAY_IN_THE_PAGE)
            {
                ShowPage(current - 1, false);
            }
        }

        private void Finish()
        {
            if (CurrentPage.OnWizardFinish() == (int)CDKConstants.WizardPageBehavior.STAY_IN_THE_PAGE)
            {
                return;
            }
            if (WizardFinished != null)
            {
                WizardFinished(this, EventArgs.Empty);
            }
            Close();
        }
    }
}
