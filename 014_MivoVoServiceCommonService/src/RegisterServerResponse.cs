/*
 * Reply to RegisterServer whose outcome is given only by Status and Exception.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class RegisterServerResponse : ResponseBase
    {
    }
}
