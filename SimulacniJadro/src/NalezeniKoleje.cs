/*
 * Answers Execute messages that ask for a track for a train. It runs the track-finding function
 * currently selected in StavovyProstor, taken from the list passed in at construction, and replies
 * with that function's result.
 */
using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    /// <summary>
    /// Implementuje procesního asistenta pro hledání jednotlivých kolejí pro vlaky.
    /// </summary>
    class NalezeniKoleje<TIdentifikator, TDelka> : PromtniAsistent<TIdentifikator, TDelka>
        where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Seznam nalezení kolejí.
        /// </summary>
        private SeznamNalezeniKoleje<TIdentifikator, TDelka> seznamNalezeniKoleje;

        public NalezeniKoleje(Adresati id, SeznamNalezeniKoleje<TIdentifikator, TDelka> seznamNalezeniKoleje)
            :base(id)
        {
            this.seznamNalezeniKoleje = seznamNalezeniKoleje;
        }

        protected override void ZpracovatZpravu(Zprava zprava)
        {
            // Other message types and codes are ignored.
            if (zprava.TypZpravy == TypZpravy.Execute)
            {
                switch (zprava.KodZpravy)
                {
                    case KodZpravy.NalezeniKoleje:
                        // Data must be a KeyValuePair of train and track; the track is passed to
                        // the chosen function and replaced by whatever it returns.
                        Vlak<TIdentifikator, TDelka> vlak = ((KeyValuePair<Vlak<TIdentifikator, TDelka>, Kolej<TIdentifikator, TDelka>>)zprava.Data).Key;
                        Kolej<TIdentifikator, TDelka> kolej = ((KeyValuePair<Vlak<TIdentifikator, TDelka>, Kolej<TIdentifikator, TDelka>>)zprava.Data).Value;

                        kolej = this.seznamNalezeniKoleje.Zpristupnit(StavovyProstor<TIdentifikator, TDelka>.Instance.NalezeniKoleje)(vlak, kolej);

                        Zprava odpoved = zprava.Odpoved;
                        odpoved.KodZpravy = KodZpravy.NalezeniKoleje;
                        // The reply carries only the returned track, which may differ from the
                        // track in the request.
                        odpoved.Data = kolej;
                        this.Execute(odpoved);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
