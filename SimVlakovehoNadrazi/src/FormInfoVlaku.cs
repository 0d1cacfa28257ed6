/*
 * Shows a fixed-size dialog with the details of one train set picked in the animation. The caller
 * creates the form, assigns souprava and shows it. The Load handler then fills the heading label
 * and the list box, either with a hint or with times, delay, length, vehicle count and tracks.
 * VypisOmezeniVlaku adds one or more lines for each restriction of the train. The Ok button closes
 * the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AnimacniJadroLib;
using SimulacniJadro;

namespace SimVlakovehoNadrazi
{
    public class FormInfoVlaku : Form
    {
        private Label labelDruhNazev;
        private Button buttonOk;
        /// <summary>
        /// Selection is disabled, so the list box serves only as a read-only list of lines; tab
        /// characters in the texts line the values up in columns.
        /// </summary>
        private ListBox listBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Load handler is wired here, so souprava must be assigned before the form is first
        /// shown; Load reads it once and later changes are not displayed.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDruhNazev = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.listBox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // labelDruhNazev
            // 
            this.labelDruhNazev.AutoSize = true;
            this.labelDruhNazev.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            this.labelDruhNazev.ForeColor = System.Drawing.Color.DarkBlue;
            this.labelDruhNazev.Location = new System.Drawing.Point(12, 9);
            this.labelDruhNazev.Name = "labelDruhNazev";
            this.labelDruhNazev.Size = new System.Drawing.Size(115, 20);
            this.labelDruhNazev.TabIndex = 0;
            this.labelDruhNazev.Text = "Druh + nazev";
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(103, 185);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // listBox
            // 
            this.listBox.FormattingEnabled = true;
            this.listBox.Location = new System.Drawing.Point(16, 32);
            this.listBox.Name = "listBox";
            this.listBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.listBox.Size = new System.Drawing.Size(251, 147);
            this.listBox.TabIndex = 2;
            // 
            // FormInfoVlaku
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(279, 212);
            this.Controls.Add(this.listBox);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelDruhNazev);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormInfoVlaku";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Info o vlaku";
            this.Load += new System.EventHandler(this.FormInfoVlaku_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Set by the caller before showing the dialog; null means the click did not hit a train
        /// and a hint is shown instead.
        /// </summary>
        public Souprava souprava { get; set; }

        private System.ComponentModel.IContainer components = null;

        public FormInfoVlaku()
        {
            // souprava stays null until the caller sets it, which leads to the hint branch in
            // Load.
            InitializeComponent();
        }

        private void FormInfoVlaku_Load(object sender, EventArgs e)
        {
            // The hint branch does not clear the list; on a newly created form the list is still
            // empty at this point.
            if (souprava == null)
            {
                this.labelDruhNazev.Text = "Informace se nenašli";
                this.listBox.Items.Add("Klikněte na vlak přesněji");
                this.listBox.Items.Add("mezi předkem a zadkem vlaku");
            }
            else
            {
                // Train data comes from the set's InfoVlaku, while the delay flag and vehicle
                // count come from the set itself.
                Vlak<PointF, double> vlak = souprava.InfoVlaku;
                // The label is AutoSize, so it widens with long train names instead of cutting
                // them off.
                this.labelDruhNazev.Text = vlak.Druh + " " + vlak.CisloVlaku + " " + vlak.Nazev;

                // Items are cleared before filling so only this train's details are shown.
                this.listBox.Items.Clear();

                // Planned and actual times are nullable and each is added only when set, so a
                // train with no planned arrival simply gets no arrival line.
                if (vlak.Prijezd != null)
                    this.listBox.Items.Add("Příjezd:\t\t\t" + vlak.Prijezd.Value.ToLongTimeString());
                if (vlak.SkutecnyPrijezd != null)
                    this.listBox.Items.Add("Skutečný příjezd:\t\t" + vlak.SkutecnyPrijezd.Value.ToLongTimeString());

                if (vlak.Odjezd != null)
                    this.listBox.Items.Add("Odjezd:\t\t\t" + vlak.Odjezd.Value.ToLongTimeString());
                if (vlak.SkutecnyOdjezd != null)
                    this.listBox.Items.Add("Skutečný odjezd:\t\t" + vlak.SkutecnyOdjezd.Value.ToLongTimeString());

                // The delay flag here is read from the set, not recomputed from planned and actual
                // arrival times as in the log window.
                if (souprava.jeZpozdeny)
                    this.listBox.Items.Add("Zpožděný vlak:\t\t" + "ANO" );
                else
                    this.listBox.Items.Add("Zpožděný vlak:\t\t" + "NE");

                // Format "###" prints no digits for a length that rounds to zero, so such a length
                // appears as just " m".
                this.listBox.Items.Add("Délka vlaku:\t\t" + vlak.SkutecnaDelka.ToString("###") + " m");
                // The vehicle count comes from the set's VratPocet, not from the train data.
                this.listBox.Items.Add("Počet vozidel:\t\t" + souprava.VratPocet().ToString());

                if(vlak.PrijezdovaKolej != null)
                    this.listBox.Items.Add("Příjezdová kolej:\t\t" + vlak.PrijezdovaKolej.Oznaceni);
                if(vlak.OdjezdovaKolej != null)
                    this.listBox.Items.Add("Odjezdová kolej:\t\t" + vlak.OdjezdovaKolej.Oznaceni);
                if(vlak.PridelenaKolej != null)
                    this.listBox.Items.Add("Nástupištní kolej:\t\t" + vlak.PridelenaKolej.Oznaceni);
     

                // Kolej is listed as the original platform track, next to the assigned track
                // PridelenaKolej.
                if (vlak.Kolej != null)
                    this.listBox.Items.Add("Původní nást. kolej:\t" + vlak.Kolej.Oznaceni);

                // Restrictions are listed only when the collection exists; an empty collection
                // adds no lines.
                if (vlak.Omezeni != null)
                {
                    VypisOmezeniVlaku(vlak);
                }
            }
        }
        /// <summary>
        /// Same layout as the log window's restriction listing, but written into the list box.
        /// </summary>
        private void VypisOmezeniVlaku(Vlak<PointF, double> vlak)
        {
            foreach (OmezeniVlaku<PointF, double> oVlaku in vlak.Omezeni)
            {
                // Days are joined with a trailing space, e.g. days 1, 3 and 5 give "1 3 5 ".
                if (oVlaku.Dny != null)
                {
                    String str = "";
                    foreach (Int32 dnyJizdy in oVlaku.Dny)
                    {
                        str += dnyJizdy.ToString() + " ";
                    }
                    this.listBox.Items.Add("Vlak jede ve dnech:\t" + str);
                }
                // Zadna adds nothing here, and an operation value without a case below also adds
                // nothing.
                if (oVlaku.Operace != OperaceVlak.Zadna)
                {
                    switch (oVlaku.Operace)
                    {
                        case OperaceVlak.Precislovani:
                            // Renumbering reads only entry 0, while splitting and joining read
                            // entries 0 and 1, so VlakyOperace must have at least that many slots;
                            // null slots are only skipped.
                            if (oVlaku.VlakyOperace[0] != null) this.listBox.Items.Add("Vlak se přečísluje:\t\t" + oVlaku.VlakyOperace[0].Druh + " " + oVlaku.VlakyOperace[0].CisloVlaku);
                            break;
                        case OperaceVlak.Rozpojeni:
                            this.listBox.Items.Add("Vlak se rozpojuje");
                            if (oVlaku.VlakyOperace[0] != null) this.listBox.Items.Add("1. vlak:\t\t" + oVlaku.VlakyOperace[0].Druh + " " + oVlaku.VlakyOperace[0].CisloVlaku);
                            if (oVlaku.VlakyOperace[1] != null) this.listBox.Items.Add("2. vlak:\t\t" + oVlaku.VlakyOperace[1].Druh + " " + oVlaku.VlakyOperace[1].CisloVlaku);
                            break;
                        case OperaceVlak.Spojeni:
                            this.listBox.Items.Add("Vlak se spojuje");
                            // For a join, entry 0 is the train it joins with and entry 1 is the
                            // train that results.
                            if (oVlaku.VlakyOperace[0] != null) this.listBox.Items.Add("S vlakem:\t\t" + oVlaku.VlakyOperace[0].Druh + " " + oVlaku.VlakyOperace[0].CisloVlaku);
                            if (oVlaku.VlakyOperace[1] != null) this.listBox.Items.Add("Vznikne vlak:\t\t" + oVlaku.VlakyOperace[1].Druh + " " + oVlaku.VlakyOperace[1].CisloVlaku);
                            break;
                    }
                }
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The dialog closes through the button only; no DialogResult is set.
            this.Close();
        }
    }
}
