/*
 * Reads one string value from config.ini through the Win32 GetPrivateProfileString call.
 */
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace ShopToolsServerless.Helpers
{
    public class IniHelper
    {
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size,string filePath);
        public static string ReadIniString(string Section, string Key)
        {
            // The file is found from the working directory, not the executable: with C:\app\bin as
            // the current directory it resolves to C:\app\config.ini.
            var path = Path.GetFullPath(Path.Combine(Directory.GetCurrentDirectory(), "..\\\\config.ini"));
            StringBuilder temp = new StringBuilder(255);
            // A missing file, section or key leaves the empty default. Values longer than the
            // 255-character buffer are cut short.
            GetPrivateProfileString(Section, Key, string.Empty, temp, 255, path);
            return temp.ToString();
        }
    }
}
