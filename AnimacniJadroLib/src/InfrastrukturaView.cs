/*
 * Holds the single shared track layout used for editing and drawing: plain tracks and switches
 * from the base class, plus a list of platforms kept only here. A clicked screen point is first
 * snapped by VratBod onto an existing track endpoint. VratKolej and VratVyhybku then compare those
 * exact coordinates, in either direction, to find the track or switch between two points.
 * VratNastupiste finds a platform by its bounding box, VratSeznamSpoju flattens all endpoints for
 * graph work, and VykresleniOblasti paints everything in layers. The instance lives in a static
 * field until ResetInfrastrukturaView clears it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SimulacniJadro;

namespace AnimacniJadroLib
{
    /// <summary>
    /// potomek třídy Infrastruktura specificky pro ovládání a kreslení
    /// </summary>
    public class InfrastrukturaView : Infrastruktura<PointF, double>
    {
        /// <summary>
        /// Platforms are stored only in this list, not in the base class, and are exposed read-only
        /// through SeznamNastupist.
        /// </summary>
        private List<NastupisteView> seznamNastupist;
        private static InfrastrukturaView infrastrukturaView = null;

        /// <summary>
        /// privátní konstruktor instance infratruktury
        /// - využití správce singletonů
        /// </summary>
        private InfrastrukturaView()
            : base()
        {
            seznamNastupist = new List<NastupisteView>();
        }

        /// <summary>
        /// metoda pro zrušení singletonu
        /// </summary>
        public static void ResetInfrastrukturaView()
        {
            // Callers that still hold the old reference keep using the old layout; only later
            // GetInfrastrukturuView calls see a new, empty one.
            infrastrukturaView = null;
        }
        /// <summary>
        /// vrací prostřednicvím návratové hodnoty jedinou existující instanci infratruktury
        /// </summary>
        /// <returns>jedináček infrastruktury</returns>
        public static InfrastrukturaView GetInfrastrukturuView()
        {
            // The instance is created lazily on first access or after a reset, so it starts with
            // no tracks, switches or platforms.
            if (infrastrukturaView == null)
            {
                infrastrukturaView = new InfrastrukturaView();
            }
            return infrastrukturaView;
        }
        /// <summary>
        /// přidání nástupiště do infrastruktury
        /// </summary>
        /// <param name="nastupiste"></param>
        public void PridatNastupiste(NastupisteView nastupiste)
        {
            seznamNastupist.Add(nastupiste);
        }
        public void VymazKolej(KolejView kolej)
        {
            // A track that belongs to a switch is not removed alone; the whole switch it belongs
            // to goes through OdebratVyhybku instead.
            if (kolej.PrislusnostKVyhybce != null)
            {
                OdebratVyhybku(kolej.PrislusnostKVyhybce);
            }
            else
            {
                OdebratKolej(kolej);
            }
        }
        /// <summary>
        /// způsob na odebrání nástupiště z infrastruktury
        /// </summary>
        /// <param name="nastupiste"></param>
        public void VymazNastupiste(NastupisteView nastupiste)
        {
            seznamNastupist.Remove(nastupiste);
        }

        /// <summary>
        /// metoda najde kolej dle dvou bodů kolejí nebo při nenalezení vrací null
        /// </summary>
        /// <param name="b1">příslušný bod1</param>
        /// <param name="b2">příslušný bod2</param>
        /// <returns>referenci na kolej z účastí úsečky</returns>
        public bool VratKolej(PointF b1, PointF b2, out KolejView kolej)
        {
            kolej = null;
            // Snapping replaces each point with the exact endpoint coordinates, so the ==
            // comparisons below can match. If either point is near no endpoint, the method returns
            // false without searching.
            if (!VratBod(ref b1))
                return false;
            if (!VratBod(ref b2))
                return false;
            foreach (KolejView a in Koleje)
            {
                // Both orientations are tested, so the order of the two points does not matter.
                // Plain tracks are searched before switch tracks, and the first match wins.
                if ((a.Kam.Identifikator == b1) && (a.Odkud.Identifikator == b2))
                {
                    kolej = a;
                    return true;
                }
                if ((a.Kam.Identifikator == b2) && (a.Odkud.Identifikator == b1))
                {
                    kolej = a;
                    return true;
                }
            }
            foreach (VyhybkaView vyh in Vyhybky)
            {
                foreach (KolejView kol in vyh.Koleje)
                {
                    if (kol.Kam.Identifikator == b1 && kol.Odkud.Identifikator == b2)
                    {
                        kolej = kol;
                        return true;
                    }

                    if (kol.Kam.Identifikator == b2 && kol.Odkud.Identifikator == b1)
                    {
                        kolej = kol;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same snapping and two-way endpoint test as VratKolej, but returns the switch
        /// that owns the matching track.
        /// </summary>
        public bool VratVyhybku(PointF b1, PointF b2, out VyhybkaView vyhybka)
        {
            vyhybka = null;
            if (!VratBod(ref b1))
                return false;
            if (!VratBod(ref b2))
                return false;
            foreach (VyhybkaView a in Vyhybky)
            {
                foreach (KolejView b in a.Koleje)
                {
                    if ((b.Odkud.Identifikator == b2) && (b.Kam.Identifikator == b1))
                    {
                        vyhybka = a;
                        return true;
                    }
                    if ((b.Odkud.Identifikator == b1) && (b.Kam.Identifikator == b2))
                    {
                        vyhybka = a;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// nalezení příslušného nastupiště
        /// </summary>
        /// <param name="b1"></param>
        /// <returns></returns>
        public bool VratNastupiste(PointF b1, out NastupisteView nastupiste)
        {
            nastupiste = null;
            float xmin = 0, xmax = 0, ymin = 0, ymax = 0;
            // The first platform whose box strictly contains the point wins. A point lying exactly
            // on a box edge matches no platform.
            foreach (NastupisteView a in SeznamNastupist)
            {
                // The box is recomputed for every platform, so the zero starting values are never
                // used in the test.
                NastavMinMaxNastup(ref xmin, ref xmax, ref ymin, ref ymax, a);
                if (xmin < b1.X && xmax > b1.X && ymin < b1.Y && ymax > b1.Y)
                {
                    nastupiste = a;
                    return true;
                }
            }
            return false;
        }

        private void NastavMinMaxNastup(ref float xmin, ref float xmax,
            ref float ymin, ref float ymax, NastupisteView nastupiste)
        {
            // Minima start at MaxValue so the first point always replaces them. For example,
            // points (10,5) and (30,20) give a box with x from 10 to 30 and y from 5 to 20, so
            // (15,10) is inside it.
            xmin = Single.MaxValue;
            xmax = 0;
            ymin = Single.MaxValue;
            ymax = 0;
            foreach (PointF a in nastupiste.getNastupiste())
            {
                if (a.X > xmax)
                    xmax = a.X;
                if (a.Y > ymax)
                    ymax = a.Y;
                if (a.X < xmin)
                    xmin = a.X;
                if (a.Y < ymin)
                    ymin = a.Y;
            }
        }

        /// <summary>
        /// pro vybrání z infrastruktury pro výpočet
        /// dále jen příprava pro potomky
        /// 
        /// důležité pouze pro spoje kvůli grafu
        /// </summary>
        /// <returns></returns>
        public List<Spoj<PointF>> VratSeznamSpoju()
        {
            // Each track adds both of its endpoints, so a joint shared by three tracks appears
            // three times in the result.
            List<Spoj<PointF>> malyGraf = new List<Spoj<PointF>>();
            foreach (KolejView x in Koleje) // převedení do "malého" grafů
            {
                malyGraf.Add(x.Odkud);
                malyGraf.Add(x.Kam);
            }
            foreach (VyhybkaView vyh in Vyhybky)
            {
                foreach (KolejView kol in vyh.Koleje)
                {
                    malyGraf.Add(kol.Odkud);
                    malyGraf.Add(kol.Kam);
                }
            }
            return malyGraf;
        }

        public bool VratBod(ref PointF blizBod)
        {
            // GeometFce.JeBodTotozny decides whether the point counts as the same endpoint. The
            // search checks plain tracks first (Kam before Odkud), then switch tracks, and the
            // first close endpoint wins.
            GeometFce g = new GeometFce();
            foreach (KolejView x in Koleje)
            {
                if (g.JeBodTotozny(blizBod, x.Kam.Identifikator))
                {
                    blizBod.X = x.Kam.Identifikator.X;
                    blizBod.Y = x.Kam.Identifikator.Y;
                    return true;
                }
                if (g.JeBodTotozny(blizBod, x.Odkud.Identifikator))
                {
                    blizBod.X = x.Odkud.Identifikator.X;
                    blizBod.Y = x.Odkud.Identifikator.Y;
                    return true;
                }
            }
            foreach (VyhybkaView x in Vyhybky)
            {
                foreach (KolejView y in x.Koleje)
                {
                    if (g.JeBodTotozny(blizBod, y.Kam.Identifikator))
                    {
                        blizBod.X = y.Kam.Identifikator.X;
                        blizBod.Y = y.Kam.Identifikator.Y;
                        return true;
                    }
                    if (g.JeBodTotozny(blizBod, y.Odkud.Identifikator))
                    {
                        blizBod.X = y.Odkud.Identifikator.X;
                        blizBod.Y = y.Odkud.Identifikator.Y;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Seznam nástupišť pro serializaci
        /// </summary>
        public IEnumerable<NastupisteView> SeznamNastupist
        {
            get
            {
                return seznamNastupist;
            }
        }

        public bool IsEmpty()
        {
            // Only plain tracks are counted, so a layout holding only switches or platforms
            // reports itself as empty.
            foreach (KolejView kol in Koleje)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Vykreslení oblasti
        /// </summary>
        /// <param name="g"></param>
        /// <param name="kresBody"></param>
        public void VykresleniOblasti(Graphics g, bool kresBody)
        {
            VykreslObjektu vyk = new VykreslObjektu();
            // The loops cast to the View types and throw InvalidCastException if the base
            // collections ever hold tracks or switches that are not View types.
            foreach (KolejView kol in Koleje)
            {
                vyk.VykresliKolej(g, kol, kresBody);
            }
            foreach (VyhybkaView vyh in Vyhybky)
            {
                foreach (KolejView kol in vyh.Koleje)
                {
                    vyk.VykresliKolej(g, kol, kresBody);
                }
            }

            // Reserved tracks are drawn after all tracks, and occupied ones after reserved ones.
            // On the same track, a later layer paints over the earlier one.
            foreach (KolejView kol in RezervovaneKoleje)
            {
                vyk.VykresliRezerKolej(g, kol);
            }
            foreach (VyhybkaView vyh in RezervovaneVyhybky)
            {
                foreach (KolejView kol in vyh.Koleje)
                {
                    vyk.VykresliRezerKolej(g, kol);
                }
            }
            foreach (KolejView kol in ObsazeneKoleje)
            {
                vyk.VykresliObsazKolej(g, kol);
            }
            foreach (VyhybkaView vyh in ObsazeneVyhybky)
            {
                foreach (KolejView kol in vyh.Koleje)
                {
                    vyk.VykresliObsazKolej(g, kol);
                }
            }

            // Platforms are drawn last, on top of every track layer.
            for (int i = 0; i < seznamNastupist.Count; i++)
            {
                vyk.VykresliNastupiste(g, seznamNastupist[i]);
            }
        }
    }
}
