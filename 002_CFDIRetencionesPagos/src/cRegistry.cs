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
                key1.CreateSubKey("Valretra");
            Microsoft.Win32.RegistryKey key2 = key1.OpenSubKey("Valretra", true);
            if (!cRegistry.ExistKeyIn(key2, "FactuDesk"))
                key2.CreateSubKey("FactuDesk");
            Microsoft.Win32.RegistryKey key3 = key2.OpenSubKey("FactuDesk", true);
            if (!cRegistry.ExistKeyIn(key3, Key))
                key3.CreateSubKey(Key);
            Microsoft.Win32.RegistryKey key4 = key3.OpenSubKey(Key, true);
            // Key names the subkey and the value name is always "ConstanciaRP", so each setting
            // lives in its own subkey.
            key4.SetValue("ConstanciaRP", (object)Value);
        }

        internal static string getvalue(string Key, string ErrorValue)
        {
            try
            {
                // A missing key or value makes OpenSubKey or GetValue return null, so the chain
                // throws and the catch hands back ErrorValue.
                return Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("Valretra").OpenSubKey("FactuDesk").OpenSubKey(Key).GetValue("ConstanciaRP").ToString();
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
