using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    /// <summary>
    /// Manažeři pro konrétní posílání zpráv a zpracování primárních zpráv od Metasimulátoru.
    /// </summary>
    /// <typeparam name="TIdentifikator">Generický parametr pro typ identifikátoru majetku v TU.</typeparam>
    /// <typeparam name="TDelka">Generický parametr pro typ délky kolejí.</typeparam>
    /// <seealso cref="SimulacniJadro.KomponentAdresat" />
    internal class Manazer<TIdentifikator, TDelka> : KomponentAdresat<TIdentifikator, TDelka>
        where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Reference na seznam komponentů.
        /// </summary>
        SeznamAdresatu<Komponent<TIdentifikator, TDelka>> seznamKomponentu;
        /// <summary>
        /// Seznam zpráv, které spolu souvisejí – uchovávají se v manažerovi.
        /// </summary>
        Dictionary<Zprava, Zprava> seznamZprav = new Dictionary<Zprava, Zprava>(); // klíč = někam odesláz zpráva, pod tímto klíčem je uložená zpráva, která s ní souvisí NEBO klíč = zpráva s odpovědí, uložená pod ní je zpráva, která s ní souvisí 

        /// <summary>
        /// Initializes a new instance of the <see cref="Manazer{TIdentifikator,TDelka}"/> class.
        /// </summary>
        /// <param name="id">Identifikátor komponentu.</param>
        /// <param name="seznamKomponentu">Reference na seznam aktuálně vyskytujících se komponentů.</param>
        public Manazer(Adresati id, SeznamAdresatu<Komponent<TIdentifikator, TDelka>> seznamKomponentu)
            : base(id)
        {
            // The list is held by reference, so components added or removed later are seen by this
            // manager.
            this.seznamKomponentu = seznamKomponentu;
        }

        /// <summary>
        /// Požadavek na komponent.
        /// </summary>
        /// <param name="zprava">Zpráva s informacemi.</param>
        /// <seealso cref="Komponent{TIdentifikator,TDelka}.Request"/>
        public void Request(Zprava zprava)
        {
            // Only requests may enter here; any other type is rejected before reaching the central
            // dispatch.
            if(zprava.TypZpravy != TypZpravy.Request)
            {
                throw new ArgumentException("Typ zprávy není 'TypZpravy.Request'.");
            }

            CentralniPosta(zprava);
        }

        /// <summary>
        /// Odpověd z komponentu.
        /// </summary>
        /// <param name="zprava">Zpráva s informacemi.</param>
        /// <seealso cref="Komponent{TIdentifikator,TDelka}.Response"/>
        public void Response(Zprava zprava)
        {
            // Only responses may enter here; any other type is rejected before reaching the
            // central dispatch.
            if (zprava.TypZpravy != TypZpravy.Response)
            {
                throw new ArgumentException("Typ zprávy není 'TypZpravy.Response'.");
            }

            CentralniPosta(zprava);
        }

        /// <summary>
        /// Odesílání zprávy konkrétnímu komponentu (případně všem komponentům).
        /// </summary>
        /// <param name="zprava">Zpráva s informacemi.</param>
        protected void OdeslaniZpravyKomponentu(Zprava zprava)
        {
            // Adresati.None as recipient means broadcast: the message goes to every listed
            // component and no address check is made.
            if (zprava.Prijemce == Adresati.None)
            {
                OdeslatVsemKomponentum(zprava);
                return;
            }

            // An unknown recipient throws instead of being dropped silently, so a misaddressed
            // message surfaces at once.
            if (!seznamKomponentu.ObsahujeAdresata(zprava.Prijemce))
            {
                throw new ArgumentException("Neznámá adresa komponentu.");
            }

            seznamKomponentu[zprava.Prijemce](zprava);
        }

        /// <summary>
        /// Odeslání zprávy všem komponentům.
        /// </summary>
        /// <param name="zprava">The zprava.</param>
        protected void OdeslatVsemKomponentum(Zprava zprava)
        {
            // Only entries that are KomponentAdresat get the message; other listed entries are
            // skipped.
            foreach (var item in seznamKomponentu.Adresati)
            {
                if (item is KomponentAdresat<TIdentifikator, TDelka>)
                {
                    seznamKomponentu[item.Id](zprava);
                }
            }
        }

        /// <summary>
        /// Spuštení komponentu.
        /// </summary>
        /// <param name="zprava">Zpráva s informacemi.</param>
        /// <seealso cref="Komponent{TIdentifikator,TDelka}.Start"/>
        protected void Start(Zprava zprava)
        {
            // Start, Break and Execute differ only in the type they demand; all route through the
            // same delivery.
            if(zprava.TypZpravy != TypZpravy.Start)
            {
                throw new ArgumentException("Typ zprávy není 'TypZpravy.Start'.");
            }

            OdeslaniZpravyKomponentu(zprava);
        }

        /// <summary>
        /// Pozastavení komponentu.
        /// </summary>
        /// <param name="zprava">Zpráva s informacemi.</param>
        /// <seealso cref="Komponent{TIdentifikator,TDelka}.Break"/>
        protected void Break(Zprava zprava)
        {
            if (zprava.TypZpravy != TypZpravy.Break)
            {
                throw new ArgumentException("Typ zprávy není 'TypZpravy.Break'.");
            }

            OdeslaniZpravyKomponentu(zprava);
        }

        /// <summary>
        /// Provedení kíklu komponentu.
        /// </summary>
        /// <param name="zprava">Zpráva s informacemi.</param>
        /// <seealso cref="Komponent{TIdentifikator,TDelka}.Execute"/>
        protected void Execute(Zprava zprava)
        {
            if (zprava.TypZpravy != TypZpravy.Execute)
            {
                throw new ArgumentException("Typ zprávy není 'TypZpravy.Execute'.");
            }

            OdeslaniZpravyKomponentu(zprava);
        }

        /// <summary>
        /// Uchování zpráv, které spolu souvisejí.
        /// </summary>
        /// <param name="klicovaZprava">Zpráva, která je odeslána Tradičním uživatelem nebo je odpověd.</param>
        /// <param name="souvisejiciZprava">Zpráva spojená do `klicovaZprava`.</param>
        protected void UchovatSouvisejiciZpravu(Zprava klicovaZprava, Zprava souvisejiciZprava)
        {
            // Dictionary.Add throws on a duplicate key, so the same key message cannot be stored
            // twice before it is collected.
            seznamZprav.Add(klicovaZprava, souvisejiciZprava);
        }

        /// <summary>
        /// Vyzvednutí zpráv, které spolu souvisejí.
        /// </summary>
        /// <param name="zprava">Zpráva, která je odeslána Tradičním uživatelem nebo je odpověd.</param>
        /// <returns></returns>
        protected Zprava VyzvednoutSouvisejiciZpravu(Zprava zprava)
        {
            Zprava tmpZprava = null;

            // Collecting removes the pair, so each stored link is used once; an unknown key
            // returns null and nothing changes.
            if (seznamZprav.TryGetValue(zprava, out tmpZprava))
            {
                seznamZprav.Remove(zprava);
            }

            return tmpZprava;
        }

        /// <summary>
        /// Duplikuje asociovanou zprávu se zpravou "povodni", vyvtoří se odpověd asociované zprávy. Pak je opět zavolaná druhá asociace - kdy se asociuje aktuální zpráva a jejá odpověd.
        /// </summary>
        /// <param name="zpravy">Zpravy, kde první (`Prvni`) je stavající asociovaná zpráva, která se duplikuje a druhá (`Druhy`) je aktuální zpráva, která se má asociovat.</param>
        /// <returns><c>true</c> pokud je proběhla duplikace, jinak <c>false</c>.</returns>
        protected bool DuplikovatSouvisejiciZpravu(Pair<Zprava> zpravy)
        {
            Zprava tmpZprava, novaTmpZprava;

            // Without a stored link for the first message nothing is copied and false is returned.
            if (seznamZprav.TryGetValue(zpravy.Prvni, out tmpZprava))
            {
                // A copy is stored under the second message so that both keys can be collected
                // independently.
                novaTmpZprava = new Zprava(tmpZprava);
                seznamZprav.Add(zpravy.Druhy, novaTmpZprava);

                // When the stored message carries a reply, that reply is also copied, and its
                // recipient is told about the original and the copy so it can link them the same
                // way.
                if (tmpZprava.Odpoved != null)// jeliko se jedná o DuplikaciOdpovedi, tak je vždy generována odpověd
                {
                    Zprava novaTmpZpravaOdpoved = new Zprava(tmpZprava.Odpoved);
                    novaTmpZprava.Odpoved = novaTmpZpravaOdpoved;

                    Zprava zprava = new Zprava(TypZpravy.Notice, KodZpravy.DuplikaceOdpovedi, this.Id, tmpZprava.Odpoved.Prijemce, new Pair<Zprava>(tmpZprava.Odpoved, novaTmpZpravaOdpoved));
                    StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[zprava.Prijemce](zprava);
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Zpřístupnění souvisejících zpráv.
        /// </summary>
        /// <param name="zprava">Zpráva klíč ve slovníku, pod kterou je uložená související zpráva.</param>
        /// <returns>Související zpráva.</returns>
        protected Zprava ZpristupnitSouvisejiciZpravu(Zprava zprava)
        {
            Zprava tmpZprava;

            // Unlike VyzvednoutSouvisejiciZpravu, this lookup leaves the pair stored, so it can be
            // read many times.
            if (seznamZprav.TryGetValue(zprava, out tmpZprava))
            {
                return tmpZprava;
            }
            return null;
        }
    }
}
