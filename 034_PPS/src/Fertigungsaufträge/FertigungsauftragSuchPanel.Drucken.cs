/*
 * Collects the production orders that match the panel's current search into an in-memory table of
 * display strings and passes it to the form printing routine. FADrucken reads the search text,
 * search field and order-type selection from the panel's controls, turns them into SQL through
 * SucheNach, and reads the result one row at a time. For each order it runs one more query to
 * gather the linked customers, then fills text for status, quantities, flags and dates. An empty
 * result, or one with 1000 or more rows, asks the user before printing. Any exception is reported
 * through ZephirEvents.Notification instead of being passed on to the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using DatabaseLibrary;
using WindowsControlLibrary.ZephirEinrichtung;
using System.Text;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary;
using FormularModul;

namespace PPS.Fertigungsaufträge
{
    public partial class FertigungsauftragSuchPanel : WindowsControlLibrary.SuchPanel
    {
        #region Klassenmethoden

        /// <summary>
        /// Druckfunktion für die Fertigungsauftragsliste.
        /// </summary>
        public void FADrucken()
        {
            // Everything from building the table to the print call sits in this one try, so a
            // failure in either query, in a column read or in printing ends the method with a
            // notification, and nothing is printed.
            try
            {
                // The using disposes the data set on every exit, including the early returns when
                // the user declines to print.
                using (DataSet dataSet = new DataSet("FAListViewDruck"))
                {
                    #region Tabelle

                    // The table and data set share the name "FAListViewDruck", and the print form
                    // is handed this data set.
                    DataTable dataTable = new DataTable("FAListViewDruck");

                    // Every column is typed as string, so numbers, flags and dates are turned into
                    // text below before they go into the row; a column the code never sets in a
                    // row stays DBNull there.
                    DataColumn datlvType = new DataColumn("Typ", typeof(string));
                    DataColumn datlvStatus = new DataColumn("Status", typeof(string));
                    DataColumn datlvAuftragsNr = new DataColumn("AuftragsNr", typeof(string));
                    DataColumn datlvNummer = new DataColumn("TechnologieNr", typeof(string));
                    DataColumn datlvBezeichnung = new DataColumn("Bezeichnung", typeof(string));
                    DataColumn datlvBezeichnung2 = new DataColumn("Bezeichnung2", typeof(string));
                    DataColumn datlvArtikelNr = new DataColumn("ArtikelNr2", typeof(string));
                    DataColumn datlvZeichnNr = new DataColumn("ZeichnungsNr", typeof(string));
                    DataColumn datlvPositionen = new DataColumn("Positionen", typeof(string));
                    DataColumn datlvSollMenge = new DataColumn("Sollmenge", typeof(string));
                    DataColumn datlvIstMenge = new DataColumn("Istmenge", typeof(string));
                    DataColumn datlvZusatzmenge = new DataColumn("Zusatzmenge", typeof(string));
                    DataColumn datlvNacharbeit = new DataColumn("Nacharbeit", typeof(string));
                    DataColumn datlvArchiviert = new DataColumn("Archiviert", typeof(string));
                    DataColumn datlvFertigZum = new DataColumn("Fertig zum", typeof(string));
                    DataColumn datlvFertigAm = new DataColumn("Fertig am", typeof(string));
                    DataColumn datlvAusschuss = new DataColumn("Ausschuss", typeof(string));
                    DataColumn datlvFertigProzent = new DataColumn("Fertig Prozent", typeof(string));
                    DataColumn datlvEingesteuertAm = new DataColumn("Eingesteuert am", typeof(string));
                    DataColumn datlvMaterialscheine = new DataColumn("Materialscheine", typeof(string));
                    DataColumn datlvLohnscheine = new DataColumn("Lohnscheine", typeof(string));
                    DataColumn datlvKooperation = new DataColumn("Kooperationsauftrag", typeof(string));
                    DataColumn datlvDurchlauf = new DataColumn("Produktionsdurchlaufschein", typeof(string));
                    DataColumn datlvWunschstart = new DataColumn("Wunschstart", typeof(string));
                    DataColumn datlvWunschende = new DataColumn("Wunschende", typeof(string));
                    DataColumn datlvLiefertermin = new DataColumn("Liefertermin", typeof(string));
                    DataColumn datlvKunden = new DataColumn("Kunden", typeof(string));
                    DataColumn datlvBenutzer = new DataColumn("Benutzer", typeof(string));
                    DataColumn datlvKundenNummer = new DataColumn("KundenNummer", typeof(string));
                    DataColumn datlvFortschritt = new DataColumn("Fortschritt", typeof(string));
                    DataColumn datlvEingelagert = new DataColumn("Eingelagert", typeof(string));

                    // Columns are added in the order the table is meant to have, which differs
                    // from the declaration order above: Benutzer is declared before KundenNummer
                    // but added after it.
                    dataTable.Columns.Add(datlvType);
                    dataTable.Columns.Add(datlvStatus);
                    dataTable.Columns.Add(datlvAuftragsNr);
                    dataTable.Columns.Add(datlvNummer);
                    dataTable.Columns.Add(datlvBezeichnung);
                    dataTable.Columns.Add(datlvBezeichnung2);
                    dataTable.Columns.Add(datlvArtikelNr);
                    dataTable.Columns.Add(datlvZeichnNr);
                    dataTable.Columns.Add(datlvPositionen);
                    dataTable.Columns.Add(datlvSollMenge);
                    dataTable.Columns.Add(datlvIstMenge);
                    dataTable.Columns.Add(datlvZusatzmenge);
                    dataTable.Columns.Add(datlvNacharbeit);
                    dataTable.Columns.Add(datlvArchiviert);
                    dataTable.Columns.Add(datlvFertigZum);
                    dataTable.Columns.Add(datlvFertigAm);
                    dataTable.Columns.Add(datlvAusschuss);
                    dataTable.Columns.Add(datlvFertigProzent);
                    dataTable.Columns.Add(datlvEingesteuertAm);
                    dataTable.Columns.Add(datlvMaterialscheine);
                    dataTable.Columns.Add(datlvLohnscheine);
                    dataTable.Columns.Add(datlvKooperation);
                    dataTable.Columns.Add(datlvDurchlauf);
                    dataTable.Columns.Add(datlvWunschstart);
                    dataTable.Columns.Add(datlvWunschende);
                    dataTable.Columns.Add(datlvLiefertermin);
                    dataTable.Columns.Add(datlvKunden);
                    dataTable.Columns.Add(datlvKundenNummer);
                    dataTable.Columns.Add(datlvBenutzer);
                    dataTable.Columns.Add(datlvFortschritt);
                    dataTable.Columns.Add(datlvEingelagert);

                    // The table has to be part of the data set before the call to Drucken, because
                    // only the data set is passed on.
                    dataSet.Tables.Add(dataTable);

                    #endregion

                    // -1 is used when the order-type box holds no FertigungsauftragArt, for
                    // example when nothing is selected; SucheNach receives that value as it is.
                    int art = -1;
                    if (cobArt.SelectedItem is FertigungsauftragArt)
                    {
                        art = ((FertigungsauftragArt)cobArt.SelectedItem).ID;
                    }
                    string suchText = tbSuche.Text;
                    string suchFeld = cobSuchfelder.Text;
                    // This builds the same search from the panel's text box and field selection,
                    // with the field name mapped by BestimmtEnumSuchFelder and the last argument
                    // set to true; the resulting SQL is run as it is, with no parameters.
                    StringBuilder sql = SucheNach(suchText, BestimmtEnumSuchFelder(suchFeld), art, true);

                    // This reader stays open for the whole loop, and the customer query further
                    // down is opened and closed inside it once per order.
                    using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql.ToString(), Array.Empty<Parameter>()))
                    {
                        while (reader.Read())
                        {
                            // A new row gets the table's schema but joins the table only at the
                            // end of the loop body, after all of its fields are set.
                            DataRow row = dataTable.NewRow();
                            // The current user's full name is written into every row, whatever the
                            // order.
                            row[datlvBenutzer] = User.Current.VollName;

                            // Type 0 and 1 get the translated short codes; any other value leaves
                            // the Typ cell empty.
                            if (reader.GetInt32("bFertigungsauftragtyp") == 0)
                            {
                                row[datlvType] = Sprachtools.Translate("AN");
                            }
                            else if (reader.GetInt32("bFertigungsauftragtyp") == 1)
                            {
                                row[datlvType] = Sprachtools.Translate("AU");
                            }
                            if (!reader.IsDBNull("eStatus"))
                            {
                                // The status text comes from looking up the numeric status by ID;
                                // a null status leaves the cell empty.
                                row[datlvStatus] = FertigungsauftragStatus.GetByID(reader.GetInt32("eStatus")).Bezeichnung;
                            }
                            if (!reader.IsDBNull("eArt"))
                            {
                                // The order number gets the short code of the order type in front
                                // of it, for example a code "X" and number "123" give "X123". The
                                // number is read only when the type column is not null.
                                row[datlvAuftragsNr] = Sprachtools.Translate("{0}{1}", new object[] { FertigungsauftragArt.GetAuftragArtKürzel(reader.GetInt32("eArt")), reader.GetString("aAuftragnummer") });
                            }
                            if (!reader.IsDBNull("aTechnologienummer"))
                            {
                                row[datlvNummer] = reader.GetString("aTechnologienummer");
                            }
                            if (!reader.IsDBNull("aBezeichnung"))
                            {
                                row[datlvBezeichnung] = reader.GetString("aBezeichnung");
                            }
                            if (!reader.IsDBNull("aBez2"))
                            {
                                row[datlvBezeichnung2] = reader.GetString("aBez2");
                            }
                            if (!reader.IsDBNull("aArtikelNummer2"))
                            {
                                row[datlvArtikelNr] = reader.GetString("aArtikelNummer2");
                            }
                            if (!reader.IsDBNull("aZeichnungsNummer"))
                            {
                                row[datlvZeichnNr] = reader.GetString("aZeichnungsNummer");
                            }
                            if (!reader.IsDBNull("Positionen"))
                            {
                                row[datlvPositionen] = reader.GetInt32("Positionen").ToString();
                            }
                            if (!reader.IsDBNull("bArchiv"))
                            {
                                // Boolean columns are shown as the localized yes or no text, and a
                                // null value leaves the cell empty. The same pattern is used for
                                // the four slip and flag columns further down.
                                row[datlvArchiviert] = reader.GetBoolean("bArchiv") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                            }
                            if (!reader.IsDBNull("FertigProzent"))
                            {
                                // The percentage is rounded to a whole number with
                                // culture-specific grouping, so 42.6 becomes "43%" and 1234
                                // becomes "1,234%" under an English culture.
                                row[datlvFertigProzent] = Sprachtools.Translate("{0}%", new object[] { reader.GetDecimal("FertigProzent").ToString("n0") });
                            }
                            if (!reader.IsDBNull("fpGutMenge"))
                            {
                                // Each quantity is formatted with the number of decimal places
                                // from the PPS quantity setting, so a setting of 3 turns 12.5 into
                                // "12.500" under an English culture. The setting is fetched again
                                // for each of the five quantity fields in every row.
                                row[datlvIstMenge] = WE.GetWertEinheit(reader, "fpGutMenge").ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());
                            }
                            if (!reader.IsDBNull("fpSollmenge"))
                            {
                                row[datlvSollMenge] = WE.GetWertEinheit(reader, "fpSollmenge").ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());
                            }
                            if (!reader.IsDBNull("fpZusatzmenge"))
                            {
                                row[datlvZusatzmenge] = WE.GetWertEinheit(reader, "fpZusatzmenge").ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());
                            }
                            if (!reader.IsDBNull("fpNacharbeit"))
                            {
                                row[datlvNacharbeit] = WE.GetWertEinheit(reader, "fpNacharbeit").ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());
                            }
                            if (!reader.IsDBNull("fpAusschuss"))
                            {
                                row[datlvAusschuss] = WE.GetWertEinheit(reader, "fpAusschuss").ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());
                            }
                            if (!reader.IsDBNull("bMaterialschein"))
                            {
                                row[datlvMaterialscheine] = reader.GetBoolean("bMaterialschein") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                            }
                            if (!reader.IsDBNull("bLohnschein"))
                            {
                                row[datlvLohnscheine] = reader.GetBoolean("bLohnschein") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                            }
                            if (!reader.IsDBNull("bKooperation"))
                            {
                                row[datlvKooperation] = reader.GetBoolean("bKooperation") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                            }
                            if (!reader.IsDBNull("bDurchlauf"))
                            {
                                row[datlvDurchlauf] = reader.GetBoolean("bDurchlauf") ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                            }

                            // The customer query finds the order's linked order lines, their
                            // purchase documents and those documents' business partners. The
                            // integer order ID is written straight into the SQL text, so one query
                            // runs per printed order.
                            StringBuilder kundenSql = new StringBuilder()
                                .Append("SELECT kd.aFirm1,kd.Nummer ")
                                .Append("FROM feauftragbelegzuordnung fabz ")
                                .Append("JOIN bestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = fabz.BestellungArtikelPositionenID ")
                                .Append("JOIN einkaufbeleg eb ON bap.bestellungID = eb.belegID ")
                                .Append("JOIN kunden kd ON eb.geschaeftspartnerID = kd.kundenID ")
                                .Append("WHERE fabz.FEAUftragID = ")
                                .Append(reader.GetInt32("AuftragID"));

                            // Both customer cells start as empty strings rather than DBNull, so
                            // the concatenation below always builds on a string, and an order with
                            // no linked customers prints blank cells.
                            row[datlvKunden] = "";
                            row[datlvKundenNummer] = "";
                            using (IDataReaderEx kundenReader = User.Current.Datenbankverbindung.getResultReaderEx(kundenSql.ToString(), Array.Empty<Parameter>()))
                            {
                                // The counter starts at one less than the reader's Rows value and
                                // drops by one for every read customer row, whether or not its name
                                // or number is null. A line break is appended to a value only while
                                // the counter is above zero.
                                int verbleibend = kundenReader.Rows - 1;
                                // For three customer rows the counter counts down 2, 1, 0, so the
                                // first two entries end with a line break and the last one does
                                // not, and the cell shows one customer per line.
                                while (kundenReader.Read())
                                {
                                    if (!kundenReader.IsDBNull("aFirm1"))
                                    {
                                        // A null name adds nothing to this cell but still counts
                                        // down the counter, so the name and number cells can end
                                        // up with different numbers of lines.
                                        row[datlvKunden] = row[datlvKunden]?.ToString() + kundenReader.GetString("aFirm1") + (verbleibend > 0 ? "\r\n" : "");
                                    }
                                    if (!kundenReader.IsDBNull("Nummer"))
                                    {
                                        row[datlvKundenNummer] = row[datlvKundenNummer]?.ToString() + kundenReader.GetString("Nummer") + (verbleibend > 0 ? "\r\n" : "");
                                    }
                                    verbleibend--;
                                }
                            }

                            // These three dates are tested through the date wrapper returned for
                            // the column, while the three after them are tested with IsDBNull; in
                            // both cases only the date part is shown in the current culture's
                            // short format.
                            if (reader.GetZephirDate("dateWunschFertig") != null)
                            {
                                row[datlvWunschende] = reader.GetZephirDate("dateWunschFertig").Date.ToShortDateString();
                            }
                            if (reader.GetZephirDate("dateLieferfrist") != null)
                            {
                                row[datlvLiefertermin] = reader.GetZephirDate("dateLieferfrist").Date.ToShortDateString();
                            }
                            if (reader.GetZephirDate("dateWunschStart") != null)
                            {
                                row[datlvWunschstart] = reader.GetZephirDate("dateWunschStart").Date.ToShortDateString();
                            }
                            if (!reader.IsDBNull("dateEingesteuert"))
                            {
                                row[datlvEingesteuertAm] = reader.GetZephirDate("dateEingesteuert").Date.ToShortDateString();
                            }
                            if (!reader.IsDBNull("dateFruehester"))
                            {
                                row[datlvFertigZum] = reader.GetZephirDate("dateFruehester").Date.ToShortDateString();
                            }
                            if (!reader.IsDBNull("dateFertiggestellt"))
                            {
                                row[datlvFertigAm] = reader.GetZephirDate("dateFertiggestellt").Date.ToShortDateString();
                            }
                            // Progress is shown only for orders whose status is Eingesteuert; any
                            // other status prints "-", and a null progress leaves the cell empty.
                            if (!reader.IsDBNull("fortschritt"))
                            {
                                if (reader.GetInt32("eStatus") != (int)FertigungsauftragStatus.Eingesteuert)
                                {
                                    row[datlvFortschritt] = "-";
                                }
                                else
                                {
                                    // The decimal is stored into the string column without the
                                    // formatting used for the other quantities.
                                    row[datlvFortschritt] = reader.GetNullsafeDecimal("fortschritt");
                                }
                            }
                            if (!reader.IsDBNull("fpEingelagert"))
                            {
                                // The stored quantity is also written as a plain decimal, with no
                                // decimal-place setting and no number formatting applied.
                                row[datlvEingelagert] = reader.GetDecimal("fpEingelagert");
                            }

                            // The row is added only after all of its fields are set, so every row
                            // of the table is complete when printing starts.
                            dataTable.Rows.Add(row);
                        }
                    }

                    // The checks run after every row has been read, so a very large result has
                    // already been fully loaded, including one customer query per row, before the
                    // user is asked.
                    if (dataTable.Rows.Count == 0)
                    {
                        // Answering No ends the method here, and the using blocks release the data
                        // set, so nothing is printed.
                        if (MessageBox.Show(this, Sprachtools.Translate("Die aktuelle Suchauswahl liefert eine leere Liste.\r\nTrotzdem drucken?"), Sprachtools.Translate("Fertigungsaufträge drucken"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    else if (dataTable.Rows.Count >= 1000)
                    {
                        // The warning shows the real row count, for example "1500", and appears
                        // from 1000 rows upward; a No returns without printing.
                        if (MessageBox.Show(this, Sprachtools.Translate("Die aktuelle Suchauswahl liefert {0} Einträge. Das Erstellen des Druckformulars kann deshalb lange dauern.\r\nTrotzdem drucken?", new object[] { dataTable.Rows.Count.ToString() }), Sprachtools.Translate("Fertigungsaufträge drucken"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                    }

                    // The filled data set is printed with the form chosen by the PPS module, the
                    // production order mask and the list sub-mask, with 0 as the last argument.
                    Drucken(dataSet, ModulNummer.PPSModul, Formular.Maske.Fertigungsauftrag, Formular.SubMaske.Liste, 0);
                }
            }
            catch (Exception ex)
            {
                // Only the message text reaches the notification, the exception is not rethrown,
                // and the caller cannot tell whether printing took place.
                ZephirEvents.Notification(ex.Message);
            }
        }

        #endregion
    }
}
