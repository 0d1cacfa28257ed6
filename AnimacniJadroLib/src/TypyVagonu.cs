namespace AnimacniJadroLib
{
    /// <summary>
    /// Vyčet typů vagonů, který se využívá pro obrázky jednotlivých typů vagonů
    /// </summary>
    internal enum TypyVagonu
    {
        /// <summary>
        /// The name combines a colour prefix, "CesVag" and a trailing number that identifies a
        /// particular image.
        /// </summary>
        CerCesVag25,
        ModCesVag25,
        ZelCesVag25,
        ZluCesVag25
    }
}
