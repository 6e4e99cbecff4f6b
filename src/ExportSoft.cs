/*
 * Copies the application's embedded resources onto disk under StepFactory.SystemPath, then makes
 * sure a VC++ runtime is present, reporting every step to listeners. One shared instance comes
 * from GetInstance. Callers subscribe to InstallEvent for per-item progress text and to
 * InstallCompleteEvent for the final signal, then call outPutsogouSystemFile. Directories are
 * created before any file is written. Byte and string resources go through the createFile
 * overloads, and images go through createImageFile. DeleteFile walks the same target folder to
 * remove what is there.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Setup1.Properties;
using System.Drawing;
using Setup1.MyTextBox;
using System.Drawing.Imaging;

namespace Setup1
{
    public class ExportSoft
    {
        /// <summary>
        /// Created lazily by GetInstance, so every caller of GetInstance raises and receives events
        /// on this one object.
        /// </summary>
        private static ExportSoft export = null;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call,
        /// so subscribers attached once keep receiving events.
        /// </summary>
        public static ExportSoft GetInstance()
        {
            if (null == export)
            {
                export = new ExportSoft();
            }

            return export;
        }

        /// <summary>
        /// Raised through ActiveEvent once for the directory batch, once per file and for each
        /// runtime message. Only text travels in InstallEventArgs.InstallInfo, with no count or
        /// total.
        /// </summary>
        public event InstallDelegate InstallEvent;
        /// <summary>
        /// Raised once at the very end of outPutsogouSystemFile, and only when no write before it
        /// threw.
        /// </summary>
        public event InstallDelegate InstallCompleteEvent;

        /// <summary>
        /// Runs the whole install in sequence on the calling thread. Only the runtime install
        /// catches exceptions, so a failing write propagates out of this method and
        /// InstallCompleteEvent is not raised.
        /// </summary>
        public void outPutsogouSystemFile(object obj)
        {
            string systemPath = StepFactory.SystemPath;

            // DirectoryInfo.Create also makes missing parents, so SystemPath\DB\Template creates
            // SystemPath and SystemPath\DB as well. These folders must exist before the FileStream
            // calls below, which do not create folders.
            createDirectory(systemPath + @"\DB\Template");
            createDirectory(systemPath + @"\x86");
            createDirectory(systemPath + @"\x64");
            ActiveEvent("创建目录");



            // Every target from here on is a plain concatenation, so the trailing separator is
            // required: with SystemPath C:\App, "NPOI.dll" becomes C:\App\NPOI.dll and
            // @"DB\Template\ExportTemplate.xls" becomes C:\App\DB\Template\ExportTemplate.xls.
            systemPath += @"\";

            // Each write is followed by one ActiveEvent carrying the file name, so progress
            // messages arrive in the same order as these calls.
            createFile(Resources.MelrorixEditor, systemPath + "MelrorixEditor.exe");
            ActiveEvent("MelrorixEditor.exe");

            createFile(Resources.System_Data_SQLite, systemPath + "System.Data.SQLite.dll");
            ActiveEvent("System.Data.SQLite.dll");

            createFile(Resources.Melrorix_Present, systemPath + "Melrorix.Present.dll");
            ActiveEvent("Melrorix.Present.dll");

            createFile(Resources.Melrorix_MyControl, systemPath + "Melrorix.MyControl.dll");
            ActiveEvent("Melrorix.MyControl.dll");

            createFile(Resources.Melrorix_Language, systemPath + "Melrorix.Language.dll");
            ActiveEvent("Melrorix.Language.dll");

            // The createFile overload that runs depends on the resource's type: a byte[] is
            // written raw, and a string is written as UTF-8 text.
            createFile(Resources.Setting, systemPath + "Setting.xml");
            ActiveEvent("Setting.xml");

            createFile(Resources.Newtonsoft_Json, systemPath + "Newtonsoft.Json.dll");
            ActiveEvent("Newtonsoft.Json.dll");

            createFile(Resources.ICSharpCode_SharpZipLib, systemPath + "ICSharpCode.SharpZipLib.dll");
            ActiveEvent("ICSharpCode.SharpZipLib.dll");

            createFile(Resources.Uninstall, systemPath + "Uninstall.exe");
            ActiveEvent("Uninstall.exe");

            createFile(Resources.Update, systemPath + "Update.exe");
            ActiveEvent("Update.exe");

            createFile(Resources.log4net, systemPath + "log4net.dll");
            ActiveEvent("log4net.dll");

            createFile(Resources.Miredor_LogConfig, systemPath + "Melrorix.LogConfig.xml");
            ActiveEvent("Melrorix.LogConfig.xml");

            createFile(Resources.Melrorix_Windows, systemPath + "Melrorix.Windows.dll");
            ActiveEvent("Melrorix.Windows.dll");

            // Images are re-encoded rather than copied byte for byte. These calls pass an explicit
            // JPEG or PNG format, while the logo, xi_tb and deleteSearch calls below use the
            // two-argument overload.
            createImageFile(Resources.phone_bg, systemPath + "phone_bg.jpg", ImageFormat.Jpeg);
            ActiveEvent("phone_bg.jpg");

            createImageFile(Resources.phone_bg_strong, systemPath + "phone_bg_strong.jpg", ImageFormat.Jpeg);
            ActiveEvent("phone_bg_strong.jpg");

            createImageFile(Resources.mb_supercrow_app, systemPath + "mb_supercrow_app.jpg", ImageFormat.Jpeg);
            ActiveEvent("mb_supercrow_app.jpg");

            createImageFile(Resources.mb_activity_logo, systemPath + "mb_activity_logo.jpg", ImageFormat.Jpeg);
            ActiveEvent("mb_activity_logo.jpg");

            createImageFile(Resources.phone2_bg, systemPath + "phone2_bg.png", ImageFormat.Png);
            ActiveEvent("phone2_bg.png");

            createImageFile(Resources.logo, systemPath + "logo.png");
            ActiveEvent("logo.png");

            createImageFile(Resources.xi_tb, systemPath + "xi_tb.png");
            ActiveEvent("xi_tb.png");

            createImageFile(Resources.deleteSearch, systemPath + "deleteSearch.png");
            ActiveEvent("deleteSearch.png");


            createFile(Resources.NPOI, systemPath + "NPOI.dll");
            ActiveEvent("NPOI.dll");

            createFile(Resources.NPOI_OOXML, systemPath + "NPOI.OOXML.dll");
            ActiveEvent("NPOI.OOXML.dll");

            createFile(Resources.NPOI_OpenXml4Net, systemPath + "NPOI.OpenXml4Net.dll");
            ActiveEvent("NPOI.OpenXml4Net.dll");

            createFile(Resources.NPOI_OpenXmlFormats, systemPath + "NPOI.OpenXmlFormats.dll");
            ActiveEvent("NPOI.OpenXmlFormats.dll");

            createFile(Resources.ImportRecord, systemPath + "ImportRecord.xml");
            ActiveEvent("ImportRecord.xml");

            createFile(Resources.region_config, systemPath + "region-config.xml");
            ActiveEvent("region-config.xml");

            createFile(Resources.popualize_smallaccount_city_config, systemPath + "popualize_smallaccount_city-config.xml");
            ActiveEvent("popualize_smallaccount_city-config.xml");

            createFile(Resources.MelrorixEditor_exe, systemPath + "MelrorixEditor.exe.config");
            ActiveEvent("MelrorixEditor.exe.config");

            createFile(Resources.Uninstall_exe, systemPath + "Uninstall.exe.config");
            ActiveEvent("Uninstall.exe.config");

            createFile(Resources.Log, systemPath + "Log.xml");
            ActiveEvent("Log.xml");

            createFile(Resources.SG_API_Melrorix, systemPath + "SG.API.Melrorix.dll");
            ActiveEvent("SG.API.Melrorix.dll");

            createFile(Resources.SG_API_Melrorix_XmlSerializers, systemPath + "SG.API.Melrorix.XmlSerializers.dll");
            ActiveEvent("SG.API.Melrorix.XmlSerializers.dll");

            createFile(Resources.SG_Bll, systemPath + "SG.Bll.dll");
            ActiveEvent("SG.Bll.dll");

            createFile(Resources.SG_Common, systemPath + "SG.Common.dll");
            ActiveEvent("SG.Common.dll");

            createFile(Resources.SG_BizConstants, systemPath + "SG.BizConstants.dll");
            ActiveEvent("SG.BizConstants.dll");

            createFile(Resources.SG_DalSqlite, systemPath + "SG.DalSqlite.dll");
            ActiveEvent("SG.DalSqlite.dll");

            createFile(Resources.System_Windows_Forms_DataVisualization, systemPath + "System.Windows.Forms.DataVisualization.dll");
            ActiveEvent("System.Windows.Forms.DataVisualization.dll");

            createFile(Resources.SG_Log, systemPath + "SG.Log.dll");
            ActiveEvent("SG.Log.dll");

            createFile(Resources.SG_Model, systemPath + "SG.Model.dll");
            ActiveEvent("SG.Model.dll");

            // The DB and DB\Template targets rely on the folders created at the top of this
            // method.
            createFile(Resources.MelrorixConfig, systemPath + @"DB\MelrorixConfig.dll");
            ActiveEvent("MelrorixConfig.dll");

            createFile(Resources.MelrorixData, systemPath + @"DB\MelrorixData.dll");
            ActiveEvent("MelrorixData.dll");

            createFile(Resources.AccountInfoExport, systemPath + @"DB\Template\AccountInfoExport.html");
            ActiveEvent("AccountInfoExport.html");

            createFile(Resources.批量新增, systemPath + @"DB\Template\批量新增.xlsx");
            ActiveEvent("批量新增.xlsx");

            createFile(Resources.批量修改, systemPath + @"DB\Template\批量修改.xlsx");
            ActiveEvent("批量修改.xlsx");

            createFile(Resources.ExportTemplate, systemPath + @"DB\Template\ExportTemplate.xls");
            ActiveEvent("ExportTemplate.xls");

            createFile(Resources.ExportTemplate1, systemPath + @"DB\Template\ExportTemplate.xlsx");
            ActiveEvent("ExportTemplate.xlsx");

            createFile(Resources.pluginsList, systemPath + "pluginsList.xml");
            ActiveEvent("pluginsList.xml");

            createImageFile(Resources.phonestyle_logo_phone, systemPath + "phonestyle_logo_phone.jpg", ImageFormat.Jpeg);
            ActiveEvent("phonestyle_logo_phone.jpg");
            createFile(Resources.NLog, systemPath + "NLog.dll");
            ActiveEvent("NLog.dll");
            createFile(Resources.NLogConfig, systemPath + "NLog.config");
            ActiveEvent("NLog.config");

            createFile(Resources.TraceFramework, systemPath + "TraceFramework.dll");
            ActiveEvent("TraceFramework.dll");

            // The x86 and x64 copies share one file name in separate folders, so the progress
            // labels add a suffix to tell the two messages apart.
            createFile(Resources._86_SG_Security, systemPath + @"x86\SG.Security.dll");
            ActiveEvent("SG.Security_86.dll");

            createFile(Resources._64_SG_Security, systemPath + @"x64\SG.Security.dll");
            ActiveEvent("SG.Security_64.dll");

            createFile(Resources._86_SQLite_Interop, systemPath + @"x86\SQLite.Interop.dll");
            ActiveEvent("SQLite_Interop_86.dll");

            createFile(Resources._64_SQLite_Interop, systemPath + @"x64\SQLite.Interop.dll");
            ActiveEvent("SQLite_Interop_64.dll");

            // Runs after every file is on disk and before the completion event. It does not throw,
            // because its own catch turns failures into progress text.
            InstallVCRedist();

            //最终完成
            if (null != InstallCompleteEvent)
            {
                // Completion is reported even if the runtime install failed, since that failure
                // shows up only as an InstallEvent message.
                InstallEventArgs argsc = new InstallEventArgs();
                argsc.InstallInfo = "完成";
                InstallCompleteEvent(this, argsc);
            }
        }

        /// <summary>
        /// Acts only when GetVCRedistVersion reports the VC10 runtime missing; otherwise it returns
        /// without raising any event.
        /// </summary>
        private void InstallVCRedist()
        {
            bool vc10 = GetVCRedistVersion.IfVC10Installed();
            if (!vc10)
            {
                ActiveEvent("正在安装 VC++ Runtime");
                try
                {
                    // Picks the installer by the bitness of this process, not of the OS: a 64-bit
                    // process yields vcredist_x64.exe, a 32-bit one vcredist_x86.exe.
                    string filename = String.Format("vcredist_x{0}.exe", Environment.Is64BitProcess ? 64 : 86);
                    // A fresh GUID-named folder under the temp path keeps the download from
                    // colliding with an existing file of the same name.
                    string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                    Directory.CreateDirectory(dir);
                    string filepath = Path.Combine(dir, filename);
                    // The OR adds TLS 1.2 to the protocols already enabled instead of replacing
                    // them, so the HTTPS download can negotiate it.
                    System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
                    System.Net.WebClient client = new System.Net.WebClient();
                    client.DownloadFile("https://downloads.example/runtime/" + filename, filepath);
                    // Runs the installer silently with no reboot and blocks this thread until it
                    // exits. Exit code 0 is reported as success; any other code is put into the
                    // failure message.
                    var p = System.Diagnostics.Process.Start(filepath, "/install /quiet /norestart");
                    p.WaitForExit();
                    int exit = p.ExitCode;
                    string msg = exit == 0 ? "VC++ Runtime 安装成功" : String.Format("VC++ Runtime 安装失败，错误码：{0}", exit);
                    ActiveEvent(msg);
                }
                catch (System.Exception ex)
                {
                    // Failures in the download, the process start or the wait all land here and
                    // become a progress message, so the caller's sequence continues.
                    string msg = String.Format("VC++ Runtime 安装失败，错误信息：{0}", ex.Message);
                    ActiveEvent(msg);
                }
            }
        }

        /// <summary>
        /// Writes raw bytes to the path after removing any existing file. The parent folder must
        /// already exist, or the FileStream constructor throws DirectoryNotFoundException. An empty
        /// array yields a zero-length file.
        /// </summary>
        private void createFile(byte[] bytes, string file)
        {
            //指定文件路径
            System.IO.FileInfo file1 = new System.IO.FileInfo(file);
            if (file1.Exists == true) 
            { 
                file1.Delete(); 
            }

            using (System.IO.FileStream fs = new System.IO.FileStream(file, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                fs.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Saves without naming a format, so the encoding is left to the Bitmap rather than taken
        /// from the file extension.
        /// </summary>
        private void createImageFile(Image image, string file)
        {
            //指定文件路径
            System.IO.FileInfo file1 = new System.IO.FileInfo(file);
            if (file1.Exists == true) 
            { 
                file1.Delete(); 
            }

            // Drawing the image into a new Bitmap gives a separate object that the using block
            // disposes after saving; the resource Image passed in is left as it is.
            using (Bitmap bitmap = new Bitmap(image))
            {
                // Image.Save hands the path to libgdiplus, which MONO_IOMAP does not map.
                bitmap.Save(file.Replace('\\', Path.DirectorySeparatorChar));
            }
        }

        /// <summary>
        /// Same as the two-argument variant, except the encoder is fixed by format, for example
        /// ImageFormat.Jpeg for the .jpg targets.
        /// </summary>
        private void createImageFile(Image image, string file, ImageFormat format)
        {
            //指定文件路径
            System.IO.FileInfo file1 = new System.IO.FileInfo(file);
            if (file1.Exists == true)
            {
                file1.Delete();
            }

            using (Bitmap bitmap = new Bitmap(image))
            {
                // Image.Save hands the path to libgdiplus, which MONO_IOMAP does not map.
                bitmap.Save(file.Replace('\\', Path.DirectorySeparatorChar), format);
            }
        }

        /// <summary>
        /// Creates the folder and any missing parents. An existing folder is left untouched, so
        /// running the install again does not fail here.
        /// </summary>
        private void createDirectory(string path)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            if (!directoryInfo.Exists)
            {
                directoryInfo.Create();
            }
        }

        /// <summary>
        /// FileMode.Create replaces any existing content. Passing Encoding.UTF8 makes StreamWriter
        /// write a byte order mark before the text.
        /// </summary>
        private void createFile(string str, string file)
        {
            using (FileStream fileStream = new FileStream(file, FileMode.Create, FileAccess.Write))
            using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
            {
                streamWriter.Write(str);
                streamWriter.Flush();
            }
        }

        /// <summary>
        /// Wraps the message in InstallEventArgs and raises InstallEvent. With no subscriber, the
        /// message is dropped.
        /// </summary>
        private void ActiveEvent(string str)
        {
            if (null != InstallEvent)
            {
                InstallEventArgs args = new InstallEventArgs();
                args.InstallInfo = str;
                InstallEvent(this, args);
            }
        }

        /// <summary>
        /// Clears everything under StepFactory.SystemPath, not only the files this class wrote.
        /// </summary>
        public void DeleteFile()
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(StepFactory.SystemPath);
            DeleteFile(directoryInfo);
        }

        /// <summary>
        /// Deletes the files at each level, then recurses into every subfolder. The folders
        /// themselves, including dinfo, remain as empty directories. A missing dinfo makes GetFiles
        /// throw.
        /// </summary>
        public void DeleteFile(DirectoryInfo dinfo)
        {
            FileInfo[] infos = dinfo.GetFiles();
            foreach (var info in infos)
            {
                info.Delete();
            }

            DirectoryInfo[] dinfos = dinfo.GetDirectories();
            foreach (var info in dinfos)
            {
                DeleteFile(info);
            }
        }
    }
}
