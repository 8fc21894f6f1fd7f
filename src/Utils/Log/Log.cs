/*
 * Shared base for the loggers: subclasses decide how Write delivers a message and then call
 * WriteMessage, which sends it to every registered target with one text formatter. WriteMessage
 * fills a missing source from the captured stack trace and folds consecutive equal messages into a
 * count. A target that throws is reported as a warning and does not stop the targets after it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace CYTENIA.Advance.TDP.DT.Utils.Log
{
    public abstract class Log : ILog
    {
        private const string logMessageSource = "LOG";

        private readonly IList<ILogTarget> targets = new List<ILogTarget>();
        private readonly IList<Type> ignoredStackFrameTypes = new List<Type>();
        private readonly ILogMessageFormatter formatter = new TextLogMessageFormatter();

        /// <summary>
        /// State for folding repeats; only WriteMessage reads or changes it.
        /// </summary>
        private ILogMessage previousMessage;
        private int numberOfSameMessages;
       

        public abstract void Write(LogLevel level, string source, object message);

        public bool UseStackTrace { get; set; }
        public bool CaptureSourceDetails { get; set; }

        public void AddTarget(ILogTarget target)
        {
            targets.Add(target);
        }

        public void AddStackFrameIgnore(Type type)
        {
            ignoredStackFrameTypes.Add(type);
        }

        protected void WriteMessage(ILogMessage message)
        {
            // The source is resolved before the comparison so that equal text from the same call
            // site counts as the same message.
            message.Source = message.Source ?? GetSource(message.StackTrace);

            // A repeat is only counted: three equal messages in a row write the first one, and
            // when a different message arrives, a summary carrying the count 2 is written before
            // it.
            if (message.Equals(previousMessage))
            {
                numberOfSameMessages++;
                return;
            }

            if (numberOfSameMessages > 0)
            {
                WriteMessageInternal(new LogMessage(previousMessage.Level, "{0} more of previous message".F(numberOfSameMessages), logMessageSource, null));
                numberOfSameMessages = 0;
            }

            previousMessage = message;
            WriteMessageInternal(message);
        }

        private void WriteMessageInternal(ILogMessage message)
        {
            foreach (var target in targets)
            {
                try
                {
                    target.Write(message, formatter);
                }
                catch (Exception ex)
                {
                    // Warnings about failed writes carry the LOG source and are not reported
                    // again, so a target that keeps failing cannot start an endless chain of
                    // warnings.
                    if (message.Source != logMessageSource)
                    {
                        Write(LogLevel.Warn, logMessageSource, "Failed to write message to {0}: {1}".F(target.ToString(), ex.Message));
                    }
                }
            }
        }

        private string GetSource(StackTrace stack)
        {
            if (stack == null)
            {
                return string.Empty;
            }

            var nonLogFrame = GetNonLogFrame(stack);
            return nonLogFrame != null ? FormatFrame(nonLogFrame) : string.Empty;
        }

        private StackFrame GetNonLogFrame(StackTrace stack)
        {
            for (var i = 0; i < stack.FrameCount; i++)
            {
                var frame = stack.GetFrame(i);
                var member = frame.GetMethod();
                // Frames from the logging namespace itself and from types registered through
                // AddStackFrameIgnore are skipped; the first remaining frame is taken as the call
                // site.
                if (member.DeclaringType.Namespace == typeof(ILog).Namespace)
                {
                    continue;
                }

                if (ignoredStackFrameTypes.All(x => x != member.DeclaringType))
                {
                    return frame;
                }
            }

            return null;
        }

        private string FormatFrame(StackFrame frame)
        {
            var method = frame.GetMethod();
            var parameters = string.Join(", ", method.GetParameters().Select(p => p.ParameterType.Name));
            // With CaptureSourceDetails the result looks like "Form.cs,42: Form.Load(Object,
            // EventArgs)", otherwise "Form.Load(Object, EventArgs)"; file and line are only
            // available when the stack trace was built with file info.
            return CaptureSourceDetails
                ? "{0},{1}: {2}.{3}({4})".F(Path.GetFileName(frame.GetFileName()), frame.GetFileLineNumber(), method.DeclaringType.Name, method.Name, parameters)
                : "{0}.{1}({2})".F(method.DeclaringType.Name, method.Name, parameters);
        }
    }
}
