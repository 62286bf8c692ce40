/*
 * Lets callers show an error or info message and hide the info again.
 */
namespace MivoVo.Common.Interfaces
{
    public interface IInfo
    {
        void ShowError(string message);

        void ShowInfo(string info);

        void HideInfo();
    }
}
