/*
 * Connects the desktop client to a hosting web service: it works out the service address, checks
 * that the service is reachable, registers the client and its license, and opens and closes a
 * session. It also runs a background heartbeat that can shut the application down. The constructor
 * reads the client ID from the per-user registry and derives the service URI. The session key
 * returned by RegisterClientApplicationSession is kept in _sessionId and sent by the heartbeat
 * thread and by RegisterEvent; UnregisterClientApplicationSession clears it. When the registry
 * flags offline mode, most calls return success without network traffic. Failures are logged and
 * passed as text through the SendMessage event.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using log4net;

using MivoVo.Common.Configuration;
using MivoVo.Utils;

namespace MivoVo.Application.Controllers
{
    public class ServiceController
    {
        /// <summary>
        /// Read from the per-user registry at construction. CheckClientRegistration replaces it
        /// with a new GUID when it is blank, and writes it back to the registry only after the
        /// service accepts the registration.
        /// </summary>
        private string _clientId;
        /// <summary>
        /// Null until RegisterClientApplicationSession succeeds, and reset to null by a successful
        /// unregister. The heartbeat thread reads it concurrently with the UI thread.
        /// </summary>
        private string _sessionId;
        private readonly string _serviceUri;
        /// <summary>
        /// Null means not yet read. The registry is read once, on first access to IsOfflineMode,
        /// and the result is cached for the object's lifetime.
        /// </summary>
        private bool? _isOfflineMode;

        /// <summary>
        /// Handlers receive user-facing text. They run on whichever thread raised the event,
        /// including the heartbeat thread.
        /// </summary>
        public event SendMessageHandler SendMessage;

        public ServiceController()
        {
            _clientId = Registry.GetUserParameterValue("Application", "ClientID");

            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
            {
                Uri address = System.Deployment.Application.ApplicationDeployment.CurrentDeployment.ActivationUri;
                if (address == null)
                    address = System.Deployment.Application.ApplicationDeployment.CurrentDeployment.UpdateLocation;
                if (address != null)
                    _serviceUri = address.AbsoluteUri.Replace(address.AbsolutePath, @"/Service/Service.svc");
            }
            // Used when the application is not network-deployed or no deployment address was
            // available.
            if (string.IsNullOrEmpty(_serviceUri))
                _serviceUri = ClientConfiguration.Instance.AlternativeServiceUri;
        }

        public bool IsOfflineMode
        {
            get
            {
                if (!_isOfflineMode.HasValue)
                {
                    string offlineMode = Registry.GetParameterValue("OfflineMode");
                    // Only a non-blank value equal to "true", ignoring case, enables offline mode.
                    // A missing value or any other text means online.
                    _isOfflineMode = !string.IsNullOrWhiteSpace(offlineMode) && offlineMode.Equals("true", StringComparison.InvariantCultureIgnoreCase);
                }
                return _isOfflineMode.Value;
            }
        }

        #region IsAliveCommunicationThread

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private Thread _isAliveCommunicationThread = null;
        /// <summary>
        /// Counts consecutive failed heartbeats. It drives the warning and shutdown thresholds and
        /// returns to zero after any success.
        /// </summary>
        private int _numberOfMissingIsAliveResponses = 0;

        public void StartIsAliveCommunication()
        {
            if (IsOfflineMode)
                return;

            // A thread created this way is a foreground thread. It keeps the process alive until
            // StopIsAliveCommunication aborts it or the loop returns after shutting down.
            _isAliveCommunicationThread = new Thread(IsAliveCommunicationThread);
            _isAliveCommunicationThread.Start();
        }

        private void IsAliveCommunicationThread()
        {
            while (true)
            {
                // The sleep comes before the call, so the first heartbeat goes out one minute
                // after start. The failure counts below are therefore roughly minutes of lost
                // contact.
                Thread.Sleep(60 * 1000);
                try
                {
                    using (Service.Common.Service.Adapter serviceHost = new Service.Common.Service.Adapter(_serviceUri))
                    {
                        Service.Common.Service.IsAliveClientApplicationSessionResponse isAliveClientApplicationSessionResponse = serviceHost.IsAliveClientApplicationSession(new Service.Common.Service.IsAliveClientApplicationSessionRequest()
                        {
                            ClientId = _clientId,
                            SessionKey = _sessionId
                        });

                        // A false status is turned into an exception so that a service-side error
                        // counts as a missed heartbeat, just like a network failure.
                        if (!isAliveClientApplicationSessionResponse.Status)
                            throw new Exception(isAliveClientApplicationSessionResponse.Exception);
                        _numberOfMissingIsAliveResponses = 0;
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex.Message, ex);
                    _numberOfMissingIsAliveResponses++;
                    // With one attempt per minute, a warning is shown after 3, 6 and 9 misses in a
                    // row. On the 10th miss the application is told to exit and the thread ends.
                    // Other counts are only logged.
                    switch (_numberOfMissingIsAliveResponses)
                    {
                        case 3:
                        case 6:
                        case 9:
                            OnSendMessage("Sprawdź połączenie sieciowe.\r\nWystąpił problem z komunikacją z usługą hostującą aplikację.");
                            break;
                        case 10:
                            OnSendMessage("Z powodu problemów komunikacyjnych z usługą hostującą nastąpi automatyczne zamkięcie aplikacji.");
                            System.Windows.Forms.Application.Exit();
                            // Returning ends the loop, so no further heartbeats are sent while the
                            // application closes.
                            return;
                    }
                }
            }
        }

        private void OnSendMessage(string message)
        {
            // The null check avoids a NullReferenceException when no handler is subscribed.
            // Messages are then only logged.
            if (SendMessage != null)
                SendMessage(message);
        }

        public void StopIsAliveCommunication()
        {
            if (IsOfflineMode)
                return;

            // This does nothing if the heartbeat was never started or has already ended on its own
            // after the shutdown threshold.
            if (_isAliveCommunicationThread == null)
                return;
            if (!_isAliveCommunicationThread.IsAlive)
                return;
            _isAliveCommunicationThread.Abort();
            _isAliveCommunicationThread = null;
        }

        #endregion

        public delegate void SendMessageHandler(string message) ;

        /// <summary>
        /// Pings the service with the client ID. It returns false after showing a message on any
        /// failure. A missing endpoint gets a network-check hint, and other errors append the
        /// exception text, including the service's own error for a false status.
        /// </summary>
        public bool CheckServiceCommunication()
        {
            if (IsOfflineMode)
                return true;

            try
            {
                using (Service.Common.Service.Adapter serviceHost = new Service.Common.Service.Adapter(_serviceUri))
                {
                    Service.Common.Service.PingResponse pingResponse = serviceHost.Ping(new Service.Common.Service.PingRequest()
                    {
                        ClientId = _clientId
                    });

                    if (!pingResponse.Status) 
                        throw new Exception(pingResponse.Exception);
                    return true;
                }
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                log.Error(ex.Message, ex);
                OnSendMessage("Wystąpił problem komunikacji z usługą hostującą aplikację.\r\nSprawdź połączenie sieciowe komputera.");
                return false;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                OnSendMessage("Wystąpił problem komunikacji z usługą hostującą aplikację.\r\n" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns the license string. It returns "OfflineMode" in offline mode, and null when the
        /// user cancels or any call fails. A known client ID that the service reports as registered
        /// returns its license immediately. Otherwise the user completes the registration dialog
        /// and the client is registered under the existing or a newly generated ID.
        /// </summary>
        public string CheckClientRegistration()
        {
            if (IsOfflineMode)
                return "OfflineMode";
            try
            {
                if (!string.IsNullOrWhiteSpace(_clientId))
                {
                    using (Service.Common.Service.Adapter serviceHost = new Service.Common.Service.Adapter(_serviceUri))
                    {
                        Service.Common.Service.IsRegisteredClientApplicationResponse isRegisteredClientApplicationResponse = serviceHost.IsRegisteredClientApplication(new Service.Common.Service.IsRegisteredClientApplicationRequest()
                        {
                            ClientId = _clientId
                        });

                        if (!isRegisteredClientApplicationResponse.Status)
                            throw new Exception(isRegisteredClientApplicationResponse.Exception);

                        // An ID that exists but is not registered falls through and is reused for
                        // the new registration rather than replaced.
                        if(isRegisteredClientApplicationResponse.IsRegistered)
                            return isRegisteredClientApplicationResponse.License;
                    }
                }

                if (string.IsNullOrWhiteSpace(_clientId))
                    _clientId = Guid.NewGuid().ToString();

                RegistrationForm registrationForm = new RegistrationForm();

                // Cancelling the dialog returns null without contacting the service again. A
                // freshly generated ID is then not saved.
                if (registrationForm.ShowDialog() != DialogResult.OK)
                    return null;

                using (Service.Common.Service.Adapter serviceHost = new Service.Common.Service.Adapter(_serviceUri))
                {
                    Service.Common.Service.RegisterClientApplicationResponse response = serviceHost.RegisterClientApplication(new Service.Common.Service.RegisterClientApplicationRequest()
                        {
                            ClientId = _clientId,
                            RegistrationCodeRequest = registrationForm.RegistrationCodeRequest,
                            ClientKey = registrationForm.ClientKey,
                            ClientInfo = "ClientInfo",
                            UserName = Environment.UserDomainName + "\\" + Environment.UserName
                        });

                    if (!response.Status)
                        throw new Exception(response.Exception);
                    // The ID is persisted only after success, so a failed or cancelled
                    // registration leaves the stored ID unchanged.
                    Registry.SetUserParameterValue("Application", "ClientID", _clientId);
                    return response.License;
                }
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                log.Error(ex.Message, ex);
                OnSendMessage("Wystąpił problem komunikacji z usługą hostującą aplikację.\r\nSprawdź połączenie sieciowe komputera.");
                return null;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                OnSendMessage("Wystąpił problem komunikacji z usługą hostującą aplikację.\r\n" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Opens a session for the current client ID and stores the returned key. The heartbeat and
        /// RegisterEvent send that key, so this call should precede StartIsAliveCommunication.
        /// </summary>
        public bool RegisterClientApplicationSession()
        {
            if (IsOfflineMode)
                return true;

            try
            {
                using (Service.Common.Service.Adapter serviceHost = new Service.Common.Service.Adapter(_serviceUri))
                {
                    Service.Common.Service.RegisterClientApplicationSessionResponse registerClientSessionResponse = serviceHost.RegisterClientApplicationSession(new Service.Common.Service.RegisterClientApplicationSessionRequest()
                    {
                        ClientId = _clientId
                    });
                    if (!registerClientSessionResponse.Status)
                        throw new Exception(registerClientSessionResponse.Exception);
                    _sessionId = registerClientSessionResponse.SessionKey;
                    return true;
                }
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                log.Error(ex.Message, ex);
                OnSendMessage("Wystąpił problem komunikacji z usługą hostującą aplikację.\r\nSprawdź połączenie sieciowe komputera.");
                return false;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                OnSendMessage("Wystąpił problem komunikacji z usługą hostującą aplikację.\r\n" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns false without contacting the service or raising a message when no session key is
        /// held, for example if registration failed or the session was already closed.
        /// </summary>
        public bool UnregisterClientApplicationSession()
        {
            if (IsOfflineMode)
                return true;

            if (string.IsNullOrWhiteSpace(_sessionId))
                return false;

            try
            {
                using (Service.Common.Service.Adapter serviceHost = new Service.Common.Service.Adapter(_serviceUri))
                {
                    Service.Common.Service.UnregisterClientApplicationSessionResponse response = serviceHost.UnregisterClientApplicationSession(new Service.Common.Service.UnregisterClientApplicationSessionRequest()
                    {
                        ClientId = _clientId,
                        SessionKey = _sessionId
                    });
                    if (!response.Status)
                        throw new Exception(response.Exception);
                    // Clearing the key makes a repeated unregister return false immediately
                    // instead of calling the service.
                    _sessionId = null;
                    return true;
                }
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                log.Error(ex.Message, ex);
                OnSendMessage("Wystąpił problem komunikacji z usługą hostującą aplikację.\r\nSprawdź połączenie sieciowe komputera.");
                return false;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                OnSendMessage("Wystąpił problem komunikacji z usługą hostującą aplikację.\r\n" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Sends an event message tagged with the client ID and the current session key. The key is
        /// null if no session is open. Failures follow the same log, message and false pattern as
        /// the other calls.
        /// </summary>
        public bool RegisterEvent(string message)
        {
            try
            {
                using (Service.Common.Service.Adapter serviceHost = new Service.Common.Service.Adapter(_serviceUri))
                {
                    Service.Common.Service.RegisterEventResponse response = serviceHost.RegisterEvent(new Service.Common.Service.RegisterEventRequest()
                    {
                        ClientId = _clientId,
                        SessionKey = _sessionId,
                        Message = message
                    });
                    if (!response.Status)
                        throw new Exception(response.Exception);
                    // After a successful call, the current client ID is saved to the per-user
                    // registry again.
                    Registry.SetUserParameterValue("Application", "ClientID", _clientId);
                    return true;
                }
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                log.Error(ex.Message, ex);
                OnSendMessage("Wystąpił problem komunikacji z usługą hostującą aplikację.\r\nSprawdź połączenie sieciowe komputera.");
                return false;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                OnSendMessage("Wystąpił problem komunikacji z usługą hostującą aplikację.\r\n" + ex.Message);
                return false;
            }
        }
    }
}
