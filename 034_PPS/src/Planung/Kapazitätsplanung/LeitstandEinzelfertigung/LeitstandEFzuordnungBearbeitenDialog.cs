/*
 * Edits a single LEFzuordnung in a modal dialog, changing the object directly while the user
 * works. The constructor loads the linked machine or storage entry, fills the combo boxes and
 * takes a LEFzuordnungBackup snapshot before any edit. MaskenLaden then fills every control. Each
 * Leave handler writes its field into the allocation, lets it recompute its times through
 * SetRaten, SetStartZeitUTC or SetEndeZeitUTC, and redraws through UpdateZeiten and
 * UpdateEinzeltage. OnClosing saves in a database transaction when the result is OK and restores
 * the snapshot otherwise. Related allocations can be opened in nested instances of the same
 * dialog.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using PPS.Einrichtung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Arbeitsgänge;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// LEFzuordnungBearbeitenDialog.
	/// </summary>
	public class LeitstandEFzuordnungBearbeitenDialog : ZephirBaseDialog
	{
		/// <summary>
		/// The allocation being edited; every handler changes it in place, so on cancel the only
		/// way back is the backup.
		/// </summary>
		private LEFzuordnung lefz;
		/// <summary>
		/// Snapshot taken in the constructor before any control writes into lefz; Restore is called
		/// on cancel and after a failed save.
		/// </summary>
		private LEFzuordnungBackup backup;
		/// <summary>
		/// True while the constructor fills controls, so the combo SelectedIndexChanged handlers
		/// return early instead of reacting to programmatic selections.
		/// </summary>
		private bool isLoading;
		/// <summary>
		/// Loaded once by ID in the constructor and used only for the summary text; it stays null
		/// when the allocation has no machine or none was found.
		/// </summary>
		private LEFmaschine lefMaschine = null;
		/// <summary>
		/// Loaded like lefMaschine; stays null when LefAblageID is 0 or no entry with that ID came
		/// back.
		/// </summary>
		private LEFablage lefAblage = null;
		/// <summary>
		/// Controls whether the list of related allocations is shown; nested dialogs get false, so
		/// they do not open further levels from their own list.
		/// </summary>
		private bool verwandteLefzLaden;
		/// <summary>
		/// Planned hours for processing and setup; cobBearbTyp_SelectedIndexChanged copies one of
		/// them into tbdNettoAG when the type is switched.
		/// </summary>
		private decimal bearbStundenLautAG;
		private decimal rüstStundenLautAG;
		/// <summary>
		/// Caption captured on the first UpdateStatistik call, so later calls can reset the title
		/// before appending the machine or storage suffix instead of stacking suffixes.
		/// </summary>
		private string basisTitel;

		private User user = null;
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbFAPos;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbFA;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvBelege;
		private System.Windows.Forms.ColumnHeader chBeleg;
		private System.Windows.Forms.ColumnHeader chKunde;
		private System.Windows.Forms.ColumnHeader chBelegPos;
		private System.Windows.Forms.ColumnHeader chLiefertermin;
		private PPS.Planung.Arbeitsgänge.ArbeitsgangPicker ucArbeitsgang;
		private System.Windows.Forms.Label label7;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbdBrutto;
		private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtEnde;
		private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtStart;
		private System.Windows.Forms.Label labelEnde;
		private System.Windows.Forms.Label labelStart;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvTage;
		private System.Windows.Forms.ColumnHeader chTag;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel6;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKommentar;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel5;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbdNetto;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ColumnHeader chBrutto;
		private System.Windows.Forms.ColumnHeader chNetto;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNettoAG;
		private System.Windows.Forms.Label label5;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNetto;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBrutto;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label6;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbdNettoAG;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbLetzterToolTip;
		private System.Windows.Forms.GroupBox gbNachbarn;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvWeitere;
		private System.Windows.Forms.ColumnHeader chWeitereVon;
		private System.Windows.Forms.ColumnHeader chWeitereBis;
		private System.Windows.Forms.ColumnHeader chWeitereBrutto;
		private System.Windows.Forms.GroupBox gbTage;
		private System.Windows.Forms.ColumnHeader chWeitereNetto;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
		private WindowsControlLibrary.BaseControls.ZephirLabel laWarnung;
		private System.Windows.Forms.Button buOK;
		private WindowsControlLibrary.BaseControls.ZephirButton buLöschen;
		private WindowsControlLibrary.BaseControls.ZephirButton buNeu;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobBearbTyp;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.Label label14;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtTagesNetto;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label12;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dtTag;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.Panel panelZeiten;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbAnzAK;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtWerktag;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel9;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel12;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel10;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel11;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel8;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel7;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel13;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtSonntag;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtSamstag;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtFeiertag;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel14;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtEinzeltag;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobStatus;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtFLKosten;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel16;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel15;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbArt;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbArtNum;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel17;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel18;

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="LeitstandEFzuordnungBearbeitenDialog"/> Klasse.
		/// </summary>
		public LeitstandEFzuordnungBearbeitenDialog(LEFzuordnung lefz, bool verwandteLefzLaden)
		{
			// Set before InitializeComponent so that filling and selecting combo items does not
			// run the change handlers; it is cleared only at the end of the constructor.
			isLoading = true;

			InitializeComponent();

			// Without a current user the constructor stops after building the controls, so no data
			// is loaded and isLoading stays true.
			if (User.Current == null)
			{
				return;
			}

			user = User.Current;
			// The item order is relied on elsewhere: index 0 means setup, 1 in-house processing
			// and 2 external work, in ResetBearbeitungsTyp, the change handler and OnClosing.
			cobBearbTyp.Items.Add(Sprachtools.Translate("Rüsten"));
			cobBearbTyp.Items.Add(Sprachtools.TranslateDom(Domain.PPS, "Bearbeiten"));
			cobBearbTyp.Items.Add(Sprachtools.Translate("Fremdleistung"));
			// For an offer there is a single locked status item, and OnClosing skips the status
			// fields because the combo is protected.
			if (lefz.FertigungsauftragTyp == FertigungsauftragTyp.Ferigungsangebot)
			{
				cobStatus.Items.Add(Sprachtools.Translate("Angebot"));
				cobStatus.Protected = true;
				cobStatus.SelectedIndex = 0;
			}
			else
			{
				// Status indices: 0 closed manually, 1 not closed, 2 taken from the order; the
				// third label shows the order's current closed state.
				cobStatus.Items.Add(Sprachtools.Translate("abgeschlossen"));
				cobStatus.Items.Add(Sprachtools.Translate("nicht abgeschlossen"));
				cobStatus.Items.Add(lefz.ZeiterfassungAbgeschlossenFA ? Sprachtools.Translate("automat. (abgeschlossen)") : Sprachtools.Translate("automat. (nicht abgeschl.)"));
				if (lefz.ZeiterfassungAusFA)
				{
					cobStatus.SelectedIndex = 2;
				}
				else
				{
					cobStatus.SelectedIndex = lefz.ZeiterfassungAbgeschlossenManuell ? 0 : 1;
				}
			}
			this.lefz = lefz;
			// The allocation holds planned minutes only for its own type, so the other type's
			// minutes are loaded separately. Example: a processing allocation with 90 planned
			// minutes gives bearbStundenLautAG 1.5, and the setup value comes from
			// LadeNettoMinutenLautAG.
			if(lefz.BearbTyp == Bearbeitungstyp.Durchlauf)
			{
				bearbStundenLautAG = lefz.NettoMinutenLautAG / 60m;
				rüstStundenLautAG = LEFzuordnung.LadeNettoMinutenLautAG(lefz, Bearbeitungstyp.Rüst) / 60m;
			}
			else
			{
				bearbStundenLautAG = LEFzuordnung.LadeNettoMinutenLautAG(lefz, Bearbeitungstyp.Durchlauf) / 60m;
				rüstStundenLautAG = lefz.NettoMinutenLautAG / 60m;
			}
			this.verwandteLefzLaden = verwandteLefzLaden;
			// The snapshot must come after this.lefz is set and before MaskenLaden, whose
			// UpdateAGzeiten can already write into lefz.
			backup = new LEFzuordnungBackup(lefz);
			tbArtNum.Text = lefz.ArtikelNummer;
			tbArt.Text = lefz.ArtikelBezeichnung;
			zephirLabel3.Text = Sprachtools.TranslateDom(Domain.leitstand, "Pos.");

			// A one-element ID list is loaded and the first result taken; if nothing comes back
			// lefMaschine stays null.
			if(lefz.LefMaschineID > 0)
			{
				LEFmaschineCollection maschList = new LEFmaschineCollection();
				List<int> ids = new List<int>();
				ids.Add(lefz.LefMaschineID);
				maschList.LadeEinträge(ids);
				if(maschList.Count > 0)
				{
					lefMaschine = maschList[0];
				}
			}
			if(lefz.LefAblageID > 0)
			{
				LEFablageCollection ablageList = new LEFablageCollection();
				List<int> ids = new List<int>();
				ids.Add(lefz.LefAblageID);
				// The loaded entries are searched for the exact ID instead of taking the first
				// one.
				ablageList.LadeEinträge(false, ids);
				foreach(LEFablage a in ablageList)
				{
					if(a.ID == lefz.LefAblageID)
					{
						lefAblage = a;
						break;
					}
				}
			}

			// Order matters: column types first, then the type combo (still guarded by isLoading),
			// then MaskenLaden, whose summary needs lefMaschine and lefAblage already loaded.
			InitListViewSort();
			ResetBearbeitungsTyp();
			MaskenLaden();

			// The currency label shows the currency code, or the short name when the code is
			// empty.
			this.zephirLabel15.Text = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
			isLoading = false;
			if (HandBuchTyp != HandBuchTyp.Produktion_Kapazitätsplanung)
			{
				HandBuchTyp = HandBuchTyp.Produktion_Kapazitätsplanung;
			}
		}

		/// <summary>
		/// Tells each list view how to sort its columns; the arrays are indexed by column position,
		/// so the position numbers, dates and durations sort by value instead of as text.
		/// </summary>
		private void InitListViewSort()
		{
			ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[lvBelege.Columns.Count];
			columnTypes[chBeleg.Index] = ZephirColumnTypes.ZephirString;
			columnTypes[chKunde.Index] = ZephirColumnTypes.ZephirString;
			columnTypes[chBelegPos.Index] = ZephirColumnTypes.ZephirNumeric;
			columnTypes[chLiefertermin.Index] = ZephirColumnTypes.ZephirString;
			lvBelege.SetColumnTypes(columnTypes);
			columnTypes = new ZephirColumnTypes[lvTage.Columns.Count];
			columnTypes[chTag.Index] = ZephirColumnTypes.ZephirDateYmdOptionalTime;
			columnTypes[chBrutto.Index] = ZephirColumnTypes.ZephirTime;
			columnTypes[chNetto.Index] = ZephirColumnTypes.ZephirTime;
			lvTage.SetColumnTypes(columnTypes);
			columnTypes = new ZephirColumnTypes[lvWeitere.Columns.Count];
			columnTypes[chWeitereVon.Index] = ZephirColumnTypes.ZephirDateYmdOptionalTime;
			columnTypes[chWeitereBis.Index] = ZephirColumnTypes.ZephirDateYmdOptionalTime;
			columnTypes[chWeitereBrutto.Index] = ZephirColumnTypes.ZephirTime;
			columnTypes[chWeitereNetto.Index] = ZephirColumnTypes.ZephirTime;
			lvWeitere.SetColumnTypes(columnTypes);
		}

		/// <summary>
		/// Staus in Masken laden 
		/// </summary>
		private void MaskenLaden()
		{
			// The order number is left blank when the allocation has no order.
			if (lefz.Fertigungsauftrag != null)
			{
				tbFA.Text = lefz.Fertigungsauftrag.VolleNummer;
			}

			// Layout for allocations with no machine: with no storage either, start, end and gross
			// controls are hidden and the panel moves to the top; with storage only, the gross
			// time is hidden but start and end stay.
			if (lefz.LefMaschineID == 0)
			{
				if (lefz.LefAblageID == 0)
				{
					this.labelStart.Visible = false;
					this.labelEnde.Visible = false;
					this.dtStart.Visible = false;
					this.dtEnde.Visible = false;
					this.tbdBrutto.Visible = false;
					this.tbBrutto.Visible = false;
					this.label4.Visible = false;
					this.label7.Visible = false;
					this.panelZeiten.Location = new Point(4, 16);
					this.panelZeiten.Height = 308;
				}
				else
				{
					this.tbdBrutto.Visible = false;
					this.tbBrutto.Visible = false;
					this.label4.Visible = false;
					this.label7.Visible = false;
					this.panelZeiten.Location = new Point(4, 64);
					this.panelZeiten.Height = 260;
				}
			}

			try
			{
				// Any exception while building the operation is ignored, which leaves the picker
				// empty.
				this.ucArbeitsgang.Arbeitsgang = new Arbeitsgang(lefz.ArbeitsgangID);
			}
			catch
			{}

			// Cleared first because MaskenLaden also runs again after a nested dialog saved, and
			// rows would otherwise be doubled.
			lvBelege.Items.Clear();
			foreach (LEFbelegZuordnung belegZ in lefz.BelegZuordnungen)
			{
				ListViewItem lvi = new ListViewItem(new string[this.lvBelege.Columns.Count]);
				lvi.SubItems[chBeleg.Index].Text = belegZ.BelegName;
				lvi.SubItems[chKunde.Index].Text = belegZ.Kunde;
				lvi.SubItems[chBelegPos.Index].Text = belegZ.BelegPositionsNummer;
				lvi.SubItems[chLiefertermin.Index].Text = belegZ.LieferTermin.ToShortDateString();

				lvBelege.Items.Add(lvi);
			}

			// For machine allocations each local day's share is the cumulative amount before the
			// next local midnight minus what the earlier days already took. Example: 600 gross
			// minutes before the end of day one and 1500 before the end of day two give 900 for
			// day two.
			int brutto = 0, netto = 0;
			if (lefz.IstMaschinenZuordnung)
			{
				DateTime nowDate = lefz.StartZeitUTC.ToLocalTime().Date;
				while (nowDate <= lefz.EndeZeitUTC.ToLocalTime().Date)
				{
					int bruttoAm = lefz.BruttoMinutenVor(nowDate.AddDays(1).ToUniversalTime()) - brutto;
					int nettoAm = lefz.NettoMinutenVor(nowDate.AddDays(1).ToUniversalTime()) - netto;
					ListViewItem lvi = new ListViewItem(new string[this.lvTage.Columns.Count]);
					lvi.SubItems[chTag.Index].Text = nowDate.ToShortDateString();
					lvi.SubItems[chBrutto.Index].Text = WertEinheit.Time2String(bruttoAm * 60, 13);
					lvi.SubItems[chNetto.Index].Text = WertEinheit.Time2String(nettoAm * 60, 13);
					lvi.SubItems[chBrutto.Index].Tag = bruttoAm;
					lvi.SubItems[chNetto.Index].Tag = nettoAm;
					this.lvTage.Items.Add(lvi);
					brutto += bruttoAm;
					netto += nettoAm;
					nowDate = nowDate.AddDays(1);
				}
			}
			else
			{
				brutto = lefz.NettoMinuten;
				netto = lefz.NettoMinuten;
			}

			// Each row's Tag holds the related LEFzuordnung so lvWeitere_ItemActivate can open it;
			// allocations with neither machine nor storage show "nicht eingeplant" instead of
			// times.
			if (verwandteLefzLaden)
			{
				IList<LEFzuordnung> verwandte = LEFzuordnung.LadeEinträgeVerwandt(lefz.ID, lefz, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(User.Current.ID));
				lvWeitere.Items.Clear();
				foreach (LEFzuordnung l in verwandte)
				{
					ListViewItem lvi = new ListViewItem(new string[this.lvWeitere.Columns.Count]);
					if(l.LefMaschineID != 0 || l.LefAblageID != 0)
					{
						lvi.SubItems[chWeitereVon.Index].Text = l.StartZeitUTC.ToLocalTime().ToString();
						lvi.SubItems[chWeitereBis.Index].Text = l.EndeZeitUTC.ToLocalTime().ToString();
					}
					else
					{
						lvi.SubItems[chWeitereVon.Index].Text = Sprachtools.Translate("nicht eingeplant");
						lvi.SubItems[chWeitereBis.Index].Text = Sprachtools.Translate("nicht eingeplant");
					}
					// Gross text is written only when it can be determined, but the Tag is always
					// set, so sorting still has a value.
					if (l.BruttoMinutenBestimmbar)
					{
						lvi.SubItems[chWeitereBrutto.Index].Text = WertEinheit.Time2String(l.BruttoMinuten * 60, 14);
					}
					lvi.SubItems[chWeitereBrutto.Index].Tag = l.BruttoMinuten;
					lvi.SubItems[chWeitereNetto.Index].Text = WertEinheit.Time2String(l.NettoMinuten * 60, 14);
					lvi.SubItems[chWeitereNetto.Index].Tag = l.NettoMinuten;
					lvi.Tag = l;
					this.lvWeitere.Items.AddOptimiert(lvi);
				}
				// Rows are added in a batch through AddOptimiert, and ShowAddedListViewItems runs
				// once after the loop.
				lvWeitere.Items.ShowAddedListViewItems();
			}
			else
			{
				// Without the related list its group is hidden and the day group is enlarged to
				// fill the space.
				gbTage.Height = 310;
				gbNachbarn.Visible = false;
			}

			// UpdateAGzeiten also rebuilds the summary, and the final selection call with no
			// selection sets the day fields to their default locked state.
			UpdateZeiten();
			UpdateEinzeltage();
			UpdateAGzeiten();
			this.lvTage_SelectedIndexChanged(null, null);
		}

		/// <summary>
		/// Builds the multi-line summary shown in tbLetzterToolTip and appends the machine or
		/// storage name to the window title. Any exception while building is swallowed, and
		/// whatever text was built so far is still shown.
		/// </summary>
		private void UpdateStatistik()
		{
			if (basisTitel == null)
				basisTitel = this.Text;
			this.Text = basisTitel;

			string s = lefz.RefBez + " (";
			try
			{
				// An allocation without an order operation ID is labelled as an offer, whatever
				// its order type.
				if (lefz.FapAgID == 0)
				{
					s += Sprachtools.Translate("Angebot");
				}
				else if (lefz.FertigungsauftragTyp == FertigungsauftragTyp.Ferigungsangebot)
				{
					s += Sprachtools.Translate("Fertigungsangebot");
				}
				else
				{
					s += Sprachtools.Translate("Fertigungsauftrag");
				}

				s += ") " + lefz.ArtikelNummer + " - " + lefz.ArtikelBezeichnung + "\r\n";
				foreach (LEFbelegZuordnung belegZ in this.lefz.BelegZuordnungen)
				{
					s += belegZ.BelegName + " " + Sprachtools.Translate("Pos.") + " " + belegZ.BelegPositionsNummer + ": " + belegZ.Kunde + " " + Sprachtools.Translate(": ") + belegZ.LieferTermin.ToShortDateString() + "\r\n";
				}
				s += "\r\n" + Sprachtools.Translate("FA-Pos.") + " " + lefz.PositionAGinFA + " " + lefz.BezeichnungArbeitsgang + " (" + lefz.BearbTypToString + ")" + "\r\n";
				if (lefz.LefMaschineID > 0)
				{
					if (lefMaschine != null)
					{
						string maschName = Sprachtools.Translate("Maschine") + ": " + lefMaschine.MaschBez;
						s += maschName + "\r\n" + "\r\n";  
						this.Text += " - " + maschName;
					}
					// Gross and net minutes are turned into seconds and cast to uint for
					// Time2String.
					s += Sprachtools.Translate("Planzeit") + "\r\n" +
						lefz.StartZeitUTC.ToLocalTime().ToString()
						+ " - " + lefz.EndeZeitUTC.ToLocalTime().ToString() + "\r\n" 
						+ Sprachtools.Translate("Brutto") + ": " + WertEinheit.Time2String((uint)(lefz.BruttoMinuten*60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit) + "\r\n" 
						+ Sprachtools.Translate("Netto") + ": " + WertEinheit.Time2String((uint)(lefz.NettoMinuten*60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
					// Actual times exist only when an order operation is linked.
					if (lefz.FapAgID != 0)
					{
						s += "\r\n" + "\r\n" + Sprachtools.Translate("Istzeiten (gesamter Arbeitsgang)") + "\r\n";
						List<LEFmaschZeiterfassung> zes = LEFmaschZeiterfassung.LadeEinträgeSortiert(lefz.FapAgID, lefz.LefMaschineID);
						uint ist = 0;
						bool laeuft = false; //noch aktive Zeiterfassung ohne Abmeldung
						DateTime letzte = DateTime.MinValue;
						// Running entries are measured against the database server's clock,
						// converted to UTC like the stored times.
						DateTime now = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();

						// Only processing allocations add up actual time, and only entries of the
						// same type count. For a setup allocation with entries, the range line
						// below still prints but the reported time is 0.
						if (lefz.BearbTyp == Bearbeitungstyp.Durchlauf) // nur bei Durchlauf Istzeiten berücksichtigen
						{
							foreach (LEFmaschZeiterfassung z in zes)
							{
								if (lefz.BearbTyp == z.Bearbeitungstyp) // nur Gleichartige (Rüstzeiten vs. Bearbeitungszeiten)
								{
									if (z.Läuft)
									{
										laeuft = true;
										ist += z.SekundenVor(now, true); // noch nicht beendete Zeiterfassungen mit Netto-Abzug für Maschinenpausen
									}
									else
									{
										// letzte tracks the latest end among finished entries and
										// is shown as the range end unless some entry is still
										// running.
										if (letzte < z.EndeZeitUTC)
											letzte = z.EndeZeitUTC;
										ist += (uint)(z.EndeZeitUTC - z.StartZeitUTC).TotalSeconds;
									}
								}
							}
						}

						// The check uses all loaded entries regardless of their type, while the
						// sum above may skip some of them.
						if (zes.Count == 0)
						{
							if (lefz.ZeiterfassungAbgeschlossen)
							{
								s += Sprachtools.Translate("Arbeitsgang abgeschlossen, keine Zeiterfassung");
							}
							else
							{
								s += Sprachtools.Translate("noch nicht begonnen");
							}
						}
						else
						{
							// The first loaded entry's start is shown as the beginning of the
							// actual time range.
							s += zes[0].StartZeitUTC.ToLocalTime().ToString() + " - " + (!laeuft ? letzte.ToLocalTime().ToString() : Sprachtools.Translate("Zeiterfassung läuft")) + "\r\n" 
								+ Sprachtools.Translate("gemeldete Maschinenzeit") + ": " + WertEinheit.Time2String(ist, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
							if (lefz.ZeiterfassungAbgeschlossen)
							{
								s += "\r\n" + Sprachtools.Translate("Arbeitsgang abgeschlossen");
							}

						}
					}
				}

				else
				{
					// daten separates allocations planned to an external supplier, storage or
					// shipping from unplanned ones; only planned ones with a loaded lefAblage get
					// its name and plan time.
					bool daten = true;
					if(lefz.LEFzuordnungTyp == LEFzuordnungTyp.FREMDLEISTER)
					{
						s += Sprachtools.Translate("Fremdleister");
						this.Text += " - " + Sprachtools.Translate("Fremdleister");
					}
					else if(lefz.LEFzuordnungTyp == LEFzuordnungTyp.ABLAGE)
					{
						s += Sprachtools.Translate("Ablage");
						this.Text += " - " + Sprachtools.Translate("Ablage");
					}
					else if(lefz.LEFzuordnungTyp == LEFzuordnungTyp.SPEDITION)
					{
						s += Sprachtools.Translate("Spedition");
						this.Text += " - " + Sprachtools.Translate("Spedition");
					}
					else
					{
						daten = false;
						s += Sprachtools.Translate("nicht eingeplant");
					}
					if(daten && lefAblage != null)
					{
						s += ": " + lefAblage.Bezeichnung + "\r\n";
						this.Text += ": " + lefAblage.Bezeichnung;
						s += Sprachtools.Translate("Planzeit") + ": " + lefz.StartZeitUTC.ToLocalTime().ToString()
							+ " - " + lefz.EndeZeitUTC.ToLocalTime().ToString();
					}
				}
			}
			catch
			{}
			this.tbLetzterToolTip.Text = s;
		}

		/// <summary>
		/// Setzt die Bearbeitungstyp-ComboBox
		/// </summary>
		private void ResetBearbeitungsTyp()
		{
			// Maps the allocation to a combo index: in-house setup gives 0, any other in-house
			// type gives 1, external work gives 2.
			if (lefz.IsEigenleistung)
			{
				if (lefz.BearbTyp == Bearbeitungstyp.Rüst)
				{
					cobBearbTyp.SelectedIndex = 0;
				}
				else
				{
					cobBearbTyp.SelectedIndex = 1;
				}
			}
			else
			{
				cobBearbTyp.SelectedIndex = 2;
			}
			UpdateBearbeitungsWarnung();
		}

		/// <summary>
		/// Runs after every change of the type combo. Indices 0 and 1 mean in-house work, so the
		/// external cost is zeroed and locked. Index 2 unlocks it. The red label warns when the
		/// chosen kind does not match what the allocation is planned on.
		/// </summary>
		private void UpdateBearbeitungsWarnung()
		{
			if (cobBearbTyp.SelectedIndex < 2)
			{
				dtFLKosten.Value = 0m;
				dtFLKosten.Protected = true;
				if (lefz.LEFzuordnungTyp == LEFzuordnungTyp.FREMDLEISTER)
				{
					laWarnung.Text = Sprachtools.Translate("Arbeitsgang in Eigenleistung ist Fremdleister zugeordnet.");
				}
				else
				{
					laWarnung.Text = "";
				}
			}
			else
			{
				// The stored price is loaded only when coming from the locked state, so repeated
				// calls keep what the user typed; it is clamped into the control's range, so a
				// price below MinValue shows MinValue.
				if (dtFLKosten.Protected)
				{
					dtFLKosten.Value = Math.Max(dtFLKosten.MinValue, Math.Min(dtFLKosten.MaxValue, lefz.FLpreis));
				}
				dtFLKosten.Protected = false;
				if (lefz.LEFzuordnungTyp == LEFzuordnungTyp.MASCHINE)
				{
					laWarnung.Text = Sprachtools.Translate("Arbeitsgang in Fremdleistung ist Maschine zugeordnet.");
				}
				else
				{
					laWarnung.Text = "";
				}
			}
		}

		/// <summary>
		/// Rebuilds the day list from lefz.Einzeltage, showing only days whose gross overlap with
		/// the allocation's span is positive; each row's Tag is the day object, which selection,
		/// delete and reselection rely on.
		/// </summary>
		private void UpdateEinzeltage()
		{
			lvTage.Items.Clear();
			foreach (LEFzuordnungTag tag in lefz.Einzeltage)
			{
				double brutto = tag.BruttoÜberschneidung(lefz.StartZeitUTC, lefz.EndeZeitUTC);
				if (brutto > 0)
				{
					ListViewItem lvi = new ListViewItem(new string[this.lvTage.Columns.Count]);
					lvi.SubItems[chTag.Index].Text = tag.DatumLokal.ToShortDateString();
					// Overlap is in minutes and Time2String takes seconds, hence the factor 60.
					lvi.SubItems[chBrutto.Index].Text = WertEinheit.Time2String((decimal)brutto * 60m, 14);
					lvi.SubItems[chNetto.Index].Text = WertEinheit.Time2String((decimal)tag.NettoMinuten(brutto) * 60m, 14);
					lvi.Tag = tag;
					this.lvTage.Items.AddOptimiert(lvi);
				}
			}
			lvTage.Items.ShowAddedListViewItems();

			// möglich is true when some local calendar day from the start date up to the end time
			// has no listed row. Example: start Monday 10:00, end Wednesday 08:00 checks Monday,
			// Tuesday and Wednesday 00:00; an end at Wednesday 00:00 leaves Wednesday out.
			bool möglich = false;
			{
				DateTime dt;
				for (dt = lefz.StartZeitUTC.ToLocalTime().Date; dt < lefz.EndeZeitUTC.ToLocalTime(); dt = dt.AddDays(1))
				{
					bool vorhanden = false;
					foreach (ListViewItem li in this.lvTage.Items)
					{
						if (((LEFzuordnungTag)li.Tag).DatumLokal == dt)
						{
							vorhanden = true;
							break;
						}
					}
					if (!vorhanden)
					{
						möglich = true;
						break;
					}
				}
			}
			// New needs a machine allocation, and the net-hours box is locked once every day in
			// the span has its own row.
			this.buNeu.Enabled = möglich && lefz.LefMaschineID != 0;
			this.tbdNetto.Protected = !möglich;
		}

		/// <summary>
		/// Zeiten anzeigen
		/// </summary>
		private void UpdateZeiten()
		{
			// Redraws all time fields from lefz; handlers call it after every change so the fields
			// show the allocation's recomputed values.
			this.tbFAPos.Text = lefz.PositionAGinFA;
			this.tbAnzAK.Value = lefz.AnzahlMitarbeiter;
			this.tbBrutto.Text = WertEinheit.Time2String(lefz.BruttoMinuten * 60, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
			this.tbNetto.Text = WertEinheit.Time2String(lefz.NettoMinuten * 60, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
			tbdBrutto.Value = lefz.BruttoMinuten / 60m;
			tbdNetto.Value = lefz.NettoMinuten / 60m;
			// Ratios are kept as fractions and shown as percent: 0.5 shows as 50. Every SetRaten
			// call divides these fields by 100 again.
			dtWerktag.Value = 100 * lefz.TSmaschNettoRatioWerktag;
			dtSamstag.Value = 100 * lefz.TSmaschNettoRatioSamstag;
			dtSonntag.Value = 100 * lefz.TSmaschNettoRatioSonntag;
			dtFeiertag.Value = 100 * lefz.TSmaschNettoRatioFeiertag;
			this.dtStart.ZephirValue = (ZephirDate)lefz.StartZeitUTC.ToLocalTime();
			this.dtEnde.ZephirValue = (ZephirDate)lefz.EndeZeitUTC.ToLocalTime();
		}

		/// <summary>
		/// AG-Zeiten gemäß Bearbeitungstyp eintragen
		/// </summary>
		private void UpdateAGzeiten()
		{
			// bei Änderungen: Wert übernehmen
			if (this.tbNettoAG.Text != "")
			{
				// The text box is empty only before the first call, so that call does not
				// overwrite the stored minutes with the control's initial value. Later calls round
				// hours to whole minutes: 1.25 h becomes 75.
				this.lefz.NettoMinutenLautAG = (int)Math.Round(60m * tbdNettoAG.Value);
            }

			// Wert anzeigen
			this.tbNettoAG.Text = WertEinheit.Time2String(this.lefz.NettoMinutenLautAG * 60, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
			this.tbdNettoAG.Value = (decimal)this.lefz.NettoMinutenLautAG / 60m;

			// The summary is rebuilt here, so every planned-time change also refreshes it.
			UpdateStatistik();
		}

		/// <summary>
		/// Opens a related allocation in a nested dialog without its own related list and forwards
		/// that dialog's moves to this form while it is open.
		/// </summary>
		private void lvWeitere_ItemActivate(object sender, System.EventArgs e)
		{
			if (this.lvWeitere.SelectedItems.Count > 0)
			{
				using (LeitstandEFzuordnungBearbeitenDialog dlg = new LeitstandEFzuordnungBearbeitenDialog((LEFzuordnung)lvWeitere.SelectedItems[0].Tag, false))
				{
					dlg.Move += new EventHandler(dlg_Move);
					DialogResult res = dlg.ShowDialog(this);
					// Yes counts as well, because OnClosing returns Yes after a failed save. The
					// cancel button is then set to return Yes, so this dialog reports a change to
					// its caller even when closed with Abbrechen. Exceptions from the reload are
					// ignored.
					if (res == DialogResult.OK || res == DialogResult.Yes)
					{
						this.buAbbrechen.DialogResult = DialogResult.Yes;
						// im Haupt-Dialog neu laden und anzeigen
						// Letztmalige Änderung für OK / Abbruch im Hauptdialog übernehmen - zurücksetzen gilt dann nur für Zeiträume
						try
						{
							lefz.Reload();
							MaskenLaden();
						}
						catch
						{}
					}
					dlg.Move -= new EventHandler(dlg_Move);
				}
			}
		}

		/// <summary>
		/// Passes the nested dialog's move on to this form's own Move handling.
		/// </summary>
		private void dlg_Move(object sender, System.EventArgs e)
		{
			this.OnMove(e);
		}

		/// <summary>
		/// Prepares a new day entry for the first local day in the span that has none and unlocks
		/// the date field; the entry itself is created in dtTag_Leave when focus leaves that field.
		/// </summary>
		private void buNeu_Click(object sender, System.EventArgs e)
		{
			// Needed because ProcessCmdKey calls this directly, bypassing the button's disabled
			// state.
			if (!this.buNeu.Enabled)
			{
				return;
			}
			int index = 0;
			DateTime dt;
			// Unlike UpdateEinzeltage, this searches all of lefz.Einzeltage, not just the listed
			// rows; dt keeps the day found when the loop breaks.
			for (dt = lefz.StartZeitUTC.ToLocalTime().Date; dt < lefz.EndeZeitUTC.ToLocalTime(); dt = dt.AddDays(1))
			{
				bool vorhanden = false;
				foreach (LEFzuordnungTag tag in lefz.Einzeltage)
				{
					if (tag.DatumLokal == dt)
					{
						vorhanden = true;
						break;
					}
				}
				if (!vorhanden)
				{
					index = 1;
					break;
				}
			}
			if (index == 1)
			{
				dtTag.Protected = false;
				dtTag.ZephirValue = new ZephirDate(dt);
				dtTagesNetto.Protected = false;
				dtEinzeltag.Protected = false;
				if (lefz.BruttoMinuten > 0)
				{
					// The default percent comes from the Saturday, Sunday or workday ratio;
					// holidays are not checked. Example: 50 % times 0.24 gives 12 h of 24 h gross,
					// and dividing by 0.24 gives 50 % again.
					if (dt.DayOfWeek == DayOfWeek.Saturday)
					{
						dtEinzeltag.Value = dtSamstag.Value;
					}
					else if (dt.DayOfWeek == DayOfWeek.Sunday)
					{
						dtEinzeltag.Value = dtSonntag.Value;
					}
					else
					{
						dtEinzeltag.Value = dtWerktag.Value;
					}
					dtTagesNetto.Value = dtEinzeltag.Value * 0.24m; // z.Zt. 24h täglich Produktion
					dtEinzeltag.Value = dtTagesNetto.Value / 0.24m; // Wertrundung
					dtTagesNetto.Protected = true;
					dtEinzeltag.Protected = true;
				}
				else
				{
					dtTagesNetto.Value = 0;
					dtEinzeltag.Value = 0;
				}
				// Focus goes to the date so that leaving it runs dtTag_Leave, which adds the day.
				dtTag.Focus();
			}
			else
			{
				UpdateZeiten();
				UpdateEinzeltage();
			}
			// Recomputes with the current ratios, keeping the net minutes and letting the end time
			// move.
			lefz.SetRaten(dtWerktag.Value / 100, dtSamstag.Value / 100, dtSonntag.Value / 100, dtFeiertag.Value / 100, lefz.NettoMinuten, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
		}

		/// <summary>
		/// Removes the selected day entry, recomputes with the current ratios, then applies the net
		/// hours from tbdNetto and redraws.
		/// </summary>
		private void buLöschen_Click(object sender, System.EventArgs e)
		{
			// The Enabled check matters because ProcessCmdKey calls this handler directly.
			if (buLöschen.Enabled && lvTage.SelectedItems.Count > 0)
			{
				for (int i = 0; i < lefz.Einzeltage.Count; i++)
				{
					// The entry is matched by reference against the row's Tag, which
					// UpdateEinzeltage fills with the day objects themselves.
					if (lefz.Einzeltage[i] == (LEFzuordnungTag)lvTage.SelectedItems[0].Tag)
					{
						lefz.Einzeltage.RemoveAt(i);
					}
				}
				lefz.SetRaten(dtWerktag.Value / 100, dtSamstag.Value / 100, dtSonntag.Value / 100, dtFeiertag.Value / 100, lefz.NettoMinuten, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
				// SetRaten runs first with the old net minutes; the value from the text box is
				// written afterwards.
				lefz.NettoMinuten = (int)Math.Round(tbdNetto.Value * 60);
				UpdateZeiten();
				UpdateEinzeltage();
			}
		}

		private void cobStatus_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading)
			{
				return;
			}
			// Once loading is over, an empty selection falls back to the first status, so
			// OnClosing always sees a status index.
			if (cobStatus.SelectedIndex == -1 && cobStatus.Items.Count > 0)
			{
				cobStatus.SelectedIndex = 0;
			}
		}

		private void lvTage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The date is locked on every selection change; only buNeu_Click unlocks it.
			this.dtTag.Protected = true;
			if (lvTage.SelectedItems.Count > 0)
			{
				LEFzuordnungTag tag = (LEFzuordnungTag)lvTage.SelectedItems[0].Tag;
				// A day's net minutes per 24 h gross are shown as hours and as percent: 720
				// minutes give 12 h and 50 %.
				dtTagesNetto.Value = tag.NettoMinutenPro24hBrutto / 60m;
				dtEinzeltag.Value = dtTagesNetto.Value / 0.24m; // Wertrundung
				dtTagesNetto.Protected = false;
				dtEinzeltag.Protected = false;
				this.dtTag.ZephirValue = new ZephirDate(tag.DatumLokal);
			}
			else
			{
				// With no selection the fields show the workday ratio as a locked default, or 0
				// when there is no gross time.
				if (lefz.BruttoMinuten > 0)
				{
					dtEinzeltag.Value = dtWerktag.Value;
					dtTagesNetto.Value = dtEinzeltag.Value * 0.24m; // z.Zt. 24h täglich Produktion
					dtEinzeltag.Value = dtTagesNetto.Value / 0.24m; // Wertrundung
					dtTagesNetto.Protected = true;
					dtEinzeltag.Protected = true;
				}
				else
				{
					dtTagesNetto.Value = 0;
					dtEinzeltag.Value = 0;
				}
				this.dtTag.ZephirValue = null;
			}
			// Delete needs a selected row and an allocation planned on a machine or storage.
			this.buLöschen.Enabled = lvTage.SelectedItems.Count > 0 && (lefz.LefAblageID != 0 || lefz.LefMaschineID != 0);
		}

		/// <summary>
		/// Sets the end to start plus the entered gross hours, clamped to 0 through 8760. Example:
		/// start 08:00 and 10.5 h ask for 18:30. UpdateZeiten then shows whatever end lefz
		/// accepted.
		/// </summary>
		private void tbdBrutto_Leave(object sender, EventArgs e)
		{
			if (!tbdBrutto.Visible || dtStart.ZephirValue == null)
			{
				// keine Eingaben zu verzurbeiten
				return;
			}
			tbdBrutto.Value = Math.Min(8760, Math.Max(0m, tbdBrutto.Value));
			lefz.SetEndeZeitUTCfallsMöglich(dtStart.ZephirValue.Date.ToUniversalTime().AddHours((double)tbdBrutto.Value));
			UpdateZeiten();
		}

		private void dtTagesNetto_Leave(object sender, EventArgs e)
		{
			// Applies only when the field is editable and a day is selected. Hours become minutes
			// by truncation, so 7.999 h gives 479 minutes.
			if (!dtTagesNetto.Protected && lvTage.SelectedItems.Count > 0)
			{
				// direkt nach Datenübernahme alle Rechnungen durchführen
				LEFzuordnungTag tag = (LEFzuordnungTag)lvTage.SelectedItems[0].Tag;
				tag.NettoMinutenPro24hBrutto = (int)(60m * dtTagesNetto.Value);
				// The list is rebuilt before the recomputation, and the edited day is reselected
				// by reference because the new rows hold the same day objects.
				this.UpdateEinzeltage();
				lefz.SetRaten(dtWerktag.Value / 100, dtSamstag.Value / 100, dtSonntag.Value / 100, dtFeiertag.Value / 100, lefz.NettoMinuten, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
				UpdateZeiten();
				foreach (ListViewItem li in this.lvTage.Items)
				{
					if (li.Tag == tag)
					{
						li.Selected = true;
						li.EnsureVisible();
						break;
					}
				}
			}
			// The percent is always recomputed from the hours, even when nothing was applied.
			dtEinzeltag.Value = dtTagesNetto.Value / 0.24m;
		}

		/// <summary>
		/// Converts the percent into hours (50 % gives 12 h) and then runs the same path as editing
		/// the hours directly.
		/// </summary>
		private void dtEinzeltag_Leave(object sender, EventArgs e)
		{
			dtTagesNetto.Value = dtEinzeltag.Value * 0.24m;
			this.dtTagesNetto_Leave(null, null);
		}

		/// <summary>
		/// Shared by the four ratio fields: percent goes back to fractions, net minutes stay, the
		/// end time moves.
		/// </summary>
		private void Rate_Leave(object sender, EventArgs e)
		{
			lefz.SetRaten(dtWerktag.Value / 100, dtSamstag.Value / 100, dtSonntag.Value / 100, dtFeiertag.Value / 100, lefz.NettoMinuten, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
			UpdateZeiten();
		}


		/// <summary>
		/// While the day list has focus, the configured New and Delete keys run the button handlers
		/// and are consumed; any other key goes to the base class.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			if (lvTage.Focused)
			{
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Neu))
				{
					buNeu_Click(null, null);
					return true;
				}
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Löschen))
				{
					buLöschen_Click(null, null);
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}


		/// <summary>
		/// Adds a day entry for the chosen date after buNeu_Click unlocked the field, then relocks
		/// it, so each unlock allows one addition.
		/// </summary>
		private void dtTag_Leave(object sender, System.EventArgs e)
		{
			if (!dtTag.Protected)
			{
				this.dtTag.Protected = true;
				if (dtTag.ZephirValue != null)
				{
					// Accepted dates run from the local start date up to, but not including, the
					// local end time.
					if (dtTag.ZephirValue.Date >= lefz.StartZeitUTC.ToLocalTime().Date && dtTag.ZephirValue.Date < lefz.EndeZeitUTC.ToLocalTime())
					{
						// The new entry gets ID 0 and the net minutes from the hours field,
						// truncated.
						LEFzuordnungTag neu = new LEFzuordnungTag(0, lefz, dtTag.ZephirValue.Date, (int)(60m * dtTagesNetto.Value), true);
						bool vorhanden = false;
						foreach (LEFzuordnungTag tag in lefz.Einzeltage)
						{
							if (tag.DatumLokal == neu.DatumLokal)
							{
								vorhanden = true;
								break;
							}
						}
						// Not added if a day with that date already exists or it does not overlap
						// the span; the recomputation below runs either way.
						if (!vorhanden && neu.BruttoÜberschneidung(lefz.StartZeitUTC, lefz.EndeZeitUTC) > 0)
						{
							lefz.Einzeltage.Add(neu);
						}
						lefz.SetRaten(dtWerktag.Value / 100, dtSamstag.Value / 100, dtSonntag.Value / 100, dtFeiertag.Value / 100, lefz.NettoMinuten, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
						lefz.NettoMinuten = (int)Math.Round(tbdNetto.Value * 60);
						UpdateZeiten();
						UpdateEinzeltage();
						// Reselects the row for the chosen date when it is listed; the method
						// returns in both cases.
						foreach (ListViewItem li in this.lvTage.Items)
						{
							if (((LEFzuordnungTag)li.Tag).DatumLokal == dtTag.ZephirValue.Date)
							{
								li.Selected = true;
								li.EnsureVisible();
								return;
							}
						}
						return;
					}
				}
				// With no date or one outside the span, no entry is added and only the net hours
				// from tbdNetto are applied.
				lefz.NettoMinuten = (int)Math.Round(tbdNetto.Value * 60);
				UpdateZeiten();
				UpdateEinzeltage();
			}
		}

		/// <summary>
		/// An emptied field is refilled from the allocation; otherwise the start is applied with
		/// ÄNDERE_STARTZEIT, and the redraw shows what lefz computed.
		/// </summary>
		private void dtStart_Leave(object sender, System.EventArgs e)
		{
			if (dtStart.ZephirValue == null)
			{
				dtStart.ZephirValue = new ZephirDate(lefz.StartZeitUTC.ToLocalTime());
			}
			else
			{
				lefz.SetStartZeitUTC(dtStart.ZephirValue.Date.ToUniversalTime(), LEFzeitberechnung.ÄNDERE_STARTZEIT);
			}
			UpdateZeiten();
		}

		/// <summary>
		/// Same as dtStart_Leave for the end time, applied with ÄNDERE_ENDEZEIT.
		/// </summary>
		private void dtEnde_Leave(object sender, System.EventArgs e)
		{
			if (dtEnde.ZephirValue == null)
			{
				dtEnde.ZephirValue = new ZephirDate(lefz.EndeZeitUTC.ToLocalTime());
			}
			else
			{
				lefz.SetEndeZeitUTC(dtEnde.ZephirValue.Date.ToUniversalTime(), LEFzeitberechnung.ÄNDERE_ENDEZEIT);
			}
			UpdateZeiten();
		}

		/// <summary>
		/// After loading, a cleared selection is reset to the allocation's own type, with isLoading
		/// set so the reset does not run this handler again.
		/// </summary>
		private void cobBearbTyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				if (cobBearbTyp.SelectedIndex == -1)
				{
					isLoading = true;
					ResetBearbeitungsTyp();
					isLoading = false;
				}
				else if (cobBearbTyp.SelectedIndex == 0)
				{ // Rüstzeit
					// Index 0 loads the setup hours; indices 1 and 2 both load the processing
					// hours, and for a cleared selection nothing is loaded.
					tbdNettoAG.Value = rüstStundenLautAG;
				}
				else
				{ // Durchlaufzeit
					tbdNettoAG.Value = bearbStundenLautAG;
				}
				UpdateBearbeitungsWarnung();
				// Writes the loaded hours into lefz.NettoMinutenLautAG and refreshes the summary.
				this.tbdNettoAG_Leave(null, null);
			}
		}

		/// <summary>
		/// Compares the stored minutes, shown as hours rounded to four places, with the clamped
		/// entry, so simply passing through the field rewrites nothing. Only a real change becomes
		/// whole minutes.
		/// </summary>
		private void tbdNetto_Leave(object sender, EventArgs e)
		{
			decimal d = decimal.Round(lefz.NettoMinuten / 60m, 4);
			tbdNetto.Value = Math.Min(8760, Math.Max(0, tbdNetto.Value));
			if (d != tbdNetto.Value)
			{
				lefz.NettoMinuten = (int)Math.Round(tbdNetto.Value * 60);
			}
			UpdateZeiten();
		}

		/// <summary>
		/// Applies the planned hours when focus leaves the field.
		/// </summary>
		private void tbdNettoAG_Leave(object sender, EventArgs e)
		{
			UpdateAGzeiten();
		}

		/// <summary>
		/// Runs after the base class, and only when closing was not cancelled.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			if (!e.Cancel)
			{
				if (this.DialogResult == DialogResult.OK)
				{
					// Earlier values are kept so that a failed save can undo the in-memory
					// changes.
					int oldAnzAK = lefz.AnzahlMitarbeiter;
					int oldNettominAG = lefz.NettoMinutenLautAG;
					bool oldEigenleistung = lefz.IsEigenleistung;
					string oldKommentar = lefz.Kommentar;
					Bearbeitungstyp oldBearbTyp = lefz.BearbTyp;
					User.Current.Datenbankverbindung.BeginTransaction();
					try
					{
						lefz.AnzahlMitarbeiter = this.tbAnzAK.Value;
						lefz.NettoMinutenLautAG = (int)Math.Round(60m * tbdNettoAG.Value);
						lefz.Kommentar = this.tbKommentar.Text;
						if (!this.dtFLKosten.Protected)
						{
							lefz.FLpreis = this.dtFLKosten.Value;
						}
						// Combo index to type: 0 is in-house setup, 1 in-house processing, 2
						// external processing.
						if (cobBearbTyp.SelectedIndex == 0)
						{ // Rüstzeit
							lefz.BearbTyp = Bearbeitungstyp.Rüst;
							lefz.IsEigenleistung = true;
						}
						else if (cobBearbTyp.SelectedIndex == 1)
						{ // Durchlaufzeit
							lefz.BearbTyp = Bearbeitungstyp.Durchlauf;
							lefz.IsEigenleistung = true;
						}
						else if(cobBearbTyp.SelectedIndex == 2)
						{ // FL-Durchlaufzeit
							lefz.BearbTyp = Bearbeitungstyp.Durchlauf;
							lefz.IsEigenleistung = false;
						}

						// Skipped for offers, whose status combo is locked. Index 2 sets only the
						// from-order flag and leaves the manual flag as it was.
						if (!cobStatus.Protected)
						{
							if (cobStatus.SelectedIndex == 0)
							{
								lefz.ZeiterfassungAbgeschlossenManuell = true;
								lefz.ZeiterfassungAusFA = false;
							}
							else if (cobStatus.SelectedIndex == 1)
							{
								lefz.ZeiterfassungAbgeschlossenManuell = false;
								lefz.ZeiterfassungAusFA = false;
							}
							else if (cobStatus.SelectedIndex == 2)
							{
								lefz.ZeiterfassungAusFA = true;
							}
						}

						// The stored day records of this allocation are deleted before Save,
						// inside the same transaction.
						LEFzuordnungTag.Delete(lefz);
						lefz.Save();
						User.Current.Datenbankverbindung.Commit();
					}
					catch
					{
						// On any exception the transaction is rolled back, the changed fields and
						// the backup are restored, and Yes is returned. The dialog still closes,
						// and callers such as lvWeitere_ItemActivate treat Yes like OK and reload.
						User.Current.Datenbankverbindung.Rollback();
						lefz.AnzahlMitarbeiter = oldAnzAK;
						lefz.NettoMinutenLautAG = oldNettominAG;
						lefz.IsEigenleistung = oldEigenleistung;
						lefz.BearbTyp = oldBearbTyp;
						lefz.Kommentar = oldKommentar;
						backup.Restore();
						this.DialogResult = DialogResult.Yes;
					}
				}
				else
				{
					// Any result other than OK, including Yes from a cancel button that a nested
					// dialog changed, puts the snapshot back.
					backup.Restore();
				}
			}
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container, which holds the image list, then the base form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LeitstandEFzuordnungBearbeitenDialog));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.panelZeiten = new System.Windows.Forms.Panel();
			this.zephirLabel18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.dtWerktag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.zephirLabel9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtSonntag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtSamstag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtFeiertag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbLetzterToolTip = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.tbNettoAG = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.tbNetto = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.tbdNettoAG = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.tbdNetto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.gbNachbarn = new System.Windows.Forms.GroupBox();
			this.lvWeitere = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chWeitereVon = new System.Windows.Forms.ColumnHeader();
			this.chWeitereBis = new System.Windows.Forms.ColumnHeader();
			this.chWeitereBrutto = new System.Windows.Forms.ColumnHeader();
			this.chWeitereNetto = new System.Windows.Forms.ColumnHeader();
			this.gbTage = new System.Windows.Forms.GroupBox();
			this.dtEinzeltag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.zephirLabel14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label14 = new System.Windows.Forms.Label();
			this.dtTagesNetto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.dtTag = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label12 = new System.Windows.Forms.Label();
			this.buLöschen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.buNeu = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.lvTage = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chTag = new System.Windows.Forms.ColumnHeader();
			this.chBrutto = new System.Windows.Forms.ColumnHeader();
			this.chNetto = new System.Windows.Forms.ColumnHeader();
			this.labelStart = new System.Windows.Forms.Label();
			this.labelEnde = new System.Windows.Forms.Label();
			this.tbBrutto = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.dtStart = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.dtEnde = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.tbdBrutto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKommentar = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lvBelege = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chBeleg = new System.Windows.Forms.ColumnHeader();
			this.chKunde = new System.Windows.Forms.ColumnHeader();
			this.chBelegPos = new System.Windows.Forms.ColumnHeader();
			this.chLiefertermin = new System.Windows.Forms.ColumnHeader();
			this.tbFAPos = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbFA = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.tbArt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbArtNum = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtFLKosten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbAnzAK = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cobBearbTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.laWarnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.ucArbeitsgang = new PPS.Planung.Arbeitsgänge.ArbeitsgangPicker();
			this.groupBox2.SuspendLayout();
			this.panelZeiten.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbNachbarn.SuspendLayout();
			this.gbTage.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.panelZeiten);
			this.groupBox2.Controls.Add(this.gbNachbarn);
			this.groupBox2.Controls.Add(this.gbTage);
			this.groupBox2.Controls.Add(this.labelStart);
			this.groupBox2.Controls.Add(this.labelEnde);
			this.groupBox2.Controls.Add(this.tbBrutto);
			this.groupBox2.Controls.Add(this.dtStart);
			this.groupBox2.Controls.Add(this.dtEnde);
			this.groupBox2.Controls.Add(this.tbdBrutto);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Location = new System.Drawing.Point(4, 220);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(846, 330);
			this.groupBox2.TabIndex = 6;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Zeiten";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 67);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(62, 15);
			this.label4.TabIndex = 1027;
			this.label4.Text = "Zeit Brutto";
			// 
			// panelZeiten
			// 
			this.panelZeiten.Controls.Add(this.zephirLabel18);
			this.panelZeiten.Controls.Add(this.groupBox1);
			this.panelZeiten.Controls.Add(this.tbLetzterToolTip);
			this.panelZeiten.Controls.Add(this.label5);
			this.panelZeiten.Controls.Add(this.tbNettoAG);
			this.panelZeiten.Controls.Add(this.label11);
			this.panelZeiten.Controls.Add(this.label6);
			this.panelZeiten.Controls.Add(this.tbNetto);
			this.panelZeiten.Controls.Add(this.label9);
			this.panelZeiten.Controls.Add(this.tbdNettoAG);
			this.panelZeiten.Controls.Add(this.label8);
			this.panelZeiten.Controls.Add(this.tbdNetto);
			this.panelZeiten.Location = new System.Drawing.Point(4, 88);
			this.panelZeiten.Name = "panelZeiten";
			this.panelZeiten.Size = new System.Drawing.Size(364, 236);
			this.panelZeiten.TabIndex = 13;
			// 
			// zephirLabel18
			// 
			this.zephirLabel18.AutoSize = true;
			this.zephirLabel18.Location = new System.Drawing.Point(325, 106);
			this.zephirLabel18.Name = "zephirLabel18";
			this.zephirLabel18.Size = new System.Drawing.Size(23, 15);
			this.zephirLabel18.TabIndex = 1053;
			this.zephirLabel18.Text = "AG";
			this.zephirLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.dtWerktag);
			this.groupBox1.Controls.Add(this.zephirLabel9);
			this.groupBox1.Controls.Add(this.zephirLabel12);
			this.groupBox1.Controls.Add(this.zephirLabel10);
			this.groupBox1.Controls.Add(this.zephirLabel11);
			this.groupBox1.Controls.Add(this.zephirLabel8);
			this.groupBox1.Controls.Add(this.zephirLabel4);
			this.groupBox1.Controls.Add(this.zephirLabel7);
			this.groupBox1.Controls.Add(this.zephirLabel13);
			this.groupBox1.Controls.Add(this.dtSonntag);
			this.groupBox1.Controls.Add(this.dtSamstag);
			this.groupBox1.Controls.Add(this.dtFeiertag);
			this.groupBox1.Location = new System.Drawing.Point(4, 24);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(354, 72);
			this.groupBox1.TabIndex = 15;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Netto / Brutto - Verhältnis der Bearbeitungszeit";
			// 
			// dtWerktag
			// 
			this.dtWerktag.BackColor = System.Drawing.SystemColors.Window;
			this.dtWerktag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtWerktag.Format = "n4";
			this.dtWerktag.Location = new System.Drawing.Point(80, 20);
			this.dtWerktag.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
			this.dtWerktag.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            131072});
			this.dtWerktag.Name = "dtWerktag";
			this.dtWerktag.Size = new System.Drawing.Size(76, 21);
			this.dtWerktag.TabIndex = 16;
			this.dtWerktag.Value = new decimal(new int[] {
            666667,
            0,
            0,
            262144});
			this.dtWerktag.Leave += new System.EventHandler(this.Rate_Leave);
			// 
			// zephirLabel9
			// 
			this.zephirLabel9.AutoSize = true;
			this.zephirLabel9.Location = new System.Drawing.Point(334, 45);
			this.zephirLabel9.Name = "zephirLabel9";
			this.zephirLabel9.Size = new System.Drawing.Size(18, 15);
			this.zephirLabel9.TabIndex = 58;
			this.zephirLabel9.Text = "%";
			this.zephirLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel12
			// 
			this.zephirLabel12.AutoSize = true;
			this.zephirLabel12.Location = new System.Drawing.Point(8, 21);
			this.zephirLabel12.Name = "zephirLabel12";
			this.zephirLabel12.Size = new System.Drawing.Size(52, 15);
			this.zephirLabel12.TabIndex = 50;
			this.zephirLabel12.Text = "Werktag";
			this.zephirLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel10
			// 
			this.zephirLabel10.AutoSize = true;
			this.zephirLabel10.Location = new System.Drawing.Point(158, 45);
			this.zephirLabel10.Name = "zephirLabel10";
			this.zephirLabel10.Size = new System.Drawing.Size(18, 15);
			this.zephirLabel10.TabIndex = 57;
			this.zephirLabel10.Text = "%";
			this.zephirLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel11
			// 
			this.zephirLabel11.AutoSize = true;
			this.zephirLabel11.Location = new System.Drawing.Point(192, 21);
			this.zephirLabel11.Name = "zephirLabel11";
			this.zephirLabel11.Size = new System.Drawing.Size(57, 15);
			this.zephirLabel11.TabIndex = 51;
			this.zephirLabel11.Text = "Samstag";
			this.zephirLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel8
			// 
			this.zephirLabel8.AutoSize = true;
			this.zephirLabel8.Location = new System.Drawing.Point(334, 21);
			this.zephirLabel8.Name = "zephirLabel8";
			this.zephirLabel8.Size = new System.Drawing.Size(18, 15);
			this.zephirLabel8.TabIndex = 56;
			this.zephirLabel8.Text = "%";
			this.zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel4
			// 
			this.zephirLabel4.AutoSize = true;
			this.zephirLabel4.Location = new System.Drawing.Point(8, 45);
			this.zephirLabel4.Name = "zephirLabel4";
			this.zephirLabel4.Size = new System.Drawing.Size(53, 15);
			this.zephirLabel4.TabIndex = 52;
			this.zephirLabel4.Text = "Sonntag";
			this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel7
			// 
			this.zephirLabel7.AutoSize = true;
			this.zephirLabel7.Location = new System.Drawing.Point(158, 21);
			this.zephirLabel7.Name = "zephirLabel7";
			this.zephirLabel7.Size = new System.Drawing.Size(18, 15);
			this.zephirLabel7.TabIndex = 55;
			this.zephirLabel7.Text = "%";
			this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel13
			// 
			this.zephirLabel13.AutoSize = true;
			this.zephirLabel13.Location = new System.Drawing.Point(192, 45);
			this.zephirLabel13.Name = "zephirLabel13";
			this.zephirLabel13.Size = new System.Drawing.Size(52, 15);
			this.zephirLabel13.TabIndex = 53;
			this.zephirLabel13.Text = "Feiertag";
			this.zephirLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtSonntag
			// 
			this.dtSonntag.BackColor = System.Drawing.SystemColors.Window;
			this.dtSonntag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtSonntag.Format = "n4";
			this.dtSonntag.Location = new System.Drawing.Point(80, 44);
			this.dtSonntag.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
			this.dtSonntag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtSonntag.Name = "dtSonntag";
			this.dtSonntag.Size = new System.Drawing.Size(76, 21);
			this.dtSonntag.TabIndex = 20;
			this.dtSonntag.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			this.dtSonntag.Leave += new System.EventHandler(this.Rate_Leave);
			// 
			// dtSamstag
			// 
			this.dtSamstag.BackColor = System.Drawing.SystemColors.Window;
			this.dtSamstag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtSamstag.Format = "n4";
			this.dtSamstag.Location = new System.Drawing.Point(256, 20);
			this.dtSamstag.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
			this.dtSamstag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtSamstag.Name = "dtSamstag";
			this.dtSamstag.Size = new System.Drawing.Size(76, 21);
			this.dtSamstag.TabIndex = 17;
			this.dtSamstag.Value = new decimal(new int[] {
            333333,
            0,
            0,
            262144});
			this.dtSamstag.Leave += new System.EventHandler(this.Rate_Leave);
			// 
			// dtFeiertag
			// 
			this.dtFeiertag.BackColor = System.Drawing.SystemColors.Window;
			this.dtFeiertag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtFeiertag.Format = "n4";
			this.dtFeiertag.Location = new System.Drawing.Point(256, 44);
			this.dtFeiertag.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
			this.dtFeiertag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtFeiertag.Name = "dtFeiertag";
			this.dtFeiertag.Size = new System.Drawing.Size(76, 21);
			this.dtFeiertag.TabIndex = 21;
			this.dtFeiertag.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			this.dtFeiertag.Leave += new System.EventHandler(this.Rate_Leave);
			// 
			// tbLetzterToolTip
			// 
			this.tbLetzterToolTip.AcceptsReturn = true;
			this.tbLetzterToolTip.AcceptsTab = true;
			this.tbLetzterToolTip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.tbLetzterToolTip.BackColor = System.Drawing.Color.Beige;
			this.tbLetzterToolTip.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLetzterToolTip.Location = new System.Drawing.Point(4, 148);
			this.tbLetzterToolTip.MaxLength = 65000;
			this.tbLetzterToolTip.Multiline = true;
			this.tbLetzterToolTip.Name = "tbLetzterToolTip";
			this.tbLetzterToolTip.Protected = true;
			this.tbLetzterToolTip.ReadOnly = true;
			this.tbLetzterToolTip.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbLetzterToolTip.Size = new System.Drawing.Size(354, 86);
			this.tbLetzterToolTip.TabForwardHandling = false;
			this.tbLetzterToolTip.TabIndex = 1052;
			this.tbLetzterToolTip.TabStop = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(4, 107);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(59, 15);
			this.label5.TabIndex = 1038;
			this.label5.Text = "Zeit Netto";
			// 
			// tbNettoAG
			// 
			this.tbNettoAG.BackColor = System.Drawing.Color.Beige;
			this.tbNettoAG.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNettoAG.Location = new System.Drawing.Point(196, 104);
			this.tbNettoAG.Name = "tbNettoAG";
			this.tbNettoAG.Protected = true;
			this.tbNettoAG.ReadOnly = true;
			this.tbNettoAG.Size = new System.Drawing.Size(125, 21);
			this.tbNettoAG.TabIndex = 1040;
			this.tbNettoAG.TabStop = false;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(4, 132);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(50, 15);
			this.label11.TabIndex = 1051;
			this.label11.Text = "Statistik";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(164, 107);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(27, 15);
			this.label6.TabIndex = 1050;
			this.label6.Text = "h  =";
			// 
			// tbNetto
			// 
			this.tbNetto.BackColor = System.Drawing.Color.Beige;
			this.tbNetto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNetto.Location = new System.Drawing.Point(196, 0);
			this.tbNetto.Name = "tbNetto";
			this.tbNetto.Protected = true;
			this.tbNetto.ReadOnly = true;
			this.tbNetto.Size = new System.Drawing.Size(125, 21);
			this.tbNetto.TabIndex = 1042;
			this.tbNetto.TabStop = false;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(4, 3);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(59, 15);
			this.label9.TabIndex = 1030;
			this.label9.Text = "Zeit Netto";
			// 
			// tbdNettoAG
			// 
			this.tbdNettoAG.Format = "n4";
			this.tbdNettoAG.Location = new System.Drawing.Point(84, 104);
			this.tbdNettoAG.MaxValue = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.tbdNettoAG.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbdNettoAG.Name = "tbdNettoAG";
			this.tbdNettoAG.Size = new System.Drawing.Size(76, 21);
			this.tbdNettoAG.TabIndex = 22;
			this.tbdNettoAG.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			this.tbdNettoAG.Leave += new System.EventHandler(this.tbdNettoAG_Leave);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(164, 3);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(27, 15);
			this.label8.TabIndex = 1029;
			this.label8.Text = "h  =";
			// 
			// tbdNetto
			// 
			this.tbdNetto.Format = "n4";
			this.tbdNetto.Location = new System.Drawing.Point(84, 0);
			this.tbdNetto.MaxValue = new decimal(new int[] {
            8760,
            0,
            0,
            0});
			this.tbdNetto.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbdNetto.Name = "tbdNetto";
			this.tbdNetto.Size = new System.Drawing.Size(76, 21);
			this.tbdNetto.TabIndex = 14;
			this.tbdNetto.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			this.tbdNetto.Leave += new System.EventHandler(this.tbdNetto_Leave);
			// 
			// gbNachbarn
			// 
			this.gbNachbarn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbNachbarn.Controls.Add(this.lvWeitere);
			this.gbNachbarn.Location = new System.Drawing.Point(368, 184);
			this.gbNachbarn.Name = "gbNachbarn";
			this.gbNachbarn.Size = new System.Drawing.Size(470, 138);
			this.gbNachbarn.TabIndex = 30;
			this.gbNachbarn.TabStop = false;
			this.gbNachbarn.Text = "weitere Zuordnungen zum selben Arbeitsgang";
			// 
			// lvWeitere
			// 
			this.lvWeitere.AllowColumnReorder = true;
			this.lvWeitere.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvWeitere.BackColor = System.Drawing.SystemColors.Window;
			this.lvWeitere.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chWeitereVon,
            this.chWeitereBis,
            this.chWeitereBrutto,
            this.chWeitereNetto});
			this.lvWeitere.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvWeitere.FullRowSelect = true;
			this.lvWeitere.GridLines = true;
			this.lvWeitere.HideSelection = false;
			this.lvWeitere.Location = new System.Drawing.Point(8, 17);
			this.lvWeitere.Name = "lvWeitere";
			this.lvWeitere.Protected = false;
			this.lvWeitere.Size = new System.Drawing.Size(454, 113);
			this.lvWeitere.SpalteAnpassen = true;
			this.lvWeitere.SpaltenGeschützt = new int[4];
			this.lvWeitere.TabIndex = 31;
			this.lvWeitere.UseCompatibleStateImageBehavior = false;
			this.lvWeitere.View = System.Windows.Forms.View.Details;
			this.lvWeitere.ItemActivate += new System.EventHandler(this.lvWeitere_ItemActivate);
			// 
			// chWeitereVon
			// 
			this.chWeitereVon.Text = "von";
			this.chWeitereVon.Width = 122;
			// 
			// chWeitereBis
			// 
			this.chWeitereBis.Text = "bis";
			this.chWeitereBis.Width = 121;
			// 
			// chWeitereBrutto
			// 
			this.chWeitereBrutto.Text = "Zeit Brutto";
			this.chWeitereBrutto.Width = 133;
			// 
			// chWeitereNetto
			// 
			this.chWeitereNetto.Text = "Zeit Netto";
			this.chWeitereNetto.Width = 108;
			// 
			// gbTage
			// 
			this.gbTage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbTage.Controls.Add(this.dtEinzeltag);
			this.gbTage.Controls.Add(this.zephirLabel14);
			this.gbTage.Controls.Add(this.label14);
			this.gbTage.Controls.Add(this.dtTagesNetto);
			this.gbTage.Controls.Add(this.label13);
			this.gbTage.Controls.Add(this.dtTag);
			this.gbTage.Controls.Add(this.label12);
			this.gbTage.Controls.Add(this.buLöschen);
			this.gbTage.Controls.Add(this.buNeu);
			this.gbTage.Controls.Add(this.lvTage);
			this.gbTage.Location = new System.Drawing.Point(368, 12);
			this.gbTage.Name = "gbTage";
			this.gbTage.Size = new System.Drawing.Size(470, 172);
			this.gbTage.TabIndex = 25;
			this.gbTage.TabStop = false;
			this.gbTage.Text = "Tagesabhängige Nettozeiten";
			// 
			// dtEinzeltag
			// 
			this.dtEinzeltag.BackColor = System.Drawing.Color.Beige;
			this.dtEinzeltag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtEinzeltag.Format = "n4";
			this.dtEinzeltag.Location = new System.Drawing.Point(376, 40);
			this.dtEinzeltag.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
			this.dtEinzeltag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtEinzeltag.Name = "dtEinzeltag";
			this.dtEinzeltag.Protected = true;
			this.dtEinzeltag.ReadOnly = true;
			this.dtEinzeltag.Size = new System.Drawing.Size(69, 21);
			this.dtEinzeltag.TabIndex = 1241;
			this.dtEinzeltag.TabStop = false;
			this.dtEinzeltag.Value = new decimal(new int[] {
            333333,
            0,
            0,
            262144});
			this.dtEinzeltag.Leave += new System.EventHandler(this.dtEinzeltag_Leave);
			// 
			// zephirLabel14
			// 
			this.zephirLabel14.AutoSize = true;
			this.zephirLabel14.Location = new System.Drawing.Point(444, 41);
			this.zephirLabel14.Name = "zephirLabel14";
			this.zephirLabel14.Size = new System.Drawing.Size(18, 15);
			this.zephirLabel14.TabIndex = 1242;
			this.zephirLabel14.Text = "%";
			this.zephirLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(348, 43);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(24, 15);
			this.label14.TabIndex = 1240;
			this.label14.Text = "h =";
			// 
			// dtTagesNetto
			// 
			this.dtTagesNetto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.dtTagesNetto.BackColor = System.Drawing.Color.Beige;
			this.dtTagesNetto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtTagesNetto.Location = new System.Drawing.Point(288, 40);
			this.dtTagesNetto.MaxValue = new decimal(new int[] {
            2400,
            0,
            0,
            131072});
			this.dtTagesNetto.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtTagesNetto.Name = "dtTagesNetto";
			this.dtTagesNetto.Protected = true;
			this.dtTagesNetto.ReadOnly = true;
			this.dtTagesNetto.Size = new System.Drawing.Size(56, 21);
			this.dtTagesNetto.TabIndex = 1239;
			this.dtTagesNetto.TabStop = false;
			this.dtTagesNetto.Value = new decimal(new int[] {
            2400,
            0,
            0,
            131072});
			this.dtTagesNetto.Leave += new System.EventHandler(this.dtTagesNetto_Leave);
			// 
			// label13
			// 
			this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(164, 43);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(120, 15);
			this.label13.TabIndex = 1238;
			this.label13.Text = "Netto von 24 h Brutto";
			// 
			// dtTag
			// 
			this.dtTag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.dtTag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtTag.Location = new System.Drawing.Point(376, 16);
			this.dtTag.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dtTag.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtTag.Name = "dtTag";
			this.dtTag.Protected = true;
			this.dtTag.Size = new System.Drawing.Size(88, 21);
			this.dtTag.TabIndex = 0;
			this.dtTag.TabStop = false;
			this.dtTag.Leave += new System.EventHandler(this.dtTag_Leave);
			// 
			// label12
			// 
			this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(328, 17);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(44, 15);
			this.label12.TabIndex = 1237;
			this.label12.Text = "Datum";
			// 
			// buLöschen
			// 
			this.buLöschen.BackColor = System.Drawing.SystemColors.Control;
			this.buLöschen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buLöschen.ImageIndex = 2;
			this.buLöschen.ImageList = this.imageList;
			this.buLöschen.Location = new System.Drawing.Point(80, 20);
			this.buLöschen.Name = "buLöschen";
			this.buLöschen.Size = new System.Drawing.Size(72, 40);
			this.buLöschen.TabIndex = 27;
			this.buLöschen.Text = "Löschen";
			this.buLöschen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buLöschen.UseVisualStyleBackColor = false;
			this.buLöschen.Click += new System.EventHandler(this.buLöschen_Click);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "neu.gif");
			this.imageList.Images.SetKeyName(1, "bea.gif");
			this.imageList.Images.SetKeyName(2, "loe.gif");
			// 
			// buNeu
			// 
			this.buNeu.BackColor = System.Drawing.SystemColors.Control;
			this.buNeu.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buNeu.ImageIndex = 0;
			this.buNeu.ImageList = this.imageList;
			this.buNeu.Location = new System.Drawing.Point(8, 20);
			this.buNeu.Name = "buNeu";
			this.buNeu.Size = new System.Drawing.Size(72, 40);
			this.buNeu.TabIndex = 26;
			this.buNeu.Text = "Neu";
			this.buNeu.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buNeu.UseVisualStyleBackColor = false;
			this.buNeu.Click += new System.EventHandler(this.buNeu_Click);
			// 
			// lvTage
			// 
			this.lvTage.AllowColumnReorder = true;
			this.lvTage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvTage.BackColor = System.Drawing.SystemColors.Window;
			this.lvTage.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTag,
            this.chBrutto,
            this.chNetto});
			this.lvTage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvTage.FullRowSelect = true;
			this.lvTage.GridLines = true;
			this.lvTage.HideSelection = false;
			this.lvTage.Location = new System.Drawing.Point(8, 64);
			this.lvTage.Name = "lvTage";
			this.lvTage.Protected = false;
			this.lvTage.Size = new System.Drawing.Size(454, 100);
			this.lvTage.SpalteAnpassen = true;
			this.lvTage.SpaltenGeschützt = new int[3];
			this.lvTage.TabIndex = 28;
			this.lvTage.UseCompatibleStateImageBehavior = false;
			this.lvTage.View = System.Windows.Forms.View.Details;
			this.lvTage.SelectedIndexChanged += new System.EventHandler(this.lvTage_SelectedIndexChanged);
			// 
			// chTag
			// 
			this.chTag.Text = "Tag";
			this.chTag.Width = 112;
			// 
			// chBrutto
			// 
			this.chBrutto.Text = "Zeit Brutto";
			this.chBrutto.Width = 117;
			// 
			// chNetto
			// 
			this.chNetto.Text = "Zeit Netto";
			this.chNetto.Width = 121;
			// 
			// labelStart
			// 
			this.labelStart.AutoSize = true;
			this.labelStart.Location = new System.Drawing.Point(8, 20);
			this.labelStart.Name = "labelStart";
			this.labelStart.Size = new System.Drawing.Size(46, 15);
			this.labelStart.TabIndex = 1015;
			this.labelStart.Text = "Beginn";
			// 
			// labelEnde
			// 
			this.labelEnde.AutoSize = true;
			this.labelEnde.Location = new System.Drawing.Point(8, 44);
			this.labelEnde.Name = "labelEnde";
			this.labelEnde.Size = new System.Drawing.Size(36, 15);
			this.labelEnde.TabIndex = 1016;
			this.labelEnde.Text = "Ende";
			// 
			// tbBrutto
			// 
			this.tbBrutto.BackColor = System.Drawing.Color.Beige;
			this.tbBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBrutto.Location = new System.Drawing.Point(200, 64);
			this.tbBrutto.Name = "tbBrutto";
			this.tbBrutto.Protected = true;
			this.tbBrutto.ReadOnly = true;
			this.tbBrutto.Size = new System.Drawing.Size(125, 21);
			this.tbBrutto.TabIndex = 1041;
			this.tbBrutto.TabStop = false;
			this.tbBrutto.Tag = "";
			// 
			// dtStart
			// 
			this.dtStart.Algorithmus = 0;
			this.dtStart.CustomFormat = null;
			this.dtStart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtStart.LeftAllign = false;
			this.dtStart.Location = new System.Drawing.Point(88, 16);
			this.dtStart.MaxDate = new System.DateTime(2998, 12, 31, 0, 0, 0, 0);
			this.dtStart.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtStart.Name = "dtStart";
			this.dtStart.Protected = false;
			this.dtStart.Size = new System.Drawing.Size(133, 20);
			this.dtStart.TabIndex = 10;
			this.dtStart.TopAllign = false;
			this.dtStart.Leave += new System.EventHandler(this.dtStart_Leave);
			// 
			// dtEnde
			// 
			this.dtEnde.Algorithmus = 0;
			this.dtEnde.CustomFormat = null;
			this.dtEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtEnde.LeftAllign = false;
			this.dtEnde.Location = new System.Drawing.Point(88, 40);
			this.dtEnde.MaxDate = new System.DateTime(2999, 1, 1, 0, 0, 0, 0);
			this.dtEnde.MinDate = new System.DateTime(1900, 1, 2, 0, 0, 0, 0);
			this.dtEnde.Name = "dtEnde";
			this.dtEnde.Protected = false;
			this.dtEnde.Size = new System.Drawing.Size(133, 20);
			this.dtEnde.TabIndex = 11;
			this.dtEnde.TopAllign = false;
			this.dtEnde.Leave += new System.EventHandler(this.dtEnde_Leave);
			// 
			// tbdBrutto
			// 
			this.tbdBrutto.BackColor = System.Drawing.SystemColors.Window;
			this.tbdBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbdBrutto.Format = "n4";
			this.tbdBrutto.Location = new System.Drawing.Point(88, 64);
			this.tbdBrutto.MaxValue = new decimal(new int[] {
            876000,
            0,
            0,
            0});
			this.tbdBrutto.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbdBrutto.Name = "tbdBrutto";
			this.tbdBrutto.Size = new System.Drawing.Size(76, 21);
			this.tbdBrutto.TabIndex = 12;
			this.tbdBrutto.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			this.tbdBrutto.Leave += new System.EventHandler(this.tbdBrutto_Leave);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(168, 67);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(27, 15);
			this.label7.TabIndex = 1026;
			this.label7.Text = "h  =";
			// 
			// zephirLabel6
			// 
			this.zephirLabel6.Location = new System.Drawing.Point(368, 65);
			this.zephirLabel6.Name = "zephirLabel6";
			this.zephirLabel6.Size = new System.Drawing.Size(96, 21);
			this.zephirLabel6.TabIndex = 1035;
			this.zephirLabel6.Text = "Kommentar";
			this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbKommentar
			// 
			this.tbKommentar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbKommentar.BackColor = System.Drawing.SystemColors.Window;
			this.tbKommentar.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKommentar.Location = new System.Drawing.Point(470, 65);
			this.tbKommentar.Name = "tbKommentar";
			this.tbKommentar.Size = new System.Drawing.Size(368, 21);
			this.tbKommentar.TabIndex = 4;
			// 
			// zephirLabel5
			// 
			this.zephirLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.zephirLabel5.Location = new System.Drawing.Point(351, 16);
			this.zephirLabel5.Name = "zephirLabel5";
			this.zephirLabel5.Size = new System.Drawing.Size(113, 21);
			this.zephirLabel5.TabIndex = 1032;
			this.zephirLabel5.Text = "Anzahl Arbeitskräfte";
			this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lvBelege
			// 
			this.lvBelege.AllowColumnReorder = true;
			this.lvBelege.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvBelege.BackColor = System.Drawing.SystemColors.Window;
			this.lvBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBeleg,
            this.chKunde,
            this.chBelegPos,
            this.chLiefertermin});
			this.lvBelege.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvBelege.FullRowSelect = true;
			this.lvBelege.GridLines = true;
			this.lvBelege.HideSelection = false;
			this.lvBelege.Location = new System.Drawing.Point(8, 16);
			this.lvBelege.Name = "lvBelege";
			this.lvBelege.Protected = false;
			this.lvBelege.Size = new System.Drawing.Size(814, 88);
			this.lvBelege.SpalteAnpassen = true;
			this.lvBelege.SpaltenGeschützt = new int[4];
			this.lvBelege.TabIndex = 5;
			this.lvBelege.UseCompatibleStateImageBehavior = false;
			this.lvBelege.View = System.Windows.Forms.View.Details;
			// 
			// chBeleg
			// 
			this.chBeleg.Text = "Beleg";
			// 
			// chKunde
			// 
			this.chKunde.Text = "Kunde";
			this.chKunde.Width = 237;
			// 
			// chBelegPos
			// 
			this.chBelegPos.Text = "Position";
			this.chBelegPos.Width = 114;
			// 
			// chLiefertermin
			// 
			this.chLiefertermin.Text = "Liefertermin";
			this.chLiefertermin.Width = 122;
			// 
			// tbFAPos
			// 
			this.tbFAPos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFAPos.BackColor = System.Drawing.Color.Beige;
			this.tbFAPos.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFAPos.Location = new System.Drawing.Point(290, 16);
			this.tbFAPos.Name = "tbFAPos";
			this.tbFAPos.Protected = true;
			this.tbFAPos.ReadOnly = true;
			this.tbFAPos.Size = new System.Drawing.Size(48, 21);
			this.tbFAPos.TabIndex = 4;
			this.tbFAPos.TabStop = false;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(6, 41);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(104, 21);
			this.zephirLabel2.TabIndex = 2;
			this.zephirLabel2.Text = "Arbeitsgang";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbFA
			// 
			this.tbFA.BackColor = System.Drawing.Color.Beige;
			this.tbFA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFA.Location = new System.Drawing.Point(150, 16);
			this.tbFA.Name = "tbFA";
			this.tbFA.Protected = true;
			this.tbFA.ReadOnly = true;
			this.tbFA.Size = new System.Drawing.Size(96, 21);
			this.tbFA.TabIndex = 1;
			this.tbFA.TabStop = false;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(6, 17);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(104, 21);
			this.zephirLabel1.TabIndex = 0;
			this.zephirLabel1.Text = "Fertigungsauftrag";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox5
			// 
			this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox5.Controls.Add(this.tbArt);
			this.groupBox5.Controls.Add(this.tbArtNum);
			this.groupBox5.Controls.Add(this.zephirLabel17);
			this.groupBox5.Controls.Add(this.zephirLabel16);
			this.groupBox5.Controls.Add(this.zephirLabel15);
			this.groupBox5.Controls.Add(this.dtFLKosten);
			this.groupBox5.Controls.Add(this.cobStatus);
			this.groupBox5.Controls.Add(this.tbAnzAK);
			this.groupBox5.Controls.Add(this.cobBearbTyp);
			this.groupBox5.Controls.Add(this.zephirLabel3);
			this.groupBox5.Controls.Add(this.groupBox6);
			this.groupBox5.Controls.Add(this.zephirLabel1);
			this.groupBox5.Controls.Add(this.tbFA);
			this.groupBox5.Controls.Add(this.zephirLabel6);
			this.groupBox5.Controls.Add(this.zephirLabel2);
			this.groupBox5.Controls.Add(this.tbKommentar);
			this.groupBox5.Controls.Add(this.tbFAPos);
			this.groupBox5.Controls.Add(this.zephirLabel5);
			this.groupBox5.Controls.Add(this.ucArbeitsgang);
			this.groupBox5.Location = new System.Drawing.Point(4, 4);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(846, 211);
			this.groupBox5.TabIndex = 1054;
			this.groupBox5.TabStop = false;
			// 
			// tbArt
			// 
			this.tbArt.BackColor = System.Drawing.Color.Beige;
			this.tbArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArt.Location = new System.Drawing.Point(246, 65);
			this.tbArt.Name = "tbArt";
			this.tbArt.Protected = true;
			this.tbArt.ReadOnly = true;
			this.tbArt.Size = new System.Drawing.Size(122, 21);
			this.tbArt.TabIndex = 1247;
			this.tbArt.TabStop = false;
			// 
			// tbArtNum
			// 
			this.tbArtNum.BackColor = System.Drawing.Color.Beige;
			this.tbArtNum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArtNum.Location = new System.Drawing.Point(150, 65);
			this.tbArtNum.Name = "tbArtNum";
			this.tbArtNum.Protected = true;
			this.tbArtNum.ReadOnly = true;
			this.tbArtNum.Size = new System.Drawing.Size(96, 21);
			this.tbArtNum.TabIndex = 1246;
			this.tbArtNum.TabStop = false;
			// 
			// zephirLabel17
			// 
			this.zephirLabel17.Location = new System.Drawing.Point(6, 65);
			this.zephirLabel17.Name = "zephirLabel17";
			this.zephirLabel17.Size = new System.Drawing.Size(104, 21);
			this.zephirLabel17.TabIndex = 1245;
			this.zephirLabel17.Text = "Artikel / Techn.";
			this.zephirLabel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel16
			// 
			this.zephirLabel16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.zephirLabel16.Location = new System.Drawing.Point(512, 16);
			this.zephirLabel16.Name = "zephirLabel16";
			this.zephirLabel16.Size = new System.Drawing.Size(146, 21);
			this.zephirLabel16.TabIndex = 1244;
			this.zephirLabel16.Text = "Kosten Fremdleistung";
			this.zephirLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// zephirLabel15
			// 
			this.zephirLabel15.AutoSize = true;
			this.zephirLabel15.Location = new System.Drawing.Point(824, 19);
			this.zephirLabel15.Name = "zephirLabel15";
			this.zephirLabel15.Size = new System.Drawing.Size(14, 15);
			this.zephirLabel15.TabIndex = 1243;
			this.zephirLabel15.Text = "?";
			this.zephirLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtFLKosten
			// 
			this.dtFLKosten.BackColor = System.Drawing.Color.Beige;
			this.dtFLKosten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtFLKosten.Location = new System.Drawing.Point(664, 16);
			this.dtFLKosten.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.dtFLKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtFLKosten.Name = "dtFLKosten";
			this.dtFLKosten.Protected = true;
			this.dtFLKosten.ReadOnly = true;
			this.dtFLKosten.Size = new System.Drawing.Size(156, 21);
			this.dtFLKosten.TabIndex = 1042;
			this.dtFLKosten.TabStop = false;
			this.dtFLKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// cobStatus
			// 
			this.cobStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cobStatus.FormattingEnabled = true;
			this.cobStatus.Location = new System.Drawing.Point(664, 39);
			this.cobStatus.Name = "cobStatus";
			this.cobStatus.SelectedID = 0;
			this.cobStatus.Size = new System.Drawing.Size(174, 23);
			this.cobStatus.TabIndex = 3;
			this.cobStatus.SelectedIndexChanged += new System.EventHandler(this.cobStatus_SelectedIndexChanged);
			// 
			// tbAnzAK
			// 
			this.tbAnzAK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbAnzAK.Location = new System.Drawing.Point(470, 16);
			this.tbAnzAK.MaxLength = 3;
			this.tbAnzAK.MaxValue = 100;
			this.tbAnzAK.MinValue = 0;
			this.tbAnzAK.Name = "tbAnzAK";
			this.tbAnzAK.Size = new System.Drawing.Size(37, 21);
			this.tbAnzAK.TabIndex = 1;
			// 
			// cobBearbTyp
			// 
			this.cobBearbTyp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cobBearbTyp.FormattingEnabled = true;
			this.cobBearbTyp.Location = new System.Drawing.Point(470, 39);
			this.cobBearbTyp.Name = "cobBearbTyp";
			this.cobBearbTyp.SelectedID = 0;
			this.cobBearbTyp.Size = new System.Drawing.Size(190, 23);
			this.cobBearbTyp.TabIndex = 2;
			this.cobBearbTyp.SelectedIndexChanged += new System.EventHandler(this.cobBearbTyp_SelectedIndexChanged);
			// 
			// zephirLabel3
			// 
			this.zephirLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.zephirLabel3.Location = new System.Drawing.Point(252, 17);
			this.zephirLabel3.Name = "zephirLabel3";
			this.zephirLabel3.Size = new System.Drawing.Size(32, 21);
			this.zephirLabel3.TabIndex = 1058;
			this.zephirLabel3.Text = "Pos.";
			this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox6
			// 
			this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox6.Controls.Add(this.lvBelege);
			this.groupBox6.Location = new System.Drawing.Point(8, 91);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(830, 112);
			this.groupBox6.TabIndex = 1055;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "zugeordnete Belege";
			// 
			// laWarnung
			// 
			this.laWarnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.laWarnung.ForeColor = System.Drawing.Color.Red;
			this.laWarnung.Location = new System.Drawing.Point(8, 562);
			this.laWarnung.Name = "laWarnung";
			this.laWarnung.Size = new System.Drawing.Size(636, 16);
			this.laWarnung.TabIndex = 1055;
			this.laWarnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(656, 558);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(94, 23);
			this.buOK.TabIndex = 1056;
			this.buOK.Text = "OK";
			this.toolTip.SetToolTip(this.buOK, "Änderungen speichern");
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(756, 558);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(94, 23);
			this.buAbbrechen.TabIndex = 1057;
			this.buAbbrechen.Text = "Abbrechen";
			this.toolTip.SetToolTip(this.buAbbrechen, "Änderungen verwerfen");
			// 
			// ucArbeitsgang
			// 
			this.ucArbeitsgang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ucArbeitsgang.Arbeitsgang = null;
			this.ucArbeitsgang.ArbeitsgangNummer = "";
			this.ucArbeitsgang.Location = new System.Drawing.Point(150, 41);
			this.ucArbeitsgang.Name = "ucArbeitsgang";
			this.ucArbeitsgang.Protected = true;
			this.ucArbeitsgang.Size = new System.Drawing.Size(314, 21);
			this.ucArbeitsgang.TabIndex = 5;
			this.ucArbeitsgang.TabStop = false;
			// 
			// LeitstandEFzuordnungBearbeitenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(854, 588);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.laWarnung);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox5);
			this.Name = "LeitstandEFzuordnungBearbeitenDialog";
			this.Text = "Zuordnung bearbeiten";
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.panelZeiten.ResumeLayout(false);
			this.panelZeiten.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.gbNachbarn.ResumeLayout(false);
			this.gbTage.ResumeLayout(false);
			this.gbTage.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Snapshot of the fields the dialog's edits change on the allocation. The end time is not
		/// stored, because Restore has it recomputed from the start, ratios and net minutes.
		/// </summary>
		private class LEFzuordnungBackup
		{
			List<LEFzuordnungTag> tagesListe;
			DateTime startZeitUTC;
			int nettoMinuten;
			int nettoMinutenLautAG;
			decimal tsMaschRatioWerktag;
			decimal tsMaschRatioSamstag;
			decimal tsMaschRatioSonntag;
			decimal tsMaschRatioFeiertag;
			PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung lefz;

			/// <summary>
			/// Copies each day entry and keeps its ID, so restored days still refer to their stored
			/// records; start, net minutes, planned minutes and the four ratios are copied as
			/// values.
			/// </summary>
			public LEFzuordnungBackup(LEFzuordnung lefz)
			{
				this.lefz = lefz;
				tagesListe = new List<LEFzuordnungTag>();
				foreach (LEFzuordnungTag orig in lefz.Einzeltage)
				{
					LEFzuordnungTag neu = new LEFzuordnungTag(orig, lefz);
					neu.ID = orig.ID;
					tagesListe.Add(neu);
				}
				startZeitUTC = lefz.StartZeitUTC;
				nettoMinuten = lefz.NettoMinuten;
				nettoMinutenLautAG = lefz.NettoMinutenLautAG;
				tsMaschRatioWerktag = lefz.TSmaschNettoRatioWerktag;
				tsMaschRatioSamstag = lefz.TSmaschNettoRatioSamstag;
				tsMaschRatioSonntag = lefz.TSmaschNettoRatioSonntag;
				tsMaschRatioFeiertag = lefz.TSmaschNettoRatioFeiertag;
			}

			/// <summary>
			/// Start is restored before SetRaten, so the end time is recomputed from the restored
			/// start, ratios and net minutes.
			/// </summary>
			public void Restore()
			{
				lefz.Einzeltage.Clear();
				lefz.Einzeltage.AddRange(tagesListe);
				lefz.SetStartZeitUTC(startZeitUTC, LEFzeitberechnung.ÄNDERE_ZEITSPANNE);
				lefz.NettoMinutenLautAG = nettoMinutenLautAG;
				lefz.SetRaten(tsMaschRatioWerktag, tsMaschRatioSamstag, tsMaschRatioSonntag, tsMaschRatioFeiertag, nettoMinuten, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
			}
		}
	}
}
