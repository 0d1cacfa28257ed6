using System;
using System.Collections.Generic;
using System.Linq;

namespace SimulacniJadro
{
    /// <summary>
    /// orientovaný graf
    /// </summary>
    /// <typeparam name="TIdentifikator">typ identifkátoru každého vrcholu</typeparam>
    /// <typeparam name="TOhodnoceni">ohodnocení hran - vzdálenost</typeparam>
    class Graf<TIdentifikator, TOhodnoceni>  where TOhodnoceni : IComparable<TOhodnoceni>, IConvertible
    {
        /// <summary>
        /// Seznam všech vrcholů
        /// </summary>
        List<Vrchol<TIdentifikator>> vrcholy;
        /// <summary>
        /// Slovník vrcholů s vychízajícími hranami
        /// </summary>
        Dictionary<Vrchol<TIdentifikator>, List<Hrana<TIdentifikator, TOhodnoceni>>> hrany;

        /// <summary>
        /// Počet všech vrcholů
        /// </summary>
        public int PocetVrcholu { get { return vrcholy.Count; } }
        /// <summary>
        /// Enumerábl všech vrcholů
        /// </summary>
        public IEnumerable<Vrchol<TIdentifikator>> Vrcholy { get { return vrcholy; } }
        /// <summary>
        /// Enumerábl všech hran
        /// </summary>
        public IEnumerable<Hrana<TIdentifikator, TOhodnoceni>> Hrany
        {
            // Enumerated lazily. Adding or removing an edge or vertex while this is being iterated
            // makes the dictionary or list enumerator throw InvalidOperationException.
            get
            {
                foreach (KeyValuePair<Vrchol<TIdentifikator>, List<Hrana<TIdentifikator, TOhodnoceni>>> hr in hrany)
                {
                    foreach (var hrana in hr.Value)
                    {
                        yield return hrana;
                    }
                }
            }
        }
        /// <summary>
        /// Konstruktor pro vytvoření grafu
        /// </summary>
        public Graf()
        {
            vrcholy = new List<Vrchol<TIdentifikator>>();
            // Every vertex in vrcholy has an entry here, empty when it has no outgoing edges.
            // Lookups such as hrany[odkud] depend on this.
            hrany = new Dictionary<Vrchol<TIdentifikator>, List<Hrana<TIdentifikator,TOhodnoceni>>>();
        }

        /// <summary>
        /// Metoda pro přídání vrcholu
        /// </summary>
        /// <param name="vrchol"></param>
        public void PridatVrchol(Vrchol<TIdentifikator> vrchol)
        {
            // Adding the same vertex twice makes hrany.Add throw ArgumentException before the list
            // holds the vertex a second time.
            hrany.Add(vrchol, new List<Hrana<TIdentifikator,TOhodnoceni>>());
            vrcholy.Add(vrchol);
        }
        /// <summary>
        /// Metoda pro odebrahí vrcholu z grafu a smazání 
        /// všech hran odkazující k tomuto vrcholu
        /// </summary>
        /// <param name="vrchol">mazaný vrchol</param>
        public void OdebratVrchol(Vrchol<TIdentifikator> vrchol)
        {
            vrcholy.Remove(vrchol);
            // Removing a vertex drops both its own outgoing list and every incoming edge from the
            // other lists, so no edge is left pointing at it.
            hrany.Remove(vrchol);
            foreach (var hran in hrany.Values)
            {
                hran.RemoveAll((hrana)=>{return hrana.Kam == vrchol;}); //smaže všechny hrany odkazující k tomuto vrcholu
            }
        }
        /// <summary>
        /// Metoda pro přidání hrany.
        /// </summary>
        /// <param name="hrana">přidávaná hrana</param>
        /// <exception cref="ArgumentException">Hrana má zadán jeden nebo ani jedne vrchol, které nejsou v grafu nebo hrana v grafu již existuje</exception>
        public void PridatHranu(Hrana<TIdentifikator, TOhodnoceni> hrana)
        {
            // Both endpoints must already be added, otherwise the hrany[hrana.Odkud] lookup below
            // would have no list to use.
            if(!vrcholy.Contains(hrana.Odkud) || !vrcholy.Contains(hrana.Kam)) //Ověření, zda jsou vrcholy v grafu
            {
                throw new ArgumentException("Všechny vrcholy hrany musí být uloženy v grafu.");
            }
            // At most one edge may run from a given vertex to a given target. A second edge
            // Odkud->Kam is rejected even if its weight differs.
            if (hrany[hrana.Odkud].Find((hrana2) => { return hrana2.Kam == hrana.Kam; }) != null) //ověření, zda ještě existuje hrana
            {
                throw new ArgumentException("Hrana již existuje.");
            }
            
            hrany[hrana.Odkud].Add(hrana);
        }
        /// <summary>
        /// Dle hrany umožňuje odebrat hranu z grafu
        /// </summary>
        /// <param name="hrana">hrana, která se má odebrat</param>
        /// <exception cref="ArgumentException">Zadaná hrana nemá zadaný výchozí vrchol</exception>
        public void OdebratHranu(Hrana<TIdentifikator, TOhodnoceni> hrana)
        {
            // If Odkud is not in the graph, the indexer throws KeyNotFoundException. A missing
            // edge is ignored silently.
            hrany[hrana.Odkud].Remove(hrana);
        }
        /// <summary>
        /// Vrací hranu na základě zadaného výchozího bodu a koncového bodu
        /// </summary>
        /// <param name="odkud">výchozí bod</param>
        /// <param name="kam">koncový bod</param>
        /// <exception cref="KeyNotFoundException">Není v grafu výchozí vrchol</exception>
        /// <returns>zadaná hrana</returns>
        public Hrana<TIdentifikator,TOhodnoceni> ZiskatHranu(Vrchol<TIdentifikator> odkud, Vrchol<TIdentifikator> kam)
        {
            // Returns null both when the vertex has no outgoing edges and when no edge leads to
            // kam. It throws only if odkud is not in the graph.
            if(hrany[odkud].Count == 0)
            {
                return null;
            }
            return hrany[odkud].Find((hrana) => { return hrana.Kam == kam; });
        }
        /// <summary>
        /// Vrací všechny výchozí hrany zadaného vrcholu
        /// </summary>
        /// <param name="odkud">vrchol, již vychází hrany</param>
        /// <returns>Enumerobl přislušných hran</returns>
        public IEnumerable<Hrana<TIdentifikator,TOhodnoceni>> ZiskatHranyVrcholu(Vrchol<TIdentifikator> odkud)
        {
            // Returns the live internal list, so later edge changes show through it.
            return hrany[odkud];
        }
        /// <summary>
        /// Vrací sousedy zadaného vrcholu
        /// </summary>
        /// <param name="koho">vrchol, jehož sousedy metoda hledá</param>
        /// <returns>enumerabl sousedních vrcholů</returns>
        public IEnumerable<Vrchol<TIdentifikator>> Sousedi(Vrchol<TIdentifikator> koho)
        {
            // The body runs only when the result is enumerated, so an unknown vertex throws
            // KeyNotFoundException at iteration, not at the call.
            if (hrany[koho].Count == 0)
            {
                yield break;
            }

            foreach(Hrana<TIdentifikator,TOhodnoceni> hrana in hrany[koho])
            {
                yield return hrana.Kam;
            }
            
        }
        /// <summary>
        /// Ověří, zda je vrchol součástí grafu
        /// </summary>
        /// <param name="vrchol">Hleadný vrchol</param>
        /// <returns>True - je součást grafu; False - není součástí grafu.</returns>
        public bool JeVrcholVGrafu(Vrchol<TIdentifikator> vrchol)
        {
            return vrcholy.Contains(vrchol);
        }
        
    }
}
