/*
 * Checks the web helpers: request signing, turning server JSON into results, licence and trial
 * request strings, analytics delivery, hashing and encryption, hardware ids and a licence check.
 * Requests go to one of three places. The first is a CannedServer whose Body sets the reply. The
 * second is a free port where nothing listens. The third is the online-services server that
 * TestEnvironment starts at the configured address, which writes the statistics it receives to
 * StatisticsLog. The constructor calls TestEnvironment.Start so that this setup exists before any
 * request.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Special;
using Common.Licensing.Models;
using Common.Web.Constants;
using Common.Web.DataModels;
using Common.Web.Enums;
using Common.Web.Helpers;
using Common.Web.Models;
using Xunit;

namespace Sydalin.Tests
{
    public class WebTests
    {
        public WebTests()
        {
            TestEnvironment.Start();
        }

        [Fact]
        public void RequestDataIsSignedWithTheMd5OfTheValuesAndTheKey()
        {
            // Values are joined with the hash key in the order the pairs are listed and then
            // hashed: here "1two" plus the key, appended as md5 after a=1&b=two.
            var data = new Dictionary<string, string> { { "a", "1" }, { "b", "two" } };

            Assert.Equal("a=1&b=two&md5=" + CryptHelper.GetMd5Hash("1two" + SpecialConsts.MD5HashKey), SpecialWebHelper.BuildRequestData(data));
            // An empty dictionary yields an empty string, with no md5 field at all.
            Assert.Equal(string.Empty, SpecialWebHelper.BuildRequestData(new Dictionary<string, string>()));
        }

        [Fact]
        public async Task ServerAnswersBecomeResults()
        {
            using (var server = new CannedServer())
            {
                // Each Body is the JSON that the next request gets back. Status success with
                // result 1 means validated, while status error maps to ConnectionToDBFailed.
                server.Body = "{\"status\":\"success\",\"result\":1}";
                Assert.Equal(SerialValidationResultEnum.SuccessfullyValidated, (await SpecialWebHelper.GetServerResultAsync(server.Url, "x=1")).Result);

                server.Body = "{\"status\":\"error\"}";
                Assert.Equal(SerialValidationResultEnum.ConnectionToDBFailed, (await SpecialWebHelper.GetServerResultAsync(server.Url, "x=1")).Result);

                // Result 2 is the device-limit case; left and max_count from message become
                // DevicesLeft 0 and MaxDevicesCount 3.
                server.Body = "{\"status\":\"success\",\"result\":2,\"message\":{\"left\":0,\"max_count\":3}}";
                var overflow = await SpecialWebHelper.GetServerResultAsync(server.Url, "x=1");
                Assert.Equal(SerialValidationResultEnum.MacAddressesLimitOverflowError, overflow.Result);
                Assert.Equal(0, overflow.DevicesLeft);
                Assert.Equal(3, overflow.MaxDevicesCount);

                // When result is an object rather than a number, it is read as content: the link,
                // width 640 and height 480.
                server.Body = "{\"status\":\"success\",\"result\":{\"link\":\"http://localhost/a.jpg\",\"width\":640,\"height\":480}}";
                var content = await SpecialWebHelper.GetServerContentResultAsync(server.Url, "x=1");
                Assert.Equal(("http://localhost/a.jpg", 640, 480), (content.Link, content.Width, content.Height));

                server.Body = "{\"status\":\"success\",\"result\":14}";
                // The trial call returns the status together with the numeric result, 14 here.
                Assert.Equal((SerialValidationResultEnum.SuccessfullyValidated, 14), await SpecialWebHelper.GetTrialServerResultAsync(server.Url, "x=1"));

                Assert.True(await SpecialWebHelper.IsOnlineAsync(server.Url));
            }

            // Nothing listens on this port, so the failed connection becomes
            // ConnectionToServerFailed rather than an exception, and IsOnline reports false.
            var closed = $"http://localhost:{CannedServer.FreePort()}/";
            Assert.Equal(SerialValidationResultEnum.ConnectionToServerFailed, (await SpecialWebHelper.GetServerResultAsync(closed, "x=1")).Result);
            Assert.False(await SpecialWebHelper.IsOnlineAsync(closed));
        }

        [Fact]
        public void LicenceAndTrialRequestsCarryTheirFields()
        {
            var generator = new HardwareIDGeneratorV3();
            // The hid in each request is the MD5 of the V3 hardware id, as the hardware-id test
            // checks.
            var hid = HardwareHelper.GetHID(generator);

            var complete = new UserData { ActivationCode = "CODE", Email = "a@b.c", HardwareInfoGenerator = generator };
            // With an email set, the licence request carries only serial, addres and appName. With
            // only a code it adds empty userName and email fields. Only prefixes are compared
            // because the md5 suffix depends on the hash key.
            Assert.StartsWith($"serial=CODE&addres={hid}&appName=Sydalin3&md5=", SpecialWebHelper.GetLicenseRequestData(complete, "Sydalin3"));

            var codeOnly = new UserData { ActivationCode = "CODE", HardwareInfoGenerator = generator };
            Assert.StartsWith($"serial=CODE&userName=&email=&addres={hid}&appName=Sydalin3&md5=", SpecialWebHelper.GetLicenseRequestData(codeOnly, "Sydalin3"));

            // The trial request uses address, not addres, and sends empty email, userName and
            // serviceName.
            Assert.StartsWith($"address={hid}&email=&userName=&appName=Sydalin3&serviceName=&md5=", SpecialWebHelper.GetTrialRequestData("Sydalin3", generator));
        }

        [Fact]
        public async Task AnalyticsEventsReachTheStatisticsServer()
        {
            var helper = new AnalyticsHelper();

            // Each send must report success. The statistics server writes every event it receives
            // to StatisticsLog, which is then searched.
            Assert.True(await helper.SendAnalyticsAsync(AnalyticsEventsEnum.AppLaunchedAtLaunch, true));
            Assert.True(await helper.SendAnalyticsAsync(AnalyticsEventsEnum.StatisticOnHardware, true));
            Assert.True(await helper.SendAnalyticsAsync(AnalyticsEventsEnum.CropApply, false));

            var log = File.ReadAllText(TestEnvironment.StatisticsLog);
            Assert.Contains("Screen=Load Image Screen&Category=At Launch&Action=App Launched&Label=as Standalone", log);
            Assert.Matches("statistic-on-hardware UID=.*&Locale=.*&isTrial=1&md5=", log);
            // The boolean argument becomes isTrial (true gives 1, false gives 0). Version is the
            // FullAppVersion built from TestEnvironment's Version(1, 2, 3, 4).
            Assert.Contains("Screen=Edit Image Screen&Category=Topbar_Menu&Action=Crop Tool&Label=Apply&Version=1.2.3 (4)&Bundle_id=0&isTrial=0", log);
        }

        [Fact]
        public void CryptHelperHashesAndRoundTrips()
        {
            // The MD5 result is 32 lowercase hex characters.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CryptHelper.GetMd5Hash("abc"));

            // Encrypt and Decrypt pair up for both strings and byte arrays under the same key; a
            // different key makes Decrypt return null instead of throwing.
            Assert.Equal("secret text", CryptHelper.Decrypt(CryptHelper.Encrypt("secret text", "key"), "key"));
            Assert.Equal(new byte[] { 1, 2, 3 }, CryptHelper.Decrypt(CryptHelper.Encrypt(new byte[] { 1, 2, 3 }, "key"), "key"));
            Assert.Null(CryptHelper.Decrypt(CryptHelper.Encrypt("secret text", "key"), "other key"));
        }

        [Fact]
        public void EachHardwareIdVersionExtendsTheOneBefore()
        {
            var v1 = new HardwareIDGeneratorV1().GetHardwareId();
            var v2 = new HardwareIDGeneratorV2().GetHardwareId();
            var v3 = new HardwareIDGeneratorV3().GetHardwareId();

            // V2's id begins with V1's and V3's begins with V2's, and GetHID hashes the V3 id with
            // GetMd5Hash.
            Assert.StartsWith(v1, v2);
            Assert.StartsWith(v2, v3);
            Assert.Equal(CryptHelper.GetMd5Hash(v3), HardwareHelper.GetHID(new HardwareIDGeneratorV3()));
        }

        [Fact]
        public async Task TheRefusedLicenceCheckKeepsTheTrialAndTheLock()
        {
            // Starts from Login, since navigation refuses other modules while locked.
            NavigationManager.Instance.ResetNavigation();
            NavigationManager.Instance.NavigateToModule(NavigationToViewEnum.Login);

            // The check goes to the online-services server at the configured address. Afterwards
            // the app is still on trial and still locked, so Gallery is refused.
            await LicenseChecker.Instance.CheckAsync();

            Assert.True(LicenseChecker.Instance.IsTrial);
            NavigationManager.Instance.NavigateToModule(NavigationToViewEnum.Gallery);
            Assert.Equal(NavigationToViewEnum.Login, NavigationManager.Instance.GetCurrentModule());
        }
    }
}
