/*
 * Reply with an IsRegistered flag, which defaults to false, and a License string.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class IsRegisteredClientApplicationResponse : ResponseBase
    {
        [DataMember]
        public bool IsRegistered { get; set; }
        [DataMember]
        public string License { get; set; }
    }
}
