/*
 * Builds, seals, stores, stamps and cancels CFDI 3.2 electronic invoices for sales kept in an OLE
 * DB database. A sale enters through obtenerFacturaElectronica and goes to
 * generarFacturaElectronica. That method loads the sale and has generarCFD map it into a cCFDI
 * object. It then writes the XML, derives the original string and digital seal through an XSLT and
 * the block's private key, and saves a ut_CFD row and the XML file inside a transaction before it
 * may ask the stamping provider for the digital fiscal stamp through timbrar. timbrarSeleccionado
 * repeats the stamping step for a record saved earlier, and cancelarCFDI cancels a stamped one.
 * Every collaborator comes from the cGenCFD passed to setObjects, which must run before any other
 * method; generarCFD also leaves the certificate key in pkCertificadoUsado for the save that
 * follows it.
 */
#pragma warning disable 1591

namespace CFDFunctions
{
    using System;
    using System.IO;
    using System.Collections;
    using System.Data.OleDb;
    using System.Data;
    using System.Windows.Forms;
    using geCFD;
    using EDOInvoice;

    /// <summary>
    /// The fields hold references taken from a cGenCFD, not copies of its objects, so later changes
    /// inside those shared objects are seen here. pISH is a double, though, and is copied by value,
    /// so a new rate set on the cGenCFD after setObjects does not reach this instance until
    /// setObjects runs again.
    /// </summary>
    public class cGenCFDI
    {
        /// <summary>
        /// Application object used here for configuration variables, file naming, message boxes,
        /// password decryption, record lookups and the stamping and two-dimensional barcode
        /// services.
        /// </summary>
        private cMain main;
        private cGenCFD ogCFD;
        /// <summary>
        /// ISH rate copied from the cGenCFD in setObjects. generarCFD uses it as the TasadeTraslado
        /// of the ISH local transfer it adds when the sale carries ISH.
        /// </summary>
        public double pISH = 0.0;
        /// <summary>
        /// Shared OleDbConnection. It has to be open already, because BeginTransaction and
        /// ExecuteScalar are called on it directly and no method here opens it.
        /// </summary>
        private OleDbConnection connection;
        private cInfoEmisor infoEmisor;
        private cProccess proccess;
        private OleDbCommand command;
        public cGenCFDI()
        {
        }

        /// <summary>
        /// Copies the collaborators of the given cGenCFD into this instance. The helper process
        /// object is reached through gCfd.main rather than through gCfd itself.
        /// </summary>
        public void setObjects(cGenCFD gCfd) 
        {
            this.main = gCfd.main;
            this.ogCFD = gCfd;
            this.connection = gCfd.connection;
            this.infoEmisor = gCfd.infoEmisor;
            this.proccess = gCfd.main.proccess;
            this.pISH = gCfd.pISH;
        }

        /// <summary>
        /// Key of the ut_CFDInfo row (certificate data) that the last generarCFD call used.
        /// generarFacturaElectronica and generarCFD reset it to 0, generarCFD sets it once the
        /// block's certificate is found, and guardarCFD stores it in uf_CFDI_Info, where
        /// cancelarCFDI later looks up the PFX. generarCFD must therefore run before guardarCFD in
        /// the same flow.
        /// </summary>
        private long pkCertificadoUsado = 0;

        /// <summary>
        /// Entry point for one sale. Returns the new ut_CFD key when a stamp was obtained or
        /// recovered, and 0 in every other case.
        /// </summary>
        public long obtenerFacturaElectronica(long pkventa)
        {
            // The block approval check runs before anything else, so an unapproved sale fails
            // without reading certificate data or creating temp files.
            bool chkAproved = this.DocumentoAprobadoParaCFDI(pkventa);
            if (chkAproved == false)
            {
                return 0;
            }

            // The configured XSLT path may hold the resource macro. Replacing it with the root
            // resource path gives an absolute path: a value made of the macro followed by a
            // relative suffix becomes the root resource path followed by that same suffix.
            string xsltfile = this.main.getVarStrValue(cVars.varAdicXSLT_CFDI()).Replace(this.main.resourceMacro, this.main.rootResourcePath);

            // Follows the sale to its block and the block to ut_CFDInfo, to get the private key
            // file name and the stored password. With no row, for example when the block has no
            // uf_CFDI_Info link, esInvalido receives the table together with the message shown to
            // the user.
            DataTable oData = this.ogCFD.openDataTable("SELECT ut_CFDInfo.uf_LLavePrivada,ut_CFDInfo.uf_Clave FROM (Comprobante INNER JOIN (BlockDocumentos INNER JOIN ut_CFDInfo ON BlockDocumentos.uf_CFDI_Info=ut_CFDInfo.Sys_PK) ON Comprobante.Block=BlockDocumentos.Sys_PK) WHERE Comprobante.Sys_PK=" + pkventa, true);
            chkAproved = !this.ogCFD.esInvalido(oData, "Error al acceder a información de certificado de sello digital. Es posible que el block utilizado no esté configurado para CFDI.");
            if ( chkAproved == false )
            {
                return 0;
            }
            string privateKeyFileName = this.ogCFD.stringValue(oData, "uf_LLavePrivada");
            // The password is kept encrypted here. generarFacturaElectronica decrypts it through
            // main.DecryptString only at the moment it computes the seal.
            string pwd = this.ogCFD.stringValue(oData, "uf_Clave");

            return generarFacturaElectronica(pkventa, xsltfile, privateKeyFileName, pwd);
        }

        // Lógica del nuevo método para generar factura electrónica.
        private long generarFacturaElectronica(long pkventa, string xsltfile, string privateKeyFileName, string pwd)
        {
            // Returns the ut_CFD key only when timbrar reports 1 or 3, and returns 0 otherwise.
            // That includes the case where the ut_CFD row and XML file were already committed but
            // no stamp was obtained. Such a record can be stamped later through
            // timbrarSeleccionado, which finds it by sale key and only proceeds while its UUID is
            // empty.
            cInfoVenta infoVenta = null;
            string sCadenaOriginal, sSelloDigital;

            string xmlGenerado, tmpxmlFileName = "";
            long docCFDuid;

            try
            {
                if ( this.ogCFD.esInvalido(pkventa, "No se ha indicado la clave de venta.", true ) )
                {
                    return 0;
                }

                pkCertificadoUsado = 0;
                // getTempFileName supplies a base name and the working XML is written to that name
                // plus ".xml". The failure branches below and the normal end delete both names.
                tmpxmlFileName = this.proccess.getTempFileName() ;
                string xmlFileName = tmpxmlFileName + ".xml";
                infoVenta = null;
                infoVenta = new cInfoVenta();

                // loadInfo fills the sale data that generarCFD reads: the Comprobante header, the
                // client and its fiscal address, and the line collection arrDComprobante.
                if ( !infoVenta.loadInfo(this.connection, pkventa) )
                {
                    Log("Error al cargar comprobante. " + infoVenta.lastError);
                    return 0;
                }

                // The TFD stylesheet path is resolved here but only timbrar uses it, to build the
                // original string of the stamp.
                string xslt_TFD = rutaXSLT_TFD();

                // generarCFD has already shown its own message when it returns null. The else
                // branch at the end only adds a final cancellation notice.
                cCFDI cCFD = generarCFD(infoVenta);
                if ( !(cCFD == null) )
                {
                    // First write of the XML, while sello is still empty. This file is the input
                    // from which the original string and the seal are derived.
                    xmlGenerado = cCFD.getXML(xmlFileName, true);
                    if (this.ogCFD.esInvalido(xmlGenerado, "Error al generar xml. " + cCFD.lastError, false, true))
                    {
                        this.ogCFD.DeleteFile(tmpxmlFileName);
                        this.ogCFD.DeleteFile(xmlFileName);
                        return 0;
                    } 

                    // The original string comes from the unsealed XML through the configured XSLT
                    // and is stored in ut_CFD by guardarCFD.
                    sCadenaOriginal = proccess.createOriginalString(xmlFileName, xsltfile);
                    if (this.ogCFD.esInvalido(sCadenaOriginal, "Error al generar cadena original. " + proccess.lastError, false, true))
                    {
                        this.ogCFD.DeleteFile(tmpxmlFileName);
                        this.ogCFD.DeleteFile(xmlFileName);
                        return 0;
                    }

                    // The seal is computed from the same unsealed file and XSLT, using the block's
                    // private key file and its decrypted password.
                    sSelloDigital = proccess.getDigitalSeal(xmlFileName, xsltfile, privateKeyFileName, this.main.DecryptString(pwd));
                    if ( this.ogCFD.esInvalido(sSelloDigital, "Error al generar sello digital. " + proccess.lastError, false, true))
                    {
                        this.ogCFD.DeleteFile(tmpxmlFileName);
                        this.ogCFD.DeleteFile(xmlFileName);
                        return 0;
                    }
                    
                    // The seal depends on the unsealed file, so it can only be placed into the
                    // object now. The write that follows overwrites xmlFileName with the sealed
                    // document that gets stored and stamped.
                    cCFD.sello = sSelloDigital;
                    xmlGenerado = cCFD.getXML(xmlFileName, false);
                    if (ogCFD.esInvalido(xmlGenerado, "Error al insertar sello en xml", false, true))
                    {
                        ogCFD.DeleteFile(tmpxmlFileName);
                        ogCFD.DeleteFile(xmlFileName);
                        return 0;
                    }

                    // Reading the file back confirms that the sealed XML exists and is not empty.
                    // esInvalido gets an empty message, so Log supplies the message shown.
                    if (this.ogCFD.esInvalido(File.ReadAllText(xmlFileName), "", false, true))
                    {
                        Log("Error al leer archivo xml generado.");
                        this.ogCFD.DeleteFile(tmpxmlFileName);
                        this.ogCFD.DeleteFile(xmlFileName);
                        return 0;
                    }

                    // The transaction covers only the ut_CFD insert. guardarCFD copies the file
                    // only after the row is written, and it returns 0 before copying when the
                    // target file already exists, so a rollback here leaves neither a row nor a
                    // copied file.
                    OleDbTransaction tran = connection.BeginTransaction();
                    try
                    {
                        docCFDuid = this.guardarCFD(xmlFileName, sCadenaOriginal, sSelloDigital, pkventa, pkCertificadoUsado, tran);
                        if (this.ogCFD.esInvalido(docCFDuid, "Error al guardar registro.", true))
                        {
                            tran.Rollback();
                            this.ogCFD.DeleteFile(tmpxmlFileName);
                            this.ogCFD.DeleteFile(xmlFileName);
                            return 0;
                        }
                        // After Commit the record and the final XML stay in place whatever the
                        // stamping step below returns.
                        tran.Commit();
                    }
                    catch (Exception ex)
                    {
                        tran.Rollback();
                        Log(ex.Message);
                        this.ogCFD.DeleteFile(tmpxmlFileName);
                        this.ogCFD.DeleteFile(xmlFileName);
                        return 0;
                    }

                    int timbre = 0;

                    // The configuration variable holds text that is converted to an integer. "1"
                    // stamps at once, and any other number leaves the record saved but unstamped,
                    // with the pending message.
                    if (Convert.ToInt32(this.main.getVarStrValue(cVars.varTimbresGeneracionAutomatica())) == 1)
                    {
                        // timbrar receives the new ut_CFD key, not the sale key, and the sealed
                        // XML still at its temporary path. Codes 1 and 3 keep the key and show a
                        // message. Code 2 and the default case, which also receives 0 and 4, turn
                        // the result into 0.
                        timbre = this.timbrar(docCFDuid, cCFD.Emisor.rfc, cCFD.Receptor.rfc, cCFD.total, xmlFileName, xslt_TFD);
                        switch (timbre)
                        {
                            case 1:
                                {
                                    this.main.showMsg("Comprobante CFDI generado correctamente", MessageBoxIcon.Asterisk);
                                }
                                break;
                            case 2:
                                docCFDuid = 0;
                                break;
                            case 3:
                                {
                                    this.main.showMsg("Comprobante fue timbrado previamente y se ha podido recuperar el CFDI del mismo.", MessageBoxIcon.Asterisk);
                                }
                                break;
                            default:
                                docCFDuid = 0;
                                break;

                        }
                    }
                    else
                    {
                        // The record is committed but unstamped, and the method returns 0 for it
                        // just as it does when stamping fails.
                        docCFDuid = 0;
                        this.main.showMsg("Comprobante guardado correctamente. PENDIENTE TIMBRE FISCAL DIGITAL", MessageBoxIcon.Information);
                    }
                    // The temporary files can be removed now, because guardarCFD has copied the
                    // XML to its final name and timbrar has finished reading it.
                    this.ogCFD.DeleteFile(tmpxmlFileName);
                    this.ogCFD.DeleteFile(xmlFileName);

                    tran = null;

                    return docCFDuid;
                }
                else
                {
                    Log("Error. Proceso cancelado.");
                    return 0;
                }
            }
            catch (Exception ex)
            {
                Log("Error en método facturacionelectronica() " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Builds the TFD stylesheet path by joining the root resource path with the fixed relative
        /// path below; nothing checks that the file exists.
        /// </summary>
        private string rutaXSLT_TFD()
        {
            return Path.Combine(this.main.rootResourcePath, @"CFDI\xslt\cadenaoriginal_TFD_1_0.xslt");
        }

        /// <summary>
        /// Stamps a sale whose ut_CFD record was saved earlier without a stamp. Returns 1 for a new
        /// or recovered stamp, passes through 2 and 4 from timbrar, and returns 0 for rejected
        /// input or errors.
        /// </summary>
        public int timbrarSeleccionado(long pkVenta)
        {
            try
            {
                string archivoxml;
                int res = 0;

                cCFDI cfd = new cCFDI();
                ut_CFD tmpdoc = new ut_CFD();

                // Keys below 1, including 0 and negative values, are rejected before any query
                // runs.
                if (!(pkVenta >= 1))
                {
                    Log("clave del documento inválida.");
                    return 0;
                }
                tmpdoc.connection = this.connection;
                // Looks up the ut_CFD row by its sale key (uf_IVenta), the same link that
                // guardarCFD writes.
                if (!tmpdoc.load("uf_IVenta=" + pkVenta))
                {
                    main.showMsg("Error al cargar registro. " + tmpdoc.lastError, MessageBoxIcon.Exclamation);
                    cfd = null;
                    return 0;
                }

                // The base name from getCFDFileName ties the record to its files: guardarCFD saves
                // the sealed XML as base plus ".xml", and guardarXMLCFDI saves the stamped XML as
                // base plus ".cfdi.xml".
                archivoxml = this.main.getCFDFileName(pkVenta);
                // A document is treated as already stamped when either the UUID field is filled or
                // a ".cfdi.xml" file exists next to its saved XML. Either condition stops the
                // process.
                if (tmpdoc.uf_FolioSAT != null && tmpdoc.uf_FolioSAT != "")
                {
                    main.showMsg("Imposible continuar. El comprobante seleccionado ya contiene el Timbre Fiscal Digital", System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return 0;
                }
                if (File.Exists(archivoxml + ".cfdi.xml"))
                {
                    main.showMsg("Imposible continuar. El comprobante seleccionado ya contiene el Timbre Fiscal Digital", System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return 0;
                }
                // guardarCFD writes uf_Tipo 3 for every CFDI record it creates, so any other value
                // means the row was made in some other way.
                if (tmpdoc.uf_Tipo != 3)
                {
                    main.showMsg("Imposible crear TFD el registro seleccionado no tiene el formato CFDI", System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return 0;
                }
                // The sealed but unstamped XML saved by guardarCFD is both the file sent for
                // stamping and the source of the RFCs and total passed to timbrar.
                archivoxml = archivoxml + ".xml";
                if (!cfd.loadByXMLFile(archivoxml))
                {
                    Log("Error al cargar objeto CFDI" + cfd.lastError);
                    cfd = null;
                    return 0;
                }

                // Like generarFacturaElectronica, this passes the ut_CFD key, which timbrar uses
                // to reload and update the same row.
                res = this.timbrar(tmpdoc.sys_PK, cfd.Emisor.rfc, cfd.Receptor.rfc, cfd.total, archivoxml, rutaXSLT_TFD());
                if (res == 1)
                {
                    main.showMsg("Comprobante CFDI generado correctamente", System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
                if (res == 3)
                {
                    main.showMsg("Comprobante fue timbrado previamente y se ha podido recuperar el CFDI del mismo.", System.Windows.Forms.MessageBoxIcon.Asterisk);
                    // A recovered stamp is reported as 1, so callers see a single success code.
                    // Codes 2 and 4 are returned unchanged.
                    res = 1;
                }

                return res;
            }
            catch (Exception)
            {
                main.showMsg("Error al intentar crear timbre", System.Windows.Forms.MessageBoxIcon.Exclamation);
                return 0;
            }
        }

        /// <summary>
        /// Solicita el timbre fiscal digital del comprobante ya guardado en la tabla de CFD y guarda la información del timbre en el registro.
        /// </summary>
        /// <returns>Valores posibles[0:error;1:timbrado;2:no timbrado;3:Documento ya estaba timbrado;4:timbre recuperado pero no descargado]</returns>
        private int timbrar(long pkcfd, string Emisor_rfc, string Receptor_rfc, double total, string archivoxml, string xslt_TFD)
        {
            // Sends the saved XML to the stamping provider, maps the provider status to a result
            // code, parses the stamped file, and writes the stamp data, the stamped file and a
            // barcode image for the ut_CFD record given by pkcfd. Each error ends in a logged
            // message and a return of 0.
            string procesoFallido = "Error al crear timbre fiscal digital. ";
            int res = 0;
            ut_CFD tmpdoc = null;
            string guidoriginal, archivoTimbrado;
            bool copiado;
            cTimbreFDInfo timbrefd;
            try
            {
                tmpdoc = new ut_CFD();
                tmpdoc.connection = this.connection;
                if (!tmpdoc.loadBySys_PK(pkcfd))
                {
                    Log("No se pudo cargar el registro ut_CFD. " + tmpdoc.lastError);
                    return 0;
                }

                // The record's GUID goes to the provider with the request. cancelarCFDI later
                // includes the same GUID in its cancellation string.
                guidoriginal = tmpdoc.sys_GUID;
                archivoTimbrado = this.main.PAC_edicom.timbrarCFDI(archivoxml, Emisor_rfc, Receptor_rfc, guidoriginal);
                
                // Statuses 0 and 6 continue to the parsing below, and 6 sets res to 3 so that a
                // later successful update keeps that code. Any status not listed also continues
                // with res still 0. Statuses 1, 2, 3 and 5 return 0. Statuses 4 and 7 return 2 and
                // 4 without touching the record, so uf_FolioSAT stays empty and
                // timbrarSeleccionado still allows another attempt.
                switch (this.main.PAC_edicom.cfdiStatus)
                {
                    case 0:
                        break;
                    case 1:
                        {
                            Log(procesoFallido + this.main.PAC_edicom.ErrDesc);
                            return 0;
                        }
                    case 2:
                        {
                            Log(procesoFallido + this.main.PAC_edicom.ErrDesc);
                            return 0;
                        }
                    case 3:
                        // ErrCode 99 only changes the wording of the logged message, which names
                        // either the service provider or the server; both paths return 0.
                        if (this.main.PAC_edicom.ErrCode == 99)
                        {
                            Log(procesoFallido + "Mensaje del proveedor del servicio: " + this.main.PAC_edicom.ErrDesc);
                        }
                        else
                        {
                            Log(procesoFallido + "Mensaje del servidor: " + this.main.PAC_edicom.ErrDesc);
                        }
                        return 0;
                    case 4:
                        {
                            Log("El comprobante fue correctamente timbrado pero no se pudo descargar. " + this.main.PAC_edicom.ErrDesc);
                            res = 2;
                            return res;
                        }
                    case 5:
                        {
                            Log(procesoFallido + this.main.PAC_edicom.ErrDesc);
                            return 0;
                        }
                    case 6: //PAC ya había timbrado previamente el documento
                        res = 3;
                        break;
                    case 7:
                        {
                            Log("El comprobante anteriormente timbrado ha sido recuperado de manera correcta pero no se pudo descargar. " + this.main.PAC_edicom.ErrDesc);
                            res = 4;
                            return res;
                        }
                }

                // If the stamped file cannot be parsed, res becomes 2 and timbrefd is set to null.
                // The else branch below then saves the stamped file only, without writing any
                // stamp fields to the database.
                timbrefd = new cTimbreFDInfo();
                string cadenaTimbre = "";
                if (!timbrefd.loadInfoFromFile(archivoTimbrado))
                {
                    Log("Error al cargar objeto geCFD.cTimbreFDInfo. El comprobante ha sido timbrado, pero no es posible crear la versión de impresión. " + timbrefd.lastError);
                    res = 2;
                    timbrefd = null;
                }

                // The stamp's original string is derived even when parsing failed. If the XSLT
                // step fails, an empty string is stored instead of stopping the process.
                cadenaTimbre = proccess.createOriginalString(archivoTimbrado, xslt_TFD);
                if (ogCFD.esInvalido(cadenaTimbre, "Error al generar cadena original del timbre fiscal digital. " + proccess.lastError, false, true))
                {
                    cadenaTimbre = "";
                }
                if (timbrefd != null)
                {
                    // The stamped XML is copied before the database update. copiado decides at the
                    // end whether the provider's file is deleted.
                    copiado = guardarXMLCFDI(archivoTimbrado, tmpdoc.uf_IVenta);

                    // The barcode image goes to a temporary file built from the RFCs, the total
                    // and the UUID. total.ToString uses the current culture, so a total of 1074.5
                    // is passed as "1074.5" under a culture whose decimal separator is a dot.
                    string archivocbbjpg = proccess.getTempFileName();
                    if (!this.main.uiCBB.getImgCBB(Emisor_rfc, Receptor_rfc, total.ToString(), timbrefd.UUID, archivocbbjpg))
                    {
                        Log("No se pudo generar código de barrras bidimiensional");
                    }

                    // These five fields and the image bytes are the stamp data that
                    // timbrarSeleccionado and cancelarCFDI later check. In particular, a non-empty
                    // uf_FolioSAT marks the record as stamped.
                    tmpdoc.uf_CadenaOriginalSAT = cadenaTimbre;
                    tmpdoc.uf_SelloDigitalSAT = timbrefd.selloSAT;
                    tmpdoc.uf_FolioSAT = timbrefd.UUID;
                    tmpdoc.uf_NoCertificadoSAT = timbrefd.noCertificadoSAT;
                    tmpdoc.uf_FechaHoraCerSAT = timbrefd.FechaTimbrado;
                    tmpdoc.uf_CBB = File.ReadAllBytes(archivocbbjpg);

                    // If the update fails, the result is 2 while the stamped file may already sit
                    // next to the saved XML. timbrarSeleccionado treats the ".cfdi.xml" file alone
                    // as proof of a stamp, so it refuses to stamp that sale again.
                    if (!tmpdoc.update())
                    {
                        res = 2;
                        Log("El timbre fue generado pero ocurrió un error al guardar información de TFD en base de datos...");
                    }
                    else
                    {
                        // A recovered stamp (3) is kept so that callers can show the recovery
                        // message instead of the plain success message.
                        if (res != 3)
                            res = 1;
                    }

                    ogCFD.DeleteFile(archivocbbjpg);
                }
                else
                {
                    copiado = guardarXMLCFDI(archivoTimbrado, tmpdoc.uf_IVenta);
                    res = 2;
                    Log("Se guardó únicamente el XML timbrado...Error al recuperar información del archivo.");
                }

                // The provider's stamped file is a temporary file, deleted once guardarXMLCFDI has
                // copied it in either branch above; when the copy failed it is kept where it is.
                if (copiado)
                    ogCFD.DeleteFile(archivoTimbrado);
                else
                    Log("No se pudo guardar el XML timbrado en la carpeta del CFDI; se conserva en " + archivoTimbrado);

                return res;
            }
            catch (Exception ex)
            {
                Log("Error al obtener timbre fiscal digital." + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Copies the stamped XML next to the sale's saved XML and then hands a second copy to
        /// main.GuardarCopiaComprobante. For a base name F, the target is "F.cfdi.xml". If that
        /// exists, "F.cfdi.xml_2" is tried instead. If both exist, it returns false without
        /// copying. Exceptions are shown to the user and also give false.
        /// </summary>
        private bool guardarXMLCFDI(string fileName, long pkventa)
        {
            try
            {
                string nvoFileName = this.main.getCFDFileName(pkventa) + ".cfdi.xml";
                if (System.IO.File.Exists(nvoFileName))
                {
                    Log("Ya existe un archivo con el mismo nombre en la carpeta destino del CFDI");
                    nvoFileName = nvoFileName + "_2";
                    if (System.IO.File.Exists(nvoFileName))
                        return false;
                }
                // File.Copy is called without overwrite, so an existing target raises an exception
                // that the catch turns into false.
                System.IO.File.Copy(fileName, nvoFileName);
                // Only the target's file name is passed, without its folder, together with the
                // full path of the source file.
                this.main.GuardarCopiaComprobante(fileName, Path.GetFileName(nvoFileName));
                return true;
            }
            catch (Exception e)
            {
                this.main.showMsg(e.Message, MessageBoxIcon.Exclamation);
                return false;
            }
        }

        /// <summary>
        /// Overload used outside a transaction; the record loads and the acknowledgment save then
        /// run with a null transaction.
        /// </summary>
        public bool cancelarCFDI(long pkventa)
        {
            return cancelarCFDI(pkventa, null);
        }
        /// <summary>
        /// Cancels a stamped CFDI of the given sale through the stamping provider. It refuses
        /// records that are not type 3, have no UUID, or are already marked cancelled. It treats
        /// any non-empty acknowledgment as success and stores it, then marks the UUID as cancelled.
        /// </summary>
        public bool cancelarCFDI(long pkventa, OleDbTransaction trans)
        {
            string archivoxml;
            string acuse = "";
            try
            {
                if (!(pkventa >= 1))
                {
                    Log("No se ha indicado la clave del comprobante");
                    return false;
                }
                ut_CFD cfd = new ut_CFD();
                cfd.connection = this.connection;
                // The transaction is set on the ut_CFD loader only when one is given. The
                // ut_CFDInfo loader below receives trans even when it is null.
                if (trans != null)
                    cfd.transaction = trans;
                if (!cfd.load("uf_IVenta=" + pkventa))
                {
                    Log("Error al cargar registro ut_CFD. " + cfd.lastError);
                    return false;
                }

                if (cfd.uf_Tipo != 3)
                {
                    Log("No se puede cancelar el documento. El registro no es un CFDI");
                    return false;
                }
                if (cfd.uf_FolioSAT == null || cfd.uf_FolioSAT == "")
                {
                    main.showMsg("Imposible continuar. El comprobante aún no contiene el Timbre Fiscal Digital (el comprobante no es válido)", System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return false;
                }
                if (cfd.uf_CanceladoSAT == 1)
                {
                    main.showMsg("Imposible continuar. El comprobante está marcado como cancelado", System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return false;
                }
                cCFDI CFDObject = new cCFDI();
                // Cancellation reads the stamped file (".cfdi.xml") rather than the sealed one,
                // because the RFCs are taken from the stamped document.
                archivoxml = this.main.getCFDFileName(pkventa, trans) + ".cfdi.xml";

                if (!CFDObject.loadByXMLFile(archivoxml))
                {
                    Log("Error al cargar objeto CFDI" + CFDObject.lastError);
                    CFDObject = null;
                    return false;
                }
                string Emisor_RFC = CFDObject.Emisor.rfc;
                // The request key joins the stamp UUID, the issuer RFC, the record GUID and the
                // receiver RFC in the form UUID$IssuerRFC|GUID|ReceiverRFC. For example, parts U,
                // E, G and R give "U$E|G|R".
                string RFC_UUID = cfd.uf_FolioSAT + "$" + CFDObject.Emisor.rfc + "|" + cfd.sys_GUID + "|" + CFDObject.Receptor.rfc;

                ut_CFDInfo infocert = new ut_CFDInfo();
                infocert.connection = this.connection;
                infocert.transaction = trans;
                // uf_CFDI_Info is the certificate key that guardarCFD copied from
                // pkCertificadoUsado when the record was created, so cancellation uses the same
                // certificate row that was used for sealing.
                if (!infocert.loadBySys_PK(cfd.uf_CFDI_Info))
                {
                    Log("Error al cargar registro de información del certificado");
                    return false;
                }
                string pfxcer = infocert.uf_PFX;
                string pfxkey = infocert.uf_Clave; // Password del PFX anterior
                string CFDIUUID = "";
                acuse = this.main.PAC_edicom.cancelarCFDI(Emisor_RFC, RFC_UUID, pfxcer, this.main.DecryptString(pfxkey));
                // A null acknowledgment is turned into "", so a single comparison decides between
                // success and failure.
                if (acuse == null) acuse = "";
                if (acuse != "")
                {
                    CFDIUUID = cfd.uf_FolioSAT;

                    // The acknowledgment is saved against the ut_CFD key before the UUID is
                    // marked. Both outcomes of the marking return true, because a non-empty
                    // acknowledgment is what this method treats as success; only the message
                    // differs.
                    this.main.guardar_ack_cancelacion(acuse, cfd.sys_PK, trans);
                    
                    if (this.main.MarcarCFDIsCancelado(CFDIUUID, trans))
                    {
                        main.showMsg("CFDI cancelado correctamente.", System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return true;
                    }
                    else
                    {
                        main.showMsg("El comprobante se canceló correctamente pero no pudo marcarse como cancelado", System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return true;
                    }
                }
                else
                {
                    main.showMsg("Error al cancelar comprobante. " + this.main.PAC_edicom.ErrDesc, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log("Error en método cancelarCFDI. " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Maps a loaded sale into a cCFDI object, or returns null after a message when any
        /// required data is missing. It works through availability checks, the certificate, the
        /// header amounts, the issuer and its addresses, the tax regimes, the receiver, the
        /// concepts, the federal taxes, the local-tax complement and finally the notary complement.
        /// Each later step may read objects or fields that an earlier step set.
        /// </summary>
        private cCFDI generarCFD(cInfoVenta infoVenta)
        {
            cCFDI rCFD;
 
            DataTable oData = null;
            cTraslado oTraslado = null;
            cRetencion oRetencion = null;

            // The reset means that a build which fails early leaves 0 here, not the key from a
            // previous sale.
            this.pkCertificadoUsado = 0;
            if (this.ogCFD.esInvalido(infoVenta, "No se ha indicado el documento de venta."))
            {
                return null;
            }

            rCFD = null;
            rCFD = new cCFDI();

            // disponibleParaGenerar shows its own messages here, since showLog is true. It rejects
            // wrong document types and statuses, blocks that are not approved, and sales that
            // already have a ut_CFD record.
            if (this.disponibleParaGenerar(infoVenta, true) == false)
            {
                return null;
            }

            /*
             * Obtención de datos para generar correctamente un objeto de tipo cCFDI.
             */
            try
            {
                /* Apartado donde obtendremos el certificado en base64. */
                long pkInfoCFD = 0;
                // Solicitar Sys_PK de la tabla "ut_CFDInfo"
                BlockDocumentos tmpdoc = new BlockDocumentos();
                tmpdoc.connection = this.connection;
                // The block record is kept in tmpdoc because its Serie is used further down. When
                // the block cannot be loaded, pkInfoCFD stays 0 and the check below stops the
                // build.
                if (tmpdoc.loadBySys_PK(infoVenta.Comprobante.Block))
                {
                    pkInfoCFD = tmpdoc.uf_CFDI_Info;
                }

                if (this.ogCFD.esInvalido(pkInfoCFD, "El folio asignado al documento no tiene un certificado de sello digital relacionado", true))
                {
                    return null;
                }
                this.pkCertificadoUsado = pkInfoCFD;
                // Consulta y selección de registro con información de certificado.
                oData = null;
                // Reads the certificate number and the stored certificate file path from the
                // block's ut_CFDInfo row.
                oData = this.ogCFD.openDataTable("SELECT ut_CFDinfo.uf_noCertificado,ut_CFDinfo.uf_Certificado FROM ut_CFDinfo WHERE ut_CFDinfo.Sys_PK=" + pkInfoCFD, true);
                if (this.ogCFD.esInvalido(oData, "Error al acceder a información de certificado de sello digital."))
                {
                    return null;
                }

                // Fecha y hora
                DateTime dtDate = infoVenta.Comprobante.FechaHora;
                if (this.ogCFD.esInvalido(dtDate, "No se pudo cargar la fecha-hora de venta") == true)
                {
                    return null;
                }

                // Serie
                string serie = tmpdoc.Serie;

                // No. Certificado.
                string noCertificado = this.ogCFD.stringValue(oData, "uf_noCertificado");
                if (this.ogCFD.esInvalido(noCertificado, "El número de certificado de sello digital es inválido.", false, true))
                {
                    return null;
                }

                // Certificado.
                string pCertificado = this.ogCFD.stringValue(oData, "uf_Certificado");
                // certificadoBase64 replaces the stored path with the base64 content of the
                // certificate file. It returns null, after its own message, when the file cannot
                // be read.
                pCertificado = certificadoBase64(pCertificado);
                if (this.ogCFD.esInvalido(pCertificado, "No se pudo cargar el archivo de certificado de sello digital. Asegúrese que la ubicación es correcta.", false, true))
                {
                    return null;
                }

                // The decimal counts are set only when the XML number-format option is on;
                // otherwise the cCFDI object keeps its own defaults.
                if (ogCFD.usarFormatoNumerosXML())
                {
                    rCFD.numDecimalesFormatoMontos = ogCFD.NDecsMonto();
                    rCFD.numDecimalesFormatoVolumen = ogCFD.NDecsVolumen();
                }

                /*
                 * Iniciando carga de información de atributos de Comprobante
                 */
                rCFD.version = 3.2;
                rCFD.serie = serie;
                rCFD.folio = infoVenta.Comprobante.Folio;
                rCFD.fecha = dtDate;
                rCFD.sello = "";
                rCFD.formaDePago = this.ogCFD.sFormaDePago(infoVenta);
                rCFD.noCertificado = noCertificado;
                rCFD.certificado = pCertificado;
                rCFD.condicionesDePago = this.ogCFD.sCondicionesDePago(infoVenta);
                // Subtotal and discount are rounded on their own. The total below is rounded once,
                // from the unrounded parts.
                rCFD.subTotal = this.ogCFD.roundValue(infoVenta.Comprobante.Subtotal);
                rCFD.descuento = this.ogCFD.roundValue(infoVenta.Comprobante.Descuentos);

                rCFD.motivoDescuento = "";
                rCFD.TipoCambio = this.main.stringFieldValue(infoVenta.Comprobante, "TipoCambio");
                

                rCFD.Moneda = "";
                // Any failure while resolving the currency, such as a non-numeric IDivisa, is
                // swallowed and Moneda stays "". An empty IDivisa also leaves it "".
                try
                {   
                    string sContenido = this.main.stringFieldValue(infoVenta.Comprobante, "IDivisa");
                    if (sContenido != "")
                    {
                        rCFD.Moneda = this.main.codigoDivisa(Convert.ToInt64(sContenido));
                    }
                }
                catch (Exception e)
                {
                }

                // The sale's stored local taxes are loaded first, because their totals take part
                // in the document total below. A failed load stops the build.
                cOtrosImpuestosLocales ImpuestosLocales = null;
                ImpuestosLocales = new cOtrosImpuestosLocales();
                ImpuestosLocales.connection = this.connection;
                if (!ImpuestosLocales.load(infoVenta.Comprobante.sys_PK))
                {
                    Log("Error al cargar otros impuestos locales. " + ImpuestosLocales.lastErr);
                    return null;
                }

                // ImpuestosLocales still lacks the ISH entry added further down, so ISH enters the
                // total only through Comprobante.ISH. Example: subtotal 1000, discount 100,
                // Impuesto1 144, ISH 30 and every other term 0 give 1000 - 100 + 144 + 30 = 1074.
                rCFD.total = ogCFD.roundValue(infoVenta.Comprobante.Subtotal - infoVenta.Comprobante.Descuentos
                                        + infoVenta.Comprobante.Impuesto1 
                                        + infoVenta.Comprobante.Impuesto2 
                                        + infoVenta.Comprobante.IEPS 
                                        + infoVenta.Comprobante.ISH
                                        + ImpuestosLocales.TotaldeTraslados
                                        - ImpuestosLocales.TotaldeRetenciones
                                        - infoVenta.Comprobante.RetencionIVA 
                                        - infoVenta.Comprobante.RetencionISR);

                
                // MODIFICACIÓN 22 XXX 2011. SE AGREGA TIPO DE COMPROBANTE I=Ingreso, E=Egreso
                rCFD.tipoDeComprobante = this.ogCFD.sTipoComprobante(infoVenta.Comprobante.Documento);
                rCFD.metodoDePago = main.stringFieldValue(infoVenta.Comprobante, "XMLMetodoPago");

                // The place of issue is written as "City, State", taken from the fiscal address
                // when it doubles as the expedition address and from the expedition address
                // otherwise. The same flag decides below whether ExpedidoEn is filled.
                if (this.infoEmisor.Emisor.DFiscalComoDExpedicion)
                {
                    rCFD.LugarExpedicion = this.infoEmisor.CiudadFiscal.Nombre + ", " + this.infoEmisor.EstadoFiscal.Nombre;
                }
                else
                {
                    rCFD.LugarExpedicion = this.infoEmisor.CiudadExpedicion.Nombre + ", " + this.infoEmisor.EstadoExpedicion.Nombre;
                }
                rCFD.NumCtaPago = this.main.stringFieldValue(infoVenta.Comprobante, "XMLNumeroCuentaPago");

                // Llenar datos Emisor
                rCFD.Emisor.rfc = this.infoEmisor.Emisor.RFC;
                rCFD.Emisor.nombre = this.infoEmisor.Emisor.NombreFiscal;

                // Domicilio fiscal del Emisor.
                if (this.ogCFD.esInvalido(this.infoEmisor.DomicilioFiscal, "No se pudo cargar el domicilio fiscal del emisor.") == true)
                {
                    return null;
                }
                
                rCFD.Emisor.DomicilioFiscal.calle = this.infoEmisor.DomicilioFiscal.DirCalle;
                rCFD.Emisor.DomicilioFiscal.noExterior = this.infoEmisor.DomicilioFiscal.DirNoExt;
                rCFD.Emisor.DomicilioFiscal.noInterior = this.infoEmisor.DomicilioFiscal.DirNoInt;
                rCFD.Emisor.DomicilioFiscal.colonia = this.infoEmisor.DomicilioFiscal.Colonia;

                // getLocalidad queries the Domicilio row. When it returns a blank or
                // whitespace-only value, localidad is set to "".
                string DomLocalidad = getLocalidad(this.infoEmisor.DomicilioFiscal.sys_PK);
                if (!string.IsNullOrEmpty(DomLocalidad.Trim()))
                    rCFD.Emisor.DomicilioFiscal.localidad = DomLocalidad;
                else
                    rCFD.Emisor.DomicilioFiscal.localidad = "";

                rCFD.Emisor.DomicilioFiscal.referencia = this.infoEmisor.DomicilioFiscal.Notas;
                
                rCFD.Emisor.DomicilioFiscal.municipio = this.ogCFD.obtenerUbicacionCorrecta(this.infoEmisor.CiudadFiscal.Nombre); ;

                rCFD.Emisor.DomicilioFiscal.estado = this.ogCFD.obtenerUbicacionCorrecta(this.infoEmisor.EstadoFiscal.Nombre);
                rCFD.Emisor.DomicilioFiscal.pais = this.ogCFD.obtenerUbicacionCorrecta(this.infoEmisor.PaisFiscal.Nombre);
                rCFD.Emisor.DomicilioFiscal.codigoPostal = this.infoEmisor.DomicilioFiscal.CPostal;

                // Domicilio de Expedición.
                Domicilio infoExpedic = null;
                string sCiudadNombre = null;
                string sEstadoNombre = null;
                string sPaisNombre = null;

                // With the fiscal address acting as the expedition address, infoExpedic stays
                // null, so the check below leaves ExpedidoEn unfilled. Otherwise ExpedidoEn is
                // filled and its country becomes mandatory.
                if (this.infoEmisor.Emisor.DFiscalComoDExpedicion)
                {
                    infoExpedic = null;
                }
                else
                {
                    infoExpedic = this.infoEmisor.DomicilioExpedicion;
                    sCiudadNombre = this.infoEmisor.CiudadExpedicion.Nombre;
                    sEstadoNombre = this.infoEmisor.EstadoExpedicion.Nombre;
                    sPaisNombre = this.infoEmisor.PaisExpedicion.Nombre;
                }

                if (this.ogCFD.esInvalido(infoExpedic, ""))
                {
                    //No se pudo cargar el domicilio de expedición.
                }
                else
                {
                    rCFD.Emisor.ExpedidoEn.calle = infoExpedic.DirCalle;
                    rCFD.Emisor.ExpedidoEn.noExterior = infoExpedic.DirNoExt;
                    rCFD.Emisor.ExpedidoEn.noInterior = infoExpedic.DirNoInt;
                    rCFD.Emisor.ExpedidoEn.colonia = infoExpedic.Colonia;
                    string EpedidoEnLocalidad = getLocalidad(infoExpedic.sys_PK);
                    if (!string.IsNullOrEmpty(EpedidoEnLocalidad.Trim()))
                        rCFD.Emisor.ExpedidoEn.localidad = EpedidoEnLocalidad;
                    else
                        rCFD.Emisor.ExpedidoEn.localidad = "";
                    rCFD.Emisor.ExpedidoEn.referencia = infoExpedic.Notas;
                    rCFD.Emisor.ExpedidoEn.municipio = this.ogCFD.obtenerUbicacionCorrecta(sCiudadNombre);
                    rCFD.Emisor.ExpedidoEn.estado = this.ogCFD.obtenerUbicacionCorrecta(sEstadoNombre);
                    rCFD.Emisor.ExpedidoEn.pais = this.ogCFD.obtenerUbicacionCorrecta(sPaisNombre);
                    rCFD.Emisor.ExpedidoEn.codigoPostal = infoExpedic.CPostal;

                    if (this.ogCFD.esInvalido(rCFD.Emisor.ExpedidoEn.pais, "Falta valor en atributo País en domicilio de expedición.", false, true))
                    {
                        return null;
                    }
                }

                cRegimenFiscal oRegimenFiscal = null;
                // At least one tax regime is required. Each regime on the issuer becomes its own
                // RegimenFiscal entry, in the stored order.
                if (this.infoEmisor.RegimenesFiscales.Count < 1)
                {
                    this.Log("Debe indicar el régimen fiscal en el que tributa el emisor.");
                    return null;
                }
                foreach(cInfoRegimenFiscal item in this.infoEmisor.RegimenesFiscales)
                {
                    oRegimenFiscal = new cRegimenFiscal();
                    oRegimenFiscal.Regimen = item.Regimen;
                    rCFD.Emisor.RegimenFiscal.Add(oRegimenFiscal);
                    oRegimenFiscal = null;
                }

                // Llenar datos Receptor
                rCFD.Receptor.rfc = infoVenta.Cliente.RFC;
                rCFD.Receptor.nombre = infoVenta.Cliente.NombreFiscal;

                // Domicilio fiscal del receptor o cliente..
                if (this.ogCFD.esInvalido(infoVenta.CliDomicilioFiscal, ""))
                {
                    //No se pudo cargar el domicilio del receptor.
                }
                else
                {
                    rCFD.Receptor.Domicilio.calle = infoVenta.CliDomicilioFiscal.DirCalle;
                    rCFD.Receptor.Domicilio.noExterior = infoVenta.CliDomicilioFiscal.DirNoExt;
                    rCFD.Receptor.Domicilio.noInterior = infoVenta.CliDomicilioFiscal.DirNoInt;
                    rCFD.Receptor.Domicilio.colonia = infoVenta.CliDomicilioFiscal.Colonia;

                    string ReceptorLocalidad = getLocalidad(infoVenta.CliDomicilioFiscal.sys_PK);
                    if (!string.IsNullOrEmpty(ReceptorLocalidad.Trim()))
                        rCFD.Receptor.Domicilio.localidad = ReceptorLocalidad;
                    else
                        rCFD.Receptor.Domicilio.localidad = "";

                    rCFD.Receptor.Domicilio.referencia = infoVenta.CliDomicilioFiscal.Notas;
                    rCFD.Receptor.Domicilio.municipio = this.ogCFD.obtenerUbicacionCorrecta(infoVenta.CliCiudadFiscal.Nombre);
                    rCFD.Receptor.Domicilio.estado = this.ogCFD.obtenerUbicacionCorrecta(infoVenta.CliEstadoFiscal.Nombre);
                    rCFD.Receptor.Domicilio.pais = this.ogCFD.obtenerUbicacionCorrecta(infoVenta.CliPaisFiscal.Nombre);
                    rCFD.Receptor.Domicilio.codigoPostal = infoVenta.CliDomicilioFiscal.CPostal;

                    if (this.ogCFD.esInvalido(rCFD.Receptor.Domicilio.pais, "Falta valor en atributo País en domicilio del receptor.", false, true))
                    {
                        return null;
                    }
                }

                /* 
                 * 20 de Abril de 2011; apartado dedicado a la configuración de
                 * los conceptos del comprobante.
                 */
                if (infoVenta.arrDComprobante.Count < 1)
                {
                    this.Log("Error de carga. El documento actual no tiene conceptos a facturar.");
                    return null;
                }

                // Realizar configuración de desglose con la nueva clase.
                cConcepto oConcepto = null;
                foreach (DComprobante dVenta in infoVenta.arrDComprobante)
                {
                    oConcepto = new cConcepto();
                    Producto oProduct = new Producto();
                    oProduct.connection = this.connection;
                    if (oProduct.loadBySys_PK(dVenta.IProducto) == false)
                    {
                        this.Log("No se pudo obtener el detalle del concepto.");
                        return null;
                    }
                    // Cargar referencia de producto en variable temporal.
                    dVenta.addField("oTmpProducto", OleDbType.BigInt, 0, oProduct, false);

                    oConcepto.cantidad = dVenta.Cantidad;
                    oConcepto.unidad = dVenta.Unidad;
                    oConcepto.noIdentificacion = oProduct.Codigo;

                    oConcepto.descripcion = oProduct.Descripcion;
                    // The line notes are appended only when the concatenation option is on and the
                    // notes are not null. A null or empty separator becomes a single space, so
                    // "Chair" with notes "red" gives "Chair red".
                    if (((dVenta.Notas != null) && main.getVarBoolValue(cVars.varAdicConcatenarNotas())) == true)
                    {
                        string sUnionCadenas = main.getVarStrValue(cVars.varAdicCadenaUnion());
                        if (sUnionCadenas == null) sUnionCadenas = " ";
                        if (sUnionCadenas == "") sUnionCadenas = " ";
                        oConcepto.descripcion = oConcepto.descripcion + sUnionCadenas + dVenta.Notas;
                    }                  

                    // The line amount is computed from the unrounded quantity and price and then
                    // rounded. For example, 3 × 12.5 gives 37.5.
                    oConcepto.valorUnitario = this.ogCFD.roundValue(dVenta.Precio);
                    oConcepto.importe = this.ogCFD.roundValue(dVenta.Cantidad * dVenta.Precio);

                    // Se considera que el sistemas utilizara el método "Arrendamiento inmobiliario"
                    // Desde la creación del registro

                    if (this.main.esReciboArrendamiento( infoVenta.Comprobante ) == true)
                    {
                        string NoPredial = this.main.stringFieldValue(infoVenta.Comprobante, "NumeroCuentaPredial");
                        NoPredial = NoPredial.Trim();
                        if (NoPredial != "")                          
                        {
                            oConcepto.CuentaPredial.numero = NoPredial;
                        }
                        else
                        {
                            this.Log("No se ha indicado el número de cuenta predial del inmueble.");
                            return null;
                        }
                    }

                    rCFD.Conceptos.Add(oConcepto);
                    oConcepto = null;
                };

                /*
                 * 2011-02-22 <+Apartado especial para detalle de impuestos.
                 */
                rCFD.Impuestos.totalImpuestosRetenidos = this.ogCFD.roundValue(infoVenta.Comprobante.RetencionIVA +
                                                                               infoVenta.Comprobante.RetencionISR);

                // ISH is a local tax: it goes only to the local-tax complement, not to this
                // federal total.
                rCFD.Impuestos.totalImpuestosTrasladados = this.ogCFD.roundValue(infoVenta.Comprobante.Impuesto1 +
                                                                                 infoVenta.Comprobante.Impuesto2 +
                                                                                 infoVenta.Comprobante.IEPS);

                // 13-02-2011 Inclusión de retención de impuestos. renglón actual.
                double dCalcRetISR = 0.0; double dCalcRetIVA = 0.0;
                // Line-level retentions take precedence, and each tax falls back to the header
                // value only when its line sum is 0. For example, lines with ISR 10 and 5 give 15
                // whatever the header holds, while lines without IVA retention take the header's
                // RetencionIVA.
                dCalcRetISR = 0; 
                dCalcRetIVA = 0;

                foreach (DComprobante dVenta in infoVenta.arrDComprobante)
                {
                    if (dVenta.RetencionISR > 0.0)
                    {
                        dCalcRetISR += dVenta.RetencionISR;
                    }
                    if (dVenta.RetencionIVA > 0.0)
                    {
                        dCalcRetIVA += dVenta.RetencionIVA;
                    }
                }

                if (dCalcRetISR == 0) {
                    dCalcRetISR = infoVenta.Comprobante.RetencionISR;
                }
                if (dCalcRetIVA == 0)
                {
                    dCalcRetIVA = infoVenta.Comprobante.RetencionIVA;
                }

                // A retention node is added only for a positive amount, with the ISR node added
                // before the IVA node.
                if (dCalcRetISR > 0.0)
                {
                    oRetencion = null;
                    oRetencion = new cRetencion();
                    oRetencion.impuesto = "ISR";
                    oRetencion.importe = this.ogCFD.roundValue(dCalcRetISR);
                    rCFD.Impuestos.Retenciones.Add(oRetencion);
                }
                if (dCalcRetIVA > 0.0)
                {
                    oRetencion = null;
                    oRetencion = new cRetencion();
                    oRetencion.impuesto = "IVA";
                    oRetencion.importe = this.ogCFD.roundValue(dCalcRetIVA);
                    rCFD.Impuestos.Retenciones.Add(oRetencion);
                }
                
                // END... RETENCION DE IMPUESTOS
                string tipoimpuesto = "";
                double valimpuesto = 0.0;
                double tasaimpuesto = 0.0;
                bool taxIncluded = false;
                bool isIncludedEntry = false;
                 
                tipoimpuesto = "";
                valimpuesto = 0;
                tasaimpuesto = 0;
                taxIncluded = false;

                
                // Only lines with Impuesto1 above 0 take part, in line order. For example, take
                // lines at rates 16, 16 and 11 with taxes 16, 32 and 11. The first two accumulate
                // 48. The third line changes the rate, so 16 → 48 is stored and a new group 11 →
                // 11 opens. The flush after the loop then stores that last group.
                foreach (DComprobante dVenta in infoVenta.arrDComprobante)
                {
                    if (dVenta.Impuesto1 > 0.0)
                    {
                        taxIncluded = true;
                        isIncludedEntry = false;										//Indica que la entrada no existe dentro del arreglo.

                        if (tipoimpuesto == "")
                            tipoimpuesto = "IVA"; //Inicializacion del arreglo, también se usa para filtrado.

                        if (tasaimpuesto == 0)
                            tasaimpuesto = ((Producto)dVenta.@field("oTmpProducto").value).Impuesto1;

                        // A rate change closes the open group. Its sum is added to an existing
                        // node with the same tax and rate, or a new node is made, and then the
                        // group restarts from the current line.
                        if (tasaimpuesto != ((Producto)dVenta.@field("oTmpProducto").value).Impuesto1)
                        {
                            //FILTRADO... SUMAR A LOS QUE YA EXISTAN.
                            oTraslado = null;
                            //Buscando en Impuestos...
                            foreach (cTraslado itema in rCFD.Impuestos.Traslados)
                            {
                                if (itema.impuesto == tipoimpuesto && itema.tasa == tasaimpuesto)
                                {
                                    itema.importe = itema.importe + valimpuesto;
                                    isIncludedEntry = true;
                                    break;
                                }
                            }
                            //Si no existe, entonces informarlo en el nuevo impuesto.
                            if (isIncludedEntry == false)
                            {
                                oTraslado = new cTraslado();
                                oTraslado.impuesto = tipoimpuesto;
                                oTraslado.tasa = tasaimpuesto;
                                oTraslado.importe = valimpuesto;
                                rCFD.Impuestos.Traslados.Add(oTraslado);
                                oTraslado = null;
                            }
                            //Limpiar y colocar valores iniciales del nuevo objeto (IVA).
                            tasaimpuesto = ((Producto)dVenta.@field("oTmpProducto").value).Impuesto1;
                            valimpuesto = dVenta.Impuesto1;
                        }
                        else
                        {                            
                            valimpuesto = valimpuesto + dVenta.Impuesto1;
                        }
                    }
                }

				// The flag is cleared because the flush below needs a fresh search; the loop may
				// have left it true.
				isIncludedEntry = false;                
                
                // Flush of the last open group. When the sale has IEPS, the IVA on the IEPS is
                // added to the node of this rate, new or existing: 16 + 8 * 16 / 100 = 17.28 for
                // rate 16 and IEPS 8.
                if (taxIncluded)
                {
                    oTraslado = null;
                    // Se busca dentro del arreglo de impuestos otra entrada con la misma tasa para sumar las cantidades.
                    foreach (cTraslado itema in rCFD.Impuestos.Traslados)
                    {
                        if (itema.impuesto == tipoimpuesto && itema.tasa == tasaimpuesto)
                        {
                            itema.importe = itema.importe + valimpuesto;
                            if (infoVenta.Comprobante.IEPS > 0)
                                itema.importe = itema.importe + infoVenta.Comprobante.IEPS * tasaimpuesto / 100;
                            isIncludedEntry = true;
                            break;
                        }
                    }

                    //Si no existe, entonces informarlo en el nuevo impuesto.
                    if (isIncludedEntry == false)
                    {
                        oTraslado = new cTraslado();
                        oTraslado.impuesto = tipoimpuesto;
                        oTraslado.tasa = tasaimpuesto;
                        if (infoVenta.Comprobante.IEPS > 0)
                        {
                            oTraslado.importe = valimpuesto + infoVenta.Comprobante.IEPS * tasaimpuesto / 100;
                        }
                        else
                        {
                            oTraslado.importe = valimpuesto;
                        }
                        rCFD.Impuestos.Traslados.Add(oTraslado);
                        oTraslado = null;
                    }
                }

                tipoimpuesto = "";
                valimpuesto = 0;
                tasaimpuesto = 0;
                taxIncluded = false;

                // The IEPS rate is derived from the amounts and rounded to two decimals before
                // scaling. For example, IEPS 72 over (1000 - 100) = 0.08 gives rate 8, with
                // importe 72.
                if (infoVenta.Comprobante.IEPS > 0)
                {
                    //Nuevo IEPS.
                    oTraslado = new cTraslado();
                    oTraslado.impuesto = "IEPS";
                    oTraslado.tasa = System.Math.Round((infoVenta.Comprobante.IEPS /
                        (infoVenta.Comprobante.Subtotal - infoVenta.Comprobante.Descuentos)), 2) * 100;
                    oTraslado.importe = infoVenta.Comprobante.IEPS;

                    rCFD.Impuestos.Traslados.Add(oTraslado);
                    oTraslado = null;
                }

				// Every transfer amount is rounded only after all accumulation is done, including
				// the IVA on IEPS, so partial sums are never rounded.
				foreach (cTraslado itema in rCFD.Impuestos.Traslados)
                {										
					itema.importe = this.ogCFD.roundValue(itema.importe);
                }

                // Comprobante.ISH
                if (infoVenta.Comprobante.ISH > 0)
                {
                    //Nuevo ISH.
                    cTrasladoLocal CTraslado = new cTrasladoLocal();
                    CTraslado.ImpLocTrasladado = "ISH";
                    CTraslado.TasadeTraslado = this.pISH;
                    CTraslado.Importe = infoVenta.Comprobante.ISH;
                    
                    ImpuestosLocales.add_and_sum_Traslado(CTraslado);
                }

                
                // The local-tax complement is built only when one of the two local totals is
                // positive.
                if (ImpuestosLocales.TotaldeTraslados > 0 | ImpuestosLocales.TotaldeRetenciones > 0 )
                {
                    // <implocal:ImpuestosLocales xmlns:implocal="http://www.sat.gob.mx/implocal" TotaldeRetenciones="2.5" TotaldeTraslados="5.5" version="1.0"/>

                    cMyElement xc = new cMyElement();
                    xc.Prefix = "cfdi";
                    xc.Name = "Complemento";
                    xc.URI = "http://www.sat.gob.mx/cfd/3";

                    cMyElement xco = new cMyElement();
                    xco.Prefix = "implocal";
                    xco.Name = "ImpuestosLocales";
                    xco.URI = "http://www.sat.gob.mx/implocal";
                    // Atributos del nodo.
                    cMyAttribute attImpLocal = null;
                    attImpLocal = new cMyAttribute();
                    attImpLocal.Name = "version";
                    attImpLocal.Value = "1.0";
                    xco.Attributes.Add(attImpLocal);
                    
                    attImpLocal = null;
                    attImpLocal = new cMyAttribute();
                    attImpLocal.Name = "TotaldeRetenciones";
                    // The "#.00" format prints 0 as ".00", which is why zero is written out
                    // explicitly. A non-zero value such as 2.5 prints as "2.50".
                    if (ImpuestosLocales.TotaldeRetenciones == 0)
                    {
                        attImpLocal.Value = "0.00";
                    }
                    else
                    {
                        attImpLocal.Value = ImpuestosLocales.TotaldeRetenciones.ToString("#.00");
                    }
                    xco.Attributes.Add(attImpLocal);

                    attImpLocal = null;
                    attImpLocal = new cMyAttribute();
                    attImpLocal.Name = "TotaldeTraslados";
                    if (ImpuestosLocales.TotaldeTraslados == 0)
                    {
                        attImpLocal.Value = "0.00";
                    }
                    else
                    {
                        attImpLocal.Value = ImpuestosLocales.TotaldeTraslados.ToString("#.00");
                    }
                    xco.Attributes.Add(attImpLocal);

                    // One RetencionesLocales node is made for each retained local tax, with its
                    // rate and amount in "#.00" format.
                    if (ImpuestosLocales.TotaldeRetenciones > 0)
                    {
                        foreach (cRetencionLocal item in ImpuestosLocales.RetencionesLocales)
                        {
                            cMyElement nodo = new cMyElement();
                            nodo.Prefix = "implocal";
                            nodo.Name = "RetencionesLocales";
                            nodo.URI = "http://www.sat.gob.mx/implocal";

                            attImpLocal = null;
                            attImpLocal = new cMyAttribute();
                            attImpLocal.Name = "ImpLocRetenido";
                            attImpLocal.Value = item.ImpLocRetenido;
                            nodo.Attributes.Add(attImpLocal);

                            attImpLocal = null;
                            attImpLocal = new cMyAttribute();
                            attImpLocal.Name = "TasadeRetencion";
                            attImpLocal.Value = item.TasadeRetencion.ToString("#.00");
                            nodo.Attributes.Add(attImpLocal);

                            attImpLocal = null;
                            attImpLocal = new cMyAttribute();
                            attImpLocal.Name = "Importe";
                            attImpLocal.Value = item.Importe.ToString("#.00");
                            nodo.Attributes.Add(attImpLocal);
                            
                            xco.Elements.Add(nodo);
                        }
                    }
                    // One TrasladosLocales node is made for each local transfer, ISH included when
                    // it was added above.
                    if (ImpuestosLocales.TotaldeTraslados > 0)
                    {
                        foreach (cTrasladoLocal item in ImpuestosLocales.TrasladosLocales)
                        {
                            cMyElement nodo = new cMyElement();
                            nodo.Prefix = "implocal";
                            nodo.Name = "TrasladosLocales";
                            nodo.URI = "http://www.sat.gob.mx/implocal";

                            attImpLocal = null;
                            attImpLocal = new cMyAttribute();
                            attImpLocal.Name = "ImpLocTrasladado";
                            attImpLocal.Value = item.ImpLocTrasladado;
                            nodo.Attributes.Add(attImpLocal);

                            attImpLocal = null;
                            attImpLocal = new cMyAttribute();
                            attImpLocal.Name = "TasadeTraslado";
                            attImpLocal.Value = item.TasadeTraslado.ToString("#.00");
                            nodo.Attributes.Add(attImpLocal);

                            attImpLocal = null;
                            attImpLocal = new cMyAttribute();
                            attImpLocal.Name = "Importe";
                            attImpLocal.Value = item.Importe.ToString("#.00");
                            nodo.Attributes.Add(attImpLocal);

                            xco.Elements.Add(nodo);
                        }
                    }

                    xc.Elements.Add(xco);
                    // The implocal prefix and its schema location pair are registered on the
                    // document, because the complement elements use that namespace.
                    rCFD.new_xmlns("xmlns:implocal", "http://www.sat.gob.mx/implocal");
                    rCFD.new_schemaLocation("http://www.sat.gob.mx/implocal");
                    rCFD.new_schemaLocation("http://www.sat.gob.mx/sitio_internet/cfd/implocal/implocal.xsd");
                    
                    // Complemento is set here. The notary section below appends to this same
                    // element instead of replacing it.
                    rCFD.Complemento = xc.getElement(rCFD.cfdXmlDocument);
                }
                /*
                 * Apartado de Notarios Públicos.
                 */
                // Obtención de la operación notarial relacionada al comprobante.
                OleDbCommand command = new OleDbCommand("SELECT IIF(ISNULL(FK_Operacion), 0, FK_Operacion) AS PKOperacion FROM Comprobante WHERE Sys_PK = " + infoVenta.Comprobante.sys_PK, this.ogCFD.connection);
                int iOperacion = 0;
                iOperacion = Convert.ToInt32(command.ExecuteScalar());
                if( iOperacion > 0 ){
                    rCFD.new_xmlns("xmlns:notariospublicos", "http://www.sat.gob.mx/notariospublicos");
                    rCFD.new_schemaLocation("http://www.sat.gob.mx/notariospublicos");
                    rCFD.new_schemaLocation("http://www.sat.gob.mx/sitio_internet/cfd/notariospublicos/notariospublicos.xsd");

                    cMyElement xmlNotariosPublicos = new cMyElement();
                    //<notariospublicos:NotariosPublicos Version="1.0" xmlns:notariospublicos="http://www.sat.gob.mx/notariospublicos">

                    DataTable datos_enajenantes = this.ogCFD.openDataTable("SELECT * FROM DatosEnajenante INNER JOIN (OperacionEnajenante INNER JOIN DatosOperacion ON OperacionEnajenante.FK_Operacion = DatosOperacion.Sys_PK) ON DatosEnajenante.Sys_PK = OperacionEnajenante.FK_Enajenante WHERE DatosOperacion.Sys_PK = " + iOperacion + ";",true);
                    DataTable datos_adquirientes = this.ogCFD.openDataTable("SELECT * FROM DatosAdquiriente INNER JOIN (OperacionAdquirientes INNER JOIN DatosOperacion ON OperacionAdquirientes.FK_Operacion = DatosOperacion.Sys_PK) ON DatosAdquiriente.Sys_PK = OperacionAdquirientes.FK_Adquiriente WHERE DatosOperacion.Sys_PK = " + iOperacion + ";",true);
                    DataTable datos_operacion = this.ogCFD.openDataTable("SELECT * FROM DatosOperacion WHERE Sys_PK = " + iOperacion + ";",true);
                    DataTable decripcion_inmuebles = this.ogCFD.openDataTable("SELECT DOperacion.*, EdoProv.CodigoSAT AS CodSAT, Pais.Abreviacion AS ABPais FROM ((DOperacion INNER JOIN EdoProv ON DOperacion.Estado = EdoProv.Sys_PK) INNER JOIN Pais ON DOperacion.Pais = Pais.Sys_PK) WHERE FK_Operacion = " + iOperacion + ";", true);
                    DataTable datos_notario = this.ogCFD.openDataTable("SELECT * FROM Emisor;", true);
                    DataTable datos_version_no = this.ogCFD.openDataTable("SELECT VersionCFDIN FROM Emisor", true);

                    xmlNotariosPublicos.Prefix = "notariospublicos";
                    xmlNotariosPublicos.Name = "NotariosPublicos";
                    xmlNotariosPublicos.URI = "http://www.sat.gob.mx/notariospublicos";

                    xmlNotariosPublicos.SetMyAttribute("Version", "1.0");

                    //Inicio DescInmuebles
                    cMyElement DescInmuebles = new cMyElement();
                    DescInmuebles.Prefix = "notariospublicos";
                    DescInmuebles.Name = "DescInmuebles";
                    DescInmuebles.URI = "http://www.sat.gob.mx/notariospublicos";

                    // One DescInmueble node is made for each property row. Blank values are left
                    // out, and the exterior and interior numbers are also left out when they are
                    // "0". Estado takes the state's SAT code and Pais the country abbreviation.
                    foreach( DataRow dr in decripcion_inmuebles.Rows ){
                        cMyElement tmpNodo = new cMyElement();
                        tmpNodo.Prefix = "notariospublicos";
                        tmpNodo.Name = "DescInmueble";
                        tmpNodo.URI = "http://www.sat.gob.mx/notariospublicos";

                        if (!string.IsNullOrEmpty(dr["TipoInmueble"].ToString().Trim()))
                            tmpNodo.SetMyAttribute("TipoInmueble", dr["TipoInmueble"].ToString());
                        if (!string.IsNullOrEmpty(dr["Calle"].ToString().Trim()))
                            tmpNodo.SetMyAttribute("Calle", dr["Calle"].ToString());
                        if (!string.IsNullOrEmpty(dr["NoExterior"].ToString().Trim()) && dr["NoExterior"].ToString() != "0")
                            tmpNodo.SetMyAttribute("NoExterior", dr["NoExterior"].ToString());
                        if (!string.IsNullOrEmpty(dr["NoInterior"].ToString().Trim()) && dr["NoInterior"].ToString() != "0")
                            tmpNodo.SetMyAttribute("NoInterior", dr["NoInterior"].ToString());
                        if (!string.IsNullOrEmpty(dr["Colonia"].ToString().Trim()))
                            tmpNodo.SetMyAttribute("Colonia", dr["Colonia"].ToString());
                        if (!string.IsNullOrEmpty(dr["Referencia"].ToString().Trim()))
                            tmpNodo.SetMyAttribute("Referencia", dr["Referencia"].ToString());
                        
                        if (!string.IsNullOrEmpty(dr["Localidad"].ToString().Trim()))
                            tmpNodo.SetMyAttribute("Localidad", dr["Localidad"].ToString());
                        if (!string.IsNullOrEmpty(dr["Municipio"].ToString().Trim()))
                            tmpNodo.SetMyAttribute("Municipio", dr["Municipio"].ToString());
                        if (!string.IsNullOrEmpty(dr["CodSAT"].ToString().Trim()))
                            tmpNodo.SetMyAttribute("Estado", dr["CodSAT"].ToString());
                        if (!string.IsNullOrEmpty(dr["ABPais"].ToString().Trim()))
                            tmpNodo.SetMyAttribute("Pais", dr["ABPais"].ToString());
                        if (!string.IsNullOrEmpty(dr["CodigoPostal"].ToString().Trim()))
                            tmpNodo.SetMyAttribute("CodigoPostal", dr["CodigoPostal"].ToString());

                        DescInmuebles.Elements.Add(tmpNodo);
                    }
                    //Fin DescInmuebles

                    cMyElement DatosOperacion = new cMyElement();
                    DatosOperacion.Prefix = "notariospublicos";
                    DatosOperacion.Name = "DatosOperacion";
                    //<notariospublicos:DatosOperacion NumInstrumentoNotarial="4555555555" FechaInstNotarial="2011-05-02" MontoOperacion="164202.58" Subtotal="141554" IVA="22648.58" />
                    foreach(DataRow dr in datos_operacion.Rows ){
                        DatosOperacion.URI = "http://www.sat.gob.mx/notariospublicos";

                        if (!string.IsNullOrEmpty(dr["NumeroInstrumentoNotarial"].ToString().Trim()))
                            DatosOperacion.SetMyAttribute("NumInstrumentoNotarial", dr["NumeroInstrumentoNotarial"].ToString());
                        // The stored date is rewritten in year-month-day form with a four-digit
                        // year. Blank values add no attribute.
                        if (!string.IsNullOrEmpty(dr["FechaInstNotarial"].ToString().Trim()))
                            DatosOperacion.SetMyAttribute("FechaInstNotarial", Convert.ToDateTime(dr["FechaInstNotarial"]).ToString("yyyy-MM-dd"));
                        if (!string.IsNullOrEmpty(dr["MontoOperacion"].ToString().Trim()))
                            DatosOperacion.SetMyAttribute("MontoOperacion", dr["MontoOperacion"].ToString());
                        if (!string.IsNullOrEmpty(dr["Subtotal"].ToString().Trim()))
                            DatosOperacion.SetMyAttribute("Subtotal", dr["Subtotal"].ToString());
                        if (!string.IsNullOrEmpty(dr["IVA"].ToString().Trim()))
                            DatosOperacion.SetMyAttribute("IVA", dr["IVA"].ToString());
                    }
                    //Fin DatosOperacion
                    
                    //Inicio DatosNotario
                    cMyElement DatosNotario = new cMyElement();
                    DatosNotario.Prefix = "notariospublicos";
                    DatosNotario.Name = "DatosNotario";
                    // Notary attributes are taken from the rows of the Emisor table, and blank
                    // columns add no attribute.
                    foreach(DataRow dr in datos_notario.Rows ){
                        DatosNotario.URI = "http://www.sat.gob.mx/notariospublicos";

                        if (!string.IsNullOrEmpty(dr["CURP"].ToString().Trim()))
                            DatosNotario.SetMyAttribute("CURP", dr["CURP"].ToString());
                        if (!string.IsNullOrEmpty(dr["NumeroNotaria"].ToString().Trim()))
                            DatosNotario.SetMyAttribute("NumNotaria", dr["NumeroNotaria"].ToString());
                        if (!string.IsNullOrEmpty(dr["EntidadFederativa"].ToString().Trim()))
                            DatosNotario.SetMyAttribute("EntidadFederativa", dr["EntidadFederativa"].ToString());
                        if (!string.IsNullOrEmpty(dr["Adscripcion"].ToString().Trim()))
                            DatosNotario.SetMyAttribute("Adscripcion", dr["Adscripcion"].ToString());
                    }
                    //Fin DatosNotario
                    
                    cMyElement DatosEnajenante = new cMyElement();

                    //Inicio DatosEnajenante
                    DatosEnajenante.Prefix = "notariospublicos";
                    DatosEnajenante.Name = "DatosEnajenante";
                    DatosEnajenante.URI = "http://www.sat.gob.mx/notariospublicos";
                    
                    //<notariospublicos:DatosEnajenante CoproSocConyugalE="Si">
                    if (datos_enajenantes.Rows.Count > 1)
                    {
                        DatosEnajenante.SetMyAttribute("CoproSocConyugalE", "Si");

                        cMyElement XDEnajenantesCopSC = new cMyElement();
                        XDEnajenantesCopSC.URI = "http://www.sat.gob.mx/notariospublicos";
                        XDEnajenantesCopSC.Prefix = "notariospublicos";
                        XDEnajenantesCopSC.Name = "DatosEnajenantesCopSC";

                        foreach(DataRow dr in datos_enajenantes.Rows){
                            cMyElement tmpenajenante = new cMyElement();
                            tmpenajenante.URI = "http://www.sat.gob.mx/notariospublicos";
                            tmpenajenante.Prefix = "notariospublicos";
                            tmpenajenante.Name = "DatosEnajenanteCopSC";
                            

                            if (!string.IsNullOrEmpty(dr["Nombre"].ToString().Trim()))
                                tmpenajenante.SetMyAttribute("Nombre", dr["Nombre"].ToString());
                            if (!string.IsNullOrEmpty(dr["ApellidoPaterno"].ToString().Trim()))
                                tmpenajenante.SetMyAttribute("ApellidoPaterno", dr["ApellidoPaterno"].ToString());
                            if (!string.IsNullOrEmpty(dr["ApellidoMaterno"].ToString().Trim()))
                                tmpenajenante.SetMyAttribute("ApellidoMaterno", dr["ApellidoMaterno"].ToString());
                            if (!string.IsNullOrEmpty(dr["RFC"].ToString().Trim()))
                                tmpenajenante.SetMyAttribute("RFC", dr["RFC"].ToString());
                            if (!string.IsNullOrEmpty(dr["CURP"].ToString().Trim()))
                                tmpenajenante.SetMyAttribute("CURP", dr["CURP"].ToString());
                            if (!string.IsNullOrEmpty(dr["Porcentaje"].ToString().Trim()))
                                tmpenajenante.SetMyAttribute("Porcentaje", dr["Porcentaje"].ToString());

                            XDEnajenantesCopSC.Elements.Add(tmpenajenante);
                        }

                        DatosEnajenante.Elements.Add(XDEnajenantesCopSC);
                    }
                    //<notariospublicos:DatosEnajenante CoproSocConyugalE="No">
                    else
                    {
                        DatosEnajenante.SetMyAttribute("CoproSocConyugalE", "No");

                        foreach(DataRow dr in datos_enajenantes.Rows){
                            cMyElement tmpenajenante = new cMyElement();
                            tmpenajenante.URI = "http://www.sat.gob.mx/notariospublicos";
                            tmpenajenante.Prefix = "notariospublicos";
                            tmpenajenante.Name = "DatosUnEnajenante";

                            if (!string.IsNullOrEmpty(dr["Nombre"].ToString().Trim()))
                                tmpenajenante.SetMyAttribute("Nombre", dr["Nombre"].ToString());
                            if (!string.IsNullOrEmpty(dr["ApellidoPaterno"].ToString().Trim()))
                                tmpenajenante.SetMyAttribute("ApellidoPaterno", dr["ApellidoPaterno"].ToString());
                            if (!string.IsNullOrEmpty(dr["ApellidoMaterno"].ToString().Trim()))
                                tmpenajenante.SetMyAttribute("ApellidoMaterno", dr["ApellidoMaterno"].ToString());
                            if (!string.IsNullOrEmpty(dr["RFC"].ToString().Trim()))
                                tmpenajenante.SetMyAttribute("RFC", dr["RFC"].ToString());
                            if (!string.IsNullOrEmpty(dr["CURP"].ToString().Trim()))
                                tmpenajenante.SetMyAttribute("CURP", dr["CURP"].ToString());

                            DatosEnajenante.Elements.Add(tmpenajenante);
                        }
                    }
                    
                    cMyElement DatosAdquirientes = new cMyElement();
                    DatosAdquirientes.URI = "http://www.sat.gob.mx/notariospublicos";
                    DatosAdquirientes.Prefix = "notariospublicos";
                    DatosAdquirientes.Name = "DatosAdquiriente";
                    //<notariospublicos:DatosAdquiriente CoproSocConyugalE="Si">
                    if (datos_adquirientes.Rows.Count > 1){
                        DatosAdquirientes.SetMyAttribute("CoproSocConyugalE", "Si");

                        cMyElement XDAdquirientesCopSC = new cMyElement();
                        XDAdquirientesCopSC.URI = "http://www.sat.gob.mx/notariospublicos";
                        XDAdquirientesCopSC.Prefix = "notariospublicos";
                        XDAdquirientesCopSC.Name = "DatosAdquirientesCopSC";

                        foreach(DataRow dr in datos_adquirientes.Rows){
                            cMyElement tmpadquiriente = new cMyElement();
                            tmpadquiriente.URI = "http://www.sat.gob.mx/notariospublicos";
                            tmpadquiriente.Prefix = "notariospublicos";
                            tmpadquiriente.Name = "DatosAdquirienteCopSC";

                            if (!string.IsNullOrEmpty(dr["Nombre"].ToString().Trim()))
                                tmpadquiriente.SetMyAttribute("Nombre", dr["Nombre"].ToString());
                            if (!string.IsNullOrEmpty(dr["ApellidoPaterno"].ToString().Trim()))
                                tmpadquiriente.SetMyAttribute("ApellidoPaterno", dr["ApellidoPaterno"].ToString());
                            if (!string.IsNullOrEmpty(dr["ApellidoMaterno"].ToString().Trim()))
                                tmpadquiriente.SetMyAttribute("ApellidoMaterno", dr["ApellidoMaterno"].ToString());
                            if (!string.IsNullOrEmpty(dr["RFC"].ToString().Trim()))
                                tmpadquiriente.SetMyAttribute("RFC", dr["RFC"].ToString());
                            if (!string.IsNullOrEmpty(dr["CURP"].ToString().Trim()))
                                tmpadquiriente.SetMyAttribute("CURP", dr["CURP"].ToString());
                            if (!string.IsNullOrEmpty(dr["Porcentaje"].ToString().Trim()))
                                tmpadquiriente.SetMyAttribute("Porcentaje", dr["Porcentaje"].ToString());

                            XDAdquirientesCopSC.Elements.Add(tmpadquiriente);
                        }

                        DatosAdquirientes.Elements.Add(XDAdquirientesCopSC);
                    }
                    //<notariospublicos:DatosAdquiriente CoproSocConyugalE="No">
                    else{
                        DatosAdquirientes.SetMyAttribute("CoproSocConyugalE", "No");

                        foreach(DataRow dr in datos_adquirientes.Rows){
                            cMyElement tmpadquiriente = new cMyElement();
                            tmpadquiriente.URI = "http://www.sat.gob.mx/notariospublicos";
                            tmpadquiriente.Prefix = "notariospublicos";
                            tmpadquiriente.Name = "DatosUnAdquiriente";

                            if (!string.IsNullOrEmpty(dr["Nombre"].ToString().Trim()))
                                tmpadquiriente.SetMyAttribute("Nombre", dr["Nombre"].ToString());
                            if (!string.IsNullOrEmpty(dr["ApellidoPaterno"].ToString().Trim()))
                                tmpadquiriente.SetMyAttribute("ApellidoPaterno", dr["ApellidoPaterno"].ToString());
                            if (!string.IsNullOrEmpty(dr["ApellidoMaterno"].ToString().Trim()))
                                tmpadquiriente.SetMyAttribute("ApellidoMaterno", dr["ApellidoMaterno"].ToString());
                            if (!string.IsNullOrEmpty(dr["RFC"].ToString().Trim()))
                                tmpadquiriente.SetMyAttribute("RFC", dr["RFC"].ToString());
                            if (!string.IsNullOrEmpty(dr["CURP"].ToString().Trim()))
                                tmpadquiriente.SetMyAttribute("CURP", dr["CURP"].ToString());

                            DatosAdquirientes.Elements.Add(tmpadquiriente);
                        }
                    }
                    
                    
                    // The child elements are added in this fixed order: properties, operation,
                    // notary, sellers, buyers.
                    xmlNotariosPublicos.Elements.Add(DescInmuebles);
                    xmlNotariosPublicos.Elements.Add(DatosOperacion);
                    xmlNotariosPublicos.Elements.Add(DatosNotario);
                    xmlNotariosPublicos.Elements.Add(DatosEnajenante);
                    xmlNotariosPublicos.Elements.Add(DatosAdquirientes);

                    // When the local-tax complement exists, the notary element is appended to it.
                    // Otherwise a new cfdi Complemento is created that holds the notary element
                    // alone.
                    if (rCFD.Complemento != null)
                    {
                        rCFD.Complemento.AppendChild(xmlNotariosPublicos.getElement(rCFD.cfdXmlDocument));
                    }
                    else
                    {
                        cMyElement xcp = new cMyElement();
                        xcp.Prefix = "cfdi";
                        xcp.Name = "Complemento";
                        xcp.URI = "http://www.sat.gob.mx/cfd/3";
                        xcp.Elements.Add(xmlNotariosPublicos);

                        rCFD.Complemento = xcp.getElement(rCFD.cfdXmlDocument);
                    }
                }               
                // << FIN. Apartado de Notarios Públicos.

                return rCFD;
            }
            catch (Exception e)
            {
                Log("Error al generar factura electrónica. " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns the Localidad text of the given address. ExecuteScalar yields null when no row
        /// matches, so retVal stays null then, while a NULL column comes back as DBNull, whose
        /// ToString is "".
        /// </summary>
        private string getLocalidad(long PKDomicilio)
        {
            string retVal = null;
            OleDbCommand command = this.connection.CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = "SELECT Localidad FROM Domicilio WHERE Sys_PK = " + PKDomicilio + ";";
            object res = command.ExecuteScalar();
            if (res != null) retVal = res.ToString();
            return retVal;
        }

        /// <summary>
        /// Inserts the ut_CFD row within the caller's transaction and then copies the sealed XML to
        /// the sale's final file name. It returns the new row key, or 0 when the insert fails, the
        /// target file exists or an exception occurs; on 0 the caller rolls back.
        /// </summary>
        private long guardarCFD(string sXmlFile, string sCadenaOriginal, string sSelloDigital, long pkVenta, long pkCFDInfo, OleDbTransaction trans)
        {
            try
            {
                // Proceso directo a referencias de nuevo modelo.
                ut_CFD cfdi3 = new ut_CFD();
                cfdi3.connection = this.connection;
                cfdi3.transaction = trans;

                // The new row starts with no stamp fields. uf_CanceladoSAT 0 and uf_Tipo 3 are the
                // values that timbrarSeleccionado and cancelarCFDI check later.
                cfdi3.addNew();
                cfdi3.uf_CadenaOriginal = sCadenaOriginal;
                cfdi3.uf_SelloDigital = sSelloDigital;
                cfdi3.uf_IVenta = pkVenta;
                cfdi3.uf_CFDI_Info = pkCFDInfo;
                cfdi3.uf_CanceladoSAT = 0;
                cfdi3.uf_Tipo = 3; // Tipo de comprobante CFDI.

                if (cfdi3.update())
                {
                    // The file name is resolved with the open transaction. When a file of that
                    // name already exists, it returns 0 before copying, so the caller's rollback
                    // leaves that existing file unchanged.
                    string NombreFinal = this.main.getCFDFileName(pkVenta, trans) + ".xml";
                    if (File.Exists(NombreFinal))
                    {
                        Log("Error al guardar factura electrónica. Ya existe un archivo con el mismo nombre: " + NombreFinal);
                        return 0;
                    }
                    else
                    {
                        System.IO.File.Copy(sXmlFile, NombreFinal, true);
                    }

                    return cfdi3.sys_PK;
                }
                else
                {
                    Log("Error al guardar factura electrónica. " + cfdi3.lastError);
                    cfdi3 = null;
                    return 0;
                }
            }
            catch (Exception e)
            {
                return 0;
            }
        }

        /// <summary>
        /// Argumentos:
        /// filename:	Nombre del archivo del certificado del que se obtiene la cadena base64
        /// </summary>
        private string certificadoBase64(string filename)
        {
            
            // Reads the certificate file as base64 through the helper process. On null it shows
            // the helper's last error and returns null, which the caller's check then rejects.
            string sTmpCertificado = proccess.doBase64FromFile(filename);
            if (sTmpCertificado != null)
            {
                return sTmpCertificado;
            }
            else
            {
                this.Log("No se pudo incluir el certificado de sello digital. " + proccess.lastError);
                return null;
            }
        }

        /// <summary>
        /// Returns the ut_CFDInfo key linked to a block, or 0 when the block cannot be loaded.
        /// </summary>
        private long buscarCFDInfo_Sys_PK(long pkBlock)
        {
            BlockDocumentos tmpdoc = new BlockDocumentos();
            tmpdoc.connection = this.connection;
            long PK = 0;
            if (tmpdoc.loadBySys_PK(pkBlock)){
                PK = tmpdoc.uf_CFDI_Info;
            }
            tmpdoc = null;
            return PK;
        }

        /// <summary>
        /// Accepts only Documento 1, 2 or 3 and Status 1 or 2, which the messages name as invoice,
        /// credit note or receipt and as paid or pending. The block must also be approved and the
        /// sale must not have a ut_CFD row yet. showLog controls only these messages;
        /// DocumentoAprobadoParaCFDI logs on its own.
        /// </summary>
        private bool disponibleParaGenerar(cInfoVenta infoVenta, bool showLog)
        {
            string log = "Documento inválido.";
            if (!(infoVenta.Comprobante.Documento == 1 || infoVenta.Comprobante.Documento == 2 ||
                  infoVenta.Comprobante.Documento == 3))
            {
                if (showLog) this.main.showMsg(log + " El documento debe ser factura, nota de crédito o recibo.", MessageBoxIcon.Exclamation);
                return false;
            }
            if (!(infoVenta.Comprobante.Status == 1 || infoVenta.Comprobante.Status == 2))
            {
                if (showLog) this.main.showMsg(log + " El estatus del documento debe ser pagado o pendiente.", MessageBoxIcon.Exclamation);
                return false;
            }
            if (!this.DocumentoAprobadoParaCFDI(infoVenta.Comprobante.sys_PK))
            {
                return false;
            }

            ut_CFD tmpdoc = new ut_CFD();
            tmpdoc.connection = this.connection;
            // Any existing record for the sale, stamped or not, blocks a new build. A record saved
            // without a stamp is finished through timbrarSeleccionado instead.
            if (tmpdoc.load("uf_IVenta=" + infoVenta.Comprobante.sys_PK))
            {
                if (showLog) this.main.showMsg(log + " Elemento duplicado, ya existe un CFD para este documento.", MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Approves a sale only when its block's uf_CFDI_Info is a positive number. A missing row,
        /// DBNull, zero, a negative value or an exception all log the same message and return
        /// false.
        /// </summary>
        private bool DocumentoAprobadoParaCFDI(long pkVenta)
        {
            string log = "El folio usado no pertenece a un block de documentos para generación de CFDI.";
            try
            {
                object PKFolioInfo = this.main.valorCampo("SELECT BlockDocumentos.uf_CFDI_Info FROM BlockDocumentos INNER JOIN Comprobante ON BlockDocumentos.Sys_PK=Comprobante.Block WHERE Comprobante.Sys_PK=" + pkVenta,"uf_CFDI_Info");
                if (PKFolioInfo == null || Convert.IsDBNull(PKFolioInfo))
                {
                    this.Log(log);
                    return false;
                }

                if ( Convert.ToInt64(PKFolioInfo) > 0)
                {
                    return true;
                }
                else
                {
                    this.Log(log);
                    return false;
                }
            }
            catch (Exception)
            {
                this.Log( log );
                return false;
            }
        }

        /// <summary>
        /// Every message passed to Log is shown at once as an exclamation message box with a fixed
        /// prefix, so errors reported through Log interrupt the user rather than going to a file.
        /// </summary>
        private void Log(string msg)
        {
            this.main.showMsg("Error al genear CFD.\n" + msg, MessageBoxIcon.Exclamation);
        }
    }
}

#pragma warning restore 1591
