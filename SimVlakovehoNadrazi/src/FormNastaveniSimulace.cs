/*
 * Edits the simulation settings in one dialog. The constructor loads stored values into the
 * controls from Settings.Default and SettingsBarev.Default, and the animation choice from
 * RozhraniAnimace. The handlers change only the controls, and nothing is written back until OK is
 * pressed. Each colour is held as a panel's BackColor and picked through one shared ColorDialog.
 * Start and end times are split across a date picker plus hour and minute spinners, and any change
 * to one of these recomputes the run length label. OK checks the range, saves both settings
 * stores, pushes the colours and animation flag into the animation core, redraws the main window
 * and closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using SimVlakovehoNadrazi.Properties;

namespace SimVlakovehoNadrazi {
	public class FormNastaveniSimulace : Form
	{
		private System.Windows.Forms.Label labelUlozeniVlaku;
		private System.Windows.Forms.TextBox textBoxMistoUlozVlaku;
		private System.Windows.Forms.Button buttonZmenitMistoUlozVlaku;
		private System.Windows.Forms.GroupBox groupBoxNastaveniBarev;
		private System.Windows.Forms.Panel panelKoleji;
		private System.Windows.Forms.Panel panelNast;
		private System.Windows.Forms.Panel panelPozadi;
		private System.Windows.Forms.Button buttonNast;
		private System.Windows.Forms.Button buttonKoleji;
		private System.Windows.Forms.Button buttonPozadi;
		private System.Windows.Forms.Label labelNast;
		private System.Windows.Forms.Label labelKoleji;
		private System.Windows.Forms.Label labelPozadi;
		/// <summary>
		/// Shared by all six colour buttons. Each handler sets its Color from its own swatch before
		/// showing it, so no earlier choice carries over between swatches.
		/// </summary>
		private System.Windows.Forms.ColorDialog colorDialog;
		private System.Windows.Forms.Label labelObsazkoleji;
		private System.Windows.Forms.Panel panelObsazKoleji;
		private System.Windows.Forms.Button buttonObsazKoleji;
		private System.Windows.Forms.Button buttonRezerKoleji;
		private System.Windows.Forms.Panel panelRezerKoleji;
		private System.Windows.Forms.Label labelRezerKoleji;
		private System.Windows.Forms.GroupBox groupBoxCasu;
		private System.Windows.Forms.DateTimePicker dateTimePickerPocatekSimulace;
		private System.Windows.Forms.Label labelKonecSimulace;
		private System.Windows.Forms.Label labelPocatekSimulace;
		private System.Windows.Forms.DateTimePicker dateTimePickerKonecSimulace;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label labelDobaSimulace;
		private System.Windows.Forms.Button buttonOKCasu;
		private System.Windows.Forms.GroupBox groupBoxOstatniNastaveni;
		private System.Windows.Forms.RadioButton radioButtonAnimaceNe;
		/// <summary>
		/// Only the Ano radio has a CheckedChanged handler wired. Selecting Ne fires nothing in
		/// this form, because Ano's handler acts only when Ano becomes checked.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButtonAnimaceAno;
		private System.Windows.Forms.Label labelVolbaAnimace;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Label labelNastaveniSmeru;
		private System.Windows.Forms.Button buttonNastaveniSmeru;
		private System.Windows.Forms.Label labelDobaPostaveniCesty;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label labelObrysVlaku;
		private System.Windows.Forms.Button buttonObrysuVlaku;
		private System.Windows.Forms.Panel panelObrysuVlaku;
		/// <summary>
		/// Used only for choosing the log folder. The file name inside that folder is appended by
		/// its handler.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.Label labelUlozitLog;
		private System.Windows.Forms.TextBox textBoxMistoUlozeniLog;
		private System.Windows.Forms.Button buttonZmenitLogSoubor;
		private System.Windows.Forms.CheckBox checkBoxIsLogSoubor;
		/// <summary>
		/// The four time spinners allow 0 to 23 for hours and 0 to 59 for minutes. These limits are
		/// set in InitializeComponent, and the Vrat getters rely on them to build a valid DateTime.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownPocHodina;
		private System.Windows.Forms.NumericUpDown numericUpDownKonMinuta;
		private System.Windows.Forms.NumericUpDown numericUpDownKonHodina;
		private System.Windows.Forms.NumericUpDown numericUpDownPocMinuta;
		private System.Windows.Forms.NumericUpDown numericUpDownSekundyDobaStaveni;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Checked is loaded from and stored to SimulaceSVypisem, and the animation handlers can
		/// force it on.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxBezVypisu;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent must run first, because every following line reads or writes
		/// controls that it creates.
		/// </summary>
		public FormNastaveniSimulace() {
			InitializeComponent();
			// The stored colours seed the swatches, and the colour handlers and OK later read them
			// back from the panels.
			this.panelPozadi.BackColor = SettingsBarev.Default.BarvaPozadi;
			this.panelKoleji.BackColor = SettingsBarev.Default.BarvaKoleji;
			this.panelNast.BackColor = SettingsBarev.Default.BarvaNastupist;
			this.panelRezerKoleji.BackColor = SettingsBarev.Default.BarvaRezerKoleji;
			this.panelObsazKoleji.BackColor = SettingsBarev.Default.BarvaObsazKoleji;
			this.panelObrysuVlaku.BackColor = SettingsBarev.Default.BravaObrysVlaku;
			// Start is loaded before end, so the label passes through mixed values. A set that
			// leaves a control unchanged raises no event, but that control already holds its final
			// value, so the last recompute sees the stored range.
			NastavPocatekSimulace(Settings.Default.PocatekSimulace);
			NastavKonecSimulace(Settings.Default.KonecSimulace);
			// This spinner has no ValueChanged handler, so loading it does not touch the length
			// label.
			NastavDobuPostaveniCesty(Settings.Default.DobaPostaveniCesty);
			
			// Select on the Ano radio raises its CheckedChanged, which forces the output box on;
			// the next line then overwrites that with the stored value.
			if (AnimacniJadroLib.RozhraniAnimace.ZobrazovatAnimace)
				this.radioButtonAnimaceAno.Select();
			else
				this.radioButtonAnimaceNe.Select();
			// The box is loaded from SimulaceSVypisem, while the animation choice comes from the
			// running RozhraniAnimace state rather than from Settings.Default.SimulaceSAnimaci.
			this.checkBoxBezVypisu.Checked = Settings.Default.SimulaceSVypisem;
			// Paths are copied into the boxes as stored, and OK saves whatever text is there.
			this.textBoxMistoUlozVlaku.Text = Settings.Default.SouborSVlaky;
			this.textBoxMistoUlozeniLog.Text = Settings.Default.SouborLog;
			this.checkBoxIsLogSoubor.Checked = Settings.Default.VytvoritLogSoubor;
		}

		private void buttonPozadi_Click(object sender, EventArgs e){
			// The picker opens on the current swatch colour, and only OK writes back to the
			// swatch. Settings change only when the main OK is pressed.
			this.colorDialog.Color = this.panelPozadi.BackColor;
			DialogResult result = this.colorDialog.ShowDialog();
			if(result == DialogResult.OK){
				this.panelPozadi.BackColor = colorDialog.Color;
			}
		}

		/// <summary>
		/// Same preview-then-commit pattern as the background swatch, applied to the track colour.
		/// </summary>
		private void buttonKoleji_Click(object sender, EventArgs e) {
			this.colorDialog.Color = this.panelKoleji.BackColor;
			DialogResult result = this.colorDialog.ShowDialog();
			if (result == DialogResult.OK) {
				this.panelKoleji.BackColor = colorDialog.Color;
			}
		}

		/// <summary>
		/// Same pattern for the platform colour swatch.
		/// </summary>
		private void buttonNast_Click(object sender, EventArgs e) {
			this.colorDialog.Color = this.panelNast.BackColor;
			DialogResult result = this.colorDialog.ShowDialog();
			if (result == DialogResult.OK) {
				this.panelNast.BackColor = colorDialog.Color;
			}
		}

		/// <summary>
		/// Setting the picker and spinners raises their ValueChanged handlers, which recompute the
		/// run length from the controls while they are only partly updated. The last update wins.
		/// </summary>
		private void NastavPocatekSimulace(DateTime dateTime){
			this.dateTimePickerPocatekSimulace.Value = dateTime;
			// Hour and Minute of any DateTime are always 0 to 23 and 0 to 59, so these assignments
			// stay inside the spinner ranges.
			this.numericUpDownPocHodina.Value = dateTime.Hour;
			this.numericUpDownPocMinuta.Value = dateTime.Minute;
		}
		/// <summary>
		/// Mirrors NastavPocatekSimulace for the end controls. Its picker and spinners raise the
		/// same recompute handlers.
		/// </summary>
		private void NastavKonecSimulace(DateTime dateTime){
			this.dateTimePickerKonecSimulace.Value = dateTime;
			this.numericUpDownKonHodina.Value = dateTime.Hour;
			this.numericUpDownKonMinuta.Value = dateTime.Minute;
		}

		private void NastavDobuPostaveniCesty(TimeSpan timeSpan){
			// Truncates to whole seconds, e.g. 45.9 s becomes 45. The control's range is 0 to 120,
			// so a stored value outside it makes setting Value throw from the constructor.
			this.numericUpDownSekundyDobaStaveni.Value = (int)timeSpan.TotalSeconds;
		}

		/// <summary>
		/// The date comes from the picker and the hour and minute from the spinners, and the
		/// picker's own time of day is ignored. Seconds are always 0.
		/// </summary>
		private DateTime VratPocatekSimulace(){
			// For example, a picker on 3 May with spinners at 8 and 5 gives 3 May 08:05:00,
			// whatever time the picker itself holds.
			return new DateTime(this.dateTimePickerPocatekSimulace.Value.Year
			, this.dateTimePickerPocatekSimulace.Value.Month, this.dateTimePickerPocatekSimulace.Value.Day
			, (int)this.numericUpDownPocHodina.Value, (int)this.numericUpDownPocMinuta.Value, 0);
		}
		private DateTime VratKonecSimulace(){
			return new DateTime(this.dateTimePickerKonecSimulace.Value.Year
			, this.dateTimePickerKonecSimulace.Value.Month, this.dateTimePickerKonecSimulace.Value.Day
			, (int)this.numericUpDownKonHodina.Value, (int)this.numericUpDownKonMinuta.Value, 0);
		}
		private TimeSpan VratDobuPostaveniCesty(){
			// Fallback of 45 s for when the spinner does not exist, for example if this is called
			// before InitializeComponent.
			if (this.numericUpDownSekundyDobaStaveni == null)
				return new TimeSpan(0, 0, 45);
			// For example, a spinner at 45 gives 00:00:45. The cast takes the decimal Value as
			// whole seconds.
			return new TimeSpan(0, 0, (int)this.numericUpDownSekundyDobaStaveni.Value);
		}

		/// <summary>
		/// Formats the length as "[d d ]hh:mm". For example, from 8:05 on day 1 to 10:30 on day 2
		/// the result is "Doba simulace: 1 d 02:25". When end is before start the length is shown
		/// with a minus sign, e.g. "Doba simulace: -1 d 02:25".
		/// </summary>
		private void SpocitejDobuSimulace(DateTime pocatek, DateTime konec){
			// Both inputs have zero seconds, so the difference is always a whole number of
			// minutes.
			TimeSpan dobaSimulace = konec - pocatek;
			String retezec = "Doba simulace: ";
			// The span is negated because the components of a negative TimeSpan are themselves
			// negative. Without it, -2 h 25 min would print as "0-2:0-25" instead of "-02:25".
			if (dobaSimulace < TimeSpan.Zero)
			{
				retezec += "-";
				dobaSimulace = dobaSimulace.Negate();
			}
			// The days part is shown only when it is positive; a run under 24 h shows just hh:mm.
			if (dobaSimulace.Days > 0)
				retezec += dobaSimulace.Days + " d ";
			// The manual padding gives two digits. Hours is 0 to 23 here because whole days are
			// split off into Days.
			if(dobaSimulace.Hours < 10)
				retezec += "0" + dobaSimulace.Hours;
			else
				retezec += dobaSimulace.Hours;
			retezec += ":";
			if(dobaSimulace.Minutes < 10)
				retezec += "0" + dobaSimulace.Minutes;
			else
				retezec += dobaSimulace.Minutes;
			this.labelDobaSimulace.Text = retezec;
		}

		/// <summary>
		/// Both pickers recompute from all four time sources, not just the control that changed, so
		/// the label always reflects the full current state.
		/// </summary>
		private void dateTimePickerPocatekSimulace_ValueChanged(object sender, EventArgs e){
			SpocitejDobuSimulace(VratPocatekSimulace(), VratKonecSimulace());
		}

		private void dateTimePickerKonecSimulace_ValueChanged(object sender, EventArgs e){
			SpocitejDobuSimulace(VratPocatekSimulace(), VratKonecSimulace());
		}

		private void buttonOKCasu_Click(object sender, EventArgs e){
			// Equal start and end times pass this check and give a run length of zero.
			if(VratKonecSimulace() < VratPocatekSimulace()){
				MessageBox.Show("Nemůže konec simluce nastat dřív než začátek simulace!", "Varovaní", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The getters are called again rather than reused, so start and end are rebuilt from
			// the controls with seconds set to 0.
			Settings.Default.PocatekSimulace = VratPocatekSimulace();
			Settings.Default.KonecSimulace = VratKonecSimulace();
			// The animation choice is stored from the Ano radio, and Ne is implied when Ano is
			// unchecked.
			Settings.Default.SimulaceSAnimaci = this.radioButtonAnimaceAno.Checked;
			Settings.Default.SimulaceSVypisem = this.checkBoxBezVypisu.Checked;
			Settings.Default.SouborSVlaky = this.textBoxMistoUlozVlaku.Text;
			// Once the form is built the spinner exists, so this stores the spinner's seconds and
			// not the 45 s fallback.
			Settings.Default.DobaPostaveniCesty = this.VratDobuPostaveniCesty();
			Settings.Default.VytvoritLogSoubor = checkBoxIsLogSoubor.Checked;
			Settings.Default.SouborLog = textBoxMistoUlozeniLog.Text;
			// General settings are saved before colours. If the colour save throws, the time, file
			// and log values are already stored.
			Settings.Default.Save();

			// The panels' BackColor values are the colours the user accepted in the picker.
			// Cancelled picks never reached them.
			SettingsBarev.Default.BarvaPozadi = this.panelPozadi.BackColor;
			SettingsBarev.Default.BarvaKoleji = this.panelKoleji.BackColor;
			SettingsBarev.Default.BarvaNastupist = this.panelNast.BackColor;
			SettingsBarev.Default.BarvaRezerKoleji = this.panelRezerKoleji.BackColor;
			SettingsBarev.Default.BarvaObsazKoleji = this.panelObsazKoleji.BackColor;
			SettingsBarev.Default.BravaObrysVlaku = this.panelObrysuVlaku.BackColor;
			SettingsBarev.Default.Save();

			// The animation core receives the same colours that were just saved, so the redraw
			// below shows them without reloading settings.
			AnimacniJadroLib.RozhraniAnimace.BarvaPozadi = this.panelPozadi.BackColor;
			AnimacniJadroLib.RozhraniAnimace.BarvaKoleji = this.panelKoleji.BackColor;
			AnimacniJadroLib.RozhraniAnimace.BarvaNastupist = this.panelNast.BackColor;
			AnimacniJadroLib.RozhraniAnimace.BarvaRezerCesty = this.panelRezerKoleji.BackColor;
			AnimacniJadroLib.RozhraniAnimace.BarvaObsazCesty = this.panelObsazKoleji.BackColor;
			AnimacniJadroLib.RozhraniAnimace.BarvaObrysZpozVlaku = this.panelObrysuVlaku.BackColor;
			// The constructor reads this same flag the next time the form opens, so the radio
			// choice carries over through the animation core.
			AnimacniJadroLib.RozhraniAnimace.ZobrazovatAnimace = this.radioButtonAnimaceAno.Checked;

			// Redraw and close happen only after a valid save; an invalid range returns earlier
			// and leaves the dialog open.
			FormHlavni.GetFormHlavni().PrekresliOknoSim();
			this.Close();
		}

		/// <summary>
		/// Same pattern for the occupied-route swatch, which is copied into BarvaObsazCesty on OK.
		/// </summary>
		private void buttonObsazKoleji_Click(object sender, EventArgs e) {
			this.colorDialog.Color = this.panelObsazKoleji.BackColor;
			DialogResult result = this.colorDialog.ShowDialog();
			if (result == DialogResult.OK) {
				this.panelObsazKoleji.BackColor = colorDialog.Color;
			}
		}

		/// <summary>
		/// Same pattern for the reserved-route swatch, which is copied into BarvaRezerCesty on OK.
		/// </summary>
		private void buttonRezerKoleji_Click(object sender, EventArgs e) {
			this.colorDialog.Color = this.panelRezerKoleji.BackColor;
			DialogResult result = this.colorDialog.ShowDialog();
			if (result == DialogResult.OK) {
				this.panelRezerKoleji.BackColor = colorDialog.Color;
			}
		}

		private void buttonZmenitMistoUlozVlaku_Click(object sender, EventArgs e) {
			// Pre-fills the dialog with the current path. Cancelling keeps the text box unchanged.
			this.openFileDialog.FileName = this.textBoxMistoUlozVlaku.Text;
			if (this.openFileDialog.ShowDialog() == DialogResult.OK) {
                this.textBoxMistoUlozVlaku.Text = this.openFileDialog.FileName;
			}
		}

		private void buttonNastaveniSmeru_Click(object sender, EventArgs e) {
			// The directions dialog needs a loaded infrastructure, so with none it shows an error
			// and opens nothing.
			if (AnimacniJadroLib.InfrastrukturaView.GetInfrastrukturuView().IsEmpty()) {
				MessageBox.Show("Neexistuje žádná infrastruktura", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The dialog is modal and disposed after it closes. Its changes are not part of this
			// form's OK save.
			using(DefiniceSmeruDialog definiceSmeruDialog = new DefiniceSmeruDialog(AnimacniJadroLib.InfrastrukturaView.GetInfrastrukturuView()) ){
				definiceSmeruDialog.ShowDialog();
			}
		}

		/// <summary>
		/// Same pattern for the delayed-train outline swatch.
		/// </summary>
		private void buttonObrysuVlaku_Click(object sender, EventArgs e) {
			this.colorDialog.Color = this.panelObrysuVlaku.BackColor;
			DialogResult result = this.colorDialog.ShowDialog();
			if (result == DialogResult.OK) {
				this.panelObrysuVlaku.BackColor = colorDialog.Color;
			}
		}

		/// <summary>
		/// Choosing a folder does not tick the log checkbox. That setting is saved separately from
		/// this path.
		/// </summary>
		private void buttonZmenitLogSoubor_Click(object sender, EventArgs e) {
			// The log file name is fixed as log.xml inside the chosen folder, and any name typed
			// earlier is replaced.
			if(folderBrowserDialog.ShowDialog() == DialogResult.OK)
				this.textBoxMistoUlozeniLog.Text = folderBrowserDialog.SelectedPath+"\\log.xml";
		}

		/// <summary>
		/// All four time spinners share this recompute. While NastavPocatekSimulace or
		/// NastavKonecSimulace runs, the label may briefly show mixed old and new parts.
		/// </summary>
		private void numericUpDownPocHodina_ValueChanged(object sender, EventArgs e) {
			SpocitejDobuSimulace(VratPocatekSimulace(), VratKonecSimulace());
		}

		private void numericUpDownPocMinuta_ValueChanged(object sender, EventArgs e) {
			SpocitejDobuSimulace(VratPocatekSimulace(), VratKonecSimulace());
		}

		private void numericUpDownKonHodina_ValueChanged(object sender, EventArgs e) {
			SpocitejDobuSimulace(VratPocatekSimulace(), VratKonecSimulace());
		}

		private void numericUpDownKonMinuta_ValueChanged(object sender, EventArgs e) {
			SpocitejDobuSimulace(VratPocatekSimulace(), VratKonecSimulace());
		}

		/// <summary>
		/// Turning animation on forces output on; turning it off leaves the box as it is.
		/// </summary>
		private void radioButtonAnimaceAno_CheckedChanged(object sender, EventArgs e) {
			if (this.radioButtonAnimaceAno.Checked)
				this.checkBoxBezVypisu.Checked = true;
		}

		/// <summary>
		/// While animation is on, any attempt to clear the box is reverted, so animation always
		/// implies output. Setting Checked to true again raises this handler once more, but it
		/// stops because the value no longer changes.
		/// </summary>
		private void checkBoxBezVypisu_CheckedChanged(object sender, EventArgs e) {
			if (this.radioButtonAnimaceAno.Checked)
				this.checkBoxBezVypisu.Checked = true;
		}

		/// <summary>
		/// Disposes the designer container only when it exists and only during explicit disposal.
		/// Base disposal then releases the controls.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates, lays out and wires every control. The Maximum values set here (23, 59, 120)
		/// define the ranges the setters and getters depend on. The route-time spinner, the Ne
		/// radio and the log checkbox get no event handlers.
		/// </summary>
		private void InitializeComponent() {
			this.labelUlozeniVlaku = new System.Windows.Forms.Label();
			this.textBoxMistoUlozVlaku = new System.Windows.Forms.TextBox();
			this.buttonZmenitMistoUlozVlaku = new System.Windows.Forms.Button();
			this.groupBoxNastaveniBarev = new System.Windows.Forms.GroupBox();
			this.buttonObrysuVlaku = new System.Windows.Forms.Button();
			this.panelObrysuVlaku = new System.Windows.Forms.Panel();
			this.labelObrysVlaku = new System.Windows.Forms.Label();
			this.labelObsazkoleji = new System.Windows.Forms.Label();
			this.panelObsazKoleji = new System.Windows.Forms.Panel();
			this.buttonObsazKoleji = new System.Windows.Forms.Button();
			this.buttonRezerKoleji = new System.Windows.Forms.Button();
			this.panelRezerKoleji = new System.Windows.Forms.Panel();
			this.labelRezerKoleji = new System.Windows.Forms.Label();
			this.panelKoleji = new System.Windows.Forms.Panel();
			this.panelNast = new System.Windows.Forms.Panel();
			this.panelPozadi = new System.Windows.Forms.Panel();
			this.buttonNast = new System.Windows.Forms.Button();
			this.buttonKoleji = new System.Windows.Forms.Button();
			this.buttonPozadi = new System.Windows.Forms.Button();
			this.labelNast = new System.Windows.Forms.Label();
			this.labelKoleji = new System.Windows.Forms.Label();
			this.labelPozadi = new System.Windows.Forms.Label();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.groupBoxCasu = new System.Windows.Forms.GroupBox();
			this.numericUpDownKonMinuta = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownKonHodina = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownPocMinuta = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownPocHodina = new System.Windows.Forms.NumericUpDown();
			this.labelDobaSimulace = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.dateTimePickerKonecSimulace = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerPocatekSimulace = new System.Windows.Forms.DateTimePicker();
			this.labelKonecSimulace = new System.Windows.Forms.Label();
			this.labelPocatekSimulace = new System.Windows.Forms.Label();
			this.buttonOKCasu = new System.Windows.Forms.Button();
			this.groupBoxOstatniNastaveni = new System.Windows.Forms.GroupBox();
			this.checkBoxBezVypisu = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.numericUpDownSekundyDobaStaveni = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.labelDobaPostaveniCesty = new System.Windows.Forms.Label();
			this.labelNastaveniSmeru = new System.Windows.Forms.Label();
			this.buttonNastaveniSmeru = new System.Windows.Forms.Button();
			this.radioButtonAnimaceNe = new System.Windows.Forms.RadioButton();
			this.radioButtonAnimaceAno = new System.Windows.Forms.RadioButton();
			this.labelVolbaAnimace = new System.Windows.Forms.Label();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.labelUlozitLog = new System.Windows.Forms.Label();
			this.textBoxMistoUlozeniLog = new System.Windows.Forms.TextBox();
			this.buttonZmenitLogSoubor = new System.Windows.Forms.Button();
			this.checkBoxIsLogSoubor = new System.Windows.Forms.CheckBox();
			this.groupBoxNastaveniBarev.SuspendLayout();
			this.groupBoxCasu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownKonMinuta)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownKonHodina)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPocMinuta)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPocHodina)).BeginInit();
			this.groupBoxOstatniNastaveni.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSekundyDobaStaveni)).BeginInit();
			this.SuspendLayout();
			// 
			// labelUlozeniVlaku
			// 
			this.labelUlozeniVlaku.AutoSize = true;
			this.labelUlozeniVlaku.Location = new System.Drawing.Point(9, 217);
			this.labelUlozeniVlaku.Name = "labelUlozeniVlaku";
			this.labelUlozeniVlaku.Size = new System.Drawing.Size(129, 13);
			this.labelUlozeniVlaku.TabIndex = 0;
			this.labelUlozeniVlaku.Text = "Soubor s uloženými vlaky:";
			// 
			// textBoxMistoUlozVlaku
			// 
			this.textBoxMistoUlozVlaku.Location = new System.Drawing.Point(153, 214);
			this.textBoxMistoUlozVlaku.Name = "textBoxMistoUlozVlaku";
			this.textBoxMistoUlozVlaku.Size = new System.Drawing.Size(395, 20);
			this.textBoxMistoUlozVlaku.TabIndex = 1;
			// 
			// buttonZmenitMistoUlozVlaku
			// 
			this.buttonZmenitMistoUlozVlaku.Location = new System.Drawing.Point(554, 212);
			this.buttonZmenitMistoUlozVlaku.Name = "buttonZmenitMistoUlozVlaku";
			this.buttonZmenitMistoUlozVlaku.Size = new System.Drawing.Size(75, 23);
			this.buttonZmenitMistoUlozVlaku.TabIndex = 2;
			this.buttonZmenitMistoUlozVlaku.Text = "Změnit";
			this.buttonZmenitMistoUlozVlaku.UseVisualStyleBackColor = true;
			this.buttonZmenitMistoUlozVlaku.Click += new System.EventHandler(this.buttonZmenitMistoUlozVlaku_Click);
			// 
			// groupBoxNastaveniBarev
			// 
			this.groupBoxNastaveniBarev.Controls.Add(this.buttonObrysuVlaku);
			this.groupBoxNastaveniBarev.Controls.Add(this.panelObrysuVlaku);
			this.groupBoxNastaveniBarev.Controls.Add(this.labelObrysVlaku);
			this.groupBoxNastaveniBarev.Controls.Add(this.labelObsazkoleji);
			this.groupBoxNastaveniBarev.Controls.Add(this.panelObsazKoleji);
			this.groupBoxNastaveniBarev.Controls.Add(this.buttonObsazKoleji);
			this.groupBoxNastaveniBarev.Controls.Add(this.buttonRezerKoleji);
			this.groupBoxNastaveniBarev.Controls.Add(this.panelRezerKoleji);
			this.groupBoxNastaveniBarev.Controls.Add(this.labelRezerKoleji);
			this.groupBoxNastaveniBarev.Controls.Add(this.panelKoleji);
			this.groupBoxNastaveniBarev.Controls.Add(this.panelNast);
			this.groupBoxNastaveniBarev.Controls.Add(this.panelPozadi);
			this.groupBoxNastaveniBarev.Controls.Add(this.buttonNast);
			this.groupBoxNastaveniBarev.Controls.Add(this.buttonKoleji);
			this.groupBoxNastaveniBarev.Controls.Add(this.buttonPozadi);
			this.groupBoxNastaveniBarev.Controls.Add(this.labelNast);
			this.groupBoxNastaveniBarev.Controls.Add(this.labelKoleji);
			this.groupBoxNastaveniBarev.Controls.Add(this.labelPozadi);
			this.groupBoxNastaveniBarev.Location = new System.Drawing.Point(381, 12);
			this.groupBoxNastaveniBarev.Name = "groupBoxNastaveniBarev";
			this.groupBoxNastaveniBarev.Size = new System.Drawing.Size(246, 194);
			this.groupBoxNastaveniBarev.TabIndex = 3;
			this.groupBoxNastaveniBarev.TabStop = false;
			this.groupBoxNastaveniBarev.Text = "Nastavení barev";
			// 
			// buttonObrysuVlaku
			// 
			this.buttonObrysuVlaku.Location = new System.Drawing.Point(162, 155);
			this.buttonObrysuVlaku.Name = "buttonObrysuVlaku";
			this.buttonObrysuVlaku.Size = new System.Drawing.Size(75, 23);
			this.buttonObrysuVlaku.TabIndex = 26;
			this.buttonObrysuVlaku.Text = "změnit";
			this.buttonObrysuVlaku.UseVisualStyleBackColor = true;
			this.buttonObrysuVlaku.Click += new System.EventHandler(this.buttonObrysuVlaku_Click);
			// 
			// panelObrysuVlaku
			// 
			this.panelObrysuVlaku.Location = new System.Drawing.Point(96, 155);
			this.panelObrysuVlaku.Name = "panelObrysuVlaku";
			this.panelObrysuVlaku.Size = new System.Drawing.Size(60, 23);
			this.panelObrysuVlaku.TabIndex = 21;
			// 
			// labelObrysVlaku
			// 
			this.labelObrysVlaku.Location = new System.Drawing.Point(6, 152);
			this.labelObrysVlaku.Name = "labelObrysVlaku";
			this.labelObrysVlaku.Size = new System.Drawing.Size(87, 33);
			this.labelObrysVlaku.TabIndex = 25;
			this.labelObrysVlaku.Text = "Barva obrysu zpožděn. vlaku";
			// 
			// labelObsazkoleji
			// 
			this.labelObsazkoleji.AutoSize = true;
			this.labelObsazkoleji.Location = new System.Drawing.Point(7, 131);
			this.labelObsazkoleji.Name = "labelObsazkoleji";
			this.labelObsazkoleji.Size = new System.Drawing.Size(86, 13);
			this.labelObsazkoleji.TabIndex = 24;
			this.labelObsazkoleji.Text = "Barva obs. cesty";
			// 
			// panelObsazKoleji
			// 
			this.panelObsazKoleji.Location = new System.Drawing.Point(96, 126);
			this.panelObsazKoleji.Name = "panelObsazKoleji";
			this.panelObsazKoleji.Size = new System.Drawing.Size(60, 23);
			this.panelObsazKoleji.TabIndex = 20;
			// 
			// buttonObsazKoleji
			// 
			this.buttonObsazKoleji.Location = new System.Drawing.Point(162, 126);
			this.buttonObsazKoleji.Name = "buttonObsazKoleji";
			this.buttonObsazKoleji.Size = new System.Drawing.Size(75, 23);
			this.buttonObsazKoleji.TabIndex = 23;
			this.buttonObsazKoleji.Text = "změnit";
			this.buttonObsazKoleji.UseVisualStyleBackColor = true;
			this.buttonObsazKoleji.Click += new System.EventHandler(this.buttonObsazKoleji_Click);
			// 
			// buttonRezerKoleji
			// 
			this.buttonRezerKoleji.Location = new System.Drawing.Point(162, 97);
			this.buttonRezerKoleji.Name = "buttonRezerKoleji";
			this.buttonRezerKoleji.Size = new System.Drawing.Size(75, 23);
			this.buttonRezerKoleji.TabIndex = 22;
			this.buttonRezerKoleji.Text = "změnit";
			this.buttonRezerKoleji.UseVisualStyleBackColor = true;
			this.buttonRezerKoleji.Click += new System.EventHandler(this.buttonRezerKoleji_Click);
			// 
			// panelRezerKoleji
			// 
			this.panelRezerKoleji.Location = new System.Drawing.Point(96, 97);
			this.panelRezerKoleji.Name = "panelRezerKoleji";
			this.panelRezerKoleji.Size = new System.Drawing.Size(60, 23);
			this.panelRezerKoleji.TabIndex = 19;
			// 
			// labelRezerKoleji
			// 
			this.labelRezerKoleji.AutoSize = true;
			this.labelRezerKoleji.Location = new System.Drawing.Point(6, 102);
			this.labelRezerKoleji.Name = "labelRezerKoleji";
			this.labelRezerKoleji.Size = new System.Drawing.Size(84, 13);
			this.labelRezerKoleji.TabIndex = 21;
			this.labelRezerKoleji.Text = "Barva rez. kolejí";
			// 
			// panelKoleji
			// 
			this.panelKoleji.Location = new System.Drawing.Point(96, 40);
			this.panelKoleji.Name = "panelKoleji";
			this.panelKoleji.Size = new System.Drawing.Size(60, 23);
			this.panelKoleji.TabIndex = 17;
			// 
			// panelNast
			// 
			this.panelNast.Location = new System.Drawing.Point(96, 69);
			this.panelNast.Name = "panelNast";
			this.panelNast.Size = new System.Drawing.Size(60, 23);
			this.panelNast.TabIndex = 18;
			// 
			// panelPozadi
			// 
			this.panelPozadi.Location = new System.Drawing.Point(96, 11);
			this.panelPozadi.Name = "panelPozadi";
			this.panelPozadi.Size = new System.Drawing.Size(60, 23);
			this.panelPozadi.TabIndex = 16;
			// 
			// buttonNast
			// 
			this.buttonNast.Location = new System.Drawing.Point(162, 69);
			this.buttonNast.Name = "buttonNast";
			this.buttonNast.Size = new System.Drawing.Size(75, 23);
			this.buttonNast.TabIndex = 15;
			this.buttonNast.Text = "změnit";
			this.buttonNast.UseVisualStyleBackColor = true;
			this.buttonNast.Click += new System.EventHandler(this.buttonNast_Click);
			// 
			// buttonKoleji
			// 
			this.buttonKoleji.Location = new System.Drawing.Point(162, 40);
			this.buttonKoleji.Name = "buttonKoleji";
			this.buttonKoleji.Size = new System.Drawing.Size(75, 23);
			this.buttonKoleji.TabIndex = 14;
			this.buttonKoleji.Text = "změnit";
			this.buttonKoleji.UseVisualStyleBackColor = true;
			this.buttonKoleji.Click += new System.EventHandler(this.buttonKoleji_Click);
			// 
			// buttonPozadi
			// 
			this.buttonPozadi.Location = new System.Drawing.Point(162, 11);
			this.buttonPozadi.Name = "buttonPozadi";
			this.buttonPozadi.Size = new System.Drawing.Size(75, 23);
			this.buttonPozadi.TabIndex = 13;
			this.buttonPozadi.Text = "změnit";
			this.buttonPozadi.UseVisualStyleBackColor = true;
			this.buttonPozadi.Click += new System.EventHandler(this.buttonPozadi_Click);
			// 
			// labelNast
			// 
			this.labelNast.AutoSize = true;
			this.labelNast.Location = new System.Drawing.Point(6, 74);
			this.labelNast.Name = "labelNast";
			this.labelNast.Size = new System.Drawing.Size(81, 13);
			this.labelNast.TabIndex = 12;
			this.labelNast.Text = "Barva nastupišť";
			// 
			// labelKoleji
			// 
			this.labelKoleji.AutoSize = true;
			this.labelKoleji.Location = new System.Drawing.Point(7, 45);
			this.labelKoleji.Name = "labelKoleji";
			this.labelKoleji.Size = new System.Drawing.Size(64, 13);
			this.labelKoleji.TabIndex = 11;
			this.labelKoleji.Text = "Barva kolejí";
			// 
			// labelPozadi
			// 
			this.labelPozadi.AutoSize = true;
			this.labelPozadi.Location = new System.Drawing.Point(7, 16);
			this.labelPozadi.Name = "labelPozadi";
			this.labelPozadi.Size = new System.Drawing.Size(71, 13);
			this.labelPozadi.TabIndex = 10;
			this.labelPozadi.Text = "Barva pozadí";
			// 
			// groupBoxCasu
			// 
			this.groupBoxCasu.Controls.Add(this.numericUpDownKonMinuta);
			this.groupBoxCasu.Controls.Add(this.numericUpDownKonHodina);
			this.groupBoxCasu.Controls.Add(this.numericUpDownPocMinuta);
			this.groupBoxCasu.Controls.Add(this.numericUpDownPocHodina);
			this.groupBoxCasu.Controls.Add(this.labelDobaSimulace);
			this.groupBoxCasu.Controls.Add(this.label3);
			this.groupBoxCasu.Controls.Add(this.label4);
			this.groupBoxCasu.Controls.Add(this.label2);
			this.groupBoxCasu.Controls.Add(this.label1);
			this.groupBoxCasu.Controls.Add(this.dateTimePickerKonecSimulace);
			this.groupBoxCasu.Controls.Add(this.dateTimePickerPocatekSimulace);
			this.groupBoxCasu.Controls.Add(this.labelKonecSimulace);
			this.groupBoxCasu.Controls.Add(this.labelPocatekSimulace);
			this.groupBoxCasu.Location = new System.Drawing.Point(12, 12);
			this.groupBoxCasu.Name = "groupBoxCasu";
			this.groupBoxCasu.Size = new System.Drawing.Size(157, 194);
			this.groupBoxCasu.TabIndex = 4;
			this.groupBoxCasu.TabStop = false;
			this.groupBoxCasu.Text = "Nastavení času";
			// 
			// numericUpDownKonMinuta
			// 
			this.numericUpDownKonMinuta.Location = new System.Drawing.Point(70, 139);
			this.numericUpDownKonMinuta.Maximum = new decimal(new int[] {
			59,
			0,
			0,
			0});
			this.numericUpDownKonMinuta.Name = "numericUpDownKonMinuta";
			this.numericUpDownKonMinuta.Size = new System.Drawing.Size(36, 20);
			this.numericUpDownKonMinuta.TabIndex = 20;
			this.numericUpDownKonMinuta.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDownKonMinuta.ValueChanged += new System.EventHandler(this.numericUpDownKonMinuta_ValueChanged);
			// 
			// numericUpDownKonHodina
			// 
			this.numericUpDownKonHodina.Location = new System.Drawing.Point(8, 139);
			this.numericUpDownKonHodina.Maximum = new decimal(new int[] {
			23,
			0,
			0,
			0});
			this.numericUpDownKonHodina.Name = "numericUpDownKonHodina";
			this.numericUpDownKonHodina.Size = new System.Drawing.Size(36, 20);
			this.numericUpDownKonHodina.TabIndex = 20;
			this.numericUpDownKonHodina.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDownKonHodina.ValueChanged += new System.EventHandler(this.numericUpDownKonHodina_ValueChanged);
			// 
			// numericUpDownPocMinuta
			// 
			this.numericUpDownPocMinuta.Location = new System.Drawing.Point(65, 63);
			this.numericUpDownPocMinuta.Maximum = new decimal(new int[] {
			59,
			0,
			0,
			0});
			this.numericUpDownPocMinuta.Name = "numericUpDownPocMinuta";
			this.numericUpDownPocMinuta.Size = new System.Drawing.Size(37, 20);
			this.numericUpDownPocMinuta.TabIndex = 20;
			this.numericUpDownPocMinuta.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDownPocMinuta.ValueChanged += new System.EventHandler(this.numericUpDownPocMinuta_ValueChanged);
			// 
			// numericUpDownPocHodina
			// 
			this.numericUpDownPocHodina.Location = new System.Drawing.Point(7, 63);
			this.numericUpDownPocHodina.Maximum = new decimal(new int[] {
			23,
			0,
			0,
			0});
			this.numericUpDownPocHodina.Name = "numericUpDownPocHodina";
			this.numericUpDownPocHodina.Size = new System.Drawing.Size(37, 20);
			this.numericUpDownPocHodina.TabIndex = 20;
			this.numericUpDownPocHodina.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDownPocHodina.ValueChanged += new System.EventHandler(this.numericUpDownPocHodina_ValueChanged);
			// 
			// labelDobaSimulace
			// 
			this.labelDobaSimulace.AutoSize = true;
			this.labelDobaSimulace.Location = new System.Drawing.Point(3, 172);
			this.labelDobaSimulace.Name = "labelDobaSimulace";
			this.labelDobaSimulace.Size = new System.Drawing.Size(80, 13);
			this.labelDobaSimulace.TabIndex = 14;
			this.labelDobaSimulace.Text = "Doba simulace:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(107, 141);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(38, 13);
			this.label3.TabIndex = 11;
			this.label3.Text = "hh:mm";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(49, 141);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(10, 13);
			this.label4.TabIndex = 10;
			this.label4.Text = ":";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(107, 66);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(38, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "hh:mm";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(49, 66);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(10, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = ":";
			// 
			// dateTimePickerKonecSimulace
			// 
			this.dateTimePickerKonecSimulace.Location = new System.Drawing.Point(6, 113);
			this.dateTimePickerKonecSimulace.Name = "dateTimePickerKonecSimulace";
			this.dateTimePickerKonecSimulace.Size = new System.Drawing.Size(132, 20);
			this.dateTimePickerKonecSimulace.TabIndex = 3;
			this.dateTimePickerKonecSimulace.ValueChanged += new System.EventHandler(this.dateTimePickerKonecSimulace_ValueChanged);
			// 
			// dateTimePickerPocatekSimulace
			// 
			this.dateTimePickerPocatekSimulace.Location = new System.Drawing.Point(7, 37);
			this.dateTimePickerPocatekSimulace.Name = "dateTimePickerPocatekSimulace";
			this.dateTimePickerPocatekSimulace.Size = new System.Drawing.Size(132, 20);
			this.dateTimePickerPocatekSimulace.TabIndex = 2;
			this.dateTimePickerPocatekSimulace.ValueChanged += new System.EventHandler(this.dateTimePickerPocatekSimulace_ValueChanged);
			// 
			// labelKonecSimulace
			// 
			this.labelKonecSimulace.AutoSize = true;
			this.labelKonecSimulace.Location = new System.Drawing.Point(3, 97);
			this.labelKonecSimulace.Name = "labelKonecSimulace";
			this.labelKonecSimulace.Size = new System.Drawing.Size(82, 13);
			this.labelKonecSimulace.TabIndex = 1;
			this.labelKonecSimulace.Text = "Konec simulace";
			// 
			// labelPocatekSimulace
			// 
			this.labelPocatekSimulace.AutoSize = true;
			this.labelPocatekSimulace.Location = new System.Drawing.Point(3, 21);
			this.labelPocatekSimulace.Name = "labelPocatekSimulace";
			this.labelPocatekSimulace.Size = new System.Drawing.Size(91, 13);
			this.labelPocatekSimulace.TabIndex = 0;
			this.labelPocatekSimulace.Text = "Počátek simulace";
			// 
			// buttonOKCasu
			// 
			this.buttonOKCasu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOKCasu.Location = new System.Drawing.Point(554, 274);
			this.buttonOKCasu.Name = "buttonOKCasu";
			this.buttonOKCasu.Size = new System.Drawing.Size(75, 23);
			this.buttonOKCasu.TabIndex = 15;
			this.buttonOKCasu.Text = "OK";
			this.buttonOKCasu.UseVisualStyleBackColor = true;
			this.buttonOKCasu.Click += new System.EventHandler(this.buttonOKCasu_Click);
			// 
			// groupBoxOstatniNastaveni
			// 
			this.groupBoxOstatniNastaveni.Controls.Add(this.checkBoxBezVypisu);
			this.groupBoxOstatniNastaveni.Controls.Add(this.label5);
			this.groupBoxOstatniNastaveni.Controls.Add(this.numericUpDownSekundyDobaStaveni);
			this.groupBoxOstatniNastaveni.Controls.Add(this.label6);
			this.groupBoxOstatniNastaveni.Controls.Add(this.labelDobaPostaveniCesty);
			this.groupBoxOstatniNastaveni.Controls.Add(this.labelNastaveniSmeru);
			this.groupBoxOstatniNastaveni.Controls.Add(this.buttonNastaveniSmeru);
			this.groupBoxOstatniNastaveni.Controls.Add(this.radioButtonAnimaceNe);
			this.groupBoxOstatniNastaveni.Controls.Add(this.radioButtonAnimaceAno);
			this.groupBoxOstatniNastaveni.Controls.Add(this.labelVolbaAnimace);
			this.groupBoxOstatniNastaveni.Location = new System.Drawing.Point(175, 12);
			this.groupBoxOstatniNastaveni.Name = "groupBoxOstatniNastaveni";
			this.groupBoxOstatniNastaveni.Size = new System.Drawing.Size(200, 194);
			this.groupBoxOstatniNastaveni.TabIndex = 5;
			this.groupBoxOstatniNastaveni.TabStop = false;
			this.groupBoxOstatniNastaveni.Text = "Ostatní nastavení";
			// 
			// checkBoxBezVypisu
			// 
			this.checkBoxBezVypisu.AutoSize = true;
			this.checkBoxBezVypisu.Location = new System.Drawing.Point(98, 43);
			this.checkBoxBezVypisu.Name = "checkBoxBezVypisu";
			this.checkBoxBezVypisu.Size = new System.Drawing.Size(15, 14);
			this.checkBoxBezVypisu.TabIndex = 22;
			this.checkBoxBezVypisu.UseVisualStyleBackColor = true;
			this.checkBoxBezVypisu.CheckedChanged += new System.EventHandler(this.checkBoxBezVypisu_CheckedChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(27, 41);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(65, 13);
			this.label5.TabIndex = 21;
			this.label5.Text = "a s výpisem:";
			// 
			// numericUpDownSekundyDobaStaveni
			// 
			this.numericUpDownSekundyDobaStaveni.Location = new System.Drawing.Point(128, 142);
			this.numericUpDownSekundyDobaStaveni.Maximum = new decimal(new int[] {
			120,
			0,
			0,
			0});
			this.numericUpDownSekundyDobaStaveni.Name = "numericUpDownSekundyDobaStaveni";
			this.numericUpDownSekundyDobaStaveni.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownSekundyDobaStaveni.TabIndex = 20;
			this.numericUpDownSekundyDobaStaveni.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(49, 144);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 13);
			this.label6.TabIndex = 9;
			this.label6.Text = "počet sekund";
			// 
			// labelDobaPostaveniCesty
			// 
			this.labelDobaPostaveniCesty.AutoSize = true;
			this.labelDobaPostaveniCesty.Location = new System.Drawing.Point(5, 126);
			this.labelDobaPostaveniCesty.Name = "labelDobaPostaveniCesty";
			this.labelDobaPostaveniCesty.Size = new System.Drawing.Size(171, 13);
			this.labelDobaPostaveniCesty.TabIndex = 5;
			this.labelDobaPostaveniCesty.Text = "Doba na postavení cesty pro vlak:";
			// 
			// labelNastaveniSmeru
			// 
			this.labelNastaveniSmeru.AutoSize = true;
			this.labelNastaveniSmeru.Location = new System.Drawing.Point(6, 97);
			this.labelNastaveniSmeru.Name = "labelNastaveniSmeru";
			this.labelNastaveniSmeru.Size = new System.Drawing.Size(91, 13);
			this.labelNastaveniSmeru.TabIndex = 4;
			this.labelNastaveniSmeru.Text = "Nastavení směrů:";
			// 
			// buttonNastaveniSmeru
			// 
			this.buttonNastaveniSmeru.Location = new System.Drawing.Point(103, 92);
			this.buttonNastaveniSmeru.Name = "buttonNastaveniSmeru";
			this.buttonNastaveniSmeru.Size = new System.Drawing.Size(75, 23);
			this.buttonNastaveniSmeru.TabIndex = 3;
			this.buttonNastaveniSmeru.Text = "Nastavit";
			this.buttonNastaveniSmeru.UseVisualStyleBackColor = true;
			this.buttonNastaveniSmeru.Click += new System.EventHandler(this.buttonNastaveniSmeru_Click);
			// 
			// radioButtonAnimaceNe
			// 
			this.radioButtonAnimaceNe.AutoSize = true;
			this.radioButtonAnimaceNe.Location = new System.Drawing.Point(148, 19);
			this.radioButtonAnimaceNe.Name = "radioButtonAnimaceNe";
			this.radioButtonAnimaceNe.Size = new System.Drawing.Size(39, 17);
			this.radioButtonAnimaceNe.TabIndex = 2;
			this.radioButtonAnimaceNe.TabStop = true;
			this.radioButtonAnimaceNe.Text = "Ne";
			this.radioButtonAnimaceNe.UseVisualStyleBackColor = true;
			// 
			// radioButtonAnimaceAno
			// 
			this.radioButtonAnimaceAno.AutoSize = true;
			this.radioButtonAnimaceAno.Location = new System.Drawing.Point(98, 19);
			this.radioButtonAnimaceAno.Name = "radioButtonAnimaceAno";
			this.radioButtonAnimaceAno.Size = new System.Drawing.Size(44, 17);
			this.radioButtonAnimaceAno.TabIndex = 1;
			this.radioButtonAnimaceAno.TabStop = true;
			this.radioButtonAnimaceAno.Text = "Ano";
			this.radioButtonAnimaceAno.UseVisualStyleBackColor = true;
			this.radioButtonAnimaceAno.CheckedChanged += new System.EventHandler(this.radioButtonAnimaceAno_CheckedChanged);
			// 
			// labelVolbaAnimace
			// 
			this.labelVolbaAnimace.AutoSize = true;
			this.labelVolbaAnimace.Location = new System.Drawing.Point(7, 21);
			this.labelVolbaAnimace.Name = "labelVolbaAnimace";
			this.labelVolbaAnimace.Size = new System.Drawing.Size(85, 13);
			this.labelVolbaAnimace.TabIndex = 0;
			this.labelVolbaAnimace.Text = "Pustit s animací:";
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "Soubor s daty (*.xml)|*.xml";
			// 
			// labelUlozitLog
			// 
			this.labelUlozitLog.AutoSize = true;
			this.labelUlozitLog.Location = new System.Drawing.Point(9, 243);
			this.labelUlozitLog.Name = "labelUlozitLog";
			this.labelUlozitLog.Size = new System.Drawing.Size(88, 13);
			this.labelUlozitLog.TabIndex = 16;
			this.labelUlozitLog.Text = "Uložit log soubor:";
			// 
			// textBoxMistoUlozeniLog
			// 
			this.textBoxMistoUlozeniLog.Location = new System.Drawing.Point(153, 240);
			this.textBoxMistoUlozeniLog.Name = "textBoxMistoUlozeniLog";
			this.textBoxMistoUlozeniLog.Size = new System.Drawing.Size(395, 20);
			this.textBoxMistoUlozeniLog.TabIndex = 17;
			// 
			// buttonZmenitLogSoubor
			// 
			this.buttonZmenitLogSoubor.Location = new System.Drawing.Point(554, 238);
			this.buttonZmenitLogSoubor.Name = "buttonZmenitLogSoubor";
			this.buttonZmenitLogSoubor.Size = new System.Drawing.Size(75, 23);
			this.buttonZmenitLogSoubor.TabIndex = 18;
			this.buttonZmenitLogSoubor.Text = "Změnit";
			this.buttonZmenitLogSoubor.UseVisualStyleBackColor = true;
			this.buttonZmenitLogSoubor.Click += new System.EventHandler(this.buttonZmenitLogSoubor_Click);
			// 
			// checkBoxIsLogSoubor
			// 
			this.checkBoxIsLogSoubor.AutoSize = true;
			this.checkBoxIsLogSoubor.Location = new System.Drawing.Point(103, 243);
			this.checkBoxIsLogSoubor.Name = "checkBoxIsLogSoubor";
			this.checkBoxIsLogSoubor.Size = new System.Drawing.Size(15, 14);
			this.checkBoxIsLogSoubor.TabIndex = 19;
			this.checkBoxIsLogSoubor.UseVisualStyleBackColor = true;
			// 
			// FormNastaveniSimulace
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(640, 309);
			this.Controls.Add(this.checkBoxIsLogSoubor);
			this.Controls.Add(this.buttonZmenitLogSoubor);
			this.Controls.Add(this.textBoxMistoUlozeniLog);
			this.Controls.Add(this.labelUlozitLog);
			this.Controls.Add(this.buttonOKCasu);
			this.Controls.Add(this.groupBoxOstatniNastaveni);
			this.Controls.Add(this.groupBoxCasu);
			this.Controls.Add(this.groupBoxNastaveniBarev);
			this.Controls.Add(this.buttonZmenitMistoUlozVlaku);
			this.Controls.Add(this.textBoxMistoUlozVlaku);
			this.Controls.Add(this.labelUlozeniVlaku);
			this.Name = "FormNastaveniSimulace";
			this.ShowIcon = false;
			this.Text = "Nastavení simulace";
			this.groupBoxNastaveniBarev.ResumeLayout(false);
			this.groupBoxNastaveniBarev.PerformLayout();
			this.groupBoxCasu.ResumeLayout(false);
			this.groupBoxCasu.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownKonMinuta)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownKonHodina)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPocMinuta)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPocHodina)).EndInit();
			this.groupBoxOstatniNastaveni.ResumeLayout(false);
			this.groupBoxOstatniNastaveni.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSekundyDobaStaveni)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
