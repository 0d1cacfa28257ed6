/*
 * Builds paths for trains in two stages. A Start message asks for an arrival path or a departure
 * path. When one is found, its tracks are reserved, the travel distance is worked out, the
 * track-management manager gets a RezervaceCesty notice, and a timed Hold is sent to this
 * assistant. When that Hold returns after CasProPostaveniCesty, the tracks and switches become
 * occupied, the path joins the infrastructure list and the original reply reports CestaPostavena.
 * If no path is found, the reply reports CestaNepostavena at once.
 */
using System;
using System.Linq;

namespace SimulacniJadro
{
    /// <summary>
    /// implementuje asistenta pro vystavbu cesty.
    /// </summary>
    class VystavbaCesty<TIdentifikator, TDelka> : KontiunalniAsistent<TIdentifikator, TDelka>
        where TDelka : IComparable<TDelka>, IConvertible
    {
        public VystavbaCesty(Adresati id)
            : base(id)
        {
        }

        protected override void ZpracovatZpravu(Zprava zprava)
        {
            // Other message types and codes are ignored.
            switch (zprava.TypZpravy)
            {
                case TypZpravy.Start:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.PostavitCestuPrijezd:
                            Vlak<TIdentifikator, TDelka> vlak = zprava.Data as Vlak<TIdentifikator, TDelka>;
                            Cesta<TIdentifikator, TDelka> cesta = StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.Cesta(vlak.PrijezdovaKolej, vlak.PridelenaKolej, vlak);

                            if (cesta != null)
                            {
                                cesta.PrumernaRychlost = StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.SmerData(vlak.PrijezdovaKolej, vlak.PridelenaKolej).PrumernaRychlost;

                                foreach (Kolej<TIdentifikator, TDelka> kolej in cesta.Koleje)
                                {
                                    // Every track gets the train in its reservation list, and any
                                    // switch the track belongs to is reserved for it, before any
                                    // occupancy is set.
                                    kolej.Rezervace.Add(vlak);

                                    if (kolej.PrislusnostKVyhybce != null)
                                    {
                                        kolej.PrislusnostKVyhybce.Rezervovana = vlak;
                                    }
                                }

                                // Default travel distance, derived from the path's stopping
                                // points; the coupling rules below may overwrite it.
                                cesta.VzdalenostPremisteni = Cesta<TIdentifikator, TDelka>.VypocetVzdalenostiPoBodZastaveni(cesta);

                                if (vlak.Omezeni.Count > 0)
                                {
                                    // Day numbers run from 1 for Monday to 7 for Sunday.
                                    int cisloDne = DatumACas.CisloDne(StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas);

                                    foreach(OmezeniVlaku<TIdentifikator, TDelka> omezeni in vlak.Omezeni)
                                    {
                                        if (omezeni.Operace == OperaceVlak.Spojeni)
                                        {
                                            // The restriction applies when it has no day list,
                                            // when its days contain today's number, or when the
                                            // train's scheduled arrival date is earlier than its
                                            // actual arrival date and the days contain the
                                            // scheduled arrival's day number.
                                            if(!(!(omezeni.Dny != null && omezeni.Dny.Contains(cisloDne)) &&
                                                !(vlak.Prijezd.Value.Date < vlak.SkutecnyPrijezd.Value.Date && omezeni.Dny != null && omezeni.Dny.Contains(DatumACas.CisloDne(vlak.Prijezd.Value))) &&
                                                omezeni.Dny != null))
                                            {
                                                // Compares the end direction of this train's arrival
                                                // route with that of the first train it is to be
                                                // coupled with; both routes end on the same assigned
                                                // track.
                                                Pair<Spoj<TIdentifikator>>[] kamSmery = new Pair<Spoj<TIdentifikator>>[2] { StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.SmerData(vlak.PrijezdovaKolej, vlak.PridelenaKolej).KamSmer,
                                                                                                                                                      StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.SmerData(omezeni.VlakyOperace[0].PrijezdovaKolej, vlak.PridelenaKolej).KamSmer};

                                                // If the end directions differ, or the other train
                                                // is already in the system, the train stops at the
                                                // middle of the last track; otherwise it moves on by
                                                // its own length. Example: a 500 path with a 200
                                                // last track and a 120 train gives 400 in the first
                                                // two cases and 520 in the third.
                                                if (kamSmery[0] != kamSmery[1])
                                                {
                                                    cesta.VzdalenostPremisteni = cesta.DelkaCesty - cesta.PosledniKolej.Delka.ToDouble(new System.Globalization.CultureInfo("cs-CZ")) / 2;
                                                }
                                                else if (StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.VlakyVSystemu.Contains(omezeni.VlakyOperace[0]))
                                                {
                                                    cesta.VzdalenostPremisteni = cesta.DelkaCesty - cesta.PosledniKolej.Delka.ToDouble(new System.Globalization.CultureInfo("cs-CZ")) / 2;
                                                }
                                                else
                                                {
                                                    cesta.VzdalenostPremisteni = cesta.DelkaCesty - cesta.PosledniKolej.Delka.ToDouble(new System.Globalization.CultureInfo("cs-CZ")) / 2 + vlak.SkutecnaDelka.ToDouble(new System.Globalization.CultureInfo("cs-CZ"));
                                                }

                                                // Only the first matching coupling restriction
                                                // changes the distance.
                                                break;
                                            }
                                        }
                                    }
                                }

                                Zprava novaZprava = new Zprava(TypZpravy.Notice, KodZpravy.RezervaceCesty, Adresati.VystavbaCesty, Adresati.ManazerSpravaKolejiste, cesta);
                                this.ManazerPosta(novaZprava);

                                // The path is marked occupied only when this self-addressed Hold
                                // returns after CasProPostaveniCesty; the original reply travels
                                // with it so that step can answer the requester.
                                Zprava hold = new ZpravaTimeStamp(TypZpravy.Hold, KodZpravy.ObsaditCestu, Adresati.VystavbaCesty, Adresati.VystavbaCesty, cesta, StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas + StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty);
                                hold.Odpoved = zprava.Odpoved;
                                this.Hold(hold);
                            }
                            else
                            {
                                Zprava odpoved = zprava.Odpoved;
                                odpoved.KodZpravy = KodZpravy.CestaNepostavena;
                                odpoved.Data = zprava.Data;
                                this.ManazerPosta(odpoved);
                            }
                            break;
                        case KodZpravy.PostavitCestuOdjezd:
                            vlak = zprava.Data as Vlak<TIdentifikator, TDelka>;
                            cesta = StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.Cesta(vlak.PridelenaKolej, vlak.OdjezdovaKolej, vlak);

                            if (cesta != null)
                            {
                                // The average speed comes from the direction data between the same
                                // two tracks.
                                cesta.PrumernaRychlost = StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.SmerData(vlak.PridelenaKolej, vlak.OdjezdovaKolej).PrumernaRychlost;

                                foreach (Kolej<TIdentifikator, TDelka> kolej in cesta.Koleje)
                                {
                                    kolej.Rezervace.Add(vlak);

                                    if (kolej.PrislusnostKVyhybce != null)
                                    {
                                        kolej.PrislusnostKVyhybce.Rezervovana = vlak;
                                    }
                                }

                                double posun = 0;
                                // A path that this train holds while standing, if there is one, is
                                // used to compute posun, the part of the new path's length that is
                                // not travelled.
                                Cesta<TIdentifikator, TDelka> cestaStojicihoVlaku = StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.ZiskatCestu(vlak);

                                if (cestaStojicihoVlaku != null)
                                {
                                    // In the same direction, posun is the standing path's travel
                                    // distance; in the opposite direction, it is the train's
                                    // length plus the standing path's untravelled remainder.
                                    // Example: a standing path 300 long with distance 250 and a
                                    // 120 train gives 250, or 120 + 50 = 170.
                                    if (cestaStojicihoVlaku.SmerPosledniKoleje == cesta.SmerPrvniKoleje)
                                    {
                                        posun = cestaStojicihoVlaku.VzdalenostPremisteni;
                                    }
                                    else
                                    {
                                        posun = cestaStojicihoVlaku.ProVlak.SkutecnaDelka.ToDouble(new System.Globalization.CultureInfo("cs-CZ")) + (cestaStojicihoVlaku.DelkaCesty - cestaStojicihoVlaku.VzdalenostPremisteni);
                                    }

                                    // In the same-direction case, the standing path's tracks
                                    // except its last one are put in front of the new path. Both
                                    // paths are reversed, the standing path's tracks other than
                                    // its new first track are appended, and both are reversed
                                    // back.
                                    if (cestaStojicihoVlaku.SmerPosledniKoleje == cesta.SmerPrvniKoleje)
                                    {
                                        cesta.ObratitKoleje();
                                        cestaStojicihoVlaku.ObratitKoleje();
                                        Kolej<TIdentifikator, TDelka> k = cestaStojicihoVlaku.PrvniKolej;

                                        foreach (Kolej<TIdentifikator, TDelka> kolej in cestaStojicihoVlaku.Koleje)
                                        {
                                            if (kolej == k)
                                            {
                                                continue;
                                            }

                                            cesta.Pridat(kolej, cestaStojicihoVlaku.PosledniSmer);                                            
                                        }

                                        cesta.ObratitKoleje();
                                        cestaStojicihoVlaku.ObratitKoleje();
                                    }
                                }

                                // The travel distance is the path length minus posun; with no
                                // standing path, posun stays 0 and the whole path is travelled.
                                cesta.VzdalenostPremisteni = cesta.DelkaCesty - posun;

                                Zprava novaZprava = new Zprava(TypZpravy.Notice, KodZpravy.RezervaceCesty, Adresati.VystavbaCesty, Adresati.ManazerSpravaKolejiste, cesta);
                                this.ManazerPosta(novaZprava);

                                Zprava hold = new ZpravaTimeStamp(TypZpravy.Hold, KodZpravy.ObsaditCestu, Adresati.VystavbaCesty, Adresati.VystavbaCesty, cesta, StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas + StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty);
                                hold.Odpoved = zprava.Odpoved;
                                this.Hold(hold);
                            }
                            else
                            {
                                Zprava odpoved = zprava.Odpoved;
                                odpoved.KodZpravy = KodZpravy.CestaNepostavena;
                                odpoved.Data = zprava.Data;
                                this.ManazerPosta(odpoved);
                            }
                            break;
                    }
                    break;
                case TypZpravy.Hold:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.ObsaditCestu:
                            {
                                // Data is the path built earlier, so each of its tracks, and any
                                // switch they belong to, becomes occupied.
                                Cesta<TIdentifikator, TDelka> cesta = zprava.Data as Cesta<TIdentifikator, TDelka>;

                                foreach (Kolej<TIdentifikator, TDelka> kol in cesta.Koleje)
                                {
                                    kol.Obsazena = true;

                                    if (kol.PrislusnostKVyhybce != null)
                                    {
                                        kol.PrislusnostKVyhybce.Obsazena = true;
                                    }
                                }

                                Zprava odpoved = zprava.Odpoved;
                                odpoved.KodZpravy = KodZpravy.CestaPostavena;
                                odpoved.Data = cesta;
                                // The path is registered in the infrastructure list only here,
                                // once it is occupied, and the reply goes out through
                                // ManazerPosta.
                                StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.SeznamCest.PridatCestu(cesta);
                                this.ManazerPosta(odpoved);
                            }
                            break;
                        default:
                            break;
                    }
                    break;
            }
        }
    }
}
