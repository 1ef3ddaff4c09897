/*
 * Lets the user assign a shift model to a machine for a start date and an optional end date,
 * either as a new entry or by editing an existing one. Choosing a model in the picker fills the
 * starting-shift combo box with the calendar entries referenced by that model's structure rows. On
 * OK, OnClosing validates the input and builds a new history entry. It then checks that entry
 * against the machine's stored entries for overlaps and for conflicts with the model with ID 1,
 * which the messages call the standard model. The dialog writes to the database only when it
 * deletes a conflicting entry of that model after the user confirms, and exposes the built entry
 * through GewaehlteSchichtModellHistorySet.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Betriebskalender.SchichtModell;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;
using DatabaseLibrary.JSON;
using System.Data;



namespace PPS.Ressourcen.Maschinen
{
    /// <summary>
    /// Summary description for SchichtModellZuordnungDialog.
    /// </summary>
    public class SchichtModellZuordnungDialog: ZephirBaseDialog
    {
        private User user;
        private DB_Connection dbConn;
        /// <summary>
        /// Replaced by a new object on every OK attempt, even one whose close is then cancelled.
        /// The edit constructor's parameter of the same name shadows this field, so the field stays
        /// null until OK is pressed.
        /// </summary>
        private SchichtModellHistorySet aktSchichtModellHistorySet;
        private int maschineID;
		/// <summary>
		/// ID of the entry being edited, 0 for a new one. The overlap check leaves out the stored
		/// entry with this ID, but only in edit mode.
		/// </summary>
		private int schichtModellHistorySetID;
		private bool bEdit;
        /// <summary>
        /// Set once the combo box has been filled for the current model, and reset whenever the
        /// picker reports a new selection.
        /// </summary>
        private bool schichteGeladen = false;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKeinAufbau;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSchichtArt;
		private WindowsControlLibrary.BaseControls.ZephirLabel label44;
		public WindowsControlLibrary.BaseControls.ZephirDatePicker dataStartdatum;
		private WindowsControlLibrary.BaseControls.ZephirLabel label43;
		private SchichtModellPicker ucSM;
		private WindowsControlLibrary.BaseControls.ZephirLabel label65;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		public WindowsControlLibrary.BaseControls.ZephirDatePicker dateEnddatum;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// If there is no current user, the constructor returns before the start date, the end date
		/// and maschineID are set, so maschineID stays 0.
		/// </summary>
		public SchichtModellZuordnungDialog(int ID)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			if (User.Current == null)
				return;

			user = User.Current;
            dbConn = user.Datenbankverbindung;

            // An empty end date makes the period open-ended, and the overlap check handles that
            // case separately.
            dataStartdatum.ZephirValue = dbConn.GetDate();
            dateEnddatum.ZephirValue = null;

            maschineID = ID;
		}

		/// <summary>
		/// Sets neither user nor dbConn, but SchichtModellPruefung assigns both before its query,
		/// and the only delete runs after that check.
		/// </summary>
		public SchichtModellZuordnungDialog(SchichtModellHistorySet aktSchichtModellHistorySet, int id)
		{
			InitializeComponent();

            dataStartdatum.ZephirValue = aktSchichtModellHistorySet.Eintrittsdatum;
			dateEnddatum.ZephirValue = aktSchichtModellHistorySet.Austrittsdatum;

			ucSM.SchichtModell = aktSchichtModellHistorySet.AktSchichtModell;

            // Sets only the displayed text, not a selected item. The item list is filled by the
            // picker's selection-changed handler.
            cobSchichtArt.Text = aktSchichtModellHistorySet.Anfangsschicht;
            maschineID = id;
			schichtModellHistorySetID = aktSchichtModellHistorySet.SchichtModellHistorySetID;
			bEdit = true;
            Text = Sprachtools.Translate("Schichtmodell bearbeiten");
		}

		/// <summary>
		/// The caller reads the entry built in OnClosing here. It holds the chosen model, both
		/// dates and the starting shift ID.
		/// </summary>
		public SchichtModellHistorySet GewaehlteSchichtModellHistorySet
		{
			get { return aktSchichtModellHistorySet; }
			set { aktSchichtModellHistorySet = value; }
		}

		private void StandardSchichtModellLoeschen(int historySetIDDel)
		{
			try
			{
				// The ID is concatenated into the WHERE text. Any exception from the delete
				// becomes an ApplicationException with the "still in use" message, and the catch
				// in OnClosing shows it and cancels the close.
				dbConn.DeleteRow("SchichtModellHistorySet", "SchichtModellHistorySetID = " + historySetIDDel);
			}
			catch (Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
			}
		}

        /// <summary>
        /// BETRIEBSKALENDAR
        /// Ausfüllung der Combobox für die entsprechende Schichten
        /// </summary>
        private void cobSchichtArtAusfuellung(int schichtModellID, DateTime datum)
        {
            // The combo box is filled once per selected model. Later changes of the start date do
            // not reload the shift list while schichteGeladen is true.
            if (schichteGeladen)
                return;
            
            // The query runs before the empty-number check, so it also runs for a picker with no
            // model number.
            ZephirDataTable dt = CobSchichtArtLaden(schichtModellID, datum);
            cobSchichtArt.Items.Clear();

            // With no model number the combo stays empty, and schichteGeladen stays false so that
            // a later selection reloads it.
            if (ucSM.SchichtmodellNummer == "")
            {
                cobSchichtArt.Text = "";
                return;
            }

            // Shows the "no records" label and leaves the flag false, so the next selection change
            // tries again.
            if (dt.RowCount == 0)
            {
                laKeinAufbau.Visible = true;
                cobSchichtArt.Text = "";
                return;
            }

            // Each aBezeichnung value is read through ZJson with this language code, and the
            // result becomes the item's display text.
            ISOcode curLang = User.Current.ISO639_2B;

            foreach (ZephirDataRow row in dt)
            {
                // Each item carries only the calendar ID and the display text. The ID later
                // becomes AnfangsschichtID.
                Betriebskalendar betriebskalendar = new Betriebskalendar(true);
                betriebskalendar.BetriebskalenderID = row.GetInt32("BetriebskalendarID");
                ZJson zJson = new ZJson(curLang, row.GetString("aBezeichnung"));
                betriebskalendar.Bezeichnung = zJson.GetString();
                cobSchichtArt.Items.Add(betriebskalendar);
                cobSchichtArt.DisplayMember = "Bezeichnung";
            }
            // Preselects the first shift, so SelectedItem is set after every successful load.
            cobSchichtArt.SelectedIndex = 0;

            schichteGeladen = true;
        }

        /// <summary>
        /// Returns one row per calendar entry referenced by the model's structure rows, because
        /// GROUP BY BetriebskalendarID collapses the weekday rows. Only the ID and the name are
        /// described as columns.
        /// </summary>
        public ZephirDataTable CobSchichtArtLaden(int schichtModellID, DateTime datum)
        {
            // listet nach Id des Schichtmodell auf
            string sql = "SELECT DISTINCT modellaufbau.SchichtModellID, modellaufbau.SchichtID, modellaufbau.WochenTag, betriebskalender.BetriebskalendarID, betriebskalender.aBezeichnung " +
                         "FROM modellaufbau LEFT JOIN betriebskalender ON modellaufbau.schichtID = betriebskalender.BetriebskalendarID " +
                         "WHERE modellaufbau.SchichtModellID = " + schichtModellID + " GROUP BY betriebskalender.BetriebskalendarID";

            // listamos todas as schichten do schichtmodell em questão
            ColumnDescriptor[] cds = new ColumnDescriptor[] {new ColumnDescriptor("BetriebskalendarID", "int"), 
                                                             new ColumnDescriptor("aBezeichnung", "string")};
            
            // Builds the table on the current user's connection with BetriebskalendarID as its key
            // column.
            return new ZephirDataTable(User.Current.Datenbankverbindung, "betriebskalender", sql, cds, new string[] { "BetriebskalendarID" });
        }

        /// <summary>
        /// Returns true when the new period from von to bis (bis null meaning open-ended) fits
        /// beside the machine's stored entries. It returns false at the first conflict, setting the
        /// ref flags as it goes. The query uses the field maschineID, not the id parameter.
        /// </summary>
        private bool SchichtModellPruefung(int id, int schichtModellHistorySetID, ZephirDate von, ZephirDate bis, ref bool bStandardModellAngelegt, ref bool neuesModellFrueherStandardModell, ref int historySetIDDel)
        {
            ArrayList a = new ArrayList();
            user = User.Current;
            dbConn = user.Datenbankverbindung;

            // LEFT JOIN from the machine: a machine without entries yields one row with null
            // dates, which the Eintrittsdatum check drops. The ordering by Eintrittsdatum makes
            // a[i + 1] the next later entry.
            string strSql = "SELECT Maschine.MaschinenID,SchichtModellHistorySet.SchichtModellHistorySetID," + 
                "SchichtModellHistorySet.SchichtModellID,SchichtModellHistorySet.Eintrittsdatum," +
                "SchichtModellHistorySet.Austrittsdatum FROM maschine " +
                "LEFT JOIN schichtmodellhistoryset ON maschine.SchichtModellSetID=schichtmodellhistoryset.SchichtModellSetID " + 
                "WHERE maschine.MaschinenID=" +
                        maschineID + " ORDER BY maschine.MaschinenID,schichtmodellhistoryset.Eintrittsdatum";

            SchichtModellHistorySet s;

            using (IDataReaderEx reader = dbConn.getResultReaderEx(strSql))
            {
                while (reader.Read())
                {
                    if (reader.GetZephirDate("Eintrittsdatum") != null)   // Nur wenn Einträge vorhanden sind, Eintrittsdatum is not null!!!!
                    {
                        s = new SchichtModellHistorySet();
                        s.SchichtModellHistorySetID = reader.GetInt32("SchichtModellHistorySetID");
                        s.Eintrittsdatum = reader.GetZephirDate("Eintrittsdatum");
                        s.Austrittsdatum = reader.GetZephirDate("Austrittsdatum");
                        s.AktSchichtModell = new SchichtModell(true);
                        s.AktSchichtModell.ID = reader.GetInt32("SchichtModellID");

                        // In edit mode the entry being edited is skipped, so it cannot collide
                        // with itself.
                        if (bEdit)
                        {
                            if (schichtModellHistorySetID != s.SchichtModellHistorySetID)
                                a.Add(s);
                        }
                        else
                        {
                            a.Add(s);
                        }
                    }
                }
            }

            // i is the position of s1 in a. It is only incremented at the end of the loop body,
            // which is safe because every earlier exit returns.
            int i = 0;
            if (a.Count != 0)
            {
                foreach (SchichtModellHistorySet s1 in a)
                {
                    if (bis != null)
                    {
                        if (s1.Austrittsdatum != null)
                        {
                            // The new period collides when it shares at least one day with the closed
                            // entry, also when it encloses it.
                            if (bis >= s1.Eintrittsdatum && von <= s1.Austrittsdatum)
                            {
                                // At a collision with a model-1 entry, that entry's ID is recorded
                                // for deletion. Because the method returns at once, at most one
                                // entry is recorded.
                                if (s1.AktSchichtModell.ID == 1)
                                {
                                    bStandardModellAngelegt = true;
                                    historySetIDDel = s1.SchichtModellHistorySetID;
                                }
                                return false;
                            }
                        }
                        else if (s1.Austrittsdatum == null)
                        {
                            // An open entry that is not the last one is treated as ending where
                            // the next entry starts. For example, with open entries from 1 Mar and
                            // 1 Jun, a new period from 1 May to 15 Jun collides, while one from 1
                            // Apr to 30 Apr does not.
                            if (i < a.Count - 1)
                            {
                                if ((von >= s1.Eintrittsdatum && von <= ((SchichtModellHistorySet)a[i + 1]).Eintrittsdatum
                                    && bis > ((SchichtModellHistorySet)a[i + 1]).Eintrittsdatum) ||
                                    (von <= s1.Eintrittsdatum && bis >= s1.Eintrittsdatum))
                                {
                                    if (s1.AktSchichtModell.ID == 1)
                                    {
                                        bStandardModellAngelegt = true;
                                        historySetIDDel = s1.SchichtModellHistorySetID;
                                    }
                                    return false;
                                }
                            }
                            else if (i == a.Count - 1 && von <= s1.Eintrittsdatum && bis >= s1.Eintrittsdatum)
                            {
                                if (s1.AktSchichtModell.ID == 1)
                                {
                                    bStandardModellAngelegt = true;
                                    historySetIDDel = s1.SchichtModellHistorySetID;
                                }
                                return false;
                            }
                        }
                    }
                    // An open-ended new period collides with any closed entry ending on or after
                    // von. With an open entry it collides only when both start on the same day.
                    if (bis == null)
                    {
                        if (s1.Austrittsdatum != null)
                        {
                            if (von <= s1.Austrittsdatum)
                            {
                                if (s1.AktSchichtModell.ID == 1)
                                {
                                    bStandardModellAngelegt = true;
                                    historySetIDDel = s1.SchichtModellHistorySetID;
                                }
                                return false;
                            }
                        }
                        else if (s1.Austrittsdatum == null)
                        {
                            if (von == s1.Eintrittsdatum)
                            {
                                if (s1.AktSchichtModell.ID == 1)
                                {
                                    bStandardModellAngelegt = true;
                                    historySetIDDel = s1.SchichtModellHistorySetID;
                                }
                                return false;
                            }
                        }
                    }
                    // Runs for every entry not already rejected. For example, with a model-1 entry
                    // from 1 Mar, a new period from 1 Feb to 10 Feb does not overlap it but is
                    // rejected here, without recording an ID to delete.
                    if (s1.AktSchichtModell.ID == 1)
                    {
                        if (von < s1.Eintrittsdatum)
                        {
                            neuesModellFrueherStandardModell = true;
                            return false;
                        }
                    }
                    i++;
                }
            }
            // Reached when the machine has no stored entries or when no rule fired for any of
            // them.
            return true;
        }

		protected override void OnClosing(CancelEventArgs e)
		{
			// Only an OK close is checked. Cancel closes without validation.
			if (DialogResult == DialogResult.OK)
			{
				if (!ValidateAllControls(this))
				{
					e.Cancel = true;
					return;
				}

                // This check runs outside the try, so its message is shown without the
                // "Eingabefehler" wrapper.
                if (ucSM.SchichtModell == null)
                {
                    e.Cancel = true;
                    ZephirEvents.Notification(Sprachtools.Translate("Es muss ein Schichtmodell zugewiesen werden!"));
                    return;
                }

                try
                {
                    int historySetIDDel = 0;
                    bool bStandardModellAngelegt = false, neuesModellFrueherStandardModell = false;

                    aktSchichtModellHistorySet = new SchichtModellHistorySet();
                    if (dataStartdatum.ZephirValue == null)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Startdatum ein."));
                    }
                    // An end date equal to the start date passes this test.
                    if (dataStartdatum.ZephirValue > dateEnddatum.ZephirValue)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Das Enddatum liegt vor dem Startdatum."));
                    }
                    if (ucSM.SchichtModell != null)
                    {
                        aktSchichtModellHistorySet.AktSchichtModell = ucSM.SchichtModell;
                        aktSchichtModellHistorySet.Eintrittsdatum = dataStartdatum.ZephirValue;
                        aktSchichtModellHistorySet.Austrittsdatum = dateEnddatum.ZephirValue;
                        // When no shift is selected, the cast yields null and reading its ID
                        // throws. The catch below reports this as an input error and cancels the
                        // close.
                        aktSchichtModellHistorySet.AnfangsschichtID = ((Betriebskalendar)cobSchichtArt.SelectedItem).BetriebskalenderID;

                        // When the check fails and nothing is deleted, the close is cancelled.
                        if (!SchichtModellPruefung(maschineID, schichtModellHistorySetID, dataStartdatum.ZephirValue, dateEnddatum.ZephirValue, ref bStandardModellAngelegt, ref neuesModellFrueherStandardModell, ref historySetIDDel))
                        {
                            // The close stays cancelled unless the user agrees to delete the
                            // colliding model-1 entry.
                            e.Cancel = true;
                            // Wenn sowohl bStandardModellAngelegt als auch neuesModellFrueherStandardModell false sind, dann gibt es ein anderes Problem
                            // bei der Überprüfung der Zeiträume
                            if (!bStandardModellAngelegt && !neuesModellFrueherStandardModell)
                            {
                                ZephirEvents.Notification(Sprachtools.Translate("Prüfen Sie bitte Ihre Eingabe nach Überschneidung!"), Sprachtools.S_Achtung);
                            }
                            // Fällt wenn der Zeitraum für den ein neues SchichtModell zugeordnet werden soll für den
                            // Zeitraum zutrifft, an dem momentan noch das Standardmodell importiert ist
                            else if (!neuesModellFrueherStandardModell && DialogResult.Yes == MessageBox.Show(Sprachtools.Translate("Für diesen Zeitraum ist schon ein Standardschichtmodell angelegt." +
                                                                                                                            "\nMöchten Sie dieses löschen?"),
                                                                        Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                            {
                                // The new period is not compared again after the delete. The check
                                // stopped at the first collision, so entries after the deleted one
                                // have not been compared.
                                StandardSchichtModellLoeschen(historySetIDDel);

                                e.Cancel = false;
                                DialogResult = DialogResult.OK;
                            }
                            // Fällt wenn man versucht einen Zeitraum für ein benutzerdefiniertes Schichtmodell anzulegen was im Zeitraum
                            // des Standardschichtmodells liegt, Fehler beim Import des Standardwertes (sollte aber ausgeschlossen sein) oder KM-6162
                            if (neuesModellFrueherStandardModell)
                            {
                                // This is the only message for the case where the new model starts
                                // before a model-1 entry, because the deletion question above
                                // requires this flag to be false.
                                ZephirEvents.Notification(Sprachtools.Translate("Neues Modell muss später als Standardschichtmodell angefangen werden!"), Sprachtools.S_Achtung);
                            }
                        }
                        else
                        {
                            // The check passed, and the close goes ahead with
                            // aktSchichtModellHistorySet set.
                            DialogResult = DialogResult.OK;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches the date messages, a failed delete and a missing shift selection
                    // alike, and keeps the dialog open.
                    e.Cancel = true;
                    ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
                    return;
                }
			}
			// Called even when the close was cancelled. The base class sees e.Cancel as set above.
			base.OnClosing (e);
		}

        /// <summary>
        /// BETRIEBSKALENDAR
        /// Ucschichtmodel wird aufgerufen sobald das Schichtmodell geändert wird
        /// </summary>
        private void ucSM_AuswahlGeändert(object sender, EventArgs e)
        {
            // A model change hides the "no records" label and clears the loaded flag, so the combo
            // box is refilled for the new model.
            laKeinAufbau.Visible = false;
            schichteGeladen = false;
            // When the model is cleared or no start date is set, nothing is refilled and the combo
            // box keeps its previous items.
            if (ucSM.SchichtModell != null)
                    if (dataStartdatum.ZephirValue != null)
                        cobSchichtArtAusfuellung(ucSM.SchichtModell.ID, dataStartdatum.ZephirValue.Date);
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.laKeinAufbau = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSchichtArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label44 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dataStartdatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label43 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucSM = new Betriebskalender.SchichtModell.SchichtModellPicker();
            this.label65 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateEnddatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.laKeinAufbau);
            this.groupBox1.Controls.Add(this.cobSchichtArt);
            this.groupBox1.Controls.Add(this.label44);
            this.groupBox1.Controls.Add(this.dataStartdatum);
            this.groupBox1.Controls.Add(this.label43);
            this.groupBox1.Controls.Add(this.ucSM);
            this.groupBox1.Controls.Add(this.label65);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.dateEnddatum);
            this.groupBox1.Location = new System.Drawing.Point(8, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(592, 158);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // laKeinAufbau
            // 
            this.laKeinAufbau.BackColor = System.Drawing.SystemColors.Info;
            this.laKeinAufbau.ForeColor = System.Drawing.Color.Red;
            this.laKeinAufbau.Location = new System.Drawing.Point(266, 125);
            this.laKeinAufbau.Name = "laKeinAufbau";
            this.laKeinAufbau.Size = new System.Drawing.Size(304, 24);
            this.laKeinAufbau.TabIndex = 16;
            this.laKeinAufbau.Text = "Für dieses Schichtmodell existieren keine Datensätze.";
            this.laKeinAufbau.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.laKeinAufbau.Visible = false;
            // 
            // cobSchichtArt
            // 
            this.cobSchichtArt.Location = new System.Drawing.Point(136, 127);
            this.cobSchichtArt.Name = "cobSchichtArt";
            this.cobSchichtArt.SelectedID = 0;
            this.cobSchichtArt.Size = new System.Drawing.Size(121, 23);
            this.cobSchichtArt.TabIndex = 15;
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(6, 55);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(88, 21);
            this.label44.TabIndex = 12;
            this.label44.Text = "Startdatum ";
            this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dataStartdatum
            // 
            this.dataStartdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dataStartdatum.Location = new System.Drawing.Point(136, 55);
            this.dataStartdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dataStartdatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dataStartdatum.Name = "dataStartdatum";
            this.dataStartdatum.Size = new System.Drawing.Size(88, 21);
            this.dataStartdatum.TabIndex = 14;
            this.dataStartdatum.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dataStartdatum.Uhrzeitmöglich = false;
            // 
            // label43
            // 
            this.label43.Location = new System.Drawing.Point(6, 20);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(122, 22);
            this.label43.TabIndex = 11;
            this.label43.Text = "Schichtmodell";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucSM
            // 
            this.ucSM.Location = new System.Drawing.Point(136, 20);
            this.ucSM.Name = "ucSM";
            this.ucSM.Size = new System.Drawing.Size(448, 22);
            this.ucSM.TabIndex = 10;
            this.ucSM.AuswahlGeändert += new System.EventHandler(this.ucSM_AuswahlGeändert);
            // 
            // label65
            // 
            this.label65.Location = new System.Drawing.Point(6, 127);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(122, 23);
            this.label65.TabIndex = 13;
            this.label65.Text = "Mit welcher Schicht:";
            this.label65.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 91);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 21);
            this.label1.TabIndex = 12;
            this.label1.Text = "Enddatum ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateEnddatum
            // 
            this.dateEnddatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateEnddatum.Location = new System.Drawing.Point(136, 91);
            this.dateEnddatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEnddatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateEnddatum.Name = "dateEnddatum";
            this.dateEnddatum.Size = new System.Drawing.Size(88, 21);
            this.dateEnddatum.TabIndex = 14;
            this.dateEnddatum.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateEnddatum.Uhrzeitmöglich = false;
            // 
            // buOK
            // 
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(432, 172);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(75, 23);
            this.buOK.TabIndex = 1;
            this.buOK.Text = "OK";
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.CausesValidation = false;
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(520, 172);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // SchichtModellZuordnungDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(610, 202);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.groupBox1);
            this.Name = "SchichtModellZuordnungDialog";
            this.Text = "Schichtplan hinzufügen";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion
    }
}
