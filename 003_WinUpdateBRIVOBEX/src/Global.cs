/*
 * Shared static strings for the location and user login, both empty until Program.Main assigns
 * them.
 */
namespace WinUpdate_BRIVOBEX
{
    internal static class Global
    {
        public static string BrivobexLocation
        {
            get { return _brivobexLocation; }
            set { _brivobexLocation = value; }
        }

        private static string _brivobexLocation = string.Empty;

        public static string UserLogin { get; set; } = string.Empty;
    }
}
