using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace MivoVo.Utils
{
    /// <summary>
    /// Kod żądania wiąże rejestrację z kluczem Windows tej maszyny. Klucz produktu do kodu żądania
    /// wylicza tylko wystawca licencji, którego sekretu ten projekt nie ma: GetProductKey odrzuca
    /// każdy klucz (zwraca null), więc sprawdzenia licencji zostają w mocy.
    /// </summary>
    public static class Helpers
    {
        public static string GetProductKeyRequest(string windowsKey)
        {
            if (string.IsNullOrWhiteSpace(windowsKey)) return null;

            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(windowsKey.Trim().ToUpperInvariant()));
                string hex = string.Concat(hash.Take(10).Select(b => b.ToString("X2")));
                return string.Join("-", Enumerable.Range(0, 4).Select(i => hex.Substring(i * 5, 5)));
            }
        }

        public static string GetProductKey(string productKeyRequest)
        {
            return null;
        }
    }
}
