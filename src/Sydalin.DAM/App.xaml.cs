/*
 * Gives the shared ApplicationBase startup the DAM-specific values through its overrides. These
 * are the injection model, the main window with a fresh view model, the mutex name, the MIPL
 * context, the error-reporting endpoint, the application info and the online URL set.
 */
using Common.App;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Special;
using MiplWrapper;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;

namespace Sydalin.DAM
{
    public partial class App : ApplicationBase
    {
        /// <summary>
        /// Fixed GUID text returned by GetMutexName, so every launch of this build uses the same
        /// mutex name.
        /// </summary>
        private const string DamMutexName = "{3B677596-D3BC-47B9-A81C-9A0A83943991}";

        protected override BaseInjectionModel GetInjectionModel(Dispatcher dispatcher, string name, bool isPlugin, bool isProfilePerformance) => new DAMInjectionModel(dispatcher, name, isPlugin, isProfilePerformance);

        protected override MainWindowBase CreateMainWindow() => new MainWindow(new ViewModels.MainWindowViewModel());

        protected override string GetMutexName() => DamMutexName;

        protected override MiplContext GetMiplContext() => MiplContext.MIPLCONTEXT_DAM;

        protected override string GetSentryLink() => "https://SENTRY_KEY@sentry.io/SENTRY_PROJECT_ID";

        /// <summary>
        /// The application name comes from the resource assembly's name, and the version comes from
        /// the entry assembly.
        /// </summary>
        protected override ApplicationInfo GetAppInfo() => new ApplicationInfo(ResourceAssembly.GetName().Name, "Sydalin3", ApplicationIDEnum.Sydalin3, ApplicationTypeEnum.Main,
            BundleIdEnum.DAM, Assembly.GetEntryAssembly().GetName().Version, 5);

        protected override void InitUrls() => UrlManager.Init(new Common.Infrastructure.Consts.Sydalin3OnlineUrls());
    }
}
