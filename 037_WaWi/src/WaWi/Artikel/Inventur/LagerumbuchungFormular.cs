/*
 * Moves every stocked single object from a source storage place to a different target place, and
 * can then repoint open purchase documents to the target. The two pickers drive UpdateButtons, so
 * the move button is enabled only when two distinct places are chosen. A click first asks for
 * confirmation, then Validierung checks for open inventories covering the source place's articles.
 * Umlagerung then books the move under a new inventory header of type Lagerbuchung, and an
 * optional Belegkorrektur runs afterwards. Each step runs in its own transaction on the shared
 * dbConn, and on an exception it rolls back and reports the error as a notification instead of
 * throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Dal;


using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

using Fenvito.Dal;
using Fenvito.Dal.Schema;

using WaWi.Artikel;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using FenvitoTastenBelegung = WindowsControlLibrary.Misc.ZephirTastenBelegung;
using FenvitoKeyActions = WindowsControlLibrary.Misc.ZephirKeyActions;

namespace WaWi.Artikel.Inventur
{
	/// <summary>
	/// Summary description for Lagerumbuchung.
	/// </summary>
	public class LagerumbuchungFormular : System.Windows.Forms.Form
    {
        #region Fields (5) 

        /// <summary>
        /// Taken from the current user in the constructor; it stays null when no user is logged on
        /// while the form is built.
        /// </summary>
        public DB_Connection dbConn;

        private IContainer components;

        private Button buClose;
        private Button buUmlagern;
        private LagerPicker ucLagerpickerZiel;
        private LagerPicker ucLagerpickerAusgang;
        /// <summary>
        /// Filled by Umlagerung with the source place's single objects and walked with the
        /// First/Next/EOF cursor.
        /// </summary>
        private FenvitoDataTable zdtLEOs;

        private ToolTip toolTip1;
        private FenvitoLabel label3;
        private FenvitoLabel fenvitoLabel2;
        #endregion Fields 

        #region Constructors (1) 

        public LagerumbuchungFormular()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Returning here skips the assignment below, so dbConn keeps its null default.
			if (User.Current == null) return;
			dbConn = User.Current.Datenbankverbindung; // Abspeichern der Datenbankverbindung
		} // public LagerumbuchungFormular()

        #endregion Constructors 

        #region Methods (9) 

        // Private Methods (7) 

        private void Belegkorrektur()
        {
            // Both pickers must hold a place; UpdateButtons guarantees this, because the only
            // caller is reached through the button it enables.
            int lagerplatzIDAusgang = this.ucLagerpickerAusgang.Lagerplatz.ID;
            int lagerplatzIDZiel = this.ucLagerpickerZiel.Lagerplatz.ID;

            ProgressDialogAsyncNew.Instance.StartProgressbar(null, "Führe Belegkorrektur durch...");

            try
            {
                // The reassignments, updates and delete below commit together, or the catch rolls
                // them back together.
                dbConn.BeginTransaction();

                // Picks planning rows on the source place whose purchase document has
                // bRechnungerhalten = 0, that is, no invoice received yet; each row is reloaded
                // and saved with the target place.
                string sql = "SELECT lagerplanungID, VariantenID FROM lagerplanung lp JOIN einkaufbeleg e ON lp.WaWiBelegID = e.BelegID AND e.bRechnungerhalten = 0 WHERE LagerplatzID = " + lagerplatzIDAusgang;
                int anzahlGeändert = 0;

                using (IDataReaderEx dr = dbConn.getResultReaderEx(sql))
                {
                    while (dr.Read())
                    {
                        Lagerplanung planung = new Lagerplanung(dr.GetInt32("lagerplanungID"));
                        planung.LagerPlatz = this.ucLagerpickerZiel.Lagerplatz;
                        planung.Save();
                        // The count only chooses between the singular and plural message.
                        anzahlGeändert++;
                    }
                }

                //Einkaufsbelege auf neuen Lagerplatz holen
                //NICHT die LagerplatzID ändern, wenn schon Einlagerungen erfolgt sind.
                dbConn.nonquery("UPDATE einkaufbeleg SET DefaultLagerplatzID = " + lagerplatzIDZiel + " WHERE bRechnungErhalten = 0 AND DefaultLagerplatzID =" + lagerplatzIDAusgang);
                // Objects and positions move only while fpMenge differs from fpInRechnung, so
                // fully invoiced positions keep the source place.
                dbConn.nonquery("UPDATE bestellungartikelobjekt bop  JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID = bop.BestellungArtikelPositionenID SET bop.LagerplatzID = " + lagerplatzIDZiel + " WHERE bap.fpMenge <> bap.fpInRechnung AND bop.LagerplatzID = " + lagerplatzIDAusgang);
                dbConn.nonquery("UPDATE einkaufartikelobjekt eop  JOIN einkaufartikelpositionen eap ON eap.EinkaufArtikelPositionenID = eop.EinkaufArtikelPositionenID SET eop.LagerplatzID = " + lagerplatzIDZiel + " WHERE eap.fpMenge <> eap.fpInRechnung AND eop.LagerplatzID = " + lagerplatzIDAusgang);
                dbConn.nonquery("UPDATE bestellungartikelpositionen SET LagerplatzID = " + lagerplatzIDZiel + " WHERE fpMenge <> fpInRechnung AND LagerplatzID =" + lagerplatzIDAusgang);
                dbConn.nonquery("UPDATE einkaufartikelpositionen SET LagerplatzID = " + lagerplatzIDZiel + " WHERE fpMenge <> fpInRechnung AND LagerplatzID =" + lagerplatzIDAusgang);

                // Veraltete Lagervarianten ohne Einzelobjekte und ohne andere veraltete Waren löschen
                dbConn.nonquery("DELETE FROM lagervariante "
                            + " WHERE lagerplatzid = " + lagerplatzIDAusgang
                            + " AND fpBestand = 0 AND bInventur = 0 AND fpBestellt = 0 AND fpVerfuegt = 0 AND fpInProduktion = 0 AND (fpReserviert = 0  OR fpReserviert IS NULL) AND (fpRetoureEK = 0  OR fpRetoureEK IS NULL) AND (fpRetoureVK = 0 OR fpRetoureVK IS NULL)");

                // Commit comes before the notification, so the message is shown only for changes
                // that were stored.
                dbConn.Commit();

                // Exactly one changed row gives the singular text; zero or several use the {0}
                // form, e.g. "Es wurden 0 Lagerplanung umgeplant."
                if (anzahlGeändert == 1)
                {
                    FenvitoEvents.Notification(Sprachtools.Translate("Es wurde eine Lagerplanung umgeplant."));
                }
                else
                {
                    FenvitoEvents.Notification(Sprachtools.Translate("Es wurden {0} Lagerplanung umgeplant.", anzahlGeändert));
                }
            }
            catch (Exception e)
            {
                // The exception is not rethrown, so the caller carries on as if the step had
                // finished.
                dbConn.Rollback();
                FenvitoEvents.Notification(e);
            }
            finally
            {
                // Runs on success and on failure, so the progress dialog never stays open.
                ProgressDialogAsyncNew.Instance.DisposeProgressbar();
            }
        } // Belegkorrektur()

        /// <summary>
        /// Books every positive single object of the source place onto the target place through one
        /// inventory header, then creates target LagerVariante objects for variants found only on
        /// the source place.
        /// </summary>
        private void Umlagerung()
        {
            ProgressDialogAsyncNew.Instance.StartProgressbar(null, "Führe Lagerbuchung durch...");

            int lagerplatzIDAusgang = this.ucLagerpickerAusgang.Lagerplatz.ID;
            int lagerplatzIDZiel = this.ucLagerpickerZiel.Lagerplatz.ID;

            // LagerEinzelobjekte holen, zu denen Ausgang gehört
            try
            {
                // Only objects on the source place with no FapID and a nonzero quantity are
                // loaded, ordered by variant.
                zdtLEOs = new FenvitoDataTable(dbConn, "SELECT LagerObjektID,fpMenge,VariantenID" +
                                                    " FROM lagereinzelobjekte" +
                                                    " WHERE FapID IS NULL AND fpMenge <> 0 AND LagerplatzID = " + lagerplatzIDAusgang +
                                                    " ORDER BY VariantenID,LagerplatzID");

                // Used only as a set of VariantenIDs; its Count is the number of distinct articles
                // moved.
                Dictionary<int, int> dictUmgelagerteArtikel = new Dictionary<int, int>();
                decimal fpUmgelagerteMenge = 0.0M;
                decimal fpAlteMenge = 0.0M;
                decimal fpNeueMenge = 0.0M;

                // The transaction starts after the table is loaded and covers the header, every
                // booking and the final status or delete.
                this.dbConn.BeginTransaction();

                Inventur inventurKopf = new Inventur(User.Current);
                inventurKopf.Art = Art.Lagerbuchung;
                inventurKopf.Status = StatusTyp.Laufend;
                inventurKopf.BearbeiterID = User.Current.UserID;
                inventurKopf.Bezeichnung = Sprachtools.Translate("Umbuchung per Dienst");
                // The running number must parse as an int; otherwise int.Parse throws and the
                // catch rolls everything back.
                inventurKopf.InventurNr = int.Parse(Laufnummer.GetLaufendeNummer("Inventur", Tables.Inventur, Tables.Inventur.aNummer));
                inventurKopf.start = this.dbConn.GetDateTime();
                inventurKopf.Save();

                this.zdtLEOs.First();
                while (! this.zdtLEOs.EOF)
                {
                    LagerEinzelobjekt leo = new LagerEinzelobjekt(zdtLEOs.GetInt32("LagerObjektID"));
                    // The whole quantity is transferred, so the old and new quantities passed to
                    // the booking both equal the object's current quantity.
                    leo.ÜberführungsMenge = leo.Menge;
                    fpAlteMenge = leo.Menge;
                    fpNeueMenge = leo.Menge;
                    ArrayList lph = new ArrayList(8);
                    LagerPlatz lpAlt = leo.Lagerplatz;
                    LagerPlatz lpNeu = LagerManager.GetLagerPlatz(lagerplatzIDZiel);
                    // Nine values: three zeros, then the source Lager, LagerBereich and Lagerplatz
                    // IDs, then the same three for the target; the list grows past its initial
                    // capacity of 8.
                    lph.AddRange(new int[] {0, 0, 0, lpAlt.Lager.ID, lpAlt.LagerBereich.ID, lpAlt.ID, lpNeu.Lager.ID, lpNeu.LagerBereich.ID, lpNeu.ID});

                    // The query excludes only zero quantities, so negative objects reach this
                    // test, are skipped and stay on the source place.
                    if (leo.ÜberführungsMenge > 0.0M)
                    {
                        fpUmgelagerteMenge += leo.ÜberführungsMenge;

                        if (! dictUmgelagerteArtikel.ContainsKey(leo.VariantenID))
                        {
                            // Nur zum Zählen
                            dictUmgelagerteArtikel.Add(leo.VariantenID, 0);
                        }

                        InventurLagerbuchung inventurlagerbuchung = new InventurLagerbuchung(inventurKopf, leo,
                            lph, leo.ÜberführungsMenge, fpAlteMenge, fpNeueMenge);
                        inventurlagerbuchung.Umbuchen(inventurKopf);
                    }

                    this.zdtLEOs.Next();
                }

                string meldung;
                // Example: three objects of two variants with positive quantities give Count 2;
                // the header is closed as Fertig with "Es wurden 2 Artikel umgelagert." With none
                // moved, the header is deleted so no empty Lagerbuchung remains.
                if (dictUmgelagerteArtikel.Count > 0)
                {
                    inventurKopf.abschluss = this.dbConn.GetDateTime();
                    inventurKopf.Status = StatusTyp.Fertig;
                    inventurKopf.Save();

                    if (dictUmgelagerteArtikel.Count == 1)
                    {
                        meldung = Sprachtools.Translate("Es wurden ein Artikel umgelagert.");
                    }
                    else
                    {
                        meldung = Sprachtools.Translate("Es wurden {0} Artikel umgelagert.", dictUmgelagerteArtikel.Count);
                    }
                }
                else
                {
                    inventurKopf.Delete(); 
          
                    meldung = Sprachtools.Translate("Es wurden KEINE Artikel umgelagert.");
                }

                // Jetzt noch die alten, leeren LagerVariantenen löschen..... (oder alle Werte auf Null setzen).
                // ==> geändert ==> HIER jetzt die LagerplatzID auf den neuen LP stellen wenn nur eine Menge vorhanden ist.

                string SQLVarianten = "SELECT lv.LagerVarianteID,lv.lagerplatzid FROM lagervariante lv WHERE lv.lagerplatzid = " + lagerplatzIDAusgang.ToString() + " OR lv.lagerplatzid = " + lagerplatzIDZiel.ToString()
                                            +      " GROUP BY lv.variantenid HAVING  COUNT(lv.variantenid) = 1 AND lv.lagerplatzID = "+ lagerplatzIDAusgang.ToString();

                // The query groups both places' variants by VariantenID and keeps those with a
                // single row on the source place. For each one, a LagerVariante is built for the
                // target place; the loop itself calls no Save.
                using (IDataReaderEx dr = this.dbConn.getResultReaderEx(SQLVarianten))
                {
                    while (dr.Read())
                    {
                        int lvAlt = dr.GetInt32("LagerVarianteID");

                        LagerVariante neueLV, alteLV;
                        alteLV = new LagerVariante(User.Current, lvAlt);
                        neueLV = new LagerVariante(alteLV.Artikel, ucLagerpickerZiel.Lagerplatz);
                    }
                }

                // The notification follows the commit, so it is shown only when the whole move was
                // stored.
                this.dbConn.Commit();
                FenvitoEvents.Notification(meldung);
            }
            catch (Exception e)
            {
                this.dbConn.Rollback();
                FenvitoEvents.Notification(e);
            }
            finally
            {
                ProgressDialogAsyncNew.Instance.DisposeProgressbar();
            }
        } // Umlagerung()

        /// <summary>
        /// Requiring two non-null, different places prevents a move onto the same place and
        /// protects the .ID reads in the other methods.
        /// </summary>
        private void UpdateButtons()
        {
            this.buUmlagern.Enabled =
                this.ucLagerpickerAusgang.Lagerplatz != null &&
                this.ucLagerpickerZiel.Lagerplatz != null &&
                this.ucLagerpickerAusgang.Lagerplatz.ID != this.ucLagerpickerZiel.Lagerplatz.ID;
        } // private void UpdateButtons()

        /// <summary>
        /// Finds the lowest and highest article number stocked on the source place and asks
        /// InventurAuswahl whether those articles already appear in open inventories for either
        /// place; a false result stops the move.
        /// </summary>
        private bool Validierung()
        {
            string artikelNummerVon = "";
            string artikelNummerBis = "";

            // IsAlpha chooses text or numeric ordering; with "(0 + x)" MySQL compares numerically,
            // so "9" sorts before "10", while a text sort puts "10" first.
            LaufnummerAlpha laufnummer = new LaufnummerAlpha(NummerTyp.Artikelnummer.ToString(), "varianten", "aArtikelnummer", null, false);

            string sqlVarianten = "SELECT v.aArtikelNummer FROM lagereinzelobjekte leo " +
                "JOIN varianten v ON leo.VariantenID = v.VariantenID " +
                "WHERE leo.LagerplatzID = " + this.ucLagerpickerAusgang.Lagerplatz.ID + " " +
                "GROUP BY v.aArtikelNummer ORDER BY " + (laufnummer.IsAlpha ? "v.aArtikelNummer" : "(0 + v.aArtikelNummer)") + " ASC";

            using (IDataReaderEx dr = this.dbConn.getResultReaderEx(sqlVarianten))
            {
                int zaehler = 0;
                // The first row sets Von and each later row overwrites Bis, so Bis ends as the
                // last, highest number in the chosen order.
                while (dr.Read())
                {
                    string artikelnummer = dr.GetString("aArtikelNummer");
                    if (zaehler == 0)
                    {
                        artikelNummerVon = artikelnummer;
                    }
                    else
                    {
                        artikelNummerBis = artikelnummer;
                    }
                    zaehler++;
                }
            }
            // With a single article, e.g. "4711", the range becomes 4711 to 4711; with no rows,
            // both bounds stay empty strings.
            if (!string.IsNullOrEmpty(artikelNummerVon) && string.IsNullOrEmpty(artikelNummerBis))
            {//Hat nur einen Artikel, dann sollen von und bis gleich sein
                artikelNummerBis = artikelNummerVon;
            }

            // The same range is tested against both the base article number and the article
            // number, so variants whose base article falls in range are matched too.
            string variantenwhere = " AND ("
                + (laufnummer.IsAlpha
                    ? "v.aBasisartikelArtikelnummer"
                    : "(0 + v.aBasisartikelArtikelnummer)")
                +
                " BETWEEN " + DbTools.ValueToDBValue(artikelNummerVon) + " AND " + DbTools.ValueToDBValue(artikelNummerBis) +
                " OR "
                + (laufnummer.IsAlpha ? "v.aArtikelNummer" : "(0 + v.aArtikelNummer)") +
                " BETWEEN " + DbTools.ValueToDBValue(artikelNummerVon) + " AND " + DbTools.ValueToDBValue(artikelNummerBis) + ") ";

            // Limits the inventory check to the source and target places.
            string lagerwhere = " AND lp.LagerplatzID IN(" + this.ucLagerpickerAusgang.Lagerplatz.ID + "," + this.ucLagerpickerZiel.Lagerplatz.ID + ")";

            //Prüfen ob evtl. Artikel in bereits eröffneten Inventuren vorhanden sind, die noch geprüft werden müssen
            return InventurModul.InventurAuswahl.ArtikelbereitsInInventurVorhanden("", "", false,
                "" /*text*/, "" /*linksnach rechts*/, variantenwhere, lagerwhere,
                false /*benutzereinstellungen*/,
                artikelNummerVon,
                artikelNummerBis);
        } // Validierung()

        private void buClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void buUmlagern_Click(object sender, System.EventArgs e)
        {
            // Answering No ends the click before anything is checked or changed.
            if (MessageBox.Show(this, Sprachtools.Translate("Bevor Sie die Umlagerung starten, sollten Sie eine komplette Datenbanksicherung durchführen." +
                                                            "\nMöchten Sie die Umlagerung wirklich durchführen?"),
                                        Sprachtools.S_Warnung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            if(Validierung() == false)
            {
                return;
            }

            // Umlagerung handles its own exceptions, so the follow-up question appears even after
            // a failed move.
            Umlagerung();

            if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die noch nicht vollständig in Rechnug überführten Belege ändern?"), 
                Sprachtools.S_Frage, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Belegkorrektur();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+Q opens the help jump-mark test and the configured help key opens the help
            // form; every other key returns false without calling the base implementation.
            if (keyData == (Keys.Q | Keys.Control))
            {
                HilfeToolkit.SprungMarkenTest(HandBuchTyp.Artikel, "LagerumbuchungFormular", "LagerumbuchungFormular");
                return true;
            }
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Hilfe))
            {
                HilfeToolkit.HilfeForm(this, HandBuchTyp.Artikel, "LagerumbuchungFormular");
                return true;
            }
            return false;
        } // protected override bool ProcessCmdKey(ref Message msg, Keys keyData)

        /// <summary>
        /// Both pickers share this re-check, so changing either one updates the move button.
        /// </summary>
        private void ucLagerpickerAusgang_AuswahlGeändert(object sender, System.EventArgs e)
        {
            this.UpdateButtons();
        }

        private void ucLagerpickerZiel_AuswahlGeändert(object sender, System.EventArgs e)
        {
            this.UpdateButtons();
        }

        #endregion Methods 

		protected override void Dispose( bool disposing )
		{
			if( disposing ) { if( components != null ) { components.Dispose(); } }
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaWi.Artikel.Inventur.LagerumbuchungFormular));
            this.buClose = new System.Windows.Forms.Button();
            this.buUmlagern = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.ucLagerpickerAusgang = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            this.ucLagerpickerZiel = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            this.SuspendLayout();
            // 
            // buClose
            // 
            this.buClose.Location = new System.Drawing.Point(245, 72);
            this.buClose.Name = "buClose";
            this.buClose.Size = new System.Drawing.Size(75, 23);
            this.buClose.TabIndex = 11;
            this.buClose.Text = "Beenden";
            this.toolTip1.SetToolTip(this.buClose, "Esc - Beenden");
            this.buClose.Click += new System.EventHandler(this.buClose_Click);
            // 
            // buUmlagern
            // 
            this.buUmlagern.Enabled = false;
            this.buUmlagern.Location = new System.Drawing.Point(327, 72);
            this.buUmlagern.Name = "buUmlagern";
            this.buUmlagern.Size = new System.Drawing.Size(74, 23);
            this.buUmlagern.TabIndex = 10;
            this.buUmlagern.Text = "Umlagern";
            this.toolTip1.SetToolTip(this.buUmlagern, "F4 - Umlagerung starten");
            this.buUmlagern.Click += new System.EventHandler(this.buUmlagern_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(126, 21);
            this.label3.TabIndex = 41;
            this.label3.Text = "Ziellager";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.Location = new System.Drawing.Point(12, 8);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(126, 21);
            this.fenvitoLabel2.TabIndex = 45;
            this.fenvitoLabel2.Text = "Ausgangslager";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucLagerpickerAusgang
            // 
            this.ucLagerpickerAusgang.LagerAuswahlAusInventur = false;
            this.ucLagerpickerAusgang.Location = new System.Drawing.Point(144, 8);
            this.ucLagerpickerAusgang.Name = "ucLagerpickerAusgang";
            this.ucLagerpickerAusgang.Size = new System.Drawing.Size(255, 21);
            this.ucLagerpickerAusgang.TabIndex = 43;
            this.ucLagerpickerAusgang.AuswahlGeändert += new System.EventHandler(this.ucLagerpickerAusgang_AuswahlGeändert);
            // 
            // ucLagerpickerZiel
            // 
            this.ucLagerpickerZiel.LagerAuswahlAusInventur = false;
            this.ucLagerpickerZiel.Location = new System.Drawing.Point(144, 40);
            this.ucLagerpickerZiel.Name = "ucLagerpickerZiel";
            this.ucLagerpickerZiel.Size = new System.Drawing.Size(255, 21);
            this.ucLagerpickerZiel.TabIndex = 39;
            this.ucLagerpickerZiel.AuswahlGeändert += new System.EventHandler(this.ucLagerpickerZiel_AuswahlGeändert);
            // 
            // LagerumbuchungFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(407, 103);
            this.Controls.Add(this.fenvitoLabel2);
            this.Controls.Add(this.ucLagerpickerAusgang);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ucLagerpickerZiel);
            this.Controls.Add(this.buUmlagern);
            this.Controls.Add(this.buClose);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "LagerumbuchungFormular";
            this.Text = "Lagerumbuchung mit automatischer Belegkorrektur";
            this.ResumeLayout(false);

		}
		#endregion
	} // public class LagerumbuchungFormular
} // namespace WaWi.Artikel.Inventur
