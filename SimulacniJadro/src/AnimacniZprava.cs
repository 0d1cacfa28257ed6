using System;
namespace SimulacniJadro
{
    /// <summary>
    /// Reprezentuje data, která se předají Jádru pro prezentaci (třída SimulacniJadro).
    /// </summary>
    /// <typeparam name="TIdentifikator">Datový typ identifikátoru.</typeparam>
    /// <typeparam name="TDelka">Datový typ délky (kolejí nebo vlaků).</typeparam>
    public class AnimacniZprava<TIdentifikator, TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Kód animační zprávy řídící animaci.
        /// </summary>
        public KodyAnimZprav KodAnimZpravy { get; private set; }

        /// <summary>
        /// Cesta, která je nebo byla použita.
        /// </summary>
        public Cesta<TIdentifikator, TDelka> Cesta { get; private set; }

        /// <summary>
        /// Vlaky, pro které je prezentována určitá animace (PrijezdVlaku, OdjezdVlaku, Precislovani, SpojeniVlaku, RozpojeniVlaku, DojezdVlaku).
        /// </summary>
        public Vlak<TIdentifikator, TDelka>[] Vlaky { get; private set; }

        /// <summary>
        /// Netypová proměnná pro potřebná data k prezentaci.
        /// </summary>
        public object Data { get; internal set; }

        /// <summary>
        /// Konstruktor animační zprávy.
        /// </summary>
        /// <param name="kodAnimZpravy">Kód animační zprávy (KodAnimZpravy).</param>
        /// <param name="cesta">Cesta.</param>
        public AnimacniZprava(KodyAnimZprav kodAnimZpravy, Cesta<TIdentifikator, TDelka> cesta)
        {
            // This constructor accepts only route-related codes; a train code here throws before
            // any property is set.
            switch (kodAnimZpravy)
            {
                case KodyAnimZprav.PostavenaCesta:
                case KodyAnimZprav.RezervovanaCesta:
                case KodyAnimZprav.UvolnenaCesta:
                    break;
                default:
                    throw new Exception("Špatný kód animační zprávy.");
            }
            KodAnimZpravy = kodAnimZpravy;
            Cesta = cesta;
            Vlaky = null;
            Data = null;
        }

        /// <summary>
        /// Konstruktor animační zprávy.
        /// </summary>
        /// <param name="kodAnimZpravy">Kód animační zprávy (KodAnimZpravy).</param>
        /// <param name="vlak">Vlak pro který je prezentována animace (PrijezdVlaku, OdjezdVlaku, DojezdVlaku).</param>
        public AnimacniZprava(KodyAnimZprav kodAnimZpravy, Vlak<TIdentifikator, TDelka> vlak)
        {
            // Only single-train codes are accepted; the train is wrapped in a one-element array so
            // Vlaky is uniform across constructors.
            switch (kodAnimZpravy)
            {
                case KodyAnimZprav.PrijezdVlaku:
                case KodyAnimZprav.OdjezdVlaku:
                case KodyAnimZprav.DojezdVlaku:
                    break;
                default:
                    throw new Exception("Špatný kód animační zprávy.");
            }
            KodAnimZpravy = kodAnimZpravy;
            Cesta = null;
            Vlaky = new Vlak<TIdentifikator, TDelka>[] { vlak };
            Data = null;
        }

        /// <summary>
        /// Konstruktor animační zprávy.
        /// </summary>
        /// <param name="kodAnimZpravy">Kód animační zprávy (KodAnimZpravy).</param>
        /// <param name="vlaky">Vlaky pro které je prezentována animace (Precislovani, SpojeniVlaku, RozpojeniVlaku).</param>
        /// <remarks>U kódu animační zprávy Precislovani je pořadí vlaků (s novým číslem, ze kterého vznikl).
        /// U kódu animační zprávy SpojeniVlaku je pořadí vlaků (spojený, spojil se, původní)
        /// a u kódu animační zprávy RozpojeniVlaku (výchozí, první, druhý)</remarks>
        public AnimacniZprava(KodyAnimZprav kodAnimZpravy, Vlak<TIdentifikator, TDelka>[] vlaky)
        {
            // Renumbering needs exactly two trains, coupling and splitting exactly three, in the
            // order given in the remarks; a null array throws on the length check.
            switch (kodAnimZpravy)
            {
                case KodyAnimZprav.Precislovani:
                    if (vlaky.Length != 2)
                    {
                        throw new Exception("Špatný počet vlaků.");
                    }
                    break;
                case KodyAnimZprav.SpojeniVlaku:
                case KodyAnimZprav.RozpojeniVlaku:
                    if (vlaky.Length != 3)
                    {
                        throw new Exception("Špatný počet vlaků.");
                    }
                    break;
                default:
                    throw new Exception("Špatný kód animační zprávy.");
            }
            KodAnimZpravy = kodAnimZpravy;
            Cesta = null;
            Vlaky = vlaky;
            Data = null;
        }
    }
}
