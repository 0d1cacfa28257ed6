using System;

namespace SimulacniJadro
{
    /// <summary>
    /// Delegát akce v simulačním jádře.
    /// </summary>
    /// <param name="zprava"></param>
    delegate void ZpracovaniZpravyDelegat(Zprava zprava);

    /// <summary>
    /// Delegate for a step, called with the time available for animation.
    /// </summary>
    public delegate void KrokAJDelegat(TimeSpan casProAnimaci);

    /// <summary>
    /// Interface pro generátor zpoždění.
    /// </summary>
    /// <typeparam name="TIdentifikator"></typeparam>
    /// <typeparam name="TDelka"></typeparam>
    public interface IGeneratorZpozdeni<TIdentifikator, TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Metoda která pro vlak vráti generované zpoždení.
        /// </summary>
        /// <param name="vlak"></param>
        /// <returns></returns>
        TimeSpan ZiskatZpozdeni(Vlak<TIdentifikator, TDelka> vlak);
    }
}
