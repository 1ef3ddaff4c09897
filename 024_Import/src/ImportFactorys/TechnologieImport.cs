/*
 * Imports technologies from a dataset into planning objects, opening one database transaction per
 * row while a progress dialog is shown and events are cached. ImportTech builds and saves each
 * technology and maps its lot-size unit. It then calls ImportTechPos, which passes each position
 * row with the same technology number to AppendTechPos. AppendTechPos copies an existing operation
 * that FindOriginalAG looks up by number. Any exception within a row rolls that row back and moves
 * on to the next. Every row is removed from the table in the finally block, whether it succeeded
 * or failed.
 */
using System;

using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;

using Import.DataSetKlassen;

namespace Import.ImportFactorys
{
	public class TechnologieImport
	{
        public static void ImportTech (Import.DataSetKlassen.PPS.TechnologieDataSet techDS)
        {
            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3 diag = new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3();
            // The maximum is taken from the starting count, because the loop removes rows from the
            // table as it goes.
            diag.SetMaximum(techDS.Technologie.Rows.Count);
            diag.Show();
            WindowsControlLibrary.Misc.ZephirEvents.BeginCacheEvents();
            // The count is read again on every pass. The finally block removes row i and
            // decrements i, so each pass works on row 0. For example, with 3 rows, i goes 0, then
            // -1, then back to 0 with 2 rows left, until the table is empty.
            for(int i = 0; i < techDS.Technologie.Rows.Count; i++)
            {
                Import.DataSetKlassen.PPS.TechnologieDataSet.TechnologieRow techRow = (Import.DataSetKlassen.PPS.TechnologieDataSet.TechnologieRow) techDS.Technologie.Rows[i];
                diag.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate( "Technologien erstellen: {0} von {1}", i, techDS.Technologie.Rows.Count );
                diag.Increment(1);
                PPS.Planung.Technologien.Technologie tech = null;
                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();
                    tech = new PPS.Planung.Technologien.Technologie(true);
                    tech.QueryEditmode();
                    tech.Nummer = techRow.Nummer;
                    tech.Bezeichnung = techRow.Bezeichnung;
                    WindowsControlLibrary.SpecialControls.Einheiten.Einheit einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByMatchCode(techRow.LosgroesseEinheit);
                    // The lot size defaults to 1. Only the PAAR fallback below changes it.
                    decimal losgroesse = 1.0M;
                    // These fallbacks apply only when the unit's match code is not found in the
                    // unit table.
                    if(einheit == null)
                    {
                        if(techRow.LosgroesseEinheit.ToUpper() == "X")
                        {
                            einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID( 32 );
                        }
                        else if(techRow.LosgroesseEinheit.ToUpper() == "PAAR")
                        {
                            einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID( 32 );
                            losgroesse = 2.0M;
                        }
                        else if(techRow.LosgroesseEinheit == "m²")
                        {
                            einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID( 23 );
                        }
                        else if(techRow.LosgroesseEinheit.ToUpper() == "SATZ")
                        {
                            // Throwing here sends the row to the catch block, so the technology is
                            // rolled back and skipped.
                            throw new ApplicationException( WindowsControlLibrary.Globalization.Sprachtools.Translate( "Unbekannte Einheit! {0} --> {1}", techRow.Nummer, techRow.LosgroesseEinheit ) );
                        }
                        else
                        {
                            // Any other unrecognised unit gets the same unit ID as "X".
                            einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID( 32 );
                        }
                    }
                    tech.Losgröße = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(losgroesse, einheit);
                    tech.Bearbeiter = User.Current;
                    tech.Status = PPS.Enumerations.TechnologieStatus.Zertifiziert;
                    tech.BeschreibungRTF = WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot( techRow.Bemerkung );
                    tech.Save();
                    // Positions are added after the technology is saved and inside the same
                    // transaction. If an operation is missing, the whole technology rolls back.
                    ImportTechPos( tech, techDS );
                    User.Current.Datenbankverbindung.Commit();
                }
                catch( Exception ex )
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification( ex );

                    try
                    {
                        // A delete is attempted before the rollback. If the delete fails, that is
                        // only reported, using the message of the original exception.
                        tech.Delete();
                    }
                    catch( Exception )
                    {
                        WindowsControlLibrary.Misc.ZephirEvents.Notification( WindowsControlLibrary.Globalization.Sprachtools.Translate( "Fehler beím Löschen einer TEchnologie: {0}", ex.Message ) );
                    }

                    User.Current.Datenbankverbindung.Rollback();
                    // The finally block still runs after continue, so the failed row is also
                    // removed.
                    continue;
                }
                finally
                {
                    if( tech != null )
                    {
                        tech.LeaveEditmode();
                    }
                    // Removing the row and then decrementing i keeps the next pass on index 0.
                    techDS.Technologie.Rows.RemoveAt( i );
                    i--;
                }
            }
            if(diag != null)
            {
                diag.CloseDialog( false );
            }
            WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents( null );
        }

        private static void ImportTechPos (PPS.Planung.Technologien.Technologie tech, Import.DataSetKlassen.PPS.TechnologieDataSet techDS)
        {
            foreach(Import.DataSetKlassen.PPS.TechnologieDataSet.TechnologiePositionRow techPosRow in techDS.TechnologiePosition.Rows)
            {
                // All position rows are scanned for every technology, and they are matched on
                // technology number.
                if(techPosRow.TechnologieNummer == tech.Nummer)
                {
                    AppendTechPos( tech, techPosRow );
                }
            }
        }

        private static void AppendTechPos(PPS.Planung.Technologien.Technologie tech, Import.DataSetKlassen.PPS.TechnologieDataSet.TechnologiePositionRow techPosRow)
        {
            // The position is created against the technology's position collection. It is added to
            // that collection by UpdateSinglePosition at the end.
            PPS.Planung.Technologien.TechnologiePosition techPos = new PPS.Planung.Technologien.TechnologiePosition( tech.Positioncollection, tech);
            PPS.Planung.Arbeitsgänge.Arbeitsgang ag = FindOriginalAG(techPosRow.Nummer);
            if( ag == null )
            {
                throw new ApplicationException( WindowsControlLibrary.Globalization.Sprachtools.Translate( "Gibt keinen AG mit der Nummer: {0}", techPosRow.Nummer ) );
            }

            techPos.Arbeitsgang = ag.CopyForAuftrag();
            techPos.Arbeitsgang.QueryEditmode();
            techPos.Arbeitsgang.Nummer = techPosRow.Nummer;
            techPos.Arbeitsgang.Bezeichnung = techPosRow.Bezeichnung;
            techPos.Arbeitsgang.Save();
            techPos.Arbeitsgang.LeaveEditmode();
            // The position number is ten times the collection's current count, so a collection of
            // 3 gives 30.
            techPos.PositionsNummer = tech.Positioncollection.Count * 10;
            techPos.KomponentID = techPos.Arbeitsgang.ID;
            techPos.MengeVar = techPosRow.Menge;
            // The required quantity is the variable quantity times the operation's processing
            // quantity, so 2 and 5 give 10.
            techPos.BenötigteMenge = techPos.MengeVar * techPos.Arbeitsgang.Bearbeitungsmenge;
            techPos.CanEigenleistung = true;
            tech.Positioncollection.UpdateSinglePosition( techPos, true );
        }

        private static PPS.Planung.Arbeitsgänge.Arbeitsgang FindOriginalAG(string nummer)
        {
            string sql = "";
            sql += "SELECT arbeitsGangID ";
            sql += "FROM arbeitsgang ";
            // A null number is treated as empty, and single quotes are doubled so the value stays
            // inside the SQL literal.
            sql += "WHERE aArbeitsGangNummer = '" + ( nummer ?? "" ).Replace( "'", "''" ) + "' ";
            // Only operations with kopieNummer 0 are matched.
            sql += "AND kopieNummer = 0";
            
            string id = User.Current.Datenbankverbindung.gettext( sql, new DatabaseLibrary.Parameter[0] );
            // A null result means no matching operation was found. AppendTechPos turns that into
            // an exception.
            if(id == null)
            {
                return null;
            }
            return new PPS.Planung.Arbeitsgänge.Arbeitsgang( Convert.ToInt32( id ) );
        }
	}

}
