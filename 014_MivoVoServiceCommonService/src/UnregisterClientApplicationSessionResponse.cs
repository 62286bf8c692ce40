/*
 * Reply to UnregisterClientApplicationSession that carries only Status and Exception.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class UnregisterClientApplicationSessionResponse : ResponseBase
    {
    }
}
