/*
 * Provides the editor's button images as properties that each return a new 16×16 Bitmap on every
 * read. Nothing is cached, so each caller owns the Bitmap it receives and may dispose it.
 */
using System.Drawing;

namespace SimVlakovehoNadrazi.Properties
{
    /// <summary>
    /// Obrázky tlačítek editoru. Náhradní obrázky: původní ikony chybí, každá je prázdný
    /// (průhledný) obrázek 16×16.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Every property, whatever its name, returns the same kind of image, so the editor buttons
        /// cannot be told apart by their icons.
        /// </summary>
        internal static Bitmap kolej { get { return Prazdny(); } }
        internal static Bitmap Vyhybka { get { return Prazdny(); } }
        internal static Bitmap nastupiste { get { return Prazdny(); } }
        internal static Bitmap VymazNastp { get { return Prazdny(); } }
        internal static Bitmap VymazKoleje { get { return Prazdny(); } }
        internal static Bitmap EditKolej { get { return Prazdny(); } }
        internal static Bitmap kolejBez { get { return Prazdny(); } }
        internal static Bitmap kolejbodZas { get { return Prazdny(); } }
        internal static Bitmap kolejSouvKolej { get { return Prazdny(); } }
        internal static Bitmap pencil { get { return Prazdny(); } }
        internal static Bitmap picture__pencil { get { return Prazdny(); } }
        internal static Bitmap arrow_move { get { return Prazdny(); } }
        internal static Bitmap arrow { get { return Prazdny(); } }
        internal static Bitmap arrow_270 { get { return Prazdny(); } }
        internal static Bitmap arrow_180 { get { return Prazdny(); } }
        internal static Bitmap arrow_090 { get { return Prazdny(); } }

        private static Bitmap Prazdny()
        {
            return new Bitmap(16, 16);
        }
    }
}
