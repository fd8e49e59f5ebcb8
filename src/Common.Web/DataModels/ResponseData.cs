/*
 * The licence server's answer: a serial result, a separate trial result, trial days and device
 * counts.
 */
using Common.Web.Enums;

namespace Common.Web.DataModels
{
    public class ResponseData
    {
        public ResponseData()
        {
        }

        /// <summary>
        /// Sets Result and TrialResult alike; the three counts stay zero.
        /// </summary>
        public ResponseData(SerialValidationResultEnum result)
        {
            Result = result;
            TrialResult = result;
        }

        public SerialValidationResultEnum Result { get; set; }
        public SerialValidationResultEnum TrialResult { get; set; }
        public int TrialDays { get; set; }
        public int DevicesLeft { get; set; }
        public int MaxDevicesCount { get; set; }
    }
}
