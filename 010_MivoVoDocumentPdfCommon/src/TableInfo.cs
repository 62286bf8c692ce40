/*
 * Abstract base requiring derived tables to expose a protected id and name.
 */
namespace MivoVo.Document.Pdf.Common
{
    public abstract class TableInfo
    {
        protected abstract string TableId { get; }
        protected abstract string TableName { get; }
    }

}
