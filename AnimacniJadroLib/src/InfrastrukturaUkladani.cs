/*
 * Saves the track layout held by the InfrastrukturaView singleton to an XML file and rebuilds it
 * from such a file. Saving walks tracks, switches, platforms and directions and writes them into
 * the sections koleje, vyhybky, souvislosti, seznamnastupist and smery under an infrastruktura
 * root. Loading resets the singleton first, then reads the sections in an order where later ones
 * depend on earlier ones: tracks and switch tracks must already exist before souvislosti and smery
 * look them up by label. Points are stored as "X:Y" text; on load, parsePointF turns them back
 * into points and VratSpoj maps equal points to one shared Spoj, so tracks meeting at a point
 * share a junction object.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;


using System.Drawing;
using SimulacniJadro;

namespace AnimacniJadroLib
{
    public class InfrastrukturaUkladani
    {
        /// <summary>
        /// Builds the whole document in memory and only then writes it in one pass, so nothing
        /// reaches the file until every section has been assembled.
        /// </summary>
        public static void UlozitInfrastrukturu(string soubor)
        {
            InfrastrukturaView iv = InfrastrukturaView.GetInfrastrukturuView();
            XmlDocument doc = new XmlDocument();

            // The declaration is inserted before the root element so that it comes first when the
            // document content is written out.
            XmlDeclaration xmlDec = doc.CreateXmlDeclaration("1.0", Encoding.UTF8.HeaderName, null);
            doc.AppendChild(doc.CreateElement("infrastruktura"));
            doc.InsertBefore(xmlDec, doc.DocumentElement);

            XmlElement k_k = doc.CreateElement("koleje");
            XmlElement k_v = doc.CreateElement("vyhybky");
            // Scratch references reused for every record; each assignment comes from
            // CreateElement, so reusing a variable never changes nodes already appended.
            XmlElement k_k0;
            XmlElement k_k1;
            XmlElement k_k2;
            XmlElement k_k3;
            XmlElement k_k4;
            XmlElement k_k5;
            XmlElement k_k7;
            XmlElement k_k8;

            // Collects label pairs linking a track to its related track; it is filled from inside
            // the track loop and attached to the root later.
            XmlElement k_soukolej = doc.CreateElement("souvislosti");

            XmlElement k_nastupiste = doc.CreateElement("seznamnastupist");
            XmlElement k_nastupiste0;
            XmlElement k_nastupiste1;

            XmlElement k_s = doc.CreateElement("smery");
            XmlElement k_s0;
            XmlElement k_s2;

            foreach (KolejView k in iv.Koleje)
            {
                k_k0 = doc.CreateElement("kolej");

                k_k1 = doc.CreateElement("spojodkud");
                // Endpoints are stored by their junction identifier, so a junction at (120,45)
                // becomes "120:45", the form parsePointF splits at the colon when loading.
                k_k1.InnerText = k.Odkud.Identifikator.X.ToString() + ":" + k.Odkud.Identifikator.Y.ToString();
                k_k0.AppendChild(k_k1);

                k_k1 = doc.CreateElement("spojkam");
                k_k1.InnerText = k.Kam.Identifikator.X.ToString() + ":" + k.Kam.Identifikator.Y.ToString();
                k_k0.AppendChild(k_k1);

                k_k5 = doc.CreateElement("delka");
                k_k5.InnerText = k.Delka.ToString();
                k_k0.AppendChild(k_k5);

                // The label element is written only when it is non-empty; on load a missing label
                // leaves the name as "".
                if (k.Oznaceni != "")
                {
                    k_k4 = doc.CreateElement("oznaceni");
                    k_k4.InnerText = k.Oznaceni.ToString();
                    k_k0.AppendChild(k_k4);
                }

                // Stop points are written only when positive, so zero or a negative value means no
                // element; on load a missing element leaves that property of the new KolejView
                // unset.
                if (k.BodZastaveniKamOdkud > 0)
                {
                    k_k8 = doc.CreateElement("bodKO");
                    k_k8.InnerText = k.BodZastaveniKamOdkud.ToString();
                    k_k0.AppendChild(k_k8);
                }
                if (k.BodZastaveniOdkudKam > 0)
                {
                    k_k7 = doc.CreateElement("bodOK");
                    k_k7.InnerText = k.BodZastaveniOdkudKam.ToString();
                    k_k0.AppendChild(k_k7);
                }

                // Only bent tracks get the two auxiliary points, and on load the presence of
                // pomBod1 is what marks a track as bent.
                if (k.JeOhnuta)
                {
                    k_k5 = doc.CreateElement("pomBod1");
                    k_k5.InnerText = k.PomBody[0].X.ToString() + ":" + k.PomBody[0].Y.ToString();
                    k_k0.AppendChild(k_k5);

                    k_k5 = doc.CreateElement("pomBod2");
                    k_k5.InnerText = k.PomBody[1].X.ToString() + ":" + k.PomBody[1].Y.ToString();
                    k_k0.AppendChild(k_k5);
                }

                // The link is recorded by labels rather than positions because the loader resolves
                // both labels with NajitKolej after all tracks exist.
                if (k.SouvisejiciKolej != null)
                {
                    k_k1 = doc.CreateElement("koleje");

                    k_k4 = doc.CreateElement("oznaceni");
                    k_k4.InnerText = k.Oznaceni;
                    k_k1.AppendChild(k_k4);

                    k_k4 = doc.CreateElement("oznaceni");
                    k_k4.InnerText = k.SouvisejiciKolej.Oznaceni;
                    k_k1.AppendChild(k_k4);

                    k_soukolej.AppendChild(k_k1);
                }

                k_k.AppendChild(k_k0);
            }

            // Switch tracks use the same elements as plain tracks but sit inside the switch's own
            // koleje element, so the loader's /infrastruktura/koleje/kolej path does not pick them
            // up.
            foreach (VyhybkaView v in iv.Vyhybky)
            {
                k_k0 = doc.CreateElement("vyhybka");
                k_k1 = doc.CreateElement("koleje");

                foreach (KolejView ko in v.Koleje)
                {
                    k_k2 = doc.CreateElement("kolej");

                    k_k3 = doc.CreateElement("spojodkud");
                    k_k3.InnerText = ko.Odkud.Identifikator.X.ToString() + ":" + ko.Odkud.Identifikator.Y.ToString();
                    k_k2.AppendChild(k_k3);

                    k_k3 = doc.CreateElement("spojkam");
                    k_k3.InnerText = ko.Kam.Identifikator.X.ToString() + ":" + ko.Kam.Identifikator.Y.ToString();
                    k_k2.AppendChild(k_k3);

                    k_k5 = doc.CreateElement("delka");
                    k_k5.InnerText = ko.Delka.ToString();
                    k_k2.AppendChild(k_k5);

                    if (ko.Oznaceni != "")
                    {
                        k_k4 = doc.CreateElement("oznaceni");
                        k_k4.InnerText = ko.Oznaceni.ToString();
                        k_k2.AppendChild(k_k4);
                    }

                    if (ko.BodZastaveniKamOdkud > 0)
                    {
                        k_k8 = doc.CreateElement("bodKO");
                        k_k8.InnerText = ko.BodZastaveniKamOdkud.ToString();
                        k_k2.AppendChild(k_k8);
                    }
                    if (ko.BodZastaveniOdkudKam > 0)
                    {
                        k_k7 = doc.CreateElement("bodOK");
                        k_k7.InnerText = ko.BodZastaveniOdkudKam.ToString();
                        k_k2.AppendChild(k_k7);
                    }

                    if (ko.JeOhnuta)
                    {
                        k_k5 = doc.CreateElement("pomBod1");
                        k_k5.InnerText = ko.PomBody[0].X.ToString() + ":" + ko.PomBody[0].Y.ToString();
                        k_k2.AppendChild(k_k5);

                        k_k5 = doc.CreateElement("pomBod2");
                        k_k5.InnerText = ko.PomBody[1].X.ToString() + ":" + ko.PomBody[1].Y.ToString();
                        k_k2.AppendChild(k_k5);
                    }


                    k_k1.AppendChild(k_k2);
                }


                k_k0.AppendChild(k_k1);
                // The switch label follows its track list and, like a track label, is written only
                // when non-empty.
                if (v.Oznaceni != "")
                {
                    k_k4 = doc.CreateElement("oznaceni");
                    k_k4.InnerText = v.Oznaceni.ToString();
                    k_k0.AppendChild(k_k4);
                }

                k_v.AppendChild(k_k0);
            }

            foreach (NastupisteView n in iv.SeznamNastupist)
            {
                k_nastupiste0 = doc.CreateElement("nastupiste");
                k_k4 = doc.CreateElement("oznaceni");
                k_k4.InnerText = n.Nazev;
                k_nastupiste0.AppendChild(k_k4);

                // Outline points are written in the order getNastupiste returns them, and the
                // loader adds them back to its list in that same document order.
                foreach (PointF p in n.getNastupiste())
                {
                    k_nastupiste1 = doc.CreateElement("bod");
                    k_nastupiste1.InnerText = p.X.ToString() + ":" + p.Y.ToString();
                    k_nastupiste0.AppendChild(k_nastupiste1);
                }

                k_nastupiste1 = doc.CreateElement("bodTextu");
                k_nastupiste1.InnerText = n.BodTextu.X.ToString() + ":" + n.BodTextu.Y.ToString();
                k_nastupiste0.AppendChild(k_nastupiste1);
                k_nastupiste.AppendChild(k_nastupiste0);
            }

            // Each direction is saved as the labels of its two tracks followed by the average
            // speed; the loader treats the first two oznaceni children as the track pair.
            foreach (SmerData<PointF, double> sd in iv.Smery)
            {
                k_s0 = doc.CreateElement("smer");

                k_k4 = doc.CreateElement("oznaceni");
                k_k4.InnerText = sd.Smer.Prvni.Oznaceni;
                k_s0.AppendChild(k_k4);

                k_k4 = doc.CreateElement("oznaceni");
                k_k4.InnerText = sd.Smer.Druhy.Oznaceni;
                k_s0.AppendChild(k_k4);

                k_s2 = doc.CreateElement("rychlost");
                k_s2.InnerText = sd.PrumernaRychlost.ToString();
                k_s0.AppendChild(k_s2);

                k_s.AppendChild(k_s0);
            }

            // Sections are attached only after all are filled; the loader selects each by path, so
            // their order in the file is not relied on.
            doc.DocumentElement.AppendChild(k_k);
            doc.DocumentElement.AppendChild(k_v);
            doc.DocumentElement.AppendChild(k_soukolej);
            doc.DocumentElement.AppendChild(k_nastupiste);
            doc.DocumentElement.AppendChild(k_s);


            // The writer creates the file at soubor, and Close flushes the indented output and
            // releases it.
            XmlTextWriter vystupniSoubor = new XmlTextWriter(soubor, System.Text.Encoding.UTF8);
            vystupniSoubor.Formatting = Formatting.Indented;

            doc.WriteContentTo(vystupniSoubor);
            vystupniSoubor.Close();

        }


        /// <summary>
        /// Replaces the current layout with the file's content: the singleton is reset first, so
        /// nothing previously loaded survives the call.
        /// </summary>
        public static void NacistInfrastrukturu(string soubor)
        {
            InfrastrukturaView.ResetInfrastrukturaView();
            InfrastrukturaView iv = InfrastrukturaView.GetInfrastrukturuView();

            Spoj<PointF> odkud = null;
            Spoj<PointF> kam = null;

            PointF pom1 = new PointF(0, 0);
            PointF pom2 = new PointF(0, 0);
            PointF nastBodTextu = new PointF(0, 0);
            // These flags are cleared after each track, so a stop point or bend read for one track
            // never carries over to the next.
            bool bodLOK = false;
            double bodOK = 0;
            bool bodKO = false;
            double bodZastav = 0;
            bool jeOhnuta = false;

            KolejView kolej = null;
            VyhybkaView vyhybka = null;
            List<KolejView> seznam = new List<KolejView>();

            string nazev;
            double delka = 0;

            NastupisteView nastup = null;
            List<PointF> body = new List<PointF>();

            // Shared by plain tracks and switch tracks for the whole load, so a switch track and a
            // plain track ending at the same point get the same Spoj.
            List<Spoj<PointF>> seznamSpoju = new List<Spoj<PointF>>();

            double rychlost = 0;



            XPathDocument doc;
            XmlReaderSettings nastaveni = new XmlReaderSettings();
            // DTDs are ignored and no resolver is set, so parsing fetches no external entities or
            // documents.
            nastaveni.DtdProcessing = DtdProcessing.Ignore;
            nastaveni.XmlResolver = null;
            // XPathDocument reads the whole file into memory, so the reader can be disposed right
            // away and navigation still works afterwards.
            using (XmlReader ctenar = XmlReader.Create(soubor, nastaveni))
            {
                doc = new XPathDocument(ctenar);
            }
            XPathNavigator nav = doc.CreateNavigator();
            XPathNodeIterator kek;
            XPathNodeIterator kek0;

            XPathNodeIterator k;
            XPathNodeIterator k0;
            XPathNodeIterator k1;

            kek0 = nav.Select("/infrastruktura/koleje/kolej");
            while (kek0.MoveNext())
            {
                nazev = "";
                // Child elements are matched by name in any order; names not listed in the switch
                // are skipped.
                k0 = kek0.Current.SelectChildren(XPathNodeType.Element);
                while (k0.MoveNext())
                {
                    switch (k0.Current.Name)
                    {
                        case "spojodkud":
                            // Endpoints go through VratSpoj, so a point already seen returns the
                            // existing junction instead of creating a new one.
                            odkud = VratSpoj(parsePointF(k0.Current.Value), ref seznamSpoju);
                            break;
                        case "spojkam":
                            kam = VratSpoj(parsePointF(k0.Current.Value), ref seznamSpoju);
                            break;
                        case "delka":
                            delka = double.Parse(k0.Current.Value);
                            break;
                        case "oznaceni":
                            nazev= k0.Current.Value;
                            break;
                        case "bodOK":
                            bodOK = double.Parse(k0.Current.Value);
                            bodLOK = true;
                            break;
                        case "bodKO":
                            bodZastav = double.Parse(k0.Current.Value);
                            bodKO = true;
                            break;
                        case "pomBod1":
                            jeOhnuta = true;
                            pom1 = parsePointF(k0.Current.Value);
                            break;
                        case "pomBod2":
                            pom2 = parsePointF(k0.Current.Value);
                            break;
                    }
                }
                // The track is built from its endpoints first; the optional stop points and bend
                // are applied afterwards only when their elements were present.
                kolej = new KolejView(odkud,kam);
                kolej.Oznaceni = nazev;
                if (bodKO) kolej.BodZastaveniKamOdkud = bodZastav;
                if (bodLOK) kolej.BodZastaveniOdkudKam = bodOK;
                bodKO = false;
                bodLOK = false;
                if (jeOhnuta)
                {
                    kolej.JeOhnuta = true;
                    kolej.PomBody[0] = pom1;
                    kolej.PomBody[1] = pom2; 
                }
                iv.PridatKolej(kolej);
                jeOhnuta = false;
            }
            kek = nav.Select("/infrastruktura/vyhybky/vyhybka");
            while (kek.MoveNext())
            {
                // The list is cleared per switch so that each switch receives only its own tracks.
                seznam.Clear();
                // A relative path, so only the tracks nested in the current switch are selected.
                kek0 = kek.Current.Select("koleje/kolej");
                while (kek0.MoveNext())
                {
                    nazev = "";
                    k0 = kek0.Current.SelectChildren(XPathNodeType.Element);
                    while (k0.MoveNext())
                    {
                        switch (k0.Current.Name)
                        {
                            case "spojodkud":
                                odkud = VratSpoj(parsePointF(k0.Current.Value), ref seznamSpoju);
                                break;
                            case "spojkam":
                                kam = VratSpoj(parsePointF(k0.Current.Value), ref seznamSpoju);
                                break;
                            case "delka":
                                delka = double.Parse(k0.Current.Value);
                                break;
                            case "oznaceni":
                                nazev = k0.Current.Value;
                                break;
                            case "bodOK":
                                bodOK = double.Parse(k0.Current.Value);
                                bodLOK = true;
                                break;
                            case "bodKO":
                                bodZastav = double.Parse(k0.Current.Value);
                                bodKO = true;
                                break;
                            case "pomBod1":
                                jeOhnuta = true;
                                pom1 = parsePointF(k0.Current.Value);
                                break;
                            case "pomBod2":
                                pom2 = parsePointF(k0.Current.Value);
                                break;
                        }
                    }
                    kolej = new KolejView(odkud, kam);
                    kolej.Oznaceni = nazev;
                    if (bodKO) kolej.BodZastaveniKamOdkud = bodZastav;
                    if (bodLOK) kolej.BodZastaveniOdkudKam = bodOK;
                    bodKO = false;
                    bodLOK = false;
                    if (jeOhnuta)
                    {
                        kolej.JeOhnuta = true;
                        kolej.PomBody[0] = pom1;
                        kolej.PomBody[1] = pom2;
                    }
                    seznam.Add(kolej);
                    jeOhnuta = false;
                }

                vyhybka = new VyhybkaView(seznam);
                // The switch label is optional; without it the VyhybkaView keeps its own default.
                k = kek.Current.Select("oznaceni");
                if (k.MoveNext())
                {
                    vyhybka.Oznaceni = k.Current.Value;
                }
                iv.PridatVyhybku(vyhybka);
            }

            // Must run after tracks and switches are added, since both labels are looked up with
            // NajitKolej: the first child is the track, the second its related track.
            kek0 = nav.Select("/infrastruktura/souvislosti/koleje");
            while (kek0.MoveNext()) {
                k1 = kek0.Current.SelectChildren(XPathNodeType.Element);
                k1.MoveNext();
                kolej = (KolejView) iv.NajitKolej(k1.Current.Value);
                k1.MoveNext();
                kolej.SouvisejiciKolej = iv.NajitKolej(k1.Current.Value);
            }

            kek0 = nav.Select("/infrastruktura/seznamnastupist/nastupiste");
            while (kek0.MoveNext())
            {
                nazev = "";
                // Points are cleared per platform so that each outline holds only its own bod
                // elements.
                body.Clear();
                k0 = kek0.Current.SelectChildren(XPathNodeType.Element);
                while (k0.MoveNext())
                {
                    switch (k0.Current.Name)
                    {
                        case "oznaceni":
                            nazev = k0.Current.Value;
                            break;
                        case "bod":
                            body.Add(parsePointF(k0.Current.Value));
                            break;
                        case "bodTextu":
                            nastBodTextu= parsePointF(k0.Current.Value);
                            break;
                    }
                }
                nastup = new NastupisteView(body);
                nastup.Nazev=nazev;
                nastup.BodTextu = nastBodTextu;
                iv.PridatNastupiste(nastup);
            }

            kek0 = nav.Select("/infrastruktura/smery/smer");
            rychlost = 0;
            while (kek0.MoveNext())
            {
                // The same list is reused to collect the two direction tracks, in the order their
                // oznaceni elements appear.
                seznam.Clear();
                k0 = kek0.Current.SelectChildren(XPathNodeType.Element);

                while (k0.MoveNext())
                {
                    switch (k0.Current.Name)
                    {
                        case "oznaceni":
                            seznam.Add((KolejView)iv.NajitKolej(k0.Current.Value));
                            break;
                        case "rychlost":
                            rychlost = double.Parse(k0.Current.Value);
                            break;
                    }
                }
                // The first two labels form the pair; a smer with fewer than two oznaceni children
                // makes the indexing throw ArgumentOutOfRangeException.
                iv.PridatSmer(seznam[0],seznam[1],rychlost);
            }
        }

        /// <summary>
        /// Splits at the first colon, so "120:45" gives (120,45); input without a colon gives
        /// IndexOf -1 and Substring throws.
        /// </summary>
        private static PointF parsePointF(string ret) {
            float r1 = 0;
            float r2 = 0;
            int d = ret.IndexOf(':');
            r1 = float.Parse(ret.Substring(0, d));
            r2 = float.Parse(ret.Substring(d + 1));
            return new PointF(r1, r2);
        }

        /// <summary>
        /// Linear search by equal point: it returns the matching junction, or creates one, adds it
        /// to the list and returns it, so each distinct point maps to one Spoj.
        /// </summary>
        public static Spoj<PointF> VratSpoj(PointF bod, ref List<Spoj<PointF>> seznam)
        {
            Spoj<PointF> spojaBody = null;

            foreach (Spoj<PointF> spojB in seznam)
            {
                if (spojB.Identifikator == bod)
                {
                    spojaBody = spojB;
                    break;
                }
            }

            if (spojaBody == null)
            {
                spojaBody = new Spoj<PointF>(bod);
                seznam.Add(spojaBody);
            }

            return spojaBody;
        }

    }
}
