using System.IO;

namespace MiniLoadNG
{
    /// <summary>
    /// Builds the yt-dlp command lines. Every command prints one progress line per update and
    /// uses CONVERT.exe beside the program as ffmpeg.
    /// </summary>
    internal static class YtDlpCommandBuilder
    {
        private const string FileNameTemplate = "%(title)s.%(ext)s";

        public static string BuildMainDownloadArguments(DownloadMode mode, string url, string outputFolder)
        {
            return BuildArguments(mode, "--no-playlist", Path.Combine(outputFolder, FileNameTemplate)) + " " + Quote(url);
        }

        /// <summary>
        /// A channel or playlist goes into a subfolder named after the playlist.
        /// </summary>
        public static string BuildPlaylistDownloadArguments(DownloadMode mode, string url, string outputFolder)
        {
            return BuildArguments(mode, "--yes-playlist", Path.Combine(outputFolder, "%(playlist)s", FileNameTemplate)) + " " + Quote(url);
        }

        public static string BuildBatchDownloadArguments(DownloadMode mode, string linksFilePath, string outputFolder)
        {
            return BuildArguments(mode, "--batch-file " + Quote(linksFilePath), Path.Combine(outputFolder, FileNameTemplate));
        }

        private static string BuildArguments(DownloadMode mode, string sourceOptions, string outputTemplate)
        {
            return "--newline --ffmpeg-location " + Quote(AppPaths.ConvertPath) + " "
                + sourceOptions + GetFormatOptions(mode) + " -o " + Quote(outputTemplate);
        }

        private static string GetFormatOptions(DownloadMode mode)
        {
            switch (mode)
            {
                case DownloadMode.BestAudio:
                    return " -f bestaudio";

                // Audio quality 5 is the VBR setting near 128 kbit/s.
                case DownloadMode.Mp3_128Vbr:
                    return " -x --audio-format mp3 --audio-quality 5";

                case DownloadMode.Mp3_256Kbps:
                    return " -x --audio-format mp3 --audio-quality 256K";

                // OriginalFormat keeps yt-dlp's default best format.
                default:
                    return string.Empty;
            }
        }

        private static string Quote(string value)
        {
            return "\"" + value.Replace("\"", "\\\"") + "\"";
        }
    }
}
