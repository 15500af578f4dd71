using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace BlessGlobalLauncher
{
    public class AppManager
    {
        public static readonly AppManager Instance = new AppManager();

        public delegate void EAppStateDelegate(EAppState state);
        public EAppStateDelegate onAppStateChange;

        public string setupPath;
        public string cachePath;
        public string gamePath;
        public VersionData Version;

        EAppState appState;
        public EAppState AppState
        {
            get { return appState; }
            set
            {
                appState = value;
                if (onAppStateChange != null)
                    onAppStateChange(value);
            }
        }

        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        public void Init()
        {
            setupPath = AppDomain.CurrentDomain.BaseDirectory;
            cachePath = Path.Combine(setupPath, "Cache");
            gamePath = Path.Combine(setupPath, "Game");
            Directory.CreateDirectory(cachePath);
            Version = new VersionData();
        }

        public bool CheckRunExe(string exeName)
        {
            return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(exeName)).Length > 0;
        }

        public void TaskKillExe(string exeName)
        {
            foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(exeName)))
            {
                process.Kill();
                process.WaitForExit();
            }
        }

        public void SetForeground(bool isGame)
        {
            Process current = Process.GetCurrentProcess();
            string name = isGame ? Path.GetFileNameWithoutExtension(ConfigData.GetValue(1003)) : current.ProcessName;
            foreach (Process process in Process.GetProcessesByName(name))
            {
                if (process.Id != current.Id && process.MainWindowHandle != IntPtr.Zero)
                    SetForegroundWindow(process.MainWindowHandle);
            }
        }
    }
}
