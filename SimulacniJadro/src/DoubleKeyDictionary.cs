using System;
using System.Collections.Generic;
using System.Linq;

namespace SimulacniJadro
{
    /// <summary>
    /// Slovník, který využívá k referencíu hodnotu dvou klíčů
    /// </summary>
    class DoubleKeyDictionary<TKey1, TKey2, TValue> : IEnumerable<DoubleKeyPairValue<TKey1, TKey2, TValue>>, IEquatable<DoubleKeyDictionary<TKey1, TKey2, TValue>>
    {
        /// <summary>
        /// Vnější slovník
        /// </summary>
        private Dictionary<TKey1, Dictionary<TKey2, TValue>> OuterDictionary { get; set; }

        /// <summary>
        /// Vytvoří slovník s dvěma klíčí
        /// </summary>
        public DoubleKeyDictionary()
        {
            // Each first key maps to its own inner dictionary keyed by the second key. Inner
            // dictionaries are created only by Add, so none is ever empty.
            OuterDictionary = new Dictionary<TKey1, Dictionary<TKey2, TValue>>();
        }

        /// <summary>
        /// Přidá do slovníku ulozenou hodnotu pod dvěma klíči
        /// </summary>
        /// <param name="key1">první klíč</param>
        /// <param name="key2">druhý klíč</param>
        /// <param name="value">ukládaná hodnota</param>
        public void Add(TKey1 key1, TKey2 key2, TValue value)
        {
            // An existing key pair is overwritten, never rejected. Add and the indexer setter
            // behave the same.
            if (OuterDictionary.ContainsKey(key1)) //pokud již existuje vnější prvek
            {
                if (OuterDictionary[key1].ContainsKey(key2))  //pokud již existuje vnitřní prvek
                {
                    OuterDictionary[key1][key2] = value; //tak jej aktualizuju
                }
                else
                {
                    OuterDictionary[key1].Add(key2, value); //do již existujího vnějšího slovníku přidávám nový vnitřní prvek s daným klíčem
                }
            }
            else //pokud vnější slovník klíčem neobsahuje
            {
                // Each new first key gets a fresh inner dictionary that is not shared with other
                // keys.
                Dictionary<TKey2, TValue> innerDictionary = new Dictionary<TKey2, TValue>(); //vytvářím nový vnitřní slovník
                innerDictionary[key2] = value; //a do něj prvek s daným klíčem
                OuterDictionary.Add(key1, innerDictionary); //a vnější slovník obsahuje svůj vnější prvek s daným klíčem
            }
        }

        /// <summary>
        /// Podívá se, jestli dvojice prvků existuje ve slovníku
        /// </summary>
        /// <param name="key1">první klíč</param>
        /// <param name="key2">druhý klíč</param>
        /// <returns>pokud existují oba prvky a daném slovníku, tak TRUE, pokud neexistuje alespoň jeden prvek, tak FALSE.</returns>
        public bool ContainsKeys(TKey1 key1, TKey2 key2)
        {

            // The short-circuit keeps the inner lookup from running when key1 is absent.
            return OuterDictionary.ContainsKey(key1) && OuterDictionary[key1].ContainsKey(key2);
        }

        /// <summary>
        /// Umožňuje vracet, resp nastavit hodnotu v dvou rozměrném poli jako v indexovaném poli. Při nastavování se volá Add.
        /// </summary>
        /// <param name="index1">první klíč</param>
        /// <param name="index2">druhý klíč</param>
        /// <returns>hodnotu spjatou s těmito prvky</returns>
        /// <exception cref="KeyNotFoundException">pokud neexistuje hodnota pod klíči</exception>
        public TValue this[TKey1 index1, TKey2 index2]
        {
            get
            {
                try
                {
                    // Throws KeyNotFoundException when either key is missing. The catch rethrows
                    // it unchanged.
                    return OuterDictionary[index1][index2];
                }
                catch(KeyNotFoundException)
                {
                    throw;
                }
            }
            set
            {
                Add(index1, index2, value);
            }
        }
        /// <summary>
        /// Vrací Enumerable slovníku
        /// </summary>
        /// <returns>Enumerable prvku v dokonalém dvou rozměrném poli</returns>
        public IEnumerator<DoubleKeyPairValue<TKey1, TKey2, TValue>> GetEnumerator()
        {
            foreach(KeyValuePair<TKey1, Dictionary<TKey2, TValue>> outer in OuterDictionary)
            {
                foreach(KeyValuePair<TKey2, TValue> inner in outer.Value)
                {
                    // Yields one entry per stored value, for example 3 values under 2 first keys
                    // give 3 items, in the dictionaries' own order.
                    yield return new DoubleKeyPairValue<TKey1, TKey2, TValue>(outer.Key,inner.Key,inner.Value);       
                }
            }
        }
        /// <summary>
        /// Vrací Enumerable slovníku
        /// </summary>
        /// <returns>Enumerable prvků dokonalého dvou rozměrného pole. Volá se <c>GetEnumerator()</c>!</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

    
        public bool Equals(DoubleKeyDictionary<TKey1, TKey2, TValue> other)
        {
            
            // Dictionaries are equal when they hold the same key pairs and their values are equal
            // by the default comparer for TValue. Insertion order does not matter.
            if(OuterDictionary.Keys.Count != other.OuterDictionary.Keys.Count) return false;
            bool areEquals = true;
            foreach(KeyValuePair<TKey1, Dictionary<TKey2, TValue>> pair in OuterDictionary)
            {
                if(!other.OuterDictionary.ContainsKey(pair.Key)) areEquals = false;
                if(!areEquals) break;
                Dictionary<TKey2, TValue> otherInnerDictionary = other.OuterDictionary[pair.Key];
                // The counts are compared so that extra keys in other's inner dictionary also make
                // the result false.
                if(otherInnerDictionary.Count != pair.Value.Count) areEquals = false;
                foreach(KeyValuePair<TKey2, TValue> innerPairValue in pair.Value)
                {
                    TValue otherValue;
                    if(!otherInnerDictionary.TryGetValue(innerPairValue.Key, out otherValue) || !EqualityComparer<TValue>.Default.Equals(otherValue, innerPairValue.Value)) areEquals = false;
                }
                if(!areEquals) break;
            }
            return areEquals;
        }
    }
    /// <summary>
    /// Třída, která drží hodnotu a klíč do enumerabilu z dvou rozměrného slovníku
    /// </summary>
    public class DoubleKeyPairValue<TKey1, TKey2, TValue>
    {
        public DoubleKeyPairValue(TKey1 key1, TKey2 key2, TValue value)
        {
            Key1 = key1;
            Key2 = key2;
            Value = value;
        }
        public TKey1 Key1 { get; set; }
        public TKey2 Key2 { get; set; }
        public TValue Value { get; set; }

        public override string ToString()
        {
            return Key1.ToString() + " - " + Key2.ToString() + " - " + Value.ToString();
        }
    }
}
