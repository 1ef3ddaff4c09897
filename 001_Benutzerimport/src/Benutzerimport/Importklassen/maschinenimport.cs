/*
 * Machine import: a Basis subclass, constructed with start set to true, that collects one row per
 * accepted record in the Maschine table of its own PPSDataSet. Save hands the whole dataset to the
 * machine import routine, and Delete then empties the table for the next import.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

using Import.DataSetKlassen.PPS;
using Import.ImportFactorys.PPS;

namespace Benutzerimport.Importklassen
{
    public class MaschinenImport : Base.Basis
    {
        #region Private Member
        private PPSDataSet.MaschineRow maschineRow;
        private PPSDataSet ppsDS = new PPSDataSet();
        #endregion

        public MaschinenImport(Base.Profil profil)
            : base(profil, true)
        {
        }

        /// <summary>
        /// übergibt die sich in diesem Array befindenen Datensätze in die Tabelle 
        /// </summary>
        public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
        {
            // A new row from the Maschine table for every record, so its columns match the table's
            // schema.
            maschineRow = ppsDS.Maschine.NewMaschineRow();
            
            try
            {
                string inhalt;
                foreach (Base.FeldinhaltUndIndex r in datensatz)
                {
                    // Fields whose target index lies past the last column are skipped.
                    if (ppsDS.Maschine.Columns.Count >= r.ZielIndex + 1)
                    {
                        if (ppsDS.Maschine.Columns[r.ZielIndex].DataType.Name == "Decimal")
                        {
                            // Dots are turned into commas, so parsing relies on a culture that
                            // uses the comma as decimal separator; an empty field fails to parse
                            // and is read as 0.
                            inhalt = r.FeldInhalt.Trim().Replace('.', ',');
                            #region Feldinhalt überprüfen
                            try
                            {
                                decimal to_test = decimal.Parse(inhalt);
                            }
                            catch
                            {
                                inhalt = "0";
                            }
                            #endregion
                        }
                        else
                            if (ppsDS.Maschine.Columns[r.ZielIndex].DataType.Name == "Int32")
                            {
                                // Empty or non-integer text such as "2.5" is stored as "0"; there
                                // is no rounding here.
                                inhalt = r.FeldInhalt.Trim();
                                #region Feldinhalt überprüfen
                                try
                                {
                                    int to_test = int.Parse(inhalt);
                                }
                                catch
                                {
                                    inhalt = "0";
                                }
                                #endregion
                            }
                            else
                                inhalt = r.FeldInhalt;
                        // The text is assigned to the column, which converts it to the column's
                        // type.
                        maschineRow[r.ZielIndex] = inhalt;
                    }
                }
                // The row is added only when every field was assigned; an exception leaves it out
                // and goes to Basis, which logs it and counts the row as failed.
                ppsDS.Maschine.Rows.Add(maschineRow);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Speicher & Löschen
        /// <summary>
        /// speichert die Tabellenänderungen  in der Datenbank ab
        /// </summary>
        public override string Save()
        {
            try
            {
                // Returns the name of the error file that Basis.Erstellen reads from Import_Log.
                return PPSImport.ImportiereMaschinen(ppsDS);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// löscht eine Tabelle auf Zeit
        /// </summary>
        public override bool Delete()
        {
            try
            {
                // Emptying the table here means the next import's Save does not send these rows
                // again.
                ppsDS.Maschine.Clear();
            }
            catch (Exception)
            {
                throw;
            }
            return true;
        }
        #endregion
    }
}
