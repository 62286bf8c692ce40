using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.Service.Database.Models
{
    /// <summary>
    /// A client key made by the administrator; Guid and the fields after it are filled when the
    /// client application registers.
    /// </summary>
    [Table("Clients")]
    public class ClientItem
    {
        public int Id { get; set; }
        public string ClientKey { get; set; }
        public string ClientName { get; set; }
        public string CompanyName { get; set; }
        public string License { get; set; }
        public string Guid { get; set; }
        public string RegistrationCodeRequest { get; set; }
        public string ClientInfo { get; set; }
        public string UserName { get; set; }
        public DateTime? RegistrationDate { get; set; }
    }
}
