/*
 * Starts a batch download from either a loaded links file or pasted link text, and returns whether
 * it finished successfully. HasPendingLinks and TryRun both give a non-blank LoadedFilePath
 * priority over LinksText. TryRun counts non-blank links, writes pasted links to a temporary file
 * when needed, and builds the arguments. It then runs a status dialog while the owner form is
 * hidden, and shows a finished dialog on success. Every failure shows a message box and returns
 * false, and any temporary file is deleted afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MiniLoadNG
{
    internal static class MultipleLinksDownloadRunner
    {
        /// <summary>
        /// A non-blank loaded path counts as pending without checking that the file exists or holds
        /// links. Otherwise at least one non-blank pasted line is needed, and a null state gives
        /// false.
        /// </summary>
        public static bool HasPendingLinks(MultipleLinksState state)
        {
            if (state == null)
            {
                return false;
            }

            if (!string.IsNullOrWhiteSpace(state.LoadedFilePath))
            {
                return true;
            }

            return GetManualLinks(state).Length > 0;
        }

        public static bool TryRun(IWin32Window owner, DownloadMode mode, string outputFolder, MultipleLinksState state)
        {
            // Staying empty means no temporary file was written, and the finally block relies on
            // that to skip deletion.
            string tempLinksFile = string.Empty;

            try
            {
                if (state == null)
                {
                    return false;
                }

                string linksFilePath;
                int linkCount;
                // When a file path is set, any pasted text is ignored.
                if (!string.IsNullOrWhiteSpace(state.LoadedFilePath))
                {
                    if (!File.Exists(state.LoadedFilePath))
                    {
                        MessageBox.Show(owner, "The selected file no longer exists.", AppInfo.GetWindowTitle("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // Only non-blank lines are counted for the status form, but the file is passed
                    // on unchanged, blank lines included.
                    linkCount = CountLinks(File.ReadAllLines(state.LoadedFilePath));
                    if (linkCount == 0)
                    {
                        MessageBox.Show(owner, "Before starting the download, paste links first. Put each link on a new line.", "Where you go!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }

                    linksFilePath = state.LoadedFilePath;
                }
                else
                {
                    string[] lines = GetManualLinks(state);
                    if (lines.Length == 0)
                    {
                        MessageBox.Show(owner, "Before starting the download, paste links first. Put each link on a new line.", "Where you go!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }

                    linkCount = lines.Length;
                    // The GUID in "N" format is 32 hex digits without hyphens, so each run gets
                    // its own file name.
                    tempLinksFile = Path.Combine(Path.GetTempPath(), "MiniLoadNG-links-" + Guid.NewGuid().ToString("N") + ".txt");
                    File.WriteAllLines(tempLinksFile, lines);
                    linksFilePath = tempLinksFile;
                }

                Directory.CreateDirectory(outputFolder);
                string arguments = YtDlpCommandBuilder.BuildBatchDownloadArguments(mode, linksFilePath, outputFolder);
                // Only the two MP3 modes request a thumbnail.
                bool includeThumbnail = mode == DownloadMode.Mp3_256Kbps || mode == DownloadMode.Mp3_128Vbr;

                using (DownloadSession session = new DownloadSession(arguments, includeThumbnail))
                using (MultipleDownloadsStatusForm form = new MultipleDownloadsStatusForm(session, linkCount))
                {
                    string startError;
                    if (!form.StartDownload(out startError))
                    {
                        MessageBox.Show(owner, startError, AppInfo.GetWindowTitle("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // The owner is hidden only if it is a Form. It is shown again only when the
                    // download did not succeed, so on success it stays hidden behind the finished
                    // dialog.
                    Form ownerForm = owner as Form;
                    if (ownerForm != null)
                    {
                        form.Shown += (sender, e) => ownerForm.Hide();
                        form.FormClosed += (sender, e) =>
                        {
                            if (!form.DownloadFinishedSuccessfully)
                            {
                                ownerForm.Show();
                                ownerForm.Activate();
                            }
                        };
                    }

                    // This call blocks until the status form closes, so the success flag below is
                    // final.
                    form.ShowDialog(owner);
                    if (form.DownloadFinishedSuccessfully)
                    {
                        using (FinishedForm finishedForm = new FinishedForm())
                        {
                            finishedForm.ShowDialog(owner);
                        }
                    }

                    return form.DownloadFinishedSuccessfully;
                }
            }
            catch (Exception ex)
            {
                // File, directory and dialog errors all end up here as a message box and a false
                // result, and the finally block still runs.
                MessageBox.Show(owner, ex.Message, AppInfo.GetWindowTitle("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Cleanup failures are swallowed so they cannot replace the result or raise a
                // second error.
                try
                {
                    if (!string.IsNullOrEmpty(tempLinksFile) && File.Exists(tempLinksFile))
                    {
                        File.Delete(tempLinksFile);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Splits on CRLF or LF, trims each line and drops empty ones, so "a\r\n\n  b " gives ["a",
        /// "b"]; a lone CR does not split.
        /// </summary>
        private static string[] GetManualLinks(MultipleLinksState state)
        {
            return state.LinksText.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).Select(line => line.Trim()).Where(line => line.Length > 0).ToArray();
        }

        /// <summary>
        /// Uses the same trim-and-skip-empty rule as GetManualLinks, but only counts.
        /// </summary>
        private static int CountLinks(string[] lines)
        {
            return lines.Select(line => line.Trim()).Count(line => line.Length > 0);
        }
    }
}
