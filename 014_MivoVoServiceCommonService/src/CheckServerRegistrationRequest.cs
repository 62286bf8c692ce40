/*
 * Request for CheckServerRegistration that sends only the inherited ClientId and Date.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class CheckServerRegistrationRequest : RequestBase
    {
        
    }
}
