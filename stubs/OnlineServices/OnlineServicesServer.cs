// Stand-in for the online services of the DAM (statistics, licence, activation and trial): a
// small HTTP server on localhost. Statistics requests whose md5 signature is right are appended
// to its log and answered as a success; licence, activation and trial requests are always refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Common.Web.Constants;
using Common.Web.Enums;
using Common.Web.Helpers;

namespace OnlineServices
{
    public class OnlineServicesServer
    {
        private static readonly string[] StatisticsPaths = { "statistic-events", "statistic-on-hardware", "statistic-on-first-trial", "statistic-on-activation" };
        private static readonly string[] LicensePaths = { "check", "trial", "registration" };

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _logPath;

        public OnlineServicesServer(int port, string logPath)
        {
            _listener.Prefixes.Add($"http://localhost:{port}/");
            _logPath = logPath;
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath.Trim('/');
            string requestData;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                requestData = reader.ReadToEnd();
            }

            string answer;
            if (StatisticsPaths.Contains(path))
            {
                var isSigned = IsSigned(requestData);
                answer = isSigned ? Success() : "{\"status\":\"error\"}";
                if (isSigned)
                {
                    lock (this)
                    {
                        File.AppendAllText(_logPath, $"{path} {requestData}{Environment.NewLine}");
                    }
                }
            }
            else if (LicensePaths.Contains(path))
            {
                answer = "{\"status\":\"refused\"}";
            }
            else
            {
                context.Response.StatusCode = 404;
                answer = string.Empty;
            }

            var bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static string Success()
        {
            return $"{{\"status\":\"success\",\"result\":{(int)SerialValidationResultEnum.SuccessfullyValidated}}}";
        }

        /// <summary>
        /// The values are not escaped, so a piece without '=' belongs to the value before it.
        /// The md5 is taken over the values in their order followed by the key.
        /// </summary>
        private static bool IsSigned(string requestData)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            foreach (var piece in requestData.Split('&'))
            {
                var separator = piece.IndexOf('=');
                if (separator < 0 && pairs.Count > 0)
                {
                    var last = pairs[pairs.Count - 1];
                    pairs[pairs.Count - 1] = new KeyValuePair<string, string>(last.Key, last.Value + "&" + piece);
                }
                else if (separator >= 0)
                {
                    pairs.Add(new KeyValuePair<string, string>(piece.Substring(0, separator), piece.Substring(separator + 1)));
                }
            }

            if (pairs.Count < 2 || pairs[pairs.Count - 1].Key != "md5")
            {
                return false;
            }

            var values = string.Concat(pairs.Take(pairs.Count - 1).Select(pair => pair.Value)) + SpecialConsts.MD5HashKey;
            return CryptHelper.GetMd5Hash(values) == pairs[pairs.Count - 1].Value;
        }
    }
}
