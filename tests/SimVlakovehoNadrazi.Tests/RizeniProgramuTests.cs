/*
 * Reads the example station and then the example train file from the test output folder, and
 * checks one train's times, length and tracks and each kind of restriction, including its days and
 * the trains it links.
 */
using AnimacniJadroLib;
using SimulacniJadro;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

namespace SimVlakovehoNadrazi.Tests
{
    public class RizeniProgramuTests
    {
        [Fact]
        public void NacistVlakyPrikladuDaVlakySOmezenimi()
        {
            string priklad = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "priklad");
            InfrastrukturaUkladani.NacistInfrastrukturu(Path.Combine(priklad, "nadrazi.xml"));
            var infrastruktura = InfrastrukturaView.GetInfrastrukturuView();

            // ToDictionary throws on a repeated train number, so reaching the count check also
            // shows that all ten numbers are distinct.
            var vlaky = RizeniProgramu.GetInstance().NacistVlaky(Path.Combine(priklad, "vlaky.xml"), infrastruktura).ToDictionary(v => v.CisloVlaku);

            Assert.Equal(10, vlaky.Count);
            var osobni = vlaky["5001"];
            Assert.Equal("Os", osobni.Druh);
            Assert.Equal(new TimeSpan(8, 2, 0), osobni.Prijezd.Value.TimeOfDay);
            Assert.Equal(new TimeSpan(8, 8, 0), osobni.Odjezd.Value.TimeOfDay);
            Assert.Equal(75, osobni.Delka);
            // Assert.Same requires the train to hold the very track objects of the loaded view,
            // not copies with matching names.
            Assert.Same(infrastruktura.NajitKolej("Z1"), osobni.PrijezdovaKolej);
            Assert.Same(infrastruktura.NajitKolej("1"), osobni.Kolej);
            Assert.Same(infrastruktura.NajitKolej("K1"), osobni.OdjezdovaKolej);
            var dny = osobni.Omezeni.Single();
            Assert.Equal(OperaceVlak.Zadna, dny.Operace);
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, dny.Dny);
            // 5702 is read with neither an arrival time nor an arrival track, and it is the train
            // that 1701's renumbering points to.
            Assert.Null(vlaky["5702"].Prijezd);
            Assert.Null(vlaky["5702"].PrijezdovaKolej);

            var precislovani = vlaky["1701"].Omezeni.Single();
            Assert.Equal(OperaceVlak.Precislovani, precislovani.Operace);
            Assert.Null(precislovani.Dny);
            Assert.Equal(new[] { vlaky["5702"] }, precislovani.VlakyOperace);

            var rozpojeni = vlaky["171"].Omezeni.Single();
            Assert.Equal(OperaceVlak.Rozpojeni, rozpojeni.Operace);
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, rozpojeni.Dny);
            // Linked trains must appear in file order, because Assert.Equal compares the arrays
            // element by element.
            Assert.Equal(new[] { vlaky["931"], vlaky["5711"] }, rozpojeni.VlakyOperace);

            var spojeni = vlaky["5803"].Omezeni.Single();
            Assert.Equal(OperaceVlak.Spojeni, spojeni.Operace);
            Assert.Equal(new[] { vlaky["5801"], vlaky["941"] }, spojeni.VlakyOperace);
        }
    }
}
