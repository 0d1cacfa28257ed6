using System;

namespace SimulacniJadro
{
    /// <summary>
    /// Třída, která slouží k logování
    /// </summary>
    class LogData
    {
        public Adresati Id { get; private set; }
        public OperaceSeZpravou OperaceSeZpravou { get; private set; }
        public TypZpravy TypZpravy { get; private set; }
        public KodZpravy KodZpravy { get; private set; }
        public Adresati Odesilatel { get; private set; }
        public Adresati Prijemce { get; private set; }
        public Object Data { get; private set; }
        public DateTime? CasoveRazitko { get; private set; }

        /// <summary>
        /// Konstruktor logovací třídy
        /// </summary>
        /// <param name="id">Příjemce / Odesilatel / Manažer Zprávy</param>
        /// <param name="operaceSeZpravou">Přijmutí / odeslání / Zprávy od manažera</param>
        /// <param name="zprava">Zpráva, se kterou se operuje</param>
        public LogData(Adresati id, OperaceSeZpravou operaceSeZpravou, Zprava zprava)
        {
            Id = id;
            OperaceSeZpravou = operaceSeZpravou;
            TypZpravy = zprava.TypZpravy;
            KodZpravy = zprava.KodZpravy;
            Odesilatel = zprava.Odesilatel;
            Prijemce = zprava.Prijemce;
            Data = zprava.Data;
            
            // Only messages of type ZpravaTimeStamp carry a timestamp. For all other messages
            // CasoveRazitko stays null.
            if(zprava is ZpravaTimeStamp)
            {
                CasoveRazitko = (zprava as ZpravaTimeStamp).CasoveRazitko;
            }
            else
            {
                CasoveRazitko = null;
            }
        }
    }
        
}
