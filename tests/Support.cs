using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShopTools.Tests
{
    /// <summary>
    /// A stand-in from stubs/, started for a test and stopped when disposed.
    /// </summary>
    public sealed class StubProcess : IDisposable
    {
        public static readonly string RepoRoot = FindRepoRoot();
        private readonly Process process;

        public StubProcess(string script, string arguments, Func<bool> isReady)
        {
            process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(RepoRoot, "stubs", script) + "\" " + arguments) { UseShellExecute = false });
            Assert.True(WaitFor(isReady, 10000), script + " did not start");
        }

        public StubProcess(string script, string arguments, int port)
            : this(script, arguments + " --port " + port, () => IsListening(port))
        {
        }

        public static bool IsListening(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port)) return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Thread.Sleep(100);
            }
            return true;
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
        }

        private static string FindRepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "ShopTools.sln"))) dir = Path.GetDirectoryName(dir.TrimEnd('/', '\\'));
            return dir;
        }
    }

    /// <summary>
    /// Closes each modal dialog or message box that the code under test opens, and keeps what it said.
    /// </summary>
    public sealed class DialogCloser : IDisposable
    {
        public readonly List<string> Seen = new List<string>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

        public DialogCloser()
        {
            timer.Tick += (sender, e) => CloseDialogs();
            timer.Start();
        }

        public void CloseDialogs()
        {
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                // Mono draws a message box's text itself and keeps it in this field.
                FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Seen.Add(text != null ? (string)text.GetValue(dialog) : dialog.Name + ": " + string.Join(" | ", dialog.Controls.Cast<Control>().Select(c => c.Text)));
                dialog.Close();
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    /// <summary>
    /// Copied beside the updater, with the updater's config as its own, this runs the updater in its
    /// process, so that Application.ExecutablePath names the updater's folder as it does when the
    /// user starts it. It writes each message box the updater shows to UpdaterHost.txt there, and
    /// quits the updater once it has been idle for 3 seconds.
    /// </summary>
    public static class UpdaterHost
    {
        [STAThread]
        public static int Main(string[] args)
        {
            using (DialogCloser closer = new DialogCloser())
            using (System.Windows.Forms.Timer idle = new System.Windows.Forms.Timer { Interval = 3000 })
            {
                int seen = 0;
                idle.Tick += (sender, e) =>
                {
                    if (closer.Seen.Count == seen) Application.Exit();
                    seen = closer.Seen.Count;
                };
                idle.Start();
                int code = AppDomain.CurrentDomain.ExecuteAssembly(args[0], args.Skip(1).ToArray());
                closer.CloseDialogs();
                File.WriteAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdaterHost.txt"), closer.Seen);
                return code;
            }
        }
    }
}
