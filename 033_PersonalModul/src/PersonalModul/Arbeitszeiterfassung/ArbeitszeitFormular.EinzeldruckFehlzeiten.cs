/*
 * Prints the working-time form's current tab as a report preview and maintains the absence
 * (Fehlzeit) list and the attendance list order. Einzeldruck branches first on whether `personal`
 * or `leiharbeiter` is set, then on the selected tab. Each print builds a list of FormParam
 * values, or for the absence tab an in-memory DataSet, and opens a PreviewForm as an MDI child of
 * this form. FehlzeitNeu, FehlzeitBearbeiten and FehlzeitLöschen change absences through
 * FehlzeitDialog or Delete, then reload attendances and clear `zeitkontogeladen`.
 * JahresabschlussPrüfen sets `jabVerweigert`, which FehlzeitNeu checks before it allows a new
 * absence.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using FormularModul;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// Arbeitszeiterfassungsformular
	/// </summary>
	public partial class ArbeitszeitFormular : WindowsControlLibrary.Base.ZephirBaseForm2
	{
		#region Diverse Methoden

		/// <summary>
		/// Formulardrucke
		/// </summary>
		private void Einzeldruck()
		{
			#region Druck - Personalliste
			// A selected employee takes precedence over a selected external worker; when neither
			// is set, only the "nothing selected" message appears.
			if (personal != null)
			{
				// Datumsvorbelegungen
				BuchungsmonatAusgeben(personal, null);

				#region Anwesenheiten-Liste

				// Only the tabs tested here produce a print, and any other selected tab does
				// nothing. When `nurJahr` is set, Monat is 0 and the month name is empty;
				// otherwise `monatsNamen` is indexed by month minus one, so March reads index 2.
				if (tcFormular.SelectedTab == tpAnwesenheiten)
				{
					// Values fuer die Parameter werden festgelegt
					System.Collections.ArrayList alParams = new System.Collections.ArrayList(5);
					// Personalnummer
					alParams.Add(new FormularModul.FormParam("PersID", personal.ID));
					// Monat
					alParams.Add(new FormularModul.FormParam("Monat", (nurJahr ? 0 : dtBuchungsmonat.Month)));
					// MonatÜbersetzt
					alParams.Add(new FormularModul.FormParam("MonatÜbersetzt", (nurJahr ? "" : monatsNamen[dtBuchungsmonat.Month - 1])));
					// Jahr
					alParams.Add(new FormularModul.FormParam("Jahr", dtBuchungsmonat.Year));
					// Name
					alParams.Add(new FormularModul.FormParam("Name", personal.VollName));
					// PersNummer
					alParams.Add(new FormularModul.FormParam("PersNummer", personal.Nummer));

					//Erstellt Fenster und übergibt die Parameter
					MdiHelper.AddChild(new PreviewForm(user, FormularModul.ModulNummer.PersonalModul, FormularModul.Formular.Maske.Personal, FormularModul.Formular.SubMaske.PersonalAnwesenheitswerte, 0, null, -1, alParams)
						{ Caption = Sprachtools.Translate("Zeitwirtschaft/Anwesenheiten : ") + personal.Nummer.ToString() + " " + personal.VollName },
						this
						);
				}
				#endregion

				#region Urlaub-Liste
				else
					if (tcFormular.SelectedTab == tpUrlaub)
					{
						// Built with the same arguments as the list summed just below; its
						// Resttage is used when only the year is shown, and its Gesamt feeds
						// Gesamturlaub.
						Urlaubsliste vonListe = new Urlaubsliste(
							personal,
							(nurJahr ? 0 : dtBuchungsmonat.Month),
							dtBuchungsmonat.Year,
							cbGebucht.Checked);

						// Both sums are accumulated from the Urlaubslänge of each Urlaub entry and
						// start at zero, so an empty list prints 0.
						decimal uVormonate = 0;
						decimal uMonat = 0;

						// Urlaub bis Vormonat
						if (dtBuchungsmonat.Month > 1)
						{
							// Covers January 1 up to the last day of the month before the booking
							// month, e.g. May 2024 gives 2024-01-01 to 2024-04-30 via
							// DaysInMonth(2024, 4) = 30; in January the block is skipped and
							// uVormonate stays 0.
							DateTime dtFrom = new DateTime(dtBuchungsmonat.Year, 1, 1);
							DateTime dtTo = new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month - 1, DateTime.DaysInMonth(dtBuchungsmonat.Year, dtBuchungsmonat.Month - 1));
							// This range constructor receives no booked flag, unlike the month and
							// year lists.
							foreach (Urlaub u in new Urlaubsliste(personal, dtFrom, dtTo).UListe)
							{ uVormonate = uVormonate + u.Urlaubslänge; }
						}

						// Urlaub Monat
						foreach (Urlaub u in new Urlaubsliste(personal, (nurJahr ? 0 : dtBuchungsmonat.Month), dtBuchungsmonat.Year, cbGebucht.Checked).UListe)
						{ uMonat = uMonat + u.Urlaubslänge; }



						// Restanspruch und Gesamt Urlaubstage
						Urlaubsliste restListe = null;

						if (!nurJahr)
						{ restListe = new Urlaubsliste(personal, 0, dtBuchungsmonat.Year, cbGebucht.Checked); }

						// Values fuer die Parameter werden festgelegt
						System.Collections.ArrayList alParams = new System.Collections.ArrayList(7);

						// The preview receives these seven values under exactly these names.
						alParams.Add(new FormularModul.FormParam("PersID", personal.ID));				//Personalnummer
						alParams.Add(new FormularModul.FormParam("Monat", nurJahr ? 0 : dtBuchungsmonat.Month));	//Monat
						alParams.Add(new FormularModul.FormParam("Jahr", dtBuchungsmonat.Year));			//Jahr
						alParams.Add(new FormularModul.FormParam("UVormonate", uVormonate));					//Urlaub bis Vormonaten
						alParams.Add(new FormularModul.FormParam("UaktMonat", uMonat));							//Urlaub aktueller Monat
						alParams.Add(new FormularModul.FormParam("URestanspruch", (nurJahr ? vonListe.Resttage : restListe.Resttage)));	//Restanspruch
						// The previous year's carry-over, personal.RestVJ, is subtracted from the
						// list's Gesamt, e.g. Gesamt 32 and RestVJ 2 print 30.
						alParams.Add(new FormularModul.FormParam("Gesamturlaub", (vonListe.Gesamt - personal.RestVJ)));  //Gesamturlaub im Urlaubsjahr

						//Erstellt Fenster und übergibt die Parameter
						MdiHelper.AddChild(new PreviewForm(user, FormularModul.ModulNummer.PersonalModul, FormularModul.Formular.Maske.Personal, FormularModul.Formular.SubMaske.PersonalUrlaub, 0, null, -1, alParams)
							{ Caption = Sprachtools.Translate("Zeitwirtschaft/Urlaub : ") + personal.Nummer.ToString() + " " + personal.VollName },
							this
							);

					}
					#endregion

				#region Fehlzeiten-Liste

				else
					if (tcFormular.SelectedTab == tpFehlzeiten)
				{

					// Ermittlung der Daten
					DataSet dsFehlzeiten = new DataSet("Fehlzeiten");
					// The absence print is fed from this table rather than from parameters alone,
					// so the table name and the "dc…" column names are what the preview receives.
					DataTable dtFehlzeiten = new DataTable("Fehlzeitenliste");
					DataRow row;
					DataColumn dcPersNr = new DataColumn("dcPersNr", typeof(int));
					DataColumn dcPersVollName = new DataColumn("dcPersVollName", typeof(string));
					DataColumn dcFehlzeitArt = new DataColumn("dcFehlzeitArt", typeof(string));
					DataColumn dcFehlzeitVon = new DataColumn("dcFehlzeitVon", typeof(DateTime));
					DataColumn dcFehlzeitBis = new DataColumn("dcFehlzeitBis", typeof(DateTime));
					DataColumn dcAnzahlTage = new DataColumn("dcAnzahlTage", typeof(int));
					DataColumn dcTyp = new DataColumn("dcTyp", typeof(int));

					// One running day total is shared by both sections; it is reset after the
					// sick-leave sum row, so the second sum covers only Fehlzeit rows.
					int summeKNAF = 0;
					// These flags make a "Summe" row appear only for a section that added at least
					// one row.
					bool vorhandenK = false;
					bool vorhandenF = false;

					dtFehlzeiten.Columns.Add(dcPersNr);
					dtFehlzeiten.Columns.Add(dcPersVollName);
					dtFehlzeiten.Columns.Add(dcFehlzeitArt);
					dtFehlzeiten.Columns.Add(dcFehlzeitVon);
					dtFehlzeiten.Columns.Add(dcFehlzeitBis);
					dtFehlzeiten.Columns.Add(dcAnzahlTage);
					dtFehlzeiten.Columns.Add(dcTyp);

					#region Krankmeldungen

					// Every list item with a Tag is cast to Krankmeldung, and items without a Tag
					// are skipped.
					foreach (ListViewItem lvi in lvKrankmeldung.Items)
					{
						if (lvi.Tag != null)
						{
							Krankmeldung k = (Krankmeldung)lvi.Tag;
							row = dtFehlzeiten.NewRow();

							// The day count comes from KrankenTage over the date parts of KrankVon
							// and KrankBis, and the same number goes into both the row and the
							// running total.
							int krDuration = k.KrankenTage(k.KrankVon.Date, k.KrankBis.Date);
							summeKNAF += krDuration;

							row[dcPersNr] = personal.Nummer;
							row[dcPersVollName] = personal.VollName;
							row[dcFehlzeitArt] = Sprachtools.Translate("Krank: ") + k.Krankmeldungsart;
							row[dcFehlzeitVon] = k.KrankVon.Date;
							row[dcFehlzeitBis] = k.KrankBis.Date;
							row[dcAnzahlTage] = krDuration;
							// dcTyp marks the row kind: 0 for sick leave, 1 for other absences and
							// 3 for sum rows.
							row[dcTyp] = 0;

							dtFehlzeiten.Rows.Add(row);
							vorhandenK = true;
						}
					}
					if (vorhandenK)
					{
						// Sum rows set only the label, day total and type; the person and date
						// columns stay DBNull.
						row = dtFehlzeiten.NewRow();
						row[dcFehlzeitArt] = Sprachtools.Translate("Summe");
						row[dcAnzahlTage] = summeKNAF;
						row[dcTyp] = 3;
						dtFehlzeiten.Rows.Add(row);
						// Reset so the absence sum that follows does not include the sick days,
						// e.g. 5 sick days and 2 absence days give sums of 5 and 2, not 5 and 7.
						summeKNAF = 0;
					}
					#endregion

					#region Fehlzeiten

					foreach (ListViewItem lvi in lvFehlzeiten.Items)
					{
						if (lvi.Tag != null)
						{
							// Tagged items of lvFehlzeiten are cast to Fehlzeit, mirroring the
							// sick-leave loop above.
							Fehlzeit f = (Fehlzeit)lvi.Tag;
							row = dtFehlzeiten.NewRow();
							int d = f.FehlzeitDauerTage;
							summeKNAF += d;
							row[dcPersNr] = personal.Nummer;
							row[dcPersVollName] = personal.VollName;
							row[dcFehlzeitArt] = Sprachtools.Translate("Fehlzeit: ") + f.FArt.Name;
							row[dcFehlzeitVon] = f.DateVon.Date;
							row[dcFehlzeitBis] = (f.DateBis == null) ? f.DateVon.Date : f.DateBis.Date;
							row[dcAnzahlTage] = f.FehlzeitDauerTage;
							row[dcTyp] = 1;
							dtFehlzeiten.Rows.Add(row);
							vorhandenF = true;
						}
					}
					if (vorhandenF)
					{
						row = dtFehlzeiten.NewRow();
						row[dcFehlzeitArt] = Sprachtools.Translate("Summe");
						row[dcAnzahlTage] = summeKNAF;
						row[dcTyp] = 3;
						dtFehlzeiten.Rows.Add(row);
					}
					#endregion

					// The table is attached only after all rows, including both sum rows, are in
					// place.
					dsFehlzeiten.Tables.Add(dtFehlzeiten);

					// Values fuer die Parameter werden festgelegt
					System.Collections.ArrayList alParams = new System.Collections.ArrayList(5);

					// These parameters go to a PreviewForm overload that takes the list in another
					// position and the DataSet as its last argument.
					alParams.Add(new FormularModul.FormParam("PersID", personal.ID));				//Personalnummer
					alParams.Add(new FormularModul.FormParam("Monat", nurJahr ? 0 : dtBuchungsmonat.Month));	//Monat
					alParams.Add(new FormularModul.FormParam("Jahr", dtBuchungsmonat.Year));			//Jahr
					alParams.Add(new FormularModul.FormParam("Name", personal.VollName));					//Name
					alParams.Add(new FormularModul.FormParam("PersNummer", personal.Nummer));				//PersNummer
				
					//Erstellt Fenster und übergibt die Parameter
					MdiHelper.AddChild(new PreviewForm(user, FormularModul.ModulNummer.PersonalModul, FormularModul.Formular.Maske.Personal, FormularModul.Formular.SubMaske.PersonalFehlzeitliste, 0, alParams, null, -1, dsFehlzeiten)
					{ Caption = Sprachtools.Translate("Zeitwirtschaft/Fehlzeiten : ") + personal.Nummer.ToString() + " " + personal.VollName },
							this
							);
				}
				#endregion

				#region Zeitkonto-Liste

				else
					if (tcFormular.SelectedTab == tpZeitkonto)
				{
					// Values fuer die Parameter werden festgelegt
					System.Collections.ArrayList alParams = new System.Collections.ArrayList(9);

					// Hour values are parsed from the displayed text boxes through
					// Zeitkonto.StringToStunden, so the print shows whatever those boxes hold at
					// this moment.
					alParams.Add(new FormularModul.FormParam("PersID", personal.ID));				//Personalnummer
					alParams.Add(new FormularModul.FormParam("Monat", nurJahr ? 0 : dtBuchungsmonat.Month));	//Monat
					alParams.Add(new FormularModul.FormParam("Jahr", dtBuchungsmonat.Year));			//Jahr
					alParams.Add(new FormularModul.FormParam("sollmonat", Zeitkonto.StringToStunden(tbSoll.Text)));	//Sollzeit in Stunden
					alParams.Add(new FormularModul.FormParam("istmonat", Zeitkonto.StringToStunden(tbIst.Text)));	//Istzeit in Stunden
					alParams.Add(new FormularModul.FormParam("fehlmonat", Zeitkonto.StringToStunden(tbFehl.Text)));	//Fehlzeit in Stunden
					alParams.Add(new FormularModul.FormParam("solljahr", Zeitkonto.StringToStunden(tbSollJahr.Text)));	//Sollzeit in Stunden des Jahres
					alParams.Add(new FormularModul.FormParam("istjahr", Zeitkonto.StringToStunden(tbIstJahr.Text)));	//Istzeit in Stunden des Jahres
					alParams.Add(new FormularModul.FormParam("fehljahr", Zeitkonto.StringToStunden(tbFehlJahr.Text)));	//Fehlzeit in Stunden des Jahres

					//Erstellt Fenster und übergibt die Parameter
					MdiHelper.AddChild(new PreviewForm(user, FormularModul.ModulNummer.PersonalModul, FormularModul.Formular.Maske.Personal, FormularModul.Formular.SubMaske.PersonalZeitkonto, 0, null, -1, alParams)
					{ Caption = Sprachtools.Translate("Zeitwirtschaft/Zeitkonto : ") + personal.Nummer.ToString() + " " + personal.VollName },
							this
							);
				}
				#endregion
			}

			#endregion

			#region Druck - Fremdpersonal    

			else
				if (leiharbeiter != null)
			{
				// Datumsvorbelegungen
				BuchungsmonatAusgeben(null, leiharbeiter);

				#region Anwesenheiten-Liste

				// External workers are identified by LeihArbID instead of PersID and use their own
				// report sub-masks.
				if (tcFormular.SelectedTab == tpAnwesenheiten)
				{
					// Values fuer die Parameter werden festgelegt
					System.Collections.ArrayList alParams = new System.Collections.ArrayList();

					// An empty constructor capacity is used here; the list grows as needed for the
					// six parameters.
					alParams.Add(new FormParam("Monat", nurJahr ? 0 : dtBuchungsmonat.Month));
					alParams.Add(new FormParam("MonatÜbersetzt", nurJahr ? "" : monatsNamen[dtBuchungsmonat.Month - 1]));
					alParams.Add(new FormParam("Jahr", dtBuchungsmonat.Year));
					alParams.Add(new FormParam("LeihArbID", leiharbeiter.ID));
					alParams.Add(new FormParam("Name", leiharbeiter.VollName));
					alParams.Add(new FormParam("Leihnummer", leiharbeiter.Nummer));

					//Erstellt Fenster und übergibt die Parameter
					MdiHelper.AddChild(new PreviewForm(user, FormularModul.ModulNummer.PersonalModul, FormularModul.Formular.Maske.Personal, FormularModul.Formular.SubMaske.PersonalLeiharbeiteranwesenheiten, 0, null, -1, alParams)
					{ Caption = Sprachtools.Translate("Zeitwirtschaft/Anwesenheiten : ") + leiharbeiter.Nummer.ToString() + " " + leiharbeiter.VollName },
							this
							);
				}
				#endregion

				#region Zeitkonto-Liste

				else
					if (tcFormular.SelectedTab == tpZeitkonto)
				{
					// Values fuer die Parameter werden festgelegt
					System.Collections.ArrayList alParams = new System.Collections.ArrayList();

					// Unlike the employee time account, no absence hours (fehlmonat, fehljahr) are
					// passed.
					alParams.Add(new FormParam("LeihArbID", leiharbeiter.ID));						//Personalnummer
					alParams.Add(new FormParam("Monat", nurJahr ? 0 : dtBuchungsmonat.Month));				//Monat
					alParams.Add(new FormParam("Jahr", dtBuchungsmonat.Year));						//Jahr
					alParams.Add(new FormParam("sollmonat", Zeitkonto.StringToStunden(tbSoll.Text)));		//Sollzeit in Stunden
					alParams.Add(new FormParam("istmonat", Zeitkonto.StringToStunden(tbIst.Text)));			//Istzeit in Stunden
					alParams.Add(new FormParam("solljahr", Zeitkonto.StringToStunden(tbSollJahr.Text)));	//Sollzeit in Stunden des Jahres
					alParams.Add(new FormParam("istjahr", Zeitkonto.StringToStunden(tbIstJahr.Text)));		//Istzeit in Stunden des Jahres

					//Erstellt Fenster und übergibt die Parameter
					MdiHelper.AddChild(new PreviewForm(user, FormularModul.ModulNummer.PersonalModul, FormularModul.Formular.Maske.Personal, FormularModul.Formular.SubMaske.PersonalLeiharbeiterZeitkonto, 0, null, -1, alParams)
					{ Caption = Sprachtools.Translate("Zeitwirtschaft/Zeitkonto : ") + leiharbeiter.Nummer.ToString() + " " + leiharbeiter.VollName },
							this
							);
				}
				#endregion

				#region Urlaub und Fehlzeiten

				else
					if (tcFormular.SelectedTab == tpUrlaub)
				{
					// Meldung anzeigen, dass Fremdpersonal keine Urlaubsdaten hat
					MessageBox.Show(this, Sprachtools.Translate("Für Fremdpersonal können keine Urlaubsdaten gedruckt werden."), Sprachtools.Translate("Drucken"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
					if (tcFormular.SelectedTab == tpFehlzeiten)
				{
					// Meldung anzeigen, dass Fremdpersonal keine Fehlzeitdaten hat
					MessageBox.Show(this, Sprachtools.Translate("Für Fremdpersonal können keine Fehlzeitdaten gedruckt werden."), Sprachtools.Translate("Drucken"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				#endregion
			}
			#endregion

			#region Nichts angewählt

			else
			{
				// Meldung anzeigen, dass nichts zum drucken angewählt wurde
				MessageBox.Show(this, Sprachtools.Translate("Es wurde nichts zum Drucken ausgewählt."), Sprachtools.Translate("Drucken"), MessageBoxButtons.OK, MessageBoxIcon.Information);

			}
			#endregion
		}

		/// <summary>
		/// Builds a colored attendance-list row for an absence: F is lavender, K light salmon and U
		/// pale green, and any other Art keeps the default color. `inserting` stays true while the
		/// row is built and placed, and InsertItem also sets it.
		/// </summary>
		private void ErzeugeAnwesenheitsItem(Abwesenheit A, DateTime Datum)
		{
			inserting = true;
			// One empty string per column guarantees that every subitem exists before
			// UpdateAnwesenheitsItem and InsertItem index into them.
			ListViewItem lvi = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
			lvi.Tag = A;

			switch (A.Art)
			{
				case 'F':
					lvi.BackColor = Color.Lavender;
					break;
				case 'K':
					lvi.BackColor = Color.LightSalmon;
					break;
				case 'U':
					lvi.BackColor = Color.PaleGreen;
					break;
			}

			// Must run before InsertItem, because InsertItem orders rows by the text of the
			// chUhrzeitVon subitem.
			UpdateAnwesenheitsItem(lvi, Datum);

			InsertItem(lvi);
			inserting = false;
		}

		/// <summary>
		/// Fehlzeit bearbeiten
		/// </summary>
		private void FehlzeitBearbeiten()
		{
			// Nothing happens without a selection or when the selected row carries no Fehlzeit.
			if (lvFehlzeiten.SelectedItems.Count == 0)
			{ return; }
			if (lvFehlzeiten.SelectedItems[0].Tag == null)
			{ return; }

			// The dialog receives the Fehlzeit object taken from the row's Tag, so refreshing that
			// row afterwards shows the dialog's changes.
			using (FehlzeitDialog fDlg = new FehlzeitDialog((Fehlzeit)lvFehlzeiten.SelectedItems[0].Tag, personal))
			{
				if (fDlg.ShowDialog(this) == DialogResult.OK)
				{
					// After values are taken over from the shift model, the whole list is
					// reloaded; otherwise only the selected row is refreshed, and only when booked
					// entries are not being shown.
					if (fDlg.Wertelautschichtmodellübernommen)
					{ FehlzeitLaden(); }
					else
						if (!cbGebuchtFehlzeit.Checked)
					{ UpdateFehlzeitItem(lvFehlzeiten.SelectedItems[0]); }
					// Every confirmed edit reloads the attendances and clears `zeitkontogeladen`.
					AnwesenheitenLaden();
					zeitkontogeladen = false;
				}
			}
		}

		/// <summary>
		/// ListView mit Fehlzeitsätzen füllen
		/// </summary>
		private void FehlzeitLaden()
		{
			#region Füllen Fehlzeiten
			// Bei der massen Abfrage für jede Fehlzeit gibt es sonst ewige Laufzeiten. Damit werden die Daten, die bei der Berechnung durch xxxDialog.UebernahmeButton_Click
			//gebraucht werden, von Anfang an allokiert, so dass diese Aufrufe dann beim Jahresabschluss nicht mehr gemacht werden müssen.
			bool Feiertage = Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_Feiertage;
			// The three current cache flags are saved so the finally block can restore them after
			// loading.
			bool Betriebskalender_Betriebskalender = Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_GetBetriebskalender;
			bool ArrArbTagObjAusfuellung = Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung;
			Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_Feiertage = true;
			Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_GetBetriebskalender = true;
			Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = true;
			// The list is cleared even when no employee is selected, leaving it empty in that
			// case.
			lvFehlzeiten.Empty();
			if (personal != null)
			{
				//Buchungsmonat vorgeben
				BuchungsmonatAusgeben(personal, null);

				//Fehlzeiten aus DB holen
				Fehlzeiten fehlzeiten = new Fehlzeiten(personal,
					nurJahr ? 0 : dtBuchungsmonat.Month,
					dtBuchungsmonat.Year,
					cbGebuchtFehlzeit.Checked);
				try
				{
					// Each row is added before UpdateFehlzeitItem fills its columns, and the list
					// is sorted by the Von column once all rows are in.
					foreach (Fehlzeit f in fehlzeiten.Fehlzeitenliste)
					{
						ListViewItem lvi = new ListViewItem(new string[lvFehlzeiten.Columns.Count]);
						lvi.Tag = f;
						lvFehlzeiten.Items.Add(lvi);
						UpdateFehlzeitItem(lvi);
					}
					lvFehlzeiten.SortBy(chFehlzeitVon, true);
				}
				finally //Restore
				{
					Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_Feiertage = Feiertage;
					Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_GetBetriebskalender = Betriebskalender_Betriebskalender;
					Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = ArrArbTagObjAusfuellung;
				}
			}

			#endregion
		}

		/// <summary>
		/// Fehlzeit löschen
		/// </summary>
		private void FehlzeitLöschen()
		{
			// Deleting needs a selected row with a Fehlzeit in its Tag.
			if (lvFehlzeiten.SelectedItems.Count == 0)
			{ return; }
			if (lvFehlzeiten.SelectedItems[0].Tag == null)
			{ return; }

			try
			{
				Fehlzeit f = (Fehlzeit)lvFehlzeiten.SelectedItems[0].Tag;

				// A booked absence can be deleted only by an admin, for the loaded employee, and
				// only when its start year equals personal.AktAbschlussJahr; e.g. AktAbschlussJahr
				// 2023 and DateVon in 2022 raises the exception, which the catch below turns into
				// a notification.
				if (f.Gebucht)
				{
					if (isAdmin && personal != null && personal.ID == f.Personal.ID)
					{
						DateTime dtf_Akt = f.DateVon.Date; //Abfragen holt jedesmal von DB
						if (dtf_Akt.Year == personal.AktAbschlussJahr)
						{
							if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass Sie diese gebuchte Fehlzeit löschen wollen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
							{ return; }
						}
						else
						{
							throw new System.ApplicationException(Sprachtools.Translate("Gebuchte Fehlzeiten können hier nicht gelöscht werden."));
						}
					}
					else
					{
						throw new System.ApplicationException(Sprachtools.Translate("Gebuchte Fehlzeiten können hier nicht gelöscht werden."));
					}
					
				}
				else
					if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass Sie diese Fehlzeit löschen wollen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
				{ return; }

				// Gebucht is read again after Delete; for booked absences,
				// Zeitkonto.AktualisiereAbschlüsse recalculates the closings over VonGesamt to
				// BisGesamt.
				f.Delete();

				// Update der Überstunden, wenn es gebuchte F.sind
				if (f.Gebucht)
				{ Zeitkonto.AktualisiereAbschlüsse(f.VonGesamt, f.BisGesamt, personal); }

				// The row is removed by its Fehlzeit object, followed by the same attendance
				// reload and `zeitkontogeladen` reset as after an edit.
				lvFehlzeiten.DeleteItem(f);
				AnwesenheitenLaden();
				zeitkontogeladen = false;
			}
			catch (System.ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Löschen"));
			}
		}

		/// <summary>
		/// Neue Fehlzeit erfassen
		/// </summary>
		private void FehlzeitNeu()
		{
			// Feldüberprüfung:
			if (!ValidateAllControls(this))
			{ return; }

			// `jabVerweigert` is set when the user declined the year-end closing offered by
			// JahresabschlussPrüfen.
			if (jabVerweigert)
			{
				MessageBox.Show(this, Sprachtools.Translate("Sie müssen erst einen Jahresabschluss für diesen Mitarbeiter durchführen\num Fehlzeiten fürs neue Jahr anlegen zu können."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			try
			{
				// When QueryEditmode returns true the mask is reloaded; in either case the form
				// then switches to edit mode if it is not already in it.
				if (personal.QueryEditmode())
				{ MaskenLaden(); }

				if (!editiermodus)
				{
					Editiermodus(true);
					SetProtected();
					bearbeiten = true;
					MaskenLaden();
					geladen = true;
				}

				// The Fehlzeit exists before the dialog opens, so a cancelled dialog calls Delete
				// on it.
				Fehlzeit f = new Fehlzeit(personal);
				using (FehlzeitDialog fDlg = new FehlzeitDialog(f, personal))
				{
					if (fDlg.ShowDialog(this) == DialogResult.OK)
					{
						// The booked filter is switched off after the dialog. The new row is
						// inserted directly only if the list was showing unbooked entries; with
						// booked entries shown, only the attendances are reloaded.
						bool warGebucht = cbGebuchtFehlzeit.Checked;
						cbGebuchtFehlzeit.Checked = false;

						if (fDlg.Wertelautschichtmodellübernommen)
						{ FehlzeitLaden(); }
						else if (!warGebucht)
						{//3.7.0 Die Fehlzeit wird nach der Uebernahme geblockt, wenn man jedoch eine neue 
							// anlegt, wird das Feld für die blockiert erstmal disabled (bCB) und man kann Daten ändern -> NullPointerException
							ListViewItem lvi = new ListViewItem(new string[lvFehlzeiten.Columns.Count]);
							lvi.Tag = f;
							// Inserted at position 1, leaving the first row in place, then
							// selected and focused before its columns are filled.
							lvFehlzeiten.Items.Insert(1, lvi);
							lvi.Selected = true;
							lvi.Focused = true;
							UpdateFehlzeitItem(lvi);
						}
						AnwesenheitenLaden();
						zeitkontogeladen = false;
					}
					else //Dialog abgebrochen
					{
						f.Delete();
					}
				}
			}
			catch (System.ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Neue Fehlzeit"));
			}
		}

		/// <summary>
		/// Einfügen eines Items an der richtigen Stelle
		/// </summary>
		/// <param name="Lvi">das einzufügende Item</param>
		private void InsertItem(ListViewItem Lvi)
		{
			// Rows are compared from index 1 on; with a single existing row, the new row is simply
			// appended.
			inserting = true;
			// Keine Daten vorhanden ?
			if (Lvi == null)
			{ return; }

			// Erster Satz ?
			if (lvAnwesenheiten.Items.Count == 1)
			{ lvAnwesenheiten.Items.Add(Lvi); }
			else
			{
				// wann ?
				for (int i = 1; i < lvAnwesenheiten.Items.Count; i++)
				{
					// ueberspringt "Neue" Eingabe
					if (lvAnwesenheiten.Items[i].Text == Sprachtools.Translate("Neu"))
					{ continue; }

					// Compare Date
					DateTime CompareItem1 = (lvAnwesenheiten.Items[i].Tag is Anwesenheit) ? ((Anwesenheit)lvAnwesenheiten.Items[i].Tag).Datum.Date : ((Abwesenheit)lvAnwesenheiten.Items[i].Tag).DatumVon.Date;
					// Tags that are not Anwesenheit are treated as Abwesenheit, and their DatumVon
					// gives the date to compare.
					DateTime CompareItem2 = (Lvi.Tag is Anwesenheit) ? ((Anwesenheit)Lvi.Tag).Datum.Date : ((Abwesenheit)Lvi.Tag).DatumVon.Date;

					// The new row goes before the first row with a later date; e.g. with rows
					// dated the 3rd and the 5th, a row for the 4th lands before the 5th.
					if (CompareItem1 > CompareItem2)
					{
						lvAnwesenheiten.Items.Insert(i, Lvi);
						inserting = false;
						return;
					}
					else
						if (CompareItem1 == CompareItem2)
					{
						// On equal dates the start times from the Von column decide. A new 08:00
						// row goes before an existing 09:00 row, while equal or later start times
						// keep scanning, so ties end up after existing rows.
						DateTime ItemUhrzeitVon1 = StringToTime(lvAnwesenheiten.Items[i].SubItems[chUhrzeitVon.Index].Text);
						DateTime ItemUhrzeitVon2 = StringToTime(Lvi.SubItems[chUhrzeitVon.Index].Text);

						if (ItemUhrzeitVon1 > ItemUhrzeitVon2)
						{
							// When the dates match and the existing item starts later, the new
							// item goes directly before it.
							lvAnwesenheiten.Items.Insert(i, Lvi);
							inserting = false;
							return;
						}
					}
				}
				// No later row was found, so the new row goes to the end.
				lvAnwesenheiten.Items.Add(Lvi);
			}
			inserting = false;
		}

		/// <summary>
		/// Prüft ob der Jahresabschluss für einen Mitarbeiter durchgeführt wurde.
		/// </summary>
		private void JahresabschlussPrüfen()
		{
			// The current year comes from the database connection's date, not from the local
			// clock.
			int iCurrentYear = dbConn.GetDate().Year;
			int iLetzterAbschluss = PersonalModul.PersonalEinrichtung.Jahresabschluss.Jahresabschluss.LetzterJahresabschluss();
			// The prompt appears only when a closing exists (value above 0) and the current year
			// exceeds it by more than three, e.g. last 2020 in 2024 prompts (2024 > 2023), while
			// 2021 in 2024 does not.
			if (iLetzterAbschluss > 0 && iCurrentYear > iLetzterAbschluss + 3)
			{
				DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Ihr letzter Jahresabschluss liegt mehr als zwei Jahre zurück.\nMöchten Sie nun einen Abschluss durchführen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				// Yes opens the closing dialog and clears `jabVerweigert`; No sets it, which
				// blocks FehlzeitNeu.
				if (result == DialogResult.Yes)
				{
					PersonalModul.PersonalEinrichtung.PersonalEinrichtung.AbschlussDialog(user);
					jabVerweigert = false;
				}
				else if (result == DialogResult.No)
				{
					jabVerweigert = true;
				}
			}
		}
		#endregion
	}
}
