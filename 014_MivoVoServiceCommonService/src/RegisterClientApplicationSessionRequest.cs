/*
 * Session registration request with no fields beyond ClientId and Date.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class RegisterClientApplicationSessionRequest : RequestBase
    {
        
    }
}
