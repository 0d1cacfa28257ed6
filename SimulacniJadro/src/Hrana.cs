/*
 * A directed edge between two vertices, holding a comparable, convertible weight and an untyped
 * payload. NejkratsiCesta adds the weight, converted to double, to path lengths and expects the
 * payload to be the Kolej that the edge stands for.
 */
using System;

namespace SimulacniJadro
{
    class Hrana<TIdentifikator, TOhodnoceni>
        where TOhodnoceni : IComparable<TOhodnoceni>, IConvertible
    {
        public Vrchol<TIdentifikator> Odkud { get; private set; }
        public Vrchol<TIdentifikator> Kam { get; private set; }
        public TOhodnoceni Ohodnoceni { get; set; }
        public Object Data { get; set; }

        public Hrana(Vrchol<TIdentifikator> odkud, Vrchol<TIdentifikator> kam, TOhodnoceni ohodnoceni)
        {
            Odkud = odkud;
            Kam = kam;
            Ohodnoceni = ohodnoceni;
            // The shorter constructor leaves the payload empty.
            Data = null;
        }

        public Hrana(Vrchol<TIdentifikator> odkud, Vrchol<TIdentifikator> kam, TOhodnoceni ohodnoceni, Object data)
        {
            Odkud = odkud;
            Kam = kam;
            Ohodnoceni = ohodnoceni;
            Data = data;
        }
    }
}
