/*
 * Collects records into the Werkzeug table of a private production dataset and hands the dataset
 * to PPSImport.ImportiereWerkzeuge on Save. Each call builds one row from the record's fields and
 * appends it. Numeric text is padded with a leading "0" before its parse check, and Delete clears
 * the table for the next batch.
 */
using System;
using System.Collections;
using Benutzerimport.Base;
using Import.ImportFactorys.PPS;
using Import.DataSetKlassen.PPS;

namespace Benutzerimport.Importklassen
{
	public class WerkzeugImport : Basis
	{
	    private Import.DataSetKlassen.PPS.PPSDataSet ppsDS =
	        new Import.DataSetKlassen.PPS.PPSDataSet();
	    private Import.DataSetKlassen.PPS.PPSDataSet.WerkzeugRow werkzeugRow = null;

	    public WerkzeugImport(Profil profil):base(profil,true)
		{
			
		}

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			werkzeugRow = ppsDS.Werkzeug.NewWerkzeugRow();
			try
			{

				foreach (FeldinhaltUndIndex f in datensatz)
					if (ppsDS.Werkzeug.Columns.Count >= f.ZielIndex+1)
					{
						string inhalt;
						if (ppsDS.Werkzeug.Columns[f.ZielIndex].DataType.Name == "Decimal")
						{
							inhalt = f.FeldInhalt.Trim().Replace('.',',');
							// Prefixing "0" turns empty text into "0" and ",5" into "0,5". Text
							// that starts with a minus sign is left alone.
							if (!inhalt.StartsWith("-")) inhalt = "0" + inhalt;
							try{decimal.Parse(inhalt);}catch{inhalt = "0";}
						}
						else if (ppsDS.Werkzeug.Columns[f.ZielIndex].DataType.Name == "Int32")
						{
							inhalt = f.FeldInhalt.Trim();
							// There is no dot replacement or rounding here: "1.5" becomes "01.5",
							// int.Parse rejects it, and "0" is stored. "7" becomes "07", which
							// parses as 7.
							if (!inhalt.StartsWith("-")) inhalt = "0" + inhalt;
							try{int.Parse(inhalt);}catch{inhalt = "0";}
						}
						else
							inhalt = f.FeldInhalt;
						
						// The padded text, not the parsed number, is what gets assigned.
						werkzeugRow[f.ZielIndex] = inhalt;
					}
				ppsDS.Werkzeug.Rows.Add(werkzeugRow);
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
				// Sends every Werkzeug row gathered since the last Delete.
				return PPSImport.ImportiereWerkzeuge(ppsDS);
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
				ppsDS.Werkzeug.Clear();
				// Returns true right after Clear. Any exception from Clear is rethrown.
				return true;
			}
			catch(Exception ex)
			{
				throw;
			}
		}
	}
}
