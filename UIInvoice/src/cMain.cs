/*
 * Holds the shared OleDb connection, number and date formats and tax percentages, and opens the
 * modal dialogs for customers, products and the invoice, credit-note and receipt documents,
 * copying those settings into each form before showing it. SetObjects has to run first, since
 * every query and dialog here uses connection, and CancelarComprobante also calls CFDFunct and
 * cfdi. The create methods return the key the dialog reports, or 0 when it closes without OK; the
 * edit and delete methods return true only after a confirmed change. Cancelling runs inside a
 * transaction, ModificarComprobante picks the edit dialog from the stored Documento and Sys_Info,
 * and the ...EnUso helpers report whether a row is still referenced elsewhere.
 */
using System;
using System.Data.OleDb;
using System.Data;
using CFDFunctions;

namespace UIInvoice
{
    /// <summary>
    /// Document dialogs get this same instance through uimain, but the tax and format values are
    /// copied into each form when it is built, so changing these fields later does not reach a form
    /// that is already open.
    /// </summary>
    public class cMain
    {
        /// <summary>
        /// Null until SetObjects runs; until then every method that queries hands a null connection
        /// to its record objects and dialogs.
        /// </summary>
        public OleDbConnection connection;
        /// <summary>
        /// Used by the invoice and credit-note create dialogs and by CancelarComprobante to find
        /// the kind of comprobante and to update the log for the CFD kind.
        /// </summary>
        public CFDFunctions.cMain CFDFunct;
        /// <summary>
        /// Only CancelarComprobante uses this, and only for a comprobante of the CFDI kind.
        /// </summary>
        public cGenCFDI cfdi;

        /// <summary>
        /// número de decimales para todos los números
        /// </summary>
        public int DecNumero = 6;
        /// <summary>
        /// formato para los códigos de productos
        /// </summary>
        public string FormatoCodigo = "000000"; 
        /// <summary>
        /// Formatto de currency para todos los importes
        /// </summary>
        public string FormatoCurrency = "$ #,#.00"; 
        /// <summary>
        /// formato a utilizar para todas las fechas
        /// </summary>
        public string FormatDate = "dd/MM/yyyy";
        /// <summary>
        /// % Unidad predeterminada para los Recibos
        /// </summary>
        public string UnidadPredRecibo;
        /// <summary>
        /// % Unidad predeterminada para Facturas, Notas de Crédito y Resumen de Facturas
        /// </summary>
        public string UnidadPredFacYNCredito_Resumen;
        /// <summary>
        /// % IVA de Retención
        /// </summary>
        public double RstIVA = 10.67;
        /// <summary>
        /// % ISR de Retención
        /// </summary>
        public double RstISR = 10;
        /// <summary>
        /// % ImpIVA de Impuestos
        /// </summary>
        public double ImpIVA = 16;
        /// <summary>
        /// % IEPS
        /// </summary>
        public double pIEPS = 0.00;
        /// <summary>
        /// % ISH
        /// </summary>
        public double pISH = 0.00;

        /// <summary>
        /// Nombre de la aplicación en el mensaje
        /// </summary>
        public string applicationName = "FactuDesk";


        /// <summary>
        /// Returns this same instance, not a copy, so changes made through the result are seen by
        /// every holder of it.
        /// </summary>
        public cMain getcMain()
        {
            return this;
        }

        /// <summary>
        /// Metodo para establesecr objetos desde la librería UIPublic
        /// </summary>
        /// <param name="cnn"></param>
        public void SetObjects(OleDbConnection cnn, CFDFunctions.cMain oCFDFunct, CFDFunctions.cGenCFDI oCFDI)
        {
            // The three objects are kept by reference; callers keep ownership of the connection,
            // and nothing here opens or closes it.
            this.connection = cnn;
            this.CFDFunct = oCFDFunct;
            this.cfdi = oCFDI;
        }

        /// <summary>
        /// Elimina un cliente seleccionado
        /// </summary>
        /// <param name="PKCliente">Llave de cliente a eliminar</param>
        /// <returns>true si se cancela correctamente, false si hay errores</returns>
        public bool eliminarCliente(Int64 PKCliente)
        {
            // Both record objects share this instance's connection; the client is loaded first so
            // its Domicilio1 key is known before anything is deleted.
            EDOInvoice.Cliente Cliente = new EDOInvoice.Cliente();
            Cliente.connection = this.connection;
            EDOInvoice.Domicilio Domicilio = new EDOInvoice.Domicilio();
            Domicilio.connection = this.connection;            

            try
            {
                if (Cliente.loadBySys_PK(PKCliente))
                {
                    if (System.Windows.Forms.MessageBox.Show("Desea eliminar el cliente seleccionado?",
                                "Eliminar", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // A client whose Domicilio1 address cannot be loaded is left in place, and
                        // false is returned without any message.
                        if (Domicilio.loadBySys_PK(Cliente.Domicilio1))
                        {
                            // The address row is deleted before the client row; the two deletes
                            // are separate calls with no transaction around them.
                            Domicilio.delete(Cliente.Domicilio1);
                            Cliente.delete(PKCliente);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Error al cargar datos del cliente", "Eliminar Cliente",
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
                // Reached only when the user answers No to the confirmation.
                return false;
            }
            catch (System.SystemException ex)
            {
                System.Windows.Forms.MessageBox.Show("Ocurrio un error al borrar Cliente " + ex.Message, "Eliminar Cliente",
                                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Despliega ventana para agregar nuevo cliente
        /// </summary>
        /// <returns></returns>
        public Int64 agregarCliente()
        {
            // The dialog does the insert itself; this method only passes settings, starts a blank
            // record and reads the resulting key.
            dlgCliente frm = new dlgCliente();
            frm.connection = connection;
            frm.FormatoCodigo = FormatoCodigo;

            frm.addNew();

            frm.ShowDialog();

            // ButtonOk is read after the modal ShowDialog returns, so it reflects how the user
            // left the form; Close then releases it.
            if (frm.ButtonOk)
            {
                frm.Close();                
                return frm.PKCliente;
            }
            else
            {
                frm.Close();
                return 0;
            }
        }

        /// <summary>
        /// Abre ventana para modificar datos del cliente seleccionado
        /// </summary>
        /// <param name="PKCliente">Sys_PK del cliente a modificar</param>
        /// <returns></returns>
        public bool modificarCliente(Int64 PKCliente)
        {
            // Edit must load the client before the form is shown; when it fails the dialog is
            // never displayed and false is returned.
            dlgCliente frm = new dlgCliente();
            frm.connection = connection;
            frm.FormatoCodigo = FormatoCodigo;            

            if (frm.Edit(PKCliente))
            {
                frm.ShowDialog();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Ocurrio un error al cargar datos del cliente", "Modificar Cliente",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }

            // True means the user confirmed the dialog; whether the save inside it succeeded is up
            // to dlgCliente.
            if (frm.ButtonOk)
            {
                frm.Close();
                return true;
            }
            else
            {
                frm.Close();
                return false;
            }
        }

        /// <summary>
        /// Elimina el producto seleccionado
        /// </summary>
        /// <param name="PKProducto">SYS_PK del producto a eliminar</param>
        /// <returns></returns>
        public bool eliminarProducto(Int64 PKProducto)
        {
            // The product is loaded first so a missing key is reported as a load error instead of
            // a silent delete of nothing.
            EDOInvoice.Producto Producto = new EDOInvoice.Producto();
            Producto.connection = this.connection;
            
            try
            {
                if (Producto.loadBySys_PK(PKProducto))
                {
                    if (System.Windows.Forms.MessageBox.Show("Desea eliminar el producto seleccionado?",
                            "Eliminar Producto", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Yes)
                    {
                        Producto.delete(PKProducto);
                        return true;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Error al cargar datos del producto", "Eliminar Producto",
                                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
                // Reached only when the user answers No to the confirmation.
                return false;
            }
            catch (System.SystemException ex)
            {
                System.Windows.Forms.MessageBox.Show("Ocurrio un error al borrar producto " + ex.Message, "Eliminar Producto",
                                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }            
        }

        /// <summary>
        /// Despliega ventana para agregar nuevo producto
        /// </summary>
        /// <returns></returns>
        public Int64 agregarProducto()
        {
            // The product form receives the IVA percentage, code format, decimal count and
            // currency format before addNew starts a blank record.
            dlgProducto frm = new dlgProducto();
            frm.connection = connection;

            frm.ImpIVA = ImpIVA; //% IVA
            frm.FormatoCodigo = FormatoCodigo; //% Formato de código
            frm.numDec = DecNumero; //% Número de cifras Decimales
            frm.FormatoCurrency = FormatoCurrency; //% Formato de Currency

            frm.addNew();

            frm.ShowDialog();

            if (frm.ButtonOk)
            {
                frm.Close();
                return frm.PKProducto;
            }
            else
            {
                frm.Close();
                return 0;
            }
        }

        /// <summary>
        /// Abre ventana para modificar datos del producto seleccionado
        /// </summary>
        /// <param name="PKProducto">Sys_PK del Producto a modificar</param>
        /// <returns></returns>
        public bool modificarProducto(Int64 PKProducto)
        {
            // Unlike agregarProducto, ImpIVA is not copied into the form here; only the formats
            // and decimal count are.
            dlgProducto frm = new dlgProducto();
            frm.connection = connection;

            frm.FormatoCurrency = FormatoCurrency; //% Formato de Currency
            frm.numDec = DecNumero; //% Número de cifras Decimales
            frm.FormatoCodigo = FormatoCodigo; //% Formato de código

            if (frm.Edit(PKProducto))
            {
                frm.ShowDialog();               
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Ocurrio un error al cargar datos del producto", "Modificar Producto",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }

            // True only when the user closed the dialog with OK after a successful Edit load.
            if (frm.ButtonOk)
            {
                frm.Close();
                return true;
            }
            else
            {
                frm.Close();
                return false;
            }
        }
        
        /// <summary>
        /// Abre ventana para generar Factura
        /// </summary>
        /// <returns>PKFactura, 0 para cancelar</returns>
        public Int64 crearFactura()
        {
            // Documento 1 selects the invoice mode of the shared invoice and credit-note dialog;
            // all tax percentages are copied from the fields of this instance.
            dlgNCreditoFactura frm = new dlgNCreditoFactura();
            frm.CFDFunct = this.CFDFunct;
            frm.connection = this.connection;
            frm.uimain = this;
            frm.Documento = 1; //% Factura
            frm.DocActual = "Factura";
            frm.FormatCurrency = FormatoCurrency; //% Formato de Currency
            frm.numDec = DecNumero; //% Número de cifras Decimales
            // BlockDocumento returns the lowest Sys_PK among the blocks for this Documento, for
            // example 4 when blocks 4 and 7 exist, or 0 when none exist.
            frm.BlockDoc = BlockDocumento(1); //% Busca en la DB el primer bloqueo activo
            frm.FormatoCodigo = this.FormatoCodigo; //% Formato de código
            frm.ImpIVA = this.ImpIVA; //% IVA
            frm.pIEPS = this.pIEPS; //% IEPS
            frm.pISH = this.pISH; //% ISH
            frm.pRetISR = this.RstISR; //% ISR Retención
            frm.pRetIVA = this.RstIVA; //% IVA Retención
            frm.dtpFecha.CustomFormat = FormatDate; //% Fecha

            frm.addNew();
            frm.showButtons();
            frm.ShowDialog();
            
            // This dialog exposes ButtonOK with a capital K, unlike the client and product
            // dialogs; PKComprobante is the key of the saved document.
            if (frm.ButtonOK)
            {
                frm.Close();
                return frm.PKComprobante;
            }
            else
            {
                frm.Close();
                return 0;
            }
        }

        /// <summary>
        /// Abre ventana para generar Nota de Crédito
        /// </summary>
        /// <returns>PKNCredito, 0 para cancelar</returns>
        public Int64 crearNotaCredito()
        {
            // Same setup as crearFactura but with Documento 2; here showButtons is called before
            // addNew, while crearFactura calls it after.
            dlgNCreditoFactura frm = new dlgNCreditoFactura();
            frm.connection = this.connection;
            frm.uimain = this;
            frm.Documento = 2; //% Nota de Crédito
            frm.DocActual = "Nota de Crédito";
            frm.FormatCurrency = FormatoCurrency; //% Formato de Currency
            frm.numDec = DecNumero; //% Número de cifras Decimales
            frm.BlockDoc = BlockDocumento(2); //% Busca en la DB el primer bloqueo activo
            frm.CFDFunct = this.CFDFunct;
            frm.dtpFecha.CustomFormat = FormatDate; //% Fecha
            frm.FormatoCodigo = this.FormatoCodigo; //% Formato de código
            frm.ImpIVA = this.ImpIVA; //% IVA
            frm.pIEPS = this.pIEPS; //% IEPS
            frm.pISH = this.pISH; //% ISH
            frm.pRetISR = this.RstISR; //% ISR Retención
            frm.pRetIVA = this.RstIVA; //% IVA Retención
            frm.showButtons(); //% Muestra los botones Ok y Cancelar           

            frm.addNew();

            frm.ShowDialog();
            
            // Returns the new credit note's PKComprobante on OK, otherwise 0.
            if (frm.ButtonOK)
            {
                frm.Close();
                return frm.PKComprobante;
            }
            else
            {
                frm.Close();
                return 0;
            }
        }
        
        /// <summary>
        /// Shortcut that opens the receipt dialog with tipoRecibo.Ninguno.
        /// </summary>
        public Int64 crearRecibo(Int64 TipoDoc) 
        {
            return this.crearRecibo(TipoDoc, tipoRecibo.Ninguno);
        }

        /// <summary>
        /// Values handed to dlgRecibo.setTipoRecibo; Ninguno is what the single-argument
        /// crearRecibo passes.
        /// </summary>
        public enum tipoRecibo {
            Ninguno = 0,
            Honorarios = 1,
            Arrendamiento = 2
        }

        /// <summary>
        /// TipoDoc is used both as the form's Documento and to look up its block, so the receipt
        /// dialog can also produce documents of type 1 or 2.
        /// </summary>
        public Int64 crearRecibo(Int64 TipoDoc, tipoRecibo tipoDeRecibo)
        {
            UIInvoice.dlgRecibo frm = new UIInvoice.dlgRecibo();
            frm.connection = this.connection;
            frm.uimain = this; //% Se contine a si mismo para utilizar sus métodos
            frm.Documento = TipoDoc;
            frm.numDec = DecNumero;
            frm.FormatCurrency = FormatoCurrency;
            // Convert.ToInt32 throws OverflowException when TipoDoc is outside the int range,
            // before the dialog is shown.
            frm.BlockDoc = BlockDocumento(Convert.ToInt32(TipoDoc));
            
            frm.FormatoCodigo = FormatoCodigo; //% Formato del código
            frm.setTipoRecibo(tipoDeRecibo);
            frm.RstISR = RstISR; //% ISR de Retención
            frm.RstIVA = RstIVA; //% IVA de Retención
            frm.ImpIVA = ImpIVA; //% IVA de Impuestos
            frm.pIEPS = pIEPS; //% IEPS
            frm.pISH = pISH; //% ISH
            //% Asigna el nombre del documento
            switch (TipoDoc)
            {
                // Types 1 and 2 also turn flagBtnNotario off; type 3 leaves it at the form's
                // value, and any other type sets no DocActual at all.
                case 1:
                    frm.DocActual = "Factura";
                    frm.flagBtnNotario = false;
                    break;
                case 2:
                    frm.DocActual = "Nota de crédito";
                    frm.flagBtnNotario = false;
                    break;
                case 3:
                    frm.DocActual = "Recibo";
                    break;
            }
            // The date format is set before addNew, after all other settings have been copied.
            frm.dtpFecha.CustomFormat = FormatDate;
            frm.addNew();
            frm.ShowDialog();            

            if (frm.ButtonOK)
            { 
                frm.Close();
                // The key is read from the form's PKRecibio field; 0 is returned when the user
                // cancels.
                return frm.PKRecibio;
            }
            else
            { 
                frm.Close();
                return 0;
            }
        }

        /// <summary>
        /// Always opens the receipt dialog as Documento 3 titled Recibo, even when
        /// ModificarComprobante routes a RESUMEN invoice or credit note here; no block is looked up
        /// when editing.
        /// </summary>
        public bool modificarRecibo(Int64 PKRecibo)
        { 
            dlgRecibo frm = new dlgRecibo();
            frm.connection = this.connection;
            frm.uimain = this;
            frm.DocActual = "Recibo";
            frm.Documento = 3; //% Recibo
            frm.FormatCurrency = FormatoCurrency; //% Formato de Currency
            frm.numDec = DecNumero; //% Número de cifras Decimales
            frm.dtpFecha.CustomFormat = FormatDate; //% Fecha
            frm.ImpIVA = ImpIVA; //% IVA
            frm.RstISR = RstISR; //%ISR de Retención
            frm.RstIVA = RstIVA; //% IVA de Retención
            frm.pIEPS = pIEPS; //% IEPS
            frm.pISH = pISH; //% ISH
            frm.FormatoCodigo = FormatoCodigo; //% Formato del código

            // Edit loads the stored document; on failure an error is shown and the dialog is never
            // displayed.
            if (frm.Edit(PKRecibo))
            {
                frm.ShowDialog();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Ocurrio un error al cargar datos del producto", "Modificar Producto",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }

            if (frm.ButtonOK)
            {
                frm.Close();
                return true;
            }
            else
            {
                frm.Close();               
                return false;
            }
        }

        /// <summary>
        /// Opens the shared dialog in invoice mode (Documento 1) for an existing record; CFDFunct
        /// and BlockDoc are not set on the form when editing.
        /// </summary>
        public bool modificarFactura(Int64 PKFactura)
        { 
            dlgNCreditoFactura frm = new dlgNCreditoFactura();
            frm.connection = this.connection;
            frm.uimain = this;

            frm.DocActual = "Factura";
            frm.Documento = 1; //% Factura
            frm.FormatCurrency = FormatoCurrency; //% Formato de Currency
            frm.numDec = DecNumero; //% Número de cifras Decimales
            frm.dtpFecha.CustomFormat = FormatDate; //% Fecha
            frm.ImpIVA = ImpIVA; //% IVA
            frm.pIEPS = pIEPS; //% IEPS
            frm.pISH = pISH; //% ISH
            frm.pRetISR = RstISR; //% ISR Retención
            frm.pRetIVA = RstIVA; //% IVA Retención
            frm.FormatoCodigo = FormatoCodigo; //% Formato del Código
                        
            // The dialog is shown only when Edit manages to load the record.
            if (frm.Edit(PKFactura))
            {
                frm.ShowDialog();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Ocurrio un error al cargar datos del producto", "Modificar Producto",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }

            if (frm.ButtonOK)
            {
                frm.Close();
                return true;
            }
            else
            {
                frm.Close();
                return false;
            }
        }

        /// <summary>
        /// Same as modificarFactura but in credit-note mode (Documento 2) with its own error
        /// message.
        /// </summary>
        public bool modificarNotaCredito(Int64 PKNCredito)
        {
            dlgNCreditoFactura frm = new dlgNCreditoFactura();
            frm.connection = this.connection;
            frm.uimain = this;
            frm.DocActual = "Nota de Crédito";
            frm.Documento = 2; //% Nota de Crédito
            frm.FormatCurrency = FormatoCurrency; //% Formato de Currency
            frm.numDec = DecNumero; //% Número de cifras Decimales
            frm.dtpFecha.CustomFormat = FormatDate; //% Fecha
            frm.ImpIVA = ImpIVA; //% IVA
            frm.pIEPS = pIEPS; //% IEPS
            frm.pISH = pISH; //% ISH
            frm.pRetISR = RstISR; //% ISR Retención
            frm.pRetIVA = RstIVA; //% IVA Retención
            frm.FormatoCodigo = FormatoCodigo; //% Formato del Código            

            if (frm.Edit(PKNCredito))
            {
                frm.ShowDialog();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Ocurrio un error al cargar datos de la Nota de crédito", "Modificar Nota de crédito",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }

            // True only when the user left the dialog with OK.
            if (frm.ButtonOK)
            {
                frm.Close();
                return true;
            }
            else
            {
                frm.Close();
                return false;
            }
        }

        /// <summary>
        /// Marks a comprobante as cancelled: it checks the current Status, asks for confirmation,
        /// runs the step that depends on the comprobante's kind and then saves Status 99 with
        /// FechaCancelacion, all in one transaction.
        /// </summary>
        public bool CancelarComprobante(Int64 PKComprobante)
        {
            // Kept null whenever no transaction is open, so the catch block knows whether a
            // rollback is needed.
            OleDbTransaction TRAN = null;

            EDOInvoice.Comprobante comprobante = new EDOInvoice.Comprobante();
            comprobante.connection = this.connection;

            try
            {
                // FechaCancelacion is added to the record's field list before loading, and it is
                // assigned through field("FechaCancelacion") just before update.
                comprobante.addField("FechaCancelacion", OleDbType.DBTimeStamp, 0, null, false);
                //% Carga el comprobante
                if (comprobante.loadBySys_PK(PKComprobante))
                {
                    // Status 99 marks a cancelled comprobante throughout this method: it is
                    // written at the end and also passed to CambiarEstadoEnBitacora.
                    if (comprobante.Status != 99)
                    {
                        //% Busca el tipo de comprobante
                        CFDFunctions.cMain.tipoComprobante tipoComprobante = CFDFunct.tipoComprobanteDocumento(comprobante.sys_PK);

                        //% Status borrador
                        if (comprobante.Status == 0)
                        {
                            // A draft (Status 0) of the CFD or CFDI kind cannot be cancelled;
                            // drafts of the other kinds continue to the confirmation.
                            if ((tipoComprobante == CFDFunctions.cMain.tipoComprobante.CFD) || (tipoComprobante == CFDFunctions.cMain.tipoComprobante.CFDI))
                            {
                                showMsg("No es posible cancelar un documento de tipo CFD o CFDI en status borrador.", System.Windows.Forms.MessageBoxIcon.Warning);
                                return false;
                            }
                        }

                        if (System.Windows.Forms.MessageBox.Show("¿Está seguro que desea cancelar el comprobante seleccionado?", "Cancelar Comprobante",
                                 System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // The transaction is opened only after the user confirms, so answering
                            // No leaves TRAN null and changes nothing.
                            TRAN = this.connection.BeginTransaction();
                            // Status changes only in memory here; it reaches the database through
                            // update below, inside the same transaction.
                            comprobante.Status = 99;
                            comprobante.transaction = TRAN;

                            // CFD updates the log entry, and CFDI calls cancelarCFDI, both under
                            // TRAN; QRocBarras, Excepcion and any other kind go straight to the
                            // update.
                            switch (tipoComprobante)
                            {
                                case CFDFunctions.cMain.tipoComprobante.CFD:

                                    if (!CFDFunct.CambiarEstadoEnBitacora(comprobante.sys_PK, 99, TRAN))
                                    {
                                        TRAN.Rollback();
                                        TRAN = null;
                                        System.Windows.Forms.MessageBox.Show("Error al cancelar. No fue posible actualizar el estado del comprobante en la bitácora para informe mensual.",
                                            "Cancelar comprobante", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                        return false;
                                    }
                                    break;

                                case CFDFunctions.cMain.tipoComprobante.CFDI:

                                    if (!cfdi.cancelarCFDI(comprobante.sys_PK, TRAN))
                                    {
                                        TRAN.Rollback();
                                        TRAN = null;
                                        CFDFunct.showMsg("Error al cancelar CFDI.", System.Windows.Forms.MessageBoxIcon.Error);
                                        return false;
                                    }
                                    break;

                                case CFDFunctions.cMain.tipoComprobante.QRocBarras:
                                    break;
                                case CFDFunctions.cMain.tipoComprobante.Excepcion:
                                    break;
                            }

                            //% Verifica cancelación OK
                            comprobante.field("FechaCancelacion").value = Convert.ToDateTime(DateTime.Now.ToString());
                            // Before this the cancellation date was set from DateTime.Now passed
                            // through its string form, which drops fractions of a second; a commit
                            // makes the kind-specific step and this update permanent together, and
                            // a failure undoes both.
                            if (comprobante.update())
                            {
                                TRAN.Commit();
                                TRAN = null;
                                System.Windows.Forms.MessageBox.Show("Comprobante cancelado correctamente", "Cancelar comprobante", 
                                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                return true;
                            }
                            else
                            {
                                TRAN.Rollback();
                                TRAN = null;
                                System.Windows.Forms.MessageBox.Show("Error al cancelar comprobante", "Cancelar comprobante",
                                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Error. El comprobante ya ha sido cancelado anteriormente.", "Cancelar comprobante",
                                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        return false;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Error al cancelar comprobante", "Cancelar comprobante",
                                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
                // Reached only when the user answers No to the confirmation.
                return false;
            }
            catch (System.SystemException ex)
            {
                // An exception after BeginTransaction undoes any partial work; before that TRAN is
                // still null and nothing needs to be undone.
                if (TRAN != null)
                {
                    TRAN.Rollback();
                    TRAN = null;
                }
                System.Windows.Forms.MessageBox.Show("Ocurrio un error al cancelar comprobante " + ex.Message, "Cancelar comprobante",
                                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Reads Sys_Info and Documento for the key and opens the matching edit dialog, returning
        /// that dialog's result, or false when the row is missing or its Documento is not 1, 2 or
        /// 3.
        /// </summary>
        public bool ModificarComprobante(Int64 PKComprobante)
        {
             //% Busca el tipo de documento
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "SELECT Sys_Info, Documento FROM Comprobante WHERE Sys_PK=" + PKComprobante;
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.Connection = this.connection;

            // The key is placed into the SQL text as a number; the reader stays open until the two
            // values are read.
            OleDbDataReader rs = cmd.ExecuteReader();

            string tipoFactura = "";
            Int64 tipoDoc = 0;

            if (rs == null)
            {
                return false;
            }

            bool flag = false;

            if (rs.HasRows)
            {
                rs.Read();
                tipoFactura = Convert.ToString(rs.GetValue(0));
                tipoDoc = Convert.ToInt64(rs.GetValue(1));
                // Closed before the edit dialog runs its loads and saves on the same connection.
                rs.Close();

                switch (tipoDoc)
                {
                    //% Abre el formulario de modificación correcto
                    case 1: //% Factura
                        // Sys_Info equal to "RESUMEN" (exact, case-sensitive match) sends an
                        // invoice to the receipt dialog; for example Documento 1 with Sys_Info
                        // "RESUMEN" opens modificarRecibo, and any other text opens
                        // modificarFactura.
                        if (tipoFactura == "RESUMEN")
                            flag = this.modificarRecibo(PKComprobante);
                        else
                            flag = this.modificarFactura(PKComprobante);
                        break;
                    case 2: //% Nota de Crédito
                        // Credit notes follow the same rule: "RESUMEN" opens the receipt dialog,
                        // anything else the credit-note dialog.
                        if (tipoFactura == "RESUMEN")
                            flag = this.modificarRecibo(PKComprobante);
                        else
                            flag = this.modificarNotaCredito(PKComprobante);
                        break;
                    case 3: //% Recibo
                        // Receipts always use the receipt dialog whatever their Sys_Info.
                        flag = this.modificarRecibo(PKComprobante);
                        break;
                    default:
                        // Returns false for a Documento other than 1, 2 or 3.
                        return false;
                }
            }
            else
            {
                // No row for this key.
                rs.Close();
                return false;
            }

            // An open reader blocks further commands on the same OleDb connection. It was closed
            // above, so closing it again here does nothing.
            rs.Close();
            // Releases the reader once the dialog has finished; flag carries the dialog's result.
            rs.Dispose();
            rs = null;

            return flag;
        }

        /// <summary>
        /// Busca en la Base de datos el primer BlockDocumento activo
        /// </summary>
        /// <param name="TipoDoc">Tipo de Documento</param>
        /// <returns>SYS_PK del documento</returns>
        private Int64 BlockDocumento(int TipoDoc)
        { 
            // TOP 1 with ORDER BY Sys_PK picks the lowest key among the blocks whose Documento
            // equals TipoDoc.
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "SELECT TOP 1 Sys_PK FROM BlockDocumentos WHERE Documento=" + TipoDoc + " ORDER BY Sys_PK";
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.Connection = this.connection;

            OleDbDataReader rs = cmd.ExecuteReader();
            Int64 SYS_PK = 0;

            if (rs == null)
            {
                SYS_PK = 0;
            }

            // With no matching row SYS_PK stays 0, which the create methods pass on as BlockDoc.
            if (rs.HasRows)
            {
                rs.Read();
                SYS_PK = Convert.ToInt64(rs.GetValue(0));
            }

            // The reader is closed before returning so the dialog opened next can run its own
            // commands on the same connection.
            rs.Close();
            rs.Dispose();
            rs = null;

            return SYS_PK;
        }
        /// <summary>
        /// Muestra mensaje genérico
        /// </summary>
        /// <param name="m">Mensaje en tipo String</param>
        /// <param name="icon">Icono a mostrar</param>
        public void showMsg(string m, System.Windows.Forms.MessageBoxIcon icon)
        {
            // Every message here uses applicationName as the caption and only an OK button; the
            // icon sets its severity.
            System.Windows.Forms.MessageBox.Show(m, applicationName,
                System.Windows.Forms.MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// Any exception while creating or showing the block catalog form is shown as a warning
        /// instead of being thrown to the caller.
        /// </summary>
        public void CatalogoBlockDocumentos()
        {
            try
            {
                UIInvoice.frmBlockDocumentos frm = new frmBlockDocumentos();
                // The form receives this instance so it can call back into it.
                frm.cM = this;
                frm.ShowDialog();
                frm = null;
            }
            catch (Exception ex)
            {
                showMsg(ex.Message, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Busca si el block seleccionado está en uso por algún documento
        /// </summary>
        /// <param name="pkblock">Block a verificar</param>
        /// <returns></returns>
        public bool blockEnUso(Int64 pkblock)
        {
            // Returns true when the block is in use or when any check fails; false only when all
            // three checks find nothing: no Comprobante with this Block, both uf_CFDFolio and
            // uf_CFDI_Info not above 0, and no ut_FoliosCBB row with uf_BlockDoc equal to it.
            try
            {
                OleDbCommand cmd = this.connection.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = "SELECT Sys_PK FROM Comprobante WHERE Block=" + pkblock;
                // ExecuteScalar returns the first column of the first row, or null when no
                // Comprobante uses the block; a Sys_PK of 0 would not count as use.
                object o = cmd.ExecuteScalar();

                if (!Convert.IsDBNull(o) && o != null)
                {
                    if (Convert.ToInt64(o) > 0)
                    {
                        cmd = null;
                        return true;
                    }
                }

                cmd = null;

                EDOInvoice.BlockDocumentos block = new EDOInvoice.BlockDocumentos();
                block.connection = this.connection;
                if (!block.loadBySys_PK(pkblock))
                {
                    // A block that cannot be loaded is reported and treated as in use, so the
                    // caller gets true.
                    showMsg("Error al cargar block. " + block.lastError, System.Windows.Forms.MessageBoxIcon.Warning);
                    block = null;
                    return true;
                }
                // A positive value in either uf_CFDFolio or uf_CFDI_Info counts as use, even when
                // no Comprobante points at the block yet.
                if (block.uf_CFDFolio > 0 || block.uf_CFDI_Info > 0)
                {
                    block = null;
                    return true;
                }

                block = null;

                EDOInvoice.ut_FoliosCBB uf_CBB = new EDOInvoice.ut_FoliosCBB();
                uf_CBB.connection = this.connection;
                // A successful load of any ut_FoliosCBB row linked to this block counts as use.
                if (uf_CBB.load("uf_BlockDoc=" + pkblock))
                {
                    uf_CBB = null;
                    return true;
                }

                uf_CBB = null;

                return false;
            }
            catch (Exception ex)
            {
                // Errors are shown and answered with true, so a failed check never reports the
                // block as free.
                showMsg(ex.Message, System.Windows.Forms.MessageBoxIcon.Warning);
                return true;
            }
        }
        
        /// <summary>
        /// Muestra el catálogo de Ciudades
        /// </summary>
        public void CatalogoCiudades()
        {
            // Unlike the block and currency catalogs, this one has no try/catch, so exceptions
            // from the form reach the caller.
            UIInvoice.frmCiudades frm = new frmCiudades();
            frm.cM = this;
            frm.ShowDialog();
            frm = null;
        }

        /// <summary>
        /// True when domicilio.load finds a Domicilio whose ICiudad equals the key; the checks run
        /// down the chain país, estado, ciudad, domicilio.
        /// </summary>
        public bool ciudadEnUso(long pkCiudad)
        {
            EDOInvoice.Domicilio domicilio = new EDOInvoice.Domicilio();
            domicilio.connection = this.connection;
            if (domicilio.load("ICiudad=" + pkCiudad))
            {
                domicilio = null;
                return true;
            }
            else
            {
                domicilio = null;
                return false;
            }
        }

        /// <summary>
        /// A country counts as in use when any Estado has IPais equal to its key.
        /// </summary>
        public bool paisEnUso(long pkPais)
        {
            EDOInvoice.Estado estado = new EDOInvoice.Estado();
            estado.connection = this.connection;
            if (estado.load("IPais=" + pkPais))
            {
                estado = null;
                return true;
            }
            else
            {
                estado = null;
                return false;
            }
        }

        /// <summary>
        /// A state counts as in use when any Ciudad has Estado equal to its key.
        /// </summary>
        public bool estadoEnUso(long pkEstado)
        {
            EDOInvoice.Ciudad ciudad = new EDOInvoice.Ciudad();
            ciudad.connection = this.connection;
            if (ciudad.load("Estado=" + pkEstado))
            {
                ciudad = null;
                return true;
            }
            else
            {
                ciudad = null;
                return false;
            }
        }

        public void CatalogoDivisas()
        {
            try
            {
                // The currency form is given only the connection, not this instance.
                UIInvoice.frmDivisas frm = new frmDivisas();
                frm.connection = this.connection;
                frm.ShowDialog();
                frm = null;
            }
            catch (Exception ex)
            {
                showMsg(ex.Message, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Datos para ser utilizados por la pantalla de Atributos Adicionales
        /// </summary>
        public struct structAtributosAdicionales
        {
            /// <summary>
            /// Set to true by Editar_AtributosAdicionales only when the dialog closes with OK;
            /// callers check it before using the other fields.
            /// </summary>
            public bool OK;
            public string FormaDePago;
            public string CondicionesDePago;
            public string MetodoDePago;
            public string NumeroDeCuenta;
            public decimal Total;
            /// <summary>
            /// Copied to the dialog with the other values by setAtributos; being a struct, the
            /// caller's copy is never changed by the dialog.
            /// </summary>
            public bool IsNewDoc;
        }

        /// <summary>
        /// Muestra la visualización de Atributos Adicionales
        /// </summary>
        /// <param name="atributos"></param>
        public void Mostrar_AtributosAdicionales(structAtributosAdicionales atributos)
        {
            // Read-only view: editar is false and whatever the dialog holds on close is discarded.
            UIInvoice.dlgAtributosAdicionales frm = new dlgAtributosAdicionales();

            frm.setAtributos(atributos);
            frm.editar = false;
            frm.ShowDialog();            

            frm.Close();
            frm = null;
        }

        /// <summary>
        /// Editar atributos adicionales
        /// </summary>
        /// <param name="atributos">Estructura que contiene los atributos a modificar</param>
        /// <returns></returns>
        public cMain.structAtributosAdicionales Editar_AtributosAdicionales(cMain.structAtributosAdicionales atributos)
        {
            // On OK the form's values are returned with OK true; otherwise a default struct comes
            // back, with null strings, Total 0, IsNewDoc false and OK false.
            cMain.structAtributosAdicionales resultado;

            UIInvoice.dlgAtributosAdicionales frm = new dlgAtributosAdicionales();

            frm.setAtributos(atributos);
            frm.editar = true;

            // Only DialogResult.OK counts; closing the window or any other result gives the empty
            // struct.
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                resultado = frm.getAtributos();
                resultado.OK = true;

            }
            else
            {
                resultado = new structAtributosAdicionales();
                resultado.OK = false;
            }
            frm.Close();
            frm = null;

            return resultado;

        }

        /// <summary>
        /// Returns "" when the field does not exist, its value is null or any exception occurs; a
        /// DBNull value also gives "" because DBNull.ToString returns an empty string.
        /// </summary>
        public string stringFieldValue(EDOInvoice.Comprobante Comprobante, string fieldName)
        {
            try
            {
                // field(fieldName) is looked up again on each of the three uses rather than stored
                // once.
                if (Comprobante.field(fieldName) != null)
                    if (Comprobante.field(fieldName).value != null)
                        return Comprobante.field(fieldName).value.ToString();                    

                return "";
            }
            catch(Exception)
            {
                return "";
            }
        }
    }
}
