/*
 * Exercises the animation library against MaleNadrazi. It covers message handling during a
 * simulation run (arrival, renumbering, splitting and joining), stopping a paused step, assembling
 * a train into units and choosing its color, delay detection, and a save/load round trip of the
 * infrastructure. Each animation scenario calls Platno first, which resets the shared static
 * animation state and the SpravceAnimaci singleton, so the tests do not depend on each other's
 * leftovers. The simulation tests pass every message from MaleNadrazi.Spustit into ZpracovaniZprav
 * and inspect SpravceAnimaci at the moment the relevant message arrives.
 */
using AnimacniJadroLib;
using SimulacniJadro;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace SimVlakovehoNadrazi.Tests
{
    public class AnimacniJadroTests
    {
        /// <summary>
        /// Builds a train on n.Kolej1. Its entry is n.Vjezd only when an arrival time is given, and
        /// its exit is n.Odjezd only when a departure time is given.
        /// </summary>
        static Vlak<PointF, double> Vlak(string cislo, string druh, double delka, DateTime? prijezd, DateTime? odjezd, MaleNadrazi n)
        {
            return new Vlak<PointF, double>(cislo, delka, prijezd, odjezd, prijezd == null ? null : n.Vjezd, n.Kolej1, odjezd == null ? null : n.Odjezd) { Druh = druh };
        }

        // Held in a field: a Graphics does not keep its Bitmap alive, and under Mono drawing on a
        // collected Bitmap crashes the test host.
        static readonly Bitmap obrazPlatna = new Bitmap(1200, 100);

        /// <summary>
        /// Must run before each animation scenario. It fixes the scale at 100 %, turns animation
        /// on, installs a refresh callback that does nothing because there is no window, and resets
        /// the SpravceAnimaci singleton left over from earlier tests.
        /// </summary>
        static Graphics Platno()
        {
            RozhraniAnimace.ProcentniZobrazeni = 100;
            RozhraniAnimace.ZobrazovatAnimace = true;
            RozhraniAnimace.obnoveniOblasti = r => { };
            SpravceAnimaci.GetInstanci().Reset();
            return Graphics.FromImage(obrazPlatna);
        }

        /// <summary>
        /// The arrival of 201 must create a standing animation of 5 units: length 120 gives four
        /// cars of 25 plus a first unit of 20, by the rule checked in the theory below. Renumbering
        /// must move that same Animace object to 202, and 202's DojezdVlaku must remove it. Every
        /// message must be accepted and listed in order.
        /// </summary>
        [Fact]
        public void ZpracovaniZpravProvadiAnimaciVlakuBehemBehuJadra()
        {
            var n = new MaleNadrazi();
            var osobni = Vlak("201", "Os", 120, MaleNadrazi.Den.AddHours(8), null, n);
            var rychlik = Vlak("202", "R", 120, null, MaleNadrazi.Den.AddHours(8).AddMinutes(15), n);
            // The Precislovani restriction links 201 to 202, which is why the test expects 201's
            // animation to be reused for 202, and why 202 has no arrival of its own.
            osobni.Omezeni.Add(new OmezeniVlaku<PointF, double>(OperaceVlak.Precislovani, new List<Vlak<PointF, double>> { rychlik }));
            Graphics platno = Platno();
            var zz = new ZpracovaniZprav(() => platno, MaleNadrazi.Den);
            var vypsane = new List<AnimacniZprava<PointF, double>>();
            // Captures every message the animation side prints, so the list can be compared with
            // n.Zpravy after the run.
            RozhraniAnimace.vypisAnimZpravy = (z, cas) => vypsane.Add(z);
            var spravce = SpravceAnimaci.GetInstanci();
            Animace poPrijezdu = null;
            bool precislovano = false, odjelo = false;

            // This callback runs for each simulation message, so the assertions inside see the
            // animation state immediately after that message is delivered.
            n.Spustit(new[] { osobni, rychlik }, (v, k) => k, "", null, z =>
            {
                Assert.True(zz.DorucitZpravu(z));
                if (z.KodAnimZpravy == KodyAnimZprav.DojezdVlaku && z.Vlaky[0] == osobni)
                {
                    poPrijezdu = spravce.VratAnimaci(osobni);
                    Assert.Equal(5, poPrijezdu.souprava.VratPocet());
                    Assert.True(poPrijezdu.Stoji);
                }
                if (z.KodAnimZpravy == KodyAnimZprav.Precislovani)
                {
                    Assert.Same(poPrijezdu, spravce.VratAnimaci(rychlik));
                    Assert.Null(spravce.VratAnimaci(osobni));
                    precislovano = true;
                }
                if (z.KodAnimZpravy == KodyAnimZprav.DojezdVlaku && z.Vlaky[0] == rychlik)
                {
                    Assert.Null(spravce.VratAnimaci(rychlik));
                    odjelo = true;
                }
            });

            Assert.True(precislovano && odjelo);
            Assert.Equal(n.Zpravy, vypsane);
            // After 202 has left, a message for 201, whose animation no longer exists, must be
            // rejected with false.
            Assert.False(zz.DorucitZpravu(new AnimacniZprava<PointF, double>(KodyAnimZprav.PrijezdVlaku, osobni)));
        }

        /// <summary>
        /// A step blocked in pause must still end when ZastavitAnimaci is called. The step runs on
        /// its own thread, gets 200 ms to reach the paused state, and must finish within 2 s of the
        /// stop.
        /// </summary>
        [Fact]
        public void ZastaveniUkonciKrokAnimaceIVPauze()
        {
            var dsj = new MaleNadrazi().Spustit(new Vlak<PointF, double>[0], (v, k) => k, "", maxKroku: 0);
            Graphics platno = Platno();
            RozhraniAnimace.vypisVlakuVSystemu = (v, cas) => { };
            var aj = new AnimacniJadro(() => platno, cas => { });
            aj.PredatDSJ(dsj);
            aj.SpustitAnimaci();
            aj.PozastavitAnimaci();
            // IsBackground stops a step that never returns from keeping the test process alive.
            var krok = new Thread(() => aj.KrokAnimacnihoJadra(TimeSpan.FromMinutes(1))) { IsBackground = true };
            krok.Start();
            Thread.Sleep(200);

            aj.ZastavitAnimaci();
            bool skoncil = krok.Join(2000);
            // SpustitAnimaci runs before the assertion, so the animation is restarted even when
            // the assertion fails.
            aj.SpustitAnimaci();

            Assert.True(skoncil);
        }

        /// <summary>
        /// Splitting 301 (150) into 302 (100) and 303 (50) must remove 301's animation and give the
        /// parts 4 and 2 units. The end of the first part must not lie behind the start of the
        /// second on X, with a 0.01 tolerance for rounding.
        /// </summary>
        [Fact]
        public void RozpojenyVlakMaAnimaciKazdeCastiPrvniVpredu()
        {
            var n = new MaleNadrazi();
            var puvodni = Vlak("301", "Ex", 150, MaleNadrazi.Den.AddHours(8), null, n);
            var prvni = Vlak("302", "Os", 100, null, MaleNadrazi.Den.AddHours(8).AddMinutes(10), n);
            var druhy = Vlak("303", "Os", 50, null, MaleNadrazi.Den.AddHours(8).AddMinutes(20), n);
            puvodni.Omezeni.Add(new OmezeniVlaku<PointF, double>(OperaceVlak.Rozpojeni, new List<Vlak<PointF, double>> { prvni, druhy }));
            Graphics platno = Platno();
            var zz = new ZpracovaniZprav(() => platno, MaleNadrazi.Den);
            var spravce = SpravceAnimaci.GetInstanci();
            bool rozpojeno = false;

            n.Spustit(new[] { puvodni, prvni, druhy }, (v, k) => k, "", null, z =>
            {
                zz.DorucitZpravu(z);
                if (z.KodAnimZpravy == KodyAnimZprav.RozpojeniVlaku)
                {
                    // The parts are read from the message's Vlaky list at indexes 1 and 2, not
                    // taken from the local variables.
                    Animace a1 = spravce.VratAnimaci(z.Vlaky[1]), a2 = spravce.VratAnimaci(z.Vlaky[2]);
                    Assert.Null(spravce.VratAnimaci(puvodni));
                    Assert.Equal(4, a1.souprava.VratPocet());
                    Assert.Equal(2, a2.souprava.VratPocet());
                    Assert.True(a1.VratKonVlak().X >= a2.VratPocVlak().X - 0.01);
                    rozpojeno = true;
                }
            });

            Assert.True(rozpojeno);
        }

        /// <summary>
        /// Joining 401 (75) and 402 (50) into 403 (125) must leave exactly one animation with 5
        /// units, because 125 gives four cars of 25 plus a first unit of 25.
        /// </summary>
        [Fact]
        public void SpojeneVlakyNahradiJednaAnimaceVyslednehoVlaku()
        {
            var n = new MaleNadrazi();
            var prvni = Vlak("401", "Os", 75, MaleNadrazi.Den.AddHours(8), null, n);
            var pripojeny = Vlak("402", "Os", 50, MaleNadrazi.Den.AddHours(8).AddMinutes(5), null, n);
            var vysledny = Vlak("403", "IC", 125, null, MaleNadrazi.Den.AddHours(8).AddMinutes(20), n);
            // Each source train carries a Spojeni restriction naming its partner and the resulting
            // train 403.
            pripojeny.Omezeni.Add(new OmezeniVlaku<PointF, double>(OperaceVlak.Spojeni, new List<Vlak<PointF, double>> { prvni, vysledny }));
            prvni.Omezeni.Add(new OmezeniVlaku<PointF, double>(OperaceVlak.Spojeni, new List<Vlak<PointF, double>> { pripojeny, vysledny }));
            Graphics platno = Platno();
            var zz = new ZpracovaniZprav(() => platno, MaleNadrazi.Den);
            var spravce = SpravceAnimaci.GetInstanci();
            bool spojeno = false;

            n.Spustit(new[] { prvni, pripojeny, vysledny }, (v, k) => k, "", null, z =>
            {
                zz.DorucitZpravu(z);
                if (z.KodAnimZpravy == KodyAnimZprav.SpojeniVlaku)
                {
                    Assert.Equal(1, RozhraniAnimace.PocetAnimaci);
                    Assert.Equal(5, spravce.VratAnimaci(vysledny).souprava.VratPocet());
                    spojeno = true;
                }
            });

            Assert.True(spojeno);
        }

        /// <summary>
        /// Checks how a train is split into units and the color of its first unit. The number of
        /// cars is ceil(delka/25) − 1, each 25 long, and the first unit holds the remainder: 60
        /// gives 2 cars and a first unit of 10, 120 gives 4 cars and a first unit of 20. The two
        /// Os/Ex rows show that the arrival flag alone changes the expected color.
        /// </summary>
        [Theory]
        [InlineData("EC", true, 120, 255, 0, 0, 255)]
        [InlineData("Sp", true, 120, 255, 255, 0, 0)]
        [InlineData("OsR", true, 60, 255, 255, 0, 0)]
        [InlineData("Os", true, 60, 255, 0, 128, 0)]
        [InlineData("Mn", true, 60, 255, 255, 255, 0)]
        [InlineData("Os/Ex", true, 60, 255, 0, 128, 0)]
        [InlineData("Os/Ex", false, 60, 255, 255, 0, 0)]
        public void SestaveniVlakuUrciBarvuAVozidlaSoupravy(string druh, bool prijezdova, double delka, int a, int r, int g, int b)
        {
            var vlak = new Vlak<PointF, double>("1", delka, null, null, null, null, null) { Druh = druh };
            Souprava souprava = new SestaveniVlaku().SestavSoupravu(vlak, prijezdova);

            Assert.Same(vlak, souprava.InfoVlaku);
            int vozu = (int)Math.Ceiling(delka / 25) - 1;
            Assert.Equal(vozu + 1, souprava.VratPocet());
            Assert.Equal(delka - 25 * vozu, souprava[0].Delka);
            for (int i = 1; i <= vozu; i++)
            {
                Assert.Equal(25, souprava[i].Delka);
            }
            Graphics platno = Platno();
            var obr = new Bitmap(40, 20);
            using (Graphics gr = Graphics.FromImage(obr))
            {
                // The three points span x from 10 to 35 and y from 5 to 12, and the sampled pixel
                // (20,8) lies inside that area.
                souprava[0].VykreslitVuz(() => gr, new[] { new PointF(10, 5), new PointF(35, 5), new PointF(10, 12) });
            }
            Assert.Equal(Color.FromArgb(a, r, g, b), obr.GetPixel(20, 8));
        }

        /// <summary>
        /// A train exactly dobaZpozdeni late is not yet delayed, and one second more makes it
        /// delayed. This shows the comparison is strict and that jeZpozdeny reads the train's
        /// current SkutecnyPrijezd, not a value fixed at assembly.
        /// </summary>
        [Fact]
        public void SoupravaJeZpozdenaAzPoDobeZpozdeni()
        {
            var vlak = new Vlak<PointF, double>("1", 50, MaleNadrazi.Den, null, null, null, null) { SkutecnyPrijezd = MaleNadrazi.Den + RozhraniAnimace.dobaZpozdeni };
            Souprava souprava = new SestaveniVlaku().SestavSoupravu(vlak, true);
            Assert.False(souprava.jeZpozdeny);
            vlak.SkutecnyPrijezd = vlak.SkutecnyPrijezd.Value.AddSeconds(1);
            Assert.True(souprava.jeZpozdeny);
        }

        /// <summary>
        /// Builds a straight track, a bent track, a switch, a platform and a direction, saves them
        /// to a temp file and loads them back. Loading must replace the InfrastrukturaView
        /// singleton and restore lengths, stop points, bend points, the related-track link, shared
        /// junction objects, platform points and the direction's endpoints and speed.
        /// </summary>
        [Fact]
        public void UlozenaInfrastrukturaSeNacteStejna()
        {
            // Starts from a fresh singleton so the saved layout holds only what this test adds.
            InfrastrukturaView.ResetInfrastrukturaView();
            var iv = InfrastrukturaView.GetInfrastrukturuView();
            Spoj<PointF> a = new Spoj<PointF>(new PointF(0, 0)), b = new Spoj<PointF>(new PointF(100, 0)), c = new Spoj<PointF>(new PointF(200, 0)), d = new Spoj<PointF>(new PointF(200, 40.5f));
            var vjezd = new KolejView(a, b) { Oznaceni = "vjezd", BodZastaveniOdkudKam = 80, BodZastaveniKamOdkud = 30 };
            var oblouk = new KolejView(c, d) { Oznaceni = "1", JeOhnuta = true, PomBody = new[] { new PointF(220, 10), new PointF(220, 30) } };
            oblouk.SouvisejiciKolej = vjezd;
            iv.PridatKolej(vjezd);
            iv.PridatKolej(oblouk);
            iv.PridatVyhybku(new VyhybkaView(new List<KolejView> { new KolejView(b, c) { Oznaceni = "v1a" }, new KolejView(b, d) { Oznaceni = "v1b" } }) { Oznaceni = "V1" });
            iv.PridatNastupiste(new NastupisteView(new List<PointF> { new PointF(0, 5), new PointF(90, 5), new PointF(90, 15) }) { Nazev = "Nástupiště 1", BodTextu = new PointF(10, 8) });
            iv.PridatSmer(vjezd, oblouk, 40);
            // Uses a fixed name in the temp folder, which is overwritten on every run.
            string soubor = Path.Combine(Path.GetTempPath(), "infrastruktura-test.xml");

            InfrastrukturaUkladani.UlozitInfrastrukturu(soubor);
            InfrastrukturaUkladani.NacistInfrastrukturu(soubor);

            var nova = InfrastrukturaView.GetInfrastrukturuView();
            Assert.NotSame(iv, nova);
            var v = (KolejView)nova.NajitKolej("vjezd");
            var o = (KolejView)nova.NajitKolej("1");
            // The length of 100 is not set anywhere; it follows from the endpoints (0,0) and
            // (100,0).
            Assert.Equal(new[] { 100.0, 80, 30 }, new[] { v.Delka, v.BodZastaveniOdkudKam, v.BodZastaveniKamOdkud });
            Assert.True(o.JeOhnuta);
            Assert.Equal(new[] { new PointF(220, 10), new PointF(220, 30) }, o.PomBody);
            Assert.Equal(new PointF(200, 40.5f), o.GetKonecKoleje());
            Assert.Same(v, o.SouvisejiciKolej);
            var vyhybka = nova.Vyhybky.Single();
            Assert.Equal("V1", vyhybka.Oznaceni);
            Assert.Equal(new[] { "v1a", "v1b" }, vyhybka.Koleje.Select(k => k.Oznaceni));
            // Uses Same rather than Equal: loading must rebuild junction b as one object shared by
            // the end of vjezd and the start of the first switch branch.
            Assert.Same(v.Kam, vyhybka.Koleje.First().Odkud);
            var nastupiste = nova.SeznamNastupist.Single();
            Assert.Equal("Nástupiště 1", nastupiste.Nazev);
            Assert.Equal(new PointF(10, 8), nastupiste.BodTextu);
            Assert.Equal(3, nastupiste.getNastupiste().Count);
            var smer = nova.Smery.Single();
            Assert.Equal(40, smer.PrumernaRychlost);
            Assert.Same(v, smer.Smer.Prvni);
            Assert.Same(o, smer.Smer.Druhy);
        }
    }
}
