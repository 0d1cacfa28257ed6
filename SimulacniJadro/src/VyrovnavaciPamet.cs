using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    /// <summary>
    /// Singleton vyrovnávací paměti pro animační zprávy.
    /// </summary>
    /// <typeparam name="TIdentifikator"></typeparam>
    /// <typeparam name="TDelka"></typeparam>
    public sealed class VyrovnavaciPamet<TIdentifikator, TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Fronta animačních zpráv.
        /// </summary>
        Queue<AnimacniZprava<TIdentifikator, TDelka>> frontaZprav;

        /// <summary>
        /// Unikátní instance singletonu vyrovnávací paměti.
        /// </summary>
        static VyrovnavaciPamet<TIdentifikator, TDelka> vyrovnavaciPamet;

        /// <summary>
        /// Privátní kontruktor, vytvoří prázdnou vyrovnávací paměť. 
        /// </summary>
        VyrovnavaciPamet() 
        {
            frontaZprav = new Queue<AnimacniZprava<TIdentifikator, TDelka>>();
        }

        /// <summary>
        /// Vrátí unikátní instanci singletonu vyrovnávací paměti.
        /// </summary>
        /// <returns></returns>
        public static VyrovnavaciPamet<TIdentifikator, TDelka> GetInstanci()
        {
            // Static fields of a generic class exist once per closed type, so each pair of type
            // arguments has its own buffer.
            if (vyrovnavaciPamet == null)
            {
                vyrovnavaciPamet = new VyrovnavaciPamet<TIdentifikator, TDelka>();
            }
            return vyrovnavaciPamet;
        }

        /// <summary>
        /// Počet animačních zpráv ve vyrovnávací paměti.
        /// </summary>
        public int PocetZprav { get { return frontaZprav.Count; } }


        /// <summary>
        /// Vloží animační zprávu do vyrovnávací paměti.
        /// </summary>
        /// <param name="zprava"></param>
        public void VlozitZpravu(AnimacniZprava<TIdentifikator,TDelka> zprava)
        {
            // Messages come out in the order they were put in, so animation replays events in that
            // order.
            frontaZprav.Enqueue(zprava);
        }

        /// <summary>
        /// Vrátí animační zprávu z vyrovnávací paměti.
        /// </summary>
        public AnimacniZprava<TIdentifikator,TDelka> VratZpravu()
        {
            // Dequeue on an empty queue throws InvalidOperationException, so check PocetZprav
            // first.
            return frontaZprav.Dequeue();
        }
    }
}
