using System;
using SimulacniJadro;
using System.Drawing;
using System.Threading;

namespace AnimacniJadroLib
{
    /// <summary>
    /// Hlavní třída animačního jádra. Má na starosti koordinaci přijatých zpráv a posunutí animací. Jako datový typ použivá bod, a doba premiesteni.
    /// </summary>
    public class AnimacniJadro
    {

        private NovyCasSimulace novyCasSimulace;
        private NovyGraphics g;
        private DateTime aktualniCasSimulace;
        private DateTime casNavyseni;
        private DiskretniSimulacniJadro<PointF, double> dsj;
        /// <summary>
        /// Static, so pause and stop affect every instance.
        /// </summary>
        private static bool isPauza = false;
        private static bool zastavit = false;


        /// <summary>
        /// Konstruktor animačního jádra. 
        /// </summary>
        public AnimacniJadro(NovyGraphics graphics, NovyCasSimulace nastCasSimulace)
        {
            g = graphics;
            novyCasSimulace = nastCasSimulace;
        }
        /// <summary>
        ///  Předání instance DiskrétníhoSimulačníhoJádra animačním jádru.
        /// </summary>
        public void PredatDSJ(DiskretniSimulacniJadro<PointF, double> dsjj)
        {
            dsj = dsjj;
        }
        /// <summary>
        /// Reset animace, nutnost je jen pokud máme simulaci mezi dvouma pěti a více minutami.
        /// </summary>
        public void ResetAnimace()
        {
            SpravceAnimaci.GetInstanci().Reset();
        }
        /// <summary>
        /// Hlavní metoda animačního jádra. Volá zpracování zpráv {ZpracovaniZprav} a {SpravceAnimaci}.
        /// </summary>
        /// <param name="casNaAnimaci">Delka animacni doby</param>
        public void KrokAnimacnihoJadra(TimeSpan casNaAnimaci)
        {
            aktualniCasSimulace = dsj.SimulacniCas;
            bool pomZprava = ZpracovatZpravy(aktualniCasSimulace);

            RozhraniAnimace.vypisVlakuVSystemu(dsj.VlakyVSystemu,aktualniCasSimulace);

            if (RozhraniAnimace.ZobrazovatAnimace == false)
            {
                Thread.Sleep(5);
                while (isPauza && !zastavit)
                {
                    Thread.Sleep(500);
                }
            }
            else
            {
                // When messages went through and all trains stand, a long animation window is cut
                // to 10 seconds of simulated time.
                if (pomZprava && casNaAnimaci > new TimeSpan(0, 0, 10) && SpravceAnimaci.GetInstanci().StojiVsechnyAnimace())
                    casNavyseni = aktualniCasSimulace.Add(new TimeSpan(0, 0, 10));
                else
                    casNavyseni = aktualniCasSimulace.Add(casNaAnimaci);
                while (true)
                {
                    if (zastavit)
                        return;
                    // Nothing moves and a message failed, so the step ends at once.
                    if (SpravceAnimaci.GetInstanci().StojiVsechnyAnimace() && !pomZprava)
                    {
                        return;
                    }
                    // Each frame advances simulated time by half a second times Nasobek, matching
                    // the step of each train.
                    aktualniCasSimulace = aktualniCasSimulace.AddSeconds(0.5*RozhraniAnimace.Nasobek);
                    novyCasSimulace(aktualniCasSimulace);
                    SpravceAnimaci.GetInstanci().PosunutiAnimaci();
                    if (aktualniCasSimulace > casNavyseni)
                        return;
                    // About 50 ms per frame; pause is checked only between frames.
                    Thread.Sleep(RozhraniAnimace.IntervalTimeru);
                    while (isPauza && !zastavit)
                    {
                        Thread.Sleep(500);
                    }
                }
            }
        }
        /// <summary>
        /// pozastavi nastavi na "pauza"
        /// </summary>
        public void PozastavitAnimaci()
        {
            isPauza = true;
        }
        /// <summary>
        /// vypne simulaci
        /// </summary>
        public void ZastavitAnimaci()
        {
            zastavit = true;
        }
        /// <summary>
        /// Nastaví vše na výchozí hodnotu tak, aby se simulace mohla spustit
        /// </summary>
        public void SpustitAnimaci()
        {
            isPauza = false;
            zastavit = false;

        }
        /// <summary>
        /// Zpracuje zprávy poslané simulačním jádrem. Vrací false, pokud některou zprávu nešlo doručit.
        /// </summary>
        private bool ZpracovatZpravy(DateTime casSimulace)
        {
            VyrovnavaciPamet<PointF,double> vp = VyrovnavaciPamet<PointF,double>.GetInstanci();
            ZpracovaniZprav zz = new ZpracovaniZprav(g, casSimulace);
            bool vlozit = true;
            // Drains every queued message even after a failure; the result is false if any
            // delivery failed.
            while (vp.PocetZprav > 0)
            {
                if (!zz.DorucitZpravu(vp.VratZpravu()))
                    if (vlozit)
                        vlozit = false;
            }
            return vlozit;
        }
        /// <summary>
        /// Vrátí soupravu animace/vlak na daném bodě.
        /// </summary>
        public Souprava VratSoupravu(PointF bod)
        {
            return SpravceAnimaci.GetInstanci().VratSoupravuAnimace(bod);
        }
        /// <summary>
        /// Vykreslí všechny stojící animace.
        /// </summary>
        public void VykresliStojiciVlaky()
        {
            SpravceAnimaci.GetInstanci().VykreslitStojiciAnimace();
        }
        /// <summary>
        /// Vykreslí všechny animace.
        /// </summary>
        public void VykresliVsechnyVlaky()
        {
            SpravceAnimaci.GetInstanci().VykreslitVsechnyAnimace();
        }
    }
}
