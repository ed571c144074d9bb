/*
 * Pulls the stamp data out of a stamped invoice file. It loads the XML and takes the first
 * TimbreFiscalDigital element in the stamp namespace at any depth, then copies four of its
 * attributes into public fields. A missing node or a bad date ends in false with the reason in
 * lastError.
 */
using System;
using System.Globalization;
using System.Xml;

namespace geCFD
{
    /// <summary>Datos del Timbre Fiscal Digital (TFD 1.0) de un CFDI timbrado.</summary>
    public class cTimbreFDInfo
    {
        public string UUID = "";
        public DateTime FechaTimbrado;
        public string selloSAT = "";
        public string noCertificadoSAT = "";
        public string lastError = "";

        /// <summary>Lee el nodo tfd:TimbreFiscalDigital del archivo; false y lastError si no lo tiene.</summary>
        public bool loadInfoFromFile(string file)
        {
            lastError = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                // Matches local name and namespace anywhere in the tree; only the first match is
                // read.
                XmlNodeList l = doc.GetElementsByTagName("TimbreFiscalDigital", "http://www.sat.gob.mx/TimbreFiscalDigital");
                if (l.Count == 0)
                {
                    lastError = "El archivo no contiene el Timbre Fiscal Digital.";
                    return false;
                }
                XmlElement t = (XmlElement)l[0];
                UUID = t.GetAttribute("UUID");
                // Throws on a missing or malformed date. The catch then returns false, with UUID
                // already overwritten.
                FechaTimbrado = DateTime.Parse(t.GetAttribute("FechaTimbrado"), CultureInfo.InvariantCulture);
                selloSAT = t.GetAttribute("selloSAT");
                noCertificadoSAT = t.GetAttribute("noCertificadoSAT");
                return true;
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                return false;
            }
        }
    }
}
