/*
 * Holds one log entry: level, text, source and an optional stack trace. Equality and the hash code
 * use level, text and source but ignore the stack trace, so Log treats the same text logged from
 * the same place as a repeat.
 */
using System.Diagnostics;

namespace CYTENIA.Advance.TDP.DT.Utils.Log
{
    sealed class LogMessage : ILogMessage
    {
        public LogLevel Level { get; private set; }

        public object Text { get; private set; }

        /// <summary>
        /// Settable because Log fills in the source after construction when none was given.
        /// </summary>
        public string Source { get; set; }

        public StackTrace StackTrace { get; private set; }

        public LogMessage(LogLevel level, object text, string source, StackTrace stackTrace)
        {
            Level = level;
            Text = text;
            Source = source;
            StackTrace = stackTrace;
        }

        public bool Equals(LogMessage other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return Equals(other.Level, Level) && Equals(other.Text, Text) && Equals(other.Source, Source);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Only exact LogMessage instances compare equal; any other ILogMessage type never
            // does.
            if (obj.GetType() != typeof(LogMessage))
            {
                return false;
            }
            return Equals((LogMessage)obj);
        }

        public override int GetHashCode()
        {
            // Combines the three compared fields with the multiplier 397 so the hash agrees with
            // Equals; a null text or source contributes 0.
            var result = Level.GetHashCode();
            result = (result * 397) ^ (Text != null ? Text.GetHashCode() : 0);
            result = (result * 397) ^ (Source != null ? Source.GetHashCode() : 0);
            return result;
        }
    }
}
