using Microsoft.Win32;

namespace CFDIRetencionesPagos
{
    static class cRegistry
    {
        private const string RegistryPath = "\\ConstanciaRP\\";
        
        /// <summary>
        /// Each missing level is created, then reopened writable before going one level deeper.
        /// </summary>
        internal static void setValue(string Key, string Value)
        {
            Microsoft.Win32.RegistryKey key1 = Registry.CurrentUser.OpenSubKey("Software", true);
            if (!cRegistry.ExistKeyIn(key1, "Valretra"))
                key1.CreateSubKey("Valretra").Close();
            Microsoft.Win32.RegistryKey key2 = key1.OpenSubKey("Valretra", true);
            if (!cRegistry.ExistKeyIn(key2, "FactuDesk"))
                key2.CreateSubKey("FactuDesk").Close();
            Microsoft.Win32.RegistryKey key3 = key2.OpenSubKey("FactuDesk", true);
            if (!cRegistry.ExistKeyIn(key3, Key))
                key3.CreateSubKey(Key).Close();
            Microsoft.Win32.RegistryKey key4 = key3.OpenSubKey(Key, true);
            // Key names the subkey and the value name is always "ConstanciaRP", so each setting
            // lives in its own subkey.
            key4.SetValue("ConstanciaRP", (object)Value);
            key4.Close(); key3.Close(); key2.Close(); key1.Close();
        }

        internal static string getvalue(string Key, string ErrorValue)
        {
            try
            {
                // A missing key or value makes OpenSubKey or GetValue return null, so the call
                // throws and the catch hands back ErrorValue; the opened key is closed on return.
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Valretra\\FactuDesk\\" + Key))
                    return key.GetValue("ConstanciaRP").ToString();
            }
            catch
            {
                return ErrorValue;
            }
        }

        internal static bool ExistKeyIn(
          Microsoft.Win32.RegistryKey RegistryKey,
          string subKeyName)
        {
            foreach (string subKeyName1 in RegistryKey.GetSubKeyNames())
            {
                if (subKeyName1 == subKeyName)
                    return true;
            }
            return false;
        }
    }
}
