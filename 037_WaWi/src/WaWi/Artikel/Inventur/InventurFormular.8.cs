/*
 * Builds and shows the printable inventory list for one Inventur, and holds translated labels for
 * the inventory kinds. Constructing an InventurListenPrinter does all the work. It collects
 * candidate variant IDs from the inventory's selection rules and queries one summed row per
 * distinct variant while adding up the total value. It then fills a DataSet with string columns,
 * passes header values as FormParam entries and opens a modal preview. The ID list, the table
 * columns and the running total are instance state shared by these steps, so their order is fixed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FormularModul;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Inventur
{
    public partial class InventurFormular : ZephirBaseForm2
    {
        /// <summary>
        /// The labels are translated once, when the type is first initialised, so a later language
        /// switch does not change them. The array keeps the order Normal, Null, Bewertung,
        /// Lagerbuchung.
        /// </summary>
        public static readonly string[] cobArtString = new[]
            {
                Sprachtools.Translate("Normalinventur"),
                Sprachtools.Translate("Nullinventur"),
                Sprachtools.Translate("Bewertungsinventur"),
                Sprachtools.Translate("Lagerbuchung")
            };

        /// <summary>
        /// These single labels are also translated once at type initialisation. Bewegungsinventur
        /// is not one of the entries in cobArtString.
        /// </summary>
        private static string Bewegungsinventur = Sprachtools.Translate("Bewegungsinventur");

        private static string Lagerbuchung = Sprachtools.Translate("Lagerbuchung");

        private static string Normalinventur = Sprachtools.Translate("Normalinventur");

        private static string Nullinventur = Sprachtools.Translate("Nullinventur");


        /// <summary>
        /// Report builder whose constructor also displays the report. Each instance prints once:
        /// FillDataset attaches its DataTable to its DataSet, and a DataTable can belong to only
        /// one DataSet.
        /// </summary>
        private class InventurListenPrinter
        {
            private DataColumn dcArtnummer;
            private DataColumn dcArtbez;
            private DataColumn dcArtbez2;
            private DataColumn dcBestand;
            private DataColumn dcEinheit;
            private DataColumn dcWert;
            private DataColumn dcGesamt;
            /// <summary>
            /// Sum of the unrounded per-variant totals from AddRowRichtig. It is formatted with
            /// four decimals for the Gesamtwert header parameter.
            /// </summary>
            private decimal GesamtWert;

            /// <summary>
            /// Candidate variant IDs. The list can hold duplicates, because ranges can overlap and
            /// each open selection rule adds every variant again, so FillDataset iterates
            /// Distinct().
            /// </summary>
            private List<int> IDArray = new List<int>();


            private DataSet ds = new DataSet("InventurListe");

            private DataTable dt = new DataTable("InventurListe");

            /// <summary>
            /// GetAllArtikelIDs must run first because FillDataset reads IDArray. The constructor
            /// returns only after the preview dialog is closed.
            /// </summary>
            public InventurListenPrinter(Inventur Current)
            {
                this.GetAllArtikelIDs(Current);
                this.FillDataset(Current);
            }

            /// <summary>
            /// Appends at most one row for a variant, since the query groups by VariantenID. A
            /// variant with no inventurvariante rows in this inventory yields nothing and does not
            /// appear in the list.
            /// </summary>
            private void AddRowRichtig(int Variantenid, int Inventurid)
            {
                var iso = User.Current.ISO639_2B;

                // The inner query sums fpIstMenge per variant and chooses the unit text by
                // eVkEinheitModus. ELT picks the 1st, 2nd or 3rd unit column, and any other mode
                // falls back to aEinheitenzeichen. fpVKMenge is the divisor, replaced by 1 when it
                // is null or 0. Example: fpIstWert 2.5, summed quantity 10 and fpVKMenge 5 give a
                // total of 2.5*10/5 = 5.
                DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
                            "SELECT  " +
                            "aVariantenNummer," +
                            "aVariantenBezeichnung," +
                            "aVariantenBezeichnung2," +
                            "sumIstMenge," +
                            "aVKEinheit, " +
                            "ROUND(fpIstWert,4) AS fpIstWert," +
                            "(fpIstWert*sumIstMenge)/vkmengenfaktor AS fpGesamtIstWert " +
                        "FROM " +
                        "(SELECT iv.*, SUM(iv.fpIstMenge) AS sumIstMenge," +
                        "IFNULL(ELT(b.eVkEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aVkEinheit," +
                        "IF(b.fpVKMenge IS NULL OR b.fpVKMenge=0,1,b.fpVKMenge) AS vkmengenfaktor " +
                        "FROM inventurvariante iv " +
                        "LEFT JOIN varianten v " +
                        "ON iv.VariantenId=v.VariantenID " +

                        "LEFT JOIN basisartikel b " +
                        "ON v.BasisartikelID=b.BasisArtikelID " +

                        "LEFT JOIN ppseinheit eh " +
                        "ON eh.EinheitID=b.VkEinheitID " +

                        "WHERE " +
                        "v.VariantenID= "
                            + Variantenid.ToString() +
                        " AND InventurID="
                         + Inventurid.ToString() +
                         " GROUP BY VariantenID) AS subquery "
                   );

                DataRow row = this.dt.NewRow();
                while (reader.Read())
                {
                    row[this.dcArtnummer] = reader.GetString("aVariantenNummer");
                    row[this.dcArtbez] = reader.GetString("aVariantenBezeichnung");
                    row[this.dcArtbez2] = reader.GetString("aVariantenBezeichnung2");

                    // A null sum counts as 0. The cast to int drops the fraction toward zero, so
                    // 3.7 is shown as 3, while the total value still uses the exact sum.
                    int Menge = (reader.IsDBNull("sumIstMenge")) ? 0 : (int)reader.GetDecimal("sumIstMenge");
                    row[this.dcBestand] = Menge.ToString();
                    // The stored unit text is resolved through ZJson with the current user's ISO
                    // 639-2/B language code.
                    row[this.dcEinheit] = new DatabaseLibrary.JSON.ZJson(iso, reader.GetString("aVKEinheit")).GetString();

                    decimal Wert = reader.GetDecimal("fpIstWert");
                    // N4 uses the current culture's separators and four decimals; for example,
                    // 1234.5 becomes 1,234.5000 under en-US.
                    row[this.dcWert] = Wert.ToString("N4");

                    Wert = reader.GetDecimal("fpGesamtIstWert");
                    row[this.dcGesamt] = Wert.ToString("N4");
                    // The running total adds the unrounded value, so it can differ slightly from
                    // the sum of the displayed N4 strings.
                    GesamtWert += Wert;

                    this.dt.Rows.Add(row);


                }
            }

            /// <summary>
            /// Defines the columns, adds one row per distinct candidate ID, then builds the header
            /// parameters and shows the preview.
            /// </summary>
            private void FillDataset(Inventur Current)
            {

                // The columns must exist before AddRowRichtig runs, because it writes through
                // these DataColumn fields. Every value is stored as a preformatted string.
                this.dcArtnummer = this.dt.Columns.Add("Artikelnummer", typeof(System.String));
                this.dcArtbez = this.dt.Columns.Add("Artikelbezeichnung", typeof(System.String));
                this.dcArtbez2 = this.dt.Columns.Add("Artikelbezeichnung2", typeof(System.String));
                this.dcBestand = this.dt.Columns.Add("Bestand", typeof(System.String));
                this.dcEinheit = this.dt.Columns.Add("Einheit", typeof(System.String));
                this.dcWert = this.dt.Columns.Add("Wert", typeof(System.String));
                this.dcGesamt = this.dt.Columns.Add("Gesamt", typeof(System.String));

                foreach (int ID in this.IDArray.Distinct())
                {

                    this.AddRowRichtig(ID, Current.InventurID);

                }

                using (var PrintForm = new PreviewForm())
                {
                    System.Collections.ArrayList erg = new System.Collections.ArrayList();

                    erg.Add(new FormParam("Reportbez", "Inventurliste"));
                    erg.Add(new FormParam("Inventurbezeichnung", Current.Bezeichnung));
                    erg.Add(new FormParam("CurrentDate", System.DateTime.Now));

                    // BearbeiterID can name either a user or a personnel record. CheckIFUserID
                    // decides which table supplies the first and last name.
                    if (Inventur.CheckIFUserID(Current.BearbeiterID))
                        erg.Add(new FormParam("Bearbeiter", User.Current.Datenbankverbindung.getScalar("SELECT CONCAT(aVName,' ',aName) FROM user WHERE UserID= " + Current.BearbeiterID.ToString())));
                    else
                        erg.Add(new FormParam("Bearbeiter", User.Current.Datenbankverbindung.getScalar("SELECT CONCAT(aVName,' ',aName) FROM personal WHERE PersID= " + Current.BearbeiterID.ToString())));


                    erg.Add(new FormParam("Start", Current.start));
                    erg.Add(new FormParam("Ende", Current.abschluss));
                    erg.Add(new FormParam("Gesamtwert", this.GesamtWert.ToString("N4")));
                    // The currency code comes from the current Mandant's WährungID.
                    erg.Add(new FormParam("Waehrung", User.Current.Datenbankverbindung.getScalar("SELECT aWKZ FROM waehrung WHERE WaehrungID=" + User.Current.Mandant.WährungID.ToString())));


                    // The table is attached only after all rows are added and the total is final.
                    this.ds.Tables.Add(this.dt);


                    PrintForm.DataSet = this.ds;
                    PrintForm.DatenbankAnmeldung = true;
                    PrintForm.KomplettesDataSet = true;

                    // With InventurBeiNullbestand set, the _alle sub-mask is loaded, otherwise the
                    // _aktiv one; all other Laden arguments are the same.
                    if (Current.InventurBeiNullbestand)
                    {
                        PrintForm.Laden(ModulNummer.InventurModul, Formular.Maske.InventurlistenAnzeige, Formular.SubMaske.InventurMaske_Liste_alle, 0, erg, null, -1, 0);
                    }
                    else
                    {
                        PrintForm.Laden(ModulNummer.InventurModul, Formular.Maske.InventurlistenAnzeige, Formular.SubMaske.InventurMaske_Liste_aktiv, 0, erg, null,   -1,0);

                    }
                    
                    // The dialog is modal, so execution waits here until the preview closes; the
                    // using block then disposes the form.
                    PrintForm.ShowDialog((IWin32Window)MainWindow);
                }
            }




            /// <summary>
            /// A selection rule with both bounds above 0 adds the inclusive range: 5 to 8 adds 5,
            /// 6, 7 and 8, while 8 to 5 adds nothing. A rule with either bound at 0 or below adds
            /// every variant ID from GetallIDs. An empty ZuordList leaves the list empty.
            /// </summary>
            private void GetAllArtikelIDs(Inventur Current)
            {
                foreach (Zuordnungselektionsvorgabe Vorgabe in Current.ZuordList)
                {
                    if (Vorgabe.VonInt > 0 && Vorgabe.BisInt > 0)
                    {
                        for (int i = (int)Vorgabe.VonInt; i <= Vorgabe.BisInt; i++)
                        {
                            this.IDArray.Add(i);
                        }
                    }
                    else
                    {
                        List<int> VorgabenList = this.GetallIDs();
                        foreach (int ID in VorgabenList)
                        {
                            this.IDArray.Add(ID);
                        }
                    }
                }
            }

            /// <summary>
            /// Returns all variant IDs greater than 1 and is queried again for each open rule.
            /// </summary>
            private List<int> GetallIDs()
            {
                return User.Current.Datenbankverbindung.getSingleColumn_Int32("SELECT VariantenID FROM varianten WHERE VariantenID>1");
            }


        }
    }
}
