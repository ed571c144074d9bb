/*
 * Stores and reads string settings under HKEY_CURRENT_USER\Software\Valretra\FactuDesk, with each
 * setting kept as a subkey named by Key that holds one value named "ConstanciaRP". setValue walks
 * the key chain one level at a time, using ExistKeyIn to create any missing level. getvalue opens
 * the full path in one call and falls back to a default supplied by the caller.
 */
using Microsoft.Win32;

namespace CFDIRetencionesPagos
{
    static class cRegistry
    {
        private const string RegistryPath = "\\ConstanciaRP\\";
        
        internal static void setValue(string Key, string Value)
        {
            Microsoft.Win32.RegistryKey softwareKey = Registry.CurrentUser.OpenSubKey("Software", true);
            // Each level is checked and created before it is opened for writing, so the first call
            // builds the whole chain.
            if (!cRegistry.ExistKeyIn(softwareKey, "Valretra"))
                softwareKey.CreateSubKey("Valretra").Close();
            Microsoft.Win32.RegistryKey makerKey = softwareKey.OpenSubKey("Valretra", true);
            if (!cRegistry.ExistKeyIn(makerKey, "FactuDesk"))
                makerKey.CreateSubKey("FactuDesk").Close();
            Microsoft.Win32.RegistryKey productKey = makerKey.OpenSubKey("FactuDesk", true);
            if (!cRegistry.ExistKeyIn(productKey, Key))
                productKey.CreateSubKey(Key).Close();
            Microsoft.Win32.RegistryKey settingKey = productKey.OpenSubKey(Key, true);
            // This overwrites any earlier value for the same Key and stores the string as REG_SZ.
            settingKey.SetValue("ConstanciaRP", Value);
            settingKey.Close(); productKey.Close(); makerKey.Close(); softwareKey.Close();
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
            foreach (string existingName in RegistryKey.GetSubKeyNames())
            {
                // The match uses ==, so it is exact and case-sensitive.
                if (existingName == subKeyName)
                    return true;
            }
            return false;
        }
    }
}
