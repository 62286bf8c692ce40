/*
 * Drives the online start through ServiceController against the host that ServiceHostFixture
 * starts. It covers the communication check, client registration through RegistrationForm, and
 * session registration with its one-minute keep-alive. Each test begins with the ClientID section
 * deleted, and Dispose writes back the value read at construction. The form is filled from an
 * Application.Idle handler, and each fill is counted so a test can tell whether the form appeared.
 * Messages raised through SendMessage are collected so the error paths can be checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MivoVo.Application;
using MivoVo.Application.Controllers;
using MivoVo.Service.Common.Service;
using MivoVo.Utils;
using Xunit;

namespace MivoVo.Tests.Service
{
    /// <summary>
    /// The online start (Program.Main's calls) through ServiceController against the host started
    /// by the fixture. RegistrationForm is filled in as the user would; ClientID is left in the
    /// registry as found.
    /// </summary>
    public class OnlineStartTests : IClassFixture<ServiceHostFixture>, IDisposable
    {
        private readonly ServiceHostFixture _host;
        /// <summary>
        /// This is read when the class is constructed, before the section is deleted, so Dispose
        /// can restore it.
        /// </summary>
        private readonly string _clientId = Registry.GetUserParameterValue("Application", "ClientID");
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// Counts the forms filled. It must stay at 1 when the second start is recognised by the
        /// stored ClientID.
        /// </summary>
        private int _registrationForms;

        public OnlineStartTests(ServiceHostFixture host)
        {
            _host = host;
            // As in Program.Main.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            // Each test starts as an unregistered client.
            SetClientId(null);
        }

        public void Dispose()
        {
            WindowsFormsSynchronizationContext.AutoInstall = true;
            SetClientId(_clientId);
        }

        private static void SetClientId(string value)
        {
            // The section holds only ClientID.
            if (value == null)
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree("Software\\MivoVo\\Application", false);
            else
                Registry.SetUserParameterValue("Application", "ClientID", value);
        }

        /// <summary>
        /// ServiceController reads its address once from the configuration (tests/App.config); Mono
        /// does not read a changed file again, so the address is set to the fixture's port here.
        /// </summary>
        private ServiceController NewServiceController(string serviceUri = null)
        {
            var serviceController = new ServiceController();
            // When no address is given, the fixture's service address is used. The stopped-service
            // test passes an address on a port with no listener.
            typeof(ServiceController).GetField("_serviceUri", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(serviceController, serviceUri ?? _host.ServiceUri);
            // Every message is collected, so a test can assert that there were none or exactly
            // one.
            serviceController.SendMessage += _messages.Add;
            return serviceController;
        }

        /// <summary>
        /// CheckClientRegistration with RegistrationForm given the client key and a request code.
        /// </summary>
        private string CheckClientRegistration(ServiceController serviceController, string clientKey)
        {
            EventHandler fill = (sender, e) =>
            {
                // Only a visible form with no result yet is filled, so Idle firing again does not
                // click a form that was already accepted.
                var form = System.Windows.Forms.Application.OpenForms.OfType<RegistrationForm>().FirstOrDefault(f => f.Visible && f.DialogResult == DialogResult.None);
                if (form == null)
                    return;
                _registrationForms++;
                form.Controls["txtClientKey"].Text = clientKey;
                form.Controls["txtRegistrationCodeRequest"].Text = "ABCDE-12345-FGHIJ-67890";
                ((Button)form.AcceptButton).PerformClick();
            };
            // Idle fires while the form's message loop waits for input, which is when the fields
            // can be filled and the accept button clicked.
            System.Windows.Forms.Application.Idle += fill;
            try
            {
                return serviceController.CheckClientRegistration();
            }
            finally
            {
                // The handler is removed even on failure, so Idle events in later tests do not
                // fill forms with this key.
                System.Windows.Forms.Application.Idle -= fill;
            }
        }

        [Fact]
        public void OnlineStartRegistersAndKeepsSession()
        {
            var admin = new AdminAdapter(_host.AdminServiceUri);
            var key = "KLUCZ-" + Guid.NewGuid().ToString("N");
            // A new key on every run keeps it from clashing with clients added by earlier runs.
            Assert.True(admin.AddNewClient(new AddNewClientRequest { ClientKey = key, ClientName = "Jan Kowalski", CompanyName = "Firma", License = "demo" }).Status);

            var serviceController = NewServiceController();
            Assert.True(serviceController.CheckServiceCommunication());
            Assert.Equal("demo", CheckClientRegistration(serviceController, key));
            Assert.Equal(1, _registrationForms);
            var clientId = Registry.GetUserParameterValue("Application", "ClientID");
            Assert.Equal("demo", new Adapter(_host.ServiceUri).IsRegisteredClientApplication(new IsRegisteredClientApplicationRequest { ClientId = clientId }).License);
            // The client listing must contain the key, licence, client name, the Windows domain
            // and user, and the company, separated by semicolons.
            Assert.Contains($";{key};demo;Jan Kowalski;{Environment.UserDomainName}\\{Environment.UserName};Firma;", admin.GetClients(new GetClientsRequest()).Content);

            // The next start is recognised by the stored ClientID, without the form.
            Assert.Equal("demo", CheckClientRegistration(NewServiceController(), key));
            Assert.Equal(1, _registrationForms);

            // The session is kept alive once a minute until the main window closes.
            Assert.True(serviceController.RegisterClientApplicationSession(), string.Join("|", _messages));
            serviceController.StartIsAliveCommunication();
            // Sleeping 62 seconds leaves room for one keep-alive after the one-minute interval.
            Thread.Sleep(62 * 1000);
            serviceController.StopIsAliveCommunication();
            // Index [1] skips the listing's first line, and the row is split on semicolons into
            // the session fields.
            var session = admin.GetSessions(new GetSessionsRequest { From = DateTime.UtcNow.AddHours(-1), To = DateTime.UtcNow.AddHours(1) }).Content.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)[1].Split(';');
            // Field 3 must be at least 59 seconds after field 2, a gap that only a keep-alive sent
            // during the sleep can produce.
            Assert.True(DateTime.Parse(session[3]) >= DateTime.Parse(session[2]).AddSeconds(59), string.Join(";", session));
            Assert.True(serviceController.UnregisterClientApplicationSession(), string.Join("|", _messages));
            // No message at all means none of the calls reported an error.
            Assert.Empty(_messages);
        }

        [Fact]
        public void OnlineStartEndsOnUnknownKey()
        {
            // An unknown key makes registration return null and raise exactly one message naming
            // the key, and no ClientID is stored.
            Assert.Null(CheckClientRegistration(NewServiceController(), "NIEZNANY"));
            Assert.StartsWith("Wystąpił problem komunikacji z usługą hostującą aplikację.\r\nBrak zdefiniowanego klucza użytkownika o wartości NIEZNANY.", Assert.Single(_messages));
            Assert.Null(Registry.GetUserParameterValue("Application", "ClientID"));
        }

        [Fact]
        public void OnlineStartEndsWhenServiceStopped()
        {
            // A port nobody listens on, as after the service has stopped.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var serviceController = NewServiceController($"http://127.0.0.1:{port}/Service.svc");

            // The failed check returns false and raises a single message that points to the
            // network connection.
            Assert.False(serviceController.CheckServiceCommunication());
            Assert.Equal("Wystąpił problem komunikacji z usługą hostującą aplikację.\r\nSprawdź połączenie sieciowe komputera.", Assert.Single(_messages));
        }
    }
}
