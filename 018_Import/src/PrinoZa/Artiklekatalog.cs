/*
 * Imports supplier catalog articles from a transfer file into the tables lieferantenartikelstamm
 * and lieferantenartikelkategorienzuordnung. ImportVorbereiten reads the delivery-time value, the
 * start IDs and the INSERT headers, then reads the transfer file. Datenbanktransaktion appends one
 * value tuple per matching row to both statement buffers. It then sends both statements in one
 * transaction and cuts the buffers back to their headers. The status dialog opened in the
 * constructor is closed by AllesSchließen.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using WaWi;                                 // Projekt WaWi

using DatabaseLibrary;
using WindowsControlLibrary;                // Eigenschaftenfenster
using FiBuModul;                            // Buchhaltung
using WindowsControlLibrary.KategorienControls;

namespace PrinoZa
{
    /// <summary>
    /// Importiert Artikelkatalog bzw. Lieferantenartikelstamm
    /// </summary>
    public class Artiklekatalog : BasisImport
    {

        /// <summary>
        /// Multi-row INSERT for the catalog; its header length is kept in DBAK.
        /// </summary>
        private StringBuilder DatenbankqueryArtikelkatalog;
        /// <summary>
        /// Multi-row INSERT for category assignments; its header length is kept in DAKZ.
        /// </summary>
        private StringBuilder DatenbankqueryArtikelKategorienZu;

        /// <summary>
        /// Count of catalog rows appended; rows skipped for a missing supplier mapping are not
        /// counted.
        /// </summary>
        public int anzahl;

        // IDs
        private int Katalogartikelid;
        private int artikelkategorienzuid;

        /// <summary>
        /// Header lengths, used to detect appended rows and to reset the buffers after commit.
        /// </summary>
        private int DBAK;
        private int DAKZ;

        SortedList hilf;

        /// <summary>
        /// PPS_WE_Zeit für Liefertermin
        /// </summary>
        private int PPS_WE_Tage = 14;


        /// <summary>
        /// Shows the status dialog at once; AllesSchließen must be called to close it.
        /// </summary>
        public Artiklekatalog(WindowsControlLibrary.Benutzerverwaltung.User user, string Transferdatei,
            string Zuordnung, string Struk, string mdnr, string[] tableNames)
            : base(user, Transferdatei, Zuordnung, Struk, mdnr, tableNames)
        {
            Katalogartikelid = 0;
            DBAK = 0;
            anzahl = 0;

            artikelkategorienzuid = 0;

            hilf = new SortedList();

            // Statusfenster
            stat = new Statusdialog();
            stat.Show();
            stat.UpdateTextBox("Artikelkatalog");
            stat.ProgressbarWerteSetzen(Transferdatei, "AK");
        }

        /// <summary>
        /// Must run before Datenbanktransaktion, because it sets dbConn, the start IDs and the
        /// statement headers.
        /// </summary>
        protected override void ImportVorbereiten()
        {
            dbConn = user.Datenbankverbindung;
            IList his = dbConn.getSingleRow_Raw("SELECT EinheitID FROM PPSEinheit WHERE aBez='Tage'");
            // Takes the EinheitID of the unit 'Tage' as fpLieferzeitWE; falls back to 14 when no
            // row is found.
            PPS_WE_Tage = (his != null) ? (int)his[0] : 14;

            // Each new row increments these IDs before using them, so the first row gets the
            // returned value plus one.
            Katalogartikelid = GetMaxID("lieferantenartikelstamm", "lieferantenartikelstammid");
            artikelkategorienzuid = GetMaxID("lieferantenartikelkategorienzuordnung", "Kategorienid");

            DatenbankqueryArtikelkatalog = new StringBuilder(10000);
            DatenbankqueryArtikelKategorienZu = new StringBuilder(1000);

            DatenbankqueryArtikelkatalog.Append("insert into lieferantenartikelstamm (" +
                "lieferantenartikelstammid,Lieferantid,Variantenid,Warengruppenid,aWaehrung,fpLieferzeitWE");
            // This header ends with "values (", so the first tuple follows it directly and each
            // later one is prefixed with ",(".
            DatenbankqueryArtikelKategorienZu.Append("insert into lieferantenartikelkategorienzuordnung (kategorienid,Lieferantenartikelstammid) values (");

            DatenbankqueryArtikelkatalog = FieldNamesBuild(DatenbankqueryArtikelkatalog, 0);

            DBAK = DatenbankqueryArtikelkatalog.Length;
            DAKZ = DatenbankqueryArtikelKategorienZu.Length;

            Transferdateilesen();
        }

        protected override void Datenbanktransaktion()
        {
            try
            {
                Info infoneu;

                bool erstersatz = true;
                bool erstersatzZu = true;

                // Only rows whose column 1 equals MDNr are imported.
                for (int index = 0; index < anzdatensaetze; index++)
                {
                    if (MDNr == list[index, 1])
                    {
                        #region Transaktion
                        //Lieferantenzuordnung
                        infoneu = Zuordnung("L", list[index, 3]);

                        // Rows whose supplier (column 3) maps to "NULL" are skipped without
                        // consuming an ID.
                        if (infoneu.neuID != "NULL")
                        {
                            //Feldwerte angeben
                            Katalogartikelid++;

                            // The first tuple gets no separator, since the header already opens
                            // it.
                            if (erstersatz == false)
                            {
                                DatenbankqueryArtikelkatalog.Append(",");
                                DatenbankqueryArtikelkatalog.Append("(");
                            }
                            erstersatz = false;

                            DatenbankqueryArtikelkatalog.Append(Katalogartikelid);
                            DatenbankqueryArtikelkatalog.Append(",");
                            DatenbankqueryArtikelkatalog.Append(infoneu.neuID);
                            DatenbankqueryArtikelkatalog.Append(",");

                            // Column 2 is mapped to the variant ID, which is written even when it
                            // is "NULL".
                            infoneu = Zuordnung("A", list[index, 2]);
                            DatenbankqueryArtikelkatalog.Append(infoneu.neuID);
                            DatenbankqueryArtikelkatalog.Append(",");

                            // The goods category key joins column 3 and column 16, for example
                            // "4711" and "12" give "4711-12". It is looked up only when columns 16
                            // and 2 are both non-empty.
                            if (list[index, 16] != "" && list[index, 2] != "")
                            {
                                infoneu = Zuordnung("WA", list[index, 3] + "-" + list[index, 16]);

                                if (infoneu.neuID != "NULL")
                                {
                                    if (erstersatzZu == false)
                                    {
                                        DatenbankqueryArtikelKategorienZu.Append(",");
                                        DatenbankqueryArtikelKategorienZu.Append("(");
                                    }
                                    erstersatzZu = false;

                                    DatenbankqueryArtikelKategorienZu.Append(infoneu.neuID);
                                    DatenbankqueryArtikelKategorienZu.Append(",");
                                    DatenbankqueryArtikelKategorienZu.Append(Katalogartikelid);
                                    DatenbankqueryArtikelKategorienZu.Append(")");

                                    DatenbankqueryArtikelkatalog.Append(infoneu.neuID);
                                }
                                else
                                {
                                    // Without a mapped category, the enum value WarenKategorien is
                                    // written as Warengruppenid, and no assignment row is added.
                                    DatenbankqueryArtikelkatalog.Append((int)KategorienTyp.WarenKategorien);
                                }
                            }
                            else
                            {
                                DatenbankqueryArtikelkatalog.Append((int)KategorienTyp.WarenKategorien);
                            }

                            DatenbankqueryArtikelkatalog.Append(",");
                            DatenbankqueryArtikelkatalog.Append("'EURO'");

                            DatenbankqueryArtikelkatalog.Append(",");
                            DatenbankqueryArtikelkatalog.Append(PPS_WE_Tage);

                            DatenbankqueryArtikelkatalog =
                                FieldContentsAppend(DatenbankqueryArtikelkatalog, 0, index);

                            anzahl++;
                        }
                        #endregion
                    }
                }
                // The progress step is reported once, after the whole loop.
                stat.Schritt(anzdatensaetze, 0);

                // The transaction is opened only if at least one buffer grew past its header.
                if (DatenbankqueryArtikelkatalog.Length > DBAK ||
                    DatenbankqueryArtikelKategorienZu.Length > DAKZ)
                {
                    // ab hier neue Qeury
                    dbConn.BeginTransaction();
                    if (DatenbankqueryArtikelkatalog.Length > DBAK)
                    {
                        dbConn.nonquery(DatenbankqueryArtikelkatalog.ToString()); // Eigentliche Transaktion
                    }
                    if (DatenbankqueryArtikelKategorienZu.Length > DAKZ)
                    {
                        dbConn.nonquery(DatenbankqueryArtikelKategorienZu.ToString());
                    }
                    dbConn.Commit();
                    // Truncating back to the headers lets a later call append fresh tuples; the
                    // erstersatz flags restart with it.
                    DatenbankqueryArtikelkatalog.Length = DBAK;                 // Zurücksetzen auf den INSERT INTO Anfang
                    DatenbankqueryArtikelKategorienZu.Length = DAKZ;
                }
            }
            catch (Exception ex)
            {
                // Rolls back both inserts together and rethrows, so the caller sees the failure.
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Closes the status dialog shown in the constructor.
        /// </summary>
        public override void AllesSchließen()
        {
            stat.Close();
        }
    }
}
