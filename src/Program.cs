/*
 * Runs a license registration wizard when the first command-line argument is "license", after
 * hooking assembly resolution so the wizard library loads from the executable's own folder.
 * Exceptions from setup or the wizard are shown in a message box, and the exit code stays 0.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ITHit.WebDAV.Server.Wizard5_6_3502_15;

namespace SetITHitWebDAVServerLicense
{
    static class Program
    {

        /// <summary>
        /// Usage: SetITHitWebDAVServerLicense.exe license
        /// </summary>
        /// <param name="args">Command to execute, e.g. "license"</param>
        /// <returns>0 - command handled, 1 - no command given</returns>
        [STAThread]
        static int Main(string[] args)
        {
            // With no arguments the exit code is 1; an unrecognised first argument falls through
            // and also returns 0.
            if (args.Length < 1)
            {
                return 1;
            }

            switch (args[0])
            {
                case "license":
                    try
                    {
                        // Attached before RunRegWizard is first called, so the wizard assembly
                        // that method references is resolved through this handler.
                        AppDomain.CurrentDomain.AssemblyResolve += currentDomain_AssemblyResolve;

                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);

                        RunRegWizard();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }
                    return 0;
            }
            return 0;
        }

        static Assembly currentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Any requested name with this prefix, whatever version it carries, maps to the one
            // DLL beside the executable; other names get null.
            if (args.Name.StartsWith("ITHit.WebDAV.Server.Wizard", StringComparison.InvariantCultureIgnoreCase))
            {
                return Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().EscapedCodeBase).LocalPath), "ITHit.WebDAV.Server.Wizard.dll"));
            }

            return null;
        }

        private static void RunRegWizard()
        {
            WebDavWizard.RegistrationRun();
        }

    }
}
