using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SimulacniJadro;

namespace SimVlakovehoNadrazi
{
	public class FormAktVypisuVlaku : Form
	{
		//pro aktualizaci obsahu ListBoxu z jiného threadu je potřeba delegát
		private delegate void updateListBoxDelegate(String ret);
		private delegate void clearListBoxDelegate();

		private System.Windows.Forms.ListBox listBoxSeznam;
		private System.ComponentModel.IContainer components = null;

		public FormAktVypisuVlaku()
		{
			InitializeComponent();
		}

		public void VypisSeznamuVlaku(IEnumerable<Vlak<PointF, double>> vlaky, DateTime aktCas)
		{
			// Clearing first means the list holds only the current snapshot; clear and each add
			// are marshalled separately, so calls from two threads could interleave.
			SmazObsah();			
			
			VypisPolozku("Čas aktualizace: " + aktCas.ToLongTimeString());

			// An empty sequence leaves just the update-time line.
			foreach (Vlak<PointF, double> vlak in vlaky)
			{
				VypisPolozku(vlak.Druh + " " + vlak.CisloVlaku + " " + vlak.Nazev);
			}
		}

		private void VypisPolozku(String ret)
		{
			// Called off the UI thread, this re-enters itself through Invoke and blocks until the
			// UI thread has added the item.
			if (this.listBoxSeznam.InvokeRequired)
			{
				//metoda je volana z jineho threadu, je nutno delegovat
				updateListBoxDelegate udelegat = new updateListBoxDelegate(this.VypisPolozku);
				//ListBox.Invoke vykona delegata v kontextu vlakna ListBoxu
				this.listBoxSeznam.Invoke(udelegat, new object[] { ret });
			}
			else
			{
				this.listBoxSeznam.Items.Add(ret);
			}
		}

		//Smaže obsah ListBoxu, přistupuje-li se do komponenty z jiného vlákna, je nutné zavolat metodu přes delegáta, jinak dojde k vyvolání výjimky
		private void SmazObsah()
		{
			if (this.listBoxSeznam.InvokeRequired)
			{
				//metoda je volana z jineho threadu, je nutno delegovat
				clearListBoxDelegate cdelegat = new clearListBoxDelegate(this.SmazObsah);
				//ListBox.Invoke vykona delegata v kontextu vlakna ListBoxu
				this.listBoxSeznam.Invoke(cdelegat);
			}
			else
			{
				this.listBoxSeznam.Items.Clear();
			}
		}

		//pokud je při zavírání důvodem zavírání rodičovského MDI okna, zavře se okno, v opačném případě se pouze minimalizuje a tím skryje
		private void FormAktVypisuVlaku_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only MDI parent shutdown really closes the form; any other close just minimizes it,
			// so the instance and its list survive.
			if (e.CloseReason != CloseReason.MdiFormClosing)
			{
				this.WindowState = FormWindowState.Minimized;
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
			this.listBoxSeznam = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// listBoxSeznam
			// 
			this.listBoxSeznam.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxSeznam.FormattingEnabled = true;
			this.listBoxSeznam.Location = new System.Drawing.Point(12, 12);
			this.listBoxSeznam.Name = "listBoxSeznam";
			this.listBoxSeznam.Size = new System.Drawing.Size(268, 238);
			this.listBoxSeznam.TabIndex = 0;
			// 
			// FormAktVypisuVlaku
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.listBoxSeznam);
			this.Name = "FormAktVypisuVlaku";
			this.ShowIcon = false;
			this.Text = "Seznam vlaků v systému";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAktVypisuVlaku_FormClosing);
			this.ResumeLayout(false);
		}
	}
}
