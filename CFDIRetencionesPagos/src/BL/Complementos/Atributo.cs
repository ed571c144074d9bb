using System.Globalization;

namespace CFDIRetencionesPagos.BL.Complementos
{
    /// <summary>
    /// Lectura y escritura de los atributos SAT de un nodo: los importes se guardan con punto decimal
    /// (cultura invariante, hasta 6 decimales) y un texto vacío no se escribe en el XML.
    /// </summary>
    internal static class Atributo
    {
        internal static decimal Importe(Element Nodo, string Nombre)
        {
            string Valor = Texto(Nodo, Nombre);
            return string.IsNullOrEmpty(Valor) ? 0 : decimal.Parse(Valor, CultureInfo.InvariantCulture);
        }

        internal static void Importe(Element Nodo, string Nombre, decimal Valor)
        {
            Nodo.Attributes[Nombre] = Valor.ToString("0.######", CultureInfo.InvariantCulture);
        }

        internal static string Texto(Element Nodo, string Nombre)
        {
            string Valor;
            return Nodo.Attributes.TryGetValue(Nombre, out Valor) && Valor != null ? Valor : "";
        }

        internal static void Texto(Element Nodo, string Nombre, string Valor)
        {
            Nodo.Attributes[Nombre] = Valor;
        }
    }
}
