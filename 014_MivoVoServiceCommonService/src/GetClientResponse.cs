/*
 * Reply to GetClient holding the same key, name, license and company fields that AddNewClient and
 * UpdateClient send, along with Status and Exception.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class GetClientResponse : ResponseBase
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
