/*
 * Base of every response. Status defaults to false, and Exception is a plain string that defaults
 * to null.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public abstract class ResponseBase
    {
        [DataMember] public bool Status { get; set; }
        [DataMember] public string Exception { get; set; }
    }
}
