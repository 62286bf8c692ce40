/*
 * Lets callers ask an object list view to refresh itself.
 */
namespace MivoVo.Common.Interfaces
{
    public interface IObjectListView
    {
        void RefreshObjectListView();
    }
}
