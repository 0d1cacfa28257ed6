/*
 * Builds the movement agent: a ManazerPohyby sharing the agent's component list, and one
 * Premistovani component that sends through the central mail and reports back through the
 * manager's PrijmoutZpravu.
 */
using System;

namespace SimulacniJadro
{
    class AgentPohyby<TIdentifikator, TDelka> : Agent<TIdentifikator, TDelka>
        where TDelka : System.IComparable<TDelka>, IConvertible
    {
        public AgentPohyby(Adresati id, ZpracovaniZpravyDelegat centralniPosta)
            : base(id, centralniPosta)
        {
            // The manager has to exist before the component is wired, because ManazerPosta below
            // is bound to this manager instance.
            manazer = new ManazerPohyby<TIdentifikator, TDelka>(Adresati.ManazerPohyby, seznamKomponentu);

            manazer.CentralniPosta = centralniPosta;
            

            Premistovani<TIdentifikator, TDelka> k = new Premistovani<TIdentifikator, TDelka>(Adresati.Premistovani);
            k.CentralniPosta = centralniPosta;
            k.ManazerPosta = manazer.PrijmoutZpravu;
            seznamKomponentu.RegistraceKomponentu(k.Id, k, k.PrijmoutZpravu);
        }
    }
}
