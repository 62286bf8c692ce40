/*
 * Reply to GetClients that returns the whole client list as a single Content string.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class GetClientsResponse : ResponseBase
    {
        [DataMember]
        public string Content { get; set; }
    }
}
