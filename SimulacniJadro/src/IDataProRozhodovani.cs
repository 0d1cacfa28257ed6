using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    /// <summary>
    /// Rozhraní pro data potřebná pro rozhodování agentů.
    /// </summary>
    /// <typeparam name="TIdentifikator"></typeparam>
    /// <typeparam name="TDelka"></typeparam>
    public interface IDataProRozhodovani<TIdentifikator, TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Vrací seznam všech vlaků.
        /// </summary>
        IEnumerable<Vlak<TIdentifikator, TDelka>> VsechnyVlaky { get; }

        /// <summary>
        /// Vrací seznam všech kolejí v infrastruktuře traťové části.
        /// </summary>
        IEnumerable<Kolej<TIdentifikator, TDelka>> Koleje { get; }

        /// <summary>
        /// Vrací seznam všech výhybek v infrastruktuře traťové části.
        /// </summary>
        IEnumerable<Vyhybka<TIdentifikator, TDelka>> Vyhybky { get; }

        /// <summary>
        /// Vrací seznam všech obsazených kolejí v infrastruktuře traťové části.
        /// </summary>
        IEnumerable<Kolej<TIdentifikator, TDelka>> ObsazeneKoleje { get; }

        /// <summary>
        /// Vrací seznam všech rezervovaných kolejí v infrastruktuře traťové části.
        /// </summary>
        IEnumerable<Kolej<TIdentifikator, TDelka>> RezervovaneKoleje { get; }

        /// <summary>
        /// Vrací seznam všech volných kolejí v infrastruktuře traťové části.
        /// </summary>
        IEnumerable<Kolej<TIdentifikator, TDelka>> VolneKoleje { get; }

        /// <summary>
        /// Vrací seznam všech obsazených výhybek v infrastruktuře traťové části.
        /// </summary>
        IEnumerable<Vyhybka<TIdentifikator, TDelka>> ObsazeneVyhybky { get; }

        /// <summary>
        /// Vrací seznam všech rezervovaných výhybek v infrastruktuře traťové části.
        /// </summary>
        IEnumerable<Vyhybka<TIdentifikator, TDelka>> RezervovaneVyhybky { get; }

        /// <summary>
        /// Vrací seznam všech volných výhybek v infrastruktuře traťové části.
        /// </summary>
        IEnumerable<Vyhybka<TIdentifikator, TDelka>> VolneVyhybky { get; }

        /// <summary>
        /// Najde kolej v infrastruktuře traťové části.
        /// </summary>
        /// <param name="oznaceni">Označení hledané koleje.</param>
        /// <returns></returns>
        Kolej<TIdentifikator, TDelka> NajitKolej(string oznaceni);

        /// <summary>
        /// Najde výhybku v infrastruktuře traťové části.
        /// </summary>
        /// <param name="oznaceni">Označení hledané výhybky.</param>
        /// <returns></returns>
        Vyhybka<TIdentifikator, TDelka> NajitVyhybku(string oznaceni);
    }
}
