/*
 * Reply to AddNewClient that returns only the inherited Status and Exception.
 */
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class AddNewClientResponse : ResponseBase
    {
    }
}
