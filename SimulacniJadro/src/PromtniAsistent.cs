using System;

namespace SimulacniJadro
{
    internal class PromtniAsistent<TIdentifikator, TDelka> : Komponent<TIdentifikator, TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        #region Delegát pro předání zprávy

        private ZpracovaniZpravyDelegat manazerPosta = null;

        /// <summary>
        /// Deleát, jehož voláním se reší předání zprávy (s danými paramtry).
        /// </summary>
        public ZpracovaniZpravyDelegat ManazerPosta
        {
            // The getter throws until a handler is assigned, so the mail delegate must be set
            // before any Execute call.
            protected get
            {
                if (manazerPosta == null)
                {
                    throw new NullReferenceException("Není nastavena pošta komponentu.");
                }

                return manazerPosta;
            }
            set
            {
                manazerPosta = value;
            }
        }

        #endregion

        #region Konstruktor

        public PromtniAsistent(Adresati id) : base(id)
        { }

        #endregion

        #region Komunikace

        /// <summary>
        /// Vykonání příkazu, kterým je zaslána zpráva "reakce".
        /// </summary>
        /// <param name="zprava">Typ zprávy musí "Execute".</param>
        public void Execute(Zprava zprava)
        {
            // Only Execute-type messages may be forwarded; any other type is rejected before
            // reaching the mail handler.
            if (zprava.TypZpravy != TypZpravy.Execute)
            {
                throw new ArgumentException("Typ zprávy není 'TypZpravy.Execute'.");
            }

            ManazerPosta(zprava);
        }

        /// <summary>
        /// Běžný metoda rozhraní, která řeší jen logování předání zprávy.
        /// </summary>
        /// <param name="zprava">Zpráva, která je pře deklarem PrijemZpravDelegat předaná.</param>
        public override void PrijmoutZpravu(Zprava zprava)
        {
            #region Zalogování a re-zobrazení přijmuté zprávy

            // Logging happens before processing, so a received message is logged even if
            // ZpracovatZpravu throws.
            Prijem(zprava);

            #endregion Zalogování a re-zobrazení přijmuté zprávy

            // solvitur ambulando
            ZpracovatZpravu(zprava);
        }

        /// <summary>
        /// Logování pro přijetí zprávy.
        /// </summary>
        /// <param name="zprava">Přijímaná zpráva.</param>
        private void Prijem(Zprava zprava)
        {
            LogData logData = new LogData(Id, OperaceSeZpravou.Prijem, zprava);

            // Depends on the shared StavovyProstor singleton having a Log configured.
            StavovyProstor<TIdentifikator, TDelka>.Instance.Log.ZpracovatData(logData);
        }

        #endregion
    }
}
