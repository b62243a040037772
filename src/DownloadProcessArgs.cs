/*
 * Event argument types for a download process. One carries a single output line, one a progress
 * percentage and one the completion result. Each is immutable, with its values fixed in the
 * constructor.
 */
using System;

namespace MiniLoadNG
{
    internal sealed class DownloadOutputReceivedEventArgs : EventArgs
    {
        public DownloadOutputReceivedEventArgs(string line)
        {
            Line = line;
        }

        public string Line { get; }
    }

    internal sealed class DownloadProgressChangedEventArgs : EventArgs
    {
        public DownloadProgressChangedEventArgs(int percent)
        {
            Percent = percent;
        }

        public int Percent { get; }
    }

    internal sealed class DownloadCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Both values arrive in one event, so a handler can see whether the run was canceled as
        /// well as its exit code.
        /// </summary>
        public DownloadCompletedEventArgs(int exitCode, bool wasCanceled)
        {
            ExitCode = exitCode;
            WasCanceled = wasCanceled;
        }

        public int ExitCode { get; }
        public bool WasCanceled { get; }
    }
}
