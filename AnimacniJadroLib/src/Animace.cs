/*
 * Moves one train set along a route of tracks and draws it. Each boundary point of the set is held
 * as a distance into a track plus that track's index in trasa. Each posunuti call advances the
 * points, redraws the set and repaints the area behind its tail. PridatPrijezdCestu must run
 * before posunuti or any drawing or position method, because they all read trasa.
 * PridatOdjezdovouCestu later either replaces or extends the route. When the set stops with
 * JeKonec set, SmazVlak erases it, repaints the tracks ahead and hands this instance to
 * SkoncilaAnimace.
 */
using System;
using System.Collections.Generic;
using SimulacniJadro;
using System.Drawing;

namespace AnimacniJadroLib
{
    class Animace
    {
        /// <summary>
        /// Bound in the constructor to the animation manager's SmazatAnimaci and invoked with this
        /// as the last step of SmazVlak.
        /// </summary>
        KonecAnimace SkoncilaAnimace;
        /// <summary>
        /// Margin of 2 set in the constructor. It is subtracted when the first repaint point behind
        /// the tail is placed, and it shifts posledniBod along X on later calls.
        /// </summary>
        int presah;
        /// <summary>
        /// Reference na Graphics, na které se bude vykreslovat.
        /// </summary>
        NovyGraphics g;
        /// <summary>
        /// Cesta (trasa), po které souprava pojede.
        /// </summary>
        Trat trasa;
        /// <summary>
        /// Pole double poloh soupravy na kolejích. poloha[0] je aktuální bod soupravy, poloha[length-1] je bod, kde se začíná vykreslovat aktuální souprava.
        /// </summary>
        double[] poloha;
        /// <summary>
        /// Pole int indexů do "trasa" typu Trat. indexKoleje[0] je index koleje na které je aktualní bod soupravy indexKoleje[length-1] je od aktuálního bodu do konce kde se začíná vykreslovat aktuální souprava.
        /// </summary>
        int[] indexKoleje;
        /// <summary>
        /// Délka kroku kterou se má souprava posunout v jednou metodě posunuti. Dále je omezeno chováním kolem zastavení.
        /// </summary>
        double delkaKroku;
        /// <summary>
        /// Udává jak daleko aktuální bod již jel.
        /// </summary>
        double polohaPrvnihoBodu;
        /// <summary>
        /// When true, a stopped set is erased at the end of posunuti, and the front is no longer
        /// clamped to the route length.
        /// </summary>
        public bool JeKonec { get; set; }
        /// <summary>
        /// Set by posunuti when the front step is clamped to a stop point or to the route length.
        /// </summary>
        public bool Stoji { get; set; }
        /// <summary>
        /// Skutečné souprava tvořená strojem a vozy.
        /// </summary>
        public Souprava souprava { get; set; }
        /// <summary>
        /// Last tail point used as the end of the area repainted behind the set; X of -1 means none
        /// is stored yet, and PridatOdjezdovouCestu resets it.
        /// </summary>
        PointF posledniBod = new PointF(-1,-1);
        public Animace(Souprava vozy, NovyGraphics graf)
        {
            this.souprava = vozy;
            this.g = graf;

            // One more point than vehicles, because vehicle i lies between points i and i+1.
            poloha = new double[vozy.VratPocet() + 1];
            indexKoleje = new int[vozy.VratPocet() + 1];
            trasa = null;
            JeKonec = false;
            Stoji = false;
            this.presah = 2;
            polohaPrvnihoBodu = 0;

            // The delegate is taken from the manager singleton at construction, so that instance
            // must already be available.
            SkoncilaAnimace = new KonecAnimace(SpravceAnimaci.GetInstanci().SmazatAnimaci);
        }
        /// <summary>
        /// Nastavuje polohu soupravy na aktuální koleti, relativně k předešlé
        /// </summary>
        /// <param name="pocatek">Bod délky od aktuální koleje na kterém byl bod. Je od něj odměřena délka od nového bodu pocatek + délka = IndexPolohyKolejeNaKterouSePrechází</param>
        /// <param name="indexPocKoleje">index koleje v Trat</param>
        private void nastaveniPolohyDobredu(double pocatek, int indexPocKoleje)
        {
            //vypocet v double
            int length = poloha.Length;
            // The tail point gets the start offset and each earlier point adds one vehicle length.
            // Example: lengths 10 and 8 with pocatek 5 give poloha [23, 13, 5].
            double nova_poloha = pocatek;
            poloha[length - 1] = nova_poloha;
            for (int i = length - 2; i >= 0; i--)
            {
                nova_poloha += souprava[i].Delka;
                poloha[i] = nova_poloha;
            }

            //vypocet koleji
            for (int i = 0; i < indexKoleje.Length; i++)
            {
                // Each point is walked from the starting track, so poloha must still hold the
                // distance from that track's start before this loop runs.
                indexKoleje[i] = indexPocKoleje;
                // Walks forward one track at a time, subtracting whole track lengths. Example: 23
                // on tracks of length 15 and 20 becomes index +1 with offset 8.
                while (true)
                {
                    KolejView kol = trasa.VratKolej(indexKoleje[i]);
                    if (poloha[i] > kol.Delka)
                    {
                        poloha[i] -= kol.Delka;
                        indexKoleje[i]++;
                    }
                    else
                        break;
                }
            }
            // Stores the front's offset within its resolved track, not a distance summed over
            // earlier tracks.
            polohaPrvnihoBodu = poloha[0];
        }
        /// <summary>
        /// posunuti soupravy po trase Trat v double
        /// </summary>
        public void posunuti()
        {
            KolejView aktual;
            double delkaAktual;

            double posuH=0;

            // The step is computed once for point 0 and then added unchanged to every point, so
            // the spacing between vehicles stays the same.
            for (int x = 0; x < poloha.Length; x++)
            {
                aktual = trasa.VratKolej(indexKoleje[x]);
                delkaAktual = aktual.Delka;

                if (x == 0)
                {
                    posuH = delkaKroku * RozhraniAnimace.Nasobek;

                    // kontrola zda na stanici zastavit
                    if (indexKoleje[x] == trasa.Pocet - 1)
                    {
                        if (aktual.BodZastaveniOdkudKam > 0)
                            delkaAktual = aktual.BodZastaveniOdkudKam;
                    }
                    // A step that would pass the limit on the last track is cut to end exactly on
                    // it. Example: front 40, limit 45, step 10 gives posuH 5, and the set stops.
                    if (poloha[x] + posuH > delkaAktual)
                    {
                        if (indexKoleje[x] == trasa.Pocet - 1)
                        {
                            posuH = delkaAktual - poloha[x];
                            Stoji = true;
                        }
                    }

                    // Unless JeKonec is set, the front's tracked distance may not exceed the route
                    // length, so the step is cut to the remaining distance.
                    if (polohaPrvnihoBodu + posuH > trasa.DelkaTrasy && !JeKonec)
                    {
                        posuH = trasa.DelkaTrasy - polohaPrvnihoBodu;
                        Stoji = true;
                    }

                    polohaPrvnihoBodu += posuH;
                }

                poloha[x] += posuH;

                // A point past its track's end moves onto following tracks and carries over the
                // excess. On the last track it stays past the end.
                while (poloha[x] > delkaAktual)
                {
                    if (indexKoleje[x] < trasa.Pocet-1)
                    {
                        indexKoleje[x]++;
                        aktual = trasa.VratKolej(indexKoleje[x]);
                        poloha[x] = poloha[x] - delkaAktual;
                        GeometFce geo = new GeometFce();
                        // The length of the next track is measured as the straight distance
                        // between its start and end points.
                        delkaAktual = geo.VratVelikost(aktual.GetPocatekKoleje(), aktual.GetKonecKoleje());
                    }
                    else break;
                }
            }

           // Draws with kolejZaNi true so that the area left behind the tail is repainted.
           VykreslitSoupravu(g, true);

           if (Stoji)
           {
               // Erasing happens only for a set that has both stopped and been marked as finished.
               if (JeKonec)
                   SmazVlak(g);
           }
        }
        /// <summary>
        /// Vykresluje celou soupravu (strojovou a všechny vagóny).
        /// </summary>
        private void VykreslitSoupravu(NovyGraphics graf, bool kolejZaNi)
        {
            KolejView aktual;
            PointF body = new PointF(0,0);
            PointF body2 = new PointF(0, 0);
            GeometFce geo = new GeometFce();
            // Points with a negative distance are skipped and draw nothing.
            for (int x = 0; x < poloha.Length; x++)
            {
                aktual = trasa.VratKolej(indexKoleje[x]);
                if (poloha[x] >= 0)
                {
                    // Point 0 only fixes the first position. Each later point draws vehicle x-1
                    // from the previous position to its own, and the returned point becomes the
                    // start for the next vehicle.
                    if (x == 0)
                    {
                        if (aktual.JeOhnuta)
                        {
                            // A bent track is a cubic Bézier through its start point, two PomBody
                            // control points and its end point, sampled at the fraction
                            // distance/Delka. A straight track is stepped from its start point
                            // along Uhel.
                            double p = poloha[x] / aktual.Delka;
                            body = geo.UrciBod_Bezier(aktual.GetPocatekKoleje(), aktual.PomBody[0], aktual.PomBody[1], aktual.GetKonecKoleje(), p);
                        }
                        else
                        {
                            body = geo.UrciBod_R(aktual.GetPocatekKoleje(), aktual.Uhel, poloha[x]);
                        }
                    }
                    else
                    {
                        if (aktual.JeOhnuta)
                        {
                            double p = poloha[x] / aktual.Delka;
                            body2 = geo.UrciBod_Bezier(aktual.GetPocatekKoleje(), aktual.PomBody[0], aktual.PomBody[1], aktual.GetKonecKoleje(), p);
                        }
                        else
                        {
                            body2 = geo.UrciBod_R(aktual.GetPocatekKoleje(), aktual.Uhel, poloha[x]);
                        }
                        body = VykreslVozidlo(body, body2, souprava[x - 1], graf);
                    }
                    if (kolejZaNi)
                    {
                        // The repaint runs only for the tail point, after the last vehicle is
                        // drawn.
                        if (x + 1 == poloha.Length)
                        {
                            if (posledniBod.X == -1)
                            {
                                // On the first call, the repaint end is where the tail was one
                                // step earlier, less presah. Example: tail 3, step 4, presah 2
                                // gives -3, which on a previous track of length 20 becomes 17.
                                float bodLast = (float)(poloha[x] - delkaKroku * RozhraniAnimace.Nasobek - presah);
                                if (bodLast < 0)
                                {
                                    if (indexKoleje[x] > 0)
                                    {
                                        aktual = trasa.VratKolej(indexKoleje[x]-1);
                                        bodLast = (float)aktual.Delka + bodLast;
                                    }
                                }
                                if (aktual.JeOhnuta)
                                {
                                    double p = bodLast / aktual.Delka;
                                    body2 = geo.UrciBod_Bezier(aktual.GetPocatekKoleje(), aktual.PomBody[0], aktual.PomBody[1], aktual.GetKonecKoleje(), p);
                                }
                                else
                                {
                                    body2 = geo.UrciBod_R(aktual.GetPocatekKoleje(), aktual.Uhel, bodLast);
                                }
                                posledniBod =body;
                            }
                            else
                            {
                                // Later calls reuse the stored point as the area's end and store
                                // the tail shifted by presah along X, to the side where the old
                                // point lay.
                                body2 = posledniBod;
                                if (posledniBod.X > body.X)
                                    posledniBod = new PointF(body.X + presah, body.Y);
                                else
                                    posledniBod = new PointF(body.X - presah, body.Y);
                            }
                            smazKonec(body, body2, souprava[x - 1], graf);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Posunuté vykreslí vozidlo z nového bodu na vzdálenost odpovídající jeho rozměru, označí souřadnice druhého bodu.
        /// </summary>
        /// <param name="BC">Bod od kterého se vozidlo vykresluje.</param>
        /// <param name="BK">Bod ke kterému se vozidlo vykresluje, bude spočten.</param>
        /// <param name="vozidlo">Vozidlo.</param>
        private PointF VykreslVozidlo(PointF BC, PointF BK, IVozidlo vozidlo, NovyGraphics graf)
        {
            GeometFce geo = new GeometFce();
            // The vehicle's heading is the angle from its front point to its rear point, and the
            // four corners are offset perpendicular to it.
            double uhel = geo.UhelAB_R(BC, BK);

            if (vozidlo == null)
                return BK;

            // The half width is the vehicle's width scaled by SirkaVlaku and halved.
            double sirka = vozidlo.Sirka * RozhraniAnimace.SirkaVlaku / 2;
            PointF BL = geo.UrciBod_R(BC, uhel + Math.PI / 2, sirka);
            PointF BM = geo.UrciBod_R(BC, uhel - Math.PI / 2, sirka);
            PointF BP = geo.UrciBod_R(BK, uhel + Math.PI / 2, sirka);
            PointF BR = geo.UrciBod_R(BK, uhel - Math.PI / 2, sirka);

            // VykreslitVuz receives only three corners. The fourth corner BM is used only for the
            // delayed-set outline drawn by ObVlak.
            PointF[] p = {BP,BL,BR };
            vozidlo.VykreslitVuz(graf, p);
            if (souprava.jeZpozdeny)
            {
                VykreslitVozidlo vykreslitVozidlo = new VykreslitVozidlo();
                PointF[] rohy = { BP, BL, BM, BR };
                vykreslitVozidlo.ObVlak(graf.Invoke(), rohy);
            }
            // Returns the rear point so that the caller can use it as the next vehicle's front.
            return BK;
        }
        /// <summary>
        /// Obnoví oblast za koncem soupravy.
        /// </summary>
        private void smazKonec(PointF BC, PointF BK, IVozidlo vozidlo, NovyGraphics graf)
        {
            GeometFce geo = new GeometFce();
            double uhel = geo.UhelAB_R(BC, BK);
            // The corners lie half the vehicle width plus 2 to each side of both points. Unlike
            // drawing, this uses no SirkaVlaku scale.
            PointF BM1 = geo.UrciBod_R(BC, uhel + Math.PI / 2, vozidlo.Sirka / 2 + 2);
            PointF BM2 = geo.UrciBod_R(BC, uhel - Math.PI / 2, vozidlo.Sirka / 2 + 2);
            PointF BM3 = geo.UrciBod_R(BK, uhel + Math.PI / 2, vozidlo.Sirka / 2 + 2);
            PointF BM4 = geo.UrciBod_R(BK, uhel - Math.PI / 2, vozidlo.Sirka / 2 + 2);

            PointF pom1=new PointF();
            PointF pom2=new PointF();

            // The direction of travel decides which corner X and Y values combine into the two
            // opposite points of the rectangle passed to ObnoveniOblasti.
            if (BC.X > BK.X)
            {
                if (BC.Y < BK.Y)
                {
                    pom1 = new PointF(BM3.X, BM1.Y);
                    pom2 = new PointF(BM2.X, BM4.Y);
                }
                else
                {
                    pom1 = new PointF(BM4.X, BM3.Y);
                    pom2 = new PointF(BM1.X, BM2.Y);
                }
            }
            else
            {
                if (BC.Y < BK.Y)
                {
                    pom1 = new PointF(BM1.X, BM2.Y);
                    pom2 = new PointF(BM4.X, BM3.Y);
                }
                else
                {
                    pom1 = new PointF(BM2.X, BM4.Y);
                    pom2 = new PointF(BM3.X, BM1.Y);
                }
            }
            VykreslObjektu vy = new VykreslObjektu();
            vy.ObnoveniOblasti(pom1, pom2);
        }
        public void SmazVlak(NovyGraphics graf)
        {
            KolejView kolejBodu1, kolejBodu2;
            PointF body1, body2;
            GeometFce geo = new GeometFce();
            VykreslObjektu vy = new VykreslObjektu();
            // Erases one rectangle per vehicle, between points j and j+1. Each rectangle is
            // widened by half the last vehicle's width plus 3, and the points are placed by the
            // straight-track formula even on bent tracks.
            for (int j = 0; j < poloha.Length - 1; j++)
            {
                kolejBodu1 = trasa.VratKolej(indexKoleje[j]);
                body1 = geo.UrciBod_R(kolejBodu1.GetPocatekKoleje(), kolejBodu1.Uhel, poloha[j]);
                kolejBodu2 = trasa.VratKolej(indexKoleje[j+1]);
                body2 = geo.UrciBod_R(kolejBodu2.GetPocatekKoleje(), kolejBodu2.Uhel, poloha[j+1]);
                double uhel = geo.UhelAB_R(body1, body2);
                double vsir = souprava[souprava.VratPocet() - 1].Sirka;
                PointF BC = geo.UrciBod_R(body1, uhel + Math.PI / 2, vsir / 2 + 3);
                PointF BD = geo.UrciBod_R(body1, uhel - Math.PI / 2, vsir / 2 + 3);
                PointF BK = geo.UrciBod_R(body2, uhel + Math.PI / 2, vsir / 2 + 3);
                PointF BL = geo.UrciBod_R(body2, uhel - Math.PI / 2, vsir / 2 + 3);
                PointF[] oblast = { BK, BC, BD, BL };
                vy.SmazOblast(graf.Invoke(), oblast);
            }
            // Repaints as occupied every track from the tail's track to the route end. A track
            // that belongs to a switch repaints all of the switch's tracks instead.
            for (int j2 = indexKoleje[indexKoleje.Length - 1]; j2 < trasa.Pocet; j2++)
            {
                if (trasa.VratKolej(j2).PrislusnostKVyhybce != null)
                {
                    foreach (KolejView kolejVyhybky in trasa.VratKolej(j2).PrislusnostKVyhybce.Koleje)
                    {
                        vy.VykresliObsazKolej(graf.Invoke(), kolejVyhybky);
                    }
                }
                else
                    vy.VykresliObsazKolej(graf.Invoke(), trasa.VratKolej(j2));
            }
            // Runs after all drawing, so the manager is notified only once the set has been
            // erased.
            SkoncilaAnimace(this);
        }
        /// <summary>
        /// Pro tridu vlak
        /// </summary>
        public Vlak<PointF, double> VratInstaciVlaku()
        {
            return souprava.InfoVlaku;
        }
        public void NastavInfoVlakuSoupravy(Vlak<PointF, double> vlak)
        {
            souprava.InfoVlaku = vlak;
        }
        public void PridatPrijezdCestu(Trat trat, int indexPocKoleje, double poloha)
        {
            // The route must be set before placement, because nastaveniPolohyDobredu reads its
            // tracks. The step length depends on the route length and duration, so it is computed
            // last.
            trasa = trat;
            nastaveniPolohyDobredu(poloha, indexPocKoleje);
            VykreslitSoupravu(g, false);
            delkaKroku = SpocitejDelkuKroku();
        }
        public void PridatOdjezdovouCestu(Trat trat)
        {
            // Clears the stored tail point, so the next repaint behind the tail starts fresh on
            // the new route.
            posledniBod = new PointF(-1,-1);
            polohaPrvnihoBodu = 0;

            // The number of tracks between the tail's track and the front's track.
            int rozdilInd = indexKoleje[0] - indexKoleje[indexKoleje.Length - 1];
            // If the matching track on the old route ends where the new route's track begins, the
            // set is placed anew on the new route from track 0. Otherwise the new route's tracks
            // after that index are appended to the current route and the positions stay as they
            // are.
            if (trasa.VratKolej(trasa.Pocet - 1 - rozdilInd).Odkud == trat.VratKolej(rozdilInd).Kam)
            {
                // The tail's new offset is the part of the front's track not yet travelled.
                double pocatek = trasa.VratKolej(indexKoleje[0]).Delka - poloha[0];
                trasa = trat;
                nastaveniPolohyDobredu(pocatek, 0);
                delkaKroku = SpocitejDelkuKroku();
            }
            else
            {
                trasa.PridatKoleje(trat, rozdilInd + 1, false);
                delkaKroku = SpocitejDelkuKroku();
            }
        }
        /// <summary>
        /// Uvažuje delku kroku za dobu vteřin (obecné).
        /// </summary>
        private double SpocitejDelkuKroku()
        {
            // Half the route length per second of its duration. Example: 600 over 60 s gives a
            // step of 5.
            return trasa.DelkaTrasy / trasa.DobaPremisteni.TotalSeconds / 2;
        }
        /// <summary>
        /// Vrací bod prvního vozidla soupravy. 
        /// </summary>
        public PointF VratPocVlak()
        {
            KolejView aktual;
            PointF body = new PointF(0, 0);
            GeometFce geo = new GeometFce();
            aktual = trasa.VratKolej(indexKoleje[0]);
            // The Bézier parameter here uses the straight start-to-end distance, not Delka as in
            // VykreslitSoupravu, so on a bent track the point can differ.
            double delkaAktual = geo.VratVelikost(aktual.GetPocatekKoleje(), aktual.GetKonecKoleje());
            if (aktual.JeOhnuta)
            {
                double p = poloha[0] / delkaAktual;
                body = geo.UrciBod_Bezier(aktual.GetPocatekKoleje(), aktual.PomBody[0], aktual.PomBody[1], aktual.GetKonecKoleje(), p);
            }
            else
            {
                body = geo.UrciBod_R(aktual.GetPocatekKoleje(), aktual.Uhel, poloha[0]);
            }
            return body;
        }
        /// <summary>
        /// Vrací bod posledního vozidla soupravy.
        /// </summary>
        public PointF VratKonVlak()
        {
            KolejView aktual;
            PointF body = new PointF(0, 0);
            GeometFce geo = new GeometFce();
            aktual = trasa.VratKolej(indexKoleje[indexKoleje.Length - 1]);
            // Same measure as VratPocVlak, applied to the tail point.
            double delkaAktual = geo.VratVelikost(aktual.GetPocatekKoleje(), aktual.GetKonecKoleje());
            if (aktual.JeOhnuta)
            {
                double p = poloha[poloha.Length - 1] / delkaAktual;
                body = geo.UrciBod_Bezier(aktual.GetPocatekKoleje(), aktual.PomBody[0], aktual.PomBody[1], aktual.GetKonecKoleje(), p);
            }
            else
            {
                body = geo.UrciBod_R(aktual.GetPocatekKoleje(), aktual.Uhel, poloha[poloha.Length - 1]);
            }
            return body;
        }
        /// <summary>
        /// Vrací šířku posledního vozidla soupravy (vozu).
        /// </summary>
        public double VratSirkuVozidel()
        {
            // Uses the width of the last vehicle only.
            return souprava[souprava.VratPocet() - 1].Sirka;
        }
        public void VykreslitVlak(bool kusKolejeZaNim)
        {
            VykreslitSoupravu(g, kusKolejeZaNim);
        }
        public double KolikChybiKeKonci()
        {
            // Sums the lengths from the front's track to the route end, the last one limited by
            // its stop point, minus the front distance.
            double delkaDoX = 0;
            // Example: front at 5 on track 2 of 4, track 2 length 10, track 3 stop point 12 gives
            // 10 + 12 - 5 = 17.
            for (int x = indexKoleje[0]; x < trasa.Pocet; x++)
            {
                if (x == trasa.Pocet - 1 && trasa.VratKolej(x).BodZastaveniOdkudKam > 0)
                    delkaDoX += trasa.VratKolej(x).BodZastaveniOdkudKam;
                else
                    delkaDoX += trasa.VratKolej(x).Delka;
            }
            return delkaDoX - poloha[0];
        }
        public bool ExistujeTrasa()
        {
            if (trasa == null)
                return false;
            else
                return true;
        }
        public Trat VratKolejePodVlakem()
        {

            List<KolejView> koleje = new List<KolejView>();
            int index = -1;
            // Adds a track only when its index differs from the previous point's. Inserting at
            // position 0 makes the list run from the tail's track to the front's.
            for (int x = 0; x < indexKoleje.Length; x++)
            {
                if (indexKoleje[x] != index)
                {
                    index = indexKoleje[x];
                    koleje.Insert(0,trasa.VratKolej(index));
                }
            }
            return new Trat(koleje);
        }
        public void VratPolohuAIndexKolejePrvnihoBodu(out double poloha, out int index)
        {
            poloha = this.poloha[0];
            index = indexKoleje[0];
        }
        public void VratPolohuAIndexKolejePoslednihoBodu(out double poloha, out int index)
        {
            poloha = this.poloha[this.poloha.Length - 1];
            index = indexKoleje[indexKoleje.Length - 1];
        }
    }
}
