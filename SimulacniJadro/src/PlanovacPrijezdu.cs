using System;

namespace SimulacniJadro
{
    /// <summary>
    /// Asistent planujici prijezdy vlaku.
    /// </summary>
    internal class PlanovacPrijezdu<TIdentifikator, TDelka> : KontiunalniAsistent<TIdentifikator, TDelka>
        where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Tvorba.
        /// </summary>
        /// <param name="id"></param>
        public PlanovacPrijezdu(Adresati id)
            : base(id)
        {
        }

        /// <summary>
        /// Metoda pro zpracovani zpravy od ostatnich asistentu.
        /// </summary>
        /// <param name="zprava">Zprava.</param>
        protected override void ZpracovatZpravu(Zprava zprava)
        {
            Zprava novaZprava;
            Vlak<TIdentifikator, TDelka> naplanovanyVlak;

            switch (zprava.TypZpravy)
            {
                case TypZpravy.Start:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.Inicializace:
                            // The first arrival is planned on start; it is held until the train's
                            // real arrival time.
                            naplanovanyVlak = NaplanovatVlakVcetneZpozdeni();

                            if (naplanovanyVlak != null)
                            {
                                novaZprava = new ZpravaTimeStamp(TypZpravy.Hold, KodZpravy.NovyVlak, Adresati.PlanovacPrijezdu, Adresati.PlanovacPrijezdu, naplanovanyVlak.SkutecnyPrijezd.Value);
                                // The reply message travels with every Hold so the final Konec can
                                // be sent back to the original sender.
                                novaZprava.Odpoved = zprava.Odpoved;
                                Hold(novaZprava);
                            }
                            else // Prijezdy planovane na dany den skoncily
                            {
                                // The original reply message is reused with its code set to Konec.
                                novaZprava = zprava.Odpoved;
                                novaZprava.KodZpravy = KodZpravy.Konec;
                                ManazerPosta(novaZprava); // Nejsou dalsi vlaky, jde se ukoncit simulace
                            }

                            break;
                    }
                    break;
                case TypZpravy.Hold:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.NovyVlak: // Priradit novy vlak do systemu
                            // The train taken here is the one found at the head by
                            // NaplanovatVlakVcetneZpozdeni when this Hold was sent.
                            naplanovanyVlak = StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.OdebratPrijizdejiciVlak;

                            // Each entry starts without an assigned track and at full length.
                            naplanovanyVlak.PridelenaKolej = null;
                            naplanovanyVlak.SkutecnaDelka = naplanovanyVlak.Delka;
                            StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.PridatVlakDoSystemu(naplanovanyVlak);

                            // Roizeni o dalsi vlak kvuli iteracnimu pristupu planovani prijezdu
                            novaZprava = new Zprava(TypZpravy.Notice, KodZpravy.NovyVlak, Adresati.PlanovacPrijezdu, Adresati.ManazerOkoli, naplanovanyVlak);
                            ManazerPosta(novaZprava);

                            // Only one arrival is scheduled at a time; the next is planned after
                            // the current train enters.
                            naplanovanyVlak = NaplanovatVlakVcetneZpozdeni();
                            if (naplanovanyVlak != null)
                            {
                                novaZprava = new ZpravaTimeStamp(TypZpravy.Hold, KodZpravy.NovyVlak, Adresati.PlanovacPrijezdu, Adresati.PlanovacPrijezdu, naplanovanyVlak.SkutecnyPrijezd.Value);
                                novaZprava.Odpoved = zprava.Odpoved;
                                Hold(novaZprava);
                            }
                            else
                            {
                                novaZprava = zprava.Odpoved;
                                novaZprava.KodZpravy = KodZpravy.Konec;
                                ManazerPosta(novaZprava); // Nejsou dalsi vlaky, jde se ukoncit simulace
                            }
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Naplanovat nejblizsi prijezd vlaku vcetne momentalniho zpozdeni, je-li pouzit generator zpozdeni.
        /// </summary>
        /// <returns>Vlak vcetne jeho naplanovaneho prijezdu.</returns>
        private Vlak<TIdentifikator, TDelka> NaplanovatVlakVcetneZpozdeni()
        {
            TimeSpan vypocitaneZpozdeni;
            // Delays are drawn only for the head train; a delay may push it behind another train,
            // which then gets its own delay.
            Vlak<TIdentifikator, TDelka> naplanovanyVlak = StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.ZpristupnitPrijizdejiciVlak;
            Vlak<TIdentifikator, TDelka> nejblizsiVlak = naplanovanyVlak;
            if (naplanovanyVlak != null && StavovyProstor<TIdentifikator, TDelka>.Instance.GeneratorZpozdeni != null)
            {
                while (true)
                {
                    vypocitaneZpozdeni = StavovyProstor<TIdentifikator, TDelka>.Instance.GeneratorZpozdeni.ZiskatZpozdeni(naplanovanyVlak);
                    // Zero or negative delays end the loop and leave the arrival unchanged.
                    if (vypocitaneZpozdeni > TimeSpan.Zero)
                    {
                        Vlak<TIdentifikator, TDelka> zpozdenyVlak = naplanovanyVlak;
                        naplanovanyVlak.SkutecnyPrijezd = naplanovanyVlak.SkutecnyPrijezd.Value + vypocitaneZpozdeni;
                        // The queue is reordered, so the delay may move the train behind another.
                        StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.ZmenitPrijezdVlaku(naplanovanyVlak, naplanovanyVlak.SkutecnyPrijezd.Value);

                        naplanovanyVlak = StavovyProstor<TIdentifikator, TDelka>.Instance.Vlaky.ZpristupnitPrijizdejiciVlak; // Ziskat novy nejblizsi vlak

                        // The loop ends when the original train is again at the head, or the
                        // train just delayed stays there; otherwise the new head gets its own delay.
                        if (naplanovanyVlak == nejblizsiVlak || naplanovanyVlak == zpozdenyVlak) break;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return naplanovanyVlak;
        }
    }
}
