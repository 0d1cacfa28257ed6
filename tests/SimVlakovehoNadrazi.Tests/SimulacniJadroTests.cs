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
            var v2 = n.Vlak("102", 5, 20, n.Kolej2);
            string log = Path.Combine(Path.GetTempPath(), "dsj-test-log.xml");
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
            public TimeSpan ZiskatZpozdeni(Vlak<PointF, double> vlak) => vlak.Prijezd.Value.Minute == 0 ? TimeSpan.FromMinutes(3) : TimeSpan.Zero;
        }

        [Fact]
        public void GeneratorZpozdeniZParametruPosuneSkutecnyPrijezd()
        {
            var n = new MaleNadrazi();
            var vcas = n.Vlak("101", 5, 30, n.Kolej1);
            var pozde = n.Vlak("102", 0, 40, n.Kolej2);

            var dojezd = new Dictionary<Vlak<PointF, double>, TimeSpan>();
            n.Spustit(new[] { vcas, pozde }, (v, k) => k, "", new PevneZpozdeni(), z =>
            {
                if (z.KodAnimZpravy == KodyAnimZprav.DojezdVlaku && !dojezd.ContainsKey(z.Vlaky[0]))
                {
                    dojezd[z.Vlaky[0]] = z.Vlaky[0].SkutecnyPrijezd.Value - z.Vlaky[0].Prijezd.Value;
                }
            });

            Assert.Equal(TimeSpan.FromMinutes(3), dojezd[pozde] - dojezd[vcas]);
        }
    }
}
