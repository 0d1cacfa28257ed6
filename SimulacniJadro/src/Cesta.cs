using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SimulacniJadro
{
    /// <summary>
    /// Reprezenuje cestu, (linkový seznam kolejí, které spojují dvě místa odjezdu a příjezdu v Traťově úseku).
    /// </summary>
    /// <typeparam name="TIdentifikator">Generický parametr pro typ identifikátoru majetku v TU.</typeparam>
    /// <typeparam name="TDelka">Generický parametr pro typ délky kolejí.</typeparam>
    public class Cesta<TIdentifikator, TDelka> 
        where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Generický seznam obsahující linkový seznam kolejí spojující dvě místa na Tratovém úseku.
        /// </summary>
        private List<KeyValuePair<Kolej<TIdentifikator, TDelka>,Pair<Spoj<TIdentifikator>>>> cesta;
        private Pair<Spoj<TIdentifikator>> posledniSmer;

        private double delkaCesty;
        private double prumernaRychlost;
        private double vzdalenostPremisteni;

        private Vlak<TIdentifikator, TDelka> proVlak;

        /// <summary>
        /// Posledni načtená dvojice spojů. Pokud žádná není načtena, vrací se implicitní implementace <see cref="Pair{Spoj}"/>
        /// </summary>
        public Pair<Spoj<TIdentifikator>> PosledniSmer
        {
            get { return posledniSmer; }
            private set { posledniSmer = value; }
        }

        /// <summary>
        /// První kolej v cestě, při navracení se <see cref="PosledniSmer"/> nastaví na její souřadnice.
        /// </summary>
        internal Kolej<TIdentifikator, TDelka> PrvniKolej
        {
            get
            {
                // An empty path returns null and leaves PosledniSmer as it was.
                if (PocetKoleji == 0)
                {
                    return null;
                }
                else
                {
                    // Reading this property also moves PosledniSmer to the first track, so the
                    // getter has a side effect.
                    PosledniSmer = cesta[0].Value;
                    return cesta[0].Key;
                }
            }
        }

        /// <summary>
        /// Směr první kolej.
        /// </summary>
        internal Pair<Spoj<TIdentifikator>> SmerPrvniKoleje
        {
            get
            {
                if (PocetKoleji == 0)
                {
                    return null;
                }
                else
                {
                    return cesta[0].Value;
                }
            }
        }

        /// <summary>
        /// Poslední kolej v cestě, při navracení se <see cref="PosledniSmer"/> nastaví na její souřadnice.
        /// </summary>
        internal Kolej<TIdentifikator, TDelka> PosledniKolej
        {
            get
            {
                if (PocetKoleji == 0)
                {
                    return null;
                }
                else
                {
                    // Reading this property moves PosledniSmer to the last track.
                    PosledniSmer = cesta[PocetKoleji-1].Value;
                    return cesta[PocetKoleji - 1].Key;
                }
            }
        }

        /// <summary>
        /// Směr poslední koleje.
        /// </summary>
        internal Pair<Spoj<TIdentifikator>> SmerPosledniKoleje
        {
            get
            {
                if (PocetKoleji == 0)
                {
                    return null;
                }
                else
                {
                    return cesta[PocetKoleji - 1].Value;
                }
            }
        }

        /// <summary>
        /// Počet kolejí v cestě.
        /// </summary>
        public int PocetKoleji
        {
            get
            {
                return cesta.Count;
            }
        }

        /// <summary>
        /// Délka cesty.
        /// </summary>
        internal double DelkaCesty
        {
            get { return delkaCesty; }
            private set { delkaCesty = value; }
        }

        /// <summary>
        /// Průměrná rychlost cesty.
        /// </summary>
        public double PrumernaRychlost
        {
            get { return prumernaRychlost; }
            internal set { prumernaRychlost = value; }
        }

        /// <summary>
        /// Vzdálenost, kterou vlak v cestě urazí až po bod zastavení.
        /// </summary>
        public double VzdalenostPremisteni
        {
            get { return vzdalenostPremisteni; }
            internal set { vzdalenostPremisteni = value; }
        }

        /// <summary>
        /// Doba premístění v cestě.
        /// </summary>
        public TimeSpan DobaPremisteni
        {
            get
            {
                // Speed is in km/h and divided by 3.6 to give m/s, e.g. 1800 m at 36 km/h gives
                // 1800 / 10 = 180 s. Zero speed gives infinity or NaN, which the int cast does not
                // handle sensibly.
                int vterinyPremisteni = (int)Math.Round(this.VzdalenostPremisteni / (this.PrumernaRychlost / 3.6));

                return new TimeSpan(0, 0, vterinyPremisteni);
            }
        }

        /// <summary>
        /// Koleje, obsažené v cestě.
        /// </summary>
        public IEnumerable<Kolej<TIdentifikator, TDelka>> Koleje
        {
            get
            {
                foreach (var item in cesta)
                {
                    // PosledniSmer follows the enumeration, so after a full pass it holds the
                    // direction of the last track.
                    PosledniSmer = item.Value;

                    yield return item.Key;
                }
                yield break;
            }
        }

        /// <summary>
        /// Vlak, pro který tato cesta platí.
        /// </summary>
        public Vlak<TIdentifikator,TDelka> ProVlak
        {
            get { return proVlak; }
            internal set { proVlak = value; }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="Cesta{TIdentifikator, TDelka}"/> class.
        /// </summary>
        public Cesta()
        {
            cesta = new List<KeyValuePair<Kolej<TIdentifikator, TDelka>, Pair<Spoj<TIdentifikator>>>>();
        }

        /// <summary>
        /// Konstruktor pro příkaz Clone
        /// </summary>
        /// <param name="cestaPuvodni">Cesta, která se klonuje</param>
        public Cesta(Cesta<TIdentifikator, TDelka> cestaPuvodni)
        {
            // The tracks are shared, but each joint pair is copied, so swapping a direction on the
            // copy leaves the original as it was.
            cesta = cestaPuvodni.cesta.ConvertAll(k => new KeyValuePair<Kolej<TIdentifikator, TDelka>, Pair<Spoj<TIdentifikator>>>(k.Key, new Pair<Spoj<TIdentifikator>>(k.Value.Prvni, k.Value.Druhy)));
            ProVlak = cestaPuvodni.ProVlak;
            PrumernaRychlost = cestaPuvodni.PrumernaRychlost;
            DelkaCesty = cestaPuvodni.DelkaCesty;
            VzdalenostPremisteni = cestaPuvodni.VzdalenostPremisteni;
            // PosledniSmer points at the copy's own pair for the same track.
            int i = cestaPuvodni.cesta.FindIndex(k => (object)k.Value == (object)cestaPuvodni.PosledniSmer);
            PosledniSmer = i < 0 ? cestaPuvodni.PosledniSmer : cesta[i].Value;
        }

        /// <summary>
        /// Přidá kolej do cesty.
        /// </summary>
        /// <param name="kolej">Kolej, která se ukládá do cesty.</param>
        public void Pridat(Kolej<TIdentifikator, TDelka> kolej, Pair<Spoj<TIdentifikator>> smer)
        {
            cesta.Add(new KeyValuePair<Kolej<TIdentifikator, TDelka>, Pair<Spoj<TIdentifikator>>>(kolej, smer));
            // Routes are built from their end backwards, so the first track added is the last one.
            if ((object)PosledniSmer == null) PosledniSmer = smer;

            // Length is added up as each track comes in; reversing the path never changes it.
            DelkaCesty = DelkaCesty + kolej.Delka.ToDouble(new CultureInfo("cs-CZ"));
        }

        /// <summary>
        /// Přidá kolej do cesty.
        /// </summary>
        /// <param name="kolej">Kolej, která se ukládá do cesty.</param>
        public void Pridat(Kolej<TIdentifikator, TDelka> kolej, Spoj<TIdentifikator> spojA, Spoj<TIdentifikator> spojB )
        {
            Pridat(kolej, new Pair<Spoj<TIdentifikator>>(spojA, spojB));
        }

        /// <summary>
        /// Obrátí cestu, tedy vymění pořadí kolejí a smery spojů v nich.
        /// </summary>
        public void ObratitCestu()
        {
            cesta.Reverse();
            for (int i = 0; i < cesta.Count; i++)
            {
                // Swap acts on the stored Pair itself; a copy made by the copy constructor holds
                // pairs of its own.
                cesta[i].Value.Swap();
            }
        }

        /// <summary>
        /// Obráti pořadí kolejí.
        /// </summary>
        public void ObratitKoleje()
        {
            cesta.Reverse();
        }

        /// <summary>
        /// Obráti jen směry kolejí – asi se nebude používat.
        /// </summary>
        public void ObratitSmerKoleji()
        {
            for (int i = 0; i < cesta.Count; i++)
            {
                cesta[i].Value.Swap();
            }
        }


        /// <summary>
        /// Vypočítává, jak dlouhá je cesta po bod zastavení. Tato metoda byla vymyšlená opožděně, tak předpokládám, že se využije její implementace už ve vlastních metodách.
        /// </summary>
        /// <param name="cesta">Cesta.</param>
        /// <returns>Delka cesty po Bod zastavení vlaku.</returns>
        public static double VypocetVzdalenostiPoBodZastaveni(Cesta<TIdentifikator, TDelka> cesta)
        {
            double vzdalenost = 0;
            int i = 0;
            foreach (KeyValuePair<Kolej<TIdentifikator, TDelka>, Pair<Spoj<TIdentifikator>>> item in cesta.cesta)
            {

                // Every track except the last is counted at its full length.
                if (i < cesta.cesta.Count - 1)
                {
                    vzdalenost = vzdalenost + item.Key.Delka.ToDouble(new CultureInfo("cs-CZ"));
                }
                else
                {
                    // On the last track, the joint the train enters by decides which stopping
                    // point applies; a stopping point of zero means none, and the full length is
                    // used.
                    if (item.Value.Prvni == item.Key.Odkud && item.Key.BodZastaveniOdkudKam.ToDouble(new CultureInfo("cs-CZ")) != 0)
                    {
                        vzdalenost = vzdalenost + item.Key.BodZastaveniOdkudKam.ToDouble(new CultureInfo("cs-CZ"));
                    }
                    else if (item.Value.Prvni == item.Key.Kam && item.Key.BodZastaveniKamOdkud.ToDouble(new CultureInfo("cs-CZ")) != 0)
                    {
                        vzdalenost = vzdalenost + item.Key.BodZastaveniKamOdkud.ToDouble(new CultureInfo("cs-CZ"));
                    }
                    else
                    {
                        vzdalenost = vzdalenost + item.Key.Delka.ToDouble(new CultureInfo("cs-CZ"));
                    }
                }
                i++;
            }
            return vzdalenost;
        }

        public override string ToString()
        {
            string str = "[Pro vlak: " + ProVlak.ToString() + ", Delka=" + DelkaCesty + ","
                       + " Vzd.premisťování=" + VzdalenostPremisteni + ",Pr.rychlost=" + PrumernaRychlost + ", Doba přemisť=" + DobaPremisteni + "]" + "\t{";


            // Enumerating Koleje here moves PosledniSmer, so printing the path changes its state.
            foreach (var item in this.Koleje)
            {
                str += item.Oznaceni + ";";
            }

            str += "}";
            return str;
        }

    }
}
