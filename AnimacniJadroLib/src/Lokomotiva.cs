/*
 * Locomotive drawn from a bitmap: its width is half the image height in integer division (height
 * 25 gives 12), and drawing is handed to VykreslitVozidlo with freshly obtained Graphics.
 */
using System.Drawing;

namespace AnimacniJadroLib
{
    internal class Lokomotiva : IVozidlo
    {
        private Bitmap Obr;
        public double Delka { get; private set; }
        public double Sirka { get; private set; }

        public Lokomotiva(Bitmap obr, double delka)
        {
            Obr = obr;
            Delka = delka;
            Sirka = obr.Height/2;
        }

        public void VykreslitVuz(NovyGraphics g, PointF[] okrajoveBody)
        {

            VykreslitVozidlo vv= new VykreslitVozidlo();
            vv.NakreslitVozidlo(g.Invoke(),okrajoveBody,Obr);
        }
    }
}
