using System.Drawing;

namespace AnimacniJadroLib
{
    /// <summary>
    /// Delegát pro obnovení oblasti
    /// </summary>
    /// <param name="rc">Obnovovaná oblast</param>
    public delegate void ObnoveniOblasti(Rectangle rc);
}
