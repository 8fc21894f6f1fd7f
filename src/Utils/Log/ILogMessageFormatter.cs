/*
 * Turns a log message into text; targets receive one with each message.
 */
namespace CYTENIA.Advance.TDP.DT.Utils.Log
{
    public interface ILogMessageFormatter
    {
        string Format(ILogMessage message);
    }
}
