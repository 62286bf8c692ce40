/*
 * Event report tied to a session by SessionKey, carrying a text Message and an integer Value.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class RegisterEventRequest : RequestBase
    {
        [DataMember]
        public string SessionKey { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public int Value { get; set; }
    }
}
