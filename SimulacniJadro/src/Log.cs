/*
 * Records simulation events in two forms: an XML journal file and an optional queue of text lines.
 * ZacitZapis opens the file and writes a root element stamped with the wall-clock start time.
 * ZapsatParametrySimulace, ZpracovatData, UvolneniKoleji and PostavenaCesta then append record
 * elements under that root, and UkoncitZapis or Dispose closes the root and the file.
 * ZpracovatData looks at a message's type, code, recipient and operation and turns only selected
 * taken messages into XML records stamped with the current simulation time from the shared
 * StavovyProstor instance. While the file is open it also appends a text summary of every message
 * it is given to the queue, and NovySimulacniCas adds a header there when simulation time
 * advances. The XML-writing methods do nothing before ZacitZapis or after UkoncitZapis.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace SimulacniJadro
{
    /// <summary>
    /// The constraint lets TDelka be compared and converted, but this class only turns lengths and
    /// durations into text with ToString.
    /// </summary>
    internal class Log<TIdentifikator,TDelka> : IDisposable where TDelka: IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Set by Dispose(bool) so that a second Dispose call does not try to end the document
        /// again. The XML writer field stays null until ZacitZapis gets a non-empty name, and the
        /// ukoncenZapis flag starts false, so every XML method is guarded by both.
        /// </summary>
        bool isDisposed = false;
        #region privatni promenne

        /// <summary>
        /// prvek, do ktereho se varti promenna a ze ktere se bere pote pri uvolnovani pameti
        /// </summary> 
        XmlTextWriter xmlTextWriter;

        /// <summary>
        /// fronta sberajici prichozi a odchozi zpravy z deniku
        /// </summary>
        Queue<string> frontaLog;

        /// <summary>
        /// Urcuje zda byl zapis do deniku s pripadnou chybou nebo bez pri ukonceni.
        /// </summary>
        bool ukoncenZapis;
        #endregion

        #region getter, setter
  
        /// <summary>
        /// urcuje zda byl ukoncen zapis do deniknu s, pripadnou, chybou nebo bez.
        /// </summary>
        public bool UkoncenZapis { get { return this.ukoncenZapis;} private set {this.ukoncenZapis = value; }  } 
        #endregion

        #region konstruktory
        /// <summary>
        /// bezparametricky konstruktor, neotevira zadny soubor ani frontu
        /// </summary>
        public Log()
        {
        }

        /// <summary>
        /// parametricky konstruktor, urcuje frontu do nize jsou zapisovany zpravy a analyzy do deniku
        /// </summary>
        /// <param name="frontaLog"></param>
        public Log(Queue<string> frontaLog)
        {
            // The queue may be null; every queue write in this class checks for that, so a null
            // queue just turns the text log off.
            this.frontaLog = frontaLog;
            if (this.frontaLog != null)
            {
                // Legend for readers of the text log: the first two lines explain the ">>>" and
                // "<<<" markers that ZpracovatData puts on received and taken messages. The dashed
                // line ends the legend.
                this.frontaLog.Enqueue(">>> příjem zprávy");
                this.frontaLog.Enqueue("<<< výběr zprávy");
                this.frontaLog.Enqueue("--------------");
            }
        }
        #endregion

        #region pubL metody

        /// <summary>
        /// Otevre soubor deniku a zapise do nej korenovy element s datem zahajeni zapisu
        /// </summary>
        public void ZacitZapis(string nazev)
        {
            // An empty name leaves the writer as it was, so if no file was opened before, all
            // XML-writing methods keep doing nothing.
            if (nazev != "")
            {
                // Cleared first so the guards in the writing methods accept records again, even
                // after an earlier UkoncitZapis set it.
                UkoncenZapis = false;
                // Constructing XmlTextWriter with a path creates the file or truncates an existing
                // one and writes it as UTF-8.
                xmlTextWriter = new System.Xml.XmlTextWriter(nazev, System.Text.Encoding.UTF8);
                // Indented formatting puts each record and each child element on its own line,
                // which keeps the journal readable by hand.
                xmlTextWriter.Formatting = Formatting.Indented;
                // Writes the XML declaration. It must come before the root element because
                // XmlWriter accepts it only as the first output.
                xmlTextWriter.WriteStartDocument();
                // The root "log" element stays open for the whole run. Every record becomes its
                // child, and only UkoncitZapis or Dispose closes it.
                xmlTextWriter.WriteStartElement("log");
                xmlTextWriter.WriteStartAttribute("datum");
                // The "G" pattern is the current culture's short date plus long time, so the text
                // depends on the machine's culture. This is the wall-clock time when logging
                // starts, unlike the simulation time on each record.
                xmlTextWriter.WriteString((DateTime.Now).ToString("G"));
                xmlTextWriter.WriteEndAttribute();
            }
        }


        /// <summary>
        /// Ends the journal. Calling it twice is harmless because the second call sees the flag
        /// already set and writes nothing.
        /// </summary>
        public void UkoncitZapis() {
            if (xmlTextWriter != null && !UkoncenZapis)
            {
                // Order matters: close the root element, end the document, push buffered text to
                // the file, then release the file. Closing first would leave the closing tag
                // unwritten.
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndDocument();
                xmlTextWriter.Flush();
                xmlTextWriter.Close();
            }
            // Set outside the check, so even with no file open the flag turns true. Every XML
            // method then stays silent until ZacitZapis is called again.
            UkoncenZapis = true; 
        }

        /// <summary>
        /// Je zavolána ve chvíli, kdy proto dojde k nastaveni noveho simulacniho casu. Pokud je inicializována fronta, do ktere
        /// se zapisuje, tak je v ni vytvořen novy zaznam
        /// </summary>
        /// <param name="simulacniCas"></param>
        public void NovySimulacniCas(DateTime simulacniCas) {
            // Writes only to the text queue and does not depend on the XML file being open.
            if (this.frontaLog != null)
            {
                // Two empty lines visually separate the block of messages for each new simulation
                // time.
                this.frontaLog.Enqueue("");
                this.frontaLog.Enqueue("");
                // For a time of noon on the first of March, the header reads the prefix followed
                // by that time in the culture's "G" form, then a row of asterisks.
                this.frontaLog.Enqueue("SimulacniJadro: Nový sim. čas: " + simulacniCas.ToString("G"));
                this.frontaLog.Enqueue("*******************************************");
            }
        }

        /// <summary>
        /// metoda, ktera akceptuje data k ulozeni. Podle typu a kodu zpravy a podle prijemce se pri vyberu zpravy zapisuji vybrane
        /// udalosti do XML deniku (novy vlak, odjezd, rezervace cesty, precislovani, spojeni, rozpojeni, pridelena kolej, postaveni cesty,
        /// zacatek a konec premistovani, rezervovana kolej, uvolnena cesta). Pokud je inicializovana fronta, zapise se do ni kazda
        /// prijata ci vybrana zprava.
        /// </summary>
        /// <param name="logData"></param>
        public void ZpracovatData(LogData logData)
        {
            // Both the XML records and the text queue lines are produced inside this guard, so
            // with no open journal this method records nothing at all, not even in the queue.
            if (xmlTextWriter != null && !UkoncenZapis)
            {

                // Dispatch is by message type first and by code second. Every branch that writes
                // XML also requires a specific recipient and the Vyber operation, so a record is
                // written when that recipient takes the message, not when the message is received.
                switch (logData.TypZpravy)
                {
                    // Notice messages carry train arrivals and departures into and out of the
                    // system, plus renumbering, coupling and uncoupling of trains.
                    case TypZpravy.Notice:
                        switch (logData.KodZpravy)
                        {
                            //zavedení nového vlaku do systému 
                            case KodZpravy.NovyVlak:
                                //zapisujeme pouze pokud je výbítán plánovačem
                                if (logData.Prijemce == Adresati.ManazerOkoli && logData.OperaceSeZpravou == OperaceSeZpravou.Vyber)
                                {
                                    // Each record has the same shape: a "zaznam" element with
                                    // "simulacnicas" and "typ" attributes, then child elements.
                                    // The attributes must be written before any child, because
                                    // XmlWriter throws InvalidOperationException for an attribute
                                    // after element content.
                                    xmlTextWriter.WriteStartElement("zaznam");
                                    xmlTextWriter.WriteStartAttribute("simulacnicas");
                                    // The stamp is the simulation time held by the shared
                                    // StavovyProstor instance, not the wall clock.
                                    xmlTextWriter.WriteString((StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas).ToString("G"));
                                    xmlTextWriter.WriteEndAttribute();
                                    xmlTextWriter.WriteStartAttribute("typ");
                                    xmlTextWriter.WriteString("novyVlakVSystemu");
                                    xmlTextWriter.WriteEndAttribute();
                                    //číslo vlaku
                                    xmlTextWriter.WriteStartElement("cislovlaku");
                                    // Data must be a Vlak here. With any other type the "as" cast
                                    // yields null and the member access throws
                                    // NullReferenceException, leaving the record half-written.
                                    xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator,TDelka>).CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    //skutecný příjezd vlaku
                                    xmlTextWriter.WriteStartElement("skutecnyprijezd");
                                    // SkutecnyPrijezd is nullable and must hold a value when the
                                    // planner takes this message; .Value on an empty nullable
                                    // throws InvalidOperationException.
                                    xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator, TDelka>).SkutecnyPrijezd.Value.ToString("G"));
                                    xmlTextWriter.WriteEndElement();
                                    //skutecna delka vlaku
                                    xmlTextWriter.WriteStartElement("skutecnadelka");
                                    xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator,TDelka>).SkutecnaDelka.ToString());
                                    xmlTextWriter.WriteEndElement();
                                    // Closes "zaznam". Every branch must close exactly what it
                                    // opened so that the next record lands as a sibling under
                                    // "log".
                                    xmlTextWriter.WriteEndElement();
                                }
                                break;
                            //odjezd vlaku 
                            case KodZpravy.OdjezdVlaku:
                                // A departure is recorded when AgentOkoli takes it, and unlike the
                                // arrival record it carries no time element of its own.
                                if (logData.Prijemce == Adresati.AgentOkoli && logData.OperaceSeZpravou == OperaceSeZpravou.Vyber)
                                {
                                    xmlTextWriter.WriteStartElement("zaznam");
                                    xmlTextWriter.WriteStartAttribute("simulacnicas");
                                    xmlTextWriter.WriteString((StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas).ToString("G"));
                                    xmlTextWriter.WriteEndAttribute();
                                    xmlTextWriter.WriteStartAttribute("typ");
                                    xmlTextWriter.WriteString("odjezdVlakuZeSystemu");
                                    xmlTextWriter.WriteEndAttribute();
                                    //číslo vlaku
                                    xmlTextWriter.WriteStartElement("cislovlaku");
                                    xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator,TDelka>).CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    //skutecna delka vlaku
                                    xmlTextWriter.WriteStartElement("skutecnadelka");
                                    xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator, TDelka>).SkutecnaDelka.ToString());
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteEndElement();
                                }
                                break;
                            //rezervace cesty 
                            case KodZpravy.RezervaceCesty:
                                // For a route reservation, Data must be a Cesta. The record holds
                                // the train number, the route length, the movement distance and
                                // duration, and the tracks being reserved.
                                if (logData.Prijemce == Adresati.ManazerSpravaKolejiste && logData.OperaceSeZpravou == OperaceSeZpravou.Vyber)
                                {
                                    xmlTextWriter.WriteStartElement("zaznam");
                                    xmlTextWriter.WriteStartAttribute("simulacnicas");
                                    xmlTextWriter.WriteString((StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas).ToString("G"));
                                    xmlTextWriter.WriteEndAttribute();
                                    xmlTextWriter.WriteStartAttribute("typ");
                                    xmlTextWriter.WriteString("zarezervovanaCesta");
                                    xmlTextWriter.WriteEndAttribute();
                                    //číslo vlaku
                                    xmlTextWriter.WriteStartElement("procislovlaku");
                                    xmlTextWriter.WriteString((logData.Data as Cesta<TIdentifikator, TDelka>).ProVlak.CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    //delka cesty
                                    xmlTextWriter.WriteStartElement("delkacesty");
                                    xmlTextWriter.WriteString((logData.Data as Cesta<TIdentifikator, TDelka>).DelkaCesty.ToString());
                                    xmlTextWriter.WriteEndElement();
                                    //vzdalenost 
                                    xmlTextWriter.WriteStartElement("vzdalenostpremisteni");
                                    xmlTextWriter.WriteString((logData.Data as Cesta<TIdentifikator, TDelka>).VzdalenostPremisteni.ToString());
                                    xmlTextWriter.WriteEndElement();
                                    //doba, jak dlouho trva os premisti
                                    xmlTextWriter.WriteStartElement("dobapremisteni");
                                    xmlTextWriter.WriteString((logData.Data as Cesta<TIdentifikator, TDelka>).DobaPremisteni.ToString());
                                    xmlTextWriter.WriteEndElement();
                                    //koleje, ktere jsou rezervovany
                                    string seznamKoleji = "";
                                    // Joins track labels into one string. For tracks "1" and "2a"
                                    // the loop builds "1;2a;".
                                    foreach(Kolej<TIdentifikator,TDelka> kolej in (logData.Data as Cesta<TIdentifikator,TDelka>).Koleje)
                                    {
                                        seznamKoleji += kolej.Oznaceni + ";";
                                    }
                                    // TrimEnd strips the trailing separator, so "1;2a;" becomes
                                    // "1;2a". An empty track list gives an empty "koleje" element.
                                    // TrimEnd removes every trailing semicolon, including one that
                                    // ends the last label itself.
                                    seznamKoleji = seznamKoleji.TrimEnd(';');
                                    xmlTextWriter.WriteStartElement("koleje");
                                    xmlTextWriter.WriteString(seznamKoleji);
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteEndElement();
                                }
                                break;
                            //precislovani vlaku
                            case KodZpravy.Precislovani:
                                // Data is a two-element Vlak array: index 0 is the train before
                                // renumbering and index 1 the train after it. Only the new train's
                                // length is written.
                                if (logData.Prijemce == Adresati.ManazerObsuha && logData.OperaceSeZpravou == OperaceSeZpravou.Vyber)
                                {
                                    xmlTextWriter.WriteStartElement("zaznam");
                                    xmlTextWriter.WriteStartAttribute("simulacnicas");
                                    xmlTextWriter.WriteString((StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas).ToString("G"));
                                    xmlTextWriter.WriteEndAttribute();
                                    xmlTextWriter.WriteStartAttribute("typ");
                                    xmlTextWriter.WriteString("precislovani");
                                    xmlTextWriter.WriteEndAttribute();
                                    //puvodni cislo vlaku
                                    xmlTextWriter.WriteStartElement("puvodnicislovlaku");
                                    xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator,TDelka>[])[0].CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    //nove cislo vlaku
                                    xmlTextWriter.WriteStartElement("novecislovlaku");
                                    xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator,TDelka>[])[1].CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    //delka noveho vlaku
                                    xmlTextWriter.WriteStartElement("delkanovehovlaku");
                                    xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator,TDelka>[])[1].SkutecnaDelka.ToString());
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteEndElement();
                                }
                                break;
                            //spojiti vlaku
                            case KodZpravy.Spojeni:
                                // Data is a three-element Vlak array: indexes 0 and 1 are the two
                                // trains being coupled and index 2 is the resulting train.
                                if (logData.Prijemce == Adresati.ManazerObsuha && logData.OperaceSeZpravou == OperaceSeZpravou.Vyber)
                                {
                                    xmlTextWriter.WriteStartElement("zaznam");
                                    xmlTextWriter.WriteStartAttribute("simulacnicas");
                                    xmlTextWriter.WriteString((StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas).ToString("G"));
                                    xmlTextWriter.WriteEndAttribute();
                                    xmlTextWriter.WriteStartAttribute("typ");
                                    xmlTextWriter.WriteString("spojeniVlaku");
                                    xmlTextWriter.WriteEndAttribute();
                                    //puvodni cislo vlaku
                                    xmlTextWriter.WriteStartElement("puvodnicisloprvnihovlaku");
                                    xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator,TDelka>[])[0].CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteStartElement("puvodnicislodruhehovlaku");
                                    xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator,TDelka>[])[1].CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    //nove cislo vlaku
                                    xmlTextWriter.WriteStartElement("novecislovlaku");
                                    xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator,TDelka>[])[2].CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    //delka noveho vlaku
                                    xmlTextWriter.WriteStartElement("delkanovehovlaku");
                                    xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator,TDelka>[])[2].SkutecnaDelka.ToString());
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteEndElement();
                                }
                                break;
                            //rozpojeni vlaku
                            case KodZpravy.Rozpojeni:
                                // Data here is a boxed KeyValuePair, so the cast below unboxes it.
                                // A value of any other type throws InvalidCastException.
                                if (logData.Prijemce == Adresati.ManazerObsuha && logData.OperaceSeZpravou == OperaceSeZpravou.Vyber)
                                {
                                    xmlTextWriter.WriteStartElement("zaznam");
                                    xmlTextWriter.WriteStartAttribute("simulacnicas");
                                    xmlTextWriter.WriteString((StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas).ToString("G"));
                                    xmlTextWriter.WriteEndAttribute();
                                    xmlTextWriter.WriteStartAttribute("typ");
                                    xmlTextWriter.WriteString("rozpojeniVlaku");
                                    xmlTextWriter.WriteEndAttribute();
                                    //puvodni cislo vlaku
                                    xmlTextWriter.WriteStartElement("puvodnicislovlaku");
                                    // Key holds the trains: index 0 is the train being split, and
                                    // indexes 1 and 2 are the two resulting trains. The Spoj array
                                    // in Value is not read here.
                                    xmlTextWriter.WriteString(((KeyValuePair<Vlak<TIdentifikator,TDelka>[],Spoj<TIdentifikator>[]>)logData.Data).Key[0].CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    //nove cislo vlaku
                                    xmlTextWriter.WriteStartElement("novecisloprvnihovlaku");
                                    xmlTextWriter.WriteString(((KeyValuePair<Vlak<TIdentifikator,TDelka>[],Spoj<TIdentifikator>[]>)logData.Data).Key[1].CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteStartElement("novecislodruhehovlaku");
                                    xmlTextWriter.WriteString(((KeyValuePair<Vlak<TIdentifikator,TDelka>[],Spoj<TIdentifikator>[]>)logData.Data).Key[2].CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    //delka noveho vlaku
                                    xmlTextWriter.WriteStartElement("delkanovehoprvnihovlaku");
                                    xmlTextWriter.WriteString(((KeyValuePair<Vlak<TIdentifikator,TDelka>[],Spoj<TIdentifikator>[]>)logData.Data).Key[1].SkutecnaDelka.ToString());
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteStartElement("delkanovehodruhehovlaku");
                                    xmlTextWriter.WriteString(((KeyValuePair<Vlak<TIdentifikator,TDelka>[],Spoj<TIdentifikator>[]>)logData.Data).Key[2].SkutecnaDelka.ToString());
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteEndElement();
                                }
                                break;
                            case KodZpravy.PrijezdVlaku:
                                //not used
                                break;
                            // Other Notice codes, including PrijezdVlaku, write no XML record. The
                            // queue section below still logs them.
                            default:
                                break;
                        }
                    break;
                   //nikdy k nemu nedochazi
                   case TypZpravy.Request:		 // owner je asi agent, prislo dotazem -> zjistim - odpovim
                        break;
                    case TypZpravy.Response: 		// owner si pozadal -> prislo -> ihned zpracuju
                        // The only Response written to the journal is a track assignment taken by
                        // AgentDispecer.
                        switch (logData.KodZpravy)
                        {
                            //preddpokland, ze half = dispecer, jelikož tato Kolej pridelena je odesilaná pro dispečera a odchytavana jen v tomto kodu.
                            case KodZpravy.KolejPridelena:
                                if (logData.Prijemce == Adresati.AgentDispecer && logData.OperaceSeZpravou == OperaceSeZpravou.Vyber)
                                {
                                    xmlTextWriter.WriteStartElement("zaznam");
                                    xmlTextWriter.WriteStartAttribute("simulacnicas");
                                    xmlTextWriter.WriteString((StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas).ToString("G"));
                                    xmlTextWriter.WriteEndAttribute();
                                    xmlTextWriter.WriteStartAttribute("typ");
                                    xmlTextWriter.WriteString("pridelenaKolej");
                                    xmlTextWriter.WriteEndAttribute();
                                    //číslo vlaku
                                    xmlTextWriter.WriteStartElement("cislovlaku");
                                    // Data is a KeyValuePair whose Key is the track actually
                                    // assigned and whose Value is the train. The train's own Kolej
                                    // is written as the requested track, so both can be compared
                                    // in the journal.
                                    xmlTextWriter.WriteString(((KeyValuePair<Kolej<TIdentifikator, TDelka>, Vlak<TIdentifikator, TDelka>>)logData.Data).Value.CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteStartElement("pozadovanakolej");
                                    xmlTextWriter.WriteString(((KeyValuePair<Kolej<TIdentifikator, TDelka>, Vlak<TIdentifikator, TDelka>>)logData.Data).Value.Kolej.Oznaceni);
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteStartElement("pridelenakolej");
                                    xmlTextWriter.WriteString(((KeyValuePair<Kolej<TIdentifikator, TDelka>, Vlak<TIdentifikator, TDelka>>)logData.Data).Key.Oznaceni);
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteEndElement();
                                }
                                break;

                            default:
                                break;
                        }
                        break;
                    // Start messages produce records for route-building requests and for the start
                    // of a movement.
                    case TypZpravy.Start:		// iniciuje owner

                        switch (logData.KodZpravy)
                        {
                            //postaveni cesty
                            case KodZpravy.PostavitCestuPrijezd:
                            // Both route-building codes share this body. KodZpravy is checked
                            // again inside to choose the "typ" value and which track element to
                            // write.
                            case KodZpravy.PostavitCestuOdjezd:
                               if (logData.Prijemce == Adresati.VystavbaCesty && logData.OperaceSeZpravou == OperaceSeZpravou.Vyber)
                                {
                                    xmlTextWriter.WriteStartElement("zaznam");
                                    xmlTextWriter.WriteStartAttribute("simulacnicas");
                                    xmlTextWriter.WriteString((StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas).ToString("G"));
                                    xmlTextWriter.WriteEndAttribute();
                                    xmlTextWriter.WriteStartAttribute("typ");
                                    if (logData.KodZpravy == KodZpravy.PostavitCestuPrijezd)
                                    {
                                        xmlTextWriter.WriteString("zadostPostavitCestuPrijezd");
                                    }
                                    else
                                    {
                                        xmlTextWriter.WriteString("zadostPostavitCestuOdjezd");
                                    }
                                    xmlTextWriter.WriteEndAttribute();

                                    xmlTextWriter.WriteStartElement("cislovlaku");
                                    xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator,TDelka>).CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    // Only the element name and source track differ per direction.
                                    // Either branch opens an element that the single
                                    // WriteEndElement after the branch then closes.
                                    if (logData.KodZpravy == KodZpravy.PostavitCestuPrijezd)
                                    {
                                        xmlTextWriter.WriteStartElement("prijezdovakolej");
                                        // An arrival request needs PrijezdovaKolej set on the
                                        // train. A null track makes the Oznaceni access throw.
                                        xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator,TDelka>).PrijezdovaKolej.Oznaceni);

                                    }
                                    else {
                                        xmlTextWriter.WriteStartElement("odjezdovakolej");
                                        // OdjezdovaKolej must be set for a departure request, as
                                        // must PridelenaKolej below.
                                        xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator,TDelka>).OdjezdovaKolej.Oznaceni);
                                    }
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteStartElement("pridelenakolej");
                                    // The assigned track is written for both directions, so
                                    // PridelenaKolej must be set in either case.
                                    xmlTextWriter.WriteString((logData.Data as Vlak<TIdentifikator,TDelka>).PridelenaKolej.Oznaceni);
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteEndElement();
                                }
                                break;

                            //zacátek premistování
                            case KodZpravy.ZacatekPremistovani:
                                if (logData.Prijemce == Adresati.Premistovani && logData.OperaceSeZpravou == OperaceSeZpravou.Vyber)
                                {
                                    // Direction is inferred from the route: it counts as a
                                    // departure only when the train has a departure track and that
                                    // track is the route's last track. Example: a train with
                                    // departure track K5 on a route ending at K5 is logged as
                                    // departing, while the same route ending at K3 is logged as
                                    // arriving.
                                    bool jedeNaPrijezd = true;
                                    if ((logData.Data as Cesta<TIdentifikator,TDelka>).ProVlak.OdjezdovaKolej != null
                                        && (logData.Data as Cesta<TIdentifikator,TDelka>).ProVlak.OdjezdovaKolej == (logData.Data as Cesta<TIdentifikator,TDelka>).PosledniKolej)
                                    {
                                        jedeNaPrijezd = false;
                                    }
                                    xmlTextWriter.WriteStartElement("zaznam");
                                    xmlTextWriter.WriteStartAttribute("simulacnicas");
                                    xmlTextWriter.WriteString((StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas).ToString("G"));
                                    xmlTextWriter.WriteEndAttribute();
                                    xmlTextWriter.WriteStartAttribute("typ");
                                    if (jedeNaPrijezd)
                                    {
                                        xmlTextWriter.WriteString("zacatekPremistovaniPrijezd");
                                    }
                                    else
                                    {
                                        xmlTextWriter.WriteString("zacatekPremistovaniOdjezd");
                                    }
                                    xmlTextWriter.WriteEndAttribute();


                                    //číslo vlaku
                                    xmlTextWriter.WriteStartElement("cislovlaku");
                                    xmlTextWriter.WriteString((logData.Data as Cesta<TIdentifikator,TDelka>).ProVlak.CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    //skutecny odjezd vlaku
                                    if (!jedeNaPrijezd)
                                    {
                                        // Only departures carry the actual departure time, and
                                        // SkutecnyOdjezd must hold a value by then or .Value
                                        // throws.
                                        xmlTextWriter.WriteStartElement("skutecnyodjezd");
                                        xmlTextWriter.WriteString((logData.Data as Cesta<TIdentifikator,TDelka>).ProVlak.SkutecnyOdjezd.Value.ToString("G"));
                                        xmlTextWriter.WriteEndElement();
                                    }
                                    //vzdalenost premisteni
                                    xmlTextWriter.WriteStartElement("vzdalenostpremisteni");
                                    xmlTextWriter.WriteString((logData.Data as Cesta<TIdentifikator,TDelka>).VzdalenostPremisteni.ToString());
                                    xmlTextWriter.WriteEndElement();
                                    //doba premisteni
                                    xmlTextWriter.WriteStartElement("dobapremisteni");
                                    xmlTextWriter.WriteString((logData.Data as Cesta<TIdentifikator,TDelka>).DobaPremisteni.ToString());
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteEndElement();


                                }
                                // This inner switch has no default, so other Start codes skip the
                                // XML and go straight on to the queue.
                                break;
                        }
                    break;
                    // Break messages write no XML record.
                    case TypZpravy.Break:		// ruso
                    break;

                    case TypZpravy.Execute:		// iniciuje adresat
                    switch (logData.KodZpravy)
                        {
                            // Data is a KeyValuePair of the reserved track (Key) and the train it
                            // is reserved for (Value).
                            case KodZpravy.RezervovanaKolej:
                                if (logData.Prijemce == Adresati.ManazerSpravaKolejiste && logData.OperaceSeZpravou == OperaceSeZpravou.Vyber)
                                {
                                    xmlTextWriter.WriteStartElement("zaznam");
                                    xmlTextWriter.WriteStartAttribute("simulacnicas");
                                    xmlTextWriter.WriteString((StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas).ToString("G"));
                                    xmlTextWriter.WriteEndAttribute();
                                    xmlTextWriter.WriteStartAttribute("typ");
                                    xmlTextWriter.WriteString("rezervovanaKolej");
                                    xmlTextWriter.WriteEndAttribute();
                                    xmlTextWriter.WriteStartElement("rezervovanakolej");
                                    xmlTextWriter.WriteString(((KeyValuePair<Kolej<TIdentifikator, TDelka>, Vlak<TIdentifikator, TDelka>>)logData.Data).Key.Oznaceni);
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteStartElement("procislovlaku");
                                    xmlTextWriter.WriteString(((KeyValuePair<Kolej<TIdentifikator, TDelka>, Vlak<TIdentifikator, TDelka>>)logData.Data).Value.CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    xmlTextWriter.WriteEndElement();
                                }
                                break;
                            case KodZpravy.CestaUvolnena:
                                if (logData.Prijemce == Adresati.ManazerSpravaKolejiste && logData.OperaceSeZpravou == OperaceSeZpravou.Vyber)
                                {
                                    // Reuses the public method, so a released route produces the
                                    // same record whether it comes through a message or a direct
                                    // call.
                                    UvolneniKoleji(logData.Data as Cesta<TIdentifikator, TDelka>);
                                }
                                break;
                        }
                    break;
                    case TypZpravy.Finish:		// ukonceni casovy omezene aktivity
                        switch (logData.KodZpravy)
                        {
                            case KodZpravy.CestaPostavena:
                                if (logData.Prijemce == Adresati.ManazerSpravaKolejiste && logData.OperaceSeZpravou == OperaceSeZpravou.Vyber)
                                {
                                    // Delegates to PostavenaCesta for the same reason as the route
                                    // release: a single place defines the built-route record.
                                    PostavenaCesta(logData.Data as Cesta<TIdentifikator, TDelka>);
                                }
                                break;
                            case KodZpravy.KonecPremistovani:
                                if (logData.Prijemce == Adresati.ManazerPohyby && logData.OperaceSeZpravou == OperaceSeZpravou.Vyber)
                                {
                                    // Same direction rule as at the start of a movement, so each
                                    // start and end record pair shares one direction suffix in
                                    // "typ".
                                    bool jedeNaPrijezd = true;
                                    if ((logData.Data as Cesta<TIdentifikator,TDelka>).ProVlak.OdjezdovaKolej != null && (logData.Data as Cesta<TIdentifikator,TDelka>).ProVlak.OdjezdovaKolej == (logData.Data as Cesta<TIdentifikator,TDelka>).PosledniKolej)
                                    {
                                        jedeNaPrijezd = false;
                                    }
                                    xmlTextWriter.WriteStartElement("zaznam");
                                    xmlTextWriter.WriteStartAttribute("simulacnicas");
                                    xmlTextWriter.WriteString((StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas).ToString("G"));
                                    xmlTextWriter.WriteEndAttribute();
                                    xmlTextWriter.WriteStartAttribute("typ");
                                    if (jedeNaPrijezd)
                                    {
                                        xmlTextWriter.WriteString("konecPremistovaniPrijezd");

                                    }
                                    else
                                    {
                                        xmlTextWriter.WriteString("konecPremistovaniOdjezd");

                                    }
                                    xmlTextWriter.WriteEndAttribute();

                                    //číslo vlaku
                                    xmlTextWriter.WriteStartElement("cislovlaku");
                                    xmlTextWriter.WriteString((logData.Data as Cesta<TIdentifikator,TDelka>).ProVlak.CisloVlaku);
                                    xmlTextWriter.WriteEndElement();
                                    //skutecny prijezd vlaku
                                    if (jedeNaPrijezd)
                                    {
                                        // Only arrivals carry the actual arrival time, and
                                        // SkutecnyPrijezd must hold a value once the movement has
                                        // ended.
                                        xmlTextWriter.WriteStartElement("skutecnyprijezd");
                                        xmlTextWriter.WriteString((logData.Data as Cesta<TIdentifikator,TDelka>).ProVlak.SkutecnyPrijezd.Value.ToString("G"));
                                        xmlTextWriter.WriteEndElement();
                                    }
                                    xmlTextWriter.WriteEndElement();
                                }
                                break;
                        }
                    break;
                    // Hold messages, and any type not listed, write no XML record but still reach
                    // the queue.
                    case TypZpravy.Hold:		
                    break;

                    default:
                    break;
                }

                // Text log section: each message becomes a header line, a type and code line, an
                // optional data line and a separator.
                if (this.frontaLog != null)
                {
                    // Prijem gets the ">>>" marker. Any other operation value takes the else
                    // branch with "<<<", matching the legend written by the constructor.
                    if (logData.OperaceSeZpravou == OperaceSeZpravou.Prijem)
                    {
                        if (logData.Id != Adresati.None)
                        {
                            // Enum values print as their names. With Id X, sender A, recipient B
                            // and no time stamp, the line is "X:", a tab, ">>>", a tab, then "[A
                            // -> B]". A non-null CasoveRazitko appends " čas:" and its text.
                            this.frontaLog.Enqueue(logData.Id+":"+"\t"+">>>"+"\t["+logData.Odesilatel+" -> "+logData.Prijemce+"]" + ((logData.CasoveRazitko != null) ? " čas:" + logData.CasoveRazitko : ""));
                        }
                        else
                        {
                            // A message whose Id is Adresati.None is labelled "CP:" instead of an
                            // Id.
                            this.frontaLog.Enqueue("CP:" + "\t" + ">>>" + "\t[" + logData.Odesilatel + " -> " + logData.Prijemce + "]" + ((logData.CasoveRazitko != null) ? " čas:" + logData.CasoveRazitko : "")); 
                        }
                        // The second line names the message type and code, indented by a tab under
                        // the header.
                        this.frontaLog.Enqueue("\tTyp: "+logData.TypZpravy+", Kód: "+logData.KodZpravy);
                        if (logData.Data != null)
                        {
                            // Data is written through its own ToString, so the content of this
                            // line depends on the data's type. A null Data adds no line.
                            this.frontaLog.Enqueue(logData.Data.ToString());
                        }
                        // The asterisk row closes the entry so that consecutive messages stay
                        // apart.
                        this.frontaLog.Enqueue("*******************************************");
                    }
                    else // OperaceSeZpravou.Vyber
                    {
                        if (logData.Id != Adresati.None)
                        {
                            this.frontaLog.Enqueue(logData.Id + ":" + "\t" + "<<<" + "\t[" + logData.Odesilatel + " -> " + logData.Prijemce + "]" + ((logData.CasoveRazitko != null) ? " čas:" + logData.CasoveRazitko : ""));
                        }
                        else
                        {
                            this.frontaLog.Enqueue("CP:" + "\t" + "<<<"  + "\t[" + logData.Odesilatel + " -> " + logData.Prijemce + "]" + ((logData.CasoveRazitko != null) ? " čas:" + logData.CasoveRazitko : ""));
                        }
                        this.frontaLog.Enqueue("\tTyp: " + logData.TypZpravy + ", Kód: " + logData.KodZpravy);
                        if (logData.Data != null)
                        {
                            this.frontaLog.Enqueue(logData.Data.ToString());
                        }
                        this.frontaLog.Enqueue("*******************************************");
                    }
                    
                }
            }
        }

        /// <summary>
        /// Writes the run parameters as one record. It is the only record without a "simulacnicas"
        /// attribute, and it needs ZacitZapis first or it writes nothing.
        /// </summary>
        public void ZapsatParametrySimulace(ParametrySpusteni<TIdentifikator,TDelka> parametrySpusteni)
        {
            if (xmlTextWriter != null && !UkoncenZapis)
            {
                xmlTextWriter.WriteStartElement("zaznam");
                xmlTextWriter.WriteStartAttribute("typ");
                xmlTextWriter.WriteString("parametrySimulace");
                xmlTextWriter.WriteEndAttribute();
                //datum cas zacatek
                xmlTextWriter.WriteStartElement("datumcaszacatek");
                // Start and end dates use the same culture-dependent "G" pattern as the root's
                // "datum" attribute.
                xmlTextWriter.WriteString((parametrySpusteni.DatumCasZacatek).ToString("G"));
                xmlTextWriter.WriteEndElement();
                //datum cas konec
                xmlTextWriter.WriteStartElement("datumcaskonec");
                xmlTextWriter.WriteString((parametrySpusteni.DatumCasUkonceni).ToString("G"));
                xmlTextWriter.WriteEndElement();
                //Cas pro postaveni cesty 
                xmlTextWriter.WriteStartElement("caspropostavenicesty");
                // The route-building time is written through its own ToString, so its text form
                // depends on its type.
                xmlTextWriter.WriteString((parametrySpusteni.CasProPostaveniCesty.ToString()));
                xmlTextWriter.WriteEndElement();
                //animace
                xmlTextWriter.WriteStartElement("animace");
                // The animation flag is written as the Czech words "ano" or "ne" instead of true
                // or false.
                xmlTextWriter.WriteString(parametrySpusteni.Animace ? "ano" : "ne");
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Records released tracks for a route. The route and its ProVlak must not be null, because
        /// both are dereferenced.
        /// </summary>
        public void UvolneniKoleji(Cesta<TIdentifikator, TDelka> cesta)
        {
            if (xmlTextWriter != null && !UkoncenZapis)
            {
                xmlTextWriter.WriteStartElement("zaznam");
                xmlTextWriter.WriteStartAttribute("simulacnicas");
                xmlTextWriter.WriteString((StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas).ToString("G"));
                xmlTextWriter.WriteEndAttribute();
                xmlTextWriter.WriteStartAttribute("typ");
                xmlTextWriter.WriteString("uvolnenyKoleje");
                xmlTextWriter.WriteEndAttribute();
                //číslo vlaku
                xmlTextWriter.WriteStartElement("procislovlaku");
                xmlTextWriter.WriteString(cesta.ProVlak.CisloVlaku);
                xmlTextWriter.WriteEndElement();
                // Builds the same semicolon-separated label list as the reservation record: "1",
                // "2a" becomes "1;2a", and an empty route gives an empty element.
                string seznamKoleji = "";
                foreach (Kolej<TIdentifikator, TDelka> kolej in cesta.Koleje)
                {
                    seznamKoleji += kolej.Oznaceni + ";";
                }
                seznamKoleji = seznamKoleji.TrimEnd(';');
                xmlTextWriter.WriteStartElement("koleje");
                xmlTextWriter.WriteString(seznamKoleji);
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Records a built route with the same child elements as the reservation record but the
        /// "typ" "postavenaCesta", so reservations and finished builds can be told apart.
        /// </summary>
        public void PostavenaCesta(Cesta<TIdentifikator, TDelka> cesta)
        {
            if (xmlTextWriter != null && !UkoncenZapis)
            {
                xmlTextWriter.WriteStartElement("zaznam");
                xmlTextWriter.WriteStartAttribute("simulacnicas");
                xmlTextWriter.WriteString((StavovyProstor<TIdentifikator, TDelka>.Instance.SimulacniCas).ToString("G"));
                xmlTextWriter.WriteEndAttribute();
                xmlTextWriter.WriteStartAttribute("typ");
                xmlTextWriter.WriteString("postavenaCesta");
                xmlTextWriter.WriteEndAttribute();
                //číslo vlaku
                xmlTextWriter.WriteStartElement("procislovlaku");
                xmlTextWriter.WriteString(cesta.ProVlak.CisloVlaku);
                xmlTextWriter.WriteEndElement();
                //delka cesty
                xmlTextWriter.WriteStartElement("delkacesty");
                xmlTextWriter.WriteString(cesta.DelkaCesty.ToString());
                xmlTextWriter.WriteEndElement();
                //vzdalenost 
                xmlTextWriter.WriteStartElement("vzdalenostpremisteni");
                xmlTextWriter.WriteString(cesta.VzdalenostPremisteni.ToString());
                xmlTextWriter.WriteEndElement();
                //doba, jak dlouho trva os premisti
                xmlTextWriter.WriteStartElement("dobapremisteni");
                xmlTextWriter.WriteString(cesta.DobaPremisteni.ToString());
                xmlTextWriter.WriteEndElement();
                //koleje, ktere jsou rezervovany
                string seznamKoleji = "";
                foreach (Kolej<TIdentifikator, TDelka> kolej in cesta.Koleje)
                {
                    seznamKoleji += kolej.Oznaceni + ";";
                }
                seznamKoleji = seznamKoleji.TrimEnd(';');
                xmlTextWriter.WriteStartElement("koleje");
                xmlTextWriter.WriteString(seznamKoleji);
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndElement();
            }
        }

        #endregion

        //v případě kdyby předčasně došlo k ukončení ještě fungujícího loggovacího zapisu
        protected virtual void Dispose(bool disposing)
        {
            // Guarded so that repeated Dispose calls do nothing after the first.
            if (!this.isDisposed)
            {
                if (disposing)
                {
                    // Repeats the closing sequence of UkoncitZapis directly, so a log that is
                    // disposed without being ended still gets its root element closed and its file
                    // released.
                    if (xmlTextWriter != null && !UkoncenZapis)
                    {
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteEndDocument();
                        xmlTextWriter.Flush();
                        xmlTextWriter.Close();
                    }
                }
                // Set even when disposing is false, so a later call will not attempt the closing
                // sequence again.
                this.isDisposed = true;
            }

        }

        public void Dispose()
        {
            // Runs the closing path with disposing true, so the XML file is ended here when
            // logging is still open.
            Dispose(true);
            // Tells the garbage collector that no finalization is needed for this object after
            // explicit disposal.
            GC.SuppressFinalize(this);
        }

    }
}
