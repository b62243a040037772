using System;
using System.IO;
using Xunit;

namespace MiniLoadNG.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SavedChoicesComeBackAtTheNextStart()
        {
            var checkTime = new DateTime(2026, 12, 1, 8, 30, 0, DateTimeKind.Utc);
            new AppSettings { OutputFolder = "/tmp/music", SelectedFormatIndex = 3, LastYtDlpUpdateCheckUtc = checkTime }.Save();

            AppSettings loaded = AppSettings.Load();

            Assert.Equal("/tmp/music", loaded.OutputFolder);
            Assert.Equal(DownloadMode.Mp3_256Kbps, (DownloadMode)loaded.SelectedFormatIndex);
            Assert.Equal(checkTime, loaded.LastYtDlpUpdateCheckUtc);
        }

        [Theory]
        [InlineData("OutputFolder=\nSelectedFormat=4\nLastYtDlpUpdateCheckUtc=")]
        [InlineData("no separator\n=0\nSelectedFormat=two\nLastYtDlpUpdateCheckUtc=yesterday")]
        public void BadValuesFallBackToTheDefaults(string contents)
        {
            File.WriteAllText(AppPaths.SettingsPath, contents);

            AppSettings loaded = AppSettings.Load();

            Assert.Equal(AppPaths.DownloadsDirectory, loaded.OutputFolder);
            Assert.Equal(0, loaded.SelectedFormatIndex);
            Assert.Null(loaded.LastYtDlpUpdateCheckUtc);
        }
    }
}
