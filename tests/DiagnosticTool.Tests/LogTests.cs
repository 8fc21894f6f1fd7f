/*
 * Writes messages through Diagnostic and then polls the Log.log.zip package in the current
 * directory until they appear. The package holds one part per day. ReadTodaysPart returns an empty
 * string while the package is missing, held open, or not yet readable, so the polling loop simply
 * retries. The test checks that identical consecutive messages collapse into one line followed by
 * a count line.
 */
using CYTENIA.Advance.TDP.DT.Utils;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Packaging;
using System.Threading;
using Xunit;

namespace DiagnosticTool.Tests
{
    public class LogTests
    {
        private static string ReadTodaysPart()
        {
            var path = Path.Combine(Environment.CurrentDirectory, "Log.log.zip");
            if (!File.Exists(path))
            {
                // Not written yet: the log creates the package on its own thread.
                return string.Empty;
            }
            try
            {
                // Opening for read with FileShare.Read fails with IOException while the writer
                // holds the package, and the catch below treats that as "try again".
                using (var package = Package.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // The part name is today's date in yyyy-MM-dd form plus ".log"; CreatePartUri
                    // turns the relative name into the absolute part URI that GetPart needs.
                    var uri = PackUriHelper.CreatePartUri(new Uri(DateTime.Today.ToString("yyyy-MM-dd") + ".log", UriKind.Relative));
                    using (var reader = new StreamReader(package.GetPart(uri).GetStream()))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is FileFormatException)
            {
                // The log writes on its own thread and holds the package, or has only just created it.
                return string.Empty;
            }
        }

        [Fact]
        public void WritesLandInTodaysPartAndRepeatsCollapse()
        {
            // The Guid makes each message unique within today's part, which keeps lines from
            // earlier runs on the same day.
            var first = "first " + Guid.NewGuid();
            var next = "next " + Guid.NewGuid();
            Diagnostic.Write(first);
            Diagnostic.Write(first);
            Diagnostic.Write(first);
            Diagnostic.Write(next);

            var text = string.Empty;
            var clock = Stopwatch.StartNew();
            // The loop stops once the last message is visible or 20 seconds pass, checking every
            // 100 ms.
            while (!text.Contains(next) && clock.Elapsed < TimeSpan.FromSeconds(20))
            {
                Thread.Sleep(100);
                text = ReadTodaysPart();
            }

            // Starts at the first occurrence of `first`. Three writes of it should give one line,
            // then "2 more of previous message" (3 − 1 = 2), then `next`, for three lines in all.
            var lines = text.Substring(text.IndexOf(first, StringComparison.Ordinal)).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(3, lines.Length);
            Assert.EndsWith("2 more of previous message", lines[1]);
            Assert.EndsWith(next, lines[2]);
        }
    }
}
