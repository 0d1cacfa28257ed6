/*
 * Turns a simulated train into a drawable consist. The train's category picks one of four colour
 * schemes, and its length is cut into 25-unit coaches plus one locomotive image chosen by the
 * remainder. SestavSoupravu reads the category and calls one Sestav* method, which appends coaches
 * and then the locomotive to seznamVozu. It then reverses that list so the locomotive leads, and
 * wraps it in a Souprava with the train attached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace AnimacniJadroLib
{
    class SestaveniVlaku
    {
        List<IVozidlo> seznamVozu;

        public SestaveniVlaku()
        {
            this.seznamVozu = new List<IVozidlo>();
        }

        public Souprava SestavSoupravu(SimulacniJadro.Vlak<PointF, double> vlak, bool prijezdovou)
        {
            double delka = vlak.SkutecnaDelka;
            // A missing category is written back onto the train as "Sv". That uppercases to "SV",
            // matches none of the tests below and yields the yellow set.
            if (vlak.Druh == null) vlak.Druh = "Sv";
            string kategorie = vlak.Druh.ToUpper();
            // A split category such as "OS/R" gives "OS" (green) for an arrival and "R" (red) for
            // a departure. Because idxSep must be above 0, a leading slash leaves the category
            // whole.
            int idxSep = kategorie.IndexOf("/");
            if (idxSep > 0)
            {
                if (prijezdovou) kategorie = kategorie.Substring(0, idxSep);
                else kategorie = kategorie.Substring(idxSep + 1);
            }
            // These are substring tests checked in order, and the first hit wins. A category
            // containing both "IC" and "R" is therefore blue, and any other category containing
            // "R" is red.
            if (kategorie.IndexOf("EC") >= 0 || kategorie.IndexOf("IC") >= 0 || kategorie.IndexOf("SC") >= 0)
                SestavModryVlak(delka);
            else if (kategorie.IndexOf("EX") >= 0 || kategorie.IndexOf("R") >= 0 || kategorie.IndexOf("SP") >= 0)
                SestavCervenyVlak(delka);
            else if (kategorie.IndexOf("OS") >= 0)
                SestavZelenyVlak(delka);
            else
                SestavZlutyVlak(delka);
            // Coaches are appended first and the locomotive last, so reversing puts the locomotive
            // at the head of the consist.
            seznamVozu.Reverse();
            Souprava vraceni = new Souprava(seznamVozu);
            vraceni.InfoVlaku = vlak;
            return vraceni;
        }

        private void SestavCervenyVlak(double delka)
        {
            // Worked example: length 60 becomes 35 and then 10, giving two coaches and a CerLok11
            // locomotive with length 10. Length 70 leaves 20, giving two coaches and CerLok17.
            // Length exactly 25 gives no coach and CerLok25. Zero or negative lengths fall through
            // to the 11 variant.
            while (delka > 25)
            {
                PridejVagon(TypyVagonu.CerCesVag25);
                delka -= 25;
            }
            if (delka <= 25 && delka > 20)
                PridejLokomotivu(TypyLokomotiv.CerLok25, delka);
            else if (delka <= 20 && delka > 13)
                PridejLokomotivu(TypyLokomotiv.CerLok17, delka);
            else
                PridejLokomotivu(TypyLokomotiv.CerLok11, delka);
        }

        private void SestavModryVlak(double delka)
        {
            while (delka > 25)
            {
                PridejVagon(TypyVagonu.ModCesVag25);
                delka -= 25;
            }
            if (delka <= 25 && delka > 20)
                PridejLokomotivu(TypyLokomotiv.ModLok25, delka);
            else if (delka <= 20 && delka > 13)
                PridejLokomotivu(TypyLokomotiv.ModLok17, delka);
            else
                PridejLokomotivu(TypyLokomotiv.ModLok11, delka);
        }

        private void SestavZelenyVlak(double delka)
        {
            while (delka > 25)
            {
                PridejVagon(TypyVagonu.ZelCesVag25);
                delka -= 25;
            }
            if (delka <= 25 && delka > 20)
                PridejLokomotivu(TypyLokomotiv.ZelLok25, delka);
            else if (delka <= 20 && delka > 13)
                PridejLokomotivu(TypyLokomotiv.ZelLok17, delka);
            else
                PridejLokomotivu(TypyLokomotiv.ZelLok11, delka);
        }

        private void SestavZlutyVlak(double delka)
        {
            while (delka > 25)
            {
                PridejVagon(TypyVagonu.ZluCesVag25);
                delka -= 25;
            }
            if (delka <= 25 && delka > 20)
                PridejLokomotivu(TypyLokomotiv.ZluLok25, delka);
            else if (delka <= 20 && delka > 13)
                PridejLokomotivu(TypyLokomotiv.ZluLok17, delka);
            else
                PridejLokomotivu(TypyLokomotiv.ZluLok11, delka);
        }

        /// <summary>
        /// Only the locomotive receives the leftover length; coaches are built from their image
        /// alone. An enum value without a case adds nothing.
        /// </summary>
        private void PridejLokomotivu(TypyLokomotiv typLokomotivy, double delka)
        {
            switch (typLokomotivy)
            {
                case TypyLokomotiv.CerLok11:
                    this.seznamVozu.Add(new Lokomotiva(Properties.Resources.CerLok11, delka));
                    break;
                case TypyLokomotiv.CerLok17:
                    this.seznamVozu.Add(new Lokomotiva(Properties.Resources.CerLok17, delka));
                    break;
                case TypyLokomotiv.CerLok25:
                    this.seznamVozu.Add(new Lokomotiva(Properties.Resources.CerLok25, delka));
                    break;
                case TypyLokomotiv.ModLok11:
                    this.seznamVozu.Add(new Lokomotiva(Properties.Resources.ModLok11, delka));
                    break;
                case TypyLokomotiv.ModLok17:
                    this.seznamVozu.Add(new Lokomotiva(Properties.Resources.ModLok17, delka));
                    break;
                case TypyLokomotiv.ModLok25:
                    this.seznamVozu.Add(new Lokomotiva(Properties.Resources.ModLok25, delka));
                    break;
                case TypyLokomotiv.ZelLok11:
                    this.seznamVozu.Add(new Lokomotiva(Properties.Resources.ZelLok11, delka));
                    break;
                case TypyLokomotiv.ZelLok17:
                    this.seznamVozu.Add(new Lokomotiva(Properties.Resources.ZelLok17, delka));
                    break;
                case TypyLokomotiv.ZelLok25:
                    this.seznamVozu.Add(new Lokomotiva(Properties.Resources.ZelLok25, delka));
                    break;
                case TypyLokomotiv.ZluLok11:
                    this.seznamVozu.Add(new Lokomotiva(Properties.Resources.ZluLok11, delka));
                    break;
                case TypyLokomotiv.ZluLok17:
                    this.seznamVozu.Add(new Lokomotiva(Properties.Resources.ZluLok17, delka));
                    break;
                case TypyLokomotiv.ZluLok25:
                    this.seznamVozu.Add(new Lokomotiva(Properties.Resources.ZluLok25, delka));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each colour has exactly one coach type; an unlisted value adds no vehicle.
        /// </summary>
        private void PridejVagon(TypyVagonu typVagonu)
        {
            switch (typVagonu)
            {
                case TypyVagonu.CerCesVag25:
                    this.seznamVozu.Add(new Vagon(Properties.Resources.CerCesVag25));
                    break;
                case TypyVagonu.ModCesVag25:
                    this.seznamVozu.Add(new Vagon(Properties.Resources.ModCesVag25));
                    break;
                case TypyVagonu.ZelCesVag25:
                    this.seznamVozu.Add(new Vagon(Properties.Resources.ZelCesVag25));
                    break;
                case TypyVagonu.ZluCesVag25:
                    this.seznamVozu.Add(new Vagon(Properties.Resources.ZluCesVag25));
                    break;
                default:
                    break;
            }
        }
    }
}
