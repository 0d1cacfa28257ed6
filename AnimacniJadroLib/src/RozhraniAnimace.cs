/*
 * Keeps the animation library's global settings in static state that every caller shares: the
 * animation count, output delegates, a display flag, zoom, colours, and the speed and train-width
 * values. VykreslObjektu reads zoom and the background colour on every draw, so changing them
 * takes effect on the next call. The speed multiplier and train width change only through methods
 * that clamp them to fixed ranges. The other settings use plain setters with no validation.
 */
using System;
using System.Drawing;


namespace AnimacniJadroLib
{
    public class RozhraniAnimace
    {
        #region promenne

        #region soukrome promenne

        /// <summary>
        /// Timer interval in milliseconds with no setter here, so it stays 50.
        /// </summary>
        private static int intervalTimeru = 50;
        /// <summary>
        /// Starts at 1, the lowest value ZmenaNasobkuRychlosti allows.
        /// </summary>
        private static int nasobek = 1;
        /// <summary>
        /// A public mutable field rather than a property, 30 seconds by default, so any caller can
        /// overwrite it directly.
        /// </summary>
        public static TimeSpan dobaZpozdeni = new TimeSpan(0, 0, 30);
        /// <summary>
        /// Starts at 1, the lowest width ZmenaSirkyVlaku allows.
        /// </summary>
        private static int sirkaVlaku = 1;

        #endregion

        private static int pocet_animaci;

        private static VypisAnimZpravy vypisAnimZpravy_vars;

        private static VypisVlakuVSystemu vypisVlakuVSystemu_vars;

        private static bool zobrazovatAnimace;

        /// <summary>
        /// VykreslObjektu.ObnoveniOblasti calls this delegate with a rectangle already scaled and
        /// widened to whole pixels.
        /// </summary>
        private static ObnoveniOblasti obnoveniOblasti_vars;

        private static float procentniZobrazeni;
        
        /// <summary>
        /// Each colour holds the default Color value until it is set. VykreslObjektu reads the
        /// background on every erase, but reads the others only when an instance is built.
        /// </summary>
        private static Color barvaPozadi_vars;
        private static Color barvaKoleji_vars;
        private static Color barvaNastupist_vars;
        private static Color barvaRezerCesty_vars;
        private static Color barvaObsazCesty_vars;
        private static Color barvaObrysZpozVlaku_vars;

        #endregion

        #region vlastnosti

        /// <summary>
        /// The setter is internal so that only SpravceAnimaci keeps it matched to its list.
        /// </summary>
        public static int PocetAnimaci
        {
            get { return pocet_animaci; }
            internal set { pocet_animaci = value; }
        }

        public static VypisAnimZpravy vypisAnimZpravy
        {
            get { return vypisAnimZpravy_vars; }
            set { vypisAnimZpravy_vars = value; }
        }

        public static VypisVlakuVSystemu vypisVlakuVSystemu
        {
            get { return vypisVlakuVSystemu_vars; }
            set { vypisVlakuVSystemu_vars = value; }
        }

        public static bool ZobrazovatAnimace
        {
            get { return zobrazovatAnimace; }
            set { zobrazovatAnimace = value; }
        }

        public static ObnoveniOblasti obnoveniOblasti
        {
            get { return obnoveniOblasti_vars; }
            set { obnoveniOblasti_vars = value; }
        }

        /// <summary>
        /// Read-only and internal, so code outside the library cannot see or change the timer
        /// interval.
        /// </summary>
        internal static int IntervalTimeru
        {
            get { return intervalTimeru; }
        }

        public static int Nasobek
        {
            get { return nasobek; }
        }

        public static int SirkaVlaku
        {
            get { return sirkaVlaku; }
        }

        #endregion

        #region funkce

        /// <summary>
        /// Clamps the speed multiplier to 1–50. Any overshoot snaps to the bound, for example 48 +
        /// 5 gives 50.
        /// </summary>
        public static void ZmenaNasobkuRychlosti(int zmenaNasobkuRychlosti)
        {
            // The sum is checked against both bounds before it is stored, so nasobek never leaves
            // 1–50 even for a single call.
            if (nasobek + zmenaNasobkuRychlosti > 0 && nasobek + zmenaNasobkuRychlosti <= 50)
            {
                nasobek += zmenaNasobkuRychlosti;
            }
            else if (!(nasobek + zmenaNasobkuRychlosti > 0))
            {
                // Any result of zero or below resets to 1, for example 3 + (−5) = −2 gives 1.
                nasobek = 1;
            }
            else
            {
                nasobek = 50;
            }
        }

        /// <summary>
        /// Clamps the train width to 1–3 in the same way as the speed multiplier.
        /// </summary>
        public static void ZmenaSirkyVlaku(int zmenaNasobkuSirky)
        {
            // Uses the same pattern with an upper bound of 3, for example 2 + 4 = 6 gives 3.
            if (sirkaVlaku + zmenaNasobkuSirky > 0 && sirkaVlaku + zmenaNasobkuSirky <= 3)
            {
                sirkaVlaku += zmenaNasobkuSirky;
            }
            else if (!(sirkaVlaku + zmenaNasobkuSirky > 0))
            {
                // A result below 1, for example 1 + (−2) = −1, gives 1.
                sirkaVlaku = 1;
            }
            else
            {
                sirkaVlaku = 3;
            }
        }
        #endregion

        /// <summary>
        /// Zoom in percent, where 100 means 1:1. It starts at 0 until set, which collapses all
        /// drawing to the origin.
        /// </summary>
        public static float ProcentniZobrazeni
        {
            get { return procentniZobrazeni; }
            // The value is stored with no range check. VykreslObjektu divides it by 100 on every
            // draw, so 150 scales model coordinates by 1.5 and a negative value mirrors them.
            set { procentniZobrazeni = value; }
        }

        public static Color BarvaPozadi
        {
            get { return barvaPozadi_vars; }
            set { barvaPozadi_vars = value; }
        }

        public static Color BarvaKoleji
        {
            get { return barvaKoleji_vars; }
            set { barvaKoleji_vars = value; }
        }

        public static Color BarvaNastupist
        {
            get { return barvaNastupist_vars; }
            set { barvaNastupist_vars = value; }
        }

        public static Color BarvaRezerCesty
        {
            get { return barvaRezerCesty_vars; }
            set { barvaRezerCesty_vars = value; }
        }

        public static Color BarvaObsazCesty
        {
            get { return barvaObsazCesty_vars; }
            set { barvaObsazCesty_vars = value; }
        }
        
        public static Color BarvaObrysZpozVlaku
        {
            get { return barvaObrysZpozVlaku_vars; }
            set { barvaObrysZpozVlaku_vars = value; }
        }
    }
}
