using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AnimacniJadroLib;

namespace SimVlakovehoNadrazi
{
	public class FormHodiny : Form
	{
		//pro aktualizaci labelu s časem z jiného threadu je potřeba delegát
		private delegate void updateLabelTextDelegate(String ret); 

		private static FormHodiny formHodiny = null;
		//v aktualCasu je uložen aktuální simulační čas, do objektu typu DateTime je uložena jak aktuální hodina, tak aktuální datum
		private DateTime aktualCas;

		private System.Windows.Forms.Label labelCas;
		private System.ComponentModel.IContainer components = null;

		private FormHodiny()
		{
			InitializeComponent();
			//nastavení simulačního času ze souboru settings - simulační čas totiž nemusí začínat v půlnoci!!
			aktualCas = Properties.Settings.Default.PocatekSimulace;
            // The label reads day, month, weekday, time, e.g. "3. 5. Pá 14:30:00" with the time in
            // the current culture's long format; the year is not shown.
            this.VypisCasu(aktualCas.Day + ". " + aktualCas.Month + ". " + this.DenVTydnu(aktualCas.DayOfWeek) + " " + aktualCas.ToLongTimeString());
		}

		public static FormHodiny GetOknoHodin()
		{
			// A closed form is disposed, so a fresh one is created and its time restarts from the
			// settings value.
			if (formHodiny == null || formHodiny.IsDisposed) //this okno have not been created yet or was closed
			{
				formHodiny = new FormHodiny();
			}
			return formHodiny;
		}

		//metoda vracející aktuální simulační čas
		public DateTime VratAktualniCas()
		{
			return this.aktualCas;
		}

		//metoda nastavující simulační čas z jiného vlákna - z vlákna RizeniProgramu (v metodě Hod())
		public void NastavAktualniCas(DateTime cas)
		{
			// The field is written on the caller's thread with no lock, so VratAktualniCas from
			// another thread sees whichever value was stored last.
			this.aktualCas = cas;

            this.VypisCasu(aktualCas.Day + ". " + aktualCas.Month + ". " + this.DenVTydnu(aktualCas.DayOfWeek) + " " + aktualCas.ToLongTimeString());
		}

		//metoda vracející dny v týdnu v českém jazyce podle enum-u DateTime.DayOfWeek
		private string DenVTydnu(DayOfWeek den)
		{
			switch (den)
			{
				case DayOfWeek.Friday:
					return "Pá";
				case DayOfWeek.Monday:
					return "Po";
				case DayOfWeek.Saturday:
					return "So";
				case DayOfWeek.Sunday:
					return "Ne";
				case DayOfWeek.Thursday:
					return "Čt";
				case DayOfWeek.Tuesday:
					return "Út";
				case DayOfWeek.Wednesday:
					return "St";
				// Unreachable for defined DayOfWeek values; an out-of-range cast yields no weekday
				// text.
				default:
					return "";
			}
		}
		
		//vypíše aktuální simulační čas na form  
		private void VypisCasu(String retCasu)
		{
			// Invoke waits for the UI thread, so the simulation thread stalls until the label is
			// repainted.
			if (this.labelCas.InvokeRequired)
			{
				//metoda je volana z jineho threadu, je nutno delegovat
				updateLabelTextDelegate udelegat = new updateLabelTextDelegate(this.VypisCasu);
				//Label.Invoke vykona delegata v kontextu vlakna Labelu
				this.labelCas.Invoke(udelegat, new object[] { retCasu });
			}
			else
			{
				//toto vykona vlakno Labelu 
				this.labelCas.Text = retCasu;
			}
		}

		//pokud běží animace, zavření okna hodin se zruší
		private void FormHodiny_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing is refused for every close reason while the animation runs, including
			// application shutdown.
			if (RizeniProgramu.GetInstance().beziAnimace)
			{
				e.Cancel = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelCas = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelCas
			// 
			this.labelCas.AutoSize = true;
			this.labelCas.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelCas.Location = new System.Drawing.Point(12, 9);
			this.labelCas.Name = "labelCas";
			this.labelCas.Size = new System.Drawing.Size(57, 20);
			this.labelCas.TabIndex = 0;
			this.labelCas.Text = "label1";
			// 
			// FormHodiny
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(181, 33);
			this.Controls.Add(this.labelCas);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormHodiny";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Simulační čas";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormHodiny_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
