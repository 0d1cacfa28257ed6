/*
 * Routes train-servicing work between agents and the ObsluhaVlaku assistant. A service request
 * becomes a Start message with a fresh reply, and the original request is linked to that reply.
 * When the assistant finishes or cancels, the linked request is fetched and its own reply is
 * passed to the receiving agent through the agent table in StavovyProstor. Notices about
 * renumbering, splitting and coupling trains become animation messages for the VyrovnavaciPamet
 * buffer.
 */
using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    /// <summary>
    /// Implementuje manažer obsluhy.
    /// </summary>
    class ManazerObsluha<TIdentifikator, TDelka> : Manazer<TIdentifikator, TDelka>
        where TDelka : IComparable<TDelka>, IConvertible
    {
        public ManazerObsluha(Adresati id, SeznamAdresatu<Komponent<TIdentifikator, TDelka>> seznamKomponentu)
            : base(id, seznamKomponentu)
        {
        }

        /// <summary>
        /// Zpracovaní zprávy.
        /// </summary>
        protected override void ZpracovatZpravu(Zprava zprava)
        {
            // Unlisted message types and codes fall through with no effect.
            switch (zprava.TypZpravy)
            {
                case TypZpravy.Request:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.Obsluha:
                            Zprava startObsluhu = new Zprava(TypZpravy.Start, KodZpravy.Obsluha, Adresati.ManazerObsuha, Adresati.ObsluhaVlaku, zprava.Data);
                            // The reply is generated first, so that the reply, rather than the
                            // Start message itself, is what gets linked to the original request.
                            startObsluhu.Odpoved = Zprava.GenerovatOdpoved(startObsluhu);

                            this.UchovatSouvisejiciZpravu(startObsluhu.Odpoved, zprava);

                            this.Start(startObsluhu);
                            break;
                        default:
                            break;
                    }
                    break;
                case TypZpravy.Finish:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.KonecObsluhy:
                            // Assumes the linked request exists and has a reply; unlike the cancel
                            // branch below, nothing is checked for null here.
                            Zprava souvisejiciZprava = this.VyzvednoutSouvisejiciZpravu(zprava);
                            Zprava odpoved = souvisejiciZprava.Odpoved;
                            odpoved.KodZpravy = KodZpravy.KonecObsluhy;
                            odpoved.Data = zprava.Data;
                            // The reply goes directly to the agent registered under its Prijemce,
                            // not through the central post.
                            StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[odpoved.Prijemce](odpoved);
                            break;
                        case KodZpravy.ZruseniOdpovedi:
                            // Cancelling tolerates a missing linked request or a request without a
                            // reply; in either case nothing is forwarded.
                            souvisejiciZprava = this.VyzvednoutSouvisejiciZpravu(zprava);

                            if (souvisejiciZprava != null)
                            {
                                odpoved = souvisejiciZprava.Odpoved;

                                if (odpoved != null)
                                {
                                    odpoved.KodZpravy = KodZpravy.ZruseniOdpovedi;
                                    odpoved.Data = zprava.Data;
                                    StavovyProstor<TIdentifikator, TDelka>.Instance.Agenti[odpoved.Prijemce](odpoved);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case TypZpravy.Notice:
                    switch (zprava.KodZpravy)
                    {
                        case KodZpravy.Precislovani:
                            VyrovnavaciPamet<TIdentifikator, TDelka>.GetInstanci().VlozitZpravu(new AnimacniZprava<TIdentifikator, TDelka>(KodyAnimZprav.Precislovani, zprava.Data as Vlak<TIdentifikator, TDelka>[]));
                            break;
                        case KodZpravy.Rozpojeni:
                            // Data is a KeyValuePair of the split trains and the nodes; the trains
                            // go into the animation message and the nodes into its Data.
                            AnimacniZprava<TIdentifikator, TDelka> az = new AnimacniZprava<TIdentifikator, TDelka>(KodyAnimZprav.RozpojeniVlaku, ((KeyValuePair<Vlak<TIdentifikator, TDelka>[], Spoj<TIdentifikator>[]>)zprava.Data).Key);
                            az.Data = ((KeyValuePair<Vlak<TIdentifikator, TDelka>[], Spoj<TIdentifikator>[]>)zprava.Data).Value;
                            VyrovnavaciPamet<TIdentifikator, TDelka>.GetInstanci().VlozitZpravu(az);
                            break;
                        case KodZpravy.Spojeni:
                            VyrovnavaciPamet<TIdentifikator, TDelka>.GetInstanci().VlozitZpravu(new AnimacniZprava<TIdentifikator, TDelka>(KodyAnimZprav.SpojeniVlaku, zprava.Data as Vlak<TIdentifikator, TDelka>[]));
                            break;
                        case KodZpravy.DuplikaceOdpovedi:
                            // A duplication notice sent by this manager itself is skipped; any
                            // other has its Pair of messages handed to
                            // DuplikovatSouvisejiciZpravu.
                            if (zprava.Odesilatel != this.Id)
                            {
                                this.DuplikovatSouvisejiciZpravu(zprava.Data as Pair<Zprava>);
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
