// The one short example of FactuDesk's library parts. It does the main program's part: it opens a company's
// database, creates the library objects as the main program would (its settings are in App.config) and runs
// the job named on its command line, one case per job:
//   example.exe TRABAJO [ARGUMENTOS...]
using System;
using System.Configuration;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Ejemplo
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Uso: example.exe TRABAJO [ARGUMENTOS...]");
                return 1;
            }
            string trabajo = args[0];
            if (trabajo == "ocultarClave")
            {
                // La contraseña de un certificado como se guarda en ut_CFDInfo.uf_Clave (cMain.DecryptString la lee).
                Console.WriteLine(new HiddenKey.cHKey(Ajuste("LlaveOculta", "")).Encrypt(args[1]));
                return 0;
            }

            string recursos = Ajuste("RutaRecursos", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FactuDesk"));
            string empresa = Ajuste("Empresa", Path.Combine(recursos, "EJFACTUDESK01"));
            using (OleDbConnection cnn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(empresa, "database.dge")))
            {
                cnn.Open();
                CFDFunctions.cMain main = new MainEjemplo();
                PrepararCFDFunctions(main, cnn, recursos);
                CFDFunctions.cGenCFDI cfdi = CrearGenCFDI(main);
                long pk = args.Length > 1 ? long.Parse(args[1]) : 0;
                UIInvoice.cMain ui = new UIInvoice.cMain();
                ui.SetObjects(cnn, main, cfdi);

                switch (trabajo)
                {
                    // UIInvoice: los diálogos de facturación; el argumento, cuando lo hay, es la clave del registro.
                    case "agregarCliente": Console.WriteLine("Cliente: " + ui.agregarCliente()); return 0;
                    case "modificarCliente": Console.WriteLine("Modificado: " + ui.modificarCliente(pk)); return 0;
                    case "eliminarCliente": Console.WriteLine("Eliminado: " + ui.eliminarCliente(pk)); return 0;
                    case "agregarProducto": Console.WriteLine("Producto: " + ui.agregarProducto()); return 0;
                    case "modificarProducto": Console.WriteLine("Modificado: " + ui.modificarProducto(pk)); return 0;
                    case "eliminarProducto": Console.WriteLine("Eliminado: " + ui.eliminarProducto(pk)); return 0;
                    case "crearFactura": Console.WriteLine("Factura: " + ui.crearFactura()); return 0;
                    case "crearNotaCredito": Console.WriteLine("Nota de crédito: " + ui.crearNotaCredito()); return 0;
                    case "crearRecibo":
                        // crearRecibo [0|1|2]: un recibo (Documento 3) simple, de honorarios o de arrendamiento.
                        Console.WriteLine("Recibo: " + ui.crearRecibo(3, (UIInvoice.cMain.tipoRecibo)pk));
                        return 0;
                    case "ModificarComprobante": Console.WriteLine("Modificado: " + ui.ModificarComprobante(pk)); return 0;
                    case "CancelarComprobante": Console.WriteLine("Cancelado: " + ui.CancelarComprobante(pk)); return 0;
                    case "CatalogoBlockDocumentos": ui.CatalogoBlockDocumentos(); return 0;
                    case "CatalogoCiudades": ui.CatalogoCiudades(); return 0;
                    case "CatalogoDivisas": ui.CatalogoDivisas(); return 0;
                    case "Mostrar_AtributosAdicionales":
                    case "Editar_AtributosAdicionales":
                        return atributosAdicionales(ui, pk, trabajo == "Editar_AtributosAdicionales") ? 0 : 1;
                    // CFDFunctions y dravodor.edicom: el argumento es la clave del comprobante (Comprobante.Sys_PK).
                    case "obtenerFacturaElectronica":
                        Console.WriteLine("ut_CFD timbrado: " + cfdi.obtenerFacturaElectronica(pk));
                        return 0;
                    case "timbrarSeleccionado":
                        Console.WriteLine("Resultado del timbrado: " + cfdi.timbrarSeleccionado(pk));
                        return 0;
                    case "cancelarCFDI":
                        Console.WriteLine("Cancelado: " + cfdi.cancelarCFDI(pk));
                        return 0;
                    case "retenciones":
                        // CFDIRetencionesPagos: la ventana de constancias de retenciones con su cMain, como lo prepara el programa principal.
                        Application.Run(new CFDIRetencionesPagos.UI.brwCFDIRetYPagos(new CFDIRetencionesPagos.UI.cMain { Conexion = cnn, LlaveOculta = Ajuste("LlaveOculta", ""), RutaXSLT = Path.Combine(recursos, "CFDI", "xslt") }));
                        return 0;
                    case "recuperarCFDI":
                        string archivo = recuperarCFDI(main, pk);
                        if (archivo == null) return 1;
                        if (args.Length > 2) File.Copy(archivo, args[2], true);
                        Console.WriteLine("CFDI recuperado: " + (args.Length > 2 ? args[2] : archivo));
                        return 0;
                }
            }
            Console.Error.WriteLine("Trabajo desconocido: " + trabajo);
            return 1;
        }

        /// <summary>
        /// Muestra, o edita y guarda, los atributos adicionales (forma, condiciones y método de pago,
        /// cuenta) del comprobante, como lo hace el programa principal.
        /// </summary>
        public static bool atributosAdicionales(UIInvoice.cMain ui, long pkComprobante, bool editar)
        {
            EDOInvoice.Comprobante c = new EDOInvoice.Comprobante();
            c.connection = ui.connection;
            if (!c.loadBySys_PK(pkComprobante))
            {
                ui.showMsg("No se encontró el comprobante. " + c.lastError, MessageBoxIcon.Exclamation);
                return false;
            }
            UIInvoice.cMain.structAtributosAdicionales a = new UIInvoice.cMain.structAtributosAdicionales();
            a.FormaDePago = ui.stringFieldValue(c, "XMLFormaPago");
            a.CondicionesDePago = ui.stringFieldValue(c, "XMLCondicionesPago");
            a.MetodoDePago = ui.stringFieldValue(c, "XMLMetodoPago");
            a.NumeroDeCuenta = ui.stringFieldValue(c, "XMLNumeroCuentaPago");
            a.Total = (decimal)(c.Subtotal - c.Descuentos + c.Impuesto1 + c.Impuesto2 + c.IEPS + c.ISH - c.RetencionISR - c.RetencionIVA);
            CFDFunctions.cOtrosImpuestosLocales locales = new CFDFunctions.cOtrosImpuestosLocales();
            locales.connection = ui.connection;
            if (!locales.load(pkComprobante))
            {
                ui.showMsg("No se leyeron los impuestos locales del comprobante. " + locales.lastErr, MessageBoxIcon.Exclamation);
                return false;
            }
            a.Total += (decimal)(locales.TotaldeTraslados - locales.TotaldeRetenciones);
            if (!editar)
            {
                ui.Mostrar_AtributosAdicionales(a);
                return true;
            }
            a = ui.Editar_AtributosAdicionales(a);
            if (!a.OK)
                return false;
            c.field("XMLFormaPago").value = a.FormaDePago;
            c.field("XMLCondicionesPago").value = a.CondicionesDePago;
            c.field("XMLMetodoPago").value = a.MetodoDePago;
            c.field("XMLNumeroCuentaPago").value = a.NumeroDeCuenta;
            Console.WriteLine("Atributos guardados: " + c.update());
            return true;
        }

        /// <summary>Valor de App.config, o el predeterminado cuando falta o está vacío.</summary>
        public static string Ajuste(string nombre, string predeterminado)
        {
            string valor = ConfigurationManager.AppSettings[nombre];
            return string.IsNullOrEmpty(valor) ? predeterminado : valor;
        }

        /// <summary>El objeto principal de CFDFunctions para la empresa abierta, como lo prepara el programa principal.</summary>
        public static void PrepararCFDFunctions(CFDFunctions.cMain main, OleDbConnection cnn, string rutaRecursos)
        {
            main.setObjects(cnn, rutaRecursos, Ajuste("LlaveOculta", ""));
        }

        /// <summary>El generador de CFDI sobre el objeto principal (emisor cargado, tasa de ISH de App.config).</summary>
        public static CFDFunctions.cGenCFDI CrearGenCFDI(CFDFunctions.cMain main)
        {
            CFDFunctions.cGenCFD gcfd = new CFDFunctions.cGenCFD();
            if (!gcfd.setObjects(main))
                throw new InvalidOperationException(gcfd.lastError);
            gcfd.pISH = double.Parse(Ajuste("TasaISH", "0"), CultureInfo.InvariantCulture);
            CFDFunctions.cGenCFDI cfdi = new CFDFunctions.cGenCFDI();
            cfdi.setObjects(gcfd);
            return cfdi;
        }

        /// <summary>
        /// Pide al PAC el CFDI timbrado del comprobante (referencia: RFC emisor, GUID de ut_CFD, RFC receptor)
        /// y devuelve la ruta del archivo recuperado, o null.
        /// </summary>
        public static string recuperarCFDI(CFDFunctions.cMain main, long pkVenta)
        {
            EDOInvoice.ut_CFD cfd = new EDOInvoice.ut_CFD();
            cfd.connection = main.connection;
            geCFD.cCFDI sellado = new geCFD.cCFDI();
            if (!cfd.load("uf_IVenta=" + pkVenta) || !sellado.loadByXMLFile(main.getCFDFileName(pkVenta) + ".xml"))
            {
                main.showMsg("El comprobante no tiene un CFDI generado. " + cfd.lastError + sellado.lastError, MessageBoxIcon.Exclamation);
                return null;
            }
            string archivo = main.PAC_edicom.recuperarCFDI(sellado.Emisor.rfc, sellado.Receptor.rfc, cfd.sys_GUID);
            if (string.IsNullOrEmpty(archivo))
            {
                main.showMsg("Error al recuperar el CFDI. " + main.PAC_edicom.ErrDesc, MessageBoxIcon.Exclamation);
                return null;
            }
            return archivo;
        }

        /// <summary>Cada mensaje de las bibliotecas va a la consola y, salvo MensajesEnVentana = 0, a una ventana.</summary>
        private class MainEjemplo : CFDFunctions.cMain
        {
            public override void showMsg(string m, MessageBoxIcon icon)
            {
                Console.WriteLine(m);
                if (Ajuste("MensajesEnVentana", "1") != "0")
                    base.showMsg(m, icon);
            }
        }
    }
}
