/*
 * Carries out track actions requested by Execute messages: reserving one track for a train,
 * releasing a whole path, or releasing the part of a path that a stopped train no longer covers.
 * Each action changes the shared track and switch flags. The two path actions also update the
 * global path lists in StavovyProstor before replying. Every reply reuses the incoming message's
 * prepared Odpoved, gets a new code and data, and is sent with Execute.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SimulacniJadro
{
    /// <summary>
    /// Implementuje proceduální asistenta pro akce nad infrastrukturou.
    /// </summary>
    class AkceInfrastruktura<TIdentifikator, TDelka> : PromtniAsistent<TIdentifikator, TDelka>
        where TDelka : IComparable<TDelka>, IConvertible
    {
        public AkceInfrastruktura(Adresati id)
            :base(id)
        {
        }

        protected override void ZpracovatZpravu(Zprava zprava)
        {
            // Messages of any other type are ignored, and so are codes that the switch does not
            // list.
            if (zprava.TypZpravy == TypZpravy.Execute)
            {
                switch (zprava.KodZpravy)
                {
                    // Data must be a KeyValuePair of track and train; the train is appended to
                    // that track's reservation list and the same pair is echoed back in the reply.
                    case KodZpravy.RezervovatKolej:
                        ((KeyValuePair<Kolej<TIdentifikator, TDelka>, Vlak<TIdentifikator, TDelka>>)zprava.Data).Key.Rezervace.Add(((KeyValuePair<Kolej<TIdentifikator, TDelka>, Vlak<TIdentifikator, TDelka>>)zprava.Data).Value);

                        Zprava odpoved = zprava.Odpoved;
                        odpoved.KodZpravy = KodZpravy.RezervovanaKolej;
                        odpoved.Data = zprava.Data;
                        this.Execute(odpoved);
                        break;
                    case KodZpravy.UvolnitCelouCestu:
                        // Data must be a Cesta; for every track on it, this path's train is
                        // removed from the reservations and any switch the track belongs to is
                        // cleared.
                        foreach (Kolej<TIdentifikator, TDelka> kolej in (zprava.Data as Cesta<TIdentifikator, TDelka>).Koleje)
                        {
                            // Set when any related train still has a reservation on this track;
                            // only in that case does the track keep its occupied flag.
                            bool uvolnit = false;

                            foreach (Vlak<TIdentifikator, TDelka> vlak in (zprava.Data as Cesta<TIdentifikator, TDelka>).ProVlak.SouvisejiciVlaky)
                            {
                                if (kolej.Rezervace.Contains(vlak))
                                {
                                    uvolnit = true;
                                    break;
                                }
                            }

                            if (!uvolnit)
                            {
                                kolej.Obsazena = false;
                            }


                            kolej.Rezervace.Remove((zprava.Data as Cesta<TIdentifikator, TDelka>).ProVlak);

                            if (kolej.PrislusnostKVyhybce != null)
                            {
                                kolej.PrislusnostKVyhybce.Obsazena = false;
                                kolej.PrislusnostKVyhybce.Rezervovana = null;
                            }
                        }

                        odpoved = zprava.Odpoved;
                        odpoved.KodZpravy = KodZpravy.CestaUvolnena;
                        odpoved.Data = zprava.Data as Cesta<TIdentifikator, TDelka>;

                        // The path is dropped from the infrastructure path list and from the list
                        // of tracks held by standing trains before the reply is sent.
                        StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.SeznamCest.OdebratCestu((zprava.Data as Cesta<TIdentifikator, TDelka>).ProVlak);
                        StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.OdebratCestu((zprava.Data as Cesta<TIdentifikator, TDelka>).ProVlak);
                        this.Execute(odpoved);
                        break;
                    case KodZpravy.UvolnitCastCesty:
                        // Works on a copy whose track order is reversed, so the loop walks from
                        // the path's end back toward its start.
                        Cesta<TIdentifikator, TDelka> novaCesta = new Cesta<TIdentifikator, TDelka>(zprava.Data as Cesta<TIdentifikator, TDelka>);
                        novaCesta.ObratitKoleje();
                        double soucet = 0;
                        Cesta<TIdentifikator, TDelka> uvolnena = new Cesta<TIdentifikator, TDelka>();
                        uvolnena.ProVlak = novaCesta.ProVlak;

                        Cesta<TIdentifikator, TDelka> ponechana = new Cesta<TIdentifikator, TDelka>();
                        ponechana. ProVlak = novaCesta.ProVlak;

                        IEnumerator<Kolej<TIdentifikator, TDelka>> koleje = novaCesta.Koleje.GetEnumerator();

                        // Adds up track lengths from the end until the sum reaches the train's
                        // actual length. Tracks up to and including that point go to uvolnena;
                        // every later one is freed and moved to ponechana. Example: a 150 train
                        // with reversed tracks 100, 80 and 60 gives sums of 100 and then 180, so
                        // the first two tracks stay and the 60 track is freed. If the sum never
                        // reaches the length, ponechana stays empty.
                        while (koleje.MoveNext())
                        {
                            Kolej<TIdentifikator, TDelka> kolej = koleje.Current;

                            // When the first node of the path's last direction is this track's
                            // Odkud and a non-zero stopping point is set for that direction, only
                            // the stopping-point distance counts instead of the full length. The
                            // same check is made for the Kam end.
                            if (novaCesta.PosledniSmer.Prvni == kolej.Odkud &&
                                kolej.BodZastaveniOdkudKam.ToDouble(new  System.Globalization.CultureInfo("cs-CZ")) != 0)
                            {
                                soucet += kolej.BodZastaveniOdkudKam.ToDouble(new  System.Globalization.CultureInfo("cs-CZ"));                                
                            }
                            else if(novaCesta.PosledniSmer.Prvni == kolej.Kam &&
                                    kolej.BodZastaveniKamOdkud.ToDouble(new  System.Globalization.CultureInfo("cs-CZ")) != 0)
                            {                                
                                soucet += kolej.BodZastaveniKamOdkud.ToDouble(new  System.Globalization.CultureInfo("cs-CZ"));
                            }
                            else
                            {
                                soucet += kolej.Delka.ToDouble(new  System.Globalization.CultureInfo("cs-CZ"));
                            }                            

                            if (soucet >= novaCesta.ProVlak.SkutecnaDelka.ToDouble(new  System.Globalization.CultureInfo("cs-CZ")))
                            {
                                uvolnena.Pridat(kolej, novaCesta.PosledniSmer);

                                // Drains the rest of the same enumerator; the break below then
                                // ends the outer loop.
                                while (koleje.MoveNext())
                                {
                                    kolej = koleje.Current;
                                    kolej.Obsazena = false;
                                    kolej.Rezervace.Remove(novaCesta.ProVlak);

                                    if (kolej.PrislusnostKVyhybce != null)
                                    {
                                        kolej.PrislusnostKVyhybce.Obsazena = false;
                                        kolej.PrislusnostKVyhybce.Rezervovana = null;
                                    }

                                    ponechana.Pridat(kolej, novaCesta.PosledniSmer);
                                }

                                break;
                            }
                            else
                            {
                                uvolnena.Pridat(kolej, novaCesta.PosledniSmer);
                            }
                        }

                        // Both parts are reversed back to the path's original track order.
                        uvolnena.ObratitKoleje();
                        ponechana.ObratitKoleje();
                        ponechana.PrumernaRychlost = novaCesta.PrumernaRychlost;
                        ponechana.VzdalenostPremisteni = ponechana.DelkaCesty;

                        uvolnena.PrumernaRychlost = novaCesta.PrumernaRychlost;
                        // uvolnena keeps the original travel distance minus the length of the
                        // freed part.
                        uvolnena.VzdalenostPremisteni = novaCesta.VzdalenostPremisteni - ponechana.DelkaCesty;

                        // The covered part is registered as held by the standing train, and the
                        // full path is removed from the infrastructure list. The reply carries the
                        // freed part.
                        StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.PridatCestu(uvolnena);
                        StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.SeznamCest.OdebratCestu((zprava.Data as Cesta<TIdentifikator, TDelka>).ProVlak);

                        odpoved = zprava.Odpoved;
                        odpoved.KodZpravy = KodZpravy.CestaUvolnena;
                        odpoved.Data = ponechana;
                        this.Execute(odpoved);
                        break;
                }
            }            
        }
    }
}
