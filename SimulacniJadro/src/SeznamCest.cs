using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    /// <summary>
    /// Reprezentuje seznam aktuální postavených cest v systému.
    /// </summary>
    /// <typeparam name="TIdentifikator">>Datový typ identifikátoru.</typeparam>
    /// <typeparam name="TDelka">Datový typ délky (kolejí nebo vlaků).</typeparam>
    public class SeznamCest<TIdentifikator, TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Obsahuje aktuální postavené cesty v systému.
        /// </summary>
        Dictionary<Vlak<TIdentifikator, TDelka>, Cesta<TIdentifikator, TDelka>> seznamCest = new Dictionary<Vlak<TIdentifikator, TDelka>, Cesta<TIdentifikator, TDelka>>();

        /// <summary>
        /// Vrací seznam postavených cest v systému.
        /// </summary>
        public IEnumerable<Cesta<TIdentifikator, TDelka>> PostaveneCesty()
        {
            foreach (Cesta<TIdentifikator, TDelka> cesta in seznamCest.Values)
            {
                yield return cesta;
            }
        }

        /// <summary>
        /// Přidá cestu do seznamu postavených cest v systému.
        /// </summary>
        /// <param name="cesta">cesta pro přidání.</param>
        internal void PridatCestu(Cesta<TIdentifikator, TDelka> cesta)
        {
            // Each train may hold only one built route; adding a second route for the same train
            // throws from the dictionary.
            seznamCest.Add(cesta.ProVlak, cesta);
        }

        /// <summary>
        /// Odebere zadanou cestu postavenou pro zadaný vlak ze seznamu postavených cest v systému.
        /// </summary>
        /// <param name="proVlak">Vlak pro který je cesta postavena.</param>
        /// <returns>Odebraná cesta</returns>
        internal Cesta<TIdentifikator, TDelka> OdebratCestu(Vlak<TIdentifikator, TDelka> proVlak)
        {
            Cesta<TIdentifikator, TDelka> cesta = null;
            // Removing a route for a train that has none returns null rather than throwing.
            if (seznamCest.TryGetValue(proVlak, out cesta))
                seznamCest.Remove(proVlak);
            return cesta;
        }

        /// <summary>
        /// Vrací zadanou cestu postavenou pro zadaný vlak.
        /// </summary>
        /// <param name="proVlak">Vlak pro který je cesta postavena.</param>
        /// <returns>Vrácená cesta</returns>
        public Cesta<TIdentifikator, TDelka> ZiskatCestu(Vlak<TIdentifikator, TDelka> proVlak)
        {
            Cesta<TIdentifikator, TDelka> cesta = null;
            seznamCest.TryGetValue(proVlak, out cesta);
            return cesta;
        }
    }
}
