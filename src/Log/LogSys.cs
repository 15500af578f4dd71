using System;
using System.IO;

namespace BlessGlobalLauncher.Log
{
    public static class LogSys
    {
        static readonly object locker = new object();

        public static void Log(string format, params object[] args)
        {
            Write("INFO", format, args);
        }

        public static void LogError(string format, params object[] args)
        {
            Write("ERROR", format, args);
        }

        static void Write(string level, string format, object[] args)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, args.Length > 0 ? string.Format(format, args) : format);
            Console.WriteLine(line);
            lock (locker)
            {
                string dir = Path.Combine(AppManager.Instance.setupPath, "Log");
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, "launcher.log"), line + Environment.NewLine);
            }
        }
    }
}
