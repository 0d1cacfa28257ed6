/*
 * Routes track-management messages between requesting agents and the components that choose a
 * track, reserve it, build routes and release them. Each incoming Request becomes an Execute or
 * Start message to a component. The original request is stored against the generated reply with
 * UchovatSouvisejiciZpravu and fetched again with VyzvednoutSouvisejiciZpravu when the component
 * answers. That reply is then rewritten and sent to the original requester. Route reservations,
 * builds and releases also queue animation messages in the VyrovnavaciPamet buffer. Requests whose
 * route could not be built wait in a queue until a route is released.
 */
using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    class ManazerSpravaKolejiste<TIdentifikator, TDelka> : Manazer<TIdentifikator, TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {

        /// <summary>
        /// Holds original route-building requests that ended with CestaNepostavena. It is emptied
        /// in arrival order whenever CestaUvolnena arrives.
        /// </summary>
        Queue<Zprava> frontaZpravNepostavenychCest = new Queue<Zprava>();

        public ManazerSpravaKolejiste(Adresati id, SeznamAdresatu<Komponent<TIdentifikator,TDelka>> seznamKomponentu) : base(id, seznamKomponentu) { }

        protected override void ZpracovatZpravu(Zprava zprava)
        {
            Zprava z1, z2;
            switch (zprava.TypZpravy)
            {
                case TypZpravy.Notice:

                    switch (zprava.KodZpravy)
                    {
                        // Releases store no related message, unlike the requests below, so no
                        // requester is answered from here.
                        case KodZpravy.UvolnitCastCesty:
                            z1 = new Zprava(TypZpravy.Execute, KodZpravy.UvolnitCastCesty, Adresati.ManazerSpravaKolejiste, Adresati.AkceInfrastruktura, zprava.Data);
                            z1.Odpoved = Zprava.GenerovatOdpoved(z1);
                            Execute(z1);
                            break;
                        case KodZpravy.UvolnitCelouCestu:
                            z1 = new Zprava(TypZpravy.Execute, KodZpravy.UvolnitCelouCestu, Adresati.ManazerSpravaKolejiste, Adresati.AkceInfrastruktura, zprava.Data);
                            z1.Odpoved = Zprava.GenerovatOdpoved(z1);
                            Execute(z1);
                            break;
                        case KodZpravy.RezervaceCesty:
                            AnimacniZprava<TIdentifikator, TDelka> zRC = new AnimacniZprava<TIdentifikator, TDelka>(KodyAnimZprav.RezervovanaCesta, zprava.Data as Cesta<TIdentifikator, TDelka>);
                            VyrovnavaciPamet<TIdentifikator, TDelka>.GetInstanci().VlozitZpravu(zRC);
                            break;
                        // Duplicate notices sent by this manager itself are ignored. Others carry
                        // a pair of messages that is passed to DuplikovatSouvisejiciZpravu.
                        case KodZpravy.DuplikaceOdpovedi:
                            if (zprava.Odesilatel != Id) { DuplikovatSouvisejiciZpravu(zprava.Data as Pair<Zprava>); }                        
                            break;
                    }

                    break;
                case TypZpravy.Request:

                    switch (zprava.KodZpravy)
                    {
                        // Track assignment takes two steps: UrceniKoleje picks a track, then
                        // AkceInfrastruktura reserves it. The stored request links both steps.
                        case KodZpravy.PridelitKolej:
                            z1 = new Zprava(TypZpravy.Execute, KodZpravy.UrcitKolej, Adresati.ManazerSpravaKolejiste, Adresati.UrceniKoleje, zprava.Data);
                            z1.Odpoved = Zprava.GenerovatOdpoved(z1);
                            UchovatSouvisejiciZpravu(z1.Odpoved, zprava);
                            Execute(z1);
                            break;
                        case KodZpravy.PostavitCestuPrijezd:
                            z1 = new Zprava(TypZpravy.Start, KodZpravy.PostavitCestuPrijezd, Adresati.ManazerSpravaKolejiste, Adresati.VystavbaCesty, zprava.Data);
                            z1.Odpoved = Zprava.GenerovatOdpoved(z1);
                            UchovatSouvisejiciZpravu(z1.Odpoved, zprava);
                            Start(z1);
                            break;
                        case KodZpravy.PostavitCestuOdjezd:
                            z1 = new Zprava(TypZpravy.Start, KodZpravy.PostavitCestuOdjezd, Adresati.ManazerSpravaKolejiste, Adresati.VystavbaCesty, zprava.Data);
                            z1.Odpoved = Zprava.GenerovatOdpoved(z1);
                            UchovatSouvisejiciZpravu(z1.Odpoved, zprava);
                            Start(z1);
                            break;
                    }

                    break;
                case TypZpravy.Execute:

                    switch (zprava.KodZpravy)
                    {
                        // The original request is stored again under the reservation reply, so the
                        // later KolejNeniVolna or RezervovanaKolej answer can still find it. Data
                        // arrives as a (train, track) pair and is swapped into (track, train) for
                        // AkceInfrastruktura.
                        case KodZpravy.VolnaKolej:
                            z2 = VyzvednoutSouvisejiciZpravu(zprava);

                            z1 = new Zprava(TypZpravy.Execute, KodZpravy.RezervovatKolej, Adresati.ManazerSpravaKolejiste, Adresati.AkceInfrastruktura,
                                new KeyValuePair<Kolej<TIdentifikator, TDelka>, Vlak<TIdentifikator, TDelka>>((zprava.Data as KeyValuePair<Vlak<TIdentifikator, TDelka>, Kolej<TIdentifikator, TDelka>>?).Value.Value, (zprava.Data as KeyValuePair<Vlak<TIdentifikator, TDelka>, Kolej<TIdentifikator, TDelka>>?).Value.Key));
                            z1.Odpoved = Zprava.GenerovatOdpoved(z1);
                            UchovatSouvisejiciZpravu(z1.Odpoved, z2);
                            Execute(z1);
                            break;
                        // z1 is the original PridelitKolej request. Its pre-generated reply is
                        // reused, recoded as KolejNepridelena with the request's own data, and
                        // delivered to the delegate of the reply's recipient.
                        case KodZpravy.KolejNeniVolna:
                            z1 = VyzvednoutSouvisejiciZpravu(zprava);
                            z2 = z1.Odpoved;
                            z2.KodZpravy = KodZpravy.KolejNepridelena;
                            z2.Data = z1.Data;
                            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[z2.Prijemce](z2);
                            break;
                        // Same path as the refusal above, but the reply carries the reservation
                        // result from this message instead of the request data.
                        case KodZpravy.RezervovanaKolej:
                            z1 = VyzvednoutSouvisejiciZpravu(zprava);
                            z2 = z1.Odpoved;
                            z2.KodZpravy = KodZpravy.KolejPridelena;
                            z2.Data = zprava.Data;
                            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[z2.Prijemce](z2);
                            break;
                        case KodZpravy.CestaUvolnena:
                            AnimacniZprava<TIdentifikator, TDelka> zUC = new AnimacniZprava<TIdentifikator, TDelka>(KodyAnimZprav.UvolnenaCesta, zprava.Data as Cesta<TIdentifikator, TDelka>);
                            VyrovnavaciPamet<TIdentifikator, TDelka>.GetInstanci().VlozitZpravu(zUC);
                            // Each waiting request goes back through PrijmoutZpravu as if newly
                            // received. This retries the route build after a release may have
                            // freed track.
                            while (frontaZpravNepostavenychCest.Count > 0)
                            {
                                z1 = frontaZpravNepostavenychCest.Dequeue();
                                PrijmoutZpravu(z1);
                            }
                            break;
                    }

                    break;
                case TypZpravy.Finish:

                    switch (zprava.KodZpravy)
                    {
                        // The requester is answered before the animation message is queued. The
                        // built route in Data goes both into the reply and into the animation
                        // buffer.
                        case KodZpravy.CestaPostavena:
                            z1 = VyzvednoutSouvisejiciZpravu(zprava);
                            z2 = z1.Odpoved;
                            z2.KodZpravy = KodZpravy.CestaPostavena;
                            z2.Data = zprava.Data;
                            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[z2.Prijemce](z2);

                            AnimacniZprava<TIdentifikator, TDelka> zPC = new AnimacniZprava<TIdentifikator, TDelka>(KodyAnimZprav.PostavenaCesta, zprava.Data as Cesta<TIdentifikator, TDelka>);
                            VyrovnavaciPamet<TIdentifikator, TDelka>.GetInstanci().VlozitZpravu(zPC);
                            break;
                        // No answer is sent here. The original request is parked for a retry, so
                        // the requester waits until the next CestaUvolnena.
                        case KodZpravy.CestaNepostavena:
                            z1 = VyzvednoutSouvisejiciZpravu(zprava);
                            frontaZpravNepostavenychCest.Enqueue(z1);
                            break;
                    }

                    break;
            }
        }
    }
}
