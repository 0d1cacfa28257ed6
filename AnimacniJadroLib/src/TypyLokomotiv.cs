namespace AnimacniJadroLib
{
    /// <summary>
    /// Vyčet typů lokomotov, který se využívá pro obrázky jednotlivých typů loků
    /// </summary>
    internal enum TypyLokomotiv
    {
        /// <summary>
        /// The name combines a colour prefix, "Lok" and a trailing number that identifies a
        /// particular image.
        /// </summary>
        CerLok11,
        CerLok17,
        CerLok25,
        ModLok11,
        ModLok17,
        ModLok25,
        ZelLok11,
        ZelLok17,
        ZelLok25,
        ZluLok11,
        ZluLok17,
        ZluLok25
    };
}
