/*
 * Saves the first argument, trimmed and upper-cased, as ProductKey, and a second, if given, as
 * ProductKeyRequest.
 */
using MivoVo.Utils;

namespace Register
{
    internal class Program
    {
        static void Main(string[] args)
        {
            // Without any argument the program exits without writing either value.
            if (args == null || args.Length < 1) return;

            Registry.SetParameterValue("ProductKey", args[0].Trim().ToUpper());
            if (args.Length > 1) Registry.SetParameterValue("ProductKeyRequest", args[1].Trim().ToUpper());
        }
    }
}
