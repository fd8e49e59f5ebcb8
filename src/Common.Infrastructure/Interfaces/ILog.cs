/*
 * A logging sink with four severity levels plus two channels for performance timings.
 */
namespace Common.Infrastructure.Interfaces
{
    public interface ILog
    {
        void Fatal(string message);
        void Error(string message);
        void Warning(string message);
        void Info(string message);
        void Performance(string message);
        void PreviewPresetPerformance(string message);
    }
}
