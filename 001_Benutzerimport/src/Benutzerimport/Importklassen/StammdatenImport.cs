/*
 * Four import classes, each owning a separate StammdatenDataSet and filling one of its tables:
 * Ort, Kontaktadressen, Rohstoffpreis or Termine. Each call to DatensatzAnDataTableÜbergeben turns
 * one record into a new row, normalising text bound for Decimal and Int32 columns, and appends it,
 * so rows build up across calls. Save passes the whole dataset to the matching static
 * StammdatenImport method and returns its string. Delete clears that one table. Empty numeric text
 * is set to "0" explicitly before any parse.
 */
using System;
using System.Collections;
using Benutzerimport.Base;
using Import.ImportFactorys.Stammdaten;
using Import.DataSetKlassen.Stammdaten;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Enthält alle ImportManagerObjekte, die sich im StammdatenDataSet befinden.
	/// </summary>

    public class OrtImport : Basis
    {
        /// <summary>
        /// Private to this instance. Only its Ort table is written, and rows stay until Delete.
        /// </summary>
        private Import.DataSetKlassen.Stammdaten.StammdatenDataSet stammDS =
            new Import.DataSetKlassen.Stammdaten.StammdatenDataSet();
        /// <summary>
        /// The row under construction. It is replaced at the start of every call and is in the
        /// table only once it has been added.
        /// </summary>
        private Import.DataSetKlassen.Stammdaten.StammdatenDataSet.OrtRow ortRow = null;

        public OrtImport(Profil profil)
            : base(profil, true)
        {

        }

        /// <summary>
        /// Builds one Ort row from a record of FeldinhaltUndIndex elements. Untouched columns keep
        /// the row's defaults, and an exception leaves the table without this row.
        /// </summary>
        public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
        {
            ortRow = stammDS.Ort.NewOrtRow();
            try
            {
                // A ZielIndex equal to or above the column count is ignored. With 8 columns, only
                // indexes 0 to 7 are written.
                foreach (FeldinhaltUndIndex f in datensatz)
                    if (stammDS.Ort.Columns.Count >= f.ZielIndex + 1)
                    {
                        string inhalt;
                        if (stammDS.Ort.Columns[f.ZielIndex].DataType.Name == "Decimal")
                        {
                            // Empty input yields "0"; a leading sign is kept, so "-5" parses as
                            // minus five.
                            inhalt = f.FeldInhalt.Trim().Replace('.', ',');
                            // The explicit empty check gives "0" before parsing. Text that is only
                            // spaces trims to empty and ends here too.
                            if (inhalt.Length == 0) inhalt = "0";
                            try { decimal.Parse(inhalt); }
                            catch { inhalt = "0"; }
                        }
                        else if (stammDS.Ort.Columns[f.ZielIndex].DataType.Name == "Int32")
                        {
                            inhalt = f.FeldInhalt.Trim().Replace('.', ',');
                            if (inhalt.Length == 0) inhalt = "0";
                            // Whole numbers such as "42" pass and are stored as text. A fraction
                            // moves on to the rounding below.
                            try { int.Parse(inhalt); }
                            catch
                            {
                                try
                                {
                                    // Rounds half away from zero. For d = 3.5, adding 0.5 gives
                                    // 4.0 and ToInt32 yields 4. For d = -3.5, subtracting gives
                                    // -4.0 and -4.
                                    decimal d = decimal.Parse(inhalt);

                                    if (d < 0)
                                        d = d - (decimal)0.5;
                                    else
                                        d = d + (decimal)0.5;

                                    // Overflow in ToInt32, for example from 3000000000, is caught
                                    // and stored as "0".
                                    inhalt = String.Empty + decimal.ToInt32(d);
                                }
                                catch { inhalt = "0"; }

                            }
                        }
                        else
                            inhalt = f.FeldInhalt;

                        // The DataRow converts the string to the column's type on assignment. Text
                        // it cannot convert throws, and the record is dropped.
                        ortRow[f.ZielIndex] = inhalt;

                    }
                // The row is appended only after all fields are set.
                stammDS.Ort.Rows.Add(ortRow);


            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public override string Save()
        {
            try
            {
                // The whole dataset goes to ImportiereOrte, and its result string is returned
                // unchanged.
                return StammdatenImport.ImportiereOrte(stammDS);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public override bool Delete()
        {
            try
            {
                // Empties only the Ort table, so a new batch starts without the rows already
                // saved.
                stammDS.Ort.Clear();
            }
            catch (Exception ex)
            {
                throw;
            }
            return true;
        }
    }

    /// <summary>
    /// Uses the same conversion rules as OrtImport, writing into the Kontaktadressen table of its
    /// own dataset.
    /// </summary>
    public class KontaktadressenImport : Basis
    {
        private Import.DataSetKlassen.Stammdaten.StammdatenDataSet stammDS =
            new Import.DataSetKlassen.Stammdaten.StammdatenDataSet();
        private Import.DataSetKlassen.Stammdaten.StammdatenDataSet.KontaktadressenRow kontaktadressenRow = null;

        public KontaktadressenImport(Profil profil)
            : base(profil, true)
        {

        }

        public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
        {
            // The new row takes its schema and defaults from the Kontaktadressen table.
            kontaktadressenRow = stammDS.Kontaktadressen.NewKontaktadressenRow();
            try
            {
                foreach (FeldinhaltUndIndex f in datensatz)
                    if (stammDS.Kontaktadressen.Columns.Count >= f.ZielIndex + 1)
                    {
                        string inhalt;
                        if (stammDS.Kontaktadressen.Columns[f.ZielIndex].DataType.Name == "Decimal")
                        {
                            inhalt = f.FeldInhalt.Trim().Replace('.', ',');
                            if (inhalt.Length == 0) inhalt = "0";
                            try { decimal.Parse(inhalt); }
                            catch { inhalt = "0"; }
                        }
                        else if (stammDS.Kontaktadressen.Columns[f.ZielIndex].DataType.Name == "Int32")
                        {
                            inhalt = f.FeldInhalt.Trim().Replace('.', ',');
                            // Empty Int32 text becomes "0", which int.Parse accepts, so the
                            // rounding path is skipped.
                            if (inhalt.Length == 0) inhalt = "0";
                            try { int.Parse(inhalt); }
                            catch
                            {
                                try
                                {
                                    // With d = 0.4, adding 0.5 gives 0.9, which is cut to 0. With
                                    // d = 0.5 the result is 1.
                                    decimal d = decimal.Parse(inhalt);

                                    if (d < 0)
                                        d = d - (decimal)0.5;
                                    else
                                        d = d + (decimal)0.5;

                                    inhalt = String.Empty + decimal.ToInt32(d);
                                }
                                catch { inhalt = "0"; }

                            }
                        }
                        else
                            inhalt = f.FeldInhalt;

                        kontaktadressenRow[f.ZielIndex] = inhalt;

                    }
                stammDS.Kontaktadressen.Rows.Add(kontaktadressenRow);


            }
            catch (Exception ex)
            {
                throw;
            }

        }

        public override string Save()
        {
            try
            {
                // Passes every Kontaktadressen row gathered since the last Delete to
                // ImportiereKontaktadressen.
                return StammdatenImport.ImportiereKontaktadressen(stammDS);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public override bool Delete()
        {
            try
            {
                // Clears only the Kontaktadressen table. The method returns true whenever Clear
                // completes.
                stammDS.Kontaktadressen.Clear();
            }
            catch (Exception ex)
            {
                throw;
            }
            return true;
        }
    }
    /// <summary>
    /// Uses the same conversion rules, writing into the Rohstoffpreis table and saving through
    /// ImportiereRohstoffpreise.
    /// </summary>
    public class RohstoffpreisImport : Basis
    {
        private Import.DataSetKlassen.Stammdaten.StammdatenDataSet stammDS =
            new Import.DataSetKlassen.Stammdaten.StammdatenDataSet();
        /// <summary>
        /// Holds the Rohstoffpreis row of the current call. A fresh row replaces it each time.
        /// </summary>
        private Import.DataSetKlassen.Stammdaten.StammdatenDataSet.RohstoffpreisRow rohstoffRow = null;

        public RohstoffpreisImport(Profil profil)
            : base(profil, true)
        {

        }

        public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
        {
            rohstoffRow = stammDS.Rohstoffpreis.NewRohstoffpreisRow();
            try
            {
                foreach (FeldinhaltUndIndex f in datensatz)
                    if (stammDS.Rohstoffpreis.Columns.Count >= f.ZielIndex + 1)
                    {
                        string inhalt;
                        if (stammDS.Rohstoffpreis.Columns[f.ZielIndex].DataType.Name == "Decimal")
                        {
                            // Prices arrive as text; "3.25" becomes "3,25", and an empty field
                            // becomes zero.
                            inhalt = f.FeldInhalt.Trim().Replace('.', ',');
                            if (inhalt.Length == 0) inhalt = "0";
                            try { decimal.Parse(inhalt); }
                            catch { inhalt = "0"; }
                        }
                        else if (stammDS.Rohstoffpreis.Columns[f.ZielIndex].DataType.Name == "Int32")
                        {
                            inhalt = f.FeldInhalt.Trim().Replace('.', ',');
                            if (inhalt.Length == 0) inhalt = "0";
                            // Whole numbers pass as they are. Other text goes on to decimal
                            // parsing and rounding.
                            try { int.Parse(inhalt); }
                            catch
                            {
                                try
                                {
                                    // Example: d = 12.5 becomes 13.0 and the row gets "13"; d =
                                    // -0.2 becomes -0.7 and ToInt32 gives 0.
                                    decimal d = decimal.Parse(inhalt);

                                    if (d < 0)
                                        d = d - (decimal)0.5;
                                    else
                                        d = d + (decimal)0.5;

                                    // Any failure, whether a parse error or an overflow, turns
                                    // into "0" in the catch below.
                                    inhalt = String.Empty + decimal.ToInt32(d);
                                }
                                catch { inhalt = "0"; }

                            }
                        }
                        else
                            inhalt = f.FeldInhalt;

                        rohstoffRow[f.ZielIndex] = inhalt;

                    }
                // Only rows whose every field was assigned without error reach the table.
                stammDS.Rohstoffpreis.Rows.Add(rohstoffRow);


            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public override string Save()
        {
            try
            {
                // The result of ImportiereRohstoffpreise is returned as it is, and exceptions
                // propagate unchanged.
                return StammdatenImport.ImportiereRohstoffpreise(stammDS);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public override bool Delete()
        {
            try
            {
                // Clearing removes all Rohstoffpreis rows gathered so far.
                stammDS.Rohstoffpreis.Clear();
            }
            catch (Exception ex)
            {
                throw;
            }
            return true;
        }
    }
    /// <summary>
    /// Uses the same conversion rules, writing into the Termine table and saving through
    /// ImportiereTermine.
    /// </summary>
    public class TerminImport : Basis
    {
        private Import.DataSetKlassen.Stammdaten.StammdatenDataSet stammDS =
            new Import.DataSetKlassen.Stammdaten.StammdatenDataSet();
        private Import.DataSetKlassen.Stammdaten.StammdatenDataSet.TermineRow terminRow = null;

        public TerminImport(Profil profil)
            : base(profil, true)
        {

        }

        public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
        {
            terminRow = stammDS.Termine.NewTermineRow();
            try
            {
                // Fields that target a column index at or beyond the column count are skipped
                // silently.
                foreach (FeldinhaltUndIndex f in datensatz)
                    if (stammDS.Termine.Columns.Count >= f.ZielIndex + 1)
                    {
                        string inhalt;
                        // Decimal text goes through the same dot replacement, empty check and
                        // parse check as in the other classes.
                        if (stammDS.Termine.Columns[f.ZielIndex].DataType.Name == "Decimal")
                        {
                            inhalt = f.FeldInhalt.Trim().Replace('.', ',');
                            if (inhalt.Length == 0) inhalt = "0";
                            try { decimal.Parse(inhalt); }
                            catch { inhalt = "0"; }
                        }
                        else if (stammDS.Termine.Columns[f.ZielIndex].DataType.Name == "Int32")
                        {
                            // Integer columns take "0" for empty input; a dot is read as the
                            // decimal comma.
                            inhalt = f.FeldInhalt.Trim().Replace('.', ',');
                            if (inhalt.Length == 0) inhalt = "0";
                            try { int.Parse(inhalt); }
                            catch
                            {
                                try
                                {
                                    // For d = 1.5, adding 0.5 gives 2.0 and the row gets "2". For
                                    // d = 1.49 the result is 1.99, cut to "1".
                                    decimal d = decimal.Parse(inhalt);

                                    if (d < 0)
                                        d = d - (decimal)0.5;
                                    else
                                        d = d + (decimal)0.5;

                                    inhalt = String.Empty + decimal.ToInt32(d);
                                }
                                catch { inhalt = "0"; }

                            }
                        }
                        else
                            inhalt = f.FeldInhalt;

                        terminRow[f.ZielIndex] = inhalt;

                    }
                // The row joins Termine only after every field is set.
                stammDS.Termine.Rows.Add(terminRow);


            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public override string Save()
        {
            try
            {
                // Returns the result of ImportiereTermine for the whole dataset.
                return StammdatenImport.ImportiereTermine(stammDS);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public override bool Delete()
        {
            try
            {
                // Returns true right after Clear. An exception from Clear is rethrown instead.
                stammDS.Termine.Clear();
                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
