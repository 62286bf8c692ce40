/*
 * Runs as the setup installer. Before installing, it stops if VirtualMachineDetector reports a
 * virtual machine. It then derives a registration request from the Windows product key and stores
 * it as ProductKeyRequest, which Program.Main checks in offline mode. Uninstall removes both
 * stored registration values.
 */
using MivoVo.Utils;
using System;
using System.Collections;
using System.Configuration.Install;

namespace MivoVo.Application
{
    [System.ComponentModel.RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {
        protected override void OnBeforeInstall(IDictionary savedState)
        {
            try
            {
                //Sprawdzamy czy aplikacja nie jest instalowana na maszynie wirtualnej
                try
                {
                    string reason = "";
                    // Only the InstallException raised here escapes. Any other failure inside the
                    // detector is swallowed, so installation goes on.
                    if (VirtualMachineDetector.Assert(out reason))
                        throw new InstallException($"Instalacja aplikacji na maszynie wirtulnej w systemie [{reason}] przekacza zakres udzielonej licencji.");
                }
                catch (Exception ex)
                {
                    if (ex is InstallException)
                        throw ex;
                }

                // An empty key leaves nothing to build the request from, so installation stops.
                string key = WinProdKeyDecoder.GetWindowsProductKeyFromRegistry();
                if (string.IsNullOrEmpty(key))
                    throw new InstallException("Błąd przygotowania numeru żądania o klucz produktu.");
                Registry.SetParameterValue("ProductKeyRequest", Utils.Helpers.GetProductKeyRequest(key));

                base.OnBeforeInstall(savedState);
            }
            catch (Exception installException)
            {
                // Other exceptions are wrapped so the installer reports them as install failures,
                // with their message and stack trace.
                if (installException is InstallException)
                    throw installException;

                throw new InstallException($"Wystąpił niespodziewany wyjątek:{installException.Message }\r\n{installException.StackTrace}");
            }
        }

        protected override void OnAfterUninstall(IDictionary savedState)
        {
            try
            {
                // Errors are ignored so that a missing value does not prevent the base uninstall
                // step.
                Registry.DeleteParameterValue("ProductKeyRequest");
                Registry.DeleteParameterValue("ProductKey");
            }
            catch { }
            base.OnAfterUninstall(savedState);
        }
    }
}
