/*
 * Builds the program's single MDI main window and wires it to the simulation and animation
 * libraries. The constructor first pushes scale, colors and the animation switch into
 * RozhraniAnimace and registers the pause callback, then creates the canvas window and the two
 * listing windows. Menu handlers forward run, step, pause and stop to the RizeniProgramu
 * singleton, handing it VratGrafikuSim so drawing goes through a cached canvas Graphics. Calls
 * arriving from the simulation thread are moved to the UI thread with Invoke or BeginInvoke. Zoom
 * changes resize the canvas, drop the cached Graphics and resize an open editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AnimacniJadroLib;
using SimVlakovehoNadrazi.Properties;

namespace SimVlakovehoNadrazi
{
    /// <summary>
    /// Hlavní okno programu (MDI rodič): nabídka, stavový řádek, okno s plátnem simulace, okna výpisu.
    /// </summary>
    public class FormHlavni : Form
    {
        //pro výpis stavu z jiného threadu je potřeba delegát
        private delegate void updateStatusDelegate(String text);

        /// <summary>
        /// Holds the one instance handed out by GetFormHlavni; it is replaced only after the
        /// previous window has been disposed.
        /// </summary>
        private static FormHlavni formHlavni = null;

        private MenuStrip menuStrip;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel labelStavu;
        private ToolStripMenuItem pauzaMenuItem;
        private Form oknoSimulace;
        private PictureBox pictureBoxSim;
        /// <summary>
        /// Created lazily by VratGrafikuSim and set back to null whenever the canvas size changes,
        /// so the next request builds a Graphics for the new size.
        /// </summary>
        private Graphics grafikaSim;
        private FormVypisu formVypisu;
        private FormAktVypisuVlaku formAktVypisuVlaku;
        private FormEditor formEditor;
        /// <summary>
        /// Local copy of the pause state. Only ZmenaPauzy flips it and PripravitBeh clears it;
        /// pauza_Click reads it to decide whether to ask for pause on or off.
        /// </summary>
        private bool pauza = false;

        /// <summary>
        /// Returns the existing window, or creates one when none exists or the old one is disposed,
        /// so every caller gets the same live instance.
        /// </summary>
        public static FormHlavni GetFormHlavni()
        {
            if (formHlavni == null || formHlavni.IsDisposed)
            {
                formHlavni = new FormHlavni();
            }
            return formHlavni;
        }

        private FormHlavni()
        {
            // Knihovny potřebují měřítko, barvy a volbu animace dřív, než se cokoli vykreslí.
            RozhraniAnimace.ProcentniZobrazeni = 100;
            RozhraniAnimace.BarvaPozadi = SettingsBarev.Default.BarvaPozadi;
            RozhraniAnimace.BarvaKoleji = SettingsBarev.Default.BarvaKoleji;
            RozhraniAnimace.BarvaNastupist = SettingsBarev.Default.BarvaNastupist;
            RozhraniAnimace.BarvaRezerCesty = SettingsBarev.Default.BarvaRezerKoleji;
            RozhraniAnimace.BarvaObsazCesty = SettingsBarev.Default.BarvaObsazKoleji;
            RozhraniAnimace.BarvaObrysZpozVlaku = SettingsBarev.Default.BravaObrysVlaku;
            RozhraniAnimace.ZobrazovatAnimace = Settings.Default.SimulaceSAnimaci;
            // ZmenaPauzy uses pauzaMenuItem, which is created only by InitializeComponent below.
            RizeniProgramu.GetInstance().NastavFunkciPauzy(ZmenaPauzy);

            InitializeComponent();

            // The canvas is a PictureBox inside its own MDI child window with no control box.
            // AutoScroll on that child lets a canvas larger than 820×420 be scrolled.
            pictureBoxSim = new PictureBox();
            pictureBoxSim.BackColor = RozhraniAnimace.BarvaPozadi;
            pictureBoxSim.Paint += pictureBoxSim_Paint;
            pictureBoxSim.MouseClick += pictureBoxSim_MouseClick;
            oknoSimulace = new Form();
            oknoSimulace.Text = "Simulace";
            oknoSimulace.AutoScroll = true;
            oknoSimulace.ShowIcon = false;
            oknoSimulace.ControlBox = false;
            oknoSimulace.Controls.Add(pictureBoxSim);
            // MdiParent is set before Show so the window opens inside the main window rather than
            // as a top-level form.
            oknoSimulace.MdiParent = this;
            oknoSimulace.Location = new Point(0, 0);
            oknoSimulace.Size = new Size(820, 420);
            // Sizes the canvas from settings at the 100 % scale set above; with the default
            // settings this gives 1000×400.
            AktualizovatVelikostPlatnaSim();

            // The listing windows are placed below (0,420) and to the right (820,0) of the 820×420
            // simulation window. The Manual start position makes these Location values take
            // effect.
            formVypisu = new FormVypisu();
            formVypisu.MdiParent = this;
            formVypisu.StartPosition = FormStartPosition.Manual;
            formVypisu.Location = new Point(0, 420);
            formVypisu.Size = new Size(820, 250);

            formAktVypisuVlaku = new FormAktVypisuVlaku();
            formAktVypisuVlaku.MdiParent = this;
            formAktVypisuVlaku.StartPosition = FormStartPosition.Manual;
            formAktVypisuVlaku.Location = new Point(820, 0);
            formAktVypisuVlaku.Size = new Size(270, 420);

            oknoSimulace.Show();
            formVypisu.Show();
            formAktVypisuVlaku.Show();
        }

        /// <summary>
        /// Builds the menu and status bar in code. Items either call the handlers below or forward
        /// straight to RizeniProgramu and RozhraniAnimace, and the Okna menu doubles as the MDI
        /// window list.
        /// </summary>
        private void InitializeComponent()
        {
            menuStrip = new MenuStrip();
            statusStrip = new StatusStrip();
            labelStavu = new ToolStripStatusLabel("Připraveno");
            statusStrip.Items.Add(labelStavu);

            ToolStripMenuItem soubor = new ToolStripMenuItem("Soubor");
            soubor.DropDownItems.Add("Otevřít nádraží...", null, otevritNadrazi_Click);
            soubor.DropDownItems.Add("Uložit nádraží...", null, ulozitNadrazi_Click);
            soubor.DropDownItems.Add(new ToolStripSeparator());
            soubor.DropDownItems.Add("Konec", null, (s, e) => Close());

            ToolStripMenuItem infrastruktura = new ToolStripMenuItem("Infrastruktura");
            infrastruktura.DropDownItems.Add("Editor infrastruktury", null, (s, e) => OtevritEditor());

            ToolStripMenuItem simulace = new ToolStripMenuItem("Simulace");
            simulace.DropDownItems.Add("Nastavení simulace...", null, nastaveni_Click);
            simulace.DropDownItems.Add(new ToolStripSeparator());
            simulace.DropDownItems.Add("Spustit", null, spustit_Click);
            simulace.DropDownItems.Add("Jeden krok", null, jedenKrok_Click);
            pauzaMenuItem = new ToolStripMenuItem("Pauza", null, pauza_Click);
            simulace.DropDownItems.Add(pauzaMenuItem);
            simulace.DropDownItems.Add("Zastavit", null, (s, e) => RizeniProgramu.GetInstance().VypnoutSimulaci());

            ToolStripMenuItem zobrazeni = new ToolStripMenuItem("Zobrazení");
            zobrazeni.DropDownItems.Add("Přiblížit", null, (s, e) => ZmenaZobrazeni(25));
            zobrazeni.DropDownItems.Add("Oddálit", null, (s, e) => ZmenaZobrazeni(-25));
            zobrazeni.DropDownItems.Add(new ToolStripSeparator());
            zobrazeni.DropDownItems.Add("Zrychlit", null, (s, e) => RozhraniAnimace.ZmenaNasobkuRychlosti(1));
            zobrazeni.DropDownItems.Add("Zpomalit", null, (s, e) => RozhraniAnimace.ZmenaNasobkuRychlosti(-1));
            zobrazeni.DropDownItems.Add(new ToolStripSeparator());
            zobrazeni.DropDownItems.Add("Širší vlaky", null, (s, e) => RozhraniAnimace.ZmenaSirkyVlaku(1));
            zobrazeni.DropDownItems.Add("Užší vlaky", null, (s, e) => RozhraniAnimace.ZmenaSirkyVlaku(-1));

            ToolStripMenuItem okna = new ToolStripMenuItem("Okna");
            okna.DropDownItems.Add("Výpis simulace", null, (s, e) => Ukazat(formVypisu));
            okna.DropDownItems.Add("Výpis simulačního jádra", null, (s, e) => { Ukazat(formVypisu); formVypisu.VypisText(); });
            okna.DropDownItems.Add("Seznam vlaků", null, seznamVlaku_Click);
            okna.DropDownItems.Add("Vymazat výpis", null, (s, e) => formVypisu.VymazText());
            okna.DropDownItems.Add(new ToolStripSeparator());
            okna.DropDownItems.Add("Vlaky v nádraží", null, (s, e) => Ukazat(formAktVypisuVlaku));
            okna.DropDownItems.Add("Simulační čas", null, (s, e) => FormHodiny.GetOknoHodin().Show());

            menuStrip.Items.AddRange(new ToolStripItem[] { soubor, infrastruktura, simulace, zobrazeni, okna });
            menuStrip.MdiWindowListItem = okna;

            this.IsMdiContainer = true;
            this.MainMenuStrip = menuStrip;
            this.Controls.Add(statusStrip);
            this.Controls.Add(menuStrip);
            this.ClientSize = new Size(1100, 720);
            this.Text = "Simulace vlakového nádraží";
        }

        /// <summary>
        /// Vypíše stav do stavového řádku; volá se i z vlákna simulace.
        /// </summary>
        public void StatusBarVypisStavu(string text)
        {
            // InvokeRequired is true when this is called from the simulation thread. Invoke then
            // re-enters this same method on the UI thread, where the else branch sets the label,
            // and blocks the caller until that finishes.
            if (this.statusStrip.InvokeRequired)
            {
                this.statusStrip.Invoke(new updateStatusDelegate(StatusBarVypisStavu), new object[] { text });
            }
            else
            {
                labelStavu.Text = text;
            }
        }

        /// <summary>
        /// This getter and the next hand out members of the windows created in the constructor, so
        /// they are usable only after construction.
        /// </summary>
        public VypisAnimZpravy VratVystupAnimZp()
        {
            return formVypisu.VypisAnimZpravy;
        }

        public VypisVlakuVSystemu VratVystupAktSezVlaku()
        {
            return formAktVypisuVlaku.VypisSeznamuVlaku;
        }

        /// <summary>
        /// Obnovení oblasti plátna simulace; volá se z vlákna simulace.
        /// </summary>
        public ObnoveniOblasti VratObnoveniPlochy()
        {
            // Returns a delegate rather than repainting directly. Each call posts Invalidate for
            // the given region through BeginInvoke, so the simulation thread does not wait for the
            // UI thread, and the repaint then runs through pictureBoxSim_Paint.
            return oblast => pictureBoxSim.BeginInvoke((MethodInvoker)(() => pictureBoxSim.Invalidate(oblast)));
        }

        /// <summary>
        /// Velikost plátna simulace podle nastavení a měřítka zobrazení.
        /// </summary>
        public void AktualizovatVelikostPlatnaSim()
        {
            // Scales the configured size by the zoom percentage and truncates to int. For example,
            // 1000×400 gives 1250×500 at 125 % and 750×300 at 75 %.
            pictureBoxSim.Size = new Size((int)(Settings.Default.SirkaPlatna * RozhraniAnimace.ProcentniZobrazeni / 100f),
                (int)(Settings.Default.VyskaPlatna * RozhraniAnimace.ProcentniZobrazeni / 100f));
            // The cached Graphics was created for the old size, so it is dropped here;
            // VratGrafikuSim makes a new one on the next request.
            grafikaSim = null;
            pictureBoxSim.Invalidate();
        }

        /// <summary>
        /// Překreslí plátno simulace po změně nastavení.
        /// </summary>
        public void PrekresliOknoSim()
        {
            // Reapplies the background color, which settings may have changed, then invalidates
            // the canvas so Paint redraws the infrastructure.
            pictureBoxSim.BackColor = RozhraniAnimace.BarvaPozadi;
            pictureBoxSim.Invalidate();
        }

        /// <summary>
        /// Grafika plátna simulace, do které kreslí animační jádro.
        /// </summary>
        private Graphics VratGrafikuSim()
        {
            // Created once and reused until AktualizovatVelikostPlatnaSim clears it. spustit_Click
            // and jedenKrok_Click pass this method as the drawing source.
            if (grafikaSim == null)
            {
                grafikaSim = pictureBoxSim.CreateGraphics();
            }
            return grafikaSim;
        }

        private void pictureBoxSim_Paint(object sender, PaintEventArgs e)
        {
            // Infrastructure is drawn first into the event's Graphics, then RizeniProgramu redraws
            // the standing trains, so a repaint does not lose stopped trains.
            InfrastrukturaView.GetInfrastrukturuView().VykresleniOblasti(e.Graphics, false);
            RizeniProgramu.GetInstance().VykreslitStojiciVlaky();
        }

        private void pictureBoxSim_MouseClick(object sender, MouseEventArgs e)
        {
            RizeniProgramu rizeni = RizeniProgramu.GetInstance();
            // Clicks are ignored unless a run or a single step is active. The click point is
            // divided by the zoom factor to get unscaled coordinates; for example, a click at
            // (300,150) at 150 % becomes (200,100).
            if (rizeni.beziAnimace || rizeni.spustenKrokAnimace)
            {
                float zoom = RozhraniAnimace.ProcentniZobrazeni / 100f;
                rizeni.VratNazevVlaku(new PointF(e.X / zoom, e.Y / zoom));
            }
        }

        /// <summary>
        /// Registered in the constructor as the pause callback. It changes the flag, the check mark
        /// and the status text; pauza_Click leaves pauza untouched and relies on this method to
        /// flip it.
        /// </summary>
        private void ZmenaPauzy()
        {
            pauza = !pauza;
            pauzaMenuItem.Checked = pauza;
            StatusBarVypisStavu(pauza ? "simulace pozastavena" : "simulace pokračuje");
        }

        private void pauza_Click(object sender, EventArgs e)
        {
            // Picks the request from the local flag. The flag and check mark change only through
            // ZmenaPauzy.
            if (pauza)
                RizeniProgramu.GetInstance().VypnoutPauzu();
            else
                RizeniProgramu.GetInstance().ZapnoutPauzu();
        }

        private void spustit_Click(object sender, EventArgs e)
        {
            // Clears the pause state first so a fresh run never starts with Pauza checked, then
            // passes VratGrafikuSim so the run draws through the cached canvas Graphics.
            PripravitBeh();
            RizeniProgramu.GetInstance().ZapnoutSimulaci(VratGrafikuSim);
        }

        private void jedenKrok_Click(object sender, EventArgs e)
        {
            PripravitBeh();
            RizeniProgramu.GetInstance().ZapnoutJedenKrok(VratGrafikuSim);
        }

        /// <summary>
        /// Shared by Spustit and Jeden krok. It resets the pause flag and check mark directly,
        /// without calling ZmenaPauzy, and shows the simulation clock window.
        /// </summary>
        private void PripravitBeh()
        {
            pauza = false;
            pauzaMenuItem.Checked = false;
            FormHodiny.GetOknoHodin().Show();
        }

        private void nastaveni_Click(object sender, EventArgs e)
        {
            // The settings dialog is modal to this window and is disposed on close by the using
            // block.
            using (FormNastaveniSimulace form = new FormNastaveniSimulace())
            {
                form.ShowDialog(this);
            }
        }

        private void seznamVlaku_Click(object sender, EventArgs e)
        {
            try
            {
                // Loads trains from the file named in settings against the current infrastructure
                // and lists them. Any exception from loading or listing is shown in a message box
                // instead of propagating.
                formVypisu.VypisSeznamuVlaku(RizeniProgramu.GetInstance().NacistVlaky(Settings.Default.SouborSVlaky, InfrastrukturaView.GetInfrastrukturuView()));
                Ukazat(formVypisu);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Soubor s vlaky nelze načíst: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void otevritNadrazi_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Nádraží (*.xml)|*.xml|Všechny soubory (*.*)|*.*";
                // Cancelling returns before the editor reopen and the repaint below.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    // A failed load is reported, but execution continues, so the editor reopen and
                    // repaint below still run.
                    InfrastrukturaUkladani.NacistInfrastrukturu(dialog.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Nádraží nelze načíst: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Otevřený editor drží původní infrastrukturu, proto se otevře znovu s načtenou.
            if (formEditor != null && !formEditor.IsDisposed)
            {
                // Closing a non-modal MDI child disposes it, so OtevritEditor then builds a fresh
                // FormEditor.
                formEditor.Close();
                OtevritEditor();
            }
            PrekresliOknoSim();
        }

        private void ulozitNadrazi_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Nádraží (*.xml)|*.xml|Všechny soubory (*.*)|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    InfrastrukturaUkladani.UlozitInfrastrukturu(dialog.FileName);
                }
            }
        }

        private void OtevritEditor()
        {
            // Reuses the editor while it is alive and creates a new one after disposal. The
            // FormClosed handler repaints the canvas so edits appear in the simulation view.
            if (formEditor == null || formEditor.IsDisposed)
            {
                formEditor = new FormEditor();
                formEditor.MdiParent = this;
                formEditor.FormClosed += (s, e) => PrekresliOknoSim();
            }
            Ukazat(formEditor);
        }

        private void ZmenaZobrazeni(int zmena)
        {
            // Zoom moves in steps of 25 and stops at 25 %: from 25, Oddálit would give 0 and is
            // ignored, while from 50 it gives 25. There is no upper limit.
            if (RozhraniAnimace.ProcentniZobrazeni + zmena < 25)
                return;
            RozhraniAnimace.ProcentniZobrazeni += zmena;
            AktualizovatVelikostPlatnaSim();
            if (formEditor != null && !formEditor.IsDisposed)
            {
                // An open editor is resized to the new scale and fully invalidated, including its
                // child controls.
                formEditor.AktualizujVelikostPlatna();
                formEditor.Invalidate(true);
            }
        }

        /// <summary>
        /// Calling Show and then setting Normal restores a hidden or minimized MDI child before
        /// activating it.
        /// </summary>
        private void Ukazat(Form okno)
        {
            okno.Show();
            okno.WindowState = FormWindowState.Normal;
            okno.Activate();
        }
    }
}
