/*
 * Request to end the session identified by the SessionKey it carries.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class UnregisterClientApplicationSessionRequest : RequestBase
    {
        [DataMember]
        public string SessionKey { get; set; }
    }
}
