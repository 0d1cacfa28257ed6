/*
 * Runs a discrete-event simulation on top of the shared StavovyProstor singleton. Reset loads the
 * run parameters into that singleton, creates and registers five agents and delivers an
 * initialization message to the environment agent. Each KrokDSJ call lets the agents empty their
 * own mailboxes, moves simulated time to the earliest stamp waiting in the central post (capped at
 * the end time), lets the GUI animate that gap through krokAJ and dispatches every message due at
 * the new time. The run ends when no messages are left anywhere, the end time is reached or Stop
 * is called, and setting Konec to true closes the log. ParametrySpusteni must be assigned, which
 * calls Reset, before the first step.
 */
using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    /// <summary>
    /// Reprezentuje simulační jádro (třídu Jádro).
    /// </summary>
    /// <typeparam name="TIdentifikator">Datový typ identifikátoru.</typeparam>
    /// <typeparam name="TDelka">Datový typ délky (kolejí nebo vlaků).</typeparam>
    public class DiskretniSimulacniJadro<TIdentifikator, TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Stav simulačního jádra.
        /// </summary>
        bool konec;

        /// <summary>
        /// Metoda, která řídí krokování animačního jádra v GUI.
        /// </summary>
        KrokAJDelegat krokAJ;

        /// <summary>
        /// Seznam nalezených kolejí.
        /// </summary>
        SeznamNalezeniKoleje<TIdentifikator, TDelka> seznamNalezeniKoleje;

        /// <summary>
        /// Centrální pošta pro předávání zpráv.
        /// </summary>
        PostovniSchranka centralniPosta = new PostovniSchranka();

        /// <summary>
        /// Čas, kdy dojde k ukončení simulace.
        /// </summary>
        DateTime casUkonceni;

        /// <summary>
        /// Čas animace jedné etapy.
        /// </summary>
        TimeSpan casProAnimaci = TimeSpan.Zero;

        /// <summary>
        /// Pomocný čas animace jedné etapy.
        /// </summary>
        TimeSpan casProAnimaciPom = TimeSpan.Zero;

        /// <summary>
        /// Fronta se zprávami, které se předají do logu.
        /// </summary>
        Queue<string> frontaLog;

        /// <summary>
        /// Parametry spuštění simulačního jádra.
        /// </summary>
        ParametrySpusteni<TIdentifikator, TDelka> parametrySpusteni = null;

        /// <summary>
        /// Data pro rozhodování o nalezení koleje pro dispečera.
        /// </summary>
        IDataProRozhodovani<TIdentifikator, TDelka> dataProRozhodovani;

        /// <summary>
        /// Logická kopie infrastruktury použitá v simulaci.
        /// </summary>
        public Infrastruktura<TIdentifikator, TDelka> Infrastruktura { get { return StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura; } }

        /// <summary>
        /// Seznam vlaků v systému.
        /// </summary>
        public IEnumerable<Vlak<TIdentifikator, TDelka>> VlakyVSystemu { get { return StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.VlakyVSystemu; } }

        /// <summary>
        /// Zjišťuje, jestli již došlo k ukončení běhu simulace.
        /// </summary>
        public bool Konec
        {
            get { return konec; }
            // Only a true value touches the log, so the constructor can set false before any Log
            // exists in the singleton.
            private set
            {
                if (value)
                {
                    // The UkoncenZapis check keeps the log from being closed twice, for example
                    // when Stop is followed by a step that sets Konec again.
                    if (!StavovyProstor<TIdentifikator, TDelka>.Instance.Log.UkoncenZapis)
                    {
                        StavovyProstor<TIdentifikator, TDelka>.Instance.Log.UkoncitZapis();
                    }
                }

                konec = value;
            }
        }

        /// <summary>
        /// Zpřístupní simulační čas.
        /// </summary>
        public DateTime SimulacniCas { get { return StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas; } }

        /// <summary>
        /// Parametry simulace.
        /// </summary>
        public ParametrySpusteni<TIdentifikator, TDelka> ParametrySpusteni
        {
            get { return parametrySpusteni; }
            set
            {
                // Assigning parameters restarts the whole simulation at once; a null value makes
                // Reset throw, because it reads the parameter fields without a check.
                parametrySpusteni = value;
                Reset();
            }
        }

        /// <summary>
        /// Data, která se poskytnou pro rozhodování o nalezení kolejí pro dispečera.
        /// </summary>
        public IDataProRozhodovani<TIdentifikator, TDelka> DataProRozhodovani { get => dataProRozhodovani; private set => dataProRozhodovani = value; }

        /// <summary>
        /// Konstruktor simulačního jádra.
        /// </summary>
        /// <param name="krokAJ">Metoda, která řídí krokování animačního jádra v GUI.</param>
        /// <param name="seznamNalezeniKoleje">Seznam nalezených kolejí použitý v simulaci.</param>
        /// <param name="frontaLog">Fronta pro zápis do logu.</param>
        public DiskretniSimulacniJadro(KrokAJDelegat krokAJ, SeznamNalezeniKoleje<TIdentifikator, TDelka> seznamNalezeniKoleje, Queue<string> frontaLog)
            : this(krokAJ, seznamNalezeniKoleje)
        {
            // Runs after the chained constructor, which has already set frontaLog to null. The
            // queue takes effect only when Reset has to create the Log, because an existing Log is
            // reused.
            this.frontaLog = frontaLog;
        }

        /// <summary>
        /// Konstruktor simulačního jádra.
        /// </summary>
        /// <param name="krokAJ">Metoda, která řídí krokování animačního jádra v GUI.</param>
        /// <param name="seznamNalezeniKoleje">Seznam nalezených kolejí použitý v simulaci.</param>
        public DiskretniSimulacniJadro(KrokAJDelegat krokAJ, SeznamNalezeniKoleje<TIdentifikator, TDelka> seznamNalezeniKoleje)
        {
            frontaLog = null;
            this.krokAJ = krokAJ;
            this.seznamNalezeniKoleje = seznamNalezeniKoleje;
            this.DataProRozhodovani = new DataProRozhodovani<TIdentifikator, TDelka>();
            // Every message the central post stores or hands out is reported to the log through
            // Prijem and Vyber.
            centralniPosta.VypisLogPrijem = Prijem;
            centralniPosta.VypisLogVyber = Vyber;
            Konec = false;
        }

        /// <summary>
        /// Připraví simulaci na nové spuštění.
        /// </summary>
        public void Reset()
        {
            // Time starts at DatumCasZacatek. This is what lets the initialization message at the
            // end of Reset match the current time.
            StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas = parametrySpusteni.DatumCasZacatek;
            casUkonceni = parametrySpusteni.DatumCasUkonceni;
            StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura = parametrySpusteni.Infrastruktura;
            StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky = new Vlaky<TIdentifikator, TDelka>(parametrySpusteni.SeznamVlaku);
            StavovyProstor<TIdentifikator, TDelka>.Instance.NalezeniKoleje = parametrySpusteni.NalezeniKoleje;
            StavovyProstor<TIdentifikator, TDelka>.Instance.Animace = parametrySpusteni.Animace;
            StavovyProstor<TIdentifikator, TDelka>.Instance.ObsKolejeStojicimVlakem = new SeznamCest<TIdentifikator, TDelka>();
            StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty = parametrySpusteni.CasProPostaveniCesty;
            StavovyProstor<TIdentifikator, TDelka>.Instance.GeneratorZpozdeni = parametrySpusteni.GeneratorZpozdeni;
            // The Log object survives across resets. A second Reset closes any open writing first,
            // so a new file can be started cleanly below.
            if (StavovyProstor<TIdentifikator, TDelka>.Instance.Log == null)
            {
                if (frontaLog != null)
                {
                    StavovyProstor<TIdentifikator, TDelka>.Instance.Log = new Log<TIdentifikator, TDelka>(frontaLog);
                }
                else
                {
                    StavovyProstor<TIdentifikator, TDelka>.Instance.Log = new Log<TIdentifikator, TDelka>();
                }
            }
            else
            {
                if (!StavovyProstor<TIdentifikator, TDelka>.Instance.Log.UkoncenZapis)
                {
                    StavovyProstor<TIdentifikator, TDelka>.Instance.Log.UkoncitZapis();
                }
            }
            // An empty file name skips file writing for this run.
            if (parametrySpusteni.NazevLogSouboru != "")
            {
                StavovyProstor<TIdentifikator, TDelka>.Instance.Log.ZacitZapis(parametrySpusteni.NazevLogSouboru);
            }
            // Set only after the log has been prepared, since a true value would try to close it.
            Konec = false;

            StavovyProstor<TIdentifikator, TDelka>.Instance.Log.ZapsatParametrySimulace(parametrySpusteni);

            // Infrastructure and trains are reset before the agents are created, so the new agents
            // start from the initial state.
            StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.Reset();
            StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.Inicializace(parametrySpusteni.DatumCasZacatek);
            // Removes messages left over from a previous run; otherwise their stamps would lie
            // outside the new timeline.
            centralniPosta.SmazatVsechnyZpravy();
            Inicializace();
            // The stamp equals SimulacniCas, so PrijmoutZpravu delivers it straight to AgentOkoli
            // instead of queueing it. This only works because Inicializace has already registered
            // the agents.
            PrijmoutZpravu(new ZpravaTimeStamp(TypZpravy.Notice, KodZpravy.Inicializace, Adresati.None, Adresati.AgentOkoli, parametrySpusteni.DatumCasZacatek));
        }

        /// <summary>
        /// Vytvoří agenty a zaregistruje je v systému.
        /// </summary>
        void Inicializace()
        {
            // A new registry replaces the agents of any earlier run.
            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti = new SeznamAdresatu<Agent<TIdentifikator, TDelka>>();

            // Every agent gets PrijmoutZpravu as its send callback, so all agent output comes back
            // here for routing.
            var agentOkoli = new AgentOkoli<TIdentifikator, TDelka>(Adresati.AgentOkoli, PrijmoutZpravu);
            var agentDispecer = new AgentDispecer<TIdentifikator, TDelka>(Adresati.AgentDispecer, PrijmoutZpravu, seznamNalezeniKoleje);
            var agentSpravaKolejiste = new AgentSpravaKolejiste<TIdentifikator, TDelka>(Adresati.AgentSpravaKolejiste, PrijmoutZpravu);
            var agentPohyby = new AgentPohyby<TIdentifikator, TDelka>(Adresati.AgentPohyby, PrijmoutZpravu);
            var agentObsluha = new AgentObsluha<TIdentifikator, TDelka>(Adresati.AgentObsluha, PrijmoutZpravu);

            // Each agent is registered under its Id with its handler, which OdeslatZpravu looks up
            // by recipient.
            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti.RegistraceKomponentu(agentOkoli.Id, agentOkoli, agentOkoli.PrijmoutZpravu);
            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti.RegistraceKomponentu(agentDispecer.Id, agentDispecer, agentDispecer.PrijmoutZpravu);
            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti.RegistraceKomponentu(agentSpravaKolejiste.Id, agentSpravaKolejiste, agentSpravaKolejiste.PrijmoutZpravu);
            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti.RegistraceKomponentu(agentPohyby.Id, agentPohyby, agentPohyby.PrijmoutZpravu);
            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti.RegistraceKomponentu(agentObsluha.Id, agentObsluha, agentObsluha.PrijmoutZpravu);
        }

        /// <summary>
        /// Přijme zprávu do centrální pošty.
        /// </summary>
        /// <param name="zprava">Zpráva pro přijetí.</param>
        internal void PrijmoutZpravu(Zprava zprava)
        {
            // A message stamped with the current time is delivered now; any other message,
            // earlier, later or without a stamp, waits in the central post. Example: at 08:00, a
            // stamp of 08:00 is dispatched at once, while 08:05 is queued.
            if ((zprava as ZpravaTimeStamp) != null && (zprava as ZpravaTimeStamp).CasoveRazitko == StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas)
            {
                OdeslatZpravu(zprava);
            }
            else
            {
                centralniPosta.VlozitZpravu(zprava);
            }
        }

        /// <summary>
        /// Odešle zprávu do centrální pošty.
        /// </summary>
        /// <param name="zprava">Zpráva pro odeslání.</param>
        private void OdeslatZpravu(Zprava zprava)
        {
            // Adresati.None means broadcast: the message is passed to every registered handler.
            if (zprava.Prijemce != Adresati.None)
            {
                if (StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti.ObsahujeAdresata(zprava.Prijemce))
                {
                    StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[zprava.Prijemce](zprava);
                }
                else
                {
                    // For a recipient that is not a registered agent, the first agent reporting
                    // that it contains the recipient receives the message for direct delivery to
                    // that inner component. If no agent matches, the message is not delivered.
                    foreach (Agent<TIdentifikator, TDelka> agent in StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti.Adresati)
                    {
                        if (agent.ObsahujeAdresata(zprava.Prijemce))
                        {
                            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti.Adresat(agent.Id).PrimeDoruceniKomponentu(zprava);
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach (ZpracovaniZpravyDelegat delegat in StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti.PrijemZprav)
                {
                    delegat(zprava);
                }
            }
        }

        /// <summary>
        /// Counts the messages waiting in the agents' own mailboxes, as opposed to the central
        /// post.
        /// </summary>
        private int PocetZpravVeVsechSchrankach()
        {
            int pocet = 0;

            foreach (Agent<TIdentifikator, TDelka> agent in StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti.Adresati)
            {
                pocet = pocet + agent.PocetZpravVsechKomponentu;
            }

            return pocet;
        }

        /// <summary>
        /// Provede jeden krok DSJ.
        /// </summary>
        public void KrokDSJ()
        {
            casProAnimaci = TimeSpan.Zero;
            casProAnimaciPom = TimeSpan.Zero;
            // The && operators bind tighter than ||, so the run ends when both post and mailboxes
            // are empty, or time has reached casUkonceni, or Konec is already set.
            if (centralniPosta.PocetZprav == 0 && PocetZpravVeVsechSchrankach() == 0 || StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas >= casUkonceni || Konec)
            {
                // The run ended early because no work remained, so the GUI animates the rest up to
                // the end time. Example: at 10:00 with an end of 12:00, krokAJ gets 2 hours.
                if (centralniPosta.PocetZprav == 0 && PocetZpravVeVsechSchrankach() == 0 && StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas < casUkonceni && StavovyProstor<TIdentifikator, TDelka>.Instance.Animace)
                {
                    casProAnimaci = casUkonceni - StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas;
                    krokAJ(casProAnimaci);
                }
                Konec = true;
            }
            else
            {
                // Processing can generate new messages for the current time, which PrijmoutZpravu
                // delivers straight into mailboxes, so the agents are polled again until every
                // mailbox is empty.
                while (PocetZpravVeVsechSchrankach() > 0)
                {
                    foreach (Agent<TIdentifikator, TDelka> agent in StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti.Adresati)
                    {
                        agent.ZpracovatZpravy();
                    }
                }

                if (centralniPosta.PocetZprav > 0)
                {
                    // The animation gap is the distance to the next event, capped at the remaining
                    // time. Example: at 08:00 with the next stamp at 08:10 and the end at 08:05,
                    // the gap is 5 minutes.
                    casProAnimaci = (centralniPosta.ZpristupnitZpravu as ZpravaTimeStamp).CasoveRazitko - StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas;
                    casProAnimaciPom = casUkonceni - StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas;
                    if (casProAnimaci > casProAnimaciPom)
                    {
                        casProAnimaci = casProAnimaciPom;
                    }
                }
                else
                {
                    casProAnimaci = TimeSpan.Zero;
                }

                // A zero gap means the next event is at the current time, so the GUI is not asked
                // to animate.
                if (casProAnimaci != TimeSpan.Zero && StavovyProstor<TIdentifikator, TDelka>.Instance.Animace)
                {
                    krokAJ(casProAnimaci);
                }
                if (centralniPosta.PocetZprav > 0)
                {
                    // Time jumps straight to the earliest stamp, but not past the end time, where
                    // nothing more is dispatched; the queue is assumed to hold only time-stamped
                    // messages, since a plain message here would fail the cast.
                    DateTime razitko = (centralniPosta.ZpristupnitZpravu as ZpravaTimeStamp).CasoveRazitko;
                    StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas = razitko > casUkonceni ? casUkonceni : razitko;
                    // The log records each time jump before the messages for that time are
                    // dispatched.
                    StavovyProstor<TIdentifikator, TDelka>.Instance.Log.NovySimulacniCas(SimulacniCas);
                }

                // Dispatches every queued message that shares the new time; later stamps stay
                // queued for following steps. Agent reactions to these messages are processed in
                // the next call's mailbox loop.
                while (centralniPosta.PocetZprav > 0 && (centralniPosta.ZpristupnitZpravu as ZpravaTimeStamp).CasoveRazitko == StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas)
                {
                    OdeslatZpravu(centralniPosta.VybratZpravu());
                }
            }
        }

        /// <summary>
        /// Zastaví simulaci.
        /// </summary>
        public void Stop()
        {
            // The setter closes the log at once; the next KrokDSJ sees Konec and takes only the
            // ending branch.
            Konec = true;
        }

        /// <summary>
        /// Central post callback that logs a stored message with Adresati.None as the owner, since
        /// the post belongs to the kernel, not to an agent.
        /// </summary>
        private void Prijem(Zprava zprava)
        {
            StavovyProstor<TIdentifikator, TDelka>.Instance.Log.ZpracovatData(new LogData(Adresati.None, OperaceSeZpravou.Prijem, zprava));
        }

        /// <summary>
        /// Central post callback that logs a message taken from the post, with Adresati.None as the
        /// owner.
        /// </summary>
        private void Vyber(Zprava zprava)
        {
            StavovyProstor<TIdentifikator, TDelka>.Instance.Log.ZpracovatData(new LogData(Adresati.None, OperaceSeZpravou.Vyber, zprava));
        }
    }
}
