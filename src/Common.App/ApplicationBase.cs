/*
 * Runs the startup and shutdown of a WPF app. The abstract members give each app its names,
 * addresses, engine context, injection model and window. OnStartup uses them in a fixed order
 * before it shows the window and starts its view model, and OnExit releases the crash logger and
 * the mutex.
 */
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Common.CrashLogging;
using Common.Infrastructure.DataModels.Migration;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Loggers;
using MiplWrapper;
using Sydalin.DAM.Core.Settings;
using Unity;

namespace Common.App
{
    /// <summary>
    /// The start and end of an app: one instance at a time, logging, edition, online addresses,
    /// crash reports, the image engine and the injection model, then the main window.
    /// </summary>
    public abstract class ApplicationBase : Application
    {
        /// <summary>
        /// This is assigned even when another instance owns the name, and OnExit disposes it
        /// whenever it is set.
        /// </summary>
        private Mutex _mutex;

        protected abstract BaseInjectionModel GetInjectionModel(Dispatcher dispatcher, string name, bool isPlugin, bool isProfilePerformance);

        protected abstract MainWindowBase CreateMainWindow();

        protected abstract string GetMutexName();

        protected abstract MiplContext GetMiplContext();

        protected abstract string GetSentryLink();

        protected abstract ApplicationInfo GetAppInfo();

        protected abstract void InitUrls();

        protected async void OnStartup(object sender, StartupEventArgs e)
        {
            // The named mutex is taken here; when another process already owns it, this instance
            // shuts down before logging or the container is touched.
            _mutex = new Mutex(true, GetMutexName(), out var isOnlyInstance);
            if (!isOnlyInstance)
            {
                Shutdown();
                return;
            }

            var appInfo = GetAppInfo();
            LogSettings.Initialize(appInfo.AppName);
            ApplicationHelper.Init(appInfo);
            InitUrls();
            SentryLogger.Init(GetSentryLink());
            MiplEngine.Init(GetMiplContext());
            // This must follow LogSettings.Initialize, whose profiling flag it passes, and it must
            // come before any Resolve below.
            GetInjectionModel(Dispatcher, appInfo.AppName, false, LogSettings.IsProfilePerformance).Register();

            if (e.Args.Length > 0 && File.Exists(e.Args[0]))
            {
                // SettingsProvider exists only after Register; an argument that is not an existing
                // file is ignored.
                IOContainer.Instance.Resolve<SettingsProvider>().DAMSettings.ImagePath = e.Args[0];
            }

            var mainWindow = CreateMainWindow();
            MainWindow = mainWindow;
            mainWindow.Show();
            // The window is shown first, so it is on screen while the view model initialises.
            await mainWindow.ViewModel.InitializeAsync(new MigrationResult());
        }

        protected void OnExit(object sender, ExitEventArgs e)
        {
            SentryLogger.Dispose();
            _mutex?.Dispose();
        }
    }
}
