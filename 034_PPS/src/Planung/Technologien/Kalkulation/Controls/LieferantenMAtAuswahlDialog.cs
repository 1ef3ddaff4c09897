/*
 * Lets the user pick either a supplier or one specific price row for a single material in a
 * calculation. The constructor reads per-user settings and the configured decimal places, converts
 * the requested PPS quantity into the article's PPS and purchase units, and then calls
 * InitLieferantenListBox to fill two radio list views. One view has one row per supplier; the
 * other lists price rows: master-data price, PPS price, cost price from the calculation and, per
 * supplier, an automatic row, a catalogue standard price and each price tier. Both views occupy
 * the same area, and the persisted "list prices" checkbox decides which is visible. After closing,
 * the caller reads the choice through LieferantenZuordnung, FixerLieferant, PreiseEinzeln and
 * Rabatte.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Rabatte;
using WaWi.Geschäftspartner;
using WährungsModul;
using DatabaseLibrary;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using ArtikelModul.Rabatte;

namespace PPS.Planung.Technologien.Kalkulation.Controls
{
	/// <summary>
	/// Zeigt einen (Eingabe-) Dialog, in dem der Lieferant aus der Lieferantenliste ausgewählt werden kann
	/// </summary>
	public class LieferantenMAtAuswahlDialog : ZephirDialog
	{
		private ColumnHeader chrBemerkungen;
		private ColumnHeader chrBis;
		private ColumnHeader chrKatalogartikel;
		private ColumnHeader chrLieferant;
		private ColumnHeader chrLieferzeit;
		private ColumnHeader chrMengeEK;
		private ColumnHeader chrMengePPS;
		private ColumnHeader chrPreis;
		private ColumnHeader chrPreisProPPS;
		private ColumnHeader chrPro;
		private ColumnHeader chrVon;
		private IContainer components;
		private ZephirLabel laBezeichnung;
		/// <summary>
		/// Supplier view: one row per supplier, with the Lieferant object as Tag; shown while
		/// cbPreiseEinzeln is unchecked.
		/// </summary>
		private ZephirRadioListView rlvLieferanten;
		/// <summary>
		/// Price view: every row carries a LieferantenZuordnung as Tag; shown while cbPreiseEinzeln
		/// is checked, at the same location as rlvLieferanten.
		/// </summary>
		private ZephirRadioListView rlvRabatte;
		private WaWi.Artikel.Artikelstamm.Artikel artikel;
		private ZephirCheckBox cbFesterLieferant;
		private ZephirCheckBox cbPreiseEinzeln;
		private WindowsControlLibrary.BaseControls.ZephirLabel lMaterialbezeichnung;
		/// <summary>
		/// Requested quantity converted into the article's purchase unit; set in the constructor
		/// before the lists are filled, and the basis of every "Menge (PPS)" figure and of the tier
		/// check.
		/// </summary>
		private decimal ekmengeWert;
		/// <summary>
		/// Supplier whose rows are marked when the lists are first filled.
		/// </summary>
		private int lieferantID;
		/// <summary>
		/// The three format strings are "n" plus a configured digit count, used with
		/// decimal.ToString; for example a count of 2 gives "n2", which prints 1234.5 as 1,234.50
		/// in an English culture.
		/// </summary>
		private string curnks;
		private string nks;
		private string nkspps;
		/// <summary>
		/// Copy of the requested quantity converted into the article's PPS unit; its AktEinheit is
		/// the unit text appended to the PPS quantity column.
		/// </summary>
		private WertEinheit ppsMengeWE;
		private User user;
		private ZephirLabel zephirLabel1;
		private ColumnHeader chLieferant;
		private ZephirLabel zephirLabel2;
		/// <summary>
		/// Currency text for prices in the mandant's currency; stays "?" if the constructor returns
		/// early.
		/// </summary>
		private string WKZ = "?";

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="rabatte">Mengenstaffeln sortiert nach Lieferantenname und MengeAb</param>
		/// <param name="artikel">Artikel den man bestellen will</param>
		/// <param name="bezeichnung">Artikelbezeichnung für Überschrift</param>
		/// <param name="text">Materialbezeichnung für Überschrift</param>
		/// <param name="defaultLieferantID">ID des Lieferanten der angezeigt werden soll</param>
		/// <param name="baugruppe">Angebotsposition ist Baugruppe</param>
		/// <param name="ppsMenge">vorausgewählte PPS-Menge</param>
		/// <param name="manuellEKP">manuell zugeordneter EKP</param>
		public LieferantenMAtAuswahlDialog(ArrayList rabatte, WaWi.Artikel.Artikelstamm.Artikel artikel, string bezeichnung, string text, int defaultLieferantID, bool baugruppe, WertEinheit ppsMenge, decimal manuellEKP)
		{
			InitializeComponent();
			// Without a current user the dialog keeps its designer state: no lists are filled and
			// UpdateButtons is not run.
			if (User.Current == null) return;
			user = User.Current;
			curnks = "n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS;
			nks = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
			nkspps = "n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
			// Falls back to the currency's short name when its WKZ is empty.
			WKZ = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
			lieferantID = defaultLieferantID;
			// The incoming value is wrapped in a new WertEinheit before ConvertTo, so the
			// conversion is applied to this copy.
			this.ppsMengeWE = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(ppsMenge);
			ppsMengeWE.ConvertTo(artikel.BasisArtikel.PPSEinheit);
			ekmengeWert = artikel.BasisArtikel.PpsEinheitZuEkEinheit(ppsMengeWE.Wert);
			// Column types are placed by each header's Index, so the array stays right if the
			// column order in InitializeComponent changes.
			ZephirColumnTypes[] spaltenTypen = new ZephirColumnTypes[rlvRabatte.Columns.Count];
			spaltenTypen[chrLieferant.Index] = ZephirColumnTypes.STRING;
			spaltenTypen[chrMengeEK.Index] = ZephirColumnTypes.FLOAT;
			spaltenTypen[chrMengePPS.Index] = ZephirColumnTypes.DOUBLE;
			spaltenTypen[chrPro.Index] = ZephirColumnTypes.FLOAT;
			spaltenTypen[chrPreis.Index] = ZephirColumnTypes.FLOAT;
			spaltenTypen[chrPreisProPPS.Index] = ZephirColumnTypes.FLOAT;
			spaltenTypen[chrLieferzeit.Index] = ZephirColumnTypes.DOUBLE;
			spaltenTypen[chrBis.Index] = ZephirColumnTypes.DATE;
			spaltenTypen[chrVon.Index] = ZephirColumnTypes.DATE;
			spaltenTypen[chrBemerkungen.Index] = ZephirColumnTypes.STRING;
			spaltenTypen[chrKatalogartikel.Index] = ZephirColumnTypes.STRING;
			rlvRabatte.SetColumnTypes(spaltenTypen);
			// The stored setting is applied before the CheckedChanged handlers are attached below,
			// so initialising the boxes neither writes the setting back nor runs the toggle logic.
			this.cbPreiseEinzeln.Checked = PreiseEinzelnChecked;
			// Only one of the two views, which share one position, is left visible.
			if (this.cbPreiseEinzeln.Checked) rlvLieferanten.Visible = false;
			else rlvRabatte.Visible = false;
			// Defaults to true when the user has never stored this setting.
			this.cbFesterLieferant.Checked = User.Current.GetBoolValue(this.GetType(), "FesterLieferant", true);
			this.cbPreiseEinzeln.CheckedChanged += new EventHandler(cbPreiseEinzeln_CheckedChanged);
			this.cbFesterLieferant.CheckedChanged += new EventHandler(cbFesterLieferant_CheckedChanged);
			if (baugruppe) zephirLabel2.Text = Sprachtools.Translate("Lieferantenauswahl für die Baugruppe");

			// artikel must be assigned before InitLieferantenListBox, which reads its prices and
			// unit factors.
			this.artikel = artikel;
			InitLieferantenListBox(rabatte, manuellEKP);
			Materialbezeichnung = text;
			laBezeichnung.Text = Sprachtools.Translate("Anbieterauswahl für Artikel: ") +
				(artikel.VariantenID > 1 ? artikel.Nummer + "-" + bezeichnung : "*-" + bezeichnung);
			// Sorting runs after filling, so rows end up ordered by column 0 rather than in
			// insertion order.
			rlvLieferanten.SortBy(0, true);
			rlvRabatte.SortBy(0, true);
			UpdateButtons();
		}


		/// <summary>
		/// Initialisiert die Lieferantliste. Dabei wird auch der Standardlieferant markiert
		/// </summary>
		/// <param name="rabatte">Mengenprotokoll</param>
		/// <param name="ekp">(vorhandener) EKP des Materials</param>
		private void InitLieferantenListBox(ArrayList rabatte, decimal ekp)
		{
			// Keeps the requested purchase quantity, because omngFaktors is reused and overwritten
			// for each tier below.
			decimal omengeWert = ekmengeWert;
			decimal preisFaktor;
			bool takenStandard = false, takenRabatte = false, hatRabatt = false;
			ListViewItem lvi_rabatt = null;
			ArtikelfaktorenInfo info;
			//Sonderfall: Artikel hat Preisinformationen im Artikelstammsatz

			decimal omngFaktors = artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung * artikel.BasisArtikel.FaktorLagerZuPPS;
			// Master-data price row, added only for a positive EKP; its Tag uses supplier value 0.
			if (artikel.EKP > 0)
			{
				ListViewItem lvi = new ListViewItem(new string[rlvRabatte.Columns.Count]);
				lvi.SubItems[chrLieferant.Index].Text = Sprachtools.Translate("EKP aus Artikelstamm");
				lvi.SubItems[chrBemerkungen.Index].Text = Sprachtools.Translate("EKP");
				lvi.SubItems[chrMengeEK.Index].Text = Sprachtools.Translate("Standardpreis");
				lvi.SubItems[chrPreis.Index].Text = Sprachtools.Translate("{0} {1}", artikel.EKP.ToString(curnks), WKZ);
				lvi.SubItems[chrPreisProPPS.Index].Text = Sprachtools.Translate("{0} {1}", (artikel.EKP / omngFaktors).ToString(curnks), WKZ);
				lvi.SubItems[chrMengePPS.Index].Text = (ekmengeWert * omngFaktors).ToString(nkspps) + " " + ppsMengeWE.AktEinheit;
				lvi.Tag = new LieferantenZuordnung(0, 0, 0, artikel.EKP);
				lvi.ImageIndex = 0;
				rlvRabatte.Items.Add(lvi);
			}

			//Anzeige technologiespezifischer EKP, falls abweichend vom Standardpreis
			if (ekp > 0 && ekp != artikel.EKP)
			{
				ListViewItem lvi = new ListViewItem(new string[rlvRabatte.Columns.Count]);
				lvi.SubItems[chrLieferant.Index].Text = Sprachtools.Translate("EKP aus PPS");
				lvi.SubItems[chrBemerkungen.Index].Text = Sprachtools.Translate("Technologiespezifischer EKP");
				lvi.SubItems[chrMengeEK.Index].Text = Sprachtools.Translate("Standardpreis");
				lvi.SubItems[chrPreis.Index].Text = Sprachtools.Translate("{0} {1}", ekp.ToString(curnks), WKZ);
				lvi.SubItems[chrPreisProPPS.Index].Text = Sprachtools.Translate("{0} {1}", (ekp / omngFaktors).ToString(curnks), WKZ);
				lvi.SubItems[chrMengePPS.Index].Text = (ekmengeWert * omngFaktors).ToString(nkspps) + " " + ppsMengeWE.AktEinheit;
				lvi.Tag = new LieferantenZuordnung(-1, 0, 0, ekp);
				lvi.ImageIndex = 0;
				rlvRabatte.Items.Add(lvi);
			}

			//Sonderfall falls Kosten bereits in der Technologie bestimmt wurden
			if (artikel.TechnologieID != 0 && artikel.BasisArtikel.GetKostenHerstellung().Length > 0)
			{
				foreach (Fertigungskosten fk in artikel.BasisArtikel.GetKostenHerstellung())
				{
					ListViewItem lvi = new ListViewItem(new string[rlvRabatte.Columns.Count]);
					lvi.SubItems[chrLieferant.Index].Text = Sprachtools.Translate("Selbstkostenpreis");
					lvi.SubItems[chrBemerkungen.Index].Text = Sprachtools.Translate("EKP aus der Kalkulation");
					// The from-quantity of the cost entry is shown converted into the sales unit.
					lvi.SubItems[chrMengeEK.Index].Text = ">= " + (artikel.BasisArtikel.PpsEinheitZuVkEinheit(fk.MengeAb)).ToString(nkspps) + " " + artikel.BasisArtikel.VKEinheit;
					lvi.SubItems[chrPro.Index].Text = (1.0).ToString(nks);
					lvi.SubItems[chrPreis.Index].Text = (fk.Selbstkostenpreis).ToString(curnks) + " " + WKZ;
					lvi.SubItems[chrPreisProPPS.Index].Text = (fk.Selbstkostenpreis).ToString(curnks) + " " + WKZ;
					lvi.SubItems[chrMengePPS.Index].Text = ">= " + (fk.MengeAb).ToString(nkspps) + " " + this.ppsMengeWE.AktEinheit;
					lvi.Tag = new LieferantenZuordnung(-2, 0, 0, fk.Selbstkostenpreis);
					lvi.ImageIndex = 0;
					rlvRabatte.Items.Add(lvi);
				}
			}


			// Each Rabatt is one supplier entry, and its currency code labels that supplier's
			// prices; suppliers with an order block or with no supplier are skipped.
			foreach (Rabatt r in rabatte)
			{
				Währung w = Währung.GetByIDnullSafe(r.WährungID);
				string kurzbez = w.WKZ;
				takenStandard = false;
				takenRabatte = false;
				// Lieferanten
				if (r.Lieferant != null && !r.Lieferant.Auftragssperre)
				{

					// A supplier already in rlvLieferanten was handled by an earlier Rabatt, and
					// that Rabatt also added the supplier's price rows, so later entries for the
					// same supplier add nothing.
					foreach (ListViewItem lvi_l in rlvLieferanten.Items)
					{
						if (((Lieferant)lvi_l.Tag).ID == r.Lieferant.ID)
						{
							takenStandard = true;
							break;
						}
					}
					if (!takenStandard)
					{
						// The grey "choose tier automatically" row has price 0 in its Tag; it is
						// kept in lvi_rabatt so it can be marked together with the supplier row
						// below.
						lvi_rabatt = new ListViewItem(new string[rlvRabatte.Columns.Count]);
						lvi_rabatt.SubItems[chrLieferant.Index].Text = r.Lieferant.FirmBez1;
						lvi_rabatt.SubItems[chrBemerkungen.Index].Text = Sprachtools.Translate("Staffel automatisch wählen");
						lvi_rabatt.SubItems[chrMengeEK.Index].Text = Sprachtools.Translate("automatisch");
						lvi_rabatt.Tag = new LieferantenZuordnung(r.Lieferant.ID, 0, 0, 0.0M);
						lvi_rabatt.ImageIndex = 0;
						lvi_rabatt.BackColor = ZephirColors.ProtectedBackColor;
						rlvRabatte.Items.Add(lvi_rabatt);
					}
					// Lieferanten 
					if (!takenStandard)
					{
						// Loads all price tiers of this supplier for the material and article;
						// each tier gets its own row below.
						foreach (Rabatt r_sub in WaWi.Artikel.Rabatte.RabattCollection.materialPositionLieferantenStaffelpreise(r.MaterialEigenleistungID, r.ArtikelID, decimal.Zero, r.Artikelbezeichnung, r.LieferantID).Rabatte)
						{
							Lieferantenkatalog kat = null;
							if (r_sub.Katalogartikel != null)
							{
								kat = r_sub.Katalogartikel;
							}

							// takenRabatte makes sure that, per supplier, only the first tier with
							// a catalogue article with a positive list price adds a
							// "Standardpreis" row.
							if (!takenRabatte && kat != null && kat.Listenpreis > 0)
							{
								preisFaktor = kat.FaktorEkZuLagerZurBerechnung * artikel.BasisArtikel.FaktorLagerZuPPS;
								// Required quantity in the catalogue's purchase unit, rescaled
								// from the article's purchase-to-stock factor to the catalogue's.
								omngFaktors = omengeWert * artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung / kat.FaktorEkZuLagerZurBerechnung;
								// A missing or non-positive price quantity counts as 1 to avoid
								// dividing by zero; for example a list price of 20 per 10 units
								// with preisFaktor 2 gives 20 / (2 × 10) = 1 per PPS unit.
								decimal preisMengeEinheit = kat.MengeProPreis <= decimal.Zero ? 1 : kat.MengeProPreis;
								ListViewItem lvi = new ListViewItem(new string[rlvRabatte.Columns.Count]);
								lvi.SubItems[chrLieferant.Index].Text = kat.Lieferant.FirmBez1;
								lvi.SubItems[chrPreis.Index].Text = Sprachtools.Translate("{0} {1}", kat.Listenpreis.ToString(curnks), kurzbez);
								lvi.SubItems[chrPreisProPPS.Index].Text =
									Sprachtools.Translate("{0} {1}", (kat.Listenpreis / (preisFaktor * preisMengeEinheit)).ToString(curnks), kurzbez);
								lvi.SubItems[chrPro.Index].Text = kat.MengeProPreis.ToString(nks);
								lvi.SubItems[chrMengeEK.Index].Text = Sprachtools.Translate("Standardpreis");
								lvi.SubItems[chrBemerkungen.Index].Text = Sprachtools.Translate("Standardpreis des Lieferanten");
								lvi.SubItems[chrLieferzeit.Index].Text = WertEinheit.MinimierteZeitEinheit(kat.Lieferzeit).ToString(nks);
								lvi.SubItems[chrMengePPS.Index].Text = (omngFaktors * preisFaktor).ToString(nkspps) + " " + this.ppsMengeWE.AktEinheit;
								lvi.SubItems[chrKatalogartikel.Index].Text = kat.Bezeichnung1.Trim() != "" ? kat.Bestellnummer + " - " + kat.Bezeichnung1 : kat.Bestellnummer;

								// A date in year 1, the minimum DateTime year, is treated as not
								// set and left blank.
								if (r.DateVon != null && r.DateVon.Date.Year > 1)
								{
									lvi.SubItems[chrVon.Index].Text = r.DateVon.Date.ToShortDateString();
								}
								if (r.DateBis != null && r.DateBis.Date.Year > 1)
								{
									lvi.SubItems[chrBis.Index].Text = r.DateBis.Date.ToShortDateString();
								}
								lvi.Tag = new LieferantenZuordnung(r.Lieferant.ID, r.ID, 0, r.Wert);
								lvi.ImageIndex = 0;
								rlvRabatte.Items.Add(lvi);
								takenRabatte = true;
							}

							// Same conversion as for the catalogue row, but using the tier's own
							// unit factors.
							info = r_sub.ArtikelfaktorenInfo(false);
							preisFaktor = info.FaktorEkZuLagerStammZurBerechnung * artikel.BasisArtikel.FaktorLagerZuPPS;
							omngFaktors = omengeWert * artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung / info.FaktorEkZuLagerStammZurBerechnung;
							decimal omngEinheit = r_sub.MengeProPreis <= decimal.Zero ? 1 : r_sub.MengeProPreis;

							ListViewItem lvis = new ListViewItem(new string[rlvRabatte.Columns.Count]);
							lvis.SubItems[chrLieferant.Index].Text = r_sub.Lieferant.FirmBez1;
							// Only the first entry of the tier's price list is shown and used.
							lvis.SubItems[chrPreis.Index].Text = Sprachtools.Translate("{0} {1}", r_sub.Preisliste[0].ToString(curnks), kurzbez);
							lvis.SubItems[chrPreisProPPS.Index].Text =
								Sprachtools.Translate("{0} {1}", (r_sub.Preisliste[0] / (preisFaktor * omngEinheit)).ToString(curnks), kurzbez);
							lvis.SubItems[chrPro.Index].Text = r_sub.MengeProPreis.ToString(nks);

							lvis.SubItems[chrMengeEK.Index].Text = Rabatt.MengeFormat(r_sub.Menge, r_sub.RabattTyp) + " " + r_sub.Einheit;
							lvis.SubItems[chrBemerkungen.Index].Text = r_sub.Bemerkung;
							lvis.SubItems[chrLieferzeit.Index].Text = WertEinheit.MinimierteZeitEinheit(r_sub.Lieferzeit).ToString(nks);
							lvis.SubItems[chrKatalogartikel.Index].Text = r.AngebotNr + " - " + r.Artikelbezeichnung;

							// Tier limit converted into PPS units; whether it is a lower or upper
							// limit follows RabattTypMengeAb.
							decimal omng = preisFaktor * r_sub.Menge;
							lvis.SubItems[chrMengePPS.Index].Text = (r_sub.RabattTypMengeAb ? ">=" : "<=") + " " + omng.ToString(nkspps) + " " + this.ppsMengeWE.AktEinheit;
							// A tier that the required quantity does not reach (a "from" tier
							// above it, or a "to" tier below it) is painted yellow and tagged
							// without the limit; for example, a requirement of 50 against a "from
							// 100" tier is yellow. Matching tiers also pass the limit type and PPS
							// limit to the Tag.
							if ((r_sub.RabattTypMengeAb && omngFaktors < r_sub.Menge) || (!r_sub.RabattTypMengeAb && omngFaktors > r_sub.Menge))
							{
								lvis.BackColor = System.Drawing.Color.Yellow;
								lvis.Tag = new LieferantenZuordnung(r.Lieferant.ID, r.ID, r_sub.ID, r_sub.Preisliste[0] / (preisFaktor * omngEinheit));
							}
							else
							{
								lvis.Tag = new LieferantenZuordnung(r.Lieferant.ID, r.ID, r_sub.ID, r_sub.Preisliste[0] / (preisFaktor * omngEinheit),
									r_sub.RabattTypMengeAb, omng);
							}

							if (r_sub.DateVon != null && r_sub.DateVon.Date.Year > 1)
							{
								lvis.SubItems[chrVon.Index].Text = r_sub.DateVon.Date.ToShortDateString();
								// Red marks a tier that is not yet valid or has expired; it is set
								// after yellow and so overrides it.
								if (r_sub.DateVon.Date > DateTime.Now.Date)
								{
									lvis.BackColor = System.Drawing.Color.Red;
								}
							}
							if (r_sub.DateBis != null && r_sub.DateBis.Date.Year > 1)
							{
								lvis.SubItems[chrBis.Index].Text = r_sub.DateBis.Date.ToShortDateString();
								if (r_sub.DateBis.Date < DateTime.Now.Date)
								{
									lvis.BackColor = System.Drawing.Color.Red;
								}
							}
							lvis.ImageIndex = 0;
							rlvRabatte.Items.Add(lvis);
						}

						ListViewItem lvil = new ListViewItem(new string[rlvLieferanten.Columns.Count]);
						lvil.SubItems[chLieferant.Index].Text = r.Lieferant.FirmBez1;
						lvil.Tag = r.Lieferant;
						lvil.ImageIndex = 0;
						// den vorgegebenen Lieferanten vorselektieren
						if (r.Lieferant.ID == this.lieferantID && !hatRabatt)
						{
							lvil.ImageIndex = 1;
							lvi_rabatt.ImageIndex = 1;
							hatRabatt = true;
						}
						else
						{
							lvil.ImageIndex = 0;
							lvi_rabatt.ImageIndex = 0;
						}

						this.rlvLieferanten.Items.Add(lvil);
					}
				}
			}

			// Wenn nicht defaultselektiert -> bestimmten defaultselektieren
			if (rlvLieferanten.Items.Count != 0 && !hatRabatt) rlvLieferanten.Items[0].ImageIndex = 1;
			if (rlvRabatte.Items.Count != 0 && !hatRabatt) rlvRabatte.Items[0].ImageIndex = 1;
			// Calls SelectNextItem once, then once more for each row before the first marked one,
			// so the selection is moved toward the marked row.
			this.rlvLieferanten.SelectNextItem();
			foreach (ListViewItem lvi in rlvLieferanten.Items)
			{
				if (lvi.ImageIndex != 0) break;
				this.rlvLieferanten.SelectNextItem();
			}
			this.rlvRabatte.SelectNextItem();
			foreach (ListViewItem lvi in rlvRabatte.Items)
			{
				if (lvi.ImageIndex != 0) break;
				this.rlvRabatte.SelectNextItem();
			}
		}


		/// <summary>
		/// Methode zur Anpassung des Aktivierungszustandes der Buttons
		/// </summary>
		private void UpdateButtons()
		{
			// OK requires a selection in whichever view is currently shown.
			this.buOK.Enabled = cbPreiseEinzeln.Checked ? this.rlvRabatte.SelectedItems.Count > 0 : this.rlvLieferanten.SelectedItems.Count > 0;
		}


		/// <summary>	
		/// Globaler Wert, ob es eingestellt ist,
		/// das die Preise stafflungsgenau zu zeigen oder nicht
		/// </summary>
		public static bool PreiseEinzelnChecked
		{
			get
			{
				// The setting is stored under the type LieferantenAuswahlDialog rather than
				// GetType(), with false as default.
				return User.Current.GetBoolValue(typeof(LieferantenAuswahlDialog), "PreiseEinzeln", false);
			}
			set
			{
				User.Current.SetBoolValue(typeof(LieferantenAuswahlDialog), "PreiseEinzeln", value);
			}
		}


		/// <summary>
		/// ein Form, daß die Tasten für Buttons handled.
		/// F2 oder STRG+ENTER für ok, Leertaste und Pfeiltasten für die Lieferantenauswahl.
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// The configured OK key clicks OK only when it is enabled, but is always consumed.
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.OK))
			{
				// selber Code wie beim Defaultbutton
				if (buOK.Enabled)
				{
					buOK.Focus();
					buOK.PerformClick();
				}
				return true;
			}
			// Space and Down in the supplier view move the selection forward; if there is no next
			// row, SelectPrevItem is called once per row to wrap back toward the top. Then the
			// radio mark follows the selection.
			if (keyData == Keys.Space || keyData == Keys.Down)
			{
				if (rlvLieferanten.Focused)
				{
					if (!this.rlvLieferanten.SelectNextItem())
						for (int p = 0; p <= rlvLieferanten.Items.Count - 1; p++) this.rlvLieferanten.SelectPrevItem();
					foreach (ListViewItem lvi in rlvLieferanten.Items) lvi.ImageIndex = 0;
					if (this.rlvLieferanten.SelectedItems.Count > 0) this.rlvLieferanten.SelectedItems[0].ImageIndex = 1;
					return true;
				}
			}
			// Up moves back without wrapping; arrow keys in the price view are left to the base
			// handling.
			if (keyData == Keys.Up)
			{
				if (rlvLieferanten.Focused)
				{
					this.rlvLieferanten.SelectPrevItem();
					foreach (ListViewItem lvi in rlvLieferanten.Items) lvi.ImageIndex = 0;
					if (this.rlvLieferanten.SelectedItems.Count > 0) this.rlvLieferanten.SelectedItems[0].ImageIndex = 1;
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}


		/// <summary>
		/// um festzustellen, welcher Lieferant gewählt wurde
		/// </summary>
		public LieferantenZuordnung LieferantenZuordnung
		{
			get
			{
				// An empty LieferantenZuordnung is returned when nothing is marked.
				LieferantenZuordnung lieferantenZuordnung = new LieferantenZuordnung();
				// Anzeige Lieferanten
				if (!this.cbPreiseEinzeln.Checked)
				{
					if (this.rlvLieferanten.GetMarkedItem() == null)
					{
						return lieferantenZuordnung;
					}
					// In supplier mode only the supplier ID is filled.
					lieferantenZuordnung.LieferantID = ((Lieferant)this.rlvLieferanten.GetMarkedItem().Tag).ID;
				}
				else
				{
					if (this.rlvRabatte.GetMarkedItem() == null || this.rlvRabatte.GetMarkedItem().Tag == null)
					{
						return lieferantenZuordnung;
					}
					else return (LieferantenZuordnung)this.rlvRabatte.GetMarkedItem().Tag;
				}
				return lieferantenZuordnung;
			}
		}

		/// <summary>
		/// Gibt zurück, ob der gewählte Lieferant für alle Staffeln verwendet werden soll
		/// </summary>
		public bool FixerLieferant
		{
			get
			{
				return cbFesterLieferant.Checked;
			}
		}

		/// <summary>
		/// Gibt zurück, ob die Staffelpreise einzeln aufgelistet werden
		/// </summary>
		public bool PreiseEinzeln
		{
			get
			{
				return cbPreiseEinzeln.Checked;
			}
		}

		/// <summary>
		/// gibt das Rabattenliste zurück damit man weis nachher ob der richtige Rabatt ausgewählt wurde
		/// </summary>
		public ListView Rabatte
		{
			get
			{
				// Exposes the price view so the caller can inspect its rows and colours after
				// closing.
				return rlvRabatte;
			}
		}

		/// <summary>
		/// Text für Material angeben
		/// </summary>
		public string Materialbezeichnung
		{
			get
			{
				return lMaterialbezeichnung.Text;
			}
			set
			{
				lMaterialbezeichnung.Text = value;
			}
		}

		/// <summary>
		/// Schaltet zwischen Lieferantenliste und Staffelpreisliste um
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cbPreiseEinzeln_CheckedChanged(object sender, EventArgs e)
		{
			// The checkbox text refers to "this price" when price mode is on and the marked row's
			// Tag has a non-zero RabattID; otherwise it refers to "this supplier".
			cbFesterLieferant.Text = cbPreiseEinzeln.Checked && rlvRabatte.GetMarkedItem() != null
				&& rlvRabatte.GetMarkedItem().Tag != null && ((LieferantenZuordnung)rlvRabatte.GetMarkedItem().Tag).RabattID != 0 ?
				Sprachtools.Translate("Diesen Preis für dasselbe Material in allen Staffeln verwenden") :
				Sprachtools.Translate("Diesen Lieferanten für dasselbe Material in allen Staffeln verwenden");
			// Writes the setting back for this user, then swaps the visible view and re-evaluates
			// OK.
			PreiseEinzelnChecked = cbPreiseEinzeln.Checked;
			rlvLieferanten.Visible = !cbPreiseEinzeln.Checked;
			rlvRabatte.Visible = cbPreiseEinzeln.Checked;
			UpdateButtons();
		}

		private void cbFesterLieferant_CheckedChanged(object sender, EventArgs e)
		{
			// Persists the choice per user under this dialog's type, read again in the
			// constructor.
			User.Current.SetBoolValue(this.GetType(), "FesterLieferant", cbFesterLieferant.Checked);
		}

		private void rlvRabatte_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (rlvRabatte.SelectedItems.Count > 0)
			{
				ListViewItem lvi = rlvRabatte.SelectedItems[0];
				// Casts the Tag directly; every row added to rlvRabatte in InitLieferantenListBox
				// gets a LieferantenZuordnung Tag.
				cbFesterLieferant.Text = ((LieferantenZuordnung)lvi.Tag).RabattID != 0 ?
					Sprachtools.Translate("Diesen Preis für dasselbe Material in allen Staffeln verwenden") :
					Sprachtools.Translate("Diesen Lieferanten für dasselbe Material in allen Staffeln verwenden");
			}
		}





		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer component container only for explicit disposal, then lets the
			// base class release its resources.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form Designer generierter Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.rlvLieferanten = new WindowsControlLibrary.BaseControls.ZephirRadioListView();
			this.chLieferant = new System.Windows.Forms.ColumnHeader();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lMaterialbezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbFesterLieferant = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbPreiseEinzeln = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.rlvRabatte = new WindowsControlLibrary.BaseControls.ZephirRadioListView();
			this.chrLieferant = new System.Windows.Forms.ColumnHeader();
			this.chrMengeEK = new System.Windows.Forms.ColumnHeader();
			this.chrMengePPS = new System.Windows.Forms.ColumnHeader();
			this.chrPro = new System.Windows.Forms.ColumnHeader();
			this.chrPreis = new System.Windows.Forms.ColumnHeader();
			this.chrPreisProPPS = new System.Windows.Forms.ColumnHeader();
			this.chrLieferzeit = new System.Windows.Forms.ColumnHeader();
			this.chrVon = new System.Windows.Forms.ColumnHeader();
			this.chrBis = new System.Windows.Forms.ColumnHeader();
			this.chrBemerkungen = new System.Windows.Forms.ColumnHeader();
			this.chrKatalogartikel = new System.Windows.Forms.ColumnHeader();
			this.laBezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(506, 5);
			this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(425, 5);
			this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 252);
			this.buttonPanel.Size = new System.Drawing.Size(593, 40);
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.zephirLabel1.BackColor = System.Drawing.Color.White;
			this.zephirLabel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.zephirLabel1.Location = new System.Drawing.Point(0, 0);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(593, 81);
			this.zephirLabel1.TabIndex = 1006;
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rlvLieferanten
			// 
			this.rlvLieferanten.AllowColumnReorder = true;
			this.rlvLieferanten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rlvLieferanten.BackColor = System.Drawing.SystemColors.Window;
			this.rlvLieferanten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLieferant});
			this.rlvLieferanten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rlvLieferanten.FullRowSelect = true;
			this.rlvLieferanten.GridLines = true;
			this.rlvLieferanten.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.rlvLieferanten.HideSelection = false;
			this.rlvLieferanten.Location = new System.Drawing.Point(0, 84);
			this.rlvLieferanten.Name = "rlvLieferanten";
			this.rlvLieferanten.Protected = false;
			this.rlvLieferanten.Size = new System.Drawing.Size(593, 120);
			this.rlvLieferanten.SpalteAnpassen = true;
			this.rlvLieferanten.SpaltenGeschützt = new int[1];
			this.rlvLieferanten.TabIndex = 5;
			this.rlvLieferanten.UseCompatibleStateImageBehavior = false;
			this.rlvLieferanten.View = System.Windows.Forms.View.Details;
			// 
			// chLieferant
			// 
			this.chLieferant.Text = "Lieferant";
			this.chLieferant.Width = 406;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.AutoSize = true;
			this.zephirLabel2.BackColor = System.Drawing.Color.White;
			this.zephirLabel2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.zephirLabel2.Location = new System.Drawing.Point(12, 9);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(212, 15);
			this.zephirLabel2.TabIndex = 1008;
			this.zephirLabel2.Text = "Lieferantenauswahl für das Material";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lMaterialbezeichnung
			// 
			this.lMaterialbezeichnung.BackColor = System.Drawing.Color.White;
			this.lMaterialbezeichnung.Location = new System.Drawing.Point(12, 33);
			this.lMaterialbezeichnung.Name = "lMaterialbezeichnung";
			this.lMaterialbezeichnung.Size = new System.Drawing.Size(423, 16);
			this.lMaterialbezeichnung.TabIndex = 1009;
			this.lMaterialbezeichnung.Text = "zephirLabel3";
			this.lMaterialbezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbFesterLieferant
			// 
			this.cbFesterLieferant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbFesterLieferant.Checked = true;
			this.cbFesterLieferant.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbFesterLieferant.Location = new System.Drawing.Point(3, 231);
			this.cbFesterLieferant.Name = "cbFesterLieferant";
			this.cbFesterLieferant.Size = new System.Drawing.Size(405, 19);
			this.cbFesterLieferant.TabIndex = 1010;
			this.cbFesterLieferant.Text = "Diesen Lieferanten für dasselbe Material in allen Staffeln verwenden";
			this.cbFesterLieferant.UseVisualStyleBackColor = true;
			// 
			// cbPreiseEinzeln
			// 
			this.cbPreiseEinzeln.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbPreiseEinzeln.Location = new System.Drawing.Point(3, 209);
			this.cbPreiseEinzeln.Name = "cbPreiseEinzeln";
			this.cbPreiseEinzeln.Size = new System.Drawing.Size(162, 19);
			this.cbPreiseEinzeln.TabIndex = 1012;
			this.cbPreiseEinzeln.Text = "Staffelpreise auflisten";
			this.cbPreiseEinzeln.UseVisualStyleBackColor = true;
			// 
			// rlvRabatte
			// 
			this.rlvRabatte.AllowColumnReorder = true;
			this.rlvRabatte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rlvRabatte.BackColor = System.Drawing.SystemColors.Window;
			this.rlvRabatte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chrLieferant,
            this.chrMengeEK,
            this.chrMengePPS,
            this.chrPro,
            this.chrPreis,
            this.chrPreisProPPS,
            this.chrLieferzeit,
            this.chrVon,
            this.chrBis,
            this.chrBemerkungen,
            this.chrKatalogartikel});
			this.rlvRabatte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rlvRabatte.FullRowSelect = true;
			this.rlvRabatte.GridLines = true;
			this.rlvRabatte.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.rlvRabatte.HideSelection = false;
			this.rlvRabatte.Location = new System.Drawing.Point(0, 84);
			this.rlvRabatte.Name = "rlvRabatte";
			this.rlvRabatte.Protected = false;
			this.rlvRabatte.Size = new System.Drawing.Size(593, 120);
			this.rlvRabatte.SpalteAnpassen = true;
			this.rlvRabatte.SpaltenGeschützt = new int[11];
			this.rlvRabatte.TabIndex = 1013;
			this.rlvRabatte.UseCompatibleStateImageBehavior = false;
			this.rlvRabatte.View = System.Windows.Forms.View.Details;
			this.rlvRabatte.SelectedIndexChanged += new System.EventHandler(this.rlvRabatte_SelectedIndexChanged);
			// 
			// chrLieferant
			// 
			this.chrLieferant.Text = "Lieferant";
			this.chrLieferant.Width = 96;
			// 
			// chrMengeEK
			// 
			this.chrMengeEK.Text = "Menge (EK)";
			this.chrMengeEK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chrMengeEK.Width = 75;
			// 
			// chrMengePPS
			// 
			this.chrMengePPS.Text = "Menge (PPS)";
			this.chrMengePPS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chrMengePPS.Width = 102;
			// 
			// chrPro
			// 
			this.chrPro.Text = "Preis pro";
			// 
			// chrPreis
			// 
			this.chrPreis.Text = "Preis bzw. Rabatt";
			this.chrPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chrPreis.Width = 116;
			// 
			// chrPreisProPPS
			// 
			this.chrPreisProPPS.Text = "Preis PPS-Eh.";
			this.chrPreisProPPS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chrPreisProPPS.Width = 116;
			// 
			// chrLieferzeit
			// 
			this.chrLieferzeit.Text = "Lieferzeit";
			this.chrLieferzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chrLieferzeit.Width = 126;
			// 
			// chrVon
			// 
			this.chrVon.Text = "gilt ab";
			this.chrVon.Width = 78;
			// 
			// chrBis
			// 
			this.chrBis.Text = "gilt bis";
			this.chrBis.Width = 90;
			// 
			// chrBemerkungen
			// 
			this.chrBemerkungen.Text = "Bemerkungen";
			this.chrBemerkungen.Width = 197;
			// 
			// chrKatalogartikel
			// 
			this.chrKatalogartikel.Text = "Katalogartikel";
			this.chrKatalogartikel.Width = 200;
			// 
			// laBezeichnung
			// 
			this.laBezeichnung.BackColor = System.Drawing.Color.White;
			this.laBezeichnung.Location = new System.Drawing.Point(12, 55);
			this.laBezeichnung.Name = "laBezeichnung";
			this.laBezeichnung.Size = new System.Drawing.Size(460, 16);
			this.laBezeichnung.TabIndex = 1014;
			this.laBezeichnung.Text = "zephirLabel3";
			this.laBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LieferantenAuswahlDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(593, 292);
			this.Controls.Add(this.laBezeichnung);
			this.Controls.Add(this.rlvRabatte);
			this.Controls.Add(this.cbPreiseEinzeln);
			this.Controls.Add(this.cbFesterLieferant);
			this.Controls.Add(this.lMaterialbezeichnung);
			this.Controls.Add(this.zephirLabel2);
			this.Controls.Add(this.zephirLabel1);
			this.Controls.Add(this.rlvLieferanten);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MinimumSize = new System.Drawing.Size(541, 326);
			this.Name = "LieferantenAuswahlDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Lieferantenauswahl";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.rlvLieferanten, 0);
			this.Controls.SetChildIndex(this.zephirLabel1, 0);
			this.Controls.SetChildIndex(this.zephirLabel2, 0);
			this.Controls.SetChildIndex(this.lMaterialbezeichnung, 0);
			this.Controls.SetChildIndex(this.cbFesterLieferant, 0);
			this.Controls.SetChildIndex(this.cbPreiseEinzeln, 0);
			this.Controls.SetChildIndex(this.rlvRabatte, 0);
			this.Controls.SetChildIndex(this.laBezeichnung, 0);
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
