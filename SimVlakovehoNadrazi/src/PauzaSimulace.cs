namespace SimVlakovehoNadrazi
{
    /// <summary>
    /// Delegát volaný po zapnutí nebo vypnutí pauzy simulace.
    /// </summary>
    public delegate void PauzaSimulace();
}
