/*
 * Startup picks the location and user login from the command line or, when there are no arguments,
 * from the first line of branch.txt beside the executable. It stores them in Global, logs each
 * choice, and then runs the main form.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace WinUpdate_BRIVOBEX
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length != 0)
            {
                Global.BrivobexLocation = args[0];
                Log.Event("Program.Branch.Args[0]", args[0]);

                // With only one argument the user login keeps its empty default.
                if (args.Length > 1)
                {
                    Global.UserLogin = args[1];
                    Log.Event("Program.Branch.Args[1]", args[1]);
                }
            }
            else
            {
                var path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "branch.txt");
                Log.Event("Program.Branch.Path", path);
                if (File.Exists(path))
                {
                    try
                    {
                        // An empty branch.txt makes First throw; that is logged, and the location
                        // is left empty.
                        Global.BrivobexLocation = (File.ReadLines(path).First());
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Program", "Error", ex);
                        Global.BrivobexLocation = "";
                    }
                }

                // With no arguments the login is always this fixed name, whether or not branch.txt
                // was found.
                Global.UserLogin = "WinBRIVOBEX";
            }
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Global is set before the form is created, and this call runs the message loop until
            // the form closes.
            Application.Run(new frmMain());
        }
    }
}
