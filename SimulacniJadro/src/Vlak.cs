/*
 * A train in the simulation. It holds planned and actual arrival and departure times, several
 * track references, a planned and an actual length, and a list of constraints that link it to
 * other trains. The train number, actual times, actual length and assigned track have internal
 * setters, so only code in the same assembly can change them. SouvisejiciVlaky derives the related
 * trains from the constraints each time it is read, and ToString prints all of this on one line.
 */
using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    /// <summary>
    /// This class only stores and prints TDelka values. The IComparable and IConvertible
    /// constraints let other code compare or convert lengths.
    /// </summary>
    public class Vlak<TIdentifikator, TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        #region Přístup k datům

        /// <summary>
        /// The setter is internal, so outside the assembly the number can be fixed only through the
        /// constructor.
        /// </summary>
        public string CisloVlaku { get; internal set; }

        public string Druh { get; set; }

        #region Naplánované časy

        /// <summary>
        /// Null means no planned time. ToString then prints it as an empty string.
        /// </summary>
        private DateTime? prijezd;

        public DateTime? Prijezd
        {
            get { return prijezd; }
            set { prijezd = value; }
        }

        private DateTime? odjezd;

        public DateTime? Odjezd
        {
            get { return odjezd; }
            set { odjezd = value; }
        }

        #endregion

        #region Skutečné časy

        /// <summary>
        /// This stays null until code in the assembly records the actual arrival.
        /// </summary>
        private DateTime? skutecnyPrijezd;

        public DateTime? SkutecnyPrijezd
        {
            get { return skutecnyPrijezd; }
            internal set { skutecnyPrijezd = value; }
        }

        private DateTime? skutecnyOdjezd;

        public DateTime? SkutecnyOdjezd
        {
            get { return skutecnyOdjezd; }
            internal set { skutecnyOdjezd = value; }
        }

        #endregion

        /// <summary>
        /// ToString reads Kolej.Oznaceni without a null check, so Kolej must be set before the
        /// train is printed.
        /// </summary>
        public Kolej<TIdentifikator, TDelka> Kolej { get; set; }

        /// <summary>
        /// The arrival and departure tracks may be null. ToString shows a missing track as "#".
        /// </summary>
        public Kolej<TIdentifikator, TDelka> PrijezdovaKolej { get; set; }

        public Kolej<TIdentifikator, TDelka> OdjezdovaKolej { get; set; }

        /// <summary>
        /// Kolej, která je momentlálně komponentem [Určení koleje] vyhrazena tomuto vlaku.
        /// </summary>
        public Kolej<TIdentifikator, TDelka> PridelenaKolej { get; internal set; }

        #region Délka

        private TDelka delka;

        public TDelka Delka
        {
            get { return delka; }
            set 
            { 
                delka = value;
                // Setting the planned length also resets the actual length, so any adjusted
                // SkutecnaDelka must be written after Delka.
                SkutecnaDelka = value;
            }
        }

        /// <summary>
        /// Delka's setter also writes this value. A later assignment here records the real length
        /// without changing the planned one.
        /// </summary>
        public TDelka SkutecnaDelka { get; internal set; }

        #endregion

        private string nazev;

        public string Nazev
        {
            get { return nazev; }
            set { nazev = value; }
        }

        /// <summary>
        /// Built fresh on every read from Omezeni; adding to the returned list does not change the
        /// train's links.
        /// </summary>
        public SingleList<Vlak<TIdentifikator, TDelka>> SouvisejiciVlaky
        {
            get
            {
                SingleList<Vlak<TIdentifikator, TDelka>> souvisejici = new SingleList<Vlak<TIdentifikator, TDelka>>();

                foreach (var o in Omezeni)
                {
                    switch (o.Operace)
                    {
                        // Only the element at index 0 is added, so VlakyOperace must hold at least
                        // one train for a renumbering constraint.
                        case OperaceVlak.Precislovani:
                            {
                                // jen druhý vlak
                                souvisejici.Add(o.VlakyOperace[0]);
                                break;
                            }
                        // Joining and splitting are handled the same way. Operation values that
                        // are not listed add nothing to the result.
                        case OperaceVlak.Spojeni:
                        case OperaceVlak.Rozpojeni:
                            {
                                // oba vlaky kromě this
                                foreach (var v in o.VlakyOperace)
                                {
                                    // Reference comparison, so the current train is excluded even
                                    // when it appears in the operation's train list.
                                    if (v != this)
                                    {
                                        souvisejici.Add(v);
                                    }
                                }
                                break;
                            }
                    }

                    
                }

                return souvisejici;
            }
        }

        private List<OmezeniVlaku<TIdentifikator, TDelka>> omezeni;

        public List<OmezeniVlaku<TIdentifikator, TDelka>> Omezeni
        {
            get { return omezeni; }
            set { omezeni = value; }
        }

        #endregion

        #region Konstrukce

        /// <summary>
        /// The constructor assigns through Delka's setter, so SkutecnaDelka starts equal to delka.
        /// Druh, Nazev, PridelenaKolej and both actual times keep their defaults.
        /// </summary>
        public Vlak(string cisloVlaku, TDelka delka, DateTime? prijezd, DateTime? odjezd, Kolej<TIdentifikator, TDelka> prijezdovaKolej, Kolej<TIdentifikator, TDelka> kolej, Kolej<TIdentifikator, TDelka> odjezdovaKolej)
        {
            this.CisloVlaku = cisloVlaku;
            this.Delka = delka;
            this.Prijezd = prijezd;
            this.Odjezd = odjezd;
            this.PrijezdovaKolej = prijezdovaKolej;
            this.Kolej = kolej;
            this.OdjezdovaKolej = odjezdovaKolej;

            // Starts empty so SouvisejiciVlaky can enumerate without a null check; assigning null
            // later makes that getter throw.
            this.Omezeni = new List<OmezeniVlaku<TIdentifikator, TDelka>>();
        }

        #endregion

        #region Metody

        /// <summary>
        /// For example, train "123" with no actual times, no arrival track, main track A and
        /// departure track B prints as "{123: [arrival ()] [departure ()]; Délka(skutečná délka):
        /// 300(300)   # -&gt; A -&gt; B}". A " [Přidělená kolej: …]" part appears only when a track
        /// has been assigned.
        /// </summary>
        public override string ToString()
        {
            return "{" +
                CisloVlaku + ": " +
                "[" + Prijezd.ToString() + " (" + SkutecnyPrijezd.ToString() + ")] " +
                "[" + Odjezd.ToString() + " (" + SkutecnyOdjezd.ToString() + ")]; " +
                "Délka(skutečná délka): " + Delka + "(" + SkutecnaDelka + ")   " +
                (PrijezdovaKolej != null ? PrijezdovaKolej.Oznaceni : "#") + " -> " +
                Kolej.Oznaceni + (PridelenaKolej != null ? " [Přidělená kolej: " + PridelenaKolej.Oznaceni + "]" : "") + " -> " +
                (OdjezdovaKolej != null ? OdjezdovaKolej.Oznaceni : "#") +
                "}";
        }

        #endregion
    }
}
