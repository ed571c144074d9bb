namespace UIInvoice
{
    /// <summary>
    /// Permite almacenar datos de manera dinámica en los combobox
    /// </summary>
    public class cFieldValue
    {
        public object key, value, tag;

        public cFieldValue()
        {
        
        }

        public cFieldValue(object oKey, object oValue)
        {
            key = oKey;
            value = oValue;
        }

        public cFieldValue(object oKey, object oValue, object oTag)
        {
            key = oKey;
            value = oValue;
            tag = oTag;
        }

        /// <summary>
        /// The combo box shows this text; value must not be null, or ToString throws.
        /// </summary>
        public override string ToString()
        {
            return value.ToString();
        }
    }
}
