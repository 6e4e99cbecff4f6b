/*
 * Hosts the setup wizard. A license agreement view comes first, followed by a panel that swaps
 * between notice, path selection, install progress and completion child forms. _currentStep holds
 * the position: Next runs the checks for the current step, asks StepFactory for the following step
 * and reloads the panel, while Back returns to the agreement or the notice. Events from the child
 * forms drive the rest, and closing before StepFactory.InstallComplete is set asks for
 * confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Setup1.MyTextBox;
using Setup1.MyControl;

namespace Setup1
{
    public class SetupMainForm : MyDialogForm
    {
        private Panel panelMain;
        private Label label1;
        private MyButton btn_Pre;
        private MyButton btn_Next;
        private MyButton btn_cancel;

        #region ui
        /// <summary>
        /// Agreement is placed directly on the form at the panel's position (1, 34); the four child
        /// forms are hosted inside panelMain.
        /// </summary>
        private Agreement agreement = null;
        private SelectForm select = null;
        private InstallForm install = null;
        private CompleteForm complete = null;
        private NoticeForm notice = null;
        #endregion

        /// <summary>
        /// Load resets this to Notice, and ContinueEventHandler moves it to SelectInfo or Notice
        /// depending on the framework check.
        /// </summary>
        private Step _currentStep = Step.Notice;

        private IContainer components = null;

        /// <summary>
        /// Every child view is built once here and reused, so its state survives moving back and
        /// forth. TopLevel = false is needed before a Form can be added to another control's
        /// Controls collection.
        /// </summary>
        public SetupMainForm()
        {
            InitializeComponent();
            agreement = new Agreement();
            agreement.Location = new Point(1, 34);
            agreement.ContinueEvent += ContinueEventHandler;

            select = new SelectForm();
            select.TopLevel = false;

            notice = new NoticeForm();
            notice.TopLevel = false;
            notice.DownloadDotnetEvent += DownloadDotnetEventHandler;

            install = new InstallForm();
            install.TopLevel = false;

            complete = new CompleteForm();
            complete.TopLevel = false;

            install.InstallComplete += InstallCompleteEventHandler;
        }

        /// <summary>
        /// Empties panelMain and adds the child form for _currentStep. A step with no matching
        /// branch leaves the panel empty.
        /// </summary>
        private void LoadWindow()
        {
            panelMain.Controls.Clear();

            if (_currentStep == Step.Notice)
            {
                panelMain.Controls.Add(notice);
                notice.Show();
            }
            else if (_currentStep == Step.SelectInfo)
            {
                panelMain.Controls.Add(select);
                select.Show();
            }
            else if (_currentStep == Step.Install)
            {
                panelMain.Controls.Add(install);
                install.Show();
            }
            else if (_currentStep == Step.Complete)
            {
                panelMain.Controls.Add(complete);
                complete.Show();
            }
        }

        /// <summary>
        /// All three buttons share this handler, so the sender is told apart by Name.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn.Name == btn_Next.Name)
            {
                this.HeaderText = "蓝鲸推广管家安装";
                if (_currentStep == Step.SelectInfo)
                {
                    // Rejects the chosen path before advancing, so the step stays at SelectInfo.
                    if (!StepFactory.DriveAlive())
                    {
                        MessageBox.Show("安装路径不正确！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Both buttons are disabled while installing. Next comes back through
                    // InstallCompleteEventHandler; Back stays disabled for the rest of the run.
                    btn_Pre.Enabled = false;
                    btn_Next.Enabled = false;
                }
                else if (_currentStep == Step.Install)
                {
                    btn_Pre.Enabled = false;
                    btn_Next.Text = "完成";
                    // Setting the flag here makes FormClosing write the configuration instead of
                    // asking for confirmation.
                    StepFactory.InstallComplete = true;
                    btn_cancel.Visible = false;
                }
                else if (_currentStep == Step.Complete)
                {
                    // Close raises FormClosing, which calls StepFactory.WriteConfig because
                    // InstallComplete is set.
                    this.Close();
                }

                _currentStep = StepFactory.GetNextStep(_currentStep);
                LoadWindow();
            }
            else if (btn.Name == btn_Pre.Name)
            {
                if (_currentStep == Step.Notice)
                {
                    // Going back from Notice leaves the wizard and shows the agreement again in
                    // place of the panel and buttons.
                    this.Controls.Remove(btn_cancel);
                    this.Controls.Remove(btn_Next);
                    this.Controls.Remove(btn_Pre);
                    this.Controls.Remove(label1);
                    this.Controls.Remove(panelMain);
                    this.Controls.Add(agreement);
                    this.HeaderText = "蓝鲸推广管家软件产品使用许可协议";
                }
                else if (_currentStep == Step.SelectInfo && !MyEnvironment.CheckFramework())
                {
                    // Without the framework, Back from SelectInfo returns to the notice rather
                    // than the agreement.
                    _currentStep = Step.Notice;
                    HeaderText = "蓝鲸推广管家安装";
                    LoadWindow();
                }
                else
                {
                    this.Controls.Remove(btn_cancel);
                    this.Controls.Remove(btn_Next);
                    this.Controls.Remove(btn_Pre);
                    this.Controls.Remove(label1);
                    this.Controls.Remove(panelMain);
                    this.Controls.Add(agreement);
                    this.HeaderText = "蓝鲸推广管家软件产品使用许可协议";
                }
            }
            else if (btn.Name == btn_cancel.Name)
            {
                this.Close();
            }
        }

        /// <summary>
        /// The form opens on the agreement. The wizard controls added by InitializeComponent are
        /// taken off until ContinueEventHandler puts them back.
        /// </summary>
        private void SetupMainForm_Load(object sender, EventArgs e)
        {
            _currentStep = Step.Notice;
            btn_Pre.Enabled = true;
            btn_Next.Enabled = true;
            this.Controls.Remove(btn_cancel);
            this.Controls.Remove(btn_Next);
            this.Controls.Remove(btn_Pre);
            this.Controls.Remove(label1);
            this.Controls.Remove(panelMain);
            this.Controls.Add(agreement);
            this.HeaderText = "蓝鲸推广管家软件产品使用许可协议";
        }

        /// <summary>
        /// Invoke runs the change on the form's UI thread, so this handler works even if
        /// InstallComplete is raised from another thread. The empty string only fills the
        /// Action&lt;string&gt; parameter.
        /// </summary>
        private void InstallCompleteEventHandler(object sender, EventArgs args)
        {
            this.Invoke(new Action<string>
                ((str) =>
                {
                    btn_Next.Enabled = true;
                }), "");
        }

        /// <summary>
        /// Confirming with OK during the install step deletes the files under the install path.
        /// Choosing Cancel keeps the form open.
        /// </summary>
        private void SetupMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!StepFactory.InstallComplete)
            {
                if (MessageBox.Show("安装未完成，您确定要退出吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    if (_currentStep == Step.Install)
                    {
                        ExportSoft.GetInstance().DeleteFile();
                    }

                    return;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                StepFactory.WriteConfig();
            }
        }

        /// <summary>
        /// Rebuilds the wizard once the agreement is accepted. If the framework check fails, the
        /// user lands on the notice with Next disabled until DownloadDotnetEventHandler enables it.
        /// </summary>
        public void ContinueEventHandler(object sender, EventArgs args)
        {
            this.Controls.Remove(agreement);
            this.Controls.Add(btn_cancel);
            this.Controls.Add(btn_Next);
            this.Controls.Add(btn_Pre);
            this.Controls.Add(label1);
            this.Controls.Add(panelMain);

            if (MyEnvironment.CheckFramework())
            {
                _currentStep = Step.SelectInfo;
                btn_Next.Enabled = true;             
            }
            else
            {
                _currentStep = Step.Notice;
                btn_Next.Enabled = false;
            }

            LoadWindow();
            this.HeaderText = "蓝鲸推广管家安装";
        }

        public void DownloadDotnetEventHandler(object sender, EventArgs args)
        {
            btn_Next.Enabled = true;
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetupMainForm));
            this.panelMain = new Panel();
            this.label1 = new Label();
            this.btn_Pre = new MyButton();
            this.btn_Next = new MyButton();
            this.btn_cancel = new MyButton();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.BackColor = Color.FromArgb(228, 238, 248);
            this.panelMain.Location = new Point(1, 34);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(428, 236);
            this.panelMain.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.BackColor = Color.White;
            this.label1.Location = new Point(12, 275);
            this.label1.Name = "label1";
            this.label1.Size = new Size(406, 1);
            this.label1.TabIndex = 2;
            // 
            // btn_Pre
            // 
            this.btn_Pre.BackGroundColor = Color.FromArgb(210, 228, 238);
            this.btn_Pre.BorderColor = Color.FromArgb(172, 200, 221);
            this.btn_Pre.Location = new Point(93, 295);
            this.btn_Pre.MouseOverColor = Color.FromArgb(156, 211, 250);
            this.btn_Pre.Name = "btn_Pre";
            this.btn_Pre.Size = new Size(75, 25);
            this.btn_Pre.State = MyButtonState.MouseLeave;
            this.btn_Pre.TabIndex = 3;
            this.btn_Pre.Text = "上一步";
            this.btn_Pre.UseVisualStyleBackColor = true;
            this.btn_Pre.Click += new EventHandler(this.btn_Click);
            // 
            // btn_Next
            // 
            this.btn_Next.BackGroundColor = Color.FromArgb(210, 228, 238);
            this.btn_Next.BorderColor = Color.FromArgb(172, 200, 221);
            this.btn_Next.Location = new Point(178, 295);
            this.btn_Next.MouseOverColor = Color.FromArgb(156, 211, 250);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new Size(75, 25);
            this.btn_Next.State = MyButtonState.MouseLeave;
            this.btn_Next.TabIndex = 4;
            this.btn_Next.Text = "下一步";
            this.btn_Next.UseVisualStyleBackColor = true;
            this.btn_Next.Click += new EventHandler(this.btn_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.BackGroundColor = Color.FromArgb(210, 228, 238);
            this.btn_cancel.BorderColor = Color.FromArgb(172, 200, 221);
            this.btn_cancel.Location = new Point(262, 295);
            this.btn_cancel.MouseOverColor = Color.FromArgb(156, 211, 250);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new Size(75, 25);
            this.btn_cancel.State = MyButtonState.MouseLeave;
            this.btn_cancel.TabIndex = 5;
            this.btn_cancel.Text = "取消";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new EventHandler(this.btn_Click);
            // 
            // SetupMainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(430, 340);
            this.CloseButton = true;
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_Next);
            this.Controls.Add(this.btn_Pre);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panelMain);
            this.HeaderText = "蓝鲸推广管家安装";
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "SetupMainForm";
            this.Text = "蓝鲸推广管家安装";
            this.FormClosing += new FormClosingEventHandler(this.SetupMainForm_FormClosing);
            this.Load += new EventHandler(this.SetupMainForm_Load);
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.btn_Pre, 0);
            this.Controls.SetChildIndex(this.btn_Next, 0);
            this.Controls.SetChildIndex(this.btn_cancel, 0);
            this.ResumeLayout(false);
        }
    }
}
