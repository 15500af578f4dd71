// Stand-in for the game that the launcher starts (config key 1003), not the real game.
// stubs/update-server/server.py builds it into Build.exe with Mono's mcs.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

class Build
{
    [DllImport("libc")]
    static extern int chmod(string path, int mode);

    static void Main(string[] args)
    {
        string self = typeof(Build).Assembly.Location;
        string dir = Path.GetDirectoryName(self);
        string runtime = Path.Combine(dir, "Build");
        string current = Process.GetCurrentProcess().MainModule.FileName;
        if (current != runtime)
        {
            // Mono runs a managed program under the runtime's own name, and the game runs under its own:
            // a copy of the runtime named Build runs this program again. (Mono's File.Copy can hang.)
            if (!File.Exists(runtime))
            {
                File.WriteAllBytes(runtime, File.ReadAllBytes(current));
                chmod(runtime, Convert.ToInt32("755", 8));
            }
            Process.Start(new ProcessStartInfo(runtime, "\"" + self + "\" " + string.Join(" ", args)) { UseShellExecute = false }).WaitForExit();
            return;
        }
        File.AppendAllText(Path.Combine(dir, "game.log"), DateTime.Now.ToString("s") + " started " + string.Join(" ", args) + Environment.NewLine);
        Thread.Sleep(TimeSpan.FromMinutes(3));
    }
}
