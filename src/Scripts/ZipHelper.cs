using System;
using System.IO;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;

namespace BlessGlobalLauncher.Scripts
{
    public static class ZipHelper
    {
        // Extracts on a background thread; onProgress gets (entries done, entries in all, outPath) after each entry.
        public static void Decompression(string zipFile, string outPath, string password, bool isRemove, Action<int, int, string> onProgress)
        {
            Thread thread = new Thread(() =>
            {
                try
                {
                    if (isRemove && Directory.Exists(outPath))
                        Directory.Delete(outPath, true);
                    using (ZipFile zip = new ZipFile(zipFile))
                    {
                        if (password != "")
                            zip.Password = password;
                        int done = 0;
                        foreach (ZipEntry entry in zip)
                        {
                            string target = Path.Combine(outPath, entry.Name);
                            if (entry.IsDirectory)
                                Directory.CreateDirectory(target);
                            else
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(target));
                                using (Stream input = zip.GetInputStream(entry))
                                using (FileStream output = File.Create(target))
                                    input.CopyTo(output);
                            }
                            onProgress(++done, (int)zip.Count, outPath);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.LogSys.LogError("解压失败:{0}", e.ToString());
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
