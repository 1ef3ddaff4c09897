/*
 * Collects records into the Arbeitsgang table of a private production dataset and hands the
 * dataset to PPSImport.ImportiereArbeitsgänge on Save. Each call to DatensatzAnDataTableÜbergeben
 * builds one row from the record's fields, normalising Decimal and Int32 text, and appends it.
 * Rows accumulate until Delete clears the table.
 */
using System;
using System.Collections;
using Benutzerimport.Base;
using Import.ImportFactorys.PPS;
using Import.DataSetKlassen.PPS;

namespace Benutzerimport.Importklassen
{
	public class StammArbeitsgängeImportieren : Basis
	{
	    private Import.DataSetKlassen.PPS.PPSDataSet ppsDS =
	        new Import.DataSetKlassen.PPS.PPSDataSet();

		public StammArbeitsgängeImportieren(Profil profil):base(profil,true)
		{
			
		}

	    /// <summary>
	    /// The row being filled in the current call. A fresh one replaces it at the start of every
	    /// call.
	    /// </summary>
	    private Import.DataSetKlassen.PPS.PPSDataSet.ArbeitsgangRow arbeitsgangRow = null;
		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			arbeitsgangRow = ppsDS.Arbeitsgang.NewArbeitsgangRow();
			try
			{
			    // Fields aimed at a column index at or past the column count are skipped.
			    foreach (FeldinhaltUndIndex f in datensatz)
					if (ppsDS.Arbeitsgang.Columns.Count >= f.ZielIndex+1)
					{
						string inhalt;
						if (ppsDS.Arbeitsgang.Columns[f.ZielIndex].DataType.Name == "Decimal")
						{
							// An empty or unparsable field becomes "0"; the dot becomes a comma
							// for a comma-decimal culture.
							inhalt = f.FeldInhalt.Trim().Replace('.',',');
							try{decimal.Parse(inhalt);}catch{inhalt = "0";}
						}
						else if (ppsDS.Arbeitsgang.Columns[f.ZielIndex].DataType.Name == "Int32")
						{
							// The dot is left as it is here, so "12.0" reaches int.Parse
							// unchanged.
							inhalt = f.FeldInhalt.Trim();
							// Anything int.Parse rejects, including "", "1,5" or a value past
							// Int32 range, is stored as "0" here with no rounding.
							try{int.Parse(inhalt);}catch{inhalt = "0";}
						}
						else
							inhalt = f.FeldInhalt;
						
						arbeitsgangRow[f.ZielIndex] = inhalt;
					}
				// The row is added only after all fields are assigned. A conversion error in any
				// field keeps the whole record out of the table.
				ppsDS.Arbeitsgang.Rows.Add(arbeitsgangRow);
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
				// Sends every Arbeitsgang row gathered since the last Delete.
				return PPSImport.ImportiereArbeitsgänge(ppsDS);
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
				ppsDS.Arbeitsgang.Clear();
			}
			catch(Exception ex)
			{
				throw;
			}
			return true;
		}
	}
}
