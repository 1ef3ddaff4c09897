/*
 * Shows the purchase and sales history of bills of materials (Stückliste) as a form derived from
 * HistorieFormular. Both constructors pass the current user and an optional bill of materials to
 * the base form, select the sales tab and call MaskenLaden. DatasetDrucken runs the query it
 * receives and copies each result row into a table of string columns. It then shows that table in
 * a modal print preview.
 */
using System;
using System.Collections.Generic;

using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.JSON;
using WindowsControlLibrary.Base;
using FormularModul;
namespace WaWi.Artikel.Auswertung.Historie
{
    public class StücklistenHistorieFormular : HistorieFormular
    {
        /// <summary>
        /// Designer container; Dispose frees it together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Opens the history without a preselected bill of materials.
        /// </summary>
        public StücklistenHistorieFormular()
            : base(User.Current, null, null, false)
        {
            InitializeComponent();

            // Without a logged-in user the form is left empty, with no tab selected and no masks
            // loaded.
            if (User.Current == null)
                return;

            tcFormular.SelectedTab = tabVerkauf;
            MaskenLaden();
        }
        /// <summary>
        /// Passes the given bill of materials to the base form so the history is limited to it.
        /// </summary>
        public StücklistenHistorieFormular(Stückliste.Stückliste Stklst)
            : base(User.Current, null, Stklst, false)
        {
            InitializeComponent();

            if (User.Current == null)
                return;

            tcFormular.SelectedTab = tabVerkauf;
            MaskenLaden();
        }
        // Methode zum Drucken des Datensatzes
        protected override void DatasetDrucken(string Query)
        {
            // The column names of this table are the fields the print form reads, so renaming one
            // changes what the form shows.
            DataSet xsDataSet = new DataSet("DataSetEinkauf");

            DataTable dtAnf = new DataTable("DataTableEinkauf");
            DataColumn dcIndex = dtAnf.Columns.Add("Index", typeof(string));
            DataColumn dcDatum = dtAnf.Columns.Add("Datum", typeof(string));
            DataColumn dcBelegNr1 = dtAnf.Columns.Add("BelegNr1", typeof(string));
            DataColumn dcBelegNr2 = dtAnf.Columns.Add("BelegNr2", typeof(string));
            DataColumn dcPosNr = dtAnf.Columns.Add("Position", typeof(string));
            DataColumn dcArtikelNr = dtAnf.Columns.Add("ArtikelNr", typeof(string));
            DataColumn dcZeichnungsNr = dtAnf.Columns.Add("ZeichnungsNr", typeof(string));
            DataColumn dcMenge = dtAnf.Columns.Add("Menge", typeof(string));
            DataColumn dcEinheit = dtAnf.Columns.Add("Einheit", typeof(string));
            // The column is named LieferantNr, but it is filled from the query's Kundennummer
            // field.
            DataColumn dcKundenNr = dtAnf.Columns.Add("LieferantNr", typeof(string));
            DataColumn dcName = dtAnf.Columns.Add("Name", typeof(string));
            DataColumn dcGesammtPreis = dtAnf.Columns.Add("Gesamtpreis", typeof(string));
            DataColumn dcEinzelPreis = dtAnf.Columns.Add("Einzelpreis", typeof(string));
            DataColumn dcRabatt = dtAnf.Columns.Add("Rabatt", typeof(string));
            DataColumn dcStlNr = dtAnf.Columns.Add("StlNr", typeof(string));
            DataColumn dcAusAuZu = dtAnf.Columns.Add("AusAuZuUeberfuehren", typeof(string));
            DataColumn dcBruttoNetto = dtAnf.Columns.Add("BruttoNetto", typeof(string));
            DataColumn dcStlPos = dtAnf.Columns.Add("StlPos", typeof(string));
            DataColumn dcStlEP = dtAnf.Columns.Add("StlEinzelpreis", typeof(string));
            DataColumn dcStlGP = dtAnf.Columns.Add("StlGesamtpreis", typeof(string));

            DataColumn dcBez1 = dtAnf.Columns.Add("Bezeichnung1", typeof(string)); ;
            DataColumn dcBez2 = dtAnf.Columns.Add("Bezeichnung2", typeof(string)); ;

            xsDataSet.Tables.Add(dtAnf);

            // The reader is disposed at the end of the block, including when the user cancels
            // below.
            using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(Query))
            {
                // Asks for confirmation when the result has more than 25 rows. Answering No
                // returns before any row is copied or any preview is shown.
                if (reader.Rows > 25)
                {
                    //Abfrage des Users ob er drucken will, da die Menge der Datensätze sehr groß ist, kann der Druck eine lange Zeit dauern.
                    DialogResult dr = MessageBox.Show(this, Sprachtools.Translate("Sie möchten {0} Datensätze Drucken, dieser Vorgang dauert eventuell einige Minuten. \n\r Möchten sie dies dennoch tun?", reader.Rows), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.No)
                        //Druckvorgang abbrechen
                        return;
                }

                #region Datensätze in DataTable schreiben
                // Language of the current user, used to pick the right text from the JSON-encoded
                // unit name.
                ISOcode code = User.Current.ISO639_2B;
                // Running number printed in the listing; the first row gets 1.
                int i = 0;
                while (reader.Read())
                {
                    DataRow xrDataRow = dtAnf.NewRow();         //Leere Zeile erstellen

                    i++;                                        // Index für die Nummerierung des Listings
                    xrDataRow[dcIndex] = i.ToString();          // Index bzw. lfd. Nummer für das Druckformular

                    // Only the date part is printed, in the short date format of the current
                    // culture.
                    xrDataRow[dcDatum] = reader.GetDateTime("dateAusgang").ToShortDateString();    // Ausgangsdatum des Beleges
                    xrDataRow[dcBelegNr1] = reader.GetNullsafeString("BelegNummer");               // Belegnr1 - BestellungNr 
                    xrDataRow[dcBelegNr2] = reader.GetNullsafeString("BelegNummer2");              // Belegnr2 - AnfragenummerNr
                    xrDataRow[dcPosNr] = reader.GetNullsafeString("aBelegPositionsNummer");        // Position der Bestellung im Beleg
                    // TryGetOrdinal returns -1 when the column is missing from the result. In that
                    // case the bill of materials number is printed as the article number.
                    xrDataRow[dcArtikelNr] = reader.TryGetOrdinal("aArtikelNummer") != -1 ? reader.GetNullsafeString("aArtikelNummer") : reader.GetNullsafeString("StlNummer");            // Artikelnr bzw. Stücklistennummer, wenn keine Artikelnummer vorhanden ist
                    xrDataRow[dcZeichnungsNr] = reader.GetNullsafeString("aZeichnungsnummer");     // Zeichnungsnummer des Artikels

                    // All values are copied as the reader's strings, without formatting numbers or
                    // currencies.
                    xrDataRow[dcMenge] = reader.GetNullsafeString("fpMenge");                      // Angeforderte Menge
                    xrDataRow[dcEinheit] = (new ZJson(code, reader.GetNullsafeString("aEKEinheit"))).GetString();     // EK-Einheit des Artikels umgewandelt in System Sprache
                    xrDataRow[dcKundenNr] = reader.GetNullsafeString("Kundennummer");              // Kundennummer des Lieferanten
                    xrDataRow[dcName] = reader.GetNullsafeString("aLieferantenBez");               // Name des Lieferanten

                    xrDataRow[dcGesammtPreis] = reader.GetNullsafeString("fpGesamtPreis");         // Gesamt Preis
                    xrDataRow[dcEinzelPreis] = reader.GetNullsafeString("fpEinzelpreis");          // Einzelpreis der Artikelposition
                    xrDataRow[dcRabatt] = reader.GetNullsafeString("fpRabatt");                    // Rabatt der Artikelposition
                    xrDataRow[dcStlNr] = reader.GetNullsafeString("StlNummer");                    // Stücklistennummer
                    xrDataRow[dcAusAuZu] = reader.GetNullsafeString("Warenrest");                  // Warenrest der Position
                     
                    // Ist die Brutto oder Nettoposition ausgewählt
                    if (reader.GetNullsafeInt("ebruttonetto") == 1)
                        xrDataRow[dcBruttoNetto] = "Netto";
                    else
                        xrDataRow[dcBruttoNetto] = "Brutto";

                    // Ohne Artikelnummer bleiben diese Felder leer
                    if (reader.TryGetOrdinal("aArtikelNummer") > -1)
                    {
                        // These fields are set only when the result has an aArtikelNummer column;
                        // otherwise they stay DBNull in the row.
                        xrDataRow[dcStlPos] = reader.GetNullsafeString("StlPos");                                   // Position der Einzelartikels in der Stückliste
                        xrDataRow[dcStlEP] = reader.GetNullsafeString("StlEP");                                     // Einzelpreis des Artikels in der Stückliste
                        xrDataRow[dcStlGP] = reader.GetNullsafeString("StlGP");                                     // Gesamtpreis des Artikels in der Stückliste
                        xrDataRow[dcBez1] = reader.GetNullsafeString("aBez1");                                       // Bezeichnung1
                        xrDataRow[dcBez2] = reader.GetNullsafeString("aBez2");                                       // Bezeichnung2
                    }
                    dtAnf.Rows.Add(xrDataRow);                  // Datenzeile in dtAnf einfügen
                }
                #endregion
            }

            if (xsDataSet == null)
                return;

            // Datensätze an das Formular weitergeben
            using (PreviewForm Formularanzeige = new PreviewForm(
                User.Current, 
                ModulNummer.LagerModul, 
                FormularModul.Formular.Maske.Auswertungen, 
                FormularModul.Formular.SubMaske.Historie, 
                0, 
                true, 
                null, 
                -1,
                xsDataSet))
            {
                //Ausgabe in einem Druckfenster
                Formularanzeige.ShowDialog(this);
            }
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is freed only on an explicit Dispose; base.Dispose runs in
            // both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tcFormular.SuspendLayout();
            this.tabEinkauf.SuspendLayout();
            this.tabVerkauf.SuspendLayout();
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(984, 653);
            this.MinimumSize = new System.Drawing.Size(1000, 675);
            this.Name = "StücklistenHistorieFormular";
            this.tcFormular.ResumeLayout(false);
            this.tabEinkauf.ResumeLayout(false);
            this.tabVerkauf.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
