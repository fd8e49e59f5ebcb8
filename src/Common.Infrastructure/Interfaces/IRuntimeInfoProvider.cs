/*
 * Reports the running version and assembly name behind an interface.
 */
using System;

namespace Common.Infrastructure.Interfaces
{
    public interface IRuntimeInfoProvider
    {
        Version GetCurrentVersion();
        string GetAssemblyName();
    }
}
