/*
 * A message that carries a simulation time stamp, set once in the constructor. Each of the four
 * constructors matches a Zprava constructor and adds the stamp. Premistovani uses one to send a
 * Hold message due at a given simulation time.
 */
using System;

namespace SimulacniJadro
{
    class ZpravaTimeStamp : Zprava
    {
        /// <summary>
        /// Holds simulation time, such as StavovyProstor's SimulacniCas plus a duration, rather
        /// than wall-clock time.
        /// </summary>
        public DateTime CasoveRazitko { get; private set; }
        
        public ZpravaTimeStamp(TypZpravy typZpravy, KodZpravy kodZpravy, Adresati odesilatel, DateTime casoveRazitko)
            : base(typZpravy, kodZpravy, odesilatel)
        {
            CasoveRazitko = casoveRazitko;
        }

        public ZpravaTimeStamp(TypZpravy typZpravy, KodZpravy kodZpravy, Adresati odesilatel, Object data, DateTime casoveRazitko)
            : base(typZpravy, kodZpravy, odesilatel, data)
        {
            CasoveRazitko = casoveRazitko;
        }

        public ZpravaTimeStamp(TypZpravy typZpravy, KodZpravy kodZpravy, Adresati odesilatel, Adresati prijemce, DateTime casoveRazitko)
            : base(typZpravy, kodZpravy, odesilatel, prijemce)
        {
            CasoveRazitko = casoveRazitko;
        }

        public ZpravaTimeStamp(TypZpravy typZpravy, KodZpravy kodZpravy, Adresati odesilatel, Adresati prijemce, Object data, DateTime casoveRazitko)
            : base(typZpravy, kodZpravy, odesilatel, prijemce, data)
        {
            CasoveRazitko = casoveRazitko;
        }
    }
}
