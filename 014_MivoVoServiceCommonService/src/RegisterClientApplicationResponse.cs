/*
 * Reply to RegisterClientApplication that returns a License string along with Status and
 * Exception.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class RegisterClientApplicationResponse : ResponseBase
    {
        [DataMember]
        public string License { get; set; }
    }
}
