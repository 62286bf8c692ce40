/*
 * Progress display that is shown with a maximum, updated with a message and value, then hidden.
 */
namespace MivoVo.Common.Interfaces
{
    public interface IProgressBar
    {
        void ShowProgressBar(int maximum);

        void SetProgressBarValue(string message, int value);

        void HideProgressBar();
    }
}
