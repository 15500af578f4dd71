using System;
using LitJson;

namespace BlessGlobalLauncher
{
    public class VersionData
    {
        public string localAppVersion = "1.0.0";
        public string localGameVersion = "0.0.0";

        public string appVersion;
        public string appUrl;
        public string appName;
        public bool isIgnoreAppName;
        public string gameVersion;
        public string gameUrl;
        public string gameName;
        public bool isIgnoreGameName;
        public bool isResUpdate;

        public void SetLocalVersionData(string app, string game)
        {
            localAppVersion = app;
            localGameVersion = game;
        }

        public void SetVersionData(JsonData jd)
        {
            appVersion = (string)jd["appVersion"];
            appUrl = (string)jd["appUrl"];
            appName = (string)jd["appName"];
            isIgnoreAppName = (bool)jd["isIgnoreAppName"];
            gameVersion = (string)jd["gameVersion"];
            gameUrl = (string)jd["gameUrl"];
            gameName = (string)jd["gameName"];
            isIgnoreGameName = (bool)jd["isIgnoreGameName"];
            isResUpdate = (bool)jd["isResUpdate"];
        }

        public bool CheckAppVersion()
        {
            return new Version(appVersion) > new Version(localAppVersion);
        }

        public bool CheckGameVersion()
        {
            return new Version(gameVersion) > new Version(localGameVersion);
        }
    }
}
