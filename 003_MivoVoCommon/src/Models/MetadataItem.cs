/*
 * Stores a string value under a unique Name key.
 */
using System.ComponentModel.DataAnnotations;

namespace MivoVo.Common.Models
{
    public class MetadataItem
    {
        [Key]
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
