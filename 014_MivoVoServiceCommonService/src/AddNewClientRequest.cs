/*
 * Admin request to create a client record with its key, display name, license and company name,
 * plus the inherited ClientId and Date.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class AddNewClientRequest : RequestBase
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
