/*
 * Holds two values of one type that can be swapped in place, compared member by member with ==,
 * and printed as {first;second}.
 */
using System;

namespace SimulacniJadro
{
    /// <summary>
    /// Třída, která obsahuje dvojici prvků stejného typu
    /// </summary>
    public class Pair<Typ>
    {
        /// <summary>
        /// První prvek třídy
        /// </summary>
        public Typ Prvni {get; set;}
        /// <summary>
        /// Druhý prvek třídy
        /// </summary>
        public Typ Druhy {get; set;}

        public Pair(Typ prvni, Typ druhy)
        {
            Prvni = prvni;
            Druhy = druhy;
        }

        public void Swap()
        {
            Typ temp = Prvni;
            Prvni = Druhy;
            Druhy = temp;
        }

        /// <summary>
        /// Swaps two caller variables passed by ref and leaves every Pair instance unchanged.
        /// </summary>
        public static void Swap(ref Typ prvni, ref Typ druhy)
        {
            Typ temp = prvni;
            prvni = druhy;
            druhy = temp;
        }

        public static bool operator ==(Pair<Typ> levy, Pair<Typ> pravy)
        {
            // Both pairs and levy's two members must be non-null, because Equals is called on
            // levy.Prvni and levy.Druhy.
            if(levy.Prvni.Equals(pravy.Prvni) && levy.Druhy.Equals(pravy.Druhy))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public static bool operator !=(Pair<Typ> levy, Pair<Typ> pravy)
        {
            return !(levy == pravy);
        }

        /// <returns>true, pokud jde o tutéž instanci, jinak false</returns>
        public override bool Equals(object obj)
        {
            return this == (object)obj;
        }

        public override int GetHashCode()
        {
            // The inherited hash goes with Equals, which compares identity.
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // A Pair of 1 and 2 prints as {1;2}.
            return "{"+Prvni.ToString()+";"+Druhy.ToString()+"}";
        }
    }
}
