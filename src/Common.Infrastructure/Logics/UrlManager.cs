/*
 * A single shared instance that opens web pages and hands out the service addresses held by an
 * injected IOnlineUrls. Init must be called exactly once before Instance is used: Instance is null
 * until then, and a second Init throws InvalidOperationException. OpenUrl tries a plain process
 * start first and falls back to a fixed browser executable. Every getter reads the current value
 * from the IOnlineUrls object on each call, and nothing is cached here.
 */
using System;
using System.Diagnostics;
using System.IO;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Logics.Loggers;

namespace Common.Infrastructure.Logics
{
    public class UrlManager
    {
        private static UrlManager _instance;
        private readonly IOnlineUrls _onlineUrls;

        /// <summary>
        /// Fallback executable, used only when the first launch fails and this file exists; the
        /// fixed flags below are placed before the URL.
        /// </summary>
        private string _iexplorerPath => @"C:\Program Files\Internet Explorer\IEXPLORE.EXE";
        private string _iexplorerArgs => @"-nohome -new";

        private UrlManager(IOnlineUrls onlineUrls)
        {
            _onlineUrls = onlineUrls.OrThrowIfNull(nameof(onlineUrls));
        }

        public static UrlManager Instance => _instance;

        public static void Init(IOnlineUrls onlineUrls)
        {
            if (_instance != null)
                throw new InvalidOperationException($"{nameof(UrlManager)} should be initialized only once");

            _instance = new UrlManager(onlineUrls);
        }

        public void OpenUrl(string url)
        {
            // A null or empty URL is ignored without logging.
            if (string.IsNullOrEmpty(url))
                return;

            try
            {
                // Any exception from this launch is swallowed without logging and switches to the
                // fallback.
                Process.Start(url);
            }
            catch (Exception)
            {
                // If the fallback executable is absent, a failed launch ends here silently.
                if (File.Exists(_iexplorerPath))
                {
                    // The arguments are the fixed flags, a space, then the URL unquoted, so a URL
                    // that contains spaces reaches the browser as several arguments.
                    var startInfo = new ProcessStartInfo
                    {
                        FileName = _iexplorerPath,
                        Arguments = _iexplorerArgs + " " + url
                    };
                    try
                    {
                        Process.Start(startInfo);
                    }
                    catch (Exception e)
                    {
                        // Only a failure of the fallback is logged, as a warning.
                        Log.Warning(e);
                    }
                }
            }
        }

        /// <summary>
        /// The Aurora, Sydalin and Photolemur plugin getters all return the same BuyFromPlugin URL.
        /// </summary>
        public string GetUrlBuyAuroraFromPlugin() => _onlineUrls.BuyFromPlugin;
        public string GetUrlBuySydalinFromPlugin() => _onlineUrls.BuyFromPlugin;
        public string GetUrlBuyPhotolemur3FromPlugin() => _onlineUrls.BuyFromPlugin;
        /// <summary>
        /// These getters and the rest below pass the IOnlineUrls value straight through, so a null
        /// or empty value there comes back unchanged, and OpenUrl then ignores it.
        /// </summary>
        public string GetUrlLoadImageSydalin() => _onlineUrls.LoadImageSydalinInAurora;
        public string GetUrlLoadImageAurora() => _onlineUrls.LoadImageAuroraInSydalin;
        public string GetUrlLoadImagePhotolemur() => _onlineUrls.LoadImagePhotolemurInSydalin;
        public string GetUrlEvderiaCom() => _onlineUrls.EvderiaCom;
        public string GetUrlBuy() => _onlineUrls.Buy;
        public string GetUrlOnFirstTrial() => _onlineUrls.OnFirstTrial;
        public string GetUrlOnActivated() => _onlineUrls.OnActivated;
        public string GetUrlNews() => _onlineUrls.EvderiaNews;
        /// <summary>
        /// Appends clientID directly after the Purchase value, with no separator or encoding; a
        /// null clientID adds nothing.
        /// </summary>
        public string GetUrlPurchase(string clientID) => _onlineUrls.Purchase + clientID;
        public string GetUrlUpgrade() => _onlineUrls.Upgrade;
        public string GetUrlUpdateServer() => _onlineUrls.UpdateServer;
        public string GetFileInstaller() => _onlineUrls.UpdateInstaller;
        public string GetUrlStatisticEvents() => _onlineUrls.StatisticEvents;
        public string GetUrlStatisticOnHardware() => _onlineUrls.StatisticOnHardware;
        public string GetUrlStatisticOnFirstTrial() => _onlineUrls.StatisticOnFirstTrial;
        public string GetUrlStatisticOnActivation() => _onlineUrls.StatisticOnActivation;
        public string GetUrlGetNewSkyImages() => _onlineUrls.GetNewSkyImages;
        public string GetUrlGetMorePresets() => _onlineUrls.GetMorePresets;
        public string GetUrlGetLutFiles() => _onlineUrls.GetLutFiles;
        public string GetUrlLoadImageTutorial() => _onlineUrls.LoadImageTutorial;
        public string GetUrlLoadImageUserGuide() => _onlineUrls.LoadImageUserGuide;
        public string GetUrlLoadImageMorePresets() => _onlineUrls.LoadImageMorePresets;
        public string GetUrlMenuAccountLogIn() => _onlineUrls.MenuAccountLogIn;
        public string GetUrlMenuAccountQuickAccess() => _onlineUrls.MenuAccountQuickAccess;
        public string GetUrlMenuAccountUserDevices() => _onlineUrls.MenuAccountUserDevices;
        public string GetUrlMenuAccountMySoftware() => _onlineUrls.MenuAccountMySoftware;
        public string GetUrlMenuAccountPhotoContests() => _onlineUrls.MenuAccountPhotoContests;
        public string GetUrlMenuAccountExclusiveVideos() => _onlineUrls.MenuAccountExclusiveVideos;
        public string GetUrlMenuAccountContactEvderia() => _onlineUrls.MenuAccountContactEvderia;
        public string GetUrlMenuHelpUserGuide() => _onlineUrls.MenuHelpUserGuide;
        public string GetUrlMenuHelpVideoTutorials() => _onlineUrls.MenuHelpVideoTutorials;
        public string GetUrlMenuHelpEvderiaBlog() => _onlineUrls.MenuHelpEvderiaBlog;
        /// <summary>
        /// The cast throws InvalidCastException when the injected object does not also implement
        /// IOnlineUrlsCanUpgradeFromExpress, so this getter works only with a URL set that provides
        /// that address.
        /// </summary>
        public string GetUrlUpgradeAuroraFromExpress() => ((IOnlineUrlsCanUpgradeFromExpress) _onlineUrls).UpgradeFromExpress;
        public string GetRegistrationURL() => _onlineUrls.RegistrationURL;
        public string GetCheckURL() => _onlineUrls.CheckURL;
        public string GetTrialURL() => _onlineUrls.TrialURL;
        public string GetMenuHelpReferEarn() => _onlineUrls.MenuHelpReferEarn;
        public string GetMenuHelpContactEvderia() => _onlineUrls.MenuHelpContactEvderia;
        public string GetSupportURL() => _onlineUrls.SupportUrl;
    }
}
