/*
 * Reads and writes a small key=value settings file next to the executable. It holds the output
 * folder, a format index and the time of the last YtDlp update check. Load starts from defaults
 * and overwrites only the keys whose values parse and pass their checks. Save writes all three
 * keys in a fixed order, so a Load after a Save round-trips.
 */
using System;
using System.Globalization;
using System.IO;

namespace MiniLoadNG
{
    internal sealed class AppSettings
    {
        private const string OutputFolderKey = "OutputFolder";
        private const string SelectedFormatKey = "SelectedFormat";
        private const string LastYtDlpUpdateCheckUtcKey = "LastYtDlpUpdateCheckUtc";

        public string OutputFolder { get; set; } = AppPaths.DownloadsDirectory;
        public int SelectedFormatIndex { get; set; }
        public DateTime? LastYtDlpUpdateCheckUtc { get; set; }

        public static AppSettings Load()
        {
            var settings = new AppSettings();
            if (!File.Exists(AppPaths.SettingsPath))
            {
                return settings;
            }

            try
            {
                foreach (string rawLine in File.ReadAllLines(AppPaths.SettingsPath))
                {
                    if (string.IsNullOrWhiteSpace(rawLine))
                    {
                        continue;
                    }

                    int separatorIndex = rawLine.IndexOf('=');
                    // Skips lines with no '=' (index -1) and lines that start with '=' (index 0),
                    // because either has no key.
                    if (separatorIndex <= 0)
                    {
                        continue;
                    }

                    string key = rawLine.Substring(0, separatorIndex).Trim();
                    // The split happens at the first '=', so values may contain '='; for example
                    // "OutputFolder=C:\a=b" gives "C:\a=b".
                    string value = rawLine.Substring(separatorIndex + 1).Trim();

                    if (key.Equals(OutputFolderKey, StringComparison.OrdinalIgnoreCase))
                    {
                        if (!string.IsNullOrWhiteSpace(value))
                        {
                            settings.OutputFolder = value;
                        }
                    }
                    else if (key.Equals(SelectedFormatKey, StringComparison.OrdinalIgnoreCase))
                    {
                        // Only indexes 0 to 3 are accepted; a value such as "5", "-1" or "x"
                        // leaves the default 0.
                        if (int.TryParse(value, out int index) && index >= 0 && index <= 3)
                        {
                            settings.SelectedFormatIndex = index;
                        }
                    }
                    else if (key.Equals(LastYtDlpUpdateCheckUtcKey, StringComparison.OrdinalIgnoreCase))
                    {
                        // RoundtripKind keeps the kind from the "o" text that Save writes. A value
                        // with a Z suffix parses as Utc and is unchanged, while one with no offset
                        // is Unspecified and ToUniversalTime treats it as local. An empty value
                        // fails to parse and leaves null.
                        if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime parsedValue))
                        {
                            settings.LastYtDlpUpdateCheckUtc = parsedValue.ToUniversalTime();
                        }
                    }
                }
            }
            catch
            {
                // Any read failure throws away values parsed before it and restores all three
                // defaults.
                settings.OutputFolder = AppPaths.DownloadsDirectory;
                settings.SelectedFormatIndex = 0;
                settings.LastYtDlpUpdateCheckUtc = null;
            }

            if (string.IsNullOrWhiteSpace(settings.OutputFolder))
            {
                settings.OutputFolder = AppPaths.DownloadsDirectory;
            }

            return settings;
        }

        public void Save()
        {
            // With no check time, the line is written with an empty value, which Load reads back
            // as null.
            string[] lines =
            {
                $"{OutputFolderKey}={OutputFolder}",
                $"{SelectedFormatKey}={SelectedFormatIndex}",
                $"{LastYtDlpUpdateCheckUtcKey}={(LastYtDlpUpdateCheckUtc.HasValue ? LastYtDlpUpdateCheckUtc.Value.ToString("o", CultureInfo.InvariantCulture) : string.Empty)}"
            };

            // Overwrites the whole file; write errors are not caught here and reach the caller.
            File.WriteAllLines(AppPaths.SettingsPath, lines);
        }
    }
}
