/*
 * Drives the launcher's update flow as a state machine kept in AppManager.Instance.AppState.
 * UpdateState is installed as AppManager's state-change callback, and the code moves between steps
 * by assigning AppState. At startup a background thread fetches the version JSON, falling back to
 * a cached copy, and sets CheckVersion. The 250 ms timer then runs RunCheckVersion, which starts a
 * launcher or game download. The timer re-assigns the download state on each tick so UpdateState
 * redraws progress, then moves through unzip, WaitRun and Run, which starts the game and exits. A
 * finished launcher update instead ends in a generated batch script.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;
using LitJson;
using BlessGlobalLauncher.Scripts;
using BlessGlobalLauncher.ResetModule;
using System.Text;
using System.Threading;

namespace BlessGlobalLauncher
{
    public partial class LauncherMainForm : Form
    {
        /// <summary>
        /// One client serves every download. UpdateState reads its curLoadInfo for sizes, percent
        /// and path, FormClosing saves its data, and SetProgress resets that data once unzipping
        /// completes.
        /// </summary>
        DownLoadWebClient webClient = new DownLoadWebClient();

        FontManager fontManager;
        /// <summary>
        /// Counts timer ticks in the CheckVersion and WaitRun branches of timer1_Tick so that each
        /// waits two ticks (about 500 ms at the 250 ms interval) before acting. UpdateState resets
        /// it to 0 on entering WaitRun.
        /// </summary>
        int delayIndex = 0;
        /// <summary>
        /// Cached delegate for the three-argument SetProgress. It is created on the first unzip
        /// callback and reused for every later Invoke.
        /// </summary>
        Action<int, int, string> changePercent = null;


        public LauncherMainForm()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            // Runs after InitializeComponent because it uses the designer-created controls, and it
            // starts the timer and the version request before the form is shown.
            InitForm();
        }


        void InitForm()
        {

            Icon = Properties.Resources.icon;
            Background.SizeMode = PictureBoxSizeMode.StretchImage;
            Background.Image = Properties.Resources.background;
            Text = ConfigData.GetValue(2000);

            // The callback is registered before the state is first assigned, so setting Normal two
            // lines later already runs UpdateState and shows tip 2014 with the bar at 10.
            AppManager.Instance.onAppStateChange = new AppManager.EAppStateDelegate(UpdateState);
            SetBackgroundColor();
            AppManager.Instance.AppState = EAppState.Normal;

            fontManager = new FontManager();
            // Both labels keep their designer font size and take only the family that FontManager
            // returns for "text".
            versionLab.Font = new System.Drawing.Font(fontManager.GetFont("text"), versionLab.Font.Size);
            Util.LogOut();
            versionLab.Text = ConfigData.GetValue(2001, AppManager.Instance.Version.localAppVersion);

            tipsLab.Font = new System.Drawing.Font(fontManager.GetFont("text"), tipsLab.Font.Size);

            timer1.Start();
            WebRequestVersion();
        }

        void SetBackgroundColor()
        {
            // A Transparent WinForms label paints its parent's background, so making the
            // PictureBox the parent lets the picture show through instead of the form's
            // background.
            tipsLab.Parent = Background;
            tipsLab.BackColor = System.Drawing.Color.Transparent;
            versionLab.Parent = Background;
            versionLab.BackColor = System.Drawing.Color.Transparent;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // version.txt holds two lines, the app version and then the game version. The same
            // file is rewritten in WaitRun and after a launcher update.
            string path = Path.Combine(AppManager.Instance.setupPath, "version.txt");
            if (File.Exists(path))
            {
                using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
                {
                    string content = sr.ReadToEnd();
                    // Removing '\r' before splitting on '\n' lets files with either CRLF or LF
                    // endings give the same values. A file with fewer than two lines makes vers[1]
                    // throw.
                    content = content.Replace("\r", "");
                    BlessGlobalLauncher.Log.LogSys.Log("本地版本资源{0}", content);
                    string[] vers = content.Split('\n');
                    AppManager.Instance.Version.SetLocalVersionData(vers[0], vers[1]);
                }
            }
            else
            {
                // On first run the file is created from the versions AppManager already holds, so
                // the next start finds it.
                using (StreamWriter sw = new StreamWriter(path, false, Encoding.UTF8))
                {
                    sw.WriteLine(AppManager.Instance.Version.localAppVersion);
                    sw.WriteLine(AppManager.Instance.Version.localGameVersion);
                    sw.Flush();
                    sw.Dispose();
                }
            }

            versionLab.Text = ConfigData.GetValue(2001, AppManager.Instance.Version.appVersion);
        }

        void WebRequestVersion()
        {
            // The request thread hands its answer to the form with Invoke, which needs the window handle.
            CreateHandle();
            Thread rethread = new Thread(GetVersionFromNet);
            rethread.Start();
        }

        void GetVersionFromNet()
        {
            // The request URL comes from config key 2002 with every '~' turned into '='.
            string url = ConfigData.GetValue(2002).Replace('~', '=');
            try
            {

                HttpWebRequest wbRequest = (HttpWebRequest)WebRequest.Create(url);
                wbRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; QQWubi 133; SLCC2; .NET CLR 2.0.50727; .NET CLR 3.5.30729; .NET CLR 3.0.30729; Media Center PC 6.0; CIBA; InfoPath.2)";
                wbRequest.Method = "GET";
                // The 10000 ms timeout bounds the wait at 10 seconds before the cache fallback in
                // the catch block takes over.
                wbRequest.Timeout = 10000;
                WebResponse response = wbRequest.GetResponse();
                Stream responseStream = response.GetResponseStream();
                using (StreamReader sr = new StreamReader(responseStream, Encoding.UTF8))
                {
                    var restr = sr.ReadToEnd();
                    Log.LogSys.Log("网络版本资源{0}\t\n----->{1}", url, restr);

                    // The raw response is stored in the cache folder so a later run that cannot
                    // reach the server can still read version data.
                    string savePath = Path.Combine(AppManager.Instance.cachePath, "version.txt");
                    using (StreamWriter sw = new StreamWriter(savePath, false, Encoding.UTF8))
                    {
                        sw.Write(restr);
                        sw.Flush();
                    }
                    // JSON parsing, the version update and the switch to CheckVersion run on the
                    // UI thread. Setting CheckVersion is what lets timer1_Tick start
                    // RunCheckVersion.
                    this.Invoke(new Action<string>((string json) =>
                    {
                        JsonData jd = JsonMapper.ToObject(json);
                        AppManager.Instance.Version.SetVersionData(jd);
                        AppManager.Instance.AppState = EAppState.CheckVersion;
                        versionLab.Text = ConfigData.GetValue(2001, AppManager.Instance.Version.appVersion);
                    }), restr);
                }

            }
            catch (Exception ex)
            {
                // Invoke rethrows exceptions raised inside its delegate, so malformed JSON lands
                // here too, along with network and file errors.
                Log.LogSys.LogError("请求version信息失败: {0}", ex.ToString());
                // The launcher was closed while it waited: nothing is left to show the answer on.
                if (IsDisposed)
                    return;
                string savePath = Path.Combine(AppManager.Instance.cachePath, "version.txt");
                if (File.Exists(savePath))
                {
                    using (StreamReader sr = new StreamReader(savePath, System.Text.Encoding.UTF8))
                    {
                        string restr = sr.ReadToEnd();
                        this.Invoke(new Action<string>((string json) =>
                        {
                            JsonData jd = JsonMapper.ToObject(json);
                            AppManager.Instance.Version.SetVersionData(jd);
                            AppManager.Instance.AppState = EAppState.CheckVersion;
                            versionLab.Text = ConfigData.GetValue(2001, AppManager.Instance.Version.appVersion);
                        }), restr);
                    }
                }
                else
                {
                    // With no cached copy, OK on the message box exits with code 1. Any other
                    // result leaves the state at Normal, and the timer does nothing further.
                    this.Invoke(new Action(() =>
                    {
                        DialogResult ret = MessageBoxEx.Show(this, ConfigData.GetValue(2003) + "\n" + ex.Message, ConfigData.GetValue(1008));
                        if (ret == DialogResult.OK)
                            Environment.Exit(1);
                    }));
                }

            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {

            AppManager.Instance.SetForeground(true);
            EAppState appState = AppManager.Instance.AppState;
            // Download data is saved before the question is asked, so it is stored whether the
            // user confirms or cancels. Cancel keeps the form open and skips disposing the client.
            if (appState == EAppState.DownLoadGame || appState == EAppState.DownLoadApp)
            {
                if (webClient != null)
                    webClient.SaveDownloadData();
                DialogResult ret = MessageBoxEx.Show(this, ConfigData.GetValue(2004), ConfigData.GetValue(2005), MessageBoxButtons.OKCancel);
                if (ret == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }
            DisposeWebClient();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            switch (AppManager.Instance.AppState)
            {
                case EAppState.CheckVersion:
                    // With delayIndex at 0 the first two ticks return (0 < 2, 1 < 2), and the
                    // third runs the check about 500 ms after the state was set.
                    if (delayIndex++ < 2) return;
                    RunCheckVersion();
                    break;
                case EAppState.DownLoadApp:
                case EAppState.DownLoadGame:
                    {
                        // Assigning the same value again makes AppManager call UpdateState, which
                        // redraws the download progress every 250 ms.
                        AppManager.Instance.AppState = AppManager.Instance.AppState;
                        break;
                    }
                case EAppState.WaitRun:
                    {
                        if (delayIndex++ < 2) return;
                        break;
                    }
            }
        }


        /// <summary>
        /// The switch reads the current AppState, while the appState argument decides which unzip
        /// state follows a finished download.
        /// </summary>
        void UpdateState(EAppState appState)
        {
            switch (AppManager.Instance.AppState)
            {
                case EAppState.Normal:
                    {
                        SetTipsLab(2014);
                        progressBar1.Value = 10;
                        break;
                    }
                case EAppState.CheckVersion:
                    {

                        SetTipsLab(2015);
                        progressBar1.Value = 20;
                        break;
                    }
                case EAppState.DownLoadApp:
                case EAppState.DownLoadGame:
                    {
                        webClient.curLoadInfo.Ticks();
                        Console.WriteLine(string.Format(ConfigData.GetValue(2009), Util.SizeLong2String(webClient.curLoadInfo.LoadedFileSize), Util.SizeLong2String(webClient.curLoadInfo.TotalFileSize), webClient.curLoadInfo.GetCdTimerStr()));
                        SetTipsLab(2009, Util.SizeLong2String(webClient.curLoadInfo.LoadedFileSize), Util.SizeLong2String(webClient.curLoadInfo.TotalFileSize), webClient.curLoadInfo.GetCdTimerStr());
                        // Maps the download fraction onto 30–100 of the bar. For example,
                        // DownPercent 0.5 gives 30 + 35 = 65, and anything that would exceed 100
                        // is capped.
                        double progress = 30 + webClient.curLoadInfo.DownPercent * 70.0;
                        if (progress > 100)
                            progress = 100;
                        progressBar1.Value = (int)progress;
                        Log.LogSys.Log("IsDone={0} path={1} exists={2}", webClient.IsDone, webClient.curLoadInfo.GetPath(), File.Exists(webClient.curLoadInfo.GetPath()));
                        // Both conditions are needed: the client must report done and the file
                        // must exist. The state assignments below re-enter UpdateState for the
                        // matching unzip branch.
                        if (webClient.IsDone && File.Exists(webClient.curLoadInfo.GetPath()))
                        {
                            Log.LogSys.Log("ready to change state");
                            progressBar1.Value = 100;
                            if (appState == EAppState.DownLoadApp)
                            {
                                AppManager.Instance.AppState = EAppState.UnzipApp;
                            }
                            else if (appState == EAppState.DownLoadGame)
                            {
                                AppManager.Instance.AppState = EAppState.UnzipGame;
                            }
                        }
                        break;
                    }
                case EAppState.UnzipApp:
                    {
                        // The bar restarts at 0 because the unzip callback drives it with its own
                        // maximum through SetProgress.
                        progressBar1.Value = 0;
                        string zipPath = webClient.curLoadInfo.GetPath();
                        // Extracts into a folder named after the archive inside the load info's
                        // output path. For example, "pkg.zip" unpacks into a "pkg" subfolder.
                        string outPath = Path.Combine(webClient.curLoadInfo.GetOutPath(), Path.GetFileNameWithoutExtension(zipPath));
                        // If the archive is gone, the state returns to downloading so the timer
                        // resumes polling instead of unzipping nothing.
                        if (!File.Exists(zipPath))
                        {
                            Log.LogSys.LogError("压缩文件不存在,继续请求下载:{0},{1}", zipPath, outPath);
                            AppManager.Instance.AppState = EAppState.DownLoadApp;
                        }
                        else
                            UnzipFile(zipPath, outPath);
                        break;
                    }
                case EAppState.UnzipGame:
                    {
                        progressBar1.Value = 0;
                        string outPath = Path.Combine(AppManager.Instance.setupPath, "Game");
                        string zipPath = webClient.curLoadInfo.GetPath();
                        if (!File.Exists(zipPath))
                        {
                            Log.LogSys.LogError("压缩文件不存在,继续请求下载:{0},{1}", zipPath, outPath);
                            AppManager.Instance.AppState = EAppState.DownLoadGame;
                        }
                        else
                            UnzipFile(zipPath, outPath);
                        break;
                    }
                case EAppState.WaitRun:
                    {
                        delayIndex = 0;
                        SetProgress(100, 100);
                        SetTipsLab(2016);
                        // The server's app and game versions become the local ones, so the next
                        // start compares against what was just installed.
                        using (StreamWriter sw = new StreamWriter(Path.Combine(AppManager.Instance.setupPath, "version.txt"), false, Encoding.UTF8))
                        {
                            sw.WriteLine(AppManager.Instance.Version.appVersion);
                            sw.WriteLine(AppManager.Instance.Version.gameVersion);
                            sw.Flush();
                            sw.Dispose();
                        }
                        AppManager.Instance.AppState = EAppState.Run;
                        break;
                    }

                case EAppState.Run:
                    {

                        string bakPath = Path.Combine(AppManager.Instance.setupPath, "Game\\Build_Data\\Plugins");
                        string originalFile = Path.Combine(bakPath, "testfile.bak");
                        string tpath = Path.Combine(bakPath, "d3dcompiler_47.dll");
                        // When the .bak file exists it is renamed to d3dcompiler_47.dll in the
                        // same Plugins folder. File.Move throws if that name already exists.
                        if (File.Exists(originalFile))
                        {
                            Console.WriteLine("文件存在--------");
                            Console.WriteLine("******* 移动文件完成*********");
                            File.Move(originalFile, tpath);
                        }

                        SetTipsLab(2016);
                        // Starts the executable named by key 1003 inside gamePath, then closes the
                        // launcher.
                        string exePath = Path.Combine(AppManager.Instance.gamePath, ConfigData.GetValue(1003));
                        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                        startInfo.FileName = exePath;
                        System.Diagnostics.Process.Start(startInfo);
                        Application.Exit();
                        break;
                    }
            }
        }



        void SetTipsLab(int key, params object[] pars)
        {
            tipsLab.Text = ConfigData.GetValue(key, pars);
        }

        void RunCheckVersion()
        {
            // Max matches no case in timer1_Tick, so this check does not run again on later ticks
            // while its message boxes keep the message loop pumping.
            AppManager.Instance.AppState = EAppState.Max;
            Util.LogOut("检查Launcher版本");

            Util.LogOut(AppManager.Instance.Version.CheckAppVersion());

            // A newer launcher takes priority. The game check is skipped until the launcher has
            // updated and restarted, and declining the update exits.
            if (AppManager.Instance.Version.CheckAppVersion())
            {
                DialogResult ret = MessageBoxEx.Show(this, ConfigData.GetValue(2006, AppManager.Instance.Version.localAppVersion, AppManager.Instance.Version.appVersion), ConfigData.GetValue(2007), MessageBoxButtons.OKCancel);
                if (ret == DialogResult.OK)
                {
                    string path = Path.Combine(AppManager.Instance.setupPath, "Update");
                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);
                    webClient.DownLoadFileAsync(AppManager.Instance.Version.appUrl
                        , AppManager.Instance.Version.appName
                        , path
                        , AppManager.Instance.Version.isIgnoreAppName
                        , 0);
                    AppManager.Instance.AppState = EAppState.DownLoadApp;
                }
                else
                {
                    Application.Exit();
                }
                return;
            }

            bool result = AppManager.Instance.Version.CheckGameVersion();

            var checkZipFileComplete = CheckZipFile();
            Console.WriteLine(string.Format("checkZipFileComplete 整个压缩包是否完全{0}", checkZipFileComplete));

            // A download starts when the server's game version is newer or when any expected game
            // file is missing. Otherwise the flow goes straight to WaitRun.
            if (result || !checkZipFileComplete)
            {
                //这一步判断是不是为最新的情况，如果是新的就直接删除，如果不是新的就不删除
                string path = Path.Combine(AppManager.Instance.setupPath, "Update");
                PrepareUpdateFolder(result, path);
                webClient.DownLoadFileAsync(AppManager.Instance.Version.gameUrl,
                    AppManager.Instance.Version.gameName,
                    path,
                    AppManager.Instance.Version.isIgnoreGameName,
                    0);

                Util.LogOut("改变当前状态");
                AppManager.Instance.AppState = EAppState.DownLoadGame;
            }
            else
            {
                Log.LogSys.Log("继续往下运行了");
                AppManager.Instance.AppState = EAppState.WaitRun;
            }

        }

        /// <summary>
        /// When result is true, the Update folder is deleted with its contents and recreated empty.
        /// Otherwise existing contents are kept and the folder is only created if absent.
        /// </summary>
        void PrepareUpdateFolder(bool result, string path)
        {
            if (result)
            {
                Console.WriteLine("删除路径重新创建");
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
                Directory.CreateDirectory(path);
            }
            else
            {
                Console.WriteLine("不删除也不创建");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
        }

        /// <summary>
        /// Returns true only when both folders and all three files exist in gamePath. Their
        /// contents are not examined.
        /// </summary>
        bool CheckZipFile()
        {
            bool buildDataExist = Directory.Exists(Path.Combine(AppManager.Instance.gamePath, "Build_Data"));
            Console.WriteLine(string.Format("buildDataExist{0}", buildDataExist));
            bool monoExist = Directory.Exists(Path.Combine(AppManager.Instance.gamePath, "MonoBleedingEdge"));
            Console.WriteLine(string.Format("monoExist{0}", monoExist));
            bool buildExeExist = File.Exists(Path.Combine(AppManager.Instance.gamePath, ConfigData.GetValue(1003)));
            Console.WriteLine(string.Format("buildExeExist{0}", buildExeExist));
            bool unityCrashHandler32Exist = File.Exists(Path.Combine(AppManager.Instance.gamePath, "UnityCrashHandler32.exe"));
            Console.WriteLine(string.Format("unityCrashHandler32Exist{0}", unityCrashHandler32Exist));
            bool unityPlayerDllExist = File.Exists(Path.Combine(AppManager.Instance.gamePath, "UnityPlayer.dll"));
            Console.WriteLine(string.Format("unityPlayerDllExist{0}", unityPlayerDllExist));
            return buildDataExist && monoExist && buildExeExist && unityCrashHandler32Exist && unityPlayerDllExist;
        }
        void UnzipFile(string zipFile, string outPath)
        {
            Log.LogSys.Log("开始解压文件:{0},{1}", zipFile, outPath);
            // The remove flag is always true for the launcher package and follows isResUpdate for
            // the game package.
            bool isRemove = AppManager.Instance.AppState == EAppState.UnzipGame ? AppManager.Instance.Version.isResUpdate : true;


            Util.LogOut(string.Format("isRemove:{0}", isRemove));
            // Progress arrives through OnUnzip, which hands it to SetProgress on the UI thread.
            ZipHelper.Decompression(zipFile, outPath, "", isRemove, OnUnzip);
        }
        void SetProgress(int percent, int maxPercent)
        {
            // Maximum is set before Value because a ProgressBar throws when Value lies outside its
            // Minimum–Maximum range.
            if (maxPercent != progressBar1.Maximum)
                progressBar1.Maximum = maxPercent;
            progressBar1.Value = percent;
        }
        void SetProgress(int percent, int maxPercent, string path)
        {
            if (maxPercent != progressBar1.Maximum)
                progressBar1.Maximum = maxPercent;
            progressBar1.Value = percent;
            SetTipsLab(2013, percent, maxPercent);
            // Intermediate progress only updates the bar and tip 2013, and the completion steps
            // below run once percent reaches maxPercent.
            if (percent < maxPercent)
                return;
            webClient.SetDefaultSaveData();

            if (AppManager.Instance.AppState == EAppState.UnzipGame)
            {
                Util.LogOut("执行到这里了");
                AppManager.Instance.AppState = EAppState.WaitRun;
            }
            else
            {
                DialogResult ret = MessageBoxEx.Show(this, ConfigData.GetValue(2008), ConfigData.GetValue(1008));
                if (ret == DialogResult.OK)
                {
                    //开一个批处理工具，覆盖文件然后删除当前文件夹
                    using (StreamWriter sw = new StreamWriter(Path.Combine(AppManager.Instance.setupPath, "version.txt"), false, Encoding.UTF8))
                    {
                        sw.WriteLine(AppManager.Instance.Version.appVersion);
                        sw.WriteLine(AppManager.Instance.Version.localGameVersion);
                        sw.Flush();
                        sw.Dispose();
                    }

                    string conf = "config.txt";
                    if (File.Exists(conf))
                        File.Delete(conf);

                    StringBuilder sb = new StringBuilder();
                    // The script repeats tasklist and taskkill on the process named by key 1002
                    // until it is gone. It then copies the unpacked folder {0} over the setup path
                    // {1}, deletes its files, removes its subfolders deepest first (dir sorted in
                    // reverse), removes the folder and deletes itself.
                    sb.AppendLine("@echo off\n");
                    sb.AppendLine(":killFind");
                    sb.AppendLine("tasklist|find /i \"{2}\"");
                    sb.AppendLine("if %errorlevel%==1 (goto skip)");
                    sb.AppendLine("if %errorlevel%==0 (goto kill) else (goto skip)\n");
                    sb.AppendLine(":kill");
                    sb.AppendLine("%1 start \"\" mshta vbscript:CreateObject(\"Shell.Application\").ShellExecute(\"cmd.exe\",\"/c %~s0 ::\",\"\",\"runas\",1)(window.close)&&exit");
                    sb.AppendLine("taskkill /f /im \"{2}\"");
                    sb.AppendLine("goto killFind\n");
                    sb.AppendLine(":skip");
                    sb.AppendLine("xcopy \"{0}\" \"{1}\"  /e /y /h /r /q");


                    sb.AppendLine("forfiles /p \"{0}\" /s /m *.*  /c \"cmd /c del @path\"");
                    sb.AppendLine("for /f \"delims=\" %%i in ('dir /b /s \"{0}\" ^|sort /r') do (");
                    sb.AppendLine("\trd /s /q %%i");
                    sb.AppendLine(")\n");

                    sb.AppendLine("rd \"{0}\"");

                    sb.AppendLine("del %0");
                    // Placeholders {0}, {1} and {2} are filled here, and forward slashes become
                    // backslashes for cmd.
                    string data = string.Format(sb.ToString(),
                        path.Replace("/", "\\"),
                        AppManager.Instance.setupPath.Replace("/", "\\"),
                        ConfigData.GetValue(1002)
                        );
                    File.WriteAllText("rm.bat", data);
                    // rm.bat is written and started by a relative name, so it lives in the current
                    // working directory. The launcher then exits so its files can be overwritten.
                    Process.Start(new ProcessStartInfo() { FileName = "rm.bat", WindowStyle = ProcessWindowStyle.Hidden });
                    Application.Exit();
                }
            }

        }
        /// <summary>
        /// Forwards unzip progress to the UI thread. Exceptions thrown by SetProgress come back
        /// through Invoke and are only logged, so the state stays where it was.
        /// </summary>
        void OnUnzip(int percent, int maxPercent, string path)
        {
            try
            {
                if (changePercent == null)
                    changePercent = SetProgress;

                this.Invoke(changePercent, percent, maxPercent, path);
            }
            catch (Exception e)
            {
                Log.LogSys.LogError("解压失败:{0}", e.ToString());
            }
        }
        /// <summary>
        /// Calls Application.Exit and then starts a new copy of the current executable.
        /// </summary>
        private static void ReStart()
        {
            Application.Exit();
            System.Diagnostics.Process.Start(Application.ExecutablePath);
        }

        void DisposeWebClient()
        {
            if (webClient != null)
            {
                // Runs when the form closes, unless the user cancelled the close during a
                // download.
                webClient.Dispose();
            }

        }

        private void tipsLab_Click(object sender, EventArgs e)
        {

        }

        private void versionLab_Click(object sender, EventArgs e)
        {

        }
    }
}
