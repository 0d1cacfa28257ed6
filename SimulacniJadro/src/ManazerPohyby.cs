/*
 * Turns arrival and departure requests into route-building requests to the track-yard agent,
 * starts the movement component once a route is built, and when the movement ends it releases the
 * route and answers the original requester. At each step the incoming request is stored under the
 * generated response of the next outgoing message. This keeps it linked through CestaPostavena,
 * ZacatekPremistovani and KonecPremistovani. The final answer reuses the response object the
 * requester attached to its own request, and animation messages are queued in the VyrovnavaciPamet
 * instance when a movement starts and when it ends.
 */
using System;

namespace SimulacniJadro
{
    /// <summary>
    /// Implementace Manazeru pro koordinaci zpráv posílaných na Agenta "Pohyby".
    /// </summary>
    /// <typeparam name="TIdentifikator">Generický parametr pro typ identifikátoru majetku v TU.</typeparam>
    /// <typeparam name="TDelka">Generický parametr pro typ délky kolejí.</typeparam>
    /// <seealso cref="SimulacniJadro.Manazer{TIdentifikator,TDelka}" />
    internal class ManazerPohyby<TIdentifikator, TDelka> : Manazer<TIdentifikator, TDelka>
        where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ManazerPohyby{TIdentifikator,TDelka}"/> class.
        /// </summary>
        /// <param name="id">Identifikátor komponentu.</param>
        /// <param name="seznamKomponentu">Reference na seznam aktuálně vyskytujících se komponentů.</param>
        public ManazerPohyby(Adresati id, SeznamAdresatu<Komponent<TIdentifikator, TDelka>> seznamKomponentu)
            : base(id, seznamKomponentu)
        {        }

        /// <summary>
        /// Zpracování a koordinace doručené zprávy, která je určená pro agenta "Pohyby".
        /// </summary>
        /// <param name="zprava">Zpráva s informacemi od posílatele.</param>
        protected override void ZpracovatZpravu(Zprava zprava)
        {
            Zprava novaZprava,tmpZprava;
            // Messages are dispatched by type and then by code; any combination not listed is
            // ignored without error.
            switch (zprava.TypZpravy)
            {
                case TypZpravy.Notice:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.DuplikaceOdpovedi:
                            // As in the dispatcher manager, notices sent by this manager are
                            // skipped, because DuplikovatSouvisejiciZpravu sends them with this.Id
                            // as the sender.
                            if (zprava.Odesilatel != this.Id)
                            {
                                this.DuplikovatSouvisejiciZpravu(zprava.Data as Pair<Zprava>);

                            }
                            break;
                    }
                    break;
                case TypZpravy.Request:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.PrijezdVlaku:
                            // The Data (the train) is passed on unchanged. The incoming request is
                            // kept so that the route response can later tell an arrival from a
                            // departure.
                            novaZprava = new Zprava(TypZpravy.Request, KodZpravy.PostavitCestuPrijezd, Adresati.AgentPohyby,
                                                   Adresati.AgentSpravaKolejiste, zprava.Data);


                            novaZprava.Odpoved = Zprava.GenerovatOdpoved(novaZprava);
                            UchovatSouvisejiciZpravu(novaZprava.Odpoved, zprava);

                            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[novaZprava.Prijemce](novaZprava);

                            break;
                        case KodZpravy.OdjezdVlaku:

                            // Same as arrival but asks for a departure route; the KodZpravy of the
                            // stored request is what later chooses the branch.
                            novaZprava = new Zprava(TypZpravy.Request, KodZpravy.PostavitCestuOdjezd, Adresati.AgentPohyby,
                                                   Adresati.AgentSpravaKolejiste, zprava.Data);


                            novaZprava.Odpoved = Zprava.GenerovatOdpoved(novaZprava);
                            UchovatSouvisejiciZpravu(novaZprava.Odpoved, zprava);

                            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[novaZprava.Prijemce](novaZprava);

                            break;
                        default:
                            break;
                    }
                    break;
                case TypZpravy.Response:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.CestaPostavena:
                            // tmpZprava is the original PrijezdVlaku or OdjezdVlaku request, and
                            // the response Data is the built route (Cesta), which holds the train
                            // in ProVlak.
                            tmpZprava = VyzvednoutSouvisejiciZpravu(zprava);

                            switch (tmpZprava.KodZpravy)
                            {
                                // The arrival time is the current simulation time plus the route's
                                // travel time, which is round(VzdalenostPremisteni /
                                // (PrumernaRychlost / 3.6)) seconds; for example, a distance of
                                // 500 at speed 36 gives 500 / 10 = 50 s.
                                case KodZpravy.PrijezdVlaku:
                                    (zprava.Data as Cesta<TIdentifikator, TDelka>).ProVlak.SkutecnyPrijezd = StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas.Add((zprava.Data as Cesta<TIdentifikator, TDelka>).DobaPremisteni);
                                    break;
                                case KodZpravy.OdjezdVlaku:
                                    (zprava.Data as Cesta<TIdentifikator, TDelka>).ProVlak.SkutecnyOdjezd = StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas;
                                    break;
                                default:
                                    break;
                            }

                            novaZprava = new Zprava(TypZpravy.Start, KodZpravy.ZacatekPremistovani,
                                                    Adresati.ManazerPohyby, Adresati.Premistovani, zprava.Data);

                            novaZprava.Odpoved = Zprava.GenerovatOdpoved(novaZprava);
                            // The original request travels on under the movement's response, so
                            // the KonecPremistovani branch can still answer it.
                            UchovatSouvisejiciZpravu(novaZprava.Odpoved, tmpZprava);

                            // Start checks the message type and calls the Premistovani component
                            // through seznamKomponentu; the animation message below is queued only
                            // after that call returns.
                            this.Start(novaZprava);

                            switch (tmpZprava.KodZpravy)
                            {
                                case KodZpravy.PrijezdVlaku:
                                    VyrovnavaciPamet<TIdentifikator, TDelka>.GetInstanci().VlozitZpravu(new AnimacniZprava<TIdentifikator, TDelka>(KodyAnimZprav.PrijezdVlaku, tmpZprava.Data as Vlak<TIdentifikator, TDelka>));
                                    break;
                                case KodZpravy.OdjezdVlaku:
                                    VyrovnavaciPamet<TIdentifikator, TDelka>.GetInstanci().VlozitZpravu(new AnimacniZprava<TIdentifikator, TDelka>(KodyAnimZprav.OdjezdVlaku, tmpZprava.Data as Vlak<TIdentifikator, TDelka>));
                                    break;
                                default:
                                    break;
                            }

                            break;
                        // Same cancellation forwarding as in the dispatcher manager: the stored
                        // request's own response is relabelled and sent to its recipient. Nothing
                        // is sent if there is no stored entry or no response on it.
                        case KodZpravy.ZruseniOdpovedi:
                            tmpZprava = VyzvednoutSouvisejiciZpravu(zprava);

                            if (tmpZprava == null) break;

                            novaZprava = tmpZprava.Odpoved;

                            if (novaZprava != null)
                            {
                                novaZprava.KodZpravy = KodZpravy.ZruseniOdpovedi;
                                novaZprava.Data = zprava.Data;

                                StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[novaZprava.Prijemce](novaZprava);
                            }

                            break;
                        default:
                            break;
                    }
                    break;
                case TypZpravy.Finish:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.KonecPremistovani:
                            // novaZprava is the original request; its KodZpravy chooses between
                            // releasing part of the route after an arrival and releasing the whole
                            // route after a departure.
                            novaZprava = VyzvednoutSouvisejiciZpravu(zprava);

                            switch (novaZprava.KodZpravy)
                            {
                                case KodZpravy.PrijezdVlaku:
                                    tmpZprava = new Zprava(TypZpravy.Notice, KodZpravy.UvolnitCastCesty,
                                                  Adresati.AgentPohyby, Adresati.AgentSpravaKolejiste, zprava.Data);

                                    // The release notice is sent before the answer. The answer is
                                    // the requester's own generated response, so the dispatcher
                                    // can find its stored entry by it.
                                    StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[tmpZprava.Prijemce](tmpZprava);

                                    tmpZprava = novaZprava.Odpoved;
                                    // The code is set to match the request, and Data is set back
                                    // to the train in place of the Cesta, so the receiver gets the
                                    // train itself.
                                    tmpZprava.KodZpravy = KodZpravy.PrijezdVlaku;
                                    tmpZprava.Data = novaZprava.Data;

                                    StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[tmpZprava.Prijemce](tmpZprava);
                                    break;
                                case KodZpravy.OdjezdVlaku:
                                    tmpZprava = new Zprava(TypZpravy.Notice, KodZpravy.UvolnitCelouCestu,
                                                  Adresati.AgentPohyby, Adresati.AgentSpravaKolejiste, zprava.Data);

                                    StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[tmpZprava.Prijemce](tmpZprava);

                                    tmpZprava = novaZprava.Odpoved;
                                    tmpZprava.KodZpravy = KodZpravy.OdjezdVlaku;
                                    tmpZprava.Data = novaZprava.Data;

                                    StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[tmpZprava.Prijemce](tmpZprava);
                                    break;
                                default:
                                    break;
                            }
                            // This is queued for every KonecPremistovani whatever the request's
                            // code, using the original request's Data as the train.
                            VyrovnavaciPamet<TIdentifikator, TDelka>.GetInstanci().VlozitZpravu(new AnimacniZprava<TIdentifikator, TDelka>(KodyAnimZprav.DojezdVlaku, novaZprava.Data as Vlak<TIdentifikator, TDelka>));
                                            
                            break;
                        default:
                            break;
                    }
                    break;
                case TypZpravy.Execute:
                case TypZpravy.Start:
                case TypZpravy.Break:
                case TypZpravy.Signal:
                default:
                    break;
            }


        }
    }
}
