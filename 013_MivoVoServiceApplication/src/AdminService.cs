/*
 * Exposes administrative operations over the client and session records kept in a database file
 * that sits in a "Files" folder beside the web application's folder. Each client operation follows
 * one pattern: validate the request, open a fresh DatabaseContext on that file, look up the client
 * by ClientKey, act, and save. Failures in those methods are logged and returned as a response
 * with Status false and the exception message rather than thrown. The two listing methods instead
 * build semicolon-separated text with a header row and let exceptions reach the caller.
 */
using MivoVo.Service.Common.Service;
using MivoVo.Service.Database;
using MivoVo.Service.Database.Models;
using System;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Web.Hosting;
using log4net;
using System.Text;

namespace MivoVo.Service.Application
{
    public class AdminService : IAdminService
    {
        #region Properties

        /// <summary>
        /// Folder holding the service's data files, resolved once in the constructor and not
        /// changed afterwards.
        /// </summary>
        private readonly string _applicationFolder;
        /// <summary>
        /// Location of the database file handed to DatabaseContext.GetDatabaseContext on every
        /// call, so all methods share the same data.
        /// </summary>
        private readonly FileInfo _databaseFileInfo;
        /// <summary>
        /// One logger shared by all instances, named after the declaring type so its entries can be
        /// filtered by class.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructors

        /// <summary>
        /// Needs a hosting environment, because the data location is derived from the application's
        /// physical path.
        /// </summary>
        public AdminService()
        {
            var info = new DirectoryInfo(HostingEnvironment.ApplicationPhysicalPath);
            // Goes up one level from the application folder before adding "Files", so the data
            // folder is a sibling of the deployed site rather than inside it.
            _applicationFolder = System.IO.Path.Combine(info.Parent.FullName, "Files");
            _databaseFileInfo = new FileInfo(System.IO.Path.Combine(_applicationFolder, "service.db"));
        }

        #endregion

        /// <summary>
        /// Returns Status true without touching the database, so a successful ping shows only that
        /// the service answers, not that the database file is reachable.
        /// </summary>
        public PingResponse Ping(PingRequest pingRequest)
        {
            try
            {
                return new PingResponse()
                {
                    Status = true
                };
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);

                return new PingResponse()
                {
                    Status = false,
                    Exception = ex.Message
                };
            }
        }
        /// <summary>
        /// Looks up one client by key and copies its key, names and license into the response;
        /// registration fields such as UserName or RegistrationDate are not returned.
        /// </summary>
        public GetClientResponse GetClient(GetClientRequest request)
        {
            try
            {
                // ArgumentNullException carries the parameter name in its message, and the catch
                // below passes that message back to the caller.
                if (request == null)
                    throw new ArgumentNullException(nameof(request));

                if (String.IsNullOrWhiteSpace(request.ClientKey))
                    throw new ArgumentNullException(nameof(request.ClientKey));

                // Each call opens and disposes its own context, so no tracked entities or state
                // are shared between requests.
                using (var dbContext = DatabaseContext.GetDatabaseContext(_databaseFileInfo))
                {
                    // The first row whose ClientKey equals the requested key is used; uniqueness
                    // of keys is enforced here only by the check in AddNewClient.
                    var client = dbContext.Clients.FirstOrDefault(c => request.ClientKey.Equals(c.ClientKey));

                    // A missing client is reported through the same catch path as validation
                    // errors, so callers see Status false with this message.
                    if (client == null)
                        throw new Exception($"Brak zarejestrowanego użytkownika z kluczem {request.ClientKey}.\r\nSkontaktuj się z dostawcą usługi.");

                    return new GetClientResponse()
                    {
                        Status = true,
                        ClientKey = client.ClientKey,
                        ClientName = client.ClientName,
                        CompanyName = client.CompanyName,
                        License = client.License
                    };
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                return new GetClientResponse()
                {
                    Status = false,
                    Exception = ex.Message
                };
            }
        }
        /// <summary>
        /// Creates a client only when every one of the four text fields is present and not
        /// whitespace, and only when no existing row already has the same key.
        /// </summary>
        public AddNewClientResponse AddNewClient(AddNewClientRequest request)
        {
            try
            {
                if (request == null)
                    throw new ArgumentNullException(nameof(request));

                if (String.IsNullOrWhiteSpace(request.ClientKey))
                    throw new ArgumentNullException(nameof(request.ClientKey));

                if (String.IsNullOrWhiteSpace(request.ClientName))
                    throw new ArgumentNullException(nameof(request.ClientName));

                if (String.IsNullOrWhiteSpace(request.License))
                    throw new ArgumentNullException(nameof(request.License));

                if (String.IsNullOrWhiteSpace(request.CompanyName))
                    throw new ArgumentNullException(nameof(request.CompanyName));

                using (var dbContext = DatabaseContext.GetDatabaseContext(_databaseFileInfo))
                {
                    var client = dbContext.Clients.FirstOrDefault(c => request.ClientKey.Equals(c.ClientKey));

                    // Rejects a duplicate key before inserting, which keeps the lookups in the
                    // other methods pointing at a single client per key.
                    if (client != null)
                        throw new Exception($"Użytkownik z kluczem {request.ClientKey} jest już zarejestrowany w usłudze.\r\nSkontaktuj się z dostawcą usługi.");

                    // Only the four descriptive fields are set; the registration fields stay unset
                    // until something else fills them.
                    client = new ClientItem()
                    {
                        ClientKey = request.ClientKey,
                        ClientName = request.ClientName,
                        License = request.License,
                        CompanyName = request.CompanyName
                    };

                    dbContext.Clients.Add(client);
                    dbContext.SaveChanges();

                    return new AddNewClientResponse()
                    {
                        Status = true
                    };
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                return new AddNewClientResponse()
                {
                    Status = false,
                    Exception = ex.Message
                };
            }
        }
        /// <summary>
        /// Replaces name, company and license of an existing client; the key itself cannot be
        /// changed, because it is what identifies the row.
        /// </summary>
        public UpdateClientResponse UpdateClient(UpdateClientRequest request)
        {
            try
            {
                if (request == null)
                    throw new ArgumentNullException(nameof(request));

                if (String.IsNullOrWhiteSpace(request.ClientKey))
                    throw new ArgumentNullException(nameof(request.ClientKey));

                if (String.IsNullOrWhiteSpace(request.ClientName))
                    throw new ArgumentNullException(nameof(request.ClientName));

                if (String.IsNullOrWhiteSpace(request.License))
                    throw new ArgumentNullException(nameof(request.License));

                if (String.IsNullOrWhiteSpace(request.CompanyName))
                    throw new ArgumentNullException(nameof(request.CompanyName));

                using (var dbContext = DatabaseContext.GetDatabaseContext(_databaseFileInfo))
                {
                    var client = dbContext.Clients.FirstOrDefault(c => request.ClientKey.Equals(c.ClientKey));

                    if (client == null)
                        throw new Exception($"Brak zarejestrowanego użytkownika z kluczem {request.ClientKey}.\r\nSkontaktuj się z dostawcą usługi.");

                    // Registration data is left as it is, so updating a client's details does not
                    // clear an existing registration.
                    client.ClientName = request.ClientName;
                    client.CompanyName = request.CompanyName;
                    client.License = request.License;
                    // The entity was loaded through this context and is tracked, so changing its
                    // properties and saving is enough to write the update.
                    dbContext.SaveChanges();

                    return new UpdateClientResponse()
                    {
                        Status = true
                    };
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                return new UpdateClientResponse()
                {
                    Status = false,
                    Exception = ex.Message
                };
            }
        }
        /// <summary>
        /// Removes the client row entirely; after this the key can be added again through
        /// AddNewClient.
        /// </summary>
        public DeleteClientResponse DeleteClient(DeleteClientRequest request)
        {
            try
            {
                if (request == null)
                    throw new ArgumentNullException(nameof(request));

                if (String.IsNullOrWhiteSpace(request.ClientKey))
                    throw new ArgumentNullException(nameof(request.ClientKey));

                using (var dbContext = DatabaseContext.GetDatabaseContext(_databaseFileInfo))
                {
                    var client = dbContext.Clients.FirstOrDefault(c => request.ClientKey.Equals(c.ClientKey));

                    if (client == null)
                        throw new Exception($"Brak zarejestrowanego użytkownika z kluczem {request.ClientKey}.\r\nSkontaktuj się z dostawcą usługi.");

                    dbContext.Clients.Remove(client);
                    dbContext.SaveChanges();

                    return new DeleteClientResponse()
                    {
                        Status = true
                    };
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                return new DeleteClientResponse()
                {
                    Status = false,
                    Exception = ex.Message
                };
            }
        }
        /// <summary>
        /// Resets a client to an unregistered state while keeping its key, names and license.
        /// </summary>
        public ClearClientRegistrationResponse ClearClientRegistration(ClearClientRegistrationRequest request)
        {
            try
            {
                if (request == null)
                    throw new ArgumentNullException(nameof(request));

                if (String.IsNullOrWhiteSpace(request.ClientKey))
                    throw new ArgumentNullException(nameof(request.ClientKey));

                using (var dbContext = DatabaseContext.GetDatabaseContext(_databaseFileInfo))
                {
                    var client = dbContext.Clients.FirstOrDefault(c => request.ClientKey.Equals(c.ClientKey));

                    if (client == null)
                        throw new Exception($"Brak zarejestrowanego użytkownika z kluczem {request.ClientKey}.\r\nSkontaktuj się z dostawcą usługi.");

                    // All five registration fields are nulled together, so a cleared client never
                    // keeps part of an old registration.
                    client.Guid = null;
                    client.RegistrationCodeRequest = null;
                    client.ClientInfo = null;
                    client.UserName = null;
                    client.RegistrationDate = null;
                    dbContext.SaveChanges();

                    return new ClearClientRegistrationResponse()
                    {
                        Status = true
                    };
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                return new ClearClientRegistrationResponse()
                {
                    Status = false,
                    Exception = ex.Message
                };
            }
        }
        /// <summary>
        /// Unlike the single-client methods this has no catch, so a null request or a database
        /// error is thrown to the caller instead of coming back as Status false.
        /// </summary>
        public GetClientsResponse GetClients(GetClientsRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            using (var dbContext = DatabaseContext.GetDatabaseContext(_databaseFileInfo))
            {
                var result = new StringBuilder();
                // The first column is headed "ClientId" but is filled from Id below; the header
                // order must match the value order in the loop.
                result.AppendLine(String.Join(";", new string[]
                {
                    "ClientId",
                    nameof(ClientItem.ClientKey),
                    nameof(ClientItem.License),
                    nameof(ClientItem.ClientName),
                    nameof(ClientItem.UserName),
                    nameof(ClientItem.CompanyName),
                    nameof(ClientItem.RegistrationDate)
                }));

                // Lists every client with no filter or paging, one line per client after the
                // header.
                foreach (var item in dbContext.Clients)
                {
                    // String.Join writes null elements as empty text, so a client without UserName
                    // or RegistrationDate still yields seven fields separated by six semicolons.
                    result.AppendLine(String.Join(";", new string[]
                    {
                        item.Id.ToString(),
                        item.ClientKey,
                        item.License,
                        item.ClientName,
                        item.UserName,
                        item.CompanyName,
                        item.RegistrationDate?.ToString("yyyy-MM-dd HH:mm:ss")
                    }));
                }

                return new GetClientsResponse()
                {
                    Status = true,
                    Content = result.ToString(),
                };
            }
        }
        /// <summary>
        /// Lists sessions whose start falls within the requested range, in the same
        /// semicolon-separated layout as GetClients, and likewise lets exceptions reach the caller.
        /// </summary>
        public GetSessionsResponse GetSessions(GetSessionsRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            using (var dbContext = DatabaseContext.GetDatabaseContext(_databaseFileInfo))
            {
                var result = new StringBuilder();
                result.AppendLine(String.Join(";", new string[]
                {
                    "SessionId",
                    nameof(SessionItem.ClientId),
                    nameof(SessionItem.StartDate),
                    "EndDate"
                }));

                // Both bounds are inclusive: a session starting exactly at From or exactly at To
                // is listed, while one that starts before From is left out even if its activity
                // runs into the range.
                foreach (var item in dbContext.Sessions.Where(s => s.StartDate >= request.From && s.StartDate <= request.To))
                {
                    result.AppendLine(String.Join(";", new string[]
                    {
                        item.Id.ToString(),
                        item.ClientId.ToString(),
                        item.StartDate.ToString("yyyy-MM-dd HH:mm:ss"),
                        item.LastActivityDate.ToString("yyyy-MM-dd HH:mm:ss")
                    }));
                }

                // When no session matches, Content holds only the header line and Status is still
                // true.
                return new GetSessionsResponse()
                {
                    Status = true,
                    Content = result.ToString(),
                };
            }
        }
    }
}
