using System.Text.RegularExpressions;

namespace ShopToolsServerless.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Matches a password, appKey or appId name, in JSON ("appKey":"x") or key=value form, and
        /// captures its value.
        /// </summary>
        private static readonly Regex SecretPattern = new Regex(
            "(\"?\\b(?:password|appKey|appId)\"?\\s*[:=]\\s*\"?)([^\"&,;\\s}]*)",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Replaces the value of each secret with asterisks and leaves the rest of the text as it is.
        /// </summary>
        public static string Masking(this string text)
        {
            return string.IsNullOrEmpty(text) ? text : SecretPattern.Replace(text, "$1****");
        }
    }
}
