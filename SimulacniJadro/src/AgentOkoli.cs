/*
 * Builds an environment agent: its manager and its arrival-planner component both get the central
 * post, and the planner is also wired to send messages straight to the manager.
 */
using System;

namespace SimulacniJadro
{
    /// <summary>
    /// vytvoření agenta okolí
    /// </summary>
    class AgentOkoli<TIdentifikator,TDelka> : Agent<TIdentifikator,TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        public AgentOkoli(Adresati id, ZpracovaniZpravyDelegat centralniPosta) : base(id,centralniPosta)
        {
            manazer = new ManazerOkoli<TIdentifikator,TDelka>(Adresati.ManazerOkoli,seznamKomponentu);
            manazer.CentralniPosta = centralniPosta;
            KomponentAdresat<TIdentifikator,TDelka> komponenta = new PlanovacPrijezdu<TIdentifikator, TDelka>(Adresati.PlanovacPrijezdu);
            komponenta.CentralniPosta = centralniPosta;
            komponenta.ManazerPosta = new ZpracovaniZpravyDelegat(manazer.PrijmoutZpravu);
            // The planner is registered in the same seznamKomponentu list the manager was given
            // above, with its own PrijmoutZpravu as the handler.
            seznamKomponentu.RegistraceKomponentu(komponenta.Id, komponenta, new ZpracovaniZpravyDelegat(komponenta.PrijmoutZpravu));
        }
    }
}
