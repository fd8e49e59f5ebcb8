/*
 * Immutable record of one build's identity: display and licensing names, product ID, edition,
 * bundle ID, version and default preset group, all set once in the constructor. The string
 * constants are the known app names, and ApplicationHelper.IsChinese compares AppNameLicensing
 * with AppNameSydalinCN.
 */
using System;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Logics.Special;

namespace Common.Infrastructure.Logics
{
    public class ApplicationInfo
    {
        public const string AppNameAurora = "AuroraHDR2019";
        public const string AppNameAuroraExpress = "AuroraHDR2019Express";
        public const string AppNameSydalin = "Sydalin3";
        public const string AppNameSydalin4 = "Sydalin4";
        public const string AppNameSydalinCN = "Sydalin3cn";
        public const string AppNameSydalinExpress = "Sydalin2018Express";
        public const string AppNameSydalinFlex = "SydalinFlex";

        public string AppName { get; private set; }
        public string AppNameLicensing { get; private set; }
        public ApplicationIDEnum ApplicationID { get; private set; }
        public ApplicationTypeEnum ApplicationType { get; private set; }
        public BundleIdEnum BundleId { get; private set; }
        public Version AppVersion { get; private set; }
        public string AppVersionShort { get; private set; }
        public string AppVersionFull { get; private set; }
        public int DefaultPresetGroupId { get; private set; }

        public ApplicationInfo(string appName, string appNameLicensing, ApplicationIDEnum appID, ApplicationTypeEnum appType,
            BundleIdEnum bundleId, Version appVersion, int defaultPresetsGroupId)
        {
            AppName = appName;
            AppNameLicensing = appNameLicensing;
            ApplicationID = appID;
            ApplicationType = appType;
            BundleId = bundleId;
            AppVersion = appVersion;
            AppVersionShort = appVersion.ToString(3);
            AppVersionFull = $"{appVersion.Major}.{appVersion.Minor}.{appVersion.Build} ({appVersion.Revision})";
            DefaultPresetGroupId = defaultPresetsGroupId;
        }
    }
}
