/*
 * Holds pending messages in two stores: plain messages in a FIFO queue, and time-stamped messages
 * in a priority queue keyed by their stamp. Reading and removal serve the FIFO queue first, so a
 * plain message is handled before any time-stamped one, whatever its stamp. Each insert and
 * removal is reported through its logging delegate.
 */
using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    /// <summary>
    /// Schranka pro ukladani zprav.
    /// </summary>
    internal class PostovniSchranka
    {
        /// <summary>
        /// Seznam zprav v prioritni fronte.
        /// </summary>
        private PrioritniFronta<DateTime, Zprava> postovniSchrankaTimeStamp = new PrioritniFronta<DateTime, Zprava>();

        /// <summary>
        /// Seznam zprav ve fronte.
        /// </summary>
        private Queue<Zprava> postovniSchranka = new Queue<Zprava>();

        private ZpracovaniZpravyDelegat logZpravyPrijem;
        /// <summary>
        /// Delegat logovani prijeti zprav, je volany po vlozeni zpravy do schranky. 
        /// </summary>
        public ZpracovaniZpravyDelegat VypisLogPrijem
        {
            get { return logZpravyPrijem; }
            set { logZpravyPrijem = value; }
        }

        private ZpracovaniZpravyDelegat logZpravyVyber;
        /// <summary>
        /// Delegat logovani vyberu zpravy. Delegat se prida pri tvorbe loggeru. 
        /// </summary>
        public ZpracovaniZpravyDelegat VypisLogVyber
        {
            get { return logZpravyVyber; }
            set { logZpravyVyber = value; }
        }
        public int PocetZprav { get { return postovniSchrankaTimeStamp.Pocet + postovniSchranka.Count; } }
        public Zprava ZpristupnitZpravu
        {
            get
            {
                // This uses the same choice of store as VybratZpravu, so the message returned here
                // is the one removed next.
                if (postovniSchranka.Count > 0)
                    return postovniSchranka.Peek();
                else
                    return postovniSchrankaTimeStamp.Minimum.Data;
            }
        }
        public Zprava VybratZpravu()
        {
            Zprava z;
            if (postovniSchranka.Count > 0)
                z = postovniSchranka.Dequeue();
            else
                z = postovniSchrankaTimeStamp.MinimumOdebrat.Data;
            // The delegate is invoked without a null check, so VypisLogVyber must be assigned
            // before the first removal; VypisLogPrijem likewise before the first insert.
            VypisLogVyber(z);
            return z;
        }
        public void VlozitZpravu(Zprava zprava)
        {
            // The runtime type picks the store: a ZpravaTimeStamp is keyed by its CasoveRazitko,
            // and any other message keeps arrival order.
            if (zprava is ZpravaTimeStamp)
            {
                PFPrvek<DateTime, Zprava> zpravaPF = new PFPrvek<DateTime, Zprava>((zprava as ZpravaTimeStamp).CasoveRazitko, zprava);
                postovniSchrankaTimeStamp.Vlozit(zpravaPF);
            }
            else
            {
                postovniSchranka.Enqueue(zprava);
            }
            VypisLogPrijem(zprava);
        }
        public void SmazatVsechnyZpravy()
        {
            // The priority queue is replaced by a new instance rather than cleared, and the
            // logging delegates stay attached.
            postovniSchrankaTimeStamp = new PrioritniFronta<DateTime, Zprava>();
            postovniSchranka.Clear();
        }
    }
}
