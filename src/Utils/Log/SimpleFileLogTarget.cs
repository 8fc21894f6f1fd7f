/*
 * Appends each formatted message and a newline to a plain text file, opening and closing the file
 * on every call; File.AppendAllText creates the file when it does not exist.
 */
using System.IO;

namespace CYTENIA.Advance.TDP.DT.Utils.Log
{
    public sealed class SimpleFileLogTarget : ILogTarget
    {
        private readonly string filePath;

        public SimpleFileLogTarget(string filePath)
        {
            this.filePath = filePath;
        }

        public void Write(ILogMessage message, ILogMessageFormatter formatter)
        {
            File.AppendAllText(filePath, formatter.Format(message) + System.Environment.NewLine);
        }
    }
}
