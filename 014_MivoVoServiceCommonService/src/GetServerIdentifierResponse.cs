/*
 * Reply to GetServerIdentifierRequest that returns the server's identifier as a string.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class GetServerIdentifierResponse : ResponseBase
    {
        [DataMember]
        public string ServerIdentifier { get; set; }
    }
}
