using System;
using System.Text;
using System.Threading;

namespace MiniLoadNG
{
    internal sealed class YtDlpUpdateCheckResult
    {
        public YtDlpUpdateCheckResult(bool checkWasAttempted, bool updateWasDownloaded)
        {
            CheckWasAttempted = checkWasAttempted;
            UpdateWasDownloaded = updateWasDownloaded;
        }

        public bool CheckWasAttempted { get; }
        public bool UpdateWasDownloaded { get; }
    }

    internal static class YtDlpUpdateChecker
    {
        /// <summary>
        /// Runs "YTDL.exe -U" and waits for it. A missing or unstartable YTDL.exe counts as no
        /// attempt.
        /// </summary>
        public static YtDlpUpdateCheckResult CheckNow()
        {
            var output = new StringBuilder();

            using (var session = new DownloadSession("-U", false))
            using (var completed = new ManualResetEventSlim())
            {
                session.OutputReceived += (sender, e) =>
                {
                    lock (output)
                    {
                        output.AppendLine(e.Line);
                    }
                };
                session.Completed += (sender, e) => completed.Set();

                string errorMessage;
                if (!session.TryStart(out errorMessage))
                {
                    return new YtDlpUpdateCheckResult(false, false);
                }

                completed.Wait();
            }

            // yt-dlp prints "Updated yt-dlp to ..." once it has replaced itself.
            bool updated = output.ToString().IndexOf("Updated yt-dlp to", StringComparison.OrdinalIgnoreCase) >= 0;
            return new YtDlpUpdateCheckResult(true, updated);
        }
    }
}
