using System.Collections.Generic;
using System.Drawing;
using SimulacniJadro;

namespace AnimacniJadroLib
{
    /// <summary>
    /// Výhybka pro ovládání a kreslení, složená z kolejí pohledu.
    /// </summary>
    public class VyhybkaView : Vyhybka<PointF, double>
    {
        /// <summary>
        /// Konstruktor výhybky. Základ si koleje zkopíruje do vlastního seznamu.
        /// </summary>
        /// <param name="koleje">Koleje náležící k výhybce.</param>
        public VyhybkaView(List<KolejView> koleje)
            : base(koleje)
        {
        }
    }
}
