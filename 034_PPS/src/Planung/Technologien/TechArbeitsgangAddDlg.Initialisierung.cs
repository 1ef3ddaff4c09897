/*
 * Prepares the dialog for adding or editing an operation and loads its data into the lists. It
 * fills the material list, the price-request list and the provisions tab, and turns selected price
 * requests into saved price entries. It also sets up combo boxes, default units, context menus,
 * tooltips and column sort types. LöschVorbereitung only queues deletions in the maps that Init
 * creates empty, and FillMaterialListView skips the materials queued there, so both rely on Init
 * having run. techPos is the shared position that most methods read, and several of them write
 * back into it.
 */
using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Globalization;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Rabatte;
using DatabaseLibrary;

using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Ressourcen;
using PPS.Ressourcen.Werkzeug;
using PPS.Enumerations;

namespace PPS.Planung.Technologien
{
	public partial class TechArbeitsgangAddDlg : ZephirBaseDialog
	{

		/// <summary>
		/// Befüllt die Materialliste
		/// </summary>
		private void FillMaterialListView()
		{
			// Stammtechnologie ist beim Anlegen eines neuen AGs immer null, deshalb Vorsichtsmaßnahme nötig
			if (techPos != null)
			{
				// Immer leeren, da beim Durchführen einer Änderung die gesamte Liste neu geladen werden muss
				lvMaterialZuordnung.Empty();

				// tmpPosNum holds the last stored PosNum and PosVar counts the rows shown. With
				// stored PosNums 0,0,0 the first row sets tmpPosNum to 0, the second is renumbered
				// to 1 and the third to 2. Any duplicate or descending number is rewritten in the
				// MaterialPosition itself, so the fix persists beyond the list.
				int tmpPosNum = -1, PosVar = 0;

				foreach (MaterialPosition MP in techPos.MaterialCollection)
				{
					//Position wurde gelöscht
					if (zuLöschendeMatPositionen.ContainsKey(MP.VariantenID)) continue;

					// PosVar is counted only after the skip for deleted positions, so the shown
					// position numbers stay without gaps (10, 20, 30) no matter what PosNum holds.
					PosVar++;

					// A string array as long as the column count gives the item one subitem per
					// column, so every index assignment below has a target.
					ListViewItem lvi = new ListViewItem(new string[lvMaterialZuordnung.Columns.Count]);

					//Achtung, PPService schreibt Materialien von Fertigungsaufträgen mit PosNum=0 in die DB
					//Solche Positionen sollten nicht mehr vorkommen, fehlerhafte werden hier gefixt
					if (tmpPosNum > -1 && MP.PosNum <= tmpPosNum)
					{
						tmpPosNum++;
						MP.PosNum = tmpPosNum;
					}
					else
						tmpPosNum = MP.PosNum;

					// Direct articles are not loaded from the article table. For the others the
					// loaded article also overwrites the position's delivery time and supplier, so
					// the list fill changes the data that gets saved.
					if (!MP.IsDirektArtikel)
					{
						//Die Artikelbezeichnung steht im ListView nicht in der erste Spalte, deshalb aktualisieren
						Artikel art = Artikel.Load(MP.VariantenID);
						if (art != null)
						{
							lvi.SubItems[chMatBez2.Index].Text = art.Beschreibung;

							MP.Lieferzeit = art.VorlaufBestellung;
							MP.Lieferant = art.BasisArtikel.Lieferant;
						}
					}

					lvi.SubItems[chMatBez.Index].Text = MP.PrintBezeichnung;
					lvi.SubItems[chMatNr.Index].Text = MP.PrintNummer;
					// The displayed number is PosVar times 10, not the stored PosNum. The fourth
					// visible row shows 40 even if its PosNum is 7.
					lvi.SubItems[chMatPosNr.Index].Text = (PosVar * 10).ToString();// Muss berechnet werden

					// Quantity cells stay empty when the quantity or its unit is missing, instead
					// of printing a number without a unit.
					if (MP.GetMengeVar() != null && MP.GetMengeVar().AktEinheit != null)
					{
						lvi.SubItems[chMatMengeVar.Index].Text = MP.GetMengeVar().ToString(anzahlNachkomma);
					}

					if (MP.MengeFix != null && MP.MengeFix.AktEinheit != null)
					{
						lvi.SubItems[chMatMengeFix.Index].Text = MP.MengeFix.ToString(anzahlNachkomma);
					}

					if (MP.IsKundenbeistellung)
					{
						lvi.SubItems[chMatKBS.Index].Text = Sprachtools.Translate("ja");
					}
					else
					{
						lvi.SubItems[chMatKBS.Index].Text = Sprachtools.Translate("nein");
					}

					// OptionalSelected
					if (MP.OptionalSelected == OptionalSelected.NonOptional)
					{
						lvi.SubItems[chMatOptional.Index].Text = Sprachtools.Translate("nicht optional");
						lvi.ImageIndex = -1;
					}
					else if (MP.OptionalSelected == OptionalSelected.OptionalAndNonSelected)
					{
						lvi.SubItems[chMatOptional.Index].Text = Sprachtools.Translate("optional");
						lvi.ImageIndex = 0;
					}
					else if (MP.OptionalSelected == OptionalSelected.OptionalAndSelected)
					{
						lvi.SubItems[chMatOptional.Index].Text = Sprachtools.Translate("optional");
						lvi.ImageIndex = 1;
					}
					else
					{
						throw new ApplicationException(Sprachtools.Translate("Ungültiger OptionalSelected - Enumtype!"));
					}

					// Alte Materialien dürfen nicht verwendet werden
					if (MP.Artikel.BasisArtikel.ArtikelSperre)
						lvi.BackColor = Color.Red;

					// The position travels in Tag so that handlers working on a selected row get
					// the MaterialPosition back directly.
					lvi.Tag = MP;
					lvMaterialZuordnung.Items.AddOptimiert(lvi);
				}

				lvMaterialZuordnung.Items.ShowAddedListViewItems();
				// Sorting on the position column relies on InitVLsort typing it as NumericInt, so
				// that 100 sorts after 90 and not after 10.
				lvMaterialZuordnung.SortBy(chMatPosNr.Index, true);
			}
		}

		/// <summary>
		/// Befüllt den Tab 'Lieferanten'
		/// </summary>
		private void FillPreisanfragenTab()
		{
			// The price requests are fetched for techPos.ID, and each becomes one row with its
			// object kept in Tag.
			ArrayList ar = FremdleistungPreisanfrage.GetFremdleistungPreisanfragen(techPos.ID);

			// cID stays -1 when no article is chosen. That sends every row to the name comparison
			// further down.
			int cID = -1;
			if (ucArtikel.Artikel != null)
				cID = ucArtikel.Artikel.ID;

			foreach (FremdleistungPreisanfrage fpa in ar)
			{
				ListViewItem lvi = new ListViewItem(new string[lvPreisanfragen.Columns.Count]);

				lvi.SubItems[chBelegnummer.Index].Text = fpa.BelegNummer.ToString();
				lvi.SubItems[chLieferant.Index].Text = fpa.LieferantBezeichnung;
				lvi.SubItems[chMenge.Index].Text = fpa.Menge.ToString(anzahlNachkomma) + " " +  fpa.Einheit;
				lvi.SubItems[chEinzelpreis.Index].Text = fpa.Einzelpreis.ToString(anzahlNachkommaEinzelpreis);
				lvi.SubItems[chRabatt.Index].Text = fpa.Rabatt.ToString(anzahlNachkomma);
				lvi.SubItems[chGesamtpreis.Index].Text = fpa.Gesamtpreis.ToString(anzahlNachkommaEinzelpreis);
				lvi.SubItems[chLiefertermin.Index].Text = fpa.Liefertermin.ToShortDateString();
				lvi.SubItems[chZahlungsbedingungen.Index].Text = fpa.Zahlungsbedingungen;
				lvi.SubItems[chBez.Index].Text = fpa.Bezeichnung.Trim();
				lvi.SubItems[chAngebot.Index].Text = fpa.Angebot;

				// Invalid requests get a red background. InDieAnbiterListeHinzufügen later refuses
				// them as well.
				if (fpa.Ungültig)
					lvi.BackColor = Color.Red;

				lvi.Tag = fpa;

				//Die PAs, die andere Artikel enthalten sind grau hervorgehoben
				if (cID > 1)
				{
					if (fpa.ArtikelID != cID)
						lvi.ForeColor = Color.Gray;
				}
				else
					if (tbArtikelBezeichnung.Text.Trim() != lvi.SubItems[chBez.Index].Text)
						lvi.ForeColor = Color.Gray;

				lvPreisanfragen.Items.AddOptimiert(lvi);
			}

			lvPreisanfragen.Items.ShowAddedListViewItems();
			lvPreisanfragen.SortBy();
		}

		/// <summary>
		/// Fügt die ausgewählte Preisanfrage zur Anbieterliste hinzu
		/// </summary>
		private void InDieAnbiterListeHinzufügen()
		{
			// With no selection the method returns before any log window is opened.
			if (lvPreisanfragen.SelectedItems.Count == 0)
				return;

			// erst mal alle angemarkierten Items in einen Array überführen, weil bei Veränderung der Liste durcheinander gerät
			List<FremdleistungPreisanfrage> cItems = new List<FremdleistungPreisanfrage>();
			StringBuilder sbAlleItems = new StringBuilder();

			foreach (ListViewItem lvi in lvPreisanfragen.SelectedItems)
			{
				try
				{
					// The type check already rejects null, so only price-request rows reach
					// cItems.
					if (lvi.Tag != null && lvi.Tag is FremdleistungPreisanfrage)
						cItems.Add((FremdleistungPreisanfrage)lvi.Tag);
				}
				catch
				{ /*unwichtige Exception, brauch nicht ins Logfile*/}
			}

			//alle items durchgehen
			foreach (FremdleistungPreisanfrage fpa in cItems)
			{
				// Each request gets its own try block. A failing one adds an error line and the
				// rest are still processed, so one log can hold mixed results.
				try
				{
					// A request without a supplier (LieferantID 0) or one marked invalid is
					// rejected before any price entry is built.
					if (fpa.LieferantID == 0)
						throw new ApplicationException(Sprachtools.Translate("Die Preisanfrage {0} hat noch keinen Lieferanten.", fpa.BelegNummer));

					if (fpa.Ungültig)
						throw new ApplicationException(Sprachtools.Translate("Die Preisanfrage {0} ist ungültig.", fpa.BelegNummer));

					// The new entry starts from the position's staggered-price collection and
					// takes price, quantity, article, supplier, valid-until date and source
					// document from the request.
					Rabatt rab = new Rabatt(RabattCollection.TechnologiePositionStaffelpreise(techPos.ID, false));
					rab.Technologiespezifisch = true;
					rab.Wert = fpa.Einzelpreis;
					rab.Menge = fpa.Menge;
					rab.QuellBelegTyp = BelegTyp.FPlanfrage;
					rab.ArtikelID = fpa.ArtikelID;
					rab.LieferantID = fpa.LieferantID;
					rab.DateBis = (ZephirDate)fpa.Liefertermin;
					rab.PreisQuelle = fpa.BelegNummer;
					rab.AngebotNr = fpa.Angebot;

					// The currency is filled only when the entry has none. The catalog article's
					// currency is used when it is set and non-zero, otherwise the client's default
					// currency.
					if (rab.WährungID == 0)
						rab.WährungID = (rab.Katalogartikel != null && rab.Katalogartikel.Währung.ID != 0 ? rab.Katalogartikel.Währung.ID : User.Current.Mandant.WährungID);

					// The count query looks for an existing entry with the same article, supplier,
					// minimum quantity, document number and fixed document type that has no
					// own-production link. Any count other than "0" aborts this item before Save,
					// so a request cannot be added twice.
					string sql = "select count(*) from rabatte where VariantenID=" + rab.ArtikelID + " AND LieferantID=" + rab.LieferantID + " AND fpAbMenge="
						+ DbTools.ValueToDBValue(rab.Menge) + " AND BelegNr=" + rab.PreisQuelle + " AND BelegTyp=-1073741823 AND MatEigenleistungID IS NULL";

					if (User.Current.Datenbankverbindung.gettext(sql) != "0")
						throw new Exception("Ein Rabatt mit diesen Werten ist bereits vorhanden.");

					rab.Save();

					sbAlleItems.Append(Sprachtools.Translate("Preis aus der Preisanfrage {0} wurde erfolgreich hinzugefügt.\r\r\n\r\n", fpa.BelegNummer));
				}
				catch (Exception ex)
				{
					sbAlleItems.Append(Sprachtools.Translate("Preis aus der Preisanfrage {0} konnte nicht hinzugefügt werden:{1}", fpa.BelegNummer, "\r\n" + ex.Message + "\r\r\n\r\n"));
				}
			}
			// Every processed request appends a line, so the log appears whenever at least one
			// request was selected.
			if (sbAlleItems.Length != 0)
			{
				using (EventLogWindow Log = new EventLogWindow(sbAlleItems.ToString()))
				{
					Log.Text = Sprachtools.Translate("Staffelpreise und Rabatte hinzufügen");
					Log.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// Initialisierung dieses Formulares
		/// </summary>
		private void Init()
		{
			// The flag is set on the Technologie type and not on this dialog, so it stays set for
			// every later use of that type.
			Technologie.CacheDataFromDB_StammtechnologieID = true;

			#region Comboboxen befüllen
			cobFertigungskonzept.Items.Clear();
			cobFertigungskonzept.Items.AddRange(Fertigungskonzept.GetValues());
			cobVerwendungsart.Items.Clear();
			cobVerwendungsart.Items.AddRange(Verwendungsart.GetValues());
			#endregion

			#region Dialogtyp
			HandBuchTyp = HandBuchTyp.Technologie;
			#endregion

			// The tab handler is called with a null sender to apply the state of the current tab
			// before the extra tab pages are hidden.
			tabControl1_SelectedIndexChanged(null, EventArgs.Empty);
			ShowTabPages(false);

			lvMaterialZuordnung.SmallImageList = ilCheckbox;
			ucBenötigteMenge.ComboboxProtected = true;

			// The default units, decimal places and the 0 to 999999999999 range of the duration
			// field are set only when aktPPSEinrichtung is null. Otherwise the controls keep their
			// current settings.
			if (aktPPSEinrichtung == null)
			{
				ucÜbergabemenge.Einheit = EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Menge);
				ucMaxTransport.Einheit = EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Menge);
				ucMaxTransport.MaxNachkommaStellen = PPSEinrichtung.MengenAngabenNKS_PPS;
				ucÜbergabemenge.MaxNachkommaStellen = PPSEinrichtung.MengenAngabenNKS_PPS;
				tbFixeKosten.MinValue = 0.0M;
				tbFixeKosten.Format = "n" + PPSEinrichtung.EinzelpreiseNKS_PPS;
                ucDurchschnittDauer.EinheitKategorie = EinheitKategorie.Zeit;
                ucDurchschnittDauer.WertEinheit = new WertEinheit(EinheitenTabelle.GetEinheitByID(14));
                ucDurchschnittDauer.MaxLength = 14;
                ucDurchschnittDauer.MaxNachkommaStellen = PPSEinrichtung.MengenAngabenNKS_PPS;
                ucDurchschnittDauer.MinValue = decimal.Zero;
                ucDurchschnittDauer.MaxValue = new decimal(999999999999.0);
			}

			// These maps collect pending deletions. The Hashtables are keyed by MatZuOrdnungID and
			// by VariantenID, and the dictionary by StammtechnologieID. Recreating them here
			// discards anything queued earlier.
			zuLöschendeTPMZ = new Hashtable();
			zuLöschendeMatPositionen = new Hashtable();
			zuLöschendeTechPositionen = new Dictionary<int, BaugruppenPosition>();
			gelöschteTechIDs = new Dictionary<int, int>();

			ucTechnologiePosition.User = User.Current;
			ucBearbeitungsmenge.User = User.Current;
			ucBenötigteMenge.User = User.Current;
			lvMaterialZuordnung.Empty();
			lvTechnologieZuordnung.Empty();
			// The handlers are added with +=, so each call of Init attaches them once more.
			lvTechnologieZuordnung.ItemHinzufügen += new ListViewEditEventHandler(lvTechnologieZuordnung_ItemHinzufügen);
			lvTechnologieZuordnung.ItemLöschen += new ListViewEditEventHandler(lvTechnologieZuordnung_ItemLöschen);
			lvTechnologieZuordnung.ItemBearbeiten += new ListViewEditEventHandler(lvTechnologieZuordnung_ItemBearbeiten);
			lvTechnologieZuordnung.ItemPosBearbeiten += new ListViewEditEventHandler(lvTechnologieZuordnung_ItemPosBearbeiten);
			ucTechnologiePosition.PositionsTyp = FAPositionsTyp.Arbeitsgang;
			// The cycle-time control follows the read-only flag, while the scrap control is
			// editable in every case.
			ucDurchlaufZyklus.EditMode = !readOnly;
			ucAusschuss.EditMode = true;

			// Einheiten
			ucMaxTransport.WertEinheit = null;
			ucBearbeitungsmenge.WertEinheit = null;
			tbMengeFix.Value = 0;
			tbMengeVar.Value = 1;
            ucÜbergabemenge.WertEinheit = null;
			ucBenötigteMenge.WertEinheit = null;
			buAdd.Protected = true;
			buRemove.Protected = true;

			// The existing menu items are copied, the menu is cleared and the items are re-added
			// in their old order. The parts-list item goes in right after the item whose text
			// matches MiNeu. The match runs before MiNeu is renamed, so it still finds the
			// original text. If no item matches, the parts-list item is never added.
			List<MenuItem> lm = new List<MenuItem>();
			foreach (MenuItem m in lvMaterialZuordnung.ContextMenu.MenuItems)
				lm.Add(m);

			lvMaterialZuordnung.ContextMenu.MenuItems.Clear();
			miStückliste = new MenuItem(Sprachtools.Translate("Neu: Stückliste"), new EventHandler(miStückliste_Click),
				Shortcut.CtrlF7);
			foreach (MenuItem m in lm)
			{
				lvMaterialZuordnung.ContextMenu.MenuItems.Add(m);
				if (m.Text == lvMaterialZuordnung.MiNeu.Text)
				{
					lvMaterialZuordnung.MiNeu.Text = Sprachtools.Translate("Neu: Artikel\tF7");
					lvMaterialZuordnung.ContextMenu.MenuItems.Add(miStückliste);
				}
			}

			lvMaterialZuordnung.ContextMenu.Popup += new EventHandler(lvMaterialZuordnung_Popup);

			miPANeu = new MenuItem(Sprachtools.Translate("Preisanfrage erstellen"), new EventHandler(miPANeu_Click));
			miPANeu.Shortcut = Shortcut.F7;

			miPAZuorden = new MenuItem(Sprachtools.Translate("Preisanfrage zuordnen"), new EventHandler(miPAZuorden_Click));
			miPAZuorden.Shortcut = Shortcut.F8;

			miPALöschen = new MenuItem(Sprachtools.Translate("Zuordnung löschen\tEntf."), new EventHandler(miPALöschen_Click));

			miRabattHinzufügen = new MenuItem(Sprachtools.Translate("In die Anbieterliste hinzufügen"),
				new EventHandler(miRabattHinzufügen_Click), Shortcut.ShiftF12);
			miRabattAktualisieren = new MenuItem(Sprachtools.Translate("Preis in der Anbieterliste aktualisieren"),
				new EventHandler(miRabattAktualisieren_Click), Shortcut.F5);
			MenuItem sep = new MenuItem("-");

			// The price-request entries are inserted at indices 0 to 5, ahead of the menu's
			// existing items, and the separator divides the two groups.
			lvPreisanfragen.ContextMenu.MenuItems.Add(0, miPANeu);
			lvPreisanfragen.ContextMenu.MenuItems.Add(1, miPAZuorden);
			lvPreisanfragen.ContextMenu.MenuItems.Add(2, miPALöschen);
			lvPreisanfragen.ContextMenu.MenuItems.Add(3, miRabattHinzufügen);
			lvPreisanfragen.ContextMenu.MenuItems.Add(4, miRabattAktualisieren);
			lvPreisanfragen.ContextMenu.MenuItems.Add(5, sep);

			lvPreisanfragen.ContextMenu.Popup += new EventHandler(lvPreisanfragen_Popup);
			cbFremd.MouseDown += new MouseEventHandler(cbFremd_MouseDown);

			toolTip.SetToolTip(tbMengeVar, Sprachtools.Translate("Die Anzahl der Durchführung des Arbeitsganges."));
			toolTip.SetToolTip(tbMengeFix, Sprachtools.Translate("Die feste Anzahl an Durchführungen des Arbeitsganges."));
			toolTip.SetToolTip(ucBearbeitungsmenge, Sprachtools.Translate("Die Ausbringmenge des Arbeitsganges bezogen auf eine Durchführung des Arbeitsganges."));
			toolTip.SetToolTip(label4, Sprachtools.Translate("Geben Sie die Menge an, die gleichzeitig hergestellt werden kann"));
			toolTip.SetToolTip(cbFremd, Sprachtools.Translate("Arbeitsgang kann in Fremdleistung ausgeführt werden"));
			toolTip.SetToolTip(cbKalkSperre, Sprachtools.Translate("Arbeitsgang in Kalkulation ignorieren"));
			toolTip.SetToolTip(lMengeFix, Sprachtools.Translate("Anzahl der fixen (von der Ausbringmenge unabhängigen) Durchführungen des Arbeitsganges"));
			toolTip.SetToolTip(label2, Sprachtools.Translate("Positionsnummer des Arbeitsganges in Technologie, bzw. Fertigungsauftrag"));
			toolTip.SetToolTip(lbBetriebsmittel, Sprachtools.Translate("Nummer und Bezeichnung des Arbeitsganges"));
			toolTip.SetToolTip(cbEigen, Sprachtools.Translate("Arbeitsgang kann in Eigenleistung ausgeführt werden"));
			toolTip.SetToolTip(lMengeVar, Sprachtools.Translate("Anzahl der Variablen, von der Ausbringmenge abhängigen, Durchführungen des Arbeitsganges"));
			toolTip.SetToolTip(laFertigungskonzept, Sprachtools.Translate("Geben Sie an, ob immer ein Vielfaches der Ausbringmenge (genau) oder ob auch weniger (flexibel) produziert werden kann"));
		}

		/// <summary>
		/// Initialisierung des zweiten Tabs mit zusätzlichen Daten
		/// </summary>
		private void Init2()
		{
			ucWerkbereich.StrukturTyp = StrukturTyp.Werkbereich;
			ucWerkbereich.AllowNullSelect = true;

			lvHalbzeug.Typ = BeistellartikelObjektTyp.Arbeitsgang;

			// The label shows the client's currency code, or its short name when the code is
			// empty.
			label3.Text = Sprachtools.Translate("{0} pro Durchführung des Arbeitsganges", (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez));
		}

		/// <summary>
		/// Initialisierung der Beistellungen
		/// </summary>
		private void InitBeistellungen()
		{
			// Without an operation the method returns and leaves every control unchanged.
			if (techPos.Arbeitsgang == null)
				return;

			// A negative provision value leaves the label as it was. Otherwise the value is
			// rounded to two places with banker's rounding, so 12.345 becomes 12.34.
			if (techPos.Arbeitsgang.Beistellwert >= 0)
				laWert.Text = Sprachtools.Translate("Gesamtwert: ") +
					Decimal.Round(techPos.Arbeitsgang.Beistellwert, 2).ToString("n2") +
					" " + User.Current.Mandant.Währung.WKZ;

			// Both lists load the same provisions collection. lvHalbzeug's type is set to
			// operation in Init2.
			lvBeistellungen.Laden(techPos.Arbeitsgang.Beistellungen);
			lvHalbzeug.Laden(techPos.Arbeitsgang.Beistellungen);

			cbBerücksichtigen.Checked = techPos.Arbeitsgang.LBSBerechnen;
			cbLBSinPreisanfrage.Checked = techPos.Arbeitsgang.LBSinPreisanfrage;
		}

		/// <summary>
		/// Initialisiert die Sortierung des ListViews
		/// </summary>
		private void InitVLsort()
		{
			// The array is indexed by column index, so each entry lines up with the column whose
			// Index is used.
			ZephirColumnTypes[] ctypes = new ZephirColumnTypes[lvMaterialZuordnung.Columns.Count];

			ctypes[chMatBez.Index] = ZephirColumnTypes.String;
			ctypes[chMatBez2.Index] = ZephirColumnTypes.String;
			ctypes[chMatKBS.Index] = ZephirColumnTypes.String;
			ctypes[chMatMengeFix.Index] = ZephirColumnTypes.Numeric;
			ctypes[chMatMengeVar.Index] = ZephirColumnTypes.Numeric;
			ctypes[chMatNr.Index] = ZephirColumnTypes.String;
			ctypes[chMatOptional.Index] = ZephirColumnTypes.String;
			ctypes[chMatPosNr.Index] = ZephirColumnTypes.NumericInt;
			lvMaterialZuordnung.SetColumnTypes(ctypes);

			ctypes = new ZephirColumnTypes[lvTechnologieZuordnung.Columns.Count];

			for (int j = 0; j < ctypes.Length; j++)
				ctypes[j] = ZephirColumnTypes.String;

			// In the technology list only the third column (index 2) sorts as an integer, and
			// every other column sorts as text.
			ctypes[2] = ZephirColumnTypes.NumericInt;

			lvTechnologieZuordnung.SetColumnTypes(ctypes);
		}

		/// <summary>
		/// Prüft, ob die eingegebenen Werte identisch sind
		/// </summary>
		/// <param name="We1">Ein WertEinheit-Objekt</param>
		/// <param name="We2">Ein zweites WertEinheit-Objekt</param>
		/// <returns>false, falls nicht identisch, true, falls identisch</returns>
		private bool IsIdentical(WertEinheit We1, WertEinheit We2)
		{
			// Both null gives true, and only We1 null gives false. Otherwise the comparison is
			// left to We1.IsIdentical, including the case where We2 is null.
			if (We1 == null)
				return (We2 == null);
			else
				return (We1.IsIdentical(We2));
		}

		/// <summary>
		/// Prüft, ob die eingegebene Position in einer Bedingung vorkommt
		/// </summary>
		/// <param name="TP">Eine Technologieposition</param>
		/// <returns>false, falls die Position nicht in einer Bedingung ist, ansonsten true</returns>
		private bool IsPositionInBedingung(TechnologiePosition TP)
		{
			// The method returns true as soon as one condition refers to the position's PosID.
			// With no techPos or an empty condition collection it returns false.
			if (techPos != null && techPos.BedingungCollection != null && techPos.BedingungCollection.Count > 0)
			{
				foreach (BedingungPosition bedPos in techPos.BedingungCollection)
				{
					if (bedPos.PositionID == TP.PosID)
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Kopiert men aktuell eingegebenes Zeitobjekt und Ausschussobjekt in die Variablen zeitObjektKopie und ausschussObjektKopie
		/// um sie für den Fall des Neuanlegens/Bearbeiten eines Arbeitsganges in Eigenleistung wiederverwenden zu können.
		/// </summary>
		private void KopiereZeitUndAusschuss()
		{
			// Each missing link in techPos → Arbeitsgang → Eigenleistung clears both copies, so no
			// stale copy from an earlier position survives.
			if (techPos == null)
			{
				ausschussObjektKopie = null;
				zeitObjektKopie = null;
				return;
			}

			if (techPos.Arbeitsgang == null)
			{
				ausschussObjektKopie = null;
				zeitObjektKopie = null;
				return;
			}

			if (techPos.Arbeitsgang.Eigenleistung == null)
			{
				ausschussObjektKopie = null;
				zeitObjektKopie = null;
				return;
			}

			if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt == null)
			{
				zeitObjektKopie = null;
			}
			else
			{
				// A new object is built from the current one, so the field does not refer to the
				// object held by techPos.
				zeitObjektKopie = new Zeitobjekt(techPos.Arbeitsgang.Eigenleistung.Zeitobjekt);
			}

			if (techPos.Arbeitsgang.Eigenleistung.AusschussObjekt == null)
			{
				ausschussObjektKopie = null;
			}
			else
			{
				ausschussObjektKopie = new AusschussObjekt(techPos.Arbeitsgang.Eigenleistung.AusschussObjekt);
			}
		}

		/// <summary>
		/// Führt Vorbereitungen zum Löschen eines einzelnen Materialeintrag durch
		/// </summary>
		private void LöschVorbereitung(MatZuordnungBase MP)
		{
			// Material positions and sub-assembly positions are queued differently. Anything that
			// is not a MaterialPosition is handled as a BaugruppenPosition.
			if (MP is MaterialPosition)
			{
				MaterialPosition pos = MP as MaterialPosition;

				// The base data is stored only once per assignment ID, so calling this again for
				// the same position keeps the first snapshot.
				if (!zuLöschendeTPMZ.ContainsKey(pos.MatZuOrdnungID))
                {
                    Artikel art = pos.Artikel;

					// When VariantenID is 1 the base data is stored unchanged. For other articles
					// it is stored only when the article and its base article are present.
					if (pos.VariantenID == 1)
					{
						zuLöschendeTPMZ.Add(pos.MatZuOrdnungID, pos.GetMatZuordnungBaseDaten());
					}
					else if (art != null && art.BasisArtikel != null)
					{
						//Der EKP des Artikels in der Tabelle ist in Lager-Mengeneinheit, in der Technologie wird aber PPS-Mengeneinheit verwendet.
						//Deshalb muss in der DB der Preis mit Faktor multipliziert gespeichert werden.
						MatZuordnungBaseDaten d = pos.GetMatZuordnungBaseDaten();
						// For example, an EKP of 2.00 per stock unit with a factor of 1000 stores
						// 2000.00 per PPS unit.
						d.EKP = art.EKP * art.BasisArtikel.FaktorLagerZuPPS;

						zuLöschendeTPMZ.Add(pos.MatZuOrdnungID, d);
					}
				}

				// When VariantenID is 1, the position's price entries are deleted and the position
				// is removed from the collection right away. Other materials are only queued by
				// VariantenID, which makes FillMaterialListView skip them.
				if (pos.VariantenID == 1)
				{
					RabattCollection.MatPositionRabatteLöschen(techPos.Arbeitsgang.Eigenleistung.EigenleistungID, pos.VariantenID, pos.DirektArtikelBezeichnung);
					techPos.MaterialCollection.Remove(pos, false);
				}
				else if (zuLöschendeMatPositionen.ContainsKey(pos.VariantenID) == false)
				{
					zuLöschendeMatPositionen.Add(pos.VariantenID, pos);
				}
			}
			else
			{
				BaugruppenPosition pos = MP as BaugruppenPosition;
                Technologie techno = pos.Technologie;

				if (techno != null && techno.BasisArtikel != null)
				{
					//Der EKP des Artikels in der Tabelle ist in Lager-Mengeneinheit, in der Technologie wird aber PPS-Mengeneinheit verwendet.
					//Deshalb muss in der DB der Preis mit Faktor multipliziert gespeichert werden.
					if (!zuLöschendeTPMZ.ContainsKey(pos.MatZuOrdnungID))
					{
						MatZuordnungBaseDaten d = pos.GetMatZuordnungBaseDaten();
						// The price comes from the base article's default variant and is converted
						// with the same stock-to-PPS factor.
						d.EKP = techno.BasisArtikel.DefaultVariante.EKP * techno.BasisArtikel.FaktorLagerZuPPS;

						zuLöschendeTPMZ.Add(pos.MatZuOrdnungID, d);
					}
				}

				// Keying by StammtechnologieID keeps a single queued entry per master technology,
				// even if it appears in several positions.
				if (!zuLöschendeTechPositionen.ContainsKey(pos.StammtechnologieID))
					zuLöschendeTechPositionen.Add(pos.StammtechnologieID, pos);
			}
		}
	}
}
