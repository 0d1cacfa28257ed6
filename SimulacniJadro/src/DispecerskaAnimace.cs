namespace SimulacniJadro
{
    /// <summary>
    /// Tells whether a message is being received or taken out.
    /// </summary>
    enum OperaceSeZpravou
    {
        /// <summary>
        /// Přijetí zprávy.
        /// </summary>
        Prijem,
        /// <summary>
        /// Výběr zprávy.
        /// </summary>
        Vyber
    }

    /// <summary>
    /// Codes carried by animation messages in VyrovnavaciPamet. ManazerSpravaKolejiste buffers
    /// PostavenaCesta, RezervovanaCesta and UvolnenaCesta.
    /// </summary>
    public enum KodyAnimZprav
    {
        /// <summary>
        /// Příjezd vlaku na hranici dispečerského obvodu.
        /// </summary>
        PrijezdVlaku,
        /// <summary>
        /// Odjezd vlaku na hranici dispečerského obvodu.
        /// </summary>
        OdjezdVlaku,
        /// <summary>
        /// Dojetí vlaku do dispečerského obvodu.
        /// </summary>
        DojezdVlaku,

        /// <summary>
        /// Postavení cesty pro vlak.
        /// </summary>
        PostavenaCesta,
        /// <summary>
        /// Rezervace cesty pro vlak.
        /// </summary>
        RezervovanaCesta,
        /// <summary>
        /// Uvolnění cesty.
        /// </summary>
        UvolnenaCesta,

        /// <summary>
        /// Precisleni vlaku.
        /// </summary>
        Precislovani,
        /// <summary>
        /// Spojeni vlaku.
        /// </summary>
        SpojeniVlaku,
        /// <summary>
        /// Rozpojeni vlaku.
        /// </summary>
        RozpojeniVlaku
    }

}
