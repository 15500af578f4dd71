using System;
using System.IO;

namespace BlessGlobalLauncher.Scripts
{
    public class LoadInfo
    {
        public readonly string url;
        readonly string path;
        readonly string name;

        public long LoadedFileSize;
        public long TotalFileSize;

        long lastSize;
        DateTime lastTime = DateTime.Now;
        double speed;

        public LoadInfo(string url, string path, string name)
        {
            this.url = url;
            this.path = path;
            this.name = name;
        }

        public double DownPercent
        {
            get { return TotalFileSize > 0 ? (double)LoadedFileSize / TotalFileSize : 0; }
        }

        // Samples the speed since the last call.
        public void Ticks()
        {
            DateTime now = DateTime.Now;
            long loaded = LoadedFileSize;
            double seconds = (now - lastTime).TotalSeconds;
            if (seconds > 0)
                speed = (loaded - lastSize) / seconds;
            lastSize = loaded;
            lastTime = now;
        }

        public string GetCdTimerStr()
        {
            if (speed <= 0)
                return "--:--:--";
            TimeSpan left = TimeSpan.FromSeconds((TotalFileSize - LoadedFileSize) / speed);
            return string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
        }

        public string GetPath()
        {
            return Path.Combine(path, name);
        }

        public string GetOutPath()
        {
            return path;
        }
    }
}
