/*
 * Collects data for one or several serial-numbered stock items and sends it to a print form,
 * either as an on-screen preview or as a direct quick print. A caller builds the object from one
 * search result or from a list, may set extra values through the properties, then calls Print.
 * Print first runs SQL_query, which reads supplier, manufacturer, dates and sales prices from the
 * database into the shared fields. Get_Print_DataSet then turns those fields into one row per item
 * of a single table, and the chosen DruckArt decides which form variant is loaded. The fields act
 * as the current row buffer, so in list mode each item overwrites them before its row is added.
 */
using DatabaseLibrary;
using FormularModul;
using FormularModul.CRXI_R2;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Artikel.Serials
{
    internal class Printobjekt
    {
        /// <summary>
        /// Chooses the form variant in Print and QuickPrint. It is null when a constructor without
        /// DruckArt was used, and both paths then fall to Objektkarte because only Label is tested.
        /// </summary>
        private DruckArt Art;
        /// <summary>
        /// The search result behind the single-item fields. SQL_query reads MHD and Bemerkungen
        /// from the stock record only when this is a LagerObjekt.
        /// </summary>
        private SuchergebnisObjekt SuchObjekt;
        /// <summary>
        /// Taken from the current user's connection at the start of each SQL_query.
        /// </summary>
        private DB_Connection dbconn;
        /// <summary>
        /// Items to print in list mode; Create_MultiPrint loads each one into the buffer fields in
        /// turn.
        /// </summary>
        private List<SuchergebnisObjekt> PrintArray;
        /// <summary>
        /// Column handles created by SET_DataTable and used by Get_DataRow to address row cells;
        /// they stay null until SET_DataTable has run.
        /// </summary>
        private DataColumn dcArtikelbez;
        private DataColumn dcArtikelID;
        private DataColumn dcArtikeln;
        private DataColumn dcbarcode;
        private DataColumn dcBemerkungen;
        private DataColumn dcCharge;
        private DataColumn dcEKDate;
        private DataColumn dcEKP;
        private DataColumn dcHerstellername;
        private DataColumn dcHerstellernr;
        private DataColumn dcHerstellungsDate;
        private DataColumn dcLieferant;
        private DataColumn dcLieferantennr;
        private DataColumn dcMHD;
        private DataColumn dcSerial;
        private DataColumn dcVariante;
        private DataColumn dcVersion;
        private DataColumn dcVersion_Von;
        private DataColumn dcVKP1;
        private DataColumn dcVKP2;
        private DataColumn dcVKP3;
        private DataColumn dcVKP4;
        private DataColumn dcVKP5;
        private DataColumn dcVKP6;
        private DataColumn dcWährung;
        private DataColumn dcZeichnung;
        /// <summary>
        /// Date fields start at default(DateTime), which equals DateTime.MinValue, the same value
        /// Clear and Create_MultiPrint use for no date.
        /// </summary>
        private DateTime Herstellungsdatum = new DateTime();
        private DateTime EKDate = new DateTime();
        private DateTime MHD = new DateTime();
        /// <summary>
        /// DS is the data set handed to the form and holds DT once Get_Print_DataSet has run; both
        /// are created once per instance.
        /// </summary>
        private DataSet DS = new DataSet("PrintDataSet");
        private DataTable DT = new DataTable("PrintTable");
        /// <summary>
        /// True for the list constructors; Get_Print_DataSet then builds one row per PrintArray
        /// entry instead of one row from the fields.
        /// </summary>
        private bool MultiPrint = false;
        private int Artikelid;
        private string Artikelbezeichnung;
        private string Artnummer;
        private string barcode;
        private string Bemerkung;
        private string Charge;
        private string Einheit;
        private string EKPreis;
        private string Hersteller;
        private string Herstellernr;
        private string Lieferant;
        private string Lieferantennr;
        private string Serial;
        private string Variante;
        private string Version;
        private DateTime Version_von = new DateTime();
        private string Zeichnung;
        /// <summary>
        /// Six sales price levels, indexes 0 to 5, that fill the columns VKP1 to VKP6.
        /// </summary>
        private string[] VKPreis = new string[6];

        /// <summary>
        /// Leaves every field at its default, so values come only through the properties.
        /// </summary>
        public Printobjekt()
        {
        }

        /// <summary>
        /// List mode with an explicit print kind.
        /// </summary>
        public Printobjekt(List<SuchergebnisObjekt> RealPrint, DruckArt Art)
        {
            MultiPrint = true;
            PrintArray = RealPrint;
            this.Art = Art;
        }

        /// <summary>
        /// Copies the identifying values from the search result; SQL_query fills the rest when
        /// Print runs. Art stays null here.
        /// </summary>
        public Printobjekt(SuchergebnisObjekt SuchergObjekt)
        {
            Artikelid = SuchergObjekt.ArtikelID;
            Artikelbezeichnung = SuchergObjekt.Artikel.Bezeichnung;
            Artnummer = SuchergObjekt.Artikel.Artikelnummer;
            Serial = SuchergObjekt.Serial;
            Charge = SuchergObjekt.Charge;
            Zeichnung = SuchergObjekt.Zeichnungsnummer;
            Version = SuchergObjekt.Version;
            barcode = SuchergObjekt.Artikel.Barcode;
            EKPreis = SuchergObjekt.Artikel.EKP.ToString();
            SuchObjekt = SuchergObjekt;
        }

        /// <summary>
        /// List mode without a print kind, so Art stays null and the Objektkarte form is used.
        /// </summary>
        public Printobjekt(List<SuchergebnisObjekt> RealPrint)
        {
            MultiPrint = true;
            PrintArray = RealPrint;
        }

        /// <summary>
        /// Same as the single-result constructor, but also sets the print kind.
        /// </summary>
        public Printobjekt(SuchergebnisObjekt SuchergObjekt, DruckArt Art)
        {
            Artikelid = SuchergObjekt.ArtikelID;
            Artikelbezeichnung = SuchergObjekt.Artikel.Bezeichnung;
            Artnummer = SuchergObjekt.Artikel.Artikelnummer;
            Serial = SuchergObjekt.Serial;
            Charge = SuchergObjekt.Charge;
            Zeichnung = SuchergObjekt.Zeichnungsnummer;
            Version = SuchergObjekt.Version;
            barcode = SuchergObjekt.Artikel.Barcode;
            EKPreis = SuchergObjekt.Artikel.EKP.ToString();
            this.Art = Art;
            SuchObjekt = SuchergObjekt;
        }

        public DruckArt Drucken_Als
        {
            get => Art;
            set => Art = value;
        }

        public DateTime EKDatum
        {
            get => EKDate;
            set => EKDate = value;
        }

        /// <summary>
        /// Backs MHD, which SQL_query replaces for LagerObjekt results.
        /// </summary>
        public DateTime Haldbarkeitsdatum
        {
            get => MHD;
            set => MHD = value;
        }

        public DateTime Herstellt
        {
            get => Herstellungsdatum;
            set => Herstellungsdatum = value;
        }

        public DateTime Versionsdatum
        {
            get => Version_von;
            set => Version_von = value;
        }

        /// <summary>
        /// Values of zero or below are ignored and the previous ID stays, e.g. setting -3 after 42
        /// leaves 42.
        /// </summary>
        public int ArtikelID
        {
            get => Artikelid;
            set
            {
                if (value > 0)
                    Artikelid = value;
            }
        }

        public string Artikelname
        {
            get => Artikelbezeichnung;
            set => Artikelbezeichnung = value;
        }

        public string Artikelnummer
        {
            get => Artnummer;
            set => Artnummer = value;
        }

        public string Barcode
        {
            get => barcode;
            set => barcode = value;
        }

        public string Bemerkungen
        {
            get => Bemerkung;
            set => Bemerkung = value;
        }

        public string Chargennummer
        {
            get => Charge;
            set => Charge = value;
        }

        /// <summary>
        /// Purchase price held as text; the constructors fill it with the article's EKP.ToString().
        /// </summary>
        public string EKP
        {
            get => EKPreis;
            set => EKPreis = value;
        }

        public string Herstellername
        {
            get => Hersteller;
            set => Hersteller = value;
        }

        public string Herstellernummer
        {
            get => Herstellernr;
            set => Herstellernr = value;
        }

        public string Lieferantenname
        {
            get => Lieferant;
            set => Lieferant = value;
        }

        public string Lieferantennummer
        {
            get => Lieferantennr;
            set => Lieferantennr = value;
        }

        public string Seriennummer
        {
            get => Serial;
            set => Serial = value;
        }

        public string Variantennummer
        {
            get => Variante;
            set => Variante = value;
        }

        public string Versionsnummer
        {
            get => Version;
            set => Version = value;
        }

        /// <summary>
        /// Backs the Einheit field. SQL_query overwrites it with the tenant's currency code, so a
        /// value set here before Print does not reach the form.
        /// </summary>
        public string Währung
        {
            get => Einheit;
            set => Einheit = value;
        }

        public string Zeichnungsnummer
        {
            get => Zeichnung;
            set => Zeichnung = value;
        }

        /// <summary>
        /// Get_DataRow reads indexes 0 to 5, so an assigned array needs at least six entries.
        /// </summary>
        public string[] VKP
        {
            get => VKPreis;
            set => VKPreis = value;
        }

        /// <summary>
        /// Resets the buffer fields to empty strings and DateTime.MinValue; Art, SuchObjekt, the
        /// list and the table are kept. VKPreis becomes null, so VKP needs a six-element array
        /// again before SQL_query or Get_DataRow index into it.
        /// </summary>
        public void Clear()
        {
            Artikelid = 0;
            Artikelbezeichnung = "";
            Artnummer = "";
            Serial = "";
            Charge = "";
            Zeichnung = "";
            Version = "";
            Version_von = DateTime.MinValue;
            Variante = "";
            barcode = "";
            Herstellungsdatum = DateTime.MinValue;
            MHD = DateTime.MinValue;
            Bemerkung = "";
            EKPreis = "";
            VKPreis = null;
            Einheit = "";
            Hersteller = "";
            Lieferant = "";
            EKDate = DateTime.MinValue;
            Lieferantennr = "";
            Herstellernr = "";
        }

        /// <summary>
        /// Adds the columns once, then handles each list entry in turn. For each one it loads the
        /// entry's values into the fields, resets the dates and prices that SQL_query only sets on
        /// non-null results, queries the database and appends a row.
        /// </summary>
        private void Create_MultiPrint()
        {
            SET_DataTable();
            foreach (SuchergebnisObjekt suchergebnisObjekt in PrintArray)
            {
                Artikelid = suchergebnisObjekt.ArtikelID;
                Artikelbezeichnung = suchergebnisObjekt.Artikel.Bezeichnung;
                Artnummer = suchergebnisObjekt.Artikel.Artikelnummer;
                Serial = suchergebnisObjekt.Serial;
                Charge = suchergebnisObjekt.Charge;
                Zeichnung = suchergebnisObjekt.Zeichnungsnummer;
                Version = suchergebnisObjekt.Version;
                barcode = suchergebnisObjekt.Artikel.Barcode;
                EKPreis = suchergebnisObjekt.Artikel.EKP.ToString();
                SuchObjekt = suchergebnisObjekt;
                // Without these resets, an item whose EKDate is NULL in the database would print
                // the previous item's date.
                Version_von = DateTime.MinValue;
                EKDate = DateTime.MinValue;
                Herstellungsdatum = DateTime.MinValue;
                // A fresh array per item, so a price that is NULL for this item stays empty
                // instead of keeping the last item's price.
                VKPreis = new string[6];
                SQL_query();
                // Get_DataRow adds to the instance table and returns it, so this assignment leaves
                // DT as the same table.
                DT = Get_DataRow(DT);
            }
        }

        /// <summary>
        /// Copies every buffer field into a new row of the instance table and returns that table.
        /// The row is added to this.DT, which is also what both callers pass in.
        /// </summary>
        private DataTable Get_DataRow(DataTable DT)
        {
            DataRow row = DT.NewRow();
            row[dcArtikelID] = Artikelid;
            row[dcArtikelbez] = Artikelbezeichnung;
            row[dcArtikeln] = Artnummer;
            row[dcSerial] = Serial;
            row[dcCharge] = Charge;
            row[dcZeichnung] = Zeichnung;
            row[dcVersion] = Version;
            row[dcVersion_Von] = Version_von;
            row[dcVariante] = Variante;
            row[dcbarcode] = barcode;
            row[dcHerstellungsDate] = Herstellungsdatum;
            row[dcMHD] = MHD;
            row[dcBemerkungen] = Bemerkung;
            row[dcEKP] = EKPreis;
            row[dcVKP1] = VKPreis[0];
            row[dcVKP2] = VKPreis[1];
            row[dcVKP3] = VKPreis[2];
            row[dcVKP4] = VKPreis[3];
            row[dcVKP5] = VKPreis[4];
            row[dcVKP6] = VKPreis[5];
            row[dcWährung] = Einheit;
            row[dcHerstellername] = Hersteller;
            row[dcLieferant] = Lieferant;
            row[dcEKDate] = EKDate;
            row[dcHerstellernr] = Herstellernr;
            row[dcLieferantennr] = Lieferantennr;
            this.DT.Rows.Add(row);
            return this.DT;
        }

        private DataTable GET_DataTable() => DT;

        /// <summary>
        /// Builds the data set for the form: in list mode the table gets one row per item,
        /// otherwise one row from the current fields, which Print has just completed with
        /// SQL_query. SET_DataTable and Tables.Add run on each call. A second call on the same
        /// instance would add existing columns and the same table again, which the
        /// DataColumnCollection and DataTableCollection reject with exceptions, so one instance
        /// serves one print.
        /// </summary>
        private DataSet Get_Print_DataSet()
        {
            if (MultiPrint)
            {
                Create_MultiPrint();
                DS.Tables.Add(DT);
            }
            else
            {
                SET_DataTable();
                DT = Get_DataRow(DT);
                DS.Tables.Add(DT);
            }
            return DS;
        }

        /// <summary>
        /// Runs SQL_query first so the single-item fields are complete; in list mode
        /// Create_MultiPrint queries again per item. SQL_query always overwrites Bemerkungen and
        /// Währung, and overwrites Variante, supplier and manufacturer values when a row matches.
        /// Values set through those properties beforehand are therefore replaced.
        /// </summary>
        public void Print(bool Quick)
        {
            SQL_query();
            if (Quick)
                QuickPrint();
            else
                Print(Art);
        }

        /// <summary>
        /// Opens a preview window with the whole data set. Label selects the Serial_Print sub-mask;
        /// any other value, including null, selects Serial_Produktbogen.
        /// </summary>
        private void Print(DruckArt Druckart)
        {
            PreviewForm previewForm = new PreviewForm();
            previewForm.DataSet = Get_Print_DataSet();
            previewForm.DatenbankAnmeldung = true;
            previewForm.KomplettesDataSet = true;
            if (Druckart == DruckArt.Label)
                previewForm.Laden(ModulNummer.LagerModul, Formular.Maske.SerielleArtikelsuche, Formular.SubMaske.Serial_Print, 0, null, -1, null);
            else
                previewForm.Laden(ModulNummer.LagerModul, Formular.Maske.SerielleArtikelsuche, Formular.SubMaske.Serial_Produktbogen, 0, null, -1, null);
            MdiHelper.AddChild(previewForm, null);
        }

        /// <summary>
        /// Prints without preview, taking the form from the current user's printer settings. The
        /// first Druckerparam row whose decoded ID points to the serial article search with either
        /// sub-mask wins, even if that sub-mask does not match Art. Without such a row the sub-mask
        /// follows Art.
        /// </summary>
        private void QuickPrint()
        {
            ModulNummer modul;
            Formular.Maske masken = default(Formular.Maske);
            Formular.SubMaske submaske = default(Formular.SubMaske);
            int formularid;
            bool found = false;
            // The user ID is appended as a number from User.Current.ID, and no parameters are
            // passed.
            using (DataReaderEx resultReaderEx = User.Current.Datenbankverbindung.getResultReaderEx("SELECT FormularID FROM Druckerparam WHERE UserID=" + User.Current.ID, new Parameter[0]))
            {
                while (resultReaderEx.Read())
                {
                    // FormularID packs module, mask, sub-mask and form number; DecodeID splits it
                    // so each part can be compared.
                    Tools.DecodeID(resultReaderEx.GetNullsafeInt("FormularID"), out modul, out masken, out submaske, out formularid);
                    if (modul == ModulNummer.LagerModul && masken == Formular.Maske.SerielleArtikelsuche && (submaske == Formular.SubMaske.Serial_Print || submaske == Formular.SubMaske.Serial_Produktbogen))
                    {
                        found = true;
                        break;
                    }
                }
            }
            // After a scan without a match, masken and submaske still hold the last decoded row's
            // values, so both are set here rather than only the sub-mask.
            if (!found)
            {
                masken = Formular.Maske.SerielleArtikelsuche;
                submaske = Art == DruckArt.Label ? Formular.SubMaske.Serial_Print : Formular.SubMaske.Serial_Produktbogen;
            }
            // Only module, mask and sub-mask are encoded, so the decoded formularid is not carried
            // over.
            int FormID = Tools.EncodeID(ModulNummer.LagerModul, masken, submaske);
            KernelBase.CreateKernel(User.Current).QuickPrint(FormID, null, null, true, true, null, Get_Print_DataSet(), null, "");
        }

        /// <summary>
        /// Defines the 26 columns of PrintTable, whose names are how the data set handed to the
        /// forms exposes each value. It must run once on DT before Get_DataRow, because the handles
        /// it stores are what row cells are indexed by.
        /// </summary>
        private void SET_DataTable()
        {
            dcArtikelID = DT.Columns.Add("ArtikelID", typeof(string));
            dcArtikelbez = DT.Columns.Add("ArtikelBezeichnung", typeof(string));
            dcArtikeln = DT.Columns.Add("Artikelnummer", typeof(string));
            dcSerial = DT.Columns.Add("Seriennummer", typeof(string));
            dcCharge = DT.Columns.Add("Chargennummer", typeof(string));
            dcZeichnung = DT.Columns.Add("Zeichnungsnummer", typeof(string));
            dcVersion = DT.Columns.Add("Version", typeof(string));
            dcVersion_Von = DT.Columns.Add("VersionVon", typeof(DateTime));
            dcVariante = DT.Columns.Add("Variante", typeof(string));
            dcbarcode = DT.Columns.Add("Barcode", typeof(string));
            dcHerstellungsDate = DT.Columns.Add("Herstellungsdatum", typeof(DateTime));
            dcMHD = DT.Columns.Add("MHD", typeof(string));
            dcBemerkungen = DT.Columns.Add("Bemerkungen", typeof(string));
            dcEKP = DT.Columns.Add("EKP", typeof(string));
            dcVKP1 = DT.Columns.Add("VKP1", typeof(string));
            dcVKP2 = DT.Columns.Add("VKP2", typeof(string));
            dcVKP3 = DT.Columns.Add("VKP3", typeof(string));
            dcVKP4 = DT.Columns.Add("VKP4", typeof(string));
            dcVKP5 = DT.Columns.Add("VKP5", typeof(string));
            dcVKP6 = DT.Columns.Add("VKP6", typeof(string));
            dcWährung = DT.Columns.Add("Waehrung", typeof(string));
            dcHerstellername = DT.Columns.Add("Herstellername", typeof(string));
            dcLieferant = DT.Columns.Add("Lieferant", typeof(string));
            dcEKDate = DT.Columns.Add("EKDatum", typeof(DateTime));
            dcHerstellernr = DT.Columns.Add("Herstellernummer", typeof(string));
            dcLieferantennr = DT.Columns.Add("Lieferantennummer", typeof(string));
        }

        /// <summary>
        /// Doubles backslashes and single quotes before the value goes into a string literal, e.g.
        /// a'b\c becomes a''b\\c; null stays null. SQL_query also passes the result through
        /// DbTools.Escape.
        /// </summary>
        private static string SqlText(string value)
        {
            if (value == null)
                return null;
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }

        public void SQL_query()
        {
            dbconn = User.Current.Datenbankverbindung;

            // MHD and Bemerkungen come from the stock record only for LagerObjekt results. Other
            // results get an empty remark and keep whatever MHD already holds.
            if (SuchObjekt is LagerObjekt)
            {
                LagerEinzelobjekt einzelobjekt = new LagerEinzelobjekt((SuchObjekt as LagerObjekt).LagerObjektID);
                ZephirDate verfallsDatum = einzelobjekt.VerfallsDatum;
                // A missing expiry date becomes DateTime.MinValue.
                if (verfallsDatum != null)
                    MHD = verfallsDatum.Date;
                else
                    MHD = DateTime.MinValue;
                Bemerkung = einzelobjekt.Bemerkungen;
            }
            else
                Bemerkung = "";
            // The current tenant's currency code, applied to every print.
            Einheit = User.Current.Mandant.Währung.WKZ.ToString();

            // Serial, charge and drawing number are the keys every query below filters on,
            // together with the article ID.
            string serial = SqlText(Serial);
            string charge = SqlText(Charge);
            string zeichnung = SqlText(Zeichnung);

            // Returns one row with the version date and variant suffix, plus six scalar subqueries
            // over type 1 stock movements that share serial, charge, article and drawing number.
            // EKDate is the earliest such movement with a document. Lieferant and LieferantNummer
            // come from the first match's purchase document partner, Hersteller and
            // HerstellerNummer from the article's default manufacturer. Herstellungsdatum is the
            // earliest such movement with an FEAuftragID.
            string Query = "SELECT ba.dateVersionVon, (v.aAddon) AS Variante, "
                        + "(SELECT min(lbw2.dateBewegdatum) FROM Basisartikel ba2 LEFT JOIN Varianten v2 ON (ba2.BasisartikelID = v2.BasisartikelID) LEFT JOIN lagerbewegung lbw2 ON (v2.VariantenID = lbw2.VariantenID) WHERE (lbw2.aSeriennummer='" + DbTools.Escape(serial) + "') AND (lbw2.aChargennummer='" + DbTools.Escape(charge) + "') AND (ba2.BasisartikelID = " + Artikelid + ") "
                        +   "AND (ba2.aZeichnungsnummer = '" + DbTools.Escape(zeichnung) + "') AND(lbw2.bbewegungtyp=1) AND (lbw2.BelegID is not null) LIMIT 1) AS EKDate, "
                        + "(SELECT k.aFirm1 FROM Basisartikel ba3 LEFT JOIN Varianten v3 ON (ba3.BasisartikelID = v3.BasisartikelID) LEFT JOIN lagerbewegung lbw3 ON (v3.VariantenID = lbw3.VariantenID) LEFT JOIN Einkaufbeleg ekb ON (lbw3.BelegID=ekb.BelegID) LEFT JOIN Kunden k ON (ekb.GeschaeftspartnerID=k.KundenID) WHERE (lbw3.aSeriennummer='" + DbTools.Escape(serial) + "') AND (lbw3.aChargennummer='" + DbTools.Escape(charge) + "') AND (ba3.BasisartikelID = " + Artikelid + ") "
                        +   "AND (ba3.aZeichnungsnummer = '" + DbTools.Escape(zeichnung) + "') AND(lbw3.bbewegungtyp=1) AND (lbw3.BelegID is not null) LIMIT 1) AS Lieferant, "
                        + "(SELECT k.Nummer FROM Basisartikel ba3 LEFT JOIN Varianten v3 ON (ba3.BasisartikelID = v3.BasisartikelID) LEFT JOIN lagerbewegung lbw3 ON (v3.VariantenID = lbw3.VariantenID) LEFT JOIN Einkaufbeleg ekb ON (lbw3.BelegID=ekb.BelegID) LEFT JOIN Kunden k ON (ekb.GeschaeftspartnerID=k.KundenID) WHERE (lbw3.aSeriennummer='" + DbTools.Escape(serial) + "') AND (lbw3.aChargennummer='" + DbTools.Escape(charge) + "') AND (ba3.BasisartikelID = " + Artikelid + ") "
                        +   "AND (ba3.aZeichnungsnummer = '" + DbTools.Escape(zeichnung) + "') AND(lbw3.bbewegungtyp=1) AND (lbw3.BelegID is not null) LIMIT 1) AS LieferantNummer, "
                        + "(SELECT k.aFirm1 FROM Basisartikel ba3 LEFT JOIN Varianten v3 ON (ba3.BasisartikelID = v3.BasisartikelID) LEFT JOIN lagerbewegung lbw3 ON (v3.VariantenID = lbw3.VariantenID) LEFT JOIN Kunden k ON (ba3.DefaultHerstellerID=k.KundenID) WHERE (lbw3.aSeriennummer='" + DbTools.Escape(serial) + "') AND (lbw3.aChargennummer='" + DbTools.Escape(charge) + "') AND (ba3.BasisartikelID = " + Artikelid + ") "
                        +   "AND (ba3.aZeichnungsnummer = '" + DbTools.Escape(zeichnung) + "') AND(lbw3.bbewegungtyp=1) AND (lbw3.BelegID is not null) LIMIT 1) AS Hersteller, "
                        + "(SELECT k.Nummer FROM Basisartikel ba3 LEFT JOIN Varianten v3 ON (ba3.BasisartikelID = v3.BasisartikelID) LEFT JOIN lagerbewegung lbw3 ON (v3.VariantenID = lbw3.VariantenID) LEFT JOIN Kunden k ON (ba3.DefaultHerstellerID=k.KundenID) WHERE (lbw3.aSeriennummer='" + DbTools.Escape(serial) + "') AND (lbw3.aChargennummer='" + DbTools.Escape(charge) + "') AND (ba3.BasisartikelID = " + Artikelid + ") "
                        +   "AND (ba3.aZeichnungsnummer = '" + DbTools.Escape(zeichnung) + "') AND(lbw3.bbewegungtyp=1) AND (lbw3.BelegID is not null) LIMIT 1) AS HerstellerNummer, "
                        + "(SELECT min(lbw2.dateBewegdatum) FROM Basisartikel ba2 LEFT JOIN Varianten v2 ON (ba2.BasisartikelID = v2.BasisartikelID) LEFT JOIN lagerbewegung lbw2 ON (v2.VariantenID = lbw2.VariantenID) WHERE (lbw2.aSeriennummer='" + DbTools.Escape(serial) + "') AND (lbw2.aChargennummer='" + DbTools.Escape(charge) + "') AND (ba2.BasisartikelID = " + Artikelid + ") "
                        +   "AND (ba2.aZeichnungsnummer = '" + DbTools.Escape(zeichnung) + "') AND (lbw2.bbewegungtyp=1) AND (lbw2.FEAuftragID is not null) LIMIT 1) AS Herstellungsdatum"
                        +   " FROM Basisartikel ba LEFT JOIN Varianten v ON (ba.BasisartikelID = v.BasisartikelID) LEFT JOIN lagerbewegung lbw ON (v.VariantenID = lbw.VariantenID) WHERE (lbw.aSeriennummer='" + DbTools.Escape(serial) + "') AND (lbw.aChargennummer='" + DbTools.Escape(charge) + "') AND (ba.BasisartikelID = " + Artikelid + ") AND (ba.aZeichnungsnummer = '" + DbTools.Escape(zeichnung) + "') "
                        +  "LIMIT 1;";

            // If nothing matches, the loop body never runs and all database-backed fields keep
            // their earlier values.
            using (DataReaderEx readerEx = dbconn.getResultReaderEx(Query))
            {
                while (readerEx.Read())
                {
                    // A NULL date column leaves its field unchanged, which is why
                    // Create_MultiPrint resets the dates per item. Supplier and manufacturer text
                    // columns fall back to an empty string.
                    if (!readerEx.IsDBNull("dateVersionVon"))
                        Version_von = readerEx.GetDateTime("dateVersionVon");
                    Variante = readerEx.GetString("Variante");

                    if (!readerEx.IsDBNull("EKDate"))
                        EKDate = readerEx.GetDateTime("EKDate");
                    if (!readerEx.IsDBNull("Lieferant"))
                        Lieferant = readerEx.GetString("Lieferant");
                    else
                        Lieferant = "";
                    if (!readerEx.IsDBNull("LieferantNummer"))
                        Lieferantennr = readerEx.GetString("LieferantNummer");
                    else
                        Lieferantennr = "";

                    if (!readerEx.IsDBNull("Hersteller"))
                        Hersteller = readerEx.GetString("Hersteller");
                    else
                        Hersteller = "";
                    if (!readerEx.IsDBNull("HerstellerNummer"))
                        Herstellernr = readerEx.GetString("HerstellerNummer");
                    else
                        Herstellernr = "";

                    if (!readerEx.IsDBNull("Herstellungsdatum"))
                        Herstellungsdatum = readerEx.GetDateTime("Herstellungsdatum");
                }
            }
            // Reads the six price levels of the article's variant. The serial and charge
            // conditions sit in the ON clause of a LEFT JOIN, so they do not remove variants. The
            // WHERE clause filters only by drawing number and article ID, and LIMIT 1 takes the
            // first variant row.
            using (
                DataReaderEx resultReaderEx = dbconn.getResultReaderEx("SELECT v.fpPL1, v.fpPL2, v.fpPL3, v.fpPL4, v.fpPL5, v.fpPL6 FROM Basisartikel ba LEFT JOIN Varianten v ON ba.BasisartikelID=v.BasisartikelID LEFT JOIN Lagerbewegung lbw ON v.VariantenID=lbw.VariantenID AND (lbw.aSeriennummer='" + DbTools.Escape(serial) + "') AND (lbw.aChargennummer='" + DbTools.Escape(charge) + "') WHERE (ba.aZeichnungsnummer = '" + DbTools.Escape(zeichnung) + "') AND (ba.BasisartikelID=" + Artikelid + ") LIMIT 1"))
            {
                while (resultReaderEx.Read())
                {
                    // A NULL price leaves the array entry as it was, which is null for a fresh
                    // array.
                    if (!resultReaderEx.IsDBNull("fpPL1"))
                        VKPreis[0] = resultReaderEx.GetString("fpPL1").ToString();
                    if (!resultReaderEx.IsDBNull("fpPL2"))
                        VKPreis[1] = resultReaderEx.GetString("fpPL2").ToString();
                    if (!resultReaderEx.IsDBNull("fpPL3"))
                        VKPreis[2] = resultReaderEx.GetString("fpPL3").ToString();
                    if (!resultReaderEx.IsDBNull("fpPL4"))
                        VKPreis[3] = resultReaderEx.GetString("fpPL4").ToString();
                    if (!resultReaderEx.IsDBNull("fpPL5"))
                        VKPreis[4] = resultReaderEx.GetString("fpPL5").ToString();
                    if (!resultReaderEx.IsDBNull("fpPL6"))
                        VKPreis[5] = resultReaderEx.GetString("fpPL6").ToString();
                }
            }
        }
    }
}
