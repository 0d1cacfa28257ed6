/*
 * Holds a platform as its own copy of the given corner points, plus a name and a text anchor,
 * which the drawing code reads to fill the polygon and place the label.
 */
using System.Collections.Generic;
using System.Drawing;

namespace AnimacniJadroLib
{
    public class NastupisteView
    {
        private List<PointF> nastupiste;

        public string Nazev { get; set; }
        public PointF BodTextu { get; set; }

        /// <summary>
        /// Nastupiste s názvem.
        /// </summary>
        /// <param name="plocha">Body lichoběžníka.</param>
        public NastupisteView(List<PointF> plocha)
        {
            // Copying the points keeps the shape apart from the caller's list, but getNastupiste
            // hands out this inner list itself.
            nastupiste = new List<PointF>();
            for (int i = 0; i < plocha.Count; i++)
            {
                nastupiste.Add(plocha[i]);
            }

            Nazev = "";
        }

        public List<PointF> getNastupiste()
        {
            return nastupiste;
        }
    }
}
