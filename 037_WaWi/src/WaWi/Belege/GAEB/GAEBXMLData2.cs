/*
 * Imports a GAEB tender into a sales document (IBeleg). GAEBImportAngebot chooses a reader by file
 * extension and deserializes XML files into GAEBXMLData2. It can then read unit prices from a
 * second file and finally writes document positions. GAEBXMLData2 walks its tree of categories
 * recursively, joining each level's TeilOZ with dots into keys such as "01.02.0010", which tie
 * prices to items. Prices must be loaded into the preise field before ErzeugePositionen runs, or
 * every article gets price 0. GAEB_GAEBInfo is a separate streaming reader for header fields that
 * shares a nesting counter with its caller.
 */
using DatabaseLibrary;
using FiBuModul.FiBuEinrichtung;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using static WaWi.Belege.GAEB.GAEBInfo;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Verkauf;
using static WaWi.Belege.GAEB.GAEBImportAngebot;

namespace WaWi.Belege.GAEB
{
    /// <summary>
    /// XmlSerializer only accepts a document whose root GAEB element carries this namespace; the
    /// properties below map its child elements.
    /// </summary>
    [XmlRoot("GAEB", Namespace = "http://www.gaeb.de/GAEB_DA_XML/DA83/3.2")]
    public class GAEBXMLData2 : IGAEBImport
    {
        /// <summary>
        /// Maps dotted position keys to unit prices. It stays null until ImportPreiseVonDatei or
        /// ImportUndMatchPreiseVonDatei fills it, and BacktrackWritePositionen reads it.
        /// </summary>
        [XmlIgnore]
        Dictionary<string , decimal> preise;

        /// <summary>
        /// IDs of the article positions created during one ErzeugePositionen run. That run resets
        /// the list and uses it for a single bulk update at its end.
        /// </summary>
        [XmlIgnore] List<int> LagerPlanungIDs;
        [XmlElement("GAEBInfo")]
        public Info GAEBInfo { get; set; } = null;
        [XmlElement("PrjInfo")]
        public ProjektInfo ProjektInfo { get; set; } = null;
        [XmlElement("Award")]
        public Vergabe Vergabe { get; set; } = null;
        [XmlElement("AddText")]
        public Zusatztext[] Zusatztexte { get; set; } = null;
        [XmlIgnore]
        public LVHauptteil Hauptteil { get { return Vergabe.Leistungsverzeichnis.Hauptteil; } }
        [XmlIgnore]
        public MirroredDictionary<string, Item2> Items
        {
            // Builds a new map on every access by walking the whole tree, so changes to the tree
            // show up on the next read.
            get
            {
                var hauptteil = Vergabe.Leistungsverzeichnis.Hauptteil;
                var items = new MirroredDictionary<string, Item2>();
                BacktrackReadItems(hauptteil, "", ref items);
                return items;
            }
        }

        [XmlIgnore]
        public IBeleg Beleg { get; set; }
        
        [XmlIgnore]
        DB_Connection dbConn;

        public GAEBXMLData2() : base()
        {
            // XmlSerializer calls this parameterless constructor, so deserialized instances also
            // take the current user's connection.
            dbConn = User.Current.Datenbankverbindung;            
        }
        public GAEBXMLData2(IBeleg beleg) : this()
        {
            Beleg = beleg;
        }
        public void Init(string pfad)
        {
            // Deserializes the file into a separate instance and builds that instance's Items map.
            XmlSerializer serializer = new XmlSerializer(typeof(GAEBXMLData2));
            using (FileStream fs = new FileStream(pfad, FileMode.Open, FileAccess.Read))
            {
                var items = ((GAEBXMLData2)serializer.Deserialize(fs)).Items;
            }
        }
        public int ErzeugePositionen(IBeleg Beleg)
        {
            // Counts the positions written. It starts at 1 for the header text position, and the
            // recursion adds one per category text and per article. For example, one category with
            // two items returns 4.
            int blatt = 1;
            FiBuParameter param = FiBuParameter.GetFibuParameter();
            LagerPlanungIDs = new List<int>();
            // Numbering continues after existing positions: with 3 already present, the header
            // gets BelegPosition 4 and Positionsnummer "4".
            int zaehler = Beleg.Positionen.Count;

            GAEBTextPosition beginntext = new GAEBTextPosition(Beleg);
            beginntext.Rtf = Converter.ConvertTextToRtf(ProjektInfo.ProjektLabel + " - " + ProjektInfo.Bezeichnung);
            zaehler++;
            beginntext.BelegPosition = zaehler;
            beginntext.Positionsnummer = zaehler.ToString();
            beginntext.BelegPositionsNummerAlternativ = "1";
            beginntext.Save();
            Beleg.Positionen.Add(beginntext);

            // Each top-level category starts from the current position count, so its numbers
            // follow everything added before it, including earlier subtrees.
            foreach (var item in Hauptteil.Kategorien)
            {
                BacktrackWritePositionen(item, Beleg, param, Beleg.Positionen.Count, "", ref blatt);
            }

            // Skipped when no articles were written, because an empty IN () list would not be
            // valid SQL.
            if (LagerPlanungIDs.Count > 0)
            {
                dbConn.nonquery($"UPDATE bestellungartikelpositionen SET blagerbebucht=1 WHERE bestellungartikelpositionenid IN ({ String.Join(",", LagerPlanungIDs)})");
            }

            return blatt;
        }
        public void ImportArtikelVonDatei(string Pfad, int codePage)
        {
            DateTime dt = Vergabe.Leistungsverzeichnis.LVInfo.Datum;
            // A missing LV date reads as DateTime.MinValue and falls back to the current time.
            if (dt == DateTime.MinValue) { dt = DateTime.Now; }

            MirroredDictionary<string, Item2> items = new MirroredDictionary<string, Item2>();
            BacktrackReadItems(Hauptteil, "", ref items);

        }
        /// <summary>
        /// Replaces the preise field with the prices from this instance's already deserialized tree
        /// and returns that same dictionary.
        /// </summary>
        public Dictionary<string,decimal> ImportPreiseVonDatei(string Pfad)
        {            
            preise = new Dictionary<string, decimal>();
            BacktrackReadPreise(Hauptteil, "", ref preise);
            return preise;
        }
        public void ImportUndMatchPreiseVonDatei(string Pfad, IBeleg beleg)
        {
            preise = new Dictionary<string, decimal>();
            // The price file is deserialized as GAEBXMLData2_84, which is a different root type
            // from the one used for the item file.
            XmlSerializer serializer = new XmlSerializer(typeof(GAEBXMLData2_84));
            using (FileStream fs = new FileStream(Pfad, FileMode.Open, FileAccess.Read))
            {
                var x = (GAEBXMLData2_84)serializer.Deserialize(fs);
                    x.Beleg = Beleg;
                    // The ref argument is this instance's preise field, so the prices land here
                    // and are used by a later ErzeugePositionen.
                    x.BacktrackReadPreise(x.Hauptteil, "", ref preise);
            }
        }
        /// <summary>
        /// Copies a price to each article position whose alternative number is a key, then saves
        /// it. Text positions and unmatched articles are left untouched.
        /// </summary>
        public void MatchPreiseInBeleg(IBeleg beleg, Dictionary<string, decimal> preise)
        {
            foreach (var pos in beleg.Positionen)
            {
                if(pos is IArtikelPosition)
                {
                    IArtikelPosition artikelposition = (IArtikelPosition)pos;
                    if (preise.ContainsKey(artikelposition.BelegPositionsNummerAlternativ))
                    {
                        artikelposition.EinzelPreis = preise[artikelposition.BelegPositionsNummerAlternativ];
                        artikelposition.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Descends into sub-bodies while Kategorien is set and otherwise reads the item list. Each
        /// level appends its TeilOZ and a dot: category "01", then "02", then item "0010" gives the
        /// key "01.02.0010".
        /// </summary>
        public void BacktrackReadPreise(LVHauptteil boqBody, string rNoPart, ref Dictionary<string, decimal> preise)
        {
            if (boqBody.Kategorien != null)
            {
                foreach (var item in boqBody.Kategorien)
                {
                    BacktrackReadPreise(item.BoQBody, rNoPart + item.TeilOZ + ".", ref preise);
                }
            }
            else
            {
                foreach (var item2 in boqBody.Itemlist.Items)
                {
                    string ainstNr = rNoPart + item2.TeilOZ;
                    // When a key repeats, the first price read is kept and later ones are ignored.
                    if (!preise.ContainsKey(ainstNr))
                    {
                        decimal EinhPreis = item2.Einheitspreis;
                        preise.Add(ainstNr, EinhPreis);
                    }
                    
                }
            }
        }
        /// <summary>
        /// Same walk as BacktrackReadPreise, but the branch is chosen on Itemlist being null. It
        /// collects the item objects under the same dotted keys.
        /// </summary>
        private void BacktrackReadItems(LVHauptteil boqBody, string rNoPart, ref MirroredDictionary<string, Item2> itemsDic)
        {
            if (boqBody.Itemlist == null)
            {
                foreach (var item in boqBody.Kategorien)
                {
                    BacktrackReadItems(item.BoQBody, rNoPart + item.TeilOZ + ".", ref itemsDic);
                }
            }
            else
            {
                foreach (var item2 in boqBody.Itemlist.Items)
                {
                    itemsDic.Add(rNoPart + item2.TeilOZ, item2);
                }
            }
        }
        /// <summary>
        /// cntPosition is passed by value. Callers pass the current count of document positions, so
        /// each category numbers onward from the last position written. Only positionen, passed
        /// by ref, accumulates across the whole tree.
        /// </summary>
        private void BacktrackWritePositionen(LVKategorie kategorie, IBeleg beleg, FiBuParameter param, int cntPosition, string rNoPart, ref int positionen)
        {
            // rNoPart grows with each level: top level "" becomes "01", and a child receives "01."
            // and becomes "01.02".
            rNoPart += kategorie.TeilOZ;
            #region Textposition

            GAEBTextPosition textPos = new GAEBTextPosition(beleg);
            // Uses the first span of the first P element in the category label. A label without
            // any P element throws on index 0.
            P pTag = kategorie.BezeichnungLVBereich.DetailTextChoices.Where(c => c is P).Cast<P>().ToList()[0];
            textPos.Rtf = Converter.ConvertTextToRtf(pTag.Spans[0].Text);
            textPos.BelegPositionsNummerAlternativ = rNoPart ?? "";
            // cntPosition is a local copy, so this increment numbers only this category's own text
            // and articles.
            textPos.BelegPosition = ++cntPosition;
            textPos.Save();
            positionen++;
            beleg.Positionen.Add(textPos);
            #endregion

            if (kategorie.HasSubKategorien)
            {
                // für Kind-LVKategorien gleiche Methode aufrufen - rekursiv
                foreach (LVKategorie subKategorie in kategorie.SubKategorien)
                {
                    // Passes the live position count, so a child's numbering starts after the text
                    // positions already added by this call and by earlier siblings.
                    BacktrackWritePositionen(subKategorie, beleg, param, beleg.Positionen.Count, rNoPart + ".", ref positionen);
                }
            }
            else
            {
                #region artikelposition
                // für jeden Artikel pro Kategorie
                foreach (Item2 item in kategorie.Itemlist.Items)
                {

                    CompleteText ct = null;
                    OutlineText ot = null;
                    // Item text is either a CompleteText, which wraps an outline plus detail text,
                    // or an OutlineText on its own. Only the first case fills LangText below.
                    if (item.Beschreibung.TextChoice is CompleteText)
                    {
                        ct = item.Beschreibung.TextChoice as CompleteText;
                        ot = ct.OutlineText;
                    }
                    else
                    {
                        ot = item.Beschreibung.TextChoice as OutlineText;
                    }

                    // Takes the P elements of the first MLText in the short text. The first P
                    // becomes Bezeichnung1 and the rest become KurzText.
                    var pTags = ot.Kurztext.KurztextChoice.Where(c => c is MLText).Cast<MLText>().ToList()[0].DetailTextChoices.Where(c => c is P).Cast<P>().ToList();
                    BasisArtikelPosition ab = new BasisArtikelPosition(beleg, PositionsTyp.MaterialArtikel);
                    // Built exactly like the price keys ("01.02" + "." + "0010"), so the lookup at
                    // the price assignment finds the matching price.
                    string gaebPos = rNoPart + "." + item.TeilOZ;
                    ab.BelegPositionsNummerAlternativ = gaebPos;
                    ab.Bezeichnung1 = pTags[0].Spans[0].Text;
                    ab.BelegPosition = ++cntPosition;
                    ab.Menge = item.Menge;
                    ab.ArtikelNummer = "*";
                    // Matches the unit abbreviation case-insensitively against each unit's first
                    // symbol. SingleOrDefault yields null when nothing matches and throws when
                    // several units match.
                    ab.WaWiEinheit = new WaWiEinheit(GetEinheitVonAbkürzung(item.Mengeneinheit));

                    if (ct != null)
                    {
                        List<FText> detailTexte = ct.DetailTxt.DetailTextChoice.Where(c => c is FText).Cast<FText>().ToList();
                        StringBuilder sb = new StringBuilder();
                        foreach (FText ftext in detailTexte)
                        {
                            List<P> pTags2 = ftext.OutlineTextChoices.Where(c => c is P).Cast<P>().ToList();                            
                            // Each FText becomes its lines joined by CRLF, and each FText block
                            // ends with an extra CRLF.
                            sb.Append(this.ExtractBeschreibung(pTags2)).Append("\r\n");
                        }
                        ab.LangText = sb.ToString();
                    }

                    List<P> langText = new List<P>(pTags);
                    // Drops the first P because it already went into Bezeichnung1.
                    langText.Remove(langText.First());
                    ab.KurzText = this.ExtractBeschreibung(langText);
                    ab.Steuerschlüssel = beleg.Steuerschlüssel[0] ?? param.SteuerschlüsselVerkauf;
                    // SteuerschlüsselTest runs with the default key's ID only when the document's
                    // first tax slot is empty.
                    if (beleg.Steuerschlüssel[0] == null)
                    {
                        beleg.SteuerschlüsselTest(ab.Steuerschlüssel.ID);
                    }
                    // Items without a price entry, or any item when no prices were loaded, get a
                    // unit price of 0.
                    ab.EinzelPreis = (preise != null && preise.Count > 0 && preise.ContainsKey(gaebPos)) ? preise[gaebPos] : 0;
                    positionen++;
                    // MWSt in Bezug auf den übergebenen Belegmwst instanzieren                    
                    if (!IsEmpty(beleg.Steuerschlüssel))
                    {
                        int sts = 0;
                        FiBuModul.Steuerschlüssel.Steuerschlüssel ssName = null;
                        while (ssName == null && sts < beleg.Steuerschlüssel.Length) { ssName = beleg.Steuerschlüssel[sts]; sts++; }
                        if(ssName != null)
                        {
                            ab.Steuerschlüssel = ssName;
                        }
                        else
                        {
                            ab.Steuerschlüssel = param.SteuerschlüsselVerkauf;
                        }
                    }
                    else
                    {
                        ab.Steuerschlüssel = param.SteuerschlüsselVerkauf;
                    }

                    beleg.Positionen.Add(ab);                    
                    // The position is saved before Lagerplanung_buchen runs and before its ID is
                    // collected for the bulk flag update in ErzeugePositionen.
                    ab.Save();

                    ab.Lagerplanung_buchen(true);
                    LagerPlanungIDs.Add(ab.ID);
                }
                #endregion
            }
        }
        /// <summary>
        /// Returns true when every slot is null, including a wrapper of length 0.
        /// </summary>
        bool IsEmpty(Steuerschlüsselwrapper wrapper)
        {
            for (int i = 0; i < wrapper.Length; i++)
            {
                if(wrapper[i] != null)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Joins each P's span texts with CRLF and ends each P with a CRLF. Two P elements with
        /// spans ["a","b"] and ["c"] give "a\r\nb\r\nc\r\n".
        /// </summary>
        private string ExtractBeschreibung(List<P> pTags)
        {
            StringBuilder beschreibung = new StringBuilder();
            foreach (var p in pTags)
            {
                List<string> textZeilen = p.Spans.Select(s => s.Text).ToList();
                beschreibung.Append(String.Join("\r\n",textZeilen));
                beschreibung.Append("\r\n");
            }

            return beschreibung.ToString();
        }
        private Einheit GetEinheitVonAbkürzung(string Abkürzung)
        {
            // Compares against index 0 of each unit's symbol list, so every unit needs at least
            // one symbol.
            return EinheitenTabelle.GetAllEinheiten().SingleOrDefault(einheit => Abkürzung.ToLower() == einheit.Einheitenzeichen_Liste[0].ToLower());
        }
    }

    /// <summary>
    /// Base data holder for a parsed GAEB entry, with a short text and a list of long text lines.
    /// </summary>
    abstract class GAEBBelegInfo
    {
        public string Kurztext = "";
        public List<string> Langtext = new List<string>();
    }
    /// <summary>
    /// Data holder for one article line: number, label, unit, quantity, total price and unit price.
    /// </summary>
    class GAEBArtikelInfo : GAEBBelegInfo
    {
        public string PositionsNummer = "";
        public string Bezeichnung = "";
        public string Einheit = "";
        public decimal Menge;
        public decimal Gesamtpreis;
        public decimal Einheitspreis;
    }
    /// <summary>
    /// Data holder for a text entry, with an alternative position number, header line, label and
    /// text lines.
    /// </summary>
    class GAEBTextInfo : GAEBBelegInfo
    {
        public string AltPosNum = "";
        public string Kopfzeile = "";
        public string Bezeichnung = "";
        public List<string> Texte = new List<string>();
    }
    /// <summary>
    /// Entry point for the import. Its private constructor does the whole import, and Positionen
    /// holds the number of positions written.
    /// </summary>
    public class GAEBImportAngebot
    {
        public int Positionen;

        private GAEBImportAngebot(string file83, string file84, IBeleg vBeleg)
        {
            Positionen = 0;
            // The path is lowercased before the extension is taken and before it is used to open
            // the XML file.
            file83 = file83.ToLower();

            // A path without a dot gives LastIndexOf -1, so Substring throws. FülleAngebot wraps
            // that exception in its error message.
            string format = file83.Substring(file83.LastIndexOf(".")).ToLower();
            // Code page 850 is used for .d83 files and 1252 for every other extension.
            int codePage = file83.EndsWith("d83") ? 850 : 1252;
            IGAEBImport data;
            switch (format)
            {
                case ".d83":
                    data = new GAEB90Data(vBeleg); break;
                case ".p83":
                    data = new GAEB2000Data(vBeleg); break;
                case ".x83":
                    XmlSerializer serializer = new XmlSerializer(typeof(GAEBXMLData2));
                    using (FileStream fs = new FileStream(file83, FileMode.Open, FileAccess.Read))
                    {
                        var x = (GAEBXMLData2)serializer.Deserialize(fs);
                        x.Beleg = vBeleg;
                        data = x;                        
                    }
                    break;
                default:
                    data = null;
                    break;
            }
            // For an unsupported extension the user is notified and Positionen stays 0 without any
            // exception.
            if (data == null) { ZephirEvents.Notification("Die eingelesene Datei entspricht keinem unterstützten GAEB-Format", "Fehler", MessageBoxIcon.Hand); return; };

            // The order matters: items are read, then prices from the optional second file, then
            // positions are written using those prices.
            data.ImportArtikelVonDatei(file83, codePage);
            if (file84 != null)
            {
                data.ImportUndMatchPreiseVonDatei(file84, vBeleg);
            }

            this.Positionen = data.ErzeugePositionen(vBeleg);

        }
        /// <summary>
        /// Wraps any failure in an ApplicationException with a translated message naming the file,
        /// followed by the original message.
        /// </summary>
        public static int FülleAngebot(VerkaufsBeleg vBeleg, string file83, string file84)
        {
            GAEBImportAngebot gaebAngebot = null;
            try
            {
                gaebAngebot = new GAEBImportAngebot(file83, file84,vBeleg);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Datei {0} konnte nicht gelesen werden.", file83) + "\r\n" + Sprachtools.Translate("Meldung") + ": " + ex.Message);
            }

            return gaebAngebot.Positionen;
        }


    }

    public abstract class GAEBInfo
    {
        public enum GAEBversion
        {
            GAEB90,
            GAEB2000,
            GAEBXML
        }

        /// <summary>
        /// Matches "90", "2000" and "xml" exactly and case-sensitively. Any other value throws.
        /// </summary>
        public static GAEBversion GetVersion(string format)
        {
            GAEBversion retval;
            switch (format)
            {
                case "90": retval = GAEBversion.GAEB90; break;
                case "2000": retval = GAEBversion.GAEB2000; break;
                case "xml": retval = GAEBversion.GAEBXML; break;
                default: throw new Exception("Fehlerhaftes GAEB-Format");
            }

            return retval;
        }

    }

    /// <summary>
    /// Header fields read from a GAEBInfo element. Fields that are absent keep "" or
    /// DateTime.MinValue.
    /// </summary>
    public class GAEB_GAEBInfo
    {
        public string Version = "";
        public DateTime VersDate = DateTime.MinValue;
        public DateTime DateTime = DateTime.MinValue;
        public string ProgSystem = "";
        public string ProgName = "";
        public string Certific = "";


        /// <summary>
        /// Reads until the end tag named endElement at or below the starting level. level is shared
        /// by ref: it is raised for each non-empty start tag and lowered for every other end tag.
        /// </summary>
        public static GAEB_GAEBInfo Read(System.Xml.XmlTextReader rd, string endElement, ref int level)
        {
            int startLevel = level;
            GAEB_GAEBInfo retval = new GAEB_GAEBInfo();


            while (rd.Read())
            {
                if (rd.NodeType == System.Xml.XmlNodeType.Element)
                {
                    bool weiter = false;
                    // ReadString usually leaves the reader on the element's end tag, which ends
                    // this loop so the EndElement check below can lower the level. The loop
                    // repeats only when the reader stops on another start tag.
                    do
                    {
                        if (rd.IsEmptyElement == false)
                        {
                            level += 1;
                        }

                        if (rd.Name == "Version")
                        {
                            retval.Version = rd.ReadString();
                            weiter = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "VersDate")
                        {
                            try
                            {
                                // A value that cannot be parsed is swallowed: VersDate stays
                                // MinValue and weiter stays false.
                                retval.VersDate = DateTime.Parse(rd.ReadString(),System.Globalization.CultureInfo.InvariantCulture);
                                weiter = !rd.IsEmptyElement;
                            }
                            catch (Exception) { }
                        }
                        else if (rd.Name == "Date")
                        {
                            try
                            {
                                DateTime dt = DateTime.Parse(rd.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
                                weiter = !rd.IsEmptyElement;
                                // Date and Time each replace only their own part of the DateTime.
                                // If Time comes first, it sets the hours on MinValue's date, and
                                // Date then fills in the day while keeping those hours.
                                retval.DateTime = new DateTime(dt.Year, dt.Month, dt.Day, retval.DateTime.Hour, retval.DateTime.Minute, retval.DateTime.Second);
                            }
                            catch { }
                        }
                        else if (rd.Name == "Time")
                        {
                            try
                            {
                                DateTime dt = DateTime.Parse(rd.ReadString(), System.Globalization.CultureInfo.InvariantCulture);
                                weiter = !rd.IsEmptyElement;
                                retval.DateTime = new DateTime(retval.DateTime.Year, retval.DateTime.Month, retval.DateTime.Day, dt.Hour, dt.Minute, dt.Second);
                            }
                            catch { }
                        }
                        else if (rd.Name == "ProgSystem")
                        {
                            retval.ProgSystem = rd.ReadString();
                            weiter = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "ProgName")
                        {
                            retval.ProgName = rd.ReadString();
                            weiter = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "Certific")
                        {
                            retval.Certific = rd.ReadString();
                            weiter = !rd.IsEmptyElement;
                        }
                    }
                    while (weiter && rd.NodeType == System.Xml.XmlNodeType.Element);
                }

                if (rd.NodeType == System.Xml.XmlNodeType.EndElement)
                {
                    // The terminating end tag does not lower level. An end tag with the same name
                    // deeper in the tree only lowers it.
                    if (rd.Name == endElement && level <= startLevel) { break; }
                    else
                    {
                        level -= 1;
                    }
                }
            }


            return retval;
        }

    }



}
