/*
 * Creates one PPS machine per row of a MaschineDataSet, copying number, name, cost values, match
 * code and serial number, while a progress dialog counts the rows. Each row is saved in its own
 * database transaction. A row that fails is reported and rolled back, and the loop moves on to the
 * next row. Event caching and the dialog are closed in the outer finally, even when the loop ends
 * early.
 */
using Import.ImportFactorys;
using Import.DataSetKlassen.PPS;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Ressourcen;
using WindowsControlLibrary.Globalization;

namespace Import.ImportFactorys.PPS
{
    public class MaschineImport
    {
        public static void ImportMaschine(MaschineDataSet MADS)
        {
            ProgressDialog3 PD3 =
            new ProgressDialog3();
            PD3.SetMaximum(MADS.Maschine.Rows.Count);
            PD3.Show();
            // Caching started here is ended only in the outer finally, so an exception anywhere
            // still ends it.
            ZephirEvents.BeginCacheEvents();
            try
            {
            for (Int32 i = 0; i < MADS.Maschine.Rows.Count; i++)
            {
                // The counter i is zero-based, so with 3 rows the text shows 0, 1 and 2 of 3.
                PD3.Text = Sprachtools.Translate("Maschine erstellen: {0} von {1}", i, MADS.Maschine.Rows.Count);
                PD3.Increment(1);
                MaschineDataSet.MaschineRow Maschine = MADS.Maschine[i];
                global::PPS.Ressourcen.Maschinen.Maschine M = null;
                try
                {
                    // A per-row transaction means a failing row undoes only its own changes.
                    User.Current.Datenbankverbindung.BeginTransaction();
                    M = new global::PPS.Ressourcen.Maschinen.Maschine();
                    M.QueryEditmode();
                    M.Nummer = Maschine.Nummer;
                    M.Bezeichnung = Maschine.Bezeichnung;
                    M.Kostenobjekt.KostenTS = Maschine._Kosten_Bearbeiten__TMP_;
                    M.Kostenobjekt.KostenTPMasch = Maschine._Kosten_Rüsten__TS__;
                    M.Kostenobjekt.KostenFix = Maschine.Fixe_Kosten;
                    M.MatchCode = Maschine.Matchcode;
                    M.SerienNummer = Maschine.Seriennummer;
                    // UnterTyp is taken from the new machine's own Typ, not from the imported row.
                    M.UnterTyp = M.Typ;
                 // if we don't throw we should be save to commit
                    M.Save();
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception e)
                {
                    // if we throw we should be save to just show an notification
                    ZephirEvents.Notification(e);
                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    // allways exec
                    if (M != null)
                    {
                        // M is still null only when the constructor threw, so edit mode is left
                        // after either commit or rollback.
                        M.LeaveEditmode();
                    }
                }
            }
            }
            finally
            {
            if (PD3 != null)
            {
                PD3.CloseDialog(false);
            }
            ZephirEvents.EndCacheEvents(null);
            }
        }
    }
}
