/*
 * Runs YtDlpUpdateChecker.CheckNow against a scripted yt-dlp that either reports an update on -U
 * or says it is up to date, and against no program at all, checking both result flags.
 */
using System.IO;
using Xunit;

namespace MiniLoadNG.Tests
{
    public class UpdateCheckTests
    {
        [Theory]
        [InlineData("[ \"$1\" = -U ] && echo 'Updated yt-dlp to 2026.12.01'", true, true)]
        [InlineData("[ \"$1\" = -U ] && echo 'yt-dlp is up to date (2026.12.01)'", true, false)]
        [InlineData(null, false, false)]
        public void CheckNowReportsAnUpdateOnlyWhenYtDlpSaysSo(string script, bool attempted, bool downloaded)
        {
            // A null script removes the program, so no check can be attempted.
            if (script == null)
            {
                File.Delete(AppPaths.YtDlpPath);
            }
            else
            {
                Tools.PlaceYtDlp(script);
            }

            YtDlpUpdateCheckResult result = YtDlpUpdateChecker.CheckNow();

            Assert.Equal(attempted, result.CheckWasAttempted);
            Assert.Equal(downloaded, result.UpdateWasDownloaded);
        }
    }
}
