using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    /// <summary>
    /// Zpřístupňuje data potřebná pro rozhodování agentů.
    /// </summary>
    /// <typeparam name="TIdentifikator"></typeparam>
    /// <typeparam name="TDelka"></typeparam>
    public class DataProRozhodovani<TIdentifikator, TDelka> : IDataProRozhodovani<TIdentifikator,TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Vrací seznam všech vlaků.
        /// </summary>
        public IEnumerable<Vlak<TIdentifikator, TDelka>> VsechnyVlaky { get { return StavovyProstor<TIdentifikator,TDelka>.Instance.Vlaky.VsechnyVlaky; } }

        /// <summary>
        /// Vrací seznam všech kolejí v infrastruktuře traťové části.
        /// </summary>
        public IEnumerable<Kolej<TIdentifikator, TDelka>> Koleje { get { return StavovyProstor<TIdentifikator,TDelka>.Instance.Infrastruktura.Koleje; } }

        /// <summary>
        /// Vrací seznam všech výhybek v infrastruktuře traťové části.
        /// </summary>
        public IEnumerable<Vyhybka<TIdentifikator, TDelka>> Vyhybky { get { return StavovyProstor<TIdentifikator,TDelka>.Instance.Infrastruktura.Vyhybky; } }

        /// <summary>
        /// Vrací seznam všech obsazených kolejí v infrastruktuře traťové části.
        /// </summary>
        public IEnumerable<Kolej<TIdentifikator, TDelka>> ObsazeneKoleje { get { return StavovyProstor<TIdentifikator,TDelka>.Instance.Infrastruktura.ObsazeneKoleje; } }

        /// <summary>
        /// Vrací seznam všech rezervovaných kolejí v infrastruktuře traťové části.
        /// </summary>
        public IEnumerable<Kolej<TIdentifikator, TDelka>> RezervovaneKoleje { get { return StavovyProstor<TIdentifikator,TDelka>.Instance.Infrastruktura.RezervovaneKoleje; } }

        /// <summary>
        /// Vrací seznam všech volných kolejí v infrastruktuře traťové části.
        /// </summary>
        public IEnumerable<Kolej<TIdentifikator, TDelka>> VolneKoleje { get { return StavovyProstor<TIdentifikator,TDelka>.Instance.Infrastruktura.VolneKoleje; } }

        /// <summary>
        /// Vrací seznam všech obsazených výhybek v infrastruktuře traťové části.
        /// </summary>
        public IEnumerable<Vyhybka<TIdentifikator, TDelka>> ObsazeneVyhybky { get { return StavovyProstor<TIdentifikator,TDelka>.Instance.Infrastruktura.ObsazeneVyhybky; } }

        /// <summary>
        /// Vrací seznam všech rezervovaných výhybek v infrastruktuře traťové části.
        /// </summary>
        public IEnumerable<Vyhybka<TIdentifikator, TDelka>> RezervovaneVyhybky { get { return StavovyProstor<TIdentifikator,TDelka>.Instance.Infrastruktura.RezervovaneVyhybky; } }

        /// <summary>
        /// Vrací seznam všech volných výhybek v infrastruktuře traťové části.
        /// </summary>
        public IEnumerable<Vyhybka<TIdentifikator, TDelka>> VolneVyhybky { get { return StavovyProstor<TIdentifikator,TDelka>.Instance.Infrastruktura.VolneVyhybky; } }

        /// <summary>
        /// Najde kolej v infrastruktuře traťové části.
        /// </summary>
        /// <param name="oznaceni">Označení hledané koleje.</param>
        /// <returns></returns>
        public Kolej<TIdentifikator, TDelka> NajitKolej(string oznaceni)
        {
            // Every member reads the shared state space at call time and nothing is cached. Until
            // Infrastruktura or Vlaky is set, these accesses throw NullReferenceException. The
            // lookup result, including the case of an unknown label, comes back unchanged.
            return StavovyProstor<TIdentifikator,TDelka>.Instance.Infrastruktura.NajitKolej(oznaceni);
        }

        /// <summary>
        /// Najde výhybku v infrastruktuře traťové části.
        /// </summary>
        /// <param name="oznaceni">Označení hledané výhybky.</param>
        /// <returns></returns>
        public Vyhybka<TIdentifikator, TDelka> NajitVyhybku(string oznaceni)
        {
            // Same pass-through as NajitKolej, here for switches.
            return StavovyProstor<TIdentifikator,TDelka>.Instance.Infrastruktura.NajitVyhybku(oznaceni);
        }
    }
}
