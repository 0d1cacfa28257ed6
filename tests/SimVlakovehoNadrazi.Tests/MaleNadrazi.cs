/*
 * Builds a small test station and runs the simulation core over it. The constructor joins eight
 * points into an entry track, two parallel station tracks, an exit track and two switches, then
 * adds entry-to-station and station-to-exit directions for both station tracks. Vlak times trains
 * in minutes from 8:00 on the fixed test day. Spustit registers the track finder, hands the core
 * its parameters and steps it, while a callback copies every message the core flushes into Zpravy.
 */
using AnimacniJadroLib;
using SimulacniJadro;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SimVlakovehoNadrazi.Tests
{
    /// <summary>
    /// Malé nádraží pro testy: vjezdová kolej, výhybka na dvě staniční koleje se zastávkami,
    /// výhybka na odjezdovou kolej a směry s rychlostmi.
    /// </summary>
    class MaleNadrazi
    {
        public Infrastruktura<PointF, double> Infrastruktura = new Infrastruktura<PointF, double>();
        public KolejView Vjezd, Kolej1, Kolej2, Odjezd;
        public List<AnimacniZprava<PointF, double>> Zpravy = new List<AnimacniZprava<PointF, double>>();
        public static readonly DateTime Den = new DateTime(2026, 12, 14);

        public MaleNadrazi()
        {
            // Points a–b form the entry, c–e is track 1 on the upper row, d–f is track 2 fifty
            // units lower and g–h is the exit, so each station track is 300 units long.
            Spoj<PointF> a = S(0, 0), b = S(300, 0), c = S(400, 0), d = S(400, 50), e = S(700, 0), f = S(700, 50), g = S(800, 0), h = S(1100, 0);
            Vjezd = K(a, b, "vjezd");
            Kolej1 = K(c, e, "1");
            Kolej2 = K(d, f, "2");
            Odjezd = K(g, h, "odjezd");
            Kolej1.BodZastaveniOdkudKam = Kolej1.BodZastaveniKamOdkud = 250;
            Kolej2.BodZastaveniOdkudKam = Kolej2.BodZastaveniKamOdkud = 250;
            foreach (var k in new[] { Vjezd, Kolej1, Kolej2, Odjezd })
            {
                Infrastruktura.PridatKolej(k);
            }
            // Switch branches are separate tracks between existing joints and are not added with
            // PridatKolej: V1 fans out from b to both station tracks and V2 joins them again at g.
            Infrastruktura.PridatVyhybku(new VyhybkaView(new List<KolejView> { K(b, c, "v1a"), K(b, d, "v1b") }) { Oznaceni = "V1" });
            Infrastruktura.PridatVyhybku(new VyhybkaView(new List<KolejView> { K(e, g, "v2a"), K(f, g, "v2b") }) { Oznaceni = "V2" });
            foreach (var k in new[] { Kolej1, Kolej2 })
            {
                // These are the only directions, so every route runs Vjezd, then a station track,
                // then Odjezd.
                Infrastruktura.PridatSmer(Vjezd, k, 36);
                Infrastruktura.PridatSmer(k, Odjezd, 36);
            }
        }

        static Spoj<PointF> S(float x, float y) => new Spoj<PointF>(new PointF(x, y));

        static KolejView K(Spoj<PointF> odkud, Spoj<PointF> kam, string oznaceni)
        {
            return new KolejView(odkud, kam) { Oznaceni = oznaceni };
        }

        public Vlak<PointF, double> Vlak(string cislo, int prijezdMin, int odjezdMin, Kolej<PointF, double> kolej)
        {
            // Minutes are offsets from 8:00, so a prijezdMin of -60 gives 7:00 and 10 gives 8:10.
            return new Vlak<PointF, double>(cislo, 120, Den.AddHours(8).AddMinutes(prijezdMin), Den.AddHours(8).AddMinutes(odjezdMin), Vjezd, kolej, Odjezd) { Druh = "Os" };
        }

        /// <summary>
        /// Spustí jádro tak, jak je spouští program, a krokuje ho do konce.
        /// </summary>
        public DiskretniSimulacniJadro<PointF, double> Spustit(IEnumerable<Vlak<PointF, double>> vlaky, NalezeniKolejeDelegat<PointF, double> nalezeni, string log, IGeneratorZpozdeni<PointF, double> generator = null, Action<AnimacniZprava<PointF, double>> priZprave = null, DateTime? zacatek = null, int maxKroku = 10000)
        {
            var seznam = new SeznamNalezeniKoleje<PointF, double>();
            seznam.Registrace("test", nalezeni);
            // The callback empties the buffer completely on each call and records each message in
            // Zpravy before priZprave sees it.
            var dsj = new DiskretniSimulacniJadro<PointF, double>(cas =>
            {
                var pamet = VyrovnavaciPamet<PointF, double>.GetInstanci();
                while (pamet.PocetZprav > 0)
                {
                    var z = pamet.VratZpravu();
                    Zpravy.Add(z);
                    priZprave?.Invoke(z);
                }
            }, seznam);
            dsj.ParametrySpusteni = new ParametrySpusteni<PointF, double>
            {
                DatumCasZacatek = zacatek ?? Den.AddHours(7),
                DatumCasUkonceni = Den.AddHours(10),
                Infrastruktura = Infrastruktura,
                SeznamVlaku = vlaky,
                NalezeniKoleje = "test",
                CasProPostaveniCesty = TimeSpan.FromSeconds(30),
                NazevLogSouboru = log,
                GeneratorZpozdeni = generator
            };
            int kroky = 0;
            // The post-increment caps the run at maxKroku steps; with 0 the condition fails at
            // once, so no step runs and only creating the core and assigning ParametrySpusteni
            // take effect.
            while (!dsj.Konec && kroky++ < maxKroku)
            {
                dsj.KrokDSJ();
            }
            return dsj;
        }
    }
}
