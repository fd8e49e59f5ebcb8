using Unity;

namespace Common.Infrastructure.ApplicationEnvironment
{
    /// <summary>
    /// The one injection container of the process.
    /// </summary>
    public static class IOContainer
    {
        public static IUnityContainer Instance { get; } = new UnityContainer();
    }
}
