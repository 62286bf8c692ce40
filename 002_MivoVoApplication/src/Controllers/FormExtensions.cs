using System;
using System.Windows.Forms;

namespace MivoVo.Application.Controllers
{
    public static class FormExtensions
    {
        /// <summary>
        /// Wykonuje akcję w wątku okna; wywołana z innego wątku czeka na jej zakończenie.
        /// </summary>
        public static void PerformSafely(this Form form, Action action)
        {
            if (form.InvokeRequired)
                form.Invoke(action);
            else
                action();
        }
    }
}
