/*
 * Runs postInstallFD.exe as a separate process through Sample.RunPostInstall, each test with a new
 * app-data folder, and then inspects the folders it lays out and the sample database it upgrades.
 * The first test installs from scratch and then runs again, to show that the second run leaves the
 * templates as they were and still sets the CFDI version field. The second test passes /noupdate
 * and finds the database without the upgrade.
 */
using System;
using System.Data.OleDb;
using System.IO;
using Xunit;

namespace FactuDesk.Tests
{
    public class PostInstallTests
    {
        /// <summary>
        /// Reads a COUNT query as a long whatever numeric type the provider returns.
        /// </summary>
        private static long Count(OleDbConnection cnn, string sql) { return Convert.ToInt64(Sample.Scalar(cnn, sql)); }

        [Fact]
        public void LaysOutTheSampleCompanyAndUpgradesItsDatabaseOnce()
        {
            // A first install: the FactuDesk data folder does not exist yet.
            string appData = Sample.TempFolder();
            // Nothing exists under appData yet, so this run creates the FactuDesk folder,
            // appcfg.sys and the company; exit code 0 is success.
            Assert.Equal(0, Sample.RunPostInstall(appData));

            string root = Path.Combine(appData, "FactuDesk"), company = Path.Combine(root, "EJFACTUDESK01");
            Assert.Contains("EJFACTUDESK01", File.ReadAllText(Path.Combine(root, "appcfg.sys")));
            Assert.Equal(4, Directory.GetFiles(Path.Combine(company, "cer_digital_ejemplo_SAT")).Length);
            Assert.True(File.Exists(Path.Combine(company, "Factura", "factura.loc")));
            Assert.True(File.Exists(Path.Combine(company, "Templates", "Recibo.Notarios.ImpLocales.cfdi.tdf")));
            using (OleDbConnection cnn = Sample.Open(company))
            {
                Assert.Equal(0L, Count(cnn, "SELECT COUNT(*) FROM DatosOperacion"));
                // The numbers are what the upgrade leaves in the sample database: 32 states with a
                // SAT code, 17 templates with 107 lines, 12 of those lines belonging to ImpLocales
                // templates, and no DatosOperacion rows.
                Assert.Equal(32L, Count(cnn, "SELECT COUNT(*) FROM EdoProv WHERE CodigoSAT IS NOT NULL"));
                Assert.Equal("MEX", Sample.Scalar(cnn, "SELECT Abreviacion FROM Pais WHERE Codigo='001'"));
                Assert.Equal("1.0", Sample.Scalar(cnn, "SELECT VersionCFDIN FROM Emisor WHERE Sys_PK=1"));
                Assert.Equal(17L, Count(cnn, "SELECT COUNT(*) FROM Plantilla"));
                Assert.Equal(107L, Count(cnn, "SELECT COUNT(*) FROM DPlantilla"));
                Assert.Equal(12L, Count(cnn, "SELECT COUNT(*) FROM DPlantilla INNER JOIN Plantilla ON DPlantilla.IPlantilla = Plantilla.Sys_PK WHERE Plantilla.Archivo LIKE '%ImpLocales%'"));
            }

            // On the second run every CREATE and ALTER fails; execute logs each and goes on.
            using (OleDbConnection cnn = Sample.Open(company))
                new OleDbCommand("UPDATE Emisor SET VersionCFDIN = NULL", cnn).ExecuteNonQuery();
            // VersionCFDIN was cleared just before this run, so finding "1.0" again shows the
            // second run still fills it. Unchanged template counts show that nothing was inserted
            // twice.
            Assert.Equal(0, Sample.RunPostInstall(appData));
            using (OleDbConnection cnn = Sample.Open(company))
            {
                Assert.Equal("1.0", Sample.Scalar(cnn, "SELECT VersionCFDIN FROM Emisor WHERE Sys_PK=1"));
                Assert.Equal(17L, Count(cnn, "SELECT COUNT(*) FROM Plantilla"));
                Assert.Equal(107L, Count(cnn, "SELECT COUNT(*) FROM DPlantilla"));
            }
        }

        [Fact]
        public void NoUpdateLeavesTheDatabaseAsItWas()
        {
            string appData = Sample.TempFolder();
            Directory.CreateDirectory(Path.Combine(appData, "FactuDesk"));
            // Here the FactuDesk folder exists before the run, and /noupdate is passed. The
            // company is laid out, but Plantilla stays empty, and the DatosOperacion table is
            // missing, so querying it throws.
            Assert.Equal(0, Sample.RunPostInstall(appData, "/noupdate"));
            using (OleDbConnection cnn = Sample.Open(Path.Combine(appData, "FactuDesk", "EJFACTUDESK01")))
            {
                Assert.Equal(0L, Count(cnn, "SELECT COUNT(*) FROM Plantilla"));
                Assert.Throws<OleDbException>(() => Sample.Scalar(cnn, "SELECT COUNT(*) FROM DatosOperacion"));
            }
        }
    }
}
