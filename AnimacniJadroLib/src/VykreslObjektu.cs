/*
 * Draws the track layout scaled by RozhraniAnimace.ProcentniZobrazeni, multiplying every model
 * coordinate by that percentage divided by 100 just before drawing. A track is a straight line or
 * a cubic Bézier, chosen by JeOhnuta, in one of three colours: plain, reserved and occupied.
 * Platforms are filled polygons with a label, SmazOblast paints background over a polygon, and
 * ObnoveniOblasti turns a model rectangle into pixels for the RozhraniAnimace.obnoveniOblasti
 * callback. Track drawing locks the shared SynchronizacniObjekt.objekt and then the Graphics.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Remoting.Contexts;
using SimulacniJadro;

namespace AnimacniJadroLib
{
    [Synchronization]
    class VykreslObjektu : ContextBoundObject
    {
        /// <summary>
        /// Pens and brushes read the RozhraniAnimace colours once, when an instance is built, so
        /// later colour changes don't reach an existing instance.
        /// </summary>
        private Pen peroTrat = new Pen(RozhraniAnimace.BarvaKoleji, 1);
        private Pen peroPostCesta = new Pen(RozhraniAnimace.BarvaRezerCesty, 1);
        private Pen peroProjCesta = new Pen(RozhraniAnimace.BarvaObsazCesty, 1);

        /// <summary>
        /// Štětce pro vykreslení jednotlivých bodů a nástupišť.
        /// </summary>
        private SolidBrush brushBodu = new SolidBrush(Color.Red);
        private SolidBrush brushBoduZas = new SolidBrush(Color.Blue);
        private SolidBrush brushNadrazi = new SolidBrush(RozhraniAnimace.BarvaNastupist);
        /// <summary>
        /// The label colour is the RGB inverse of the platform colour, e.g. (200,50,0) gives
        /// (55,205,255) at full opacity.
        /// </summary>
        private SolidBrush brushTextuNast = new SolidBrush(VratInverzniBarvu(RozhraniAnimace.BarvaNastupist));

        /// <summary>
        /// Fills a 6×6 circle centred on a point that is already in screen coordinates.
        /// </summary>
        private void Bod(Graphics graphics, PointF bod, SolidBrush brush)
        {
            graphics.FillEllipse(brush, bod.X - 3, bod.Y - 3, 6, 6);
        }

        private static Color VratInverzniBarvu(Color barva)
        {
            int mR = 255 - barva.R;
            int mG = 255 - barva.G;
            int mB = 255 - barva.B;

            return Color.FromArgb(mR, mG, mB);
        }


        /// <summary>
        /// Vykreslení traťové koleje.
        /// </summary>
        /// <param name="g">Oblast kreslení.</param>
        /// <param name="kolej">Kolej k vykreslení.</param>
        /// <param name="kresBody">Zda vykreslit i body koleje a body zastavení.</param>
        public void VykresliKolej(Graphics g, KolejView kolej, bool kresBody)
        {
            // The shared lock covers scaling and drawing the track itself; the Graphics is locked
            // again around the actual draw call.
            lock (SynchronizacniObjekt.objekt)
            {
                float zoom = vratZoom();
                
                // A bent track uses PomBody[0] and PomBody[1] as Bézier control points, so it
                // needs at least two of them.
                if (kolej.JeOhnuta)
                {
                    var a = vratNovyBod(kolej.GetPocatekKoleje(), zoom);
                    var b = vratNovyBod(kolej.PomBody[0], zoom);
                    var c = vratNovyBod(kolej.PomBody[1], zoom);
                    var d = vratNovyBod(kolej.GetKonecKoleje(), zoom);

                    lock (g)
                    {
                        g.DrawBezier(peroTrat, a, b, c, d);    
                    }
                    
                }
                else
                {
                    var a = vratNovyBod(kolej.GetPocatekKoleje(), zoom);
                    var b = vratNovyBod(kolej.GetKonecKoleje(), zoom);

                    lock (g)
                    {
                        g.DrawLine(peroTrat, a, b);    
                    }
                }
            }

            // End points (red) and stop points (blue) are drawn after the shared lock is released.
            if (kresBody)
            {
                float zoom = vratZoom();
                var gf = new GeometFce();
                PointF bod = vratNovyBod(kolej.GetPocatekKoleje(),zoom);
                Bod(g,bod,brushBodu);

                bod = vratNovyBod(kolej.GetKonecKoleje(), zoom);
                Bod(g, bod, brushBodu);

                // A stop point is a distance along the track from Odkud; zero or less means there
                // is none. On a bent track it becomes the Bézier parameter distance/Delka, e.g.
                // 30/120 = 0.25, which is not exactly 30 units of arc length. On a straight one it
                // steps that distance along the Odkud→Kam angle: Odkud (0,0), Kam (0,100),
                // distance 30 gives (0,30).
                if (kolej.BodZastaveniOdkudKam > 0)
                {
                    var uhel = gf.UhelAB_R(kolej.Odkud.Identifikator, kolej.Kam.Identifikator);

                    if (kolej.JeOhnuta)
                        bod = gf.UrciBod_Bezier(kolej.Odkud.Identifikator, kolej.PomBody[0], kolej.PomBody[1],
                            kolej.Kam.Identifikator, kolej.BodZastaveniOdkudKam/kolej.Delka);
                    else
                        bod = gf.UrciBod_R(kolej.Odkud.Identifikator,uhel, kolej.BodZastaveniOdkudKam);


                    // Stop points are computed in model coordinates and only then scaled.
                    bod = vratNovyBod(bod, zoom);
                    Bod(g,bod,brushBoduZas);
                }

                if (kolej.BodZastaveniKamOdkud > 0)
                {
                    // The reverse stop is measured from Kam: the endpoints and both control points
                    // are swapped, so the same parameter runs from the other end.
                    var uhel = gf.UhelAB_R(kolej.Kam.Identifikator, kolej.Odkud.Identifikator);
                    if (kolej.JeOhnuta)
                        bod = gf.UrciBod_Bezier(kolej.Kam.Identifikator, kolej.PomBody[1],
                            kolej.PomBody[0], kolej.Odkud.Identifikator, kolej.BodZastaveniKamOdkud / kolej.Delka);
                    else
                        bod = gf.UrciBod_R(kolej.Kam.Identifikator,uhel, kolej.BodZastaveniKamOdkud);

                    bod = vratNovyBod(bod, zoom);
                    Bod(g, bod, brushBoduZas);
                }
            }
        }

        /// <summary>
        /// Same geometry as the plain track, drawn with the reserved-route pen and without points.
        /// </summary>
        public void VykresliRezerKolej(Graphics g, KolejView kolej)
        {
            lock (SynchronizacniObjekt.objekt)
            {
                float zoom = vratZoom();
                if (kolej.JeOhnuta)
                {
                    var a = vratNovyBod(kolej.GetPocatekKoleje(), zoom);
                    var b = vratNovyBod(kolej.PomBody[0], zoom);
                    var c = vratNovyBod(kolej.PomBody[1], zoom);
                    var d = vratNovyBod(kolej.GetKonecKoleje(), zoom);

                    lock (g)
                    {
                        g.DrawBezier(peroPostCesta, a, b, c, d);    
                    }
                    
                }
                else
                {
                    var a = vratNovyBod(kolej.GetPocatekKoleje(), zoom);
                    var b = vratNovyBod(kolej.GetKonecKoleje(), zoom);
                    lock (g)
                    {
                        g.DrawLine(peroPostCesta, a, b);    
                    }
                    
                    
                }
            }
        }

        /// <summary>
        /// Same geometry as the plain track, drawn with the occupied-route pen and without points.
        /// </summary>
        public void VykresliObsazKolej(Graphics g, KolejView kolej)
        {
            lock (SynchronizacniObjekt.objekt)
            {
                float zoom = vratZoom();
                if (kolej.JeOhnuta)
                {
                    var a = vratNovyBod(kolej.GetPocatekKoleje(), zoom);
                    var b = vratNovyBod(kolej.PomBody[0], zoom);
                    var c = vratNovyBod(kolej.PomBody[1], zoom);
                    var d = vratNovyBod(kolej.GetKonecKoleje(), zoom);

                    lock (g)
                    {
                        g.DrawBezier(peroProjCesta, a, b, c, d);    
                    }
                    
                }
                else
                {
                    var a = vratNovyBod(kolej.GetPocatekKoleje(), zoom);
                    var b = vratNovyBod(kolej.GetKonecKoleje(), zoom);
                    lock (g)
                    {
                        g.DrawLine(peroProjCesta, a, b);    
                    }
                    
                    
                }
            }
        }

        /// <summary>
        /// Scales the platform corners and text anchor; the serif font is 4×zoom in size, e.g. 6 at
        /// 150%, and is disposed after the label is drawn. Unlike the track methods, this takes no
        /// locks.
        /// </summary>
        public void VykresliNastupiste(Graphics g, NastupisteView nastupiste)
        {
            float zoom = vratZoom();
            List<PointF> plocha = nastupiste.getNastupiste();
            List<PointF> nast = new List<PointF>();

            var bod = vratNovyBod(nastupiste.BodTextu, zoom);
            for (var i = 0; i < plocha.Count; i++)
            {
                nast.Add(vratNovyBod(plocha[i], zoom));
            }

            g.FillPolygon(brushNadrazi, nast.ToArray());
            using (Font font = new Font(FontFamily.GenericSerif, 4*zoom))
                g.DrawString(nastupiste.Nazev, font, brushTextuNast, bod);
        }

        /// <summary>
        /// Scales the given points in place, so the caller's array holds screen coordinates
        /// afterwards; the background brush is made and disposed on each call.
        /// </summary>
        public void SmazOblast(Graphics g, PointF[] poleBodu)
        {
            lock (SynchronizacniObjekt.objekt)
            {
                float zoom = vratZoom();

                SolidBrush brushA = new SolidBrush(RozhraniAnimace.BarvaPozadi);

                for (Int32 i = 0; i < poleBodu.Length; i++)
                {
                    poleBodu[i] = (vratNovyBod(poleBodu[i], zoom));
                }

                g.FillPolygon(brushA, poleBodu);
                brushA.Dispose();

            }
        }

        /// <summary>
        /// LH and PD are opposite corners in model coordinates, in either order. They are scaled
        /// and the rectangle is widened to whole pixels. The obnoveniOblasti delegate must be
        /// assigned before this is called.
        /// </summary>
        public void ObnoveniOblasti(PointF LH, PointF PD)
        {
            float zoom = vratZoom();

            LH = vratNovyBod(LH, zoom);
            PD = vratNovyBod(PD, zoom);

            // Floor of the minimums and ceiling of the maximums cover every partial pixel. Example
            // at 200%: LH (10.4,20.6) and PD (3.2,5.5) become (20.8,41.2) and (6.4,11), giving
            // left 6, top 11, right 21, bottom 42.
            Rectangle oblast = Rectangle.FromLTRB((int)Math.Floor(Math.Min(LH.X, PD.X)), (int)Math.Floor(Math.Min(LH.Y, PD.Y)),
                (int)Math.Ceiling(Math.Max(LH.X, PD.X)), (int)Math.Ceiling(Math.Max(LH.Y, PD.Y)));

            RozhraniAnimace.obnoveniOblasti(oblast);
        }

        /// <summary>
        /// Turns the percentage into a factor, e.g. 150 becomes 1.5.
        /// </summary>
        private float vratZoom()
        {
            float zoom = RozhraniAnimace.ProcentniZobrazeni;
            zoom /= 100;

            return zoom;
        }

        private PointF vratNovyBod(PointF bod, float zoom)
        {
            return new PointF(bod.X * zoom, bod.Y * zoom);
        }

        private SizeF vratNovouVelikost(SizeF velikost, float zoom)
        {
            return new SizeF(velikost.Width * zoom, velikost.Height * zoom);
        }
    }
}
