/*
 * Moves each stock-managed goods variant whose article number contains none of 'LP_', 'bedr ' or
 * 'bedr.' onto the storage place of the location named 'Tower' as its default place, inside one
 * database transaction. Start finds that place and asks for confirmation, with an extra warning
 * while workstation licenses are in use. It then walks the matching variants, makes sure a storage
 * variant exists at that place, rewrites the default and bumps the base article's VersionHash.
 * Failures on single rows are counted instead of aborting. The changed rows are written once and
 * committed, and the counts are logged in finally.
 */
namespace WaWi.Artikel.Artikelstamm
{
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Forms;
    using DatabaseLibrary;
    using WaWi.Artikel.Lagerverwaltung;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.SpecialControls;
    using CallaTia;

    public class AlveRio_StdLager_Korrektur
    {
        public static void Start(IWin32Window Window)
        { 
            var DB = User.Current.Datenbankverbindung;
            // A result of 0 is read as "no such place", and the check below stops before any
            // confirmation or change.
            var StdLagerplatzID = Convert.ToInt32(DB.getScalar("SELECT LagerplatzID FROM lagerplatz lp JOIN lagerort lo ON lp.LagerortID=lo.LagerortID WHERE lo.aBez='Tower'"));

            if (StdLagerplatzID == 0)
            {
                MessageBox.Show(Window, "Es existiert kein 'Tower'-Lager.".Translate(), Sprachtools.S_Information, MessageBoxButtons.OK);
                return;
            }

            var LiensenListe = Lizenzen.GetUserList(LizenzTyp.Arbeitsplatz, User.Current.Datenbankverbindung.Database);

            // The warning appears only for a non-null, non-empty license list. No is the default
            // button and aborts; Yes falls through to the main confirmation.
            if(LiensenListe != null && LiensenListe.Count > 0 && MessageBox.Show(Window, "Es wurden noch aktive Lizenzen gefunden, es könnte somit zu späteren Problemen mit Artikeln kommen!\nMöchten sie trotzdem fortfahren?".Translate(), Sprachtools.S_Warnung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            if (MessageBox.Show(Window, "Möchten sie wirklich alle Artikel (ohne 'LP_', 'bedr ' oder 'bedr.' in Art.Bez.1) auf das Std.lager 'Tower' umstellen?".Translate(), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            var transaction = DB.BeginTransaction();
            var WW = new WarteWin("Bitte warten...".Translate());
            WW.Show();
            WW.Update();

            // These counters live outside try because finally logs them, so the log records the
            // progress reached even when the work was rolled back.
            var ArtikelUmstellungAnzahl = 0;
            var LagervarianteNeuAnzahl = 0;
            var FehlerVorhanden = 0;

            try
            {
                // Columns are VariantenID (0), DefaultLagerplatzID (1) and BasisartikelID (2). The
                // escaped underscore makes 'LP_' match literally rather than as a wildcard. IFNULL
                // puts variants without a default into the set and leaves out those already on the
                // Tower place. VariantenID is the key column that Update uses to write the rows
                // back.
                var GesuchteArtikel = new ZephirDataTable(DB, "varianten",
                                                          " SELECT v.VariantenID,v.DefaultLagerplatzID,b.BasisartikelID FROM varianten v " +
                                                          " JOIN basisartikel b ON v.BasisartikelID=b.BasisartikelID AND b.bBestandfuehrung=1" +
                                                          " WHERE b.eArtikelTyp=" + ((int)ArtikelTyp.Warenartikel).ToString() +
                                                          " AND v.aArtikelNummer NOT LIKE '%LP\\_%' " +
                                                          " AND v.aArtikelNummer NOT LIKE '%bedr %' " +
                                                          " AND v.aArtikelNummer NOT LIKE '%bedr.%' " +
                                                          " AND IFNULL(v.DefaultLagerplatzID,0)<>" + StdLagerplatzID.ToString(),
                                                          null,
                                                          new[] { "VariantenID" });

                GesuchteArtikel.First();
                while (!GesuchteArtikel.EOF)
                {
                    var ArtikelID = GesuchteArtikel.GetInt32(0);
                    // Yields 0 when this variant has no storage variant at the Tower place yet.
                    var AktuelleLagervariante = Convert.ToInt32(DB.getScalar("SELECT LagerVarianteID FROM lagervariante WHERE LagerplatzID=" + StdLagerplatzID.ToString() + " AND VariantenID=" + ArtikelID.ToString()));

                    try
                    {
                        if (AktuelleLagervariante == 0)
                        {
                            // The new-count rises whenever creation returns without an exception,
                            // even if it returned 0.
                            AktuelleLagervariante = LagerVariante.EnsureLagerVarianteExist(ArtikelID, StdLagerplatzID);
                            LagervarianteNeuAnzahl++;
                        }

                        // If no storage variant id is available, the row is left untouched and
                        // counted neither as converted nor as an error.
                        if (AktuelleLagervariante != 0)
                        {
                            // This changes only the in-memory row; it is written to the database
                            // by Update after the loop.
                            GesuchteArtikel[1] = StdLagerplatzID;
                            DB.nonquery("UPDATE basisartikel SET VersionHash=VersionHash+0x1000000 WHERE BasisartikelID=" + GesuchteArtikel.GetString(2));
                            ArtikelUmstellungAnzahl++;
                        }
                    }
                    catch (Exception EX)
                    {
                        // The error is traced and counted and the loop goes on with the next
                        // variant. Writes already made for this row stay in the transaction.
                        Trace.WriteLine(EX.Message);
                        FehlerVorhanden++;
                    }

                    GesuchteArtikel.Next();
                }

                // Must run before Commit so the rewritten defaults belong to the same transaction
                // as the VersionHash updates.
                GesuchteArtikel.Update(false);
                transaction.Commit();

                WW.Hide();

                MessageBox.Show(Window, "Die Umstellung wurde erfolgreich abgeschlossen.\n\n  Artikel: {0}\n  Standardlager: {1}\n  Fehler: {2}".Translate(ArtikelUmstellungAnzahl, LagervarianteNeuAnzahl, FehlerVorhanden), Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception EX)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }

                WW.Hide();

                MessageBox.Show(Window, "Bei der Umstellung ist ein Fehler aufgetreten:\n\n".Translate() + EX.Message, Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (WW != null)
                {
                    WW.Hide();
                    WW.Close();
                    WW.Dispose();
                }

                // Runs after both success and failure, so a rolled-back run still leaves a
                // maintenance entry with its counts.
                DB.nonquery(string.Format("INSERT INTO dbwartung SET Zeitpunkt=NOW(),eTyp=2,aBemerkung='Dienst: Std.lager Tower setzen (BA:{0},LV:{1},ER:{2})'", ArtikelUmstellungAnzahl, LagervarianteNeuAnzahl, FehlerVorhanden));
            }
        }
    }
}
