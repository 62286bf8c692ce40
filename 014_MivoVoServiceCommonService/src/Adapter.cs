/*
 * Client-side WCF proxy for the IService contract. Each method passes its request unchanged to the
 * channel that ClientBase supplies and returns the server's reply, with no logic of its own. A
 * caller builds one with a service address and then invokes operations on it.
 */
using System.ServiceModel;

namespace MivoVo.Service.Common.Service
{
    public class Adapter : ClientBase<IService>, IService
    {
        /// <summary>
        /// The base constructor takes the endpoint, including its binding, from application
        /// configuration, and only the address is replaced here. The address must be set before the
        /// first call opens the channel.
        /// </summary>
        public Adapter(string uri)
        {
            Endpoint.Address = new EndpointAddress(uri);
        }
        
        public PingResponse Ping(PingRequest pingRequest)
        {
            // Transport errors and service faults surface as exceptions thrown from Channel, not
            // as a response whose Status is false.
            return Channel.Ping(pingRequest);
        }

        public IsRegisteredClientApplicationResponse IsRegisteredClientApplication(IsRegisteredClientApplicationRequest request)
        {
            return Channel.IsRegisteredClientApplication(request);
        }

        public RegisterClientApplicationResponse RegisterClientApplication(RegisterClientApplicationRequest request)
        {
            return Channel.RegisterClientApplication(request);
        }

        public RegisterClientApplicationSessionResponse RegisterClientApplicationSession(RegisterClientApplicationSessionRequest request)
        {
            return Channel.RegisterClientApplicationSession(request);
        }

        public IsAliveClientApplicationSessionResponse IsAliveClientApplicationSession(IsAliveClientApplicationSessionRequest request)
        {
            return Channel.IsAliveClientApplicationSession(request);
        }

        public UnregisterClientApplicationSessionResponse UnregisterClientApplicationSession(UnregisterClientApplicationSessionRequest request)
        {
            return Channel.UnregisterClientApplicationSession(request);
        }

        public RegisterEventResponse RegisterEvent(RegisterEventRequest request)
        {
            return Channel.RegisterEvent(request);
        }

        public CheckServerRegistrationResponse CheckServerRegistration(CheckServerRegistrationRequest checkServerRegistrationRequest)
        {
            return Channel.CheckServerRegistration(checkServerRegistrationRequest);
        }

        /// <summary>
        /// The method name matches its request type's name, and it is part of the operation
        /// contract, so renaming it means changing IService and the server as well.
        /// </summary>
        public GetServerIdentifierResponse GetServerIdentifierRequest(GetServerIdentifierRequest getServerIdentifierRequest)
        {
            return Channel.GetServerIdentifierRequest(getServerIdentifierRequest);
        }

        public RegisterServerResponse RegisterServer(RegisterServerRequest registerServerRequest)
        {
            return Channel.RegisterServer(registerServerRequest);
        }
    }
}
