/*
 * Windows Forms panel that builds a production-order report from filters for customer, article, a
 * delivery-date range and a critical span in days, and shows the result in a list view. Every
 * action works on the one FABericht field. It is null when no report is loaded, IsNew until the
 * report is saved, and saved after that. BerichtErstellen is the shared path: Laden calls it in
 * Lade mode, Aktualisieren in Aktualisiere mode, and the parameterless override in Erzeuge mode.
 * It reads the filter controls, fills the report, fills the list and enables the host form's
 * toolbar buttons. Neu, Laden and LeereMaskeLaden first offer to save an unsaved report.
 */
using System;
using System.Windows.Forms;
using WaWi.Berichtsgenerator.SpezialBerichte;
using System.Collections.Generic;
using DatabaseLibrary;
using System.Data;
using System.Collections;
using WaWi.Geschäftspartner;
using WaWi.Artikel.Artikelstamm;
using System.Threading;
using Logistik;
using Globalization = WindowsControlLibrary.Globalization;
using Strukturen = WindowsControlLibrary.Strukturen;


namespace PPS.Berichte
{
	/// <summary>
	/// Zusammenfassung für FertigungsauftragPanel.
	/// </summary>
	public class BerichtFertigungsauftragPanel : BerichtPanel
	{
        ArrayList addedColumn = new ArrayList();
        /// <summary>
        /// Holds the level-2 Arbeitsgang structures, keyed by StrukturID. AGKategorien refills it,
        /// and it is handed to FülleListView for every row. Two structures with the same StrukturID
        /// would make Add throw ArgumentException.
        /// </summary>
        Dictionary<int, Strukturen.Struktur> agkategorien = new Dictionary<int, Strukturen.Struktur>();
        /// <summary>
        /// Critical span in days, read from dtKritisch on each build and passed to FülleListView
        /// and to the report. The designer sets the control's minimum to 0.
        /// </summary>
        private int zeitspanne;
        private GroupBox gbFilter;
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dateBis;
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dateVon;
        private WindowsControlLibrary.BaseControls.ZephirLabel laBis;
        private ArtikelPicker ucArtikel;
        private KundenPicker ucKunden;
        private GroupBox gbFAÜbersicht;
        private GroupBox gbLiefertermin;
        private WindowsControlLibrary.BaseControls.ZephirLabel laVon;
        private GroupBox gbArtikel;
        private GroupBox gbKunde;
        private BerichtAuftrag FABericht;
        private GroupBox gbKritisch;
        private WindowsControlLibrary.BaseControls.ZephirLabel laTage;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox dtKritisch;
        private AuftragübersichtListView auftragübersichtListView1;
        /// <summary>
        /// True when any filter (customer, article, from-date or to-date) is set. It is passed to
        /// FertigungsaufträgeInfos.
        /// </summary>
        private bool suchInBelegen = false;

		private System.ComponentModel.IContainer components = null;
		public BerichtFertigungsauftragPanel() : base()
		{
            // Without a logged-in user the constructor returns before InitializeComponent, so the
            // panel has no child controls.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            InitializeComponent();

            dtKritisch.Value = 0;

            // The structure list is fetched for the current user, so the categories are loaded
            // only after the user check above.
            AGKategorien();

            // Set Date-Time picker date format from the current culture
            string strDatumsformat = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;
            // Replaces the designer's fixed "dd.MM.yyyy" with the thread culture's short date
            // pattern, for example "M/d/yyyy" under en-US.
            dateBis.CustomFormat = strDatumsformat;
            dateVon.CustomFormat = strDatumsformat;
        }

        private Dictionary<int, Strukturen.Struktur> AGKategorien()
        {
            //AGKategorien ermitteln
            List<Strukturen.Struktur> farbKategorien = Strukturen.Struktur.GetListe(WindowsControlLibrary.Benutzerverwaltung.User.Current, Strukturen.StrukturTyp.Arbeitsgang);
            // Clearing first keeps repeated calls from adding the same keys twice, which would
            // throw.
            agkategorien.Clear();
            foreach (Strukturen.Struktur farbK in farbKategorien)
            {
                if (farbK.Level == 2)
                {
                    agkategorien.Add(farbK.StrukturID, farbK);
                }
            }
            return agkategorien;
        }

        public Dictionary<int, Strukturen.Struktur> Kategorien
        {
            get { return agkategorien; }
        }

        /// <summary>
        /// Der Typ des speziellen Berichts
        /// </summary>
        public override SpezialBerichtTyp SpezialBerichtTyp
        {
            get { return SpezialBerichtTyp.FertigungsaufträgeBericht; }
        }

        /// <summary>
        /// Löscht die Maske und erzeugt einen neuen Bericht
        /// </summary>
        public override void Neu()
        {
            // Only a report that exists and is still unsaved triggers the prompt. A loaded or
            // already saved report is discarded silently.
            if (FABericht != null && FABericht.IsNew)
            {
                DialogResult result = MessageBox.Show(this.FindForm(), Globalization.Sprachtools.Translate("Der Bericht wurde noch nicht gespeichert.\nSoll er jetzt gespeichert werden?"),
                    Globalization.Sprachtools.S_Warnung, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                if (result == DialogResult.Cancel)
                    return;

                if (result == DialogResult.Yes)
                {
                    Speichern();
                    // Speichern can end without saving, through the user cancelling the name
                    // dialog or through an error. The report is then still IsNew, and the mask is
                    // left untouched so no data is lost.
                    if (FABericht != null && FABericht.IsNew)
                        return;
                }
            }

            // Resets every filter to empty and the critical span to 0, then drops the report. All
            // toolbar actions that need a report are disabled.
            ucArtikel.Artikel = null;
            ucKunden.Kunde = null;
            dateVon.ZephirValue = null;
            dateBis.ZephirValue = null;
            dtKritisch.Value = 0;


            auftragübersichtListView1.Items.Clear();
            FABericht = null;
            form.TsLöschen.Enabled = false;
            form.TsDrucken.Enabled = false;
            form.TsNeu.Enabled = false;
            form.TsExport.Enabled = false;
            form.TsRefresh.Enabled = false;
        }

        /// <summary>
        /// Bericht SPeichern
        /// </summary>
        public override void Speichern()
        {
            // Saving needs a report built by BerichtErstellen or loaded by Laden.
            if (FABericht == null)
            {
                MessageBox.Show(this.FindForm(), Globalization.Sprachtools.Translate("Es muss erst ein Bericht erstellt werden."),
                    Globalization.Sprachtools.Translate("Fehler beim Speichern"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A report that is not new is already in the database. Saving is refused and the save
            // button is switched off.
            if (!FABericht.IsNew)
            {
                MessageBox.Show(this.FindForm(), Globalization.Sprachtools.Translate("Der Bericht wurde bereits gespeichert."), Globalization.Sprachtools.S_Achtung,
                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.TsSpeichern.Enabled = false;
                return;
            }

            using (BerichtBezeichnungEingabeDialog berichtBezeichnung = new BerichtBezeichnungEingabeDialog())
            {
                berichtBezeichnung.FormPrompt = Globalization.Sprachtools.Translate("Geben Sie eine Bezeichnung für den Bericht an.");
                berichtBezeichnung.FormCaption = Globalization.Sprachtools.Translate("Bericht speichern");
                berichtBezeichnung.DefaultValue = "";
                // Repeats until the user enters a non-empty name or cancels. Cancel leaves the
                // method without saving, so FABericht stays IsNew.
                while (true)
                {
                    berichtBezeichnung.DefaultValue = "";
                    // The suggested name is rebuilt from the report's customer and article on each
                    // pass, so it is offered again after an empty entry.
                    if (FABericht.kunde != null)
                        berichtBezeichnung.DefaultValue = Globalization.Sprachtools.Translate("Kunde: ") + FABericht.kunde.FirmBez1 + ". ";
                    if (FABericht.artikel != null)
                        berichtBezeichnung.DefaultValue = berichtBezeichnung.DefaultValue + Globalization.Sprachtools.Translate("Artikel: ") + FABericht.artikel.Bezeichnung + ". ";
                    // Names over 255 characters are cut to 250 and given " ...". A 300-character
                    // suggestion therefore becomes 254 characters. The entered name gets the same
                    // treatment below.
                    if (berichtBezeichnung.DefaultValue.Length > 255)
                        berichtBezeichnung.DefaultValue = berichtBezeichnung.DefaultValue.Substring(0, 250) + " ...";

                    if (berichtBezeichnung.ShowDialog(this.FindForm()) == DialogResult.Cancel) return;
                    if (berichtBezeichnung.InputResponse != "")
                        break;
                    else
                        MessageBox.Show(this.FindForm(), Globalization.Sprachtools.Translate("Die Bezeichnung darf keine leere Zeichenkette sein."), Globalization.Sprachtools.S_Warnung,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                FABericht.Bezeichnung = berichtBezeichnung.InputResponse;
                if (FABericht.Bezeichnung.Length > 255)
                    FABericht.Bezeichnung = FABericht.Bezeichnung.Substring(0, 250) + " ...";
            }

            try
            {
                // After a successful Save the report is added to the form's report list. Deleting
                // and starting a new report become available, and saving is disabled. On failure
                // the report stays IsNew and the buttons are unchanged.
                FABericht.Save();
                form.BerichtZuListeHinzufügen(FABericht);
                form.TsSpeichern.Enabled = false;
                form.TsLöschen.Enabled = true;
                form.TsNeu.Enabled = true;
                
            }
            catch (Exception exp)
            {
                MessageBox.Show(this.FindForm(), Globalization.Sprachtools.Translate("Unbehandelte Ausnahmefehler beim Speichern. \n\n{0}", exp.Message),
                  Globalization.Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lädt einen vorher gespeicherten Bericht.
        /// </summary>
        /// <param name="SpezialBerichtID">Die Id des Berichts.</param>
        public override void Laden(int SpezialBerichtID)
        {
            // Same unsaved-report prompt as in Neu. A cancelled or failed save stops the load.
            if (FABericht != null && FABericht.IsNew)
            {
                DialogResult result = MessageBox.Show(this.FindForm(), Globalization.Sprachtools.Translate("Der Bericht wurde noch nicht gespeichert.\nSoll er jetzt gespeichert werden?"),
                    Globalization.Sprachtools.S_Warnung,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Warning);

                if (result == DialogResult.Cancel)
                    return;

                if (result == DialogResult.Yes)
                {
                    Speichern();
                    if (FABericht != null && FABericht.IsNew)
                        return;
                }
            }

            try
            {
                // Builds the report from its stored ID and binds it to the list view. The stored
                // filters are then written into the controls, because BerichtErstellen reads its
                // parameters back from those controls.
                FABericht = new BerichtAuftrag(SpezialBerichtID, auftragübersichtListView1);

                ucKunden.Kunde = FABericht.kunde;
                ucArtikel.Artikel = FABericht.artikel;               
                dateVon.ZephirValue = FABericht.DateVon;
                dateBis.ZephirValue = FABericht.DateBis;

                dtKritisch.Value = FABericht.kriZeitspanne;

                BerichtErstellen(LadenModus.Lade);
            }
            catch (Exception exp)
            {
                // BerichtErstellen may have opened the progress dialog before failing, so it is
                // closed here before the error is shown.
                WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.DisposeProgressbar();
                MessageBox.Show(this.FindForm(), Globalization.Sprachtools.Translate("Unbehandelter Ausnahmefehler beim Laden. \n\n{0}", exp.Message),
                    Globalization.Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Löscht einen Bericht
        /// </summary>
        public override void Löschen()
        {
            // The || short-circuits, so the confirmation dialog appears only when a report exists.
            // Answering No leaves everything unchanged.
            if (FABericht == null || MessageBox.Show(this.FindForm(), Globalization.Sprachtools.Translate("Soll der Bericht Nr. {0} wirklich gelöscht werden?", FABericht.ID),
                Globalization.Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            // Clearing the list and deleting through the form run inside one database transaction.
            // Any exception rolls back the delete and shows the error.
            WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
            try
            {
                auftragübersichtListView1.Items.Clear();
                form.BerichtLöschen(FABericht);
                WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception exp)
            {
                WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                MessageBox.Show(this.FindForm(), Globalization.Sprachtools.Translate("Unbehandelter Ausnahmefehler beim Löschen.\n\n") + exp.Message,
                    Globalization.Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ListView drucken
        /// </summary>
        public override void Drucken()
        {
            // Printing uses whatever rows the list view currently shows, and only while a report
            // exists.
            if (FABericht != null)
                auftragübersichtListView1.ListenDruck();
            else
              MessageBox.Show(this.FindForm(), Globalization.Sprachtools.Translate("Wählen Sie einen Bericht aus der Liste aus."),
                    Globalization.Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public override void InitForm()
        {
            base.InitForm();
        }

        /// <summary>
        /// Toolbar entry point for a new report. Erzeuge mode creates a fresh BerichtAuftrag and,
        /// if rows are found, asks for a name and saves.
        /// </summary>
        public override void BerichtErstellen()
        {
            BerichtErstellen(LadenModus.Erzeuge);
        }

        /// <summary>
        /// In Lade and Aktualisiere mode FABericht must already exist, because its fields are
        /// overwritten rather than replaced.
        /// </summary>
        public void BerichtErstellen(LadenModus modus)
        {
            // Get Parameters
            ZephirDate dateVon = this.dateVon.ZephirValue;
            ZephirDate dateBis = this.dateBis.ZephirValue;
            Kunden kunde = this.ucKunden.Kunde;
            Artikel artikel = this.ucArtikel.Artikel;
            // The span is stored in the field so that FülleListView receives the same value as the
            // report.
            zeitspanne = this.dtKritisch.Value;
            
            // Prüfen ob Start > Ende
            if (dateVon > dateBis)
            {
                // The build stops here before anything is changed, so the list and the current
                // report stay as they were.
                MessageBox.Show(this.FindForm(), Globalization.Sprachtools.Translate("Der Beginn des Beobachtungszeitraumes darf nicht nach dem Ende des selben liegen."),
                    Globalization.Sprachtools.Translate("Bericht erstellen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Categories are reloaded on each build, so changes to the Arbeitsgang structures show
            // up without reopening the panel.
            AGKategorien();

            suchInBelegen = kunde != null || artikel != null || this.dateVon.ZephirValue != null || this.dateBis.ZephirValue != null;

            auftragübersichtListView1.Items.Clear();
            auftragübersichtListView1.UpdateColumn();

            // The caption includes the mode name. Every later exit from this method closes the
            // dialog, except when an exception propagates, in which case Laden and Aktualisieren
            // close it.
            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.StartProgressbar(this.FindForm(), Globalization.Sprachtools.Translate("{0} Bericht...", modus.ToString()));

            if (modus == LadenModus.Aktualisiere || modus == LadenModus.Lade)
            {
                // The current control values are copied into the existing report so that Update
                // later stores the changed filters.
                FABericht.kunde = kunde;
                FABericht.artikel = artikel;
                FABericht.DateVon = dateVon;
                FABericht.DateBis = dateBis;
                FABericht.kriZeitspanne = zeitspanne;

                // Anheften vor dem löschen der Bestehenden Termine zwischenspeichern
                FABericht.LightWeightFertigungsauftragÜbersicht.Clear();
                WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                try
                {
                // Entered dates (bTerminEingegeben = 1) for this report are copied into a
                // temporary table, and then all of the report's list rows are deleted. Both
                // statements share one transaction, which is rolled back if either throws. The
                // exception is then rethrown to the caller.
                WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS temTerminen SELECT DISTINCT AuftragID, dateAbgabe, dateRueckgabe FROM fertigungsauftragBerichtListe WHERE berichtid =?p0 AND bTerminEingegeben = 1",
                    new DatabaseLibrary.Parameter("p0", DbType.Int32, FABericht.ID));
                string deleteBerIDstring = "DELETE FROM fertigungsauftragBerichtListe WHERE berichtid =?p0"; 
                WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(deleteBerIDstring,
                    new DatabaseLibrary.Parameter("p0", DbType.Int32, FABericht.ID));
                WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                }
                catch
                {
                    WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                    throw;
                }
            }
            else
                FABericht = new BerichtAuftrag(kunde, artikel, dateVon, dateBis, zeitspanne);


            // The list view is attached before FertigungsaufträgeInfos, which fills
            // LightWeightFertigungsauftragÜbersicht from the search.
            FABericht.LVFAÜbersicht = auftragübersichtListView1;
            FABericht.FertigungsaufträgeInfos(suchInBelegen);
            if (FABericht.LightWeightFertigungsauftragÜbersicht.Count > 0)
            {
                foreach (LightWeightFertigungsauftragÜbersicht ltzt in FABericht.LightWeightFertigungsauftragÜbersicht)
                {
                    // One empty string per column gives the item a subitem for each column for
                    // FülleListView to fill. Turning off UseItemStyleForSubItems lets each cell
                    // keep its own colors.
                    string[] items = new string[auftragübersichtListView1.Columns.Count];
                    ListViewItem lvi = new ListViewItem(items);
                    lvi.UseItemStyleForSubItems = false;

                    auftragübersichtListView1.FülleListView(lvi, ltzt, modus, agkategorien, zeitspanne);

                    // Rows are collected with AddOptimiert and shown together by
                    // ShowAddedListViewItems after the loop.
                    auftragübersichtListView1.Items.AddOptimiert(lvi);
                }
                auftragübersichtListView1.Items.ShowAddedListViewItems();
            }
            else
            {
                // With no matching orders, a new report is dropped. A loaded report is kept with
                // its list rows already deleted, and Update is not called.
                if (FABericht != null && FABericht.IsNew)
                    FABericht = null;
                //Die Auswahl Dialolae auschalten
                WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.DisposeProgressbar();
                MessageBox.Show(this.FindForm(), Globalization.Sprachtools.Translate("Für die eingegebenen Kriterien wurden keine Fertigungsaufträge gefunden."),
                    Globalization.Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (FABericht != null)
            {
                // Results exist, so the report actions are enabled. The progress dialog is closed
                // before Speichern, because Speichern opens its own modal dialogs.
                form.TsSpeichern.Enabled = true;
                form.TsDrucken.Enabled = true;
                form.TsRefresh.Enabled = true;
                form.TsExport.Enabled = true;
                //Die Auswahl Dialolae auschalten
                WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.DisposeProgressbar();
                // A new report goes through the naming and saving dialog. A loaded or refreshed
                // report only has its changes written with Update.
                if (modus == LadenModus.Erzeuge)
                    Speichern();
                else
                    FABericht.Update();
            }

            auftragübersichtListView1.SpaltengrößenAnpassen();
        }

        public override void Aktualisieren()
        {
            if (FABericht != null)
            {
                try
                {
                    // Rebuilds the current report from the present filter values. Errors,
                    // including a rethrown database failure, end with the progress dialog closed
                    // and the message shown.
                    BerichtErstellen(LadenModus.Aktualisiere);
                }
                catch( Exception err)
                {
                    //Die Auswahl Dialolae auschalten
                    WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.DisposeProgressbar();
                    MessageBox.Show(this.FindForm(), err.Message, Globalization.Sprachtools.S_Fehler,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public override void Export()
        {
            // Export needs a report. Errors from the Excel export are reported as information
            // rather than as errors.
            if (FABericht != null)
            {
                try
                {
                    if (auftragübersichtListView1 != null)
                        auftragübersichtListView1.ExcelExport();
                }
                catch (Exception err)
                {
                    MessageBox.Show(this, err.Message, Globalization.Sprachtools.S_Hinweis,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        public override void GrossAnsicht()
        {
            if (FABericht == null)
            {
                MessageBox.Show(this.FindForm(), Globalization.Sprachtools.Translate("Wählen Sie einen Bericht aus der Liste aus."),
                    Globalization.Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                if (auftragübersichtListView1 != null)
                {
                    // The dialog is given this panel. Controls.Add removes a control from any
                    // previous parent, so this call returns the panel to the form's report area
                    // when the dialog closes. The first panel in that area is then refreshed.
                    using (GrossAnsichtDialog spGrossAnsichtDialog = new GrossAnsichtDialog(this))
                    {
                        spGrossAnsichtDialog.ShowDialog();
                        form.berichtPanel.Controls.Add(this);
                        ((BerichtPanel)form.berichtPanel.Controls[0]).Aktualisieren();
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, Globalization.Sprachtools.Translate("Fehler:") + err.Message);
            }
        }

        public override void LeereMaskeLaden()
        {
            // Same unsaved-report prompt as in Neu, followed by the same reset of filters, list
            // and report.
            if (FABericht != null && FABericht.IsNew)
            {
                DialogResult result = MessageBox.Show(this.FindForm(), Globalization.Sprachtools.Translate("Der Bericht wurde noch nicht gespeichert.\nSoll er jetzt gespeichert werden?"),
                    Globalization.Sprachtools.S_Warnung,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Warning);

                if (result == DialogResult.Cancel)
                    return;

                if (result == DialogResult.Yes)
                {
                    Speichern();
                    if (FABericht != null && FABericht.IsNew)
                        return;
                }
            }

            ucArtikel.Artikel = null;
            ucKunden.Kunde = null;
            dateVon.ZephirValue = null;
            dateBis.ZephirValue = null;
            dtKritisch.Value = 0;

            auftragübersichtListView1.Items.Clear();
            FABericht = null;
            form.TsRefresh.Enabled = false;
            form.TsLöschen.Enabled = false;
            form.TsDrucken.Enabled = false;
            form.TsExport.Enabled = false;
            form.TsRefresh.Enabled = false;
        }

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call releases the designer container. Finalizer calls go
			// straight to the base class.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.gbFilter = new System.Windows.Forms.GroupBox();
            this.gbKritisch = new System.Windows.Forms.GroupBox();
            this.dtKritisch = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.laTage = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbLiefertermin = new System.Windows.Forms.GroupBox();
            this.laVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
            this.laBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
            this.gbArtikel = new System.Windows.Forms.GroupBox();
            this.ucArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
            this.gbKunde = new System.Windows.Forms.GroupBox();
            this.ucKunden = new WaWi.Geschäftspartner.KundenPicker();
            this.gbFAÜbersicht = new System.Windows.Forms.GroupBox();
            this.auftragübersichtListView1 = new PPS.Berichte.AuftragübersichtListView();
            this.gbFilter.SuspendLayout();
            this.gbKritisch.SuspendLayout();
            this.gbLiefertermin.SuspendLayout();
            this.gbArtikel.SuspendLayout();
            this.gbKunde.SuspendLayout();
            this.gbFAÜbersicht.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbFilter
            // 
            this.gbFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbFilter.Controls.Add(this.gbKritisch);
            this.gbFilter.Controls.Add(this.gbLiefertermin);
            this.gbFilter.Controls.Add(this.gbArtikel);
            this.gbFilter.Controls.Add(this.gbKunde);
            this.gbFilter.Location = new System.Drawing.Point(0, 0);
            this.gbFilter.Name = "gbFilter";
            this.gbFilter.Size = new System.Drawing.Size(561, 124);
            this.gbFilter.TabIndex = 0;
            this.gbFilter.TabStop = false;
            this.gbFilter.Text = "Suchkriterien";
            // 
            // gbKritisch
            // 
            this.gbKritisch.Controls.Add(this.dtKritisch);
            this.gbKritisch.Controls.Add(this.laTage);
            this.gbKritisch.Location = new System.Drawing.Point(298, 73);
            this.gbKritisch.Name = "gbKritisch";
            this.gbKritisch.Size = new System.Drawing.Size(257, 45);
            this.gbKritisch.TabIndex = 11;
            this.gbKritisch.TabStop = false;
            this.gbKritisch.Text = "Kritische Zeitspanne";
            // 
            // dtKritisch
            // 
            this.dtKritisch.Location = new System.Drawing.Point(8, 18);
            this.dtKritisch.MaxLength = 10;
            this.dtKritisch.MinValue = 0;
            this.dtKritisch.Name = "dtKritisch";
            this.dtKritisch.Size = new System.Drawing.Size(79, 21);
            this.dtKritisch.TabIndex = 12;
            // 
            // laTage
            // 
            this.laTage.AutoSize = true;
            this.laTage.Location = new System.Drawing.Point(90, 21);
            this.laTage.Name = "laTage";
            this.laTage.Size = new System.Drawing.Size(42, 15);
            this.laTage.TabIndex = 1;
            this.laTage.Text = "Tag(e)";
            this.laTage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbLiefertermin
            // 
            this.gbLiefertermin.Controls.Add(this.laVon);
            this.gbLiefertermin.Controls.Add(this.dateBis);
            this.gbLiefertermin.Controls.Add(this.laBis);
            this.gbLiefertermin.Controls.Add(this.dateVon);
            this.gbLiefertermin.Location = new System.Drawing.Point(6, 73);
            this.gbLiefertermin.Name = "gbLiefertermin";
            this.gbLiefertermin.Size = new System.Drawing.Size(288, 45);
            this.gbLiefertermin.TabIndex = 10;
            this.gbLiefertermin.TabStop = false;
            this.gbLiefertermin.Text = "Liefertermin";
            // 
            // laVon
            // 
            this.laVon.Location = new System.Drawing.Point(7, 18);
            this.laVon.Name = "laVon";
            this.laVon.Size = new System.Drawing.Size(41, 21);
            this.laVon.TabIndex = 8;
            this.laVon.Text = "von";
            this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateBis
            // 
            this.dateBis.Algorithmus = 0;
            this.dateBis.CustomFormat = "dd.MM.yyyy";
            this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBis.LeftAllign = false;
            this.dateBis.Location = new System.Drawing.Point(194, 18);
            this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBis.Name = "dateBis";
            this.dateBis.Protected = false;
            this.dateBis.Size = new System.Drawing.Size(87, 21);
            this.dateBis.TabIndex = 7;
            this.dateBis.TopAllign = false;
            // 
            // laBis
            // 
            this.laBis.Location = new System.Drawing.Point(144, 18);
            this.laBis.Name = "laBis";
            this.laBis.Size = new System.Drawing.Size(47, 21);
            this.laBis.TabIndex = 5;
            this.laBis.Text = "bis";
            this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateVon
            // 
            this.dateVon.Algorithmus = 0;
            this.dateVon.CustomFormat = "dd.MM.yyyy";
            this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVon.LeftAllign = false;
            this.dateVon.Location = new System.Drawing.Point(54, 18);
            this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateVon.Name = "dateVon";
            this.dateVon.Protected = false;
            this.dateVon.Size = new System.Drawing.Size(87, 21);
            this.dateVon.TabIndex = 6;
            this.dateVon.TopAllign = false;
            // 
            // gbArtikel
            // 
            this.gbArtikel.Controls.Add(this.ucArtikel);
            this.gbArtikel.Location = new System.Drawing.Point(298, 20);
            this.gbArtikel.Name = "gbArtikel";
            this.gbArtikel.Size = new System.Drawing.Size(260, 45);
            this.gbArtikel.TabIndex = 9;
            this.gbArtikel.TabStop = false;
            this.gbArtikel.Text = "Artikel";
            // 
            // ucArtikel
            // 
            this.ucArtikel.Artikel = null;
            this.ucArtikel.ArtikelNummer = "";
            this.ucArtikel.ArtikelValidieren = true;
            this.ucArtikel.Location = new System.Drawing.Point(8, 18);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Size = new System.Drawing.Size(246, 21);
            this.ucArtikel.TabIndex = 4;
            // 
            // gbKunde
            // 
            this.gbKunde.Controls.Add(this.ucKunden);
            this.gbKunde.Location = new System.Drawing.Point(6, 20);
            this.gbKunde.Name = "gbKunde";
            this.gbKunde.Size = new System.Drawing.Size(288, 45);
            this.gbKunde.TabIndex = 8;
            this.gbKunde.TabStop = false;
            this.gbKunde.Text = "Kunde";
            // 
            // ucKunden
            // 
            this.ucKunden.AnsprechpartnerPflicht = false;
            this.ucKunden.KundenNummer = "";
            this.ucKunden.KundeValidieren = true;
            this.ucKunden.Location = new System.Drawing.Point(8, 18);
            this.ucKunden.Name = "ucKunden";
            this.ucKunden.Size = new System.Drawing.Size(274, 21);
            this.ucKunden.TabIndex = 0;
            // 
            // gbFAÜbersicht
            // 
            this.gbFAÜbersicht.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbFAÜbersicht.Controls.Add(this.auftragübersichtListView1);
            this.gbFAÜbersicht.Location = new System.Drawing.Point(0, 130);
            this.gbFAÜbersicht.Name = "gbFAÜbersicht";
            this.gbFAÜbersicht.Size = new System.Drawing.Size(561, 252);
            this.gbFAÜbersicht.TabIndex = 1;
            this.gbFAÜbersicht.TabStop = false;
            this.gbFAÜbersicht.Text = "Fertigungsauftragsübersicht";
            // 
            // auftragübersichtListView1
            // 
            this.auftragübersichtListView1.AllowColumnReorder = true;
            this.auftragübersichtListView1.BackColor = System.Drawing.SystemColors.Window;
            this.auftragübersichtListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.auftragübersichtListView1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.auftragübersichtListView1.FullRowSelect = true;
            this.auftragübersichtListView1.GridLines = true;
            this.auftragübersichtListView1.HideSelection = false;
            this.auftragübersichtListView1.Location = new System.Drawing.Point(3, 17);
            this.auftragübersichtListView1.MultiSelect = true;
            this.auftragübersichtListView1.Name = "auftragübersichtListView1";
            this.auftragübersichtListView1.Protected = false;
            this.auftragübersichtListView1.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.auftragübersichtListView1.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.auftragübersichtListView1.RecoverIndexes = new int[] {
        -1,
        -1};
            this.auftragübersichtListView1.RecoverText = "";
            this.auftragübersichtListView1.Size = new System.Drawing.Size(555, 232);
            this.auftragübersichtListView1.SpalteAnpassen = true;
            this.auftragübersichtListView1.SpaltenGeschützt = new int[0];
            this.auftragübersichtListView1.TabIndex = 0;
            this.auftragübersichtListView1.UseCompatibleStateImageBehavior = false;
            this.auftragübersichtListView1.View = System.Windows.Forms.View.Details;
            // 
            // BerichtFertigungsauftragPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbFAÜbersicht);
            this.Controls.Add(this.gbFilter);
            this.Name = "BerichtFertigungsauftragPanel";
            this.Size = new System.Drawing.Size(561, 385);
            this.gbFilter.ResumeLayout(false);
            this.gbKritisch.ResumeLayout(false);
            this.gbKritisch.PerformLayout();
            this.gbLiefertermin.ResumeLayout(false);
            this.gbArtikel.ResumeLayout(false);
            this.gbKunde.ResumeLayout(false);
            this.gbFAÜbersicht.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
