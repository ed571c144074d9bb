using System;
using System.Diagnostics;
using System.Data.OleDb;
using System.IO;
using System.Reflection;

namespace FactuDesk.Tests
{
    /// <summary>
    /// The sample company as a user has it: laid out by the post-install program (run once per test
    /// run, as a process, the way the README starts it), then copied to a fresh folder per test.
    /// </summary>
    public static class Sample
    {
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        private static string installed;

        /// <summary>
        /// Under Mono, the first web-service proxy made in the test AppDomain puts the web configuration
        /// system in place, which hides the appSettings of FactuDesk.Tests.dll.config: one proxy is made
        /// here, before any test makes one, and the client configuration system is put back.
        /// </summary>
        static Sample()
        {
            new dravodor.edicom.cMain();
            Type cm = Type.GetType("System.Configuration.ConfigurationManager, System.Configuration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
            cm.GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null,
                Activator.CreateInstance(cm.Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true));
        }

        /// <summary>A new empty folder under the system temp folder.</summary>
        public static string TempFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "fdtest-" + Guid.NewGuid().ToString("N").Substring(0, 12));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Runs postInstallFD.exe with %APPDATA% at <paramref name="appData"/>; returns its exit code.</summary>
        public static int RunPostInstall(string appData, params string[] args)
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "postInstallFD.exe") + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                WorkingDirectory = Bin,
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = appData;
            using (Process p = Process.Start(psi))
            {
                if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException("postInstallFD did not finish"); }
                return p.ExitCode;
            }
        }

        /// <summary>A copy of the laid-out EJFACTUDESK01 company folder (database.dge, certificate, templates).</summary>
        public static string NewCompany()
        {
            lock (typeof(Sample))
            {
                if (installed == null)
                {
                    string appData = TempFolder();
                    Directory.CreateDirectory(Path.Combine(appData, "FactuDesk"));
                    RunPostInstall(appData);
                    installed = Path.Combine(appData, "FactuDesk", "EJFACTUDESK01");
                }
            }
            string company = Path.Combine(TempFolder(), "EJFACTUDESK01");
            Copy(installed, company);
            return company;
        }

        /// <summary>An open connection to the database of a company folder, as the main program opens it.</summary>
        public static OleDbConnection Open(string company)
        {
            var cnn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(company, "database.dge"));
            cnn.Open();
            return cnn;
        }

        public static object Scalar(OleDbConnection cnn, string sql)
        {
            using (var cmd = new OleDbCommand(sql, cnn)) return cmd.ExecuteScalar();
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }
    }
}
