/*
 * Keeps a registry of addressees keyed by Adresati id, each stored as a pair of the addressee
 * object and its message-receiving delegate. Registration adds a pair. Lookups by id return either
 * the object or the delegate and throw ArgumentException for unknown ids. The enumerations stream
 * ids, objects or delegates lazily from the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SimulacniJadro
{
    internal class SeznamAdresatu<TAdresat>
    {
        #region Přístup k datům

        public IEnumerable<TAdresat> Adresati
        {
            get
            {
                // Each item is looked up again through Adresat. Because iteration is lazy,
                // registering a component during enumeration makes the dictionary enumerator
                // throw.
                foreach (var id in seznamAdresatu.Keys)
                {
                    yield return Adresat(id);
                }
            }
        }

        public IEnumerable<Adresati> AdresatiId
        {
            get
            {
                foreach (var id in seznamAdresatu.Keys)
                {
                    yield return id;
                }
            }
        }

        public IEnumerable<ZpracovaniZpravyDelegat> PrijemZprav
        {
            get
            {
                foreach (var delegat in seznamAdresatu.Values.Select(pair => pair.Value))
                {
                    yield return delegat;
                }
            }
        }

        /// <summary>
        /// Returns the delegate registered for the id, the counterpart of Adresat, which returns
        /// the object.
        /// </summary>
        public ZpracovaniZpravyDelegat this[Adresati adresat]
        {
            get
            {
                if (!seznamAdresatu.ContainsKey(adresat))
                {
                    throw new ArgumentException("Neznámý adresát.");
                }

                return seznamAdresatu[adresat].Value;
            }
        }

        #endregion

        #region Úložiště adresátů

        private Dictionary<Adresati, KeyValuePair<TAdresat, ZpracovaniZpravyDelegat>> seznamAdresatu = new Dictionary<Adresati, KeyValuePair<TAdresat, ZpracovaniZpravyDelegat>>();

        public void RegistraceKomponentu(Adresati id, TAdresat adresat, ZpracovaniZpravyDelegat prijemZpravy)
        {
            // Dictionary.Add throws on a duplicate id, so each id can be registered only once.
            seznamAdresatu.Add(id, new KeyValuePair<TAdresat, ZpracovaniZpravyDelegat>(adresat, prijemZpravy));
        }

        public TAdresat Adresat(Adresati id)
        {
            if (!seznamAdresatu.ContainsKey(id))
            {
                throw new ArgumentException("Neznámý adresát.");
            }

            return seznamAdresatu[id].Key;
        }

        /// <summary>
        /// Vrací true při existenci adresáta daného Id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool ObsahujeAdresata(Adresati id)
        {
            return seznamAdresatu.ContainsKey(id);
        }

        #endregion
    }
}
