/*
 * Base of every request. ClientId stays null unless it is set, and Date is stamped with local time
 * at construction. Deserialization skips constructors, so the receiver keeps the sent Date.
 */
using System;
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public abstract class RequestBase
    {
        public RequestBase()
        {
            Date = DateTime.Now;
        }

        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
    }
}
