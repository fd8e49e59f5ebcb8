/*
 * Exercises the shared infrastructure singletons (navigation, mask modes, edition permissions,
 * online URLs, the client id and log settings) on top of the process-wide setup that
 * TestEnvironment.Start triggers from the constructor. The tests share NavigationManager.Instance
 * and the event aggregator, and run one at a time because TestEnvironment disables parallel tests
 * for the assembly. Each navigation test therefore resets, logs in and unlocks first, and ends
 * back on Login for the next test. Most tests subscribe to an event, drive a manager, then compare
 * what was published or stored with the expected values. The log test instead rewrites a
 * debug.conf between repeated Initialize calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Consts;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events;
using Common.Infrastructure.Events.Navigation;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Loggers;
using Common.Infrastructure.Logics.Special;
using Unity;
using Xunit;

namespace Sydalin.Tests
{
    public class InfrastructureTests
    {
        /// <summary>
        /// Start has an empty body, so its effect is running TestEnvironment's static constructor,
        /// at most once per process, before any test touches a singleton.
        /// </summary>
        public InfrastructureTests()
        {
            TestEnvironment.Start();
        }

        [Fact]
        public void NavigationOpensOnlyLoginUntilUnlockedAndRefusesRepeats()
        {
            var navigation = NavigationManager.Instance;
            var received = new List<NavigationToViewEnum>();
            // The subscription comes before the reset, and the expected list starts at Login, so
            // ResetNavigation publishes nothing. Each accepted navigation appends its target
            // module; a refused one appends nothing.
            EventContainer.EventInstance.EventAggregator.GetEvent<NavigationToModuleEvent>().Subscribe(received.Add);
            navigation.ResetNavigation();

            navigation.NavigateToModule(NavigationToViewEnum.Login);
            // Still locked, so this is refused: no event, and the current module stays Login.
            navigation.NavigateToModule(NavigationToViewEnum.Move);
            Assert.Equal(NavigationToViewEnum.Login, navigation.GetCurrentModule());

            navigation.UnLockByLicense();
            // Unlocking lets later requests through. This first switch to SingleImage publishes
            // nothing, since the expected list goes straight from Login to Preview.
            navigation.NavigateToViewMode(ViewModesEnum.SingleImage);
            navigation.NavigateToModule(NavigationToViewEnum.Preview);
            navigation.NavigateToModule(NavigationToViewEnum.None);
            navigation.NavigateToModule(NavigationToViewEnum.Preview);
            // View-mode switches publish modules: Gallery publishes Gallery, and the following
            // SingleImage publishes Picker, the sixth entry.
            navigation.NavigateToViewMode(ViewModesEnum.Gallery);
            navigation.NavigateToViewMode(ViewModesEnum.SingleImage);
            // Going back from Picker publishes Gallery, the module before it.
            navigation.NavigateToPreviousModule();
            navigation.NavigateToModule(NavigationToViewEnum.Brush);
            // Leaving brush mode publishes Move, and so does NavigateAfterDeleteFilter after
            // DodgeBurn; these are entries nine and eleven.
            navigation.ExitBrushMode();
            navigation.NavigateToModule(NavigationToViewEnum.DodgeBurn);
            navigation.NavigateAfterDeleteFilter();
            navigation.NavigateToModule(NavigationToViewEnum.Login);
            // Once back on Login this request is refused: no thirteenth entry appears and the
            // current module stays Login.
            navigation.NavigateToModule(NavigationToViewEnum.Gallery);

            Assert.Equal(new[]
            {
                NavigationToViewEnum.Login, NavigationToViewEnum.Preview, NavigationToViewEnum.None, NavigationToViewEnum.Preview,
                NavigationToViewEnum.Gallery, NavigationToViewEnum.Picker, NavigationToViewEnum.Gallery, NavigationToViewEnum.Brush,
                NavigationToViewEnum.Move, NavigationToViewEnum.DodgeBurn, NavigationToViewEnum.Move, NavigationToViewEnum.Login
            }, received.ToArray());
            Assert.Equal(NavigationToViewEnum.Login, navigation.GetCurrentModule());
        }

        [Fact]
        public void MaskModesRememberOnlyMaskModesAndPublishTheLuminosityLayout()
        {
            var masks = MaskModesManager.Instance;
            uint published = 0;
            EventContainer.EventInstance.EventAggregator.GetEvent<CreateLuminosityMaskEvent>().Subscribe(id => published = id);
            // Navigation refuses everything but Login until unlocked, so the test resets, logs in
            // and unlocks before changing modes.
            NavigationManager.Instance.ResetNavigation();
            NavigationManager.Instance.NavigateToModule(NavigationToViewEnum.Login);
            NavigationManager.Instance.UnLockByLicense();

            // Move is not taken as a mask mode: the remembered mode stays Brush and no module
            // navigation happens.
            masks.NavigateToMode(NavigationToViewEnum.Move);
            Assert.Equal(NavigationToViewEnum.Brush, masks.GetActualMode());
            Assert.Equal(NavigationToViewEnum.Login, NavigationManager.Instance.GetCurrentModule());

            // SunRays is both remembered as the mask mode and navigated to as the current module.
            masks.NavigateToMode(NavigationToViewEnum.SunRays);
            Assert.Equal(NavigationToViewEnum.SunRays, masks.GetActualMode());
            Assert.Equal(NavigationToViewEnum.SunRays, NavigationManager.Instance.GetCurrentModule());

            // The id goes out unchanged on CreateLuminosityMaskEvent: 7 is passed in and 7 is
            // received.
            masks.SetLuminosityMask(7);
            Assert.Equal(7u, published);
            // Returning to Login leaves the shared manager where the other navigation tests start.
            NavigationManager.Instance.NavigateToModule(NavigationToViewEnum.Login);
        }

        [Fact]
        public void TheDamEditionAllowsEverythingExpressAndUnknownAppsDoNot()
        {
            // Instance carries the DAM Main app info set up in TestEnvironment, and every
            // PermissionEnum value must be enabled for it.
            var dam = ApplicationHelper.Instance;
            Assert.All((PermissionEnum[])Enum.GetValues(typeof(PermissionEnum)), p => Assert.True(dam.IsEnabled(p)));
            // Both strings come from Version(1, 2, 3, 4): the short form keeps the first three
            // parts, and the full form adds the fourth in parentheses.
            Assert.Equal("1.2.3", dam.AppInfo.AppVersionShort);
            Assert.Equal("1.2.3 (4)", dam.FullAppVersion);
            Assert.Equal(float.MaxValue, dam.DocumentVersion);

            // Express Sydalin3 loses History and ToolsBesidesCrop but keeps LuminosityMask.
            // Aurora2018 Express also loses LuminosityMask and reports document version 19 instead
            // of float.MaxValue.
            var express = HelperFor(ApplicationIDEnum.Sydalin3, ApplicationTypeEnum.Express);
            Assert.False(express.IsEnabled(PermissionEnum.History));
            Assert.False(express.IsEnabled(PermissionEnum.ToolsBesidesCrop));
            Assert.True(express.IsEnabled(PermissionEnum.LuminosityMask));

            var aurora = HelperFor(ApplicationIDEnum.Aurora2018, ApplicationTypeEnum.Express);
            Assert.False(aurora.IsEnabled(PermissionEnum.LuminosityMask));
            Assert.Equal(19f, aurora.DocumentVersion);

            // An id with no enum member, cast from 99, must not be allowed LoadDocument, even as a
            // Main app.
            var unknown = HelperFor((ApplicationIDEnum)99, ApplicationTypeEnum.Main);
            Assert.False(unknown.IsEnabled(PermissionEnum.LoadDocument));
        }

        [Fact]
        public void ClientIdIsReadFromTheAppSettingsFolder()
        {
            // The id file sits in the folder of the IPathsProvider registered in TestEnvironment.
            // Deleting it first makes the missing-file case hold whatever an earlier run left
            // behind.
            var folder = IOContainer.Instance.Resolve<IPathsProvider>().GetAppSettingsFolder();
            var idPath = Path.Combine(folder, "id.dat");
            File.Delete(idPath);
            // A missing id.dat gives an empty ClientId, not null or an exception.
            Assert.Equal(string.Empty, new ApplicationHelper().ClientId);

            // The folder may not exist yet; CreateDirectory does nothing when it does. The file's
            // text then comes back as ClientId exactly as written.
            Directory.CreateDirectory(folder);
            File.WriteAllText(idPath, "client-42");
            Assert.Equal("client-42", new ApplicationHelper().ClientId);
        }

        [Fact]
        public void OnlineUrlsLieUnderTheConfiguredAddressAndInitRunsOnce()
        {
            // TestEnvironment already called Init, so a second call must throw and leave the first
            // configuration in place.
            Assert.Throws<InvalidOperationException>(() => UrlManager.Init(new Sydalin3OnlineUrls()));
            Assert.Equal(TestEnvironment.BaseUrl + "statistic-events", UrlManager.Instance.GetUrlStatisticEvents());
            Assert.Equal(TestEnvironment.BaseUrl + "check", UrlManager.Instance.GetCheckURL());
            // Each address is the configured base plus a path; the purchase address adds the
            // client id as the cid query value.
            Assert.Equal(TestEnvironment.BaseUrl + "purchase?cid=abc", UrlManager.Instance.GetUrlPurchase("abc"));
        }

        [Fact]
        public void LogSettingsChooseTraceOrNLogFromDebugConf()
        {
            // A GUID-named app gives a debug.conf folder that no earlier run has touched, so the
            // first Initialize finds no config.
            var appName = "Sydalin.Tests.Log." + Guid.NewGuid().ToString("N");
            var confFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), appName);
            var listener = new CapturingListener();
            Trace.Listeners.Add(listener);
            try
            {
                // Without debug.conf, Log writes through Trace, where the added listener captures
                // it.
                LogSettings.Initialize(appName);
                Log.Info("to trace");
                Assert.Contains("to trace", listener.Text);

                Directory.CreateDirectory(confFolder);
                // nlog true moves Log output to a file under ApplicationData, and the other two
                // keys set the profiling flag and the copy count.
                File.WriteAllText(Path.Combine(confFolder, "debug.conf"), "{\"performance\": true, \"nlog\": true, \"DocumentCopiesForPresets\": 3}");
                LogSettings.Initialize(appName);
                Assert.True(LogSettings.IsProfilePerformance);
                Assert.Equal(3, LogSettings.CountDocumentCopiesForPresets);
                var marker = "to nlog " + Guid.NewGuid();
                Log.Info(marker);
                // The log path does not use appName; it is fixed under a Sydalin.DAM folder. The
                // GUID marker tells this write apart from older file contents.
                var logFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sydalin.DAM", "Logs", "Common.log");
                Assert.Contains(marker, File.ReadAllText(logFile));

                // A non-numeric count still marks the setting as present but leaves the count at 3
                // from the previous Initialize.
                File.WriteAllText(Path.Combine(confFolder, "debug.conf"), "{\"performance\": false, \"DocumentCopiesForPresets\": \"many\"}");
                LogSettings.Initialize(appName);
                Assert.False(LogSettings.IsProfilePerformance);
                Assert.True(LogSettings.IsSetCountDocumentCopiesForPresets);
                Assert.Equal(3, LogSettings.CountDocumentCopiesForPresets);
            }
            finally
            {
                // Removes the listener from the global Trace list and deletes the per-run folder
                // even when an assertion fails.
                Trace.Listeners.Remove(listener);
                Directory.Delete(confFolder, true);
            }
        }

        /// <summary>
        /// Builds a separate helper for a given id and edition, setting AppInfo through reflection
        /// so the shared Instance keeps its DAM info.
        /// </summary>
        private static ApplicationHelper HelperFor(ApplicationIDEnum id, ApplicationTypeEnum type)
        {
            var helper = new ApplicationHelper();
            typeof(ApplicationHelper).GetProperty(nameof(ApplicationHelper.AppInfo))
                .SetValue(helper, new ApplicationInfo("App", "App", id, type, BundleIdEnum.DAM, new Version(1, 0, 0, 0), 0));
            return helper;
        }

        /// <summary>
        /// Collects everything written to Trace into one string; WriteLine adds a newline after
        /// each message.
        /// </summary>
        private class CapturingListener : TraceListener
        {
            public string Text { get; private set; } = string.Empty;

            public override void Write(string message) => Text += message;

            public override void WriteLine(string message) => Text += message + "\n";
        }
    }
}
