/*
 * Request for the client list that sends only the inherited ClientId and Date.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class GetClientsRequest : RequestBase
    {
        
    }
}
