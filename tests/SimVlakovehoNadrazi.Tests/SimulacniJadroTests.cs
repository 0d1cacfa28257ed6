/*
 * Runs the simulation core on the small test station. The tests check the message sequence per
 * train, the move of a train off an occupied track, delays from a generator, the shift of train
 * times at initialisation and the independence of a reversed route copy. Messages are matched to a
 * train through their route's train or, when there is no route, through their train list.
 */
using SimulacniJadro;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SimVlakovehoNadrazi.Tests
{
    public class SimulacniJadroTests
    {
        static List<KodyAnimZprav> ZpravyVlaku(MaleNadrazi n, Vlak<PointF, double> vlak)
        {
            return n.Zpravy.Where(z => z.Cesta != null ? z.Cesta.ProVlak == vlak : z.Vlaky.Contains(vlak)).Select(z => z.KodAnimZpravy).ToList();
        }

        [Fact]
        public void JizdniRadNadraziProbehneOdPrijezduPoOdjezd()
        {
            var n = new MaleNadrazi();
            var v1 = n.Vlak("101", 0, 10, n.Kolej1);
            // 101 uses track 1 and 102 uses track 2, so the finder only has to return the track it
            // is offered.
            var v2 = n.Vlak("102", 5, 20, n.Kolej2);
            // A restriction without days applies on no day, so 102 leaves at its own departure.
            v2.Omezeni.Add(new OmezeniVlaku<PointF, double>((List<int>)null));
            string log = Path.Combine(Path.GetTempPath(), "dsj-test-log.xml");
            // Deleting the log first makes the size and content checks apply to this run;
            // File.Delete does nothing when the file is absent.
            File.Delete(log);

            n.Spustit(new[] { v1, v2 }, (v, k) => k, log);

            var ocekavane = new List<KodyAnimZprav>
            {
                KodyAnimZprav.RezervovanaCesta, KodyAnimZprav.PostavenaCesta, KodyAnimZprav.PrijezdVlaku, KodyAnimZprav.DojezdVlaku, KodyAnimZprav.UvolnenaCesta,
                KodyAnimZprav.RezervovanaCesta, KodyAnimZprav.PostavenaCesta, KodyAnimZprav.OdjezdVlaku, KodyAnimZprav.DojezdVlaku, KodyAnimZprav.UvolnenaCesta
            };
            foreach (var v in new[] { v1, v2 })
            {
                Assert.Equal(ocekavane, ZpravyVlaku(n, v));
                Assert.NotNull(v.SkutecnyPrijezd);
                Assert.NotNull(v.SkutecnyOdjezd);
            }
            Assert.True(new FileInfo(log).Length > 0);
            Assert.Contains("101", File.ReadAllText(log));
        }

        [Fact]
        public void ObsazenaKolejSeNabidneRegistrovaneFunkci()
        {
            var n = new MaleNadrazi();
            var v1 = n.Vlak("101", 0, 30, n.Kolej1);
            // 102 arrives at 8:05 while 101 holds track 1 until 8:30, so only 102 is offered to
            // the finder, which sends it to track 2.
            var v2 = n.Vlak("102", 5, 40, n.Kolej1);
            var nabidnute = new List<Vlak<PointF, double>>();

            n.Spustit(new[] { v1, v2 }, (v, k) => { nabidnute.Add(v); return n.Kolej2; }, "");

            Assert.Equal(new[] { v2 }, nabidnute);
            var cestaPrijezdu = n.Zpravy.First(z => z.KodAnimZpravy == KodyAnimZprav.PostavenaCesta && z.Cesta.ProVlak == v2).Cesta;
            Assert.Same(n.Kolej2, cestaPrijezdu.Koleje.Last());
            Assert.Contains(KodyAnimZprav.OdjezdVlaku, ZpravyVlaku(n, v2));
        }

        class PevneZpozdeni : IGeneratorZpozdeni<PointF, double>
        {
            /// <summary>
            /// A train scheduled on a whole hour, such as 8:00, gets three minutes and every other
            /// train gets none; a test can replace the field.
            /// </summary>
            public Func<Vlak<PointF, double>, TimeSpan> Zpozdeni = vlak => vlak.Prijezd.Value.Minute == 0 ? TimeSpan.FromMinutes(3) : TimeSpan.Zero;
            public TimeSpan ZiskatZpozdeni(Vlak<PointF, double> vlak) => Zpozdeni(vlak);
        }

        static Dictionary<Vlak<PointF, double>, TimeSpan> Dojezdy(MaleNadrazi n, IEnumerable<Vlak<PointF, double>> vlaky, IGeneratorZpozdeni<PointF, double> generator)
        {
            var dojezd = new Dictionary<Vlak<PointF, double>, TimeSpan>();
            n.Spustit(vlaky, (v, k) => k, "", generator, z =>
            {
                // Only the first DojezdVlaku of each train is kept, which is its arrival run; the
                // departure's later message is skipped.
                if (z.KodAnimZpravy == KodyAnimZprav.DojezdVlaku && !dojezd.ContainsKey(z.Vlaky[0]))
                {
                    dojezd[z.Vlaky[0]] = z.Vlaky[0].SkutecnyPrijezd.Value - z.Vlaky[0].Prijezd.Value;
                }
            });
            return dojezd;
        }

        [Fact]
        public void GeneratorZpozdeniZParametruPosuneSkutecnyPrijezd()
        {
            var n = new MaleNadrazi();
            var vcas = n.Vlak("101", 5, 30, n.Kolej1);
            var pozde = n.Vlak("102", 0, 40, n.Kolej2);

            var dojezd = Dojezdy(n, new[] { vcas, pozde }, new PevneZpozdeni());

            // Subtracting the two offsets cancels anything both trains share and leaves the 3
            // minutes given to 102 for its 8:00 arrival.
            Assert.Equal(TimeSpan.FromMinutes(3), dojezd[pozde] - dojezd[vcas]);
        }

        [Fact]
        public void ZpozdenyVlakSePreradiADalsiVlakDostaneZpozdeniJednou()
        {
            var n = new MaleNadrazi();
            var prvni = n.Vlak("101", 0, 25, n.Kolej1);
            var druhy = n.Vlak("102", 2, 20, n.Kolej2);
            var srovnani = n.Vlak("103", 30, 40, n.Kolej2);
            int dotazu = 0;
            // 102 gets a minute on each of its first five queries, and 101 gets ten minutes only
            // if it is asked before 102. 103 gets nothing and serves as the baseline.
            var generator = new PevneZpozdeni
            {
                Zpozdeni = v => v == druhy ? (++dotazu <= 5 ? TimeSpan.FromMinutes(1) : TimeSpan.Zero) : v == prvni && dotazu == 0 ? TimeSpan.FromMinutes(10) : TimeSpan.Zero
            };

            var dojezd = Dojezdy(n, new[] { prvni, druhy, srovnani }, generator);

            // 102 must end up exactly one minute behind the baseline even though it was offered a
            // minute up to five times. With 101 due at 8:10 and 102 at 8:03, 102 must also arrive
            // first.
            Assert.Equal(TimeSpan.FromMinutes(1), dojezd[druhy] - dojezd[srovnani]);
            var prijezdy = n.Zpravy.Where(z => z.KodAnimZpravy == KodyAnimZprav.PrijezdVlaku).Select(z => z.Vlaky[0]).ToList();
            Assert.True(prijezdy.IndexOf(druhy) < prijezdy.IndexOf(prvni));
        }

        [Fact]
        public void InicializacePosuneCasyVlakuNaPlatneDny()
        {
            var n = new MaleNadrazi();
            DateTime nedele = MaleNadrazi.Den.AddDays(6).AddHours(7);
            // Runs on Sunday, but arrives too soon after the start: the next valid day is Wednesday.
            var brzy = n.Vlak("401", -60, 30, n.Kolej1);
            foreach (int den in new[] { 3, 5, 7 })
            {
                brzy.Omezeni.Add(new OmezeniVlaku<PointF, double>(new List<int> { den }));
            }
            // 501 and 502 are joined into 511, which has to leave after the later of them.
            var spojovany = new Vlak<PointF, double>("511", 200, null, MaleNadrazi.Den.AddHours(8).AddMinutes(15), null, n.Kolej1, n.Odjezd);
            var a = n.Vlak("501", 0, 30, n.Kolej1);
            var b = n.Vlak("502", 20, 30, n.Kolej1);
            a.Omezeni.Add(new OmezeniVlaku<PointF, double>(OperaceVlak.Spojeni, new List<Vlak<PointF, double>> { b, spojovany }));
            b.Omezeni.Add(new OmezeniVlaku<PointF, double>(OperaceVlak.Spojeni, new List<Vlak<PointF, double>> { a, spojovany }));
            // 503 is renumbered to 512, which only has to leave after 503 arrives.
            var precislovany = new Vlak<PointF, double>("512", 100, null, MaleNadrazi.Den.AddHours(8).AddMinutes(10), null, n.Kolej2, n.Odjezd);
            var c = n.Vlak("503", -10, 30, n.Kolej2);
            c.Omezeni.Add(new OmezeniVlaku<PointF, double>(OperaceVlak.Precislovani, new List<Vlak<PointF, double>> { precislovany }));

            // With maxKroku at 0 no step runs, so the checked times are the ones set when the core
            // takes the parameters.
            n.Spustit(new[] { a, b, c, spojovany, precislovany, brzy }, (v, k) => k, "", zacatek: nedele, maxKroku: 0);

            Assert.Equal(nedele.Date.AddDays(3).AddHours(7), brzy.Prijezd);
            // b reaches track 1 at 8:20, after 511's 8:15 departure, so 511 moves to the day after
            // the start. c arrives at 7:50, before 512 leaves at 8:10, so 512 stays on the start
            // day.
            Assert.Equal(nedele.Date.AddDays(1).AddHours(8).AddMinutes(15), spojovany.Odjezd);
            Assert.Equal(nedele.Date.AddHours(8).AddMinutes(10), precislovany.Odjezd);
        }

        [Fact]
        public void KopieCestyObracenaNemeniPuvodniCestu()
        {
            var n = new MaleNadrazi();
            var cesta = new Cesta<PointF, double>();
            cesta.Pridat(n.Vjezd, n.Vjezd.Odkud, n.Vjezd.Kam);
            cesta.Pridat(n.Kolej1, n.Kolej1.Odkud, n.Kolej1.Kam);

            // After reversal the copy starts on track 1 entered from its Kam end, while the
            // original still starts on Vjezd from Odkud.
            var kopie = new Cesta<PointF, double>(cesta);
            kopie.ObratitCestu();

            Assert.Same(n.Kolej1, kopie.PrvniKolej);
            Assert.Same(n.Kolej1.Kam, kopie.SmerPrvniKoleje.Prvni);
            Assert.Same(n.Vjezd, cesta.PrvniKolej);
            Assert.Same(n.Vjezd.Odkud, cesta.SmerPrvniKoleje.Prvni);
        }
    }
}
