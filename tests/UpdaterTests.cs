/*
 * Runs the updater executable under mono in a temporary folder that each test gets for itself. The
 * server is either update_server.py or an in-process HttpListener, both on port 5090. The
 * constructor lays out root/config.ini and root/app, holding the updater, this test assembly
 * copied as UpdaterHost.exe and the host's config, and Dispose deletes the whole tree. A test sets
 * the starting state with InstallCurrentVersion and Configure before calling RunUpdater. It then
 * reads the outcome from the app folder, the message box lines, the log folders and the command
 * lines in /proc.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using WinUpdate_BRIVOBEX;
using Xunit;

namespace ShopTools.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own GUID-named root, and
    /// Dispose removes only that test's files.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// The update_server.py process and the chunked listener both bind this port, so only one
        /// of them can run at a time. After a server is disposed, nothing answers here.
        /// </summary>
        private const int ServerPort = 5090;
        /// <summary>
        /// Written to version.txt and to updatesettings.json. Equal values are the case in which
        /// the updater skips the download.
        /// </summary>
        private const string Version = "2.0.0";
        private static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string root = Path.Combine(Path.GetTempPath(), "updater-" + Guid.NewGuid().ToString("N"));
        private readonly string app;

        public UpdaterTests()
        {
            app = Path.Combine(root, "app");
            Directory.CreateDirectory(app);
            // config.ini is placed one folder above the app, as it sits one folder above the test
            // output.
            File.Copy(Path.Combine(TestDir, "..", "config.ini"), Path.Combine(root, "config.ini"));
            File.Copy(Path.Combine(TestDir, "WinUpdate_BRIVOBEX.exe"), Path.Combine(app, "WinUpdate_BRIVOBEX.exe"));
            // Mono starts this renamed test assembly. The config that Configure writes next to it
            // carries the updater's own settings.
            File.Copy(Path.Combine(TestDir, "ShopTools.Tests.exe"), Path.Combine(app, "UpdaterHost.exe"));
            // Writes the updater config unchanged. A test calls Configure again when it needs to
            // break one value.
            Configure("", "");
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        /// <summary>
        /// The folder that 001's build writes ShopToolsServerless to, as the release zip holds it.
        /// </summary>
        private static string ShopToolsBuild
        {
            // The build configuration is taken from the test output path. For example,
            // .../bin/Debug/net48/ is trimmed to .../bin/Debug/net48, whose directory
            // .../bin/Debug gives the name Debug, so the app is read from
            // 001_ShopToolsServerless/bin/Debug/net48.
            get { return Path.Combine(StubProcess.RepoRoot, "001_ShopToolsServerless", "bin", Path.GetFileName(Path.GetDirectoryName(TestDir.TrimEnd('/'))), "net48"); }
        }

        private void Configure(string oldText, string newText)
        {
            string config = File.ReadAllText(Path.Combine(TestDir, "WinUpdate_BRIVOBEX.exe.config"));
            // An empty oldText copies the config as it is. Otherwise every occurrence of oldText
            // is replaced, so a test can swap a single setting such as the key.
            File.WriteAllText(Path.Combine(app, "UpdaterHost.exe.config"), oldText == "" ? config : config.Replace(oldText, newText));
        }

        private void InstallCurrentVersion()
        {
            // File.Copy is called without overwrite, so it throws if a file of the same name is
            // already in app.
            foreach (string file in Directory.GetFiles(ShopToolsBuild)) File.Copy(file, Path.Combine(app, Path.GetFileName(file)));
            // Records a full-mode install at Version, which is the state the updater compares with
            // the version the server offers.
            File.WriteAllText(Path.Combine(app, "updatesettings.json"), "{\"UpdateMode\":\"full\",\"CurrentBatchVersion\":\"" + Version + "\",\"LastUpdate\":\"\"}");
        }

        /// <summary>
        /// Starts the update stand-in on a release folder whose full zip holds ShopToolsServerless,
        /// or the given entry alone, and whose other zip holds only a marker.
        /// </summary>
        private StubProcess StartServer(string onlyEntry = null)
        {
            string release = Path.Combine(root, "release");
            Directory.CreateDirectory(release);
            // version.txt carries the same Version, so an app installed by InstallCurrentVersion
            // is already current.
            File.WriteAllText(Path.Combine(release, "version.txt"), Version);
            // The other zip holds only incremental.txt. A test that finds no such file in app
            // knows the full zip was the one unpacked.
            using (ZipArchive zip = ZipFile.Open(Path.Combine(release, "ShopToolsServerless.zip"), ZipArchiveMode.Create))
                zip.CreateEntry("incremental.txt");
            // With onlyEntry the full zip holds just that entry, which lets a test serve a path
            // such as ../app-outside.txt.
            if (onlyEntry == null)
                ZipFile.CreateFromDirectory(ShopToolsBuild, Path.Combine(release, "ShopToolsServerless_Full.zip"));
            else
                using (ZipArchive zip = ZipFile.Open(Path.Combine(release, "ShopToolsServerless_Full.zip"), ZipArchiveMode.Create))
                    zip.CreateEntry(onlyEntry);
            // The release path is quoted because the temp path may contain spaces.
            return new StubProcess("update_server.py", "--release \"" + release + "\"", ServerPort);
        }

        /// <summary>
        /// Answers api/Info in the update server's place with version 3.0.0, HEAD with no length
        /// and GET with the zip, or HTTP 500 without one, while the updater runs.
        /// </summary>
        private string[] RunUpdaterWithChunkedServer(byte[] zip)
        {
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + ServerPort + "/");
                listener.Start();
                // The thread is a background thread, so one still blocked in GetContext cannot
                // keep the test process alive.
                new Thread(() =>
                {
                    // GetContext throws once the listener is closed, which ends this thread.
                    try
                    {
                        while (true)
                        {
                            HttpListenerContext context = listener.GetContext();
                            // POST is the info call and gets code 01 with version 3.0.0, which is
                            // newer than Version, so a download follows. HEAD and GET get the zip
                            // bytes, which are null in the failure case.
                            byte[] body = context.Request.HttpMethod == "POST" ? Encoding.UTF8.GetBytes("{\"status\":{\"code\":\"01\"},\"result\":{\"app_uri\":\"http://127.0.0.1:" + ServerPort + "/release/ShopToolsServerless.zip\",\"app_version\":\"3.0.0\"}}") : zip;
                            // Chunked responses carry no Content-Length, so the updater never
                            // learns the size of what it downloads.
                            context.Response.SendChunked = true;
                            // With no zip, GET answers 500 and HEAD answers with an empty body, so
                            // the download itself is what fails.
                            if (body == null && context.Request.HttpMethod == "GET") context.Response.StatusCode = 500;
                            else if (context.Request.HttpMethod != "HEAD") context.Response.OutputStream.Write(body, 0, body.Length);
                            context.Response.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }) { IsBackground = true }.Start();
                // RunUpdater returns only after the updater has exited. The using then closes the
                // listener, which ends the serving thread.
                return RunUpdater("B001", "someuser");
            }
        }

        /// <summary>
        /// Starts the updater from its folder as the user does, and returns the message boxes it showed.
        /// </summary>
        private string[] RunUpdater(params string[] args)
        {
            // The host name, the updater's file name and the arguments are joined with single
            // spaces and no quoting, so an argument must not contain a space.
            ProcessStartInfo start = new ProcessStartInfo("mono", string.Join(" ", new[] { "UpdaterHost.exe", "WinUpdate_BRIVOBEX.exe" }.Concat(args)))
            {
                WorkingDirectory = app,
                UseShellExecute = false
            };
            // MONO_IOMAP=all makes mono match file paths ignoring case and backslash differences.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process updater = Process.Start(start))
            {
                // The updater gets one minute, so a hang fails the test instead of blocking the
                // run.
                Assert.True(updater.WaitForExit(60000));
            }
            // The file has one line per message box, so an empty array means the run showed none.
            return File.ReadAllLines(Path.Combine(app, "UpdaterHost.txt"));
        }

        /// <summary>
        /// The arguments that the updater started this folder's ShopToolsServerless with; the app is
        /// stopped once they are read, or null when it never started.
        /// </summary>
        private string[] StartedAppArguments()
        {
            string exe = Path.Combine(app, "ShopToolsServerless.exe");
            string[] found = null;
            StubProcess.WaitFor(() =>
            {
                // Only the numeric folders of /proc are processes. Each one's cmdline holds that
                // process's arguments, separated by NUL characters.
                foreach (string proc in Directory.GetDirectories("/proc").Where(d => Path.GetFileName(d).All(char.IsDigit)))
                {
                    string[] commandLine;
                    // A process can exit between the listing and the read, and the IOException
                    // then skips it.
                    try { commandLine = File.ReadAllText(Path.Combine(proc, "cmdline")).Split('\0'); }
                    catch (IOException) { continue; }
                    // Under mono the exe path is an argument of the mono process, so the app's
                    // arguments are the ones after it. The empty piece left by the trailing NUL is
                    // dropped.
                    int at = Array.IndexOf(commandLine, exe);
                    if (at < 0) continue;
                    found = commandLine.Skip(at + 1).Where(a => a != "").ToArray();
                    // The started app is killed once it is found, so it does not outlive the test
                    // or hold files that Dispose deletes.
                    Process.GetProcessById(int.Parse(Path.GetFileName(proc))).Kill();
                    return true;
                }
                return false;
            }, 10000);
            return found;
        }

        private string LogText(string folder)
        {
            // Joins every file in the named log folder under app, so an assert finds an entry
            // whichever file it was written to.
            return string.Concat(Directory.GetFiles(Path.Combine(app, folder)).Select(File.ReadAllText));
        }

        [Fact]
        public void FirstRun_DownloadsTheFullZipUnpacksItAndStartsTheAppWithBranchAndUser()
        {
            using (StartServer())
            {
                // Nothing is installed yet, so the updater has to fetch the full zip.
                Assert.Empty(RunUpdater("B001", "someuser"));
            }

            // Full mode, log4net.dll from the build and no incremental.txt show together that the
            // full zip was the one unpacked.
            Assert.Contains("\"UpdateMode\":\"full\"", File.ReadAllText(Path.Combine(app, "updatesettings.json")));
            Assert.True(File.Exists(Path.Combine(app, "log4net.dll")));
            Assert.False(File.Exists(Path.Combine(app, "incremental.txt")));
            Assert.Equal(new[] { "B001", "someuser" }, StartedAppArguments());
            Assert.Contains("\"branch\":\"B001\"", LogText("Update-Event"));
            Assert.Contains("RunApp.AppPath ==> " + Path.Combine(app, "ShopToolsServerless.exe"), LogText("Update-Event"));
        }

        [Fact]
        public void SameVersion_StartsTheAppWithoutADownload()
        {
            // With the install already at the server's version, no zip may be left in app after
            // the run.
            InstallCurrentVersion();
            using (StartServer())
            {
                Assert.Empty(RunUpdater("B001", "someuser"));
            }

            Assert.False(File.Exists(Path.Combine(app, "ShopToolsServerless.zip")));
            Assert.Equal(new[] { "B001", "someuser" }, StartedAppArguments());
        }

        [Fact]
        public void NoArguments_TakesTheBranchFromBranchTxtAndTheFixedUser()
        {
            InstallCurrentVersion();
            // With no arguments, the branch is read from branch.txt with its trailing newline
            // dropped, and the user is the fixed name asserted below.
            File.WriteAllText(Path.Combine(app, "branch.txt"), "B002\n");
            using (StartServer())
            {
                Assert.Empty(RunUpdater());
            }

            Assert.Equal(new[] { "B002", "WinBRIVOBEX" }, StartedAppArguments());
        }

        [Fact]
        public void Errors_ShowTheirMessage()
        {
            using (StartServer())
            {
                // A wrong key in the updater config makes the server answer with an error, which
                // reaches the user as a single message box.
                Configure("BRIVOBEX-KEY", "WRONG-KEY");
                Assert.Equal(new[] { "Internal Server Error." }, RunUpdater("B001", "someuser"));

                Configure("", "");
                InstallCurrentVersion();
                // A current install without its exe cannot be started, which gives a different
                // message.
                File.Delete(Path.Combine(app, "ShopToolsServerless.exe"));
                Assert.Equal(new[] { "Application not found." }, RunUpdater("B001", "someuser"));
            }

            // The server is disposed by now, so nothing listens on the port and the connection
            // message is shown.
            Assert.Equal(new[] { "Cannot connection to server." }, RunUpdater("B001", "someuser"));
        }

        [Fact]
        public void Download_WithNoLengthStartsTheNewAppAndAFailedOneKeepsTheOld()
        {
            string zip = Path.Combine(root, "release.zip");
            ZipFile.CreateFromDirectory(ShopToolsBuild, zip);
            // The build served chunked must still install and start the app.
            Assert.Empty(RunUpdaterWithChunkedServer(File.ReadAllBytes(zip)));
            Assert.Equal(new[] { "B001", "someuser" }, StartedAppArguments());

            // In the second run the GET fails, and the exe installed by the first run stays in
            // place.
            Assert.Equal(new[] { "Download File Failed" }, RunUpdaterWithChunkedServer(null));
            Assert.True(File.Exists(Path.Combine(app, "ShopToolsServerless.exe")));
            Assert.Contains("Download File", LogText("Update-Error"));
        }

        [Fact]
        public void ZipEntryOutsideTheFolder_IsRefused()
        {
            using (StartServer("../app-outside.txt"))
            {
                // The only entry climbs out of app with ../, so extraction fails with two message
                // boxes and no file is written into root.
                Assert.Equal(new[] { "Extract File Failed", "Something went wrong." }, RunUpdater("B001", "someuser"));
            }

            Assert.False(File.Exists(Path.Combine(root, "app-outside.txt")));
            Assert.Contains("Extract File", LogText("Update-Error"));
        }

        [Fact]
        public void JsonVal_WalksKeysAndIndices()
        {
            string json = "{\"status\":{\"code\":\"01\"},\"items\":[{\"name\":\"a\"},{\"name\":\"b\"}]}";
            // Keys and integer indices are applied in order. A missing key, or text that is not
            // JSON, gives the empty string.
            Assert.Equal("01", json.JsonVal("status", "code"));
            Assert.Equal("b", json.JsonVal("items", 1, "name"));
            Assert.Equal("b", ("{\"result\":" + json + "}").JsonVal("result", "items", 1, "name"));
            Assert.Equal("", json.JsonVal("status", "missing"));
            Assert.Equal("", "not json".JsonVal("status"));
        }

        [Fact]
        public void DataTable_TurnsTheArrayUnderAKeyIntoRowsWithTheFirstElementsColumns()
        {
            // Columns come from the first element only, so extra on the second row gets no column.
            // A value that is not an array gives no columns, and a missing key gives no rows.
            DataTable table = "{\"items\":[{\"name\":\"a\",\"qty\":1},{\"name\":\"b\",\"qty\":2,\"extra\":3}]}".DataTable("items");
            Assert.Equal(new[] { "name", "qty" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("b", table.Rows[1]["name"]);
            Assert.Equal("b", "{\"result\":{\"items\":[{\"name\":\"a\"},{\"name\":\"b\"}]}}".DataTable("result", "items").Rows[1]["name"]);
            Assert.Empty("{\"items\":5}".DataTable("items").Columns);
            Assert.Equal(0, "{\"items\":5}".DataTable("missing").Rows.Count);
        }
    }
}
