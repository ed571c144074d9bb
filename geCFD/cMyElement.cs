using System.Collections.Generic;
using System.Xml;

namespace geCFD
{
    /// <summary>
    /// Nodo XML armado en memoria (p. ej. los complementos implocal y notariospublicos): prefijo,
    /// nombre, espacio de nombres, atributos y nodos hijos. getElement lo convierte en XmlElement.
    /// </summary>
    public class cMyElement
    {
        public string Prefix = "";
        public string Name = "";
        public string URI = "";
        public List<cMyAttribute> Attributes = new List<cMyAttribute>();
        public List<cMyElement> Elements = new List<cMyElement>();

        /// <summary>Asigna el valor del atributo; lo agrega si no existe.</summary>
        public void SetMyAttribute(string name, string value)
        {
            foreach (cMyAttribute a in Attributes)
            {
                if (a.Name == name)
                {
                    a.Value = value;
                    return;
                }
            }
            Attributes.Add(new cMyAttribute { Name = name, Value = value });
        }

        /// <summary>Crea el nodo, con sus atributos e hijos, en el documento dado.</summary>
        public XmlElement getElement(XmlDocument doc)
        {
            return getElement(doc, "");
        }

        // Un nodo sin URI toma la de su padre (el prefijo necesita un espacio de nombres).
        private XmlElement getElement(XmlDocument doc, string uriPadre)
        {
            string uri = string.IsNullOrEmpty(URI) ? uriPadre : URI;
            XmlElement e = doc.CreateElement(Prefix, Name, uri);
            foreach (cMyAttribute a in Attributes)
                e.SetAttribute(a.Name, a.Value ?? "");
            foreach (cMyElement h in Elements)
                e.AppendChild(h.getElement(doc, uri));
            return e;
        }
    }

    public class cMyAttribute
    {
        public string Name = "";
        public string Value = "";
    }
}
