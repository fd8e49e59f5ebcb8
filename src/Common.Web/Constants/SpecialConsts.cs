namespace Common.Web.Constants
{
    public static class SpecialConsts
    {
        /// <summary>
        /// Closes the values of a request before their md5 is taken; the server signs with the same
        /// key.
        /// </summary>
        public const string MD5HashKey = "SydalinDAMRequestKey";
    }
}
