/*
 * IsAlive defaults to false, so a reply in which it was never set reads as not alive.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class IsAliveClientApplicationSessionResponse : ResponseBase
    {
        [DataMember] public bool IsAlive { get; set; }
    }
}
