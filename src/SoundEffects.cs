using System.Media;
using System.Threading;

namespace MiniLoadNG
{
    internal static class SoundEffects
    {
        public static void PlayDownloadStarted()
        {
            Play(AppPaths.DownloadStartedSoundPath);
        }

        public static void PlayDownloadFinished()
        {
            Play(AppPaths.DownloadFinishedSoundPath);
        }

        public static void PlayError()
        {
            Play(AppPaths.ErrorSoundPath);
        }

        public static void PlayYtDlpUpdated()
        {
            Play(AppPaths.YtDlpUpdatedSoundPath);
        }

        /// <summary>
        /// Plays on a worker thread without waiting. A missing file or a machine with no sound
        /// device stays silent; the error is caught here, where the sound is played.
        /// </summary>
        private static void Play(string path)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    using (var player = new SoundPlayer(path))
                    {
                        player.PlaySync();
                    }
                }
                catch
                {
                }
            });
        }
    }
}
