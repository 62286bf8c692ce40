// Stand-in for ClickOnce's System.Deployment.Application.ApplicationDeployment, which Mono lacks:
// the program is never network deployed, so there is no current deployment.
using System;

namespace System.Deployment.Application
{
    public sealed class ApplicationDeployment
    {
        private ApplicationDeployment()
        {
        }

        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidDeploymentException("Aplikacja nie została zainstalowana przez ClickOnce."); }
        }

        public Uri ActivationUri { get; private set; }

        public Uri UpdateLocation { get; private set; }
    }

    public class InvalidDeploymentException : SystemException
    {
        public InvalidDeploymentException(string message) : base(message)
        {
        }
    }
}
