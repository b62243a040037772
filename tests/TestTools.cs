/*
 * Shared fixtures for the tests. Tools writes small shell scripts at the paths AppPaths gives for
 * the two helper programs and runs commands, failing the test on a nonzero exit. SessionRun drives
 * one DownloadSession to completion and records its events. MediaSite uses Tools to build an audio
 * clip with ffmpeg and serves it over HTTP on loopback. Parallel test runs are turned off for the
 * assembly because tests rewrite the same script files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MiniLoadNG.Tests
{
    /// <summary>
    /// Places YTDL.exe and CONVERT.exe beside the program under test: Debian's yt-dlp and ffmpeg,
    /// or a small script of the test's own.
    /// </summary>
    internal static class Tools
    {
        /// <summary>
        /// Each script hands on all its arguments through "$@", and exec replaces the shell, so the
        /// exit code and output come straight from yt-dlp or ffmpeg.
        /// </summary>
        public static void PlaceRealTools()
        {
            PlaceYtDlp("exec yt-dlp \"$@\"");
            WriteScript(AppPaths.ConvertPath, "exec ffmpeg \"$@\"");
        }

        /// <summary>
        /// The body is written after a /bin/sh shebang, so it may be any shell command line, such
        /// as a test double that reads "$1".
        /// </summary>
        public static void PlaceYtDlp(string scriptBody)
        {
            WriteScript(AppPaths.YtDlpPath, scriptBody);
        }

        /// <summary>
        /// Waits with no timeout; the assertion fails the calling test on any nonzero exit code.
        /// </summary>
        public static void Run(string fileName, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        public static string NewFolder()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call makes a distinct
            // folder; nothing here deletes it.
            string folder = Path.Combine(Path.GetTempPath(), "MiniLoadNG-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static void WriteScript(string path, string body)
        {
            // Deleted first, so a link left there is replaced rather than written through.
            File.Delete(path);
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            // Going through Run makes the test fail if chmod fails; the path is quoted so spaces
            // survive.
            Run("chmod", "+x \"" + path + "\"");
        }
    }

    /// <summary>
    /// What one DownloadSession reported, collected the way the status forms receive it.
    /// </summary>
    internal sealed class SessionRun
    {
        /// <summary>
        /// Both lists are filled from session event handlers, so each add is done under a lock on
        /// that list.
        /// </summary>
        public readonly List<string> Lines = new List<string>();
        public readonly List<int> Percents = new List<int>();
        /// <summary>
        /// Set by the Completed handler, which then releases the wait in Start.
        /// </summary>
        public DownloadCompletedEventArgs Result;

        /// <summary>
        /// Optional whileRunning runs on the test thread after TryStart succeeds and before the
        /// wait, so a test can act on a live session; the session is disposed before the results
        /// are returned.
        /// </summary>
        public static SessionRun Start(string arguments, bool includeThumbnail, Action<DownloadSession, SessionRun> whileRunning = null)
        {
            var run = new SessionRun();
            using (var session = new DownloadSession(arguments, includeThumbnail))
            using (var completed = new ManualResetEventSlim())
            {
                session.OutputReceived += (sender, e) => { lock (run.Lines) run.Lines.Add(e.Line); };
                session.ProgressChanged += (sender, e) => { lock (run.Percents) run.Percents.Add(e.Percent); };
                session.Completed += (sender, e) =>
                {
                    run.Result = e;
                    completed.Set();
                };

                string error;
                // The error text from TryStart becomes the failure message.
                Assert.True(session.TryStart(out error), error);
                whileRunning?.Invoke(session, run);
                // Wait returns false after 120 seconds, which fails the test.
                Assert.True(completed.Wait(TimeSpan.FromSeconds(120)), "the session did not complete");
            }

            return run;
        }
    }

    /// <summary>
    /// Stands in for a video site on 127.0.0.1: any .m4a path is a three-second clip made by
    /// ffmpeg, and feed.xml is a channel of two such clips.
    /// </summary>
    public sealed class MediaSite : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly byte[] _clip;

        public MediaSite()
        {
            string clipPath = Path.Combine(Tools.NewFolder(), "clip.m4a");
            // Encodes a 3-second sine tone from lavfi to AAC, with -loglevel error limiting output
            // to errors.
            Tools.Run("ffmpeg", "-loglevel error -f lavfi -i sine=duration=3 -c:a aac \"" + clipPath + "\"");
            _clip = File.ReadAllBytes(clipPath);

            // Port 0 lets the OS choose a free loopback port, which is released so HttpListener
            // can bind to it.
            var portFinder = new TcpListener(IPAddress.Loopback, 0);
            portFinder.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)portFinder.LocalEndpoint).Port + "/";
            portFinder.Stop();

            _listener.Prefixes.Add(Url);
            _listener.Start();
            // A background thread does not keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Url { get; }

        public int ClipLength => _clip.Length;

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Blocks until a request arrives; once Dispose closes the listener this
                    // throws, ending the loop.
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                byte[] body = _clip;
                context.Response.ContentType = "audio/mp4";
                // Only the exact path /feed.xml gets the feed; every other path, .m4a or not, gets
                // the clip bytes.
                if (context.Request.Url.AbsolutePath == "/feed.xml")
                {
                    // Both enclosures point back to this site, so each feed item downloads the
                    // same clip.
                    body = System.Text.Encoding.UTF8.GetBytes(
                        "<?xml version=\"1.0\"?><rss version=\"2.0\"><channel><title>Test channel</title>"
                        + "<item><title>First</title><guid>1</guid><enclosure url=\"" + Url + "first.m4a\" type=\"audio/mp4\"/></item>"
                        + "<item><title>Second</title><guid>2</guid><enclosure url=\"" + Url + "second.m4a\" type=\"audio/mp4\"/></item>"
                        + "</channel></rss>");
                    context.Response.ContentType = "application/rss+xml";
                }

                try
                {
                    // Set before the HEAD check, so a HEAD request still reports the clip's size
                    // with no body.
                    context.Response.ContentLength64 = body.Length;
                    if (context.Request.HttpMethod != "HEAD")
                    {
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }

                    context.Response.Close();
                }
                catch (Exception)
                {
                    // A client that hung up early is no failure of the site.
                }
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
