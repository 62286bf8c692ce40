/*
 * Runs the ServiceHost stub as a separate process for tests. The constructor finds the solution
 * root, copies the stub's built site into a new temp folder and picks a free loopback port. It
 * then rewrites the copied config to use that port, exposes the two service URIs, starts the host
 * and waits for its first output line. Dispose kills the process and removes the folder, so each
 * fixture instance works on its own copy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace MivoVo.Tests.Service
{
    /// <summary>
    /// Starts stubs/ServiceHost over a copy of its site (so service.db is new) on a free port and
    /// stops it at the end.
    /// </summary>
    public class ServiceHostFixture : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "mivovo-service-" + Guid.NewGuid().ToString("N"));
        private readonly Process _process;

        public string ServiceUri { get; }
        public string AdminServiceUri { get; }

        public ServiceHostFixture()
        {
            // Walks up from the test output folder until the folder holding MivoVo.sln is found,
            // then builds the site path from that root.
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "MivoVo.sln")))
                root = root.Parent;
            var site = Path.Combine(root.FullName, "stubs", "ServiceHost", "bin", "site");

            foreach (var file in Directory.GetFiles(site, "*", SearchOption.AllDirectories))
            {
                // Keeps each file's path relative to the site: site\bin\X.dll is copied to
                // _folder\site\bin\X.dll.
                var target = Path.Combine(_folder, "site", file.Substring(site.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }

            // Port 0 makes the OS choose a free port. The listener is stopped straight away so the
            // host can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var config = Path.Combine(_folder, "site", "bin", "ServiceHost.exe.config");
            // Only the fixed address in the copied config is replaced, and the stub's own site
            // stays unchanged.
            File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1:8731", "127.0.0.1:" + port));
            ServiceUri = $"http://127.0.0.1:{port}/Service.svc";
            AdminServiceUri = $"http://127.0.0.1:{port}/AdminService.svc";

            _process = Process.Start(new ProcessStartInfo("mono", "ServiceHost.exe")
            {
                WorkingDirectory = Path.Combine(_folder, "site", "bin"),
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // The first line on standard output is the start signal. ReadLine returns null if the
            // process closes its output, which also counts as a failed start.
            var started = Task.Run(() => _process.StandardOutput.ReadLine());
            if (!started.Wait(TimeSpan.FromSeconds(60)) || started.Result == null)
                throw new Exception("ServiceHost did not start.");
        }

        public void Dispose()
        {
            // The host is killed and waited for before the folder is deleted, since its files are
            // in use until it exits.
            _process.Kill();
            _process.WaitForExit();
            Directory.Delete(_folder, true);
        }
    }
}
