/*
 * Declares a callback type that is raised with a nullable integer index.
 */
namespace MivoVo.Application.Controls
{
    public delegate void IndexChangedHandler(int? index);
}
