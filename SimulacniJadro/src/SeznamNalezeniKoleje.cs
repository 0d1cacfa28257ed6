/*
 * Keeps named NalezeniKolejeDelegat functions in a dictionary keyed by string. A name is
 * registered once and later resolved to its delegate by Zpristupnit.
 */
using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    public class SeznamNalezeniKoleje <TIdentifikator, TDelka>
        where TDelka : System.IComparable<TDelka>, IConvertible
    {
        private Dictionary<String, NalezeniKolejeDelegat<TIdentifikator, TDelka>> seznam = new Dictionary<String, NalezeniKolejeDelegat<TIdentifikator, TDelka>>();

        public SeznamNalezeniKoleje()
        { }

        public void Registrace(String identifikator, NalezeniKolejeDelegat<TIdentifikator, TDelka> nalezeniKolejeDelegat)
        {
            // Dictionary.Add throws ArgumentException for a name that is already registered and
            // ArgumentNullException for a null name.
            seznam.Add(identifikator, nalezeniKolejeDelegat);
        }

        /// <summary>
        /// An unknown name and a name registered with a null delegate both end in
        /// ArgumentException; a null name makes TryGetValue throw ArgumentNullException.
        /// </summary>
        public NalezeniKolejeDelegat<TIdentifikator, TDelka> Zpristupnit(String identifikator)
        {
            NalezeniKolejeDelegat<TIdentifikator, TDelka> nalezeniKolejeDelegat = null;
            seznam.TryGetValue(identifikator, out nalezeniKolejeDelegat);
            if (nalezeniKolejeDelegat == null)
            {
                throw new ArgumentException("Nesprávný identifikátor.");
            }
            return nalezeniKolejeDelegat;
        }
    }
}
