/*
 * Reply to CheckServerRegistration that reports its outcome only through Status and Exception.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class CheckServerRegistrationResponse : ResponseBase
    {
    }
}
