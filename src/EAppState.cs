namespace BlessGlobalLauncher
{
    public enum EAppState
    {
        Normal,
        CheckVersion,
        DownLoadApp,
        DownLoadGame,
        UnzipApp,
        UnzipGame,
        WaitRun,
        Run,
        Max,
    }
}
