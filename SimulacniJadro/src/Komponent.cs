/*
 * Base for the parts of an agent, each identified by an Adresati value. Both message methods throw
 * NotImplementedException, so a subclass that receives or processes messages must override them.
 */
using System;

namespace SimulacniJadro
{
    class Komponent<TIdentifikator, TDelka>
        where TDelka : IConvertible, IComparable<TDelka>
    {
        public Adresati Id { get; private set; }

        public Komponent(Adresati id)
        {
            Id = id;
        }

        public virtual void PrijmoutZpravu(Zprava zprava)
        {
            throw new NotImplementedException();
        }

        protected virtual void ZpracovatZpravu(Zprava zprava)
        {
            throw new NotImplementedException();
        }
    }
}
