using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Loggers;
using Common.Web.DataModels;
using Common.Web.Enums;
using Common.Web.Helpers;
using Common.Web.Models;
using Unity;

namespace Common.Licensing.Models
{
    /// <summary>
    /// The licence state of the app. It is a trial until the licence server validates the saved
    /// activation; only a check the server passes unlocks the navigation.
    /// </summary>
    public class LicenseChecker
    {
        private const string ActivationFileName = "activation.xml";

        public static LicenseChecker Instance { get; } = new LicenseChecker();

        public bool IsTrial { get; private set; } = true;

        /// <summary>
        /// A saved activation is checked at CheckURL; without one, TrialURL is asked for the days
        /// of the trial that are left.
        /// </summary>
        public async Task CheckAsync()
        {
            var appName = ApplicationHelper.Instance.AppInfo.AppNameLicensing;
            var activation = LoadSavedActivation();
            bool isPassed;

            if (activation != null)
            {
                var requestData = SpecialWebHelper.GetLicenseRequestData(activation, appName);
                var response = await SpecialWebHelper.GetServerResultAsync(UrlManager.Instance.GetCheckURL(), requestData);
                isPassed = response.Result == SerialValidationResultEnum.SuccessfullyValidated;
                IsTrial = !isPassed;
            }
            else
            {
                var requestData = SpecialWebHelper.GetTrialRequestData(appName, new HardwareIDGeneratorV3());
                var (status, days) = await SpecialWebHelper.GetTrialServerResultAsync(UrlManager.Instance.GetTrialURL(), requestData);
                isPassed = status == SerialValidationResultEnum.SuccessfullyValidated && days > 0;
            }

            if (isPassed)
            {
                NavigationManager.Instance.UnLockByLicense();
            }
        }

        private static UserData LoadSavedActivation()
        {
            var path = Path.Combine(IOContainer.Instance.Resolve<IPathsProvider>().GetAppSettingsFolder(), ActivationFileName);

            if (!File.Exists(path))
            {
                return null;
            }

            try
            {
                using (var stream = File.OpenRead(path))
                {
                    return (UserData)new XmlSerializer(typeof(UserData)).Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return null;
            }
        }
    }
}
