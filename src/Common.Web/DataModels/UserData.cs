using Common.Web.Models.Abstract;

namespace Common.Web.DataModels
{
    /// <summary>
    /// An activation as it is saved: the code, the e-mail it was bought with and the generator of
    /// the hardware id it was made on.
    /// </summary>
    public class UserData
    {
        public string ActivationCode { get; set; }
        public string Email { get; set; }
        public HardwareInfoGenerator HardwareInfoGenerator { get; set; }

        /// <summary>
        /// A complete activation (code and e-mail) is known to the server, so its check needs only
        /// the code.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrEmpty(ActivationCode) && !string.IsNullOrEmpty(Email);
        }
    }
}
