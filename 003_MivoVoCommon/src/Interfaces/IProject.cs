/*
 * Exposes the current project's identifier and name as plain strings.
 */
namespace MivoVo.Common.Interfaces
{
    public interface IProject
    {
        string GetProjectId();

        string GetProjectName();
    }
}
