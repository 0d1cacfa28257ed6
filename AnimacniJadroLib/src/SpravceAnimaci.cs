/*
 * Keeps one shared registry of animations, created on first request, and mirrors its size in the
 * static counter RozhraniAnimace.PocetAnimaci, which the constructor, PridatAnimaci, SmazatAnimaci
 * and Reset each update. Callers register animations, then repeatedly call PosunutiAnimaci to
 * advance the moving ones and the drawing methods to redraw them. StojiVsechnyAnimace reports when
 * nothing moves, and VratSoupravuAnimace finds the train under a point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SimulacniJadro;

namespace AnimacniJadroLib
{
    class SpravceAnimaci
    {
        private List<Animace> seznamAnimaci;
        /// <summary>
        /// The single instance returned by GetInstanci.
        /// </summary>
        private static SpravceAnimaci spravceAnimaci;

        private SpravceAnimaci()
        {
            seznamAnimaci = new List<Animace>();
            RozhraniAnimace.PocetAnimaci = 0;
        }

        public static SpravceAnimaci GetInstanci()
        {
            // Created on the first call; every later call returns the same object and its list.
            if (spravceAnimaci == null)
            {
                spravceAnimaci = new SpravceAnimaci();
            }

            return spravceAnimaci;
        }

        public void PridatAnimaci(Animace animace)
        {
            RozhraniAnimace.PocetAnimaci++;
            seznamAnimaci.Add(animace);
        }

        public void SmazatAnimaci(Animace animace)
        {
            seznamAnimaci.Remove(animace);
            animace = null;
            RozhraniAnimace.PocetAnimaci--;
        }

        public void VykreslitStojiciAnimace()
        {
            for (int i = 0; i < seznamAnimaci.Count; i++)
            {
                if(seznamAnimaci[i].Stoji)
                    seznamAnimaci[i].VykreslitVlak(false);
            }
        }

        public void VykreslitVsechnyAnimace()
        {
            for (int i = 0; i < seznamAnimaci.Count; i++)
            {
                seznamAnimaci[i].VykreslitVlak(false);
            }
        }

        public Animace VratAnimaci(Vlak<PointF, double> vlak)
        {
            for (int i = 0; i < seznamAnimaci.Count; i++)
            {
                // Returns the first animation whose train compares equal with ==, or null when
                // none does.
                if (seznamAnimaci[i].VratInstaciVlaku() == vlak)
                    return seznamAnimaci[i];
            }

            return null;
        }

        /// <summary>
        /// Builds an axis-aligned box per train from two corners offset by the vehicle width at
        /// right angles to the train's direction. Example: start (0,0), end (10,0), width 2 give
        /// angle 0, roh1 about (0,2), roh2 about (10,-2), so the point (5,1) hits. The bounds are
        /// strict, and since the loop never stops early, the last matching animation wins; no hit
        /// returns null.
        /// </summary>
        public Souprava VratSoupravuAnimace(PointF bod)
        {
            Souprava souprava = null;
            foreach (Animace animace in seznamAnimaci)
            {
                PointF pocatek = animace.VratPocVlak();
                PointF konec = animace.VratKonVlak();
                var gf = new GeometFce();
                double uhel = gf.UhelAB_R(pocatek, konec);
                double sirka = animace.VratSirkuVozidel();
                PointF roh1 = gf.UrciBod_R(pocatek, uhel + Math.PI / 2, sirka);
                PointF roh2 = gf.UrciBod_R(konec, uhel - Math.PI / 2, sirka);

                if (Math.Min(roh1.X, roh2.X) < bod.X && bod.X < Math.Max(roh1.X, roh2.X) &&
                    Math.Min(roh1.Y, roh2.Y) < bod.Y && bod.Y < Math.Max(roh1.Y, roh2.Y))
                    souprava = animace.souprava;
            }
            return souprava;
        }
        public void Reset()
        {
            // Entries are nulled before Clear, and the counter is set back to zero.
            for (int i = 0; i < seznamAnimaci.Count;i++)
            {
                seznamAnimaci[i] = null;
            }

            seznamAnimaci.Clear();
            RozhraniAnimace.PocetAnimaci = 0;
        }

        public void PosunutiAnimaci()
        {
            for (int i = 0; i < seznamAnimaci.Count; i++)
            {
                // Only moving animations that have a route are advanced.
                if (!seznamAnimaci[i].Stoji && seznamAnimaci[i].ExistujeTrasa())
                    seznamAnimaci[i].posunuti();
            }
        }

        public bool StojiVsechnyAnimace()
        {
            // An empty list counts as all standing and returns true.
            for (int i = 0; i < seznamAnimaci.Count; i++)
            {
                if (!seznamAnimaci[i].Stoji)
                    return false;
            }

            return true;
        }
    }
}
