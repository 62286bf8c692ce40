/*
 * WCF service contract for client applications: ping, registration and licensing, session
 * lifecycle, event reporting, and server registration and identification. Adapter implements it on
 * the calling side, so any change to an operation's signature must be made in both places and on
 * the server.
 */
using System.ServiceModel;

namespace MivoVo.Service.Common.Service
{
    [ServiceContract]
    public interface IService
    {
        [OperationContract]
        PingResponse Ping(PingRequest pingRequest);
        
        [OperationContract]
        IsRegisteredClientApplicationResponse IsRegisteredClientApplication(IsRegisteredClientApplicationRequest request);
        
        [OperationContract]
        RegisterClientApplicationResponse RegisterClientApplication(RegisterClientApplicationRequest request);
        
        /// <summary>
        /// The request has no fields beyond RequestBase, and the reply returns a SessionKey. The
        /// liveness, unregister and event requests each carry a SessionKey field as well.
        /// </summary>
        [OperationContract]
        RegisterClientApplicationSessionResponse RegisterClientApplicationSession(RegisterClientApplicationSessionRequest request);
        
        [OperationContract]
        IsAliveClientApplicationSessionResponse IsAliveClientApplicationSession(IsAliveClientApplicationSessionRequest request);

        [OperationContract]
        UnregisterClientApplicationSessionResponse UnregisterClientApplicationSession(UnregisterClientApplicationSessionRequest request);
        
        [OperationContract]
        RegisterEventResponse RegisterEvent(RegisterEventRequest request);
        
        [OperationContract]
        CheckServerRegistrationResponse CheckServerRegistration(CheckServerRegistrationRequest checkServerRegistrationRequest);
        
        /// <summary>
        /// The operation is named exactly like its request type, and both Adapter and the service
        /// implementation depend on that name.
        /// </summary>
        [OperationContract]
        GetServerIdentifierResponse GetServerIdentifierRequest(GetServerIdentifierRequest getServerIdentifierRequest);

        [OperationContract]
        RegisterServerResponse RegisterServer(RegisterServerRequest registerServerRequest);
    }
}
