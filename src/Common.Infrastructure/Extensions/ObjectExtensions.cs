/*
 * Returns a reference unchanged, or throws ArgumentNullException carrying the given name when it
 * is null.
 */
using System;

namespace Common.Infrastructure.Extensions
{
    public static class ObjectExtensions
    {
        public static T OrThrowIfNull<T>(this T value, string name) where T : class
        {
            return value ?? throw new ArgumentNullException(name);
        }
    }
}
