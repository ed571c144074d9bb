using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using EDAS;
using EDAS.eMSAccess;
using EDOInvoice;

namespace postInstallFD
{
    public class frmMain : Form
    {
        private Label label1;
        private ProgressBar pb;
        private bool errors = false;
        private String rootResourcePath = "";  // path de la app
        private String applicationFolderName = "FactuDesk";  // nombre de la carpeta
        private String oledbDefaultDriver = "Microsoft.Jet.OLEDB.4.0";
        private String slog = "";  // log de avance
        private String copyFolder = "FactuDesk";
        private String sufijoRespaldo = "_" + DateTime.Now.ToString("ddMMyyyy");
        private String numRespaldo = "6";
        public bool arg_update = true;
        private System.ComponentModel.IContainer components = null;

        public frmMain()
        {
            InitializeComponent();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Every bundled source file is read relative to this folder beside the executable. It
            // must be resolved before any copyFile call below, because they all build their source
            // paths from copyFolder.
            copyFolder = join(Application.StartupPath, copyFolder);
            // obtener la ruta de los recursos de la app
            rootResourcePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            //ment: los resources de la app están en la carpeta "FactuDesk" que se encuentra en Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
            rootResourcePath = Path.Combine(rootResourcePath, applicationFolderName);

            // All work runs on the UI thread inside Load. Each Application.DoEvents after a
            // progress step lets the bar repaint before the next block of blocking file or
            // database work.
            pb.Value = 10;
            Application.DoEvents();
            String pathBD, sPathSrc, sPathTempGbl, sPathTemp, sPathTempD;
            // ment: checar si el archivo appcfg existe
            Boolean existeAppCfg = File.Exists(Path.Combine(rootResourcePath, "appcfg.sys"));
            // The bundled appcfg.sys is copied only when none exists, so companies already
            // registered on this machine are kept. The data folder is created first, since on a
            // first install it does not exist yet. If this copy fails, the ReadAllText in
            // fillAppCfg throws; that exception is caught and logged there, and the run continues.
            if (!existeAppCfg)
            {  // existe?
                makeFolder(rootResourcePath);
                copyFile(Path.Combine(copyFolder, "appcfg.sys"), Path.Combine(rootResourcePath, "appcfg.sys"));
            }
            // Registration scans only the folders that exist at this moment. The sample company
            // folder created just below is picked up here only if it already existed or appcfg.sys
            // already names it; otherwise it is picked up on a later run.
            fillAppCfg(Path.Combine(rootResourcePath, "appcfg.sys"));
            // ment:  en este punto el archivo de configuración de la app tiene que existir
            pathBD = Path.Combine(rootResourcePath, "EJFACTUDESK01");
            // This is the shared Templates folder under the data root, not the per-company one.
            // updateSystem later reads its short-named files (r.*, n.*, f.*) and copies them into
            // every company.
            sPathTempGbl = Path.Combine(rootResourcePath, "Templates");
            sPathSrc = Path.Combine(copyFolder, "EJFACTUDESK01");
            // The folders are created before any file copy because File.Copy does not create
            // missing directories. A failure is logged and flagged, and the copies into that
            // folder then fail and are logged one by one.
            makeFolder(pathBD);
            makeFolder(Path.Combine(pathBD, "Templates"));
            makeFolder(Path.Combine(pathBD, "Recibo"));
            makeFolder(Path.Combine(pathBD, "NCredito"));
            makeFolder(Path.Combine(pathBD, "Factura"));
            makeFolder(Path.Combine(pathBD, "cer_digital_ejemplo_SAT"));

            // This uses the two-argument overload, so an existing database.dge is never
            // overwritten. A reinstall therefore keeps the user's data, and the schema is brought
            // up to date later by updateDataBase instead.
            copyFile(Path.Combine(sPathSrc, "database.dge"), Path.Combine(pathBD, "database.dge"));
            pb.Value = 30;
            Application.DoEvents();
            // ment: copiar templates que por defecto podrían crearse con el sistema
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Recibo.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Recibo.tdf"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Recibo.e.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Recibo.e.tdf"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Recibo.cfdi.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Recibo.cfdi.tdf"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Recibo.cbb.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Recibo.cbb.tdf"));

            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Nota de credito.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Nota de credito.tdf"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Nota de credito.e.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Nota de credito.e.tdf"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Nota de credito.cfdi.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Nota de credito.cfdi.tdf"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Nota de credito.cbb.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Nota de credito.cbb.tdf"));

            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Factura.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Factura.tdf"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Factura.e.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Factura.e.tdf"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Factura.e2.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Factura.e2.tdf"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Factura.cfdi.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Factura.cfdi.tdf"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Factura.cbb.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Factura.cbb.tdf"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Factura Constructoras.cbb.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Factura Constructoras.cbb.tdf"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Factura Constructoras.cfd.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Factura Constructoras.cfd.tdf"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Factura Constructoras.cfdi.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Factura Constructoras.cfdi.tdf"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Factura Conceptos.cfdi.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Factura Conceptos.cfdi.tdf"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Templates"), "Recibo Otros Impuestos.cfdi.tdf"), Path.Combine(Path.Combine(pathBD, "Templates"), "Recibo Otros Impuestos.cfdi.tdf"));
            // notarios
            sPathTemp = Path.Combine(Path.Combine(sPathSrc, "Templates"), "Recibo.Notarios.cfdi.tdf");
            sPathTempD = Path.Combine(Path.Combine(pathBD, "Templates"), "Recibo.Notarios.cfdi.tdf");
            copyFile(sPathTemp, sPathTempD);
            // This short name must stay equal to the source name used for Recibo.Notarios.cfdi.tdf
            // in updateSystem. If they drift apart, that update copy finds no source, logs an
            // error and leaves the company file unchanged.
            sPathTempD = Path.Combine(sPathTempGbl, "r.Notarios.cfdi.tdf");
            copyFile(sPathTemp, sPathTempD);
            // notarios con imp locales
            sPathTemp = Path.Combine(Path.Combine(sPathSrc, "Templates"), "Recibo.Notarios.ImpLocales.cfdi.tdf");
            sPathTempD = Path.Combine(Path.Combine(pathBD, "Templates"), "Recibo.Notarios.ImpLocales.cfdi.tdf");
            copyFile(sPathTemp, sPathTempD);
            // The shared copy of the notary template with local taxes is named
            // r.Notarios.OImpuestos.cfdi.tdf. updateSystem reads exactly this name to refresh
            // Recibo.Notarios.ImpLocales.cfdi.tdf in every company.
            sPathTempD = Path.Combine(sPathTempGbl, "r.Notarios.OImpuestos.cfdi.tdf");
            copyFile(sPathTemp, sPathTempD);

            pb.Value = 50;
            Application.DoEvents();
            // Each document folder receives its .loc file only if missing, the same no-overwrite
            // rule as the templates.
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Recibo"), "recibo.loc"), Path.Combine(Path.Combine(pathBD, "Recibo"), "recibo.loc"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "NCredito"), "ncredito.loc"), Path.Combine(Path.Combine(pathBD, "NCredito"), "ncredito.loc"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "Factura"), "factura.loc"), Path.Combine(Path.Combine(pathBD, "Factura"), "factura.loc"));

            // The sample certificate files are copied only when absent, so files a user has placed
            // in this folder with the same names are left alone.
            copyFile(Path.Combine(Path.Combine(sPathSrc, "cer_digital_ejemplo_SAT"), "LEAME.txt"), Path.Combine(Path.Combine(pathBD, "cer_digital_ejemplo_SAT"), "LEAME.txt"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "cer_digital_ejemplo_SAT"), "Contraseña de Clave Privada.txt"), Path.Combine(Path.Combine(pathBD, "cer_digital_ejemplo_SAT"), "Contraseña de Clave Privada.txt"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "cer_digital_ejemplo_SAT"), "aaa010101aaa_CSD_01.key"), Path.Combine(Path.Combine(pathBD, "cer_digital_ejemplo_SAT"), "aaa010101aaa_CSD_01.key"));
            copyFile(Path.Combine(Path.Combine(sPathSrc, "cer_digital_ejemplo_SAT"), "aaa010101aaa_CSD_01.cer"), Path.Combine(Path.Combine(pathBD, "cer_digital_ejemplo_SAT"), "aaa010101aaa_CSD_01.cer"));
            pb.Value = 70;
            Application.DoEvents();
            // update?
            if (arg_update)
            {
                // The return value is not checked. Failures inside are logged to slog, and
                // progress still reaches 100.
                updateSystem();
            }

            pb.Value = 100;
            Application.DoEvents();
            // The log of the run is kept beside appcfg.sys when anything was logged.
            if (slog != "")
                File.WriteAllText(Path.Combine(rootResourcePath, "postInstallFD.log"), slog);
            // Closing the form raises FormClosed, which calls Application.Exit, so the program
            // ends as soon as the work is done.
            this.Close();
        }

        /// <summary>
        /// Registers in appcfg.sys every company folder under the data root that is not already
        /// listed there. The file is a sequence of lines of the form "\r\nNAME|". Names are
        /// upper-cased both when compared and when written.
        /// </summary>
        private void fillAppCfg(String spath)
        {
            try
            {
                String scontent = File.ReadAllText(spath);
                // ment: la app lee la carpetas registradas en el archivo appcfg. Se  revisa que cada
                //          carpeta en donde están instalados los PSC esten en el appcfg
                String[] sfolders = Directory.GetDirectories(rootResourcePath);
                String sFtmp = "";
                Boolean exito = false;
                foreach (String s in sfolders)
                {
                    sFtmp = Path.GetFileName(s);
                    // The shared folders cfd, templates and cfdi sit beside the companies, so they
                    // are excluded by a case-insensitive name test. Any other subfolder is treated
                    // as a company.
                    if (sFtmp.ToLower() != "cfd" && sFtmp.ToLower() != "templates" && sFtmp.ToLower() != "cfdi")
                    {  // ment: es este folder un psc?
                        // The check is a case-insensitive match of a whole entry "NAME|" at the
                        // start of a line, so a folder named "EJ" is not taken for "EJFACTUDESK01|".
                        if (!("\n" + scontent.ToUpper()).Contains("\n" + sFtmp.ToUpper() + "|"))
                        {
                            // The entry is appended with a leading CRLF and a trailing '|'.
                            // updateSystem relies on this shape, splitting on '\r', dropping '\n'
                            // and taking the text before the first '|'. For example,
                            // "\r\nEJFACTUDESK01|" yields "EJFACTUDESK01".
                            scontent += "\r\n" + sFtmp.ToUpper() + "|";
                            exito = true;
                        }
                    }
                }
                // The file is rewritten only when at least one folder was added, so an unchanged
                // file keeps its timestamp. Any I/O error is logged and the method returns without
                // rethrowing.
                if (exito)
                {  // ment: si hubo cambios, grabar el archivo
                    File.WriteAllText(spath, scontent);
                }
            }
            catch (Exception ex)
            {
                msg(ex.Message);
            }
        }

        /// <summary>
        /// For every company listed in appcfg.sys, this refreshes the template files from the
        /// shared Templates folder, upgrades the database schema and rewrites the template rows.
        /// Returns false only if an exception escapes the loop; errors inside the helpers are
        /// logged and do not stop the loop.
        /// </summary>
        private Boolean updateSystem()
        {
            try
            {
                String sAppCfg = File.ReadAllText(Path.Combine(rootResourcePath, "appcfg.sys"));
                // This splits on '\r' only, so every part after the first still starts with '\n'.
                // The loop's Replace strips it. Blank lines and the text before the first entry become empty
                // names.
                String[] ssFDs = sAppCfg.Split('\r');
                String sSPath, sSPathDBD, sSPathTempGbl, sSPathTemp;
                OleDbConnection cnn = null;
                Boolean fActualizarTemplates = false;

                // fActualizarTemplates is set to true before the loop and never changed, so the template-file
                // block and addTemplates always run for every company that has a database.
                fActualizarTemplates = true;
                foreach (String s in ssFDs)
                {  // ment: obtener los  FD instalados en la PC
                    // An empty entry makes Path.Combine return the data root itself. It is then
                    // skipped unless a database.dge lies directly in that root. Only the text
                    // before the first '|' is used as the folder name; anything after it is
                    // ignored.
                    sSPath = Path.Combine(rootResourcePath, s.Replace("\n", "").Split('|')[0]);
                    sSPathDBD = sSPath + "\\database.dge";
                    sSPathTempGbl = Path.Combine(rootResourcePath, "Templates");
                    sSPathTemp = Path.Combine(sSPath, "Templates");
                    // A company is processed only when its folder holds database.dge. Listed
                    // folders that were deleted, or that never held a database, are skipped
                    // silently.
                    if (File.Exists(sSPathDBD))
                    {   // existe la carpeta del FD
                        // ment: actualizar template
                        if (fActualizarTemplates)
                        {
                            // These calls use replaceAndBK = true. Each existing company template
                            // is first backed up with a date suffix and then overwritten from the
                            // shared copy. A missing shared source raises an exception in
                            // File.Copy, which is logged; the backup has already been written by
                            // then.
                            copyFile(Path.Combine(sSPathTempGbl, "r.tdf"), Path.Combine(sSPathTemp, "Recibo.tdf"), true);
                            copyFile(Path.Combine(sSPathTempGbl, "r.e.tdf"), Path.Combine(sSPathTemp, "Recibo.e.tdf"), true);
                            copyFile(Path.Combine(sSPathTempGbl, "r.cfdi.tdf"), Path.Combine(sSPathTemp, "Recibo.cfdi.tdf"), true);
                            copyFile(Path.Combine(sSPathTempGbl, "r.cbb.tdf"), Path.Combine(sSPathTemp, "Recibo.cbb.tdf"), true);

                            copyFile(Path.Combine(sSPathTempGbl, "n.tdf"), Path.Combine(sSPathTemp, "Nota de credito.tdf"), true);
                            copyFile(Path.Combine(sSPathTempGbl, "n.e.tdf"), Path.Combine(sSPathTemp, "Nota de credito.e.tdf"), true);
                            copyFile(Path.Combine(sSPathTempGbl, "n.cfdi.tdf"), Path.Combine(sSPathTemp, "Nota de credito.cfdi.tdf"), true);
                            copyFile(Path.Combine(sSPathTempGbl, "n.cbb.tdf"), Path.Combine(sSPathTemp, "Nota de credito.cbb.tdf"), true);

                            copyFile(Path.Combine(sSPathTempGbl, "f.tdf"), Path.Combine(sSPathTemp, "Factura.tdf"), true);
                            copyFile(Path.Combine(sSPathTempGbl, "f.e.tdf"), Path.Combine(sSPathTemp, "Factura.e.tdf"), true);
                            copyFile(Path.Combine(sSPathTempGbl, "f.e2.tdf"), Path.Combine(sSPathTemp, "Factura.e2.tdf"), true);
                            copyFile(Path.Combine(sSPathTempGbl, "f.cfdi.tdf"), Path.Combine(sSPathTemp, "Factura.cfdi.tdf"), true);
                            copyFile(Path.Combine(sSPathTempGbl, "f.cbb.tdf"), Path.Combine(sSPathTemp, "Factura.cbb.tdf"), true);
                            copyFile(Path.Combine(sSPathTempGbl, "f.constructoras.cfd.tdf"), Path.Combine(sSPathTemp, "Factura Constructoras.cfd.tdf"), true);
                            copyFile(Path.Combine(sSPathTempGbl, "f.constructoras.cfdi.tdf"), Path.Combine(sSPathTemp, "Factura Constructoras.cfdi.tdf"), true);
                            copyFile(Path.Combine(sSPathTempGbl, "f.constructoras.cbb.tdf"), Path.Combine(sSPathTemp, "Factura Constructoras.cbb.tdf"), true);
                            copyFile(Path.Combine(sSPathTempGbl, "f.Conceptos.cfdi.tdf"), Path.Combine(sSPathTemp, "Factura Conceptos.cfdi.tdf"), true);

                            copyFile(Path.Combine(sSPathTempGbl, "r.Otros.Impuestos.cfdi.tdf"), Path.Combine(sSPathTemp, "Recibo Otros Impuestos.cfdi.tdf"), true);

                            // The shared sources for the two notary templates are the files
                            // frmMain_Load placed in the shared Templates folder (sPathTempD).
                            copyFile(Path.Combine(sSPathTempGbl, "r.Notarios.cfdi.tdf"), Path.Combine(sSPathTemp, "Recibo.Notarios.cfdi.tdf"), true);
                            copyFile(Path.Combine(sSPathTempGbl, "r.Notarios.OImpuestos.cfdi.tdf"), Path.Combine(sSPathTemp, "Recibo.Notarios.ImpLocales.cfdi.tdf"), true);
                        }

                        // A null connection means the Jet provider could not open this database.
                        // The error is already logged, and both the schema and template updates
                        // are skipped for this company only.
                        cnn = getConnection(sSPathDBD);
                        if (cnn != null)
                        {  // ment: el motor para abrir la BD del FD funciona
                            // The schema must be upgraded before addTemplates. Several stored
                            // queries read columns and tables added there, such as
                            // Comprobante.FK_Operacion, DatosOperacion and Emisor.NumeroNotaria.
                            updateDataBase(cnn);
                            if (fActualizarTemplates)
                            {
                                addTemplates(cnn);
                            }
                            // Both helpers catch their own exceptions, so control always returns
                            // here and the connection is closed before the next company opens its
                            // own.
                            cnn.Close();
                            cnn = null;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                msg(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Adds the ut_TipoComprobante column to COMPROBANTE. A failure, such as the column already
        /// existing, is logged by execute and still returns true.
        /// </summary>
        private Boolean updateDataBase2014(OleDbConnection cnn)
        {
            try
            {
                OleDbCommand ocmd = cnn.CreateCommand();
                ocmd.CommandType = CommandType.Text;
                ocmd.CommandText = "ALTER TABLE COMPROBANTE ADD COLUMN ut_TipoComprobante INT;";
                execute(ocmd);
                return true;
            }
            catch (Exception ex)
            {
                msg(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Brings one company database to the current schema. Every statement goes through execute,
        /// which logs failures and never throws. On a database that is already upgraded, each
        /// CREATE TABLE or ADD COLUMN fails on its own and the later statements still run, so
        /// running this method again is tolerated statement by statement.
        /// </summary>
        private Boolean updateDataBase(OleDbConnection cnn)
        {
            try
            {
                OleDbCommand ocmd = cnn.CreateCommand();
                ocmd.CommandType = CommandType.Text;
                // The notary tables are created empty and not linked by constraints.
                // OperacionAdquirientes and OperacionEnajenante join DatosOperacion to buyers and
                // sellers only through plain INTEGER columns that the notary report queries use.
                ocmd.CommandText = "CREATE TABLE  DatosAdquiriente(Sys_PK  AUTOINCREMENT PRIMARY KEY, Nombre TEXT(200), ApellidoPaterno TEXT(200), ApellidoMaterno TEXT(200),  RFC TEXT(100), CURP TEXT(100), Porcentaje DECIMAL(18,6), sys_GUID TEXT(200));";
                execute(ocmd);
                ocmd.CommandText = "CREATE TABLE  DatosEnajenante(Sys_PK  AUTOINCREMENT PRIMARY KEY, Nombre TEXT(200), ApellidoPaterno TEXT(200), ApellidoMaterno TEXT(200),  RFC TEXT(100), CURP TEXT(100), Porcentaje DECIMAL(18,6), sys_GUID TEXT(200));";
                execute(ocmd);
                ocmd.CommandText = "CREATE TABLE  DatosOperacion(Sys_PK  AUTOINCREMENT PRIMARY KEY, NumeroInstrumentoNotarial INTEGER, FechaInstNotarial DATETIME, MontoOperacion DECIMAL(16,6),  Subtotal DECIMAL, IVA DECIMAL, sys_GUID TEXT(200));";
                execute(ocmd);
                ocmd.CommandText = "CREATE TABLE  OperacionAdquirientes(Sys_PK  AUTOINCREMENT PRIMARY KEY, FK_Operacion INTEGER, FK_Adquiriente INTEGER);";
                execute(ocmd);
                ocmd.CommandText = "CREATE TABLE  OperacionEnajenante(Sys_PK  AUTOINCREMENT PRIMARY KEY, FK_Operacion INTEGER, FK_Enajenante INTEGER);";
                execute(ocmd);
                ocmd.CommandText = "CREATE TABLE  DOperacion(Sys_PK  AUTOINCREMENT PRIMARY KEY, TipoInmueble TEXT(10), Calle TEXT(100), NoExterior TEXT(10), NoInterior TEXT(10), Colonia TEXT(100), Localidad TEXT(100), Referencia TEXT(100), Municipio TEXT(100), Estado INTEGER, Pais INTEGER, CodigoPostal TEXT(100), Sys_GUID TEXT(200),FK_Operacion INTEGER);";
                execute(ocmd);
                // CodigoSAT must be added before the UPDATEs further down. If this ALTER fails
                // because the column is missing for another reason, every one of those UPDATEs
                // fails and is logged as well.
                ocmd.CommandText = "ALTER TABLE EdoProv ADD CodigoSAT TEXT(100);";
                execute(ocmd);
                ocmd.CommandText = "ALTER TABLE Emisor ADD Adscripcion TEXT(200);";
                execute(ocmd);
                ocmd.CommandText = "ALTER TABLE Emisor ADD NumeroNotaria INTEGER;";
                execute(ocmd);
                ocmd.CommandText = "ALTER TABLE Emisor ADD EntidadFederativa TEXT(200);";
                execute(ocmd);
                // Comprobante.FK_Operacion links a document to a DatosOperacion row. The notary
                // queries in addTemplates join on it, and a NULL there simply yields no buyer,
                // seller or property rows.
                ocmd.CommandText = "ALTER TABLE Comprobante ADD FK_Operacion INTEGER;";
                execute(ocmd);
                // Abreviacion is added here and filled by the UPDATE on Pais two statements later.
                // The order of the two statements matters.
                ocmd.CommandText = "ALTER TABLE Pais ADD Abreviacion TEXT(100);";
                execute(ocmd);
                ocmd.CommandText = "ALTER TABLE Domicilio ADD Localidad TEXT(255);";
                execute(ocmd);
                // Only the Pais row whose Codigo is '001' receives an abbreviation. Countries with
                // other codes keep Abreviacion NULL.
                ocmd.CommandText = "UPDATE Pais SET Abreviacion='MEX' WHERE Codigo='001'";
                execute(ocmd);
                // code entidad
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '01' WHERE Codigo = 'MXAgs';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '02' WHERE Codigo = 'MXB.C';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '03' WHERE Codigo = 'MXB.C.S';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '04' WHERE Codigo = 'MXCamp';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '05' WHERE Codigo = 'MXCoah';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '08' WHERE Codigo = 'MXChih';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '06' WHERE Codigo = 'MXCol';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '07' WHERE Codigo = 'MXChis';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '09' WHERE Codigo = 'MXD.F';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '10' WHERE Codigo = 'MXDgo';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '12' WHERE Codigo = 'MXGro';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '11' WHERE Codigo = 'MXGto';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '13' WHERE Codigo = 'MXHgo';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '14' WHERE Codigo = 'MXJal';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '15' WHERE Codigo = 'MXMéx';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '16' WHERE Codigo = 'MXMich';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '17' WHERE Codigo = 'MXMor';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '19' WHERE Codigo = 'MXN.L';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '18' WHERE Codigo = 'MXNay';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '20' WHERE Codigo = 'MXOax';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '21' WHERE Codigo = 'MXPue';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '22' WHERE Codigo = 'MXQro';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '23' WHERE Codigo = 'MXQ.Ro';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '24' WHERE Codigo = 'MXS.L.P';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '25' WHERE Codigo = 'MXSin';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '26' WHERE Codigo = 'MXSon';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '27' WHERE Codigo = 'MXTab';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '28' WHERE Codigo = 'MXTamps';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '29' WHERE Codigo = 'MXTlax';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '30' WHERE Codigo = 'MXVer';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '31' WHERE Codigo = 'MXYuc';";
                execute(ocmd);
                ocmd.CommandText = "UPDATE EdoProv SET CodigoSAT = '32' WHERE Codigo = 'MXZac';";
                execute(ocmd);
                // ~code entidad
                // config
                ocmd.CommandText = "INSERT INTO Configuracion(Sys_TimeStamp, Sys_GUID, Sys_DTCreated, Nombre, Valor) VALUES(NOW(), 'FE475A9AE66B486C9D498FCE1E613706', NOW(), \"1\", \"1\")";
                execute(ocmd);
                ocmd.CommandText = "INSERT INTO Configuracion(Sys_TimeStamp, Sys_GUID, Sys_DTCreated, Nombre, Valor) VALUES(NOW(), '6E93AAF87E7B44B798E0E88B96E44150', NOW(), \"2\", \"2\")";
                execute(ocmd);
                ocmd.CommandText = "INSERT INTO Configuracion(Sys_TimeStamp, Sys_GUID, Sys_DTCreated, Nombre, Valor) VALUES(NOW(), '945F04A2271B4E49B911247595203C99', NOW(), \"3\", \"3\")";
                execute(ocmd);

                // VersionCFDIN is added as text; the statement after it assigns the value '1.0'.
                ocmd.CommandText = "ALTER TABLE Emisor ADD VersionCFDIN TEXT(255);";
                execute(ocmd);

                ocmd.CommandText = "UPDATE Emisor SET VersionCFDIN = '1.0';";
                execute(ocmd);
                return true;
            }
            catch (Exception ex)
            {
                msg(ex.Message);
                return false;
            }           
        }

        /// <summary>
        /// Creates or refreshes each print template (a Plantilla row) and its named data queries
        /// (DPlantilla rows) in one company database. Every block follows the same steps: look the
        /// template up by Nombre, start a new row if it is not found, set the file and name, save,
        /// and only then write the child queries under the saved sys_PK. This way a rerun updates
        /// the existing rows instead of duplicating them.
        /// </summary>
        private Boolean addTemplates(OleDbConnection cnn)
        {
            bool exito;
            Plantilla p;
            try
            {
                p = new Plantilla();
                p.connection = cnn;
                // addNew is called before every load so each lookup starts from a fresh record
                // state rather than from the previous template's values.
                p.addNew();
                // ment: actualizar el template Factura.cfdi
                exito = p.load("Nombre='Factura.cfdi'");
                if (!exito)
                    p.addNew();
                // The file path is stored under the $TemplatePath$ token instead of an absolute
                // folder, so the row does not point at one particular company directory.
                p.Archivo = "$TemplatePath$\\Factura.cfdi.tdf";
                p.Nombre = "Factura.cfdi";
                exito = p.update();
                // Child queries are written only if the template row was saved. Otherwise p.sys_PK
                // would not identify a stored row and the children would be orphaned.
                if (exito)
                {
                    // "Totales" is the amount after withholdings and local taxes. For example,
                    // Subtotal 1000, Descuentos 100, Impuesto1 144, RetencionISR 10, RetencionIVA
                    // 96, local withholdings 5 and local transfers 20 give 900 + 144 − 10 − 96 − 5
                    // + 20 = 953. The IIF(isnull()) wrappers turn the missing sums from the LEFT
                    // JOIN into 0, so a document with no local taxes still gets a total instead of
                    // NULL.
                    addDTemplate(p.connection, p.sys_PK, "Cliente", "SELECT Pais.Nombre AS Pais,Comprobante.RetencionISR,Comprobante.RetencionIVA, (Comprobante.Subtotal- Comprobante.Descuentos+Comprobante.Impuesto1-Comprobante.RetencionISR-Comprobante.RetencionIVA- iif(isnull(qrysumotrosimpuestoslocales.ImpLocalRetenciones),0,qrysumotrosimpuestoslocales.ImpLocalRetenciones) +iif(isnull(qrysumotrosimpuestoslocales.ImpLocalTraslados),0,qrysumotrosimpuestoslocales.ImpLocalTraslados)) AS Totales,(Comprobante.Subtotal-Comprobante.Descuentos) AS SubTotal2,Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago as metodoPago, iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'', Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago, (BlockDocumentos.Serie &  Format(Comprobante.Folio,\"#000000\")) as Folio, Comprobante.Subtotal, Comprobante.Descuentos, (Comprobante.Impuesto1+Comprobante.Impuesto2) AS Impuesto, ((Comprobante.Subtotal - Comprobante.Descuentos)+(Comprobante.Impuesto1+Comprobante.Impuesto2)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.CPostal, Ciudad.Nombre, EdoProv.Nombre,Comprobante.FechaHora,ut_CFD.uf_FolioSAT AS FolioSAT, ut_CFD.uf_NoCertificadoSAT AS CertificadoSAT, ut_CFD.uf_FechaHoraCerSAT AS FechaHoraCerSAT, ut_CFD.uf_SelloDigitalSAT AS SelloDigitalSAT, ut_CFD.uf_CadenaOriginalSAT AS CadenaOriginalSAT, ut_CFD.uf_CBB AS ImgCBB, ut_CFD.uf_SelloDigital AS SelloDigital, ut_CFDinfo.uf_noCertificado AS CertificadoEmisor, Comprobante.Notas, iif(Comprobante.Status=99,'****Factura Cancelada****','') as Status FROM ((EdoProv inner JOIN (Ciudad inner JOIN (Domicilio inner JOIN (Cliente inner JOIN ((Comprobante Inner JOIN (blockdocumentos inner JOIN ut_CFDinfo ON blockdocumentos.uf_CFDI_info=ut_CFDinfo.Sys_PK) ON Comprobante.block=blockdocumentos.Sys_PK) Left JOIN ut_CFD ON Comprobante.Sys_PK=ut_CFD.uf_IVenta) ON Cliente.Sys_PK = Comprobante.Cliente) ON Domicilio.Sys_PK = Cliente.Domicilio1) ON Ciudad.Sys_PK = Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) Inner Join Pais ON EdoProv.IPais=Pais.Sys_PK ) Left Join qrysumotrosimpuestoslocales ON Comprobante.sys_PK=qrysumotrosimpuestoslocales.FK_Comprobante WHERE Comprobante.Documento=1 AND Comprobante.Sys_PK = @pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=1 AND Comprobante.Sys_PK=@pPrimaryKey ORDER BY Producto.Descripcion");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    // The expedition address comes from the Emisor row with sys_PK 1. When
                    // DFiscalComoDExpedicion is true the fiscal address is used, otherwise
                    // DomicilioExpedicion. If that Emisor row is missing, the subquery yields no
                    // value and the query returns no rows.
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                }
                // ment: insertar template
                p.addNew();
                exito = p.load("Nombre='Factura Constructoras.cfdi'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Factura Constructoras.cfdi.tdf";
                p.Nombre = "Factura Constructoras.cfdi";
                exito = p.update();
                if (exito)
                {
                    // Unlike Factura.cfdi, this query INNER JOINs ut_CFD and also requires
                    // uf_Tipo=3. A document without a matching ut_CFD row of that type returns no
                    // Cliente row at all, whereas the LEFT JOIN versions still print it with blank
                    // stamp fields.
                    addDTemplate(p.connection, p.sys_PK, "Cliente", "SELECT Comprobante.RetencionISR,Comprobante.RetencionIVA, (Comprobante.Subtotal- Comprobante.Descuentos+Comprobante.Impuesto1-Comprobante.RetencionISR-Comprobante.RetencionIVA-iif(isnull(qrysumotrosimpuestoslocales.ImpLocalRetenciones),0,qrysumotrosimpuestoslocales.ImpLocalRetenciones)+iif(isnull(qrysumotrosimpuestoslocales.ImpLocalTraslados),0,qrysumotrosimpuestoslocales.ImpLocalTraslados)) AS Totales,(Comprobante.Subtotal-Comprobante.Descuentos) AS SubTotal2,Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago as metodoPago, iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago, (BlockDocumentos.Serie &  Format(Comprobante.Folio,\"#000000\")) as Folio, Comprobante.Subtotal, Comprobante.Descuentos, (Comprobante.Impuesto1+Comprobante.Impuesto2) AS Impuesto, ((Comprobante.Subtotal - Comprobante.Descuentos)+(Comprobante.Impuesto1+Comprobante.Impuesto2)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.CPostal, Ciudad.Nombre, EdoProv.Nombre,Comprobante.FechaHora,ut_CFD.uf_FolioSAT AS FolioSAT, ut_CFD.uf_NoCertificadoSAT AS CertificadoSAT, ut_CFD.uf_FechaHoraCerSAT AS FechaHoraCerSAT, ut_CFD.uf_SelloDigitalSAT AS SelloDigitalSAT, ut_CFD.uf_CadenaOriginalSAT AS CadenaOriginalSAT, ut_CFD.uf_CBB AS ImgCBB, ut_CFD.uf_SelloDigital AS SelloDigital, ut_CFDinfo.uf_noCertificado AS CertificadoEmisor, Comprobante.Notas, iif(Comprobante.Status=99,'****Factura Cancelada****','') as Status FROM (EdoProv INNER JOIN (Ciudad INNER JOIN (Domicilio INNER JOIN (Cliente INNER JOIN ((Comprobante INNER JOIN (blockdocumentos INNER JOIN ut_CFDinfo ON blockdocumentos.uf_CFDI_info=ut_CFDinfo.Sys_PK) ON Comprobante.block=blockdocumentos.Sys_PK) INNER JOIN ut_CFD  ON Comprobante.Sys_PK=ut_CFD.uf_IVenta) ON Cliente.Sys_PK = Comprobante.Cliente) ON Domicilio.Sys_PK = Cliente.Domicilio1) ON Ciudad.Sys_PK = Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) Left Join qrysumotrosimpuestoslocales ON Comprobante.sys_PK=qrysumotrosimpuestoslocales.FK_Comprobante WHERE ut_CFD.uf_Tipo=3 AND Comprobante.Documento=1 AND Comprobante.Sys_PK = @pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=1 AND Comprobante.Sys_PK=@pPrimaryKey ORDER BY Producto.Descripcion");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                    // Local withholdings are stored with a negative Importe and are printed
                    // positive by multiplying by -1; for example, −15 prints as 15. The label
                    // joins the rate, a percent sign and the name, so Tasa 2 prints as "2% "
                    // followed by the tax name. Rows with Importe 0 appear in neither list.
                    addDTemplate(p.connection, p.sys_PK, "RetImpuestosLocales", "Select (Tasa&'% '&Nombre) AS Nombre, (Importe*-1) AS Importe From OtrosImpuestosLocales Where FK_Comprobante=@pPrimaryKey AND Importe<0");
                    // Local transfers are the rows with a positive Importe, printed as stored.
                    addDTemplate(p.connection, p.sys_PK, "trasImpuestosLocales", "Select (Tasa&'% '&Nombre) AS Nombre, Importe From OtrosImpuestosLocales Where FK_Comprobante=@pPrimaryKey AND Importe>0");
                }
                // ment: insertar template
                p.addNew();
                exito = p.load("Nombre='Factura Conceptos.cfdi'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Factura Conceptos.cfdi.tdf";
                p.Nombre = "Factura Conceptos.cfdi";
                exito = p.update();
                if (exito)
                {
                    addDTemplate(p.connection, p.sys_PK, "Cliente", "SELECT Comprobante.Sys_PK as Pkcomprobante, Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago as metodoPago, iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago, (BlockDocumentos.Serie &  Format(Comprobante.Folio,\"#000000\")) as Folio, Comprobante.Subtotal, Comprobante.Descuentos, (Comprobante.Impuesto1+Comprobante.Impuesto2) AS Impuesto, ((Comprobante.Subtotal - Comprobante.Descuentos)+(Comprobante.Impuesto1+Comprobante.Impuesto2)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre,Comprobante.FechaHora,ut_CFD.uf_FolioSAT AS FolioSAT, ut_CFD.uf_NoCertificadoSAT AS CertificadoSAT, ut_CFD.uf_FechaHoraCerSAT AS FechaHoraCerSAT, ut_CFD.uf_SelloDigitalSAT AS SelloDigitalSAT, ut_CFD.uf_CadenaOriginalSAT AS CadenaOriginalSAT, ut_CFD.uf_CBB AS ImgCBB, ut_CFD.uf_SelloDigital AS SelloDigital, ut_CFDinfo.uf_noCertificado AS CertificadoEmisor, Comprobante.Notas, iif(Comprobante.Status=99,'****Factura Cancelada****','') as Status FROM EdoProv INNER JOIN (Ciudad INNER JOIN (Domicilio INNER JOIN (Cliente INNER JOIN ((Comprobante INNER JOIN (blockdocumentos INNER JOIN ut_CFDinfo ON blockdocumentos.uf_CFDI_info=ut_CFDinfo.Sys_PK) ON Comprobante.block=blockdocumentos.Sys_PK) LEFT JOIN ut_CFD  ON Comprobante.Sys_PK=ut_CFD.uf_Iventa) ON Cliente.Sys_PK = Comprobante.Cliente) ON Domicilio.Sys_PK = Cliente.Domicilio1) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON EdoProv.Sys_PK=Ciudad.Estado WHERE Comprobante.Documento=1 AND Comprobante.Sys_PK = @pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=1 AND Comprobante.Sys_PK=@pPrimaryKey ORDER BY Producto.Descripcion");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                    addDTemplate(p.connection, p.sys_PK, "RetImpuestosLocales", "Select (Tasa&'% '&Nombre) AS Nombre, (Importe*-1) AS Importe From OtrosImpuestosLocales Where FK_Comprobante=@pPrimaryKey AND Importe<0");
                    addDTemplate(p.connection, p.sys_PK, "trasImpuestosLocales", "Select (Tasa&'% '&Nombre) AS Nombre, Importe From OtrosImpuestosLocales Where FK_Comprobante=@pPrimaryKey AND Importe>0");
                }
                // ment: actualizar el template Otros Impuestos
                p.addNew();
                exito = p.load("Nombre='Recibo Otros Impuestos.cfdi'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Recibo Otros Impuestos.cfdi.tdf";
                p.Nombre = "Recibo Otros Impuestos.cfdi";
                exito = p.update();
                if (exito)
                {
                    // Total here adds local transfers and subtracts local withholdings on top of
                    // the receipt total. For example, Importe 900, IVA 144, RISR 90, RetencionIVA
                    // 96, transfers 20 and withholdings 5 give 900 + 144 − 186 + 20 − 5 = 873.
                    // NumeroCuentaPredial prints the label only when the trimmed value is not
                    // empty.
                    addDTemplate(p.connection, p.sys_PK, "Cliente", "SELECT IIF(trim( iif(isnull(Comprobante.NumeroCuentapredial),'',Comprobante.NumeroCuentapredial))='', '','Numero de Cuenta Predial:'+Comprobante.NumeroCuentapredial) AS NumeroCuentaPredial, Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago AS metodoPago, iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago, (BlockDocumentos.Serie &  Format(Comprobante.Folio,\"#000000\")) as Folio, (Comprobante.Subtotal-Comprobante.Descuentos) AS Importe, Comprobante.Descuentos, Comprobante.RetencionISR AS RISR, Comprobante.RetencionIVA, Comprobante.Impuesto1 AS IVA, (Comprobante.Subtotal-Comprobante.Descuentos+Comprobante.Impuesto1) AS Subtotal, ((Comprobante.Subtotal-Comprobante.Descuentos + Comprobante.Impuesto1)-(Comprobante.RetencionISR+Comprobante.RetencionIVA) + IIF(ISNULL(qrySumOtrosImpuestosLocales.ImpLocalTraslados),0,qrySumOtrosImpuestosLocales.ImpLocalTraslados) - IIF(ISNULL(qrySumOtrosImpuestosLocales.ImpLocalRetenciones),0,qrySumOtrosImpuestosLocales.ImpLocalRetenciones)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.CPostal, Ciudad.Nombre, EdoProv.Nombre, Comprobante.FechaHora, ut_CFD.uf_FolioSAT AS FolioSAT, ut_CFD.uf_NoCertificadoSAT AS CertificadoSAT, ut_CFD.uf_FechaHoraCerSAT AS FechaHoraCerSAT, ut_CFD.uf_SelloDigitalSAT AS SelloDigitalSAT, ut_CFD.uf_CadenaOriginalSAT AS CadenaOriginalSAT, ut_CFD.uf_CBB AS ImgCBB, ut_CFD.uf_SelloDigital AS SelloDigital, ut_CFDinfo.uf_noCertificado AS CertificadoEmisor, Comprobante.Notas, iif(Comprobante.Status=99,'****Recibo Cancelado****','') as Status FROM EdoProv INNER JOIN (Ciudad INNER JOIN (Domicilio INNER JOIN (Cliente INNER JOIN (((Comprobante LEFT JOIN qrySumOtrosImpuestosLocales ON Comprobante.Sys_PK = qrySumOtrosImpuestosLocales.FK_Comprobante) INNER JOIN (blockdocumentos INNER JOIN ut_CFDinfo ON blockdocumentos.uf_CFDI_info=ut_CFDinfo.Sys_PK) ON Comprobante.block=blockdocumentos.Sys_PK) LEFT JOIN ut_CFD ON Comprobante.Sys_PK=ut_CFD.uf_IVenta) ON Cliente.Sys_PK = Comprobante.Cliente) ON Domicilio.Sys_PK = Cliente.Domicilio1) ON Ciudad.Sys_PK = Domicilio.ICiudad)  ON  EdoProv.Sys_PK=Ciudad.Estado WHERE Comprobante.Documento=3 AND Comprobante.Sys_PK = @pPrimaryKey;");
                    // The receipt queries filter on Documento=3, the credit note queries on 2 and
                    // the invoice queries on 1. A template reused for another document kind must
                    // have these filters changed everywhere in its block, or it returns no rows.
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=3 AND Comprobante.Sys_PK=@pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                    addDTemplate(p.connection, p.sys_PK, "RetImpuestosLocales", "Select (Tasa&'% '&Nombre) AS Nombre, (Importe*-1) AS Importe From OtrosImpuestosLocales Where FK_Comprobante=@pPrimaryKey AND Importe<0");
                    addDTemplate(p.connection, p.sys_PK, "trasImpuestosLocales", "Select (Tasa&'% '&Nombre) AS Nombre, Importe From OtrosImpuestosLocales Where FK_Comprobante=@pPrimaryKey AND Importe>0");
                }
                // ment: actualizar el template nota de crédito
                p.addNew();
                exito = p.load("Nombre='Nota de credito.cfdi'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Nota de credito.cfdi.tdf";
                p.Nombre = "Nota de credito.cfdi";
                exito = p.update();
                if (exito)
                {
                    addDTemplate(p.connection, p.sys_PK, "Cliente", "SELECT Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago as metodoPago, iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago, (BlockDocumentos.Serie &  Format(Comprobante.Folio,\"#000000\")) as Folio, Comprobante.Subtotal, Comprobante.Descuentos, (Comprobante.Impuesto1+Comprobante.Impuesto2) AS Impuesto, ((Comprobante.Subtotal - Comprobante.Descuentos)+(Comprobante.Impuesto1+Comprobante.Impuesto2)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.CPostal, Ciudad.Nombre, EdoProv.Nombre,Comprobante.FechaHora,ut_CFD.uf_FolioSAT AS FolioSAT, ut_CFD.uf_NoCertificadoSAT AS CertificadoSAT, ut_CFD.uf_FechaHoraCerSAT AS FechaHoraCerSAT, ut_CFD.uf_SelloDigitalSAT AS SelloDigitalSAT, ut_CFD.uf_CadenaOriginalSAT AS CadenaOriginalSAT, ut_CFD.uf_CBB AS ImgCBB, ut_CFD.uf_SelloDigital AS SelloDigital, ut_CFDinfo.uf_noCertificado AS CertificadoEmisor, Comprobante.Notas, iif(Comprobante.Status=99,'****Nota de Crédito Cancelada****','') as Status FROM EdoProv INNER JOIN (Ciudad INNER JOIN (Domicilio INNER JOIN (Cliente INNER JOIN ((Comprobante INNER JOIN (blockdocumentos INNER JOIN ut_CFDinfo ON blockdocumentos.uf_CFDI_info=ut_CFDinfo.Sys_PK) ON Comprobante.block=blockdocumentos.Sys_PK) LEFT JOIN ut_CFD  ON Comprobante.Sys_PK=ut_CFD.uf_IVenta) ON Cliente.Sys_PK = Comprobante.Cliente) ON Domicilio.Sys_PK = Cliente.Domicilio1) ON Ciudad.Sys_PK = Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado WHERE Comprobante.Documento=2 AND Comprobante.Sys_PK = @pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=2 AND Comprobante.Sys_PK=@pPrimaryKey ORDER BY Producto.Descripcion");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                }
                // ment: actualizar el template recibo
                p.addNew();
                exito = p.load("Nombre='Recibo.cfdi'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Recibo.cfdi.tdf";
                p.Nombre = "Recibo.cfdi";
                exito = p.update();
                if (exito)
                {
                    // Folio is printed as Serie followed by the folio padded to six digits; for
                    // example, Serie "A" and Folio 42 print as "A000042". A NULL Serie gives just
                    // the padded number, because '&' treats NULL as empty text.
                    addDTemplate(p.connection, p.sys_PK, "Cliente", "SELECT IIF(trim( iif(isnull(Comprobante.NumeroCuentapredial),'',Comprobante.NumeroCuentapredial))='', '','Numero de Cuenta Predial:'+Comprobante.NumeroCuentapredial) AS NumeroCuentaPredial, Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago AS metodoPago,iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago, (BlockDocumentos.Serie &  Format(Comprobante.Folio,\"#000000\")) as Folio, (Comprobante.Subtotal-Comprobante.Descuentos) AS Importe, Comprobante.Descuentos, Comprobante.RetencionISR AS RISR, Comprobante.RetencionIVA, Comprobante.Impuesto1 AS IVA, (Comprobante.Subtotal-Comprobante.Descuentos+Comprobante.Impuesto1) AS Subtotal, ((Comprobante.Subtotal-Comprobante.Descuentos + Comprobante.Impuesto1)-(Comprobante.RetencionISR+Comprobante.RetencionIVA)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.CPostal, Ciudad.Nombre, EdoProv.Nombre,Comprobante.FechaHora,ut_CFD.uf_FolioSAT AS FolioSAT, ut_CFD.uf_NoCertificadoSAT AS CertificadoSAT, ut_CFD.uf_FechaHoraCerSAT AS FechaHoraCerSAT, ut_CFD.uf_SelloDigitalSAT AS SelloDigitalSAT, ut_CFD.uf_CadenaOriginalSAT AS CadenaOriginalSAT, ut_CFD.uf_CBB AS ImgCBB, ut_CFD.uf_SelloDigital AS SelloDigital, ut_CFDinfo.uf_noCertificado AS CertificadoEmisor, Comprobante.Notas, iif(Comprobante.Status=99,'****Recibo Cancelado****','') as Status FROM EdoProv INNER JOIN (Ciudad INNER JOIN (Domicilio INNER JOIN (Cliente INNER JOIN ((Comprobante INNER JOIN (blockdocumentos INNER JOIN ut_CFDinfo ON blockdocumentos.uf_CFDI_info=ut_CFDinfo.Sys_PK) ON Comprobante.block=blockdocumentos.Sys_PK) LEFT JOIN ut_CFD ON Comprobante.Sys_PK=ut_CFD.uf_IVenta) ON Cliente.Sys_PK = Comprobante.Cliente) ON Domicilio.Sys_PK = Cliente.Domicilio1) ON Ciudad.Sys_PK = Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado WHERE Comprobante.Documento=3 AND Comprobante.Sys_PK = @pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=3 AND Comprobante.Sys_PK=@pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                }
                // ment: insertar template
                p.addNew();
                exito = p.load("Nombre='Factura.cbb'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Factura.cbb.tdf";
                p.Nombre = "Factura.cbb";
                exito = p.update();
                if (exito)
                {
                    // The CBB queries print a document only when its Folio falls inside the
                    // approved range of the matching ut_FoliosCBB row. For example, with a range
                    // of 1 to 500, folio 501 returns no Cliente row. The address tables are LEFT
                    // JOINed, so a client without an address still prints with blank fields.
                    addDTemplate(p.connection, p.sys_PK, "Cliente", "SELECT Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago as metodoPago, iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago,ut_FoliosCBB.uf_FechaAprobacion,Comprobante.Folio AS FolioSAT,ut_FoliosCBB.uf_Serie AS SerieSAT, Comprobante.Subtotal, Comprobante.Descuentos, (Comprobante.Impuesto1+Comprobante.Impuesto2) AS Impuesto, ((Comprobante.Subtotal - Comprobante.Descuentos)+(Comprobante.Impuesto1+Comprobante.Impuesto2)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre,Comprobante.FechaHora,ut_FoliosCBB.uf_NumAprobacion AS noAprobacion,ut_FoliosCBB.uf_CBB FROM (((((Cliente INNER JOIN (Comprobante INNER JOIN (BlockDocumentos INNER JOIN ut_FoliosCBB ON BlockDocumentos.Sys_PK=ut_FoliosCBB.uf_BlockDoc) ON Comprobante.Block=BlockDocumentos.Sys_PK) ON Cliente.Sys_PK = Comprobante.Cliente) left join domicilio on cliente.domicilio1=domicilio.sys_pk) left join ciudad on domicilio.iciudad=ciudad.sys_pk) left join edoprov on ciudad.estado=edoprov.sys_pk) left join pais on edoprov.ipais=pais.sys_pk) WHERE Comprobante.Documento=1 AND Comprobante.Sys_PK = @pPrimaryKey AND (Comprobante.Folio>=ut_FoliosCBB.uf_FolioInicial AND Comprobante.Folio<=ut_FoliosCBB.uf_FolioFinal);");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=1 AND Comprobante.Sys_PK=@pPrimaryKey ORDER BY Producto.Descripcion");
                    // The legend depends only on the length of the issuer's RFC: a 12-character
                    // RFC gets the first text and any other length the second.
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre, IIF(len(Emisor.RFC)=12,'Contribuyente de Régimen de Transparencia','Efectos fiscales al pago') AS Leyenda FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                }
                // ment: actualizar el template Factura Constructoras.cbb
                p.addNew();
                exito = p.load("Nombre='Factura Constructoras.cbb'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Factura Constructoras.cbb.tdf";
                p.Nombre = "Factura Constructoras.cbb";
                exito = p.update();
                if (exito)
                {
                    addDTemplate(p.connection, p.sys_PK, "Cliente", "SELECT Comprobante.RetencionISR,Comprobante.RetencionIVA,(Comprobante.Subtotal- Comprobante.Descuentos+Comprobante.Impuesto1-Comprobante.RetencionISR-Comprobante.RetencionIVA-iif(isnull(qrysumotrosimpuestoslocales.ImpLocalRetenciones),0,qrysumotrosimpuestoslocales.ImpLocalRetenciones)+iif(isnull(qrysumotrosimpuestoslocales.ImpLocalTraslados),0,qrysumotrosimpuestoslocales.ImpLocalTraslados)) AS Totales,(Comprobante.Subtotal-Comprobante.Descuentos) AS SubTotal2, Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago as metodoPago, iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago,ut_FoliosCBB.uf_FechaAprobacion,Comprobante.Folio AS FolioSAT,ut_FoliosCBB.uf_Serie AS SerieSAT, Comprobante.Subtotal, Comprobante.Descuentos, (Comprobante.Impuesto1+Comprobante.Impuesto2) AS Impuesto, ((Comprobante.Subtotal - Comprobante.Descuentos)+(Comprobante.Impuesto1+Comprobante.Impuesto2)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre,Comprobante.FechaHora,ut_FoliosCBB.uf_NumAprobacion AS noAprobacion,ut_FoliosCBB.uf_CBB FROM (((((Cliente INNER JOIN (Comprobante INNER JOIN (BlockDocumentos INNER JOIN ut_FoliosCBB ON BlockDocumentos.Sys_PK=ut_FoliosCBB.uf_BlockDoc) ON Comprobante.Block=BlockDocumentos.Sys_PK) ON Cliente.Sys_PK = Comprobante.Cliente) left join domicilio on cliente.domicilio1=domicilio.sys_pk) left join ciudad on domicilio.iciudad=ciudad.sys_pk) left join edoprov on ciudad.estado=edoprov.sys_pk) left join pais on edoprov.ipais=pais.sys_pk) Left Join qrysumotrosimpuestoslocales ON Comprobante.sys_PK=qrysumotrosimpuestoslocales.FK_Comprobante WHERE Comprobante.Documento=1 AND Comprobante.Sys_PK = @pPrimaryKey AND (Comprobante.Folio>=ut_FoliosCBB.uf_FolioInicial AND Comprobante.Folio<=ut_FoliosCBB.uf_FolioFinal);");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=1 AND Comprobante.Sys_PK=@pPrimaryKey ORDER BY Producto.Descripcion");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre, IIF(len(Emisor.RFC)=12,'Contribuyente de Régimen de Transparencia','Efectos fiscales al pago') AS Leyenda FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                    addDTemplate(p.connection, p.sys_PK, "RetImpuestosLocales", "Select (Tasa&'% '&Nombre) AS Nombre, (Importe*-1) AS Importe From OtrosImpuestosLocales Where FK_Comprobante=@pPrimaryKey AND Importe<0");
                    addDTemplate(p.connection, p.sys_PK, "trasImpuestosLocales", "Select (Tasa&'% '&Nombre) AS Nombre, Importe From OtrosImpuestosLocales Where FK_Comprobante=@pPrimaryKey AND Importe>0");
                }
                // ment: actualizar el template nota de crédito
                p.addNew();
                exito = p.load("Nombre='Nota de credito.cbb'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Nota de credito.cbb.tdf";
                p.Nombre = "Nota de credito.cbb";
                exito = p.update();
                if (exito)
                {
                    addDTemplate(p.connection, p.sys_PK, "Cliente", "SELECT Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago as metodoPago, iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago,ut_FoliosCBB.uf_FechaAprobacion,Comprobante.Folio AS FolioSAT,ut_FoliosCBB.uf_Serie AS SerieSAT, Comprobante.Subtotal, Comprobante.Descuentos, (Comprobante.Impuesto1+Comprobante.Impuesto2) AS Impuesto, ((Comprobante.Subtotal - Comprobante.Descuentos)+(Comprobante.Impuesto1+Comprobante.Impuesto2)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre,Comprobante.FechaHora,ut_FoliosCBB.uf_NumAprobacion AS noAprobacion,ut_FoliosCBB.uf_CBB FROM (((((Cliente INNER JOIN (Comprobante INNER JOIN (BlockDocumentos INNER JOIN ut_FoliosCBB ON BlockDocumentos.Sys_PK=ut_FoliosCBB.uf_BlockDoc) ON Comprobante.Block=BlockDocumentos.Sys_PK) ON Cliente.Sys_PK = Comprobante.Cliente) left join domicilio on cliente.domicilio1=domicilio.sys_pk) left join ciudad on domicilio.iciudad=ciudad.sys_pk) left join edoprov on ciudad.estado=edoprov.sys_pk) left join pais on edoprov.ipais=pais.sys_pk) WHERE Comprobante.Documento=2 AND Comprobante.Sys_PK = @pPrimaryKey AND (Comprobante.Folio>=ut_FoliosCBB.uf_FolioInicial AND Comprobante.Folio<=ut_FoliosCBB.uf_FolioFinal)");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=2 AND Comprobante.Sys_PK=@pPrimaryKey ORDER BY Producto.Descripcion");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre, IIF(len(Emisor.RFC)=12,'Contribuyente de Régimen de Transparencia','Efectos fiscales al pago') AS Leyenda FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                }
                // ment: actualizar el template recibo
                p.addNew();
                exito = p.load("Nombre='Recibo.cbb'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Recibo.cbb.tdf";
                p.Nombre = "Recibo.cbb";
                exito = p.update();
                if (exito)
                {
                    addDTemplate(p.connection, p.sys_PK, "Cliente", "SELECT IIF(trim( iif(isnull(Comprobante.NumeroCuentapredial),'',Comprobante.NumeroCuentapredial))='', '','Numero de Cuenta Predial:'+Comprobante.NumeroCuentapredial) AS NumeroCuentaPredial, Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago as metodoPago, iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago,ut_FoliosCBB.uf_FechaAprobacion,Comprobante.Folio AS FolioSAT,ut_FoliosCBB.uf_Serie AS SerieSAT, (Comprobante.Subtotal-Comprobante.Descuentos) AS Importe, Comprobante.Descuentos, Comprobante.RetencionISR AS RISR, Comprobante.RetencionIVA, Comprobante.Impuesto1 AS IVA, (Comprobante.Subtotal-Comprobante.Descuentos+Comprobante.Impuesto1) AS Subtotal, ((Comprobante.Subtotal-Comprobante.Descuentos + Comprobante.Impuesto1)-(Comprobante.RetencionISR+Comprobante.RetencionIVA)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre,Comprobante.FechaHora,ut_FoliosCBB.uf_NumAprobacion AS noAprobacion,ut_FoliosCBB.uf_CBB FROM (((((Cliente INNER JOIN (Comprobante INNER JOIN (BlockDocumentos INNER JOIN ut_FoliosCBB ON BlockDocumentos.Sys_PK=ut_FoliosCBB.uf_BlockDoc) ON Comprobante.Block=BlockDocumentos.Sys_PK) ON Cliente.Sys_PK = Comprobante.Cliente) left join domicilio on cliente.domicilio1=domicilio.sys_pk) left join ciudad on domicilio.iciudad=ciudad.sys_pk) left join edoprov on ciudad.estado=edoprov.sys_pk) left join pais on edoprov.ipais=pais.sys_pk) WHERE Comprobante.Documento=3 AND Comprobante.Sys_PK = @pPrimaryKey AND (Comprobante.Folio>=ut_FoliosCBB.uf_FolioInicial AND Comprobante.Folio<=ut_FoliosCBB.uf_FolioFinal)");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=3 AND Comprobante.Sys_PK=@pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre, IIF(len(Emisor.RFC)=12,'Contribuyente de Régimen de Transparencia','Efectos fiscales al pago') AS Leyenda FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                }
                p.addNew();
                exito = p.load("Nombre='Factura.e'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Factura.e.tdf";
                p.Nombre = "Factura.e";
                exito = p.update();
                if (exito)
                {
                    // The .e templates read the serial, approval and certificate data through LEFT
                    // JOINs from ut_CFD, ut_CFDFolio and ut_CFDInfo. A document missing any of
                    // those rows still prints, with those fields empty.
                    addDTemplate(p.connection, p.sys_PK, "Cliente", "SELECT Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago as metodoPago, iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago, Comprobante.Folio, ut_CFDFolio.uf_Serie,ut_cfd.uf_cadenaoriginal, ut_cfd.uf_SelloDigital, ut_cfdfolio.uf_anoaprobacion, ut_cfdfolio.uf_noaprobacion, ut_cfdinfo.uf_nocertificado, Comprobante.Subtotal, Comprobante.Descuentos, (Comprobante.Impuesto1+Comprobante.Impuesto2) AS Impuesto, ((Comprobante.Subtotal - Comprobante.Descuentos)+(Comprobante.Impuesto1+Comprobante.Impuesto2)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre,Comprobante.FechaHora From ((((((EdoProv Inner Join Ciudad ON EdoProv.Sys_PK=Ciudad.Estado) Inner Join Domicilio ON Ciudad.Sys_PK = Domicilio.Iciudad) Inner Join Cliente ON Domicilio.Sys_PK = Cliente.Domicilio1) Inner Join Comprobante ON Cliente.Sys_PK = Comprobante.Cliente) Left Join Ut_Cfd ON Comprobante.Sys_PK=ut_CFD.uf_Iventa) Left Join ut_CFDFolio ON ut_CFD.uf_CFDFolio=ut_CFDFolio.Sys_PK) Left Join ut_CFDInfo ON ut_CFDFolio.uf_CFDInfo=ut_CFDInfo.Sys_PK WHERE Comprobante.Documento=1 AND Comprobante.Sys_PK = @pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=1 AND Comprobante.Sys_PK=@pPrimaryKey ORDER BY Producto.Descripcion");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                }

                p.addNew();
                exito = p.load("Nombre='Factura.e2'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Factura.e2.tdf";
                p.Nombre = "Factura.e2";
                exito = p.update();
                if (exito)
                {
                    // In Factura.e2 the total includes IEPS and ISH and subtracts both
                    // withholdings. For example, 900 + (144 + 10 + 5 − 90 − 96) = 873. The joins
                    // to ut_CFD, ut_CFDFolio and ut_CFDInfo are INNER, so all three rows must
                    // exist for the document to print.
                    addDTemplate(p.connection, p.sys_PK, "Cliente", "SELECT Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago as metodoPago, iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago, Comprobante.Folio, ut_CFDFolio.uf_Serie,ut_cfd.uf_cadenaoriginal, ut_cfd.uf_SelloDigital, ut_cfdfolio.uf_anoaprobacion, ut_cfdfolio.uf_noaprobacion, ut_cfdinfo.uf_nocertificado, Comprobante.Subtotal, Comprobante.Descuentos,Comprobante.IEPS,Comprobante.ISH,Comprobante.RetencionISR,Comprobante.RetencionIVA, (Comprobante.Impuesto1) AS IVA, ((Comprobante.Subtotal - Comprobante.Descuentos)+(Comprobante.Impuesto1+Comprobante.IEPS+Comprobante.ISH-Comprobante.RetencionISR-Comprobante.RetencionIVA)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre,Comprobante.FechaHora FROM EdoProv INNER JOIN (Ciudad INNER JOIN (Domicilio INNER JOIN (Cliente INNER JOIN (Comprobante INNER JOIN (ut_CFD INNER JOIN (ut_CFDFolio INNER JOIN ut_CFDInfo ON ut_CFDFolio.uf_CFDInfo=ut_CFDInfo.Sys_PK) ON ut_CFD.uf_CFDFolio=ut_CFDFolio.Sys_PK) ON Comprobante.Sys_PK=ut_CFD.uf_Iventa) ON Cliente.Sys_PK = Comprobante.Cliente) ON Domicilio.Sys_PK = Cliente.Domicilio1) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON EdoProv.Sys_PK=Ciudad.Estado WHERE Comprobante.Documento=1 AND Comprobante.Sys_PK = @pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=1 AND Comprobante.Sys_PK=@pPrimaryKey ORDER BY Producto.Descripcion");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                }

                p.addNew();
                exito = p.load("Nombre='Factura Constructoras.cfd'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Factura Constructoras.cfd.tdf";
                p.Nombre = "Factura Constructoras.cfd";
                exito = p.update();
                if (exito)
                {
                    addDTemplate(p.connection, p.sys_PK, "Cliente", "SELECT (Comprobante.Subtotal- Comprobante.Descuentos+Comprobante.Impuesto1-Comprobante.RetencionISR-Comprobante.RetencionIVA-iif(isnull(qrysumotrosimpuestoslocales.ImpLocalRetenciones),0,qrysumotrosimpuestoslocales.ImpLocalRetenciones)+iif(isnull(qrysumotrosimpuestoslocales.ImpLocalTraslados),0,qrysumotrosimpuestoslocales.ImpLocalTraslados)) AS Totales,(Comprobante.Subtotal-Comprobante.Descuentos) AS SubTotal2, Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago as metodoPago, iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago,Comprobante.Folio, ut_CFDFolio.uf_Serie,ut_cfd.uf_cadenaoriginal, ut_cfd.uf_SelloDigital, ut_cfdfolio.uf_anoaprobacion, ut_cfdfolio.uf_noaprobacion, ut_cfdinfo.uf_nocertificado, Comprobante.Subtotal, Comprobante.Descuentos,Comprobante.IEPS,Comprobante.ISH,Comprobante.RetencionISR,Comprobante.RetencionIVA, (Comprobante.Impuesto1) AS IVA, ((Comprobante.Subtotal - Comprobante.Descuentos)+(Comprobante.Impuesto1+Comprobante.IEPS+Comprobante.ISH-Comprobante.RetencionISR-Comprobante.RetencionIVA)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre,Comprobante.FechaHora FROM (EdoProv INNER JOIN (Ciudad INNER JOIN (Domicilio INNER JOIN (Cliente INNER JOIN (Comprobante INNER JOIN (ut_CFD INNER JOIN (ut_CFDFolio INNER JOIN ut_CFDInfo ON ut_CFDFolio.uf_CFDInfo=ut_CFDInfo.Sys_PK) ON ut_CFD.uf_CFDFolio=ut_CFDFolio.Sys_PK) ON Comprobante.Sys_PK=ut_CFD.uf_Iventa) ON Cliente.Sys_PK = Comprobante.Cliente) ON Domicilio.Sys_PK = Cliente.Domicilio1) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON EdoProv.Sys_PK=Ciudad.Estado) Left Join qrysumotrosimpuestoslocales ON Comprobante.sys_PK=qrysumotrosimpuestoslocales.FK_Comprobante WHERE Comprobante.Documento=1 AND Comprobante.Sys_PK = @pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=1 AND Comprobante.Sys_PK=@pPrimaryKey ORDER BY Producto.Descripcion");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                    addDTemplate(p.connection, p.sys_PK, "RetImpuestosLocales", "Select (Tasa&'% '&Nombre) AS Nombre, (Importe*-1) AS Importe From OtrosImpuestosLocales Where FK_Comprobante=@pPrimaryKey AND Importe<0");
                    addDTemplate(p.connection, p.sys_PK, "trasImpuestosLocales", "Select (Tasa&'% '&Nombre) AS Nombre, Importe From OtrosImpuestosLocales Where FK_Comprobante=@pPrimaryKey AND Importe>0");
                }
                p.addNew();
                exito = p.load("Nombre='Recibo.e'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Recibo.e.tdf";
                p.Nombre = "Recibo.e";
                exito = p.update();
                if (exito)
                {
                    addDTemplate(p.connection, p.sys_PK, "Cliente", "SELECT  IIF(trim( iif(isnull(Comprobante.NumeroCuentapredial),'',Comprobante.NumeroCuentapredial))='', '','Numero de Cuenta Predial:'+Comprobante.NumeroCuentapredial) AS NumeroCuentaPredial, Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago as metodoPago, iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago,Comprobante.Folio, ut_CFDFolio.uf_Serie,ut_cfd.uf_cadenaoriginal, ut_cfd.uf_SelloDigital, ut_cfdfolio.uf_anoaprobacion, ut_cfdfolio.uf_noaprobacion, ut_cfdinfo.uf_nocertificado, (Comprobante.Subtotal-Comprobante.Descuentos) AS Importe, Comprobante.Descuentos, Comprobante.RetencionISR AS RISR, Comprobante.RetencionIVA, Comprobante.Impuesto1 AS IVA, (Comprobante.Subtotal-Comprobante.Descuentos+Comprobante.Impuesto1) AS Subtotal, ((Comprobante.Subtotal-Comprobante.Descuentos + Comprobante.Impuesto1)-(Comprobante.RetencionISR+Comprobante.RetencionIVA)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre,Comprobante.FechaHora FROM EdoProv INNER JOIN (Ciudad INNER JOIN (Domicilio INNER JOIN (Cliente INNER JOIN (Comprobante INNER JOIN (ut_CFD INNER JOIN (ut_CFDFolio INNER JOIN ut_CFDInfo ON ut_CFDFolio.uf_CFDInfo=ut_CFDInfo.Sys_PK) ON ut_CFD.uf_CFDFolio=ut_CFDFolio.Sys_PK) ON Comprobante.Sys_PK=ut_CFD.uf_Iventa) ON Cliente.Sys_PK = Comprobante.Cliente) ON Domicilio.Sys_PK = Cliente.Domicilio1) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON EdoProv.Sys_PK=Ciudad.Estado WHERE Comprobante.Documento=3 AND Comprobante.Sys_PK = @pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (Dcomprobante.Cantidad*Dcomprobante.Precio) AS Importe FROM Comprobante INNER JOIN (Dcomprobante INNER JOIN Producto ON Dcomprobante.Iproducto = Producto.Sys_PK) ON Comprobante.Sys_PK = Dcomprobante.FKComprobante WHERE Comprobante.Documento=3 AND Comprobante.Sys_PK=@pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                }
                p.addNew();
                exito = p.load("Nombre='Nota de credito.e'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Nota de credito.e.tdf";
                p.Nombre = "Nota de credito.e";
                exito = p.update();
                if (exito)
                {
                    addDTemplate(p.connection, p.sys_PK, "Cliente", "SELECT Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago as metodoPago, iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago,Comprobante.Folio, ut_CFDFolio.uf_Serie,ut_cfd.uf_cadenaoriginal, ut_cfd.uf_SelloDigital, ut_cfdfolio.uf_anoaprobacion, ut_cfdfolio.uf_noaprobacion, ut_cfdinfo.uf_nocertificado, Comprobante.Subtotal, Comprobante.Descuentos, (Comprobante.Impuesto1+Comprobante.Impuesto2) AS Impuesto, ((Comprobante.Subtotal - Comprobante.Descuentos)+(Comprobante.Impuesto1+Comprobante.Impuesto2)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre,Comprobante.FechaHora FROM EdoProv INNER JOIN (Ciudad INNER JOIN (Domicilio INNER JOIN (Cliente INNER JOIN (Comprobante INNER JOIN (ut_CFD INNER JOIN (ut_CFDFolio INNER JOIN ut_CFDInfo ON ut_CFDFolio.uf_CFDInfo=ut_CFDInfo.Sys_PK) ON ut_CFD.uf_CFDFolio=ut_CFDFolio.Sys_PK) ON Comprobante.Sys_PK=ut_CFD.uf_Iventa) ON Cliente.Sys_PK = Comprobante.Cliente) ON Domicilio.Sys_PK = Cliente.Domicilio1) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON EdoProv.Sys_PK=Ciudad.Estado WHERE Comprobante.Documento=2 AND Comprobante.Sys_PK = @pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=2 AND Comprobante.Sys_PK=@pPrimaryKey ORDER BY Producto.Descripcion");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                }
                // ment: insertar template Recibo.Notarios.cfdi
                p.addNew();
                // The notary receipt is identified only by the Nombre "Recibo Notarios", which
                // must match the assignment below for reruns to find the existing row.
                exito = p.load("Nombre='Recibo Notarios'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Recibo.Notarios.cfdi.tdf";
                p.Nombre = "Recibo Notarios";
                exito = p.update();
                if (exito)
                {
                    // Each buyer line is upper-cased, and a NULL Porcentaje prints as 100, so a
                    // single buyer with no share recorded shows "PORCENTAJE: 100%". A document
                    // without FK_Operacion returns no rows, because every join here is INNER.
                    addDTemplate(p.connection, p.sys_PK, "Adquirientes", "SELECT UCase ('Nombre: '  &  Nombre &  ' ' & ApellidoPaterno & ' ' & ApellidoMaterno & '. RFC: ' & RFC & '. CURP: ' & CURP & '. Porcentaje: ' & IIF(ISNULL(Porcentaje), 100, Porcentaje) & '%') AS Adquiriente FROM (DatosAdquiriente INNER JOIN (OperacionAdquirientes INNER JOIN (DatosOperacion INNER JOIN Comprobante ON DatosOperacion.Sys_PK = Comprobante.FK_Operacion) ON OperacionAdquirientes.FK_Operacion = DatosOperacion.Sys_PK) ON DatosAdquiriente.Sys_PK = OperacionAdquirientes.FK_Adquiriente)  WHERE Comprobante.sys_pk =@pPrimaryKey;");
                    // string.Format inserts a double quote for {0}, producing
                    // Format(...,"#000000") in the stored SQL. No other braces may appear in this
                    // text, or string.Format throws a FormatException, which the outer catch logs
                    // and which ends addTemplates for this company.
                    addDTemplate(p.connection, p.sys_PK, "Cliente", string.Format("SELECT IIF(trim( iif(isnull(Comprobante.NumeroCuentapredial),'',Comprobante.NumeroCuentapredial))='', '','Numero de Cuenta Predial:'+Comprobante.NumeroCuentapredial) AS NumeroCuentaPredial, Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago AS metodoPago,iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago, (BlockDocumentos.Serie &  Format(Comprobante.Folio,{0}#000000{0})) as Folio, (Comprobante.Subtotal-Comprobante.Descuentos) AS Importe, Comprobante.Descuentos, Comprobante.RetencionISR AS RISR, Comprobante.RetencionIVA, Comprobante.Impuesto1 AS IVA, (Comprobante.Subtotal-Comprobante.Descuentos+Comprobante.Impuesto1) AS Subtotal, ((Comprobante.Subtotal-Comprobante.Descuentos + Comprobante.Impuesto1)-(Comprobante.RetencionISR+Comprobante.RetencionIVA)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.CPostal, Ciudad.Nombre, EdoProv.Nombre,Comprobante.FechaHora,ut_CFD.uf_FolioSAT AS FolioSAT, ut_CFD.uf_NoCertificadoSAT AS CertificadoSAT, ut_CFD.uf_FechaHoraCerSAT AS FechaHoraCerSAT, ut_CFD.uf_SelloDigitalSAT AS SelloDigitalSAT, ut_CFD.uf_CadenaOriginalSAT AS CadenaOriginalSAT, ut_CFD.uf_CBB AS ImgCBB, ut_CFD.uf_SelloDigital AS SelloDigital, ut_CFDinfo.uf_noCertificado AS CertificadoEmisor, Comprobante.Notas, iif(Comprobante.Status=99,'****Recibo Cancelado****','') as Status FROM EdoProv INNER JOIN (Ciudad INNER JOIN (Domicilio INNER JOIN (Cliente INNER JOIN ((Comprobante INNER JOIN (blockdocumentos INNER JOIN ut_CFDinfo ON blockdocumentos.uf_CFDI_info=ut_CFDinfo.Sys_PK) ON Comprobante.block=blockdocumentos.Sys_PK) LEFT JOIN ut_CFD ON Comprobante.Sys_PK=ut_CFD.uf_IVenta) ON Cliente.Sys_PK = Comprobante.Cliente) ON Domicilio.Sys_PK = Cliente.Domicilio1) ON Ciudad.Sys_PK = Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado WHERE Comprobante.Documento=3 AND Comprobante.Sys_PK = @pPrimaryKey;", '"'));
                    // The RIGHT JOIN keeps the document row even when it has no operation, so this
                    // section yields one row with NULL operation fields instead of none.
                    addDTemplate(p.connection, p.sys_PK, "DatosOperacion", "Select DatosOperacion.NumeroInstrumentoNotarial,DatosOperacion.FechaInstNotarial,DatosOperacion.MontoOperacion,DatosOperacion.Subtotal, DatosOperacion.IVA AS ImporteIVA From DatosOperacion RIGHT JOIN Comprobante ON DatosOperacion.Sys_PK = Comprobante.FK_Operacion WHERE Comprobante.sys_pk = @pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=3 AND Comprobante.Sys_PK=@pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    // EmisorDatos has no WHERE clause, so it returns one row for every Emisor
                    // whose fiscal address resolves through city and state.
                    addDTemplate(p.connection, p.sys_PK, "EmisorDatos", "select Adscripcion, curp, edoprov.Nombre, NumeroNotaria from (emisor inner join (domicilio inner join (ciudad inner join edoprov ON ciudad.estado = edoprov.sys_pk) on domicilio.iciudad = ciudad.sys_pk) on  domicilio.sys_pk= emisor.domiciliofiscal);");
                    addDTemplate(p.connection, p.sys_PK, "Enajenantes", "SELECT UCase ('Nombre: '  &  Nombre &  ' ' & ApellidoPaterno & ' ' & ApellidoMaterno & '. RFC: ' & RFC & '. CURP: ' & CURP & '. Porcentaje: ' & IIF(ISNULL(Porcentaje), 100, Porcentaje) & '%') AS Enajenante FROM (DatosEnajenante INNER JOIN (OperacionEnajenante INNER JOIN (DatosOperacion INNER JOIN Comprobante ON DatosOperacion.Sys_PK = Comprobante.FK_Operacion) ON OperacionEnajenante.FK_Operacion = DatosOperacion.Sys_PK) ON DatosEnajenante.sys_pk = OperacionEnajenante.fk_enajenante)  WHERE Comprobante.sys_pk =@pPrimaryKey;");
                    // A property is listed only when its Estado and Pais match existing rows. A
                    // NULL or unmatched state or country drops that property from the printout.
                    addDTemplate(p.connection, p.sys_PK, "Inmuebles", "SELECT UCase ('Tipo Inmueble: '  & TipoInmueble &  '. Calle:  '  & Calle & '. No exterior: ' &NoExterior& '. No Interior:' &NoInterior& '. Colonia:'&Colonia& '. Localidad:'&Localidad&'. Referencia:' &Referencia& '. Municipio:' &Municipio& '. Estado:' & EdoProv.Nombre & '. Pais:' & Pais.Nombre & '. Código postal:' &CodigoPostal ) AS Inmueble from (((DOperacion INNER JOIN Pais ON DOperacion.Pais = Pais.Sys_PK) INNER JOIN EdoProv ON DOperacion.Estado = EdoProv.Sys_PK) INNER JOIN (DatosOperacion INNER JOIN Comprobante ON DatosOperacion.Sys_PK = Comprobante.FK_Operacion) ON doperacion.FK_Operacion =DatosOperacion.Sys_PK)  WHERE Comprobante.sys_pk =@pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor");
                }
                // The lookup and the saved Nombre are identical, so a later run finds the row
                // that this run saves.
                p.addNew();
                exito = p.load("Nombre='Recibo Notarios Con Impuesos Locales'");
                if (!exito)
                    p.addNew();
                p.Archivo = "$TemplatePath$\\Recibo.Notarios.ImpLocales.cfdi.tdf";
                p.Nombre = "Recibo Notarios Con Impuesos Locales";
                exito = p.update();
                if (exito)
                {
                    addDTemplate(p.connection, p.sys_PK, "Adquirientes", "SELECT UCase ('Nombre: '  &  Nombre &  ' ' & ApellidoPaterno & ' ' & ApellidoMaterno & '. RFC: ' & RFC & '. CURP: ' & CURP & '. Porcentaje: ' & IIF(ISNULL(Porcentaje), 100, Porcentaje) & '%') AS Adquiriente FROM (DatosAdquiriente INNER JOIN (OperacionAdquirientes INNER JOIN (DatosOperacion INNER JOIN Comprobante ON DatosOperacion.Sys_PK = Comprobante.FK_Operacion) ON OperacionAdquirientes.FK_Operacion = DatosOperacion.Sys_PK) ON DatosAdquiriente.Sys_PK = OperacionAdquirientes.FK_Adquiriente)  WHERE Comprobante.sys_pk =@pPrimaryKey;");
                    // Here the local tax sums are also returned raw as Retenciones and Traslados,
                    // so those two columns are NULL when the document has no local taxes. The
                    // Total column wraps them in IIF(ISNULL()) to treat them as 0. The query uses
                    // an INNER JOIN to ut_CFD and requires uf_Tipo=3.
                    addDTemplate(p.connection, p.sys_PK, "Cliente", string.Format("SELECT  qrySumOtrosImpuestosLocales.impLocalRetenciones as Retenciones, qrySumOtrosImpuestosLocales.impLocalTraslados as Traslados,IIF(trim( iif(isnull(Comprobante.NumeroCuentapredial),'',Comprobante.NumeroCuentapredial))='', '','Numero de Cuenta Predial:'+Comprobante.NumeroCuentapredial) AS NumeroCuentaPredial, Comprobante.XMLFormaPago AS FormaPago, Comprobante.xmlMetodoPago AS metodoPago,iif(iif(isnull(Comprobante.xmlNumeroCuentaPago),'',Comprobante.xmlNumeroCuentaPago)='','','NUMERO DE CUENTA:'+Comprobante.xmlNumeroCuentaPago) AS NumeroCuenta, Comprobante.XMLCondicionesPago AS CondicionesPago, Comprobante.Folio,  (Comprobante.Subtotal-Comprobante.Descuentos) AS Importe, Comprobante.Descuentos, Comprobante.RetencionISR AS RISR, Comprobante.RetencionIVA, Comprobante.Impuesto1 AS IVA, (Comprobante.Subtotal-Comprobante.Descuentos+Comprobante.Impuesto1) AS Subtotal, ((Comprobante.Subtotal-Comprobante.Descuentos + Comprobante.Impuesto1)-(Comprobante.RetencionISR+Comprobante.RetencionIVA) + IIF(ISNULL(qrySumOtrosImpuestosLocales.ImpLocalTraslados),0,qrySumOtrosImpuestosLocales.ImpLocalTraslados) - IIF(ISNULL(qrySumOtrosImpuestosLocales.ImpLocalRetenciones),0,qrySumOtrosImpuestosLocales.ImpLocalRetenciones)) AS Total, Cliente.NombreFiscal, Cliente.RFC, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.CPostal, Ciudad.Nombre, EdoProv.Nombre, Comprobante.FechaHora, ut_CFD.uf_FolioSAT AS FolioSAT,  ut_CFD.uf_NoCertificadoSAT AS CertificadoSAT, ut_CFD.uf_FechaHoraCerSAT AS FechaHoraCerSAT, ut_CFD.uf_SelloDigitalSAT AS SelloDigitalSAT, ut_CFD.uf_CadenaOriginalSAT AS CadenaOriginalSAT, ut_CFD.uf_CBB AS ImgCBB, ut_CFD.uf_SelloDigital AS SelloDigital, ut_CFDinfo.uf_noCertificado AS CertificadoEmisor  FROM  EdoProv  INNER JOIN  (Ciudad INNER JOIN (Domicilio INNER JOIN (Cliente INNER JOIN (((Comprobante LEFT JOIN qrySumOtrosImpuestosLocales ON Comprobante.Sys_PK = qrySumOtrosImpuestosLocales.FK_Comprobante) INNER JOIN (blockdocumentos INNER JOIN ut_CFDinfo ON blockdocumentos.uf_CFDI_info=ut_CFDinfo.Sys_PK) ON Comprobante.block=blockdocumentos.Sys_PK) INNER JOIN ut_CFD ON Comprobante.Sys_PK=ut_CFD.uf_IVenta) ON Cliente.Sys_PK = Comprobante.Cliente) ON Domicilio.Sys_PK = Cliente.Domicilio1) ON Ciudad.Sys_PK = Domicilio.ICiudad)  ON  EdoProv.Sys_PK=Ciudad.Estado WHERE ut_CFD.uf_Tipo=3 AND Comprobante.Documento=3 AND Comprobante.Sys_PK = @pPrimaryKey;", '"'));
                    addDTemplate(p.connection, p.sys_PK, "DatosOperacion", "Select DatosOperacion.NumeroInstrumentoNotarial,DatosOperacion.FechaInstNotarial,DatosOperacion.MontoOperacion,DatosOperacion.Subtotal, DatosOperacion.IVA AS ImporteIVA From DatosOperacion RIGHT JOIN Comprobante ON DatosOperacion.Sys_PK = Comprobante.FK_Operacion WHERE Comprobante.sys_pk = @pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Detalle", "SELECT DComprobante.Cantidad AS Cantidad, Producto.Descripcion, DComprobante.Unidad, DComprobante.Precio, (DComprobante.Cantidad*DComprobante.Precio) AS Importe FROM Comprobante INNER JOIN (DComprobante INNER JOIN Producto ON DComprobante.IProducto = Producto.Sys_PK) ON Comprobante.Sys_PK = DComprobante.FKComprobante WHERE Comprobante.Documento=3 AND Comprobante.Sys_PK=@pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "DomicilioExpedicion", "SELECT Domicilio.Colonia, Domicilio.DirCalle AS Calle,Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Notas, Domicilio.CPostal, Pais.Nombre AS Pais, EdoProv.Nombre AS Estado, Ciudad.Nombre AS Ciudad FROM Pais INNER JOIN (EdoProv INNER JOIN (Ciudad INNER JOIN Domicilio ON Ciudad.Sys_PK=Domicilio.ICiudad) ON EdoProv.Sys_PK=Ciudad.Estado) ON Pais.Sys_PK=EdoProv.IPais WHERE Domicilio.Sys_PK=(SELECT iif(Emisor.DFiscalComoDExpedicion,Emisor.DomicilioFiscal,Emisor.DomicilioExpedicion) AS pk FROM Emisor where Emisor.sys_PK=1;)");
                    addDTemplate(p.connection, p.sys_PK, "Emisor", "SELECT Emisor.uf_Logo AS Logo, Emisor.CURP, Emisor.eMail, Emisor.Fax, Emisor.NombreComercial, Emisor.NombreFiscal, Emisor.Notas, Emisor.RFC, Emisor.Telefono, Domicilio.DirCalle, Domicilio.DirNoExt, Domicilio.DirNoInt, Domicilio.Colonia, Domicilio.Cpostal, Ciudad.Nombre, EdoProv.Nombre, Pais.Nombre FROM Pais INNER JOIN ((EdoProv INNER JOIN Ciudad ON EdoProv.Sys_PK = Ciudad.Estado) INNER JOIN (Domicilio INNER JOIN Emisor ON Domicilio.Sys_PK = Emisor.DomicilioFiscal) ON Ciudad.Sys_PK = Domicilio.Iciudad) ON Pais.Sys_PK = EdoProv.Ipais;");
                    addDTemplate(p.connection, p.sys_PK, "EmisorDatos", "select Adscripcion, curp, edoprov.Nombre, NumeroNotaria from (emisor inner join (domicilio inner join (ciudad inner join edoprov ON ciudad.estado = edoprov.sys_pk) on domicilio.iciudad = ciudad.sys_pk) on  domicilio.sys_pk= emisor.domiciliofiscal);");
                    addDTemplate(p.connection, p.sys_PK, "Enajenantes", "SELECT UCase ('Nombre: '  &  Nombre &  ' ' & ApellidoPaterno & ' ' & ApellidoMaterno & '. RFC: ' & RFC & '. CURP: ' & CURP & '. Porcentaje: ' & IIF(ISNULL(Porcentaje), 100, Porcentaje) & '%') AS Enajenante FROM (DatosEnajenante INNER JOIN (OperacionEnajenante INNER JOIN (DatosOperacion INNER JOIN Comprobante ON DatosOperacion.Sys_PK = Comprobante.FK_Operacion) ON OperacionEnajenante.FK_Operacion = DatosOperacion.Sys_PK) ON DatosEnajenante.sys_pk = OperacionEnajenante.fk_enajenante)  WHERE Comprobante.sys_pk =@pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "Inmuebles", "SELECT UCase ('Tipo Inmueble: '  & TipoInmueble &  '. Calle:  '  & Calle & '. No exterior: ' &NoExterior& '. No Interior:' &NoInterior& '. Colonia:'&Colonia& '. Localidad:'&Localidad&'. Referencia:' &Referencia& '. Municipio:' &Municipio& '. Estado:' & EdoProv.Nombre & '. Pais:' & Pais.Nombre & '. Código postal:' &CodigoPostal ) AS Inmueble from (((DOperacion INNER JOIN Pais ON DOperacion.Pais = Pais.Sys_PK) INNER JOIN EdoProv ON DOperacion.Estado = EdoProv.Sys_PK) INNER JOIN (DatosOperacion INNER JOIN Comprobante ON DatosOperacion.Sys_PK = Comprobante.FK_Operacion) ON doperacion.FK_Operacion =DatosOperacion.Sys_PK)  WHERE Comprobante.sys_pk =@pPrimaryKey;");
                    addDTemplate(p.connection, p.sys_PK, "regimen", "Select regimen From Regimenemisor;");
                    addDTemplate(p.connection, p.sys_PK, "RetImpuestosLocales", "Select (Tasa&'% '&Nombre) AS Nombre, (Importe*-1) AS Importe From OtrosImpuestosLocales Where FK_Comprobante=@pPrimaryKey AND Importe<0;");
                    addDTemplate(p.connection, p.sys_PK, "trasImpuestosLocales", "Select (Tasa&'% '&Nombre) AS Nombre, Importe From OtrosImpuestosLocales Where FK_Comprobante=@pPrimaryKey AND Importe>0;");
                }
                return true;
            }
            catch (Exception ex)
            {
                msg(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Inserts or updates one named query under a template. The row is keyed by Nombre together
        /// with IPlantilla, so the same query name can exist under several templates, and a rerun
        /// replaces SqlInfo in place.
        /// </summary>
        private Boolean addDTemplate(OleDbConnection cnn, long pkTemplate, String name, String sql)
        {
            bool exito;
            DPlantilla dp = new DPlantilla();

            dp = new DPlantilla();
            dp.addNew();
            dp.connection = cnn;
            // Single quotes in the name are doubled before it goes into the filter text, and a
            // null name is treated as empty. For example, O'Brien becomes O''Brien. The template
            // key is a number and is concatenated as is.
            if (!dp.load("Nombre='" + (name ?? "").Replace("'", "''") + "' AND IPlantilla=" + pkTemplate))
            {
                dp.addNew();
            }
            // These fields are set after load, so a found row is overwritten with the current
            // values. A new row gets the same three fields before it is saved.
            dp.IPlantilla = pkTemplate;
            dp.Nombre = name;
            dp.SqlInfo = sql;
            exito = dp.update();
            dp = null;
            return exito;
        }

        /// <summary>
        /// Thin wrapper over Path.Combine; used only to resolve copyFolder.
        /// </summary>
        private String join(String spath, String sname)
        {
            return Path.Combine(spath, sname);
        }
        /// <summary>
        /// Copies only when the target does not exist; an existing file is never touched.
        /// </summary>
        private void copyFile(String source, String target)
        {
            copyFile(source, target, false);
        }
        /// <summary>
        /// The target is never overwritten without a backup. With replaceAndBK set, the current
        /// target is first copied to target + "_" + date + ".bk" + numRespaldo and then replaced.
        /// For example, Factura.tdf becomes Factura.tdf_05032014.bk6. A second run on the same day
        /// overwrites that backup, because the backup copy also uses overwrite = true.
        /// </summary>
        private void copyFile(String source, String target, Boolean replaceAndBK)
        {
            try
            {
                if (File.Exists(target)) // existe el archivo de destino?
                {
                    if (replaceAndBK)
                    {   // ment: sacar un backup y hacer el reemplazo del archivo... agregarles el sufijo
                        // The date suffix is fixed when the form is created, so every backup made
                        // in one run carries the same date even if the run crosses midnight.
                        File.Copy(target, target + sufijoRespaldo + ".bk" + numRespaldo.Trim(), true);
                        File.Copy(source, target, true);
                    }
                    // Without replaceAndBK, an existing target is left as it is and the source is
                    // not even opened, so a missing source goes unnoticed in that case.
                    return;
                }
                // This overload throws if the target appears between the Exists check and the
                // copy. Like every other error here, that is logged and marks errors instead of
                // propagating.
                File.Copy(source, target);
            }
            catch (Exception ex)
            {
                msg(ex.Message);
                this.errors = true;
            }
        }
        /// <summary>
        /// Creates the folder if it is absent. CreateDirectory also creates any missing parents.
        /// Errors are logged and set the errors flag.
        /// </summary>
        private void makeFolder(String spath)
        {
            try
            {
                if (Directory.Exists(spath))
                {   //ment: carpeta existe
                    return;
                }
                Directory.CreateDirectory(spath);
            }
            catch (Exception ex)
            {
                msg(ex.Message);
                this.errors = true;
            }
        }
        /// <summary>
        /// Runs one non-query statement and reports success. It never throws, which is what lets
        /// updateDataBase continue past statements that fail on an already upgraded database.
        /// </summary>
        private Boolean execute(OleDbCommand ocmd)
        {
            try
            {
                ocmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                msg(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Opens a Jet connection to the given .dge file, or returns null after logging the cause.
        /// The caller must close a connection that is returned.
        /// </summary>
        private OleDbConnection getConnection(String datasource)
        {
            try
            {
                OleDbConnectionStringBuilder c = new OleDbConnectionStringBuilder();
                c.Provider = oledbDefaultDriver;
                c.DataSource = datasource;
                OleDbConnection cnn = new OleDbConnection();
                cnn.ConnectionString = c.ConnectionString;
                cnn.Open();
                // Open either succeeds or throws, so this branch is a second guard; it also
                // returns null.
                if (cnn.State != ConnectionState.Open)
                {
                    msg("Error al abrir conexión con " + datasource);
                    return null;
                }
                return cnn;
            }
            catch (Exception ex)
            {
                msg(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Appends to the in-memory log with a ddMMyyyyHHmmss timestamp prefix. Entries are not
        /// separated, so consecutive messages run together, as in
        /// "05032014153000&gt;&gt;first05032014153001&gt;&gt;second".
        /// </summary>
        private void msg(String s)
        {
            slog += DateTime.Now.ToString("ddMMyyyyHHmmss>>") + s;
        }
        /// <summary>
        /// Closing the only form ends the whole application. This is how the tool exits after Load
        /// calls Close.
        /// </summary>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.pb = new ProgressBar();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(115, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Actualizando sistema...";
            // 
            // pb
            // 
            this.pb.Location = new Point(13, 36);
            this.pb.Name = "pb";
            this.pb.Size = new Size(309, 17);
            this.pb.TabIndex = 1;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(342, 78);
            this.Controls.Add(this.pb);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmMain";
            this.Text = "Configuración";
            this.Load += new EventHandler(this.frmMain_Load);
            this.FormClosed += new FormClosedEventHandler(this.frmMain_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
