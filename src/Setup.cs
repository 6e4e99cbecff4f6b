/*
 * Runs the setup program. Main checks the registry for an existing install and, if it finds one,
 * asks whether to overwrite it. The user then has to pass the hasRun check, retrying through
 * RetryForm if needed, and LanguageForm must return OK before SetupMainForm runs as the main
 * window. Whether setup runs or the user cancels, Main opens or creates a named semaphore and
 * releases it once. NoticeForm is a borderless notice whose link raises DownloadDotnetEvent and
 * opens a download address.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using Microsoft.Win32;
using LinkManager;
using System.Threading;
using System.Drawing.Drawing2D;
using Setup1.MyControl;
using System.ComponentModel;

namespace Setup1
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (IsNotInstalled())
            {
                if (hasRun())
                {
                    if (new LanguageForm().ShowDialog() == DialogResult.OK)
                    {
                        Application.Run(new SetupMainForm());
                    }
                }
            }
            else
            {
                if (MessageBox.Show("本地已安装该软件，是否覆盖？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)==DialogResult.Yes)
                {
                    if (hasRun())
                    {
                        if (new LanguageForm().ShowDialog() == DialogResult.OK)
                        {
                            Application.Run(new SetupMainForm());
                        }
                    }
                    
                }
            }
            // Reached on every exit path from the checks above, including when the user declines
            // to overwrite or cancels a dialog.
            Semaphore semaphore = new Semaphore(0, 1, "MelrorixEditorSemaphore");
            semaphore.Release();
        }
        private static bool hasRun()
        {
            // Each failed check shows RetryForm. OK repeats the check by recursion; any other
            // result returns false, and Main then ends without the setup window.
            if(!LinkManager.Link.hasRun())
            {
                if(new RetryForm().ShowDialog()==DialogResult.OK)
                return hasRun();
                else return false;
            }
            else return true;
        }
        /// <summary>
        /// Returns true when the tool is not installed: the key is missing or MelrorixEditorPath is
        /// empty. Main treats false as already installed and asks before overwriting.
        /// </summary>
        private static bool IsNotInstalled()
        {
            // The key is opened writable. A key whose path value is missing still counts as not
            // installed, because GetValue then returns the empty-string default.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\MelrorixEditor", true);
            if (key == null)
            {
                //没有安装该软件
                return true;   
            }
            else
            {
                if (key.GetValue("MelrorixEditorPath", "").ToString() == "")
                {
                    return true;
                    //没有安装该软件
                }
                else
                {
                    return false;
                    //安装改软件
                }
            }
        }
        
    }

    public class NoticeForm : Form
    {
        public event EventHandler DownloadDotnetEvent;
        /// <summary>
        /// Setting true raises DownloadDotnetEvent every time, even when it is already true, and
        /// then stores the value; setting false only stores it.
        /// </summary>
        public bool Downloaded
        {
            get
            {
                return downloaded;
            }
            set
            {
                if (value)
                {
                    if (null != DownloadDotnetEvent)
                    {
                        DownloadDotnetEvent(this, new EventArgs());
                    }
                }
                downloaded = value;
            }
        }
        private bool downloaded = false;
        public NoticeForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 下载完成之后执行安装文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkDownloadDotnet_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Setting Downloaded first means DownloadDotnetEvent subscribers run before
            // Process.Start.
            Downloaded = true;
            // The label holds a single link, so writing the address into Links[0] makes it the
            // e.Link.LinkData passed to Process.Start.
            linkDownloadDotnet.Links[0].LinkData = MyEnvironment.Dotnet3_5_DownloadAdress;
            Process.Start(e.Link.LinkData.ToString());
        }

        #region NoticeForm generated code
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
        /// Builds the fixed 420 by 240 borderless layout and wires LinkClicked, the only route into
        /// the download handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.label_line = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.linkDownloadDotnet = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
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
            this.label2.Text = "安装须知：";
            // 
            // label_line
            // 
            this.label_line.BackColor = System.Drawing.Color.Silver;
            this.label_line.Location = new System.Drawing.Point(12, 49);
            this.label_line.Name = "label_line";
            this.label_line.Size = new System.Drawing.Size(400, 1);
            this.label_line.TabIndex = 14;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(248)))));
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(12, 64);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(396, 75);
            this.textBox1.TabIndex = 15;
            this.textBox1.Text = "使用搜狗推广管家需要您的电脑安装.NET Framework 3.5。\r\n\r\n您的电脑尚未安装该程序，请点击下面的下载程序进行下载并安装。";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Setup1.Properties.Resources.dotNet3_5;
            this.pictureBox1.Location = new System.Drawing.Point(14, 145);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(19, 17);
            this.pictureBox1.TabIndex = 16;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(40, 148);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 12);
            this.label1.TabIndex = 17;
            this.label1.Text = ".NET Framework 3.5";
            // 
            // linkDownloadDotnet
            // 
            this.linkDownloadDotnet.AutoSize = true;
            this.linkDownloadDotnet.Location = new System.Drawing.Point(160, 148);
            this.linkDownloadDotnet.Name = "linkDownloadDotnet";
            this.linkDownloadDotnet.Size = new System.Drawing.Size(53, 12);
            this.linkDownloadDotnet.TabIndex = 18;
            this.linkDownloadDotnet.TabStop = true;
            this.linkDownloadDotnet.Text = "点击下载";
            this.linkDownloadDotnet.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDownloadDotnet_LinkClicked);
            // 
            // NoticeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(248)))));
            this.ClientSize = new System.Drawing.Size(420, 240);
            this.Controls.Add(this.linkDownloadDotnet);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label_line);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "NoticeForm";
            this.Text = "NoticeForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        #endregion
        private Label label2;
        private Label label_line;
        private TextBox textBox1;
        private PictureBox pictureBox1;
        private Label label1;
        private LinkLabel linkDownloadDotnet;
    }
}
