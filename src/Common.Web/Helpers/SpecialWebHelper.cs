/*
 * Builds form-encoded request bodies signed with an MD5 value, posts them to a server, and turns
 * the JSON replies into license results, trial days or content data. The request builders feed
 * BuildRequestData, whose output goes to one of the GetServer*ResultAsync methods. Those call
 * GetServerResponseDataAsync, which uses GetHttpWebRequestAsync to send the POST and then hands
 * the body to a parser. Every request, including the IsOnlineAsync probe, carries the same
 * Session-Id header, computed once when the type is first initialized.
 */
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Logics.Loggers;
using Common.Web.DataModels;
using Common.Web.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using static Common.Web.Constants.SpecialConsts;
using static Common.Web.Models.Abstract.HardwareInfoGenerator;

namespace Common.Web.Helpers
{
    public static class SpecialWebHelper
    {
        #region Fields and Properties

        /// <summary>
        /// The trial request uses the key "address" and the license request uses "addres", so each
        /// server call keeps its own spelling.
        /// </summary>
        private const string AddressTrial = "address";
        private const string AddresLicense = "addres";
        private const string Email = "email";
        private const string Serial = "serial";
        private const string UserName = "userName";
        private const string AppName = "appName";
        private const string ServiceName = "serviceName";
        /// <summary>
        /// Computed once in the static initializer, so every request from this process sends the
        /// same token until it restarts.
        /// </summary>
        private static readonly string _sessionToken = GetSessionToken();

        #endregion Fields and Properties

        #region Public Members

        /// <summary>
        /// Builds the body and a signature from the values in the order the dictionary yields its
        /// pairs, with MD5HashKey appended. For {address=A, appName=X}, the values [A, X,
        /// MD5HashKey] go through Aggregate with an empty separator and are hashed, and the pairs
        /// ["address=A", "appName=X", "md5=&lt;hash&gt;"] are combined with "&amp;".
        /// </summary>
        public static string BuildRequestData(Dictionary<string, string> data)
        {
            var requestData = string.Empty;

            // An empty dictionary yields an empty body with no md5 pair.
            if (data.Count == 0)
            {
                return requestData;
            }

            var values = new List<string>();
            var keyValues = new List<string>();
            foreach (var pair in data)
            {
                values.Add(pair.Value);
                keyValues.Add($"{pair.Key}={pair.Value}");
            }

            values.Add(MD5HashKey);
            var md5Hash = CryptHelper.GetMd5Hash(Aggregate(values, ""));
            keyValues.Add($"md5={md5Hash}");
            requestData = Aggregate(keyValues, "&");
            return requestData;
        }

        public static async Task<ResponseData> GetServerResultAsync(string url, string requestData)
        {
            (SerialValidationResultEnum statusCode, string responseData) = await GetServerResponseDataAsync(url, requestData);
            ResponseData result;

            // ResultUndefined here only means the transport did not fail, so the reply body
            // decides the real result.
            if (statusCode == SerialValidationResultEnum.ResultUndefined)
            {
                result = GetResponseResult(responseData);
            }
            else
            {
                result = new ResponseData(statusCode);
            }

            return result;
        }

        public static async Task<ContentResponseData> GetServerContentResultAsync(string url, string requestData)
        {
            (SerialValidationResultEnum statusCode, string responseData) = await GetServerResponseDataAsync(url, requestData);
            var result = new ContentResponseData();

            // On a transport failure, the failure status is dropped and an empty
            // ContentResponseData is returned.
            if (statusCode == SerialValidationResultEnum.ResultUndefined)
            {
                result = GetContentResponseResult(responseData);
            }

            return result;
        }

        public static async Task<(SerialValidationResultEnum Status, int Days)> GetTrialServerResultAsync(string url, string requestData)
        {
            (SerialValidationResultEnum statusCode, string responseData) = await GetServerResponseDataAsync(url, requestData);
            (SerialValidationResultEnum Status, int Days) result;

            if (statusCode == SerialValidationResultEnum.ResultUndefined)
            {
                var response = GetResponseResult(responseData, true);
                result = (response.TrialResult, response.TrialDays);
            }
            else
            {
                // A transport failure reports zero trial days.
                result = (statusCode, 0);
            }

            return result;
        }

        public static string GetTrialRequestData(string appId, IHardwareIDGenerator generator)
        {
            var address = HardwareHelper.GetHID(generator);
            // The empty email, user name and service name are still sent as keys with empty
            // values. Empty values add nothing to the hashed values.
            var email = string.Empty;
            var userName = string.Empty;
            var serviceName = string.Empty;
            var data = new Dictionary<string, string>
            {
                { AddressTrial, address },
                { Email, email },
                { UserName, userName },
                { AppName, appId },
                { ServiceName, serviceName },
            };
            var result = BuildRequestData(data);
            return result;
        }

        public static string GetLicenseRequestData(UserData userData, string appId)
        {
            var address = HardwareHelper.GetHID(userData.HardwareInfoGenerator);
            Dictionary<string, string> data;

            // Only when IsValid is false are an empty user name and the email added. Otherwise
            // only the serial, address and app are signed and sent.
            if (!userData.IsValid())
            {
                data = new Dictionary<string, string>
                {
                    { Serial, userData.ActivationCode },
                    { UserName, string.Empty },
                    { Email, userData.Email },
                    { AddresLicense, address },
                    { AppName, appId },
                };
            }
            else
            {
                data = new Dictionary<string, string>
                {
                    { Serial, userData.ActivationCode },
                    { AddresLicense, address },
                    { AppName, appId },
                };
            }

            var result = BuildRequestData(data);
            return result;
        }

        public static async Task<bool> IsOnlineAsync(string urlCheck)
        {
            bool result = false;

            // With no network interface available, this returns false without sending anything.
            if (!System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
            {
                return result;
            }

            try
            {
                // The probe is a POST with an empty body, built the same way as the real requests.
                var request = await GetHttpWebRequestAsync(urlCheck, string.Empty);

                using (var response = await request.GetResponseAsync() as HttpWebResponse)
                {
                    // A failed cast or a missing response counts as offline. HttpWebRequest throws
                    // WebException for error statuses, which the catch below turns into false.
                    result = response?.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return result;
        }

        #endregion Public Members

        #region Private Members

        private static async Task<(SerialValidationResultEnum Status, string ResponseData)> GetServerResponseDataAsync(string url, string requestData)
        {
            var status = SerialValidationResultEnum.ResultUndefined;
            // This call sits outside the try, so any exception it throws, such as one from
            // CreateHttp for a malformed URL, reaches the caller.
            var request = await GetHttpWebRequestAsync(url, requestData);
            var responseData = string.Empty;

            try
            {
                using (var response = await request.GetResponseAsync())
                {
                    var dataStream = response?.GetResponseStream();

                    // With no stream, the body stays empty and the status stays ResultUndefined.
                    // The parsers then treat the reply as undefined.
                    if (dataStream != null)
                    {
                        responseData = new StreamReader(dataStream).ReadToEnd();
                    }
                }
            }
            catch (WebException)
            {
                // Only WebException and ProtocolViolationException are turned into
                // ConnectionToServerFailed. Any other exception propagates.
                status = SerialValidationResultEnum.ConnectionToServerFailed;
            }
            catch (ProtocolViolationException)
            {
                status = SerialValidationResultEnum.ConnectionToServerFailed;
            }

            return (status, responseData);
        }

        private static async Task<WebRequest> GetHttpWebRequestAsync(string url, string data)
        {
            var dataBytes = System.Text.Encoding.UTF8.GetBytes(data);
            var request = WebRequest.CreateHttp(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // ContentLength must match the bytes written below. An empty body gives a length of 0.
            request.ContentLength = dataBytes.Length;
            request.Headers.Add("Session-Id", _sessionToken);

            try
            {
                // Any exception while opening or writing the request stream is ignored and the
                // request is returned anyway. The caller's GetResponseAsync then meets whatever
                // state the request is in.
                using (var stream = await request.GetRequestStreamAsync())
                {
                    stream.Write(dataBytes, 0, dataBytes.Length);
                    stream.Close();
                }
            }
            catch (Exception)
            {
            }

            return request;
        }

        private static ContentResponseData GetContentResponseResult(string responseData)
        {
            var result = new ContentResponseData();

            if (string.IsNullOrEmpty(responseData))
            {
                return result;
            }

            try
            {
                dynamic content = JsonConvert.DeserializeObject(responseData);

                // Fields are read only when status is "success" and result is present. Otherwise
                // the empty ContentResponseData is returned.
                if (content.status == "success" && content.result != null)
                {
                    dynamic contentData = content.result;
                    result.Link = contentData.link;
                    // A missing width or height becomes 0.
                    result.Width = Convert.ToInt32(contentData.width ?? 0);
                    result.Height = Convert.ToInt32(contentData.height ?? 0);
                }
            }
            catch (Exception ex)
            {
                // A parse error is logged, and any fields set before it stay in the returned
                // object.
                Log.Warning(ex);
            }

            return result;
        }

        private static string GetSessionToken()
        {
            var hid = HardwareHelper.GetUserHID();
            // Hashes the user HID concatenated with the current Unix seconds. For HID "H" at 12345
            // seconds, this is the MD5 of "H12345".
            var result = CryptHelper.GetMd5Hash($"{hid}{DateTimeOffset.UtcNow.ToUnixTimeSeconds()}");
            return result;
        }

        private static ResponseData GetResponseResult(string responseData, bool isTrialResponse = false)
        {
            var result = new ResponseData();
            result.TrialDays = 0;

            // An empty reply leaves both results undefined and TrialDays at 0.
            if (string.IsNullOrEmpty(responseData))
            {
                result.Result = SerialValidationResultEnum.ResultUndefined;
                result.TrialResult = SerialValidationResultEnum.ResultUndefined;
                return result;
            }

            try
            {
                dynamic content = JsonConvert.DeserializeObject(responseData);

                // Any status other than "success" is reported as ConnectionToDBFailed, not as a
                // server connection failure.
                if (content.status != "success")
                {
                    result.Result = SerialValidationResultEnum.ConnectionToDBFailed;
                    result.TrialResult = SerialValidationResultEnum.ConnectionToDBFailed;
                    return result;
                }

                if (content.result == null)
                {
                    result.Result = SerialValidationResultEnum.ResultUndefined;
                    result.TrialResult = SerialValidationResultEnum.ResultUndefined;
                    return result;
                }

                // The numeric result is cast straight into the enum for both fields. For a trial
                // response, the same number is also the day count.
                dynamic metaData = Convert.ToInt32(content.result);
                result.Result = (SerialValidationResultEnum)metaData;
                result.TrialResult = (SerialValidationResultEnum)metaData;

                // Device counts are copied only for the device-limit error and only when a message
                // object exists.
                if (result.Result == SerialValidationResultEnum.MacAddressesLimitOverflowError && content.message != null)
                {
                    dynamic message = content.message;
                    result.DevicesLeft = message.left;
                    result.MaxDevicesCount = message.max_count;
                }

                // In a trial reply, the number means days rather than a status. For
                // {"status":"success","result":14}, TrialDays becomes 14 and TrialResult becomes
                // SuccessfullyValidated, while Result holds the enum value 14.
                if (isTrialResponse)
                {
                    result.TrialResult = SerialValidationResultEnum.SuccessfullyValidated;
                    result.TrialDays = metaData;
                }
            }
            catch (Exception ex)
            {
                // On any parse or conversion error, both results become undefined, though device
                // counts already copied stay set.
                Log.Warning(ex);
                result.Result = SerialValidationResultEnum.ResultUndefined;
                result.TrialResult = SerialValidationResultEnum.ResultUndefined;
            }

            return result;
        }

        #endregion Private Members
    }
}
