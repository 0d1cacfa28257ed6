/*
 * Holds a route as an ordered list of track views, first track at index 0, together with the
 * travel time and distance of the route. A route is built from a simulation path, whose tracks are
 * re-created so each points in the direction of travel, or copied from another route, or wrapped
 * around a ready list. Track lookup by index clamps to the ends, and further tracks from another
 * route can be appended later, either blindly or after a duplicate and joining check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SimulacniJadro;
using System.Drawing;

namespace AnimacniJadroLib
{
    class Trat
    {
        /// <summary>
        /// Null when the route came from a null path; Pocet covers that case, but VratKolej and
        /// PridatKoleje do not.
        /// </summary>
        List<KolejView> seznamKoleji;
        /// <summary>
        /// Both values are taken from a source path or route, never summed from the tracks in the
        /// list.
        /// </summary>
        public TimeSpan DobaPremisteni { get; private set; }
        public double DelkaTrasy { get; private set; }

        public Trat(List<KolejView> koleje)
        {
            // Keeps the given list itself, and DobaPremisteni and DelkaTrasy stay at zero.
            seznamKoleji = koleje;
        }

        /// <summary>
        /// Builds a new list, so tracks appended to the copy later do not appear in the source
        /// route.
        /// </summary>
        public Trat(Trat trat)
        {
            seznamKoleji = new List<KolejView>();
            for (int x = 0; x < trat.Pocet; x++)
            {
                seznamKoleji.Add(trat.VratKolej(x));
            }
            DobaPremisteni = trat.DobaPremisteni;
            DelkaTrasy = trat.DelkaTrasy;
        }

        /// <summary>
        /// A null path leaves the list null, so Pocet is 0.
        /// </summary>
        public Trat(Cesta<PointF, double> cesta)
        {
            if (cesta != null)
            {
                DobaPremisteni = cesta.DobaPremisteni;
                DelkaTrasy = cesta.VzdalenostPremisteni;
                // Sized up front from the path's track count; the foreach below adds one entry per
                // track of the path.
                seznamKoleji = new List<KolejView>(cesta.PocetKoleji);
                KolejView kol;
                GeometFce geo = new GeometFce();
                foreach (KolejView kolejCesty in cesta.Koleje)
                {
                    // Orients every track so Odkud is the end matching PosledniSmer.Prvni;
                    // reversed tracks swap stop points and Bezier control points too.
                    if (geo.JeBodTotozny(kolejCesty.Odkud.Identifikator, cesta.PosledniSmer.Prvni.Identifikator))
                    {
                        // A fresh track view is built in both branches and its fields are set on
                        // it, so the path's own track view is not changed by the reorientation.
                        kol = new KolejView(kolejCesty.Odkud, kolejCesty.Kam);
                        kol.BodZastaveniOdkudKam = kolejCesty.BodZastaveniOdkudKam;
                        kol.BodZastaveniKamOdkud = kolejCesty.BodZastaveniKamOdkud;
                        if (kolejCesty.JeOhnuta)
                        {
                            kol.JeOhnuta = true;
                            kol.PomBody[0] = kolejCesty.PomBody[0];
                            kol.PomBody[1] = kolejCesty.PomBody[1];
                        }
                    }
                    else
                    {
                        // Reversed case: Kam becomes the start, so a stop point that was measured
                        // in the other direction is swapped to match.
                        kol = new KolejView(kolejCesty.Kam, kolejCesty.Odkud);
                        kol.BodZastaveniOdkudKam = kolejCesty.BodZastaveniKamOdkud;
                        kol.BodZastaveniKamOdkud = kolejCesty.BodZastaveniOdkudKam;
                        if (kolejCesty.JeOhnuta)
                        {
                            kol.JeOhnuta = true;
                            kol.PomBody[0] = kolejCesty.PomBody[1];
                            kol.PomBody[1] = kolejCesty.PomBody[0];
                        }
                    }
                    // Switch membership and label do not depend on direction and are copied
                    // unchanged in both branches.
                    kol.PrislusnostKVyhybce = kolejCesty.PrislusnostKVyhybce;
                    kol.Oznaceni = kolejCesty.Oznaceni;
                    seznamKoleji.Add(kol);
                }
            }
        }

        public KolejView VratKolej(int index)
        {
            // Out-of-range indexes are clamped to the first or last track; an empty list still
            // throws.
            if (index >= seznamKoleji.Count)
                return seznamKoleji[seznamKoleji.Count-1];
            else if(index < 0)
                return seznamKoleji[0];
            else
                return seznamKoleji[index];
        }

        /// <summary>
        /// Zero for a route built from a null path, so loops bounded by Pocet do nothing on such a
        /// route.
        /// </summary>
        public int Pocet
        {
            get
            {
                if (seznamKoleji == null)
                    return 0;
                else
                    return seznamKoleji.Count;
            }
        }

        /// <summary>
        /// poc is the first index of trat that gets appended; with poc 2 on a five-track route,
        /// tracks 2, 3 and 4 are taken.
        /// </summary>
        public void PridatKoleje(Trat trat, int poc, bool testKoleji)
        {
            for (int j = poc; j < trat.Pocet; j++)
            {
                // With testKoleji, tracks already present are skipped and others are appended only
                // if they join the current end, reversed when needed.
                if (testKoleji)
                {
                    if (!existKolejVTrati(trat.VratKolej(j)))
                        kontrolaSmeruPridaneKoleje(trat.VratKolej(j));
                }
                else
                    seznamKoleji.Add(trat.VratKolej(j));
            }
            // Timing and length are replaced by the added route's values, not summed.
            DobaPremisteni = trat.DobaPremisteni;
            DelkaTrasy = trat.DelkaTrasy;
        }

        /// <summary>
        /// Two tracks count as the same if their end identifiers match in either order, so a
        /// reversed copy of a listed track is found too.
        /// </summary>
        private bool existKolejVTrati(KolejView kolej)
        {
            GeometFce geo = new GeometFce();
            foreach (KolejView kol in seznamKoleji)
            {
                if (geo.JeBodTotozny(kolej.Odkud.Identifikator, kol.Odkud.Identifikator))
                    if (geo.JeBodTotozny(kolej.Kam.Identifikator, kol.Kam.Identifikator))
                        return true;
                if (geo.JeBodTotozny(kolej.Odkud.Identifikator, kol.Kam.Identifikator))
                    if (geo.JeBodTotozny(kolej.Kam.Identifikator, kol.Odkud.Identifikator))
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Needs a non-empty list, since the current end is read from the last entry; a track that
        /// shares no end point with it is not appended.
        /// </summary>
        private void kontrolaSmeruPridaneKoleje(KolejView kolej)
        {
            GeometFce geo = new GeometFce();
            // A track joining the current end forwards is appended as it is, one joining it
            // backwards is appended reversed.
            if (geo.JeBodTotozny(seznamKoleji[seznamKoleji.Count - 1].Kam.Identifikator, kolej.Odkud.Identifikator))
                seznamKoleji.Add(kolej);
            else if (geo.JeBodTotozny(seznamKoleji[seznamKoleji.Count - 1].Kam.Identifikator, kolej.Kam.Identifikator))
            {
                // Builds a reversed copy in the same way as the path constructor, leaving the
                // passed track unchanged.
                KolejView kol = new KolejView(kolej.Kam, kolej.Odkud);
                kol.BodZastaveniOdkudKam = kolej.BodZastaveniKamOdkud;
                kol.BodZastaveniKamOdkud = kolej.BodZastaveniOdkudKam;
                if (kolej.JeOhnuta)
                {
                    kol.JeOhnuta = true;
                    kol.PomBody[0] = kolej.PomBody[1];
                    kol.PomBody[1] = kolej.PomBody[0];
                }
                kol.PrislusnostKVyhybce = kolej.PrislusnostKVyhybce;
                kol.Oznaceni = kolej.Oznaceni;
                seznamKoleji.Add(kol);
            }
        }




    }

}
