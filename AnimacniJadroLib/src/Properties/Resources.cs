/*
 * Supplies locomotive and car images as properties that paint a new solid-colored Bitmap on every
 * read. The number in each name is the width in pixels, and the height is fixed at 7. Nothing is
 * cached, so two reads return two distinct Bitmaps, and each caller owns the one it receives.
 */
using System.Drawing;

namespace AnimacniJadroLib.Properties
{
    /// <summary>
    /// Obrázky lokomotiv a vozů. Náhradní obrázky: původní kresby chybí, každý je prostý obdélník
    /// v barvě své předpony (Cer červená, Mod modrá, Zel zelená, Zlu žlutá), široký podle čísla
    /// v názvu a vysoký 7 px.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap CerLok11 { get { return Obdelnik(11, Color.Red); } }
        internal static Bitmap CerLok17 { get { return Obdelnik(17, Color.Red); } }
        internal static Bitmap CerLok25 { get { return Obdelnik(25, Color.Red); } }
        internal static Bitmap ModLok11 { get { return Obdelnik(11, Color.Blue); } }
        internal static Bitmap ModLok17 { get { return Obdelnik(17, Color.Blue); } }
        internal static Bitmap ModLok25 { get { return Obdelnik(25, Color.Blue); } }
        internal static Bitmap ZelLok11 { get { return Obdelnik(11, Color.Green); } }
        internal static Bitmap ZelLok17 { get { return Obdelnik(17, Color.Green); } }
        internal static Bitmap ZelLok25 { get { return Obdelnik(25, Color.Green); } }
        internal static Bitmap ZluLok11 { get { return Obdelnik(11, Color.Yellow); } }
        internal static Bitmap ZluLok17 { get { return Obdelnik(17, Color.Yellow); } }
        internal static Bitmap ZluLok25 { get { return Obdelnik(25, Color.Yellow); } }
        /// <summary>
        /// The car images use the same 25 px width and prefix colors as the ...Lok25 locomotives,
        /// so a car and a 25 px locomotive of the same color produce identical pixels.
        /// </summary>
        internal static Bitmap CerCesVag25 { get { return Obdelnik(25, Color.Red); } }
        internal static Bitmap ModCesVag25 { get { return Obdelnik(25, Color.Blue); } }
        internal static Bitmap ZelCesVag25 { get { return Obdelnik(25, Color.Green); } }
        internal static Bitmap ZluCesVag25 { get { return Obdelnik(25, Color.Yellow); } }

        /// <summary>
        /// Creates a sirka×7 Bitmap and fills every pixel with barva. The Graphics is disposed
        /// before returning, so only the Bitmap outlives the call. For example, Obdelnik(17,
        /// Color.Red) yields a 17×7 red image.
        /// </summary>
        private static Bitmap Obdelnik(int sirka, Color barva)
        {
            Bitmap obr = new Bitmap(sirka, 7);
            using (Graphics g = Graphics.FromImage(obr))
            {
                g.Clear(barva);
            }
            return obr;
        }
    }
}
