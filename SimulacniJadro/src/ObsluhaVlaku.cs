/*
 * Simulates servicing a train that stands on its assigned track, as a conversation of this
 * assistant with itself. A Start message with code Obsluha looks for the first restriction of the
 * train that applies on the current simulated day. That restriction may renumber the train, join
 * it with another or split it, changing the shared state in the StavovyProstor singleton. The
 * handler then schedules a Hold message back to this assistant for the moment the resulting train
 * should be released. When that Hold returns, the reply object carried along since Start is turned
 * into a KonecObsluhy notice and posted. Operations that change which trains exist also post
 * Notice messages to ManazerObsuha, and they move routes and track reservations to the new trains
 * through the two ZmenitRezervaciKoleji overloads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SimulacniJadro
{
    /// <summary>
    /// Generic over the train identifier and length types. TDelka must be IConvertible because
    /// lengths are converted to double with the cs-CZ culture, combined, and cast back through
    /// object. That unboxing cast succeeds only when TDelka is double itself.
    /// </summary>
    internal class ObsluhaVlaku<TIdentifikator, TDelka> : KontiunalniAsistent<TIdentifikator, TDelka>
        where TDelka : IComparable<TDelka>, IConvertible
    {
        #region Behavior

        /// <summary>
        /// Only passes the addressee identity to the base assistant. The class keeps no fields of
        /// its own: everything it reads and changes lives in StavovyProstor.Instance.
        /// </summary>
        public ObsluhaVlaku(Adresati id)
            : base(id)
        {
        }

        /// <summary>
        /// Handles the two message types this assistant sends to itself: Start begins a service and
        /// Hold ends it. Any other type, or a code other than Obsluha, is ignored. The reply in
        /// zprava.Odpoved is handed from the Start message to each Hold, so the Hold branch can
        /// post that same object at the end.
        /// </summary>
        protected override void ZpracovatZpravu(Zprava zprava)
        {
            // Every Start branch schedules a Hold or sends a reply for the train.
            Zprava novaZprava = null;

            switch (zprava.TypZpravy)
            {
                case TypZpravy.Start:
                    if (zprava.KodZpravy == KodZpravy.Obsluha)
                    {
                        // The data of a Start/Obsluha message must be a train of this same generic
                        // type. With any other object the as cast yields null, and the next access
                        // to Omezeni throws.
                        Vlak<TIdentifikator, TDelka> vlak = zprava.Data as Vlak<TIdentifikator, TDelka>;
                        // One simulated minute ahead is only a default. Each Hold below uses a
                        // value computed after this line.
                        DateTime casOdlozeneZpravy = StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas.AddMinutes(1);

                        // V této části se zpracovívají informace o omezeních pro jeden vlak v systému.
                        // O obsluze vlaku se rozhoduje pro každé jednotlivé omezení vlaku. Pokud jsou
                        // funkčnosti, které si definuje jednotlivé omezení v systému potřebné, je obsluha
                        // vlaku zahájena.
                        if (vlak.Omezeni.Count == 0)
                        {
                            // Pokud vlak neobsahuje žádný omezení, je obsluha nastavena na čas, kdy má vlak odjíždět.
                            casOdlozeneZpravy = KonecObsluhyVlakuSOdjezdem(vlak);

                            // Hold addressed to this same assistant: the message comes back at
                            // casOdlozeneZpravy and is handled by the Hold case at the end of this
                            // method.
                            novaZprava = new ZpravaTimeStamp(TypZpravy.Hold, KodZpravy.Obsluha, Adresati.ObsluhaVlaku, Adresati.ObsluhaVlaku, vlak, casOdlozeneZpravy);
                            // Carries the Start message's reply forward, so the Hold branch has
                            // something to post.
                            novaZprava.Odpoved = zprava.Odpoved;

                            Hold(novaZprava);
                        }
                        else
                        {
                            // Day number of the current simulation time, matched against each
                            // restriction's Dny list.
                            int aktualniDen = DatumACas.CisloDne(StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas);
                            // Set once a restriction has been carried out. It ends the loop after
                            // the first match and decides whether the plain-departure fallback
                            // below still runs.
                            bool omezeniNalezeno = false;

                            // Restrictions are tried in list order, and only the first one that
                            // applies is carried out. When several apply on the same day, their
                            // order in vlak.Omezeni decides which one wins.
                            foreach (OmezeniVlaku<TIdentifikator, TDelka> omezeni in vlak.Omezeni)
                            {
                                switch (omezeni.Operace)
                                {
                                    // A restriction without an operation only marks days of normal
                                    // service, and unlike the other operations it never applies
                                    // when Dny is null. Example of the second test: planned
                                    // arrival 23:50 on a listed day and actual arrival 00:10 the
                                    // next day still match. Both Prijezd and SkutecnyPrijezd must
                                    // have values here, or .Value throws.
                                    case OperaceVlak.Zadna:
                                        // Pokud je omezení platné v aktuální simulační den OR (skutečný příjezd vlaku je
                                        // v pozdější den než jeho plánovaný příjezd AND omezení je platné v den plánovaného příjezdu)
                                        if ((omezeni.Dny != null && omezeni.Dny.Contains(aktualniDen)) ||
                                            (vlak.Prijezd.Value.Date < vlak.SkutecnyPrijezd.Value.Date && omezeni.Dny != null &&
                                              omezeni.Dny.Contains(DatumACas.CisloDne(vlak.Prijezd.Value))))
                                        {
                                            // Released at the train's own departure, exactly as a
                                            // train without restrictions would be.
                                            casOdlozeneZpravy = KonecObsluhyVlakuSOdjezdem(vlak);

                                            novaZprava = new ZpravaTimeStamp(TypZpravy.Hold, KodZpravy.Obsluha, Adresati.ObsluhaVlaku, Adresati.ObsluhaVlaku, vlak, casOdlozeneZpravy);
                                            novaZprava.Odpoved = zprava.Odpoved;

                                            Hold(novaZprava);
                                            omezeniNalezeno = true;
                                        }
                                        break;
                                    // Renumbering: the standing train is replaced by
                                    // VlakyOperace[0], which takes over its track, route and
                                    // reservations and is then serviced in its place. Only element
                                    // 0 of VlakyOperace is read.
                                    case OperaceVlak.Precislovani:
                                        // Pokud je omezení platné v aktuální simulační den OR (skutečný příjezd vlaku je
                                        // v pozdější den než jeho plánovaný příjezd AND omezení je platné v den plánovaného příjezdu)
                                        // OR omezení nemá určené dny
                                        if ((omezeni.Dny != null && omezeni.Dny.Contains(aktualniDen)) ||
                                            (vlak.Prijezd.Value.Date < vlak.SkutecnyPrijezd.Value.Date && omezeni.Dny != null &&
                                              omezeni.Dny.Contains(DatumACas.CisloDne(vlak.Prijezd.Value))) ||
                                            omezeni.Dny == null)
                                        {
                                            // The release time is the dwell from the old train's
                                            // planned arrival to the new train's departure,
                                            // counted from the actual arrival, less
                                            // CasProPostaveniCesty. Example with 3 minutes for
                                            // route setting: planned 10:00, actual 10:05, new
                                            // departure 10:20 gives 10:05 + 20 - 3 = 10:22. With a
                                            // departure at 10:01 the result 10:03 falls before
                                            // 10:05, so 10:08 is used instead.
                                            if (vlak.SkutecnyPrijezd.Value >= vlak.Prijezd.Value)
                                            {
                                                casOdlozeneZpravy = vlak.SkutecnyPrijezd.Value + (omezeni.VlakyOperace[0].Odjezd.Value - vlak.Prijezd.Value) - StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;

                                                if (casOdlozeneZpravy < vlak.SkutecnyPrijezd.Value)
                                                {
                                                    casOdlozeneZpravy = vlak.SkutecnyPrijezd.Value + StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;
                                                }
                                            }
                                            else
                                            {
                                                // Early arrival: counting starts from the planned
                                                // arrival, so the new train still waits out its full
                                                // scheduled dwell.
                                                casOdlozeneZpravy = vlak.Prijezd.Value + (omezeni.VlakyOperace[0].Odjezd.Value - vlak.Prijezd.Value) - StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;

                                                if (casOdlozeneZpravy < vlak.Prijezd.Value)
                                                {
                                                    casOdlozeneZpravy = vlak.Prijezd.Value + StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;
                                                }
                                            }

                                            // The new train is given the old train's track before
                                            // it is added to the system on the next line.
                                            omezeni.VlakyOperace[0].PridelenaKolej = vlak.PridelenaKolej;

                                            // Nastavení nového příjezdu vlaku do systému:
                                            StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.PridatVlakDoSystemu(omezeni.VlakyOperace[0]);

                                            // V tomto je nastavení nového vlaku potřeba z důvodu správné funkce třídy Cesta,
                                            // která při kontrole koleje na zaneprázdnění koleje předpokládá systém, ve kterém
                                            // jsou všechny vlaky zaznamenány.
                                            StavovyProstor<TIdentifikator, TDelka>.Instance.Log.UvolneniKoleji(StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.ZiskatCestu(vlak));
                                            // Moves the old train's route and reservations onto
                                            // the new train. The release is logged before this
                                            // call, while the route is still found under the old
                                            // train. The build is logged after it, once the route
                                            // is found under the new one.
                                            this.ZmenitRezervaciKoleji(vlak, omezeni.VlakyOperace[0]);
                                            StavovyProstor<TIdentifikator, TDelka>.Instance.Log.PostavenaCesta(StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.ZiskatCestu(omezeni.VlakyOperace[0]));

                                            // Odebrání inicializací vytvořeného vlaku:
                                            StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.OdebratVlakZeSystemu(vlak);

                                            // ManazerObsuha receives the old train and the new
                                            // train, in that order.
                                            novaZprava = new Zprava(TypZpravy.Notice, KodZpravy.Precislovani, Adresati.ObsluhaVlaku, Adresati.ManazerObsuha, new Vlak<TIdentifikator, TDelka>[] { vlak, omezeni.VlakyOperace[0] });
                                            ManazerPosta.Invoke(novaZprava);

                                            // Service continues under the new train, so the new
                                            // train is the one that comes back in the Hold and is
                                            // reported when service ends.
                                            novaZprava = new ZpravaTimeStamp(TypZpravy.Hold, KodZpravy.Obsluha, Adresati.ObsluhaVlaku, Adresati.ObsluhaVlaku, omezeni.VlakyOperace[0], casOdlozeneZpravy);
                                            novaZprava.Odpoved = zprava.Odpoved;

                                            Hold(novaZprava);
                                            omezeniNalezeno = true;
                                        }
                                        break;
                                    // Joining: VlakyOperace[0] is the train joined to the handled
                                    // one, and VlakyOperace[1] is the train that results and
                                    // continues. The handled train is either the resulting train
                                    // itself or a third train that is replaced by it.
                                    case OperaceVlak.Spojeni:
                                        // Pokud je omezení platné v aktuální simulační den OR (skutečný příjezd vlaku je
                                        // v pozdější den než jeho plánovaný příjezd AND omezení je platné v den plánovaného příjezdu)
                                        // OR omezení nemá určené dny
                                        if ((omezeni.Dny != null && omezeni.Dny.Contains(aktualniDen)) ||
                                            (vlak.Prijezd.Value.Date < vlak.SkutecnyPrijezd.Value.Date && omezeni.Dny != null &&
                                              omezeni.Dny.Contains(DatumACas.CisloDne(vlak.Prijezd.Value))) ||
                                            omezeni.Dny == null)
                                        {
                                            // The join needs VlakyOperace[0] to be in the system
                                            // with a standing route of its own and to differ from
                                            // VlakyOperace[1]. If any of these fails, the else
                                            // branch cancels the reply instead of scheduling an
                                            // end of service.
                                            if (StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.VlakyVSystemu.Contains(omezeni.VlakyOperace[0]) && 
                                                StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.ZiskatCestu(omezeni.VlakyOperace[0]) != null &&
                                                omezeni.VlakyOperace[0] != omezeni.VlakyOperace[1])
                                            {
                                                // When the handled train is itself the resulting
                                                // train, it absorbs the partner's length, e.g. 120
                                                // and 80 give 200. Otherwise VlakyOperace[1] keeps
                                                // the length it already has.
                                                if (omezeni.VlakyOperace[1] == vlak)
                                                {
                                                    vlak.SkutecnaDelka = (TDelka)(object)(vlak.SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ")) + omezeni.VlakyOperace[0].SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ")));
                                                }

                                                // Této přidružené pole cest obsahuje vždy vlak, který je kdekoliv v systému a vlak který má v systému pouze svou cestu a k němu je připojen.
                                                Cesta<TIdentifikator, TDelka>[] cesty = new Cesta<TIdentifikator, TDelka>[] {
                                                    StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.ZiskatCestu(vlak),
                                                    StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.ZiskatCestu(omezeni.VlakyOperace[0]) };

                                                // When both routes end in the same direction,
                                                // cesty[0] must be the one with the longer
                                                // displacement distance, the front train's route,
                                                // which is the route that is kept. A tie also swaps,
                                                // so that the partner's route is the one kept.
                                                if (cesty[0].PosledniSmer == cesty[1].PosledniSmer)
                                                {
                                                    if (cesty[1].VzdalenostPremisteni >= cesty[0].VzdalenostPremisteni)
                                                    {
                                                        Pair<Cesta<TIdentifikator, TDelka>>.Swap(ref cesty[0], ref cesty[1]);
                                                    }
                                                }
                                                else
                                                {
                                                    // Routes ending in different directions: the kept
                                                    // route is the one whose last direction matches the
                                                    // way the joined train will leave the assigned track
                                                    // toward its departure track, as
                                                    // SmerData(...).OdkudSmer gives it.
                                                    Pair<Spoj<TIdentifikator>> predpokPostaveniCesty = StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.SmerData(vlak.PridelenaKolej, omezeni.VlakyOperace[1].OdjezdovaKolej).OdkudSmer;

                                                    if (cesty[0].PosledniSmer != predpokPostaveniCesty)
                                                    {
                                                        Pair<Cesta<TIdentifikator, TDelka>>.Swap(ref cesty[0], ref cesty[1]);
                                                    }

                                                    // Only in this case does the kept route's
                                                    // displacement grow by the length of the train whose
                                                    // route is dropped, e.g. 300 plus a partner of
                                                    // length 80 gives 380.
                                                    cesty[0].VzdalenostPremisteni += cesty[1].ProVlak.SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ"));
                                                }

                                                // The dropped route is unregistered and its train is
                                                // removed from the reservations of every track it
                                                // covers, including freeing any switch. After this,
                                                // only the kept route holds these tracks.
                                                Cesta<TIdentifikator, TDelka> jednaCesta = StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.OdebratCestu(cesty[1].ProVlak);
                                                StavovyProstor<TIdentifikator, TDelka>.Instance.Log.UvolneniKoleji(jednaCesta);

                                                foreach (Kolej<TIdentifikator, TDelka> kolej in jednaCesta.Koleje)
                                                {
                                                    kolej.Rezervace.Remove(jednaCesta.ProVlak);

                                                    if (kolej.PrislusnostKVyhybce != null)
                                                    {
                                                        kolej.PrislusnostKVyhybce.Rezervovana = null;
                                                    }
                                                }

                                                // If the kept route belongs to the partner, or to a
                                                // handled train that is not the result, its
                                                // reservations are moved to VlakyOperace[1]. The
                                                // release and build are logged on either side of the
                                                // move. When the result's own route was kept,
                                                // nothing moves.
                                                if (cesty[0].ProVlak != omezeni.VlakyOperace[1])
                                                {
                                                    StavovyProstor<TIdentifikator, TDelka>.Instance.Log.UvolneniKoleji(StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.ZiskatCestu(cesty[0].ProVlak));
                                                    this.ZmenitRezervaciKoleji(cesty[0].ProVlak, omezeni.VlakyOperace[1]);
                                                    StavovyProstor<TIdentifikator, TDelka>.Instance.Log.PostavenaCesta(StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.ZiskatCestu(omezeni.VlakyOperace[1]));
                                                }

                                                // The joined train's dwell runs from the later
                                                // planned arrival of the two trains to the departure
                                                // of VlakyOperace[1]. Example with 3 minutes for
                                                // route setting: handled train planned 10:00 and
                                                // actual 10:04, partner planned 10:10, joined
                                                // departure 10:30. That gives 10:04 + 20 - 3 =
                                                // 10:21.
                                                if (vlak.SkutecnyPrijezd.Value >= vlak.Prijezd.Value)
                                                {
                                                    DateTime casPoslednihoInterneZpracovaneho = vlak.SkutecnyPrijezd.Value + (omezeni.VlakyOperace[1].Odjezd.Value - (vlak.Prijezd.Value >= omezeni.VlakyOperace[0].Prijezd.Value ? vlak.Prijezd.Value : omezeni.VlakyOperace[0].Prijezd.Value)) - StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;

                                                    if (casPoslednihoInterneZpracovaneho < vlak.SkutecnyPrijezd.Value)
                                                    {
                                                        casPoslednihoInterneZpracovaneho = vlak.SkutecnyPrijezd.Value + StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;
                                                    }

                                                    casOdlozeneZpravy = casPoslednihoInterneZpracovaneho;
                                                }
                                                else
                                                {
                                                    // Early arrival: the base is the later planned
                                                    // arrival of the two trains, while the clamp below
                                                    // tests against the handled train's own planned
                                                    // arrival.
                                                    DateTime casPoslednihoInterneZpracovaneho = (vlak.Prijezd.Value >= omezeni.VlakyOperace[0].Prijezd.Value ? vlak.Prijezd.Value : omezeni.VlakyOperace[0].Prijezd.Value) + (omezeni.VlakyOperace[1].Odjezd.Value - (vlak.Prijezd.Value >= omezeni.VlakyOperace[0].Prijezd.Value ? vlak.Prijezd.Value : omezeni.VlakyOperace[0].Prijezd.Value)) - StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;

                                                    if (casPoslednihoInterneZpracovaneho < vlak.Prijezd.Value)
                                                    {
                                                        casPoslednihoInterneZpracovaneho = (vlak.Prijezd.Value >= omezeni.VlakyOperace[0].Prijezd.Value ? vlak.Prijezd.Value : omezeni.VlakyOperace[0].Prijezd.Value) + StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;
                                                    }

                                                    casOdlozeneZpravy = casPoslednihoInterneZpracovaneho;
                                                }

                                                // System membership: the partner is taken out in
                                                // both cases. When the handled train is not the
                                                // resulting train, it is taken out too, and
                                                // VlakyOperace[1] is added in its place.
                                                if (vlak == omezeni.VlakyOperace[1])
                                                {
                                                    // Odebrání inicializací vytvořeného vlaku:
                                                    StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.OdebratVlakZeSystemu(omezeni.VlakyOperace[0]);
                                                }
                                                else
                                                {
                                                    // Odebrání inicializací vytvořeného vlaku:
                                                    StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.OdebratVlakZeSystemu(omezeni.VlakyOperace[0]);
                                                    StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.OdebratVlakZeSystemu(vlak);

                                                    StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.PridatVlakDoSystemu(omezeni.VlakyOperace[1]);
                                                }

                                                // The notice lists the handled train, the partner
                                                // and the resulting train, in that order.
                                                Vlak<TIdentifikator, TDelka>[] obsZpravy = new Vlak<TIdentifikator, TDelka>[] { vlak, omezeni.VlakyOperace[0], omezeni.VlakyOperace[1] };

                                                novaZprava = new Zprava(TypZpravy.Notice, KodZpravy.Spojeni, Adresati.ObsluhaVlaku, Adresati.ManazerObsuha, obsZpravy);
                                                ManazerPosta.Invoke(novaZprava);

                                                // Service continues for the resulting train with the
                                                // original reply.
                                                novaZprava = new ZpravaTimeStamp(TypZpravy.Hold, KodZpravy.Obsluha, Adresati.ObsluhaVlaku, Adresati.ObsluhaVlaku, omezeni.VlakyOperace[1], casOdlozeneZpravy);
                                                novaZprava.Odpoved = zprava.Odpoved;

                                                Hold(novaZprava);
                                            }
                                            else
                                            {
                                                // The reply object is reused with code
                                                // ZruseniOdpovedi and posted at once. No Hold is
                                                // scheduled, so this train never reaches the
                                                // KonecObsluhy branch.
                                                novaZprava = zprava.Odpoved;
                                                novaZprava.KodZpravy = KodZpravy.ZruseniOdpovedi;
                                                novaZprava.Data = zprava.Data;

                                                ManazerPosta.Invoke(novaZprava);
                                            }
                                            // Set in both the join and the cancel paths, so
                                            // neither later restrictions nor the departure
                                            // fallback are tried afterwards.
                                            omezeniNalezeno = true;
                                        }
                                        break;
                                    // Splitting: the handled train divides into VlakyOperace[0]
                                    // and VlakyOperace[1]. Each gets its own release time,
                                    // casOdlozeneZpravy for the first and cas1 for the second,
                                    // computed by the same dwell-and-clamp rule.
                                    case OperaceVlak.Rozpojeni:
                                        // Pokud je omezení platné v aktuální simulační den OR (skutečný příjezd vlaku je
                                        // v pozdější den než jeho plánovaný příjezd AND omezení je platné v den plánovaného příjezdu)
                                        // OR omezení nemá určené dny
                                        if ((omezeni.Dny != null && omezeni.Dny.Contains(aktualniDen)) ||
                                            (vlak.Prijezd.Value.Date < vlak.SkutecnyPrijezd.Value.Date && omezeni.Dny != null &&
                                              omezeni.Dny.Contains(DatumACas.CisloDne(vlak.Prijezd.Value))) ||
                                            omezeni.Dny == null)
                                        {
                                            // cas1 is the release time of VlakyOperace[1]. Each
                                            // part's dwell runs from the handled train's planned
                                            // arrival to that part's own departure, so the two
                                            // parts may leave at different moments.
                                            DateTime cas1 = StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas.AddMinutes(1);
                                            if (vlak.SkutecnyPrijezd.Value >= vlak.Prijezd.Value)
                                            {
                                                casOdlozeneZpravy = vlak.SkutecnyPrijezd.Value + (omezeni.VlakyOperace[0].Odjezd.Value - vlak.Prijezd.Value) - StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;
                                                cas1 = vlak.SkutecnyPrijezd.Value + (omezeni.VlakyOperace[1].Odjezd.Value - vlak.Prijezd.Value) - StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;

                                                if (casOdlozeneZpravy < vlak.SkutecnyPrijezd.Value)
                                                {
                                                    casOdlozeneZpravy = vlak.SkutecnyPrijezd.Value + StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;
                                                }
                                                if (cas1 < vlak.SkutecnyPrijezd.Value)
                                                {
                                                    cas1 = vlak.SkutecnyPrijezd.Value + StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;
                                                }
                                            }
                                            else
                                            {
                                                casOdlozeneZpravy = vlak.Prijezd.Value + (omezeni.VlakyOperace[0].Odjezd.Value - vlak.Prijezd.Value) - StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;
                                                cas1 = vlak.Prijezd.Value + (omezeni.VlakyOperace[1].Odjezd.Value - vlak.Prijezd.Value) - StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;

                                                if (casOdlozeneZpravy < vlak.Prijezd.Value)
                                                {
                                                    casOdlozeneZpravy = vlak.Prijezd.Value + StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;
                                                }
                                                if (cas1 < vlak.Prijezd.Value)
                                                {
                                                    cas1 = vlak.Prijezd.Value + StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;
                                                }
                                            }

                                            // IndexOf is -1 when the handled train is neither
                                            // part, and then no length changes. When it is one of
                                            // the parts, it gives up the other part's length, but
                                            // only if the two lengths differ by at least 15. E.g.
                                            // 200 and 80 leave 120, while 90 and 80 leave 90
                                            // unchanged.
                                            int index1 = omezeni.VlakyOperace.IndexOf(vlak);
                                            if (index1 == 0)
                                            {
                                                if (Math.Abs(vlak.SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ")) - omezeni.VlakyOperace[1].SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ"))) >= 15)
                                                {
                                                    vlak.SkutecnaDelka = (TDelka)(object)(vlak.SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ")) - omezeni.VlakyOperace[1].SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ")));
                                                }
                                            }
                                            if (index1 == 1)
                                            {
                                                if (Math.Abs(vlak.SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ")) - omezeni.VlakyOperace[0].SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ"))) >= 15)
                                                {
                                                    vlak.SkutecnaDelka = (TDelka)(object)(vlak.SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ")) - omezeni.VlakyOperace[0].SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ")));
                                                }
                                            }

                                            // For each part, the direction in which it leaves the
                                            // assigned track toward its own departure track.
                                            KeyValuePair<Vlak<TIdentifikator, TDelka>, Pair<Spoj<TIdentifikator>>>[] odjizdejiciVlaky = new KeyValuePair<Vlak<TIdentifikator, TDelka>, Pair<Spoj<TIdentifikator>>>[]{
                                                new KeyValuePair<Vlak<TIdentifikator, TDelka>, Pair<Spoj<TIdentifikator>>>(omezeni.VlakyOperace[0], StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.SmerData(vlak.PridelenaKolej, omezeni.VlakyOperace[0].OdjezdovaKolej).OdkudSmer),
                                                new KeyValuePair<Vlak<TIdentifikator, TDelka>, Pair<Spoj<TIdentifikator>>>(omezeni.VlakyOperace[1], StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.SmerData(vlak.PridelenaKolej, omezeni.VlakyOperace[1].OdjezdovaKolej).OdkudSmer)};

                                            // The direction in which the train entered the
                                            // assigned track from its arrival track; it is
                                            // compared with the parts' leaving directions below.
                                            Pair<Spoj<TIdentifikator>> predpokZacatekCestyVlakuSPribuz = StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.SmerData(vlak.PrijezdovaKolej, vlak.PridelenaKolej).KamSmer;

                                            Spoj<TIdentifikator>[] vysledkySmeru = new Spoj<TIdentifikator>[2];

                                            // Both parts leave the same way: the array is ordered
                                            // so that element 0 departs first. A Nullable
                                            // comparison is false when a departure is missing or
                                            // both are equal, and then no swap happens. The first
                                            // result takes the second element of its direction
                                            // pair, and the other result takes the first element.
                                            if (odjizdejiciVlaky[0].Value == odjizdejiciVlaky[1].Value)
                                            {
                                                if (odjizdejiciVlaky[0].Key.Odjezd > odjizdejiciVlaky[1].Key.Odjezd)
                                                {
                                                    Pair<KeyValuePair<Vlak<TIdentifikator, TDelka>, Pair<Spoj<TIdentifikator>>>>.Swap(ref odjizdejiciVlaky[0], ref odjizdejiciVlaky[1]);
                                                }

                                                vysledkySmeru[0] = odjizdejiciVlaky[0].Value.Druhy;
                                                vysledkySmeru[1] = odjizdejiciVlaky[1].Value.Prvni;
                                            }
                                            else
                                            {
                                                // Parts leave different ways: element 0 becomes the
                                                // part leaving by the direction the train came in.
                                                // If neither part matches, the swap still happens.
                                                // Both results take the second element of their
                                                // direction pairs.
                                                if (odjizdejiciVlaky[0].Value != predpokZacatekCestyVlakuSPribuz)
                                                {
                                                    Pair<KeyValuePair<Vlak<TIdentifikator, TDelka>, Pair<Spoj<TIdentifikator>>>>.Swap(ref odjizdejiciVlaky[0], ref odjizdejiciVlaky[1]);
                                                }

                                                vysledkySmeru[0] = odjizdejiciVlaky[0].Value.Druhy;
                                                vysledkySmeru[1] = odjizdejiciVlaky[1].Value.Druhy;
                                            }

                                            // The release of the whole train's route is logged
                                            // before the split, while the route is still
                                            // registered under the handled train.
                                            StavovyProstor<TIdentifikator, TDelka>.Instance.Log.UvolneniKoleji(StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.ZiskatCestu(vlak));
                                            // Replaces the handled train's route with one route
                                            // per part over the same tracks. It returns without a
                                            // change when either part is longer than the route,
                                            // and it throws when the route contains a switch
                                            // track.
                                            this.ZmenitRezervaciKoleji(vlak, omezeni.VlakyOperace[0], omezeni.VlakyOperace[1]);

                                            // Routes are fetched in the reordered order rather
                                            // than the VlakyOperace order, so the displacement
                                            // correction below follows the direction analysis.
                                            Cesta<TIdentifikator, TDelka> cesta1 = StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.ZiskatCestu(odjizdejiciVlaky[0].Key);
                                            Cesta<TIdentifikator, TDelka> cesta2 = StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.ZiskatCestu(odjizdejiciVlaky[1].Key);
                                            // When the parts leave different ways, or both leave
                                            // the way the train came in, route 2 loses the first
                                            // part's length. When both leave the other way, route
                                            // 1 loses the second part's length. E.g. a
                                            // displacement of 400 less a part of length 150 leaves
                                            // 250.
                                            if (odjizdejiciVlaky[0].Value != odjizdejiciVlaky[1].Value || 
                                                (odjizdejiciVlaky[0].Value == odjizdejiciVlaky[1].Value && odjizdejiciVlaky[0].Value == predpokZacatekCestyVlakuSPribuz))
                                            {
                                                cesta2.VzdalenostPremisteni -= odjizdejiciVlaky[0].Key.SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ"));
                                            }
                                            else
                                            {
                                                    cesta1.VzdalenostPremisteni -= odjizdejiciVlaky[1].Key.SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ"));
                                            }

                                            // Both part routes are logged as built, after the
                                            // displacement correction.
                                            StavovyProstor<TIdentifikator, TDelka>.Instance.Log.PostavenaCesta(StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.ZiskatCestu(omezeni.VlakyOperace[0]));
                                            StavovyProstor<TIdentifikator, TDelka>.Instance.Log.PostavenaCesta(StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.ZiskatCestu(omezeni.VlakyOperace[1]));

                                            // A part that is the handled train itself is already
                                            // in the system, so only the other part is added.
                                            // Otherwise the handled train is removed and both
                                            // parts are added.
                                            if (vlak == odjizdejiciVlaky[0].Key)
                                            {
                                                StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.PridatVlakDoSystemu(odjizdejiciVlaky[1].Key);
                                            }
                                            else if (vlak == odjizdejiciVlaky[1].Key)
                                            {
                                                StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.PridatVlakDoSystemu(odjizdejiciVlaky[0].Key);
                                            }
                                            else
                                            {
                                                // Odebrání inicializací vytvořeného vlaku:
                                                StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.OdebratVlakZeSystemu(vlak);

                                                StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.PridatVlakDoSystemu(odjizdejiciVlaky[1].Key);
                                                StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.PridatVlakDoSystemu(odjizdejiciVlaky[0].Key);
                                            }

                                            // The notice carries the handled train with the
                                            // ordered parts, paired with the two result directions
                                            // in the same order.
                                            Vlak<TIdentifikator, TDelka>[] obsZpravy = new Vlak<TIdentifikator, TDelka>[] { vlak, odjizdejiciVlaky[0].Key, odjizdejiciVlaky[1].Key };

                                            novaZprava = new Zprava(TypZpravy.Notice, KodZpravy.Rozpojeni, Adresati.ObsluhaVlaku, Adresati.ManazerObsuha,
                                                new KeyValuePair<Vlak<TIdentifikator, TDelka>[], Spoj<TIdentifikator>[]>(obsZpravy, new Spoj<TIdentifikator>[] { vysledkySmeru[0], vysledkySmeru[1] }));
                                            ManazerPosta.Invoke(novaZprava);

                                            // Duplikovaná odpověď obsluhy vlaku, která je použita jako odpověď pro druhý
                                            // z vlaků vzniklých rozpojením.
                                            Zprava duplikovanaOdpoved = new Zprava(zprava.Odpoved);

                                            // Each part needs its own reply, because the Hold
                                            // branch changes the reply's code and data in place.
                                            // ManazerObsuha receives the original and the
                                            // separately constructed one as a pair.
                                            novaZprava = new Zprava(TypZpravy.Notice, KodZpravy.DuplikaceOdpovedi, Adresati.ObsluhaVlaku, Adresati.ManazerObsuha, new Pair<Zprava>(zprava.Odpoved, duplikovanaOdpoved));
                                            ManazerPosta.Invoke(novaZprava);

                                            // Převedení obsluhy pro odjíždějící vlaky.
                                            novaZprava = new ZpravaTimeStamp(TypZpravy.Hold, KodZpravy.Obsluha, Adresati.ObsluhaVlaku, Adresati.ObsluhaVlaku, omezeni.VlakyOperace[0], casOdlozeneZpravy);
                                            novaZprava.Odpoved = zprava.Odpoved;

                                            Hold(novaZprava);

                                            // The second part's Hold takes cas1 and the separate
                                            // reply object, so the two end-of-service posts do not
                                            // share one message.
                                            novaZprava = new ZpravaTimeStamp(TypZpravy.Hold, KodZpravy.Obsluha, Adresati.ObsluhaVlaku, Adresati.ObsluhaVlaku, omezeni.VlakyOperace[1], cas1);
                                            novaZprava.Odpoved = duplikovanaOdpoved;

                                            Hold(novaZprava);
                                            omezeniNalezeno = true;
                                        }
                                        break;
                                    default: break;
                                }

                                // Stops after the first restriction that was carried out, even if
                                // later ones would also apply.
                                if (omezeniNalezeno)
                                {
                                    break;
                                }
                            }

                            // No restriction applies today, so the train is handled as one without
                            // restrictions and released at its own departure.
                            if (!omezeniNalezeno)
                            {
                                // KonecObsluhyVlakuSOdjezdem throws here when the train has no
                                // departure.
                                novaZprava = new ZpravaTimeStamp(TypZpravy.Hold, KodZpravy.Obsluha, Adresati.ObsluhaVlaku, Adresati.ObsluhaVlaku, vlak, KonecObsluhyVlakuSOdjezdem(vlak));
                                novaZprava.Odpoved = zprava.Odpoved;

                                Hold(novaZprava);
                            }
                        }
                    }
                    break;
                // A Hold with code Obsluha arrives at its scheduled time. Its data is the train
                // that finishes service, which after a renumbering, join or split is a new train
                // rather than the one that started.
                case TypZpravy.Hold:
                    if (zprava.KodZpravy == KodZpravy.Obsluha)
                    {
                        // The reply object is changed in place and then posted, turning it into
                        // the end-of-service notice for that train.
                        novaZprava = zprava.Odpoved;
                        novaZprava.KodZpravy = KodZpravy.KonecObsluhy;
                        novaZprava.Data = zprava.Data;
                        ManazerPosta.Invoke(novaZprava);
                    }
                    break;
                default: break;
            }
        }
        #endregion

        #region Support

        /// <summary>
        /// Release time for a train serviced at its own departure. Example with 2 minutes for route
        /// setting: planned arrival 08:00, departure 08:15 and actual arrival 08:10 give 08:10 + 15
        /// - 2 = 08:23. Prijezd and SkutecnyPrijezd must both have values, or .Value throws.
        /// </summary>
        private DateTime KonecObsluhyVlakuSOdjezdem(Vlak<TIdentifikator, TDelka> vlak)
        {
            // Default that is overwritten on every path that returns.
            DateTime casKonce = StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas.AddMinutes(1);

            if (vlak.Odjezd.HasValue)
            {
                // A late or on-time train keeps its full scheduled dwell counted from its actual
                // arrival. If route setting would leave it before that arrival, it leaves at the
                // arrival plus CasProPostaveniCesty.
                if (vlak.SkutecnyPrijezd.Value >= vlak.Prijezd.Value)
                {
                    casKonce = vlak.SkutecnyPrijezd.Value + (vlak.Odjezd.Value - vlak.Prijezd.Value) - StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;

                    if (casKonce < vlak.SkutecnyPrijezd.Value)
                    {
                        casKonce = vlak.SkutecnyPrijezd.Value + StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;
                    }
                }
                else
                {
                    // Early arrival: this equals the planned departure minus CasProPostaveniCesty,
                    // unless that falls before the planned arrival.
                    casKonce = vlak.Prijezd.Value + (vlak.Odjezd.Value - vlak.Prijezd.Value) - StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;

                    if (casKonce < vlak.Prijezd.Value)
                    {
                        casKonce = vlak.Prijezd.Value + StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty;
                    }
                }
            }
            else
            {
                // A train without restrictions that apply and without a departure cannot be given
                // a release time, so message handling stops with this exception.
                throw new ApplicationException("Vlak " + vlak.CisloVlaku + " nemá omezení ani odjezd.");
            }

            return casKonce;
        }

        /// <summary>
        /// Moves a standing route from one train to another. The route object is kept, rebound to
        /// the new train and registered again. Each of its tracks swaps the old train for the new
        /// one at the same position of its reservation list. Returns false without any change when
        /// the old train has no route or the new train is longer than the route.
        /// </summary>
        private bool ZmenitRezervaciKoleji(Vlak<TIdentifikator, TDelka> puvodniVlak, Vlak<TIdentifikator, TDelka> novyVlak)
        {
            Cesta<TIdentifikator, TDelka> cesta = StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.ZiskatCestu(puvodniVlak);

            if (cesta == null)
                return false;

            if (cesta.DelkaCesty < novyVlak.SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ")))
                return false;

            // The route is unregistered while it still belongs to the old train, and registered
            // again after ProVlak is changed.
            StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.OdebratCestu(puvodniVlak);
            novyVlak.PridelenaKolej = puvodniVlak.PridelenaKolej;
            cesta.ProVlak = novyVlak;

            foreach (Kolej<TIdentifikator, TDelka> kolej in cesta.Koleje)
            {
                // Náhrada původního vlaku za nový v cestě ve zdrojích vlaku:
                kolej.Rezervace[kolej.Rezervace.IndexOf(puvodniVlak)] = novyVlak;

                // A track that belongs to a switch also passes the switch's reservation to the new
                // train.
                if (kolej.PrislusnostKVyhybce != null)
                {
                    kolej.PrislusnostKVyhybce.Rezervovana = novyVlak;
                }
            }

            // Přidání nově připadené cesty do systému
            StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.PridatCestu(cesta);

            return true;
        }

        /// <summary>
        /// Splits one standing route into two over the same tracks. The original route object goes
        /// to novyVlakA, and a copy made with the Cesta copy constructor goes to novyVlakB. Each
        /// part must fit the route's length on its own, otherwise false is returned before anything
        /// changes.
        /// </summary>
        private bool ZmenitRezervaciKoleji(Vlak<TIdentifikator, TDelka> puvodniVlak, Vlak<TIdentifikator, TDelka> novyVlakA, Vlak<TIdentifikator, TDelka> novyVlakB)
        {
            Cesta<TIdentifikator, TDelka> cesta = StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.ZiskatCestu(puvodniVlak);

            if (cesta == null)
                return false;

            if (cesta.DelkaCesty < novyVlakA.SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ")) ||
                cesta.DelkaCesty < novyVlakB.SkutecnaDelka.ToDouble(new CultureInfo("cs-CZ")))
                return false;

            StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.OdebratCestu(puvodniVlak);
            Cesta<TIdentifikator, TDelka> cestaVlakuB = new Cesta<TIdentifikator, TDelka>(cesta);
            novyVlakA.PridelenaKolej = puvodniVlak.PridelenaKolej;
            novyVlakB.PridelenaKolej = puvodniVlak.PridelenaKolej;
            cesta.ProVlak = novyVlakA;
            cestaVlakuB.ProVlak = novyVlakB;

            foreach (Kolej<TIdentifikator, TDelka> kolej in cesta.Koleje)
            {
                // Náhrada původního vlaku za nový v cestě ve zdrojích vlaku:
                kolej.Rezervace.Remove(puvodniVlak);
                // Each track's reservation list gains both parts, appended after any reservations
                // it already holds.
                kolej.Rezervace.Add(novyVlakA);
                kolej.Rezervace.Add(novyVlakB);

                if (kolej.PrislusnostKVyhybce != null)
                {
                    // A switch holds the reservation of one train only, so a route that contains a
                    // switch track cannot be split between two trains.
                    throw new ApplicationException("Nelze zarezervovat výhybku (" + kolej.PrislusnostKVyhybce.Oznaceni +
                                                   ") pro 2 vlaky (" + novyVlakA.CisloVlaku + ", " + novyVlakB.CisloVlaku + ")");
                }
            }

            // Přidání nově připadené cesty do systému
            StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.PridatCestu(cesta);
            // One route is registered per part, and callers then look each up with ZiskatCestu for
            // its own part.
            StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem.PridatCestu(cestaVlakuB);

            return true;
        }

        #endregion

    }
}
