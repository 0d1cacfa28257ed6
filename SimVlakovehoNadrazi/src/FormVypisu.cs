/*
 * Shows the simulation's text log in a read-only rich text box, where each message is written in a
 * colour and font that match its kind. VypisText empties the log queue taken from RizeniProgramu
 * and sorts each message by its markers: headings, green "<<<" lines, red ">>>" lines and plain
 * lines. VypisSeznamuVlaku and VypisAnimZpravy build their own lines from train data and animation
 * messages. All of them go through the five Vloz methods, which move themselves onto the box's
 * thread with Invoke before they append and format text. Closing the window only minimizes it,
 * unless the MDI parent is closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AnimacniJadroLib;
using SimulacniJadro;

namespace SimVlakovehoNadrazi
{
    /// <summary>
    /// Log window, kept alive by minimizing instead of closing, so its text is kept between
    /// showings.
    /// </summary>
    public class FormVypisu : Form
    {
        private RichTextBox richTextBox;
        /// <summary>
        /// Set only in VypisText from FrontaLog, so it is null until VypisText has run once.
        /// </summary>
        private Queue<string> queue;
        /// <summary>
        /// True once VypisText has written the main heading, which keeps that heading to one per
        /// clear; only VymazText sets it back to false.
        /// </summary>
        private bool uzJeVypsanHlNadpis;

        /// <summary>
        /// Releases the designer container only on the explicit dispose path (disposing true), then
        /// lets the base Form free its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Must run before any Vloz method, because every one of them reads richTextBox; the box is
        /// anchored on all four sides so it stretches with the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBox
            // 
            this.richTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.richTextBox.Location = new System.Drawing.Point(12, 12);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.Size = new System.Drawing.Size(734, 302);
            this.richTextBox.TabIndex = 0;
            this.richTextBox.Text = "";

            
            // 
            // FormVypisu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(758, 326);
            this.Controls.Add(this.richTextBox);
            this.Name = "FormVypisu";
            this.ShowIcon = false;
            this.Text = "Výpis";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormVypisu_FormClosing);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent comes first so the box exists before any text can arrive.
        /// </summary>
        public FormVypisu()
        {
            InitializeComponent();
            this.uzJeVypsanHlNadpis = false;
        }

        /// <summary>
        /// Dequeues until the queue is empty, and the order of the tests decides the style: a line
        /// of dashes wins over everything, then "&lt;&lt;&lt;" (green), then "&gt;&gt;&gt;" (red).
        /// So a message holding both "&lt;&lt;&lt;" and "&gt;&gt;&gt;" comes out green.
        /// </summary>
        private void VypisFronty()
        {
            while(queue.Count>0)
                {
                string zprava = queue.Dequeue();
                if (zprava.Contains("------------------------------------------"))
                    VlozNadpis(zprava);
                else if (zprava.IndexOf("<<<") >= 0)
                    VlozTextZel(zprava);
                else if (zprava.IndexOf(">>>") >= 0)
                    VlozTextCer(zprava);
                else
                    VlozText(zprava);

                }
        }

        /// <summary>
        /// Called off the UI thread, it wraps itself in the delegate and Invoke runs that same
        /// method on the box's thread, where InvokeRequired is false, so the else branch does the
        /// work; Invoke waits until that run ends.
        /// </summary>
        public void VlozHlavniNadpis(String text)
        {
            if (this.richTextBox.InvokeRequired)
            {
                updateRichTextBoxDelegate udelegat = new updateRichTextBoxDelegate(VlozHlavniNadpis);
                this.richTextBox.Invoke(udelegat, new object[] { text });
            }
            else
            {
                Font myFont = new Font(richTextBox.Font.FontFamily, 18, FontStyle.Bold| FontStyle.Underline);
                richTextBox.SelectAll();
                // After SelectAll, SelectionLength equals the current text length, which is where
                // the appended text will start; e.g. with 20 characters already present, a
                // 12-character heading spans 20..31 and the added "\n" stays unformatted.
                int startindex = richTextBox.SelectionLength;
                richTextBox.DeselectAll();

                richTextBox.AppendText(text + "\n");

                // Formatting is applied to the selection, so only the new text gets the 18-point
                // bold underlined dark-red style and earlier lines keep theirs.
                richTextBox.Select(startindex, text.Length);
                richTextBox.SelectionColor = Color.DarkRed;
                richTextBox.SelectionFont = myFont;
                richTextBox.DeselectAll();
            }
        }

        /// <summary>
        /// Same append-then-format pattern as VlozHlavniNadpis, in 10-point bold dark blue; like
        /// the main heading it does not scroll afterwards.
        /// </summary>
        public void VlozNadpis(String text)
        {
            if (this.richTextBox.InvokeRequired)
            {
                updateRichTextBoxDelegate udelegat = new updateRichTextBoxDelegate(VlozNadpis);
                this.richTextBox.Invoke(udelegat, new object[] { text });
            }
            else
            {
                Font myFont = new Font(richTextBox.Font.FontFamily, 10, FontStyle.Bold);
                richTextBox.SelectAll();
                int startindex = richTextBox.SelectionLength;
                richTextBox.DeselectAll();

                richTextBox.AppendText(text +"\n");

                richTextBox.Select(startindex, text.Length);
                richTextBox.SelectionColor = Color.DarkBlue;
                richTextBox.SelectionFont = myFont;
                richTextBox.DeselectAll();
            }
        }

        /// <summary>
        /// Plain 10-point black line; unlike the heading methods, this one scrolls to the caret
        /// after formatting.
        /// </summary>
        public void VlozText(String text)
        {
            if (this.richTextBox.InvokeRequired)
            {
                updateRichTextBoxDelegate udelegat = new updateRichTextBoxDelegate(VlozText);
                this.richTextBox.Invoke(udelegat, new object[] { text });
            }
            else
            {
                Font myFont = new Font(richTextBox.Font.FontFamily, 10);
                richTextBox.SelectAll();
                int startindex = richTextBox.SelectionLength;
                richTextBox.DeselectAll();

                richTextBox.AppendText(text + "\n" );

                richTextBox.Select(startindex, text.Length);
                richTextBox.SelectionColor = Color.Black;
                richTextBox.SelectionFont = myFont;
                richTextBox.DeselectAll();
                this.richTextBox.ScrollToCaret();
            }
        }


        /// <summary>
        /// Red variant of VlozText; VypisFronty picks it for "&gt;&gt;&gt;" messages and the train
        /// lists use it for departure lines.
        /// </summary>
        public void VlozTextCer(String text)
        {
            if (this.richTextBox.InvokeRequired)
            {
                updateRichTextBoxDelegate udelegat = new updateRichTextBoxDelegate(VlozTextCer);
                this.richTextBox.Invoke(udelegat, new object[] { text });
            }
            else
            {
                Font myFont = new Font(richTextBox.Font.FontFamily, 10);
                richTextBox.SelectAll();
                int startindex = richTextBox.SelectionLength;
                richTextBox.DeselectAll();

                richTextBox.AppendText(text +"\n");

                richTextBox.Select(startindex, text.Length);
                richTextBox.SelectionColor = Color.Red;
                richTextBox.SelectionFont = myFont;
                richTextBox.DeselectAll();
                this.richTextBox.ScrollToCaret();
            }
        }

        /// <summary>
        /// Green variant of VlozText; VypisFronty picks it for "&lt;&lt;&lt;" messages and the
        /// train lists use it for arrival lines.
        /// </summary>
        public void VlozTextZel(String text)
        {
            if (this.richTextBox.InvokeRequired)
            {
                updateRichTextBoxDelegate udelegat = new updateRichTextBoxDelegate(VlozTextZel);
                this.richTextBox.Invoke(udelegat, new object[] { text});
            }
            else
            {
                Font myFont = new Font(richTextBox.Font.FontFamily, 10);
                richTextBox.SelectAll();
                int startindex = richTextBox.SelectionLength;
                richTextBox.DeselectAll();

                richTextBox.AppendText(text +"\n");

                richTextBox.Select(startindex, text.Length);
                richTextBox.SelectionColor = Color.Green;
                richTextBox.SelectionFont = myFont;
                richTextBox.DeselectAll();
                this.richTextBox.ScrollToCaret();
            }
        }

        /// <summary>
        /// Only the Vloz calls switch threads here; the Enabled and ScrollToCaret lines touch the
        /// box directly from whichever thread calls this method.
        /// </summary>
        public void VypisText()
        {
            this.richTextBox.Enabled = false;

            if(!uzJeVypsanHlNadpis)
            {
                VlozHlavniNadpis("Výpis disktrétního simulačního jádra");
                this.uzJeVypsanHlNadpis = true;
            }

            // The queue is fetched again on each call, so the field always points at what
            // FrontaLog returns at that moment.
            this.queue = RizeniProgramu.GetInstance().FrontaLog;
            VypisFronty();

            this.richTextBox.Enabled = true;
            this.richTextBox.ScrollToCaret();
        }

        /// <summary>
        /// Clears the box and rebuilds the whole list. For each train it writes a heading, green
        /// arrival lines, red departure lines, the length, the platform track and any restrictions,
        /// then a separator. It leaves uzJeVypsanHlNadpis as it is.
        /// </summary>
        public void VypisSeznamuVlaku(IEnumerable<Vlak<PointF, double>> vlaky) 
        {
            this.richTextBox.Enabled = false;
            this.richTextBox.Clear();

            VlozHlavniNadpis("Seznam vlaků");

            foreach(Vlak<PointF, double> v in vlaky)
            {

                VlozNadpis(v.Druh + " " + v.CisloVlaku + " " + v.Nazev);
                // Each detail line is written only when its value is set, so a train that only
                // departs shows no arrival lines.
                if (v.Prijezd != null)
                    VlozTextZel("Příjezd vlaku:\t\t" + v.Prijezd.ToString());
                if (v.PrijezdovaKolej != null)
                    VlozTextZel("Příjezdová kolej:\t" + v.PrijezdovaKolej.Oznaceni);

                if (v.Odjezd != null)
                    VlozTextCer("Odjezd vlaku:\t\t" + v.Odjezd.ToString());
                if (v.OdjezdovaKolej != null)
                    VlozTextCer("Odjezdová kolej:\t" + v.OdjezdovaKolej.Oznaceni);

                // The int cast drops any fraction, e.g. a length of 152.8 prints as "152 m".
                VlozText("Délka soupravy:\t" + ((int)v.Delka).ToString() + " m");

                if (v.Kolej != null)
                    VlozText("Nástupištní kolej:\t" + v.Kolej.Oznaceni);

                if(v.Omezeni != null)
                {
                    VypisOmezeniVlaku(v);
                }

                // Goes straight to VlozText, so this separator is plain black; only separators
                // that pass through VypisFronty become headings.
                VlozText("------------------------------------------");
            }
            this.richTextBox.Enabled = true;
        }

        /// <summary>
        /// Writes one block per restriction. The days are joined with spaces and keep a trailing
        /// space, e.g. {1, 3, 5} gives "1 3 5 ". An operation value not handled by the switch adds
        /// nothing.
        /// </summary>
        private void VypisOmezeniVlaku(Vlak<PointF, double> vlak)
        {
            foreach (OmezeniVlaku<PointF, double> oVlaku in vlak.Omezeni)
            {
                if (oVlaku.Dny != null)
                {
                    String str = "";
                    foreach (Int32 dnyJizdy in oVlaku.Dny)
                    {
                        str += dnyJizdy.ToString() + " ";
                    }
                    VlozText("Vlak jede ve dnech:\t" + str);
                }
                if (oVlaku.Operace != OperaceVlak.Zadna)
                {
                    switch (oVlaku.Operace)
                    {
                        case OperaceVlak.Precislovani:
                            // Each VlakyOperace slot is checked for null before use, but reading
                            // the index still needs the array to have that many entries.
                            if(oVlaku.VlakyOperace[0] != null) VlozText("Vlak se přečísluje:\t" + oVlaku.VlakyOperace[0].Druh + " " + oVlaku.VlakyOperace[0].CisloVlaku);
                            break;
                        case OperaceVlak.Rozpojeni:
                            VlozText("Vlak se rozpojuje");
                            // For a split, slots 0 and 1 are the two trains that result; for a
                            // join, slot 0 is the partner train and slot 1 the new train.
                            if(oVlaku.VlakyOperace[0] != null) VlozText("1. vlak:\t\t" + oVlaku.VlakyOperace[0].Druh + " " + oVlaku.VlakyOperace[0].CisloVlaku);
                            if(oVlaku.VlakyOperace[1] != null) VlozText("2. vlak:\t\t" + oVlaku.VlakyOperace[1].Druh + " " + oVlaku.VlakyOperace[1].CisloVlaku);
                            break;
                        case OperaceVlak.Spojeni:
                            VlozText("Vlak se spojuje");
                            if (oVlaku.VlakyOperace[0] != null) VlozText("S vlakem:\t\t" + oVlaku.VlakyOperace[0].Druh + " " + oVlaku.VlakyOperace[0].CisloVlaku);
                            if (oVlaku.VlakyOperace[1] != null) VlozText("Vznikne vlak:\t\t" + oVlaku.VlakyOperace[1].Druh + " " + oVlaku.VlakyOperace[1].CisloVlaku);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Resetting the flag makes the next VypisText write the main heading again at the top of
        /// the empty box.
        /// </summary>
        public void VymazText()
        {
            this.richTextBox.Clear();
            this.uzJeVypsanHlNadpis = false;
        }

        /// <summary>
        /// Turns one animation message into a heading, with kind, number, name and the simulation
        /// time, followed by detail lines. Each case reads the Vlaky array at fixed positions. A
        /// code with no case writes nothing.
        /// </summary>
        public void VypisAnimZpravy(AnimacniZprava<PointF, double> zprava, DateTime aktCasSim)
        {
            switch(zprava.KodAnimZpravy)
            {
                case KodyAnimZprav.DojezdVlaku:
                    Vlak<PointF, double> vlak = zprava.Vlaky[0];
                    VlozNadpis(vlak.Druh + " " + vlak.CisloVlaku + " " + vlak.Nazev + "\t\t" + aktCasSim.ToLongTimeString());
                    VlozText("Vlak dojel na nástupištní kolej " + vlak.PridelenaKolej.Oznaceni + " v čase " + aktCasSim.ToLongTimeString());
                    break;
                case KodyAnimZprav.OdjezdVlaku:
                    vlak = zprava.Vlaky[0];
                    // A departing train is marked late when the actual departure exceeds the
                    // planned departure by more than the configured delay.
                    if(vlak.SkutecnyOdjezd - vlak.Odjezd > RozhraniAnimace.dobaZpozdeni)
                        VlozNadpis(vlak.Druh + " " + vlak.CisloVlaku + " " + vlak.Nazev + "\t\t" + aktCasSim.ToLongTimeString() + "\t\tZpožděn");
                    else
                        VlozNadpis(vlak.Druh + " " + vlak.CisloVlaku + " " + vlak.Nazev + "\t\t" + aktCasSim.ToLongTimeString());
                    // Odjezd.Value and SkutecnyOdjezd.Value throw if either time is unset. The
                    // "###" format rounds to a whole number, e.g. 152.6 gives "153".
                    VlozTextCer("Vlak odjíždí z koleje " + vlak.PridelenaKolej.Oznaceni + " směr odjezdovou koleji "
                        + vlak.OdjezdovaKolej.Oznaceni + ", čas odjezdu " + vlak.Odjezd.Value.ToLongTimeString() + ", skutečný čas odjezdu je "
                        + vlak.SkutecnyOdjezd.Value.ToLongTimeString() + " a délka vlaku je " + vlak.SkutecnaDelka.ToString("###") + " m");
                    break;
                case KodyAnimZprav.PostavenaCesta:
                    vlak = zprava.Cesta.ProVlak;
                    // Path messages take the train from Cesta.ProVlak and show only the first and
                    // last track of the path.
                    KolejView[] koleje = VratPrvniAPosledniKolej(zprava.Cesta.Koleje);
                    VlozNadpis(vlak.Druh + " " + vlak.CisloVlaku + " " + vlak.Nazev + "\t\t" + aktCasSim.ToLongTimeString());
                    // "####.#" keeps at most one decimal and drops a zero one, e.g. 1234.56 gives
                    // "1234.6" and 12.0 gives "12".
                    VlozTextCer("Vlak má postavenou cestu " + koleje[0].Oznaceni + " -> " + koleje[1].Oznaceni 
                        + " o délce " + zprava.Cesta.VzdalenostPremisteni.ToString("####.#") + " m a doba přemístění je " + zprava.Cesta.DobaPremisteni
                        + " a průměrná rychlost je " + zprava.Cesta.PrumernaRychlost.ToString("###.#"));
                    break;
                case KodyAnimZprav.Precislovani:
                    // Slot 0 is the train before renumbering (used in the heading) and slot 1 is
                    // the train after it.
                    vlak = zprava.Vlaky[0];
                    VlozNadpis(vlak.Druh + " " + vlak.CisloVlaku + " " + vlak.Nazev + "\t\t" + aktCasSim.ToLongTimeString());
                    vlak = zprava.Vlaky[1];
                    VlozText("Vlak je přečíslován na " + vlak.Druh + " " + vlak.CisloVlaku);
                    break;
                case KodyAnimZprav.PrijezdVlaku:
                    vlak = zprava.Vlaky[0];
                    // Subtracting two nullable DateTime values yields null when either is unset,
                    // and a comparison with null is false, so such a train is not marked late;
                    // e.g. planned 10:00:00 and actual 10:03:00 give 3 minutes, which marks the
                    // train late only if dobaZpozdeni is under 3 minutes.
                    if(vlak.SkutecnyPrijezd - vlak.Prijezd > RozhraniAnimace.dobaZpozdeni)
                        VlozNadpis(vlak.Druh + " " + vlak.CisloVlaku + " " + vlak.Nazev + "\t\t" + aktCasSim.ToLongTimeString() + "\t\tZpožděn");
                    else
                        VlozNadpis(vlak.Druh + " " + vlak.CisloVlaku + " " + vlak.Nazev + "\t\t" + aktCasSim.ToLongTimeString());
                    VlozTextZel("Vlak přijiždí z příjezdové koleje " + vlak.PrijezdovaKolej.Oznaceni + " směr nastupištní kolej "
                        + vlak.PridelenaKolej.Oznaceni + ", čas příjezdu " + vlak.Prijezd.Value.ToLongTimeString() + ", skutečný čas příjezdu je "
                        + vlak.SkutecnyPrijezd.Value.ToLongTimeString() + " a délka vlaku je " + vlak.SkutecnaDelka.ToString("###") + " m");
                    break;
                case KodyAnimZprav.RezervovanaCesta:
                    vlak = zprava.Cesta.ProVlak;
                    koleje = VratPrvniAPosledniKolej(zprava.Cesta.Koleje);
                    VlozNadpis(vlak.Druh + " " + vlak.CisloVlaku + " " + vlak.Nazev + "\t\t" + aktCasSim.ToLongTimeString());
                    VlozTextZel("Vlak má rezervovanou cestu " + koleje[0].Oznaceni + " -> " + koleje[1].Oznaceni 
                        + " v čase " + aktCasSim.ToLongTimeString());
                    break;
                case KodyAnimZprav.RozpojeniVlaku:
                    // Slot 0 is the train being split; slots 1 and 2 are the two trains it splits
                    // into, so the array needs at least three entries.
                    vlak = zprava.Vlaky[0];
                    VlozNadpis(vlak.Druh + " " + vlak.CisloVlaku + " " + vlak.Nazev + "\t\t" + aktCasSim.ToLongTimeString());
                    VlozText("Vlak o délce " + vlak.SkutecnaDelka.ToString("###") + " m se rozpojuje na vlak " + zprava.Vlaky[1].Druh + " " + zprava.Vlaky[1].CisloVlaku + " o délce " + zprava.Vlaky[1].SkutecnaDelka.ToString("###")
                        + " m a vlak " + zprava.Vlaky[2].Druh + " " + zprava.Vlaky[2].CisloVlaku + " o délce " + zprava.Vlaky[2].SkutecnaDelka.ToString("###") + " m");
                    break;
                case KodyAnimZprav.SpojeniVlaku:
                    // For a join the heading names the new train in slot 2, while the text names
                    // the two trains being joined, in slots 0 and 1.
                    vlak = zprava.Vlaky[2];
                    VlozNadpis(vlak.Druh + " " + vlak.CisloVlaku + " " + vlak.Nazev + "\t\t" + aktCasSim.ToLongTimeString());
                    VlozText("Vlak " + zprava.Vlaky[0].Druh + " " + zprava.Vlaky[0].CisloVlaku + " o délce " + zprava.Vlaky[0].SkutecnaDelka.ToString("###") 
                        + " m se spojuje s vlakem " + zprava.Vlaky[1].Druh + " " + zprava.Vlaky[1].CisloVlaku + " o délce " + zprava.Vlaky[1].SkutecnaDelka.ToString("###")
                        + " m vzniká nový vlak " + zprava.Vlaky[2].Druh + " " + zprava.Vlaky[2].CisloVlaku + " o délce " + zprava.Vlaky[2].SkutecnaDelka.ToString("###") + " m"
                        );
                    break;
                case KodyAnimZprav.UvolnenaCesta:
                    vlak = zprava.Cesta.ProVlak;
                    koleje = VratPrvniAPosledniKolej(zprava.Cesta.Koleje);
                    VlozNadpis(vlak.Druh + " " + vlak.CisloVlaku + " " + vlak.Nazev + "\t\t" + aktCasSim.ToLongTimeString());
                    VlozTextCer("Je uvolněná cesta " + koleje[0].Oznaceni + " -> " + koleje[1].Oznaceni 
                        + " o délce " + zprava.Cesta.VzdalenostPremisteni.ToString("####.#"));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Keeps the first element in slot 0 and overwrites slot 1 on every pass, so slot 1 ends up
        /// holding the last element. A single track fills both slots, and an empty sequence leaves
        /// both null, which the callers then dereference.
        /// </summary>
        private KolejView[] VratPrvniAPosledniKolej(IEnumerable<Kolej<PointF, double>> koleje)
        {
            KolejView[] poleKoleji = new KolejView[2];
            bool jePrvniKolej = true;
            // The typed loop variable casts each Kolej to KolejView, so an element of any other
            // type throws InvalidCastException.
            foreach (KolejView k in koleje)
            {
                if (jePrvniKolej)
                {
                    jePrvniKolej = false;
                    poleKoleji[0] = k;
                }
                poleKoleji[1] = k;
            }
            return poleKoleji;
        }

        // Metodu vše Update obsloužíme s threadem
        private delegate void updateRichTextBoxDelegate(string ret);

        /// <summary>
        /// Any close reason except the MDI parent closing, including the user's close button, is
        /// cancelled and the window is minimized, so the log and its contents stay available.
        /// </summary>
        private void FormVypisu_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.MdiFormClosing)
            {
                this.WindowState = FormWindowState.Minimized;
                e.Cancel = true;
            }
        }
    }
}
