using System;
using System.IO;
using System.Linq;

namespace MivoVo.Utils
{
    /// <summary>
    /// Ścieżki plików leżących w folderze uruchomionego programu (txt, Resources).
    /// </summary>
    public static class ApplicationLocationProvider
    {
        public static string GetSubDirectoryPath(params string[] parts)
        {
            return Path.Combine(new[] { AppDomain.CurrentDomain.BaseDirectory }.Concat(parts).ToArray());
        }
    }
}
