using System;

namespace SimulacniJadro
{
    /// <summary>
    /// Delegát metody pro nalezení kolejí bližšího okolí.
    /// </summary>
    /// <typeparam name="TIdentifikator"></typeparam>
    /// <typeparam name="TDelka"></typeparam>
    /// <param name="vlak">Vlak, pro který se hledají koleje.</param>
    /// <param name="nepridelenaKolej">Nepřidělená kolej.</param>
    /// <returns></returns>
    public delegate Kolej<TIdentifikator, TDelka> NalezeniKolejeDelegat<TIdentifikator, TDelka>(Vlak<TIdentifikator, TDelka> vlak, Kolej<TIdentifikator, TDelka> nepridelenaKolej) where TDelka : IComparable<TDelka>, IConvertible;

}
