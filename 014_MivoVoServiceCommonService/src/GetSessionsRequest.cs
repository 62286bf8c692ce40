/*
 * Admin request for sessions between From and To. A date left unset travels as DateTime.MinValue,
 * and both values are sent exactly as given.
 */
using System;
using System.Runtime.Serialization;

namespace MivoVo.Service.Common.Service
{
    [DataContract]
    public class GetSessionsRequest : RequestBase
    {
        [DataMember]
        public DateTime From { get; set; }
        [DataMember]
        public DateTime To { get; set; }
    }
}
