/*
 * Resolves the file and folder locations the program uses, relative to the folder the application
 * was loaded from rather than the current working directory. Each property rebuilds its path with
 * Path.Combine on every read. The sound files live under the assets folder, and the others sit
 * directly in the base directory.
 */
using System;
using System.IO;

namespace MiniLoadNG
{
    internal static class AppPaths
    {
        public static string BaseDirectory => AppDomain.CurrentDomain.BaseDirectory;

        public static string DownloadsDirectory => Path.Combine(BaseDirectory, "Downloads");
        public static string AssetsDirectory => Path.Combine(BaseDirectory, "assets");
        public static string YtDlpPath => Path.Combine(BaseDirectory, "YTDL.exe");
        public static string ConvertPath => Path.Combine(BaseDirectory, "CONVERT.exe");
        public static string ReadmePath => Path.Combine(BaseDirectory, "readme.txt");
        public static string SettingsPath => Path.Combine(BaseDirectory, "settings.ini");

        public static string DownloadStartedSoundPath => Path.Combine(AssetsDirectory, "downloadstarted.wav");
        public static string DownloadFinishedSoundPath => Path.Combine(AssetsDirectory, "downloadfinished.wav");
        public static string ErrorSoundPath => Path.Combine(AssetsDirectory, "err.wav");
        public static string YtDlpUpdatedSoundPath => Path.Combine(AssetsDirectory, "ytupd.wav");
    }
}
