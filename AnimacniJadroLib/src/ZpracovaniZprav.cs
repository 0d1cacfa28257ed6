using System;
using System.Drawing;
using SimulacniJadro;

namespace AnimacniJadroLib
{
    /// <summary>
    /// Doručuje animační zprávy simulačního jádra výpisu, kreslení kolejí a animacím vlaků.
    /// </summary>
    class ZpracovaniZprav
    {
        private NovyGraphics g;
        private DateTime casSimulace;

        public ZpracovaniZprav(NovyGraphics g, DateTime casSimulace)
        {
            this.g = g;
            this.casSimulace = casSimulace;
        }

        /// <summary>
        /// Doručí jednu animační zprávu. Vrací false, pokud zprávu nešlo doručit (vlak nemá animaci).
        /// </summary>
        public bool DorucitZpravu(AnimacniZprava<PointF, double> zprava)
        {
            if (RozhraniAnimace.vypisAnimZpravy != null)
                RozhraniAnimace.vypisAnimZpravy(zprava, casSimulace);

            // Simulace bez animace: zpráva jde jen do výpisu.
            if (!RozhraniAnimace.ZobrazovatAnimace)
                return true;

            SpravceAnimaci spravce = SpravceAnimaci.GetInstanci();
            VykreslObjektu vy = new VykreslObjektu();
            Animace animace;
            switch (zprava.KodAnimZpravy)
            {
                case KodyAnimZprav.RezervovanaCesta:
                    foreach (KolejView kolej in zprava.Cesta.Koleje)
                        vy.VykresliRezerKolej(g(), kolej);
                    return true;
                case KodyAnimZprav.PostavenaCesta:
                    foreach (KolejView kolej in zprava.Cesta.Koleje)
                        vy.VykresliObsazKolej(g(), kolej);
                    animace = spravce.VratAnimaci(zprava.Cesta.ProVlak);
                    if (animace == null)
                    {
                        // Vlak vjíždí čelem na začátek cesty a stojí, dokud se nezačne pohybovat.
                        animace = NovaAnimace(zprava.Cesta.ProVlak, true);
                        animace.PridatPrijezdCestu(new Trat(zprava.Cesta), 0, -zprava.Cesta.ProVlak.SkutecnaDelka);
                        animace.Stoji = true;
                    }
                    else
                        animace.PridatOdjezdovouCestu(new Trat(zprava.Cesta));
                    return true;
                case KodyAnimZprav.UvolnenaCesta:
                    // Kolej výhybky se překreslí s celou výhybkou, která se uvolňuje celá.
                    foreach (KolejView kolej in zprava.Cesta.Koleje)
                        foreach (KolejView k in kolej.PrislusnostKVyhybce != null ? kolej.PrislusnostKVyhybce.Koleje : new[] { kolej })
                            vy.VykresliKolej(g(), k, false);
                    spravce.VykreslitStojiciAnimace();
                    return true;
                case KodyAnimZprav.PrijezdVlaku:
                case KodyAnimZprav.OdjezdVlaku:
                    animace = spravce.VratAnimaci(zprava.Vlaky[0]);
                    if (animace == null)
                        return false;
                    animace.Stoji = false;
                    // Odjíždějící vlak se na konci cesty smaže.
                    animace.JeKonec = zprava.KodAnimZpravy == KodyAnimZprav.OdjezdVlaku;
                    return true;
                case KodyAnimZprav.DojezdVlaku:
                    animace = spravce.VratAnimaci(zprava.Vlaky[0]);
                    if (animace == null)
                        return false;
                    if (animace.JeKonec)
                        animace.SmazVlak(g);
                    else
                        animace.Stoji = true;
                    return true;
                case KodyAnimZprav.Precislovani:
                    animace = spravce.VratAnimaci(zprava.Vlaky[0]);
                    if (animace == null)
                        return false;
                    animace.NastavInfoVlakuSoupravy(zprava.Vlaky[1]);
                    return true;
                case KodyAnimZprav.SpojeniVlaku:
                    return Spojit(zprava.Vlaky);
                case KodyAnimZprav.RozpojeniVlaku:
                    return Rozpojit(zprava.Vlaky);
            }
            return false;
        }

        /// <summary>
        /// Vlaky (vlak, připojený vlak, výsledný vlak): obě animace nahradí jedna animace výsledného vlaku
        /// stojící přes koleje obou souprav.
        /// </summary>
        private bool Spojit(Vlak<PointF, double>[] vlaky)
        {
            Animace predni = SpravceAnimaci.GetInstanci().VratAnimaci(vlaky[0]);
            Animace zadni = SpravceAnimaci.GetInstanci().VratAnimaci(vlaky[1]);
            if (predni == null || zadni == null)
                return false;
            // Vzadu stojí souprava, jejíž čelo je blíže konci té druhé.
            GeometFce geo = new GeometFce();
            if (geo.VratVelikost(zadni.VratPocVlak(), predni.VratKonVlak()) > geo.VratVelikost(predni.VratPocVlak(), zadni.VratKonVlak()))
            {
                Animace pom = predni;
                predni = zadni;
                zadni = pom;
            }
            Trat koleje = zadni.VratKolejePodVlakem();
            koleje.PridatKoleje(predni.VratKolejePodVlakem(), 0, true);
            double poloha;
            int index;
            zadni.VratPolohuAIndexKolejePoslednihoBodu(out poloha, out index);
            zadni.SmazVlak(g);
            predni.SmazVlak(g);

            Animace spojena = NovaAnimace(vlaky[2], false);
            spojena.PridatPrijezdCestu(koleje, 0, poloha);
            spojena.Stoji = true;
            return true;
        }

        /// <summary>
        /// Vlaky (výchozí, první, druhý): animaci výchozího vlaku nahradí animace obou částí na jeho
        /// kolejích, první část stojí vpředu.
        /// </summary>
        private bool Rozpojit(Vlak<PointF, double>[] vlaky)
        {
            Animace puvodni = SpravceAnimaci.GetInstanci().VratAnimaci(vlaky[0]);
            if (puvodni == null)
                return false;
            Trat koleje = puvodni.VratKolejePodVlakem();
            double poloha;
            int index;
            puvodni.VratPolohuAIndexKolejePoslednihoBodu(out poloha, out index);
            puvodni.SmazVlak(g);

            Animace druha = NovaAnimace(vlaky[2], false);
            druha.PridatPrijezdCestu(new Trat(koleje), 0, poloha);
            druha.Stoji = true;
            Animace prvni = NovaAnimace(vlaky[1], false);
            prvni.PridatPrijezdCestu(new Trat(koleje), 0, poloha + vlaky[2].SkutecnaDelka);
            prvni.Stoji = true;
            return true;
        }

        /// <summary>
        /// Sestaví soupravu vlaku a zaregistruje její animaci.
        /// </summary>
        private Animace NovaAnimace(Vlak<PointF, double> vlak, bool prijezdovou)
        {
            Animace animace = new Animace(new SestaveniVlaku().SestavSoupravu(vlak, prijezdovou), g);
            SpravceAnimaci.GetInstanci().PridatAnimaci(animace);
            return animace;
        }
    }
}
