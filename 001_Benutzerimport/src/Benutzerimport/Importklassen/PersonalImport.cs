/*
 * Gathers imported field values into rows of a PersonalDataSet and passes the whole set to the
 * personal import factory on Save. Each call to DatensatzAnDataTableÜbergeben builds one row from
 * FeldinhaltUndIndex items and converts the text for Decimal and Int32 columns. Delete clears the
 * rows collected so far.
 */
using System;
using System.Collections;
using Benutzerimport.Base;
using Import.ImportFactorys.Personal;
using Import.DataSetKlassen.Personal;
namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// PersonalImport
	/// </summary>
	public class PersonalImport : Basis
	{
		#region ...Variablen...
		private PersonalDataSet personalDS = new PersonalDataSet();
		private PersonalDataSet.PersonalRow personalRow;
		#endregion

		#region ...Constructor...
		/// <param name="profil"></param>
		public PersonalImport(Profil profil) : base(profil,true)
		{
		}
		#endregion

		#region ... public override methoden...
		/// <param name="datensatz"></param>			
		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
            personalRow = personalDS.Personal.NewPersonalRow();
			
			try
			{
				foreach(FeldinhaltUndIndex feldqellindex_feldinhalt in datensatz)
				{
					// Items whose ZielIndex lies beyond the last column are skipped.
					if(personalDS.Personal.Columns.Count >= feldqellindex_feldinhalt.ZielIndex + 1)
					{
						string temp;
						if (personalDS.Personal.Columns[feldqellindex_feldinhalt.ZielIndex].DataType.Name == "Decimal") 
						{
							// Dots become commas, and a "0" goes before the digits, so empty text
							// becomes "0", "12.5" becomes "012,5" and "-.5" becomes "-0,5"; text
							// that still fails to parse is stored as "0".
							string inhalt = feldqellindex_feldinhalt.FeldInhalt.Trim().Replace('.',',');
							temp = inhalt.StartsWith("-") ? "-0" + inhalt.Substring(1) : "0" + inhalt;
							try
							{
								decimal.Parse(temp);
							}
							catch
							{
								temp = "0";
							}
						}
						else if (personalDS.Personal.Columns[feldqellindex_feldinhalt.ZielIndex].DataType.Name == "Int32")
						{
							string inhalt = feldqellindex_feldinhalt.FeldInhalt.Trim().Replace('.',',');
							temp = inhalt.StartsWith("-") ? "-0" + inhalt.Substring(1) : "0" + inhalt;
							try
							{
								int.Parse(temp);
							}
							catch
							{
								// A non-integer is rounded half away from zero before truncation:
								// "2,6" gives 2.6 + 0.5 = 3.1, which becomes 3, and "-2,5" gives
								// -3.
								try
								{
									decimal d = decimal.Parse(temp);
									if (d < 0) d = d - 0.5M;
										else d = d + 0.5M;
									temp = "" + decimal.ToInt32(d);
								}
								catch
								{
									temp = "0";
								}
							}
						}
						else temp = feldqellindex_feldinhalt.FeldInhalt;

						personalRow[feldqellindex_feldinhalt.ZielIndex] = temp;
					}
				}

				// The row is added only after every field has been assigned; an exception leaves
				// it out of the table.
				personalDS.Personal.Rows.Add(personalRow);
				
			}
			catch(Exception)
			{
				throw;
			}
		}
		/// <returns></returns>
		public override string Save()
		{
			try
			{
				return Import.ImportFactorys.Personal.PersonalImport.ImportPersonal(personalDS);
			}
			catch(Exception)
			{
				throw;
			}
		}
		#endregion

		#region ...public override Löschmethoden...
		/// <returns></returns>
		public override bool Delete()
		{
            try
            {
                // Removes all collected rows, so a following Save has nothing left from earlier
                // records.
                personalDS.Personal.Clear();
            }
            catch(Exception)
            {
                throw;
            }
            return true;
        }
        #endregion

    }
}
