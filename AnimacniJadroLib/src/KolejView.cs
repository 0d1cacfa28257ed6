using System.Drawing;
using SimulacniJadro;

namespace AnimacniJadroLib
{
    /// <summary>
    /// Parametrizovaný potomek koleje, inicializace koleje na souřadnicích
    /// </summary>
    public class KolejView : Kolej<PointF, double>
    {
        /// <summary>
        /// pomocná proměnna na znak, je-li kolej ohnutá v pohledu !!!
        /// </summary>
        private bool _jeOhnuta;
        /// <summary>
        /// The angle is computed only once, in inicializace, from Odkud to Kam. It is not updated
        /// if the endpoints change later.
        /// </summary>
        private double _uhel;
        private PointF[] pomBody;

        /// <summary>
        /// Ohnutost koleje
        /// </summary>
        public bool JeOhnuta
        {
            get { return _jeOhnuta; }
            set { _jeOhnuta = value; }
        }

        /// <summary>
        /// Úhel sklonu koleje - směr obsazování
        /// </summary>
        public double Uhel
        {
            get { return _uhel; }
            private set { _uhel = value; }
        }

        public PointF[] PomBody
        {
            get { return pomBody; }
            set { pomBody = value; }
        }

        /// <summary>
        /// metoda pro inicializaci pro kolej bez vyhýbky
        /// </summary>
        private void inicializace()
        {
            JeOhnuta = false;
            // Two empty points are allocated here. Their contents are set only through the PomBody
            // setter.
            pomBody = new PointF[2];
            GeometFce g = new GeometFce();
            // The base constructor has already stored the length as the distance between the two
            // joints. The angle uses the same joints, taken in the same Odkud-to-Kam order.
            _uhel = g.UhelAB_R(this.Odkud.Identifikator, this.Kam.Identifikator);
        }

        /// <summary>
        /// konstruktor kolejnice pro inicializaci koleje
        /// </summary>
        /// <param name="poc"></param>
        /// <param name="kon"></param>
        public KolejView(Spoj<PointF> poc, Spoj<PointF> kon)
            : base(poc, kon, new GeometFce().VratVelikost(poc.Identifikator, kon.Identifikator))
        {
            //inicializace param koleje
            inicializace();
        }

        /// <summary>
        /// pro využití v pohledu a vytvořeném editoru koleje
        /// </summary>
        /// <returns></returns>
        public PointF GetPocatekKoleje()
        {
            return Odkud.Identifikator;
        }
        /// <summary>
        /// dtto - viz GetPocatekKoleje
        /// </summary>
        /// <returns></returns>
        public PointF GetKonecKoleje()
        {
            return Kam.Identifikator;
        }

        /// <summary>
        /// metoda pomocí nahrazení použita v potomcích, aby neměly parametr jako celek
        /// </summary>
        /// <param name="bod"></param>
        /// <returns></returns> 
        public static Spoj<PointF> VytvorSpoj(PointF bod)
        {
            // A new joint is created for every call. Two calls with the same point give two
            // separate joints, not a shared one.
            return new Spoj<PointF>(bod);
        }

    }

}
