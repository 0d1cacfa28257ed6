/*
 * Wraps any payload with a comparable score and orders such pairs by the score alone, so a
 * priority queue can key a message or train by a DateTime.
 */
using System;

namespace SimulacniJadro
{
    internal class PFPrvek<TOhodnoceni, TData> : IComparable<PFPrvek<TOhodnoceni, TData>>
        where TOhodnoceni : IComparable<TOhodnoceni>
    {
        // Vnitrni data --------------------------------
        private TOhodnoceni ohodnoceni;
        private TData data;
        // Zpristupneni dat
        public TOhodnoceni Ohodnoceni { get { return ohodnoceni; } set { ohodnoceni = value; } }
        public TData Data { get { return data; } set { data = value; } }
        // ---------------------------------------------
        // Kontruktor ----------------------------------

        public PFPrvek(TOhodnoceni ohodnoceni, TData data)
        {
            this.Ohodnoceni = ohodnoceni;
            this.Data = data;
        }
        // ---------------------------------------------       

        public int CompareTo(PFPrvek<TOhodnoceni, TData> other)
        {
            // Only Ohodnoceni is compared, never Data, and any negative or positive result is
            // normalised to -1 or +1.
            if (this.Ohodnoceni.CompareTo(other.Ohodnoceni) < 0)
                return -1;
            else if (this.Ohodnoceni.CompareTo(other.Ohodnoceni) == 0)
                return 0;
            else
                return +1;
        }
    }
}
