/*
 * Runs the ExportSoft singleton's export on a worker thread and mirrors its progress. Each
 * InstallEvent adds a list line and one progress step. The complete event fills the bar, shows the
 * final message and raises InstallComplete. The handlers are attached to the shared singleton, so
 * they are removed both on completion and on Dispose; this keeps the singleton from calling back
 * into a form that is gone.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Setup1
{
    /// <summary>
    /// The install page. The first time it is shown it runs ExportSoft on a background thread and
    /// lists each InstallInfo as it comes; InstallComplete is raised on that thread at the end.
    /// </summary>
    public class InstallForm : Form
    {
        public event EventHandler InstallComplete;

        public InstallForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handlers are attached before the thread starts, so no event from the export is missed.
        /// IsBackground lets the process exit without waiting for the export.
        /// </summary>
        private void InstallForm_Load(object sender, EventArgs e)
        {
            ExportSoft export = ExportSoft.GetInstance();
            export.InstallEvent += InstallEventHandler;
            export.InstallCompleteEvent += InstallCompleteEventHandler;
            Thread thread = new Thread(export.outPutsogouSystemFile);
            thread.IsBackground = true;
            thread.Start();
        }

        private void InstallEventHandler(object sender, InstallEventArgs args)
        {
            // The window may have been closed while the install ran.
            if (this.IsDisposed)
            {
                return;
            }
            // Invoke blocks the worker until the UI thread has run the update, so lines appear in
            // event order. Setting TopIndex to the last index keeps the newest line in view.
            this.Invoke(new Action(() =>
            {
                listInfo.Items.Add(args.InstallInfo);
                listInfo.TopIndex = listInfo.Items.Count - 1;
                progressInstall.PerformStep();
            }));
        }

        private void InstallCompleteEventHandler(object sender, InstallEventArgs args)
        {
            Unsubscribe();
            if (this.IsDisposed)
            {
                return;
            }
            this.Invoke(new Action(() =>
            {
                progressInstall.Value = progressInstall.Maximum;
                label2.Text = args.InstallInfo;
            }));
            if (null != InstallComplete)
            {
                InstallComplete(this, new EventArgs());
            }
        }

        private void Unsubscribe()
        {
            ExportSoft.GetInstance().InstallEvent -= InstallEventHandler;
            ExportSoft.GetInstance().InstallCompleteEvent -= InstallCompleteEventHandler;
        }

        #region InstallForm generated code
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Unsubscribe();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.label_line = new System.Windows.Forms.Label();
            this.listInfo = new System.Windows.Forms.ListBox();
            this.progressInstall = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(10, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 14);
            this.label2.TabIndex = 4;
            this.label2.Text = "正在安装…";
            // 
            // label_line
            // 
            this.label_line.BackColor = System.Drawing.Color.Silver;
            this.label_line.Location = new System.Drawing.Point(12, 49);
            this.label_line.Name = "label_line";
            this.label_line.Size = new System.Drawing.Size(400, 1);
            this.label_line.TabIndex = 14;
            // 
            // listInfo
            // 
            this.listInfo.Location = new System.Drawing.Point(12, 60);
            this.listInfo.Name = "listInfo";
            this.listInfo.Size = new System.Drawing.Size(396, 136);
            this.listInfo.TabIndex = 15;
            // 
            // progressInstall
            // 
            // One step for the folders and one for each of the 56 files.
            this.progressInstall.Location = new System.Drawing.Point(12, 206);
            this.progressInstall.Maximum = 57;
            this.progressInstall.Name = "progressInstall";
            this.progressInstall.Size = new System.Drawing.Size(396, 18);
            this.progressInstall.Step = 1;
            this.progressInstall.TabIndex = 16;
            // 
            // InstallForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(248)))));
            this.ClientSize = new System.Drawing.Size(420, 240);
            this.Controls.Add(this.progressInstall);
            this.Controls.Add(this.listInfo);
            this.Controls.Add(this.label_line);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "InstallForm";
            this.Text = "InstallForm";
            this.Load += new System.EventHandler(this.InstallForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Label label2;
        private Label label_line;
        private ListBox listInfo;
        private ProgressBar progressInstall;
    }
}
