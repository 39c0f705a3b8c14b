using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices; // DLLImport

namespace ConfigTool
{
    static class Program
    {
        #region ENABLE_APPLICATION_SINGLE_INSTANCE
        // BEGIN CODE TO FORCE SINGLE INSTANCE OF APPLICATION.
        // Create P/Invoke declarations.
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, Int32 nCmdShow);

        private const Int32 SW_SHOWNORMAL = 1;
        #endregion
        [STAThread]
        static void Main(string[] args)
        {
            // A second copy brings the first copy to the front and exits before any Steam or UI
            // setup runs.
            if (!EnsureSingleInstance())
            {
                return;
            }

            LANGUAGE lang = GetValidLanguage(args);
            // NUM_LANGUAGES means no language was obtained. In that case the form is never created
            // and the program exits.
            if (lang == LANGUAGE.NUM_LANGUAGES) return;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1(lang));
        }

        // Determines the interface language from the Steam client, or returns NUM_LANGUAGES if none could be obtained.
        static private LANGUAGE GetValidLanguage(string[] args)
        {
            LANGUAGE lang = LANGUAGE.NUM_LANGUAGES;
            SteamAPIWrapper wrapper = new SteamAPIWrapper();
            // Steam is shut down straight after the language is read. Only the language string is
            // needed from it.
            if (wrapper.Initialise())
            {
                lang = wrapper.GetActiveLanguage();
                wrapper.ShutDown(); 
            }
            else if (args.Length > 0 && args[0] == "-bypass_steam_checks")
            {
                lang = LANGUAGE.LANG_ENGLISH;
            }
            else
            {
                MessageBox.Show("The Steam client is not running.\nPlease run the Steam client and try again.", "Steam Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return lang;
        }

        // This function, as part of EnsureSingleInstance handles forcing focus on an already-running instance of our application.
        static private bool EnsureSingleInstance()
        {
            // Other copies are matched by process name only (under Mono, by the assembly name), so
            // an unrelated program with the same executable name would also count as a running
            // copy. The assembly title read here is not used in the comparison.
            Process currentProcess = Process.GetCurrentProcess();

            Assembly curAssembly = Assembly.GetExecutingAssembly();
            AssemblyTitleAttribute attribute = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(curAssembly, typeof(AssemblyTitleAttribute), false);
            string title = attribute.Title;

            // If another instance of the App is running, activate its main
            // window and stop this one
            Process[] procs = Process.GetProcesses();

            foreach (Process searchProc in procs)
            {
                if (searchProc.Id != currentProcess.Id &&
                    (searchProc.ProcessName.Equals(currentProcess.ProcessName, StringComparison.Ordinal) ||
                     MonoRunsAssembly(searchProc, currentProcess.ProcessName)))
                {
                    // Show window before setting focus.
                    ShowWindow(searchProc.MainWindowHandle, SW_SHOWNORMAL);
                    // Set focus.
                    SetForegroundWindow(searchProc.MainWindowHandle);
                    return false;
                }
            }
            return true;
        }

        // Under Mono every other managed program is named after the runtime ("mono-sgen"), so the
        // assembly it runs, the first argument that is not a runtime option, is compared instead.
        static private bool MonoRunsAssembly(Process proc, string name)
        {
            if (!proc.ProcessName.StartsWith("mono", StringComparison.Ordinal)) return false;
            try
            {
                string assembly = File.ReadAllText("/proc/" + proc.Id + "/cmdline").Split('\0').Skip(1).FirstOrDefault(a => !a.StartsWith("-"));
                return assembly != null && Path.GetFileName(assembly).Equals(name + ".exe", StringComparison.Ordinal);
            }
            catch (Exception)
            {
                return false; // exited meanwhile, or no /proc
            }
        }
    }

    public class SteamAPIWrapper
    {
        [DllImport("SteamWrapper.dll", CharSet = CharSet.Auto)]
        static extern bool SteamInit();

        [DllImport("SteamWrapper.dll", CharSet = CharSet.Ansi)]
        public static extern string SteamGetLanguage();

        [DllImport("SteamWrapper.dll", CharSet = CharSet.Auto)]
        static extern void SteamShutdown();

        public bool Initialise()
        {
            return SteamInit();
        }

        public LANGUAGE GetActiveLanguage()
        {
            // Any language string not listed below, including null, falls back to English.
            LANGUAGE lang = LANGUAGE.LANG_ENGLISH;

            string result = SteamGetLanguage();
            if (result == "french")
            {
                lang = LANGUAGE.LANG_FRENCH;
            }
            else if(result == "german")
            {
                lang = LANGUAGE.LANG_GERMAN;
            }
            else if (result == "italian")
            {
                lang = LANGUAGE.LANG_ITALIAN;
            }
            else if(result == "spanish")
            {
                lang = LANGUAGE.LANG_SPANISH;
            }
            else if (result == "polish")
            {
                lang = LANGUAGE.LANG_POLISH;
            }
            else if(result == "russian")
            {
                lang = LANGUAGE.LANG_RUSSIAN;
            }
            return lang; 
        }

        public bool ShutDown()
        {
            SteamShutdown();
            return true;
        }
    } // class SteamAPIWrapper
}
