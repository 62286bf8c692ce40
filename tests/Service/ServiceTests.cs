/*
 * Exercises the licence service end to end through the admin and client adapters. Both adapters
 * point at the one host that the class fixture starts for all tests in the class. That host and
 * its database are shared, so each test makes its own client key from a new GUID and does not see
 * other tests' clients. The tests cover a client's admin lifecycle, refusal of blank, duplicate
 * and unknown keys, application registration with a session and events, and the server operations.
 */
using System;
using MivoVo.Service.Common.Service;
using Xunit;

namespace MivoVo.Tests.Service
{
    /// <summary>
    /// The licence service through 014's adapters against the host started by the fixture.
    /// </summary>
    public class ServiceTests : IClassFixture<ServiceHostFixture>
    {
        private readonly AdminAdapter _admin;
        private readonly Adapter _service;

        public ServiceTests(ServiceHostFixture host)
        {
            _admin = new AdminAdapter(host.AdminServiceUri);
            _service = new Adapter(host.ServiceUri);
        }

        /// <summary>
        /// Adds a client under a unique key and returns the key. If the add is refused, the test
        /// fails and shows the service's exception text.
        /// </summary>
        private string AddClient()
        {
            var key = "KLUCZ-" + Guid.NewGuid().ToString("N");
            var response = _admin.AddNewClient(new AddNewClientRequest { ClientKey = key, ClientName = "Jan Kowalski", CompanyName = "Firma", License = "demo" });
            Assert.True(response.Status, response.Exception);
            return key;
        }

        [Fact]
        public void AdminManagesClient()
        {
            var key = AddClient();

            // The update changes name and company under the same key, and GetClient then reads all
            // four fields back.
            Assert.True(_admin.UpdateClient(new UpdateClientRequest { ClientKey = key, ClientName = "Anna Nowak", CompanyName = "Firma 2", License = "demo" }).Status);
            var client = _admin.GetClient(new GetClientRequest { ClientKey = key });
            Assert.True(client.Status);
            Assert.Equal(new[] { key, "Anna Nowak", "Firma 2", "demo" }, new[] { client.ClientKey, client.ClientName, client.CompanyName, client.License });

            var clients = _admin.GetClients(new GetClientsRequest()).Content;
            // GetClients returns semicolon-separated text with a header. The row check skips
            // ClientId and RegistrationDate and expects an empty UserName, because no application
            // has registered under this key yet.
            Assert.StartsWith("ClientId;ClientKey;License;ClientName;UserName;CompanyName;RegistrationDate", clients);
            Assert.Contains($";{key};demo;Anna Nowak;;Firma 2;", clients);

            // Registration is cleared before the client is deleted. After the delete, GetClient
            // fails with a not-registered message naming the key.
            Assert.True(_admin.ClearClientRegistration(new ClearClientRegistrationRequest { ClientKey = key }).Status);
            Assert.True(_admin.DeleteClient(new DeleteClientRequest { ClientKey = key }).Status);
            var deleted = _admin.GetClient(new GetClientRequest { ClientKey = key });
            Assert.False(deleted.Status);
            Assert.StartsWith($"Brak zarejestrowanego użytkownika z kluczem {key}.", deleted.Exception);
        }

        [Fact]
        public void AdminRefusesBlankAndDuplicateKeys()
        {
            // A whitespace-only key is refused with a message that names the ClientKey field.
            var blank = _admin.GetClient(new GetClientRequest { ClientKey = " " });
            Assert.False(blank.Status);
            Assert.Contains("ClientKey", blank.Exception);

            var key = AddClient();
            // A second add with an existing key fails with an already-registered message naming
            // the key.
            var duplicate = _admin.AddNewClient(new AddNewClientRequest { ClientKey = key, ClientName = "X", CompanyName = "Y", License = "demo" });
            Assert.False(duplicate.Status);
            Assert.StartsWith($"Użytkownik z kluczem {key} jest już zarejestrowany w usłudze.", duplicate.Exception);
        }

        [Fact]
        public void ClientRegistersAndKeepsSession()
        {
            var key = AddClient();
            var clientId = Guid.NewGuid().ToString();

            // Registering an application against the key returns that client's licence. The admin
            // list check below shows it also fills in the client's UserName.
            var registered = _service.RegisterClientApplication(new RegisterClientApplicationRequest { ClientId = clientId, ClientKey = key, RegistrationCodeRequest = "KOD", ClientInfo = "info", UserName = "jan" });
            Assert.True(registered.Status, registered.Exception);
            Assert.Equal("demo", registered.License);
            Assert.True(_service.IsRegisteredClientApplication(new IsRegisteredClientApplicationRequest { ClientId = clientId }).IsRegistered);
            Assert.Contains($";{key};demo;Jan Kowalski;jan;Firma;", _admin.GetClients(new GetClientsRequest()).Content);

            // The session key returned here is passed, with the client id, to IsAlive,
            // RegisterEvent and Unregister.
            var sessionKey = _service.RegisterClientApplicationSession(new RegisterClientApplicationSessionRequest { ClientId = clientId }).SessionKey;
            Assert.True(_service.IsAliveClientApplicationSession(new IsAliveClientApplicationSessionRequest { ClientId = clientId, SessionKey = sessionKey }).IsAlive);
            Assert.True(_service.RegisterEvent(new RegisterEventRequest { ClientId = clientId, SessionKey = sessionKey, Message = "Start", Value = 1 }).Status);
            var sessions = _admin.GetSessions(new GetSessionsRequest { From = DateTime.UtcNow.AddHours(-1), To = DateTime.UtcNow.AddHours(1) }).Content;
            // Only this test in the class opens sessions, so the count of non-empty lines in the
            // window from an hour before now to an hour after does not depend on test order.
            Assert.Equal(2, sessions.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries).Length);

            Assert.True(_service.UnregisterClientApplicationSession(new UnregisterClientApplicationSessionRequest { ClientId = clientId, SessionKey = sessionKey }).Status);
            // After unregistering, an event on the closed session is refused with a message naming
            // its session key.
            var closed = _service.RegisterEvent(new RegisterEventRequest { ClientId = clientId, SessionKey = sessionKey, Message = "Koniec" });
            Assert.False(closed.Status);
            Assert.Equal($"Brak aktywnej sesji o numerze klucza {sessionKey}", closed.Exception);
        }

        [Fact]
        public void UnknownKeyIsNotRegistered()
        {
            // A key never added through the admin adapter cannot register an application.
            var response = _service.RegisterClientApplication(new RegisterClientApplicationRequest { ClientId = Guid.NewGuid().ToString(), ClientKey = "NIEZNANY", RegistrationCodeRequest = "KOD", ClientInfo = "info", UserName = "jan" });
            Assert.False(response.Status);
            Assert.StartsWith("Brak zdefiniowanego klucza użytkownika o wartości NIEZNANY.", response.Exception);
        }

        [Fact]
        public void ServerOperationsAnswer()
        {
            // These server calls take empty requests, and the identifier is compared with a fixed
            // value.
            Assert.True(_service.CheckServerRegistration(new CheckServerRegistrationRequest()).Status);
            Assert.Equal("1234567890", _service.GetServerIdentifierRequest(new GetServerIdentifierRequest()).ServerIdentifier);
            Assert.True(_service.RegisterServer(new RegisterServerRequest()).Status);
        }
    }
}
