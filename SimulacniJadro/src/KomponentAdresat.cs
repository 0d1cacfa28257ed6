/*
 * A component with a mailbox. PrijmoutZpravu only queues a message, and ZpracovatZpravy later
 * empties the queue, passing each message to the ZpracovatZpravu override. Two outgoing delegates
 * are kept: one for the central mail and one for the owning manager. Their getters throw while the
 * delegate is unset, so the owner must assign both before the component sends anything. The
 * mailbox's receive and withdraw hooks write entries to the shared StavovyProstor log, tagged with
 * this component's Id.
 */
using System;

namespace SimulacniJadro
{
    class KomponentAdresat<TIdentifikator, TDelka> : Komponent<TIdentifikator, TDelka>
        where TDelka : System.IComparable<TDelka>, IConvertible
    {
        public Int32 PocetZpravVeSchrance
        {
            get
            {
                return postovniSchranka.PocetZprav;
            }
        }

        public Zprava ZpristupnitZpravu
        {
            get
            {
                return postovniSchranka.ZpristupnitZpravu;
            }
        }

        private PostovniSchranka postovniSchranka = new PostovniSchranka();
        private ZpracovaniZpravyDelegat centralniPosta = null;
        private ZpracovaniZpravyDelegat manazerPosta = null;

        /// <summary>
        /// Reading this while it is unset throws NullReferenceException instead of yielding null,
        /// so a missing connection shows up at the first send.
        /// </summary>
        public ZpracovaniZpravyDelegat CentralniPosta
        {
            protected get
            {
                if (centralniPosta == null)
                {
                    throw new NullReferenceException("Není nastavena centrální pošta.");
                }
                return centralniPosta;
            }
            set
            {
                centralniPosta = value;
            }
        }

        public ZpracovaniZpravyDelegat ManazerPosta
        {
            protected get
            {
                if (manazerPosta == null)
                {
                    throw new NullReferenceException("Není nastavena pošta komponentu.");
                }
                return manazerPosta;
            }
            set
            {
                manazerPosta = value;
            }
        }

        public KomponentAdresat(Adresati id)
            : base(id)
        {
            // These assignments go through the setters only, so the null checks in the getters are
            // not triggered.
            CentralniPosta = null;
            ManazerPosta = null;
            // From here on, every message put into or taken out of the mailbox is logged.
            postovniSchranka.VypisLogPrijem = Prijem;
            postovniSchranka.VypisLogVyber = Vyber;
        }

        /// <summary>
        /// Only messages of type Notice are forwarded; any other type throws ArgumentException
        /// before anything is sent.
        /// </summary>
        public void Notice(Zprava zprava)
        {
            if (zprava.TypZpravy != TypZpravy.Notice)
            {
                throw new ArgumentException("Typ zprávy není 'TypZpravy.Notice'.");
            }
            CentralniPosta(zprava);
        }

        public override void PrijmoutZpravu(Zprava zprava)
        {
            postovniSchranka.VlozitZpravu(zprava);
        }

        public Zprava VybratZpravu()
        {
            return postovniSchranka.VybratZpravu();
        }

        /// <summary>
        /// The count is read again on each pass, so messages added to this mailbox while handling
        /// run in the same call; the loop ends only once the mailbox is empty.
        /// </summary>
        public void ZpracovatZpravy()
        {
            while (postovniSchranka.PocetZprav > 0)
            {
                ZpracovatZpravu(postovniSchranka.VybratZpravu());
            }
        }

        private void Prijem(Zprava zprava)
        {
            StavovyProstor<TIdentifikator, TDelka>.Instance.Log.ZpracovatData(new LogData(Id, OperaceSeZpravou.Prijem, zprava));
        }

        private void Vyber(Zprava zprava)
        {
            StavovyProstor<TIdentifikator, TDelka>.Instance.Log.ZpracovatData(new LogData(Id, OperaceSeZpravou.Vyber, zprava));
        }
    }
}
