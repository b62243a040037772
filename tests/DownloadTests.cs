using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace MiniLoadNG.Tests
{
    public class DownloadTests : IClassFixture<MediaSite>
    {
        private readonly MediaSite _site;

        public DownloadTests(MediaSite site)
        {
            _site = site;
            Tools.PlaceRealTools();
        }

        [Theory]
        [InlineData(0, "m4a", "--no-playlist")]
        [InlineData(1, "m4a", "-f bestaudio")]
        [InlineData(2, "mp3", "--audio-quality 5")]
        [InlineData(3, "mp3", "--audio-quality 256K")]
        public void SingleLinkDownloadsInEachFormatWithProgress(int savedFormatIndex, string extension, string formatOption)
        {
            var mode = (DownloadMode)savedFormatIndex;
            string folder = Tools.NewFolder();
            bool includeThumbnail = mode == DownloadMode.Mp3_128Vbr || mode == DownloadMode.Mp3_256Kbps;
            string arguments = YtDlpCommandBuilder.BuildMainDownloadArguments(mode, _site.Url + "clip.m4a", folder);

            SessionRun run = SessionRun.Start(arguments, includeThumbnail);

            Assert.Contains(formatOption, arguments);
            Assert.Equal(0, run.Result.ExitCode);
            Assert.False(run.Result.WasCanceled);
            Assert.Equal(100, run.Percents.Last());
            Assert.Equal(includeThumbnail, run.Lines.Any(line => line.StartsWith("[EmbedThumbnail]")));
            string file = Assert.Single(Directory.GetFiles(folder));
            Assert.Equal("clip." + extension, Path.GetFileName(file));
        }

        [Fact]
        public void PlaylistGoesIntoAFolderNamedAfterIt()
        {
            string folder = Tools.NewFolder();

            SessionRun run = SessionRun.Start(
                YtDlpCommandBuilder.BuildPlaylistDownloadArguments(DownloadMode.OriginalFormat, _site.Url + "feed.xml", folder),
                false);

            Assert.Equal(0, run.Result.ExitCode);
            string[] files = Directory.GetFiles(Path.Combine(folder, "Test channel")).Select(Path.GetFileName).OrderBy(name => name).ToArray();
            Assert.Equal(new[] { "First.m4a", "Second.m4a" }, files);
        }

        [Fact]
        public void MultipleLinksDownloadFromTheLinksFileWithOperationProgress()
        {
            string folder = Tools.NewFolder();
            string linksFile = Path.Combine(Tools.NewFolder(), "links.txt");
            File.WriteAllLines(linksFile, new[] { _site.Url + "first.m4a", _site.Url + "second.m4a" });

            var tracker = new MultipleDownloadsProgressTracker(2);
            var started = new List<int>();
            SessionRun run = SessionRun.Start(
                YtDlpCommandBuilder.BuildBatchDownloadArguments(DownloadMode.OriginalFormat, linksFile, folder),
                false);
            foreach (string line in run.Lines)
            {
                int item, processed, percent;
                if (tracker.TryProcessOutputLine(line, out item, out processed, out percent))
                {
                    started.Add(item);
                }
            }

            Assert.Equal(0, run.Result.ExitCode);
            Assert.Equal(new[] { "first.m4a", "second.m4a" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name).ToArray());
            Assert.Equal(new[] { 1, 2 }, started);
            Assert.Equal(100, tracker.CompleteOperation());
        }

        [Fact]
        public void CancelStopsARunningDownload()
        {
            Tools.PlaceYtDlp("echo '[download]  42.7% of 1.00MiB'\nexec sleep 60");

            SessionRun run = SessionRun.Start("--newline", false, (session, started) =>
            {
                Assert.True(SpinWait.SpinUntil(() => started.Percents.Count > 0, 10000));
                Assert.True(session.IsRunning);
                session.Cancel();
                Assert.True(session.CancellationRequested);
            });

            Assert.True(run.Result.WasCanceled);
            Assert.Equal(new[] { 42 }, run.Percents);
        }

        [Fact]
        public void ADownloadThatCannotStartReportsWhy()
        {
            string error;

            File.Delete(AppPaths.YtDlpPath);
            using (var session = new DownloadSession("--newline", false))
            {
                Assert.False(session.TryStart(out error));
                Assert.Contains("YTDL.exe", error);
                Assert.False(session.IsRunning);
            }

            // A YTDL.exe that the system cannot run.
            File.WriteAllText(AppPaths.YtDlpPath, "not a program");
            using (var session = new DownloadSession("--newline", false))
            {
                Assert.False(session.TryStart(out error));
                Assert.Contains("YTDL.exe", error);
            }
        }
    }
}
