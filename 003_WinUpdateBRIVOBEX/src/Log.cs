/*
 * Appends timestamped lines to text files in folders beside the executable: errors go to
 * Update-Error and events go to Update-Event. Each call opens the file, writes one line and closes
 * it. Failures in creating the folder or writing the file are swallowed, so they do not reach the
 * caller.
 */
using System;
using System.Globalization;
using System.IO;

namespace WinUpdate_BRIVOBEX
{
    internal class Log
    {
        /// <summary>
        /// Creates the folder if it is absent. A failure here is ignored, and the write that
        /// follows then fails and is swallowed as well.
        /// </summary>
        protected static void EnsurePathExists(string path)
        {
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            catch
            {
            }
        }

        public static void Error(string Title, string Detail, Exception ex)
        {

            EnsurePathExists(AppDomain.CurrentDomain.BaseDirectory + @"Update-Error\");

            try
            {
                // The file name carries an hour stamp in the format yyyyMMdd-HH, so each clock
                // hour gets its own file, and append mode adds to that file when it already
                // exists. The en-US culture keeps the digits and separators fixed whatever the
                // machine's culture is.
                using (StreamWriter sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + String.Format(@"Update-Error\Error_{0}.txt", System.DateTime.Now.ToString("yyyyMMdd-HH", new System.Globalization.CultureInfo("en-US"))), true))
                {
                    String date = System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", new System.Globalization.CultureInfo("en-US"));
                    string source = ex.Source.ToString().Trim();
                    string message = ex.Message.ToString().Trim();
                    // The line layout is date : title, exception source ==> exception message ==>
                    // detail.
                    sw.WriteLine(date + " : " + Title + ", " + source + " ==> " + message + " ==> " + Detail);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Works like Error but takes no exception. It writes one line of the form date : title
        /// ==&gt; message to the hourly Update-Event file.
        /// </summary>
        public static void Event(string Title, string Message)
        {
            EnsurePathExists(AppDomain.CurrentDomain.BaseDirectory + @"Update-Event\");

            try
            {
                using (StreamWriter sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + String.Format(@"Update-Event\Event_{0}.txt", System.DateTime.Now.ToString("yyyyMMdd-HH", new System.Globalization.CultureInfo("en-US"))), true))
                {
                    String date = System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", new System.Globalization.CultureInfo("en-US"));
                    sw.WriteLine(date + " : " + Title + " ==> " + Message);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch
            {
            }
        }

    }
}
