/*
 * A supplier selection dialog for one article in a technology calculation. It offers either a list
 * of suppliers or a detailed list of prices and quantity tiers. The public constructors first run
 * the three-argument constructor, which builds the controls and converts the required quantity
 * into the article's PPS and purchase units. They then restore the user's options and fill both
 * lists through InitLieferantenListBox. Each row's Tag holds the data the caller later reads
 * through LieferantenZuordnung. The two checkboxes write their state straight back to per-user
 * settings, and ProcessCmdKey moves the radio mark in the supplier list from the keyboard.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Rabatte;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Planung.Technologien.Kalkulation.Controls
{
	public class LieferantenAuswahlDialog : ZephirDialog
	{
		private IContainer components;
		private ArtikelMaterialPicker artikelLieferantenPicker1;
		private ColumnHeader chLieferant;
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
		private ZephirRadioListView rlvLieferanten;
		private ZephirRadioListView rlvRabatte;
		private ZephirCheckBox cbFesterLieferant;
		private ZephirCheckBox cbPreiseEinzeln;
		private ZephirLabel lMaterialbezeichnung;
		private ZephirLabel zephirLabel1;
		private ZephirLabel zephirLabel2;
		private Artikel artikel;
		/// <summary>
		/// Keeps "?" when no user is logged in; otherwise the constructor replaces it with the
		/// client currency code, or its short name when the code is empty.
		/// </summary>
		private string WKZ = "?";
		/// <summary>
		/// Required quantity in the article's purchase unit, derived from the PPS quantity in the
		/// three-argument constructor.
		/// </summary>
		private decimal ekmengeWert;


		/// <summary>
		/// Supplier whose rows get the radio mark when the lists are filled.
		/// </summary>
		private int lieferantID;

		/// <summary>
		/// Numeric format string for unit prices, e.g. "n" plus 3 gives "n3".
		/// </summary>
		private string curnks;

		/// <summary>
		/// Numeric format string for general quantities and for the "Preis pro" and delivery time
		/// columns.
		/// </summary>
		private string nks;

		/// <summary>
		/// Numeric format string for quantities in PPS units.
		/// </summary>
		private string nkspps;

		/// <summary>
		/// Required quantity, already converted to the article's PPS unit; its AktEinheit labels
		/// every PPS quantity cell.
		/// </summary>
		private WertEinheit ppsMengeWE;
		/// <summary>
		/// Only the constructor that takes a Technologie sets this; when it is non-null, the tier
		/// list of each catalog entry goes through BeginAndereRabatteAnalysis.
		/// </summary>
		private Technologie tech;


		private User user;

		/// <summary>
		/// Fills both lists for the given catalog entries; manuellEKP adds a technology-specific
		/// purchase price row, and baugruppe only changes the heading text.
		/// </summary>
		public LieferantenAuswahlDialog(Lieferantenkatalog[] lieferantenKatalog, Artikel artikel, string text, int defaultLieferantID, bool baugruppe, WertEinheit ppsMenge, decimal manuellEKP, Technologie Tech)
			: this(artikel, defaultLieferantID, ppsMenge)
		{
			// The chained constructor has already built the controls; without a current user
			// nothing is loaded.
			if (User.Current == null) return;
			// 
			// Manuelle Initialisierungen der Komponente.
			//
			if (Tech != null)
			{
				tech = Tech;
			}
			//Option bzw. deren Vorbelegung wiederherstellen
			cbPreiseEinzeln.Checked = PreiseEinzelnChecked;
			// Only the list that matches the restored mode stays visible; the two lists share the
			// same position and size.
			if (cbPreiseEinzeln.Checked)
				rlvLieferanten.Visible = false;
			else
				rlvRabatte.Visible = false;
			cbFesterLieferant.Checked = User.Current.GetBoolValue(GetType(), "FesterLieferant", true);
			// Handlers are attached only after the saved values are restored, so restoring them
			// does not write the settings back or relabel the checkbox.
			cbPreiseEinzeln.CheckedChanged += cbPreiseEinzeln_CheckedChanged;
			cbFesterLieferant.CheckedChanged += cbFesterLieferant_CheckedChanged;
			rlvRabatte.SelectedIndexChanged += rlvRabatte_SelectedIndexChanged;
			if (baugruppe)
			{
				zephirLabel2.Text = Sprachtools.Translate("Lieferantenauswahl für die Baugruppe");
			}
			this.artikel = artikel;
			// The flag keeps the ContentChanged handler from acting while the picker gets its
			// article.
			artikelLieferantenPicker1_ContentChanged_active = false;
			artikelLieferantenPicker1.Artikel = artikel;
			artikelLieferantenPicker1_ContentChanged_active = true;
			// Must run after this.artikel and tech are set, because InitLieferantenListBox reads
			// both fields.
			InitLieferantenListBox(lieferantenKatalog, manuellEKP);
			Materialbezeichnung = text;
			UpdateButtons();
		}

		/// <summary>
		/// Same setup as the constructor above, but tech stays null, so tier lists are shown
		/// exactly as loaded.
		/// </summary>
		public LieferantenAuswahlDialog(Lieferantenkatalog[] lieferantenKatalog, Artikel artikel, string text, int defaultLieferantID, bool baugruppe, WertEinheit ppsMenge, decimal manuellEKP)
			: this(artikel, defaultLieferantID, ppsMenge)
		{
			if (User.Current == null) return;
			// 
			// Manuelle Initialisierungen der Komponente.
			//
			//Option bzw. deren Vorbelegung wiederherstellen
			cbPreiseEinzeln.Checked = PreiseEinzelnChecked;
			if (cbPreiseEinzeln.Checked)
				rlvLieferanten.Visible = false;
			else
				rlvRabatte.Visible = false;
			cbFesterLieferant.Checked = User.Current.GetBoolValue(GetType(), "FesterLieferant", true);
			cbPreiseEinzeln.CheckedChanged += cbPreiseEinzeln_CheckedChanged;
			cbFesterLieferant.CheckedChanged += cbFesterLieferant_CheckedChanged;
			rlvRabatte.SelectedIndexChanged += rlvRabatte_SelectedIndexChanged;
			if (baugruppe)
			{
				zephirLabel2.Text = Sprachtools.Translate("Lieferantenauswahl für die Baugruppe");
			}
			this.artikel = artikel;
			artikelLieferantenPicker1_ContentChanged_active = false;
			artikelLieferantenPicker1.Artikel = artikel;
			artikelLieferantenPicker1_ContentChanged_active = true;
			InitLieferantenListBox(lieferantenKatalog, manuellEKP);
			Materialbezeichnung = text;
			UpdateButtons();
		}



		/// <summary>
		/// Builds the controls. When there is a current user, it also sets up column types, button
		/// positions, number formats and currency, and converts ppsMenge. The conversion runs on a
		/// new WertEinheit built from ppsMenge, not on ppsMenge itself.
		/// </summary>
		public LieferantenAuswahlDialog(Artikel artikel, int defaultLieferantID, WertEinheit ppsMenge)
		{
			if (User.Current == null)
			{
				InitializeComponent();
				return;
			}

			user = User.Current;

			InitializeComponent();

			InitializeZephirColumnTypes();

			// Runs after InitializeComponent, so these positions override the ones set in the
			// designer code.
			InitializeBuOk_BuAbrrechenLocation();

			InitializeDigitFloatingPointLocation();

            WKZ = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;

            lieferantID = defaultLieferantID;
			ppsMengeWE = new WertEinheit(ppsMenge);
			ppsMengeWE.ConvertTo(artikel.BasisArtikel.PPSEinheit);
			// The PPS quantity must already be in the article's PPS unit before it is turned into
			// the purchase quantity.
			ekmengeWert = artikel.BasisArtikel.PpsEinheitZuEkEinheit(ppsMengeWE.Wert);
		}

		/// <summary>
		/// Builds one type entry per column of the price list, indexed by each header's Index, so
		/// InitializeComponent must have added the columns first.
		/// </summary>
		private void InitializeZephirColumnTypes()
		{
			ZephirColumnTypes[] ct = new ZephirColumnTypes[rlvRabatte.Columns.Count];

			ct[chrLieferant.Index]          = ZephirColumnTypes.Text;
			ct[chrMengeEK.Index]            = ZephirColumnTypes.Double; //Nachkommastelle brauch man hier nicht
			ct[chrMengePPS.Index]           = ZephirColumnTypes.Double2;
			ct[chrPro.Index]                = ZephirColumnTypes.Double;
			ct[chrPreis.Index]              = ZephirColumnTypes.Double; //Nachkommastelle brauch man hier auch nicht
			ct[chrPreisProPPS.Index]        = ZephirColumnTypes.Double;
			ct[chrLieferzeit.Index]         = ZephirColumnTypes.Double2;
			ct[chrBis.Index]                = ZephirColumnTypes.Datum;
			ct[chrVon.Index]                = ZephirColumnTypes.Datum;
			ct[chrBemerkungen.Index]        = ZephirColumnTypes.Text;
			ct[chrKatalogartikel.Index]     = ZephirColumnTypes.Text;

			rlvRabatte.SetColumnTypes(ct);
		}
		private void InitializeBuOk_BuAbrrechenLocation()
		{
			buOK.Location = new Point(349, 5);
			buAbbrechen.Location = new Point(430, 5);
		}
		private void InitializeDigitFloatingPointLocation()
		{
			// Each format joins "n" with a configured number of decimals; curnks is for prices,
			// nks for quantities, nkspps for PPS quantities.
			curnks = "n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS;
			nks = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
			nkspps = "n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
		}

		/// <summary>
		/// Fills the price list first with fixed price rows, then, for each usable catalog entry,
		/// with an automatic row, a list price row and tier rows. The supplier list gets one row
		/// per distinct supplier. Finally it sets the radio mark and moves the selection to it.
		/// </summary>
		private void InitLieferantenListBox(Lieferantenkatalog[] lieferantenKatalog, decimal ekp)
		{
			bool bereitsenthalten = false;
			bool defaultgefunden = false;
			ListViewItem lvi = null;
			// Factor from the article's purchase unit to its PPS unit. For example, 10 stock units
			// per purchase unit and 2 PPS units per stock unit give 20, so an EKP of 40 shows as 2
			// per PPS unit.
			decimal faktorProzuPPsArtikel = artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung * artikel.BasisArtikel.FaktorLagerZuPPS;
			//ekp für Artikel aus dem Artikelstamm eintragen
			if (artikel.EKP > 0)
			{
				ListViewItem lvi2 = new ListViewItem(new string[rlvRabatte.Columns.Count]);
				lvi2.SubItems[chrLieferant.Index].Text = Sprachtools.Translate("EKP aus Artikelstamm");
				lvi2.SubItems[chrBemerkungen.Index].Text = Sprachtools.Translate("EKP");
				lvi2.SubItems[chrMengeEK.Index].Text = Sprachtools.Translate("Standardpreis");
				lvi2.SubItems[chrPreis.Index].Text = Sprachtools.Translate("{0} {1}", ((artikel.EKP)).ToString(curnks), WKZ);
				lvi2.SubItems[chrPreisProPPS.Index].Text = Sprachtools.Translate("{0} {1}", ((artikel.EKP / faktorProzuPPsArtikel)).ToString(curnks), WKZ);
				lvi2.SubItems[chrMengePPS.Index].Text = (ekmengeWert * faktorProzuPPsArtikel).ToString(nkspps) + " " + ppsMengeWE.AktEinheit;
				// The first constructor argument is 0 for the article master price, -1 for the PPS
				// price and -2 for cost prices; supplier rows pass the supplier ID there instead.
				lvi2.Tag = new LieferantenZuordnung(0, 0, 0, ((artikel.EKP)));
				lvi2.ImageIndex = 0;
				rlvRabatte.Items.Add(lvi2);
			}
			// Skipped when it equals the master EKP, so the same price is not listed twice.
			if (ekp > 0 && ekp != artikel.EKP)//ekp für Artikel aus der Technologiekalkulation eintragen
			{
				ListViewItem lvi4 = new ListViewItem(new string[rlvRabatte.Columns.Count]);
				lvi4.SubItems[chrLieferant.Index].Text = Sprachtools.Translate("EKP aus PPS");
				lvi4.SubItems[chrBemerkungen.Index].Text = Sprachtools.Translate("Technologiespezifischer EKP");
				lvi4.SubItems[chrMengeEK.Index].Text = Sprachtools.Translate("Standardpreis");
				lvi4.SubItems[chrPreis.Index].Text = Sprachtools.Translate("{0} {1}", ekp.ToString(curnks), WKZ);
				lvi4.SubItems[chrPreisProPPS.Index].Text = Sprachtools.Translate("{0} {1}", (ekp / faktorProzuPPsArtikel).ToString(curnks), WKZ);
				lvi4.SubItems[chrMengePPS.Index].Text = (ekmengeWert * faktorProzuPPsArtikel).ToString(nkspps) + " " + ppsMengeWE.AktEinheit;
				lvi4.Tag = new LieferantenZuordnung(-1, 0, 0, ekp);
				lvi4.ImageIndex = 0;
				rlvRabatte.Items.Add(lvi4);
			}

			// Cost price rows appear only for articles that have a technology, with one row per
			// manufacturing cost entry; the price per PPS unit is shown unchanged.
			if (artikel.TechnologieID != 0)
			{
				if (artikel.BasisArtikel.GetKostenHerstellung().Length != 0)
				{
					foreach (Fertigungskosten fk in artikel.BasisArtikel.GetKostenHerstellung())
					{
						ListViewItem lvi3 = new ListViewItem(new string[rlvRabatte.Columns.Count]);
						lvi3.SubItems[chrLieferant.Index].Text = Sprachtools.Translate("Selbstkostenpreis");
						lvi3.SubItems[chrBemerkungen.Index].Text = Sprachtools.Translate("EKP aus der Kalkulation");
						lvi3.SubItems[chrMengeEK.Index].Text = ">= " + artikel.BasisArtikel.PpsEinheitZuVkEinheit(fk.MengeAb).ToString(nkspps) + " " + artikel.BasisArtikel.VKEinheit;
						lvi3.SubItems[chrPro.Index].Text = 1d.ToString(nks);
						lvi3.SubItems[chrPreis.Index].Text = fk.Selbstkostenpreis.ToString(curnks) + " " + WKZ;
						lvi3.SubItems[chrPreisProPPS.Index].Text = fk.Selbstkostenpreis.ToString(curnks) + " " + WKZ;
						lvi3.SubItems[chrMengePPS.Index].Text = ">= " + fk.MengeAb.ToString(nkspps) + " " + ppsMengeWE.AktEinheit;
						lvi3.Tag = new LieferantenZuordnung(-2, 0, 0, fk.Selbstkostenpreis);
						lvi3.ImageIndex = 0;
						rlvRabatte.Items.Add(lvi3);
					}
				}
			}

			foreach (Lieferantenkatalog katalog in lieferantenKatalog)
			{
				decimal kurs = katalog.Währung.FremdwährungsKurs;
				// A rate of 0 is treated as 1, so the price is taken without conversion.
				if (kurs == 0) kurs = 1;
				string wkz = katalog.Währung.WKZ;
				bereitsenthalten = false;
				// Catalog entries with no supplier, a blocked supplier or an archived entry add no
				// rows.
				if (katalog.Lieferant != null)
					if (!katalog.Lieferant.Auftragssperre &&
						!katalog.Archiviert)//Lieferanten ohne Auftragssperre aufnehmen
					{
						// A supplier appears only once in the supplier list and gets only one
						// automatic row, even when it has several catalog entries.
						foreach (ListViewItem item in rlvLieferanten.Items)
							if (((Lieferant) item.Tag).ID == katalog.Lieferant.ID)
							{
								bereitsenthalten = true;
								break;
							}
						if (!bereitsenthalten)
						{
							lvi = new ListViewItem(new string[rlvRabatte.Columns.Count]);
							lvi.SubItems[chrLieferant.Index].Text = katalog.Lieferant.FirmBez1;
							lvi.SubItems[chrBemerkungen.Index].Text = Sprachtools.Translate("Staffel automatisch wählen");
							lvi.SubItems[chrMengeEK.Index].Text = Sprachtools.Translate("automatisch");
							lvi.Tag = new LieferantenZuordnung(katalog.Lieferant.ID, 0, 0, 0);
							lvi.ImageIndex = 0;
							// The automatic row carries no price; choosing it leaves tier
							// selection to the calculation.
							lvi.BackColor = ZephirColors.ProtectedBackColor;
							rlvRabatte.Items.Add(lvi);
						}

						// Factor from this supplier's purchase unit to the article's PPS unit.
						decimal faktorLieferantToPpsArtikel = katalog.FaktorEkZuLagerZurBerechnung * artikel.BasisArtikel.FaktorLagerZuPPS;
						// Required quantity converted into the supplier's purchase unit. For
						// example, 4 article units times factor 10 gives 40 stock units, and 40
						// divided by the supplier's factor 20 gives 2 supplier units.
						decimal lieferantFaktorLieferant = (ekmengeWert*artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung)/katalog.FaktorEkZuLagerZurBerechnung;

						// A missing or non-positive quantity per price counts as 1 in the PPS
						// price calculation, though the "Preis pro" column still shows the raw
						// value.
						decimal mengeProPreiseinheit = katalog.MengeProPreis  > 0 ? katalog.MengeProPreis : 1;
						// Der Eintrag aus dem Lieferantenkatalog muss nur eingetragen werden, wenn er mind. größer 0 ist.
						// Ansonsten soll er nur in den Einträgen der Staffel guelitg sein , bzw bei der kalkulation dem Lieferanten
						// zugeordnet werden
						if (katalog.Listenpreis > 0)
						{
							ListViewItem item = new ListViewItem(new string[rlvRabatte.Columns.Count]);
							item.SubItems[chrLieferant.Index].Text = katalog.Lieferant.FirmBez1;
							item.SubItems[chrPreis.Index].Text = Sprachtools.Translate("{0} {1}", katalog.Listenpreis.ToString(curnks), wkz);
                            // Price per PPS unit in the client currency. For example, 50 × 1.2 /
                            // (5 × 10) = 1.2.
                            item.SubItems[chrPreisProPPS.Index].Text = Sprachtools.Translate("{0} {1}", (katalog.Listenpreis * kurs / (faktorLieferantToPpsArtikel * mengeProPreiseinheit)).ToString(curnks), WKZ);
                            item.SubItems[chrPro.Index].Text = katalog.MengeProPreis.ToString(nks);
							item.SubItems[chrMengeEK.Index].Text = Sprachtools.Translate("Standardpreis");
							item.SubItems[chrBemerkungen.Index].Text = Sprachtools.Translate("Standardpreis des Lieferanten");
							item.SubItems[chrLieferzeit.Index].Text = WertEinheit.MinimierteZeitEinheit(katalog.Lieferzeit).ToString(nks);
							item.SubItems[chrMengePPS.Index].Text = (lieferantFaktorLieferant * faktorLieferantToPpsArtikel).ToString(nkspps) + " " + ppsMengeWE.AktEinheit;
							item.SubItems[chrKatalogartikel.Index].Text = katalog.Bezeichnung1.Trim() != "" ?
								katalog.Bestellnummer + " - " + katalog.Bezeichnung1 :
								katalog.Bestellnummer;
							// A year of 1 marks an unset date, such as default(DateTime), and
							// leaves the cell empty.
							if (katalog.PreisVom != null)
								if (katalog.PreisVom.Date.Year > 1)
									item.SubItems[chrVon.Index].Text = katalog.PreisVom.Date.ToShortDateString();
							if (katalog.PreisGültigBis != null)
								if (katalog.PreisGültigBis.Date.Year > 1)
									item.SubItems[chrBis.Index].Text = katalog.PreisGültigBis.Date.ToShortDateString();
							item.Tag = new LieferantenZuordnung(katalog.Lieferant.ID, katalog.ID, 0, katalog.Listenpreis);
							item.ImageIndex = 0;
							rlvRabatte.Items.Add(item);
						}

						// Copied into a list so that BeginAndereRabatteAnalysis can replace
						// entries in place.
						RabattCollection rc1 = RabattCollection.EinkaufArtikelStaffelpreiseByKatalogartikel(artikel, 0, false, katalog.ID);
						var myList = new System.Collections.Generic.List<Rabatt>();
						foreach (Rabatt rabatt in rc1.Rabatte)
						{
							myList.Add(rabatt);
						}
						if (tech != null)
						{
							myList = BeginAndereRabatteAnalysis(myList);
						}
						foreach (Rabatt rab in myList)
						{
							if (!rab.KalkulationSperre)
							{
								ListViewItem item = new ListViewItem(new string[rlvRabatte.Columns.Count]);
								item.SubItems[chrLieferant.Index].Text = katalog.Lieferant.FirmBez1;
								// Only the first entry of each tier's price list is shown and
								// used.
								item.SubItems[chrPreis.Index].Text = Sprachtools.Translate("{0} {1}", rab.Preisliste[0].ToString(curnks), wkz);
                                item.SubItems[chrPreisProPPS.Index].Text = Sprachtools.Translate("{0} {1}", (rab.Preisliste[0] * kurs / (faktorLieferantToPpsArtikel * mengeProPreiseinheit)).ToString(curnks), WKZ);
                                item.SubItems[chrPro.Index].Text = rab.MengeProPreis.ToString(nks);
								item.SubItems[chrMengeEK.Index].Text = Rabatt.MengeFormat(rab.Menge, rab.RabattTyp) + " " + rab.Einheit.Einheitenzeichen;
								item.SubItems[chrBemerkungen.Index].Text = rab.Bemerkung;
								item.SubItems[chrLieferzeit.Index].Text = WertEinheit.MinimierteZeitEinheit(rab.Lieferzeit).ToString(nks);
								item.SubItems[chrKatalogartikel.Index].Text = katalog.Bestellnummer + " - " + katalog.Bezeichnung1;
								//Faktoren herausrechnen
								decimal mengeBerechnung;
								// Tier quantity in PPS units. For example, factor 5 and tier
								// quantity 10 give 50.
								mengeBerechnung = faktorLieferantToPpsArtikel * rab.Menge;
								item.SubItems[chrMengePPS.Index].Text = (rab.RabattTypMengeAb ? ">=" : "<=") + " " + mengeBerechnung.ToString(nkspps) + " " + ppsMengeWE.AktEinheit;
								// Marks a tier whose quantity range does not cover the required
								// quantity. For example, needing 2 supplier units against a tier
								// from 5 upward gives a yellow row. Such rows get an assignment
								// without the tier bound and quantity, which only matching rows
								// carry. && binds tighter than ||, so each tier type is checked on
								// its own.
								if (rab.RabattTypMengeAb && lieferantFaktorLieferant < rab.Menge || (!rab.RabattTypMengeAb && lieferantFaktorLieferant > rab.Menge))
								{
									item.BackColor = Color.Yellow;
									item.Tag = new LieferantenZuordnung(katalog.Lieferant.ID, katalog.ID, rab.ID, rab.Preisliste[0] * kurs / (faktorLieferantToPpsArtikel * mengeProPreiseinheit));
								}
								else
								{
									item.Tag = new LieferantenZuordnung(katalog.Lieferant.ID, katalog.ID, rab.ID, rab.Preisliste[0] * kurs / (faktorLieferantToPpsArtikel * mengeProPreiseinheit),
																	rab.RabattTypMengeAb, mengeBerechnung);
								}
								if (rab.DateVon != null)
									if (rab.DateVon.Date.Year > 1)
									{
										item.SubItems[chrVon.Index].Text = rab.DateVon.Date.ToShortDateString();
										// Red for a price not yet valid, or no longer valid at the
										// end date; red replaces a yellow mark because it is set
										// later.
										if (rab.DateVon.Date > DateTime.Now.Date)
											item.BackColor = Color.Red;
									}
								if (rab.DateBis != null)
									if (rab.DateBis.Date.Year > 1)
									{
										item.SubItems[chrBis.Index].Text = rab.DateBis.Date.ToShortDateString();
										if (rab.DateBis.Date < DateTime.Now.Date)
											item.BackColor = Color.Red;
									}

								item.ImageIndex = 0;
								rlvRabatte.Items.Add(item);
							}
						}
						if (!bereitsenthalten)
						{
							ListViewItem lvi2;
							lvi2 = new ListViewItem(new string[rlvLieferanten.Columns.Count]);
							lvi2.SubItems[chLieferant.Index].Text = katalog.Lieferant.FirmBez1;
							lvi2.Tag = katalog.Lieferant;
							lvi2.ImageIndex = 0;
							// Only the first matching supplier is marked; lvi is this supplier's
							// automatic row, created in the same pass, so both rows get the mark
							// together.
							if (katalog.Lieferant.ID == lieferantID && defaultgefunden == false)
							{
								lvi2.ImageIndex = 1;
								lvi.ImageIndex = 1;
								defaultgefunden = true;
							}
							else
							{
								lvi2.ImageIndex = 0;
								lvi.ImageIndex = 0;
							}


							rlvLieferanten.Items.Add(lvi2);
						}
					} //if (Auftragssperre==false)
			}
			// Without a matching default, the first row of each list is marked; in the price list
			// that can be a fixed price row.
			if ((rlvLieferanten.Items.Count != 0) && (defaultgefunden == false))
			{
				rlvLieferanten.Items[0].ImageIndex = 1;
			}
			if ((rlvRabatte.Items.Count != 0) && (defaultgefunden == false))
			{
				rlvRabatte.Items[0].ImageIndex = 1;
			}

			// Steps the selection forward once, then once more for each unmarked row before the
			// first marked one, so the selection ends on the marked row as long as each call
			// advances one row.
			rlvLieferanten.SelectNextItem();
			foreach (ListViewItem lvitem in rlvLieferanten.Items)
			{
				if (lvitem.ImageIndex != 0)
					break;
				// Trick: ordnung zurücksetzen
				rlvLieferanten.SelectNextItem();
			}
			rlvRabatte.SelectNextItem();
			foreach (ListViewItem lvitem in rlvRabatte.Items)
			{
				if (lvitem.ImageIndex != 0)
					break;
				// Trick: ordnung zurücksetzen
				rlvRabatte.SelectNextItem();
			}

		}

		/// <summary>
		/// Uses only the first own work item found among the technology's operations. Its locked
		/// tiers replace any tier in the given list with the same quantity, article, supplier and
		/// prices. Each matched tier is saved with its lock set before it is replaced, and the tier
		/// put in its place is itself locked, so the caller's lock filter leaves out both. The
		/// price check relies on both price arrays having at least MaximalNumberOfPreisliste
		/// entries.
		/// </summary>
		private System.Collections.Generic.List<Rabatt> BeginAndereRabatteAnalysis(System.Collections.Generic.List<Rabatt> richtigeRabattListe)
		{
			//holen der Eigenleistungen und danach die enstprechenden Martialien
			var myList = new System.Collections.Generic.List<int>(); //Speichern der Eigenleistungen
			foreach (PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition tp in tech.Positioncollection)
			{
				if (tp.Arbeitsgang != null)
				{
					PPS.Planung.Arbeitsgänge.Arbeitsgang ag = tp.Arbeitsgang;
					if (ag.Eigenleistung != null)
					{
						myList.Add(ag.Eigenleistung.EigenleistungID);
					}
				}
			}

			var foundRabatte = new RabattCollection();
			if (myList.Count >= 1)
			{
				foundRabatte = RabattCollection.materialPositionStaffelpreise(myList[0], artikel, artikel.Bezeichnung);
				var myRabatteList = new System.Collections.Generic.List<Rabatt>();
				//trenne zuerst nach Statfelartikel
				foreach (Rabatt rab in foundRabatte.Rabatte)
				{
					if (rab.KalkulationSperre)
					{
						myRabatteList.Add(rab);
					}
				}
				//vergleiche danach den gefundenen Rabatt mit der richtigen Rabattliste,
				//bei Übereinstimmung wird dieser gesperrt und ersetzt
				if (myRabatteList.Count >= 1)
				{
					for (int i = 0; i < richtigeRabattListe.Count; i++)
					{
						foreach (Rabatt rabatt in myRabatteList)
						{
							if (richtigeRabattListe[i].Menge == rabatt.Menge &&
							    richtigeRabattListe[i].ArtikelID == rabatt.ArtikelID && richtigeRabattListe[i].LieferantID == rabatt.LieferantID)
							{
								bool passt = true;
								int maximumPreisListe = richtigeRabattListe[i].MaximalNumberOfPreisliste;
								decimal[] alteRabattPreisliste = richtigeRabattListe[i].Preisliste;
								decimal[] neueRabattPreisliste = rabatt.Preisliste;
								for (int x = 0; x < maximumPreisListe; x++)
								{
									if (!(alteRabattPreisliste[x].Equals(neueRabattPreisliste[x])))
									{
										passt = false;
									}
								}
								if (passt)
								{
									richtigeRabattListe[i].KalkulationSperre = true;
									richtigeRabattListe[i].Save();
									richtigeRabattListe.RemoveAt(i);
									richtigeRabattListe.Insert(i, rabatt);
								}
							}
						}
					}
				}

			}
			else
			{
				return richtigeRabattListe;
			}
			return richtigeRabattListe;

		}

		/// <summary>
		/// OK is enabled when the visible list has a selected row; this checks the selection, not
		/// the radio mark.
		/// </summary>
		private void UpdateButtons()
		{
			OkButton.Enabled = cbPreiseEinzeln.Checked
							   ? rlvRabatte.SelectedItems.Count > 0
							   : rlvLieferanten.SelectedItems.Count > 0;
		}

		/// <summary>
		/// Per-user setting shared by all dialogs of this type; it requires a current user.
		/// </summary>
		public static bool PreiseEinzelnChecked
		{
			get
			{
				return User.Current.GetBoolValue(
					typeof(LieferantenAuswahlDialog),
					"PreiseEinzeln",
					false);
			}
			set
			{
				User.Current.SetBoolValue(
					typeof(LieferantenAuswahlDialog),
					"PreiseEinzeln",
					value);
			}
		}

		/// <summary>
		/// The accept-dialog key clicks OK when it is enabled and is consumed either way. Space,
		/// Down and Up are handled only while the supplier list has focus; all other keys go to the
		/// base class.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.AcceptDialog))
			{
				if (OkButton.Enabled)
				{
					OkButton.Focus();
					OkButton.PerformClick();
				}
				return true;
			}
			if (keyData == Keys.Space || keyData == Keys.Down)
			{
				if (rlvLieferanten.Focused)
				{
					// At the last row, the selection steps back once per row, which wraps it to
					// the top; Up has no such wrap.
					if (!rlvLieferanten.SelectNextItem())
					{
						for (int i = 0; i <= rlvLieferanten.Items.Count - 1; i++)
						{
							rlvLieferanten.SelectPrevItem();
						}
					}
					foreach (ListViewItem item in rlvLieferanten.Items)
						item.ImageIndex = 0;
					// The mark is set only when a row is selected.
					if (rlvLieferanten.SelectedItems.Count > 0)
						rlvLieferanten.SelectedItems[0].ImageIndex = 1;
					return true;
				}
			}
			if (keyData == Keys.Up)
			{
				if (rlvLieferanten.Focused)
				{
					rlvLieferanten.SelectPrevItem();
					foreach (ListViewItem item in rlvLieferanten.Items)
						item.ImageIndex = 0;
					if (rlvLieferanten.SelectedItems.Count > 0)
						rlvLieferanten.SelectedItems[0].ImageIndex = 1;
					return true;
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// In tier mode, returns the Tag of the marked price row; otherwise, a new assignment with
		/// only the marked supplier's ID. Either way, it returns an empty assignment when nothing
		/// is marked.
		/// </summary>
		public LieferantenZuordnung LieferantenZuordnung
		{
			get
			{
				var zuordnung = new LieferantenZuordnung();
				if (cbPreiseEinzeln.Checked)
				{
					if (rlvRabatte.GetMarkedItem() == null || rlvRabatte.GetMarkedItem().Tag == null)
					{
						return zuordnung;
					}
					return (LieferantenZuordnung) (rlvRabatte.GetMarkedItem().Tag);
				}
				else
				{
					if (rlvLieferanten.GetMarkedItem() == null)
					{
						return zuordnung;
					}
					zuordnung.LieferantID = ((Lieferant) rlvLieferanten.GetMarkedItem().Tag).ID;
				}
				return zuordnung;
			}
		}

		public bool FixerLieferant
		{
			get
			{
				return cbFesterLieferant.Checked;
			}
		}
		public bool PreiseEinzeln
		{
			get
			{
				return cbPreiseEinzeln.Checked;
			}
		}

		public ListView Rabatte
		{
			get
			{
				return rlvRabatte;
			}
		}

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
		/// A non-zero RabattID on the marked row means a tier price is chosen, so the option offers
		/// to reuse that price rather than the supplier. The setting is written under GetType(),
		/// which gives the same key as PreiseEinzelnChecked for this exact type.
		/// </summary>
		private void cbPreiseEinzeln_CheckedChanged(object sender, EventArgs e)
		{
			cbFesterLieferant.Text =
				cbPreiseEinzeln.Checked && rlvRabatte.GetMarkedItem() != null &&
				rlvRabatte.GetMarkedItem().Tag != null && ((LieferantenZuordnung) (rlvRabatte.GetMarkedItem().Tag)).RabattID != 0
					? Sprachtools.Translate("Diesen Preis für dasselbe Material in allen Staffeln verwenden")
					: Sprachtools.Translate("Diesen Lieferanten für dasselbe Material in allen Staffeln verwenden");
			User.Current.SetBoolValue(GetType(), "PreiseEinzeln", cbPreiseEinzeln.Checked);
			rlvLieferanten.Visible = !cbPreiseEinzeln.Checked;
			rlvRabatte.Visible = cbPreiseEinzeln.Checked;
			UpdateButtons();
		}

		private void cbFesterLieferant_CheckedChanged(object sender, EventArgs e)
		{
			User.Current.SetBoolValue(GetType(), "FesterLieferant", cbFesterLieferant.Checked);
		}

		/// <summary>
		/// Every price row carries a LieferantenZuordnung in its Tag, so the cast holds; unlike the
		/// checkbox handler, this one looks at the selected row rather than the marked one.
		/// </summary>
		private void rlvRabatte_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (rlvRabatte.SelectedItems.Count > 0)
			{
				var lvi = rlvRabatte.SelectedItems[0];
				cbFesterLieferant.Text =
					((LieferantenZuordnung) lvi.Tag).RabattID != 0
						? Sprachtools.Translate("Diesen Preis für dasselbe Material in allen Staffeln verwenden")
						: Sprachtools.Translate("Diesen Lieferanten für dasselbe Material in allen Staffeln verwenden");
			}
		}

		private bool artikelLieferantenPicker1_ContentChanged_active = true;
		/// <summary>
		/// Puts the dialog's article back into the picker whenever its content changes; the flag
		/// keeps that assignment from triggering the handler again.
		/// </summary>
		private void artikelLieferantenPicker1_ContentChanged(object sender, EventArgs e)
		{
			if (!artikelLieferantenPicker1_ContentChanged_active) return;
			artikelLieferantenPicker1_ContentChanged_active = false;
			artikelLieferantenPicker1.Artikel = artikel;
			artikelLieferantenPicker1_ContentChanged_active = true;
			UpdateButtons();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout; the OK and Cancel positions are overwritten afterwards. Both lists
		/// occupy the same area, and since each SetChildIndex call brings its control to the front,
		/// the price list ends up on top.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			zephirLabel1 = new ZephirLabel();
			rlvLieferanten = new ZephirRadioListView();
			chLieferant = new ColumnHeader();
			zephirLabel2 = new ZephirLabel();
			lMaterialbezeichnung = new ZephirLabel();
			artikelLieferantenPicker1 = new ArtikelMaterialPicker();
			cbFesterLieferant = new ZephirCheckBox();
			cbPreiseEinzeln = new ZephirCheckBox();
			rlvRabatte = new ZephirRadioListView();
			chrLieferant = new ColumnHeader();
			chrMengeEK = new ColumnHeader();
			chrMengePPS = new ColumnHeader();
			chrPro = new ColumnHeader();
			chrPreis = new ColumnHeader();
			chrPreisProPPS = new ColumnHeader();
			chrLieferzeit = new ColumnHeader();
			chrVon = new ColumnHeader();
			chrBis = new ColumnHeader();
			chrBemerkungen = new ColumnHeader();
			chrKatalogartikel = new ColumnHeader();
			buttonPanel.SuspendLayout();
			SuspendLayout();
			// 
			// buAbbrechen
			// 
			buAbbrechen.Location = new Point(429, 8);
			toolTip.SetToolTip(buAbbrechen, "Escape");
			// 
			// buOK
			// 
			buOK.Location = new Point(340, 8);
			toolTip.SetToolTip(buOK, "F2 oder StrgEnter");
			// 
			// buttonPanel
			// 
			buttonPanel.Location = new Point(0, 310);
			buttonPanel.Size = new Size(517, 40);
			// 
			// zephirLabel1
			// 
			zephirLabel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			zephirLabel1.BackColor = Color.White;
			zephirLabel1.BorderStyle = BorderStyle.Fixed3D;
			zephirLabel1.Location = new Point(0, 0);
			zephirLabel1.Name = "zephirLabel1";
			zephirLabel1.Size = new Size(517, 58);
			zephirLabel1.TabIndex = 1006;
			zephirLabel1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// rlvLieferanten
			// 
			rlvLieferanten.AllowColumnReorder = true;
			rlvLieferanten.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			rlvLieferanten.BackColor = SystemColors.Window;
			rlvLieferanten.Columns.AddRange(new ColumnHeader[] { chLieferant });
			rlvLieferanten.ForeColor = SystemColors.ControlText;
			rlvLieferanten.FullRowSelect = true;
			rlvLieferanten.GridLines = true;
			rlvLieferanten.HideSelection = false;
			rlvLieferanten.Location = new Point(0, 84);
			rlvLieferanten.Name = "rlvLieferanten";
			rlvLieferanten.Protected = false;
			rlvLieferanten.Size = new Size(517, 178);
			rlvLieferanten.SpalteAnpassen = true;
			rlvLieferanten.SpaltenGeschützt = new int[1];
			rlvLieferanten.TabIndex = 5;
			rlvLieferanten.UseCompatibleStateImageBehavior = false;
			rlvLieferanten.View = View.Details;
			// 
			// chLieferant
			// 
			chLieferant.Text = "Lieferant";
			chLieferant.Width = 406;
			// 
			// zephirLabel2
			// 
			zephirLabel2.AutoSize = true;
			zephirLabel2.BackColor = Color.White;
			zephirLabel2.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
			zephirLabel2.Location = new Point(12, 9);
			zephirLabel2.Name = "zephirLabel2";
			zephirLabel2.Size = new Size(212, 15);
			zephirLabel2.TabIndex = 1008;
			zephirLabel2.Text = "Lieferantenauswahl für das Material";
			zephirLabel2.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lMaterialbezeichnung
			// 
			lMaterialbezeichnung.BackColor = Color.White;
			lMaterialbezeichnung.Location = new Point(12, 33);
			lMaterialbezeichnung.Name = "lMaterialbezeichnung";
			lMaterialbezeichnung.Size = new Size(391, 13);
			lMaterialbezeichnung.TabIndex = 1009;
			lMaterialbezeichnung.Text = "zephirLabel3";
			lMaterialbezeichnung.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// artikelLieferantenPicker1
			// 
			artikelLieferantenPicker1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			artikelLieferantenPicker1.Artikel = null;
			artikelLieferantenPicker1.ArtikelNummer = "";
			artikelLieferantenPicker1.ArtikelValidieren = true;
			artikelLieferantenPicker1.Location = new Point(0, 61);
			artikelLieferantenPicker1.Name = "artikelLieferantenPicker1";
			artikelLieferantenPicker1.Size = new Size(517, 21);
			artikelLieferantenPicker1.TabIndex = 1011;
			artikelLieferantenPicker1.ContentChanged += artikelLieferantenPicker1_ContentChanged;
			// 
			// cbFesterLieferant
			// 
			cbFesterLieferant.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			cbFesterLieferant.Checked = true;
			cbFesterLieferant.CheckState = CheckState.Checked;
			cbFesterLieferant.Location = new Point(3, 289);
			cbFesterLieferant.Name = "cbFesterLieferant";
			cbFesterLieferant.Size = new Size(405, 19);
			cbFesterLieferant.TabIndex = 1010;
			cbFesterLieferant.Text = "Diesen Lieferanten für dasselbe Material in allen Staffeln verwenden";
			cbFesterLieferant.UseVisualStyleBackColor = true;
			// 
			// cbPreiseEinzeln
			// 
			cbPreiseEinzeln.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			cbPreiseEinzeln.Location = new Point(3, 267);
			cbPreiseEinzeln.Name = "cbPreiseEinzeln";
			cbPreiseEinzeln.Size = new Size(162, 19);
			cbPreiseEinzeln.TabIndex = 1012;
			cbPreiseEinzeln.Text = "Staffelpreise auflisten";
			cbPreiseEinzeln.UseVisualStyleBackColor = true;
			// 
			// rlvRabatte
			// 
			rlvRabatte.AllowColumnReorder = true;
			rlvRabatte.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			rlvRabatte.BackColor = SystemColors.Window;
			rlvRabatte.Columns.AddRange(new ColumnHeader[] {
				chrLieferant,
				chrMengeEK,
				chrMengePPS,
				chrPro,
				chrPreis,
				chrPreisProPPS,
				chrLieferzeit,
				chrVon,
				chrBis,
				chrBemerkungen,
				chrKatalogartikel});
			rlvRabatte.ForeColor = SystemColors.ControlText;
			rlvRabatte.FullRowSelect = true;
			rlvRabatte.GridLines = true;
			rlvRabatte.HideSelection = false;
			rlvRabatte.Location = new Point(0, 84);
			rlvRabatte.Name = "rlvRabatte";
			rlvRabatte.Protected = false;
			rlvRabatte.Size = new Size(517, 178);
			rlvRabatte.SpalteAnpassen = true;
			rlvRabatte.SpaltenGeschützt = new int[11];
			rlvRabatte.TabIndex = 1013;
			rlvRabatte.UseCompatibleStateImageBehavior = false;
			rlvRabatte.View = View.Details;
			// 
			// chrLieferant
			// 
			chrLieferant.Text = "Lieferant";
			chrLieferant.Width = 96;
			// 
			// chrMengeEK
			// 
			chrMengeEK.Text = "Menge (EK)";
			chrMengeEK.TextAlign = HorizontalAlignment.Right;
			chrMengeEK.Width = 75;
			// 
			// chrMengePPS
			// 
			chrMengePPS.Text = "Menge (PPS)";
			chrMengePPS.TextAlign = HorizontalAlignment.Right;
			chrMengePPS.Width = 102;
			// 
			// chrPro
			// 
			chrPro.Text = "Preis pro";
			// 
			// chrPreis
			// 
			chrPreis.Text = "Preis bzw. Rabatt";
			chrPreis.TextAlign = HorizontalAlignment.Right;
			chrPreis.Width = 116;
			// 
			// chrPreisProPPS
			// 
			chrPreisProPPS.Text = "Preis PPS-Eh.";
			chrPreisProPPS.TextAlign = HorizontalAlignment.Right;
			chrPreisProPPS.Width = 116;
			// 
			// chrLieferzeit
			// 
			chrLieferzeit.Text = "Lieferzeit";
			chrLieferzeit.TextAlign = HorizontalAlignment.Right;
			chrLieferzeit.Width = 126;
			// 
			// chrVon
			// 
			chrVon.Text = "gilt ab";
			chrVon.Width = 78;
			// 
			// chrBis
			// 
			chrBis.Text = "gilt bis";
			chrBis.Width = 90;
			// 
			// chrBemerkungen
			// 
			chrBemerkungen.Text = "Bemerkungen";
			chrBemerkungen.Width = 197;
			// 
			// chrKatalogartikel
			// 
			chrKatalogartikel.Text = "Katalogartikel";
			chrKatalogartikel.Width = 200;
			// 
			// LieferantenAuswahlDialog
			// 
			AutoScaleDimensions = new SizeF(7F, 15F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(517, 350);
			Controls.Add(rlvRabatte);
			Controls.Add(cbPreiseEinzeln);
			Controls.Add(cbFesterLieferant);
			Controls.Add(artikelLieferantenPicker1);
			Controls.Add(lMaterialbezeichnung);
			Controls.Add(zephirLabel2);
			Controls.Add(zephirLabel1);
			Controls.Add(rlvLieferanten);
			FormBorderStyle = FormBorderStyle.Sizable;
			MinimumSize = new Size(533, 388);
			Name = "LieferantenAuswahlDialog";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Lieferantenauswahl";
			Controls.SetChildIndex(buttonPanel, 0);
			Controls.SetChildIndex(rlvLieferanten, 0);
			Controls.SetChildIndex(zephirLabel1, 0);
			Controls.SetChildIndex(zephirLabel2, 0);
			Controls.SetChildIndex(lMaterialbezeichnung, 0);
			Controls.SetChildIndex(artikelLieferantenPicker1, 0);
			Controls.SetChildIndex(cbFesterLieferant, 0);
			Controls.SetChildIndex(cbPreiseEinzeln, 0);
			Controls.SetChildIndex(rlvRabatte, 0);
			buttonPanel.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Sets the picker's number and description boxes to Protected, so it only shows the
		/// dialog's article.
		/// </summary>
		private class ArtikelMaterialPicker : ArtikelPicker
		{
			public ArtikelMaterialPicker()
			{
				tbNummer.Protected = true;
				tbBezeichnung.Protected = true;
			}
		}
	}
}
