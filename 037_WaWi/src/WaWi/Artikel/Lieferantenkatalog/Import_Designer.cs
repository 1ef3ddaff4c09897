/*
 * Manages the supplier catalog import form: it writes imported purchase and sales prices into
 * variants, the supplier article master and discount records, and builds the unit and category
 * lists from the loaded data. It also validates record definitions and list entries, and handles
 * the select-all, user-defined file name and record definition buttons. The price path runs from
 * updatePreise, which picks a branch from the article kind, to StandardRabattAnlegen, which keeps
 * one open quantity-1 purchase discount per supplier article. All database writes go through
 * dbConn and use Lieferant.ID and währungID. The file name and record definition buttons each keep
 * their mode (0 new, 1 change, 2 delete) in their Tag, and the same click handler acts on
 * whichever mode is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO.Ports;
using System.Globalization;
using System.Linq;
using System.Drawing.Drawing2D;

using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

using WaWi.Artikel.Rabatte;

namespace WaWi.Artikel.Lieferantenkatalog
{
    public partial class Import : System.Windows.Forms.Form
    {
        /// <summary>
        /// Creates or updates a fixed-price-from-quantity-1 purchase discount for a supplier
        /// article, valid from DN.Rabattdatum. With Istneu it always saves a new Rabatt. Otherwise
        /// it first looks for an open discount (no end date) that starts on exactly that date. It
        /// then closes older open discounts of the same supplier article. Finally it either inserts
        /// a new discount or overwrites the price of the one it found.
        /// </summary>
        void StandardRabattAnlegen(bool Istneu, int LieferantenArtikelstammID, decimal Preis, int VariantenID)
        //throws Ausnahme
        {
            try
            {
                //es wird bis jetzt nur die priorität 1 verwendet, für mehr Prioritäten im Artikelstamm auf ID schreiben 
                String Datum = "";
                // The date string is cut by fixed positions: characters 0-1 are the day, 3-4 the
                // month and 6-9 the year, so it must have at least ten characters in TT.MM.JJJJ
                // layout. A shorter string makes Substring throw, and non-digits make Convert
                // throw; both exceptions leave the method through the catch block.
                DateTime Datum2 = new DateTime(Convert.ToInt32(DN.Rabattdatum.Substring(6, 4)), Convert.ToInt32(DN.Rabattdatum.Substring(3, 2)), Convert.ToInt32(DN.Rabattdatum.Substring(0, 2)));
                Datum = DbTools.DateToDBValue(Datum2);
                // The day before the new start date becomes the end date of the discounts being
                // closed, so old and new validity periods do not overlap; a new start on the first
                // of a month ends the old discount on the last day of the previous month.
                DateTime DatumBis = Datum2.AddDays(-1);

                if (Istneu)
                {
                    // The new discount is a purchase-side fixed price from quantity 1, in the
                    // form's currency, with the given price as its value and an ID for both the
                    // variant and the supplier article.
                    Rabatt CRABATT = new Rabatt
                    {
                        isNew = true,
                        ArtikelID = VariantenID,
                        lieferantenartikelID = Convert.ToInt32(LieferantenArtikelstammID),
                        LieferantID = Lieferant.ID,
                        Menge = 1,
                        DateVon = (ZephirDate)Datum2,
                        RabattTyp = RabattTyp.FestpreisAbMenge,
                        WaWiBereich = FiBuModul.Base.WaWiBereich.Einkauf,
                        WährungID = währungID,
                        Wert = Preis,
                        PreisQuelle = -1,
                        QuellBelegTyp = 0
                    };
                    CRABATT.Save(false);
                }
                else
                {

                    // The invariant culture formats the decimal with a point and keeps its scale,
                    // so 12.50m becomes "12.50" whatever the user's culture is, as the SQL text
                    // needs.
                    String Preis2 = Preis.ToString(CultureInfo.InvariantCulture);
                    // prüfen, ob ein offenes Rabattdatum vorhanden ist
                    String RabattID = dbConn.gettext("SELECT RabattID FROM rabatte WHERE LieferantenartikelID = " + LieferantenArtikelstammID + " AND fpAbMenge = 1 AND HerstellerID IS NULL AND ProjektID IS NULL AND datebis IS NULL AND dateVon = " + Datum + " AND eWaWiBereich = 1 AND eRabatttyp = 4 AND (BelegTyp IS NULL OR BelegTyp = 0) AND KundenID IS NULL LIMIT 1");
                    // wenn doch, datebis updaten
                    dbConn.nonquery("UPDATE rabatte SET datebis = " + DbTools.DateToDBValue(DatumBis) + " WHERE LieferantenartikelID =" + LieferantenArtikelstammID + " AND HerstellerID IS NULL AND ProjektID IS NULL AND datebis IS NULL AND dateVon < " + Datum + " AND (BelegTyp IS NULL OR BelegTyp = 0) AND KundenID IS NULL");
                    // The lookup runs before the UPDATE, and the UPDATE only touches discounts
                    // whose dateVon is strictly earlier, so a discount starting on the import date
                    // stays open and the found RabattID remains valid. The UPDATE does not filter
                    // on quantity, discount type or area, so it closes every open supplier-article
                    // discount without customer or project that started earlier. If nothing was
                    // found, a new discount is saved; otherwise all six price list columns fpPL1
                    // to fpPL6 of the matching row get the same price.
                    if (string.IsNullOrEmpty(RabattID))
                    {
                        // erstellen des Rabatts
                        Rabatt CRABATT = new Rabatt
                        {
                            isNew = true,
                            ArtikelID = VariantenID,
                            lieferantenartikelID = LieferantenArtikelstammID,
                            LieferantID = Lieferant.ID,
                            Menge = 1,
                            DateVon = (ZephirDate)Datum2,
                            RabattTyp = RabattTyp.FestpreisAbMenge,
                            WaWiBereich = FiBuModul.Base.WaWiBereich.Einkauf,
                            WährungID = währungID,
                            Wert = Preis,
                            PreisQuelle = -1,
                            QuellBelegTyp = 0
                        };
                        CRABATT.Save(false);
                    }
                    else
                    {
                        //Preis aktualisieren
                        dbConn.nonquery("UPDATE rabatte SET fpPL1 = " + Preis2 + ", fpPL2 = " + Preis2 + ", fpPL3 = " + Preis2 + ", fpPL4 = " + Preis2 + ", fpPL5=" + Preis2 + ", fpPL6=" + Preis2 + " WHERE LieferantenartikelID=" + LieferantenArtikelstammID + " AND fpAbMenge=1 AND HerstellerID IS NULL AND ProjektID IS NULL AND dateBis IS NULL AND dateVon=" + Datum + " AND eWaWiBereich=1 AND eRabatttyp=4 AND (BelegTyp IS NULL OR BelegTyp=0) AND KundenID IS NULL");
                    }
                }


            }
            catch (Exception e1)
            {
                throw e1;
            }
        }


        // sichtbarkeiten umsetzen
        private void steuerelementesetzen(Boolean Visible)
        {
            // With Visible set to true, the price group is shown while groupBox2 is hidden and the
            // other input groups are disabled; false reverses every one of these settings.
            gbPreis.Visible = Visible;
            groupBox2.Visible = !Visible;
            groupBox5.Enabled = !Visible;
            groupBox9.Enabled = !Visible;
            grpUpdate.Enabled = !Visible;
            groupBox7.Enabled = !Visible;
            groupBox10.Enabled = !Visible;
        }

        // einheiten raussuchen und prüfen
        private void SucheEinheiten()
        {
            // Rebuilds the unit list with one row per distinct unit string of the loaded articles,
            // in order of first appearance. Column 0 holds the raw unit, and the same string is
            // kept in the Tag. Column 1 holds the matching unit symbol, with a WaWiEinheit as its
            // Tag, or "?" when the unit is empty or not found in the unit table.
            lvEinheiten.Items.Clear();
            var Einheiten = new ArrayList();

            for (int i = 0; i < DN.AnzahlArtikel; i++)
            {
                DN.Index(i);
                // testen ob die einheit schon irgendwo aufgetaucht ist
                int zaehler = 0;
                bool Found = false;
                // A linear search over the units collected so far uses case-sensitive string
                // equality, so "Stk" and "stk" produce two rows.
                while (zaehler < Einheiten.Count)
                {
                    if (DN.Daten.Einheit == Einheiten[zaehler].ToString())
                    { Found = true; break; }
                    zaehler++;
                }

                // Found is false here, and the code reuses it as the lookup result, so "?" is
                // written only when no unit matched or the unit string was empty.
                if (!Found)
                {
                    Einheiten.Add(DN.Daten.Einheit);
                    ListViewItem items = new ListViewItem();
                    // prüfen
                    if (!string.IsNullOrEmpty(DN.Daten.Einheit))
                    {
                        Einheit einheit = EinheitenTabelle.GetEinheitByBezeichnung(DN.Daten.Einheit);
                        if (einheit != null)
                        {
                            items.SubItems.Add(einheit.Einheitenzeichen);
                            WaWiEinheit ZephirEinheit = new WaWiEinheit(einheit.Einheitenzeichen);
                            // SubItems[1] is the column added on the line above; index 0 is the
                            // item text itself.
                            items.SubItems[1].Tag = ZephirEinheit;
                            Found = true;
                        }
                    }
                    if (!Found)
                    {
                        items.SubItems.Add("?");
                    }
                    items.Text = DN.Daten.Einheit;
                    items.Tag = DN.Daten.Einheit;
                    lvEinheiten.Items.Add(items);
                }
            }
        }

        // Kategorien anzeigen
        private void SucheKategorien()
        {
            // Lists the categories of the data tree. It adds each top-level node that has children
            // by name, and each of its children whose Tag is -1 as "Top/Child". Top-level nodes
            // without children are not named; together they add at most one translated "leer"
            // entry, which Bemerkung guards. For example, top A with children x (Tag -1) and y
            // (Tag 5), followed by B without children, gives "A", "A/x", "leer".
            lvKategorien.Items.Clear();

            TreeNode tnOben = new TreeNode();
            TreeNode tnUnten = new TreeNode();
            // Nodes[0] requires the tree to have at least one top-level node; an empty tree throws
            // here.
            tnOben = tvDaten.Nodes[0];

            bool Bemerkung = false;
            if (tnOben != null)
            {
                if (tnOben.FirstNode != null)
                    lvKategorien.Items.Add(tnOben.Text);
                else
                {
                    Bemerkung = true;
                    lvKategorien.Items.Add(Sprachtools.Translate("leer"));
                }
            }
            tnUnten = tnOben.FirstNode;

            // One pass handles one child of the current top node; when the children run out, the
            // loop moves to the next top node and starts on its first child, until no top node is
            // left.
            while (tnOben != null)
            {
                if (tnUnten != null)
                {
                    // The cast requires each child's Tag to be a boxed int; only children tagged
                    // -1 are listed.
                    if ((int)tnUnten.Tag == -1)
                        lvKategorien.Items.Add(tnOben.Text + "/" + tnUnten.Text);
                    tnUnten = tnUnten.NextNode;
                }
                if (tnUnten == null)
                {
                    tnOben = tnOben.NextNode;
                    if (tnOben != null)
                    {
                        if (tnOben.FirstNode != null)
                        {
                            lvKategorien.Items.Add(tnOben.Text);
                        }
                        else if (!Bemerkung)
                        {
                            Bemerkung = true;
                            lvKategorien.Items.Add(Sprachtools.Translate("leer"));
                        }
                        tnUnten = tnOben.FirstNode;
                    }
                }

            }
        }


        /// <summary>
        /// Die Preise in den entsprechenden Artikel updaten. Das Preisobjekt enthält die Informationen über den Preis, die Artikelart, die Soll/Ist-Preise
        /// und die Artikelnummer.
        /// </summary>
        /// <param name="Preisobjekt">Objekt mit Preisinformationen</param>
        /// <param name="Artikelarten">Art des Artikels (Stamm-, Lieferanten-, Varianten- bzw. Basisartikel)</param>
        ///
        private void updatePreise(Preisobjekt Preisobjekt, String Artikelarten)
        {
            // Writes one imported price according to Artikelarten: "s" treats the number as a
            // variant article number, "l" as a supplier order number, and any other value updates
            // both the supplier article and its linked variants. Iseinkaufpreis selects the
            // purchase price; otherwise the sales price is used.
            try
            {

                // Auslesen der gewünschten Artikelnummer + Lieferant
                if (Artikelarten == "s")
                {
                    // The basis article is found through the variant article number; if there is
                    // none, nothing is written.
                    string BasisartikelID = dbConn.gettext("SELECT BasisArtikelID FROM varianten WHERE aArtikelNummer=" + DbTools.ValueToDBValue(Preisobjekt.Artikelnummer));
                    if (!string.IsNullOrEmpty(BasisartikelID))
                    {
                        if (Preisobjekt.Iseinkaufpreis)
                        {
                            // Every variant of the basis article gets the manual purchase price
                            // and the schema date from DN.Datum, not only the variant whose number
                            // matched, and the basis article's purchase price schema is set to 3.
                            dbConn.nonquery("UPDATE varianten SET fpEKPManuell=" + Preisobjekt.Einkaufspreis.ToString(CultureInfo.InvariantCulture) + ",dateSchema=" + DatumZuDBWert(DN.Datum) + " WHERE BasisartikelID=" + BasisartikelID);
                            dbConn.nonquery("UPDATE basisartikel SET eEKPSchema=3  WHERE BasisartikelID=" + BasisartikelID);
                        }
                        else
                        {
                            // The sales price goes into the first price list column of every
                            // variant of the basis article.
                            dbConn.nonquery("UPDATE varianten SET fpPL1=" + Preisobjekt.Verkaufspreis.ToString(CultureInfo.InvariantCulture) + " WHERE BasisartikelID=" + BasisartikelID);
                        }
                    }
                }
                // Preis im Lieferantenartikelstamm ändern
                else if (Artikelarten == "l")
                {
                    // The supplier article is found by supplier and order number; element 0 of the
                    // row is its ID and element 1 is the linked VariantenID.
                    IList ArtikelstammID = dbConn.getSingleRow("SELECT LieferantenArtikelstammID, VariantenID FROM Lieferantenartikelstamm WHERE LieferantID=" + Lieferant.ID.ToString() + " AND aBestellnummer=" + DbTools.ValueToDBValue(Preisobjekt.Artikelnummer));
                    if (ArtikelstammID != null && ArtikelstammID.Count > 0)
                    {
                        if (Preisobjekt.Iseinkaufpreis)
                        {
                            // A purchase price updates fpPreis and the valid-from date. The
                            // discount is only maintained when the row has a VariantenID, and
                            // Istneu is false, so older open discounts are closed first.
                            dbConn.nonquery("UPDATE lieferantenartikelstamm SET fpPreis=" + Preisobjekt.Einkaufspreis.ToString(CultureInfo.InvariantCulture) + ",dateVon =" + DatumZuDBWert(DN.Datum) + " WHERE LieferantenArtikelstammID = " + ArtikelstammID[0].ToString());
                            // erstellen des Rabatts
                            //VariantenID ist null wenn kein Artikel dazugehörig
                            if (!string.IsNullOrEmpty(ArtikelstammID[1].ToString()))
                                StandardRabattAnlegen(false, Convert.ToInt32(ArtikelstammID[0]), Preisobjekt.Einkaufspreis, Convert.ToInt32(ArtikelstammID[1]));

                        }
                        else
                        {
                            // A sales price only updates the recommended retail price column; no
                            // discount is touched.
                            dbConn.nonquery("UPDATE lieferantenartikelstamm SET fpEVP=" + Preisobjekt.Verkaufspreis.ToString(CultureInfo.InvariantCulture) + " WHERE LieferantenArtikelstammID = " + ArtikelstammID[0].ToString());
                        }
                    }

                }
                // Variantenartikel
                else
                {
                    // Both lookups use the same supplier and order number. The join returns a
                    // basis article only when the supplier article is linked to a variant, and
                    // that result decides whether the variant tables are changed as well.
                    IList ArtikelstammID = dbConn.getSingleRow("SELECT LieferantenArtikelstammID, VariantenID FROM Lieferantenartikelstamm WHERE LieferantID=" + Lieferant.ID.ToString() + " AND aBestellnummer=" + DbTools.ValueToDBValue(Preisobjekt.Artikelnummer));
                    string BasisartikelID = dbConn.gettext("SELECT v.BasisartikelID FROM lieferantenartikelstamm l JOIN varianten v ON v.variantenid=l.variantenid WHERE l.LieferantID=" + Lieferant.ID.ToString() + " AND l.aBestellnummer=" + DbTools.ValueToDBValue(Preisobjekt.Artikelnummer));

                    if (ArtikelstammID != null && ArtikelstammID.Count > 0)
                    {
                        if (Preisobjekt.Iseinkaufpreis)
                        {
                            // The supplier article always gets the new purchase price; the variant
                            // and discount updates below follow only when a linked basis article
                            // exists.
                            dbConn.nonquery("UPDATE lieferantenartikelstamm SET fpPreis=" + Preisobjekt.Einkaufspreis.ToString(CultureInfo.InvariantCulture) + ",dateVon=" + DatumZuDBWert(DN.Datum) + " WHERE LieferantenArtikelstammID=" + ArtikelstammID[0].ToString());
                            // nur eine Sinn wenn der artikel verbunden ist
                            if (!string.IsNullOrEmpty(BasisartikelID))
                            {
                                dbConn.nonquery("UPDATE varianten SET fpEKPManuell=" + Preisobjekt.Einkaufspreis.ToString(CultureInfo.InvariantCulture) + ",dateSchema=" + DatumZuDBWert(DN.Datum) + " WHERE BasisartikelID=" + BasisartikelID);
                                // After the variant prices are set, the discount for the supplier
                                // article is maintained with the VariantenID from the first
                                // lookup.
                                dbConn.nonquery("UPDATE basisartikel SET eEKPSchema=3  WHERE BasisartikelID=" + BasisartikelID);

                                // Rabatte im Artikel updaten, nur am Anfang wenn der Artikel an ist
                                StandardRabattAnlegen(false, Convert.ToInt32(ArtikelstammID[0]), Preisobjekt.Einkaufspreis, Convert.ToInt32(ArtikelstammID[1]));
                            }
                        }
                        else
                        {
                            // The sales price goes to the supplier article and, when one is
                            // linked, to fpPL1 of all variants of its basis article.
                            dbConn.nonquery("UPDATE lieferantenartikelstamm SET fpEVP=" + Preisobjekt.Verkaufspreis.ToString(CultureInfo.InvariantCulture) + " WHERE LieferantenArtikelstammID = " + ArtikelstammID[0].ToString());
                            // nur eine Sinn wenn der artikel verbunden ist
                            if (!string.IsNullOrEmpty(BasisartikelID))
                            {
                                dbConn.nonquery("UPDATE varianten SET fpPL1=" + Preisobjekt.Verkaufspreis.ToString(CultureInfo.InvariantCulture) + " WHERE BasisartikelID=" + BasisartikelID);
                            }
                        }
                    }
                }
            }
            catch (DataException de)
            {
                // A DataException rolls back dbConn and is rethrown; other exception types
                // propagate without this rollback call.
                dbConn.Rollback();
                throw de;
            }
        }

        // Datum im Format TT.MM.JJJJ in einen Datenbankwert umwandeln
        private static string DatumZuDBWert(string Datum)
        {
            // Parses a TT.MM.JJJJ string by fixed positions, like the discount date in
            // StandardRabattAnlegen, and formats the result for SQL.
            return DbTools.DateToDBValue(new DateTime(Convert.ToInt32(Datum.Substring(6, 4)), Convert.ToInt32(Datum.Substring(3, 2)), Convert.ToInt32(Datum.Substring(0, 2))));
        }

        /// <summary>
        /// Checks that Name is not already the exact text of a list item. On a duplicate it shows
        /// an error, focuses the record-type or reference text box depending on Kennung, and
        /// returns false.
        /// </summary>
        private bool TestListViewEintrag(String Name, ListView LV, char Kennung)
        {
            // A Kennung of '\0' means no prefix, as the file name checks use it; any other
            // character is put in front of Name before comparing, so "abc" with prefix k is
            // compared as "kabc".
            if (Kennung != 0)
            {
                Name = Kennung + Name;
            }
            bool ret = true;
            for (int i = 0; i < LV.Items.Count; i++)
            {
                if (Name == LV.Items[i].Text)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Dieser Eintrag kann nicht hinzugefügt/geändert werden\nda er bereits vorhanden ist!"), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (Kennung == DN.KennungSatztyp)
                        tbSatztyp.Focus();
                    else if (Kennung == DN.KennungVerweis)
                        tbVerweis.Focus();
                    ret = false;
                    break;
                }
            }
            return ret;
        }

        // wichtige Tests durchführen
        private bool TestSatzdefinitionen(bool Error)
        {
            // Collects every record definition row for one combined check. The flag passed on is
            // true for rows not labelled "einfach", which matches the add handler, where the
            // "mehrfach" choice sets StatusEinfach to true.
            ArrayList ar = new ArrayList();
            for (int i = 0; i < lvSatzdefinition.Items.Count; i++)
            {
                bool StatusEinfach = lvSatzdefinition.Items[i].Text != Sprachtools.Translate("einfach");
                ar.Add(new DatenSatz(lvSatzdefinition.Items[i].SubItems[1].Text, StatusEinfach, 0));
            }
            // The first character of the separator field is passed on; an empty field counts as
            // an error.
            if (cobTrennzeichen.Text.Length == 0 || DN.TestSatzdefinition(ar, rtSatzdefinitionError, cobTrennzeichen.Text[0], cbSatztypen.Checked) == false)
            {
                // Error only controls whether the message box is shown; the return value is false
                // either way.
                if (Error)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Es sind Fehler in der Satzdefinition vorhanden."), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Removes every occurrence of Kennung from Name, which the caller sees through ref, so
        /// "##ab" with Kennung '#' becomes "ab". The decrement of i re-examines the position that
        /// just moved left, so adjacent occurrences are also removed.
        /// </summary>
        private bool TestString(ref string Name, char Kennung)
        {
            for (int i = 0; i < Name.Length; i++)
            {
                if (Name[i] == Kennung)
                {
                    Name = Name.Remove(i--, 1);
                }
            }
            // Name stays stripped even when the method returns false.
            if (Name.Length == 0)
            {
                MessageBox.Show(this, Sprachtools.Translate("Eintrag kann nicht aufgelöst werden, da dieser fehlerhaft ist."), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (Kennung == DN.KennungSatztyp)
                    tbSatztyp.Focus();
                else if (Kennung == DN.KennungVerweis)
                    tbVerweis.Focus();
                return false;
            }
            return true;
        }

        // Kategorie-Pfad suchen und gegebenenfalls neu anlegen.
        private int TopStammAnlegen(String Topstamm, bool Stammartikel)
        {
            // Returns a category ID for the path Topstamm. After ParsePath, a positive ID[0] is
            // returned as it stands, and -1 leads to a new child category being created. Any other
            // value returns 0.
            int[] ID = new int[1];

            ParsePath(Topstamm, 1, Lieferant.ID, ref ID, Stammartikel); //Pfad ohne TerminalID benutzt

            if (ID[0] > 0) return ID[0];

            if (ID[0] == -1)   // kein Pfad gefunden 
            {
                // AddChild adds Topstamm under this category object. For supplier articles the
                // supplier ID is passed along as well, and the returned child's ID becomes the
                // result.
                Kategorie Kategorie1 = new Kategorie(user, 1);

                // Pfad wurde nicht gefunden, wir legen ihn an
                if (Stammartikel)
                    Kategorie1 = Kategorie1.AddChild(Topstamm);
                else
                    Kategorie1 = Kategorie1.AddChild(Topstamm, Lieferant.ID);
                return Kategorie1.KategorienID;
            }

            return 0;
        }
        // Austausch für Warengruppen
        void WarengruppenErsetzen()
        {
            // Pairs the lists vor and nach by index and writes nach[i] into the second column of
            // each category row whose text equals vor[i]. When several entries of vor match the
            // same row, the last one wins.
            ArrayList vor = new ArrayList();
            ArrayList nach = new ArrayList();
            DN.get_S_Daten(vor, nach);

            bool found = false;
            for (int j = 0; j < lvKategorien.Items.Count; j++)
            {
                for (int i = 0; i < vor.Count; i++)
                {
                    if (vor[i].ToString() == lvKategorien.Items[j].Text)
                    {
                        // A row that only has its text gets a new column; otherwise the existing
                        // second column is overwritten.
                        if (lvKategorien.Items[j].SubItems.Count == 1)
                        {
                            lvKategorien.Items[j].SubItems.Add(nach[i].ToString());
                        }
                        else
                        {
                            lvKategorien.Items[j].SubItems[1].Text = nach[i].ToString();
                        }
                        found = true;
                    }
                }
            }
            // If replacement data exists but no row matched, the user is told and
            // DN.Delete_S_Daten is called.
            if (DN.S_Daten_vorhanden && !found)
            {
                MessageBox.Show(this, Sprachtools.Translate("Es konnte keine Übereinstimmung der Warengruppen gefunden werden."), Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DN.Delete_S_Daten();
            }

        }

        #region Klickevents

        // alles selektiern an/aus
        private void buAllesSelektieren_Click(object sender, EventArgs e)
        {
            // With no tree nodes there is nothing to toggle, and AllesCheck stays unchanged.
            if (tvDaten.Nodes.Count == 0)
            {
                return;
            }

            // Each click inverts AllesCheck; the loop below sets Checked only on the top-level
            // nodes, walking the siblings through NextNode.
            AllesCheck = !AllesCheck;
            TreeNode a = tvDaten.Nodes[0];
            bool progresstimer = false;

            // A progress bar is shown only above 10000 articles. Its maximum is AnzArtikelstämme
            // when that is nonzero, otherwise DN.AnzahlArtikel, and it advances by one per
            // top-level node.
            if (DN.AnzahlArtikel > 10000)
            {
                uint AnzahlArtikel;
                if (AnzArtikelstämme == 0)
                {
                    AnzahlArtikel = DN.AnzahlArtikel;
                }
                else
                {
                    AnzahlArtikel = AnzArtikelstämme;
                }
                string text = (AllesCheck) ? Sprachtools.Translate("Selektiere...") : Sprachtools.Translate("Selektion aufheben...");
                progressbar = progress(text, AnzahlArtikel);
                progressbar.Parent.Show();
                progresstimer = true;
            }

            while (a != null)
            {
                a.Checked = AllesCheck;
                a = a.NextNode;
                if (progresstimer) // progressbar aktualisieren
                {
                    Invoke(new IncrementProgressbarDelegate(this.IncrementProgressbar), new object[] { 1 });
                }
            }

            if (progresstimer) // progressbar wieder weg
            {
                // The bar's parent container is hidden and disposed, so each run creates a new one
                // through progress.
                progressbar.Parent.Visible = false;
                progressbar.Parent.Dispose();
            }
        }

        // benutzerdefiniert  

        private void buBenutzerdefiniertSpeichern_Click(object sender, EventArgs e)
        {
            // The button's Tag holds its mode as a boxed int: 0 saves a new file name, 1 renames
            // the selected one and 2 deletes it.
            switch ((int)buHinzufügenDateiname.Tag)
            {
                // Neu
                case 0:
                    {
                        String str = tbDateiname.Text.Trim();
                        // prüfen
                        if (!TestListViewEintrag(str, lvDateinamen, '\0'))
                        {
                            return;
                        }
                        // Because the text is trimmed, a separator made only of whitespace, such
                        // as a space, counts as empty here.
                        if (cobTrennzeichen.Text.Trim() == "")
                        {
                            if (MessageBox.Show(this, Sprachtools.Translate("Das Trennzeichen ist fehlerhaft!"), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK)
                            {
                                return;
                            }
                        }
                        // speichern
                        Dateiname FileName = new Dateiname(str, 0, cobTrennzeichen.Text[0], Convert.ToBoolean(cobPreisFormat.SelectedIndex), Convert.ToBoolean(cobRabattFormat.SelectedIndex), cbSatztypen.Checked);
                        ListViewItem lvitem2 = lvDateinamen.Items.Add(str);

                        // The value returned from the insert is stored as the file name's ID
                        // before the object is placed in the row's Tag, where the change and
                        // delete modes read it.
                        FileName.ID = BD.Insert_Datei(FileName);
                        lvitem2.Tag = FileName;

                        lvitem2.Selected = true;

                        SetBenutzerdefProtected1(false);
                        break;
                    }
                // Ändern
                case 1:
                    {
                        String str = tbDateiname.Text.Trim();
                        if (cobTrennzeichen.Text.Trim() == "")
                        {
                            if (MessageBox.Show(this, Sprachtools.Translate("Das Trennzeichen ist fehlerhaft!"), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK)
                            {
                                return;
                            }
                        }
                        // prüfen
                        if (!TestListViewEintrag(str, lvDateinamen, '\0'))
                        {
                            return;
                        }
                        // Aktualisieren
                        if (MessageBox.Show(this, Sprachtools.Translate("Soll die ausgewählte Zeile wirklich unwiderruflich geändert werden?"), Sprachtools.S_Warnung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }
                        // The change and delete modes need a selected row; SelectedItems[0] throws
                        // without one.
                        Dateiname dateiname = (Dateiname)lvDateinamen.SelectedItems[0].Tag;
                        dateiname.Name = str;
                        BD.Update_Datei(dateiname.ID, str);

                        lvDateinamen.SelectedItems[0].Tag = dateiname;
                        lvDateinamen.SelectedItems[0].Text = str;
                        // After a change the button switches to delete mode for the still-selected
                        // row.
                        buHinzufügenDateiname.Enabled = true;
                        buHinzufügenDateiname.Text = Sprachtools.Translate("Löschen");
                        buHinzufügenDateiname.Tag = 2;

                        break;
                    }
                // Löschen
                case 2:
                    {
                        if (MessageBox.Show(this, Sprachtools.Translate("Soll die ausgewählte Zeile und die dazugehörigen Definitionen wirklich unwiderruflich gelöscht werden?"), Sprachtools.S_Warnung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }
                        //löschen+zeile löschen
                        BD.Delete_Datei(((Dateiname)(lvDateinamen.SelectedItems[0].Tag)).ID);
                        // The row is removed from the list only after the delete call for its ID.
                        lvDateinamen.SelectedItems[0].Remove();
                        tbDateiname.Focus();
                        break;
                    }

            }
            // The file name box is cleared only after a completed action; the early returns keep
            // its text.
            tbDateiname.Text = "";
        }

        // satzdefinition
        private void buHinzufügenSatzdefinition_Click(object sender, EventArgs e)
        {
            // Uses the same Tag modes as the file name button: 0 adds, 1 changes the selected
            // definition and 2 deletes it.
            switch ((int)buHinzufügenSatzdefinition.Tag)
            {
                // Neu
                case 0:
                    {
                        // prüfen ob nur eine in den einstellungen eingetragen sein darf
                        if (!cbSatztypen.Checked && lvSatzdefinition.Items.Count > 0)
                        {
                            // Without record types only one definition may exist, so adding needs
                            // an empty list.
                            MessageBox.Show(this, Sprachtools.Translate("Wenn keine Satztypen verwendet werden\nist nur eine Satzdefinition zulässig."), Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        bool StatusEinfach;
                        // Index 0 stands for "einfach" and sets the flag to false; every other
                        // index sets it to true and is shown as "mehrfach".
                        if (cobSatzdefinition.SelectedIndex == 0)
                        { StatusEinfach = false; }
                        else
                        { StatusEinfach = true; }

                        if (cobTrennzeichen.Text.Length == 0)
                        {
                            MessageBox.Show(this, Sprachtools.Translate("Das Trennzeichen ist fehlerhaft!"), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        // The definition is checked before it is added to the list or stored; on
                        // failure the input box keeps the focus.
                        if (DN.TestSatzdefinition(tbSatzdefinition.Text, StatusEinfach, rtSatzdefinitionError, cobTrennzeichen.Text[0], cbSatztypen.Checked, true) == false)
                        {
                            tbSatzdefinition.Focus();
                            return;
                        }
                        ListViewItem lvi;
                        if (!StatusEinfach)
                        {
                            lvi = lvSatzdefinition.Items.Add(Sprachtools.Translate("einfach"));
                            lvi.SubItems.Add(tbSatzdefinition.Text);
                        }
                        else
                        {
                            lvi = lvSatzdefinition.Items.Add(Sprachtools.Translate("mehrfach"));
                            lvi.SubItems.Add(tbSatzdefinition.Text);
                        }

                        // The value returned by the insert is kept in the row's Tag and later cast
                        // to int for the update and delete calls.
                        lvi.Tag = BD.Insert_Satz(tbSatzdefinition.Text, StatusEinfach);

                        tbSatzdefinition.Focus();
                        break;
                    }
                case 1:
                    {
                        // prüfen ob nur eine in den einstellungen eingetragen sein darf (die
                        // geänderte Zeile selbst zählt mit)
                        if (!cbSatztypen.Checked && lvSatzdefinition.Items.Count > 1)
                        {
                            // When changing, the edited row is part of the count, so exactly one
                            // definition is allowed without record types.
                            MessageBox.Show(this, Sprachtools.Translate("Wenn keine Satztypen verwendet werden\nist nur eine Satzdefinition zulässig."), Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        bool StatusEinfach;
                        if (cobSatzdefinition.SelectedIndex == 0)
                        { StatusEinfach = false; }
                        else
                        { StatusEinfach = true; }

                        if (cobTrennzeichen.Text.Length == 0)
                        {
                            MessageBox.Show(this, Sprachtools.Translate("Das Trennzeichen ist fehlerhaft!"), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        if (DN.TestSatzdefinition(tbSatzdefinition.Text, StatusEinfach, rtSatzdefinitionError, cobTrennzeichen.Text[0], cbSatztypen.Checked, true) == false)
                        {
                            tbSatzdefinition.Focus();
                            return;
                        }
                        if (MessageBox.Show(this, Sprachtools.Translate("Soll die ausgewählte Zeile wirklich unwiderruflich geändert werden?"), Sprachtools.S_Warnung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }
                        if (!StatusEinfach)
                        {
                            lvSatzdefinition.SelectedItems[0].Text = Sprachtools.Translate("einfach");
                        }
                        else
                        {
                            lvSatzdefinition.SelectedItems[0].Text = Sprachtools.Translate("mehrfach");
                        }
                        // The stored definition is updated before the row's text, using the ID
                        // kept in the Tag.
                        BD.Update_Satz((int)lvSatzdefinition.SelectedItems[0].Tag, tbSatzdefinition.Text, StatusEinfach);
                        lvSatzdefinition.SelectedItems[0].SubItems[1].Text = tbSatzdefinition.Text;

                        buHinzufügenSatzdefinition.Enabled = true;
                        buHinzufügenSatzdefinition.Text = Sprachtools.Translate("Löschen");
                        buHinzufügenSatzdefinition.Tag = 2;
                        break;
                    }
                case 2:
                    {
                        if (MessageBox.Show(this, Sprachtools.Translate("Soll die ausgewählte Zeile wirklich unwiderruflich gelöscht werden?"), Sprachtools.S_Warnung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }
                        // The database entry is deleted by the ID in the row's Tag before the row
                        // leaves the list.
                        BD.Delete_Satz((int)lvSatzdefinition.SelectedItems[0].Tag);
                        lvSatzdefinition.SelectedItems[0].Remove();
                        tbSatzdefinition.Focus();
                        break;
                    }

            }
            // The definition box is cleared only after a completed action; the early returns keep
            // the entered text.
            tbSatzdefinition.Text = "";
        }

        #endregion
    }
}
