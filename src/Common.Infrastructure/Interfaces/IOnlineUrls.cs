/*
 * Exposes web addresses as read-only strings behind one interface. By their names they fall into
 * groups: buying and upgrading, links from the load-image screen, news, updates, statistics,
 * content downloads, the account and help menus, and licensing.
 */
namespace Common.Infrastructure.Interfaces
{
    public interface IOnlineUrls
    {
        string BuyFromPlugin { get; }
        string LoadImageSydalinInAurora { get; }
        string LoadImageAuroraInSydalin { get; }
        string LoadImagePhotolemurInSydalin { get; }
        string EvderiaCom { get; }
        string Buy { get; }
        string OnFirstTrial { get; }
        string OnActivated { get; }
        string EvderiaNews { get; }
        string Purchase { get; }
        string Upgrade { get; }
        string UpdateServer { get; }
        string UpdateInstaller { get; }
        /// <summary>
        /// Statistics endpoints: a general event address, then one each for hardware, first trial
        /// and activation.
        /// </summary>
        string StatisticEvents { get; }
        string StatisticOnHardware { get; }
        string StatisticOnFirstTrial { get; }
        string StatisticOnActivation { get; }
        string GetNewSkyImages { get; }
        string GetMorePresets { get; }
        string GetLutFiles { get; }
        string LoadImageTutorial { get; }
        string LoadImageUserGuide { get; }
        string LoadImageMorePresets { get; }
        /// <summary>
        /// The account menu's entries, one address per item, from log-in to contact.
        /// </summary>
        string MenuAccountLogIn { get; }
        string MenuAccountQuickAccess { get; }
        string MenuAccountUserDevices { get; }
        string MenuAccountMySoftware { get; }
        string MenuAccountPhotoContests { get; }
        string MenuAccountExclusiveVideos { get; }
        string MenuAccountContactEvderia { get; }
        string MenuHelpUserGuide { get; }
        string MenuHelpVideoTutorials { get; }
        string MenuHelpEvderiaBlog { get; }
        /// <summary>
        /// Licensing addresses for registration, check and trial.
        /// </summary>
        string RegistrationURL { get; }
        string CheckURL { get; }
        string TrialURL { get; }
        string MenuHelpReferEarn { get; }
        string MenuHelpContactEvderia { get; }
        string SupportUrl { get; }
    }
}
