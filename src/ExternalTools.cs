/*
 * Opens the readme and a fixed website through the operating-system shell. Failure is reported as
 * a false result plus a message rather than an exception. Both public methods go through
 * TryOpenPath, which lets the shell choose the program for a file path or a URL.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace MiniLoadNG
{
    internal static class ExternalTools
    {
        private const string WebsiteUrl = "https://belbevo.example";

        public static bool TryOpenReadme(out string errorMessage)
        {
            // Checking first gives a specific message for a missing readme instead of the shell's
            // own error text.
            if (!File.Exists(AppPaths.ReadmePath))
            {
                errorMessage = "readme.txt was not found.";
                return false;
            }

            return TryOpenPath(AppPaths.ReadmePath, out errorMessage);
        }

        public static bool TryOpenWebsite(out string errorMessage)
        {
            return TryOpenPath(WebsiteUrl, out errorMessage);
        }

        private static bool TryOpenPath(string path, out string errorMessage)
        {
            try
            {
                // UseShellExecute must be true so that a document or URL opens in its associated
                // program rather than being started as an executable.
                Process.Start(new ProcessStartInfo
                {
                    FileName = path,
                    UseShellExecute = true
                });

                // The out parameter must be set on every path, so success reports an empty
                // message.
                errorMessage = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }
    }
}
