using System;
using System.IO;
using System.Net;
using System.Threading;

namespace BlessGlobalLauncher.Scripts
{
    public class DownLoadWebClient
    {
        const int MaxTryCount = 3;

        public LoadInfo curLoadInfo;
        public volatile bool IsDone;

        volatile bool stopped;
        HttpWebRequest request;

        string RecordPath
        {
            get { return Path.Combine(AppManager.Instance.cachePath, "download.txt"); }
        }

        public void DownLoadFileAsync(string url, string name, string path, bool isIgnoreName, int tryCount)
        {
            IsDone = false;
            LoadInfo info = new LoadInfo(isIgnoreName ? url : url + name, path, name);
            curLoadInfo = info;
            Thread thread = new Thread(() =>
            {
                try
                {
                    DownLoad(info);
                }
                catch (Exception e)
                {
                    if (stopped)
                        return;
                    if (tryCount >= MaxTryCount)
                    {
                        Log.LogSys.LogError("下载失败:{0} {1}", info.url, e.ToString());
                        return;
                    }
                    SaveDownloadData();
                    Thread.Sleep(1000);
                    DownLoadFileAsync(url, name, path, isIgnoreName, tryCount + 1);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        void DownLoad(LoadInfo info)
        {
            string file = info.GetPath();
            long start = 0;
            if (File.Exists(file) && File.Exists(RecordPath))
            {
                string[] record = File.ReadAllLines(RecordPath);
                if (record[0] == info.url && record[1] == file)
                    start = new FileInfo(file).Length;
            }
            request = (HttpWebRequest)WebRequest.Create(info.url);
            if (start > 0)
                request.AddRange(start);
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                if (response.StatusCode != HttpStatusCode.PartialContent)
                    start = 0;
                Log.LogSys.Log("下载{0} 从{1}开始", info.url, start);
                info.LoadedFileSize = start;
                info.TotalFileSize = start + response.ContentLength;
                using (Stream input = response.GetResponseStream())
                using (FileStream output = new FileStream(file, start > 0 ? FileMode.Append : FileMode.Create))
                {
                    byte[] buffer = new byte[65536];
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0 && !stopped)
                    {
                        output.Write(buffer, 0, read);
                        info.LoadedFileSize += read;
                    }
                }
            }
            IsDone = !stopped;
        }

        // Records the running download, so that the next start continues it.
        public void SaveDownloadData()
        {
            LoadInfo info = curLoadInfo;
            if (info != null)
                File.WriteAllLines(RecordPath, new string[] { info.url, info.GetPath(), info.LoadedFileSize.ToString(), info.TotalFileSize.ToString() });
        }

        public void SetDefaultSaveData()
        {
            File.Delete(RecordPath);
        }

        public void Dispose()
        {
            stopped = true;
            if (request != null)
                request.Abort();
        }
    }
}
