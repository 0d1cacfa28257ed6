using System;
using System.Collections.Generic;
using System.Linq;

namespace SimulacniJadro
{
    /// <summary>
    /// Vlaky obsazene v systemu.
    /// </summary>
    /// <typeparam name="TIdentifikator">Typ identifikatoru traťového úseku.</typeparam>
    /// <typeparam name="TDelka">Typ délky traťového úseku.</typeparam>
    internal class Vlaky<TIdentifikator, TDelka>
        where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Kompletni seznam vlaku. Slovnik obsahujici informace o vlacich, ktere budou skrze system postupne projizdet.
        /// </summary>
        private Dictionary<string, Vlak<TIdentifikator, TDelka>> vsechnyVlaky = new Dictionary<string, Vlak<TIdentifikator, TDelka>>();

        /// <summary>
        /// Fronta vlaku, ktere se v systemu w danou dobu nachazeji nebo se jej chystaji opustit.
        /// </summary>
        private Dictionary<string, Vlak<TIdentifikator, TDelka>> vlakyVSystemu = new Dictionary<string, Vlak<TIdentifikator, TDelka>>();

        /// <summary>
        /// Seznam vlaku, ktere budou v systemu postupne do doby pocatecni simulace projizdet.
        /// </summary>
        public IEnumerable<Vlak<TIdentifikator, TDelka>> VsechnyVlaky { get { return vsechnyVlaky.Values; } }
        /// <summary>
        /// Trains currently inside the station, keyed by train number; filled by
        /// PridatVlakDoSystemu and emptied by OdebratVlakZeSystemu.
        /// </summary>
        public IEnumerable<Vlak<TIdentifikator, TDelka>> VlakyVSystemu { get { return vlakyVSystemu.Values; } }

        /// <summary>
        /// Inicializuje novouu instanci tridy.
        /// </summary>
        /// <param name="seznamVlaku">Seznam vlaku, ktere budou v systemu postupne do doby pocatecni simulace projizdet.</param>
        public Vlaky(IEnumerable<Vlak<TIdentifikator, TDelka>> seznamVlaku)
        {
            // Train numbers must be unique; a duplicate number makes Dictionary.Add throw and the
            // whole input is rejected with a generic ArgumentException.
            foreach (Vlak<TIdentifikator, TDelka> vlak in seznamVlaku)
            {
                try
                {
                    vsechnyVlaky.Add(vlak.CisloVlaku, vlak);
                }
                catch (ArgumentException)
                {
                    throw new ArgumentException("Chyba vstupních dat.");
                }
            }
        }

        /// <summary>
        /// Arrivals ordered by SkutecnyPrijezd, the moment route setting must begin, not the
        /// timetable arrival; null until Inicializace runs.
        /// </summary>
        private PrioritniFronta<DateTime, Vlak<TIdentifikator, TDelka>> prijizdejiciVlaky;
        /// <summary>
        /// Returns the earliest queued train without removing it, or null when the queue is missing
        /// or empty.
        /// </summary>
        public Vlak<TIdentifikator, TDelka> ZpristupnitPrijizdejiciVlak
        {
            get
            {
                return (prijizdejiciVlaky != null && prijizdejiciVlaky.Pocet != 0) ? prijizdejiciVlaky.Minimum.Data : null;
            }
        }
        /// <summary>
        /// Removes and returns the earliest queued train, or null when the queue is missing or
        /// empty.
        /// </summary>
        public Vlak<TIdentifikator, TDelka> OdebratPrijizdejiciVlak 
        {
            get
            {
                return (prijizdejiciVlaky != null && prijizdejiciVlaky.Pocet != 0) ? prijizdejiciVlaky.MinimumOdebrat.Data : null;
            }
        }
        public int PocetPrijizdejicichVlaku { get { return (prijizdejiciVlaky != null) ? prijizdejiciVlaky.Pocet : 0; } }

        /// <summary>
        /// Zmenit predpokladany prijezd vlaku. Prestaveni ve fronte je nutne.
        /// </summary>
        internal bool ZmenitPrijezdVlaku(Vlak<TIdentifikator, TDelka> vlak, DateTime novyPrijezd)
        {
            // The train is reordered wherever it stands, the head included; false is returned when
            // it stays at the head. The queue must not be empty here, since Minimum is read without
            // a count check.
            prijizdejiciVlaky.ZmenitOhodnoceniPrvku(vlak, novyPrijezd);
            return prijizdejiciVlaky.Minimum.Data != vlak;
        }

        /// <summary>
        /// Rebuilds the arrival queue for a simulation starting at pocatecniDatumCas, moving every
        /// timetable time onto a real date in the first week of the run.
        /// </summary>
        internal void Inicializace(DateTime pocatecniDatumCas)
        {
            prijizdejiciVlaky = new PrioritniFronta<DateTime, Vlak<TIdentifikator, TDelka>>();
            vlakyVSystemu.Clear();
            int cisloDneSimulace = DatumACas.CisloDne(pocatecniDatumCas);

            int platnyDen;
            // Maps a train that never arrives at the station to the arriving trains whose
            // renumbering, coupling or splitting uses it, so its departure can be pushed after
            // their arrivals.
            Dictionary<Vlak<TIdentifikator, TDelka>, List<Vlak<TIdentifikator, TDelka>>> pouzitiKeSpojovani = new Dictionary<Vlak<TIdentifikator, TDelka>, List<Vlak<TIdentifikator, TDelka>>>();
            List<Vlak<TIdentifikator, TDelka>> pouzivajiciVlaky = null;

            foreach (Vlak<TIdentifikator, TDelka> vlak in vsechnyVlaky.Values)
            {
                // Every run starts with the train at its full length.
                vlak.SkutecnaDelka = vlak.Delka;
                // Zjistit, zda v nejblizsi dobe dany vlak jede. 
                platnyDen = PlatnyDen(pocatecniDatumCas, vlak);

                // Prepocet prijezdu do stanice na sutecne casy
                if (vlak.Prijezd != null)
                {
                    foreach (OmezeniVlaku<TIdentifikator, TDelka> omezeni in vlak.Omezeni)
                    {
                        pouzivajiciVlaky = null;
                        switch (omezeni.Operace)
                        {
                            case OperaceVlak.Precislovani:
                                // For renumbering the partner train is item 0 of VlakyOperace, for
                                // coupling item 1, and for splitting both items are checked.
                                if (omezeni.VlakyOperace[0].Prijezd == null) // Pokud neprijel, pridat do jeho seznamu, aby jeho simulacni verze odkazovala na nove spojeny vlak
                                {
                                    if (pouzitiKeSpojovani.TryGetValue(omezeni.VlakyOperace[0], out pouzivajiciVlaky))
                                    {
                                        pouzivajiciVlaky.Add(vlak);
                                    }
                                    else
                                    {
                                        pouzitiKeSpojovani.Add(omezeni.VlakyOperace[0], new List<Vlak<TIdentifikator, TDelka>>() { vlak });
                                    }
                                }
                                break;
                            case OperaceVlak.Spojeni:
                                if (omezeni.VlakyOperace[1].Prijezd == null) // Pokud neprijel, pridat do jeho seznamu, aby jeho simulacni verze odkazovala na nove spojeny vlak
                                {
                                    if (pouzitiKeSpojovani.TryGetValue(omezeni.VlakyOperace[1], out pouzivajiciVlaky))
                                    {
                                        pouzivajiciVlaky.Add(vlak);
                                    }
                                    else
                                    {
                                        pouzitiKeSpojovani.Add(omezeni.VlakyOperace[1], new List<Vlak<TIdentifikator, TDelka>>() { vlak });
                                    }
                                }
                                break;
                            case OperaceVlak.Rozpojeni:
                                if (omezeni.VlakyOperace[0].Prijezd == null) // Pokud neprijel, pridat do jeho seznamu, aby jeho simulacni verze odkazovala na nove spojeny vlak
                                {
                                    if (pouzitiKeSpojovani.TryGetValue(omezeni.VlakyOperace[0], out pouzivajiciVlaky))
                                    {
                                        pouzivajiciVlaky.Add(vlak);
                                    }
                                    else
                                    {
                                        pouzitiKeSpojovani.Add(omezeni.VlakyOperace[0], new List<Vlak<TIdentifikator, TDelka>>() { vlak });
                                    }
                                }
                                if (omezeni.VlakyOperace[1].Prijezd == null) // Pokud neprijel, pridat do jeho seznamu, aby jeho simulacni verze odkazovala na nove spojeny vlak
                                {
                                    if (pouzitiKeSpojovani.TryGetValue(omezeni.VlakyOperace[1], out pouzivajiciVlaky))
                                    {
                                        pouzivajiciVlaky.Add(vlak);
                                    }
                                    else
                                    {
                                        pouzitiKeSpojovani.Add(omezeni.VlakyOperace[1], new List<Vlak<TIdentifikator, TDelka>>() { vlak });
                                    }
                                }
                                break;
                        }
                    }

                    // Only the time of day from the timetable is kept, and it is placed on the
                    // start date before being shifted to the train's valid day.
                    vlak.Prijezd = pocatecniDatumCas.Date.Add(vlak.Prijezd.Value.TimeOfDay);
                    if (platnyDen > cisloDneSimulace)
                    {
                        vlak.Prijezd = vlak.Prijezd.Value.AddDays(platnyDen - cisloDneSimulace);
                    }
                    if (platnyDen < cisloDneSimulace)
                    {
                        // Wraps over the end of the week, e.g. start day 6 and valid day 2 give 7
                        // - 6 + 2 = 3 days ahead.
                        vlak.Prijezd = vlak.Prijezd.Value.AddDays(7 - cisloDneSimulace + platnyDen);
                    }
                    // If route setting plus the move from the arrival track would have to begin
                    // before the simulation starts, the arrival is moved to the next valid day
                    // instead.
                    if ((vlak.Prijezd.Value - StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty
                        - StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.SmerData(vlak.PrijezdovaKolej, vlak.Kolej)
                        .DobaPremisteni) < pocatecniDatumCas)
                    {
                        int dalsiPlatnyDen = PlatnyDen(pocatecniDatumCas.AddDays(1), vlak);
                        int dalsiDenSimulace = DatumACas.CisloDne(pocatecniDatumCas.AddDays(1));
                        if (dalsiPlatnyDen > dalsiDenSimulace)
                        {
                            // Prijezd still holds the start date here, so the shift is one day to
                            // the next day and then on to the valid day.
                            vlak.Prijezd = vlak.Prijezd.Value.AddDays(1 + dalsiPlatnyDen - dalsiDenSimulace);
                        }
                        else if (dalsiPlatnyDen < dalsiDenSimulace)
                        {
                            vlak.Prijezd = vlak.Prijezd.Value.AddDays(7 - cisloDneSimulace + dalsiPlatnyDen);
                        }
                        else
                        {
                            vlak.Prijezd = vlak.Prijezd.Value.AddDays(1);
                        }
                    }
                    // SkutecnyPrijezd is the timetable arrival minus the route setting time and
                    // the move time from the arrival track to the platform track; it is the queue
                    // key.
                    vlak.SkutecnyPrijezd = vlak.Prijezd.Value - StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty
                        - StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.SmerData(vlak.PrijezdovaKolej, vlak.Kolej).DobaPremisteni;
                }

                //Prepocet casu odjezdu
                if (vlak.Odjezd != null)
                {
                    vlak.Odjezd = pocatecniDatumCas.Date.Add(vlak.Odjezd.Value.TimeOfDay);
                    if (platnyDen > cisloDneSimulace)
                    {
                        vlak.Odjezd = vlak.Odjezd.Value.AddDays(platnyDen - cisloDneSimulace);
                    }
                    if (platnyDen < cisloDneSimulace)
                    {
                        vlak.Odjezd = vlak.Odjezd.Value.AddDays(7 - cisloDneSimulace + platnyDen);
                    }
                    // A departure dated before the arrival is moved to the arrival date, keeping
                    // its time of day.
                    if (vlak.Prijezd != null && vlak.Odjezd.Value.Date < vlak.Prijezd.Value.Date)
                    {
                        vlak.Odjezd = vlak.Odjezd.Value + (vlak.Prijezd.Value.Date - vlak.Odjezd.Value.Date);
                    }
                    if (vlak.Prijezd != null && vlak.Odjezd.Value.Date == vlak.Prijezd.Value.Date && vlak.Odjezd.Value.TimeOfDay < vlak.Prijezd.Value.TimeOfDay)
                    {
                        // On the same date, a departure earlier than the arrival goes to the next
                        // day, so a train never leaves before it arrives.
                        vlak.Odjezd = vlak.Odjezd.Value.AddDays(1); // Vlak musi odjet pozdeji, nez dorazi. Odjezd odsunut na dalsi den.
                    }
                    vlak.SkutecnyOdjezd = vlak.Odjezd.Value;
                }

                if (vlak.Prijezd != null)
                {
                    // Only trains with an arrival are queued; trains that only depart enter the
                    // station through other means.
                    prijizdejiciVlaky.Vlozit(new PFPrvek<DateTime, Vlak<TIdentifikator, TDelka>>(vlak.SkutecnyPrijezd.Value, vlak));
                }
            }

            DateTime? maxDateTime = null;
            foreach (Vlak<TIdentifikator, TDelka> spojovanyVlak in pouzitiKeSpojovani.Keys) // Najit prijezd posledniho vlaku, jehoz cast se spojuje
            {
                // Each connected train starts from its own using trains.
                maxDateTime = null;
                foreach (Vlak<TIdentifikator, TDelka> pouzivajiciVlak in pouzitiKeSpojovani[spojovanyVlak])
                {
                    if (maxDateTime != null)
                    {
                        // The comparison keeps the larger value, the latest SkutecnyPrijezd of
                        // the using trains.
                        if (maxDateTime < pouzivajiciVlak.SkutecnyPrijezd) { maxDateTime = pouzivajiciVlak.SkutecnyPrijezd; }
                    }
                    else
                    {
                        maxDateTime = pouzivajiciVlak.SkutecnyPrijezd;
                    }
                }

                // Assumes the connected train has a departure; Odjezd.Value throws on a null
                // departure.
                if (spojovanyVlak.Odjezd.Value.Date < maxDateTime.Value.Date)
                {
                    spojovanyVlak.Odjezd = spojovanyVlak.Odjezd.Value + (maxDateTime.Value.Date - spojovanyVlak.Odjezd.Value.Date);
                }
                if (spojovanyVlak.Odjezd.Value.Date == maxDateTime.Value.Date && spojovanyVlak.Odjezd.Value.TimeOfDay < maxDateTime.Value.TimeOfDay)
                {
                    spojovanyVlak.Odjezd = spojovanyVlak.Odjezd.Value.AddDays(1); // Vlak musi odjet pozdeji, nez dorazi. Odjezd odsunut na dalsi den.
                }                
            }
        }

        /// <summary>
        /// Adding a train already present is ignored.
        /// </summary>
        public void PridatVlakDoSystemu(Vlak<TIdentifikator, TDelka> vlak)
        {
            if (!vlakyVSystemu.ContainsKey(vlak.CisloVlaku))
            {
                vlakyVSystemu.Add(vlak.CisloVlaku, vlak);
            }
        }

        /// <summary>
        /// Runs only for a train actually present, then moves its times to its next valid day and
        /// requeues it if it arrives.
        /// </summary>
        public void OdebratVlakZeSystemu(Vlak<TIdentifikator, TDelka> vlak)
        {
            if (vlakyVSystemu.Remove(vlak.CisloVlaku)) // Vynateni pouze pokud uz v systemu je
            {
                // Zpracovani prijezdu a odjezdu do dalsiho dne
                int cisloDneSimulace;
                int platnyDen;
                if (vlak.Prijezd != null)
                {
                    // The next valid day is searched from the day after the current arrival (or
                    // departure for trains that only depart), so the same day is never chosen
                    // again.
                    cisloDneSimulace = DatumACas.CisloDne((DateTime)vlak.Prijezd);
                    platnyDen = PlatnyDen(((DateTime)vlak.Prijezd).AddDays(1), vlak); // Den, kdy se bude vypravet vlak, by mel byt pozdeji, nez den prijezdu.
                }
                else
                {
                    cisloDneSimulace = DatumACas.CisloDne((DateTime)vlak.Odjezd);
                    platnyDen = PlatnyDen(((DateTime)vlak.Odjezd).AddDays(1), vlak); // Den, kdy se bude vypravet vlak, by mel byt pozdeji, nez den prijezdu.
                }

                if (vlak.Odjezd != null)
                {
                    if (platnyDen > cisloDneSimulace)
                    {
                        vlak.Odjezd = vlak.Odjezd.Value.AddDays(platnyDen - cisloDneSimulace);
                    }
                    if (platnyDen < cisloDneSimulace)
                    {
                        vlak.Odjezd = vlak.Odjezd.Value.AddDays(7 - cisloDneSimulace + platnyDen);
                    }
                    // When the next valid day falls on the same weekday, the train repeats a week
                    // later.
                    if (platnyDen == cisloDneSimulace) { vlak.Odjezd = vlak.Odjezd.Value.AddDays(7); } // Vlak opakuje v dalsim platnem dni, tj. za tyden

                    if (vlak.Prijezd == null)
                    {
                        // A train with no arrival is shown at full length for its next departure.
                        vlak.SkutecnaDelka = vlak.Delka; // Vlak nedojede, zobrazit v jeho celkove delce
                    }
                }

                if (vlak.Prijezd != null)
                {
                    if (platnyDen > cisloDneSimulace)
                    {
                        vlak.Prijezd = vlak.Prijezd.Value.AddDays(platnyDen - cisloDneSimulace);
                    }
                    if (platnyDen < cisloDneSimulace)
                    {
                        vlak.Prijezd = vlak.Prijezd.Value.AddDays(7 - cisloDneSimulace + platnyDen);
                    }
                    if (platnyDen == cisloDneSimulace) { vlak.Prijezd = vlak.Prijezd.Value.AddDays(7); }

                    // The real arrival is recomputed from the new Prijezd exactly as in
                    // Inicializace.
                    vlak.SkutecnyPrijezd = vlak.Prijezd.Value - StavovyProstor<TIdentifikator, TDelka>.Instance.CasProPostaveniCesty
                        - StavovyProstor<TIdentifikator, TDelka>.Instance.Infrastruktura.SmerData(vlak.PrijezdovaKolej, vlak.Kolej).DobaPremisteni;
                }

                // Vlozeni do fronty prijezdu
                if (vlak.Prijezd != null)
                {
                    prijizdejiciVlaky.Vlozit(new PFPrvek<DateTime, Vlak<TIdentifikator, TDelka>>(vlak.SkutecnyPrijezd.Value, vlak));
                }
            }
        }

        /// <summary>
        /// Urceni nejblizsiho platneho dne.
        /// </summary>
        /// <param name="pocatecniDatumCas"></param>
        /// <param name="vlak"></param>
        /// <returns>Nejblizsi povoleny den</returns>
        private int PlatnyDen(DateTime pocatecniDatumCas, Vlak<TIdentifikator, TDelka> vlak)
        {
            // Returns the day number on which the train runs on or after the given date: that day
            // if any restriction allows it, otherwise the nearest later allowed day, otherwise the
            // earliest allowed day of the next week.
            int cisloDneSimulace = DatumACas.CisloDne(pocatecniDatumCas);
            // Zda je den simulace v nekterem omezeni povolen
            bool denSimulacePovolen = false;
            int dalsiDen = cisloDneSimulace;
            int nejrychlejsiObsluzeniAleNePrijezd = cisloDneSimulace;
            int doprovazejiciOmezeni = cisloDneSimulace;
            foreach (OmezeniVlaku<TIdentifikator, TDelka> omezeni in vlak.Omezeni)
            {
                doprovazejiciOmezeni = cisloDneSimulace;
                // A restriction with no list of days allows every day, but only the value set
                // before continue is kept.
                if (omezeni.Dny == null) continue;// Pro vlak jsou povoleny vsechny dny chodu
                // Setrideni dnu v omezeni
                omezeni.Dny.Sort();
                if (omezeni.Dny.Contains(cisloDneSimulace)) { denSimulacePovolen = true; break; }

                // Nejblizsi nasledujici den v omezeni
                doprovazejiciOmezeni = omezeni.Dny.FirstOrDefault(den => den > cisloDneSimulace);
                // FirstOrDefault returns 0 when no later day exists, so 0 is treated as none.
                if (doprovazejiciOmezeni != 0 && doprovazejiciOmezeni > cisloDneSimulace &&
                    (dalsiDen == cisloDneSimulace || doprovazejiciOmezeni < dalsiDen))
                {
                    // The nearest later day of all restrictions decides dalsiDen.
                    dalsiDen = doprovazejiciOmezeni;
                }
                if (nejrychlejsiObsluzeniAleNePrijezd > omezeni.Dny[0])
                {
                    nejrychlejsiObsluzeniAleNePrijezd = omezeni.Dny[0];
                }
            }

            // Pokud je den simulace povolen, ten staci, jinak je nutno zhodnotit zbyle
            if (!denSimulacePovolen)
            {
                // Example: day 5, allowed days {2, 4} give no later day, so the week wraps to day
                // 2.
                if (dalsiDen > cisloDneSimulace) { doprovazejiciOmezeni = dalsiDen; }
                else
                    doprovazejiciOmezeni = nejrychlejsiObsluzeniAleNePrijezd;
            };

            return doprovazejiciOmezeni;
        }
    }
}
