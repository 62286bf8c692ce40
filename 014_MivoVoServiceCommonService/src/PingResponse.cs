/*
 * Ping reply that brings back only Status and Exception.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class PingResponse : ResponseBase
    {
        
    }
}
