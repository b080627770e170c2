/*
 * Shows live installation progress for each node in a grid, with an overall progress bar and a
 * summary line, driven by changes to the shared VPI event table. The constructor subscribes to the
 * table's RowChanged event. VxProxyEvent_RowChanged turns each row into RowChangeEventArgs and
 * hands them to UpdateDataGridViewControl, on the UI thread when required. Cell Tags hold hidden
 * state: the status Tag tracks whether a node is in progress, successful or failed, and the
 * progress Tag holds the last percent as a number. A timer started in OnSetActive repaints the
 * image cell of rows that are still in progress.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using FormContainer;

using VPIProxy;
using Alvovio.CCF.UMIFramework;
using Timer = System.Timers.Timer;

namespace Alvovio.Installer.Common
{
    public class InstallationProgressPage : WizardPageStep
    {

        /// <summary>
        /// Handler type for the page's row-change event; the code that raises the event ignores the
        /// returned int.
        /// </summary>
        [Serializable]
        public delegate int RowChangeEventHandler(Object sender, RowChangeEventArgs eventArg);

        [Serializable]
        public class RowChangeEventArgs:EventArgs
        {          
            /// <summary>
            /// Holds the int value of EventMode: 0 for an added event row, 1 for a changed one.
            /// </summary>
            public int mode;
            public string node;
            public string domain;
            public string status;
            /// <summary>
            /// Completion percent as text; the update handler parses it with Int32.Parse.
            /// </summary>
            public string percent;
            public bool isOperationFailed;
            public bool isOperationOver;
        }

        private enum EventMode{
            Add=0,
            Change
        }

        public const string SystemNameCol = "SystemNameColumn";
        public const string SuccessCol = "SuccessColumn";
        public const string ProgressIndicatorCol = "ProgressIndicatorColumn";
        public const string StatusCol = "StatusColumn";

        /// <summary>
        /// Padding placed between the counts in the progress details label.
        /// </summary>
        public const string spaceSeperater = "     ";

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the tick handler must
        /// marshal to the UI thread.
        /// </summary>
        private const int AnimationRefreshInterval = 1; //Interval in milliseconds

        public InstallationProgressPageRepository installationProgressPageRepository;
        /// <summary>
        /// Copied from the reboot-info row on activation; when true, finished nodes are either
        /// rebooted or marked as pending a reboot.
        /// </summary>
        public bool fireReboot = false;

        private Timer animationTimer = new Timer();
        private VPIProxy.CVPIProxy vpiProxy = new VPIProxy.CVPIProxy();


        private event RowChangeEventHandler rowChangeHandlers;

        /// <summary>
        /// NumberOfNodes counts grid rows added. OperationOverNodes counts nodes whose first
        /// completion event has been seen, and OperationFailedNodes counts the failed ones among
        /// them. rebootFailedCount counts remote reboots that returned a nonzero value.
        /// </summary>
        int NumberOfNodes = 0;
        int OperationOverNodes = 0;
        int rebootFailedCount=0;
        int  OperationFailedNodes = 0;
        VPIRep vpiRepository = null;

        private System.ComponentModel.IContainer components = null;
        private DataGridView installProgressDataGridView;
        private ProgressBar TotalProgressBar;
        private Label OverallProgressLabel;
        private Label ProgressPercentageLabel;
        private Button DetailsToggleButton;
        private Label ProgressDetailsLabel;
        private PictureBox InstallationAnimation;
        private PictureBox progressAnimation;
        private DataGridViewImageColumn SuccessColumn;
        private DataGridViewTextBoxColumn SystemNameColumn;
        private DataGridViewTextBoxColumn ProgressIndicatorColumn;
        private DataGridViewTextBoxColumn StatusColumn;

        /// <summary>
        /// Explicit accessors over the private delegate field, which lets VxProxyEvent_RowChanged
        /// read the delegate's Target and invoke it directly.
        /// </summary>
        public event RowChangeEventHandler RowChangeEvent
        {
            add
            {
                rowChangeHandlers += value;
            }
            remove
            {
                rowChangeHandlers -= value;
            }
        }

        /// <summary>
        /// Hands out the page's own data set, which is null until OnStepLoad creates it, and always
        /// returns 0.
        /// </summary>
        public override int GetDataRW(ref DataSet o_pdsStepDS)
        {
            o_pdsStepDS = this.installationProgressPageRepository;
            return 0;
        }

        /// <summary>
        /// SetFeatureSlides reads installationProgressPageRepository directly, so OnStepLoad must
        /// have created it before this runs.
        /// </summary>
        public override bool OnSetActive()
        {

            if (null != this.installationProgressPageRepository)
            {
                if (this.installationProgressPageRepository.SystemRebootInfo.Count > 0)
                {
                    this.fireReboot = this.installationProgressPageRepository.SystemRebootInfo[0].IsRebootRequired;
                }
            }
            SetFeatureSlides();

            animationTimer.Interval = AnimationRefreshInterval;
            animationTimer.Enabled = true;
            animationTimer.AutoReset = true;
            animationTimer.Start();

            // Removed first, so a page activated twice still runs the tick handler once per
            // interval.
            animationTimer.Elapsed -= new System.Timers.ElapsedEventHandler(animationTimer_Tick);
            animationTimer.Elapsed += new System.Timers.ElapsedEventHandler(animationTimer_Tick);

            return base.OnSetActive();
        }

        /// <summary>
        /// Creates the page data set on the first load only, so rows added earlier survive later
        /// loads.
        /// </summary>
        public override int OnStepLoad()
        {
            if (null == installationProgressPageRepository)
            {
                installationProgressPageRepository = new InstallationProgressPageRepository();
            }
            return base.OnStepLoad(); 
        }

        /// <summary>
        /// In Add mode, appends a row with the in-progress image, node name, percent text and a
        /// preparing message. It then stores the in-progress marker on the status Tag and the raw
        /// percent on the progress Tag, and raises the bar maximum by 100 per node, so 3 nodes give
        /// 300. In Change mode, it matches rows by node name, ignoring case.
        /// </summary>
        public int UpdateDataGridViewControl(Object sender, RowChangeEventArgs eventArg)
        {            
            if (eventArg.mode == (int)EventMode.Add)
            {
                string percent = eventArg.percent + Strings.PercentageSymbol;
                int newRow = installProgressDataGridView.Rows.Add(progressAnimation.Image, eventArg.node, percent, Strings.PreparingNode);
                
                installProgressDataGridView.Rows[newRow].Cells[StatusCol].Tag = Strings.InstallationInProgressMessage;
                installProgressDataGridView.Rows[newRow].Cells[ProgressIndicatorCol].Tag = eventArg.percent;
                ++NumberOfNodes;
                TotalProgressBar.Maximum = NumberOfNodes * 100;
            }
            else if (eventArg.mode == (int)EventMode.Change)
            {
                // totalIncrement is the gain for the matched node and is added to the bar; sum
                // adds up each row's stored percent to compute the average.
                int totalIncrement = 0;
                int sum = 0;
                foreach (DataGridViewRow systemRow in installProgressDataGridView.Rows)
                {
                    string systemName = systemRow.Cells[SystemNameCol].Value.ToString();
                    if (String.Compare(eventArg.node, systemName, true) == 0)
                    {
                        // Only forward progress moves the bar: going from a stored 40 to 70 adds
                        // 30, while a drop to 30 adds nothing, although the Tag still takes the
                        // lower value further down.
                        if ((Int32.Parse(eventArg.percent)) > (Int32.Parse(systemRow.Cells[ProgressIndicatorCol].Tag.ToString())))
                        {
                            totalIncrement = Int32.Parse(eventArg.percent) - (Int32.Parse(systemRow.Cells[ProgressIndicatorCol].Tag.ToString()));
                        }
                        systemRow.Cells[StatusCol].Value = eventArg.status;
                        systemRow.Cells[ProgressIndicatorCol].Value = eventArg.percent + Strings.PercentageSymbol;
                        // Only the first completion event for a node gets through, because its
                        // status Tag then changes from the in-progress message; later events for
                        // that node skip the counting and reboot steps.
                        if (eventArg.isOperationOver && String.Compare(systemRow.Cells[StatusCol].Tag.ToString(), Strings.InstallationInProgressMessage) == 0)
                        {
                            ++OperationOverNodes;
                            systemRow.Cells[StatusCol].Tag = Strings.Successful;
                            // The remainder up to 100 replaces the earlier increment, so a stored
                            // 60 adds 40 whether or not the node failed; the Tag set to 100 is
                            // then kept by the check below.
                            totalIncrement = 100 - Int32.Parse(systemRow.Cells[ProgressIndicatorCol].Tag.ToString());
                            systemRow.Cells[ProgressIndicatorCol].Tag = 100;
                            if (eventArg.isOperationFailed)
                            {
                                systemRow.Cells[StatusCol].Tag = Strings.Failed;
                                systemRow.Cells[SuccessCol].Value = ImageResources.failure;

                                //If any of the nodes have failed,set the Reboot Status to Fired.
                                if (this.fireReboot)
                                {
                                    vpiProxy.setRebootStatus(systemName, eventArg.domain, VPIProxy.RebootStatus.Fired);
                                }
                         
                                //Added to keep track of the systems on which the operation has failed.
                                ++OperationFailedNodes;
                                ShowDetailView();
                                TotalProgressBar.ForeColor = Color.Red;
                                systemRow.DefaultCellStyle.ForeColor = Color.Red;
                            }
                            else if (Int32.Parse(eventArg.percent) == 100)
                            {
                                systemRow.Cells[StatusCol].Tag = Strings.Successful;
                                systemRow.Cells[SuccessCol].Value = ImageResources.success;
                                // With rebooting chosen, the local machine is only marked pending
                                // and recorded in LocalSystemRebootInfo, while a remote node is
                                // rebooted at once; a nonzero return counts as a failed reboot.
                                if (this.fireReboot)
                                {
                                    if (String.Compare(systemName, Environment.MachineName, true) == 0)
                                    {
                                        vpiProxy.setRebootStatus(systemName, eventArg.domain, VPIProxy.RebootStatus.Pending);
                                        systemRow.Cells[StatusCol].Value = Strings.OperationCompletedRebootPending;
                                        installationProgressPageRepository.LocalSystemRebootInfo.AddLocalSystemRebootInfoRow(true);
                                    }
                                    else
                                    {
                                        if (vpiProxy.rebootNode(systemName, eventArg.domain) != 0)
                                        {
                                            systemRow.Cells[StatusCol].Value = Strings.OperationCompletedRebootFailed;
                                            ++rebootFailedCount;
                                        }
                                        else
                                        {
                                            systemRow.Cells[StatusCol].Value = Strings.OperationCompletedRebootFired;
                                        }
                                    }
                                }
                                else if (vpiProxy.isRebootRequired())
                                {
                                    systemRow.Cells[StatusCol].Value = Strings.OperationCompletedRebootManual;
                                }                                    
                            }                               
                            // Once every added node has finished, the timer stops, the container's
                            // buttons and status are updated, and the grid is shown.
                            if (OperationOverNodes == NumberOfNodes)
                            {
                                animationTimer.Enabled = false;
                                GetGuiContainer().UpdateButtons(1122);
                                GetGuiContainer().UpdateStatus(Strings.ClickNext);
                                ShowDetailView();                                
                            }

                        }
                    
                        // Once a node's Tag reaches 100 it stays there, so a later lower event
                        // cannot reduce its share of the average.
                        if ((Int32.Parse(systemRow.Cells[ProgressIndicatorCol].Tag.ToString())) != 100)
                        {
                            systemRow.Cells[ProgressIndicatorCol].Tag = eventArg.percent;
                        }
                    }

                    // Every row adds its stored percent to the sum, whether or not it matched the
                    // event.
                    sum += Int32.Parse(systemRow.Cells[ProgressIndicatorCol].Tag.ToString());
                }
                TotalProgressBar.Increment(totalIncrement);
                // Integer average over all rows: rows at 100, 50 and 0 give 150 / 3 = 50%.
                sum = sum / (installProgressDataGridView.Rows.Count);
                ProgressPercentageLabel.Text = sum.ToString() + Strings.PercentageSymbol;
                
            }

            // Builds the summary line: in progress is nodes added minus nodes finished, then the
            // failed count, then done as finished minus failed, plus the reboot-failure count only
            // when it is nonzero. For example, 5 nodes with 3 finished and 1 failed show 2, 1 and
            // 2.
            string rebootTypeFailureMessage = "";
            if (0 < rebootFailedCount)
            {
                rebootTypeFailureMessage = Strings.RebootFailedHeading + rebootFailedCount.ToString();
            }

            this.ProgressDetailsLabel.Text =  Strings.installationInProgress + (NumberOfNodes - OperationOverNodes).ToString()
                                + spaceSeperater 
                                + Strings.installationFailed + (OperationFailedNodes).ToString()
                                + spaceSeperater
                                + Strings.installationDone + (OperationOverNodes - OperationFailedNodes).ToString()
                                + spaceSeperater
                                + rebootTypeFailureMessage;

            return 0;
        }

        /// <summary>
        /// Only opens the grid; unlike ToggleDetails, it does nothing when the grid is already
        /// visible.
        /// </summary>
        private void ShowDetailView()
        {
            if (false == this.installProgressDataGridView.Visible)
            {
                installProgressDataGridView.Show();
                InstallationAnimation.Hide();
                DetailsToggleButton.Text = Strings.HideDetails;
            }
        }

        /// <summary>
        /// Subscribes to the shared event table at construction, so rows added before activation
        /// still reach the grid; Dispose removes this handler. The 1x1 progressAnimation box
        /// supplies the image for the first cell of each new row.
        /// </summary>
        public InstallationProgressPage()
        {
            InitializeComponent();
            DataSet vpiRepo = null;
            vpiProxy.GetDataRW(ref vpiRepo);
            this.vpiRepository = vpiRepo as VPIRep;
            this.vpiRepository.VxProxyEvent.RowChanged += new DataRowChangeEventHandler(VxProxyEvent_RowChanged);
            this.RowChangeEvent += new RowChangeEventHandler(UpdateDataGridViewControl);
            progressAnimation.Image = ImageResources.inprogress;
        }


        /// <summary>
        /// Ignores any action other than add and change. A null TaskStatus becomes a null status,
        /// and the percent is passed on as text.
        /// </summary>
        private void VxProxyEvent_RowChanged(object sender, DataRowChangeEventArgs eventInfo)
        {
            if (eventInfo.Action == DataRowAction.Add || eventInfo.Action == DataRowAction.Change)
            {
                RowChangeEventArgs eArgs = new RowChangeEventArgs();
                if (eventInfo.Action == DataRowAction.Add)
                {
                    eArgs.mode = (int)EventMode.Add;
                }
                else
                {
                    eArgs.mode = (int)EventMode.Change;
                }

                VPIRep.VxProxyEventRow eventRow = eventInfo.Row as VPIRep.VxProxyEventRow;
                eArgs.node = eventRow.NodeName;
                eArgs.domain = eventRow.DomainName;
                if (false == eventRow.IsTaskStatusNull())
                {
                    eArgs.status = eventRow.TaskStatus;
                }
                else
                {
                    eArgs.status = null;
                }
                eArgs.percent = eventRow.TaskCompletionPercent.ToString();
                eArgs.isOperationFailed = eventRow.IsFailed;
                eArgs.isOperationOver = eventRow.IsOperationOver;

                if (null != rowChangeHandlers)
                {
                    // For the handler added in the constructor, Target is this page, which is a
                    // Control, so a change made on another thread is marshalled to the UI thread
                    // before the grid is touched.
                    ISynchronizeInvoke invokeTarget = rowChangeHandlers.Target as ISynchronizeInvoke;

                    if ((null != invokeTarget) && (invokeTarget.InvokeRequired))
                    {
                        invokeTarget.Invoke(rowChangeHandlers, new object[] { this, eArgs });
                    }
                    else
                    {
                        rowChangeHandlers(this, eArgs);
                    }
                }
            }
        }

        public override int OnWizardNext()
        {
            return base.OnWizardNext();
        }

        private void DetailsToggleButton_Click(object sender, EventArgs e)
        {
            ToggleDetails();
        }
        /// <summary>
        /// The grid and the slide picture share the same location and size, so one is hidden while
        /// the other is shown, and the button text changes to match.
        /// </summary>
        private void ToggleDetails()
        {
            if (installProgressDataGridView.Visible)
            {
                installProgressDataGridView.Hide();
                InstallationAnimation.Show();
                DetailsToggleButton.Text = Strings.ShowDetails;
            }
            else
            {
                installProgressDataGridView.Show();
                InstallationAnimation.Hide();
                DetailsToggleButton.Text = Strings.HideDetails;
            }   
        }

        /// <summary>
        /// Runs on a timer thread; Invoke blocks until InitiateAnimation has finished on the UI
        /// thread.
        /// </summary>
        private void animationTimer_Tick(object source, EventArgs e)
        {
            Invoke(new MethodInvoker(InitiateAnimation));
        }

        /// <summary>
        /// Invalidates only column 0 of rows whose status Tag still holds the in-progress message,
        /// so finished rows keep their success or failure image without repainting.
        /// </summary>
        private void InitiateAnimation()
        {
            foreach (DataGridViewRow systemRow in installProgressDataGridView.Rows)
            {
                if (systemRow.Cells[StatusCol].Tag.ToString() == Strings.InstallationInProgressMessage)
                {
                    installProgressDataGridView.InvalidateCell(0, systemRow.Index);
                }
            }
        }

        /// <summary>
        /// Uses only the first slide row's image location; without such a row, the path set in
        /// InitializeComponent stays.
        /// </summary>
        private void SetFeatureSlides()
        {
            if (installationProgressPageRepository.FeatureSlides.Count > 0)
            {
                this.InstallationAnimation.ImageLocation = installationProgressPageRepository.FeatureSlides[0].ImageLocation;
            }
        }

        /// <summary>
        /// Besides the designer components, disposes the timer and detaches from the event table,
        /// so the table no longer calls into the disposed page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                animationTimer.Dispose();
                this.vpiRepository.VxProxyEvent.RowChanged -= new DataRowChangeEventHandler(VxProxyEvent_RowChanged);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle progressCellStyle = new DataGridViewCellStyle();
            this.installProgressDataGridView = new DataGridView();
            this.TotalProgressBar = new ProgressBar();
            this.OverallProgressLabel = new Label();
            this.ProgressPercentageLabel = new Label();
            this.DetailsToggleButton = new Button();
            this.ProgressDetailsLabel = new Label();
            this.InstallationAnimation = new PictureBox();
            this.progressAnimation = new PictureBox();
            this.SuccessColumn = new DataGridViewImageColumn();
            this.SystemNameColumn = new DataGridViewTextBoxColumn();
            this.ProgressIndicatorColumn = new DataGridViewTextBoxColumn();
            this.StatusColumn = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.installProgressDataGridView)).BeginInit();
            ((ISupportInitialize)(this.InstallationAnimation)).BeginInit();
            ((ISupportInitialize)(this.progressAnimation)).BeginInit();
            this.SuspendLayout();
            // 
            // installProgressDataGridView
            // 
            this.installProgressDataGridView.AllowUserToAddRows = false;
            this.installProgressDataGridView.AllowUserToDeleteRows = false;
            this.installProgressDataGridView.AllowUserToResizeRows = false;
            this.installProgressDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.installProgressDataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.SuccessColumn,
                this.SystemNameColumn,
                this.ProgressIndicatorColumn,
                this.StatusColumn});
            this.installProgressDataGridView.Location = new Point(0, 82);
            this.installProgressDataGridView.Name = "installProgressDataGridView";
            this.installProgressDataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.installProgressDataGridView.RowHeadersVisible = false;
            this.installProgressDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.installProgressDataGridView.Size = new Size(612, 334);
            this.installProgressDataGridView.TabIndex = 1;
            this.installProgressDataGridView.Visible = false;
            // 
            // TotalProgressBar
            // 
            this.TotalProgressBar.BackColor = SystemColors.Control;
            this.TotalProgressBar.ForeColor = Color.FromArgb(90, 132, 153);
            this.TotalProgressBar.Location = new Point(3, 20);
            this.TotalProgressBar.Name = "TotalProgressBar";
            this.TotalProgressBar.Size = new Size(606, 15);
            this.TotalProgressBar.Step = 1;
            this.TotalProgressBar.Style = ProgressBarStyle.Continuous;
            this.TotalProgressBar.TabIndex = 2;
            // 
            // OverallProgressLabel
            // 
            this.OverallProgressLabel.AutoSize = true;
            this.OverallProgressLabel.Location = new Point(3, 4);
            this.OverallProgressLabel.Name = "OverallProgressLabel";
            this.OverallProgressLabel.Size = new Size(87, 13);
            this.OverallProgressLabel.TabIndex = 6;
            this.OverallProgressLabel.Text = "Overall Progress:";
            // 
            // ProgressPercentageLabel
            // 
            this.ProgressPercentageLabel.AutoSize = true;
            this.ProgressPercentageLabel.Location = new Point(101, 4);
            this.ProgressPercentageLabel.Name = "ProgressPercentageLabel";
            this.ProgressPercentageLabel.Size = new Size(0, 13);
            this.ProgressPercentageLabel.TabIndex = 7;
            // 
            // DetailsToggleButton
            // 
            this.DetailsToggleButton.Location = new Point(3, 52);
            this.DetailsToggleButton.Name = "DetailsToggleButton";
            this.DetailsToggleButton.Size = new Size(79, 23);
            this.DetailsToggleButton.TabIndex = 8;
            this.DetailsToggleButton.Text = "Show Details";
            this.DetailsToggleButton.UseVisualStyleBackColor = true;
            this.DetailsToggleButton.Click += new EventHandler(this.DetailsToggleButton_Click);
            // 
            // ProgressDetailsLabel
            // 
            this.ProgressDetailsLabel.AutoSize = true;
            this.ProgressDetailsLabel.Location = new Point(88, 57);
            this.ProgressDetailsLabel.Name = "ProgressDetailsLabel";
            this.ProgressDetailsLabel.Size = new Size(0, 13);
            this.ProgressDetailsLabel.TabIndex = 9;
            // 
            // InstallationAnimation
            // 
            this.InstallationAnimation.BorderStyle = BorderStyle.FixedSingle;
            this.InstallationAnimation.ImageLocation = "enu\\Installation-Animation.gif";
            this.InstallationAnimation.Location = new Point(0, 82);
            this.InstallationAnimation.Name = "InstallationAnimation";
            this.InstallationAnimation.Size = new Size(612, 334);
            this.InstallationAnimation.TabIndex = 10;
            this.InstallationAnimation.TabStop = false;
            // 
            // progressAnimation
            // 
            this.progressAnimation.Location = new Point(443, 7);
            this.progressAnimation.Name = "progressAnimation";
            this.progressAnimation.Size = new Size(1, 1);
            this.progressAnimation.TabIndex = 11;
            this.progressAnimation.TabStop = false;
            // 
            // SuccessColumn
            // 
            this.SuccessColumn.HeaderText = "";
            this.SuccessColumn.MinimumWidth = 40;
            this.SuccessColumn.Name = SuccessCol;
            this.SuccessColumn.ReadOnly = true;
            this.SuccessColumn.Width = 40;
            // 
            // SystemNameColumn
            // 
            this.SystemNameColumn.HeaderText = "System Name";
            this.SystemNameColumn.MinimumWidth = 130;
            this.SystemNameColumn.Name = SystemNameCol;
            this.SystemNameColumn.ReadOnly = true;
            this.SystemNameColumn.Width = 130;
            // 
            // ProgressIndicatorColumn
            // 
            progressCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.ProgressIndicatorColumn.DefaultCellStyle = progressCellStyle;
            this.ProgressIndicatorColumn.HeaderText = "Progress";
            this.ProgressIndicatorColumn.MinimumWidth = 55;
            this.ProgressIndicatorColumn.Name = ProgressIndicatorCol;
            this.ProgressIndicatorColumn.ReadOnly = true;
            this.ProgressIndicatorColumn.Resizable = DataGridViewTriState.True;
            this.ProgressIndicatorColumn.Width = 55;
            // 
            // StatusColumn
            // 
            this.StatusColumn.HeaderText = "Status";
            this.StatusColumn.MinimumWidth = 383;
            this.StatusColumn.Name = StatusCol;
            this.StatusColumn.ReadOnly = true;
            this.StatusColumn.Width = 383;
            // 
            // InstallationProgressPage
            // 
            this.Controls.Add(this.progressAnimation);
            this.Controls.Add(this.InstallationAnimation);
            this.Controls.Add(this.ProgressDetailsLabel);
            this.Controls.Add(this.DetailsToggleButton);
            this.Controls.Add(this.ProgressPercentageLabel);
            this.Controls.Add(this.TotalProgressBar);
            this.Controls.Add(this.OverallProgressLabel);
            this.Controls.Add(this.installProgressDataGridView);
            this.Name = "InstallationProgressPage";
            this.Size = new Size(612, 416);
            ((ISupportInitialize)(this.installProgressDataGridView)).EndInit();
            ((ISupportInitialize)(this.InstallationAnimation)).EndInit();
            ((ISupportInitialize)(this.progressAnimation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
