/*
 * Reply to DeleteClient whose result is given only by Status and Exception.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class DeleteClientResponse : ResponseBase
    {
    }
}
