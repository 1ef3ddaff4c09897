/*
 * Creates one Arbeitsgang record for each row of the Arbeitsgang table of an ArbeitsgangDataSet.
 * Each record gets its Eigenleistung time values and, where they can be found, a machine and a
 * worker as Eigenleistung resources. Each row runs in its own database transaction, so a failing
 * row is rolled back and reported through ZephirEvents.Notification while the loop goes on with
 * the next row. A progress dialog counts the rows, and ZephirEvents caches events from before the
 * loop until the outer finally ends the cache and closes the dialog.
 */
using System;
using Import.DataSetKlassen.PPS;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using ArbeitsgangGlobal = PPS.Planung.Arbeitsgänge.Arbeitsgang;
using ZeitobjektGlobalType = PPS.Planung.Zeitobjekt;

namespace Import.ImportFactorys.PPS
{
    public class ArbeitsgangImport
    {
        /// <summary>
        /// Rows are read by index and never removed, so the dataset still holds every row after the
        /// import; TP_Maschine may be written back into a row (see below).
        /// </summary>
        public static void  ImportAG(ArbeitsgangDataSet  AGDS)
        {
            ProgressDialog3  pd = new ProgressDialog3();
            pd.SetMaximum(AGDS.Arbeitsgang.Rows.Count); ;
            pd .Show();
            ZephirEvents.BeginCacheEvents();
            try
            {
            for (int  i = 0;  i < AGDS.Arbeitsgang.Rows.Count; i++)
            {
                ArbeitsgangDataSet.ArbeitsgangRow  AGRow = (ArbeitsgangDataSet.ArbeitsgangRow ) AGDS.Arbeitsgang.Rows[i];
                // The shown position is the zero-based index, so the first row reads 0 of N.
                pd.Text = Sprachtools.Translate ("Arbeitsgänge erstellen: {0} von {1}", new object[] {i, AGDS.Arbeitsgang.Rows.Count});
                pd.Increment(1);
                ArbeitsgangGlobal ArG = null;
                try
                {
                    // The transaction starts before the Arbeitsgang is built, so everything saved
                    // for this row (Eigenleistung, resources and Arbeitsgang) commits or rolls
                    // back together.
                    User.Current.Datenbankverbindung.BeginTransaction();
                    ArG = new ArbeitsgangGlobal();
                    ArG.Nummer = AGRow.Nummer;
                    ArG.Status = true;
                    Einheit  WEW = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByMatchCode(AGRow.Ausbringeinheit);
                    // When the matchcode finds no unit, "X" or an empty string maps to fixed unit
                    // ID 32 and "m²" maps to ID 23; any other value throws, which rolls back this
                    // row.
                    if (WEW == null)
                    {
                        if (AGRow.Ausbringeinheit == "X" || AGRow.Ausbringeinheit == "")
                            WEW = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(32);
                        else if (AGRow.Ausbringeinheit == "m²")
                            WEW = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(23);
                        else
                            throw  new ApplicationException (Sprachtools.Translate ("Unbekannte Einheit! {0}", new object[] {AGRow.Ausbringeinheit}));
                    }
                    ArG.Bearbeitungsmenge = new WertEinheit(1.0m, WEW);
                    if ( !AGRow.IsBezeichnungNull())
                        ArG.Bezeichnung = AGRow.Bezeichnung;


                    ArG.Eigenleistung.Zeitobjekt = new ZeitobjektGlobalType();
                    if ( !AGRow.IsTSNull())
                        ArG.Eigenleistung.Zeitobjekt.TS = new WertEinheit(AGRow.TS, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(12));
                    // The process times are set only when both columns have values; if either is
                    // missing, none of TPLohn, TPMasch or the factor is set.
                    if ( !AGRow.IsTP_LohnNull() &&  !AGRow.IsTP_MaschineNull())
                    {
                        // Keeps machine time at least as large as labour time, so the factor below
                        // never exceeds 100; the raised value is also written into the dataset
                        // row.
                        if (AGRow.TP_Maschine < AGRow.TP_Lohn)
                            AGRow.TP_Maschine = AGRow.TP_Lohn;
                        ArG.Eigenleistung.Zeitobjekt.TPLohn = new WertEinheit(AGRow.TP_Lohn, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(12));
                        ArG.Eigenleistung.Zeitobjekt.TPMasch = new WertEinheit(AGRow.TP_Maschine, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(12));
                        // The factor is labour time as a truncated percentage of machine time. For
                        // example, TP_Lohn 30 and TP_Maschine 40 give 30 / 40 * 100 = 75, while
                        // TP_Lohn 50 with TP_Maschine 20 first raises machine time to 50 and gives
                        // 100. The zero check skips the division when both are 0.
                        if (AGRow.TP_Maschine != 0)
                            ArG.Eigenleistung.Zeitobjekt.FaktorLohnTS = (int)(ArG.Eigenleistung.Zeitobjekt.TPLohn.Wert / ArG.Eigenleistung.Zeitobjekt.TPMasch.Wert * 100);
                    }
                    ArG.Eigenleistung.Modified = true;
                    // The Eigenleistung is saved before the resource objects below are built from
                    // its EigenleistungID.
                    ArG.Eigenleistung.Save();

                    // Ressource finden:
                    Maschine  Masch = null;
                    // Any error while looking up the machine is swallowed, so an unknown
                    // Maschinennummer just leaves the Arbeitsgang without a machine resource.
                    try
                    {
                        if ( !AGRow.IsMaschinennummerNull())
                            Masch = new Maschine(AGRow.Maschinennummer);
                    }
                    catch
                    {
                    }
                    if (Masch != null)
                    {
                        EigenleistungRessourcen  EigenRes = new EigenleistungRessourcen(ArG, ArG.Eigenleistung.EigenleistungID);
                        EigenRes.Ressource = Masch;
                        if ( !AGRow .Is_Maschinenkosten_TS__minNull())
                            EigenRes.KostenTAmin = AGRow._Maschinenkosten_TS__min;
                        if ( !AGRow.Is_Maschinenkosten_TP__minNull())
                            EigenRes.KostenTSminMasch = AGRow._Maschinenkosten_TP__min;
                        if ( !AGRow.IsMaschinenkosten_FixNull())
                            EigenRes.KostenFix = AGRow.Maschinenkosten_Fix;
                        EigenRes.Bearbeiter = true;
                        EigenRes.Einrichter = true;
                        EigenRes.Save();
                        ArG.Eigenleistung.AddEigenleistungRessource(EigenRes);
                    }

                    Arbeitskraft  AK = null;
                    try
                    {
                        // The worker is looked up by the Personalnummer with a "p" prefix, so 17
                        // becomes "p17"; lookup errors are swallowed as for the machine.
                        if ( !AGRow.IsPersonalnummerNull())
                            AK = new Arbeitskraft("p" + AGRow.Personalnummer);
                    }
                    catch
                    {
                    }
                    if (AK != null)
                    {
                        EigenleistungRessourcen  AKRes = new EigenleistungRessourcen(ArG, ArG.Eigenleistung.EigenleistungID);
                        AKRes.Ressource = AK;
                        if ( !AGRow.Is_Lohnkosten__minNull())
                            AKRes.KostenTAmin = AGRow._Lohnkosten__min;
                        if ( !AGRow.Is_Lohnkosten__minNull())
                            AKRes.KostenTSminLohn = AGRow._Lohnkosten__min;
                        AKRes.Bearbeiter = true;
                        AKRes.Einrichter = true;
                        AKRes.Save();
                        ArG.Eigenleistung.AddEigenleistungRessource(AKRes);
                    }

                    // Saved again once the resources have been added to it.
                    ArG.Eigenleistung.Modified = true;
                    ArG.Eigenleistung.Save();
                    // The hash is computed after all fields and resources are set, just before the
                    // final save of the Arbeitsgang.
                    ArG.AGHash = ArbeitsgangGlobal.GetHashCodeAG(ArG);
                    ArG.Save();
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception fehler)
                {
                    ZephirEvents.Notification(fehler);
                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    // Runs on both success and failure, so the Arbeitsgang leaves edit mode even
                    // after a rollback.
                    if (ArG != null )
                        ArG.LeaveEditmode();
                }
            }
            }
            finally
            {
                pd?.CloseDialog(false);
                ZephirEvents.EndCacheEvents(null);
            }
        }
    }
}
