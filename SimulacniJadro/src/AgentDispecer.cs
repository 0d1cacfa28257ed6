/*
 * Builds the dispatcher agent from a manager and one track-finding assistant that share the
 * agent's component list. Messages from the assistant go to the manager, and the manager can reach
 * the assistant by its id.
 */
using System;

namespace SimulacniJadro
{
    /// <summary>
    /// Implementuje agenta dispečera.
    /// </summary>
    class AgentDispecer<TIdentifikator, TDelka> : Agent<TIdentifikator, TDelka>
        where TDelka : IComparable<TDelka>, IConvertible
    {
        public AgentDispecer(Adresati id, ZpracovaniZpravyDelegat centralniPosta, SeznamNalezeniKoleje<TIdentifikator, TDelka> seznamNalezeniKoleje)
            : base(id, centralniPosta)
        {
            this.manazer = new ManazerDispecer<TIdentifikator, TDelka>(Adresati.ManazerDispecer, this.seznamKomponentu);
            this.manazer.CentralniPosta = centralniPosta;

            NalezeniKoleje<TIdentifikator, TDelka> nalezeniKoleje = new NalezeniKoleje<TIdentifikator, TDelka>(Adresati.NalezeniKoleje, seznamNalezeniKoleje);
            // The assistant's replies are delivered straight to the manager's inbox.
            nalezeniKoleje.ManazerPosta = new ZpracovaniZpravyDelegat(this.manazer.PrijmoutZpravu);
            this.seznamKomponentu.RegistraceKomponentu(nalezeniKoleje.Id, nalezeniKoleje, new ZpracovaniZpravyDelegat(nalezeniKoleje.PrijmoutZpravu));
        }
    }
}
