/*
 * One row of the Sessions table that DatabaseContext creates. ClientId is a plain id with no
 * constraint, and Active maps to the NOT NULL bit column.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.Service.Database.Models
{
    [Table("Sessions")]
    public class SessionItem
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime LastActivityDate { get; set; }
        public string Guid { get; set; }
        public bool Active { get; set; }
    }
}
