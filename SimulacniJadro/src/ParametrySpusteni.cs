/*
 * Holds the settings of one run as settable properties, with no checks. Only Animace gets a
 * default, true, in the constructor. Every other property keeps its type's default until it is
 * set: null, TimeSpan.Zero or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    public class ParametrySpusteni <TIdentifikator, TDelka>
        where TDelka : IComparable<TDelka>, IConvertible
    {
        public DateTime DatumCasZacatek { get; set; }
        public DateTime DatumCasUkonceni { get; set; }
        public Infrastruktura<TIdentifikator, TDelka> Infrastruktura { get; set; }
        public IEnumerable<Vlak<TIdentifikator, TDelka>> SeznamVlaku { get; set; }
        public string NalezeniKoleje { get; set; }
        public bool Animace { get; set; }
        public TimeSpan CasProPostaveniCesty { get; set; }
        public IGeneratorZpozdeni<TIdentifikator, TDelka> GeneratorZpozdeni { get; set; }
        public String NazevLogSouboru { get; set; }
        public ParametrySpusteni()
        {
            Animace = true;
        }
    }
}
