/*
 * Path page whose text box is the single source for StepFactory.SystemPath. Every edit, typed or
 * from the folder browser, flows through TextChanged into it.
 */
using System;
using System.Windows.Forms;
using Setup1.MyTextBox;

namespace Setup1
{
    /// <summary>
    /// The path page: the text box keeps StepFactory.SystemPath equal to what it shows, and 浏览
    /// puts a chosen folder there.
    /// </summary>
    public class SelectForm : Form
    {
        public SelectForm()
        {
            InitializeComponent();
            // Assigned after InitializeComponent has wired TextChanged, so if the text changes the
            // handler writes the same value back and the two stay equal.
            textPath.Text = StepFactory.SystemPath;
        }

        private void textPath_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke with no checking here, so partial or empty text, such as
            // "C", becomes the path until it is edited further.
            StepFactory.SystemPath = textPath.Text;
        }

        private void btn_Browse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    textPath.Text = dialog.SelectedPath;
                }
            }
        }

        #region SelectForm generated code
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
            this.textPath = new System.Windows.Forms.TextBox();
            this.btn_Browse = new System.Windows.Forms.Button();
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
            this.label2.Text = "安装位置：";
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
            this.label1.Size = new System.Drawing.Size(185, 12);
            this.label1.TabIndex = 15;
            this.label1.Text = "请选择软件的安装文件夹：";
            // 
            // textPath
            // 
            this.textPath.Location = new System.Drawing.Point(12, 92);
            this.textPath.Name = "textPath";
            this.textPath.Size = new System.Drawing.Size(316, 21);
            this.textPath.TabIndex = 16;
            this.textPath.TextChanged += new System.EventHandler(this.textPath_TextChanged);
            // 
            // btn_Browse
            // 
            this.btn_Browse.Location = new System.Drawing.Point(336, 90);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Size = new System.Drawing.Size(75, 25);
            this.btn_Browse.TabIndex = 17;
            this.btn_Browse.Text = "浏览";
            this.btn_Browse.UseVisualStyleBackColor = true;
            this.btn_Browse.Click += new System.EventHandler(this.btn_Browse_Click);
            // 
            // SelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(248)))));
            this.ClientSize = new System.Drawing.Size(420, 240);
            this.Controls.Add(this.btn_Browse);
            this.Controls.Add(this.textPath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_line);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SelectForm";
            this.Text = "SelectForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Label label2;
        private Label label_line;
        private Label label1;
        private TextBox textPath;
        private Button btn_Browse;
    }
}
