using System;

namespace SimulacniJadro
{
    /// <summary>
    /// Drozi definici hrany v grafu kolejiste.
    /// Představuje jeden smyslorový úsek.
    /// </summary>
    public class Kolej<TIdentifikator, TDelka>
        where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Určuje délku koleje reprezentované hranou.
        /// </summary>
        public TDelka Delka
        {
            // Both directed edges always share one length, so a length set here applies both ways.
            get { return this.hranaA.Ohodnoceni; }
            set
            {
                this.hranaA.Ohodnoceni = value;
                this.hranaB.Ohodnoceni = value;
            }
        }
        /// <summary>
        /// Kratší identifikace pro tuto kolej.
        /// </summary>
        public string Oznaceni { get; set; }
        /// <summary>
        /// Určuje obsazenost koleje vlakem.
        /// </summary>
        public bool Obsazena { get; internal set; }
        /// <summary>
        /// Seznam vlaků kteří chtějí projíšdět koleji.
        /// </summary>
        public SingleList<Vlak<TIdentifikator, TDelka>> Rezervace 
        {
            get { return this.rezervace; }
        }
        /// <summary>
        /// Odkud začínají koleje.
        /// </summary>
        public Spoj<TIdentifikator> Odkud 
        {
            // Odkud and Kam follow edge A; edge B runs the other way.
            get { return (Spoj<TIdentifikator>)this.hranaA.Odkud; }
        }
        /// <summary>
        /// Kam vedou koleje.
        /// </summary>
        public Spoj<TIdentifikator> Kam 
        {
            get { return (Spoj<TIdentifikator>)this.hranaA.Kam; }
        }
        /// <summary>
        /// Bod na koleji od kterého může vlak zastavit.
        /// Vzdálenost od začátku nebo konce koleje.
        /// </summary>
        public TDelka BodZastaveniOdkudKam
        {
            get { return this.bodZastaveniOdkudKam; }
            // Stopping points are clamped to the range 0 to Delka: above Delka becomes Delka,
            // below zero becomes the default value. A zero point is read elsewhere as having no
            // stopping point. Example: length 300, value 350 gives 300.
            set
            {
                if ((value.ToDouble(new System.Globalization.CultureInfo("cs-CZ")) >= 0) &&
                    (value.ToDouble(new System.Globalization.CultureInfo("cs-CZ")) <= this.Delka.ToDouble(new System.Globalization.CultureInfo("cs-CZ"))))
                {
                    this.bodZastaveniOdkudKam = value;
                }
                else if (value.ToDouble(new System.Globalization.CultureInfo("cs-CZ")) > this.Delka.ToDouble(new System.Globalization.CultureInfo("cs-CZ")))
                {
                    this.bodZastaveniOdkudKam = this.Delka;
                }
                else
                {
                    this.bodZastaveniOdkudKam = default(TDelka);
                }
            }
        }
        /// <summary>
        /// Bod na koleji od kterého může vlak zastavit.
        /// Vzdálenost od začátku nebo konce koleje.
        /// </summary>
        public TDelka BodZastaveniKamOdkud
        {
            get { return this.bodZastaveniKamOdkud; }
            set
            {
                if ((value.ToDouble(new System.Globalization.CultureInfo("cs-CZ")) >= 0) &&
                    (value.ToDouble(new System.Globalization.CultureInfo("cs-CZ")) <= this.Delka.ToDouble(new System.Globalization.CultureInfo("cs-CZ"))))
                {
                    this.bodZastaveniKamOdkud = value;
                }
                else if (value.ToDouble(new System.Globalization.CultureInfo("cs-CZ")) > this.Delka.ToDouble(new System.Globalization.CultureInfo("cs-CZ")))
                {
                    this.bodZastaveniKamOdkud = this.Delka;
                }
                else
                {
                    this.bodZastaveniKamOdkud = default(TDelka);
                }
            }
        }
        /// <summary>
        /// Určuje výhybku, ke které koleje přísluší.
        /// </summary>
        public Vyhybka<TIdentifikator, TDelka> PrislusnostKVyhybce { get; set; }

        private TDelka bodZastaveniOdkudKam = default(TDelka);
        private TDelka bodZastaveniKamOdkud = default(TDelka);

        /// <summary>
        /// Seznam vlaků kteří chtějí projíšdět kolejí.
        /// </summary>
        private SingleList<Vlak<TIdentifikator, TDelka>> rezervace = new SingleList<Vlak<TIdentifikator, TDelka>>();

        /// <summary>
        /// Hrana z odkud kam.
        /// </summary>
        internal Hrana<TIdentifikator, TDelka> hranaA { get; private set; }
        /// <summary>
        /// Hrana z kam odkud.
        /// </summary>
        internal Hrana<TIdentifikator, TDelka> hranaB { get; private set; }

        /// <summary>
        /// Konstruktor výchozí.
        /// </summary>
        /// <param name="odkud">Vrchol odkud hrana začíná.</param>
        /// <param name="kam">Vrchol kam hrana vede.</param>
        /// <param name="delka">Délka hrany.</param>
        public Kolej(Spoj<TIdentifikator> odkud, Spoj<TIdentifikator> kam, TDelka delka)
        {
            // Each track is two directed graph edges so routes may pass it either way; both point
            // back to this track.
            this.hranaA = new Hrana<TIdentifikator, TDelka>(odkud, kam, delka, this);
            this.hranaB = new Hrana<TIdentifikator, TDelka>(kam, odkud, delka, this);
            this.PrislusnostKVyhybce = null;
            this.bodZastaveniOdkudKam = default(TDelka);
            this.bodZastaveniKamOdkud = default(TDelka);
        }

        /// <summary>
        /// Reprezentace koleje grafem.
        /// </summary>
        /// <returns>Kolej reprezentovaná grafem.</returns>
        public override string ToString()
        {
            return "{" + this.Oznaceni + ": délka=" + this.Delka + ", Obsazená: " + (this.Obsazena ? "ano" : "ne")
                   + ", Rezervovaná: " + this.RezervaceToString() + "}";
        }

        /// <summary>
        /// Reprezentace rezervace grafem.
        /// </summary>
        /// <returns>Rezervace reprezentovaná grafem.</returns>
        private string RezervaceToString()
        {
            // Returns "ne" when nobody has reserved the track, otherwise the trains separated by
            // semicolons.
            string vysledek = "ne";

            if (this.Rezervace.Count > 0)
            {
                vysledek = "[";

                foreach (Vlak<TIdentifikator, TDelka> vlak in this.Rezervace)
                {
                    vysledek += vlak.ToString() + ";";
                }

                vysledek += "]";
            }

            return vysledek;
        }

        /// <summary>
        /// Určuje ke které koleji tato kolej přísluší.
        /// </summary>
        public Kolej<TIdentifikator, TDelka> SouvisejiciKolej { get; set; }
    }
}
