/*
 * Enumerates the infrastructure editor's tool choices; nic is first, so it is the zero value and
 * the default for an unassigned field.
 */
namespace SimVlakovehoNadrazi
{
    /// <summary>
    /// Volba nástroje v editoru infrastruktury.
    /// </summary>
    enum VyberVolby
    {
        nic,
        kolej,
        vyhybka,
        nastupiste,
        editKoleje,
        vymazatKolej,
        pridatBez,
        pridatBodyZas,
        pridatSouvKolej,
        prejmKolej,
        prejmVyhybku,
        prejmNastup,
        vymazatNast
    }
}
