/*
 * Serves every online address the app uses as one configured base string joined to a fixed path,
 * behind the IOnlineUrls interface. The base is read once, when the instance is created. Each
 * property then builds its string again on every read, so an address is never cached.
 */
using System.Configuration;
using Common.Infrastructure.Interfaces;

namespace Common.Infrastructure.Consts
{
    /// <summary>
    /// The online addresses of the DAM, each under the base address that the app's settings keep
    /// as OnlineServicesBaseUrl.
    /// </summary>
    public class Sydalin3OnlineUrls : IOnlineUrls
    {
        /// <summary>
        /// ConfigurationManager.AppSettings returns null when the key is missing, and C# string
        /// concatenation treats null as empty. In that case each property yields only its bare
        /// path, such as buy.
        /// </summary>
        private readonly string _baseUrl = ConfigurationManager.AppSettings["OnlineServicesBaseUrl"];

        /// <summary>
        /// No separator is added between the base and the path, so the setting has to end with its
        /// own slash for the path to become a new segment. Without that slash, buy-from-plugin is
        /// glued onto the base's last segment.
        /// </summary>
        public string BuyFromPlugin => _baseUrl + "buy-from-plugin";
        public string LoadImageSydalinInAurora => _baseUrl + "load-image-sydalin-in-aurora";
        public string LoadImageAuroraInSydalin => _baseUrl + "load-image-aurora-in-sydalin";
        public string LoadImagePhotolemurInSydalin => _baseUrl + "load-image-photolemur-in-sydalin";
        public string EvderiaCom => _baseUrl + "evderia-com";
        public string Buy => _baseUrl + "buy";
        public string OnFirstTrial => _baseUrl + "on-first-trial";
        public string OnActivated => _baseUrl + "on-activated";
        public string EvderiaNews => _baseUrl + "evderia-news";
        /// <summary>
        /// Unlike the others, this address ends in a query key with an empty value, so callers
        /// append the value right after the equals sign. Read on its own, it ends at purchase?cid=
        /// with nothing after it.
        /// </summary>
        public string Purchase => _baseUrl + "purchase?cid=";
        public string Upgrade => _baseUrl + "upgrade";
        public string UpdateServer => _baseUrl + "update-server";
        public string UpdateInstaller => _baseUrl + "update-installer";
        public string StatisticEvents => _baseUrl + "statistic-events";
        public string StatisticOnHardware => _baseUrl + "statistic-on-hardware";
        public string StatisticOnFirstTrial => _baseUrl + "statistic-on-first-trial";
        public string StatisticOnActivation => _baseUrl + "statistic-on-activation";
        public string GetNewSkyImages => _baseUrl + "get-new-sky-images";
        public string GetMorePresets => _baseUrl + "get-more-presets";
        public string GetLutFiles => _baseUrl + "get-lut-files";
        public string LoadImageTutorial => _baseUrl + "load-image-tutorial";
        public string LoadImageUserGuide => _baseUrl + "load-image-user-guide";
        public string LoadImageMorePresets => _baseUrl + "load-image-more-presets";
        public string MenuAccountLogIn => _baseUrl + "menu-account-log-in";
        public string MenuAccountQuickAccess => _baseUrl + "menu-account-quick-access";
        public string MenuAccountUserDevices => _baseUrl + "menu-account-user-devices";
        public string MenuAccountMySoftware => _baseUrl + "menu-account-my-software";
        public string MenuAccountPhotoContests => _baseUrl + "menu-account-photo-contests";
        public string MenuAccountExclusiveVideos => _baseUrl + "menu-account-exclusive-videos";
        public string MenuAccountContactEvderia => _baseUrl + "menu-account-contact-evderia";
        public string MenuHelpUserGuide => _baseUrl + "menu-help-user-guide";
        public string MenuHelpVideoTutorials => _baseUrl + "menu-help-video-tutorials";
        public string MenuHelpEvderiaBlog => _baseUrl + "menu-help-evderia-blog";
        public string RegistrationURL => _baseUrl + "registration";
        public string CheckURL => _baseUrl + "check";
        public string TrialURL => _baseUrl + "trial";
        public string MenuHelpReferEarn => _baseUrl + "menu-help-refer-earn";
        public string MenuHelpContactEvderia => _baseUrl + "menu-help-contact-evderia";
        public string SupportUrl => _baseUrl + "support";
    }
}
