/*
 * One row of the Events table that DatabaseContext creates. ClientId and SessionId are plain ids,
 * with no navigation properties or foreign-key constraints.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.Service.Database.Models
{
    [Table("Events")]
    public class EventItem
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public int SessionId { get; set; }
        public DateTime EventDate { get; set; }
        public string EventName { get; set; }
        public int EventValue { get; set; }
    }
}
