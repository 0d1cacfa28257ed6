/*
 * A graph vertex wrapping an identifier, compared by reference because Equals is not overridden.
 * Spoj adds only a distinct type, which NejkratsiCesta relies on when it casts route vertices.
 */
namespace SimulacniJadro
{
    public class Vrchol<TIdentifikator>
    {
        public TIdentifikator Identifikator { get; set; }
        public Vrchol(TIdentifikator identifikator)
        {
            Identifikator = identifikator;
        }
        public override string ToString()
        {
            return Identifikator.ToString();
        }
    }

    public class Spoj<TIdentifikator> : Vrchol<TIdentifikator>
    {
        public Spoj(TIdentifikator identifikator)
            : base(identifikator)
        {
        }
        
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
