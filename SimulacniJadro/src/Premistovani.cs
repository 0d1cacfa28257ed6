/*
 * Models a train movement as simulated time passing. A Start message with code ZacatekPremistovani
 * schedules a Hold message to this same component at the current simulation time plus the route's
 * movement duration. When that Hold comes back, the prepared reply is completed and sent to the
 * manager. Any other type or code is ignored.
 */
using System;

namespace SimulacniJadro
{
    class Premistovani<TIdentifikator, TDelka> : KontiunalniAsistent<TIdentifikator, TDelka>
        where TDelka : System.IComparable<TDelka>, IConvertible
    {
        public Premistovani(Adresati id)
            : base(id) { }

        protected override void ZpracovatZpravu(Zprava zprava)
        {
            Zprava odpoved;
            DateTime casoveRazitko;

            switch (zprava.TypZpravy)
            {
                case TypZpravy.Start:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.ZacatekPremistovani:
                            // Data must be a Cesta. For example, a simulation time of 10:00:00 and
                            // a DobaPremisteni of 90 s give a stamp of 10:01:30.
                            casoveRazitko = StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas.Add((zprava.Data as Cesta<TIdentifikator, TDelka>).DobaPremisteni);
                            // Because the sender and recipient are both Premistovani, the Hold
                            // comes back here. The Start's reply travels along so it is still
                            // available when the Hold returns.
                            odpoved = new ZpravaTimeStamp(TypZpravy.Hold, KodZpravy.KonecPremistovani, Adresati.Premistovani, Adresati.Premistovani, zprava.Data, casoveRazitko);
                            odpoved.Odpoved = zprava.Odpoved;
                            this.Hold(odpoved);
                            break;
                    }
                    break;

                case TypZpravy.Hold:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.KonecPremistovani:
                            // Requires the Start message to have carried a non-null Odpoved. Only
                            // its code and Data are changed here; its type and recipient stay as
                            // the original sender set them.
                            odpoved = zprava.Odpoved;
                            odpoved.KodZpravy = KodZpravy.KonecPremistovani;
                            odpoved.Data = zprava.Data;
                            ManazerPosta(odpoved);
                            break;
                    }
                    break;
            }
        }
    }
}
