/*
 * Abstracts the current user as two string accessors, its identifier and its name.
 */
namespace MivoVo.Common.Interfaces
{
    public interface IAuthenticatedUser
    {
        string GetUserId();

        string GetUserName();
    }
}
