/*
 * Closes an inventory count and maintains the form's selection presets and its difference-list
 * report data. For a normal inventory, AbschlussInventur locks the inventory's rows, closes every
 * count list gathered by GetItems, updates stock and a correction list, and commits everything as
 * one transaction on dbConn, rolling back on error or abort. For a stock-booking inventory it
 * rebooks each flagged position and reports progress. The summary-list methods copy the form's
 * current selection fields into a row's tag object and redraw that row. DifferenzListeDruckDataSet
 * fills a print table from the SQL that DifferenzlisteQuery assembles.
 */
namespace WaWi.Artikel.Inventur
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Resources;
	using System.Text;
	using System.Windows.Forms;
	using DatabaseLibrary;
	using WaWi.Artikel;
	using WaWi.JALRONO;
	using WindowsControlLibrary.BaseControls.ListViewControl;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Misc;
	using WindowsControlLibrary.SpecialControls;
	using WindowsControlLibrary.Base;
	public partial class InventurFormular : ZephirBaseForm2
	{
		/// <summary>
		/// Runs through the worker passed in, reporting messages and progress through it. The timer
		/// stays disabled for the whole run and is re-enabled in the finally block on every path,
		/// including the early returns. An ApplicationException is shown and sets Worker.Cancel;
		/// any other exception leaves the method. An inventory whose Art is neither value does
		/// nothing.
		/// </summary>
		public void AbschlussInventur(ZephirBackgroundWorker Worker, DoWorkEventArgs e)
		{
			int num;
			int num2;
			try
			{
				TimerThreadManager.DisableTimer();
				if (aktInventur.Art == Art.Normalinventur)
				{
					// The variant IDs are read before locking and are kept until
					// UpdateBestand_LV_BA, which runs after all count lists are closed.
					Dictionary<int, int> vIDs = FIXIt.GetVariantenIDs(dbConn, aktInventur.InventurID);
					try
					{
						// If the lock cannot be taken, the user is told, the worker is cancelled
						// and the method returns; the finally block below still calls ReleaseLock.
						if (FIXIt.LockRows(dbConn, aktInventur.InventurID) == false)
						{
							Worker.ShowMessageBox(Sprachtools.Translate("Die Inventur ist bereits durch einen anderen Benutzer gesperrt.\rBitte versuchen sie zu einem späteren Zeitpunkt ihre Inventur abzuschließen."), Sprachtools.Translate("Inventursperre"), MessageBoxIcon.Asterisk);
							Worker.CancelAsync();
							return;
						}
						// Invoke runs GetItems on the form's thread and waits for it, so AL is
						// filled before the loop reads it.
						Invoke(new MethodInvoker(GetItems));
						// Each row's Tag must be a Zählliste; every list is closed in order, and
						// after each one the worker's abort flag is checked.
						foreach (ListViewItem item in AL)
						{
							((Zählliste)item.Tag).Abschliessen(Worker, IWaktualisieren);
							// On abort, the open transaction is rolled back so no partially closed
							// lists are committed; the return skips the commit but still passes
							// through ReleaseLock and the timer re-enable.
							if (Worker.Aborted)
							{
								if (dbConn.InTransaction)
								{
									dbConn.Rollback();
								}
								return;
							}
						}
						// The stock update and the correction list run after all lists are closed
						// and before the commit, so they succeed or fail together with the
						// closures.
						FIXIt.UpdateBestand_LV_BA(dbConn, vIDs);
						FIXIt.LB_Korr_Liste(dbConn, aktInventur.InventurID, aktInventur.InventurNr.ToString());
						dbConn.Commit();
					}
					catch (Exception ex)
					{
						// Any failure inside the locked section undoes the whole transaction
						// before the exception continues to the outer handler.
						dbConn.Rollback();
						throw ex;
					}
					finally
					{
						// ReleaseLock runs after commit, rollback, abort or a failed lock alike.
						FIXIt.ReleaseLock(dbConn);
					}
				}
				else if (aktInventur.Art == Art.Lagerbuchung)
				{
					// No lock or explicit transaction is used here. Positions whose Gebucht is
					// false are skipped but still counted, so with 5 positions of which 2 are
					// booked the text still ends at 5 of 5.
					num = 0;
					num2 = umlagerungsliste.Artikelpositionen.Count;
					// The maximum equals the position count, so one Increment per position fills
					// the progress bar exactly.
					Worker.SetMaximum(num2);
					foreach (UmlagerungsListeTag artikelposition in umlagerungsliste.Artikelpositionen)
					{
						if (artikelposition.Gebucht)
						{
							artikelposition.Umbuchen(aktInventur);
						}
						num++;
						Worker.SetText(Sprachtools.Translate("{0} von {1} Positionen umgebucht.", new object[] { num, num2 }));
						Worker.Increment(1);
					}
				}
			}
			catch (ApplicationException ex2)
			{
				Worker.ShowMessageBox(ex2.Message, Sprachtools.S_Fehler, MessageBoxIcon.Hand);
				Worker.Cancel = true;
			}
			finally
			{
				TimerThreadManager.EnableTimer();
			}
		}
		/// <summary>
		/// Fills Selekt with the variant, source and target location IDs and quantities, then shows
		/// the same values in the currently selected row and replaces its Tag with Selekt. At least
		/// one row must be selected, or SelectedItems[0] throws. The stock quantity comes from the
		/// source location, not from the target.
		/// </summary>
		private void AktuallisierelvZusammenfassungLagerbuchung(WaWi.Artikel.Artikelstamm.Artikel Variante, UmlagerungLagervariante Ausgangslager, UmlagerungLagervariante Ziellager, decimal Umlagerungsmenge, ZuordnungLagerbuchungselektion Selekt)
		{
			ListViewItem selectedItems = lvZusammenfassungLagerbuchung.SelectedItems[0];
			Selekt.artikelNummer = Variante.Artikelnummer;
			Selekt.artikelBez = Variante.Bezeichnung;
			Selekt.artikelID = Variante.ID;
			Selekt.ausgangsLagerOrtID = Ausgangslager.lagerortID;
			Selekt.ausgangsLOBereichID = Ausgangslager.lagerbereichID;
			Selekt.ausgangsLOPlatzID = Ausgangslager.lagerplatzID;
			Selekt.ziellagerOrtID = Ziellager.lagerortID;
			Selekt.zielLOBereichID = Ziellager.lagerbereichID;
			Selekt.zielLOPlatzID = Ziellager.lagerplatzID;
			Selekt.menge = Ausgangslager.menge;
			Selekt.umlagerungsmenge = Umlagerungsmenge;
			selectedItems.SubItems[chZLBArtikel.Index].Text = Selekt.artikelNummer;
			selectedItems.SubItems[chZLBArtikelBez.Index].Text = Selekt.artikelBez;
			selectedItems.SubItems[chZLBAusgangsLOLB.Index].Text = Ausgangslager.lagerort;
			selectedItems.SubItems[chZLBAusgangsLBLB.Index].Text = Ausgangslager.lagerbereich;
			selectedItems.SubItems[chZLBAusgangsLPLB.Index].Text = Ausgangslager.lagerplatz;
			selectedItems.SubItems[chZLBZielLOLB.Index].Text = Ziellager.lagerort;
			selectedItems.SubItems[chZLBZielLBLB.Index].Text = Ziellager.lagerbereich;
			selectedItems.SubItems[chZLBZielLPLB.Index].Text = Ziellager.lagerplatz;
			// Both quantities are formatted with the number of decimal places configured in
			// MengenangabenNKS, via GetFormat.
			selectedItems.SubItems[chZLBMengeLB.Index].Text = Ausgangslager.menge.ToString(GetFormat(WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
			selectedItems.SubItems[chZLBUmlagerungsmenge.Index].Text = Umlagerungsmenge.ToString(GetFormat(WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
			selectedItems.Tag = Selekt;
			lvZusammenfassungLagerbuchung.Update();
			// Any change to a summary row makes the current selection saveable as a preset.
			buSpeichernVorgabe.Enabled = true;
			UpdateButtons();
		}
		/// <summary>
		/// Looks through all summary rows for those whose Tag equals Zuord, and writes the form's
		/// current selection fields into it. The loop does not stop at the first match. Any row tag
		/// that is not a Zuordnungselektionsvorgabe makes the cast throw.
		/// </summary>
		public void AktuallisierePosZusammenfassung(Zuordnungselektionsvorgabe Zuord)
		{
			foreach (ListViewItem item in lvZusammenfassung.Items)
			{
				if ((Zuordnungselektionsvorgabe)item.Tag == Zuord)
				{
					Zuord.vorgArt = indexArt;
					Zuord.VonString = auswahl1;
					Zuord.BisString = auswahl2;
					Zuord.alleLager = alleLagerAusgewählt;
					// With all stores selected, an existing list is emptied in place rather than
					// replaced. Otherwise Zuord takes the lagerselektion object itself, so both
					// refer to the same list.
					if (alleLagerAusgewählt && Zuord.Lagerliste != null)
					{
						Zuord.Lagerliste.Clear();
					}
					else if (!alleLagerAusgewählt)
					{
						Zuord.Lagerliste = lagerselektion;
					}
					Zuord.vorgVerknuepfung = (VorgVerknuepfung)indexVerküpfung;
					Zuord.VonInt = Auswahl1ID;
					Zuord.BisInt = Auswahl2ID;
					item.SubItems[chZNIArt.Index].Text = Zuord.vorgArt.ToString();
					item.SubItems[chZNIVon.Index].Text = Zuord.VonString;
					// A From value with an empty To value is shown as an open upper bound: Von
					// "100" and Bis "" display Inventur.unendlich.
					item.SubItems[chZNIBis.Index].Text = ((Zuord.VonString != "") && (Zuord.BisString == "")) ? Inventur.unendlich : Zuord.BisString;
					// Enum value 0 is shown as "Und"; every other value is shown as "Nicht".
					item.SubItems[chZNIVerknüpfung.Index].Text = ((int)Zuord.vorgVerknuepfung == 0) ? Sprachtools.Translate("Und") : Sprachtools.Translate("Nicht");
					// Each store entry adds its description, then the area and place descriptions
					// only when their IDs are nonzero, then ";". Example: store "A" with area "B"
					// and place ID 0, followed by store "C", gives "A • B;C;", and the Substring
					// removes the final semicolon. A null or empty list shows "Alle Lager".
					if (Zuord.Lagerliste != null && Zuord.Lagerliste.Count != 0)
					{
						string Lager = "";
						foreach (ZuordnungLagerselektion Lager2 in Zuord.Lagerliste)
						{
							Lager = Lager + Lager2.LagerBezeichnung + ((Lager2.LagerBereichID == 0) ? "" : " • " + Lager2.LagerBereichBezeichnung) + ((Lager2.lagerplatzID == 0) ? "" : " • " + Lager2.LagerplatzBezeichnung) + ";";
						}
						item.SubItems[chZNLager.Index].Text = Lager.Substring(0, Lager.Length - 1);
					}
					else
					{
						item.SubItems[chZNLager.Index].Text = Sprachtools.Translate("Alle Lager");
					}
					Zuord.Update();
					lvZusammenfassung.Update();
					buSpeichernVorgabe.Enabled = true;
					UpdateButtons();
				}
			}
		}
		/// <summary>
		/// A preset can be saved only when the summary has more than one row; with one row or none,
		/// a notice is shown. The preset combo is reset to no selection on every exit.
		/// </summary>
		public void AufrufSpeichern()
		{
			if (lvZusammenfassung.Items.Count > 1)
			{
				cobVorgabe.SelectedIndex = -1;
				using (Name name = new Name(this))
				{
					name.ShowDialog(this);
					// The delete check comes before the OK check, so one dialog result can delete
					// the preset named nameVorgabe and also save a new one.
					if (name.Loesche)
					{
						SelektionsVorgabe.LöschenVorgabe(user, nameVorgabe);
					}
					if (name.OKFlag)
					{
						// The name is compared with the translated "NEU" ignoring case, so "neu"
						// is rejected as well as an empty name.
						if ((string.Compare(name.nameVorgabe, Sprachtools.Translate("NEU"), true) != 0) && (name.nameVorgabe != ""))
						{
							SpeichernVorgabe();
							tsSpeichern.Enabled = true;
							ComboBox_Vorgaben_Fuellen();
						}
						else
						{
							ZephirEvents.Notification(Sprachtools.Translate("NEU oder leere Eingabe darf als Name nicht vergeben werden."), Sprachtools.Translate("Hinweis!"));
							cobVorgabe.SelectedIndex = -1;
							return;
						}
					}
				}
			}
			else
			{
				ZephirEvents.Notification(Sprachtools.Translate("Stellen Sie zuerst eine Selektion zusammen."), Sprachtools.S_Hinweis);
				cobVorgabe.SelectedIndex = -1;
				return;
			}
			cobVorgabe.SelectedIndex = -1;
		}
		/// <summary>
		/// Maps the three checkboxes to one AufzählungsArt: each of the seven non-empty
		/// combinations has its own value, and none checked gives Keine. Example: serial numbers
		/// and drawings checked, batches unchecked, gives SerieZeichnung. The two methods below
		/// apply the same mapping to other checkbox sets.
		/// </summary>
		private AufzählungsArt AufzählungsArtBestimmenLagerbuchung()
		{
			if (cbSerienLagerbuchung.Checked == true && cbChargenLagerbuchung.Checked == true && cbZeichnungenLagerbuchung.Checked == true)
			{
				return AufzählungsArt.SerieChargeZeichnung;
			}
			if (cbSerienLagerbuchung.Checked == true && cbChargenLagerbuchung.Checked == true && cbZeichnungenLagerbuchung.Checked == false)
			{
				return AufzählungsArt.SerieCharge;
			}
			if (cbSerienLagerbuchung.Checked == true && cbChargenLagerbuchung.Checked == false && cbZeichnungenLagerbuchung.Checked == true)
			{
				return AufzählungsArt.SerieZeichnung;
			}
			if (cbSerienLagerbuchung.Checked == false && cbChargenLagerbuchung.Checked == true && cbZeichnungenLagerbuchung.Checked == true)
			{
				return AufzählungsArt.ChargeZeichnung;
			}
			if (cbSerienLagerbuchung.Checked == true && cbChargenLagerbuchung.Checked == false && cbZeichnungenLagerbuchung.Checked == false)
			{
				return AufzählungsArt.Serien;
			}
			if (cbSerienLagerbuchung.Checked == false && cbChargenLagerbuchung.Checked == true && cbZeichnungenLagerbuchung.Checked == false)
			{
				return AufzählungsArt.Chargen;
			}
			if (cbSerienLagerbuchung.Checked == false && cbChargenLagerbuchung.Checked == false && cbZeichnungenLagerbuchung.Checked == true)
			{
				return AufzählungsArt.Zeichnung;
			}
			return AufzählungsArt.Keine;
		}
		/// <summary>
		/// Same mapping as above, using the checkboxes for transfer documents.
		/// </summary>
		private AufzählungsArt AufzählungsArtBestimmenUmlagerungsbelege()
		{
			if (cbSerienUmlagerungsBeleg.Checked == true && cbChargenUmlagerungsBeleg.Checked == true && cbZeichnungsUmlagerungsBeleg.Checked == true)
			{
				return AufzählungsArt.SerieChargeZeichnung;
			}
			if (cbSerienUmlagerungsBeleg.Checked == true && cbChargenUmlagerungsBeleg.Checked == true && cbZeichnungsUmlagerungsBeleg.Checked == false)
			{
				return AufzählungsArt.SerieCharge;
			}
			if (cbSerienUmlagerungsBeleg.Checked == true && cbChargenUmlagerungsBeleg.Checked == false && cbZeichnungsUmlagerungsBeleg.Checked == true)
			{
				return AufzählungsArt.SerieZeichnung;
			}
			if (cbSerienUmlagerungsBeleg.Checked == false && cbChargenUmlagerungsBeleg.Checked == true && cbZeichnungsUmlagerungsBeleg.Checked == true)
			{
				return AufzählungsArt.ChargeZeichnung;
			}
			if (cbSerienUmlagerungsBeleg.Checked == true && cbChargenUmlagerungsBeleg.Checked == false && cbZeichnungsUmlagerungsBeleg.Checked == false)
			{
				return AufzählungsArt.Serien;
			}
			if (cbSerienUmlagerungsBeleg.Checked == false && cbChargenUmlagerungsBeleg.Checked == true && cbZeichnungsUmlagerungsBeleg.Checked == false)
			{
				return AufzählungsArt.Chargen;
			}
			if (cbSerienUmlagerungsBeleg.Checked == false && cbChargenUmlagerungsBeleg.Checked == false && cbZeichnungsUmlagerungsBeleg.Checked == true)
			{
				return AufzählungsArt.Zeichnung;
			}
			return AufzählungsArt.Keine;
		}
		/// <summary>
		/// Same mapping as above, using the count-list checkboxes.
		/// </summary>
		private AufzählungsArt AufzählungsArtBestimmenZählliste()
		{
			if (cbSeriennummern.Checked == true && cbChargennummern.Checked == true && cbZeichnungsnummern.Checked == true)
			{
				return AufzählungsArt.SerieChargeZeichnung;
			}
			if (cbSeriennummern.Checked == true && cbChargennummern.Checked == true && cbZeichnungsnummern.Checked == false)
			{
				return AufzählungsArt.SerieCharge;
			}
			if (cbSeriennummern.Checked == true && cbChargennummern.Checked == false && cbZeichnungsnummern.Checked == true)
			{
				return AufzählungsArt.SerieZeichnung;
			}
			if (cbSeriennummern.Checked == false && cbChargennummern.Checked == true && cbZeichnungsnummern.Checked == true)
			{
				return AufzählungsArt.ChargeZeichnung;
			}
			if (cbSeriennummern.Checked == true && cbChargennummern.Checked == false && cbZeichnungsnummern.Checked == false)
			{
				return AufzählungsArt.Serien;
			}
			if (cbSeriennummern.Checked == false && cbChargennummern.Checked == true && cbZeichnungsnummern.Checked == false)
			{
				return AufzählungsArt.Chargen;
			}
			if (cbSeriennummern.Checked == false && cbChargennummern.Checked == false && cbZeichnungsnummern.Checked == true)
			{
				return AufzählungsArt.Zeichnung;
			}
			return AufzählungsArt.Keine;
		}
		/// <summary>
		/// Edit mode starts only when the edit button is enabled, the user has Best access for
		/// Rolle and an inventory is loaded; otherwise nothing happens.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (tsBearbeiten.Enabled == true && user.RolePermission(Rolle, RoleAccess.Best) && aktInventur != null)
			{
				Editiermodus(true);
			}
		}
		protected override void BenutzereinstellungenLaden()
		{
			base.BenutzereinstellungenLaden();
			// Both settings default to true when nothing is stored. They are stored under this
			// form's type, with the same keys that BenutzereinstellungenSpeichern writes.
			automatischeSuche = User.Current.GetBoolValue(GetType(), "SerialSuchFormularAutoSuche", true);
			sucheBeimStart = User.Current.GetBoolValue(GetType(), "SerialSuchFormularSucheBeimStart", true);
		}
		protected override void BenutzereinstellungenSpeichern()
		{
			base.BenutzereinstellungenSpeichern();
			// Without a search panel nothing is written, so the stored values stay as they were.
			if (inventurSuchPanel != null)
			{
				User.Current.SetBoolValue(GetType(), "SerialSuchFormularSucheBeimStart", inventurSuchPanel.SucheBeimStart);
				User.Current.SetBoolValue(GetType(), "SerialSuchFormularAutoSuche", inventurSuchPanel.AutomatischeSuche);
			}
		}
		/// <summary>
		/// Initial toolbar state: only creating a new inventory is possible until one is loaded or
		/// created.
		/// </summary>
		private void ButtonsStart()
		{
			tsNeu.Enabled = true;
			tsSpeichern.Enabled = false;
			tsVerwerfen.Enabled = false;
			tsLöschen.Enabled = false;
			tsBearbeiten.Enabled = false;
			tsDrucken.Enabled = false;
			tsKopieren.Enabled = false;
			tsStartAbschluss.Enabled = false;
			buLöschenVorgabe.Enabled = false;
			buSpeichernVorgabe.Enabled = false;
		}
		/// <summary>
		/// After the stored presets load from selektionsvorgaben, a blank entry and the translated
		/// "NEU" are inserted at positions 0 and 1, so stored presets start at index 2. If
		/// nameVorgabe is set, it is reselected by its text.
		/// </summary>
		private void ComboBox_Vorgaben_Fuellen()
		{
			cobVorgabe.Items.Clear();
			cobVorgabe.SetContent("Vorgabe", user.Datenbankverbindung, "selektionsvorgaben", "SelektionsvorgabeID", "aName");
			cobVorgabe.EnsureInited();
			cobVorgabe.Items.Insert(0, "");
			cobVorgabe.Items.Insert(1, Sprachtools.Translate("NEU"));
			if (nameVorgabe != null)
			{
				cobVorgabe.Text = nameVorgabe;
			}
		}
		// Dropdown-Boxen füllen
		private void ComboBoxenFuellen()
		{
			cobArt.Items.AddRange(cobArtString);
			cobWertbasis.Items.AddRange(cobWertbasisString);
			cobFehlmengenbasis.Items.AddRange(cobFehlmengenbasisString);
		}
		/// <summary>
		/// Builds a one-table DataSet with 17 columns and adds one row per result row of
		/// DifferenzlisteQuery(false), so rows with no difference are not filtered out by that
		/// flag.
		/// </summary>
		private DataSet DifferenzListeDruckDataSet()
		{
			DataSet DS = new DataSet("Differenzliste");
			DataTable Tab = new DataTable("Differenzliste");
			// Tabellenstruktur aufbauen
			DataColumn Column = new DataColumn("LagerNummer", typeof(string));
			DataColumn Column2 = new DataColumn("LagerBezeichnung", typeof(string));
			DataColumn Column3 = new DataColumn("LagerbereichNummer", typeof(string));
			DataColumn Column4 = new DataColumn("LagerbereichBezeichnung", typeof(string));
			DataColumn Column5 = new DataColumn("LagerplatzNummer", typeof(string));
			DataColumn Column6 = new DataColumn("LagerplatzBezeichnung", typeof(string));
			DataColumn Column7 = new DataColumn("Artikelnummer", typeof(string));
			DataColumn Column8 = new DataColumn("Artikelbezeichnung", typeof(string));
			DataColumn Column9 = new DataColumn("Artikelbezeichnung2", typeof(string));
			DataColumn Column10 = new DataColumn("Sollmenge", typeof(decimal));
			DataColumn Column11 = new DataColumn("Istmenge", typeof(decimal));
			DataColumn Column12 = new DataColumn("Differenzmenge", typeof(decimal));
			DataColumn Column13 = new DataColumn("Sollwert", typeof(decimal));
			DataColumn Column14 = new DataColumn("Istwert", typeof(decimal));
			DataColumn Column15 = new DataColumn("Differenzwert", typeof(decimal));
			DataColumn Column16 = new DataColumn("Einheit", typeof(string));
			DataColumn Column17 = new DataColumn("Mengenfaktor", typeof(decimal));
			Tab.Columns.Add(Column);
			Tab.Columns.Add(Column2);
			Tab.Columns.Add(Column3);
			Tab.Columns.Add(Column4);
			Tab.Columns.Add(Column5);
			Tab.Columns.Add(Column6);
			Tab.Columns.Add(Column7);
			Tab.Columns.Add(Column8);
			Tab.Columns.Add(Column9);
			Tab.Columns.Add(Column10);
			Tab.Columns.Add(Column11);
			Tab.Columns.Add(Column12);
			Tab.Columns.Add(Column13);
			Tab.Columns.Add(Column14);
			Tab.Columns.Add(Column15);
			Tab.Columns.Add(Column16);
			Tab.Columns.Add(Column17);
			// Inventurvariantentabelle durchgehen
			using (IDataReaderEx Reader = User.Current.Datenbankverbindung.getResultReaderEx(DifferenzlisteQuery(false)))
			{
				while (Reader.Read())
				{
					DataRow Row = Tab.NewRow();
					Row[Column] = Reader.GetNullsafeString("Lagerortnummer");
					Row[Column2] = Reader.GetNullsafeString("aLagerortBezeichnung");
					Row[Column3] = Reader.GetNullsafeString("Lagerbereichnummer");
					Row[Column4] = Reader.GetNullsafeString("aLagerbereich");
					Row[Column5] = Reader.GetNullsafeString("LagerplatzNummer");
					Row[Column6] = Reader.GetNullsafeString("aLagerplatzBezeichnung");
					Row[Column7] = Reader.GetNullsafeString("aVariantenNummer");
					Row[Column8] = Reader.GetNullsafeString("aVariantenBezeichnung");
					Row[Column9] = Reader.GetNullsafeString("aVariantenBezeichnung2");
					Row[Column10] = Reader.GetNullsafeDecimal("fpSollMenge");
					Row[Column11] = Reader.GetNullsafeDecimal("fpIstMenge");
					Row[Column12] = Reader.GetNullsafeDecimal("fpDiff");
					Row[Column13] = Reader.GetNullsafeDecimal("fpSollWert");
					Row[Column14] = Reader.GetNullsafeDecimal("fpIstWert");
					Row[Column15] = Reader.GetNullsafeDecimal("fpDiffWert");
					// The stored unit text is resolved with ZJson, using the current user's ISO
					// 639-2/B language code, before it goes into the row.
					Row[Column16] = new DatabaseLibrary.JSON.ZJson(User.Current.ISO639_2B, Reader.GetNullsafeString("aVKEinheit")).GetString();
					Row[Column17] = Reader.GetNullsafeDecimal("vkmengenfaktor");
					Tab.Rows.Add(Row);
				}
			}
			DS.Tables.Add(Tab);
			return DS;
		}
		/// <summary>
		/// The template's placeholders take the column list, the joined tables, the InventurID
		/// filter and the GROUP BY clause. HAVING conditions are appended after the last
		/// placeholder, so they follow GROUP BY in the finished SQL. A threshold of zero sets
		/// Abweichung and turns off the value filter.
		/// </summary>
		private string DifferenzlisteQuery(bool Nulldifferenz)
		{
			String Query = string.Empty;
			bool Abweichung = tbDifferenzWerteAb.Value == decimal.Zero;
			Query = "SELECT {0} FROM {1} WHERE {2} {3}";
			StringBuilder Selector = new StringBuilder();
			// fpDiffWert is the actual total times the actual value minus the target total times
			// the target value, divided by the sales quantity, using 1 when that is null or 0.
			// Example: actual 12, target 10, both values 5, sales quantity 10 gives (60 − 50) / 10
			// = 1. ELT picks the unit text by eVkEinheitModus, and the unit symbol is used when it
			// yields null.
			Selector.Append("iv.aLagerortNummer AS Lagerortnummer,iv.aLagerortBezeichnung, iv.aLagerbereichNummer AS Lagerbereichnummer,iv.aLagerbereich,")
			.Append("iv.LagerplatzNummer,iv.aLagerplatzBezeichnung,")
			.Append("iv.aVariantenNummer,iv.aVariantenBezeichnung,iv.aVariantenBezeichnung2,")
			.Append("SUM(iv.fpSollMenge) AS fpSollMenge,")
			.Append("SUM(iv.fpIstMenge) AS fpIstMenge,")
			.Append("(SUM(iv.fpIstMenge) - SUM(iv.fpSollMenge)) AS fpDiff,")
			.Append("iv.fpSollWert,iv.fpIstWert,")
			.Append("((SUM(iv.fpIstMenge) * iv.fpIstWert - SUM(iv.fpSollMenge) * iv.fpSollWert) / IF(b.fpVKMenge IS NULL OR b.fpVKMenge=0,1,b.fpVKMenge)) AS fpDiffWert,")
			.Append("IFNULL(ELT(b.eVkEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aVkEinheit,")
			.Append("IF(b.fpVKMenge IS NULL OR b.fpVKMenge=0,1,b.fpVKMenge) AS vkmengenfaktor, iv.aGeschaefstpartnerBezeichnung AS Kunde,iv.InventurVarianteID");
			StringBuilder Tabler = new StringBuilder();
			// The left joins keep inventory rows that have no matching variant, base article or
			// unit; for those rows vkmengenfaktor falls back to 1.
			Tabler.Append("inventurvariante iv ")
			.Append("LEFT JOIN varianten v ON v.VariantenID=iv.VariantenID ")
			.Append("LEFT JOIN basisartikel b ON b.BasisartikelID=v.BasisartikelID ")
			.Append("LEFT JOIN ppseinheit eh ON eh.EinheitID=b.VkEinheitID ");
			string Where = string.Format("InventurID={0}", aktInventur.InventurID);
			if (!Abweichung)
			{
				// With a threshold of 50, this adds HAVING (fpDiffWert >=50 OR fpDiffWert <=-50).
				// Replacing commas with dots turns a culture-formatted decimal such as "50,5" into
				// the SQL literal 50.5.
				Query = Query + " HAVING (fpDiffWert >=" + tbDifferenzWerteAb.Value.ToString().Replace(",", ".") + " OR fpDiffWert <=" + (tbDifferenzWerteAb.Value * -1).ToString().Replace(",", ".") + ")";
			}
			if (Nulldifferenz)
			{
				// Keeps only groups whose quantity or value differs. It opens the HAVING clause
				// when no threshold was added, and otherwise joins the existing clause with AND.
				Query = Query + " " + (Abweichung ? "HAVING" : "AND") + " ((fpIstMenge<>fpSollMenge)OR(fpIstWert<>fpSollWert))";
			}
			// Rows are summed per variant, storage area and business partner, so the quantity
			// totals cover all inventory rows sharing those three IDs.
			string GroupBy = "GROUP BY iv.VariantenID,iv.LagerBereichID, iv.Geschaeftspartnerid";
			Query = string.Format(Query, Selector.ToString(), Tabler.ToString(), Where, GroupBy);
			return Query;
		}
	}
}
