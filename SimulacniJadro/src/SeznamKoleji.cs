using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    /// <summary>
    /// Reprezentuje seznam kolejí.
    /// </summary>
    /// <typeparam name="TIdentifikator">Prostor identifikátorů.</typeparam>
    /// <typeparam name="TDelka">Datový typ délky kolejí.</typeparam>
    public class SeznamKoleji<TIdentifikator, TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Počet kolejí v seznamu.
        /// </summary>
        public int Pocet { get { return seznamKoleji.Count; } }

        /// <summary>
        /// Seznam kolejí.
        /// </summary>
        public IEnumerable<Kolej<TIdentifikator, TDelka>> Koleje { get { return seznamKoleji; } }

        /// <summary>
        /// Tělo seznamu kolejí.
        /// </summary>
        List<Kolej<TIdentifikator, TDelka>> seznamKoleji;

        /// <summary>
        /// Konstruktor seznamu kolejí.
        /// </summary>
        public SeznamKoleji()
        {
            seznamKoleji = new List<Kolej<TIdentifikator, TDelka>>();
        }

        /// <summary>
        /// Konstruktor seznamu kolejí.
        /// </summary>
        /// <param name="koleje">Kolekce předávaná do konstruktoru.</param>
        public SeznamKoleji(IEnumerable<Kolej<TIdentifikator, TDelka>> koleje)
        {
            seznamKoleji = new List<Kolej<TIdentifikator, TDelka>>(koleje);
        }

        /// <summary>
        /// Zjišťuje, zda-li seznam obsahuje danou kolej.
        /// </summary>
        /// <param name="kolej">Kolej pro nalezení.</param>
        /// <returns>Existenci koleje v seznamu.</returns>
        public bool ObsahujeKolej(Kolej<TIdentifikator, TDelka> kolej)
        {
            // Membership uses the equality defined by the track type, which also governs the
            // duplicate check when adding.
            return seznamKoleji.Contains(kolej);
        }

        /// <summary>
        /// Přidá kolej k seznamu.
        /// </summary>
        /// <param name="kolej">Kolej pro přidání.</param>
        public void PridatKolej(Kolej<TIdentifikator, TDelka> kolej)
        {
            if (kolej == null)
            {
                throw new ArgumentNullException();
            }

            // A track may appear only once; adding a duplicate throws instead of being ignored.
            if (seznamKoleji.Contains(kolej))
            {
                throw new ArgumentException("Kolej již existuje.");
            }

            seznamKoleji.Add(kolej);
        }

        /// <summary>
        /// Odstraní kolej ze seznamu.
        /// </summary>
        /// <param name="kolej">Kolej pro odstranění.</param>
        /// <returns>Odstraněná kolej</returns>
        public Kolej<TIdentifikator, TDelka> OdebratKolej(Kolej<TIdentifikator, TDelka> kolej)
        {
            if (kolej == null)
            {
                throw new ArgumentNullException();
            }

            // Removing a track not present throws, unlike List.Remove, which would return false.
            if (!seznamKoleji.Contains(kolej))
            {
                throw new ArgumentException("Kolej neexistuje.");
            }

            seznamKoleji.Remove(kolej);
            return kolej;
        }

        /// <summary>
        /// Najde kolej podle označení.
        /// </summary>
        /// <param name="oznaceni">Označení hledané koleje.</param>
        /// <returns>Nalezená kolej.</returns>
        public Kolej<TIdentifikator, TDelka> NajdiKolej(string oznaceni)
        {
            // The first track with a matching designation is returned, or null when none matches.
            int index = seznamKoleji.FindIndex(k => k.Oznaceni == oznaceni);
            if (index >= 0)
            {
                return seznamKoleji[index];
            }
            else
            {
                return null;
            }
        }
    }
}
