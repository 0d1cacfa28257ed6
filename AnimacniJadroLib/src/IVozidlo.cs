/*
 * Contract for a vehicle that reports its length and width and draws itself between boundary
 * points.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using SimulacniJadro;

namespace AnimacniJadroLib
{
    public interface IVozidlo
    {
        double Delka { get; }
        double Sirka { get; }
        void VykreslitVuz(NovyGraphics g, PointF[] okrajoveBody);

       
    }
}
