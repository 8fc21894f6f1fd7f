/*
 * Destination for log messages; the formatter is passed per call, not held.
 */
namespace CYTENIA.Advance.TDP.DT.Utils.Log
{

    public interface ILogTarget
    {
        void Write(ILogMessage message, ILogMessageFormatter formatter);
    }
}
