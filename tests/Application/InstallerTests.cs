/*
 * Calls the installer's protected hooks through reflection and checks what they do to the
 * product-key values kept by Registry. The test clears any stored request and expects
 * OnBeforeInstall to refuse with InstallException without writing a request. It then stores a
 * request and a key and expects OnAfterUninstall to remove both.
 */
using System.Collections;
using System.Configuration.Install;
using System.Reflection;
using MivoVo.Utils;
using Xunit;

namespace MivoVo.Tests.Application
{
    public class InstallerTests
    {
        private static void Call(string method)
        {
            var installer = new MivoVo.Application.Installer();
            try
            {
                // Each hook is a non-public instance method that takes one dictionary, and an
                // empty Hashtable is passed as its saved state.
                typeof(MivoVo.Application.Installer).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(installer, new object[] { new Hashtable() });
            }
            catch (TargetInvocationException ex)
            {
                // Rethrowing the inner exception lets Assert.Throws see the InstallException
                // itself rather than the TargetInvocationException that reflection wraps it in.
                throw ex.InnerException;
            }
        }

        [Fact]
        public void InstallIsRefusedHereAndUninstallRemovesTheStoredKeys()
        {
            // The request is cleared first, so the null check after the refused install shows the
            // hook wrote nothing, not that an earlier run left nothing.
            Registry.DeleteParameterValue("ProductKeyRequest");

            // Under Mono there is no Windows product key (and this machine may be a virtual one).
            Assert.Throws<InstallException>(() => Call("OnBeforeInstall"));
            Assert.Null(Registry.GetParameterValue("ProductKeyRequest"));

            Registry.SetParameterValue("ProductKeyRequest", "REQ-1");
            Registry.SetParameterValue("ProductKey", "KEY-1");
            Call("OnAfterUninstall");
            Assert.Null(Registry.GetParameterValue("ProductKeyRequest"));
            Assert.Null(Registry.GetParameterValue("ProductKey"));
        }
    }
}
