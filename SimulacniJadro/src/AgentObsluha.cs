/*
 * Builds the service agent: it creates a ManazerObsluha manager over the inherited component list
 * and registers one ObsluhaVlaku component, wiring both to the shared central post.
 */
using System;

namespace SimulacniJadro
{
    class AgentObsluha<TIdentifikator,TDelka> : Agent<TIdentifikator,TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        public AgentObsluha(Adresati id, ZpracovaniZpravyDelegat centralniPosta) : base(id, centralniPosta)
        {
            manazer = new ManazerObsluha<TIdentifikator,TDelka>(Adresati.ManazerObsuha, seznamKomponentu);
            manazer.CentralniPosta = centralniPosta;
            # region komponenty
            KomponentAdresat<TIdentifikator,TDelka> obsluhaVlaku = new ObsluhaVlaku<TIdentifikator,TDelka>(Adresati.ObsluhaVlaku);
            // The component gets two delivery routes. The central post reaches other agents, and
            // the manager's PrijmoutZpravu carries messages inside this agent. Both are set before
            // registration.
            obsluhaVlaku.CentralniPosta = centralniPosta; obsluhaVlaku.ManazerPosta = new ZpracovaniZpravyDelegat(manazer.PrijmoutZpravu);
            seznamKomponentu.RegistraceKomponentu(obsluhaVlaku.Id, obsluhaVlaku, new ZpracovaniZpravyDelegat(obsluhaVlaku.PrijmoutZpravu));
            # endregion komponenty           
        }
    }
}
