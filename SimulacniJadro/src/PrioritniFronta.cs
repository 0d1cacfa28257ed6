using System;
using System.Collections.Generic;
using System.Linq;

namespace SimulacniJadro
{
    /// <summary>
    /// Reprezentuje prioritní frontu.
    /// </summary>
    /// <typeparam name="TOhodnoceni">Třída, která určuje priority (ohodnocení) prvků ve frontě.</typeparam>
    /// <typeparam name="TData">Třída pro položky ve frontě.</typeparam>
    class PrioritniFronta<TOhodnoceni, TData> where TOhodnoceni : IComparable<TOhodnoceni>
    {
        /// <summary>
        /// Reprezentuje položky fronty.
        /// </summary>
        PFPrvek<TOhodnoceni, TData>[] pole;

        /// <summary>
        /// Uchovává délku seznamu.
        /// </summary>
        public int Pocet { get; private set; }

        /// <summary>
        /// Minimální prvek ihned ve frontě.
        /// </summary>
        public PFPrvek<TOhodnoceni, TData> Minimum
        {
            get
            {
                // An empty queue yields null instead of throwing.
                return Pocet != 0 ? pole[0] : null;
            }
        }

        /// <summary>
        /// Minimální prvek odebraný z fronty.
        /// </summary>
        public PFPrvek<TOhodnoceni, TData> MinimumOdebrat
        {
            get
            {
                // Reading this property removes the element, so even a debugger watch changes the
                // queue.
                return Pocet == 0 ? null : OdebratMinimum();
            }
        }

        /// <summary>
        /// Konstruktor bez prvků.
        /// </summary>
        public PrioritniFronta()
        {
            Pocet = 0;
            pole = new PFPrvek<TOhodnoceni, TData>[3];
        }

        /// <summary>
        /// Konstruktor s prvky.
        /// </summary>
        /// <param name="data">Data pro vytvoření prvků fronty.</param>
        /// <param name="pocatecniOhodnoceni">Všechny prvky ve frontě budou mít stejné ohodnocení.</param>
        public PrioritniFronta(IEnumerable<TData> data, TOhodnoceni pocatecniOhodnoceni)
        {
            // The source is enumerated twice, once to count and once to fill, so it has to give
            // the same items both times.
            Pocet = data.Count();
            // An empty source produces a zero-length array, which Vlozit later grows to three
            // slots.
            pole = new PFPrvek<TOhodnoceni, TData>[Pocet];
            int i = 0;
            foreach (TData d in data)
            {
                pole[i] = new PFPrvek<TOhodnoceni, TData>(pocatecniOhodnoceni, d);
                i++;
            }
        }

        /// <summary>
        /// Vymění prvky ve frontě.
        /// </summary>
        /// <param name="a">Prvek.</param>
        /// <param name="b">Prvek.</param>
        private void Swap(ref PFPrvek<TOhodnoceni, TData> a, ref PFPrvek<TOhodnoceni, TData> b)
        {
            PFPrvek<TOhodnoceni, TData> pom = a;
            a = b;
            b = pom;
        }

        /// <summary>
        /// Probublá zadaný prvek ve frotě nahoru.
        /// </summary>
        /// <param name="k">Pozice prvku pro probublání.</param>
        private void BubbleUp(int k)
        {
            // Parent of index k is (k-1)/2, e.g. index 5 has parent 2; the loop stops at the root
            // or once the parent is not greater.
            while (k > 0 && pole[(int)Math.Floor((k - 1) / 2D)].CompareTo(pole[k]) > 0)
            {
                Swap(ref pole[k], ref pole[(int)Math.Floor((k - 1) / 2D)]);
                k = (int)Math.Floor((k - 1) / 2D);
            }
        }

        /// <summary>
        /// Probublá zadaný prvek ve frontě dolu.
        /// </summary>
        /// <param name="k">Pozice prvku pro probublání.</param>
        private void BubbleDown(int k)
        {
            int i;
            // Only indexes below Pocet/2 have children, e.g. with 7 elements indexes 0 to 2.
            while (k < Math.Floor(Pocet / 2D))
            {
                i = 2 * k + 1;
                // The smaller of the two children is chosen, and the right child only when it
                // exists.
                if (((2 * k) + 2) < Pocet && pole[(2 * k) + 1].CompareTo(pole[(2 * k) + 2]) > 0)
                {
                    i = (2 * k) + 2;
                }
                if (pole[i].CompareTo(pole[k]) < 0)
                {
                    Swap(ref pole[k], ref pole[i]);
                }
                else
                {
                    break;
                }
                k = i;
            }
        }

        /// <summary>
        /// Vybere a odebere minimální prvek z fronty.
        /// </summary>
        /// <returns>Minimální prvek.</returns>
        private PFPrvek<TOhodnoceni, TData> OdebratMinimum()
        {
            PFPrvek<TOhodnoceni, TData> min = pole[0];
            // The last element moves to the root and sinks; its old slot is cleared so the array
            // holds no stale reference.
            pole[0] = pole[Pocet - 1];
            pole[Pocet - 1] = null;
            Pocet--;
            BubbleDown(0);
            return min;
        }

        /// <summary>
        /// Vloží do fronty.
        /// </summary>
        /// <param name="prvek">Prvek pro vložení.</param>
        public void Vlozit(PFPrvek<TOhodnoceni, TData> prvek)
        {
            if (Pocet == pole.Length)
            {
                // Capacity doubles when full, e.g. 3, 6, 12.
                PFPrvek<TOhodnoceni, TData>[] novePole = new PFPrvek<TOhodnoceni, TData>[pole.Length == 0 ? 3 : pole.Length * 2];
                Array.Copy(pole, 0, novePole, 0, Pocet);
                pole = novePole;
            }
            pole[Pocet] = prvek;
            // The new element starts at the old count, which is then incremented, so BubbleUp sees
            // its true position.
            BubbleUp(Pocet++);
        }

        /// <summary>
        /// Změní ohodnocení prvku.
        /// </summary>
        /// <param name="prvek">Prvek jehož se to týká.</param>
        /// <param name="noveOhodnoceni">Nově přikládané ohodnocení prvku.</param>
        public void ZmenitOhodnoceniPrvku(TData prvek, TOhodnoceni noveOhodnoceni)
        {
            // The element is found by a linear search over the whole array with Data.Equals; slots
            // past Pocet are null and an absent item makes the index -1.
            int index = Array.FindIndex(pole, value => value.Data.Equals(prvek));//index hledaného prvku
            int i = pole[index].Ohodnoceni.CompareTo(noveOhodnoceni);
            if (i == 0)
            {
                //zůstává na stejném místě
            }
            else if (i < 0)
            {
                pole[index].Ohodnoceni = noveOhodnoceni;
                BubbleDown(index);
            }
            else
            {
                pole[index].Ohodnoceni = noveOhodnoceni;
                BubbleUp(index);
            }
        }
    }
}
