using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace CFDIRetencionesPagos.BL
{
    public class Element
    {
        public string Id;
        public string Prefix;
        public string ValidateError
        {
            get
            {
                return stValidateError;
            }
        }

        #region Atributos
        /// <summary>
        /// Insertion order of keys decides attribute order in the output.
        /// </summary>
        private Dictionary<string, string> oAttributes = new Dictionary<string, string>();
        public virtual Dictionary<string, string> Attributes
        {
            get
            {
                return oAttributes;
            }
        }
        #endregion Atributos

        #region Hijos
        /// <summary>
        /// Keyed by child Id, so two children with the same Id cannot coexist.
        /// </summary>
        private Dictionary<string, Element> oChilds = new Dictionary<string, Element>();
        public virtual Dictionary<string, Element> Childs
        {
            get 
            {
                return oChilds;
            }
        }
        #endregion Hijos

        /// <summary>
        /// Contiene el error de la última operación realizada por el objeto Element
        /// </summary>
        internal string stValidateError = null;

        /// <summary>
        /// Devuelve el XML generado a partir de los atributos y possibles elementos hijos.
        /// </summary>
        /// <returns></returns>
        public virtual string XML()
        {
            return XML("");
        }

        #region Validacion de elementos XML
        private bool IsValid()
        {
            foreach (KeyValuePair<string, string> oAttribute in Attributes)
            {
                // A null or whitespace-only value does not make the element valid.
                if (!String.IsNullOrEmpty((oAttribute.Value == null? "" : oAttribute.Value).Trim()))
                    return true;
            }
            return false;
        }

        private bool ValidChilds()
        {
            foreach(KeyValuePair<string, Element> oElement in Childs)
            {
                // A child counts when it has attributes of its own or valid descendants.
                if (oElement.Value.IsValid() || oElement.Value.ValidChilds())
                    return true;
            }
            return false;
        }
        #endregion Validacion de elementos XML

        /// <summary>
        /// Devuelve el XML generado desde este nivel + niveles inferiores.
        /// </summary>
        /// <param name="Identation"></param>
        /// <returns></returns>
        internal string XML(string Identation)
        {
            try
            {
                //Stringbuilder para construir el XML generado.
                StringBuilder oXML = new StringBuilder();

                //Validar si el elemento posee elementos hijos o si posee cualquier atributo con información.
                if(IsValid() || (Childs.Count > 0 && ValidChilds()))
                {
                    // Checked only after deciding the element will be written, so an empty element
                    // with a null Id is silently skipped.
                    if (Id == null)
                        throw (new Exception("El ID del elemento no puede ser nulo."));

                    oXML.Append(string.Format(Identation + "<{0} ", (((Prefix != null && !string.IsNullOrEmpty(Prefix.Trim()))? Prefix.Trim() + ":" : "") + Id.Trim())));

                    //Agregar los atributos que no sean nulos o vacíos
                    string stValue;
                    foreach (KeyValuePair<string, string> oAttribute in oAttributes)
                    {
                        if (oAttribute.Value != null && !string.IsNullOrEmpty(oAttribute.Value.Trim()))
                        {
		                    // Ampersand must be escaped first, otherwise the entities produced by
		                    // the later replacements would have their own ampersand escaped again.
		                    stValue = oAttribute.Value.Trim().Replace("&", "&amp;");
                            stValue = stValue.Replace("\"", "&quot;");
                            stValue = stValue.Replace("<", "&lt;");
                            stValue = stValue.Replace(">", "&gt;");
                            stValue = stValue.Replace("'", "&apos;");

                            // Char 34 is the double quote; values are trimmed, and blank or null
                            // values never appear as attributes.
                            oXML.Append(string.Format(" {0}={2}{1}{2} ", oAttribute.Key.Trim(), stValue, (char)34));
                        }
                    }

                    if(oChilds.Count > 0 && ValidChilds())
                    {
                        oXML.AppendLine(">");

                        foreach (KeyValuePair<string, Element> oChild in oChilds)
                        {
                            // Each child adds one tab of indentation; children that render as
                            // empty contribute nothing, and a child that fails passes its error up.
                            string stChild = oChild.Value.XML(Identation + "\t");
                            if (stChild == null)
                                throw (new Exception(oChild.Value.ValidateError));
                            oXML.Append(string.Format("{0}", stChild));
                        }

                        oXML.AppendLine(string.Format(Identation + "</{0}>", (((Prefix != null && !string.IsNullOrEmpty(Prefix.Trim())) ? Prefix.Trim() + ":" : "") + Id.Trim())));
                    }
                    else
                    {
                        oXML.AppendLine("/>");
                    }
                }

                return oXML.ToString();
            }
            catch (Exception oEx)
            {
                // Errors are not thrown to the caller; null is returned and the exception text is
                // kept in ValidateError, overwriting any earlier error.
                stValidateError = oEx.ToString();
                return null;
            }
        }

        /// <summary>
        /// Valida la estructura actual del XML contra el XSD correspondiente.
        /// </summary>
        /// <returns></returns>
        internal bool Validate(string xsi_schemalocation)
        {
            // The temporary file goes in the application base directory under a hyphen-free GUID
            // name so concurrent validations never collide; the finally block always deletes it.
            string stFile = AppDomain.CurrentDomain.BaseDirectory + Guid.NewGuid().ToString().ToUpper().Replace("-", "") + ".xml";
            XmlReader r = null;

            try
            {
                if (string.IsNullOrEmpty(xsi_schemalocation.Trim()))
                    throw (new Exception("La ruta del schemaLocation a utilizar para la validación no puede ser nulo."));

                //El XML contine namespaces, tenemos que validar el XML contra los XSDs que describe en cada uno de ellos.
                //El xsi_schemalocation es la forma en que .NET Framework indica cuales son los XSDs a utilizar para la validación, en el orden de aparición de los namespaces.

                List<string> oschemaLocations = xsi_schemalocation.Split(' ').ToList();
                // If XML() fails it returns null with its error already in ValidateError.
                string stXML = XML();
                if (stXML == null)
                    return false;

                File.WriteAllText(stFile, stXML);

                List<string> schemas = new List<string>();
                List<string> namespaces = new List<string>();

                foreach (string stSchemaLocation in oschemaLocations)
                {
                    if (Path.GetExtension(stSchemaLocation).ToLower() == ".xsd")
                        schemas.Add(stSchemaLocation);
                    else
                        namespaces.Add(stSchemaLocation);
                }

                // schemaLocation must alternate namespace and .xsd path; any other shape,
                // including an empty list, fails here instead of pairing the wrong namespace with
                // a schema.
                if (schemas.Count != namespaces.Count || schemas.Count == 0 || namespaces.Count == 0)
                {
                    throw (new Exception("La cantidad de namespaces no corresponde a la cantidad de locaciones de los xsd necesarios para la validación del XML generado."));
                }

                XmlReaderSettings configuracionsettings = new XmlReaderSettings();

                for (int nXsd = 0; nXsd < schemas.Count; nXsd++)
                {
                    // Pairs are matched by position, so the nth namespace gets the nth .xsd found
                    // in the split list.
                    configuracionsettings.Schemas.Add(namespaces[nXsd], schemas[nXsd]);
                }

                configuracionsettings.ValidationType = ValidationType.Schema;
                r = XmlReader.Create(stFile, configuracionsettings);

                while (r.Read()) ;

                return true;
            }
            catch (Exception oEx)
            {
                stValidateError = oEx.ToString();
                return false;
            }
            finally
            {
                if (r != null)
                    r.Close();

                if (File.Exists(stFile))
                    File.Delete(stFile);
            }
        }
    }
}
