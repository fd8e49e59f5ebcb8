/*
 * Writes log messages through NLog loggers named "Common", "Performance" and
 * "PreviewPresetPerformance", and also sends the four severity levels to System.Diagnostics.Trace.
 * If NLog throws while the constructor fetches the loggers, the exception is swallowed and any
 * logger not yet assigned stays null. The null-conditional calls then skip NLog, so severity
 * messages still reach Trace while the two performance methods write nothing.
 */
namespace Common.Infrastructure.Logics.Loggers
{
    using System.Diagnostics;
    using Interfaces;
    using global::NLog;

    internal class FileLog : ILog
    {
        private readonly ILogger _logger;
        private readonly ILogger _loggerPerformance;
        private readonly ILogger _loggerPreviewPresetPerformance;

        public FileLog()
        {
            try
            {
                _logger = LogManager.GetLogger("Common");
                _loggerPerformance = LogManager.GetLogger("Performance");
                _loggerPreviewPresetPerformance = LogManager.GetLogger("PreviewPresetPerformance");
            }
            catch
            {
                // ignored
            }
        }

        public void Fatal(string message)
        {
            _logger?.Fatal(message);

            Trace.Fail(message);
        }

        public void Error(string message)
        {
            _logger?.Error(message);

            Trace.TraceError(message);
        }

        public void Warning(string message)
        {
            _logger?.Warn(message);

            Trace.TraceWarning(message);
        }

        public void Info(string message)
        {
            _logger?.Info(message);

            Trace.TraceInformation(message);
        }
        
        public void Performance(string message)
        {
            // Performance output goes to NLog alone, at Info level, and is not also written to
            // Trace.
            _loggerPerformance?.Info(message);
        }

        public void PreviewPresetPerformance(string message)
        {
            _loggerPreviewPresetPerformance?.Info(message);
        }
    }
}
