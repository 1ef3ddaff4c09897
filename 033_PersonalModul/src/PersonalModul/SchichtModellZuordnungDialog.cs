/*
 * Lets the user assign a shift model with start date, optional end date, starting shift and
 * optional workplace to an employee or a temporary worker, either as a new entry or by editing an
 * existing history entry. The constructors prefill the controls. Choosing a model loads its shifts
 * into the combo box through cobSchichtArtAusfuellung and CobSchichtArtLaden. When the dialog
 * closes with OK, OnClosing checks workplace availability, the controls, the model, the dates and
 * the starting shift, and then checks for date overlap with the person's other history entries. On
 * success it builds a new SchichtModellHistorySet, which the caller reads through
 * GewaehlteSchichtModellHistorySet.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

using DatabaseLibrary;
using DatabaseLibrary.JSON;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;

using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;
using Betriebskalender.SchichtModell;
using PersonalModul.Arbeitsplatz;
using PersonalModul.Leiharbeiter;


namespace PersonalModul
{
	/// <summary>
	/// Dialog zur Zuordnung eines Schichtmodells zu einem Mitarbeiter oder Leiharbeiter
	/// </summary>
	public class SchichtModellZuordnungDialog : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		/// <summary>
		/// In edit mode this holds the entry passed in, which VerfügbarkeitPrüfen compares against.
		/// After a successful OK it holds the newly built result instead.
		/// </summary>
		SchichtModellHistorySet aktSchichtModellHistorySet;
		DB_Connection			dbConn;
		WindowsControlLibrary.Benutzerverwaltung.User		user;
		/// <summary>
		/// True only for the edit constructor; it makes SchichtModellPruefung skip the entry being
		/// edited.
		/// </summary>
		bool					bEdit = false;
		/// <summary>
		/// Chooses between the Personal and the Leiharbeiter tables in the overlap query.
		/// </summary>
		bool					isPersonal = false;
		/// <summary>
		/// Guards cobSchichtArtAusfuellung. It is set only after a successful fill and reset when a
		/// different model is chosen.
		/// </summary>
		bool					schichteGeladen = false;
		int						personalID;
		/// <summary>
		/// ID of the edited entry. It stays 0 for new assignments, so nothing is excluded then.
		/// </summary>
		int						schichtModellHistorySetID;
		
		#region Designer Kram
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKeinAufbau;

		
		private WindowsControlLibrary.BaseControls.ZephirComboBox	cobSchichtArt;
		private WindowsControlLibrary.BaseControls.ZephirLabel		label44;
		public WindowsControlLibrary.BaseControls.ZephirDatePicker			dataStartdatum;
		private WindowsControlLibrary.BaseControls.ZephirLabel		label43;
		private SchichtModellPicker			ucSM;
		private WindowsControlLibrary.BaseControls.ZephirLabel		label65;
		private WindowsControlLibrary.BaseControls.ZephirLabel		label1;
		public WindowsControlLibrary.BaseControls.ZephirDatePicker			dateEnddatum;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private ArbeitplatzPicker ucArbeitsplatz;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		#endregion

		#region Konstruktor/Destruktor

		public SchichtModellZuordnungDialog() : base()
		{
			// Erforderlich für die Unterstützung des Windows Form-Designers
			InitializeComponent();
			WindowsControlLibrary.Benutzerverwaltung.User benutzer = WindowsControlLibrary.Benutzerverwaltung.User.Current;
		}

		/// <summary>
		/// Any argument that is not Personal is cast as Leiharbeiter. The start date defaults to
		/// the database server's date and the end date to the person's leaving date.
		/// </summary>
		public SchichtModellZuordnungDialog(object Mitarbeiter) : this()
		{
			user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;


			if(Mitarbeiter is PersonalModul.Personal)
			{
				personalID = (Mitarbeiter as Personal).ID;
				dataStartdatum.ZephirValue = (ZephirDate)dbConn.GetDate();
				dateEnddatum.ZephirValue = (Mitarbeiter as Personal).AustrittsDatum;
				isPersonal = true;
			}
			else
			{
				personalID = (Mitarbeiter as Leiharbeiter.Leiharbeiter).ID;
				dataStartdatum.ZephirValue = (ZephirDate)dbConn.GetDate();
				dateEnddatum.ZephirValue = (Mitarbeiter as Leiharbeiter.Leiharbeiter).AustrittsDatum;
				isPersonal = false;
			}
		}

		/// <summary>
		/// Prefills every control from the existing entry and remembers its ID, so the overlap
		/// check does not compare the entry with itself.
		/// </summary>
		public SchichtModellZuordnungDialog(SchichtModellHistorySet AktSchichtModellHistorySet, int ID, bool ISPersonal) : this()
		{
			this.Text = Sprachtools.Translate("Schichtplan bearbeiten");
			aktSchichtModellHistorySet = AktSchichtModellHistorySet;
			dataStartdatum.ZephirValue = aktSchichtModellHistorySet.Eintrittsdatum;
			dateEnddatum.ZephirValue = aktSchichtModellHistorySet.Austrittsdatum;
			ucSM.SchichtModell = aktSchichtModellHistorySet.AktSchichtModell;
			cobSchichtArt.Text = aktSchichtModellHistorySet.Anfangsschicht;
			ucArbeitsplatz.DatensatzID = aktSchichtModellHistorySet.ArbeitsplatzID;
			personalID = ID;
			schichtModellHistorySetID = aktSchichtModellHistorySet.SchichtModellHistorySetID;
			bEdit = true;
			isPersonal = ISPersonal;
		}

		#endregion

		#region Zugriff auf Eigenschaften

		/// <summary>
		/// Versetzten des SchichtModells
		/// </summary>
		public SchichtModellHistorySet GewaehlteSchichtModellHistorySet
		{
			get { return aktSchichtModellHistorySet; }
			set { aktSchichtModellHistorySet = value; }
		}

		#endregion


		/// <summary>
		/// Fills the shift combo with every shift calendar the model's layout refers to and
		/// preselects the first one. The empty-number and no-rows paths return before the flag is
		/// set, so a later call tries again.
		/// </summary>
		private void cobSchichtArtAusfuellung(int SchichtModellID, DateTime Datum)
		{
			// The shift list is filled once per selected shift model. Later changes of the start
			// date do not reload it while this flag is set.
			if(schichteGeladen == true)
			{
				return;
			}
			// The query runs before the empty-number check, so the database is hit even when the
			// list stays empty.
			ZephirDataTable data = CobSchichtArtLaden(SchichtModellID, Datum);

			cobSchichtArt.Items.Clear();
			if(ucSM.SchichtmodellNummer == "")
			{
				cobSchichtArt.Text = "";
				return;
			}

			if(data.RowCount == 0)
			{
				// Showing the warning fires VisibleChanged, which enlarges the dialog through
				// SetClientSize.
				laKeinAufbau.Visible = true;
				cobSchichtArt.Text = "";
				return;
			}
			
			ISOcode isoCode	= User.Current.ISO639_2B;
			foreach(ZephirDataRow row in data)
			{
				Betriebskalendar BK = new Betriebskalendar(true);
				BK.BetriebskalenderID = row.GetInt32("BetriebskalendarID");
				// The stored designation is JSON with one text per language, read here in the
				// current user's ISO 639-2/B language.
				BK.Bezeichnung = new ZJson(isoCode, row.GetString("aBezeichnung")).GetString();
				cobSchichtArt.Items.Add(BK);
				cobSchichtArt.DisplayMember = "Bezeichnung";
			}
			cobSchichtArt.SelectedIndex = 0;
			schichteGeladen = true;
		}

		/// <summary>
		/// Returns one row per shift calendar used in the model's layout; the GROUP BY on
		/// BetriebskalendarID collapses layout rows that repeat the same shift. Only the ID and
		/// designation columns are described, and the ID is the key column.
		/// </summary>
		public ZephirDataTable CobSchichtArtLaden(int SchichtModellID, DateTime Datum)
		{
			DayOfWeek dayOfWeek = Datum.Date.DayOfWeek;

			string sql = "SELECT DISTINCT modellaufbau.SchichtModellID, modellaufbau.SchichtID, modellaufbau.WochenTag, betriebskalender.BetriebskalendarID, betriebskalender.aBezeichnung FROM modellaufbau LEFT JOIN betriebskalender ON modellaufbau.schichtID=betriebskalender.BetriebskalendarID WHERE modellaufbau.SchichtModellID=" + SchichtModellID.ToString() + " GROUP BY betriebskalender.BetriebskalendarID";
			ColumnDescriptor[] CD = new ColumnDescriptor[] { new ColumnDescriptor("BetriebskalendarID", "int"), new ColumnDescriptor("aBezeichnung", "string") };
			return new ZephirDataTable(User.Current.Datenbankverbindung, "Betriebskalender", sql, CD, new string[] { "BetriebskalendarID" });
		}

		/// <summary>
		/// Throws ApplicationException with a translated message when the period Von..Bis would
		/// overlap another history entry of the person; the caller turns that into a warning. It
		/// uses the personalID field rather than the ID parameter.
		/// </summary>
		private void SchichtModellPruefung(int ID, int SchichtModellHistorySetID, ZephirDate Von, ZephirDate Bis)
		{
			ArrayList					values = new ArrayList();
			string						strSql = "";
			SchichtModellHistorySet		aktSchichtModellHist;
			user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;

			if(isPersonal)
			{
				strSql = "SELECT Personal.persID, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModellHistorySet.SchichtModellID, SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.ArbeitsplatzID FROM Personal LEFT JOIN SchichtModellHistorySet ON Personal.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID WHERE Personal.persID = " + personalID.ToString() + " ORDER BY Personal.persID,  SchichtModellHistorySet.Eintrittsdatum";
			}
			else
			{
				strSql = "SELECT Leiharbeiter.LeihArbID, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModellHistorySet.SchichtModellID, SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.ArbeitsplatzID FROM Leiharbeiter LEFT JOIN SchichtModellHistorySet ON Leiharbeiter.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID WHERE Leiharbeiter.LeihArbID = " + personalID.ToString() + " ORDER BY Leiharbeiter.LeihArbID,  SchichtModellHistorySet.Eintrittsdatum";
			}

			// The LEFT JOIN returns one row with null history columns for a person without
			// entries; the Eintrittsdatum null check drops that row.
			using(IDataReaderEx reader = dbConn.getResultReaderEx(strSql))
			{
				while(reader.Read())
				{
					if(reader.GetZephirDate("Eintrittsdatum") != null)
					{
						aktSchichtModellHist = new SchichtModellHistorySet();
						aktSchichtModellHist.SchichtModellHistorySetID = reader.GetInt32("SchichtModellHistorySetID");
						aktSchichtModellHist.Eintrittsdatum = reader.GetZephirDate("Eintrittsdatum");
						aktSchichtModellHist.Austrittsdatum = reader.GetZephirDate("Austrittsdatum");
						aktSchichtModellHist.AktSchichtModell = new SchichtModell(true);
						aktSchichtModellHist.AktSchichtModell.ID = reader.GetInt32("SchichtModellID");
						aktSchichtModellHist.ArbeitsplatzID = reader.GetNullsafeInt("ArbeitsplatzID");
						if(bEdit == true)
						{
							if(this.schichtModellHistorySetID == aktSchichtModellHist.SchichtModellHistorySetID)
							{
							}
							else
							{
								values.Add(aktSchichtModellHist);
							}
						}
						else
						{
							values.Add(aktSchichtModellHist);
						}
					}

				}
			}
			if(values.Count != 0)
			{
				foreach(SchichtModellHistorySet testSchichtModellHistorySet in values)
				{
					if(Bis != null)
					{
						if(testSchichtModellHistorySet.Austrittsdatum != null)
						{
							// Flags a collision when the new period and an existing closed period
							// share at least one day. Example: existing 01.03 to 31.03, new 10.02
							// to 15.03 collides because the end lies inside. A new period that
							// fully encloses an existing one is caught as well.
							if(Bis >= testSchichtModellHistorySet.Eintrittsdatum && Von <= testSchichtModellHistorySet.Austrittsdatum)
							{
								throw new ApplicationException(Sprachtools.Translate("Diese Eingabe würde zu einer Kollision der Schichtmodelle führen."));
							}
						}
					}
					else
					{
						// An open-ended new period collides with any closed entry that ends on or
						// after its start. Example: existing 01.01 to 31.01, new from 15.01 with
						// no end collides. Existing entries without an end date are not compared
						// in either branch.
						if(testSchichtModellHistorySet.Austrittsdatum != null)
						{
							if(Von <= testSchichtModellHistorySet.Austrittsdatum)
							{
								throw new ApplicationException(Sprachtools.Translate("Diese Eingabe würde zu einer Kollision der Schichtmodelle führen."));
							}
						}
					}
				}
			}
		}

		#region Steuerungsmethoden

		/// <summary>
		/// Two layouts: taller when the no-layout warning is visible, compact otherwise. The
		/// buttons are anchored to the bottom, so they follow the client height.
		/// </summary>
		private void SetClientSize()
		{
			if(laKeinAufbau.Visible)
			{
				groupBox1.Size = new System.Drawing.Size(560, 186);
				ClientSize = new System.Drawing.Size(562, 228);
			}
			else
			{
				groupBox1.Size = new System.Drawing.Size(560, 140);
				ClientSize = new System.Drawing.Size(562, 178);
			}
		}

		/// <summary>
		/// Löscht einen StandardSchichtModell-Eintrag
		/// </summary>
		/// <param name="HistorySetIDDel">HistorySetID, die gelöscht wird</param>
		private void StandardSchichtModellLoeschen(int HistorySetIDDel)
		{
			// Any database error, for example a row still referenced elsewhere, is reported as the
			// translated "still in use" message.
			try
			{
				dbConn.DeleteRow("SchichtModellHistorySet", "SchichtModellHistorySetID = " + HistorySetIDDel.ToString());
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet."));
			}
		}

		/// <summary>
		/// Returns false and shows who occupies the workplace when it is taken in the chosen
		/// period. No workplace and multiple-occupancy workplaces always pass.
		/// </summary>
		private bool VerfügbarkeitPrüfen()
		{
			if(ucArbeitsplatz.Arbeitsplatz == null)
				return true;
			if(ucArbeitsplatz.Arbeitsplatz.MehrfachBelegbar == true)
				return true;
			// The database check runs only for a new entry, a changed workplace or changed dates.
			// An unchanged edited entry therefore passes without a query, and the entry itself is
			// passed so Verfügbar can account for it.
			if(aktSchichtModellHistorySet == null || (ucArbeitsplatz.DatensatzID != aktSchichtModellHistorySet.ArbeitsplatzID) || (aktSchichtModellHistorySet != null && (this.dataStartdatum.ZephirValue != aktSchichtModellHistorySet.Eintrittsdatum ||
				this.dateEnddatum.ZephirValue != aktSchichtModellHistorySet.Austrittsdatum)))
			{
				if(!Arbeitsplatz.Arbeitsplatz.Verfügbar(this.dataStartdatum.ZephirValue, this.dateEnddatum.ZephirValue, ucArbeitsplatz.Arbeitsplatz, aktSchichtModellHistorySet))
				{
					MessageBox.Show(this, Sprachtools.Translate("Der Arbeitsplatz ist durch den Mitarbeiter {0} belegt.", Arbeitsplatz.Arbeitsplatz.Mitarbeiter), Sprachtools.S_Achtung);
					return false;
				}
			}
			return true;
		}

		#endregion
		#region Ereignisagarbeitung

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}


		private void buOK_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult is OK from the designer, so closing leads into OnClosing's
			// validation, which can keep the dialog open through e.Cancel.
			Close();
		}

		private void laKeinAufbau_VisibleChanged(object sender, System.EventArgs e)
		{
			SetClientSize();
		}

		/// <summary>
		/// Cancel closes without any checks. Every other close must pass every validation step; a
		/// failure sets e.Cancel and leaves the dialog open with a message.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if(DialogResult == DialogResult.Cancel)
			{
				base.OnClosing (e);
				return;
			}

			if(!VerfügbarkeitPrüfen() || !ZephirDialogHelper.ValidateAllControls(groupBox1))
			{
				e.Cancel = true;
				return;
			}

			if(ucSM.SchichtModell == null)
			{
				e.Cancel = true;
				ZephirEvents.Notification(Sprachtools.Translate("Sie müssen ein Schichtmodell auswählen."));
				return;
			}

			try
			{
				// A fresh object is built, so the edited entry's own ID is not carried over to the
				// result.
				aktSchichtModellHistorySet = new SchichtModellHistorySet();
				if(dataStartdatum.ZephirValue == null) throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Startdatum ein."));
				if(dataStartdatum.ZephirValue > dateEnddatum.ZephirValue) throw new ApplicationException(Sprachtools.Translate("Das Enddatum liegt vor dem Startdatum."));
				if(ucSM.SchichtModell != null)
				{
					aktSchichtModellHistorySet.AktSchichtModell = ucSM.SchichtModell;
					aktSchichtModellHistorySet.Eintrittsdatum = dataStartdatum.ZephirValue;
					aktSchichtModellHistorySet.Austrittsdatum = dateEnddatum.ZephirValue;
					aktSchichtModellHistorySet.ArbeitsplatzID = ucArbeitsplatz.DatensatzID;

					// The message depends on why nothing is selected: the model has no layout
					// (warning visible) or the user chose nothing.
					if(cobSchichtArt.SelectedItem == null && laKeinAufbau.Visible)
					{
						throw new ApplicationException(Sprachtools.Translate("Für diesen Tag wurde keine Schicht definiert."));
					}
					else if(cobSchichtArt.SelectedItem == null && !laKeinAufbau.Visible)
					{
						throw new ApplicationException(Sprachtools.Translate("Für diesen Tag wurde keine Schicht ausgewählt."));
					}
					else
					{
						aktSchichtModellHistorySet.AnfangsschichtID = ((Betriebskalendar)cobSchichtArt.SelectedItem).BetriebskalenderID;
					}
					// Overlap errors get a warning box of their own; every other exception falls
					// through to the generic "Eingabefehler" notification.
					try
					{
						SchichtModellPruefung(personalID, this.schichtModellHistorySetID, dataStartdatum.ZephirValue, dateEnddatum.ZephirValue);
					}
					catch(ApplicationException ex)
					{
						e.Cancel = true;
						MessageBox.Show(this, ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
			}
			catch(Exception ex) 
			{
				e.Cancel = true;
				ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
				return;
			}
			// Reached only after all checks pass, so OK is set explicitly before the base closing
			// logic runs.
			DialogResult = DialogResult.OK;
			base.OnClosing (e);
		}

		/// <summary>
		/// The designer size fits the visible warning, so the first Shown shrinks the dialog while
		/// the warning is hidden.
		/// </summary>
		private void SchichtModellZuordnungDialog_Shown(object sender, EventArgs e)
		{
			SetClientSize();
		}

		/// <summary>
		/// An unavailable workplace is cleared at once. The status notices below only warn and do
		/// not block the selection.
		/// </summary>
		private void ucArbeitsplatz_AuswahlGeändert(object sender, EventArgs e)
		{
			if(ucArbeitsplatz.Arbeitsplatz == null)
				return;
			if(!VerfügbarkeitPrüfen())
			{
				ucArbeitsplatz.Arbeitsplatz = null;
				return;
			}
			if(ucArbeitsplatz.Arbeitsplatz.Status == ArbeitsplatzStatus.Gesperrt)
				ZephirEvents.Notification(Sprachtools.Translate("Der Arbeitsplatz ist gesperrt."), Sprachtools.S_Achtung);
			if(ucArbeitsplatz.Arbeitsplatz.Status == ArbeitsplatzStatus.Belegt)
				ZephirEvents.Notification(Sprachtools.Translate("Der Arbeitsplatz ist Belegt."), Sprachtools.S_Achtung);
			if(ucArbeitsplatz.Arbeitsplatz.Status == ArbeitsplatzStatus.teilweise)
				ZephirEvents.Notification(Sprachtools.Translate("Der Arbeitsplatz ist nur teilweise verfügbar."), Sprachtools.S_Achtung);
		}

		/// <summary>
		/// A new model always reloads the shift list; resetting the flag bypasses the guard in
		/// cobSchichtArtAusfuellung. Nothing is loaded until a start date exists.
		/// </summary>
		private void ucSM_AuswahlGeändert(object sender, System.EventArgs e)
		{
			laKeinAufbau.Visible = false;
			schichteGeladen = false;
			if(ucSM.SchichtModell != null && this.dataStartdatum.ZephirValue != null)
			{
				cobSchichtArtAusfuellung(ucSM.SchichtModell.ID, dataStartdatum.ZephirValue.Date);
			}
		}

		/// <summary>
		/// Unlike AuswahlGeändert, this does not reset the flag, so the list is filled only if it
		/// has not been loaded yet.
		/// </summary>
		private void ucSM_ContentChanged(object sender, System.EventArgs e)
		{
			laKeinAufbau.Visible = false;
			if(dataStartdatum.ZephirValue != null)
			{
				cobSchichtArtAusfuellung(ucSM.SchichtModell.ID, dataStartdatum.ZephirValue.Date);
			}
		} 

		#endregion

		#region Vom Designer bearbeitet

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// buAbbrechen is the form's CancelButton and carries DialogResult Cancel, so pressing
		/// Escape also takes the unchecked cancel path in OnClosing.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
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
			this.ucArbeitsplatz = new PersonalModul.Arbeitsplatz.ArbeitplatzPicker();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.ucArbeitsplatz);
			this.groupBox1.Controls.Add(this.laKeinAufbau);
			this.groupBox1.Controls.Add(this.cobSchichtArt);
			this.groupBox1.Controls.Add(this.label44);
			this.groupBox1.Controls.Add(this.dataStartdatum);
			this.groupBox1.Controls.Add(this.label43);
			this.groupBox1.Controls.Add(this.ucSM);
			this.groupBox1.Controls.Add(this.label65);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.dateEnddatum);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(560, 186);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 115);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(135, 22);
			this.label2.TabIndex = 18;
			this.label2.Text = "Arbeitsplatz";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKeinAufbau
			// 
			this.laKeinAufbau.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.laKeinAufbau.BackColor = System.Drawing.SystemColors.Info;
			this.laKeinAufbau.ForeColor = System.Drawing.Color.Red;
			this.laKeinAufbau.Location = new System.Drawing.Point(149, 143);
			this.laKeinAufbau.Name = "laKeinAufbau";
			this.laKeinAufbau.Size = new System.Drawing.Size(395, 35);
			this.laKeinAufbau.TabIndex = 16;
			this.laKeinAufbau.Text = "Für dieses Schichtmodell existieren keine Datensätze!";
			this.laKeinAufbau.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.laKeinAufbau.Visible = false;
			this.laKeinAufbau.VisibleChanged += new System.EventHandler(this.laKeinAufbau_VisibleChanged);
			// 
			// cobSchichtArt
			// 
			this.cobSchichtArt.BackColor = System.Drawing.SystemColors.Window;
			this.cobSchichtArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobSchichtArt.Location = new System.Drawing.Point(149, 84);
			this.cobSchichtArt.Name = "cobSchichtArt";
			this.cobSchichtArt.SelectedID = 0;
			this.cobSchichtArt.Size = new System.Drawing.Size(141, 23);
			this.cobSchichtArt.TabIndex = 15;
			// 
			// label44
			// 
			this.label44.Location = new System.Drawing.Point(6, 52);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(135, 21);
			this.label44.TabIndex = 12;
			this.label44.Text = "Startdatum";
			this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dataStartdatum
			// 
			this.dataStartdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dataStartdatum.Location = new System.Drawing.Point(149, 52);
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
			this.label43.Location = new System.Drawing.Point(8, 24);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(126, 22);
			this.label43.TabIndex = 11;
			this.label43.Text = "Schichtplan";
			this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSM
			// 
			this.ucSM.Location = new System.Drawing.Point(149, 24);
			this.ucSM.Name = "ucSM";
			this.ucSM.Size = new System.Drawing.Size(400, 22);
			this.ucSM.TabIndex = 10;
			this.ucSM.AuswahlGeändert += new System.EventHandler(this.ucSM_AuswahlGeändert);
			// 
			// label65
			// 
			this.label65.Location = new System.Drawing.Point(8, 84);
			this.label65.Name = "label65";
			this.label65.Size = new System.Drawing.Size(135, 23);
			this.label65.TabIndex = 13;
			this.label65.Text = "Mit welcher Schicht";
			this.label65.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(368, 52);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 21);
			this.label1.TabIndex = 12;
			this.label1.Text = "Enddatum";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dateEnddatum
			// 
			this.dateEnddatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateEnddatum.Location = new System.Drawing.Point(462, 52);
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
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(368, 192);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(88, 24);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(464, 192);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(88, 24);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// ucArbeitsplatz
			// 
			this.ucArbeitsplatz.Arbeitsplatz = null;
			this.ucArbeitsplatz.ArbeitsplatzNummer = "";
			this.ucArbeitsplatz.Location = new System.Drawing.Point(149, 115);
			this.ucArbeitsplatz.Name = "ucArbeitsplatz";
			this.ucArbeitsplatz.Size = new System.Drawing.Size(395, 22);
			this.ucArbeitsplatz.TabIndex = 17;
			this.ucArbeitsplatz.AuswahlGeändert += new System.EventHandler(this.ucArbeitsplatz_AuswahlGeändert);
			// 
			// SchichtModellZuordnungDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(572, 225);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.groupBox1);
			this.Name = "SchichtModellZuordnungDialog";
			this.Text = "Schichtplan hinzufügen";
			this.Shown += new System.EventHandler(this.SchichtModellZuordnungDialog_Shown);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
