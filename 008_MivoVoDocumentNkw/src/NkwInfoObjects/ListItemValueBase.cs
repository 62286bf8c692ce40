/*
 * Empty abstract base that lets parsed values of different shapes share one dictionary.
 */
namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public abstract class ListItemValueBase
    {
        protected ListItemValueBase()
        {
        }
    }
}
