// Stand-in for IIS, which is not on these machines: this program sits in the bin folder of the
// site (bin/site: 013's Web.config and .svc files). It creates the ASP.NET hosting environment
// over the site and opens Service and AdminService at the addresses in App.config.
using System;
using System.Configuration;
using System.IO;
using System.Threading;
using System.Web.Hosting;
using MivoVo.Service.Application;

namespace ServiceHost
{
    public class Program
    {
        public static void Main()
        {
            var host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..")));
            host.Open(ConfigurationManager.AppSettings["ServiceUri"], ConfigurationManager.AppSettings["AdminServiceUri"]);
            Console.WriteLine("Usługa uruchomiona.");
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>
    /// Runs in the site's domain, where the services read Web.config and HostingEnvironment.
    /// </summary>
    public class SiteHost : MarshalByRefObject
    {
        public void Open(string serviceUri, string adminServiceUri)
        {
            new System.ServiceModel.ServiceHost(typeof(Service), new Uri(serviceUri)).Open();
            new System.ServiceModel.ServiceHost(typeof(AdminService), new Uri(adminServiceUri)).Open();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
