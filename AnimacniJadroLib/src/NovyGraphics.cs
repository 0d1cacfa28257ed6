using System.Drawing;

namespace AnimacniJadroLib
{
    /// <summary>
    /// Vraci grafickou čásť pro novy obrazek
    /// </summary>
    public delegate Graphics NovyGraphics();
}
