using System;
using System.Drawing;
using System.Runtime.Remoting.Contexts;

namespace AnimacniJadroLib
{
    [Synchronization] 
    public class GeometFce: ContextBoundObject
    {
        /// <summary>
        /// Angle of vector a→b in radians, in the range 0 to 2π with Y pointing down the screen. A
        /// zero-length vector gives 0. Example: (0,0)→(0,5) gives π/2, and (0,0)→(0,-5) gives 3π/2.
        /// </summary>
        public double UhelAB_R(PointF a, PointF b)
        {
            double cela_delka;
            PointF bs = new PointF(b.X - a.X, b.Y - a.Y);
            cela_delka = Math.Sqrt(bs.X*bs.X + bs.Y*bs.Y);

            // Guards the division below against a zero-length vector.
            if (cela_delka == 0) return 0;

            double uhel;
            if (bs.Y > 0)
            {
                uhel = Math.Acos(bs.X/cela_delka);
                // Float rounding can push bs.X/cela_delka just past ±1, which makes Acos return
                // NaN.
                if (Double.IsNaN(uhel)) return 0;
                else
                    return Math.Acos(bs.X/cela_delka);
            }
            else
            { 
                // Vectors with Y ≤ 0 take the reflex angle, so a vector pointing straight along +X
                // returns 2π instead of 0.
                uhel = 2 * Math.PI - Math.Acos(bs.X/cela_delka);
                if (Double.IsNaN(uhel)) return 2 * Math.PI;
                else
                    return 2 * Math.PI - Math.Acos(bs.X / cela_delka);
            }
        }

        /// <summary>
        /// Určuje bod používající úhel a vzdálenost od bodu A.
        /// </summary>
        /// <param name="a">Zdrojový bod.</param>
        /// <param name="uhel">Určený úhel.</param>
        /// <param name="delka">Vzdálenost.</param>
        /// <returns>Určený bod.</returns>
        public PointF UrciBod_R(PointF a, double uhel, double delka)
        {
            // Example: a=(10,10), uhel=π/2, delka=5 gives (10,15), up to float rounding.
            float x = (float) (a.X + delka*Math.Cos(uhel));
            float y = (float) (a.Y + delka*Math.Sin(uhel));
            return new PointF(x, y);
        }

        /// <summary>
        /// Určuje bod na bezierově křivce 3. řádu.
        /// </summary>
        /// <param name="p0">Začáteční bod.</param>
        /// <param name="p1">Řídící bod 1.</param>
        /// <param name="p2">Řídící bod 2.</param>
        /// <param name="p3">Koneční bod.</param>
        /// <param name="t">Určeno hodnotou 0 až 1 počítající, kde by se měl bod nacházet.</param>
        /// <returns>Bod.</returns>
        public PointF UrciBod_Bezier(PointF p0, PointF p1, PointF p2, PointF p3, double t)
        {
            // Cubic Bernstein form. t=0 gives p0 and t=1 gives p3. Values of t outside 0 to 1
            // extrapolate beyond the end points.
            PointF bod = new PointF
                {
                    X = (float)(
                        p0.X * moc(1 - t, 3) +
                        p1.X * 3 * t * moc(1 - t, 2) +
                        p2.X * 3 * moc(t, 2) * (1 - t) +
                        p3.X * moc(t, 3)),
                    Y = (float)(
                        p0.Y * moc(1 - t, 3) +
                        p1.Y * 3 * t * moc(1 - t, 2) +
                        p2.Y * 3 * moc(t, 2) * (1 - t) +
                        p3.Y * moc(t, 3))
                };
            return bod;
        }


        /// <summary>
        /// Integer power by repeated multiplication. naKolik ≤ 0 returns 1.
        /// </summary>
        private double moc(double vyraz, int naKolik)
        {
            double vysledek = 1;
            for (int i = 0; i < naKolik; i++)
            {
                vysledek *= vyraz;
            }
            return vysledek;
        }

        /// <summary>
        /// Počítá vzdálenost.
        /// </summary>
        /// <param name="a">Zdrojový bod.</param>
        /// <param name="b">Cílový bod.</param>
        /// <returns>Vzdálenost mezi body.</returns>
        public double VratVelikost(PointF a, PointF b)
        {
            float vzdalenostX = Math.Abs(b.X - a.X);
            float vzdalenostY = Math.Abs(b.Y - a.Y);
            return Math.Sqrt(vzdalenostX * vzdalenostX + vzdalenostY * vzdalenostY);
        }

        /// <summary>
        /// Přepočítá body na nové souřadnice pootočením o daný úhel.
        /// </summary>
        /// <param name="pocatek">Bod, podle kterého se provádí otočení.</param>
        /// <param name="bod">Bod k otočení.</param>
        /// <param name="uhel">Úhel, o který se má bod otočit.</param>
        public void Otoceni_R(PointF pocatek, ref PointF bod, double uhel)
        {
            // Shift to the pivot, rotate about the origin, then shift back.
            bod.X -= pocatek.X;
            bod.Y -= pocatek.Y;
            PointF pomBod = new PointF();
            pomBod.X = (float) (bod.X*Math.Cos(uhel) - bod.Y*Math.Sin(uhel));
            pomBod.Y = (float) (bod.X*Math.Sin(uhel) + bod.Y*Math.Cos(uhel));

            bod.X = pomBod.X + pocatek.X;
            bod.Y = pomBod.Y + pocatek.Y;
        }

        /// <summary>
        /// Tolerance is 3 screen pixels per axis after zoom. At 200 % the tolerance is 1.5 model
        /// units. With ProcentniZobrazeni at 0 every pair counts as identical.
        /// </summary>
        public bool JeBodTotozny(PointF bod1, PointF bod2)
        {
            double pomX = Math.Abs(bod1.X - bod2.X) * (RozhraniAnimace.ProcentniZobrazeni / 100);
            double pomY = Math.Abs(bod1.Y - bod2.Y) * (RozhraniAnimace.ProcentniZobrazeni / 100);
            if (pomX <= 3 && pomY <= 3)
            {
                return true;
            }

            return false;
        }
    }
}
