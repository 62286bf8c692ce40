/*
 * Admin request that identifies the client to delete by its ClientKey.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class DeleteClientRequest : RequestBase
    {
        [DataMember] public string ClientKey { get; set; }
    }
}
