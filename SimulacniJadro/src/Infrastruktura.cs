/*
 * Models a rail yard. Tracks (Kolej) are kept in seznamKoleji and switches (Vyhybka) in
 * seznamVyhybek. The end points and edge pairs of both are mirrored into graf, which the
 * shortest-path search (NejkratsiCesta) walks. Graph vertices are created on demand when a track
 * arrives and dropped once their last edge goes. Occupancy and reservation state lives on the
 * tracks and switches themselves, and the filter properties read it on every enumeration.
 * Directions in smery pair a start and end track with a speed, and Reset recomputes their travel
 * data from the current graph, so tracks, switches and directions should be added before Reset is
 * called.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace SimulacniJadro
{
    public class Infrastruktura<TIdentifikator, TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Evidence ukladanych cest pro Vlaky, protoze se s nimi pak manipuluje jako s jedno prvkem
        /// </summary>
        public SeznamCest<TIdentifikator, TDelka> SeznamCest { get; private set; }

        /// <summary>
        /// Holds only the topology. Track and switch objects are stored in the two collections
        /// below, and the graph just references their end points and edges.
        /// </summary>
        private Graf<TIdentifikator, TDelka> graf = new Graf<TIdentifikator, TDelka>();

        private SeznamKoleji<TIdentifikator, TDelka> seznamKoleji = new SeznamKoleji<TIdentifikator, TDelka>();
        private List<Vyhybka<TIdentifikator, TDelka>> seznamVyhybek = new List<Vyhybka<TIdentifikator, TDelka>>();

        public Infrastruktura()
        {
            SeznamCest = new SeznamCest<TIdentifikator, TDelka>();
        }

        public void PridatKolej(Kolej<TIdentifikator, TDelka> kolej)
        {
            try
            {
                // If seznamKoleji rejects the track, the exception propagates before anything is
                // added to the graph, so the list and the graph stay in step.
                seznamKoleji.PridatKolej(kolej);
            }
            catch (Exception)
            {
                throw;
            }
            // An end point shared with an existing track is already a vertex, so this check keeps
            // it from being added twice.
            if (!graf.JeVrcholVGrafu(kolej.Odkud))
            {
                graf.PridatVrchol(kolej.Odkud);
            }
            if (!graf.JeVrcholVGrafu(kolej.Kam))
            {
                graf.PridatVrchol(kolej.Kam);
            }
            // Each track adds two edges. OdebratKolej and OdebratVyhybku remove the same pair
            // together.
            graf.PridatHranu(kolej.hranaA);
            graf.PridatHranu(kolej.hranaB);
        }
        public Kolej<TIdentifikator, TDelka> OdebratKolej(Kolej<TIdentifikator, TDelka> kolej)
        {
            try
            {
                seznamKoleji.OdebratKolej(kolej);
            }
            catch (Exception)
            {
                throw;
            }
            // Both edges go first, so the vertex checks below see only the edges that remain.
            graf.OdebratHranu(kolej.hranaA);
            graf.OdebratHranu(kolej.hranaB);

            // A vertex is dropped only when no other track or switch still uses it. For example,
            // with tracks x->y and y->z, removing x->y removes x but keeps y.
            if (graf.ZiskatHranyVrcholu(kolej.Odkud).Count() == 0)
            {
                graf.OdebratVrchol(kolej.Odkud);
            }
            if (graf.ZiskatHranyVrcholu(kolej.Kam).Count() == 0)
            {
                graf.OdebratVrchol(kolej.Kam);
            }
            return kolej;
        }

        public void PridatVyhybku(Vyhybka<TIdentifikator, TDelka> vyhybka)
        {
            if (vyhybka == null)
            {
                throw new ArgumentNullException();
            }
            // Duplicates are detected with List.Contains, which compares using the switch's
            // Equals.
            if (seznamVyhybek.Contains(vyhybka))
            {
                throw new ArgumentException("Vyhybka jiz existuje.");
            }
            seznamVyhybek.Add(vyhybka);
            // The switch's tracks go into the graph only, not into seznamKoleji, so they never
            // appear in Koleje or in the track filters below.
            foreach (Kolej<TIdentifikator, TDelka> k in vyhybka.Koleje)
            {
                if (!graf.JeVrcholVGrafu(k.Odkud))
                {
                    graf.PridatVrchol(k.Odkud);
                }
                if (!graf.JeVrcholVGrafu(k.Kam))
                {
                    graf.PridatVrchol(k.Kam);
                }
                graf.PridatHranu(k.hranaA);
                graf.PridatHranu(k.hranaB);
            }
        }

        public Vyhybka<TIdentifikator, TDelka> OdebratVyhybku(Vyhybka<TIdentifikator, TDelka> vyhybka)
        {
            if (vyhybka == null)
            {
                throw new ArgumentNullException();
            }
            if (!seznamVyhybek.Contains(vyhybka))
            {
                throw new ArgumentException("Vyhybka neexistuje.");
            }

            // The switch leaves the list before its edges are removed. If an OdebratHranu call
            // throws, the switch is already gone from Vyhybky while some of its edges remain.
            seznamVyhybek.Remove(vyhybka);

            foreach (Kolej<TIdentifikator,TDelka> k in vyhybka.Koleje)
            {
                graf.OdebratHranu(k.hranaA);
                graf.OdebratHranu(k.hranaB);

                // Vertices are checked after each track rather than at the end, so an end point
                // shared by two of the switch's tracks is removed on the second pass.
                if (graf.ZiskatHranyVrcholu(k.Odkud).Count()==0)
                {
                    graf.OdebratVrchol(k.Odkud);
                }
                if (graf.ZiskatHranyVrcholu(k.Kam).Count()==0)
                {
                    graf.OdebratVrchol(k.Kam);
                }                
            }

            return vyhybka;
        }
        
        public IEnumerable<Kolej<TIdentifikator,TDelka>> Koleje
        {
            get
            {
                return seznamKoleji.Koleje;
            }
        }
        public IEnumerable<Vyhybka<TIdentifikator, TDelka>> Vyhybky
        {
            get 
            {
                return seznamVyhybek;
            }
        }

        /// <summary>
        /// Evaluated lazily on each enumeration, so it reflects the state at iteration time. A
        /// track can be listed both here and in RezervovaneKoleje.
        /// </summary>
        public IEnumerable<Kolej<TIdentifikator, TDelka>> ObsazeneKoleje
        {
            get
            {
                foreach (Kolej<TIdentifikator, TDelka> x in seznamKoleji.Koleje)
                {
                    if (x.Obsazena)
                    {
                        yield return x;
                    }
                }
            }
        }

        public IEnumerable<Kolej<TIdentifikator, TDelka>> RezervovaneKoleje
        {
            get
            {
                foreach (Kolej<TIdentifikator, TDelka> x in seznamKoleji.Koleje)
                {
                    // A track counts as reserved while its Rezervace collection is non-empty,
                    // regardless of how many entries it holds.
                    if (x.Rezervace.Count > 0)
                    {
                        yield return x;
                    }
                }
            }
        }

        /// <summary>
        /// Free means neither occupied nor reserved, so every track falls into this set or into at
        /// least one of the two sets above.
        /// </summary>
        public IEnumerable<Kolej<TIdentifikator, TDelka>> VolneKoleje
        {
            get
            {
                foreach (Kolej<TIdentifikator, TDelka> x in seznamKoleji.Koleje)
                {
                    if ((!x.Obsazena) && (x.Rezervace.Count == 0))
                    {
                        yield return x;
                    }
                }
            }
        }

        public IEnumerable<Vyhybka<TIdentifikator, TDelka>> ObsazeneVyhybky
        {
            get
            {
                foreach (Vyhybka<TIdentifikator,TDelka> v in seznamVyhybek)
                {
                    if (v.Obsazena)
                    {
                        yield return v;
                    }
                }
            }
        }

        public IEnumerable<Vyhybka<TIdentifikator, TDelka>> RezervovaneVyhybky
        {
            get
            {
                foreach (Vyhybka<TIdentifikator, TDelka> v in seznamVyhybek)
                {
                    // Unlike tracks, a switch holds at most one reservation, and it is free only
                    // when Rezervovana is null.
                    if (v.Rezervovana != null)
                    {
                        yield return v;
                    }
                }
            }
        }
        public IEnumerable<Vyhybka<TIdentifikator, TDelka>> VolneVyhybky
        {
            get
            {
                foreach (Vyhybka<TIdentifikator, TDelka> v in seznamVyhybek)
                {
                    if ((!v.Obsazena) && (v.Rezervovana==null))
                    {
                        yield return v;
                    }
                }
            }
        }

        public Kolej<TIdentifikator, TDelka> NajitKolej(string oznaceni)
        {
            return seznamKoleji.NajdiKolej(oznaceni);
        }

        public Vyhybka<TIdentifikator, TDelka> NajitVyhybku(string oznaceni)
        {
            // Uses string equality on Oznaceni and returns the first match in insertion order, or
            // null when nothing matches.
            int index = seznamVyhybek.FindIndex(v => v.Oznaceni == oznaceni);
            if (index>=0)
            {
                return seznamVyhybek[index];
            }
            return null;
        }

        internal Cesta<TIdentifikator, TDelka> Cesta(Kolej<TIdentifikator, TDelka> odkud, Kolej<TIdentifikator, TDelka> kam, Vlak<TIdentifikator, TDelka> proVlak)
        {
            // Builds a new search per call with the default constructor, unlike Reset, and passes
            // the train so the search can take it into account.
            NejkratsiCesta<TIdentifikator, TDelka> nc = new NejkratsiCesta<TIdentifikator, TDelka>();
            return nc.NajitCestu(graf, proVlak, odkud, kam);
        }

        public void Reset()
        {
            // Replaces the path list with a new empty one rather than clearing it, so anyone still
            // holding the old SeznamCest instance keeps its contents.
            SeznamCest = new SeznamCest<TIdentifikator, TDelka>();
            foreach (Kolej<TIdentifikator, TDelka> k in seznamKoleji.Koleje)
            {
                // Every track and switch is returned to the free state before the direction paths
                // are recomputed.
                k.Obsazena = false;
                k.Rezervace.Clear();
            }
            foreach (Vyhybka<TIdentifikator, TDelka> v in seznamVyhybek)
            {
                v.Obsazena = false;
                v.Rezervovana = null;
            }
            Cesta<TIdentifikator, TDelka> cesta;
            Kolej<TIdentifikator,TDelka> k1;
            // The search instance is shared by every direction in the loop, and no train is passed
            // to it.
            NejkratsiCesta<TIdentifikator, TDelka> nc = new NejkratsiCesta<TIdentifikator,TDelka>(true); //netestuj kapacitu kolejí
            foreach (DoubleKeyPairValue<Kolej<TIdentifikator,TDelka>,Kolej<TIdentifikator,TDelka>,SmerData<TIdentifikator,TDelka>> sm in smery)
            {                
                cesta = nc.NajitCestu(graf, null, sm.Key1, sm.Key2);
                // The path length becomes the travel distance and the direction's speed becomes
                // the path speed. DobaPremisteni is then read back into the direction from the
                // path.
                cesta.VzdalenostPremisteni = cesta.DelkaCesty;
                cesta.PrumernaRychlost = sm.Value.PrumernaRychlost;

                sm.Value.DobaPremisteni = cesta.DobaPremisteni;

                k1 = cesta.PrvniKolej;
                sm.Value.OdkudSmer = cesta.PosledniSmer;

                k1 = cesta.PosledniKolej;
                sm.Value.KamSmer = cesta.PosledniSmer;

                k1=null;

                // The related track of the start track takes precedence, and the end track's
                // related track is used only when the start has none.
                if (sm.Key1.SouvisejiciKolej!=null)
	            {
                    k1 = sm.Key1.SouvisejiciKolej;
                }
                else if (sm.Key2.SouvisejiciKolej != null)
                {
                    k1 = sm.Key2.SouvisejiciKolej;
                }
                if (k1!=null)
                {
                    // PresCo is recorded only if the computed path actually passes through the
                    // related track. For example, if the start's related track is P but the path
                    // avoids P, PresCo becomes null.
                    if (cesta.Koleje.ToList().Contains(k1))
                    {
                        sm.Value.PresCo = k1;
                    }
                    else
                    {
                        sm.Value.PresCo = null;
                    }
                }
                else
                {
                    sm.Value.PresCo = null;
                }
            }
        }

        /// <summary>
        /// Keyed by the ordered pair (start track, end track), so A-&gt;B and B-&gt;A are separate
        /// directions.
        /// </summary>
        private DoubleKeyDictionary<Kolej<TIdentifikator,TDelka>,Kolej<TIdentifikator,TDelka>,SmerData<TIdentifikator,TDelka>> smery
            = new DoubleKeyDictionary<Kolej<TIdentifikator,TDelka>,Kolej<TIdentifikator,TDelka>,SmerData<TIdentifikator,TDelka>>();
        public void PridatSmer(Kolej<TIdentifikator,TDelka> odkud, Kolej<TIdentifikator, TDelka> kam, double rychlost)
        {
            // Records only the direction and its speed. The travel time and other path data are
            // filled in by Reset.
            smery.Add(odkud, kam, new SmerData<TIdentifikator,TDelka>(odkud, kam, rychlost));
        }

        public void SmazatSmery()
        {
            // Assigns a new empty dictionary, which drops all directions and any travel data Reset
            // had computed for them.
            smery = new DoubleKeyDictionary<Kolej<TIdentifikator,TDelka>,Kolej<TIdentifikator,TDelka>,SmerData<TIdentifikator,TDelka>>();
        }

        /// <summary>
        /// Yields the stored SmerData objects lazily, so changes made by a later Reset are visible
        /// through them.
        /// </summary>
        public IEnumerable<SmerData<TIdentifikator,TDelka>> Smery
        {
            get
            {
                foreach (DoubleKeyPairValue<Kolej<TIdentifikator, TDelka>, Kolej<TIdentifikator,TDelka>,SmerData<TIdentifikator,TDelka>> sm in smery)
                {
                    yield return sm.Value;
                }
            }
        }

        public SmerData<TIdentifikator,TDelka> SmerData(Kolej<TIdentifikator,TDelka> odkud, Kolej<TIdentifikator,TDelka> kam)
        {
            SmerData<TIdentifikator,TDelka> sdata= null;
            try
            {
                // An undefined pair throws from the indexer, and that exception is turned into a
                // message naming both track labels.
                sdata = smery[odkud, kam];
            }
            catch (Exception)
            {
                // The original exception is not attached, so callers see only this generic
                // Exception with its message.
                throw new Exception("Není definován směr " + odkud.Oznaceni + " -> " + kam.Oznaceni + ".");
            }

            return sdata;
        }


    }
}
