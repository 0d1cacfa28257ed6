using System;
using SimulacniJadro;

namespace AnimacniJadroLib
{
    /// <summary>
    /// Delegát zajišťující metodu, která vypíše ze simulačního jádra novou animační zprávu
    /// </summary>
    /// <param name="zprava">Animační zpáva</param>
    /// <param name="aktCasSim">Aktuální čas simulace</param>
    public delegate void VypisAnimZpravy(AnimacniZprava<System.Drawing.PointF, double> zprava, DateTime aktCasSim);
}
