/*
 * A mailbox component that can send Finish and Hold messages to the central mail. Each method
 * checks the message type and throws ArgumentException on a mismatch; otherwise it hands the
 * message to CentralniPosta, which throws if it is unset.
 */
using System;

namespace SimulacniJadro
{
    class KontiunalniAsistent<TIdentifikator, TDelka> : KomponentAdresat<TIdentifikator, TDelka>
        where TDelka : IComparable<TDelka>, IConvertible
    {
        public KontiunalniAsistent(Adresati id) : base(id) { }

        public void Finish(Zprava zprava)
        {
            if (zprava.TypZpravy != TypZpravy.Finish)
            {
                throw new ArgumentException("Typ zprávy není 'TypZpravy.Finish'.");
            }
            CentralniPosta(zprava);
        }

        /// <summary>
        /// Premistovani uses this to schedule its own KonecPremistovani message for a later
        /// simulation time.
        /// </summary>
        public void Hold(Zprava zprava)
        {
            if (zprava.TypZpravy != TypZpravy.Hold)
            {
                throw new ArgumentException("Typ zprávy není 'TypZpravy.Hold'.");
            }
            CentralniPosta(zprava);
        }
    }
}
