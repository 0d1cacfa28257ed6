/*
 * Rebuilds the station's route set from list boxes. The constructor copies every track and every
 * existing route of infrastruktura into the lists. The buttons then edit only those lists, and
 * infrastruktura is written back only when the form closes with OK. Each start or target pick also
 * sets that row's speed from the text box. Removal, speed edits and the selection handlers all
 * work by shared index, which keeps the rows aligned. Closing with OK is refused until the start
 * and target lists are non-empty and equally long, so OnFormClosed can walk all three lists with
 * one index when it clears and re-adds the routes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SimulacniJadro;

namespace SimVlakovehoNadrazi
{
    /// <summary>
    /// Edits the station's routes as three parallel lists: the start track, target track and speed
    /// at the same index form one route. Only the track list is sorted; the three pairing lists
    /// rely on insertion order.
    /// </summary>
    public class DefiniceSmeruDialog : Form
    {
        private Label label1;
        private Label label2;
        private Label label3;
        /// <summary>
        /// Holds every track of infrastruktura and is the source for both add buttons. Its items
        /// are filled only in the constructor; later code only changes its selection.
        /// </summary>
        private ListBox listBoxSeznamKoleji;
        private ListBox listBoxPocatecniKolej;
        private ListBox listBoxCilovaKolej;
        private Button buttonPridatPocatek;
        private Button buttonPridatCil;
        private Button buttonOK;
        private Button buttonStorno;
        private Button buttonOdebrat;
        private Button buttonOdznacit;
        private Label label4;
        private ListBox listBoxRychlost;
        private Label label5;
        /// <summary>
        /// The designer text 30 becomes the speed of each new row until the user edits it. It is
        /// parsed again with double.TryParse at every add or speed change.
        /// </summary>
        private TextBox textBoxRychlost;
        private Button buttonPridat;
        private Button buttonVymazat;

        /// <summary>
        /// Read in the constructor to fill the lists and changed only in OnFormClosed after an OK
        /// close.
        /// </summary>
        private Infrastruktura<PointF, double> infrastruktura;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.listBoxSeznamKoleji = new System.Windows.Forms.ListBox();
            this.listBoxPocatecniKolej = new System.Windows.Forms.ListBox();
            this.listBoxCilovaKolej = new System.Windows.Forms.ListBox();
            this.buttonPridatPocatek = new System.Windows.Forms.Button();
            this.buttonPridatCil = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonStorno = new System.Windows.Forms.Button();
            this.buttonOdebrat = new System.Windows.Forms.Button();
            this.buttonOdznacit = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.listBoxRychlost = new System.Windows.Forms.ListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxRychlost = new System.Windows.Forms.TextBox();
            this.buttonPridat = new System.Windows.Forms.Button();
            this.buttonVymazat = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(291, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Počáteční kolej";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(498, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Cílová kolej";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Seznam kolejí";
            // 
            // listBoxSeznamKoleji
            // 
            this.listBoxSeznamKoleji.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxSeznamKoleji.FormattingEnabled = true;
            this.listBoxSeznamKoleji.HorizontalScrollbar = true;
            this.listBoxSeznamKoleji.Location = new System.Drawing.Point(13, 26);
            this.listBoxSeznamKoleji.Name = "listBoxSeznamKoleji";
            this.listBoxSeznamKoleji.Size = new System.Drawing.Size(200, 498);
            this.listBoxSeznamKoleji.Sorted = true;
            this.listBoxSeznamKoleji.TabIndex = 3;
            // 
            // listBoxPocatecniKolej
            // 
            this.listBoxPocatecniKolej.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxPocatecniKolej.FormattingEnabled = true;
            this.listBoxPocatecniKolej.HorizontalScrollbar = true;
            this.listBoxPocatecniKolej.Location = new System.Drawing.Point(294, 26);
            this.listBoxPocatecniKolej.Name = "listBoxPocatecniKolej";
            this.listBoxPocatecniKolej.Size = new System.Drawing.Size(200, 498);
            this.listBoxPocatecniKolej.TabIndex = 1;
            this.listBoxPocatecniKolej.SelectedIndexChanged += new System.EventHandler(this.listBoxPocatecniKolej_SelectedIndexChanged);
            // 
            // listBoxCilovaKolej
            // 
            this.listBoxCilovaKolej.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxCilovaKolej.FormattingEnabled = true;
            this.listBoxCilovaKolej.HorizontalScrollbar = true;
            this.listBoxCilovaKolej.Location = new System.Drawing.Point(501, 26);
            this.listBoxCilovaKolej.Name = "listBoxCilovaKolej";
            this.listBoxCilovaKolej.Size = new System.Drawing.Size(200, 498);
            this.listBoxCilovaKolej.TabIndex = 5;
            this.listBoxCilovaKolej.SelectedIndexChanged += new System.EventHandler(this.listBoxCilovaKolej_SelectedIndexChanged);
            // 
            // buttonPridatPocatek
            // 
            this.buttonPridatPocatek.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPridatPocatek.Location = new System.Drawing.Point(219, 57);
            this.buttonPridatPocatek.Name = "buttonPridatPocatek";
            this.buttonPridatPocatek.Size = new System.Drawing.Size(69, 23);
            this.buttonPridatPocatek.TabIndex = 6;
            this.buttonPridatPocatek.Text = ">";
            this.buttonPridatPocatek.UseVisualStyleBackColor = true;
            this.buttonPridatPocatek.Click += new System.EventHandler(this.buttonPridatPocatek_Click);
            // 
            // buttonPridatCil
            // 
            this.buttonPridatCil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPridatCil.Location = new System.Drawing.Point(219, 86);
            this.buttonPridatCil.Name = "buttonPridatCil";
            this.buttonPridatCil.Size = new System.Drawing.Size(69, 23);
            this.buttonPridatCil.TabIndex = 7;
            this.buttonPridatCil.Text = ">>";
            this.buttonPridatCil.UseVisualStyleBackColor = true;
            this.buttonPridatCil.Click += new System.EventHandler(this.buttonPridatCil_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(219, 472);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(69, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonStorno
            // 
            this.buttonStorno.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStorno.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonStorno.Location = new System.Drawing.Point(219, 501);
            this.buttonStorno.Name = "buttonStorno";
            this.buttonStorno.Size = new System.Drawing.Size(69, 23);
            this.buttonStorno.TabIndex = 9;
            this.buttonStorno.Text = "Storno";
            this.buttonStorno.UseVisualStyleBackColor = true;
            // 
            // buttonOdebrat
            // 
            this.buttonOdebrat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOdebrat.Location = new System.Drawing.Point(219, 115);
            this.buttonOdebrat.Name = "buttonOdebrat";
            this.buttonOdebrat.Size = new System.Drawing.Size(69, 23);
            this.buttonOdebrat.TabIndex = 10;
            this.buttonOdebrat.Text = "<    |   <<";
            this.buttonOdebrat.UseVisualStyleBackColor = true;
            this.buttonOdebrat.Click += new System.EventHandler(this.buttonOdebrat_Click);
            // 
            // buttonOdznacit
            // 
            this.buttonOdznacit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOdznacit.Location = new System.Drawing.Point(219, 144);
            this.buttonOdznacit.Name = "buttonOdznacit";
            this.buttonOdznacit.Size = new System.Drawing.Size(69, 23);
            this.buttonOdznacit.TabIndex = 11;
            this.buttonOdznacit.Text = "Odznačit";
            this.buttonOdznacit.UseVisualStyleBackColor = true;
            this.buttonOdznacit.Click += new System.EventHandler(this.buttonOdznacit_Click);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(705, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(125, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Průměrná rychlost (km/h)";
            // 
            // listBoxRychlost
            // 
            this.listBoxRychlost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxRychlost.FormattingEnabled = true;
            this.listBoxRychlost.HorizontalScrollbar = true;
            this.listBoxRychlost.Location = new System.Drawing.Point(708, 26);
            this.listBoxRychlost.Name = "listBoxRychlost";
            this.listBoxRychlost.Size = new System.Drawing.Size(120, 498);
            this.listBoxRychlost.TabIndex = 13;
            this.listBoxRychlost.SelectedIndexChanged += new System.EventHandler(this.listBoxRychlost_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(216, 239);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "Rychlost";
            // 
            // textBoxRychlost
            // 
            this.textBoxRychlost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRychlost.Location = new System.Drawing.Point(219, 255);
            this.textBoxRychlost.Name = "textBoxRychlost";
            this.textBoxRychlost.Size = new System.Drawing.Size(69, 20);
            this.textBoxRychlost.TabIndex = 15;
            this.textBoxRychlost.Text = "30";
            // 
            // buttonPridat
            // 
            this.buttonPridat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPridat.Location = new System.Drawing.Point(219, 281);
            this.buttonPridat.Name = "buttonPridat";
            this.buttonPridat.Size = new System.Drawing.Size(69, 23);
            this.buttonPridat.TabIndex = 0;
            this.buttonPridat.Text = "Přidat";
            this.buttonPridat.UseVisualStyleBackColor = true;
            this.buttonPridat.Click += new System.EventHandler(this.buttonPridat_Click);
            // 
            // buttonVymazat
            // 
            this.buttonVymazat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonVymazat.Location = new System.Drawing.Point(219, 173);
            this.buttonVymazat.Name = "buttonVymazat";
            this.buttonVymazat.Size = new System.Drawing.Size(69, 23);
            this.buttonVymazat.TabIndex = 17;
            this.buttonVymazat.Text = "Vymazat";
            this.buttonVymazat.UseVisualStyleBackColor = true;
            this.buttonVymazat.Click += new System.EventHandler(this.buttonVymazat_Click);
            // 
            // DefiniceSmeruDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonStorno;
            this.ClientSize = new System.Drawing.Size(839, 536);
            this.Controls.Add(this.buttonVymazat);
            this.Controls.Add(this.buttonPridat);
            this.Controls.Add(this.textBoxRychlost);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.listBoxRychlost);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonOdznacit);
            this.Controls.Add(this.buttonOdebrat);
            this.Controls.Add(this.buttonStorno);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonPridatCil);
            this.Controls.Add(this.buttonPridatPocatek);
            this.Controls.Add(this.listBoxCilovaKolej);
            this.Controls.Add(this.listBoxPocatecniKolej);
            this.Controls.Add(this.listBoxSeznamKoleji);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "DefiniceSmeruDialog";
            this.Text = "DefiniceSmeruDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Only ever null in this class, so Dispose skips its branch and just calls base.Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    
        public DefiniceSmeruDialog(Infrastruktura<PointF, double> infrastruktura)
        {
            InitializeComponent();
            // The designer size becomes the minimum, so the anchored lists can only grow.
            this.MinimumSize = this.Size;
            this.infrastruktura = infrastruktura;
            // The track list is sorted, so its indexes need not match the order of
            // infrastruktura.Koleje.
            listBoxSeznamKoleji.Items.AddRange(infrastruktura.Koleje.ToArray());
            // Each existing route adds one entry to all three lists, so they start with equal
            // length.
            foreach (var s in infrastruktura.Smery)
            {
                listBoxPocatecniKolej.Items.Add(s.Odkud);
                listBoxCilovaKolej.Items.Add(s.Kam);
                listBoxRychlost.Items.Add(s.PrumernaRychlost);
            }
            // The items stay Kolej objects and only their shown text comes from Oznaceni.
            // OnFormClosed relies on this when it casts the items back; the speed list has no
            // DisplayMember and shows each double as text.
            listBoxSeznamKoleji.DisplayMember = "Oznaceni";
            listBoxPocatecniKolej.DisplayMember = "Oznaceni";
            listBoxCilovaKolej.DisplayMember = "Oznaceni";
        }

        /// <summary>
        /// Adds the selected track as a new start at the end of the list. Nothing checks for
        /// duplicates, so the same track can start several routes, and with no track selected the
        /// click does nothing.
        /// </summary>
        private void buttonPridatPocatek_Click(object sender, EventArgs e)
        {
            if (listBoxSeznamKoleji.SelectedItem != null)
            {
                double rychlost;
                // Parsing follows the current culture. Text that does not parse adds nothing.
                if (double.TryParse(textBoxRychlost.Text, out rychlost))
                {
                    listBoxPocatecniKolej.Items.Add(listBoxSeznamKoleji.SelectedItem);
                    // The speed list is as long as the longer of the start and target lists. A
                    // start that pairs with an already listed target overwrites that row's speed.
                    // With 3 targets, 2 starts and 3 speeds, a new start lands at index 2 and
                    // replaces speed 2.
                    if (listBoxRychlost.Items.Count < listBoxPocatecniKolej.Items.Count)
                    {
                        listBoxRychlost.Items.Add(rychlost);
                    }
                    else
                    {
                        listBoxRychlost.Items[listBoxPocatecniKolej.Items.Count - 1] = rychlost;
                    }
                }
                else
                {
                    MessageBox.Show("Není nastavena rychlost.", "Chyba v zadávání rychlosti", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Adds the selected track as the next target, which pairs with the start at the same index
        /// once one exists.
        /// </summary>
        private void buttonPridatCil_Click(object sender, EventArgs e)
        {
            if (listBoxSeznamKoleji.SelectedItem != null)
            {
                double rychlost;
                if (double.TryParse(textBoxRychlost.Text, out rychlost))
                {
                    listBoxCilovaKolej.Items.Add(listBoxSeznamKoleji.SelectedItem);
                    // Same rule as for starts, mirrored for targets.
                    if (listBoxRychlost.Items.Count < listBoxCilovaKolej.Items.Count)
                    {
                        listBoxRychlost.Items.Add(rychlost);
                    }
                    else
                    {
                        listBoxRychlost.Items[listBoxCilovaKolej.Items.Count - 1] = rychlost;
                    }
                }
                else
                {
                    MessageBox.Show("Není nastavena rychlost.", "Chyba v zadávání rychlosti", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private void buttonOdebrat_Click(object sender, EventArgs e)
        {
            int indP = listBoxPocatecniKolej.SelectedIndex;
            int indC = listBoxCilovaKolej.SelectedIndex;
            // A start selection wins. Selecting a target also selects the start at the same index
            // when one exists, so the second branch only removes a target lying past the end of
            // the start list.
            if (indP >= 0)
            {
                listBoxPocatecniKolej.Items.RemoveAt(indP);
                if (indP < listBoxCilovaKolej.Items.Count)
                {
                    listBoxCilovaKolej.Items.RemoveAt(indP);
                }
                // The speed list is never shorter than the start list, so indP is valid here.
                // Removing the same index from every list keeps later rows paired.
                listBoxRychlost.Items.RemoveAt(indP);
            }
            else if (indC >= 0)
            {
                // The speed list is at least as long as the target list, so indC is also a valid
                // speed index.
                listBoxCilovaKolej.Items.RemoveAt(indC);
                listBoxRychlost.Items.RemoveAt(indC);
            }
        }

        /// <summary>
        /// With nothing selected in the pairing lists, buttonOdebrat and buttonPridat both do
        /// nothing.
        /// </summary>
        private void buttonOdznacit_Click(object sender, EventArgs e)
        {
            listBoxSeznamKoleji.SelectedIndex = -1;
            listBoxPocatecniKolej.SelectedIndex = -1;
            listBoxCilovaKolej.SelectedIndex = -1;
            listBoxRychlost.SelectedIndex = -1;
        }

        /// <summary>
        /// Selecting a start row also selects the target and speed at that index. Assigning
        /// SelectedIndex on the other lists runs their handlers as well, and for a row present in
        /// all three lists they all assign that same row.
        /// </summary>
        private void listBoxPocatecniKolej_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxPocatecniKolej.SelectedIndex >= 0 && listBoxPocatecniKolej.SelectedIndex < listBoxCilovaKolej.Items.Count)
            {
                listBoxCilovaKolej.SelectedIndex = listBoxPocatecniKolej.SelectedIndex;
            }
            else
            {
                listBoxCilovaKolej.SelectedIndex = -1;                
            }
            // Valid for the same reason: the speed list covers every start index, and -1 clears
            // it.
            listBoxRychlost.SelectedIndex = listBoxPocatecniKolej.SelectedIndex;
        }

        private void listBoxCilovaKolej_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A target cleared by another list's handler leaves the other selections as they are.
            if (listBoxCilovaKolej.SelectedIndex < 0) return;
            if (listBoxCilovaKolej.SelectedIndex >= 0 && listBoxCilovaKolej.SelectedIndex < listBoxPocatecniKolej.Items.Count)
            {
                listBoxPocatecniKolej.SelectedIndex = listBoxCilovaKolej.SelectedIndex;
            }
            else
            {
                listBoxPocatecniKolej.SelectedIndex = -1;
            }
            listBoxRychlost.SelectedIndex = listBoxCilovaKolej.SelectedIndex;
        }

        /// <summary>
        /// Clicking a speed row points the start and target lists at the same index, and a list too
        /// short to have that row loses its selection instead. For example, with 2 starts, 3
        /// targets and 3 speeds, speed row 2 has a target but no start.
        /// </summary>
        private void listBoxRychlost_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxRychlost.SelectedIndex >= 0 && listBoxRychlost.SelectedIndex < listBoxPocatecniKolej.Items.Count)
            {
                listBoxPocatecniKolej.SelectedIndex = listBoxRychlost.SelectedIndex;
            }
            else
            {
                listBoxPocatecniKolej.SelectedIndex = -1;
            }
            if (listBoxRychlost.SelectedIndex >= 0 && listBoxRychlost.SelectedIndex < listBoxCilovaKolej.Items.Count)
            {
                listBoxCilovaKolej.SelectedIndex = listBoxRychlost.SelectedIndex;
            }
            else
            {
                listBoxCilovaKolej.SelectedIndex = -1;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
 	        base.OnFormClosing(e);
            // Only an OK close that is not already cancelled is checked. Storno closes without
            // validation.
            if (DialogResult==DialogResult.OK && !e.Cancel)
            {
                // Cancel is set first and cleared only when both checks pass, so each warning
                // keeps the dialog open with the user's rows intact.
                e.Cancel = true;
                // Every start needs a target. With equal counts, the speed list has exactly that
                // many entries too.
                if (listBoxPocatecniKolej.Items.Count == 0 || listBoxCilovaKolej.Items.Count == 0)
                {
                    MessageBox.Show("Musí být definována alespoň jedna dvojice.", "Pozor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (listBoxPocatecniKolej.Items.Count != listBoxCilovaKolej.Items.Count)
                {
                    MessageBox.Show("Musí být definována všechny dvojice.", "Pozor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else e.Cancel = false;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
 	        base.OnFormClosed(e);
            if (DialogResult == DialogResult.OK)
            {
                // The old routes are dropped and rebuilt in list order. A cancelled dialog leaves
                // infrastruktura untouched.
                infrastruktura.SmazatSmery();
                // After the OK checks the start and target counts are equal, and the speed list,
                // as long as the longer of the two, has the same count, so i is valid in all three
                // lists. The casts expect Kolej items and boxed double speeds, which is what the
                // add buttons put in.
                for (int i = 0; i < listBoxPocatecniKolej.Items.Count; i++)
                {
                    infrastruktura.PridatSmer((Kolej<PointF, double>)listBoxPocatecniKolej.Items[i],
                                              (Kolej<PointF, double>)listBoxCilovaKolej.Items[i],
                                              (double)listBoxRychlost.Items[i]);
                }
            }
        }

        private void buttonVymazat_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Opravdu smazat všechny položky?", "Smazání", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Only the pairing lists are cleared; infrastruktura changes only on OK.
                listBoxPocatecniKolej.Items.Clear();
                listBoxCilovaKolej.Items.Clear();
                listBoxRychlost.Items.Clear();
            }
        }

        private void buttonPridat_Click(object sender, EventArgs e)
        {
            double rychlost = 0;
            // Unlike the track add buttons, a speed that fails to parse is ignored here without
            // any message.
            if (double.TryParse(textBoxRychlost.Text, out rychlost))
            {
                // Only rewrites the speed of the selected row and never adds one. A start
                // selection wins over a target selection.
                if (listBoxPocatecniKolej.SelectedIndex >= 0)
                {
                    // The speed list is never shorter than the start list, so a selected start
                    // index is always a valid speed index.
                    listBoxRychlost.Items[listBoxPocatecniKolej.SelectedIndex] = rychlost;
                }
                else if (listBoxCilovaKolej.SelectedIndex >= 0)
                {
                    // The speed list also covers every target index.
                    listBoxRychlost.Items[listBoxCilovaKolej.SelectedIndex] = rychlost;
                }
            }
        }
    }
}
