/*
 * Static entry point that forwards every call to one shared ILog. The ILog starts as a TraceLog so
 * logging works before any setup, and Initialize replaces it, as LogSettings does when its config
 * turns NLog on.
 */
namespace Common.Infrastructure.Logics.Loggers
{
    using System;
    using Interfaces;

    public static class Log
    {
        private static ILog _logger = new TraceLog();

        internal static void Initialize(ILog log)
        {
            // There is no null check, so every later call goes straight to whatever instance is
            // stored here.
            _logger = log;
        }

        public static void Fatal(string message)
        {
            _logger.Fatal(message);
        }

        /// <summary>
        /// Only the stack trace is passed on, not the exception message; for an exception that was
        /// never thrown, StackTrace is null.
        /// </summary>
        public static void Error(Exception ex)
        {
            _logger.Error(ex.StackTrace);
        }

        public static void Error(string message)
        {
            _logger.Error(message);
        }

        public static void Warning(string message)
        {
            _logger.Warning(message);
        }

        public static void Warning(Exception ex)
        {
            _logger.Warning(ex.StackTrace);
        }

        public static void Info(string message)
        {
            _logger.Info(message);
        }

        public static void Performance(string message)
        {
            _logger.Performance(message);
        }

        public static void PreviewPresetPerformance(string message)
        {
            _logger.PreviewPresetPerformance(message);
        }
    }
}
