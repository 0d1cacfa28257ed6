using System.Collections.Generic;
using System.Drawing;
using SimulacniJadro;

namespace AnimacniJadroLib
{
    /// <summary>
    /// Souprava vlaku tvořená strojem a vozy, lokomotiva je první.
    /// </summary>
    public class Souprava
    {
        private List<IVozidlo> seznamVozidel;

        /// <summary>
        /// Vlak, který souprava zobrazuje.
        /// </summary>
        public Vlak<PointF, double> InfoVlaku { get; set; }

        /// <summary>
        /// Vlak je zpožděný, pokud jeho skutečný příjezd je pozdější než plánovaný o více než dobaZpozdeni.
        /// </summary>
        public bool jeZpozdeny
        {
            get { return InfoVlaku != null && InfoVlaku.SkutecnyPrijezd - InfoVlaku.Prijezd > RozhraniAnimace.dobaZpozdeni; }
        }

        public Souprava(List<IVozidlo> vozidla)
        {
            seznamVozidel = vozidla;
        }

        /// <summary>
        /// Vrací vozidlo soupravy na daném pořadí.
        /// </summary>
        public IVozidlo this[int index]
        {
            get { return seznamVozidel[index]; }
        }

        /// <summary>
        /// Vrací počet vozidel soupravy.
        /// </summary>
        public int VratPocet()
        {
            return seznamVozidel.Count;
        }
    }
}
