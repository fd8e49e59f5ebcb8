/*
 * Fills IOContainer with the shared services. Register creates one PathsProvider, WpfDispatcher
 * and SettingsProvider at once. It registers the other types so that the container builds each one
 * on its first Resolve and then returns that same object. Services that take managers or the
 * history in their constructors therefore share them; for example, LayersManager and
 * CloneAndStampService get the same CloneAndStampManager. Register must run before anything is
 * resolved.
 */
using System.Windows.Threading;
using Common.Core.Interfaces;
using Common.Core.Managers;
using Common.Core.Models.Documents;
using Common.Core.Models.History;
using Common.Core.Services;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Logics;
using Common.Web.Helpers;
using Common.Web.Interfaces;
using Sydalin.DAM.Core.Settings;
using Unity;
using Unity.Lifetime;

namespace Common.App
{
    /// <summary>
    /// Registers in IOContainer what every app resolves: the environment, analytics, the image
    /// reading and the editing services with their managers, one of each for the process.
    /// </summary>
    public class BaseInjectionModel
    {
        public BaseInjectionModel(Dispatcher dispatcher, string name, bool isPlugin, bool isProfilePerformance)
        {
            Dispatcher = dispatcher;
            Name = name;
        }

        protected Dispatcher Dispatcher { get; }
        protected string Name { get; }

        public virtual void Register()
        {
            var container = IOContainer.Instance;
            // One paths object serves both the IPathsProvider registration and the location of the
            // settings file.
            var pathsProvider = new PathsProvider(Name);

            container.RegisterInstance<IDispatcher>(new WpfDispatcher(Dispatcher));
            container.RegisterInstance<IPathsProvider>(pathsProvider);
            // The settings file is read now, during Register, and not on first use.
            container.RegisterInstance(new SettingsProvider(pathsProvider));
            container.RegisterType<IRuntimeInfoProvider, RuntimeInfoProvider>(new ContainerControlledLifetimeManager());
            container.RegisterType<IAnalyticsHelper, AnalyticsHelper>(new ContainerControlledLifetimeManager());
            container.RegisterType<IImageReaderWrapper, ImageReaderWrapper>(new ContainerControlledLifetimeManager());
            container.RegisterType<IImageLoader, ImageLoader>(new ContainerControlledLifetimeManager());
            container.RegisterType<HistoryService>(new ContainerControlledLifetimeManager());
            container.RegisterType<BrushManager>(new ContainerControlledLifetimeManager());
            // Built by a factory, so the container does not look through their members, whose
            // results are WPF pictures.
            container.RegisterFactory<CloneAndStampManager>(c => new CloneAndStampManager(), new ContainerControlledLifetimeManager());
            // The factory resolves its two arguments from the container, so it gets the same
            // history and clone-and-stamp manager that other services get.
            container.RegisterFactory<CloneAndStampService>(c => new CloneAndStampService(c.Resolve<HistoryService>(), c.Resolve<CloneAndStampManager>()),
                new ContainerControlledLifetimeManager());
            container.RegisterType<CropManager>(new ContainerControlledLifetimeManager());
            // The constructor of LayersManager receives the CloneAndStampManager built by the
            // factory above.
            container.RegisterType<ILayersManager, LayersManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<ILayersService, LayersService>(new ContainerControlledLifetimeManager());
            container.RegisterType<BrushService>(new ContainerControlledLifetimeManager());
            container.RegisterType<CropService>(new ContainerControlledLifetimeManager());
        }
    }
}
