/*
 * Holds one value of an NKW attribute. It carries an optional version, From and To text, and its
 * position NumberInAttribute. It is tied to its parent through NkwAttributeId and the NkwAttribute
 * navigation property.
 */
namespace MivoVo.Common.Models.Nkw
{
    public class NkwAttributeValueItem
    {
        public int Id { get; set; }
        public int NkwAttributeId { get; set; }
        public int? Version { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public string Value { get; set; }
        public int NumberInAttribute { get; set; }

        public virtual NkwAttributeItem NkwAttribute { get; set; }
    }
}
