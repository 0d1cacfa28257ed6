using System;

namespace SimulacniJadro
{
    /// <summary>
    /// Reprezentuje dvojici smer zadaný pro vlak. Obsahuje informace o koleji, odkud jede, kam jede a počáteční a koncové spoje sekvence.
    /// </summary>
    /// <typeparam name="TIdentifikator">Generický parametr pro typ identifikátoru majetku v TU.</typeparam>
    /// <typeparam name="TDelka">Generický parametr pro typ délky kolejí.</typeparam>
    public class SmerData<TIdentifikator, TDelka> 
        where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Pair kolejí, jedna je mající směr <see cref="Odkud"/> a druhá <see cref="Kam"/>
        /// </summary>
        private Pair<Kolej<TIdentifikator, TDelka>> smer;
        /// <summary>
        /// The joint pairs and the middle track are set after construction; until then they are
        /// null.
        /// </summary>
        private Pair<Spoj<TIdentifikator>> odkudSmer;
        private Pair<Spoj<TIdentifikator>> kamSmer;
        private Kolej<TIdentifikator, TDelka> presCo;
        private double prumernaRychlost;
        private TimeSpan dobaPremisteni;

        /// <summary>
        /// Pair kolejí, jedna je mající směr <see cref="Odkud"/> a druhá <see cref="Kam"/>
        /// </summary>
        public Pair<Kolej<TIdentifikator, TDelka>> Smer
        {
            get { return smer; }
            private set { smer = value; }
        }

        /// <summary>
        /// Kolej, která je ve směru Odkud.
        /// </summary>
        public Pair<Spoj<TIdentifikator>> OdkudSmer
        {
            get { return odkudSmer; }
            internal set { odkudSmer = value; }
        }


        /// <summary>
        /// Kolej, která je ve směru Kam.
        /// </summary>
        public Pair<Spoj<TIdentifikator>> KamSmer
        {
            get { return kamSmer; }
            internal set { kamSmer = value; }
        }

        /// <summary>
        /// Kolej, ve směru ODKUD.
        /// </summary>
        public Kolej<TIdentifikator, TDelka> Odkud
        {
            // Odkud and Kam read the pair set in the constructor, which is never replaced
            // afterwards.
            get { return Smer.Prvni; }
        }

        /// <summary>
        /// Kolej, ve směru KAM.
        /// </summary>
        public Kolej<TIdentifikator, TDelka> Kam
        {
            get { return Smer.Druhy; }
        }


        /// <summary>
        /// Kolej, přes kterou to jede.
        /// </summary>
        public Kolej<TIdentifikator, TDelka> PresCo
        {
            get { return presCo; }
            internal set { presCo = value; }
        }


        /// <summary>
        /// Průměrná rychlost vlaku v tomto směru.
        /// </summary>
        public double PrumernaRychlost
        {
            get { return prumernaRychlost; }
            private set { prumernaRychlost = value; }
        }

        /// <summary>
        /// Doba premístění v tomto směru.
        /// </summary>
        public TimeSpan DobaPremisteni
        {
            // Travel time is stored as it was given, not worked out from speed as Cesta does.
            get { return dobaPremisteni; }
            internal set { dobaPremisteni = value; }
        }

        
        /// <summary>
        /// Initializes a new instance of the <see cref="SmerData{TIdentifikator, TDelka}"/> class.
        /// </summary>
        /// <param name="odkud">Kolej odkud vlak vyjíždí.</param>
        /// <param name="kam">Kolej na kterou vjíždí.</param>
        /// <param name="prumernaRychlost">Průměrná rychlost vlaku na tomto směru.</param>
        public SmerData(Kolej<TIdentifikator, TDelka> odkud, Kolej<TIdentifikator, TDelka> kam, double prumernaRychlost)
        {
            this.Smer = new Pair<Kolej<TIdentifikator, TDelka>>(odkud, kam);
            this.PrumernaRychlost = prumernaRychlost;
        }
    }
}
