/*
 * Four import classes, each filling one table of its own financial-accounting dataset from
 * incoming records and handing that dataset on when saved. For each record,
 * DatensatzAnDataTableÜbergeben builds a new row, converts each field's text to suit its target
 * column's type, and appends the row, so rows pile up across calls. Save passes the whole dataset
 * to the matching static FiBuImport method and returns that method's string. Delete empties the
 * one table so a new batch can start. No class shares its dataset with another, so the rows of one
 * import never appear in another's Save.
 */
using System;
using System.Collections;
using Benutzerimport.Base;
using Import.ImportFactorys.FiBu;
using Import.DataSetKlassen.FiBu;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Enthält alle ImportManagerObjekte, die sich im FiBuDataSet befinden.
	/// </summary>
	public class KostenstellenImport : Basis
    {
        /// <summary>
        /// Each instance has its own dataset, and only the Kostenstelle table is filled. It holds
        /// every row added since construction or since the last Delete.
        /// </summary>
        private Import.DataSetKlassen.FiBu.FiBuDataSet fibuDS =
            new Import.DataSetKlassen.FiBu.FiBuDataSet();
        /// <summary>
        /// Holds the row being built in the current call. It is replaced by a fresh row at the
        /// start of each call and joins the table only once all of its fields are set.
        /// </summary>
        private Import.DataSetKlassen.FiBu.FiBuDataSet.KostenstelleRow kostenstelleRow = null;

		public KostenstellenImport(Profil profil) : base(profil,true)
		{
			
		}

		/// <summary>
		/// Turns one record into one new Kostenstelle row. Each element must be a
		/// FeldinhaltUndIndex, or the foreach cast throws. ZielIndex picks the column and
		/// FeldInhalt supplies its text. Columns the record does not mention keep the new row's
		/// defaults. If any step throws, the row is not added, so a failing record leaves the table
		/// unchanged.
		/// </summary>
		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			kostenstelleRow = fibuDS.Kostenstelle.NewKostenstelleRow();
			try
			{
				// A field whose ZielIndex is at or past the column count is skipped without error.
				// With 5 columns, index 4 is written and index 5 is dropped.
				foreach (FeldinhaltUndIndex f in datensatz)
					if(fibuDS.Kostenstelle.Columns.Count >= f.ZielIndex+1)
					{
						string inhalt;
						// The branch is chosen by the short name of the column type. Only Decimal
						// and Int32 columns are normalised, and any other type gets the raw,
						// untrimmed text.
						if (fibuDS.Kostenstelle.Columns[f.ZielIndex].DataType.Name == "Decimal")
						{
							// Empty or unparsable amounts become zero, and the dot is turned into the
							// decimal comma before the check.
							inhalt = f.FeldInhalt.Trim().Replace('.',',');
							// The parse only validates. The text itself, not the parsed number, is
							// what gets written to the row.
							try{decimal.Parse(inhalt);}catch{inhalt = "0";}
						}
						else if (fibuDS.Kostenstelle.Columns[f.ZielIndex].DataType.Name == "Int32")
						{
							// Int32 text is first tried as a whole number. Text that is not one,
							// such as a fraction, falls through to the rounding below.
							inhalt = f.FeldInhalt.Trim().Replace('.',',');
							try{int.Parse(inhalt);}
							catch
							{
								try
								{
									// Rounds half away from zero: adding or subtracting 0.5, then
									// letting decimal.ToInt32 cut off the fraction, turns 2.5 into
									// 3.0 and then 3, 2.4 into 2.9 and then 2, and -2.5 into -3.0
									// and then -3.
									decimal d = decimal.Parse(inhalt);

									if (d < 0)
										d = d - (decimal)0.5;
									else
										d = d + (decimal)0.5;

									// A value outside Int32 range, such as 3000000000, makes
									// ToInt32 throw, and the catch below stores "0". Text that
									// decimal.Parse rejects ends there as well.
									inhalt = String.Empty + decimal.ToInt32(d);
								}
								catch{inhalt = "0";}

							}
						}
						else
							inhalt = f.FeldInhalt;
						
						// The value is assigned as a string, and the DataRow converts it to the
						// column's type on assignment. Text the column cannot convert throws here,
						// and the row is then never added.
						kostenstelleRow[f.ZielIndex] = inhalt;

					}
				// The row is added only after every field is set, so it enters the table complete.
				fibuDS.Kostenstelle.Rows.Add(kostenstelleRow);

				
			}
			catch(Exception ex)
			{
				throw;
			}
		}
		
		public override string Save()
		{
			try
			{
				// Passes the whole dataset, including every row gathered since the last Delete.
				// The returned string comes straight from ImportiereKostenstelle, and its
				// exceptions pass through unchanged.
				return FiBuImport.ImportiereKostenstelle(fibuDS);
			}
			catch(Exception ex)
			{
				throw;
			}
		}

		public override bool Delete()
		{
			try
			{
				// Removes the rows of the Kostenstelle table only; the dataset object stays in use
				// for the next batch. The method returns true whenever Clear completes.
				fibuDS.Kostenstelle.Clear();
			}
			catch(Exception ex)
			{
				throw;
			}
			return true;
		}
	}

    /// <summary>
    /// Uses the same record-to-row scheme as KostenstellenImport, but writes into the Sachkonto
    /// table of its own dataset and saves through ImportiereSachkonto.
    /// </summary>
    public class SachkontoImport : Basis
    {
        private Import.DataSetKlassen.FiBu.FiBuDataSet fibuDS =
            new Import.DataSetKlassen.FiBu.FiBuDataSet();
        private Import.DataSetKlassen.FiBu.FiBuDataSet.SachkontoRow sachkontoRow = null;

        public SachkontoImport(Profil profil)
            : base(profil, true)
        {

        }

        public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
        {
            // A new row comes from the table, so it has the Sachkonto columns and defaults, but it
            // is detached until the Add below.
            sachkontoRow = fibuDS.Sachkonto.NewSachkontoRow();
            try
            {
                foreach (FeldinhaltUndIndex f in datensatz)
                    if (fibuDS.Sachkonto.Columns.Count >= f.ZielIndex + 1)
                    {
                        string inhalt;
                        if (fibuDS.Sachkonto.Columns[f.ZielIndex].DataType.Name == "Decimal")
                        {
                            // Empty text is not checked first, but decimal.Parse rejects it, so an
                            // empty amount still ends up as "0".
                            inhalt = f.FeldInhalt.Trim().Replace('.', ',');
                            try { decimal.Parse(inhalt); }
                            catch { inhalt = "0"; }
                        }
                        else if (fibuDS.Sachkonto.Columns[f.ZielIndex].DataType.Name == "Int32")
                        {
                            inhalt = f.FeldInhalt.Trim().Replace('.', ',');
                            try { int.Parse(inhalt); }
                            catch
                            {
                                try
                                {
                                    // Example: with d = -7.5 the subtraction gives -8.0 and the
                                    // row gets "-8"; with d = 7.25 the addition gives 7.75, which
                                    // is cut to "7".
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

                        sachkontoRow[f.ZielIndex] = inhalt;

                    }
                // Rows pile up across calls, so Save sends every record passed in since the last
                // Delete.
                fibuDS.Sachkonto.Rows.Add(sachkontoRow);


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
                return FiBuImport.ImportiereSachkonto(fibuDS);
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
                // Clears only the Sachkonto rows, so a Save right after this passes an empty
                // table.
                fibuDS.Sachkonto.Clear();
            }
            catch (Exception ex)
            {
                throw;
            }
            return true;
        }
    }
    /// <summary>
    /// Handles the Steuerschlüssel table with the same conversion rules, saving through
    /// ImportiereSteuerschlüssel.
    /// </summary>
    public class SteuerschlüsselImport : Basis
    {
        private Import.DataSetKlassen.FiBu.FiBuDataSet fibuDS =new Import.DataSetKlassen.FiBu.FiBuDataSet();
        private Import.DataSetKlassen.FiBu.FiBuDataSet.SteuerschlüsselRow steuerschlüsselRow = null;

        public SteuerschlüsselImport(Profil profil)
            : base(profil, true)
        {

        }

        public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
        {
            steuerschlüsselRow = fibuDS.Steuerschlüssel.NewSteuerschlüsselRow();
            try
            {
                foreach (FeldinhaltUndIndex f in datensatz)
                    if (fibuDS.Steuerschlüssel.Columns.Count >= f.ZielIndex + 1)
                    {
                        string inhalt;
                        if (fibuDS.Steuerschlüssel.Columns[f.ZielIndex].DataType.Name == "Decimal")
                        {
                            // A rate such as "19.5" becomes "19,5"; unparsable text becomes zero.
                            inhalt = f.FeldInhalt.Trim().Replace('.', ',');
                            try { decimal.Parse(inhalt); }
                            catch { inhalt = "0"; }
                        }
                        else if (fibuDS.Steuerschlüssel.Columns[f.ZielIndex].DataType.Name == "Int32")
                        {
                            inhalt = f.FeldInhalt.Trim().Replace('.', ',');
                            // Whole-number text such as "7" passes this check and is stored as
                            // trimmed, with no rounding.
                            try { int.Parse(inhalt); }
                            catch
                            {
                                try
                                {
                                    decimal d = decimal.Parse(inhalt);

                                    if (d < 0)
                                        d = d - (decimal)0.5;
                                    else
                                        d = d + (decimal)0.5;

                                    // Concatenating with String.Empty turns the rounded integer
                                    // back into text for the row assignment.
                                    inhalt = String.Empty + decimal.ToInt32(d);
                                }
                                catch { inhalt = "0"; }

                            }
                        }
                        else
                            inhalt = f.FeldInhalt;

                        steuerschlüsselRow[f.ZielIndex] = inhalt;

                    }
                fibuDS.Steuerschlüssel.Rows.Add(steuerschlüsselRow);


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
                // Only this table is filled, but the whole dataset instance is what gets passed
                // on.
                return FiBuImport.ImportiereSteuerschlüssel(fibuDS);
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
                fibuDS.Steuerschlüssel.Clear();
            }
            catch (Exception ex)
            {
                throw;
            }
            return true;
        }
    }
    /// <summary>
    /// Handles the Zahlungsbedingung table with the same conversion rules, saving through
    /// ImportiereZahlungsbedingung.
    /// </summary>
    public class ZahlungsbedingungImport : Basis
    {
        private Import.DataSetKlassen.FiBu.FiBuDataSet fibuDS =
            new Import.DataSetKlassen.FiBu.FiBuDataSet();
        private Import.DataSetKlassen.FiBu.FiBuDataSet.ZahlungsbedingungRow zahlungsbedingungRow = null;

        public ZahlungsbedingungImport(Profil profil)
            : base(profil, true)
        {

        }

        public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
        {
            zahlungsbedingungRow = fibuDS.Zahlungsbedingung.NewZahlungsbedingungRow();
            try
            {
                foreach (FeldinhaltUndIndex f in datensatz)
                    if (fibuDS.Zahlungsbedingung.Columns.Count >= f.ZielIndex + 1)
                    {
                        string inhalt;
                        // The Decimal and Int32 checks use the column's schema type at the moment
                        // of the call, so each field is handled by the type of the column it
                        // targets.
                        if (fibuDS.Zahlungsbedingung.Columns[f.ZielIndex].DataType.Name == "Decimal")
                        {
                            inhalt = f.FeldInhalt.Trim().Replace('.', ',');
                            try { decimal.Parse(inhalt); }
                            catch { inhalt = "0"; }
                        }
                        else if (fibuDS.Zahlungsbedingung.Columns[f.ZielIndex].DataType.Name == "Int32")
                        {
                            inhalt = f.FeldInhalt.Trim().Replace('.', ',');
                            try { int.Parse(inhalt); }
                            catch
                            {
                                try
                                {
                                    // A value just under a half rounds down: d = 14.49 becomes
                                    // 14.99 and is stored as "14", while d = 14.5 becomes 15.0 and
                                    // is stored as "15".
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

                        zahlungsbedingungRow[f.ZielIndex] = inhalt;

                    }
                fibuDS.Zahlungsbedingung.Rows.Add(zahlungsbedingungRow);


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
                // The string that ImportiereZahlungsbedingung returns is passed back unchanged.
                return FiBuImport.ImportiereZahlungsbedingung(fibuDS);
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
                fibuDS.Zahlungsbedingung.Clear();
            }
            catch (Exception ex)
            {
                throw;
            }
            return true;
        }
    }
}
