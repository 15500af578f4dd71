/*
 * Entry point. It initializes AppManager, lets only one copy run through a mutex named after the
 * process, and needs administrator rights. Without them it relaunches itself with the runas verb
 * and exits; with them it offers to end a running game executable and then shows LauncherMainForm.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace BlessGlobalLauncher
{
    static class Program
    {


        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            AppManager.Instance.Init();
            Log.LogSys.Log("启动程序!!!!");
            bool createdNew = true;
            // The process owns the mutex from the start, so a second copy gets createdNew false,
            // calls SetForeground(false) and exits with code 1.
            System.Threading.Mutex instance = new System.Threading.Mutex(true, Process.GetCurrentProcess().ProcessName, out createdNew);
            if (!createdNew)
            {
                AppManager.Instance.SetForeground(false);
                Environment.Exit(1);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            System.Security.Principal.WindowsIdentity current = System.Security.Principal.WindowsIdentity.GetCurrent();
            System.Security.Principal.WindowsPrincipal windowsPrincipal = new System.Security.Principal.WindowsPrincipal(current);
            if (windowsPrincipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator))
            {
                // If the executable named by key 1003 is running, OK ends it before the form opens
                // and Cancel exits with code 0.
                if (AppManager.Instance.CheckRunExe(ConfigData.GetValue(1003)))
                {
                    DialogResult ret = MessageBoxEx.Show(ConfigData.GetValue(3022, ConfigData.GetValue(1004)), ConfigData.GetValue(1008), MessageBoxButtons.OKCancel);
                    if (ret == DialogResult.OK)
                    {
                        AppManager.Instance.TaskKillExe(ConfigData.GetValue(1003));
                    }
                    else
                    {
                        Environment.Exit(0);
                        return;
                    }
                }

                Application.Run(new LauncherMainForm());
                // Keeps the mutex reachable until the form closes, so garbage collection cannot
                // release it and admit a second copy while the launcher runs.
                GC.KeepAlive(instance);
                // This connectivity check runs only after Application.Run returns, that is, once
                // the form has closed.
                if (!Util.IsConnectedInternet())
                {
                    DialogResult ret = MessageBoxEx.Show(ConfigData.GetValue(2003), ConfigData.GetValue(1008));
                    if (ret == DialogResult.OK)
                        Environment.Exit(1);
                }
            }
            else
            {

                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                startInfo.UseShellExecute = true;
                startInfo.WorkingDirectory = Environment.CurrentDirectory;
                startInfo.FileName = Application.ExecutablePath;
                // The runas verb asks Windows for elevation. If the user refuses, Process.Start
                // throws and message 3023 is shown instead.
                startInfo.Verb = "runas";

                try
                {
                    Log.LogSys.Log("需管理员方式运行");
                    Process.Start(startInfo);
                }
                catch
                {
                    MessageBox.Show(ConfigData.GetValue(3023), ConfigData.GetValue(1008));
                }
                Application.Exit();
            }
        }
    }
}
