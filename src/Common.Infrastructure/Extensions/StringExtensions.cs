/*
 * format.FormatWith(a, b) is exactly string.Format(format, a, b), exceptions included.
 */
namespace Common.Infrastructure.Extensions
{
    public static class StringExtensions
    {
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
