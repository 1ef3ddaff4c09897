/*
 * Imports rows of a PPSDataSet as PPS objects: operations (Arbeitsgang), machines, technologies
 * with their positions, and tools. Each public import method walks its table under a progress
 * dialog. It runs every row in its own transaction on the current user's connection and commits or
 * rolls back per row, so one bad row does not undo rows already committed. Every row is removed
 * from its table once handled, whether it succeeded or not. Failures go to a log file whose name
 * is returned, except for technologies, whose messages are thrown together at the end. Technology
 * positions look up operations already stored in the database, so operations must be imported
 * before the technologies that use them.
 */
using System;
using System.Windows.Forms;

using Import.DataSetKlassen.PPS;
using PPS.Planung.Technologien;
using PPS.Ressourcen.Werkzeug;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Planung.Technologien.PositionenUndCollections;

namespace Import.ImportFactorys.PPS
{
	/// <summary>
	/// Zusammenfassung für PPSImport.
	/// </summary>
	public class PPSImport
	{
		public PPSImport()
		{
		}


		/// <summary>
		/// Adds one position to the technology. It looks up the stored operation with the row's
		/// number and attaches the result of CopyForAuftrag. Where the row gives a number or
		/// description, it writes them onto that object and saves it, then registers the position
		/// with the technology's collection. Throws when no operation with that number exists,
		/// which makes the caller roll back the whole technology.
		/// </summary>
		private static void AppendTechPos( Technologie Tech , PPSDataSet.TechnologiePositionRow TechPosRow)
		{
			TechnologiePosition TechPos;
			global::PPS.Planung.Arbeitsgänge.Arbeitsgang NewAG;

			TechPos = new TechnologiePosition(Tech.Positioncollection , Tech);
			if((NewAG = FindOriginalAG(TechPosRow.Nummer)) == null)
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Gibt keinen AG mit der Nummer: {0}" , TechPosRow.Nummer));

			TechPos.Arbeitsgang								= NewAG.CopyForAuftrag();
			// Edit mode is entered before any field is changed and left only after Save.
			TechPos.Arbeitsgang.QueryEditmode();
			if(!TechPosRow.IsNummerNull())
				TechPos.Arbeitsgang.Nummer					= TechPosRow.Nummer;
			if(!TechPosRow.IsBezeichnungNull())
				TechPos.Arbeitsgang.Bezeichnung				= TechPosRow.Bezeichnung;
			TechPos.Arbeitsgang.Save();
			TechPos.Arbeitsgang.LeaveEditmode();

			// Positions are numbered in steps of ten from the collection's count at this moment,
			// e.g. a count of 3 gives 30.
			TechPos.PositionsNummer							= Tech.Positioncollection.Count*10;
			// The component ID refers to the object returned by CopyForAuftrag, not to the
			// looked-up operation.
			TechPos.KomponentID								= TechPos.Arbeitsgang.ID;
			
			if(!TechPosRow.IsMengeNull())
				TechPos.MengeVar							= TechPosRow.Menge;
			// The needed quantity is the position quantity times the operation's processing
			// quantity, e.g. Menge 4 with a processing quantity of 1 gives 4. When Menge is null,
			// MengeVar keeps the value the new position already holds.
			TechPos.BenötigteMenge							= TechPos.MengeVar*TechPos.Arbeitsgang.Bearbeitungsmenge;

			TechPos.CanEigenleistung                        = true;

			// The position becomes part of the technology only with this call.
			Tech.Positioncollection.UpdateSinglePosition(TechPos,true);
		}		
	
		/// <summary>
		/// Selects the ID of the operation with this number and kopieNummer 0 and loads it, or
		/// returns null when gettext returns null. Single quotes are doubled so the number stays
		/// inside the SQL string literal, and a null number is searched as an empty string.
		/// </summary>
		private static  global::PPS.Planung.Arbeitsgänge.Arbeitsgang FindOriginalAG(string Nummer)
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

			// Convert.ToInt32 throws if the returned text is not an integer.
			return new global::PPS.Planung.Arbeitsgänge.Arbeitsgang(Convert.ToInt32(result));
		}

		#region Import Functions


		/// <summary>
		/// Creates one operation per row of the Arbeitsgang table and returns the name of the log
		/// that lists the failed rows. For each row it sets number, status, unit and description,
		/// fills the time object and saves the Eigenleistung. It then optionally attaches a machine
		/// and a person as resources, stores a hash of the operation and commits. Any exception
		/// logs the row and rolls back that row's transaction.
		/// </summary>
		public static string ImportiereArbeitsgänge( PPSDataSet PPSDS )
		{
			global::PPS.Planung.Arbeitsgänge.Arbeitsgang Ag = null;
			Int32 Count		= PPSDS.Arbeitsgang.Rows.Count;
			Int32 j			= 0;
			// Collects one line per failed row and is closed by DateiAbschließen after the loop.
			Fehlerdatei FD	= new Fehlerdatei("Arbeitsgang.log");
            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3 PD = new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3();
			PD.SetMaximum(Count);
		
			PD.Show();
            // Paired with EndCacheEvents after the loop.
            WindowsControlLibrary.Misc.ZephirEvents.BeginCacheEvents();
			// Rows.Count is read again on each pass because the finally block removes the current
			// row and steps i back. So i is 0 on every pass, and the loop ends when the table is
			// empty.
			for(int i=0;i<PPSDS.Arbeitsgang.Rows.Count;i++)
			{
				PPSDataSet.ArbeitsgangRow Row = (PPSDataSet.ArbeitsgangRow)PPSDS.Arbeitsgang.Rows[i];
				// j is shown before it is incremented, so the first row displays 0 of Count.
				PD.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Arbeitsgänge erstellen: {0} von {1}" , j , 
					Count);
				
				PD.Increment(1);
				Ag = null;

				try
				{
					j++;
					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

					Ag = new global::PPS.Planung.Arbeitsgänge.Arbeitsgang();
					Ag.QueryEditmode();

					// A row with an empty number is rejected and ends in the catch block.
					if(Row.Nummer == "")
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie müssen eine Arbeitsgangnummer angeben!"));

					Ag.Nummer														= Row.Nummer;
					Ag.Status														= true;

					//--> Einheit festlegen
					WindowsControlLibrary.SpecialControls.Einheiten.Einheit Einheit;

					// The unit is first looked up by match code. Only if that fails does X map to
					// unit ID 32 and m² to unit ID 23; any other text rejects the row.
					if( (Einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByMatchCode(Row.Ausbringeinheit)) == null )
					{
						if(Row.Ausbringeinheit == "X"	)	Einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(32); // Stk
						else if (Row.Ausbringeinheit == "m²") Einheit =  WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(23); // m²
						else
							throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekannte Einheit! {0}" ,Row.Ausbringeinheit));
					}

					// The processing quantity is always 1 of the chosen unit.
					Ag.Bearbeitungsmenge											= new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(1.0M, Einheit);
					Ag.Bezeichnung													= Row.Bezeichnung;
					
					Ag.Eigenleistung.Zeitobjekt										= new global::PPS.Planung.Zeitobjekt();
					
					// Rüstzeit falls vorhanden
					if(!Row.IsTSNull())
						Ag.Eigenleistung.Zeitobjekt.TS								= new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(Row.TS , WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(12));

					// Labour and machine times are set only when both are present. A machine time
					// below the labour time is raised to it, e.g. Lohn 5 and Maschine 3 become 5
					// and 5.
					if(!Row.IsTP_LohnNull() && !Row.IsTP_MaschineNull())
					{
						if(Row.TP_Maschine < Row.TP_Lohn)
							Row.TP_Maschine = Row.TP_Lohn;

						Ag.Eigenleistung.Zeitobjekt.TPLohn							= new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(Row.TP_Lohn, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(12));
						Ag.Eigenleistung.Zeitobjekt.TPMasch							= new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(Row.TP_Maschine, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(12));

						// The factor is labour time over machine time in percent, truncated by the
						// cast, e.g. 2 over 3 gives 66. The zero check avoids dividing by zero.
						if(Row.TP_Maschine != 0)
							Ag.Eigenleistung.Zeitobjekt.FaktorLohnTS					= (Int32)((Ag.Eigenleistung.Zeitobjekt.TPLohn.Wert / Ag.Eigenleistung.Zeitobjekt.TPMasch.Wert) *100);
					}

					Ag.Eigenleistung.Modified										= true;
					// Saved before the resources below are built, since they are constructed with
					// its EigenleistungID.
					Ag.Eigenleistung.Save();

					// Maschine Case 2146
					global::PPS.Ressourcen.Maschinen.Maschine M = null;

					// If loading the machine throws, the exception is swallowed and M stays null.
					// The operation is then saved without a machine resource rather than failing
					// the row.
					try
					{
						if(!Row.IsMaschinennummerNull())
							M	= new global::PPS.Ressourcen.Maschinen.Maschine(Row.Maschinennummer);
					}
					catch(Exception)
					{
					}

					if( M != null)
					{
						// The machine is added as both Bearbeiter and Einrichter, and each cost
						// column is copied only when it is not null.
						global::PPS.Planung.Arbeitsgänge.EigenleistungRessourcen Ressource = new global::PPS.Planung.Arbeitsgänge.EigenleistungRessourcen(Ag , Ag.Eigenleistung.EigenleistungID);
						Ressource.Ressource											= M;
						if(!Row.IsMaschinenkosten_TS_pro_MinuteNull())
							Ressource.KostenTAmin									= Row.Maschinenkosten_TS_pro_Minute;

						if(!Row.IsMaschinenkosten_TP_pro_MinuteNull())
							Ressource.KostenTSminMasch								= Row.Maschinenkosten_TP_pro_Minute;

						if(!Row.IsMaschinenkosten_FixNull())
							Ressource.KostenFix										= Row.Maschinenkosten_Fix;

						Ressource.Bearbeiter										= true;
						Ressource.Einrichter										= true;
						Ressource.Save();
						Ag.Eigenleistung.AddEigenleistungRessource(Ressource);
					}

					// Personal Case 2146
					global::PPS.Ressourcen.Mitarbeiter.Arbeitskraft P = null;

					// As with the machine: the person is loaded by the personnel number prefixed
					// with p, and any failure to load leaves P null.
					try
					{
						if(!Row.IsPersonalnummerNull())
							P	= new global::PPS.Ressourcen.Mitarbeiter.Arbeitskraft("p" +Row.Personalnummer);
					}
					catch(Exception)
					{}

					if( P != null)
					{
						global::PPS.Planung.Arbeitsgänge.EigenleistungRessourcen Ressource = new global::PPS.Planung.Arbeitsgänge.EigenleistungRessourcen(Ag , Ag.Eigenleistung.EigenleistungID);
						Ressource.Ressource											= P;
						// The same labour cost per minute is written to both KostenTAmin and
						// KostenTSminLohn.
						if(!Row.IsLohnkosten_pro_MinuteNull())
							Ressource.KostenTAmin									= Row.Lohnkosten_pro_Minute;

						if(!Row.IsLohnkosten_pro_MinuteNull())
							Ressource.KostenTSminLohn								= Row.Lohnkosten_pro_Minute;

						Ressource.Bearbeiter										= true;
						Ressource.Einrichter										= true;
						Ressource.Save();
						Ag.Eigenleistung.AddEigenleistungRessource(Ressource);
					}

					// Marked modified and saved again after the resources have been added.
					Ag.Eigenleistung.Modified										= true;
					Ag.Eigenleistung.Save();

					// The hash is computed after all fields and resources are set, just before the
					// final save.
					Ag.AGHash														= global::PPS.Planung.Arbeitsgänge.Arbeitsgang.GetHashCodeAG( Ag );
					Ag.Save();

					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				}
				catch(Exception e)
				{
					// If building the message throws, for example because the row's number can't
					// be read, a line without the number is logged instead.
					try
					{
						FD.Hinzufügen(WindowsControlLibrary.Globalization.Sprachtools.Translate("Arbeitsgangnummer: ") + Row.Nummer+"|"+e.Message);
					}
					catch (Exception)
					{
						FD.Hinzufügen(WindowsControlLibrary.Globalization.Sprachtools.Translate("Arbeitsgangnummer nicht bekannt")+"|"+e.Message);
					}

					// Only this row's work is undone; rows committed earlier stay.
					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				}
				finally
				{
					// Ag is null only when the failure happened before it was created.
					if(Ag != null)
						Ag.LeaveEditmode();
						
					// Case 2146
					PPSDS.Arbeitsgang.Rows.RemoveAt(i);
					// Removing the row and stepping back keeps i on the next unhandled row. Failed
					// rows are removed as well, so they do not stay in the table.
					i--;
				}
			}

			if(PD!=null)
				PD.CloseDialog();

            WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents();

			FD.DateiAbschließen();
			// The same name that was passed to Fehlerdatei.
			return "Arbeitsgang.log";
		}


		/// <summary>
		/// Creates one machine per row of the Maschine table and returns the log file name, using
		/// the same per-row transaction, logging and row removal as the operation import. Costs,
		/// serial number and match code are copied only when their column is not null. A row with
		/// an empty machine number is rejected.
		/// </summary>
		public static string ImportiereMaschinen( PPSDataSet PPSDS )
		{
			global::PPS.Ressourcen.Maschinen.Maschine M = null;
			Int32 Count		= PPSDS.Maschine.Rows.Count;
			Int32 j			= 0;
			Fehlerdatei FD	= new Fehlerdatei("Maschine.log");
            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3 PD = new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3();
			PD.SetMaximum(Count);
		
			PD.Show();
            WindowsControlLibrary.Misc.ZephirEvents.BeginCacheEvents();
			for(int i=0;i<PPSDS.Maschine.Rows.Count;i++)
			{
				PD.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Maschine erstellen: {0} von {1}" , j , 
					Count);
				
				PD.Increment(1);
				j++;

				PPSDataSet.MaschineRow Row = (PPSDataSet.MaschineRow)PPSDS.Maschine.Rows[i];
				M = null;

				try
				{
					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				
					M = new global::PPS.Ressourcen.Maschinen.Maschine();
					M.QueryEditmode();

					if(Row.Maschinennummer == "")
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie müssen eine Maschinennummer angeben"));

					M.Nummer															= Row.Maschinennummer;
					M.Bezeichnung														= Row.Bezeichnung;

					if(!Row.IsKosten_TS_pro_MinuteNull())
						M.Kostenobjekt.KostenTS											= Row.Kosten_TS_pro_Minute;
					
					if(!Row.IsKosten_TP_pro_MinuteNull())
						M.Kostenobjekt.KostenTPMasch									= Row.Kosten_TP_pro_Minute;
					
					if(!Row.IsKosten_FixNull())
						M.Kostenobjekt.KostenFix										= Row.Kosten_Fix;

					if(!Row.Is_Serien_Nr_Null())
						M.SerienNummer													= Row._Serien_Nr_;
					
					if(!Row.IsMatchcodeNull())
						M.MatchCode														= Row.Matchcode;

					// The sub type is set equal to the machine's type.
					M.UnterTyp															= M.Typ;

					M.Save();

					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				}
				catch(Exception e)
				{
					try
					{
						FD.Hinzufügen(WindowsControlLibrary.Globalization.Sprachtools.Translate("Maschinennummer: ") + Row.Maschinennummer+"|"+e.Message);
					}
					catch (Exception)
					{
						FD.Hinzufügen( WindowsControlLibrary.Globalization.Sprachtools.Translate("Maschinennummer nicht bekannt")+"|"+e.Message);
					}

					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				}
				finally
				{
					if(M!=null)
						M.LeaveEditmode();

					// Case 2146
					PPSDS.Maschine.Rows.RemoveAt(i);
					i--;
				}
			}

			if(PD!=null)
				PD.CloseDialog();

            WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents();

			FD.DateiAbschließen();
			return "Maschine.log";
		}


		/// <summary>
		/// Creates one certified technology per row of the Technologie table, then adds its
		/// positions from the TechnologiePosition rows with the same technology number, in one
		/// transaction per technology. Instead of a log file, each failure is appended to one
		/// string. That string is thrown as a single ApplicationException after the loop, so the
		/// caller learns of failures only after every row has been tried.
		/// </summary>
		public static void ImportiereTechnologien( PPSDataSet PPSDS )
		{
			Technologie Tech		= null;
			// Stays null while no row fails, which is what the check at the end tests.
			string Exceptions		= null;
			Int32 Count				= PPSDS.Technologie.Rows.Count;
			Int32 j					= 0;
            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3 PD = new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3();
			PD.SetMaximum(Count);
		
			PD.Show();
            WindowsControlLibrary.Misc.ZephirEvents.BeginCacheEvents();
			for(int i=0;i<PPSDS.Technologie.Rows.Count;i++)
			{
				PPSDataSet.TechnologieRow Row = (PPSDataSet.TechnologieRow)PPSDS.Technologie.Rows[i];

				PD.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Technologien erstellen: {0} von {1}" , j , 
					Count);
				
				PD.Increment(1);
				j++;
				Tech = null;

				try
				{
					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

					Tech = new Technologie(true);
					Tech.QueryEditmode();

					Tech.Nummer															= Row.Technologienummer;
					
					if(!Row.IsBezeichnungNull())
						Tech.Bezeichnung												= Row.Bezeichnung;

					// With a unit, the lot size defaults to 1 and the unit is resolved by match
					// code first. Failing that: case-insensitive X or PAAR, exact m², or SATZ,
					// which rejects the row; any other text falls back to unit ID 32. PAAR sets 2
					// of unit ID 32 whatever value is given, e.g. value 5 with PAAR gives 2.
					// Without a unit, the given value or 1 is used in unit ID 32.
					if(!Row.IsLosgröße_EinheitNull())
					{
						WindowsControlLibrary.SpecialControls.Einheiten.Einheit Einheit;
						decimal Menge													= !Row.IsLosgröße_WertNull() ? Row.Losgröße_Wert : 1.0M;
					
						if( (Einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByMatchCode(Row.Losgröße_Einheit)) == null )
						{
							if(Row.Losgröße_Einheit.ToUpper() == "X")		Einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(32); // Stk
							else if (Row.Losgröße_Einheit.ToUpper() == "PAAR")
							{
								Einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(32); // Stk
								Menge	= 2.0M;
							}
							else if (Row.Losgröße_Einheit == "m²") Einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(23); // m²
				
							else if (Row.Losgröße_Einheit.ToUpper() == "SATZ")
								throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekannte Einheit! {0} --> {1}" ,Row.Technologienummer ,Row.Losgröße_Einheit));
							else																			Einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(32); // Stk

						}
						
						Tech.Losgröße													= new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(Menge, Einheit);
					}
					else if(!Row.IsLosgröße_WertNull())
						Tech.Losgröße													= new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(Row.Losgröße_Wert, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(32)); // Stk
					else
						Tech.Losgröße													= new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(1.0M, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(32)); // Stk

					Tech.Bearbeiter														= WindowsControlLibrary.Benutzerverwaltung.User.Current;
					// Every imported technology is marked Zertifiziert and assigned to the current
					// user.
					Tech.Status															= global::PPS.Enumerations.TechnologieStatus.Zertifiziert;

					if(!Row.IsBemerkungNull())
						Tech.BeschreibungRTF											= WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot(Row.Bemerkung);

					// Saved before ImportTechPos adds the positions. A failing position throws and
					// rolls back this technology's transaction as well.
					Tech.Save();

					ImportTechPos(Tech , PPSDS);

					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				}
				catch(Exception e)
				{
					// Each message ends with a newline, so the final exception text has one line
					// per failed technology.
					Exceptions															+= WindowsControlLibrary.Globalization.Sprachtools.Translate("Technologienummer: ") + Row.Technologienummer+"|"+e.Message+"\n";
					try
					{
						// The partly created technology is deleted before the rollback. A failure
						// to delete only raises a notification carrying the original error
						// message.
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
					PPSDS.Technologie.Rows.RemoveAt(i);
					// As in the other imports, the row is removed whatever the outcome, so i stays
					// at 0.
					i--;
				}
			}

			if(PD!=null)
				PD.CloseDialog();

            WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents();

			// Thrown only after the dialog is closed and cached events are ended.
			if(Exceptions != null)
				throw new ApplicationException(Exceptions);
		}


		/// <summary>
		/// Creates one tool per row of the Werkzeug table and returns the log file name, using the
		/// same per-row transaction, logging and row removal. A row with an empty Bezeichnung is
		/// rejected.
		/// </summary>
		public static string ImportiereWerkzeuge( PPSDataSet PPSDS )
		{
			global::PPS.Ressourcen.Werkzeug.Werkzeug W = null;
			Int32 Count		= PPSDS.Werkzeug.Rows.Count;
			Int32 j			= 0;
			Fehlerdatei FD	= new Fehlerdatei("Werkzeug.log");
            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3 PD = new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3();
			PD.SetMaximum(Count);
		
			PD.Show();
            WindowsControlLibrary.Misc.ZephirEvents.BeginCacheEvents();
			for(int i=0;i<PPSDS.Werkzeug.Rows.Count;i++)
			{
				PD.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Werkzeug erstellen: {0} von {1}" , j , 
					Count);
				
				PD.Increment(1);
				j++;

				PPSDataSet.WerkzeugRow Row = (PPSDataSet.WerkzeugRow)PPSDS.Werkzeug.Rows[i];
				W = null;

				try
				{
					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
					W = new global::PPS.Ressourcen.Werkzeug.Werkzeug();
					W.QueryEditmode();

					if(Row.Bezeichnung == "")
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie müssen eine Werkzeugnummer angeben!"));

					W.Nummer															= Row.Werkzeugnummer;
					W.Bezeichnung														= Row.Bezeichnung;

					if(!Row.IsKostenNull())
					{
						// The single cost value is used for both KostenTS and KostenTPMasch.
						W.Kostenobjekt.KostenTS											= Row.Kosten;
						W.Kostenobjekt.KostenTPMasch									= Row.Kosten;
					}

					// The note is passed through ConvertToRtfIfNot before it is stored as RTF.
					if(!Row.IsNotizNull())
						W.BeschreibungRTF												= WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot(Row.Notiz);

					W.Save();

					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				}
				catch(Exception e)
				{
					try
					{
						FD.Hinzufügen(WindowsControlLibrary.Globalization.Sprachtools.Translate("Werkzeugnummer")+": "+Row.Werkzeugnummer+"|"+e.Message);
					}
					catch(Exception) 
					{
						FD.Hinzufügen(WindowsControlLibrary.Globalization.Sprachtools.Translate("Werkzeugnummer nicht bekannt")+"|"+e.Message);

					}
					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				}		
				finally
				{
					if(W!=null)
						W.LeaveEditmode();

					// Case 2146
					PPSDS.Werkzeug.Rows.RemoveAt(i);
					i--;
				}
			}

			if(PD!=null)
				PD.CloseDialog();

            WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents();

			FD.DateiAbschließen();
			return "Werkzeug.log";
		}

		#endregion Import Functions

		#region Import Subs
		/// <summary>
		/// Scans every TechnologiePosition row and appends those whose technology number equals
		/// Tech.Nummer, in table order, which sets their position numbers. Rows without a
		/// technology number are skipped. Position rows are not removed, so the whole table is
		/// scanned again for each technology.
		/// </summary>
		private static void ImportTechPos(Technologie Tech , PPSDataSet PPSDS)
		{
			// Import der Technologiepositionen
			foreach(PPSDataSet.TechnologiePositionRow row in PPSDS.TechnologiePosition.Rows)
			{
				if(!row.IsTechnologienummerNull() && row.Technologienummer == Tech.Nummer)
				{
					AppendTechPos(Tech , row);
				}
			}
		}
		#endregion

	}
}
