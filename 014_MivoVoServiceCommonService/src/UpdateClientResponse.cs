/*
 * Reply to UpdateClient that carries only the inherited Status and Exception.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class UpdateClientResponse : ResponseBase
    {
    }
}
