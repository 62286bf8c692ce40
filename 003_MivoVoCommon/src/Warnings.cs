/*
 * Holds one process-wide instance whose WarningAppeared event passes each Warning given to Notify
 * on to its subscribers.
 */
namespace MivoVo.Common
{
    public class Warnings
    {
        private static Warnings instance = new Warnings();

        private Warnings()
        {
        }

        public static Warnings Instance
        {
            get
            {
                return instance;
            }
        }

        // Declare the delegate.
        public delegate void WarningAppearedHandler (Warning warning);

        // Declare the event.
        public event WarningAppearedHandler WarningAppeared;

        public void Notify (Warning warning)
        {
            // With no subscribers the event is null, and the warning is silently dropped.
            if (WarningAppeared != null)
                WarningAppeared(warning);
        }
    }
}
