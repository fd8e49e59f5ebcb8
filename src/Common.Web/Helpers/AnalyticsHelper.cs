/*
 * Turns an analytics event and an optional untyped payload into a flat string dictionary, posts it
 * to a statistics endpoint, and reports whether the server accepted it. SendAnalyticsAsync chooses
 * the action and label for each event, plus the screen, category and value where they apply. It
 * reads the payload only when it has the type that event expects. It then passes these strings to
 * a thin builder that fixes the screen and category and calls GetAnalyticsData, which adds user,
 * client, time, version and bundle fields. Hardware, first-trial and activation events go to their
 * own URLs with their own field sets. Every request finally gets an isTrial flag and is encoded
 * and sent through SpecialWebHelper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Special;
using Common.Plugin;
using Common.Plugin.Enums;
using Common.Web.Enums;
using Common.Web.Interfaces;
using Common.Web.DataModels;
using Common.Infrastructure.Extensions;

namespace Common.Web.Helpers
{
    /// <summary>
    /// Holds no fields, so each call reads the URL, client and hardware singletons afresh and calls
    /// do not share state.
    /// </summary>
    public class AnalyticsHelper : IAnalyticsHelper
    {
        /// <summary>
        /// A null payload, or one of the wrong type, never throws here; it leaves the label or
        /// value empty instead. An event with no case below still sends a request, holding only
        /// isTrial, to the events URL.
        /// </summary>
        public Task<bool> SendAnalyticsAsync(AnalyticsEventsEnum analyticsEvent, bool isTrial, object additionalData = null)
        {
            // The events URL is the default; only the hardware, first-trial and activation cases
            // replace it.
            string url = UrlManager.Instance.GetUrlStatisticEvents();
            // Starts empty rather than null so that an event matched by no case can still receive
            // the isTrial key.
            Dictionary<string, string> dictBase = new Dictionary<string, string>();
            string screen = string.Empty;
            string category = string.Empty;
            string action = string.Empty;
            string label = string.Empty;
            string value = string.Empty;
            string selectedFilter = string.Empty;

            switch (analyticsEvent)
            {
                case AnalyticsEventsEnum.FirstStartAtLaunch:
                    {
                        // The type check means a null or non-bool payload is reported as "Full
                        // Version Started".
                        bool isTrialStarted = additionalData is bool && (bool)additionalData;

                        action = isTrialStarted ? "Trial Version Started" : "Full Version Started";
                        // Label is still empty here, and the launch builder's default value of ""
                        // makes the request carry an empty Value field.
                        dictBase = GetAnalyticsDataAtLaunch(action, label);
                        break;
                    }
                case AnalyticsEventsEnum.AppLaunchedAtLaunch:
                    {
                        action = "App Launched";
                        // The label depends on which host the application is running in and is
                        // empty for any host GetAppLaunchedLabel does not list.
                        label = GetAppLaunchedLabel();
                        dictBase = GetAnalyticsDataAtLaunch(action, label);
                        break;
                    }
                case AnalyticsEventsEnum.AppLaunchedEndAtLaunch:
                    {
                        action = "Launch End";
                        label = "Time";

                        if (additionalData is TimeSpan)
                        {
                            TimeSpan time = (TimeSpan)additionalData;
                            // The cast truncates: a TimeSpan of 1.2345 seconds gives
                            // TotalMilliseconds 1234.5 and is sent as "1234". A payload that is
                            // not a TimeSpan leaves value as "", which is still sent.
                            value = ((int)time.TotalMilliseconds).ToString();
                        }

                        dictBase = GetAnalyticsDataAtLaunch(action, label, value);
                        break;
                    }
                case AnalyticsEventsEnum.OpenImageUIMode:
                    {
                        action = "Image mode on Launch";
                        if (additionalData is ViewModesEnum)
                        {
                            ViewModesEnum viewMode = (ViewModesEnum)additionalData;
                            // Every view mode other than Library is reported as "Single Image"; a
                            // payload that is not a ViewModesEnum leaves the label empty.
                            label = viewMode == ViewModesEnum.Library ? "Gallery" : "Single Image";
                        }

                        dictBase = GetAnalyticsDataAtLaunch(action, label);
                        break;
                    }
                case AnalyticsEventsEnum.ImagesCount:
                    {
                        action = "Image in library";
                        label = "Quantity";

                        if (additionalData is int)
                        {
                            int count = (int)additionalData;
                            // A payload of 42 is sent as "42"; a non-int payload leaves an empty
                            // Value field rather than omitting it.
                            value = count.ToString();
                        }

                        dictBase = GetAnalyticsDataAtLaunch(action, label, value);
                        break;
                    }
                case AnalyticsEventsEnum.StatisticOnHardware:
                    {
                        // The hardware report goes to its own URL and carries no Date, Version,
                        // Bundle_id, Screen or Action fields.
                        url = UrlManager.Instance.GetUrlStatisticOnHardware();
                        dictBase = GetAnalyticsDataHardware();
                        break;
                    }
                case AnalyticsEventsEnum.StatisticOnFirstTrial:
                    {
                        url = UrlManager.Instance.GetUrlStatisticOnFirstTrial();
                        // The first-trial report carries only the client id; isTrial is added
                        // after the switch like every other event.
                        dictBase = new Dictionary<string, string>
                        {
                            {"id", ApplicationHelper.Instance.ClientId}
                        };

                        break;
                    }
                case AnalyticsEventsEnum.StatisticOnActivation:
                    {
                        url = UrlManager.Instance.GetUrlStatisticOnActivation();
                        // A payload that is not a string is sent as an empty email field.
                        string email = additionalData as string ?? string.Empty;
                        dictBase = new Dictionary<string, string>
                        {
                            {"id", ApplicationHelper.Instance.ClientId},
                            {"email", email}
                        };

                        break;
                    }
                // All thirteen onboarding steps share one screen and category, and
                // GetOnboardingAction supplies the per-step text. The label stays empty and no
                // Value field is sent, because GetAnalyticsData receives a null value here.
                case AnalyticsEventsEnum.OnbaordingScreenStart:
                case AnalyticsEventsEnum.OnbaordingScreenGetStarted:
                case AnalyticsEventsEnum.OnbaordingScreenCatalogFoldersAdd:
                case AnalyticsEventsEnum.OnbaordingScreenCatalogFoldersSwitch:
                case AnalyticsEventsEnum.OnbaordingScreenCatalogFoldersModifyIncludeSubFolders:
                case AnalyticsEventsEnum.OnbaordingScreenStar2Passed:
                case AnalyticsEventsEnum.OnbaordingScreenStar3Passed:
                case AnalyticsEventsEnum.OnbaordingScreenStar4Passed:
                case AnalyticsEventsEnum.OnbaordingScreenStar5Passed:
                case AnalyticsEventsEnum.OnbaordingScreenStar6Passed:
                case AnalyticsEventsEnum.OnbaordingScreenStar7Passed:
                case AnalyticsEventsEnum.OnbaordingScreenStar8Passed:
                case AnalyticsEventsEnum.OnbaordingScreenStarLetsGoPressed:
                    {
                        category = "Onboarding";
                         screen = "Onboarding";
                         action = GetOnboardingAction(analyticsEvent);
                         dictBase = GetAnalyticsData(screen, category, action);
                         break;
                    }
                case AnalyticsEventsEnum.ImageSyncAdjustments:
                    {
                        screen = "Image";
                        category = "Adjustments";
                        action = "Sync Adjustments";
                        label = "Quantity";

                        if (additionalData is int)
                        {
                            // When the payload is not an int, value stays "" rather than null, so
                            // the request carries an empty Value key, unlike the onboarding
                            // events, which omit it.
                            value = ((int)additionalData).ToString();
                        }

                        dictBase = GetAnalyticsData(screen, category, action, label, value);
                        break;
                    }
                case AnalyticsEventsEnum.ExportToImage:
                    {
                        screen = "Edit Image Screen";
                        category = "Global";
                        action = "Exported To Image";
                        label = "Quantity";

                        if (additionalData is int)
                        {
                            value = ((int)additionalData).ToString();
                        }

                        dictBase = GetAnalyticsData(screen, category, action, label, value);
                        break;
                    }
                case AnalyticsEventsEnum.ShareToMail:
                    {
                        label = "Share to Mail";
                        // The export-share builder fixes the action as "Export-Share", so the
                        // share destination travels in the Label field.
                        dictBase = GetAnalyticsDataExportShare(label);
                        break;
                    }
                case AnalyticsEventsEnum.ShareToSmugmug:
                    {
                        label = "Share to SmugMug";
                        dictBase = GetAnalyticsDataExportShare(label);
                        break;
                    }
                case AnalyticsEventsEnum.PresetApplyingStarted:
                case AnalyticsEventsEnum.PresetCategoryOpened:
                    {
                        screen = "Edit Image Screen";
                        category = "Presets Panel";
                        // One case covers both preset events; only the action text tells them
                        // apart.
                        action = analyticsEvent == AnalyticsEventsEnum.PresetApplyingStarted ? "Preset Selected" : "Presets Category Selected";
                        selectedFilter = additionalData as string ?? string.Empty;
                        // The selected preset or category name is passed as the fourth argument,
                        // so it lands in the Label field, and no Value field is sent.
                        dictBase = GetAnalyticsData(screen, category, action, selectedFilter);
                        break;
                    }
                case AnalyticsEventsEnum.EditImageModeSelected:
                {
                    action = "Image mode selected";
                    if (additionalData is NavigationToViewEnum)
                    {
                        NavigationToViewEnum viewMode = (NavigationToViewEnum) additionalData;
                        // Navigation targets other than the library and single-image views produce
                        // an empty label.
                        label = viewMode == NavigationToViewEnum.LibraryView ? "Gallery" :
                            viewMode == NavigationToViewEnum.ImageView ? "Single Image" :
                            string.Empty;
                    }

                    dictBase = GetAnalyticsDataTopbarMenu(action, label);
                    break;
                }
                case AnalyticsEventsEnum.AddFolderSelected:
                {
                    action = "Add folder";
                    // No payload is read, so the label is sent empty.
                    dictBase = GetAnalyticsDataTopbarMenu(action, label);
                    break;
                }
                case AnalyticsEventsEnum.ImportImagesSelected:
                {
                    action = "Import Images";
                    dictBase = GetAnalyticsDataTopbarMenu(action, label);
                    break;
                }
                case AnalyticsEventsEnum.OpenImageRAW:
                case AnalyticsEventsEnum.OpenImageNonRAW:
                {
                    action = "Open Image";
                    // In this pair, any event other than OpenImageNonRAW is reported as "RAW".
                    label = analyticsEvent == AnalyticsEventsEnum.OpenImageNonRAW ? "non-RAW" : "RAW";
                    dictBase = GetAnalyticsDataTopbarMenu(action, label);
                    break;
                }
                case AnalyticsEventsEnum.BatchProcessingProcessed:
                case AnalyticsEventsEnum.BatchProcessingCanceled:
                {
                    action = "Batch Processing";
                    // Paired finish/cancel events share one action, and the label tells the
                    // outcome apart; the tool and mask cases below follow the same pattern.
                    label = analyticsEvent == AnalyticsEventsEnum.BatchProcessingProcessed ? "Processed" : "Canceled";
                    dictBase = GetAnalyticsDataTopbarMenu(action, label);
                    break;
                }
                case AnalyticsEventsEnum.CropToolApplied:
                case AnalyticsEventsEnum.CropToolCanceled:
                {
                    action = "Crop Tool";
                    label = analyticsEvent == AnalyticsEventsEnum.CropToolApplied ? "Apply" : "Cancel";
                    dictBase = GetAnalyticsDataTopbarMenu(action, label);
                    break;
                }
                case AnalyticsEventsEnum.FreeTransformToolApplied:
                case AnalyticsEventsEnum.FreeTransformToolCanceled:
                {
                    action = "Free Transform Tool";
                    label = analyticsEvent == AnalyticsEventsEnum.FreeTransformToolApplied ? "Apply" : "Cancel";
                    dictBase = GetAnalyticsDataTopbarMenu(action, label);
                    break;
                }
                case AnalyticsEventsEnum.StampToolApplied:
                case AnalyticsEventsEnum.StampToolCanceled:
                {
                    action = "Clone & Stamp Tool";
                    label = analyticsEvent == AnalyticsEventsEnum.StampToolApplied ? "Apply" : "Cancel";
                    dictBase = GetAnalyticsDataTopbarMenu(action, label);
                    break;
                }
                case AnalyticsEventsEnum.EraseToolApplied:
                case AnalyticsEventsEnum.EraseToolCanceled:
                {
                    action = "Erase Tool";
                    label = analyticsEvent == AnalyticsEventsEnum.EraseToolApplied ? "Apply" : "Cancel";
                    dictBase = GetAnalyticsDataTopbarMenu(action, label);
                    break;
                }
                case AnalyticsEventsEnum.CustomPresetPath:
                {
                    action = "Add Custom Presetpack";
                    // The payload string itself, or "" if it is not a string, becomes the label.
                    label = additionalData as string ?? string.Empty;
                    dictBase = GetAnalyticsDataTopbarMenu(action, label);
                    break;
                }
                case AnalyticsEventsEnum.CreativeToolbarOpenCloseSelected:
                {
                    action = "Looks";
                    // A non-bool payload leaves the label empty, so the event is sent without an
                    // open or closed state.
                    if (additionalData is bool)
                    {
                        bool isOpened = (bool)additionalData;
                        label = isOpened ? "Opened" : "Closed";
                    }

                    dictBase = GetAnalyticsDataTopbarMenu(action, label);
                    break;
                }
                case AnalyticsEventsEnum.LibraryAddFolderSelected:
                {
                    action = "Add folder";
                    dictBase = GetAnalyticsDataLibrary(action, label);
                    break;
                }
                case AnalyticsEventsEnum.LibrarySelectFolderSelected:
                {
                    action = "Select folder";
                    // A missing or wrongly typed payload falls back to the enum's default value,
                    // which GetSelectedNodeLabel then labels like any other node type.
                    NodeTypeEnum nodeType = default(NodeTypeEnum);
                    if (additionalData is NodeTypeEnum)
                    {
                        nodeType = (NodeTypeEnum)additionalData;
                    }

                    label = GetSelectedNodeLabel(nodeType);
                    dictBase = GetAnalyticsDataLibrary(action, label);
                    break;
                }
                case AnalyticsEventsEnum.CreatePresetActionSelected:
                {
                    action= "Preset Created";
                    label = "Custom";
                    dictBase = GetAnalyticsDataEditPanel(action, label);
                    break;
                }
                case AnalyticsEventsEnum.ResetAllFiltersActionSelected:
                case AnalyticsEventsEnum.ResetFilterActionSelected:
                {
                    action = "Reset Filters";
                    // Because ?? binds tighter than ?:, the payload is read only for the
                    // single-filter event. ResetAllFiltersActionSelected with payload "Exposure"
                    // still sends "Reset All".
                    label = analyticsEvent == AnalyticsEventsEnum.ResetAllFiltersActionSelected ? "Reset All" : additionalData as string ?? string.Empty;
                    dictBase = GetAnalyticsDataEditPanel(action, label);
                    break;
                }
                case AnalyticsEventsEnum.AddNewWorkingLayerActionSelected:
                case AnalyticsEventsEnum.AddNewDrawingLayerActionSelected:
                case AnalyticsEventsEnum.AddStampedLayerActionSelected:
                {
                    action = "Layer Added";
                    // Each of the three case events maps to its own label text.
                    label = analyticsEvent == AnalyticsEventsEnum.AddNewWorkingLayerActionSelected
                        ? "New Adjustment Layer"
                        : analyticsEvent == AnalyticsEventsEnum.AddNewDrawingLayerActionSelected
                            ? "New Image Layer"
                            : analyticsEvent == AnalyticsEventsEnum.AddStampedLayerActionSelected
                                ? "Stamped Layer"
                                : string.Empty;
                    dictBase = GetAnalyticsDataEditPanel(action, label);
                    break;
                }
                case AnalyticsEventsEnum.RemoveLayerActionSelected:
                {
                    action = "Layer Removed";
                    label = additionalData as string ?? string.Empty;
                    dictBase = GetAnalyticsDataEditPanel(action, label);
                    break;
                }
                case AnalyticsEventsEnum.LayerBlendModeSelected:
                {
                    action = "Layer Blend Selected";
                    // The blend mode name is sent in the Label field; the edit-panel builder never
                    // adds a Value field.
                    selectedFilter = additionalData as string ?? string.Empty;
                    dictBase = GetAnalyticsDataEditPanel(action, selectedFilter);
                    break;
                }
                case AnalyticsEventsEnum.ToolApplied:
                {
                    action = "Filter Adjusted";
                    // The adjusted filter's name becomes the label, or "" when the payload is not
                    // a string.
                    selectedFilter = additionalData as string ?? string.Empty;
                    dictBase = GetAnalyticsDataEditPanel(action, selectedFilter);
                    break;
                }
                case AnalyticsEventsEnum.ToolBlendModeSelected:
                {
                    action = "Filter Blend Selected";
                    selectedFilter = additionalData as string ?? string.Empty;
                    dictBase = GetAnalyticsDataEditPanel(action, selectedFilter);
                    break;
                }
                case AnalyticsEventsEnum.GradientMaskApplied:
                case AnalyticsEventsEnum.GradientMaskDiscarded:
                {
                    action = "Gradient Mask";
                    label = analyticsEvent == AnalyticsEventsEnum.GradientMaskApplied ? "Apply" : "Cancel";
                    dictBase = GetAnalyticsDataEditPanel(action, label);
                    break;
                }
                case AnalyticsEventsEnum.RadialMaskApplied:
                case AnalyticsEventsEnum.RadialMaskDiscarded:
                {
                    action = "Radial Mask";
                    label = analyticsEvent == AnalyticsEventsEnum.RadialMaskApplied ? "Apply" : "Cancel";
                    dictBase = GetAnalyticsDataEditPanel(action, label);
                    break;
                }
                case AnalyticsEventsEnum.BrushMaskApplied:
                case AnalyticsEventsEnum.BrushMaskCancel:
                {
                    action = "Masking Brush";
                    label = analyticsEvent == AnalyticsEventsEnum.BrushMaskApplied ? "Apply" : "Cancel";
                    dictBase = GetAnalyticsDataEditPanel(action, label);
                    break;
                }
                case AnalyticsEventsEnum.LuminosityMaskAdded:
                {
                    action = "Create Luminosity Mask";
                    // The label is never set for this event, so it is sent empty.
                    dictBase = GetAnalyticsDataEditPanel(action, label);
                    break;
                }
            }

            string isTrialValue = isTrial ? "1" : "0";
            // Added after every builder has run. Dictionary.Add throws ArgumentException if the
            // key already exists, so no builder may put an "isTrial" key in its result.
            dictBase.Add("isTrial", isTrialValue);

            // The task is returned without awaiting, so any exception from encoding or sending
            // surfaces to whoever awaits it.
            return SendAnalyticsAsync(dictBase, url);
        }

        /// <summary>
        /// Encodes the dictionary into one request string and posts it. It returns true only for a
        /// SuccessfullyValidated result; every other result gives false.
        /// </summary>
        private async Task<bool> SendAnalyticsAsync(Dictionary<string, string> dict, string url)
        {
            string dataString = SpecialWebHelper.BuildRequestData(dict);
            ResponseData data = await SpecialWebHelper.GetServerResultAsync(url, dataString);

            return data.Result == SerialValidationResultEnum.SuccessfullyValidated;
        }

        /// <summary>
        /// Builds the common nine-field record shared by all builders except hardware, first-trial
        /// and activation. Value is added only when non-null, so callers pass null to omit the
        /// field and "" to send it empty.
        /// </summary>
        private Dictionary<string, string> GetAnalyticsData(string screen, string category, string action, string label = "", string value = null)
        {
            string uid = HardwareHelper.GetUserHID();
            // UTC with second precision, as fourteen digits; a time of 09:05:03 UTC makes the
            // string end in "090503".
            string date = DateTime.UtcNow.ToString("yyyyMMddHHmmss");
            string cid = ApplicationHelper.Instance.ClientId;
            string ver = ApplicationHelper.Instance.FullAppVersion;
            // The bundle enum is sent as its numeric code, not its name.
            string bundleId = ((int)ApplicationHelper.Instance.AppInfo.BundleId).ToString();

            Dictionary<string, string> result = new Dictionary<string, string>
            {
                {"UID", uid},
                {"Date", date},
                {"CID", cid},
                {"Screen", screen},
                {"Category", category},
                {"Action", action},
                {"Label", label},
                {"Version", ver},
                {"Bundle_id", bundleId }
            };

            if (value != null)
            {
                result.Add("Value", value);
            }

            return result;
        }

        /// <summary>
        /// Maps the current plugin host to a launch label; a host other than the four listed leaves
        /// it empty.
        /// </summary>
        private string GetAppLaunchedLabel()
        {
            string label = string.Empty;
            switch (PluginHelper.Instance.CurrentPlugin)
            {
                case PluginEnum.StandAlone:
                    {
                        label = "as Standalone";
                        break;
                    }
                case PluginEnum.Photoshop:
                    {
                        label = "as Plugin - Photoshop";
                        break;
                    }
                case PluginEnum.PhotoshopElements:
                    {
                        label = "as Plugin - Photoshop Elements";
                        break;
                    }
                case PluginEnum.Lightroom:
                    {
                        label = "as Plugin - Lightroom";
                        break;
                    }
            }

            return label;
        }

        /// <summary>
        /// The value defaults to "" rather than null, so every launch event carries a Value key,
        /// even with no count or time.
        /// </summary>
        private Dictionary<string, string> GetAnalyticsDataAtLaunch(string action, string label, string value = "")
        {
            string screen = "Load Image Screen";
            string category = "At Launch";

            return GetAnalyticsData(screen, category, action, label, value);
        }

        /// <summary>
        /// Gathers machine details for the hardware report. The format of each string comes from
        /// HardwareHelper; this method only names the keys.
        /// </summary>
        private Dictionary<string, string> GetAnalyticsDataHardware()
        {
            string uid = HardwareHelper.GetUserHID();
            string cid = ApplicationHelper.Instance.ClientId;
            string osVer = HardwareHelper.GetWindowsVersion();
            string model = HardwareHelper.GetDeviceModel();
            string processors = HardwareHelper.GetProcessorsNames();
            string ram = HardwareHelper.GetRam();
            string videos = HardwareHelper.GetVideos();
            string curResolution = HardwareHelper.GetCurrentResolution();
            string allResolutions = HardwareHelper.GetAllResolutions();

            // Uses the current thread's UI culture name, such as "en-US"; the invariant culture
            // gives an empty string.
            string locale = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

            return new Dictionary<string, string>
            {
                {"UID", uid},
                {"CID", cid},
                {"OsVersion", osVer},
                {"DeviceModel",model},
                {"Processors",processors},
                {"RAM",ram},
                {"Videos",videos},
                {"CurrentResolution",curResolution},
                {"AllResolutions",allResolutions},
                {"Locale",locale}
            };
        }

        /// <summary>
        /// Only the onboarding events reach this method from SendAnalyticsAsync; any other event
        /// would get an empty action.
        /// </summary>
        private string GetOnboardingAction(AnalyticsEventsEnum analyticsEvent)
        {
            string result = string.Empty;
            switch (analyticsEvent)
            {
                case AnalyticsEventsEnum.OnbaordingScreenStart:
                    result ="Onboarding launched";
                    break;
                case AnalyticsEventsEnum.OnbaordingScreenGetStarted:
                    result = "GetStarted clicked";
                    break;
                case AnalyticsEventsEnum.OnbaordingScreenCatalogFoldersAdd:
                    result = "Add folder";
                    break;
                case AnalyticsEventsEnum.OnbaordingScreenCatalogFoldersSwitch:
                    result = "Change catalog";
                    break;
                case AnalyticsEventsEnum.OnbaordingScreenCatalogFoldersModifyIncludeSubFolders:
                    result = "Modify";
                    break;
                case AnalyticsEventsEnum.OnbaordingScreenStar2Passed:
                    result = "2screen passed";
                    break;
                case AnalyticsEventsEnum.OnbaordingScreenStar3Passed:
                    result = "3screen passed";
                    break;
                case AnalyticsEventsEnum.OnbaordingScreenStar4Passed:
                    result = "4screen passed";
                    break;
                case AnalyticsEventsEnum.OnbaordingScreenStar5Passed:
                    result = "5screen passed";
                    break;
                case AnalyticsEventsEnum.OnbaordingScreenStar6Passed:
                    result = "6screen passed";
                    break;
                case AnalyticsEventsEnum.OnbaordingScreenStar7Passed:
                    result = "7screen passed";
                    break;
                case AnalyticsEventsEnum.OnbaordingScreenStar8Passed:
                    result = "8screen passed";
                    break;
                case AnalyticsEventsEnum.OnbaordingScreenStarLetsGoPressed:
                    result = "Let's go clicked";
                    break;
                default:
                    result = String.Empty;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The value defaults to null, so Value is omitted unless a caller passes one; no caller
        /// here does.
        /// </summary>
        private Dictionary<string, string> GetAnalyticsDataExportShare(string label, string value = null)
        {
            string screen = "Edit Image Screen";
            string category = "Global";
            string action = "Export-Share";
            return GetAnalyticsData(screen, category, action, label, value);
        }

        /// <summary>
        /// Topbar events are filed under the edit-image screen; with the null default, no Value
        /// field is sent.
        /// </summary>
        private Dictionary<string, string> GetAnalyticsDataTopbarMenu(string action, string label, string value = null)
        {
            string screen = "Edit Image Screen";
            string category = "Topbar_Menu";
            return GetAnalyticsData(screen, category, action, label, value);
        }

        /// <summary>
        /// Has no value parameter, so Edit Panel events never carry a Value field.
        /// </summary>
        private Dictionary<string, string> GetAnalyticsDataEditPanel(string action, string label)
        {
            string screen = "Edit Image Screen";
            string category = "Edit Panel";
            return GetAnalyticsData(screen, category, action, label);
        }

        /// <summary>
        /// Any node type not listed, including values added to the enum later, is reported as
        /// "Smart Filter".
        /// </summary>
        private string GetSelectedNodeLabel(NodeTypeEnum nodeType)
        {
            string label = string.Empty;
            switch (nodeType)
            {
                case NodeTypeEnum.Folder:
                    label = "Folders";
                    break;
                case NodeTypeEnum.Album:
                    label = "Albums";
                    break;
                case NodeTypeEnum.SingleImageEdits:
                    label = "Single Image Edits";
                    break;
                case NodeTypeEnum.RecentAdded:
                    label = "Recently added";
                    break;
                case NodeTypeEnum.RecentlyEdited:
                    label = "Recently edited";
                    break;
                case NodeTypeEnum.LostEdits:
                    label = "Lost Edits";
                    break;
                default:
                    label = "Smart Filter";
                    break;
            }

            return label;
        }

        /// <summary>
        /// Library events still report the edit-image screen; only the category differs from the
        /// topbar builder.
        /// </summary>
        private Dictionary<string, string> GetAnalyticsDataLibrary(string action, string label)
        {
            string screen = "Edit Image Screen";
            string category = "Library";
            return GetAnalyticsData(screen, category, action, label);
        }
    }
}
