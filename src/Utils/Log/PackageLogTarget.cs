/*
 * Appends formatted log lines to a package file at path, using one compressed plain-text part per
 * calendar day, named after the date with a .log suffix. The package is opened, written, flushed
 * and closed for every message, so nothing stays open between writes.
 */
using System;
using System.IO;
using System.IO.Packaging;

namespace CYTENIA.Advance.TDP.DT.Utils.Log
{
    public class PackageLogTarget : ILogTarget
    {
        private readonly string path;

        public PackageLogTarget(string path)
        {
            this.path = path;
        }

        public void Write(ILogMessage message, ILogMessageFormatter formatter)
        {
            var formattedMessage = formatter.Format(message);

            using (var package = Package.Open(path))
            {
                var filename = DateTime.Today.ToString("yyyy-MM-dd") + ".log";
                var part = GetOrCreate(package, filename);

                var stream = part.GetStream();
                // Seeking to the end makes each line append to that day's part instead of
                // overwriting it; disposing the writer closes this stream before the package is
                // flushed.
                stream.Seek(0, SeekOrigin.End);

                using (var writer = new StreamWriter(stream))
                {
                    writer.WriteLine(formattedMessage);
                }

                package.Flush();
                package.Close();
            }
        }

        private PackagePart GetOrCreate(Package package, string uriPath)
        {
            var uri = PackUriHelper.CreatePartUri(new Uri(uriPath, UriKind.Relative));

            if (!package.PartExists(uri))
            {
                return package.CreatePart(uri, "text/plain", CompressionOption.Maximum);
            }

            return package.GetPart(uri);
        }
    }
}
