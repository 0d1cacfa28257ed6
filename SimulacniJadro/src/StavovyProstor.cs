using System;

namespace SimulacniJadro
{
    /// <summary>
    /// Obsahuje data, která se mají nacházet v paměti stále.
    /// </summary>
    sealed class StavovyProstor<TIdentifikator, TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Simulační čas simulátoru.
        /// </summary>
        DateTime simulacniCas;
        /// <summary>
        /// Statický obraz infrastruktury traťového úseku.
        /// </summary>
        Infrastruktura<TIdentifikator, TDelka> infrastruktura;
        /// <summary>
        /// Vlaky přijíždějící do dispečerského obvodu nebo v něm přebývající.
        /// </summary>
        Vlaky<TIdentifikator, TDelka> vlaky;

        /// <summary>
        /// Seznam adresátů - agentů.
        /// </summary>
        SeznamAdresatu<Agent<TIdentifikator, TDelka>> agenti;
        /// <summary>
        /// Nalezení koleje.
        /// </summary>
        string nalezeniKoleje;
        /// <summary>
        /// Značka, zda probíhá animace nebo ne.
        /// </summary>
        bool animace;
        /// <summary>
        /// Seznam cest, které obsazují koleje stojícími vlaky.
        /// </summary>
        SeznamCest<TIdentifikator, TDelka> obsKolejeStojicimVlakem;
        /// <summary>
        /// Čas, který trvá postavení cesty.
        /// </summary>
        TimeSpan casProPostaveniCesty;

        /// <summary>
        /// generátor zpoždění
        /// </summary>
        IGeneratorZpozdeni<TIdentifikator, TDelka> generatorZpozdeni;
        /// <summary>
        /// Seznam používaných nástrojů pro nalezení koleje.
        /// </summary>
        SeznamNalezeniKoleje<TIdentifikator, TDelka> seznamNalezeniKoleje;

        /// <summary>
        /// Log, kam se zaznamenávají informace o stavu složitých objektů v systému.
        /// </summary>
        Log<TIdentifikator, TDelka> log;

        /// <summary>
        /// Vrací nebo nastavuje simulační čas simulátoru.
        /// </summary>
        public DateTime SimulacniCas
        {
            // None of these setters validates or notifies anyone, so any component can replace
            // shared state at any time and readers see the new value at once.
            get { return simulacniCas; }
            set { simulacniCas = value; }
        }

        /// <summary>
        /// Vrací nebo nastavuje statický obraz infrastruktury traťového úseku.
        /// </summary>
        public Infrastruktura<TIdentifikator, TDelka> Infrastruktura
        {
            // Stays null until set, and DataProRozhodovani dereferences it without a check.
            get { return infrastruktura; }
            set { infrastruktura = value; }
        }

        /// <summary>
        /// Vrací nebo nastavuje vlaky přijíždějící do dispečerského obvodu nebo v něm přebývající.
        /// </summary>
        public Vlaky<TIdentifikator, TDelka> Vlaky
        {
            get { return vlaky; }
            set { vlaky = value; }
        }

        /// <summary>
        /// Vrací nebo nastavuje seznam adresátů - agentů.
        /// </summary>
        public SeznamAdresatu<Agent<TIdentifikator, TDelka>> Agenti
        {
            // Agents are called by indexing this list with an Adresati value and invoking the
            // returned delegate. ManazerOkoli and ManazerSpravaKolejiste rely on every addressee
            // they use being registered.
            get { return agenti; }
            set { agenti = value; }
        }

        /// <summary>
        /// Vrací nebo nastavuje nalezení koleje.
        /// </summary>
        public string NalezeniKoleje
        {
            get { return nalezeniKoleje; }
            set { nalezeniKoleje = value; }
        }

        /// <summary>
        /// Vrací nebo nastavuje značku, zda probíhá animace nebo ne.
        /// </summary>
        public bool Animace
        {
            get { return animace; }
            set { animace = value; }
        }

        /// <summary>
        /// Vrací nebo nastavuje seznam cest, které obsazují koleje stojícími vlaky.
        /// </summary>
        public SeznamCest<TIdentifikator, TDelka> ObsKolejeStojicimVlakem
        {
            get { return obsKolejeStojicimVlakem; }
            set { obsKolejeStojicimVlakem = value; }
        }

        /// <summary>
        /// Vrací nebo nastavuje čas, který trvá postavení cesty.
        /// </summary>
        public TimeSpan CasProPostaveniCesty
        {
            // This is TimeSpan.Zero until it is set.
            get { return casProPostaveniCesty; }
            set { casProPostaveniCesty = value; }
        }

        /// <summary>
        ///  generátor zpoždění
        /// </summary>
        public IGeneratorZpozdeni<TIdentifikator, TDelka> GeneratorZpozdeni
        {
            get { return generatorZpozdeni; }
            set { generatorZpozdeni = value; }
        }

        /// <summary>
        /// Vrací nebo nastavuje seznam používaných nástrojů pro nalezení koleje.
        /// </summary>
        public SeznamNalezeniKoleje<TIdentifikator, TDelka> SeznamNalezeniKoleje
        {
            get { return seznamNalezeniKoleje; }
            set { seznamNalezeniKoleje = value; }
        }

        /// <summary>
        /// Vrací nebo nastavuje log, kam se zaznamenávají informace o stavu složitých objektů v systému.
        /// </summary>
        public Log<TIdentifikator, TDelka> Log
        {
            get { return log; }
            set { log = value; }
        }

        /// <summary>
        /// Unikátní načítání stavového prostoru, singleton.
        /// </summary>
        static readonly StavovyProstor<TIdentifikator, TDelka> unikatniInstance = new StavovyProstor<TIdentifikator, TDelka>();
        /// <summary>
        /// Vrací odkaz na sdílenou instanci.
        /// </summary>
        public static StavovyProstor<TIdentifikator, TDelka> Instance
        {
            // The readonly static field is initialised once per closed generic type. Components
            // share state only if they use the same TIdentifikator and TDelka.
            get { return unikatniInstance; }
        }

        /// <summary>
        /// Soukromý kontruktor pro singleton.
        /// </summary>
        private StavovyProstor() { }

        
    }
}
