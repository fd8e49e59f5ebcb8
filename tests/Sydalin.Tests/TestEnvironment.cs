using System;
using System.IO;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Consts;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Special;
using OnlineServices;
using Unity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sydalin.Tests
{
    /// <summary>
    /// The process-wide start that the program makes once: the DAM's app info, its online
    /// addresses (App.config points them at this machine, where the online-services stand-in
    /// runs) and its paths.
    /// </summary>
    internal static class TestEnvironment
    {
        public const string BaseUrl = "http://localhost:18631/";
        public const string AppName = "Sydalin.Tests";
        public static readonly string StatisticsLog = Path.GetTempFileName();

        static TestEnvironment()
        {
            ApplicationHelper.Init(new ApplicationInfo("Sydalin.DAM", "Sydalin3", ApplicationIDEnum.Sydalin3, ApplicationTypeEnum.Main,
                BundleIdEnum.DAM, new Version(1, 2, 3, 4), 5));
            UrlManager.Init(new Sydalin3OnlineUrls());
            IOContainer.Instance.RegisterInstance<IPathsProvider>(new PathsProvider(AppName));
            new OnlineServicesServer(18631, StatisticsLog).Start();
        }

        public static void Start()
        {
        }
    }
}
