/*
 * Creates a Werkzeug record for each row of the dataset's Werkzeug table. Each row is saved in its
 * own transaction, so a failing row is reported and rolled back while the loop moves on to the
 * next row. The outer finally closes the progress dialog and ends the event caching begun before
 * the loop, even if the loop itself throws.
 */
using PPS.Ressourcen.Werkzeug;
using Import.DataSetKlassen.PPS;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace Import.ImportFactorys.PPS
{
  public class WerkzeugImport
  {
    public static void ImportWerkzeug(WerkzeugDataSet WZDS)
    {
      WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3 ProgDiag = new ProgressDialog3();
      ProgDiag.SetMaximum(WZDS.Werkzeug.Rows.Count);
      ProgDiag.Show();
      WindowsControlLibrary.Misc.ZephirEvents.BeginCacheEvents();
      try
      {
      for (int i = 0; i < WZDS.Werkzeug.Rows.Count; i++)
      {
        // The text uses the zero-based index, so for 3 rows it shows 0, 1 and 2 of 3.
        ProgDiag.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Werkzeug erstellen: {0} von {1}", i, WZDS.Werkzeug.Rows.Count);
        ProgDiag.Increment(1);
        WerkzeugDataSet.WerkzeugRow werkzeugRow = (WerkzeugDataSet.WerkzeugRow) WZDS.Werkzeug.Rows[i];
        global::PPS.Ressourcen.Werkzeug.Werkzeug werkzeug = null;
        try
        {
          WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
          werkzeug = new global::PPS.Ressourcen.Werkzeug.Werkzeug();
          werkzeug.QueryEditmode();
          werkzeug.Nummer = werkzeugRow.Nummer;
          werkzeug.Bezeichnung = werkzeugRow.Bezeichnung;
          // The row's single cost value is written to both cost fields.
          werkzeug.Kostenobjekt.KostenTS = werkzeugRow.Kosten;
          werkzeug.Kostenobjekt.KostenTPMasch = werkzeugRow.Kosten;
          werkzeug.BeschreibungRTF = WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot(werkzeugRow.Notiz);
          werkzeug.Save();
          WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
        }
        catch (System.Exception e)
        {
          WindowsControlLibrary.Misc.ZephirEvents.Notification(e);
          WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
        }
        finally
        {
          // werkzeug stays null if the constructor throws. Edit mode is left after either the
          // commit or the rollback.
          werkzeug?.LeaveEditmode();
        }
      }
      }
      finally
      {
        ProgDiag?.CloseDialog(false);
        WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents(null);
      }
    }
  }
}
