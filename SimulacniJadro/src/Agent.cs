/*
 * Ties an agent's manager and its registered components to one message flow. Messages for the
 * agent go to the manager, and ZpracovatZpravy then empties the manager's mailbox followed by the
 * mailbox of each component that has one. PrimeDoruceniKomponentu delivers straight to a named
 * part. The base constructor sets neither the manager nor any component, so a subclass constructor
 * must create the manager and register the components before any other member is used.
 */
using System;

namespace SimulacniJadro
{
    class Agent<TIdentifikator, TDelka>
        where TDelka : System.IComparable<TDelka>, IConvertible
    {
        public Adresati Id { get; private set; }
        protected ZpracovaniZpravyDelegat centralniPosta;

        /// <summary>
        /// Adds the messages waiting in the manager's mailbox to those of each component that is a
        /// KomponentAdresat; plain Komponent entries have no mailbox and add nothing.
        /// </summary>
        public Int32 PocetZpravVsechKomponentu
        {
            get
            {
                Int32 pocetZprav = 0;
                foreach (Komponent<TIdentifikator, TDelka> k in seznamKomponentu.Adresati)
                {
                    if (k is KomponentAdresat<TIdentifikator, TDelka>)
                    {
                        pocetZprav += (k as KomponentAdresat<TIdentifikator, TDelka>).PocetZpravVeSchrance;
                    }
                }
                pocetZprav += manazer.PocetZpravVeSchrance;
                return pocetZprav;
            }
        }

        protected SeznamAdresatu<Komponent<TIdentifikator, TDelka>> seznamKomponentu = new SeznamAdresatu<Komponent<TIdentifikator, TDelka>>();
        /// <summary>
        /// Stays null in this class; every method below dereferences it, so the subclass
        /// constructor must assign it first.
        /// </summary>
        protected Manazer<TIdentifikator, TDelka> manazer = null;

        public Agent(Adresati id, ZpracovaniZpravyDelegat centralniPosta)
        {
            Id = id;
            this.centralniPosta = centralniPosta;
        }

        public void PrijmoutZpravu(Zprava zprava)
        {
            manazer.PrijmoutZpravu(zprava);
        }

        /// <summary>
        /// The manager's mailbox is emptied before the components' mailboxes, in the order
        /// seznamKomponentu.Adresati yields them, so messages the manager places in a component's
        /// mailbox are handled in this same call.
        /// </summary>
        public void ZpracovatZpravy()
        {
            manazer.ZpracovatZpravy();

            foreach (Komponent<TIdentifikator, TDelka> k in seznamKomponentu.Adresati)
            {
                if (k is KomponentAdresat<TIdentifikator, TDelka>)
                {
                    (k as KomponentAdresat<TIdentifikator, TDelka>).ZpracovatZpravy();
                }
            }
        }

        public Boolean ObsahujeAdresata(Adresati adresat)
        {
            return manazer.Id == adresat || seznamKomponentu.ObsahujeAdresata(adresat);
        }

        /// <summary>
        /// A message for the manager goes into its mailbox; any other recipient is looked up in
        /// seznamKomponentu by its Adresati value, and the delegate registered for it is called at
        /// once.
        /// </summary>
        public void PrimeDoruceniKomponentu(Zprava zprava)
        {
            if (manazer.Id != zprava.Prijemce)
            {
                seznamKomponentu[zprava.Prijemce].Invoke(zprava);
            }
            else
            {
                manazer.PrijmoutZpravu(zprava);
            }
        }
    }
}
