/*
 * Implements the track layout editor: mouse gestures on a zoomable picture box become tracks,
 * switches and platforms that are added to, looked up in, renamed in or removed from the shared
 * InfrastrukturaView. A toolbar handler sets the mode in volba and empties the gesture points.
 * MouseDown records the first point and places the rubber-band start, MouseMove draws the rubber
 * band and shows length, angle and coordinates, and MouseUp adds the end point and runs the branch
 * for the current mode, most of which reset volba to nic. Points are kept in unzoomed model
 * coordinates: they are divided by ProcentniZobrazeni/100 on input and multiplied by it for
 * drawing. Other toolbar controls load a background image, resize the canvas and shift the whole
 * infrastructure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AnimacniJadroLib;
using System.Drawing;
using SimulacniJadro;

namespace SimVlakovehoNadrazi
{
    /// <summary>
    /// Editor na vytvoření infrastruktury
    /// </summary>
    public partial class FormEditor : Form
    {
        /// <summary>
        /// Ends of the rubber-band line in screen coordinates, as ControlPaint.DrawReversibleLine
        /// needs; p1 is set on MouseDown and p2 follows the mouse.
        /// </summary>
        Point p1, p2;
        Color barvaKoleje = Color.Black;
        Pen peroKoleje = new Pen(Color.Black, 1.0f);
        /// <summary>
        /// Brush for the 6 by 6 dots drawn at each gesture point by vykreslitObjekt.
        /// </summary>
        SolidBrush barvaBodu = new SolidBrush(Color.Red);
        SolidBrush barvaNast = new SolidBrush(Color.Brown);

        /// <summary>
        /// Points of the gesture in progress, in model coordinates; MouseDown adds the first one,
        /// every left MouseUp adds another, and the mode branches read entries 0 and 1 and then
        /// clear the list.
        /// </summary>
        List<PointF> seznamBodu = new List<PointF>();
        /// <summary>
        /// Tracks drawn for a switch that is not yet saved; left drags in vyhybka mode collect
        /// them, vratBod offers their ends as snap targets, and a right click hands them to
        /// VyhybkaView.
        /// </summary>
        List<KolejView> seznamKoleji = new List<KolejView>();
              
        InfrastrukturaView infrastrukturaView;

        /// <summary>
        /// Selects which MouseUp branch runs; in nic mode a click only moves p1 and p2 and adds no
        /// point.
        /// </summary>
        VyberVolby volba = VyberVolby.nic;     //vybraná volba

        /// <summary>
        /// Joint list fetched once from the infrastructure and passed by ref to
        /// InfrastrukturaUkladani.VratSpoj whenever an end point is turned into a
        /// Spoj&lt;PointF&gt;.
        /// </summary>
        List<Spoj<PointF>> seznamSpoju;

        /// <summary>
        /// Track used by the Bezier, stop point and related-track modes; saving a track and the
        /// edit and rename lookups set it, and those three toolbar buttons will not start while it
        /// is null.
        /// </summary>
        KolejView editovanKolej;

        /// <summary>
        /// Background image painted under the infrastructure in pictureBox_Paint; null means no
        /// background.
        /// </summary>
        Image imgPodklad = null;

        /// <summary>
        /// Construktor
        /// </summary>
        public FormEditor()
        {
            InitializeComponent();
            // Mono sizes a toolbar text box to its text, so the designer width is kept as its minimum.
            foreach (ToolStripTextBox textBox in toolStrip1.Items.OfType<ToolStripTextBox>())
                textBox.TextBox.MinimumSize = new Size(textBox.Width, 0);
            infrastrukturaView = InfrastrukturaView.GetInfrastrukturuView();
            AktualizujVelikostPlatna();

            // Needs infrastrukturaView, so it has to follow the assignment above.
            seznamSpoju = infrastrukturaView.VratSeznamSpoju();
            iniRadaNaPoc();
            
        }

        public void AktualizujVelikostPlatna()
        {
            // The stored canvas size is unzoomed, so 800 at ProcentniZobrazeni 150 gives a 1200
            // pixel wide picture box; the text box then shows the zoomed size as width:height, the
            // format its KeyUp handler parses.
            pictureBox.Width = (int)(Properties.Settings.Default.SirkaPlatna * RozhraniAnimace.ProcentniZobrazeni/ 100f);
            pictureBox.Height = (int)(Properties.Settings.Default.VyskaPlatna * RozhraniAnimace.ProcentniZobrazeni / 100f);
            toolStripTextBoxRozmeryPlatna.Text = pictureBox.Width.ToString() + ":" + pictureBox.Height.ToString();
        }

         private void iniRadaNaPoc()
        {
            // Messages are inserted at index 0, so the newest hint is always at the top of the
            // list.
            listBoxRada.Items.Insert(0, "V horní nabídce zvolte akci.");
        }
       
        //vrací bod a pokud nalezne definuje seznam bodu v koleji
        private bool vratBod(ref PointF bod)
        {
            // Snaps in three stages and stops at the first match: points of the current gesture,
            // then both ends of the unsaved switch tracks, then infrastrukturaView.VratBod. On a
            // match bod is replaced by the stored point, so new geometry shares its exact
            // coordinates. The last stage's result is returned as it is.
            GeometFce geometFce = new GeometFce();

            //Nejprve lze kotvit do bodu, který již byl vykreslen v koleji se kterou se zrovna pracuje
            for (int i = 0; i < seznamBodu.Count; i++)
            {
                if (geometFce.JeBodTotozny(bod, seznamBodu[i]))
                {
                    bod = seznamBodu[i];
                    return true;
                }
            }

            //zkouším najít kotvý bod na ostatních kolejích, které se ještě nevložili do infrastructury
            for (int i = 0; i < seznamKoleji.Count; i++)
            {
                if (geometFce.JeBodTotozny(bod, seznamKoleji[i].Odkud.Identifikator))
                {
                    bod = seznamKoleji[i].Odkud.Identifikator;
                    return true;
                }

                if (geometFce.JeBodTotozny(bod, seznamKoleji[i].Kam.Identifikator))
                {
                    bod = seznamKoleji[i].Kam.Identifikator;
                    return true;
                }
            }

            //nelze ukotvit do koleje která je ještě v testovanině

            //zkoušíme nalézt stávající bod nalezený v celé infrastruktuře
            return infrastrukturaView.VratBod(ref bod);
        }

        private void pictureBox_MouseMove(object sender, MouseEventArgs e)
        {
          
            // Coordinates are shown on every move, whether or not a button is pressed.
            vypisSouradnic(new PointF(e.X, e.Y));
            GeometFce geometFce = new GeometFce();
            //kreslí se čára
            if (e.Button == MouseButtons.Left && volba != VyberVolby.nic && volba != VyberVolby.editKoleje )
            {
                 // Drawing the same reversible line twice restores the screen, so the first call
                 // erases the previous rubber band and the second draws the new one; editKoleje
                 // mode gets no rubber band.
                 ControlPaint.DrawReversibleLine(p1, p2, barvaKoleje);
                 p2 = ((Control)sender).PointToScreen(e.Location);
                 ControlPaint.DrawReversibleLine(p1, p2, barvaKoleje);

                 vypocitejDelku(p1, p2);

                 // The UhelAB_R result is converted from radians to degrees and shown as 360 minus
                 // that value, so π/2 becomes 90 and is displayed as 270.
                 double uhel = geometFce.UhelAB_R(p1, p2) * 360 / (Math.PI * 2);
                 uhel = 360 - uhel;
                 toolStripTextBoxUhel.Text = uhel.ToString();
            }

            // A right drag updates length and angle but draws no line, and its angle is shown
            // without the 360 subtraction.
            if (e.Button == MouseButtons.Right)
            {
                p2 = ((Control)sender).PointToScreen(e.Location);
                vypocitejDelku(p1, p2);

                double uhel = geometFce.UhelAB_R(p1, p2) * 360 / (Math.PI * 2);
                toolStripTextBoxUhel.Text = uhel.ToString();
            }
        }

        //vypis souřadnicw
        private void vypisSouradnic(PointF bod)
        {
            bod = vratNovyBod(bod);
            // The "####" format rounds to whole numbers and prints nothing for zero, so the origin
            // is shown as ":".
            toolStripTextBoxSouradnice.Text = bod.X.ToString("####") + ":" + bod.Y.ToString("####");
        }

        //vypočítá délku koleje
        private void vypocitejDelku(PointF p1, PointF p2)
        {
            GeometFce geometFce = new GeometFce();
            float zvetseni = RozhraniAnimace.ProcentniZobrazeni;
            zvetseni = zvetseni / 100.0f;

            // p1 and p2 are screen points, but only their distance matters; dividing by the zoom
            // factor gives model length, so 200 pixels at 200 % is 100.
            double delka = geometFce.VratVelikost(p1, p2);
            delka = delka / zvetseni;
            toolStripTextBoxDelka.Text = delka.ToString();
        }


        //dle zvětšení vrací správný bod
        private PointF vratNovyBod(PointF bod)
        {
            float zvetseni = RozhraniAnimace.ProcentniZobrazeni;

            zvetseni = zvetseni / 100.0f;

            // Screen to model: at 200 % the pixel (100, 50) becomes (50, 25). A ProcentniZobrazeni
            // of zero yields infinite or NaN coordinates rather than an exception.
            PointF novyBod = new PointF(bod.X / zvetseni, bod.Y / zvetseni);

            return novyBod;
        }

        private PointF vratNovyBodVykresl(PointF bod)
        {
            float zvetseni = RozhraniAnimace.ProcentniZobrazeni;

            zvetseni = zvetseni / 100.0f;

            // Inverse of vratNovyBod, model to picture box pixels for drawing; (50, 25) at 200 %
            // is drawn at (100, 50).
            PointF novyBod = new PointF(bod.X * zvetseni, bod.Y * zvetseni);

            return novyBod;
        }
      
        private void pictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Every press restarts the rubber band at the cursor. A point is stored here only when
            // the gesture is empty, so later points of a multi-point gesture such as a platform
            // come from MouseUp.
            p1 = ((Control)sender).PointToScreen(e.Location);
            p2 = p1;

            //nastaven level a kliknuto na velké tlačítko myši
            if (e.Button == MouseButtons.Left && volba != VyberVolby.nic)
            {
                //první přidávaný bod
                if (seznamBodu.Count == 0)
                {
                    //bod dle levého tlačítka myši
                    PointF bod = new PointF(e.X, e.Y);

                    //přepočítá bod dle zvětšování
                    bod = vratNovyBod(bod);

                    //bod přidáván v jiných objektech
                    if (vratBod(ref bod))
                    {              
                        // On a snap the stored point, not the clicked one, starts the gesture.
                        listBoxRada.Items.Insert(0, "Spoj nalezen " + bod.ToString());

                        //vrácený tak začíná kolej
                        seznamBodu.Add(bod);
                        
                        //zajistím že kresli se od tohoto bodu odkud byl poslán
                        PointF nBod = vratNovyBodVykresl(bod);

                        // Moves the screen start of the rubber band by the gap between the snapped
                        // point's zoomed pixel and the click: a click at (103, 52) at 200 %
                        // snapped to model (50, 25) shifts p1 by (-3, -2).
                        p1.X += (int)nBod.X - e.X;
                        p1.Y += (int)nBod.Y - e.Y;

                        p2 = p1;
                    }
                    else
                    {
                        //nalezen bod kreslím původní bod
                        seznamBodu.Add(bod);
                    }
                }
            }
        }

        //vykreslí se nový bod, nová kolej nebo výhybka...
        private void pictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Every left release in a mode other than nic adds the end point; the branches further
            // down consume the points.
            if (e.Button == MouseButtons.Left && volba != VyberVolby.nic)
            {
                //vymaž poslední
                ControlPaint.DrawReversibleLine(p1, p2, Color.Black);

                //uložené body pro další krok v seznamu
                PointF bod = new PointF(e.X, e.Y);

                bod = vratNovyBod(bod);

                // Same three-stage snap as in MouseDown.
                if (vratBod(ref bod))
                {                
                    listBoxRada.Items.Insert(0, "Spoj nalezen " + bod.ToString());

                    //vrácený tak začíná kolej
                    seznamBodu.Add(bod);
                
                    // As in MouseDown, the snapped point is converted to zoomed pixels with
                    // vratNovyBodVykresl before it shifts p1.
                    PointF nBod = vratNovyBodVykresl(bod);
                    p1.X += (int)nBod.X - e.X;
                    p1.Y += (int)nBod.Y - e.Y;
                    p2 = p1;
                }
                else
                {
                    //nalezen bod kreslím ten poslaný
                    seznamBodu.Add(bod);
                }
                
                 //zkusím vykreslit body pokud ještě nejsou vykresleny
                 if (volba != VyberVolby.editKoleje)
                     vykreslitObjekt();
            }

            //uprava textu a uložení výhybky
            if (e.Button == MouseButtons.Right && volba != VyberVolby.nic)
            {
                // A right click saves the switch built from the tracks collected in seznamKoleji,
                // names it from the Označení box, and empties the list for the next switch.
                if (volba == VyberVolby.vyhybka)
                {
                    //výhybka
                    VyhybkaView vyh = new VyhybkaView(seznamKoleji);
                    vyh.Oznaceni = toolStripTextBoxOznaceni.Text;
                    infrastrukturaView.PridatVyhybku(vyh);

                    volba = VyberVolby.nic;
                    listBoxRada.Items.Insert(0, "Výhybka " + vyh.Oznaceni + " uložena.");
                    seznamKoleji.Clear();
                    iniRadaNaPoc();                  
                }

                if (volba == VyberVolby.nastupiste)
                {
                    //uložím nespupiště do infrastruktury
                    NastupisteView nastup = new NastupisteView(seznamBodu);
                    nastup.Nazev = toolStripTextBoxOznaceni.Text;
                    // The right-click position, converted to model coordinates, becomes the anchor
                    // of the platform name.
                    nastup.BodTextu = vratNovyBod(e.Location);

                    infrastrukturaView.PridatNastupiste(nastup);

                    listBoxRada.Items.Insert(0, "Nástupiště " + nastup.Nazev + " uloženo.");

                    seznamBodu.Clear();

                    volba = VyberVolby.nic;
                    iniRadaNaPoc();           
                }
            }

            // Only the left button collects points, and everything below works on them.
            if (e.Button != MouseButtons.Left) return;

           //uložení koleje
            if (volba == VyberVolby.kolej)
            {
                // Uses the two points from MouseDown and MouseUp; each end becomes a Spoj<PointF>
                // through VratSpoj with the shared seznamSpoju. vykreslitObjekt has already drawn
                // the points before they are cleared below.
                KolejView kol = new KolejView(InfrastrukturaUkladani.VratSpoj(seznamBodu[0], ref seznamSpoju), 
                                                InfrastrukturaUkladani.VratSpoj(seznamBodu[1], ref seznamSpoju));               

                kol.Oznaceni = toolStripTextBoxOznaceni.Text;
                infrastrukturaView.PridatKolej(kol);

                // The new track becomes the edited one, so the Bezier, stop point and
                // related-track tools can be used on it right away.
                editovanKolej = kol;

                seznamBodu.Clear();
                volba = VyberVolby.nic;

                listBoxRada.Items.Insert(0, "Kolej " + kol.Oznaceni + " uložena.");
                iniRadaNaPoc();           
            }
                //kresim výhybku - kolej*
               if(volba == VyberVolby.vyhybka)
               {
                    KolejView kol = new KolejView(InfrastrukturaUkladani.VratSpoj(seznamBodu[0], ref seznamSpoju),
                        InfrastrukturaUkladani.VratSpoj(seznamBodu[1], ref seznamSpoju));

                    kol.Oznaceni = toolStripTextBoxOznaceni.Text;
                  
                    // In switch mode each drag only adds a track to seznamKoleji; nothing reaches
                    // the infrastructure before the right click, and volba stays vyhybka for the
                    // next track.
                    seznamKoleji.Add(kol);

                    seznamBodu.Clear();
                    
                }
                //kreslím nástupiště zjistím jestli je souvislé
                if(volba == VyberVolby.nastupiste)
                {
                    //v p1 priradim p2 jelikoz vymazany byl zpetne vykreslen rudý bod
                    p1 = p2;

                    GeometFce geometFce = new GeometFce();

                    // The outline is filled once its last point matches its first; until then each
                    // drag only adds a point, and volba stays nastupiste until the right click
                    // saves it.
                    if (geometFce.JeBodTotozny(seznamBodu[0], seznamBodu[seznamBodu.Count - 1]))
                    {
                        //projdu všechny body a vykreslim pokud se nekreslim souvislou čáru
                        PointF[] body = new PointF[seznamBodu.Count];
                        //nakreslím novou
                        for (int i = 0; i < body.Length; i++)
                        {
                            // FillPolygon takes pixel points, so each model point is zoomed first.
                            body[i] = vratNovyBodVykresl(seznamBodu[i]);
                        }

                        using (Graphics grafika = this.pictureBox.CreateGraphics())
                            grafika.FillPolygon(barvaNast, body);
                    }
                }

                //obsluha editace 
                if(volba == VyberVolby.editKoleje)
                {
                    // editovanKolej is an out argument, so it receives whatever VratKolej writes,
                    // even when no track is found.
                    if(infrastrukturaView.VratKolej(seznamBodu[0], seznamBodu[1], out editovanKolej))
                    {
                        listBoxRada.Items.Insert(0, "Kolej " + editovanKolej.Oznaceni + " delka " + editovanKolej.Delka.ToString());
                        if (editovanKolej.PrislusnostKVyhybce != null)
                         listBoxRada.Items.Insert(0, "Kolej patří výhybce "
                             + editovanKolej.PrislusnostKVyhybce.Oznaceni);
                    }
                    else
                    {
                        listBoxRada.Items.Insert(0, "Kolej nenalezena");
                    }

                    volba = VyberVolby.nic;
                    iniRadaNaPoc();

                    seznamBodu.Clear();
                }

                //přidání souvisejicí koleje
                if(volba == VyberVolby.pridatSouvKolej)
                {
                    KolejView souv;

                    // The found track is attached to editovanKolej, which the toolbar handler
                    // checked for null before it allowed this mode.
                    if(infrastrukturaView.VratKolej(seznamBodu[0], seznamBodu[1], out souv))
                    {
                        editovanKolej.SouvisejiciKolej = souv;                    
                        listBoxRada.Items.Insert(0, "Kolej " + souv.Oznaceni + " přiřazena");
                    }
                    else
                        listBoxRada.Items.Insert(0, "Kolej nepřiřazena");
                    
                    volba = VyberVolby.nic;
                    iniRadaNaPoc();

                    seznamBodu.Clear();
                }

                if (volba == VyberVolby.pridatBez)
                {
                    // The two drag points become the Bezier control points; PosunInfrastruktury
                    // shifts PomBody only while JeOhnuta is true.
                    editovanKolej.PomBody[0] = seznamBodu[0];
                    editovanKolej.PomBody[1] = seznamBodu[1];

                    editovanKolej.JeOhnuta = true;
                    volba = VyberVolby.nic;
                    iniRadaNaPoc();

                    seznamBodu.Clear();
                    listBoxRada.Items.Insert(0, "Bezierovy body přidany");
                    // The canvas is wiped and redrawn from the model so the earlier drawing of the
                    // track does not remain.
                    smazPlochu();
                    vykresleniOblasti();
                }

                if(volba == VyberVolby.pridatBodyZas)
                {
                    // The drag has to start at a track joint: its start point is turned into a
                    // Spoj, and the stop distance is the VratVelikost length from that joint to
                    // where the drag ended.
                    Spoj<PointF> spoj = 
                        InfrastrukturaUkladani.VratSpoj(seznamBodu[0], ref seznamSpoju);

                    GeometFce geometFce = new GeometFce();
                    double delkaBodu = geometFce.VratVelikost(spoj.Identifikator, seznamBodu[1]);
                    // A reference comparison decides the direction: a drag from Odkud sets the
                    // Odkud-to-Kam stop point, and a drag from any other joint sets the
                    // Kam-to-Odkud one.
                    if (spoj == editovanKolej.Odkud)
                    {
                        editovanKolej.BodZastaveniOdkudKam = delkaBodu;
                    }
                    else
                    {
                        editovanKolej.BodZastaveniKamOdkud = delkaBodu;
                    }

                    seznamBodu.Clear();
                    smazPlochu();
                    vykresleniOblasti();

                    volba = VyberVolby.nic;

                    listBoxRada.Items.Insert(0, "Bod zatavení je přidán.");
                    iniRadaNaPoc();
                }

                //přejmenování koleje
                if(volba == VyberVolby.prejmKolej)
                {
                    // Renaming also makes the found track the edited one, and a miss overwrites
                    // editovanKolej through the out argument.
                    if (infrastrukturaView.VratKolej(seznamBodu[0], seznamBodu[1], out editovanKolej))
                    {
                        editovanKolej.Oznaceni = toolStripTextBoxOznaceni.Text;
                        listBoxRada.Items.Insert(0, "Kolej přejmenovaná na " + editovanKolej.Oznaceni );
                    }
                    else
                    {
                        listBoxRada.Items.Insert(0, "Kolej nenalezena");
                    }

                    volba = VyberVolby.nic;
                    seznamBodu.Clear();
                }
                
                //přejmenování výhybky
                if(volba == VyberVolby.prejmVyhybku)
                {
                    VyhybkaView vyh;

                    // The drag has to run along one track of the switch; the Označení text is read
                    // when the button is released.
                    if (infrastrukturaView.VratVyhybku(seznamBodu[0], seznamBodu[1], out vyh))
                    {
                        vyh.Oznaceni = toolStripTextBoxOznaceni.Text;
                        listBoxRada.Items.Insert(0, "Vyhýbka přejmenovaná na " + vyh.Oznaceni );
                    }
                    else
                    {
                        listBoxRada.Items.Insert(0, "Vyhýbka nenalezena");
                    }

                    volba = VyberVolby.nic;
                    seznamBodu.Clear();
                }

                if(volba == VyberVolby.prejmNastup)
                {
                    NastupisteView nastup;
                    // Only the press point is used to find the platform, and it also becomes the
                    // new anchor of its name.
                    if(infrastrukturaView.VratNastupiste(seznamBodu[0], out nastup))
                    {
                        nastup.Nazev = toolStripTextBoxOznaceni.Text;
                        nastup.BodTextu = seznamBodu[0];
                        listBoxRada.Items.Insert(0, "Nástupiště přejmenováno na " + nastup.Nazev);
                    }
                    else
                    {
                        listBoxRada.Items.Insert(0, "Nástupiště nenalezeno");
                    }

                    volba = VyberVolby.nic;
                    seznamBodu.Clear();

                    vykresleniOblasti();
                }

                //maže nastupiště
                if (volba == VyberVolby.vymazatNast)
                {
                    NastupisteView nastup;

                    // Deletion uses only the press point; Refresh then repaints through
                    // pictureBox_Paint so the removed platform disappears.
                    if (infrastrukturaView.VratNastupiste(seznamBodu[0], out nastup))
                    {
                        infrastrukturaView.VymazNastupiste(nastup);
                        listBoxRada.Items.Insert(0, "Nástupiště vymazáno");
                    }
                    else
                    {
                        listBoxRada.Items.Insert(0, "Nástupiště nenalezeno");
                    }

                    volba = VyberVolby.nic;
                    seznamBodu.Clear();
                    pictureBox.Refresh();                    
                }

                //maže spoj
                if (volba == VyberVolby.vymazatKolej)
                {
                    KolejView kolej;

                    // Refresh repaints from the model, which removes the deleted track from the
                    // screen.
                    if (infrastrukturaView.VratKolej(seznamBodu[0], seznamBodu[1], out kolej))
                    {
                        infrastrukturaView.VymazKolej(kolej);
                        listBoxRada.Items.Insert(0, "Kolej vymazána");
                    }
                    else
                    {
                        listBoxRada.Items.Insert(0, "Kolej nenalezena");
                    }

                    volba = VyberVolby.nic;
                    seznamBodu.Clear();

                    pictureBox.Refresh();       
                }
        }

        //vykreslí objekt - by se nemělo maňákovat
        private void vykreslitObjekt()
        {
            // Draws straight onto the control, so the result lasts only until the next Paint: a 6
            // by 6 dot centred on each point and a peroKoleje line between consecutive points. An
            // empty list draws nothing.
            if (seznamBodu.Count > 0)
            {
                Graphics grafika = pictureBox.CreateGraphics();

                PointF bod = vratNovyBodVykresl(seznamBodu[0]);

                grafika.FillEllipse(barvaBodu, bod.X - 3, bod.Y - 3, 6, 6);

                //rozsviti všechny správné body
                for (int i = 1; i < seznamBodu.Count; i++)
                {
                    bod = vratNovyBodVykresl(seznamBodu[i]);
                    grafika.FillEllipse(barvaBodu, bod.X - 3, bod.Y - 3, 6, 6);

                    //+ nově vykreslí kolej
                    grafika.DrawLine(peroKoleje, vratNovyBodVykresl(seznamBodu[i - 1]),
                        vratNovyBodVykresl(seznamBodu[i]));
                }
                grafika.Dispose();
            }
        }

        //smaže plochu
        private void smazPlochu()
        {
            // Paints the whole picture box white, covering the background image as well until the
            // next Paint.
            using (SolidBrush brushBi = new SolidBrush(Color.White))
            using (Graphics grafika = this.pictureBox.CreateGraphics())
                grafika.FillRectangle(brushBi, 0, 0, pictureBox.Width, pictureBox.Height);
        }

        //vykreslí infrastructuru
        public void vykresleniOblasti()
        {
            // Draws the model directly on the control; VymazaniPlochy wipes the surface first so
            // removed parts do not linger.
            using (Graphics grafika = pictureBox.CreateGraphics())
                infrastrukturaView.VykresleniOblasti(grafika, true);
        }

        public void VymazaniPlochy()
        {
            smazPlochu();
            vykresleniOblasti();
        }

        private void pictureBox_Paint(object sender, PaintEventArgs e)
        {
            // The background is drawn first, unscaled at the pixel origin, so the infrastructure
            // is painted over it.
            if (imgPodklad != null)
            {
                e.Graphics.DrawImage(imgPodklad, 0, 0);
            }

            infrastrukturaView.VykresleniOblasti(e.Graphics, true);
        }

        /// <summary>
        /// Each mode button sets volba and empties seznamBodu, so points from an abandoned gesture
        /// never reach the new mode.
        /// </summary>
        private void toolStripButtonKolej_Click(object sender, EventArgs e)
        {
            volba = VyberVolby.kolej;
            seznamBodu.Clear();
           
            listBoxRada.Items.Insert(0, "Stiskem myši zvolite počátek koleje a tahnutím nakreslite kolej. Pokud je vyplněný název, tak se uloží.");
        }

        private void toolStripButtonVyhybka_Click(object sender, EventArgs e)
        {
            volba = VyberVolby.vyhybka;

            seznamBodu.Clear();
            // Also discards the tracks of a switch that was never saved.
            seznamKoleji.Clear();

            listBoxRada.Items.Insert(0, "Stiskem myši zvolite počátek první koleje tvořící vyhýbku, tahnutím nakreslite kolej a potom taháté další koleje. Výhybku uložíte stiknutím pravého tlačítka myši.");
        }

        private void toolStripButtonNastupiste_Click(object sender, EventArgs e)
        {
            volba = VyberVolby.nastupiste;

            seznamBodu.Clear();

            listBoxRada.Items.Insert(0, "Taháním kreslíte nástupiště a až uděláte hranu zpět do počátku, tak vykreslí nastubiště a pravým tlačítkem myši zvolíte umístění názvu a uloží do infrastruktury.");
        }

        private void toolStripButtonEditKolej_Click(object sender, EventArgs e)
        {
            volba = VyberVolby.editKoleje;
            seznamBodu.Clear();

            listBoxRada.Items.Insert(0, "Táhnutím od spoje k druhému spoji koleje zvolíte kolej pro editování");
        }

        private void toolStripButtonVymazKolej_Click(object sender, EventArgs e)
        {
            volba = VyberVolby.vymazatKolej;
            seznamBodu.Clear();

            listBoxRada.Items.Insert(0, "Táhnutím od spoje k druhému spoji koleje, danou kolej vymažete, pokud je součástí vyhýbky, tak celou vyhýbku");
        }

        private void toolStripButtonBodBezier_Click(object sender, EventArgs e)
        {
            // Points are cleared even when the mode is refused; in that case volba keeps its
            // previous value.
            seznamBodu.Clear();

            //nelze się dostat přidávat bod pokud ještě není určena editovaná kolej takže nelze přidat tuto funkci
            if (editovanKolej != null)
            {
                volba = VyberVolby.pridatBez;
                listBoxRada.Items.Insert(0, "Kolej " + editovanKolej.Oznaceni + " delka " + editovanKolej.Delka.ToString());
                listBoxRada.Items.Insert(0, "Táhnutím zvolíte druhý a třetí bod Bézierovy křivky.");
            }
            else
            {
                listBoxRada.Items.Insert(0, "Neni vybrána kolej pro editaci.");
            }

        }

        private void toolStripButtonBodZastav_Click(object sender, EventArgs e)
        {
            seznamBodu.Clear();

            //nelze se dostat na metodu protože není editována kolej takže nelze odkryt tuto funkci
            if (editovanKolej != null)
            {
                volba = VyberVolby.pridatBodyZas;

                listBoxRada.Items.Insert(0, "Kolej " + editovanKolej.Oznaceni + " delka " + editovanKolej.Delka.ToString());
                listBoxRada.Items.Insert(0, "Táhnutím od spoje určíte bod zastavení ve směru táhnutí.");
            }
            else
            {
                listBoxRada.Items.Insert(0, "Neni vybrána kolej pro editaci.");
            }
        }
        
        private void toolStripButtonSouvKolej_Click(object sender, EventArgs e)
        {
            seznamBodu.Clear();

            //nelze se dostat na metodu protože není editována kolej takže nelze odkryt tuto funkci
            if (editovanKolej != null)
            {
                volba = VyberVolby.pridatSouvKolej;

                listBoxRada.Items.Insert(0, "Kolej " + editovanKolej.Oznaceni + " delka " + editovanKolej.Delka.ToString());
                listBoxRada.Items.Insert(0, "Táhnutím od spoje k druhému spoji koleje zvolíte související kolej.");
            }
            else
            {
                listBoxRada.Items.Insert(0, "Neni vybrána kolej pro editaci.");
            }
        }

        private void prejmenovatKolejToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Rename modes read the Označení text when the drag ends, so the name can be typed
            // before or after the mode is chosen.
            volba = VyberVolby.prejmKolej;
            seznamBodu.Clear();
            listBoxRada.Items.Insert(0, "Táhnutím od spoje k druhému spoji koleje přejmenujete kolej.");
        }

        private void prejmenovatVyhybkuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            volba = VyberVolby.prejmVyhybku;
            seznamBodu.Clear();
            listBoxRada.Items.Insert(0, "Táhnutím od spoje k druhému spoji koleje z vyhýbky, přejmenute vyhýbku.");
        }

        private void prejmenovatNastupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            volba = VyberVolby.prejmNastup;
            seznamBodu.Clear();
            listBoxRada.Items.Insert(0, "Klikem do nástupiště určitě bod počátku textu a název se uloží.");
        }

        private void toolStripButtonVymazNastup_Click(object sender, EventArgs e)
        {
            volba = VyberVolby.vymazatNast;
            seznamBodu.Clear();
            listBoxRada.Items.Insert(0, "Klikem do nástupiště dané nástupiště vymažete.");
        }

        private void buttonVymaz_Click(object sender, EventArgs e)
        {
            listBoxRada.Items.Clear();
        }

        private void toolStripButtonVlozObrazek_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The previous background is disposed before a new one is loaded; the new image is
                // drawn once here and again on every Paint.
                imgPodklad?.Dispose();
                imgPodklad = Image.FromFile(openFileDialog.FileName);
                Graphics g = pictureBox.CreateGraphics();
                g.DrawImage(imgPodklad, 0, 0);
                infrastrukturaView.VykresleniOblasti(g, true);
                g.Dispose();
             }
        }

        private void toolStripTextBoxRozmeryPlatna_KeyUp(object sender, KeyEventArgs e)
        {
            // Only the Enter key applies the size.
            if (e.KeyCode == Keys.Return)
            {
                string hodnota = toolStripTextBoxRozmeryPlatna.Text;
                int pozice = hodnota.IndexOf(":");

                // Rejects a missing colon (-1) and a leading one (0). For "1200:600" pozice is 4,
                // giving width 1200 and height 600; "1200:" fails the second TryParse.
                if (pozice < 1)
                {
                    MessageBox.Show("Formát hodnot je šířka:výška", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                int sirka;
                if (int.TryParse(hodnota.Substring(0, pozice), out sirka))
                {
                    int vyska;
                    if (int.TryParse(hodnota.Substring(pozice + 1), out vyska))
                    {
                        if (vyska > 0 && sirka > 0)
                        {
                            // The typed size is in zoomed pixels, so it is stored unzoomed:
                            // 1200:600 at 150 % is saved as 800 and 400, while the picture box
                            // takes the typed size directly.
                            Properties.Settings.Default.SirkaPlatna = (int)(sirka / (RozhraniAnimace.ProcentniZobrazeni / 100f));
                            Properties.Settings.Default.VyskaPlatna = (int)(vyska / (RozhraniAnimace.ProcentniZobrazeni / 100f));
                            Properties.Settings.Default.Save();

                            pictureBox.Width = sirka;
                            pictureBox.Height = vyska;

                            // Called only after the new size has been saved to the settings.
                            FormHlavni.GetFormHlavni().AktualizovatVelikostPlatnaSim();


                        }
                        else
                        MessageBox.Show("Hodnota musí být kladné číslo.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        MessageBox.Show("Hodnota musí být kladné celé číslo.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                    MessageBox.Show("Hodnota musí být kladné celé číslo.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void dopravaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int velikost;
            // The offset is in model units; TryParse also accepts a negative number, which moves
            // the layout the other way.
            if (int.TryParse(toolStripTextBoxPosunOKolik.Text, out velikost))
            {
                PosunInfrastruktury(velikost, 0);
            }
            else
                MessageBox.Show("Hodnota musí být kladné celé číslo.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void PosunInfrastruktury(int x, int y)
        {
            // Moves every joint, Bezier control point, platform point and platform name anchor by
            // (x, y), then invalidates the picture box so Paint redraws it. Joints are first
            // gathered into a list without duplicates, so a joint shared by several tracks moves
            // once rather than once per track.
            List<Spoj<PointF>> kontrolniSezSpoju = new List<Spoj<PointF>>();

            foreach (KolejView kolej in infrastrukturaView.Koleje)
            {
                pridatSpoj(kolej.Odkud, ref kontrolniSezSpoju);
                pridatSpoj(kolej.Kam, ref kontrolniSezSpoju);

                // Control points belong to the track itself, not to a joint, so they are moved
                // here, and only when JeOhnuta is set.
                if (kolej.JeOhnuta)
                {
                    kolej.PomBody[0] = new PointF(kolej.PomBody[0].X + x, kolej.PomBody[0].Y + y);
                    kolej.PomBody[1] = new PointF(kolej.PomBody[1].X + x, kolej.PomBody[1].Y + y);
                }
            }

            // Tracks held by switches are walked as well, with the same joint collection and
            // control point shift.
            foreach (VyhybkaView vyh in infrastrukturaView.Vyhybky)
            {
                foreach (KolejView kolej in vyh.Koleje)
                {
                    pridatSpoj(kolej.Odkud, ref kontrolniSezSpoju);
                    pridatSpoj(kolej.Kam, ref kontrolniSezSpoju);

                    if (kolej.JeOhnuta)
                    {
                        kolej.PomBody[0] = new PointF(kolej.PomBody[0].X + x, kolej.PomBody[0].Y + y);
                        kolej.PomBody[1] = new PointF(kolej.PomBody[1].X + x, kolej.PomBody[1].Y + y);
                    }
                }
            }

            // Each joint gets a new Identifikator; (100, 40) shifted right by 10 becomes (110,
            // 40).
            for (int i = 0; i < kontrolniSezSpoju.Count; i++)
            {
                kontrolniSezSpoju[i].Identifikator = new PointF(kontrolniSezSpoju[i].Identifikator.X + x,
                                                                kontrolniSezSpoju[i].Identifikator.Y + y);
            }

            foreach (NastupisteView nast in infrastrukturaView.SeznamNastupist)
            {
                nast.BodTextu = new PointF(nast.BodTextu.X + x, nast.BodTextu.Y + y);
                // Shifted points are written back index by index into the list returned by
                // getNastupiste.
                List<PointF> body = nast.getNastupiste();
                for (int i = 0; i < body.Count; i++)
                {
                    body[i] = new PointF(body[i].X + x, body[i].Y + y);
                }            
            }

            pictureBox.Invalidate();
        }

        private void pridatSpoj(Spoj<PointF> bod, ref List<Spoj<PointF>> sez)
        {
            bool nalezen = false;

            foreach (Spoj<PointF> spo in sez)
            {
                // Duplicates are judged by exact X and Y equality of Identifikator, not by object
                // reference.
                if (spo.Identifikator.X == bod.Identifikator.X && spo.Identifikator.Y == bod.Identifikator.Y)
                    nalezen = true;
            }

            if (nalezen == false)
                sez.Add(bod);
        }

        private void doluToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int velikost;
            if (int.TryParse(toolStripTextBoxPosunOKolik.Text, out velikost))
            {
                PosunInfrastruktury(0, velikost);
            }
            else
                MessageBox.Show("Hodnota musí být kladné celé číslo.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void dolevaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int velikost;
            if (int.TryParse(toolStripTextBoxPosunOKolik.Text, out velikost))
            {
                // Left and up reuse PosunInfrastruktury with the value negated.
                PosunInfrastruktury(-1 * velikost, 0);
            }
            else
                MessageBox.Show("Hodnota musí být kladné celé číslo.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void nahoruToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int velikost;
            if (int.TryParse(toolStripTextBoxPosunOKolik.Text, out velikost))
            {
                PosunInfrastruktury(0, -1 * velikost);
            }
            else
                MessageBox.Show("Hodnota musí být kladné celé číslo.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

    }
}
