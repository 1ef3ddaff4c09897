/*
 * Imports technologies from a TechnologieDataSet. For each Technologie row it creates a certified
 * technology with lot size, description and remark and saves it. It then adds a position for every
 * TechnologiePosition row with the same number, each position holding a copy of a stored operation
 * found by its number. Each technology runs in its own transaction on the current user's
 * connection and is rolled back on any error, which is reported as a notification at once. Every
 * row is removed from the table once handled. Row values are copied directly, without checking
 * columns for null.
 */
using System;

using Import.DataSetKlassen.PPS;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien;
using TechnologieDataSet = Import.DataSetKlassen.PPS.TechnologieDataSet;


namespace Import.ImportFactorys.PPS
{
	/// <summary>
	/// Zusammenfassung für TechnolgieImport.
	/// </summary>
	public class TechnologieImport
	{
		public TechnologieImport()
		{
		}

		/// <summary>
		/// Builds one position as in PPSImport, but copies number, description and quantity from
		/// the row unconditionally. Throws when FindOriginalAG finds no operation, which rolls back
		/// the technology in ImportTech.
		/// </summary>
		private static void AppendTechPos( Technologie Tech , TechnologieDataSet.TechnologiePositionRow TechPosRow)
		{
			TechnologiePosition											TechPos;
			global::PPS.Planung.Arbeitsgänge.Arbeitsgang				NewAG;

			TechPos														= new TechnologiePosition(Tech.Positioncollection , Tech);
			
			if( (NewAG = FindOriginalAG(TechPosRow.Nummer)) == null)
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Gibt keinen AG mit der Nummer: {0}" , TechPosRow.Nummer));
			
			TechPos.Arbeitsgang											= NewAG.CopyForAuftrag();
			TechPos.Arbeitsgang.QueryEditmode();
			TechPos.Arbeitsgang.Nummer									= TechPosRow.Nummer;
			TechPos.Arbeitsgang.Bezeichnung								= TechPosRow.Bezeichnung;
			TechPos.Arbeitsgang.Save();
			TechPos.Arbeitsgang.LeaveEditmode();
			
			// Position numbers run in steps of ten from the collection count at this moment, e.g.
			// a count of 2 gives 20.
			TechPos.PositionsNummer										= Tech.Positioncollection.Count*10;
			TechPos.KomponentID											= TechPos.Arbeitsgang.ID;
			TechPos.MengeVar											= TechPosRow.Menge;
			// The needed quantity is the row quantity times the operation's processing quantity.
			TechPos.BenötigteMenge										= TechPos.MengeVar*TechPos.Arbeitsgang.Bearbeitungsmenge;
			TechPos.CanEigenleistung									= true;
			
			Tech.Positioncollection.UpdateSinglePosition(TechPos , true);
		}

		/// <summary>
		/// Selects the operation with this number and kopieNummer 0 and loads it by the returned
		/// ID, or returns null when gettext returns null. Single quotes in the number are doubled
		/// for the SQL literal.
		/// </summary>
		private static global::PPS.Planung.Arbeitsgänge.Arbeitsgang FindOriginalAG(string Nummer)
		{
			string SelectString;
			string result;

			SelectString  = "";
			SelectString += "SELECT arbeitsGangID ";
			SelectString += "FROM arbeitsgang ";
			SelectString += "WHERE aArbeitsGangNummer = '" +(Nummer ?? "").Replace("'", "''")+ "' ";
			SelectString += "AND kopieNummer = 0";

			if((result = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(SelectString)) == null)
				return null;

			return new global::PPS.Planung.Arbeitsgänge.Arbeitsgang(Convert.ToInt32(result));
		}

		#region Import Functions
		/// <summary>
		/// Processes the Technologie table row by row until it is empty, with one transaction per
		/// technology. Errors are shown through ZephirEvents.Notification as they happen. Nothing
		/// is returned or thrown afterwards, so the caller can't tell from the result whether any
		/// row failed.
		/// </summary>
		public static void ImportTech( TechnologieDataSet TechDS )
		{
			Technologie Tech				= null;
            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3 PD = new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3();
			PD.SetMaximum(TechDS.Technologie.Rows.Count);
			int Anzahl						= TechDS.Technologie.Rows.Count;

			PD.Show();
            WindowsControlLibrary.Misc.ZephirEvents.BeginCacheEvents();
			for(int i=0;i<TechDS.Technologie.Rows.Count;i++)
			{
				TechnologieDataSet.TechnologieRow Row	= (TechnologieDataSet.TechnologieRow)TechDS.Technologie.Rows[i];

				// Rows already handled are counted as the starting count minus the rows left, e.g.
				// 10 rows with 7 left shows 3 of 10.
				PD.Text									= WindowsControlLibrary.Globalization.Sprachtools.Translate("Technologien erstellen: {0} von {1}" , Anzahl - TechDS.Technologie.Rows.Count , Anzahl);
				PD.Increment(1);
				Tech									= null;

				try
				{
					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

					Tech												= new Technologie(true);
					Tech.QueryEditmode();

					Tech.Nummer											= Row.Nummer;
					Tech.Bezeichnung									= Row.Bezeichnung;

					// Einheit abfragen
					WindowsControlLibrary.SpecialControls.Einheiten.Einheit Einheit;
					decimal Menge											= 1.0M;

					// The unit is resolved by match code first, then by case-insensitive X, PAAR
					// (2 of unit ID 32), exact m², and SATZ, which rejects the row. Any other text
					// falls back to unit ID 32. Otherwise the amount is always 1.
					if( (Einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByMatchCode(Row.Losgröße_Einheit)) == null )
					{
						if(Row.Losgröße_Einheit.ToUpper() == "X")		Einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(32); // Stk
						else if (Row.Losgröße_Einheit.ToUpper() == "PAAR")
						{
							Einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(32); // Stk
							Menge = 2.0M;
						}
						else if (Row.Losgröße_Einheit == "m²") Einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(23); // m²
						else if (Row.Losgröße_Einheit.ToUpper() == "SATZ")
							throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekannte Einheit! {0} --> {1}" , Row.Nummer , Row.Losgröße_Einheit));
						else
							Einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(32); // Stk
					}
					
					Tech.Losgröße										= new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(Menge , Einheit);

					Tech.Bearbeiter										= WindowsControlLibrary.Benutzerverwaltung.User.Current;
					Tech.Status											= global::PPS.Enumerations.TechnologieStatus.Zertifiziert;
					Tech.BeschreibungRTF								= WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot(Row.Bemerkung);

					Tech.Save();

					ImportTechPos(Tech , TechDS);

					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				}
				catch(Exception e)
				{
					// The error is reported before cleanup, so it is shown even if deleting the
					// technology also fails.
					WindowsControlLibrary.Misc.ZephirEvents.Notification(e);
					try
					{
						Tech.Delete();
					}
					catch(Exception)
					{
						WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Löschen einer Technologie: {0}" , e.Message));
					}

					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				}
				finally
				{
					if(Tech!=null)
						Tech.LeaveEditmode();

					// Case 2146
					TechDS.Technologie.Rows.RemoveAt(i);
					// The row is removed whether it succeeded or not, keeping i at 0 so the loop
					// ends when the table is empty.
					i--;
				}
			}

			if(PD!=null)
				PD.CloseDialog();

            WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents();
		}
		#endregion Import Functions

		#region Import Subs
		/// <summary>
		/// Appends, in table order, every position row whose technology number equals Tech.Nummer.
		/// Position rows are left in the table.
		/// </summary>
		private static void ImportTechPos(Technologie Tech , TechnologieDataSet TechDS)
		{
			// Import der Technologiepositionen
			foreach(TechnologieDataSet.TechnologiePositionRow row in TechDS.TechnologiePosition.Rows)
			{
				if(row.Technologienummer == Tech.Nummer)
				{
					AppendTechPos(Tech , row);
				}
			}
	    }
		#endregion

	}
}
