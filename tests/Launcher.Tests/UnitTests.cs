using System;
using System.IO;
using System.Threading;
using BlessGlobalLauncher;
using BlessGlobalLauncher.Scripts;
using ICSharpCode.SharpZipLib.Zip;
using LitJson;
using Xunit;

namespace Launcher.Tests
{
    public class UnitTests
    {
        [Fact]
        public void ConfigDataLooksUpAndFormats()
        {
            Assert.Equal("Build.exe", ConfigData.GetValue(1003));
            Assert.Equal("Version: 1.2.3", ConfigData.GetValue(2001, "1.2.3"));
        }

        [Theory]
        [InlineData("1.0.10", "0.0.10", true)]
        [InlineData("1.0.9", "0.0.9", false)]
        [InlineData("1.0.8", "0.0.8", false)]
        public void VersionDataComparesDottedPartsAsNumbers(string appVersion, string gameVersion, bool newer)
        {
            VersionData version = new VersionData();
            version.SetLocalVersionData("1.0.9", "0.0.9");
            version.SetVersionData(JsonMapper.ToObject("{\"appVersion\":\"" + appVersion + "\",\"appUrl\":\"http://localhost/\",\"appName\":\"app.zip\",\"isIgnoreAppName\":false,"
                + "\"gameVersion\":\"" + gameVersion + "\",\"gameUrl\":\"http://localhost/\",\"gameName\":\"game.zip\",\"isIgnoreGameName\":true,\"isResUpdate\":true}"));
            Assert.Equal(newer, version.CheckAppVersion());
            Assert.Equal(newer, version.CheckGameVersion());
            Assert.True(version.isIgnoreGameName);
        }

        [Fact]
        public void AppStateNotifiesAgainOnTheSameValue()
        {
            int calls = 0;
            AppManager.Instance.onAppStateChange = state => calls++;
            AppManager.Instance.AppState = EAppState.DownLoadGame;
            AppManager.Instance.AppState = EAppState.DownLoadGame;
            AppManager.Instance.onAppStateChange = null;
            Assert.Equal(2, calls);
        }

        [Fact]
        public void SizeLong2StringChangesUnitAt1024()
        {
            Assert.Equal("1023.0B", Util.SizeLong2String(1023));
            Assert.Equal("1.0KB", Util.SizeLong2String(1024));
            Assert.Equal("1.5MB", Util.SizeLong2String(3 << 19));
            Assert.Equal("1.0GB", Util.SizeLong2String(1L << 30));
            Assert.Equal("2048.0GB", Util.SizeLong2String(1L << 41));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ZipHelperReportsEveryEntryAndRemovesOnlyWhenAsked(bool isRemove)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(dir, "in", "sub"));
            File.WriteAllText(Path.Combine(dir, "in", "a.txt"), "a");
            File.WriteAllText(Path.Combine(dir, "in", "sub", "b.txt"), "b");
            new FastZip().CreateZip(Path.Combine(dir, "x.zip"), Path.Combine(dir, "in"), true, null);
            string outPath = Path.Combine(dir, "out");
            Directory.CreateDirectory(outPath);
            File.WriteAllText(Path.Combine(outPath, "old.txt"), "old");

            int done = -1, all = 0;
            ManualResetEvent finished = new ManualResetEvent(false);
            ZipHelper.Decompression(Path.Combine(dir, "x.zip"), outPath, "", isRemove, (d, a, path) =>
            {
                done = d;
                all = a;
                if (d == a)
                    finished.Set();
            });
            Assert.True(finished.WaitOne(10000));
            Assert.Equal(all, done);
            Assert.Equal("b", File.ReadAllText(Path.Combine(outPath, "sub", "b.txt")));
            Assert.Equal(!isRemove, File.Exists(Path.Combine(outPath, "old.txt")));
            Directory.Delete(dir, true);
        }
    }
}
