/*
 * Admin request that names, by ClientKey, the client record to fetch.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class GetClientRequest : RequestBase
    {
        [DataMember]
        public string ClientKey { get; set; }
    }
}
