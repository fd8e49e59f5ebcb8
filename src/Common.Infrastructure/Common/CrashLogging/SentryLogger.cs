using System;
using Sentry;

namespace Common.Infrastructure.Common.CrashLogging
{
    /// <summary>
    /// Sends crash reports to Sentry from Init until Dispose.
    /// </summary>
    public static class SentryLogger
    {
        private static IDisposable _sentry;

        public static void Init(string dsn)
        {
            _sentry = SentrySdk.Init(dsn);
        }

        public static void Dispose()
        {
            _sentry?.Dispose();
            _sentry = null;
        }
    }
}
