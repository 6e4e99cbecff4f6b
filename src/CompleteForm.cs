/*
 * Final wizard page: a borderless form that reports success and shows the folder the software went
 * into, read from the shared StepFactory.SystemPath.
 */
using System;
using System.Windows.Forms;
using Setup1.MyTextBox;

namespace Setup1
{
    /// <summary>
    /// The last page: the install is complete, and in which folder.
    /// </summary>
    public class CompleteForm : Form
    {
        public CompleteForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read on Load, so the label shows SystemPath as it stands when the page is first shown,
        /// not when the form was built.
        /// </summary>
        private void CompleteForm_Load(object sender, EventArgs e)
        {
            labelFolder.Text = StepFactory.SystemPath;
        }

        #region CompleteForm generated code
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
            this.label2 = new System.Windows.Forms.Label();
            this.label_line = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelFolder = new System.Windows.Forms.Label();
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
            this.label2.Text = "安装完成";
            // 
            // label_line
            // 
            this.label_line.BackColor = System.Drawing.Color.Silver;
            this.label_line.Location = new System.Drawing.Point(12, 49);
            this.label_line.Name = "label_line";
            this.label_line.Size = new System.Drawing.Size(400, 1);
            this.label_line.TabIndex = 14;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 12);
            this.label1.TabIndex = 15;
            this.label1.Text = "软件已成功安装到以下文件夹：";
            // 
            // labelFolder
            // 
            this.labelFolder.Location = new System.Drawing.Point(12, 92);
            this.labelFolder.Name = "labelFolder";
            this.labelFolder.Size = new System.Drawing.Size(396, 36);
            this.labelFolder.TabIndex = 16;
            // 
            // CompleteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(248)))));
            this.ClientSize = new System.Drawing.Size(420, 240);
            this.Controls.Add(this.labelFolder);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_line);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CompleteForm";
            this.Text = "CompleteForm";
            this.Load += new System.EventHandler(this.CompleteForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Label label2;
        private Label label_line;
        private Label label1;
        private Label labelFolder;
    }
}
