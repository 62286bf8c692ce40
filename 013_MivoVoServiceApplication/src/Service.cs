/*
 * Implements the service's operations for client applications against a database file, service.db,
 * kept in a Files folder beside the web application's own folder. A client row is first claimed by
 * RegisterClientApplication, which binds a client id to an existing client key.
 * RegisterClientApplicationSession then issues a session key, and IsAliveClientApplicationSession,
 * RegisterEvent and UnregisterClientApplicationSession each need that key together with the same
 * client id. Each operation opens its own database context, so the only state kept between calls
 * is the two paths set in the constructor. Every operation catches failures, including its own
 * validation errors, and returns them as Status false with the exception message instead of
 * throwing; the three server operations return fixed results without using the database.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Hosting;
using log4net;
using MivoVo.Service.Common.Service;
using MivoVo.Service.Database;
using MivoVo.Service.Database.Models;

namespace MivoVo.Service.Application
{
  public class Service : IService
  {
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly string _applicationFolder;
    private readonly FileInfo _databaseFileInfo;

    public Service()
    {
      // HostingEnvironment supplies the physical root of the hosted application, so this
      // constructor only works inside an ASP.NET host.
      var aplicationFolderInfo = new DirectoryInfo(HostingEnvironment.ApplicationPhysicalPath);

      // The Files folder is a sibling of the application folder, not inside it: an application at
      // C:\sites\svc gives C:\sites\Files and C:\sites\Files\service.db. If the application folder
      // is a drive root, Parent is null and construction throws.
      _applicationFolder = Path.Combine(aplicationFolderInfo.Parent.FullName, "Files");
      _databaseFileInfo = new FileInfo(Path.Combine(_applicationFolder, "service.db"));
    }

    /// <summary>
    /// Returns Status true without opening the database, so a successful ping shows only that the
    /// service answers, not that service.db is reachable.
    /// </summary>
    public PingResponse Ping(PingRequest pingRequest)
    {
      try
      {
        return new PingResponse
        {
          Status = true
        };
      }
      catch (Exception ex)
      {
        log.Error(ex.Message, ex);

        return new PingResponse
        {
          Status = false,
          Exception = ex.Message
        };
      }
    }



    /// <summary>
    /// Status true means the lookup ran, not that the client is known: an unknown id gives Status
    /// true, IsRegistered false and a null License.
    /// </summary>
    public IsRegisteredClientApplicationResponse IsRegisteredClientApplication(IsRegisteredClientApplicationRequest request)
    {
      try
      {
        if (request == null)
          throw new ArgumentNullException("request");
        if (string.IsNullOrWhiteSpace(request.ClientId))
          throw new ArgumentNullException("ClientId");

        using (var databaseContext = DatabaseContext.GetDatabaseContext(_databaseFileInfo))
        {
          // Clients are identified by the Guid column, which RegisterClientApplication fills in;
          // rows whose key has not been claimed yet never match here.
          var client = databaseContext.Clients.FirstOrDefault(c => request.ClientId.Equals(c.Guid));

          return new IsRegisteredClientApplicationResponse
          {
            Status = true,
            IsRegistered = client != null,
            License = client?.License
          };
        }
      }
      catch (Exception ex)
      {
        log.Error(ex.Message, ex);

        return new IsRegisteredClientApplicationResponse
        {
          Status = false,
          Exception = ex.Message
        };
      }
    }

    /// <summary>
    /// Claims an existing client row, found by its key, for the calling client id and returns that
    /// row's License. All five request fields must be non-blank before the database is opened.
    /// </summary>
    public RegisterClientApplicationResponse RegisterClientApplication(RegisterClientApplicationRequest request)
    {
      try
      {
        if (request == null)
          throw new ArgumentNullException("request");
        if (string.IsNullOrWhiteSpace(request.ClientId))
          throw new ArgumentNullException("ClientId");
        if (string.IsNullOrWhiteSpace(request.ClientKey))
          throw new ArgumentNullException("ClientKey");
        if (string.IsNullOrWhiteSpace(request.RegistrationCodeRequest))
          throw new ArgumentNullException("RegistrationCodeRequest");
        if (string.IsNullOrWhiteSpace(request.ClientInfo))
          throw new ArgumentNullException("ClientInfo");
        if (string.IsNullOrWhiteSpace(request.UserName))
          throw new ArgumentNullException("UserName");

        using (var databaseContext = DatabaseContext.GetDatabaseContext(_databaseFileInfo))
        {
          // The first check rejects a client id that is already bound to any row, so one client id
          // can never own two rows.
          var client = databaseContext.Clients.FirstOrDefault(c => request.ClientId.Equals(c.Guid));
          
          if (client != null)
            throw new Exception($"Aplikacja kliencka o identyfikatorze {request.ClientId} jest już zarejestrowana.\r\nSkontaktuj się z dostawcą usługi.");

          // The key must already exist as a row; this method never creates clients, it only fills
          // in rows found by key.
          client = databaseContext.Clients.FirstOrDefault(c => request.ClientKey.Equals(c.ClientKey));

          if (client == null)
            throw new Exception($"Brak zdefiniowanego klucza użytkownika o wartości {request.ClientKey}.\r\nSkontaktuj się z dostawcą usługi.");

          // A key can be claimed once. For example, with key K1 already bound to id A, a call with
          // K1 and id B fails here, while a repeat call with K1 and A already failed at the
          // earlier id check.
          if (!string.IsNullOrWhiteSpace(client.Guid))
            throw new Exception($"Aplikacja kliencka z kluczem o wartości {request.ClientKey} jest już zarejestrowana.\r\nSkontaktuj się z dostawcą usługi.");

          // These assignments take effect only at SaveChanges; if saving throws, the catch reports
          // the failure and the claim is not confirmed to the caller.
          client.Guid = request.ClientId;
          client.RegistrationCodeRequest = request.RegistrationCodeRequest;
          client.ClientInfo = request.ClientInfo;
          client.UserName = request.UserName;
          client.RegistrationDate = DateTime.UtcNow;

          databaseContext.SaveChanges();

          return new RegisterClientApplicationResponse
          {
            Status = true,
            License = client.License
          };
        }
      }
      catch (Exception ex)
      {
        log.Error(ex.Message, ex);

        return new RegisterClientApplicationResponse
        {
          Status = false,
          Exception = ex.Message
        };
      }
    }

    /// <summary>
    /// Starts a new session for a registered client and returns its key, which the session and
    /// event operations require afterwards.
    /// </summary>
    public RegisterClientApplicationSessionResponse RegisterClientApplicationSession(RegisterClientApplicationSessionRequest request)
    {
      try
      {
        if (request == null)
          throw new ArgumentNullException("request");
        if (string.IsNullOrWhiteSpace(request.ClientId))
          throw new ArgumentNullException("ClientId");

        using (var databaseContext = DatabaseContext.GetDatabaseContext(_databaseFileInfo))
        {
          var client = databaseContext.Clients.FirstOrDefault(c => request.ClientId.Equals(c.Guid));

          if (client == null)
            throw new Exception($"Brak zarejestrowanej aplikacji klienckiej o identyfikatorze {request.ClientId}.\r\nSkontaktuj się z dostawcą usługi.");

          // Only the first active session found for this client is deactivated, and only that
          // change and the new session below are saved together by the single SaveChanges.
          var session = databaseContext.Sessions.FirstOrDefault(s => client.Id.Equals(s.ClientId) && s.Active);

          if (session != null)
            session.Active = false;

          // The session key is a fresh random GUID string; it is also what later calls pass as
          // SessionKey and what lookups compare against the session's Guid column.
          var sessionGuid = Guid.NewGuid().ToString();

          session = new SessionItem
          {
            ClientId = client.Id,
            StartDate = DateTime.UtcNow,
            LastActivityDate = DateTime.UtcNow,
            Guid = sessionGuid,
            Active = true
          };

          databaseContext.Sessions.Add(session);

          databaseContext.SaveChanges();

          return new RegisterClientApplicationSessionResponse
          {
            Status = true,
            SessionKey = sessionGuid
          };
        }
      }
      catch (Exception ex)
      {
        log.Error(ex.Message, ex);

        return new RegisterClientApplicationSessionResponse
        {
          Status = false,
          Exception = ex.Message
        };
      }
    }

    /// <summary>
    /// Refreshes the session's last activity time. On success IsAlive is always true; an unknown,
    /// inactive or foreign session is reported as Status false with a message, never as IsAlive
    /// false.
    /// </summary>
    public IsAliveClientApplicationSessionResponse IsAliveClientApplicationSession(IsAliveClientApplicationSessionRequest request)
    {
      try
      {
        if (request == null)
          throw new ArgumentNullException("request");
        if (string.IsNullOrWhiteSpace(request.ClientId))
          throw new ArgumentNullException("ClientId");
        if (string.IsNullOrWhiteSpace(request.SessionKey))
          throw new ArgumentNullException("SessionKey");

        using (var databaseContext = DatabaseContext.GetDatabaseContext(_databaseFileInfo))
        {
          var client = databaseContext.Clients.FirstOrDefault(c => request.ClientId.Equals(c.Guid));

          if (client == null)
            throw new Exception($"Brak zarejestrowanej aplikacji klienckiej o identyfikatorze {request.ClientId}.\r\nSkontaktuj się z dostawcą usługi.");

          // The session is looked up by key among active sessions only, so a key closed by
          // UnregisterClientApplicationSession or replaced by a newer session is treated as
          // missing.
          var session = databaseContext.Sessions.FirstOrDefault(s => request.SessionKey.Equals(s.Guid) && s.Active);

          if (session == null)
            throw new Exception($"Brak aktywnej sesji o numerze klucza {request.SessionKey}");

          // A valid active key must also belong to the calling client; a key issued to another
          // client is rejected even though the session exists.
          if (!client.Id.Equals(session.ClientId))
            throw new Exception($"Brak zgodności klucza sesji ({request.SessionKey}) z identyfikatorem aplikacji klienckiej ({request.ClientId})");

          // Stored in UTC, like every date this class writes.
          session.LastActivityDate = DateTime.UtcNow;

          databaseContext.SaveChanges();

          return new IsAliveClientApplicationSessionResponse
          {
            Status = true,
            IsAlive = true
          };
        }
      }
      catch (Exception ex)
      {
        log.Error(ex.Message, ex);

        return new IsAliveClientApplicationSessionResponse
        {
          Status = false,
          Exception = ex.Message
        };
      }
    }

    /// <summary>
    /// Runs the same client, session and ownership checks as IsAliveClientApplicationSession before
    /// closing the session.
    /// </summary>
    public UnregisterClientApplicationSessionResponse UnregisterClientApplicationSession(UnregisterClientApplicationSessionRequest request)
    {
      try
      {
        if (request == null)
          throw new ArgumentNullException("request");
        if (string.IsNullOrWhiteSpace(request.ClientId))
          throw new ArgumentNullException("ClientId");
        if (string.IsNullOrWhiteSpace(request.SessionKey))
          throw new ArgumentNullException("SessionKey");

        using (var databaseContext = DatabaseContext.GetDatabaseContext(_databaseFileInfo))
        {
          var client = databaseContext.Clients.FirstOrDefault(c => request.ClientId.Equals(c.Guid));

          if (client == null)
            throw new Exception($"Brak zarejestrowanej aplikacji klienckiej o identyfikatorze {request.ClientId}.\r\nSkontaktuj się z dostawcą usługi.");

          var session = databaseContext.Sessions.FirstOrDefault(s => request.SessionKey.Equals(s.Guid) && s.Active);

          if (session == null)
            throw new Exception($"Brak aktywnej sesji o numerze klucza {request.SessionKey}");

          if (!client.Id.Equals(session.ClientId))
            throw new Exception($"Brak zgodności klucza sesji ({request.SessionKey}) z identyfikatorem aplikacji klienckiej ({request.ClientId})");

          // Clearing Active makes every later call with this session key fail at the
          // active-session lookup, while keeping the row and recording when it was closed.
          session.Active = false;
          session.LastActivityDate = DateTime.UtcNow;

          databaseContext.SaveChanges();

          return new UnregisterClientApplicationSessionResponse
          {
            Status = true
          };
        }
      }
      catch (Exception ex)
      {
        log.Error(ex.Message, ex);

        return new UnregisterClientApplicationSessionResponse
        {
          Status = false,
          Exception = ex.Message
        };
      }
    }


    /// <summary>
    /// Records one event for an active session owned by the calling client. Message is required and
    /// stored as the event name; Value is not checked and is stored as given.
    /// </summary>
    public RegisterEventResponse RegisterEvent(RegisterEventRequest request)
    {
      try
      {
        if (request == null)
          throw new ArgumentNullException("request");
        if (string.IsNullOrWhiteSpace(request.ClientId))
          throw new ArgumentNullException("ClientId");
        if (string.IsNullOrWhiteSpace(request.SessionKey))
          throw new ArgumentNullException("SessionId");
        if (string.IsNullOrWhiteSpace(request.Message))
          throw new ArgumentNullException("Message");

        using (var databaseContext = DatabaseContext.GetDatabaseContext(_databaseFileInfo))
        {
          var client = databaseContext.Clients.FirstOrDefault(c => request.ClientId.Equals(c.Guid));

          if (client == null)
            throw new Exception($"Brak zarejestrowanej aplikacji klienckiej o identyfikatorze {request.ClientId}.\r\nSkontaktuj się z dostawcą usługi.");

          var session = databaseContext.Sessions.FirstOrDefault(s => request.SessionKey.Equals(s.Guid) && s.Active);

          if (session == null)
            throw new Exception($"Brak aktywnej sesji o numerze klucza {request.SessionKey}");

          if (!client.Id.Equals(session.ClientId))
            throw new Exception($"Brak zgodności klucza sesji ({request.SessionKey}) z identyfikatorem aplikacji klienckiej ({request.ClientId})");

          // The event stores both the client's and the session's row ids, not the GUID strings
          // from the request.
          var eventValue = new EventItem
          {
            ClientId = client.Id,
            SessionId = session.Id,
            EventDate = DateTime.UtcNow,
            EventName = request.Message,
            EventValue = request.Value
          };

          databaseContext.Events.Add(eventValue);

          databaseContext.SaveChanges();

          return new RegisterEventResponse
          {
            Status = true
          };
        }
      }
      catch (Exception ex)
      {
        log.Error(ex.Message, ex);

        return new RegisterEventResponse
        {
          Status = false,
          Exception = ex.Message
        };
      }
    }
    
    /// <summary>
    /// Returns Status true without any check or database access, and unlike the client operations
    /// it does not log failures.
    /// </summary>
    public CheckServerRegistrationResponse CheckServerRegistration(CheckServerRegistrationRequest checkServerRegistrationRequest)
    {
      try
      {
        return new CheckServerRegistrationResponse
        {
          Status = true
        };
      }
      catch (Exception ex)
      {
        return new CheckServerRegistrationResponse
        {
          Status = false,
          Exception = ex.Message
        };
      }
    }

    /// <summary>
    /// Returns the constant identifier shown for every call, whatever the request contains.
    /// </summary>
    public GetServerIdentifierResponse GetServerIdentifierRequest(GetServerIdentifierRequest getServerIdentifierRequest)
    {
      try
      {
        return new GetServerIdentifierResponse
        {
          Status = true,
          ServerIdentifier = "1234567890"
        };
      }
      catch (Exception ex)
      {
        return new GetServerIdentifierResponse
        {
          Status = false,
          Exception = ex.Message
        };
      }

    }

    /// <summary>
    /// Returns Status true without storing anything from the request.
    /// </summary>
    public RegisterServerResponse RegisterServer(RegisterServerRequest registerServerRequest)
    {
      try
      {
        return new RegisterServerResponse
        {
          Status = true
        };
      }
      catch (Exception ex)
      {
        return new RegisterServerResponse
        {
          Status = false,
          Exception = ex.Message
        };
      }
    }
  }
}
