using System;
using System.Collections.Generic;
using System.Linq;

namespace SimulacniJadro
{
    internal class UrceniKoleje<TIdentifikator, TDelka> : PromtniAsistent<TIdentifikator, TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        public UrceniKoleje(Adresati id) : base(id)
        { }

        protected override void ZpracovatZpravu(Zprava zprava)
        {
            if (zprava.TypZpravy == TypZpravy.Execute)
            {
                // Other message codes, and messages of other types, are ignored with no reply
                // sent.
                switch (zprava.KodZpravy)
                {
                    case KodZpravy.UrcitKolej:
                        {
                            Zprava odpoved = zprava.Odpoved;

                            // Data must be a KeyValuePair of train and track; any other payload
                            // throws InvalidCastException.
                            Kolej<TIdentifikator, TDelka> kolej = ((KeyValuePair<Vlak<TIdentifikator, TDelka>, Kolej<TIdentifikator, TDelka>>)zprava.Data).Value;
                            Vlak<TIdentifikator, TDelka> vlak = ((KeyValuePair<Vlak<TIdentifikator, TDelka>, Kolej<TIdentifikator, TDelka>>)zprava.Data).Key;

                            // nastaveni kolej a rezervace
                            if (JeKolejPouzitelna(ref kolej, vlak))
                            {
                                odpoved.Data = new KeyValuePair<Vlak<TIdentifikator, TDelka>, Kolej<TIdentifikator, TDelka>>(vlak, kolej);

                                // pokus nastaveni KodZpravy funguje, at odesila nebo volna
                                odpoved.KodZpravy = KodZpravy.VolnaKolej;
                            }
                            else
                            {
                                // On refusal the request payload is returned unchanged, so the
                                // caller gets its original train and track back.
                                odpoved.Data = zprava.Data;
                                odpoved.KodZpravy = KodZpravy.KolejNeniVolna;
                            }

                            // The reply goes out through the mail delegate, which must be set or
                            // this throws.
                            Execute(odpoved);

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Kolej je použitelná, je-li volná a bez rezervací. Jinak je použitelná, je-li některý související vlak v systému; pak se použije kolej přidělená tomuto vlaku.
        /// </summary>
        /// <returns>True, kdy je možné vlak umístit.</returns>
        private bool JeKolejPouzitelna(ref Kolej<TIdentifikator, TDelka> kolej, Vlak<TIdentifikator, TDelka> vlak)
        {
            // obecný případ, kdy je kolej volná
            if (!kolej.Obsazena && kolej.Rezervace.Count == 0)
            {
                return true;  
            }
            else // speciální případ, kdy je kolej obsazena nebo ma rezervaci a vlak s ní je v nejakem vztahu
            {
                // The first related train still in the system decides; later related trains are
                // not checked.
                foreach (var v in vlak.SouvisejiciVlaky)
                {
                    // rezervace vlaku
                    if (StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.VlakyVSystemu.Contains(v))
                    {
                        if (kolej != v.PridelenaKolej)
                        {
                            // The requested track is swapped for the related train's assigned
                            // track, which may be null if none was assigned.
                            kolej = v.PridelenaKolej;
                        }

                        return true;
                    }
                }

                // Also reached when there are no related trains, so an occupied or reserved track
                // is then refused.
                return false;
            }
        }
    }
}
