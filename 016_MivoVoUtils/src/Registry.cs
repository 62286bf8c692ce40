/*
 * Stores string settings under HKEY_CURRENT_USER\Software\MivoVo. A section name becomes a subkey
 * path, so "A\B" names a nested key. Reads open keys read-only, and writes create any missing keys
 * on the way. A missing key, a missing value and a non-string value all read back as null.
 */
using Microsoft.Win32;

namespace MivoVo.Utils
{
    /// <summary>
    /// Ustawienia programu w rejestrze bieżącego użytkownika (pod Mono w pliku rejestru Mono).
    /// Parametry programu leżą w kluczu głównym, parametry użytkownika w jego podkluczach (sekcjach).
    /// </summary>
    public static class Registry
    {
        private const string ApplicationKey = "Software\\MivoVo";

        public static string GetParameterValue(string name)
        {
            return GetValue(ApplicationKey, name);
        }

        public static void SetParameterValue(string name, string value)
        {
            SetValue(ApplicationKey, name, value);
        }

        public static void DeleteParameterValue(string name)
        {
            // Deleting needs write access, so the key is opened writable. A missing key is
            // skipped, and false stops DeleteValue from throwing when the value is absent.
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ApplicationKey, true))
                key?.DeleteValue(name, false);
        }

        public static string GetUserParameterValue(string section, string name)
        {
            return GetValue(ApplicationKey + "\\" + section, name);
        }

        public static void SetUserParameterValue(string section, string name, string value)
        {
            SetValue(ApplicationKey + "\\" + section, name, value);
        }

        private static string GetValue(string keyName, string name)
        {
            // The "as string" cast turns a DWORD or binary value into null, the same result as a
            // missing value.
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName))
                return key?.GetValue(name) as string;
        }

        private static void SetValue(string keyName, string name, string value)
        {
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName))
                key.SetValue(name, value ?? string.Empty);
        }
    }
}
