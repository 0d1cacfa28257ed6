namespace SimulacniJadro
{
    /// <summary>
    /// Adresát zprávy - komponent.
    /// </summary>
    enum Adresati
    {
        /// <summary>
        /// Žádný adresát.
        /// </summary>
        None,

        /// <summary>
        /// Agent prostředí.
        /// </summary>
        AgentOkoli,
        /// <summary>
        /// Dispečer.
        /// </summary>
        AgentDispecer,
        /// <summary>
        /// Agent pohybů.
        /// </summary>
        AgentPohyby,
        /// <summary>
        /// Agent správy kolejiště.
        /// </summary>
        AgentSpravaKolejiste,

        /// <summary>
        /// Agent obsluhy.
        /// </summary>
        AgentObsluha,


        /// <summary>
        /// Manažer prostředí.
        /// </summary>
        ManazerOkoli,
        /// <summary>
        /// Manažer dispečera.
        /// </summary>
        ManazerDispecer,
        /// <summary>
        /// Manažer pohybů.
        /// </summary>
        ManazerPohyby,
        /// <summary>
        /// Manažer správy kolejiště.
        /// </summary>
        ManazerSpravaKolejiste,

        /// <summary>
        /// Manažer obsluhy.
        /// </summary>
        ManazerObsuha,

        /// <summary>
        /// Plánovač příjizdů vlaků na hranici dispečerského obvodu.
        /// </summary>
        PlanovacPrijezdu,
        /// <summary>
        /// Určení koleje.
        /// </summary>
        UrceniKoleje,
        /// <summary>
        /// Akce v infrastruktuře.
        /// </summary>
        AkceInfrastruktura,
        /// <summary>
        /// Výstavba cest.
        /// </summary>
        VystavbaCesty,
        /// <summary>
        /// Premišťování.
        /// </summary>
        Premistovani,

        /// <summary>
        /// Component for operations on trains. AgentObsluha registers it under this id, with
        /// ManazerObsuha as its manager.
        /// </summary>
        ObsluhaVlaku,
        /// <summary>
        /// Nalezeni koleje
        /// </summary>
        NalezeniKoleje
    }

    /// <summary>
    /// Typ zprávy.
    /// </summary>
    enum TypZpravy
    {
        /// <summary>
        /// Informativní zpráva.
        /// </summary>
        Notice,
        /// <summary>
        /// Žádost o vyřízení.
        /// </summary>
        Request,
        /// <summary>
        /// Odpověď.
        /// </summary>
        Response,
        /// <summary>
        /// Zahájení činnosti.
        /// </summary>
        Start,
        /// <summary>
        /// Přerušení činnosti.
        /// </summary>
        Break,
        /// <summary>
        /// Provedení činnosti.
        /// </summary>
        Execute,
        /// <summary>
        /// Ukončení činnosti.
        /// </summary>
        Finish,
        /// <summary>
        /// Dočasné ukončení činnosti.
        /// </summary>
        Hold,
        /// <summary>
        /// Signál.
        /// </summary>
        Signal
    }

    /// <summary>
    /// Kód zprávy - určuje destinaci a obsah zprávy.
    /// </summary>
    enum KodZpravy
    {
        /// <summary>
        /// Nedefinované informace.
        /// </summary>
        None,

        /// <summary>
        /// Inicializace systému.
        /// </summary>
        Inicializace,
        /// <summary>
        /// Příjezd vlaku.
        /// </summary>
        NovyVlak,
        /// <summary>
        /// Příjezd vlaku.
        /// </summary>
        PrijezdVlaku,
        /// <summary>
        /// Odjezd vlaku.
        /// </summary>
        OdjezdVlaku,
        /// <summary>
        /// Konec.
        /// </summary>
        Konec,
        /// <summary>
        /// Přidělit kolej vlaku.
        /// </summary>
        PridelitKolej,
        /// <summary>
        /// Kolej byla přidělena.
        /// </summary>
        KolejPridelena,
        /// <summary>
        /// Kolej nebyla přidělena.
        /// </summary>
        KolejNepridelena,
        /// <summary>
        /// Kód zprávy pro zprávu z GUI.
        /// </summary>
        NalezeniKoleje,

        /// <summary>
        /// Určit kolej pro vlak.
        /// </summary>
        UrcitKolej,
        /// <summary>
        /// Je kolej volná?
        /// </summary>
        VolnaKolej,
        /// <summary>
        /// Kolej už není volná.
        /// </summary>
        KolejNeniVolna,
        /// <summary>
        /// Rezervovat kolej pro vlak.
        /// </summary>
        RezervovatKolej,
        /// <summary>
        /// Rezervace cesty.
        /// </summary>
        RezervaceCesty,
        /// <summary>
        /// Obsadit cestu.
        /// </summary>
        ObsaditCestu,
        /// <summary>
        /// Kolej může být rezervována pro vlak.
        /// </summary>
        RezervovanaKolej,
        /// <summary>
        /// Postavit cestu pro příjezd vlaku.
        /// </summary>
        PostavitCestuPrijezd,
        /// <summary>
        /// Postavit cestu pro odjezd vlaku.
        /// </summary>
        PostavitCestuOdjezd,
        /// <summary>
        /// Cesta je postavena.
        /// </summary>
        CestaPostavena,
        /// <summary>
        /// Cestu nelze postavit.
        /// </summary>
        CestaNepostavena,

        /// <summary>
        /// Začátek premistovani
        /// </summary>
        ZacatekPremistovani,
        /// <summary>
        /// Konec premistovani
        /// </summary>
        KonecPremistovani,

        /// <summary>
        /// Uvolnit část cesty.
        /// </summary>
        UvolnitCastCesty,
        /// <summary>
        /// Uvolnit celou cestu.
        /// </summary>
        UvolnitCelouCestu,
        /// <summary>
        /// Cesta je uvolněna.
        /// </summary>
        CestaUvolnena,

        /// <summary>
        /// Požadavek na provedení obsluhy s vlakem.
        /// </summary>
        Obsluha,
        /// <summary>
        /// Obsluha s vlakem skončila.
        /// </summary>
        KonecObsluhy,

        /// <summary>
        /// Provestí se přečíslování s vlakem.
        /// </summary>
        Precislovani,
        /// <summary>
        /// Provede se rozpojení s vlakem.
        /// </summary>
        Rozpojeni,
        /// <summary>
        /// Provede se spojení s vlakem.
        /// </summary>
        Spojeni,

        /// <summary>
        /// Duplikace již zaslané odpovědi.
        /// </summary>
        DuplikaceOdpovedi,
        /// <summary>
        /// Zruší se duplikace již zaslané odpovědi.
        /// </summary>
        ZruseniOdpovedi,
    }

    /// <summary>
    /// Operace, se kterou pracuje vlak.
    /// </summary>
    public enum OperaceVlak
    {
        /// <summary>
        /// Žádná operace není prováděna s vlakem.
        /// </summary>
        Zadna,

        /// <summary>
        /// Vlak se přečíslovává.
        /// </summary>
        Precislovani,

        /// <summary>
        /// S vlakem se spojuje další vlak.
        /// </summary>
        Spojeni,

        /// <summary>
        /// Vlak se rozděluje na více vlaků.
        /// </summary>
        Rozpojeni
    }
}
