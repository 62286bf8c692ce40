/*
 * Link direction values. Missing (0) is the enum default and the LinkMetadata fallback.
 */
namespace MivoVo.iBase.Common.Attributes
{
    public enum LinkDirection
    {
        Missing=0,
        Right,
        Left,
        Both
    }
}
