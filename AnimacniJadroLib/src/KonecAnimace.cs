namespace AnimacniJadroLib
{
    /// <summary>
    /// Delegát, pro konec animace
    /// </summary>
    internal delegate void KonecAnimace(Animace animace);
}
