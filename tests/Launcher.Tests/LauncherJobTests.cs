using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using BlessGlobalLauncher;
using BlessGlobalLauncher.Scripts;
using Xunit;

namespace Launcher.Tests
{
    // Each job as a user runs it: the built launcher in a fresh folder, under the display of xvfb-run,
    // against the stand-in update server of stubs/.
    public class LauncherJobTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        readonly string work = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        readonly StringBuilder serverLog = new StringBuilder();
        readonly Process server;

        public LauncherJobTests()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            string output = Path.Combine(root, "src", "bin", new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name, "net48");
            Copy(output, dir);

            ManualResetEvent serving = new ManualResetEvent(false);
            server = Start("python3", string.Format("\"{0}\" --launcher \"{1}\" --work \"{2}\"", Path.Combine(root, "stubs", "update-server", "server.py"), dir, work), root, line =>
            {
                lock (serverLog)
                    serverLog.AppendLine(line);
                if (line != null && line.StartsWith("serving"))
                    serving.Set();
            });
            Assert.True(serving.WaitOne(60000), "the stand-in server did not start");
        }

        // Mono's File.Copy can hang, so cp copies.
        static void Copy(string from, string to)
        {
            using (Process cp = Process.Start("cp", string.Format("-r \"{0}\" \"{1}\"", from, to)))
                cp.WaitForExit();
        }

        static Process Start(string fileName, string arguments, string workingDirectory, Action<string> onLine)
        {
            ProcessStartInfo info = new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = workingDirectory };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process process = Process.Start(info);
            process.OutputDataReceived += (sender, e) => onLine(e.Data);
            process.BeginOutputReadLine();
            return process;
        }

        string RunLauncherUntilTheGameStarts()
        {
            using (Process launcher = Start("mono", "Launcher.exe", dir, line => { }))
            {
                bool exited = launcher.WaitForExit(120000);
                if (!exited)
                    launcher.Kill();
                Assert.True(exited, "the launcher did not exit");
            }
            // The game writes its log a moment after it starts: wait for a whole line.
            string gameLog = Path.Combine(dir, "Game", "game.log");
            string text = "";
            for (int i = 0; i < 100 && !text.EndsWith(Environment.NewLine); i++)
            {
                Thread.Sleep(100);
                if (File.Exists(gameLog))
                    text = File.ReadAllText(gameLog);
            }
            return text;
        }

        void WriteLocalVersion()
        {
            File.WriteAllText(Path.Combine(dir, "version.txt"), "1.0.0\n1.0.1\n");
        }

        [Fact]
        public void FirstStartDownloadsUnzipsAndStartsTheGame()
        {
            Assert.Contains("started", RunLauncherUntilTheGameStarts());
            Assert.Equal(new[] { "1.0.0", "1.0.1" }, File.ReadAllLines(Path.Combine(dir, "version.txt")));
            Assert.True(File.Exists(Path.Combine(dir, "Game", "Build_Data", "Plugins", "d3dcompiler_47.dll")));
            Assert.True(File.Exists(Path.Combine(dir, "Cache", "version.txt")));
        }

        [Fact]
        public void UpToDateGameStartsWithNothingDownloaded()
        {
            WriteLocalVersion();
            string game = Path.Combine(dir, "Game");
            Directory.CreateDirectory(Path.Combine(game, "Build_Data"));
            Directory.CreateDirectory(Path.Combine(game, "MonoBleedingEdge"));
            Copy(Path.Combine(work, "Build.exe"), Path.Combine(game, "Build.exe"));
            File.WriteAllText(Path.Combine(game, "UnityCrashHandler32.exe"), "");
            File.WriteAllText(Path.Combine(game, "UnityPlayer.dll"), "");

            Assert.Contains("started", RunLauncherUntilTheGameStarts());
            lock (serverLog)
                Assert.DoesNotContain("game.zip", serverLog.ToString());
        }

        [Fact]
        public void PartialDownloadIsContinuedWithARangeRequest()
        {
            WriteLocalVersion();
            byte[] zip = File.ReadAllBytes(Path.Combine(work, "game.zip"));
            string update = Path.Combine(dir, "Update");
            Directory.CreateDirectory(update);
            using (FileStream partial = File.Create(Path.Combine(update, "game.zip")))
                partial.Write(zip, 0, zip.Length / 2);
            AppManager.Instance.cachePath = Path.Combine(dir, "Cache");
            Directory.CreateDirectory(AppManager.Instance.cachePath);
            DownLoadWebClient webClient = new DownLoadWebClient();
            webClient.curLoadInfo = new LoadInfo(ConfigData.GetValue(2002).Replace("version.json", "game.zip"), update, "game.zip");
            webClient.curLoadInfo.LoadedFileSize = zip.Length / 2;
            webClient.SaveDownloadData();

            Assert.Contains("started", RunLauncherUntilTheGameStarts());
            lock (serverLog)
                Assert.Contains("GET /game.zip range=bytes=" + zip.Length / 2 + "-", serverLog.ToString());
            Assert.Equal(zip, File.ReadAllBytes(Path.Combine(update, "game.zip")));
        }

        [Fact]
        public void ClosingWhileTheVersionIsAskedEndsTheLauncher()
        {
            // A server that takes the request and never answers keeps it pending until its 10 s time-out.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            string config = Path.Combine(dir, "config.txt");
            File.WriteAllText(config, File.ReadAllText(config).Replace(ConfigData.GetValue(2002), "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/version.json"));
            using (Process launcher = Start("mono", "Launcher.exe", dir, line => { }))
            {
                Assert.True(SpinWait.SpinUntil(silent.Pending, 60000), "the launcher asked no version");
                CloseWindow(ConfigData.GetValue(2000));
                bool exited = launcher.WaitForExit(60000);
                if (!exited)
                    launcher.Kill();
                Assert.True(exited, "the launcher did not exit");
                Assert.Equal(0, launcher.ExitCode);
            }
            silent.Stop();
        }

        // Asks the window of that title to close, as a window manager does when the user closes it.
        static void CloseWindow(string title)
        {
            IntPtr display = XOpenDisplay(null);
            for (int i = 0; i < 600; i++, Thread.Sleep(100))
            {
                IntPtr root, parent, children, name;
                int count;
                XQueryTree(display, XDefaultRootWindow(display), out root, out parent, out children, out count);
                for (int c = 0; c < count; c++)
                {
                    IntPtr window = Marshal.ReadIntPtr(children, c * IntPtr.Size);
                    if (XFetchName(display, window, out name) != 0 && Marshal.PtrToStringAnsi(name) == title)
                    {
                        ClientMessage close = new ClientMessage { type = 33, window = window, messageType = XInternAtom(display, "WM_PROTOCOLS", false), format = 32, data0 = XInternAtom(display, "WM_DELETE_WINDOW", false) };
                        XSendEvent(display, window, false, IntPtr.Zero, ref close);
                        XCloseDisplay(display);
                        return;
                    }
                }
            }
            Assert.Fail("no window " + title);
        }

        [StructLayout(LayoutKind.Sequential, Size = 192)]
        struct ClientMessage
        {
            public int type;
            public IntPtr serial;
            public int sendEvent;
            public IntPtr display, window, messageType;
            public int format;
            public IntPtr data0;
        }

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
        [DllImport("libX11.so.6")] static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
        [DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref ClientMessage message);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);

        public void Dispose()
        {
            AppManager.Instance.TaskKillExe(ConfigData.GetValue(1003));
            server.Kill();
            server.WaitForExit();
            Directory.Delete(dir, true);
            Directory.Delete(work, true);
        }
    }
}
