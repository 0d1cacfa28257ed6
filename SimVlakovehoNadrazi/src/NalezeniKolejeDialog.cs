/*
 * Shows a train's details and lets the user pick a replacement for a track that could not be
 * assigned. The constructor fills the train list and offers as candidates each unoccupied
 * destination of the infrastructure's directions whose origin has the same label as the train's
 * arrival track. OnFormClosing holds the dialog open until a track is chosen with OK, and
 * OnFormClosed then stores the selection in Kolej so it can be read after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SimulacniJadro;

namespace SimVlakovehoNadrazi
{
    public class NalezeniKolejeDialog : Form
    {
        private Label labelVlak;
        private ListBox listBoxVlak;
        private Label labelNepridelenaKolej;
        private Label labelNovaKolej;
        private ListBox listBoxNovaKolej;
        private Button buttonOK;

        private Kolej<PointF, double> kolej;
        /// <summary>
        /// Null until the dialog closes; OnFormClosed overwrites it with the list selection.
        /// </summary>
        public Kolej<PointF, double> Kolej { get { return kolej; } set { kolej = value; } }

        public NalezeniKolejeDialog(Infrastruktura<PointF, double> infrastruktura, Vlak<PointF, double> vlak, Kolej<PointF, double> nepridelenaKolej)
        {
            InitializeComponent();
            listBoxVlak.Items.Add("Číslo vlaku: " + vlak.CisloVlaku);
            listBoxVlak.Items.Add("Druh: " + vlak.Druh);
            listBoxVlak.Items.Add("Název: " + vlak.Nazev);
            listBoxVlak.Items.Add("Příjezd: " + vlak.Prijezd);
            listBoxVlak.Items.Add("Odjezd: " + vlak.Odjezd);
            listBoxVlak.Items.Add("Skutečný příjezd: " + vlak.SkutecnyPrijezd);
            listBoxVlak.Items.Add("Kolej: " + vlak.Kolej.Oznaceni);
            listBoxVlak.Items.Add("Prijezdová kolej: " + vlak.PrijezdovaKolej);
            listBoxVlak.Items.Add("Odjezdová kolej: " + vlak.OdjezdovaKolej);
            listBoxVlak.Items.Add("Délka: " + vlak.Delka);
            // Appends the unassigned track's label to the caption already set in the designer.
            labelNepridelenaKolej.Text=labelNepridelenaKolej.Text+" "+nepridelenaKolej.Oznaceni;
            foreach (var s in infrastruktura.Smery)
            {
                // Tracks are matched by label rather than by object identity; a destination
                // reached by several matching directions is listed once per direction.
                if (s.Odkud.Oznaceni.Equals(vlak.PrijezdovaKolej.Oznaceni))
                    if(!s.Kam.Obsazena)
                        listBoxNovaKolej.Items.Add(s.Kam);
            }
            // The list shows each track's label but holds the track objects, which is what lets
            // OnFormClosed cast the selection back to a track.
            listBoxNovaKolej.DisplayMember = "Oznaceni";
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // While there is a track to choose, every close is refused unless it comes from OK
            // with a track selected; with an empty list the dialog closes without a track.
            e.Cancel = listBoxNovaKolej.Items.Count > 0;
            // DialogResult is OK only when buttonOK closed the form; with two tracks listed and
            // none selected, OK shows the error and the dialog stays open.
            if (e.Cancel && DialogResult == DialogResult.OK)
            {
                if (listBoxNovaKolej.SelectedItem == null)
                {
                    MessageBox.Show("Není vybrána nová kolej.", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else e.Cancel = false;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // This runs only after a close that was not cancelled, so Kolej holds the chosen
            // track, or null when there was none to choose.
            Kolej = (Kolej<PointF, double>)listBoxNovaKolej.SelectedItem;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.labelVlak = new System.Windows.Forms.Label();
            this.listBoxVlak = new System.Windows.Forms.ListBox();
            this.labelNepridelenaKolej = new System.Windows.Forms.Label();
            this.labelNovaKolej = new System.Windows.Forms.Label();
            this.listBoxNovaKolej = new System.Windows.Forms.ListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelVlak
            // 
            this.labelVlak.AutoSize = true;
            this.labelVlak.Location = new System.Drawing.Point(13, 13);
            this.labelVlak.Name = "labelVlak";
            this.labelVlak.Size = new System.Drawing.Size(28, 13);
            this.labelVlak.TabIndex = 0;
            this.labelVlak.Text = "Vlak";
            // 
            // listBoxVlak
            // 
            this.listBoxVlak.FormattingEnabled = true;
            this.listBoxVlak.HorizontalScrollbar = true;
            this.listBoxVlak.Location = new System.Drawing.Point(13, 30);
            this.listBoxVlak.Name = "listBoxVlak";
            this.listBoxVlak.Size = new System.Drawing.Size(267, 108);
            this.listBoxVlak.TabIndex = 1;
            // 
            // labelNepridelenaKolej
            // 
            this.labelNepridelenaKolej.AutoSize = true;
            this.labelNepridelenaKolej.Location = new System.Drawing.Point(13, 145);
            this.labelNepridelenaKolej.Name = "labelNepridelenaKolej";
            this.labelNepridelenaKolej.Size = new System.Drawing.Size(93, 13);
            this.labelNepridelenaKolej.TabIndex = 2;
            this.labelNepridelenaKolej.Text = "Nepřidělená kolej:";
            // 
            // labelNovaKolej
            // 
            this.labelNovaKolej.AutoSize = true;
            this.labelNovaKolej.Location = new System.Drawing.Point(13, 171);
            this.labelNovaKolej.Name = "labelNovaKolej";
            this.labelNovaKolej.Size = new System.Drawing.Size(96, 13);
            this.labelNovaKolej.TabIndex = 3;
            this.labelNovaKolej.Text = "Nová kolej (vybrat)";
            // 
            // listBoxNovaKolej
            // 
            this.listBoxNovaKolej.FormattingEnabled = true;
            this.listBoxNovaKolej.Location = new System.Drawing.Point(13, 188);
            this.listBoxNovaKolej.Name = "listBoxNovaKolej";
            this.listBoxNovaKolej.Size = new System.Drawing.Size(267, 173);
            this.listBoxNovaKolej.Sorted = true;
            this.listBoxNovaKolej.TabIndex = 4;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(205, 159);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // NalezeniKolejeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 371);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listBoxNovaKolej);
            this.Controls.Add(this.labelNovaKolej);
            this.Controls.Add(this.labelNepridelenaKolej);
            this.Controls.Add(this.listBoxVlak);
            this.Controls.Add(this.labelVlak);
            this.Name = "NalezeniKolejeDialog";
            this.Text = "NalezeniKolejeDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
