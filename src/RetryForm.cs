/*
 * Modal prompt shown while there is no network connection. Its two buttons only set the dialog
 * result, and the caller acts on it.
 */
using System.Windows.Forms;

namespace Setup1
{
    /// <summary>
    /// Shown when there is no network: 重试 returns OK, so that Program checks again, and 取消
    /// returns Cancel, which ends the setup.
    /// </summary>
    public class RetryForm : Form
    {
        public RetryForm()
        {
            InitializeComponent();
        }

        #region RetryForm generated code
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Enter triggers 重试 and Esc triggers 取消 through AcceptButton and CancelButton; each closes
        /// the dialog via its DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.btn_Retry = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 40);
            this.label1.TabIndex = 0;
            this.label1.Text = "网络未连接，安装需要网络。\r\n请检查网络连接后点击“重试”。";
            // 
            // btn_Retry
            // 
            this.btn_Retry.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Retry.Location = new System.Drawing.Point(110, 75);
            this.btn_Retry.Name = "btn_Retry";
            this.btn_Retry.Size = new System.Drawing.Size(75, 25);
            this.btn_Retry.TabIndex = 1;
            this.btn_Retry.Text = "重试";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(195, 75);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 25);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "取消";
            // 
            // RetryForm
            // 
            this.AcceptButton = this.btn_Retry;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(290, 115);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Retry);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RetryForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "网络未连接";
            this.ResumeLayout(false);

        }

        #endregion
        private Label label1;
        private Button btn_Retry;
        private Button btn_Cancel;
    }
}
