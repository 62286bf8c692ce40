/*
 * Empty abstract base for list values; only derived types can be created.
 */
namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public abstract class ListItemValueBase
    {
        protected ListItemValueBase()
        {
        }
    }
}
