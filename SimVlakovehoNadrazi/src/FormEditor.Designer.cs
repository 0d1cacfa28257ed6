namespace SimVlakovehoNadrazi
{
    partial class FormEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditor));
            this.panelTlacitek = new System.Windows.Forms.Panel();
            this.buttonVymaz = new System.Windows.Forms.Button();
            this.listBoxRada = new System.Windows.Forms.ListBox();
            this.labelNapoveda = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonKolej = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonVyhybka = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNastupiste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonVymazNastup = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonVymazKolej = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditKolej = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBodBezier = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBodZastav = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSouvKolej = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxDelka = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxUhel = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxSouradnice = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxOznaceni = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.prejmenovatKolejToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.prejmenovatVyhybkuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.prejmenovatNastupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonVlozObrazek = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxRozmeryPlatna = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel6 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxPosunOKolik = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSplitButton2 = new System.Windows.Forms.ToolStripSplitButton();
            this.dopravaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.doluToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dolevaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nahoruToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.panelTlacitek.SuspendLayout();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTlacitek
            // 
            this.panelTlacitek.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTlacitek.Controls.Add(this.buttonVymaz);
            this.panelTlacitek.Controls.Add(this.listBoxRada);
            this.panelTlacitek.Controls.Add(this.labelNapoveda);
            this.panelTlacitek.Location = new System.Drawing.Point(0, 28);
            this.panelTlacitek.Name = "panelTlacitek";
            this.panelTlacitek.Size = new System.Drawing.Size(755, 67);
            this.panelTlacitek.TabIndex = 0;
            // 
            // buttonVymaz
            // 
            this.buttonVymaz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonVymaz.Location = new System.Drawing.Point(666, 6);
            this.buttonVymaz.Name = "buttonVymaz";
            this.buttonVymaz.Size = new System.Drawing.Size(75, 23);
            this.buttonVymaz.TabIndex = 19;
            this.buttonVymaz.Text = "Vymaž";
            this.buttonVymaz.UseVisualStyleBackColor = true;
            this.buttonVymaz.Click += new System.EventHandler(this.buttonVymaz_Click);
            // 
            // listBoxRada
            // 
            this.listBoxRada.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxRada.FormattingEnabled = true;
            this.listBoxRada.Location = new System.Drawing.Point(37, 6);
            this.listBoxRada.Name = "listBoxRada";
            this.listBoxRada.Size = new System.Drawing.Size(623, 56);
            this.listBoxRada.TabIndex = 1;
            // 
            // labelNapoveda
            // 
            this.labelNapoveda.AutoSize = true;
            this.labelNapoveda.Location = new System.Drawing.Point(3, 6);
            this.labelNapoveda.Name = "labelNapoveda";
            this.labelNapoveda.Size = new System.Drawing.Size(28, 13);
            this.labelNapoveda.TabIndex = 18;
            this.labelNapoveda.Text = "Info:";
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.AutoScroll = true;
            this.panel.Controls.Add(this.pictureBox);
            this.panel.Location = new System.Drawing.Point(0, 101);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(755, 167);
            this.panel.TabIndex = 1;
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.Color.White;
            this.pictureBox.Location = new System.Drawing.Point(0, 3);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(100, 50);
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            this.pictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseMove);
            this.pictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseDown);
            this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
            this.pictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseUp);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonKolej,
            this.toolStripButtonVyhybka,
            this.toolStripButtonNastupiste,
            this.toolStripSeparator2,
            this.toolStripButtonVymazNastup,
            this.toolStripButtonVymazKolej,
            this.toolStripButtonEditKolej,
            this.toolStripButtonBodBezier,
            this.toolStripButtonBodZastav,
            this.toolStripButtonSouvKolej,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.toolStripTextBoxDelka,
            this.toolStripLabel2,
            this.toolStripTextBoxUhel,
            this.toolStripLabel3,
            this.toolStripTextBoxSouradnice,
            this.toolStripLabel4,
            this.toolStripTextBoxOznaceni,
            this.toolStripSplitButton1,
            this.toolStripButtonVlozObrazek,
            this.toolStripSeparator3,
            this.toolStripLabel5,
            this.toolStripTextBoxRozmeryPlatna,
            this.toolStripLabel6,
            this.toolStripTextBoxPosunOKolik,
            this.toolStripSplitButton2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(753, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonKolej
            // 
            this.toolStripButtonKolej.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonKolej.Image = global::SimVlakovehoNadrazi.Properties.Resources.kolej;
            this.toolStripButtonKolej.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonKolej.Name = "toolStripButtonKolej";
            this.toolStripButtonKolej.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonKolej.Text = "Kreslení koleje";
            this.toolStripButtonKolej.Click += new System.EventHandler(this.toolStripButtonKolej_Click);
            // 
            // toolStripButtonVyhybka
            // 
            this.toolStripButtonVyhybka.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonVyhybka.Image = global::SimVlakovehoNadrazi.Properties.Resources.Vyhybka;
            this.toolStripButtonVyhybka.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonVyhybka.Name = "toolStripButtonVyhybka";
            this.toolStripButtonVyhybka.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonVyhybka.Text = "Kreslení výhybky";
            this.toolStripButtonVyhybka.Click += new System.EventHandler(this.toolStripButtonVyhybka_Click);
            // 
            // toolStripButtonNastupiste
            // 
            this.toolStripButtonNastupiste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNastupiste.Image = global::SimVlakovehoNadrazi.Properties.Resources.nastupiste;
            this.toolStripButtonNastupiste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNastupiste.Name = "toolStripButtonNastupiste";
            this.toolStripButtonNastupiste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonNastupiste.Text = "Kreslení nástupiště";
            this.toolStripButtonNastupiste.Click += new System.EventHandler(this.toolStripButtonNastupiste_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonVymazNastup
            // 
            this.toolStripButtonVymazNastup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonVymazNastup.Image = global::SimVlakovehoNadrazi.Properties.Resources.VymazNastp;
            this.toolStripButtonVymazNastup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonVymazNastup.Name = "toolStripButtonVymazNastup";
            this.toolStripButtonVymazNastup.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonVymazNastup.Text = "Vymazat nástupiště";
            this.toolStripButtonVymazNastup.Click += new System.EventHandler(this.toolStripButtonVymazNastup_Click);
            // 
            // toolStripButtonVymazKolej
            // 
            this.toolStripButtonVymazKolej.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonVymazKolej.Image = global::SimVlakovehoNadrazi.Properties.Resources.VymazKoleje;
            this.toolStripButtonVymazKolej.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonVymazKolej.Name = "toolStripButtonVymazKolej";
            this.toolStripButtonVymazKolej.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonVymazKolej.Text = "Vymazat kolej";
            this.toolStripButtonVymazKolej.Click += new System.EventHandler(this.toolStripButtonVymazKolej_Click);
            // 
            // toolStripButtonEditKolej
            // 
            this.toolStripButtonEditKolej.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEditKolej.Image = global::SimVlakovehoNadrazi.Properties.Resources.EditKolej;
            this.toolStripButtonEditKolej.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditKolej.Name = "toolStripButtonEditKolej";
            this.toolStripButtonEditKolej.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonEditKolej.Text = "Vybrat kolej pro editaci";
            this.toolStripButtonEditKolej.Click += new System.EventHandler(this.toolStripButtonEditKolej_Click);
            // 
            // toolStripButtonBodBezier
            // 
            this.toolStripButtonBodBezier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBodBezier.Image = global::SimVlakovehoNadrazi.Properties.Resources.kolejBez;
            this.toolStripButtonBodBezier.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBodBezier.Name = "toolStripButtonBodBezier";
            this.toolStripButtonBodBezier.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonBodBezier.Text = "Ohnutí koleje pomocí Bézierovy křivky";
            this.toolStripButtonBodBezier.Click += new System.EventHandler(this.toolStripButtonBodBezier_Click);
            // 
            // toolStripButtonBodZastav
            // 
            this.toolStripButtonBodZastav.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBodZastav.Image = global::SimVlakovehoNadrazi.Properties.Resources.kolejbodZas;
            this.toolStripButtonBodZastav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBodZastav.Name = "toolStripButtonBodZastav";
            this.toolStripButtonBodZastav.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonBodZastav.Text = "Přidat bod zastavení";
            this.toolStripButtonBodZastav.Click += new System.EventHandler(this.toolStripButtonBodZastav_Click);
            // 
            // toolStripButtonSouvKolej
            // 
            this.toolStripButtonSouvKolej.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSouvKolej.Image = global::SimVlakovehoNadrazi.Properties.Resources.kolejSouvKolej;
            this.toolStripButtonSouvKolej.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSouvKolej.Name = "toolStripButtonSouvKolej";
            this.toolStripButtonSouvKolej.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSouvKolej.Text = "Přidat související kolej";
            this.toolStripButtonSouvKolej.Click += new System.EventHandler(this.toolStripButtonSouvKolej_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(37, 22);
            this.toolStripLabel1.Text = "Délka:";
            // 
            // toolStripTextBoxDelka
            // 
            this.toolStripTextBoxDelka.AutoSize = false;
            this.toolStripTextBoxDelka.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolStripTextBoxDelka.Name = "toolStripTextBoxDelka";
            this.toolStripTextBoxDelka.ReadOnly = true;
            this.toolStripTextBoxDelka.Size = new System.Drawing.Size(40, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(32, 22);
            this.toolStripLabel2.Text = "Úhel:";
            // 
            // toolStripTextBoxUhel
            // 
            this.toolStripTextBoxUhel.AutoSize = false;
            this.toolStripTextBoxUhel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolStripTextBoxUhel.Name = "toolStripTextBoxUhel";
            this.toolStripTextBoxUhel.ReadOnly = true;
            this.toolStripTextBoxUhel.Size = new System.Drawing.Size(40, 25);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(64, 22);
            this.toolStripLabel3.Text = "Souřadnice:";
            // 
            // toolStripTextBoxSouradnice
            // 
            this.toolStripTextBoxSouradnice.AutoSize = false;
            this.toolStripTextBoxSouradnice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolStripTextBoxSouradnice.Name = "toolStripTextBoxSouradnice";
            this.toolStripTextBoxSouradnice.ReadOnly = true;
            this.toolStripTextBoxSouradnice.Size = new System.Drawing.Size(60, 25);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(55, 22);
            this.toolStripLabel4.Text = "Označení:";
            // 
            // toolStripTextBoxOznaceni
            // 
            this.toolStripTextBoxOznaceni.AutoSize = false;
            this.toolStripTextBoxOznaceni.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolStripTextBoxOznaceni.Name = "toolStripTextBoxOznaceni";
            this.toolStripTextBoxOznaceni.Size = new System.Drawing.Size(100, 25);
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.prejmenovatKolejToolStripMenuItem,
            this.prejmenovatVyhybkuToolStripMenuItem,
            this.prejmenovatNastupToolStripMenuItem});
            this.toolStripSplitButton1.Image = global::SimVlakovehoNadrazi.Properties.Resources.pencil;
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(32, 22);
            this.toolStripSplitButton1.Text = "Přejmenovaní objektu";
            // 
            // prejmenovatKolejToolStripMenuItem
            // 
            this.prejmenovatKolejToolStripMenuItem.Image = global::SimVlakovehoNadrazi.Properties.Resources.kolej;
            this.prejmenovatKolejToolStripMenuItem.Name = "prejmenovatKolejToolStripMenuItem";
            this.prejmenovatKolejToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.prejmenovatKolejToolStripMenuItem.Text = "Přejmenovat kolej";
            this.prejmenovatKolejToolStripMenuItem.Click += new System.EventHandler(this.prejmenovatKolejToolStripMenuItem_Click);
            // 
            // prejmenovatVyhybkuToolStripMenuItem
            // 
            this.prejmenovatVyhybkuToolStripMenuItem.Image = global::SimVlakovehoNadrazi.Properties.Resources.Vyhybka;
            this.prejmenovatVyhybkuToolStripMenuItem.Name = "prejmenovatVyhybkuToolStripMenuItem";
            this.prejmenovatVyhybkuToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.prejmenovatVyhybkuToolStripMenuItem.Text = "Přejmenovat výhybku";
            this.prejmenovatVyhybkuToolStripMenuItem.Click += new System.EventHandler(this.prejmenovatVyhybkuToolStripMenuItem_Click);
            // 
            // prejmenovatNastupToolStripMenuItem
            // 
            this.prejmenovatNastupToolStripMenuItem.Image = global::SimVlakovehoNadrazi.Properties.Resources.nastupiste;
            this.prejmenovatNastupToolStripMenuItem.Name = "prejmenovatNastupToolStripMenuItem";
            this.prejmenovatNastupToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.prejmenovatNastupToolStripMenuItem.Text = "Přejmenovat nástup.";
            this.prejmenovatNastupToolStripMenuItem.Click += new System.EventHandler(this.prejmenovatNastupToolStripMenuItem_Click);
            // 
            // toolStripButtonVlozObrazek
            // 
            this.toolStripButtonVlozObrazek.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonVlozObrazek.Image = global::SimVlakovehoNadrazi.Properties.Resources.picture__pencil;
            this.toolStripButtonVlozObrazek.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonVlozObrazek.Name = "toolStripButtonVlozObrazek";
            this.toolStripButtonVlozObrazek.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonVlozObrazek.Text = "Vlož podklad";
            this.toolStripButtonVlozObrazek.Click += new System.EventHandler(this.toolStripButtonVlozObrazek_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Size = new System.Drawing.Size(86, 13);
            this.toolStripLabel5.Text = "Rozměry plátna:";
            // 
            // toolStripTextBoxRozmeryPlatna
            // 
            this.toolStripTextBoxRozmeryPlatna.AutoSize = false;
            this.toolStripTextBoxRozmeryPlatna.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolStripTextBoxRozmeryPlatna.Name = "toolStripTextBoxRozmeryPlatna";
            this.toolStripTextBoxRozmeryPlatna.Size = new System.Drawing.Size(70, 21);
            this.toolStripTextBoxRozmeryPlatna.KeyUp += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBoxRozmeryPlatna_KeyUp);
            // 
            // toolStripLabel6
            // 
            this.toolStripLabel6.Name = "toolStripLabel6";
            this.toolStripLabel6.Size = new System.Drawing.Size(109, 13);
            this.toolStripLabel6.Text = "Posun infrastruktury:";
            // 
            // toolStripTextBoxPosunOKolik
            // 
            this.toolStripTextBoxPosunOKolik.AutoSize = false;
            this.toolStripTextBoxPosunOKolik.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolStripTextBoxPosunOKolik.Name = "toolStripTextBoxPosunOKolik";
            this.toolStripTextBoxPosunOKolik.Size = new System.Drawing.Size(40, 21);
            // 
            // toolStripSplitButton2
            // 
            this.toolStripSplitButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dopravaToolStripMenuItem,
            this.doluToolStripMenuItem,
            this.dolevaToolStripMenuItem,
            this.nahoruToolStripMenuItem});
            this.toolStripSplitButton2.Image = global::SimVlakovehoNadrazi.Properties.Resources.arrow_move;
            this.toolStripSplitButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton2.Name = "toolStripSplitButton2";
            this.toolStripSplitButton2.Size = new System.Drawing.Size(32, 20);
            this.toolStripSplitButton2.Text = "toolStripSplitButton2";
            // 
            // dopravaToolStripMenuItem
            // 
            this.dopravaToolStripMenuItem.Image = global::SimVlakovehoNadrazi.Properties.Resources.arrow;
            this.dopravaToolStripMenuItem.Name = "dopravaToolStripMenuItem";
            this.dopravaToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.dopravaToolStripMenuItem.Text = "Doprava";
            this.dopravaToolStripMenuItem.Click += new System.EventHandler(this.dopravaToolStripMenuItem_Click);
            // 
            // doluToolStripMenuItem
            // 
            this.doluToolStripMenuItem.Image = global::SimVlakovehoNadrazi.Properties.Resources.arrow_270;
            this.doluToolStripMenuItem.Name = "doluToolStripMenuItem";
            this.doluToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.doluToolStripMenuItem.Text = "Dolů";
            this.doluToolStripMenuItem.Click += new System.EventHandler(this.doluToolStripMenuItem_Click);
            // 
            // dolevaToolStripMenuItem
            // 
            this.dolevaToolStripMenuItem.Image = global::SimVlakovehoNadrazi.Properties.Resources.arrow_180;
            this.dolevaToolStripMenuItem.Name = "dolevaToolStripMenuItem";
            this.dolevaToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.dolevaToolStripMenuItem.Text = "Doleva";
            this.dolevaToolStripMenuItem.Click += new System.EventHandler(this.dolevaToolStripMenuItem_Click);
            // 
            // nahoruToolStripMenuItem
            // 
            this.nahoruToolStripMenuItem.Image = global::SimVlakovehoNadrazi.Properties.Resources.arrow_090;
            this.nahoruToolStripMenuItem.Name = "nahoruToolStripMenuItem";
            this.nahoruToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.nahoruToolStripMenuItem.Text = "Nahoru";
            this.nahoruToolStripMenuItem.Click += new System.EventHandler(this.nahoruToolStripMenuItem_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Image Files(*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG|All files (*.*)|*.*";
            // 
            // FormEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(753, 266);
            this.Controls.Add(this.panelTlacitek);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormEditor";
            this.ShowIcon = false;
            this.Text = "FormEditor";        
            this.panelTlacitek.ResumeLayout(false);
            this.panelTlacitek.PerformLayout();
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.Panel panelTlacitek;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label labelNapoveda;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonKolej;
        private System.Windows.Forms.ToolStripButton toolStripButtonVyhybka;
        private System.Windows.Forms.ToolStripButton toolStripButtonNastupiste;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditKolej;
        private System.Windows.Forms.ToolStripButton toolStripButtonVymazKolej;
        private System.Windows.Forms.ToolStripButton toolStripButtonBodBezier;
        private System.Windows.Forms.ToolStripButton toolStripButtonBodZastav;
        private System.Windows.Forms.ToolStripButton toolStripButtonSouvKolej;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxDelka;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxUhel;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxSouradnice;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxOznaceni;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
        private System.Windows.Forms.ToolStripMenuItem prejmenovatKolejToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem prejmenovatVyhybkuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem prejmenovatNastupToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonVymazNastup;
        private System.Windows.Forms.ListBox listBoxRada;
        private System.Windows.Forms.Button buttonVymaz;
        private System.Windows.Forms.ToolStripButton toolStripButtonVlozObrazek;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel5;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxRozmeryPlatna;
        private System.Windows.Forms.ToolStripLabel toolStripLabel6;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxPosunOKolik;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton2;
        private System.Windows.Forms.ToolStripMenuItem dopravaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem doluToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dolevaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nahoruToolStripMenuItem;
    }
}
