using System;
using System.Collections;
using System.Collections.Generic;

namespace SimulacniJadro
{
    /// <summary>
    /// Reprezentuje seznam, do kterého metoda Add ani indexer nevloží prvek, který už seznam obsahuje.
    /// </summary>
    public class SingleList<T> : IList<T>
    {
        /// <summary>
        /// Tělo seznamu.
        /// </summary>
        List<T> polozky = new List<T>();

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public SingleList()
        {
        }

        /// <summary>
        /// Určí indexu zadané hodnoty.
        /// </summary>
        /// <param name="item">Hodnota, pro kterou se hledá index.</param>
        /// <returns>Index hodnoty. Pokud je hodnota nalezena.</returns>
        /// <remarks>Pokud hodnota není nalezena, je vrácena hodnota -1.</remarks>
        public int IndexOf(T item)
        {
            return polozky.IndexOf(item);
        }

        /// <summary>
        /// Vloží položku do indexu v seznamu.
        /// </summary>
        /// <param name="index">index pro vložení položky.</param>
        /// <param name="item">položka pro vložení.</param>
        public void Insert(int index, T item)
        {
            polozky.Insert(index, item);
        }

        /// <summary>
        /// Odstraní položku s daným indexem.
        /// </summary>
        public void RemoveAt(int index)
        {
            polozky.RemoveAt(index);
        }

        /// <summary>
        /// Vrací hodnotu na daném indexu v seznamu.
        /// </summary>
        /// <param name="index">index.</param>
        /// <returns>hodnota.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Hodnota index není platný index v seznamu.</exception>
        public T this[int index]
        {
            get
            {
                return polozky[index];
            }
            set
            {
                // Assigning a value already present throws even when it sits at the same index, so
                // writing an item back onto its own slot fails.
                if (polozky.Contains(value))
                {
                    throw new ArgumentException("Položka již v seznamu existuje.");
                }
                else
                {
                    polozky[index] = value;
                }
            }
        }

        /// <summary>
        /// Přidá položku do konce seznamu.
        /// </summary>
        /// <param name="item">položka pro přidaní.</param>
        public void Add(T item)
        {
            // Adding a duplicate is ignored silently, while the indexer throws; Insert performs no
            // check and can still create duplicates.
            if (!polozky.Contains(item))
            {
                polozky.Add(item);
            }
        }

        /// <summary>
        /// Vymaže obsah seznamu.
        /// </summary>
        public void Clear()
        {
            polozky.Clear();
        }

        /// <summary>
        /// Zjišťuje, jestli se hodnota nachází v seznamu.
        /// </summary>
        /// <param name="item">Hodnota.</param>
        /// <returns>Pokud je hodnota nalezena, je vrácena hodnota true. V opačném předpadě false.</returns>
        public bool Contains(T item)
        {
            return polozky.Contains(item);
        }

        /// <summary>
        /// Zkopíruje seznam do pole.
        /// </summary>
        /// <param name="array">Pole, kam se kopírují hodnoty.</param>
        /// <param name="arrayIndex">Index v cílovém poli, kde začne kopírování.</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            polozky.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Vrací počet prvků v seznamu.
        /// </summary>
        public int Count
        {
            get { return polozky.Count; }
        }

        /// <summary>
        /// Odebere hodnotu ze seznamu.
        /// </summary>
        /// <param name="item">Hodnota.</param>
        /// <returns>Jestli byla hodnota odebrána.</returns>
        public bool Remove(T item)
        {
            return polozky.Remove(item);
        }

        /// <summary>
        /// Zjišťuje, jestli je seznam pouze pro čtení. V tomto případě vrací hodnotu false.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (polozky as ICollection<T>).IsReadOnly; }
        }

        /// <summary>
        /// Vrací typový výčet hodnot v seznamu.
        /// </summary>
        /// <returns>Výčet.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            return polozky.GetEnumerator();
        }

        /// <summary>
        /// Vrací výčet hodnot v seznamu.
        /// </summary>
        /// <returns>Výčet.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return polozky.GetEnumerator();
        }
    }
}
