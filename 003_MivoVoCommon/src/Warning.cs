/*
 * Carries a warning message and a critical flag; neither constructor sets Exception, so it stays
 * null until assigned.
 */
using System;

namespace MivoVo.Common
{
    public class Warning
    {
        public string Message { get; set; }
        public Exception Exception { get; set; }
        public bool Critical { get; set; }

        /// <summary>
        /// Chains to the two-argument constructor, so the warning is non-critical.
        /// </summary>
        public Warning(string message)
            : this(message, false)
        {
        }

        public Warning(string message, bool critical)
        {
            Message = message;
            Critical = critical;
        }
    }
}
