/*
 * WCF service contract for administration, covering client records and the listing of clients and
 * sessions. AdminAdapter implements it on the calling side.
 */
using System.ServiceModel;

namespace MivoVo.Service.Common.Service
{
    [ServiceContract]
    public interface IAdminService
    {
        [OperationContract]
        PingResponse Ping(PingRequest pingRequest);


        [OperationContract]
        GetClientResponse GetClient(GetClientRequest request);

        [OperationContract]
        AddNewClientResponse AddNewClient(AddNewClientRequest request);

        [OperationContract]
        UpdateClientResponse UpdateClient(UpdateClientRequest request); 

        [OperationContract]
        DeleteClientResponse DeleteClient(DeleteClientRequest request);
        [OperationContract]
        ClearClientRegistrationResponse ClearClientRegistration(ClearClientRegistrationRequest request);
        
        /// <summary>
        /// GetClients and GetSessions both return their data as one Content string rather than as
        /// typed records.
        /// </summary>
        [OperationContract]
        GetClientsResponse GetClients(GetClientsRequest request);
        
        [OperationContract]
        GetSessionsResponse GetSessions(GetSessionsRequest request);

    }

}
