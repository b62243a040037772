using System.IO;
using Xunit;

namespace MiniLoadNG.Tests
{
    public class MultipleLinksTests
    {
        [Fact]
        public void PendingLinksAreNonBlankTextOrALoadedFile()
        {
            Assert.False(MultipleLinksDownloadRunner.HasPendingLinks(null));
            Assert.False(MultipleLinksDownloadRunner.HasPendingLinks(new MultipleLinksState { LinksText = " \r\n\n  " }));
            Assert.True(MultipleLinksDownloadRunner.HasPendingLinks(new MultipleLinksState { LinksText = " http://127.0.0.1/a\r\n\r\n" }));
            Assert.True(MultipleLinksDownloadRunner.HasPendingLinks(new MultipleLinksState { LoadedFilePath = Path.Combine(Tools.NewFolder(), "links.txt") }));
        }

        [Fact]
        public void NumberedItemsMoveTheOperationForwardOnly()
        {
            var tracker = new MultipleDownloadsProgressTracker(4);
            int item, processed, percent;

            Assert.True(tracker.TryProcessOutputLine("[download] Downloading item 3 of 4", out item, out processed, out percent));
            Assert.Equal(new[] { 3, 2, 50 }, new[] { item, processed, percent });
            Assert.False(tracker.TryProcessOutputLine("[download] Downloading item 2 of 4", out item, out processed, out percent));
            // Once items are numbered, extraction lines no longer count.
            Assert.False(tracker.TryProcessOutputLine("[generic] Extracting URL: http://127.0.0.1/a", out item, out processed, out percent));
            Assert.True(tracker.TryProcessOutputLine("[download] Downloading item 9 of 9", out item, out processed, out percent));
            Assert.Equal(new[] { 4, 3, 75 }, new[] { item, processed, percent });
        }

        [Fact]
        public void ExtractionLinesCountUpToTheTotal()
        {
            var tracker = new MultipleDownloadsProgressTracker(8);
            int item, processed, percent;

            Assert.True(tracker.TryProcessOutputLine("[generic] Extracting URL: http://127.0.0.1/a", out item, out processed, out percent));
            Assert.True(tracker.TryProcessOutputLine("[generic] Extracting URL: http://127.0.0.1/b", out item, out processed, out percent));
            // One of eight is 12.5%, rounded away from zero.
            Assert.Equal(new[] { 2, 1, 13 }, new[] { item, processed, percent });
            Assert.False(tracker.TryProcessOutputLine("[download] 50.0% of 1.00MiB", out item, out processed, out percent));

            var single = new MultipleDownloadsProgressTracker(1);
            Assert.True(single.TryProcessOutputLine("[generic] Extracting URL: a", out item, out processed, out percent));
            Assert.False(single.TryProcessOutputLine("[generic] Extracting URL: b", out item, out processed, out percent));
        }
    }
}
