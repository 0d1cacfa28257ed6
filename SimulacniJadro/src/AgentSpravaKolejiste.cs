/*
 * Builds the track-management agent. It creates a ManazerSpravaKolejiste over the shared component
 * list and registers three components: UrceniKoleje, AkceInfrastruktura and VystavbaCesty. Each
 * component's manager mail points to the manager's PrijmoutZpravu. Only VystavbaCesty is also
 * given the central mail here.
 */
using System;

namespace SimulacniJadro
{
    class AgentSpravaKolejiste<TIdentifikator, TDelka> : Agent<TIdentifikator, TDelka>
        where TDelka : System.IComparable<TDelka>, IConvertible
    {
        public AgentSpravaKolejiste(Adresati id, ZpracovaniZpravyDelegat centralniPosta)
            : base(id, centralniPosta)
        {

            manazer = new ManazerSpravaKolejiste<TIdentifikator, TDelka>(Adresati.ManazerSpravaKolejiste, seznamKomponentu);

            manazer.CentralniPosta = centralniPosta;
            

            // k is typed as the base Komponent so that one variable can be reused for all three
            // components; the casts are needed to reach ManazerPosta and CentralniPosta.
            Komponent<TIdentifikator, TDelka> k = new UrceniKoleje<TIdentifikator, TDelka>(Adresati.UrceniKoleje);
            (k as UrceniKoleje<TIdentifikator, TDelka>).ManazerPosta = manazer.PrijmoutZpravu;
            // The registration key is the component's own Id, so PrimeDoruceniKomponentu finds the
            // component by a message's Prijemce.
            seznamKomponentu.RegistraceKomponentu(k.Id, k, k.PrijmoutZpravu);

            k = new AkceInfrastruktura<TIdentifikator, TDelka>(Adresati.AkceInfrastruktura);
            (k as AkceInfrastruktura<TIdentifikator, TDelka>).ManazerPosta = manazer.PrijmoutZpravu;
            seznamKomponentu.RegistraceKomponentu(k.Id, k, k.PrijmoutZpravu);

            k = new VystavbaCesty<TIdentifikator, TDelka>(Adresati.VystavbaCesty);
            (k as VystavbaCesty<TIdentifikator, TDelka>).CentralniPosta = centralniPosta;
            (k as VystavbaCesty<TIdentifikator, TDelka>).ManazerPosta = manazer.PrijmoutZpravu;
            seznamKomponentu.RegistraceKomponentu(k.Id, k, k.PrijmoutZpravu);
        }
    }
}
