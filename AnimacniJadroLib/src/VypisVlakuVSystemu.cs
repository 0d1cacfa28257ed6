using System;
using System.Collections.Generic;
using SimulacniJadro;

namespace AnimacniJadroLib
{
    /// <summary>
    /// Delegát zajišťující metodu, která vypíše ze simulčního jádra všechny vlaky v systému
    /// </summary>
    /// <param name="vlaky">Soupis vlaků</param>
    /// <param name="aktCasSim">Aktální čas simulace</param>
    public delegate void VypisVlakuVSystemu(IEnumerable<Vlak<System.Drawing.PointF, double>> vlaky, DateTime aktCasSim);
}
