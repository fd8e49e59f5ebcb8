namespace Common.Localizer.Helpers
{
    public static class TranslatorExtension
    {
        /// <summary>
        /// No translation is loaded, so the text itself is shown.
        /// </summary>
        public static string Translate(this string text)
        {
            return text;
        }
    }
}
