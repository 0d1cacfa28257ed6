/*
 * Moves a train through its stay in the area as a chain of request and response exchanges. An
 * arrival notice first asks the track-yard agent for a track. A refusal sends the request to the
 * track-finding component and then retries. Once a track is assigned, it is stored on the train
 * and the arrival is requested from the movement agent, followed by service, departure and finally
 * a departure notice to the surroundings agent. Each outgoing request gets its response generated
 * at once, and the message to carry forward is stored in the base-class dictionary under that
 * response, so the returning response can retrieve it.
 */
using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    /// <summary>
    /// Implementace Manazeru pro koordinaci zpráv posílaných na Agenta "Dispecer".
    /// </summary>
    /// <typeparam name="TIdentifikator">Generický parametr pro typ identifikátoru majetku v TU.</typeparam>
    /// <typeparam name="TDelka">Generický parametr pro typ délky kolejí.</typeparam>
    /// <seealso cref="SimulacniJadro.Manazer{TIdentifikator,TDelka}" />
    internal class ManazerDispecer<TIdentifikator, TDelka> : Manazer<TIdentifikator, TDelka>
        where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ManazerDispecer{TIdentifikator,TDelka}"/> class.
        /// </summary>
        /// <param name="id">Identifikátor komponentu.</param>
        /// <param name="seznamKomponentu">Reference na seznam aktuálně vyskytujících se komponentů.</param>
        public ManazerDispecer(Adresati id, SeznamAdresatu<Komponent<TIdentifikator, TDelka>> seznamKomponentu)
            : base(id, seznamKomponentu)
        { }

        /// <summary>
        /// Zpracování a koordinace doručené zprávy, která je určená pro agenta "Dispecer".
        /// </summary>
        /// <param name="zprava">Zpráva s informacemi od posílatele.</param>
        protected override void ZpracovatZpravu(Zprava zprava)
        {
            Zprava novaZprava, tmpZprava;

            // Messages are dispatched by type first and then by code; any combination not listed
            // falls through and is ignored without error.
            switch (zprava.TypZpravy)
            {
                case TypZpravy.Notice:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.PrijezdVlaku:
                            // The train's current track (Kolej) is offered as the track to assign,
                            // so the request carries the pair train to track.
                            novaZprava = new Zprava(TypZpravy.Request, KodZpravy.PridelitKolej, Adresati.AgentDispecer,
                                                    Adresati.AgentSpravaKolejiste, new KeyValuePair<Vlak<TIdentifikator, TDelka>, Kolej<TIdentifikator, TDelka>>((Vlak<TIdentifikator, TDelka>)zprava.Data, ((Vlak<TIdentifikator, TDelka>)zprava.Data).Kolej));


                            novaZprava.Odpoved = Zprava.GenerovatOdpoved(novaZprava);
                            // The stored value is the original arrival notice, whose Data is the
                            // train; the KolejPridelena, KolejNepridelena and NalezeniKoleje
                            // branches keep passing this same notice along until a track is
                            // assigned.
                            UchovatSouvisejiciZpravu(novaZprava.Odpoved, zprava);
                            
                            // Delivery goes through the shared agent table in StavovyProstor,
                            // indexed by the recipient address.
                            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[novaZprava.Prijemce](novaZprava);

                            break;
                        case KodZpravy.DuplikaceOdpovedi:
                            // DuplikovatSouvisejiciZpravu itself sends a DuplikaceOdpovedi notice
                            // with this manager as sender, so a notice from this manager is
                            // skipped instead of being duplicated a second time.
                            if (zprava.Odesilatel != this.Id)
                            {
                                this.DuplikovatSouvisejiciZpravu(zprava.Data as Pair<Zprava>);

                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case TypZpravy.Response:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.KolejPridelena:
                            // Retrieving also removes the entry. The response data is a pair of
                            // track to train, the reverse of the request's pair, and its Key
                            // becomes the train's assigned track.
                            novaZprava = VyzvednoutSouvisejiciZpravu(zprava);
                            (novaZprava.Data as Vlak<TIdentifikator, TDelka>).PridelenaKolej = ((KeyValuePair<Kolej<TIdentifikator, TDelka>, Vlak<TIdentifikator, TDelka>>)zprava.Data).Key;

                            novaZprava = new Zprava(TypZpravy.Request, KodZpravy.PrijezdVlaku, Adresati.AgentDispecer,
                                                    Adresati.AgentPohyby, novaZprava.Data);

                            novaZprava.Odpoved = Zprava.GenerovatOdpoved(novaZprava);
                            // From here on, the stored message is the new request itself, so the
                            // later PrijezdVlaku response still finds the train in its Data.
                            UchovatSouvisejiciZpravu(novaZprava.Odpoved, novaZprava);

                            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[novaZprava.Prijemce](novaZprava);

                            break;
                        case KodZpravy.KolejNepridelena:
                            // The original notice is carried over to the track-finding step, while
                            // zprava.Data, the data of the refused response, goes to the
                            // NalezeniKoleje component.
                            tmpZprava = VyzvednoutSouvisejiciZpravu(zprava);

                            novaZprava = new Zprava(TypZpravy.Execute, KodZpravy.NalezeniKoleje, Adresati.ManazerDispecer,
                                                    Adresati.NalezeniKoleje, zprava.Data);

                            novaZprava.Odpoved = Zprava.GenerovatOdpoved(novaZprava);
                            UchovatSouvisejiciZpravu(novaZprava.Odpoved, tmpZprava);

                            // Execute checks the message type and then calls the component through
                            // seznamKomponentu; an unknown recipient throws ArgumentException.
                            this.Execute(novaZprava);

                            break;
                        case KodZpravy.PrijezdVlaku:
                            novaZprava = VyzvednoutSouvisejiciZpravu(zprava);
                            novaZprava = new Zprava(TypZpravy.Request, KodZpravy.Obsluha, Adresati.AgentDispecer,
                                                    Adresati.AgentObsluha, novaZprava.Data);

                            novaZprava.Odpoved = Zprava.GenerovatOdpoved(novaZprava);
                            UchovatSouvisejiciZpravu(novaZprava.Odpoved, novaZprava);

                            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[novaZprava.Prijemce](novaZprava);

                            break;
                        case KodZpravy.KonecObsluhy:
                            // Only the stored entry is dropped; the departure request takes its
                            // data from the service response rather than from the stored request.
                            VyzvednoutSouvisejiciZpravu(zprava);
                            novaZprava = new Zprava(TypZpravy.Request, KodZpravy.OdjezdVlaku, Adresati.AgentDispecer,
                                                    Adresati.AgentPohyby, zprava.Data);

                            novaZprava.Odpoved = Zprava.GenerovatOdpoved(novaZprava);
                            UchovatSouvisejiciZpravu(novaZprava.Odpoved, novaZprava);

                            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[novaZprava.Prijemce](novaZprava);

                            break;
                        case KodZpravy.OdjezdVlaku:
                            // The chain ends here: the notice to the surroundings agent has no
                            // generated response and nothing is stored for it.
                            VyzvednoutSouvisejiciZpravu(zprava);
                            novaZprava = new Zprava(TypZpravy.Notice, KodZpravy.OdjezdVlaku, Adresati.AgentDispecer,
                                                    Adresati.AgentOkoli, zprava.Data);

                            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[novaZprava.Prijemce](novaZprava);

                            break;
                        case KodZpravy.ZruseniOdpovedi:
                            // A cancellation is passed on through the stored message's own
                            // generated response, relabelled ZruseniOdpovedi and carrying the
                            // cancellation data. If there is no stored entry, or the stored
                            // message has no response, the cancellation stops here.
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
                        case KodZpravy.Konec:
                        case KodZpravy.PridelitKolej:
                        default:
                            break;
                    }
                    break;
                case TypZpravy.Execute:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.NalezeniKoleje:
                            // The found track comes back in zprava.Data, and the train comes from
                            // the original notice stored for this Execute. A new PridelitKolej
                            // request is built from them, so a further refusal goes round through
                            // KolejNepridelena again.
                            novaZprava = VyzvednoutSouvisejiciZpravu(zprava);

                            tmpZprava = new Zprava(TypZpravy.Request, KodZpravy.PridelitKolej, Adresati.AgentDispecer,
                                                   Adresati.AgentSpravaKolejiste, new KeyValuePair<Vlak<TIdentifikator, TDelka>, Kolej<TIdentifikator, TDelka>>((Vlak<TIdentifikator, TDelka>)novaZprava.Data, (Kolej<TIdentifikator, TDelka>)zprava.Data));

                            tmpZprava.Odpoved = Zprava.GenerovatOdpoved(tmpZprava);
                            UchovatSouvisejiciZpravu(tmpZprava.Odpoved, novaZprava);

                            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[tmpZprava.Prijemce](tmpZprava);

                            break;
                        default:
                            break;
                    }
                    break;
                case TypZpravy.Request:
                case TypZpravy.Start:
                case TypZpravy.Finish:
                case TypZpravy.Signal:
                default:
                    break;
            }

        }

    }
}
