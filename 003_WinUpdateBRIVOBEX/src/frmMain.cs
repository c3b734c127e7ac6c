/*
 * Keeps a local copy of an application up to date and then launches it. On load it stops any
 * running copy, reads or creates an update settings file next to the executable, and asks the
 * configured API for the current package for this branch. If the reported version matches the
 * stored one it starts the application at once; otherwise it downloads the zip in the background,
 * and the completion handler extracts it over the executable's folder and then starts the
 * application. Whichever path finishes, RunApp or Completed ends the updater with
 * Application.Exit.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;

namespace WinUpdate_BRIVOBEX
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// These values are read from appSettings when the type is initialised; a missing key makes
        /// ToString throw on null, so type initialisation fails before the form can do anything.
        /// </summary>
        private static string processName = ConfigurationManager.AppSettings["PROCESS_NAME"].ToString();

        private static string appName = ConfigurationManager.AppSettings["APP_NAME"].ToString();

        private static string zipName = ConfigurationManager.AppSettings["ZIP_NAME"].ToString();

        /// <summary>
        /// The fallback batch version, used when the settings file is new or cannot be read.
        /// </summary>
        private static string batchVersion = ConfigurationManager.AppSettings["CurrentBatchVersion"].ToString();

        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Kills every process whose ProcessName exactly equals the configured name
        /// (case-sensitive, and ProcessName carries no .exe). It runs before the first check and
        /// again before extraction and launch, so the old executable is not running or locked while
        /// it is replaced.
        /// </summary>
        private void EliminateApp()
        {
            foreach (Process proc in Process.GetProcesses())
            {
                if (proc.ProcessName.Equals(processName))
                {
                    proc.Kill();
                }
            }
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            EliminateApp();

            string pathFile = Path.Combine(
                Path.GetDirectoryName(Application.ExecutablePath),
                "updatesettings.json"
                );

            // Defaults used when the settings file is missing; if reading fails partway, any value
            // already read is kept.
            string updateMode = "full";
            string currentBatchVersion = batchVersion;

            try
            {
                if (!File.Exists(pathFile))
                {
                    using (FileStream fs = File.Create(pathFile))
                    {
                        // A new file records full mode and the configured batch version, so the
                        // first run asks for the full package.
                        string updateData = "{\"UpdateMode\":\"" + updateMode + "\",\"CurrentBatchVersion\":\"" + batchVersion + "\",\"LastUpdate\":\"\"}";
                        // GetBytes never writes the preamble, so the file has no BOM even though
                        // the encoding is built with one.
                        byte[] data = new UTF8Encoding(true).GetBytes(updateData);
                        fs.Write(data, 0, data.Length);
                    }
                }
                else
                {
                    // Read errors are logged under their own tag and the defaults stay in effect,
                    // so the update check still runs.
                    try
                    {
                        string jsonText = File.ReadAllText(pathFile);
                        updateMode = Json.JsonVal(jsonText, new object[] { "UpdateMode" });
                        currentBatchVersion = Json.JsonVal(jsonText, new object[] { "CurrentBatchVersion" });
                        Json.JsonVal(jsonText, new object[] { "LastUpdate" });
                    }
                    catch (Exception ex)
                    {
                        Log.Error("ReadUpdateSettingsFile", "Error", ex);
                    }
                }
            }
            catch (Exception ex) { Log.Error("UpdateSettingsFile", "Error", ex); }

            // Always runs, even when the settings file could not be created or read.
            UpdateApp(updateMode, currentBatchVersion);
        }

        /// <summary>
        /// Queries the API, then either launches the current build, starts a background download,
        /// or shows an error. Any exception ends in the generic connection message, and in that
        /// case the form stays open without exiting.
        /// </summary>
        protected void UpdateApp(string UpdateMode,string CurrentBatchVersion)
        {
            try
            {
                string appUpdateUri = string.Empty;
                string appUpdateTime = string.Empty;
                string appUpdateVersion = string.Empty;

                using (HttpClient client = new HttpClient())
                {
                    client.BaseAddress = new Uri(ConfigurationManager.AppSettings["SCLAPI_BASEURL"].ToString());
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    // Both credentials come from appSettings and go on every request from this
                    // client.
                    client.DefaultRequestHeaders.Add("app_id", ConfigurationManager.AppSettings["SCLAPI_APPID"].ToString());
                    client.DefaultRequestHeaders.Add("app_key", ConfigurationManager.AppSettings["SCLAPI_APPKEY"].ToString());


                    // Only the branch is filled in; ip and device_name are sent empty.
                    string requestBody = "\r\n                    { \r\n                        \"info\": { \r\n                        \"ip\":\"\",\r\n                        \"branch\":\"" + Global.BrivobexLocation + "\",\r\n                        \"device_name\":\"\"\r\n                        }\r\n                    }";
                    Log.Event("UpdateApp.Req", requestBody);

                    // The call waits on Result, so the UI thread is held until the server replies.
                    HttpResponseMessage response = client.PostAsync("api/Info", new StringContent(requestBody, Encoding.UTF8, "application/json")).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        string jsonText = response.Content.ReadAsStringAsync().Result;
                        Log.Event("UpdateApp.Res", jsonText);
                        // Only status code "01" leads to an update check; any other code just
                        // launches the installed application.
                        if (Json.JsonVal(jsonText, new object[] { "status", "code" }).Equals("01"))
                        {
                            appUpdateUri = Json.JsonVal(jsonText, new object[] { "result", "app_uri" });
                            appUpdateTime = Json.JsonVal(jsonText, new object[] { "result", "app_update_uri" });
                            appUpdateVersion = Json.JsonVal(jsonText, new object[] { "result", "app_version" });

                            

                            // In full mode the package name in the URI is swapped, so with zipName
                            // App the segment App.zip becomes App_Full.zip.
                            if (UpdateMode.Equals("full")) {
                                appUpdateUri = appUpdateUri.Replace(zipName + ".zip", zipName + "_Full.zip");
                            }


                            string pathFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), zipName + ".zip");

                            // Plain string equality: any difference, even a lower server version,
                            // leads to a download.
                            if (CurrentBatchVersion.Equals(appUpdateVersion))
                            {
                                RunApp();
                                return;
                            }

                            

                            try
                            {
                                // A HEAD request checks the package before the download begins; if
                                // the length is 0, nothing is downloaded and the method returns.
                                WebRequest req = WebRequest.Create(new Uri(appUpdateUri));
                                req.Method = "HEAD";
                                WebResponse head = req.GetResponse();
                                // -1 is a server that gives no length, which still has a zip to send.
                                if (head.ContentLength != 0)
                                {
                                    WebClient webClient = new WebClient();
                                    webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);
                                    webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
                                    // The download runs asynchronously, so UpdateApp returns right
                                    // away; ProgressChanged and Completed drive the rest of the
                                    // flow.
                                    webClient.DownloadFileAsync(new Uri(appUpdateUri), pathFile);
                                }
                                head.Close();
                            }
                            catch (Exception ex)
                            {
                                Log.Error("Download File", "Error", ex);
                                throw ex;
                            }
                        }
                        else
                            RunApp();
                    }
                    else
                        MessageBox.Show("Internal Server Error.");
                }
            }
            catch {
                MessageBox.Show("Cannot connection to server.");
            }
        }

        /// <summary>
        /// Starts the installed application with the branch and user as arguments. The finally
        /// block exits the updater whether the launch worked, the file was missing or an error was
        /// logged.
        /// </summary>
        protected void RunApp()
        {
            try
            {
                string pathFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), appName + ".exe");

                Log.Event("RunApp.AppPath", pathFile);

                if (File.Exists(pathFile))
                {
                    // Stops any copy that may have started since the earlier check, so only the
                    // newly launched copy runs.
                    EliminateApp();
                    ProcessStartInfo processStartInfo = new ProcessStartInfo();
                    processStartInfo.FileName = pathFile;

                    // Each value is quoted separately so it reaches the child as one argument even
                    // if it contains spaces or quotes.
                    processStartInfo.Arguments = QuoteArgument(Global.BrivobexLocation) + " " + QuoteArgument(Global.UserLogin);
                    
                    Process.Start(processStartInfo);
                }
                else
                    MessageBox.Show("Application not found.");
            }
            catch (Exception ex) { Log.Error("RunApp", "Error", ex); }
            finally
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Quotes a value under the usual Windows command-line rules; null becomes an empty quoted
        /// string "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            string text = value ?? string.Empty;
            // Backslashes in front of a quote are doubled and the quote is escaped, so a\"b
            // becomes a\\\"b.
            text = Regex.Replace(text, "(\\\\*)\"", "$1$1\\\"");
            // Trailing backslashes are doubled so they do not escape the closing quote: C:\dir\
            // comes out as "C:\dir\\".
            text = Regex.Replace(text, "(\\\\+)$", "$1$1");
            return "\"" + text + "\"";
        }

        /// <summary>
        /// Unpacks the downloaded zip into the executable's folder, replacing existing files.
        /// Errors are logged and shown, then rethrown to the caller.
        /// </summary>
        protected void ExtractFile()
        {
            try
            {
                EliminateApp();

                string pathExtract = Path.GetDirectoryName(Application.ExecutablePath);

                string pathFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), zipName + ".zip");
                string pathApp = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), appName + ".exe");

                if (File.Exists(pathApp))
                {
                    // The old executable is removed first, so a package without it leaves no
                    // executable behind and RunApp reports it missing.
                    File.Delete(pathApp);
                }

                // Each entry path is resolved and checked before anything is written, so an entry
                // that points outside the folder stops extraction.
                using (ZipArchive archive = ZipFile.OpenRead(pathFile))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        // Combines the path with the rest of the full name to get the full path, including subdirectories in the Zip archive
                        string fullPath = Path.GetFullPath(Path.Combine(pathExtract, entry.FullName));

                        // Checks if the file path belongs in the pathExtract directory; the separator keeps a
                        // sibling folder whose name starts with the same text out
                        if (!fullPath.StartsWith(pathExtract + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new IOException("Detected a potential Zip Slip attack! Extraction aborted.");
                        }

                        // If the entry is a directory, create it
                        if (string.IsNullOrEmpty(entry.Name))
                        {
                            // Entries with an empty Name are directory entries in the archive.
                            Directory.CreateDirectory(fullPath);
                        }
                        else
                        {
                            // Create directories if the entry is located in one
                            string directory = Path.GetDirectoryName(fullPath) ?? string.Empty;
                            if (!Directory.Exists(directory))
                            {
                                Directory.CreateDirectory(directory);
                            }

                            // Extracts the file and overwrites it if it already exists
                            entry.ExtractToFile(fullPath, overwrite: true);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Log.Error("Extract File", "Error", ex);
                MessageBox.Show("Extract File Failed");
                // Rethrown so Completed skips the launch and shows its own message.
                throw;
            }
        }

        /// <summary>
        /// Copies the download percentage (0 to 100) into the progress bar.
        /// </summary>
        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
            lblStatus.Text = "Downloading... Please Wait.";
        }

        /// <summary>
        /// Runs when the background download ends. The client is disposed first, then the package
        /// is extracted and the application is launched.
        /// </summary>
        private void Completed(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                ((WebClient)sender).Dispose();
                // On cancel or error the handler logs, shows a message and returns; the finally
                // block still exits the updater.
                if (e.Cancelled || e.Error != null)
                {
                    Log.Error("Download File", "Error", e.Error);
                    MessageBox.Show("Download File Failed");
                    return;
                }

                // If extraction throws, the catch below shows its message, so the user sees two
                // messages before the exit.
                ExtractFile();

                // Waits three seconds between extraction and launch; the thread is blocked for
                // that time.
                Thread.Sleep(3000);

                RunApp();
            }
            catch
            {
                MessageBox.Show("Something went wrong.");
            }
            finally
            {
                // Always ends the updater, including after RunApp, which has already called Exit.
                Application.Exit();
            }
        }
    }
}
