/*
 * Handles messages for the surroundings manager, which starts the arrival planner and hands new
 * trains to the dispatcher. A flag records whether the PlanovacPrijezdu component is running, so
 * it is not started twice. Inicializace sets the flag and starts the planner, and a Finish message
 * clears it. A departure restarts the planner only when the flag is clear and trains are still
 * waiting to arrive.
 */
using System;

namespace SimulacniJadro
{
    class ManazerOkoli<TIdentifikator,TDelka> : Manazer<TIdentifikator,TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Pokud je true, pak v systému běží plánovač příjezdu vlaků.
        /// </summary>
        bool planovacPrijezduBezi = false;

        public ManazerOkoli(Adresati id, SeznamAdresatu<Komponent<TIdentifikator,TDelka>> seznamKomponentu) : base(id, seznamKomponentu) { }

        /// <summary>
        /// Metoda implementující zpracování zpráv pro manažer prostředí.
        /// </summary>
        /// <param name="zprava">Zpráva která se má zpracovat.</param>
        protected override void ZpracovatZpravu(Zprava zprava)
        {
            switch (zprava.TypZpravy)
            {
                case TypZpravy.Notice:

                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.Inicializace:
                            planovacPrijezduBezi = true;
                            Zprava z1 = new Zprava(TypZpravy.Start, KodZpravy.Inicializace, Adresati.ManazerOkoli, Adresati.PlanovacPrijezdu);
                            z1.Odpoved = Zprava.GenerovatOdpoved(z1);
                            Start(z1);
                            break;
                        case KodZpravy.NovyVlak:
                            // A new train is forwarded as a PrijezdVlaku notice straight to the
                            // dispatcher agent's delegate taken from the shared state, not through
                            // Start or Execute. The train object travels unchanged in Data.
                            Zprava z2 = new Zprava(TypZpravy.Notice, KodZpravy.PrijezdVlaku, Adresati.AgentOkoli, Adresati.AgentDispecer, zprava.Data);                           
                            StavovyProstor<TIdentifikator,TDelka>.Instance.Agenti[Adresati.AgentDispecer](z2);                           
                            break;
                        case KodZpravy.OdjezdVlaku:
                            // The train is removed before the check. If the planner has finished
                            // (flag false) and PocetPrijizdejicichVlaku is, say, 2, the planner is
                            // started again. With a count of 0 it stays stopped until another
                            // departure finds arrivals pending.
                            StavovyProstor<TIdentifikator,TDelka>.Instance.Vlaky.OdebratVlakZeSystemu(zprava.Data as Vlak<TIdentifikator,TDelka>); 
                            if (!planovacPrijezduBezi && StavovyProstor<TIdentifikator,TDelka>.Instance.Vlaky.PocetPrijizdejicichVlaku > 0)
                            {
                                planovacPrijezduBezi = true;
                                Zprava z3 = new Zprava(TypZpravy.Start, KodZpravy.Inicializace, Adresati.ManazerOkoli, Adresati.PlanovacPrijezdu);
                                z3.Odpoved = Zprava.GenerovatOdpoved(z3);
                                Start(z3);
                            }
                            break;
                    }

                    break;
                // Any Finish message, whatever its code, is taken as the planner having ended.
                case TypZpravy.Finish:
                    planovacPrijezduBezi = false;
                    break;
            }
        }
    }
}
