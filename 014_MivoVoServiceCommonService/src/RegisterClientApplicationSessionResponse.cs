/*
 * Reply that returns the SessionKey, the same kind of key later session and event requests carry.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class RegisterClientApplicationSessionResponse : ResponseBase
    {
        [DataMember]
        public string SessionKey { get; set; }
    }
}
