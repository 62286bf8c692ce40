/*
 * Request for the server identifier that carries only the inherited ClientId and Date.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class GetServerIdentifierRequest : RequestBase
    {
        
    }
}
