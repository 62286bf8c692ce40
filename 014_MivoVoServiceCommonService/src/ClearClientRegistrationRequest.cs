/*
 * Admin request that names, by ClientKey, the client whose registration is to be cleared.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class ClearClientRegistrationRequest : RequestBase
    {
        [DataMember]
        public string ClientKey { get; set; }
    }
}
