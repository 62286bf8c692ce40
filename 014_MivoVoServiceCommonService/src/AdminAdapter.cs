/*
 * Client-side WCF proxy for the IAdminService contract, covering ping, client record management
 * and listings of clients and sessions. Every method passes its request straight to the ClientBase
 * channel and returns the reply untouched.
 */
using System.ServiceModel;

namespace MivoVo.Service.Common.Service
{
    public class AdminAdapter : ClientBase<IAdminService>, IAdminService
    {
        /// <summary>
        /// Only the endpoint address is overridden, and the binding still comes from the
        /// configuration the base constructor reads. The address must be in place before the first
        /// call opens the channel.
        /// </summary>
        public AdminAdapter(string uri)
        {
            Endpoint.Address = new EndpointAddress(uri);
        }

        public PingResponse Ping(PingRequest pingRequest)
        {
            return Channel.Ping(pingRequest);
        }

        public GetClientResponse GetClient(GetClientRequest request)
        {
            return Channel.GetClient(request);
        }

        public AddNewClientResponse AddNewClient(AddNewClientRequest request)
        {
            return Channel.AddNewClient(request);
        }

        public UpdateClientResponse UpdateClient(UpdateClientRequest request)
        {
            return Channel.UpdateClient(request);
        }

        public DeleteClientResponse DeleteClient(DeleteClientRequest request)
        {
            return Channel.DeleteClient(request);
        }

        public ClearClientRegistrationResponse ClearClientRegistration(ClearClientRegistrationRequest request)
        {
            return Channel.ClearClientRegistration(request);
        }

        public GetClientsResponse GetClients(GetClientsRequest request)
        {
            return Channel.GetClients(request);
        }

        public GetSessionsResponse GetSessions(GetSessionsRequest request)
        {
            return Channel.GetSessions(request);
        }
    }
}
