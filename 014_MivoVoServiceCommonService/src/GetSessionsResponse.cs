/*
 * Reply to GetSessions that returns the session list as a single Content string.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class GetSessionsResponse : ResponseBase
    {
        [DataMember]
        public string Content { get; set; }
    }
}
