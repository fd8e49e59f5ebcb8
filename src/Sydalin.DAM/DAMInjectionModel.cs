/*
 * Configures the shared Unity container for the DAM, building on the common registrations that
 * BaseInjectionModel makes from the dispatcher, name and flags.
 */
using System.Windows.Threading;
using Common.App;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Interfaces.Dialogs;
using Sydalin.DAM.Infrastructure;
using Sydalin.DAM.Infrastructure.Dialogs;
using Sydalin.DAM.Infrastructure.Interfaces;
using Sydalin.DAM.TopMenu.ViewModels;
using Unity;
using Unity.Lifetime;

namespace Sydalin.DAM
{
    /// <summary>
    /// Adds what the DAM alone resolves: its paths, the catalog dialog and the top menu.
    /// </summary>
    public class DAMInjectionModel : BaseInjectionModel
    {
        public DAMInjectionModel(Dispatcher dispatcher, string name, bool isPlugin, bool isProfilePerformance)
            : base(dispatcher, name, isPlugin, isProfilePerformance)
        {
        }

        public override void Register()
        {
            // Common registrations come first; in Unity a later registration of the same type
            // replaces the earlier one.
            base.Register();

            var container = IOContainer.Instance;
            // A single instance named after the app; every resolve of IDAMPathsProvider returns
            // this object.
            container.RegisterInstance<IDAMPathsProvider>(new DAMPathsProvider(Name));
            // Container-controlled lifetime: one CatalogDialog and one TopMenuViewModel are
            // created on first resolve and shared afterwards.
            container.RegisterType<ICatalogDialog, CatalogDialog>(new ContainerControlledLifetimeManager());
            container.RegisterType<TopMenuViewModel>(new ContainerControlledLifetimeManager());
        }
    }
}
