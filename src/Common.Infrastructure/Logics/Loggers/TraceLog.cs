/*
 * Default ILog that writes every message to System.Diagnostics.Trace; the two performance channels
 * go out at information level, where they look the same as Info.
 */
namespace Common.Infrastructure.Logics.Loggers
{
    using System.Diagnostics;
    using Interfaces;

    internal class TraceLog : ILog
    {
        public void Fatal(string message)
        {
            // Trace.Fail reports a failure to every registered trace listener rather than writing
            // an ordinary trace line.
            Trace.Fail(message);
        }

        public void Error(string message)
        {
            Trace.TraceError(message);
        }

        public void Warning(string message)
        {
            Trace.TraceWarning(message);
        }

        public void Info(string message)
        {
            Trace.TraceInformation(message);
        }
        
        public void Performance(string message)
        {
            Trace.TraceInformation(message);
        }

        public void PreviewPresetPerformance(string message)
        {
            Trace.TraceInformation(message);
        }
    }
}
