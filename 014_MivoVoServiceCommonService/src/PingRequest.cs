/*
 * Ping request with no fields beyond the inherited ClientId and Date.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class PingRequest : RequestBase
    {

    }
}
