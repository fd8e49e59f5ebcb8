/*
 * Holds the process-wide application identity and answers questions about it: which product and
 * edition is running, which features that edition permits, the document version number and the
 * client ID stored on disk. Init creates the single Instance from an ApplicationInfo, and every
 * instance member that reads AppInfo needs Init to have run first with a non-null value. Static
 * helpers close, show or kill the application and relaunch it elevated, working through the WPF
 * Application and its dispatcher. Feature checks route first by application ID and then by
 * edition, so an edition's deny list is reached only through IsEnabled.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Windows;
using System.Windows.Threading;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Common.CrashLogging;
using Unity;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Logics.Loggers;

namespace Common.Infrastructure.Logics
{
    public class ApplicationHelper
    {
        /// <summary>
        /// Filled on the first ClientId read. An empty result is non-null, so it is cached too and
        /// a missing id.dat is not looked for again. If LoadClientId throws, the field stays null
        /// and the next read tries again.
        /// </summary>
        private string _clientId;

        /// <summary>
        /// Null until Init runs; the instance members below depend on it being set.
        /// </summary>
        public static ApplicationHelper Instance { get; private set; }
        public string ClientId => _clientId ?? (_clientId = LoadClientId());
        public ApplicationInfo AppInfo { get; private set; }
        public bool IsTreyRatcliff { get; private set; }
        /// <summary>
        /// These checks dereference AppInfo, so they throw NullReferenceException if Init was given
        /// a null ApplicationInfo.
        /// </summary>
        public bool IsAurora => AppInfo.ApplicationID == ApplicationIDEnum.Aurora2018;
        public bool IsSydalin => AppInfo.ApplicationID == ApplicationIDEnum.Sydalin3
                                 || AppInfo.ApplicationID == ApplicationIDEnum.Sydalin4
                                 || AppInfo.ApplicationID == ApplicationIDEnum.SydalinFlex;

        /// <summary>
        /// Compares only the edition, so it is true for the Express edition of any product ID.
        /// </summary>
        public bool IsExpress => AppInfo.ApplicationType == ApplicationTypeEnum.Express;
        /// <summary>
        /// Decided by the licensing name matching AppNameSydalinCN, not by ApplicationID.
        /// </summary>
        public bool IsChinese => AppInfo.AppNameLicensing == ApplicationInfo.AppNameSydalinCN;
        /// <summary>
        /// Both values are recomputed on every access rather than stored.
        /// </summary>
        public string FullAppVersion => GetFullAppVersion();
        public float DocumentVersion => GetCurrentDocumentVersion();

        public static void Init(ApplicationInfo appInfo)
        {
            // Only the first call takes effect; a later call with a different ApplicationInfo is
            // ignored without error, unlike UrlManager.Init, which throws.
            if (Instance == null)
                Instance = new ApplicationHelper
                {
                    AppInfo = appInfo,
                    IsTreyRatcliff = false
                };
        }

        public static void InitDebugTraceListener()
        {

        }

        public static void ForceExit()
        {
            // Dispose has to come before Kill, because killing the current process ends it at once
            // and nothing after that line runs.
            SentryLogger.Dispose();
            Process.GetCurrentProcess().Kill();
        }

        public static void CloseApplication()
        {
            // Invoke blocks the caller until CloseMainWindow has run on the UI thread, and
            // ApplicationIdle priority lets queued higher-priority work go first. With no current
            // Application the call does nothing.
            Application.Current?.Dispatcher.Invoke(CloseMainWindow, DispatcherPriority.ApplicationIdle);
        }

        public static void CloseApplication(IDispatcher dispatcher)
        {
            // Same as the overload above, but through the given dispatcher; a null dispatcher
            // means nothing happens.
            dispatcher?.Invoke(CloseMainWindow, DispatcherPriority.ApplicationIdle);
        }

        public static bool IsRunnedAsAdministrator()
        {
            // Checks the current Windows token for the built-in Administrators role; under UAC, a
            // non-elevated process of an admin user reports false.
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        public void AskAdminPermission(string message)
        {
            // Only OK goes on to elevation; Cancel or closing the box leaves the application as it
            // is.
            if (MessageBox.Show(message, "", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // This process shuts down only once the elevated copy has started, so a declined
                // UAC prompt leaves it running.
                if (Elevate())
                {
                    Application.Current.Shutdown();
                }
            }
        }

        private bool Elevate()
        {
            // UseShellExecute with the runas verb asks Windows for elevation. A declined UAC
            // prompt throws, which is caught, logged and reported as false.
            var startInfo = new ProcessStartInfo
            {
                UseShellExecute = true,
                WorkingDirectory = Environment.CurrentDirectory,
                FileName = System.Windows.Forms.Application.ExecutablePath,
                Verb = "runas"
            };

            try
            {
                // The new process is the same executable started with no arguments, so this run's
                // command-line arguments are not passed on. True means only that the launch was
                // accepted.
                Process.Start(startInfo);
            }
            catch (Exception e)
            {
                Log.Warning(e);
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Routes by product ID, then by edition, and any ID or edition outside the listed cases
        /// yields false. Example: Aurora2018 Express asking for BatchProcessing reaches
        /// IsEnabledAuroraExpress and gets false; asking for LoadDocument gets true, because that
        /// value is only on the other product's Express list.
        /// </summary>
        public bool IsEnabled(PermissionEnum permission)
        {
            switch (AppInfo.ApplicationID)
            {
                case ApplicationIDEnum.Aurora2018:
                    return IsEnabledAurora(permission);
                case ApplicationIDEnum.Sydalin3:
                case ApplicationIDEnum.Sydalin4:
                case ApplicationIDEnum.SydalinFlex:
                    return IsEnabledSydalin(permission);
                default:
                    return false;
            }
        }

        private bool IsEnabledAurora(PermissionEnum permission)
        {
            switch (AppInfo.ApplicationType)
            {
                case ApplicationTypeEnum.Normal:
                    return IsEnabledAuroraNormal(permission);
                case ApplicationTypeEnum.Express:
                    return IsEnabledAuroraExpress(permission);
                default:
                    return false;
            }
        }

        /// <summary>
        /// The Normal edition permits every permission.
        /// </summary>
        private bool IsEnabledAuroraNormal(PermissionEnum permission) => true;

        private bool IsEnabledAuroraExpress(PermissionEnum permission)
        {
            // This is a deny list: the cases name what the edition lacks and the default returns
            // true, so a PermissionEnum value added later is enabled here unless it is added to
            // these cases.
            switch (permission)
            {
                case PermissionEnum.LoadRAWImages:
                case PermissionEnum.Load32bitImages:
                case PermissionEnum.LoadMore3ImgesToHDR:
                case PermissionEnum.LightroomPlugin:
                case PermissionEnum.PhotoshopPlugin:
                case PermissionEnum.LuminosityMask:
                case PermissionEnum.LinearGradientMask:
                case PermissionEnum.RadialGradientMask:
                case PermissionEnum.FeatherDensity:
                case PermissionEnum.DodgeBurn:
                case PermissionEnum.ChromaticAbberationReduction:
                case PermissionEnum.Transform:
                case PermissionEnum.LensCorrection:
                case PermissionEnum.History:
                case PermissionEnum.TreyRatcliffPresets:
                case PermissionEnum.CaptainKimoPresets:
                case PermissionEnum.SergeRamelliPresets:
                case PermissionEnum.ExportNotOnlysRGB:
                case PermissionEnum.ResizeOnExport:
                case PermissionEnum.SharpenOnExport:
                case PermissionEnum.BatchProcessing:
                case PermissionEnum.LoadBracketsAsNewLayer:
                case PermissionEnum.LoadHDRImageFormats:
                    return false;
                default:
                    return true;
            }
        }

        private bool IsEnabledSydalin(PermissionEnum permission)
        {
            switch (AppInfo.ApplicationType)
            {
                case ApplicationTypeEnum.Normal:
                    return IsEnabledSydalinNormal(permission);
                case ApplicationTypeEnum.Express:
                    return IsEnabledSydalinExpress(permission);
                default:
                    return false;
            }
        }

        private bool IsEnabledSydalinNormal(PermissionEnum permission) => true;

        private bool IsEnabledSydalinExpress(PermissionEnum permission)
        {
            // Same deny-list pattern with a different set; LoadDocument and SaveDocument are
            // refused here but allowed in the other product's Express edition.
            switch (permission)
            {
                case PermissionEnum.LoadRAWImages:
                case PermissionEnum.LoadDocument:
                case PermissionEnum.SaveDocument:
                case PermissionEnum.LightroomPlugin:
                case PermissionEnum.PhotoshopPlugin:
                case PermissionEnum.PhotoshopElementsPlugin:
                case PermissionEnum.History:
                case PermissionEnum.UserPresets:
                case PermissionEnum.BatchProcessing:
                case PermissionEnum.ShowRightPanel:
                case PermissionEnum.HidePresetsList:
                case PermissionEnum.ToolsBesidesCrop:
                    return false;
                default:
                    return true;
            }
        }
        
        private string GetFullAppVersion()
        {
            return AppInfo.AppVersionFull;
        }

        private float GetCurrentDocumentVersion()
        {
            float version;

            // Returns 19 for Aurora2018 and float.MaxValue for every other ID; it is not derived
            // from AppInfo's version numbers.
            switch (AppInfo.ApplicationID)
            {
                case ApplicationIDEnum.Aurora2018:
                    version = 19;
                    break;
                default:
                    version = float.MaxValue;
                    break;
            }

            return version;
        }

        private static string LoadClientId()
        {
            // IPathsProvider is resolved from the container on every call and outside the try, so
            // a resolution failure propagates to whoever read ClientId.
            var idPath = Path.Combine(IOContainer.Instance.Resolve<IPathsProvider>().GetAppSettingsFolder(), "id.dat");

            // A missing file gives an empty string without logging.
            if (!File.Exists(idPath))
                return string.Empty;

            try
            {
                // The content is returned exactly as read, with no trimming of whitespace or line
                // breaks.
                return File.ReadAllText(idPath);
            }
            catch (Exception e)
            {
                // Read errors are logged as warnings and become an empty string.
                Log.Warning(e);
                return string.Empty;
            }
        }

        private static void CloseMainWindow()
        {
            // Does nothing when there is no current Application or no main window; ShowApplication
            // below follows the same rule.
            Application.Current?.MainWindow?.Close();
        }

        public static void ShowApplication()
        {
            Application.Current?.MainWindow?.Show();
        }
    }
}
