/*
 * Admin request to update a client. It carries the same key, name, license and company fields as
 * AddNewClientRequest and GetClientResponse.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class UpdateClientRequest : RequestBase
    {
        [DataMember]
        public string ClientKey { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string License { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
    }
}
