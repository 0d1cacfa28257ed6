/*
 * Finds a train's route between two tracks, where each track is an edge whose Data is a Kolej. It
 * runs Dijkstra's search from both ends of the starting track at once, using a priority queue of
 * vertices. The search skips tracks reserved for other trains and turns between two branches of
 * the same switch. It stops once both ends of the target track are settled. It then follows
 * predecessors back from each end of the target track to build up to two routes, picks one, and
 * tags it with the train.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SimulacniJadro
{
    class NejkratsiCesta<TIdentifikator, TOhodnoceni>
        where TOhodnoceni : IComparable<TOhodnoceni>, IConvertible
    {
        /// <summary>
        /// When true, reservations held by other trains are ignored. The parameterless constructor
        /// leaves this false.
        /// </summary>
        private Boolean inicializace;

        public NejkratsiCesta()
        {
            inicializace = false;
        }

        public NejkratsiCesta(Boolean inicializace)
        {
            this.inicializace = inicializace;
        }

        /// <summary>
        /// Returns null when neither end of the target track is reachable; otherwise the shortest
        /// route that runs over the target track, tagged with the train.
        /// </summary>
        public Cesta<TIdentifikator, TOhodnoceni> NajitCestu(Graf<TIdentifikator, TOhodnoceni> graf, Vlak<TIdentifikator, TOhodnoceni> proVlak, Kolej<TIdentifikator, TOhodnoceni> odkud, Kolej<TIdentifikator, TOhodnoceni> kam)
        {
            Cesta<TIdentifikator, TOhodnoceni> nejkratsiCesta = null;

            // Vrchol does not override Equals, so these dictionaries and the == tests below match
            // vertices by reference; the vertices must be the same instances that graf holds.
            Dictionary<Vrchol<TIdentifikator>, Double> vzdalenosti = new Dictionary<Vrchol<TIdentifikator>, Double>(graf.PocetVrcholu);
            Dictionary<Vrchol<TIdentifikator>, Vrchol<TIdentifikator>> predchudci = new Dictionary<Vrchol<TIdentifikator>, Vrchol<TIdentifikator>>(graf.PocetVrcholu);

            Boolean existujeKam1 = false;
            Boolean existujeKam2 = false;

            foreach (Vrchol<TIdentifikator> s in graf.Vrcholy)
            {
                vzdalenosti[s] = Double.MaxValue;
                predchudci[s] = null;
            }

            // Both ends of the starting track are sources at distance 0, so the train may leave
            // through either end.
            vzdalenosti[odkud.Odkud] = 0;
            vzdalenosti[odkud.Kam] = 0;

            // Every vertex starts in the queue at Double.MaxValue. An unreached vertex is still
            // popped with that priority, but adding a finite weight to Double.MaxValue rounds back
            // to Double.MaxValue, so it lowers no distance.
            PrioritniFronta<Double, Vrchol<TIdentifikator>> fronta = new PrioritniFronta<Double, Vrchol<TIdentifikator>>(graf.Vrcholy, Double.MaxValue);
            fronta.ZmenitOhodnoceniPrvku(odkud.Odkud, 0);
            fronta.ZmenitOhodnoceniPrvku(odkud.Kam, 0);


            Hrana<TIdentifikator, TOhodnoceni> h, k;
            Vyhybka<TIdentifikator, TOhodnoceni> vyhybka1, vyhybka2;

            while (fronta.Pocet > 0)
            {
                PFPrvek<Double, Vrchol<TIdentifikator>> u = fronta.MinimumOdebrat;

                if (!existujeKam1 && u.Data == kam.Odkud) { existujeKam1 = true; }
                if (!existujeKam2 && u.Data == kam.Kam) { existujeKam2 = true; }
                // The loop can also end because the queue is empty; in that case the flags only
                // record which target ends were popped.
                if (existujeKam1 && existujeKam2) { break; }

                foreach (Vrchol<TIdentifikator> s in graf.Sousedi(u.Data))
                {
                    // An edge passes the reservation test below when its track has no reservation,
                    // when the reservation lists proVlak, or when inicializace is set.
                    h = graf.ZiskatHranu(u.Data, s);

                    // kolej je rezervována pro jiný vlak
                    if (!inicializace && (h.Data as Kolej<TIdentifikator, TOhodnoceni>).Rezervace.Count > 0 && !(h.Data as Kolej<TIdentifikator, TOhodnoceni>).Rezervace.Contains(proVlak))
                        { continue; }

                    // jde o průjezd, který není povolen
                    if (predchudci[u.Data] != null)
                    {
                        // Takes the edge by which u was reached. If that edge and the candidate
                        // edge both belong to the same switch, the candidate is skipped, so a
                        // route never turns from one branch of a switch into another branch of
                        // that switch.
                        k = graf.ZiskatHranu(predchudci[u.Data], u.Data);
                        if (k != null)
                        {
                            vyhybka1 = (h.Data as Kolej<TIdentifikator, TOhodnoceni>).PrislusnostKVyhybce;
                            vyhybka2 = (k.Data as Kolej<TIdentifikator, TOhodnoceni>).PrislusnostKVyhybce;
                            if (vyhybka1 != null && vyhybka2 != null)
                            {
                                if (vyhybka1 == vyhybka2) { continue; }
                            }
                        }
                    }

                    // Uses the priority u was popped with, which is its settled distance. For
                    // example, 5 plus an edge of weight 3 gives 8, and s is updated only if 8
                    // beats its current distance.
                    Double dp = u.Ohodnoceni + h.Ohodnoceni.ToDouble(new CultureInfo("cs-CZ"));
                    if (dp < vzdalenosti[s])
                    {
                        vzdalenosti[s] = dp;
                        fronta.ZmenitOhodnoceniPrvku(s, dp);
                        predchudci[s] = u.Data;
                    }
                }
            }

            // Walks predecessors from the near end of the target track back to a source and adds
            // each track with the vertex nearer the start first. For example, with start track
            // A–B, edges B–C and C–D and target C–D, p1 collects C–B and p2 collects D–C then C–B.
            // Every vertex passed must be a Spoj because of the casts.
            Cesta<TIdentifikator, TOhodnoceni> p1 = null;
            Vrchol<TIdentifikator> i1 = kam.Odkud;
            Vrchol<TIdentifikator> j1 = kam.Odkud;
            Kolej<TIdentifikator, TOhodnoceni> ko1 = null;
            if (predchudci[i1] != null)
            {
                p1 = new Cesta<TIdentifikator, TOhodnoceni>();
                while (predchudci[i1] != null)
                {
                    i1 = predchudci[i1];
                    ko1 = graf.ZiskatHranu(j1, i1).Data as Kolej<TIdentifikator, TOhodnoceni>;
                    p1.Pridat(ko1, (Spoj<TIdentifikator>)i1, (Spoj<TIdentifikator>)j1);
                    j1 = i1;
                }

                // i1 is now the source where the chain began. If it is the starting track's Kam
                // end, the train leaves through Kam, so the track is added as Odkud→Kam; otherwise
                // it is added the other way.
                if (odkud.Kam == i1) { p1.Pridat(odkud, odkud.Odkud, odkud.Kam); }
                else { p1.Pridat(odkud, odkud.Kam, odkud.Odkud); }
                // Edges were added from the target backwards, so the route is reversed. In the
                // example, p1 becomes A–B, B–C.
                p1.ObratitKoleje();
            }


            // A target end that is also an end of the starting track has no predecessor, so when
            // the two tracks share both ends, both routes stay null.
            Cesta<TIdentifikator, TOhodnoceni> p2 = null;
            Vrchol<TIdentifikator> i2 = kam.Kam;
            Vrchol<TIdentifikator> j2 = kam.Kam;
            Kolej<TIdentifikator, TOhodnoceni> ko2 = null;
            if (predchudci[i2] != null)
            {
                p2 = new Cesta<TIdentifikator, TOhodnoceni>();
                while (predchudci[i2] != null)
                {
                    i2 = predchudci[i2];
                    ko2 = graf.ZiskatHranu(j2, i2).Data as Kolej<TIdentifikator, TOhodnoceni>;
                    p2.Pridat(ko2, (Spoj<TIdentifikator>)i2, (Spoj<TIdentifikator>)j2);
                    j2 = i2;
                }

                if (odkud.Kam == i2) { p2.Pridat(odkud, odkud.Odkud, odkud.Kam); }
                else { p2.Pridat(odkud, odkud.Kam, odkud.Odkud); }
                p2.ObratitKoleje();
            }

            // najdi cestu
            // The greater DelkaCesty is the one chosen here, since the route to the far end of the
            // target track is the one that runs over that track; with equal lengths p1 is taken.
            if (p1 != null && p2 != null && p1.DelkaCesty >= p2.DelkaCesty) { nejkratsiCesta = p1; }
            if (p1 != null && p2 != null && p1.DelkaCesty < p2.DelkaCesty) { nejkratsiCesta = p2; }
            if (p1 != null && p2 == null) { nejkratsiCesta = p1; }
            if (p1 == null && p2 != null) { nejkratsiCesta = p2; }

            // vrácení výsledku
            if (nejkratsiCesta != null) { nejkratsiCesta.ProVlak = proVlak; }
            // Both routes, when built, already include the starting track as their first track.
            return nejkratsiCesta;
        }
    }
}
