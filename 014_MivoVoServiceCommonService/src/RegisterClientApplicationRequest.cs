/*
 * Request to register a client application. It sends the client key, a registration code request,
 * client information and a user name, all as strings.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class RegisterClientApplicationRequest : RequestBase
    {
        [DataMember]
        public string ClientKey { get; set; }
        [DataMember]
        public string RegistrationCodeRequest { get; set; }
        [DataMember]
        public string ClientInfo { get; set; }
        [DataMember]
        public string UserName { get; set; }
    }
}
