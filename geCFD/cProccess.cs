using System;
using System.IO;
using System.Text;
using System.Xml.Xsl;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;

namespace geCFD
{
    /// <summary>
    /// Procesos sobre los archivos del comprobante: nombres temporales, base64 de un archivo,
    /// cadena original (XSLT) y sello digital con la llave privada (.key) del SAT.
    /// </summary>
    public class cProccess
    {
        public string lastError = "";

        /// <summary>Nombre de un archivo temporal nuevo (el archivo queda creado vacío).</summary>
        public string getTempFileName()
        {
            return Path.GetTempFileName();
        }

        /// <summary>Contenido del archivo en base64; null y lastError si no se puede leer.</summary>
        public string doBase64FromFile(string file)
        {
            lastError = "";
            try
            {
                return Convert.ToBase64String(File.ReadAllBytes(file));
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                return null;
            }
        }

        /// <summary>Aplica el XSLT de cadena original al XML; "" y lastError si falla.</summary>
        public string createOriginalString(string xmlFile, string xsltFile)
        {
            lastError = "";
            try
            {
                XslCompiledTransform xslt = new XslCompiledTransform();
                xslt.Load(xsltFile);
                StringWriter sw = new StringWriter();
                xslt.Transform(xmlFile, null, sw);
                return sw.ToString();
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                return "";
            }
        }

        /// <summary>
        /// Sello digital: la cadena original del XML firmada con RSA-SHA1 con la llave privada del
        /// archivo .key (PKCS#8 cifrado, DER) y su contraseña, en base64. "" y lastError si falla
        /// (p. ej. contraseña incorrecta).
        /// </summary>
        public string getDigitalSeal(string xmlFile, string xsltFile, string keyFile, string password)
        {
            string cadena = createOriginalString(xmlFile, xsltFile);
            if (cadena == "")
            {
                return "";
            }
            try
            {
                AsymmetricKeyParameter llave = PrivateKeyFactory.DecryptKey((password ?? "").ToCharArray(), File.ReadAllBytes(keyFile));
                ISigner firma = SignerUtilities.GetSigner("SHA1withRSA");
                firma.Init(true, llave);
                byte[] datos = Encoding.UTF8.GetBytes(cadena);
                firma.BlockUpdate(datos, 0, datos.Length);
                return Convert.ToBase64String(firma.GenerateSignature());
            }
            catch (Exception ex)
            {
                lastError = "No se pudo leer la llave privada o su contraseña es incorrecta. " + ex.Message;
                return "";
            }
        }
    }
}
