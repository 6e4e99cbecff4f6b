/*
 * Modal dialog that picks the installed program's language from a fixed two-item list. On
 * confirmation it writes the displayed name into StepFactory.Language.
 */
using System;
using System.Windows.Forms;
using Setup1.MyTextBox;

namespace Setup1
{
    /// <summary>
    /// The first window: the language of the installed program. 确定 keeps the choice in
    /// StepFactory and returns OK; 取消 returns Cancel, which ends the setup.
    /// </summary>
    public class LanguageForm : Form
    {
        public LanguageForm()
        {
            InitializeComponent();
            // The list allows no typing, and preselecting the first item means it always has a
            // selection, so 确定 never stores an empty name.
            comboLanguage.SelectedIndex = 0;
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            StepFactory.Language = comboLanguage.Text;
            // Setting DialogResult closes the modal dialog and hands OK back to the caller of
            // ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        #region LanguageForm generated code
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
            this.label1 = new System.Windows.Forms.Label();
            this.comboLanguage = new System.Windows.Forms.ComboBox();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "请选择软件语言：";
            // 
            // comboLanguage
            // 
            this.comboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLanguage.Items.AddRange(new object[] {
            "简体中文",
            "English"});
            this.comboLanguage.Location = new System.Drawing.Point(120, 20);
            this.comboLanguage.Name = "comboLanguage";
            this.comboLanguage.Size = new System.Drawing.Size(150, 20);
            this.comboLanguage.TabIndex = 1;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(110, 65);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 25);
            this.btn_OK.TabIndex = 2;
            this.btn_OK.Text = "确定";
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(195, 65);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 25);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "取消";
            // 
            // LanguageForm
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(290, 105);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.comboLanguage);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LanguageForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择语言";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Label label1;
        private ComboBox comboLanguage;
        private Button btn_OK;
        private Button btn_Cancel;
    }
}
