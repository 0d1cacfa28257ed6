using System.Drawing;

namespace AnimacniJadroLib
{
    /// <summary>
    /// Kreslení vozidel a obrysu zpožděného vlaku.
    /// </summary>
    class VykreslitVozidlo
    {
        /// <summary>
        /// Vykreslí obrázek vozidla do rovnoběžníku daného třemi body (levý horní, pravý horní, levý dolní roh).
        /// </summary>
        public void NakreslitVozidlo(Graphics g, PointF[] okrajoveBody, Bitmap obr)
        {
            PointF[] body = PrepocetZoomu(okrajoveBody);
            lock (SynchronizacniObjekt.objekt)
            {
                lock (g)
                {
                    g.DrawImage(obr, body);
                }
            }
        }

        /// <summary>
        /// Vykreslí obrys zpožděného vlaku přes čtyři rohy vozidla.
        /// </summary>
        public void ObVlak(Graphics g, PointF[] body)
        {
            PointF[] obrys = PrepocetZoomu(body);
            lock (SynchronizacniObjekt.objekt)
            {
                lock (g)
                {
                    g.DrawPolygon(new Pen(RozhraniAnimace.BarvaObrysZpozVlaku, 1), obrys);
                }
            }
        }

        private PointF[] PrepocetZoomu(PointF[] body)
        {
            float zoom = RozhraniAnimace.ProcentniZobrazeni / 100;
            PointF[] nove = new PointF[body.Length];
            for (int i = 0; i < body.Length; i++)
            {
                nove[i] = new PointF(body[i].X * zoom, body[i].Y * zoom);
            }
            return nove;
        }
    }
}
