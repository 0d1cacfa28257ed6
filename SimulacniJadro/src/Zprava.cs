/*
 * A message between agents and components. Type, sender and recipient are fixed once it is built;
 * code, data and reply stay writable, and Premistovani relies on that to complete a reply in
 * place. Constructors without a recipient set Adresati.None. GenerovatOdpoved builds a reply that
 * goes back from the recipient to the sender.
 */
using System;

namespace SimulacniJadro
{
    class Zprava
    {
        public TypZpravy TypZpravy { get; private set; }
        public Adresati Prijemce { get; private set; }
        public Adresati Odesilatel { get; private set; }
        public KodZpravy KodZpravy { get; set; }
        public Object Data { get; set; }
        /// <summary>
        /// A reply prepared in advance. Components fill it in and send it when their work ends.
        /// </summary>
        public Zprava Odpoved { get; set; }

        public Zprava(TypZpravy typZpravy, KodZpravy kodZpravy, Adresati odesilatel)
        {
            this.TypZpravy = typZpravy;
            this.Prijemce = Adresati.None;
            this.Odesilatel = odesilatel;
            this.KodZpravy = kodZpravy;
            this.Data = null;
            this.Odpoved = null;
        }

        public Zprava(TypZpravy typZpravy, KodZpravy kodZpravy, Adresati odesilatel, Object data)
        {
            this.TypZpravy = typZpravy;
            this.Prijemce = Adresati.None;
            this.Odesilatel = odesilatel;
            this.KodZpravy = kodZpravy;
            this.Data = data;
            this.Odpoved = null;
        }

        public Zprava(TypZpravy typZpravy, KodZpravy kodZpravy, Adresati odesilatel, Adresati prijemce)
        {
            this.TypZpravy = typZpravy;
            this.Prijemce = prijemce;
            this.Odesilatel = odesilatel;
            this.KodZpravy = kodZpravy;
            this.Data = null;
            this.Odpoved = null;
        }

        public Zprava(TypZpravy typZpravy, KodZpravy kodZpravy, Adresati odesilatel, Adresati prijemce, Object data)
        {
            this.TypZpravy = typZpravy;
            this.Prijemce = prijemce;
            this.Odesilatel = odesilatel;
            this.KodZpravy = kodZpravy;
            this.Data = data;
            this.Odpoved = null;
        }

        /// <summary>
        /// A shallow copy: the new message shares Data and Odpoved with the original. Copying a
        /// ZpravaTimeStamp this way gives a plain Zprava without the stamp.
        /// </summary>
        public Zprava(Zprava puvodniZprava)
        {
            this.TypZpravy = puvodniZprava.TypZpravy;
            this.Prijemce = puvodniZprava.Prijemce;
            this.Odesilatel = puvodniZprava.Odesilatel;
            this.KodZpravy = puvodniZprava.KodZpravy;
            this.Data = puvodniZprava.Data;
            this.Odpoved = puvodniZprava.Odpoved;
        }

        /// <summary>
        /// Swaps sender and recipient and resets the code to None. Request maps to Response,
        /// Execute stays Execute and Start maps to Finish. Any other type returns null.
        /// </summary>
        public static Zprava GenerovatOdpoved(Zprava zprava)
        {
            Zprava odpoved = null;

            switch (zprava.TypZpravy)
            {
                case TypZpravy.Request:
                    odpoved = new Zprava(TypZpravy.Response, KodZpravy.None, zprava.Prijemce, zprava.Odesilatel);
                    break;
                case TypZpravy.Execute:
                    odpoved = new Zprava(TypZpravy.Execute, KodZpravy.None, zprava.Prijemce, zprava.Odesilatel);
                    break;
                case TypZpravy.Start:
                    odpoved = new Zprava(TypZpravy.Finish, KodZpravy.None, zprava.Prijemce, zprava.Odesilatel);
                    break;
            }

            return odpoved;
        }
    }
}
