using System;
using System.IO;
using dravodor.edicom.wsgecfdi;
using ICSharpCode.SharpZipLib.Zip;

namespace dravodor.edicom
{
    public class cMain
    {
        private string nic;
        private string idSucursal;
        private string password;
        /// <summary>
        /// A single service proxy is shared by all calls on this instance.
        /// </summary>
        private svCFDI sv = new svCFDI();
        public string ErrDesc = "";
        public long ErrCode = 0;
        /// <summary>
        /// cfdiStatus->
        ///     0 Operacion correcta
        ///     1 Paremtros incorrectos
        ///     2 Error al cargar archivos
        ///     3 Error en envio de la peticion
        ///     4 Proceso termiando con incidencias
        ///     5 Error no controlado
        ///     6 Operacion correcta Edicom timbra pero tuvo un error al enviarlo al Cliente porque no pudo encontrar el archivo.
        ///     7 Error al Recuperar el CFDI
        ///     
        /// ErrorCodigo->
        ///     0   Operación realizada exitosamente.
        ///     1   NIC inválido.
        ///     2   Contraseña incorrecta.
        ///     3   Usuario no tiene permisos necesarios para esta operación.
        ///     4   Usuario no asociado a ninguna operación de timbrado,      cancelación y\o verificación
        ///     5   Servicio temporalmente cancelado
        ///     6   Servicio temporalmente no disponible.
        /// 
        ///     100     Error de estructura XML
        ///     200     Receptor en lista bloqueo de EDICOM
        ///     203     No tiene permisos para el GUID especificado.
        ///     204     GUID CFDI no corresponde al parámetro idCFD.
        ///     301     No se encontró XML
        ///     302     Sello mal formado.
        ///     303     Sello no corresponde con emisor.
        ///     304     Certificado revocado o caduco.
        ///     305     La fecha de emisión no está dentro de la vigencia del CSD del Emisor.
        ///     306     El certificado no es de tipo CSD.
        ///     307     El CFD ya contiene un sello digital del SAT.
        ///     308     EDICOM   no   s   puede   certificar   por   estar   rfc   do 
        ///     401     Fecha y hora de generación fuera de rango
        /// 
        /// Obs-> Sólo se regresa el ErrorDescripcion cuando Error Codigo es diferente de 0
        /// </summary>
        public int cfdiStatus = 0;

        //llave y certificado y pass se asigna de forma dinamica uno por factura pues el emisor puede ser multisucursal

        public void credenciales(string mNic, string midSucursal, string mpassword)
        {
            // The values are kept for every later call on this instance until credenciales is
            // called again.
            nic = mNic;
            idSucursal = midSucursal;
            password = mpassword;
        }


        /// <summary>
        /// Zips the XML at the path archivoXML, sends it to be stamped and returns the path of the
        /// unzipped stamped file, or "" on failure with cfdiStatus and ErrDesc set.
        /// </summary>
        public string timbrarCFDI(string archivoXML, string rfcEmisor, string rfcReceptor, string guidCFD)
        {
            // The status fields are reset on every call because the instance is reused and the
            // fields are read by the caller after the call returns.
            cfdiStatus = 0;
            ErrDesc = "";
            ErrCode = 0;
            string referencia = "";

            try
            {
                //debe establecer credenciales ejecutando metodo credenciales
                if (!credencialesAsignadas())
                {
                    cfdiStatus = 1;
                    ErrDesc = "No se ha asignado la información de identificación del usuario.";
                    return "";
                }
                if (rfcEmisor == null) rfcEmisor = "";
                if (rfcReceptor == null) rfcReceptor = "";
                if (guidCFD == null) guidCFD = "";

                // An RFC is accepted only with 12 or 13 characters; null was turned into "" above,
                // so a missing RFC is reported here instead of throwing.
                if ((rfcEmisor.Length < 12) || (rfcEmisor.Length > 13))
                {
                    cfdiStatus = 1;
                    ErrDesc = "rfc del emisor incorrecto";
                    return "";
                }
                if ((rfcReceptor.Length < 12) || (rfcReceptor.Length > 13))
                {
                    cfdiStatus = 1;
                    ErrDesc = "rfc del receptor incorrecto";
                    return "";
                }
                // Exactly 32 characters are required, i.e. a GUID without dashes; the dashed
                // 36-character form is rejected.
                if (guidCFD.Length != 32)
                {
                    cfdiStatus = 1;
                    ErrDesc = "GUID del CFD incorrecto";
                    return "";
                }
                // The reference has the form emisor|guid|receptor, e.g. a 13-char RFC, a 32-char
                // GUID and a 12-char RFC give a 59-char key; recuperarCFDI builds the same key, so
                // both must keep this order.
                referencia = rfcEmisor + "|" + guidCFD + "|" + rfcReceptor;

                byte[] comprimido = null;

                comprimido = comprimirXML(archivoXML);
                if (comprimido == null)
                {
                    cfdiStatus = 2;
                    ErrDesc = "Error al comprimir archivo XML de CFDI. " + ErrDesc;
                    return "";
                }
                else
                {
                    respuestaTimbrar response = sv.obtenerCFDI(comprimido, nic, password, referencia, idSucursal);
                    if (response != null)
                    {
                        if (response.cfdi != null)
                        {
                            string archivoTFD = descomprimirXML(response.cfdi);
                            if (string.IsNullOrEmpty(archivoTFD))
                            {
                                cfdiStatus = 4;
                                ErrDesc = "Error al descomprimir cfdi. " + ErrDesc;
                            }
                            // On success the returned value is the path of the extracted file in
                            // the temp folder, not the XML text.
                            return archivoTFD;
                        }
                        else
                        {
                            ErrCode =  response.ErrorCodigo;
                            //Si es -99 es que no se encontro el archivo
                            if (ErrCode == -99)
                            {
                                response = sv.recuperarCFDI(nic, password, referencia);
                                // The second response is not checked for null, so a null reply
                                // here ends up in the catch with status 5.
                                if (response.cfdi == null)
                                {
                                    cfdiStatus = 3;
                                    ErrDesc = "Error al intentar recuperar el CFDI timbrado. " + response.ErrorDescripcion;
                                    return "";
                                }
                                string archivoTFD = descomprimirXML(response.cfdi);
                                if (string.IsNullOrEmpty(archivoTFD))
                                {
                                    cfdiStatus = 7;
                                    ErrDesc = "Error al descomprimir cfdi. " + ErrDesc;
                                }
                                else
                                    cfdiStatus = 6;
                                //Si regresa 6 el archivo se timbro, lo intento pero hubo un error al enviarlo
                                return archivoTFD;
                            }
                            else
                            {
                                cfdiStatus = 3;
                                ErrDesc = "Error al obtener timbre fiscal digital. " + response.ErrorDescripcion;
                                return "";
                            }
                        }
                    }
                    else
                    {
                        cfdiStatus = 3;
                        ErrDesc = "Error al obtener timbre fiscal digital.";
                        return "";
                    }
                }
            }
            catch (Exception ex)
            {
                cfdiStatus = 5;
                ErrDesc = ex.Message;
                return "";
            }
        }


        /// <summary>
        /// uuid_idCFD may hold several ids separated by commas, and all of them are cancelled in
        /// one request with the pfx certificate.
        /// </summary>
        public string cancelarCFDI(string rfcEmisor, string uuid_idCFD, string ruta_pfx, string pwdLlavePrivada)
        {
            cfdiStatus = 0;
            ErrDesc = "";
            ErrCode = 0;
            string SAT_ACK = "";
            try
            {
                //debe establecer credenciales ejecutando metodo credenciales
                if (!credencialesAsignadas())
                {
                    cfdiStatus = 1;
                    ErrDesc = "No se ha asignado la información de identificación del usuario.";
                    return "";
                }

                // A null uuid_idCFD throws here and is reported as status 99.
                string[] uuid_idCFDi = uuid_idCFD.Split(',');
                byte[] pfx = null;

                if (!File.Exists(ruta_pfx))
                {
                    cfdiStatus = 2;
                    ErrDesc = "El archivo pfx no exite en: " + ruta_pfx;
                    return "";
                }

                pfx = File.ReadAllBytes(ruta_pfx);
                if (pfx == null)
                {
                    cfdiStatus = 2;
                    ErrDesc = "No se pudo cargar el archivo pfx: " + ruta_pfx;
                    return "";
                }

                respuestaCancelacion resp = sv.cancelarCFDI(nic, password, rfcEmisor, uuid_idCFDi, pfx, pwdLlavePrivada);
                if (resp != null)
                {
                    string CFDICancelado = "";
                    if (resp.uuid != null)
                    {
                        //Cadena de los uuid en la respuesta
                        foreach (string uuid in resp.uuid)
                        {
                            if (CFDICancelado != "") CFDICancelado += ",";
                            CFDICancelado += uuid;
                        }
                    }


                    // Cancellation counts as done when the reply lists at least one uuid; the ack
                    // is returned only if ErrorCodigo is also 0, otherwise "" with cfdiStatus
                    // still 0.
                    if (CFDICancelado != "")
                    {
                        if (resp.ErrorCodigo == 0)
                        {
                            //Obtenemos el Acknowledgement
                            SAT_ACK = resp.ack;
                        }
                        return SAT_ACK;
                    }
                    else
                    {
                        cfdiStatus = 4;
                        ErrDesc = "Error: no se canceló ningún comprobante. " + resp.ErrorDescripcion + ">" + resp.text + ">" + resp.ack;
                        return "";
                    }
                }
                else
                {
                    cfdiStatus = 3;
                    ErrDesc = "Error al cancelar comprobante. ";
                    return "";
                }

            }
            catch (Exception ex)
            {
                // This method reports unexpected errors with 99, unlike the other methods, which
                // use 5.
                cfdiStatus = 99;
                ErrDesc = ex.Message;
                return "";
            }
        }

        /// <summary>
        /// Recupera un cfdi timbrado por Edicom
        /// </summary>
        /// <param name="rfcEmisor"></param>
        /// <param name="rfcReceptor"></param>
        /// <param name="guidCFD"></param>
        /// <returns>
        /// En caso de recuperar regresa la ruta del archivo del cfdi
        /// En caso de error Null o vacío
        /// </returns>
        public string recuperarCFDI(string rfcEmisor, string rfcReceptor, string guidCFD)
        {
            try
            {
                // The status fields are reset as in timbrarCFDI. ErrCode is set to 6 before any
                // check and stays 6 on success, so ErrCode alone does not mark a failure here.
                cfdiStatus = 0;
                ErrDesc = "";
                ErrCode = 6;
                //debe establecer credenciales ejecutando metodo credenciales
                if (!credencialesAsignadas())
                {
                    cfdiStatus = 1;
                    ErrDesc = "No se ha asignado la información de identificación del usuario.";
                    return "";
                }
                //Validar valores de entrada
                if (string.IsNullOrEmpty(rfcEmisor)) throw new Exception("El rfc del emisor no puede ser nulo o vacio.");
                if (string.IsNullOrEmpty(rfcReceptor)) throw new Exception("El rfc del receptor no puede ser nulo o vacio.");
                if (string.IsNullOrEmpty(guidCFD)) throw new Exception("El uuid del cfdi no puede ser nulo o vacio.");
                if ((rfcEmisor.Length < 12) || (rfcEmisor.Length > 13))
                {
                    cfdiStatus = 1;
                    ErrDesc = "rfc del emisor incorrecto";
                    return "";
                }
                if ((rfcReceptor.Length < 12) || (rfcReceptor.Length > 13))
                {
                    cfdiStatus = 1;
                    ErrDesc = "rfc del receptor incorrecto";
                    return "";
                }
                if (guidCFD.Length != 32)
                {
                    cfdiStatus = 1;
                    ErrDesc = "GUID del CFD incorrecto";
                    return "";
                }
                
                string referencia = rfcEmisor + "|" + guidCFD + "|" + rfcReceptor;

                respuestaTimbrar respuesta = sv.recuperarCFDI(nic, password, referencia);
                if (respuesta == null) throw new Exception("Error al recuperar el CFDI: ");
                if (respuesta.cfdi == null) throw new Exception("Error al recuperar el CFDI: " + respuesta.ErrorDescripcion);

                //retorno el contenido del cfdi persistido con todos los datos del TFD
                string archivoTFD = descomprimirXML(respuesta.cfdi);
                if (string.IsNullOrEmpty(archivoTFD))
                {
                    // ErrCode 7 marks a decompression failure, and the exception carries the zip
                    // error that descomprimirXML left in ErrDesc.
                    ErrCode = 7;
                    throw new Exception("Error al descomprimir archivo XML recuperado: " + ErrDesc);
                }
                else
                    return archivoTFD;
            }
            catch (Exception ex)
            {
                cfdiStatus = 5;
                ErrDesc = ex.Message;
                return null;
            }
        }


        /// <summary>
        /// Devuelve el cfdi en un array de bytes
        /// </summary>
        /// <param name="rfcEmisor"></param>
        /// <param name="rfcReceptor"></param>
        /// <param name="guidCFD"></param>
        /// <returns></returns>
        public byte[] recuperarCFDI2(string rfcEmisor, string rfcReceptor, string guidCFD)
        {
            try
            {
                cfdiStatus = 0;
                ErrDesc = "";
                ErrCode = 6;
                //debe establecer credenciales ejecutando metodo credenciales
                if (!credencialesAsignadas())
                {
                    cfdiStatus = 1;
                    ErrDesc = "No se ha asignado la información de identificación del usuario.";
                    return null;
                }
                //Validar valores de entrada
                if (string.IsNullOrEmpty(rfcEmisor)) throw new Exception("El rfc del emisor no puede ser nulo o vacio.");
                if (string.IsNullOrEmpty(rfcReceptor)) throw new Exception("El rfc del receptor no puede ser nulo o vacio.");
                if (string.IsNullOrEmpty(guidCFD)) throw new Exception("El uuid del cfdi no puede ser nulo o vacio.");
                if ((rfcEmisor.Length < 12) || (rfcEmisor.Length > 13))
                {
                    cfdiStatus = 1;
                    ErrDesc = "rfc del emisor incorrecto";
                    return null;
                }
                if ((rfcReceptor.Length < 12) || (rfcReceptor.Length > 13))
                {
                    cfdiStatus = 1;
                    ErrDesc = "rfc del receptor incorrecto";
                    return null;
                }
                if (guidCFD.Length != 32)
                {
                    cfdiStatus = 1;
                    ErrDesc = "GUID del CFD incorrecto";
                    return null;
                }

                string referencia = rfcEmisor + "|" + guidCFD + "|" + rfcReceptor;

                respuestaTimbrar respuesta = sv.recuperarCFDI(nic, password, referencia);
                if (respuesta == null) throw new Exception("Error al recuperar el CFDI: ");
                if (respuesta.cfdi == null) throw new Exception("Error al recuperar el CFDI: " + respuesta.ErrorDescripcion);
                //retorno el contenido del cfdi persistido con todos los datos del TFD
                return respuesta.cfdi;
            }
            catch (Exception ex)
            {
                cfdiStatus = 5;
                ErrDesc = ex.Message;
                return null;
            }
        }

        #region "Métodos utilizados"

        /// <summary>
        /// All three credentials must have been set through credenciales; empty strings pass, only
        /// null fails.
        /// </summary>
        private bool credencialesAsignadas()
        {
            if (nic == null) return false;
            if (idSucursal == null) return false;
            if (password == null) return false;
            return true;
        }

        public byte[] comprimirXML(string archivoXML)
        {
            string tmpZip = "";
            try
            {
                // The temp zip is named after the XML file, so two calls with XML files of the
                // same name at the same time write to the same zip path.
                tmpZip = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(archivoXML) + ".zip");
                using (ZipOutputStream ZipOutput = new ZipOutputStream(File.Create(tmpZip)))
                {
                    ZipOutput.SetLevel(9);

                    byte[] buffer = new byte[4096];

                    // The entry carries only the file name of the XML, without its folder, so
                    // unzipping on the other side yields a flat file.
                    string DestinationFile = string.Empty + Path.GetFileName(archivoXML);

                    ZipEntry entry = new ZipEntry(DestinationFile);
                    entry.DateTime = DateTime.Now;
                    ZipOutput.PutNextEntry(entry);

                    using (FileStream SourceFile = File.OpenRead(archivoXML))
                    {
                        int sourceBytes;
                        // The final Read returns 0 and Write is then called with a count of 0,
                        // which writes nothing, so the loop needs no extra check before writing.
                        do
                        {
                            sourceBytes = SourceFile.Read(buffer, 0, buffer.Length);
                            ZipOutput.Write(buffer, 0, sourceBytes);
                        } while (sourceBytes > 0);
                    }
                    ZipOutput.Finish();
                    ZipOutput.Close();
                }
                // The zip must be read only after the using block has disposed the stream,
                // otherwise the bytes on disk could be incomplete.
                byte[] data = File.ReadAllBytes(tmpZip);

                borrarArchivo(tmpZip);

                return data;
            }
            catch (Exception ex)
            {
                ErrDesc = ex.Message;
                borrarArchivo(tmpZip);
                return null;
            }
        }

        public string descomprimirXML(byte[] cfdi)
        { //Retorna la ruta del archivo
            string tmpZip = "";
            string filename = "";
            string rutaEntrada = "";
            try
            {
                // This changes the current directory of the whole process, not only of this call.
                Directory.SetCurrentDirectory(Path.GetTempPath());

                string carpetaBase = Path.GetFullPath(Path.GetTempPath());
                if (!carpetaBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    carpetaBase += Path.DirectorySeparatorChar;

                // GetTempFileName creates an empty file, and that file is then overwritten with
                // the received zip bytes.
                tmpZip = Path.GetTempFileName();

                File.WriteAllBytes(tmpZip, cfdi);

                using (ZipInputStream inputstream = new ZipInputStream(File.OpenRead(tmpZip)))
                {
                    ZipEntry entry;
                    while ((entry = inputstream.GetNextEntry()) != null)
                    {
                        string destino = Path.GetFullPath(Path.Combine(carpetaBase, entry.Name));
                        // Each entry is written under the temp folder; an entry name that resolves
                        // outside it (for example through "..\") stops the whole extraction with
                        // an IOException, which the catch turns into an empty return.
                        if (!destino.StartsWith(carpetaBase, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new IOException("La entrada del archivo comprimido está fuera de la carpeta temporal: " + entry.Name);
                        }

                        string dirName = Path.GetDirectoryName(entry.Name);
                        filename = Path.GetFileName(entry.Name);

                        if (dirName.Length > 0)
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(destino));
                        }

                        if (filename != String.Empty)
                        {
                            rutaEntrada = entry.Name;
                            using (FileStream streamWriter = File.Create(destino))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    size = inputstream.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // Only the path of the last entry with a file name, with its sub-folder, is kept,
                // so for a multi-entry zip the returned path points at that last file; an archive
                // with no file entries returns the temp folder itself.
                string rutaCFDI = Path.Combine(Path.GetDirectoryName(tmpZip), rutaEntrada);
                borrarArchivo(tmpZip);
                return rutaCFDI;
            }
            catch (Exception ex)
            {
                ErrDesc = ex.Message;
                borrarArchivo(tmpZip);
                return "";
            }
        }


        /// <summary>
        /// Deletion errors are swallowed on purpose so that cleanup can never hide the result or
        /// the error of the main operation.
        /// </summary>
        private void borrarArchivo(string rutaArchivo)
        {
            try
            {
                File.Delete(rutaArchivo);
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
