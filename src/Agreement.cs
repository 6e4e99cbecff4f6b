/*
 * Shows the licence text read-only and scrollable, with one 同意 button; clicking it raises
 * ContinueEvent so the hosting window can move on to the next page.
 */
using System;
using System.Windows.Forms;
using Setup1.MyControl;

namespace Setup1
{
    /// <summary>
    /// The licence page under the window's header. 同意 raises ContinueEvent; the header's close
    /// button is the way out.
    /// </summary>
    public class Agreement : UserControl
    {
        public event EventHandler ContinueEvent;

        public Agreement()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raises ContinueEvent with this page as sender. With no subscriber the click does
        /// nothing, so agreeing only takes effect once the host has attached its handler.
        /// </summary>
        private void btn_Agree_Click(object sender, EventArgs e)
        {
            if (null != ContinueEvent)
            {
                ContinueEvent(this, new EventArgs());
            }
        }

        #region Agreement generated code
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.textLicence = new System.Windows.Forms.TextBox();
            this.btn_Agree = new Setup1.MyControl.MyButton();
            this.SuspendLayout();
            // 
            // textLicence
            // 
            this.textLicence.BackColor = System.Drawing.Color.White;
            this.textLicence.Location = new System.Drawing.Point(12, 12);
            this.textLicence.Multiline = true;
            this.textLicence.Name = "textLicence";
            this.textLicence.ReadOnly = true;
            this.textLicence.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textLicence.Size = new System.Drawing.Size(404, 240);
            this.textLicence.TabIndex = 0;
            this.textLicence.TabStop = false;
            this.textLicence.Text = "软件产品使用许可协议\r\n\r\n" +
                "请在安装前仔细阅读本协议。点击“同意”即表示您接受本协议的全部条款；如不接受，请点击右上角的关闭按钮退出安装。\r\n\r\n" +
                "一、您可以在自己的计算机上安装和使用本软件。\r\n\r\n" +
                "二、您不得出租、出售本软件，也不得对本软件进行反向工程、反编译或反汇编。\r\n\r\n" +
                "三、本软件的著作权及其他权利归软件作者所有。\r\n\r\n" +
                "四、本软件按现状提供。在法律允许的范围内，作者不对因使用或无法使用本软件而造成的任何损失承担责任。";
            // 
            // btn_Agree
            // 
            this.btn_Agree.BackGroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(228)))), ((int)(((byte)(238)))));
            this.btn_Agree.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(200)))), ((int)(((byte)(221)))));
            this.btn_Agree.Location = new System.Drawing.Point(177, 266);
            this.btn_Agree.MouseOverColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(211)))), ((int)(((byte)(250)))));
            this.btn_Agree.Name = "btn_Agree";
            this.btn_Agree.Size = new System.Drawing.Size(75, 25);
            this.btn_Agree.State = Setup1.MyControl.MyButtonState.MouseLeave;
            this.btn_Agree.TabIndex = 1;
            this.btn_Agree.Text = "同意";
            this.btn_Agree.UseVisualStyleBackColor = true;
            this.btn_Agree.Click += new System.EventHandler(this.btn_Agree_Click);
            // 
            // Agreement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(248)))));
            this.Controls.Add(this.btn_Agree);
            this.Controls.Add(this.textLicence);
            this.Name = "Agreement";
            this.Size = new System.Drawing.Size(428, 305);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private TextBox textLicence;
        private MyButton btn_Agree;
    }
}
