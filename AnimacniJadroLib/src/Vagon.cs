/*
 * Wraps a car image as a vehicle whose length is the image width and whose width is half its
 * height, and draws it by passing the outline points and image to VykreslitVozidlo.
 */
using System.Drawing;

namespace AnimacniJadroLib
{
    class Vagon : IVozidlo
    {

        private Bitmap Obr;
        private double delka;
        private double sirka;

        public double Delka
        {
            get { return delka; }
            private set { delka = value; }
        }

        public double Sirka
        {
            get { return sirka; }
            private set { sirka = value; }
        }

        public Vagon(Bitmap obr)
        {
            Obr = obr;
            Delka = obr.Width;
            // Integer division: a height of 15 gives a width of 7.
            Sirka = obr.Height/2;
        }

        public void VykreslitVuz(NovyGraphics g, PointF[] okrajoveBody)
        {
            var vv = new VykreslitVozidlo();
            vv.NakreslitVozidlo(g.Invoke(), okrajoveBody, Obr);
        }
    }
}
