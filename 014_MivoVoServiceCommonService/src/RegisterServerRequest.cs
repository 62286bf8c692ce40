/*
 * Server registration request that carries a RegisterKey string for RegisterServer.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class RegisterServerRequest : RequestBase
    {
        [DataMember]
        public string RegisterKey { get; set; }
    }
}
