using AnimacniJadroLib;
using SimulacniJadro;
using SimVlakovehoNadrazi.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.XPath;

namespace SimVlakovehoNadrazi
{
    /// <summary>
    /// Reprezentuje toky programu.
    /// </summary>
    class RizeniProgramu
    {
        private Thread vlakno = null;
        private static RizeniProgramu instanceRizeniProgramu = null;
        private PauzaSimulace pauzaSimulace = null;
        private DiskretniSimulacniJadro<PointF, double> dsj = null;
        private AnimacniJadro asj = null;

        /// <summary>
        /// Nastater zda bezi animace.
        /// </summary>
        public bool beziAnimace
        {
            get;
            private set;
        }

        /// <summary>
        /// Nastavne zda byl spusten krok a zda se ma animace pozastavit.
        /// </summary>
        public bool spustenKrokAnimace
        {
            get;
            private set;
        }

        /// <summary>
        /// Nastavuje a vraci, zda bezi krok animace.
        /// </summary>
        public bool beziKrokAnimace
        {
            get;
            private set;
        }

        /// <summary>
        /// Definice omezeni
        /// </summary>
        private class OmezeniDef
        {
            /// <summary>
            /// Nastavuje a vraci dny na ktere se omezeni vztahuje.
            /// </summary>
            public List<int> Dny { get; set; }

            /// <summary>
            /// Nastavuje a vraci typ omezeni.
            /// </summary>
            public OperaceVlak Operace { get; set; }

            /// <summary>
            /// Nastavuje a vraci ostatni vlaky, ktere souvisi s omezenim.
            /// </summary>
            public List<String> VlakyOperace { get; set; }

            /// <summary>
            /// Konstruktor omezeni.
            /// </summary>
            /// <param name="dny">dny na ktere se omezeni vztahuje</param>
            /// <param name="operace">typ omezeni</param>
            /// <param name="vlakyOperace">ostatni vlaky, ktere souvisi s omezenim</param>
            public OmezeniDef(List<int> dny, OperaceVlak operace, List<String> vlakyOperace)
            {
                Dny = dny;
                Operace = operace;
                VlakyOperace = vlakyOperace;
            }
        }

        /// <summary>
        /// Nastavuje a vraci frontu s logy
        /// </summary>
        public Queue<string> FrontaLog { get; private set; }

        /// <summary>
        /// Inicializuje povinne vlastnosti rizeni programu.
        /// </summary>
        private RizeniProgramu() {
            this.beziAnimace = false;
            this.spustenKrokAnimace = false;
            this.FrontaLog = new Queue<string>();
        }

         /// <summary>
        /// Metoda provadi inicializaci simulace, pokud je mozne spustit nastane true, jinak false (nema vstupy)
        /// </summary>
        /// <param name="g">abstrakce na jadro pro kresleni</param>
        /// <returns>uspesnost inicializace simulace</returns>
        private bool InicializaceSimulace(NovyGraphics g) {

            // All checks run before any core object is created, so a failed start leaves asj and
            // dsj as they were.
            if (InfrastrukturaView.GetInfrastrukturuView().IsEmpty())
            {
                MessageBox.Show("Neexistuje žádná infrastruktura pro simulaci", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (String.IsNullOrEmpty(Settings.Default.SouborSVlaky) || !(new FileInfo(Settings.Default.SouborSVlaky)).Exists) {
                MessageBox.Show("Neexistuje nebo neni přiřazen soubor s vlaky", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The trains are read before the cores too, so a file that cannot be read stops the
            // start here.
            IEnumerable<Vlak<PointF, double>> vlaky;
            try
            {
                vlaky = NacistVlaky(Settings.Default.SouborSVlaky, InfrastrukturaView.GetInfrastrukturuView());
            }
            catch (Exception e)
            {
                MessageBox.Show("Soubor s vlaky nelze načíst: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
                
            //vytvoreni animacniho jadra
            asj = new AnimacniJadro(g, FormHodiny.GetOknoHodin().NastavAktualniCas);
            // The animation core is reset before its step delegate is handed to the simulation
            // core.
            asj.ResetAnimace();

            // vytvoreni delegatu kroku animacniho jadra
            KrokAJDelegat krok = new KrokAJDelegat(asj.KrokAnimacnihoJadra);

            SeznamNalezeniKoleje<PointF, double> nalezeni = new SeznamNalezeniKoleje<PointF, double>();
            // The key "rucne" must equal the NalezeniKoleje value set below, or the simulation
            // core cannot find the manual track-choice function.
            nalezeni.Registrace("rucne", RucniRozhodnuti);

            // inicilizace diskretniho simulacniho jadra
            dsj = new DiskretniSimulacniJadro<PointF, double>(krok, nalezeni, FrontaLog);

            ParametrySpusteni<PointF, double> parametrySpusteni = new ParametrySpusteni<PointF, double>();

            parametrySpusteni.DatumCasZacatek = Settings.Default.PocatekSimulace;
            parametrySpusteni.DatumCasUkonceni = Settings.Default.KonecSimulace;
            parametrySpusteni.Infrastruktura = InfrastrukturaView.GetInfrastrukturuView();
            parametrySpusteni.SeznamVlaku = vlaky;
            parametrySpusteni.NalezeniKoleje = "rucne";
            parametrySpusteni.Animace = Settings.Default.SimulaceSVypisem;
            parametrySpusteni.CasProPostaveniCesty = Settings.Default.DobaPostaveniCesty;
            parametrySpusteni.GeneratorZpozdeni = null;

            // An empty log file name is used when logging is turned off.
            if (Settings.Default.VytvoritLogSoubor) {
                parametrySpusteni.NazevLogSouboru = Settings.Default.SouborLog;
            }
            else parametrySpusteni.NazevLogSouboru = "";
            dsj.ParametrySpusteni = parametrySpusteni;

            RozhraniAnimace.vypisAnimZpravy = FormHlavni.GetFormHlavni().VratVystupAnimZp();
            RozhraniAnimace.vypisVlakuVSystemu = FormHlavni.GetFormHlavni().VratVystupAktSezVlaku();
            RozhraniAnimace.obnoveniOblasti = FormHlavni.GetFormHlavni().VratObnoveniPlochy();
            // The animation core gets the simulation core only after all start parameters are set.
            asj.PredatDSJ(dsj);
            return true;        
        }

        /// <summary>
        /// Metoda vraci aktualni instanci tridy.
        /// </summary>
        /// <returns>aktualni instance tridy</returns>
        public static RizeniProgramu GetInstance()
        {
            // Lazy singleton without locking; it assumes it is first called from a single thread.
            if (instanceRizeniProgramu == null)
            {
                instanceRizeniProgramu = new RizeniProgramu();
            }
            return instanceRizeniProgramu;
        }

        /// <summary>
        /// Metoda zastavi simulaci.
        /// </summary>
        public void ZapnoutPauzu()
        {
            if (dsj != null && asj != null)
            {
                this.asj.PozastavitAnimaci();
                // pauzaSimulace is assigned only by NastavFunkciPauzy; if that was never called
                // this call throws NullReferenceException.
                pauzaSimulace();
            }
        }

        /// <summary>
        /// Metoda zapne simulaci.
        /// </summary>
        public void VypnoutPauzu()
        {
            if (dsj != null && asj != null)
            {
                this.asj.SpustitAnimaci();
                pauzaSimulace();
            }
        }

        /// <summary>
        /// Metoda spusti simulaci simulace, inicializuje simulace (animacni a diskretni jadro).
        /// </summary>
        /// <param name="g">abstrakce na jadro pro kresleni</param>
        public void ZapnoutSimulaci(NovyGraphics g)
        {
            // beziAnimace is set true before the loop thread starts, so a second click just after
            // starting is refused here.
            if (beziAnimace)
            {
                MessageBox.Show("Simulace už běží.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // A stepped run is reset first, as Zastavit does in step mode.
            if (spustenKrokAnimace) VypnoutSimulaci();
            if (InicializaceSimulace(g)) {
                this.asj.SpustitAnimaci();
                this.beziAnimace = true;
                vlakno = new Thread(new ThreadStart(this.PustitDSJ));
                vlakno.IsBackground = true;
                vlakno.Start();
            }
        }

        /// <summary>
        /// Metoda spusti jeden krok simulace.
        /// </summary>
        public void ZapnoutJedenKrok(NovyGraphics g)
        {
            // A step already running, or a running simulation, is not stepped again, because the
            // same simulation core would be stepped from two threads.
            if (beziKrokAnimace || beziAnimace) return;

            // After the first step the cores already exist and are reused; only the first step
            // runs initialisation. The animation is started each time, since a stop leaves it
            // stopped.
            if (spustenKrokAnimace || InicializaceSimulace(g))
            {
                this.asj.SpustitAnimaci();
                vlakno = new Thread(new ThreadStart(this.PustitKrokDSJ));
                vlakno.IsBackground = true;
                vlakno.Start();
            } 
        }

        /// <summary>
        /// Metoda spusti simulace diskretniho jadra v cyklu.
        /// </summary>
        private void PustitDSJ()
        {
            FormHlavni.GetFormHlavni().StatusBarVypisStavu("simulace spuštěna");
            // The flag is already set by ZapnoutSimulaci before this thread starts.
            this.beziAnimace = true;
            while (!dsj.Konec)
            {
                try
                {
                    dsj.KrokDSJ();
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // A failed step ends the run, which is then reset as at its end.
                    dsj.Stop();
                }
            }
            FormHlavni.GetFormHlavni().StatusBarVypisStavu("simulace ukončena");
            RozhraniAnimace.vypisVlakuVSystemu(dsj.VlakyVSystemu, dsj.SimulacniCas);
            // After the loop ends the cores are cleared, so a new run has to initialise again.
            ResetSimJader();
            MessageBox.Show("Simulace už skončila", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Metoda pustí jeden krok simulace DSJ
        /// </summary>
        private void PustitKrokDSJ()
        {
            try
            {
                // A step that throws clears beziKrokAnimace in the catch, so further steps can
                // run.
                this.beziKrokAnimace = true;
                FormHlavni.GetFormHlavni().StatusBarVypisStavu("simulace spuštěna po kroku");
                this.spustenKrokAnimace = true;

                dsj.KrokDSJ();

                FormHlavni.GetFormHlavni().StatusBarVypisStavu("krok simulace ukončen");
                this.beziKrokAnimace = false;
            }
            catch (Exception e)
            {
                this.beziKrokAnimace = false;
                MessageBox.Show(e.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Metoda vypne simulaci.
        /// </summary>
        public void VypnoutSimulaci()
        {
            if (dsj != null && asj != null)
            {
                dsj.Stop();
                asj.ZastavitAnimaci();
                // In step mode no loop thread calls ResetSimJader, so the reset is done here, after
                // a running step has ended (the UI thread serves its Invoke calls meanwhile), and
                // the canvas is redrawn without the stepped trains; in continuous mode the loop
                // thread does it when it ends.
                if (spustenKrokAnimace)
                {
                    while (!vlakno.Join(50)) Application.DoEvents();
                    ResetSimJader();
                    FormHlavni.GetFormHlavni().PrekresliOknoSim();
                }
            }
        }

        /// <summary>
        /// Resetuje stavy animace a simulace zpet na puvodni stav.
        /// </summary>
        private void ResetSimJader()
        {
            asj.ResetAnimace();
            this.beziAnimace = false;
            this.beziKrokAnimace = false;
            this.spustenKrokAnimace = false;
            InfrastrukturaView.GetInfrastrukturuView().Reset();
            // Clearing the references makes the null checks in the pause and stop methods skip
            // work until a new start.
            asj = null;
            dsj = null;
        }

        /// <summary>
        /// Vraci nadrazi view, kterou zobrazuje PictureBox
        /// </summary>
        /// <returns>instance nadrazi view</returns>
        public InfrastrukturaView VratNadrazi()
        {
            return InfrastrukturaView.GetInfrastrukturuView();
        }

        /// <summary>
        /// Zobrazi okno s informacemi o souprave na danem bode.
        /// </summary>
        /// <param name="bod">bod na kanvasu na ktery se kliklo</param>
        public void VratNazevVlaku(PointF bod)
        {
            // asj is dereferenced without a null check, so this must only be called while a
            // simulation exists.
            Souprava soupravaNaBode = this.asj.VratSoupravu(bod);
            using (FormInfoVlaku form = new FormInfoVlaku())
            {
                form.souprava = soupravaNaBode;
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Metoda, ktera vykresluje stojici vlaky po defragmentaci obrazovky.
        /// </summary>
        public void VykreslitStojiciVlaky()
        {
            if (this.asj != null)
            {
                // Drawing runs on its own thread so the caller returns at once; the thread is not
                // background, so it keeps the process alive until it finishes.
                Thread t = new Thread(new ThreadStart(this.asj.VykresliStojiciVlaky));
                t.Start();
            }
        }

        /// <summary>
        /// Metoda, ktera vykresluje vsechny vlaky po defragmentaci obrazovky.
        /// </summary>
        public void VykreslitVsechnyVlaky()
        {
            if (this.asj != null)
            {
                Thread t = new Thread(new ThreadStart(this.asj.VykresliVsechnyVlaky));
                t.Start();
            }
        }

        /// <summary>
        /// Nastavi referenci do rozhrani FormHlavni a funci ZapnoutPauzu.
        /// </summary>
        /// <param name="fce">funkce volana pri zapnuti a vypnuti pauzy</param>
        public void NastavFunkciPauzy(PauzaSimulace fce)
        {
            this.pauzaSimulace = fce;
        }

        /// <summary>
        /// Rucni rozhodnuti pro algoritmus postaveni cesty.
        /// </summary>
        /// <param name="vlak">Viz diskretni simulacni jadro.</param>
        /// <param name="nepridelenaKolej">Viz diskretni simulacni jadro.</param>
        /// <returns>Viz diskretni simulacni jadro.</returns>
        private Kolej<PointF, double> RucniRozhodnuti(Vlak<PointF, double> vlak, Kolej<PointF, double> nepridelenaKolej)
        {
            Kolej<PointF, double> kolej = null;
            using (NalezeniKolejeDialog nk = new NalezeniKolejeDialog(dsj.Infrastruktura, vlak, nepridelenaKolej))
            {
                if (nk.ShowDialog() == DialogResult.OK)
                {
                    kolej = nk.Kolej;
                }

            }
            return kolej;
        }

        /// <summary>
        /// Nacita data z xml souboru se soupravami a jejich omezenimi.
        /// </summary>
        /// <param name="soubor">Nazev souboru na pevne disku.</param>
        /// <param name="infrastruktura">Popisuje nadrazi.</param>
        /// <returns>Seznam vlaku.</returns>
        public IEnumerable<Vlak<PointF, double>> NacistVlaky(string soubor, Infrastruktura<PointF, double> infrastruktura)
        {
            Dictionary<String, Vlak<PointF, double>> kolekceVlaku = new Dictionary<string, Vlak<PointF, double>>();
            Dictionary<String, List<OmezeniDef>> kolekceOmezeni = new Dictionary<string, List<OmezeniDef>>();

            string cislo = "";
            string druh = "";
            DateTime? prijez = null;
            DateTime? odjez = null;
            string kolej = "";
            string prjzKol = "";
            string odjzKol = "";
            double delka = 0;

            //promnenne pro omezeni
            string dny = "";
            string operace = "";
            string prvniVlak = "";
            string druhyVlak = "";

            //pro jiz nactene omezeni v kolekci
            OmezeniDef noveOmezeni = null;
            List<OmezeniDef> omezeniVKolekci = null;

            // XPathDocument loads the whole file; a malformed file throws here and the exception
            // reaches the caller.
            XPathDocument doc = new XPathDocument(soubor);
            XPathNavigator nav = doc.CreateNavigator();
            XPathNodeIterator itvlaky = nav.Select("/vlaky/vlak");

            while (itvlaky.MoveNext())
            {
                // Every field is reset per train so values from the previous train never leak into
                // one that omits an element.
                cislo = "";
                druh = "";
                prjzKol = "";
                prijez = null;
                odjez = null;
                delka = 0;
                kolej = "";
                odjzKol = "";
                dny = "";
                operace = "";
                prvniVlak = "";
                druhyVlak = "";

                //nutné pro pozdejsi kontrolnu inicializaci
                noveOmezeni = null;
                omezeniVKolekci = null;

                XPathNodeIterator itvlak = itvlaky.Current.SelectChildren(XPathNodeType.Element);
                while (itvlak.MoveNext())
                {
                    switch (itvlak.Current.Name)
                    {
                        case "cislovlaku":
                            cislo = itvlak.Current.Value;
                            break;
                        case "druh":
                            druh = itvlak.Current.Value;
                            break;
                        case "prijezd":
                            // ValueAsDateTime throws on text that is not a valid XML date-time,
                            // which stops the load.
                            prijez = itvlak.Current.ValueAsDateTime;
                            break;
                        case "odjezd":
                            odjez = itvlak.Current.ValueAsDateTime;
                            break;
                        case "kolej":
                            kolej = itvlak.Current.Value;
                            break;
                        case "prijezdovakolej":
                            prjzKol = itvlak.Current.Value;
                            break;
                        case "odjezdovakolej":
                            odjzKol = itvlak.Current.Value;
                            break;
                        case "delka":
                            delka = itvlak.Current.ValueAsDouble;
                            break;
                        case "omezeni":
                            XPathNodeIterator itOmezeni = itvlak.Current.SelectChildren(XPathNodeType.Element);
                            while (itOmezeni.MoveNext())
                            {
                                dny = "";
                                // Zadna is the default operation, used when the restriction has
                                // no "typ" child.
                                operace = Enum.GetName(typeof(OperaceVlak), OperaceVlak.Zadna);
                                prvniVlak = "";
                                druhyVlak = "";

                                //pro omezeni je vzdy potreba novy instance
                                noveOmezeni = null;
                                omezeniVKolekci = null;
                                
                                XPathNodeIterator itomezeni = itOmezeni.Current.SelectChildren(XPathNodeType.Element);
                                while (itomezeni.MoveNext())
                                {
                                    switch (itomezeni.Current.Name)
                                    {
                                        case "dny":
                                            dny = itomezeni.Current.Value;
                                            break;
                                        case "operace":
                                            XPathNodeIterator itOper = itomezeni.Current.SelectChildren(XPathNodeType.Element);
                                            while (itOper.MoveNext())
                                            {
                                                switch (itOper.Current.Name)
                                                {
                                                    case "typ":
                                                        operace = itOper.Current.Value;
                                                        // Only the first letter is upper-cased so a
                                                        // lower-case "typ" such as "precislovani" matches the
                                                        // enum member name Precislovani for Enum.Parse; an empty
                                                        // "typ" value makes indexing position 0 throw.
                                                        char[] pismena = operace.ToCharArray();
                                                        pismena[0] = char.ToUpper(operace[0]);
                                                        operace = new string(pismena);
                                                        break;
                                                    case "prvni":
                                                        prvniVlak = itOper.Current.Value;
                                                        break;
                                                    case "druhy":
                                                        druhyVlak = itOper.Current.Value;
                                                        break;
                                                }
                                            }
                                            break;
                                    }
                                }
                                List<int> dnyOmezeni = new List<int>();
                                // An empty "dny" leaves the day list empty, which later selects
                                // the constructors without days.
                                if (dny != "")
                                {
                                    // Days are a comma-separated list such as "1,3,5", giving [1,
                                    // 3, 5]; any entry that is not an integer, including a
                                    // space-padded or empty one from "1,,3", makes int.Parse
                                    // throw.
                                    string[] denOmezeni = dny.Split(new char[] { ',' });
                                    foreach (string den in denOmezeni)
                                    {
                                        dnyOmezeni.Add(int.Parse(den));
                                    }
                                }
                                List<String> souvisejiciVlakyOmezeni = null;
                                // A restriction with no "typ" element keeps the default Zadna
                                // and gets no related trains, so it carries only its days.
                                if (operace != OperaceVlak.Zadna.ToString())
                                {
                                    if (druhyVlak != "")
                                    {
                                        souvisejiciVlakyOmezeni = new List<String>() { prvniVlak, druhyVlak };

                                    }
                                    else
                                    {
                                        souvisejiciVlakyOmezeni = new List<String>() { prvniVlak };
                                    }
                                }

                                //tvori se klic a dalsi objekt
                                noveOmezeni = new OmezeniDef(
                                        dnyOmezeni,
                                        (OperaceVlak)Enum.Parse(typeof(OperaceVlak), operace),
                                        souvisejiciVlakyOmezeni
                                    );
                                //ulozeni take je nova inicializace do kolekce
                                if (kolekceOmezeni.TryGetValue(cislo, out omezeniVKolekci))
                                {
                                    kolekceOmezeni[cislo].Add(noveOmezeni);
                                }
                                else
                                {
                                    kolekceOmezeni.Add(cislo, new List<OmezeniDef>() { noveOmezeni });
                                }
                            }
                            break;
                    }
                }

                // Track names not set in the file stay as empty strings and are passed to
                // NajitKolej as such.
                Vlak<PointF, double> vlak = new Vlak<PointF, double>(cislo, delka, prijez, odjez, infrastruktura.NajitKolej(prjzKol), infrastruktura.NajitKolej(kolej), infrastruktura.NajitKolej(odjzKol));
                vlak.Druh = druh;
                // A duplicate train number throws ArgumentException, which aborts loading the
                // whole file.
                kolekceVlaku.Add(cislo, vlak);
            }

            // Restrictions are resolved only after every train is read, so a restriction can name
            // a train defined later in the file; a name with no matching train makes the
            // dictionary lookup throw KeyNotFoundException.
            foreach (KeyValuePair<String, List<OmezeniDef>> omezeniKlic in kolekceOmezeni)
            {
                foreach (OmezeniDef omezeni in omezeniKlic.Value)
                {
                    OmezeniVlaku<PointF, double> nove = null;
                    switch (omezeni.Operace)
                    {
                        case (OperaceVlak.Zadna):
                            nove = new OmezeniVlaku<PointF, double>(omezeni.Dny);
                            break;
                        case (OperaceVlak.Precislovani):
                            if (omezeni.Dny.Count > 0)
                            {
                                // Precislovani uses only the first related train; the second one read
                                // from the file, if any, is ignored here.
                                nove = new OmezeniVlaku<PointF, double>(omezeni.Dny, omezeni.Operace, new List<Vlak<PointF, double>>() { kolekceVlaku[omezeni.VlakyOperace[0]] });
                            }
                            else
                            {
                                nove = new OmezeniVlaku<PointF, double>(omezeni.Operace, new List<Vlak<PointF, double>>() { kolekceVlaku[omezeni.VlakyOperace[0]] });
                            }
                            break;
                        case (OperaceVlak.Spojeni):
                        case (OperaceVlak.Rozpojeni):
                            if (omezeni.Dny.Count > 0)
                            {
                                // Spojeni and Rozpojeni need two related trains; with only
                                // "prvni" given the list holds one name and index 1 throws
                                // ArgumentOutOfRangeException.
                                nove = new OmezeniVlaku<PointF, double>(omezeni.Dny, omezeni.Operace,
                                    new List<Vlak<PointF, double>>() { kolekceVlaku[omezeni.VlakyOperace[0]], kolekceVlaku[omezeni.VlakyOperace[1]] });
                            }
                            else
                            {
                                nove = new OmezeniVlaku<PointF, double>(omezeni.Operace,
                                    new List<Vlak<PointF, double>>() { kolekceVlaku[omezeni.VlakyOperace[0]], kolekceVlaku[omezeni.VlakyOperace[1]] });
                            }
                            break;
                    }
                    // The restriction is attached to the train whose number keyed it. If a case
                    // above is not matched, null is added to the list.
                    kolekceVlaku[omezeniKlic.Key].Omezeni.Add(nove);
                }
            }
            return kolekceVlaku.Values;
        }
    }
}
