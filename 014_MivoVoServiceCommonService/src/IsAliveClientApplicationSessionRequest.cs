/*
 * Request asking whether the session identified by SessionKey is still alive.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class IsAliveClientApplicationSessionRequest : RequestBase
    {
        [DataMember] public string SessionKey { get; set; }
    }
}
