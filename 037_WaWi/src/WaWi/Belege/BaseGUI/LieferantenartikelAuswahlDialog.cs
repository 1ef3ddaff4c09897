/*
 * Edits a document position backed by a supplier catalog entry (Lieferantenkatalog). When the user
 * picks an entry in ucLieferantenartikel, the selection handler copies its texts, unit, tax key,
 * currency, prices, stock place and consignment flags into the position and the dialog's controls.
 * The constructor sets loading while it assigns the initial entry, so the handler then only
 * refreshes the withholding tax key and leaves the stored position data alone. Unit changes
 * rescale the unit price between purchase and sales unit, and UpdateControls recomputes the status
 * line and the unit lock after each change. On OK, a newly chosen entry without a master variant
 * can be turned into a master article in one transaction, and a discount is refused when the
 * master article forbids position discounts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Steuerschlüssel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WährungsModul;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Inherits the shared position controls and state (pos, beleg, loading, tbMenge, ucLagerPicker
	/// and others) from BaseAuswahlDialog and adds only the catalog picker, the master article
	/// number box and the two consignment check boxes.
	/// </summary>
	public class LieferantenartikelAuswahlDialog : BaseAuswahlDialog
	{
		/// <summary>
		/// Set by the selection handler only once loading is over. OnClosing asks about creating a
		/// master article only when this is true, so the entry shown at start never triggers that
		/// question.
		/// </summary>
		private bool andererLieferantenartikelAusgewählt;

		/// <summary>
		/// Public so the caller can see that the selection handler switched the document's currency
		/// to the entry's currency. That happens only while the document has no positions.
		/// </summary>
		public bool BelegwährungWurdeVerändert;

		/// <summary>
		/// Copy of the constructor argument, assigned after the initial entry is set.
		/// Artikeldatenladen reads it to choose between the revenue and the cost account.
		/// </summary>
		private bool istVerkaufsbelegeAufrufer;

		/// <summary>
		/// True when at least one consignment license exists. Without it the consignment boxes stay
		/// hidden, and the check box handlers store false in both position flags.
		/// </summary>
		private bool konsigationEnabled;

		/// <summary>
		/// Default for the purchase consignment box. It is set only with a license and a caller
		/// that is not a sales document, and it is OR-ed with the entry's own flag on purchase
		/// documents.
		/// </summary>
		private bool einkaufskonsignationbeleg;

		/// <summary>
		/// Default for the sales consignment box. It is set only with a license and a sales caller,
		/// and it is OR-ed with the entry's own flag on sales documents.
		/// </summary>
		private bool verkaufskonsignationbeleg;

		/// <summary>
		/// Records whether the unit price currently refers to the sales unit, so
		/// ucEinheitenPicker_ContentChanged converts the price once per direction and not on every
		/// change. It starts from the position's stored flag.
		/// </summary>
		private bool letzteEinheitVerkaufseinheit;

		/// <summary>
		/// Chaotic stock setting, read once in the constructor. When true, delivery notes for
		/// non-consignment articles get the chaotic default place in Artikeldatenladen.
		/// </summary>
		private bool manuelleLagerwahl;

		private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung zephirEinr = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();

		private IContainer components;

		private Artikel.Lieferantenkatalog.LieferantenartikelPicker ucLieferantenartikel;

		private ZephirTextBox ztbStammArtNr;

		private ZephirLabel lStammartikelNummer;

		private ZephirCheckBox cbVerkaufKonsignation;

		private ZephirCheckBox cbEinkaufKonsignation;

		/// <summary>
		/// Makes the base dialog use the catalog picker as its article picker, for example for
		/// Picker.Focus in KeyWasPressed.
		/// </summary>
		protected override WindowsControlLibrary.Base.BasePicker Picker => ucLieferantenartikel;

		/// <summary>
		/// Overload that takes the state argument after the flags and only reorders the arguments
		/// for the main constructor.
		/// </summary>
		public LieferantenartikelAuswahlDialog(IArtikelPosition Pos, bool Isnew, bool IstVerkaufsbelegeAufrufer, decimal Kurs, bool Konsignation, BelegEditFormularBase.VorundZurückzuStände Zustand, bool GaebMöglich)
			: this(Pos, Isnew, Zustand, IstVerkaufsbelegeAufrufer, Kurs, Konsignation, GaebMöglich)
		{
		}

		public LieferantenartikelAuswahlDialog(IArtikelPosition Pos, bool Isnew, BelegEditFormularBase.VorundZurückzuStände Zustand, bool IstVerkaufsbelegeAufrufer, decimal Kurs, bool Konsignation, bool GaebMöglich)
			: base(Pos, Isnew, Zustand, IstVerkaufsbelegeAufrufer, Kurs, GaebMöglich)
		{
			InitializeComponent();
			// Without a current user, construction ends after the layout is built and no position
			// data is loaded.
			if (User.Current == null)
			{
				return;
			}
			ucEinheitenPicker.LagerModus = false;
			konsigationEnabled = CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Konsignation) > 0;
			base.ContextMenu = null;
			// The document's consignment flag becomes the sales or the purchase default, depending
			// on the caller, so at most one of the two is set.
			if (konsigationEnabled)
			{
				if (IstVerkaufsbelegeAufrufer)
				{
					verkaufskonsignationbeleg = Konsignation;
				}
				else
				{
					einkaufskonsignationbeleg = Konsignation;
				}
			}
			letzteEinheitVerkaufseinheit = Pos.bVerkaufseinheitAusgewählt;
			manuelleLagerwahl = WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().ChaotischeLagerführung;
			Init();
			// Positions with a follow-up position, positions of non-main documents and documents
			// with protected invoice values cannot change their catalog entry.
			if (Pos.HatFolgeposition || !BelegTypen.IsHauptbeleg(Pos.Beleg.BelegTyp) || Pos.Beleg.FakturawerteGeschützt)
			{
				ucLieferantenartikel.Protected = true;
			}
			if (Pos.Beleg.Geschäftspartner is Lieferant)
			{
				ucLieferantenartikel.Lieferant = (Lieferant)Pos.Beleg.Geschäftspartner;
			}
			// While loading is true, the selection handler raised by assigning Lieferantenartikel
			// below returns right after the withholding tax key, so the position's stored prices
			// and texts stay unchanged.
			loading = true;
			cbVerkaufKonsignation.Protected = cbSkontierbar.Protected;
			cbEinkaufKonsignation.Protected = cbSkontierbar.Protected;
			// For follow-up article positions both boxes are locked, even when the skonto box is
			// editable.
			if (Pos is FolgeArtikelPosition)
			{
				cbVerkaufKonsignation.Protected = (cbEinkaufKonsignation.Protected = true);
			}
			// The boxes stay hidden until the selection handler sees a licensed setup and an entry
			// with a linked article.
			cbVerkaufKonsignation.Visible = (cbEinkaufKonsignation.Visible = false);
			ucLieferantenartikel.Lieferantenartikel = Pos.Lieferantenartikel;
			ucLieferantenartikel.AllowUngültigeArtikelnummer = true;
			CobEinheitFestlegen(ucLieferantenartikel.Protected);
			// Shows the position's own article number unless that number is empty or "*" and a
			// master article exists. In that case the master article's number is shown instead.
			ucLieferantenartikel.ArtikelNummer = (((Pos.ArtikelNummer != "" && Pos.ArtikelNummer != "*") || Pos.Artikel == null) ? Pos.ArtikelNummer : Pos.Artikel.Artikelnummer);
			loading = false;
			istVerkaufsbelegeAufrufer = IstVerkaufsbelegeAufrufer;
			AfterInit();
			// The stock picker is filled from the entry's article when there is an entry,
			// otherwise from the position's master article.
			if (Pos.Lieferantenartikel != null || Pos.Artikel != null)
			{
				UpdateLagerPicker((pos.Lieferantenartikel != null) ? Pos.Lieferantenartikel.Artikel : pos.Artikel);
				if (Pos.Artikel != null)
				{
					ztbStammArtNr.Text = Pos.Artikel.Artikelnummer;
				}
			}
			// UpdateControls runs after AfterInit, so the lock state and the status text reflect
			// the fully loaded position.
			UpdateControls();
			TestAufNegativenRohertrag();
			// The configurator button, picture, direct article partner and condition loading all
			// follow GaebMöglich. The button itself stays protected in every case.
			buKonfigurator.Visible = GaebMöglich;
			buKonfigurator.Protected = true;
			pictureHolder.Visible = GaebMöglich;
			ucGeschäftspartnerDirektartikel.Visible = GaebMöglich;
			lGeschäftspartner.Visible = GaebMöglich;
			KonditionenLadenMöglich = GaebMöglich;
			KonditionsartikelAusgewählt = true;
			ucEinheitenPicker.ProtectedSperreSetzen(IsProtected);
			labelRabatt.Text = Sprachtools.Translate("Rabatt");
		}

		/// <summary>
		/// Prepares the unit dialog. Sales callers get only a sales unit, and purchase callers get
		/// both units when the master article's purchase and sales units differ, otherwise only the
		/// purchase unit. The sales unit comes from the master article when the entry is linked,
		/// else from the entry, else from the current picker unit.
		/// </summary>
		protected override void ucEinheitenPicker_Suchen2_Extended(object sender, ArtikelEinheitenDlg AEDlg)
		{
			Lieferantenkatalog lieferantenkatalog = ucLieferantenartikel.Lieferantenartikel;
			BasisArtikel basisArtikel = null;
			if (lieferantenkatalog != null && lieferantenkatalog.StammartikelID != 0)
			{
				basisArtikel = global::WaWi.Artikel.Artikelstamm.Artikel.Load(lieferantenkatalog.StammartikelID).BasisArtikel;
			}
			if (IstVerkaufsbelegeAufrufer)
			{
				AEDlg.EkEinheit = null;
				AEDlg.VkEinheit = ((lieferantenkatalog == null) ? ucEinheitenPicker.WaWiEinheit.Einheit : ((basisArtikel == null) ? lieferantenkatalog.WaWiEinheit.Einheit : basisArtikel.VkEinheit.Einheit));
			}
			else if (basisArtikel != null && basisArtikel.EkEinheitID != basisArtikel.VkEinheit.ID)
			{
				AEDlg.EkEinheit = basisArtikel.EkEinheit.Einheit;
				AEDlg.VkEinheit = basisArtikel.VkEinheit.Einheit;
			}
			else
			{
				AEDlg.EkEinheit = ((lieferantenkatalog == null) ? ucEinheitenPicker.WaWiEinheit.Einheit : lieferantenkatalog.WaWiEinheit.Einheit);
				AEDlg.VkEinheit = null;
			}
			AEDlg.Protected = false;
		}

		/// <summary>
		/// Copies master article defaults into the position controls. Cost center, cost unit and
		/// accounts are overwritten only when the article defines them, so existing values survive
		/// otherwise.
		/// </summary>
		private void Artikeldatenladen(global::WaWi.Artikel.Artikelstamm.Artikel Artikel)
		{
			BasisArtikel basisArtikel = Artikel.BasisArtikel;
			if (basisArtikel.Kostenstelle != null)
			{
				ucKostenstelle.Kostenstelle = basisArtikel.Kostenstelle;
			}
			if (basisArtikel.Kostenträger != null)
			{
				ucKostenträger.Kostenstelle = basisArtikel.Kostenträger;
			}
			if (istVerkaufsbelegeAufrufer)
			{
				if (basisArtikel.Erlöskonto != null)
				{
					ucSachkonto.Konto = basisArtikel.Erlöskonto;
				}
			}
			else if (basisArtikel.Kostenkonto != null)
			{
				ucSachkonto.Konto = basisArtikel.Kostenkonto;
			}
			// The collective account is set only when the Colombian chart of accounts is
			// configured. It picks the purchase or the sales collective account by document type.
			if (fibuParam.SKRKolumbienEingestellt)
			{
				ucSammelkonto.Konto = (BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp) ? basisArtikel.SammelkontoEK : basisArtikel.SammelkontoVK);
			}
			// Stock place priority: the chaotic default place for delivery notes of
			// non-consignment articles, then the article's default area, then the standard stock.
			// The setting is reloaded before the standard stock is read.
			if (manuelleLagerwahl && (belegTyp == BelegTyp.Lieferschein || belegTyp == BelegTyp.Lieferschein_Kunde || belegTyp == BelegTyp.Lieferschein_ohne_Auftrag) && !Artikel.EinkaufKonsignation && !Artikel.VerkaufKonsignation)
			{
				ucLagerPicker.Lagerplatz = LagerManager.GetChaotischesLagerDefaultPlatz();
			}
			else if (basisArtikel.DefaultLager != null)
			{
				ucLagerPicker.LagerBereich = basisArtikel.DefaultLager.LagerBereich;
			}
			else
			{
				LagerEinrichtung.GetEinrichtung().Reload();
				ucLagerPicker.Lagerplatz = LagerEinrichtung.GetEinrichtung().Standardlager;
			}
			// A non-empty invoice note is shown modally over the main window before the texts are
			// copied.
			if (Artikel.BasisArtikel.Fakturahinweis != "")
			{
				using (EventLogWindow eventLogWindow = new EventLogWindow(basisArtikel.Fakturahinweis, Sprachtools.Translate("Fakturahinweis")))
				{
					eventLogWindow.ShowDialog(ZephirBaseForm4.MainWindow);
				}
			}
			// Short and long texts are taken in the language of the current client.
			int sprachID = user.Mandant.SprachID;
			KurzTextGeändert(basisArtikel.KurzBeschreibung[sprachID]);
			LangTextGeändert(basisArtikel.LangBeschreibung[sprachID]);
			cbSkontierbar.Checked = basisArtikel.Skonto;
			cbEinkauf.Checked = true;
		}

		protected override string ArtikelPickerLabel()
		{
			return Sprachtools.Translate("Art.-Kat.");
		}

		/// <summary>
		/// Enter-key navigation: from the picker to quantity, from the first description to
		/// quantity when OK is enabled (else back to the picker), from quantity to unit price, and
		/// from unit price six tab steps on. Returning true marks the key as handled; false leaves
		/// it to the default handling.
		/// </summary>
		protected override bool KeyWasPressed()
		{
			if (ucLieferantenartikel.ContainsFocus)
			{
				tbMenge.Focus();
				return true;
			}
			if (tbBez1.Focused)
			{
				if (buOK.Enabled)
				{
					tbMenge.Focus();
				}
				else
				{
					Picker.Focus();
				}
				return true;
			}
			if (tbMenge.Focused)
			{
				tbEinzelpreis.Focus();
				return true;
			}
			if (tbEinzelpreis.Focused)
			{
				SendKeys.Send("{tab}{tab}{tab}{tab}{tab}{tab}");
				return true;
			}
			return false;
		}

		protected override void PreisProAktualisieren()
		{
			Lieferantenkatalog lieferantenkatalog = ucLieferantenartikel.Lieferantenartikel;
			// Purchase documents take the entry's price quantity; sales documents and positions
			// without an entry price per single unit.
			pos.MengeProPreis = ((lieferantenkatalog == null || BelegTypen.IsVerkaufbeleg(beleg.BelegTyp)) ? decimal.One : lieferantenkatalog.MengeProPreis);
			if (VerkaufseinheitAusgewählt() && !pos.bLieferantenartikelMitBasisartikelVerkauf)
			{
				StatusTextVerkaufseinheitAusgewählt();
				return;
			}
			// A price quantity other than one is only possible with a catalog entry, so the entry
			// read for the unit name is non-null here. For example, a price quantity of 100 shows
			// "100.00" followed by the entry's unit.
			StatusText = ((pos.MengeProPreis != 1) ? (StatusText = Sprachtools.Translate("Einzelpreis pro {0} {1}", pos.MengeProPreis.ToString("n2"), ucLieferantenartikel.Lieferantenartikel.WaWiEinheit.Bezeichnung)) : "");
		}

		/// <summary>
		/// Creates a master article from the position's catalog entry. In one transaction it sets
		/// descriptions from the text boxes and the manual purchase price from the unit price
		/// (purchase) or the cost price (sales). Sales documents also write the unit price into the
		/// first six price lists. It then saves the master, links the entry and the position to its
		/// default variant and commits.
		/// </summary>
		private void StammartikelAnlegen()
		{
			BasisArtikel basisArtikel = null;
			try
			{
				basisArtikel = pos.Lieferantenartikel.StammartikelAnlegen();
				if (basisArtikel != null)
				{
					User.Current.Datenbankverbindung.BeginTransaction();
					basisArtikel.DefaultVariante.Bezeichnung = tbBez1.Text;
					basisArtikel.DefaultVariante.Beschreibung = tbBez2.Text;
					if (BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp))
					{
						basisArtikel.DefaultVariante.EKPmanuell = pos.Beleg.WertEingeben(tbEinzelpreis.Value, pos.Beleg.NksPreise);
					}
					else
					{
						basisArtikel.DefaultVariante.EKPmanuell = pos.Beleg.WertEingeben(tbSelbstkostenPreis.Value, pos.Beleg.NksPreise);
						for (int i = 0; i < 6; i++)
						{
							basisArtikel.DefaultVariante.PreisListe[i] = pos.Beleg.WertEingeben(tbEinzelpreis.Value, pos.Beleg.NksPreise);
						}
					}
					basisArtikel.Save();
					basisArtikel.LeaveEditmode();
					pos.Lieferantenartikel.QueryEditmode();
					pos.Lieferantenartikel.Artikel = basisArtikel.DefaultVariante;
					pos.Artikel = basisArtikel.DefaultVariante;
					pos.Lieferantenartikel.Save();
					pos.Lieferantenartikel.LeaveEditmode();
					User.Current.Datenbankverbindung.Commit();
				}
			}
			catch (ApplicationException ex)
			{
				// An ApplicationException rolls back, unlinks the article from the entry and the
				// position, and shows a notification, so the close continues without a master
				// article.
				basisArtikel?.LeaveEditmode();
				User.Current.Datenbankverbindung.Rollback();
				pos.Lieferantenartikel.Artikel = null;
				pos.Artikel = null;
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Anlegen des Artikels"));
			}
			catch (Exception)
			{
				// Any other exception rolls back only when a master article was returned, because
				// only then was the transaction begun, and is then rethrown.
				if (basisArtikel != null)
				{
					User.Current.Datenbankverbindung.Rollback();
				}
				throw;
			}
		}

		/// <summary>
		/// Status text for quantities entered in sales units. It converts the quantity back to
		/// purchase units by dividing by the purchase-to-stock factor and shows the matching
		/// purchase-unit price. Example: quantity 12 with factor 6 shows "=&gt; 2" plus the
		/// purchase unit, and a unit price of 1.50 becomes 9.00 per purchase unit.
		/// </summary>
		private void StatusTextVerkaufseinheitAusgewählt()
		{
			decimal num = ((pos.Lieferantenartikel == null) ? pos.EinheitUmrechnungsFaktorZurBerechnung : pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung);
			// Rounded to the configured quantity decimals, and shown with at most four decimals.
			decimal d = FMath.Round(tbMenge.Value / num, einrichtung.MengenangabenNKS);
			if (pos.MengeProPreis != decimal.One)
			{
				StatusText = string.Format(Sprachtools.Translate("=> {0} {1} (EzP: {2} {3} / {4} {5})", d.ToString("#,##0.####"), ((pos.Lieferantenartikel == null) ? pos.BasisArtikel.EkEinheit : pos.Lieferantenartikel.WaWiEinheit).Bezeichnung, FMath.Round(tbEinzelpreis.Value * pos.MengeProPreis * pos.EinheitUmrechnungsFaktorZurBerechnung, beleg.NksPreise), laWährung.Text, Format.AnzeigeMax4NKS(pos.MengeProPreis), (pos.Lieferantenartikel == null) ? pos.BasisArtikel.EkEinheit.Bezeichnung : pos.Lieferantenartikel.WaWiEinheit.Bezeichnung));
			}
			else
			{
				StatusText = string.Format(Sprachtools.Translate("=> {0} {1} (EzP: {2} {3})", d.ToString("#,##0.####"), ((pos.Lieferantenartikel == null) ? pos.BasisArtikel.EkEinheit : pos.Lieferantenartikel.WaWiEinheit).Bezeichnung, FMath.Round(tbEinzelpreis.Value * num, beleg.NksPreise), laWährung.Text));
			}
		}

		private void UpdateControls()
		{
			// The object tab is editable only when the position handles objects and the dialog is
			// not protected.
			ZephirDialogHelper.SetEditable(tabPageObjekte, PositionsToolkit.HatObjektbehandlung(pos) && !IsProtected);
			ucEinheitenPicker.ProtectedSperreSetzen(CobEinheitSperren);
			if (VerkaufseinheitAusgewählt() && !pos.bLieferantenartikelMitBasisartikelVerkauf)
			{
				StatusTextVerkaufseinheitAusgewählt();
			}
			else if (pos.MengeProPreis != decimal.One && ucLieferantenartikel.Lieferantenartikel != null)
			{
				StatusText = Sprachtools.Translate("Einzelpreis pro {0} {1}", pos.MengeProPreis.ToString("n2"), ucLieferantenartikel.Lieferantenartikel.WaWiEinheit.Bezeichnung);
			}
			else
			{
				StatusText = "";
			}
			// Protected invoice values always lock the unit picker. Otherwise, with differing
			// purchase and sales units it follows CobEinheitSperren. With equal units it is also
			// locked once the catalog picker is protected or some quantity has already been called
			// off.
			ucEinheitenPicker.Protected = (pos.bEkVkEinheitenUnterschiedlich ? CobEinheitSperren : ((!ucLieferantenartikel.Protected && (pos == null || pos.AbgerufeneMenge == 0m)) ? CobEinheitSperren : true)) || beleg.FakturawerteGeschützt;
		}

		/// <summary>
		/// True when an entry is selected and either the picker shows the linked article's sales
		/// unit while the units differ, or the position sells the entry together with its master
		/// article. Without a linked article, -1 is used as the comparison value.
		/// </summary>
		public bool VerkaufseinheitAusgewählt()
		{
			Lieferantenkatalog lieferantenartikel = ucLieferantenartikel.Lieferantenartikel;
			if (lieferantenartikel == null)
			{
				return false;
			}
			global::WaWi.Artikel.Artikelstamm.Artikel artikel = lieferantenartikel.Artikel;
			if (pos.bEkVkEinheitenUnterschiedlich && ucEinheitenPicker.WaWiEinheit.ID == ((artikel == null) ? (-1) : artikel.BasisArtikel.VkEinheit.ID))
			{
				return true;
			}
			return pos.bLieferantenartikelMitBasisartikelVerkauf;
		}

		/// <summary>
		/// Keeps the allowed stock types in step with the box. For positions whose entry has a
		/// linked article, it then stores the flag (false without a license) and sets the stock
		/// place. Customer consignment stock is used for sales consignment on sales callers and
		/// supplier consignment stock for purchase consignment, both with the picker disabled.
		/// Otherwise the document default, or the chaotic default place on delivery notes, is used
		/// with the picker enabled.
		/// </summary>
		private void cbEinkaufKonsignation_CheckedChanged(object sender, EventArgs e)
		{
			if (!ucLagerPicker.ZulässigeLagerTypen.Contains(LagerTyp.Lieferantenkonsignationslager) && cbEinkaufKonsignation.Checked)
			{
				ucLagerPicker.ZulässigeLagerTypen.Add(LagerTyp.Lieferantenkonsignationslager);
			}
			else if (ucLagerPicker.ZulässigeLagerTypen.Contains(LagerTyp.Lieferantenkonsignationslager) && !cbEinkaufKonsignation.Checked)
			{
				ucLagerPicker.ZulässigeLagerTypen.Remove(LagerTyp.Lieferantenkonsignationslager);
			}
			if (pos == null || pos.Lieferantenartikel?.Artikel == null)
			{
				return;
			}
			pos.EinkaufKonsignation = konsigationEnabled && cbEinkaufKonsignation.Checked;
			if (pos.VerkaufKonsignation || pos.EinkaufKonsignation)
			{
				if (IstVerkaufsbelegeAufrufer && pos.VerkaufKonsignation)
				{
					// Sales consignment takes precedence over purchase consignment when both are
					// set on a sales caller.
					ucLagerPicker.Lagerplatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
					ucLagerPicker.Enabled = false;
				}
				else if (pos.EinkaufKonsignation)
				{
					ucLagerPicker.Lagerplatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
					ucLagerPicker.Enabled = false;
				}
				else
				{
					// Reached when only the sales flag is set but the caller is not a sales
					// document.
					ucLagerPicker.Lagerplatz = pos.Beleg.DefaultLagerplatz;
					ucLagerPicker.Enabled = true;
				}
			}
			else
			{
				ucLagerPicker.Lagerplatz = ((WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().ChaotischeLagerführung && (beleg.BelegTyp == BelegTyp.Lieferschein || beleg.BelegTyp == BelegTyp.Lieferschein_Kunde || beleg.BelegTyp == BelegTyp.Lieferschein_ohne_Auftrag)) ? LagerManager.GetChaotischesLagerDefaultPlatz() : pos.Beleg.DefaultLagerplatz);
				ucLagerPicker.Enabled = true;
			}
		}

		/// <summary>
		/// Mirrors the purchase handler for the customer consignment type. The type is added only
		/// for sales callers but removed whenever the box is cleared.
		/// </summary>
		private void cbVerkaufKonsignation_CheckedChanged(object sender, EventArgs e)
		{
			if (!ucLagerPicker.ZulässigeLagerTypen.Contains(LagerTyp.Kundenkonsignationslager) && cbVerkaufKonsignation.Checked && IstVerkaufsbelegeAufrufer)
			{
				ucLagerPicker.ZulässigeLagerTypen.Add(LagerTyp.Kundenkonsignationslager);
			}
			else if (ucLagerPicker.ZulässigeLagerTypen.Contains(LagerTyp.Kundenkonsignationslager) && !cbVerkaufKonsignation.Checked)
			{
				ucLagerPicker.ZulässigeLagerTypen.Remove(LagerTyp.Kundenkonsignationslager);
			}
			if (pos == null || pos.Lieferantenartikel?.Artikel == null)
			{
				return;
			}
			pos.VerkaufKonsignation = konsigationEnabled && cbVerkaufKonsignation.Checked;
			if (pos.VerkaufKonsignation || pos.EinkaufKonsignation)
			{
				if (IstVerkaufsbelegeAufrufer && pos.VerkaufKonsignation)
				{
					ucLagerPicker.Lagerplatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
					ucLagerPicker.Enabled = false;
				}
				else if (pos.EinkaufKonsignation)
				{
					ucLagerPicker.Lagerplatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
					ucLagerPicker.Enabled = false;
				}
				else
				{
					ucLagerPicker.Lagerplatz = pos.Beleg.DefaultLagerplatz;
					ucLagerPicker.Enabled = true;
				}
			}
			else
			{
				ucLagerPicker.Lagerplatz = ((WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().ChaotischeLagerführung && (beleg.BelegTyp == BelegTyp.Lieferschein || beleg.BelegTyp == BelegTyp.Lieferschein_Kunde || beleg.BelegTyp == BelegTyp.Lieferschein_ohne_Auftrag)) ? LagerManager.GetChaotischesLagerDefaultPlatz() : pos.Beleg.DefaultLagerplatz);
				ucLagerPicker.Enabled = true;
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Runs only for OK on basis article positions. The creation question defaults to No.
			if (base.DialogResult == DialogResult.OK && pos is BasisArtikelPosition)
			{
				if (andererLieferantenartikelAusgewählt && ucLieferantenartikel.Lieferantenartikel != null && !DatensatzToolkit.IsValidID(ucLieferantenartikel.Lieferantenartikel.VariantenID) && MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen Lieferantenartikel in Ihren Artikelstamm aufnehmen?"), Sprachtools.Translate("Stammartikel anlegen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					StammartikelAnlegen();
				}
				// Checked after the optional creation, so a master article just created is
				// included. Cancelling the close moves focus to the total price on the first tab.
				if (pos.Artikel != null && pos.Artikel.BasisArtikel != null && !pos.Artikel.BasisArtikel.PositionsRabatt && tbRabatt.Value != decimal.Zero)
				{
					e.Cancel = true;
					ZephirEvents.Notification(Sprachtools.Translate("Für den Stammartikel ist kein Rabatt zulässig,\rkorrigieren Sie bitte den Gesamtpreis."));
					tabControl.SelectedTab = tabPageAllgemein;
					base.ActiveControl = tbGesamtpreis;
					return;
				}
			}
			base.OnClosing(e);
		}

		private void tbMenge_ContentChanged(object sender, EventArgs e)
		{
			UpdateControls();
		}

		/// <summary>
		/// Acts only when purchase and sales units differ and the picker unit is not already the
		/// position's unit. During loading only UpdateControls runs. Switching back to the purchase
		/// unit multiplies the price by price quantity and factor, and switching to the sales unit
		/// divides it. Example: 2.00 per piece, price quantity 1, factor 6 gives 12.00, and back
		/// 12.00 / 1 / 6 = 2.00.
		/// </summary>
		private void ucEinheitenPicker_ContentChanged(object sender, EventArgs e)
		{
			if (!pos.bEkVkEinheitenUnterschiedlich || ucEinheitenPicker.WaWiEinheit.ID == pos.WaWiEinheit.ID)
			{
				return;
			}
			if (!loading)
			{
				pos.WaWiEinheit = ucEinheitenPicker.WaWiEinheit;
				decimal num = ((pos.Lieferantenartikel == null) ? pos.EinheitUmrechnungsFaktorZurBerechnung : pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung);
				decimal num2 = ((pos.Lieferantenartikel == null) ? pos.EinheitUmrechnungsFaktorZurAnzeige : pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung);
				if (pos.Lieferantenartikel != null || pos.BasisArtikel != null)
				{
					int iD = ucEinheitenPicker.WaWiEinheit.ID;
					if (iD == ((pos.Lieferantenartikel == null) ? pos.BasisArtikel.EkEinheit : pos.Lieferantenartikel.WaWiEinheit).ID && letzteEinheitVerkaufseinheit)
					{
						tbEinzelpreis.Value = FMath.Round(tbEinzelpreis.Value * pos.MengeProPreis * num2, beleg.NksPreise);
						letzteEinheitVerkaufseinheit = false;
					}
					else if (iD == pos.BasisArtikel.VkEinheit.ID && !letzteEinheitVerkaufseinheit)
					{
						tbEinzelpreis.Value = FMath.Round(tbEinzelpreis.Value / pos.MengeProPreis / num, beleg.NksPreise);
						letzteEinheitVerkaufseinheit = true;
					}
				}
			}
			UpdateControls();
		}

		private void ucLieferantenartikel_AuswahlGeändert(object sender, EventArgs e)
		{
			if (User.Current == null)
			{
				return;
			}
			// Restores the boxes from the position's flags before the entry's own defaults are
			// applied further down.
			if (konsigationEnabled && ucLieferantenartikel.Lieferantenartikel != null && ucLieferantenartikel.Lieferantenartikel.Artikel != null)
			{
				cbVerkaufKonsignation.Visible = IstVerkaufsbelegeAufrufer;
				cbVerkaufKonsignation.Checked = pos.VerkaufKonsignation;
				cbEinkaufKonsignation.Visible = true;
				cbEinkaufKonsignation.Checked = pos.EinkaufKonsignation;
			}
			Lieferantenkatalog lieferantenkatalog = null;
			try
			{
				// Stays false while fields are filled, except around the partner assignment on
				// sales documents. The finally block sets it back to true.
				SelbstkostenpreisBerechnen = false;
				lieferantenkatalog = ucLieferantenartikel.Lieferantenartikel;
				BasisArtikel basisArtikel = ((lieferantenkatalog != null && lieferantenkatalog.Artikel != null && lieferantenkatalog.Artikel.BasisArtikel != null) ? lieferantenkatalog.Artikel.BasisArtikel : null);
				Quellensteuerschlüsselbestimmen(basisArtikel);
				// During construction only the withholding tax key is determined.
				if (loading)
				{
					return;
				}
				andererLieferantenartikelAusgewählt = true;
				if (lieferantenkatalog != null)
				{
					if (GaebMöglich)
					{
						ucGeschäftspartnerDirektartikel.Geschäftspartner = lieferantenkatalog.Lieferant;
					}
					// Archived entries are refused and the picker is cleared before anything is
					// copied.
					if (lieferantenkatalog.Archiviert)
					{
						ZephirEvents.Notification(Sprachtools.Translate("Der Katalogartikel konnte nicht gezogen werden, da er archiviert ist."));
						ucLieferantenartikel.Lieferantenartikel = null;
						return;
					}
					Währung währung = lieferantenkatalog.Währung;
					// A foreign currency without a rate (different from both the document and the
					// client currency, with rate zero) stops the handler before the position is
					// changed.
					if (währung != null && währung.ID != pos.Beleg.Währung.ID && währung.ID != User.Current.Mandant.WährungID && währung.FremdwährungsKurs == decimal.Zero)
					{
						ZephirEvents.Notification(Sprachtools.Translate("Achtung: Der Währungskurs der Artikelwährung ist nicht festgelegt. Die Preise werden nicht umgerechnet!"));
						return;
					}
					else
					{
						pos.Lieferantenartikel = lieferantenkatalog;
						CobEinheitFestlegen(ucLieferantenartikel.Protected);
						Steuerschlüssel steuerschlüssel = null;
						IBeleg beleg = pos.Beleg;
						// Without a tax key on the position, the current user's standard purchase
						// or sales key is tried.
						if (pos.Steuerschlüssel == null)
						{
							steuerschlüssel = (BelegTypen.IsEinkaufbeleg(this.beleg.BelegTyp) ? Steuerschlüssel.GetStandardSchlüsselEK(User.Current) : Steuerschlüssel.GetStandardSchlüsselVK(User.Current));
						}
						else
						{
							steuerschlüssel = pos.Steuerschlüssel;
						}
						try
						{
							// The tax key is checked against the document. A null result is turned
							// into an ApplicationException, so the user sees a notification and
							// the selection stops.
							pos.Steuerschlüssel = this.beleg.SteuerschlüsselTest(steuerschlüssel.ID);
							if (pos.Steuerschlüssel == null)
							{
								throw new ApplicationException(Sprachtools.Translate("Der Steuerschlüssel darf nicht null sein"));
							}
						}
						catch (ApplicationException ex)
						{
							ZephirEvents.Notification(ex);
							return;
						}
						tbBez1.Text = lieferantenkatalog.Bezeichnung1;
						tbBez2.Text = lieferantenkatalog.Bezeichnung2;
						ucEinheitenPicker.SetzeEinheit(lieferantenkatalog.WaWiEinheit);
						int nksPreise = this.beleg.NksPreise;
						decimal num = 0m;
						Währung währung2 = lieferantenkatalog.Währung;
						// On an empty document, the entry's currency, rate and rate date are
						// adopted, with a fixed fallback date when there is no reference date.
						// Otherwise the shown factor is the document rate divided by the entry
						// rate, with a zero entry rate treated as one, rounded to six places.
						// Example: 1.10 / 1.25 = 0.88.
						if (this.beleg.Währung.ID != währung2.ID)
						{
							if (this.beleg.Positionen.Count == 0)
							{
								MessageBox.Show(this, Sprachtools.Translate("Der Katalogartikel hat eine vom Beleg abweichende Währung ({0}).\rDieser wird nun auf die Belegwährung umgestellt.", währung2.Bezeichnung), "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								this.beleg.Währung = währung2;
								this.beleg.Kurs = währung2.FremdwährungsKurs;
								if (währung2.Referenzdatum.Date != DateTime.MinValue.Date)
								{
									this.beleg.KursDatum = (ZephirDate)währung2.Referenzdatum;
								}
								else
								{
									this.beleg.KursDatum = new ZephirDate(new DateTime(1998, 12, 31));
								}
								laWährung.Text = ((währung2.WKZ != "") ? währung2.WKZ : währung2.Kurzbez);
								BelegwährungWurdeVerändert = true;
							}
							else
							{
								MessageBox.Show(this, Sprachtools.Translate("Der Katalogartikel hat eine vom Beleg abweichende Währung ({0}).\rDiese Währung wird nun mit dem Faktor {1:n8} in die Belegwährung ({2}) umgerechnet.", währung2.Bezeichnung, FMath.Round(this.beleg.Währung.FremdwährungsKurs / ((währung2.FremdwährungsKurs != 0m) ? währung2.FremdwährungsKurs : decimal.One), 6), beleg.Währung.Bezeichnung), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
						}
						// Cost source: the converted list price when there is no linked article or
						// its purchase price is zero, the computed cost when the entry is sold
						// with its master article, and otherwise the master purchase price
						// rescaled to the catalog unit.
						if (lieferantenkatalog.Artikel == null || lieferantenkatalog.Artikel.EKP == 0m)
						{
							num = this.beleg.KAW_zu_GUI(lieferantenkatalog.Listenpreis, nksPreise, währung2);
						}
						else if (pos.bLieferantenartikelMitBasisartikelVerkauf)
						{
							decimal kosten = PositionsToolkit.GetKosten(pos, tbMenge.Value, ucZugeordneterGeschäftspartner.Geschäftspartner);
							if (pos.Artikel != null)
							{
								kosten = pos.Artikel.GetSelbstkostenpreis(kosten);
							}
							num = beleg.MW_zu_GUI(kosten, this.beleg.NksPreise, null);
						}
						else
						{
							// Example: EKP 12 for EKMenge 1 with master factor 12 gives 1 per
							// stock unit. Times catalog factor 6 and price quantity 1, that gives
							// 6.
							num = lieferantenkatalog.Artikel.EKP / lieferantenkatalog.Artikel.BasisArtikel.EKMenge / lieferantenkatalog.Artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung * lieferantenkatalog.FaktorEkZuLagerZurBerechnung * lieferantenkatalog.MengeProPreis;
						}
						// Sales documents price per single unit. Example: 60 for a price quantity
						// of 100 gives 0.60.
						if (BelegTypen.IsVerkaufbeleg(pos.Beleg.BelegTyp) && pos.Lieferantenartikel != null)
						{
							num /= pos.Lieferantenartikel.MengeProPreis;
						}
						// Gross documents show the cost price with the tax rate added, rounded to
						// the document's price decimals.
						tbSelbstkostenPreis.Value = ((beleg.BruttoNetto == BruttoNetto.Brutto) ? FMath.Round(FMath.NettoSteuernAufschlagen(num, pos.Steuerschlüssel.Steuersatz), nksPreise) : num);
						// Stays true only on purchase documents, so the manufacturer discount is
						// computed only there.
						bool flag = true;
						if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
						{
							pos.MengeProPreis = lieferantenkatalog.MengeProPreis;
							tbEinzelpreis.Value = this.beleg.WertAnzeigen(lieferantenkatalog.Listenpreis, nksPreise, währung2);
							// The discount group is copied only when the entry asks for a price
							// suggestion.
							if (lieferantenkatalog.Preisvorschlagen)
							{
								tbRabatt.Value = lieferantenkatalog.Rabattgruppe;
							}
						}
						else
						{
							pos.MengeProPreis = decimal.One;
							if (pos.bLieferantenartikelMitBasisartikelVerkauf)
							{
								num = pos.Artikel.GetVK(pos.Artikel.PreisListe[this.beleg.PreisListe], this.beleg.BruttoNetto);
								tbEinzelpreis.Value = num;
							}
							else
							{
								num = this.beleg.KAW_zu_GUI(lieferantenkatalog.Listenpreis, nksPreise, währung2);
								tbEinzelpreis.Value = ((this.beleg.BruttoNetto == BruttoNetto.Brutto) ? FMath.Round(FMath.NettoSteuernAufschlagen(num, pos.Steuerschlüssel.Steuersatz), nksPreise) : num);
							}
							// The partner is assigned while SelbstkostenpreisBerechnen is true,
							// and it is reset right after, so only this assignment runs with it
							// set.
							SelbstkostenpreisBerechnen = true;
							ucZugeordneterGeschäftspartner.Geschäftspartner = lieferantenkatalog.Lieferant;
							SelbstkostenpreisBerechnen = false;
							flag = false;
						}
						if (KonditionsartikelAusgewählt && flag)
						{
							HerstellerrabattBerechnen(RabattBerechnen: true);
						}
						// The quantity is raised to at least the entry's package size. Example:
						// quantity 3 with package size 10 becomes 10.
						tbMenge.Value = Math.Max(tbMenge.Value, lieferantenkatalog.Gebinde);
						// Switched off while article data and the tax key combo are loaded, then
						// restored to its earlier value.
						bool flag2 = qStneubestimmen;
						qStneubestimmen = false;
						if (lieferantenkatalog.Artikel != null)
						{
							Artikeldatenladen(lieferantenkatalog.Artikel);
							if (konsigationEnabled)
							{
								// On purchase documents the purchase box defaults to the entry's
								// flag or the consignment purchase default, and the sales box is
								// hidden. On sales documents the sales box defaults to the entry's
								// flag or the consignment sales default.
								if (BelegTypen.IsEinkaufbeleg(this.beleg.BelegTyp))
								{
									cbVerkaufKonsignation.Visible = false;
									cbVerkaufKonsignation.Checked = lieferantenkatalog.VerkaufKonsignation;
									cbEinkaufKonsignation.Visible = true;
									cbEinkaufKonsignation.Checked = lieferantenkatalog.EinkaufKonsignation || einkaufskonsignationbeleg;
								}
								else
								{
									cbVerkaufKonsignation.Visible = true;
									cbVerkaufKonsignation.Checked = lieferantenkatalog.VerkaufKonsignation || verkaufskonsignationbeleg;
									cbEinkaufKonsignation.Visible = true;
									cbEinkaufKonsignation.Checked = lieferantenkatalog.EinkaufKonsignation;
								}
							}
							else
							{
								ucLagerPicker.Enabled = true;
							}
							ztbStammArtNr.Text = ((pos.Artikel != null) ? pos.Artikel.Artikelnummer : "");
							ucGewicht.WertEinheit = pos.Artikel.Gewicht;
						}
						else
						{
							// Without a linked article the position loses its master article, and
							// the number and weight are cleared.
							pos.Artikel = null;
							ztbStammArtNr.Text = "";
							ucGewicht.WertEinheit = WertEinheit.GetWertEinheit(decimal.Zero, 19);
						}
						SteuerschlüsselComboFüllen();
						qStneubestimmen = flag2;
						tbArtikelnummer2.Text = pos.ArtikelNummer2;
						ucKostenstelle.Kostenstelle = pos.Kostenstelle;
						ucKostenträger.Kostenstelle = pos.Kostenträger;
						UpdateLagerPicker(lieferantenkatalog.Artikel);
						// Batch and serial number handling of the position is reset after every
						// successful entry change.
						if (pos is BasisArtikelPosition)
						{
							BasisArtikelPosition obj = pos as BasisArtikelPosition;
							obj.Reset_ChargenNrVerw();
							obj.Reset_SerienNrVerw();
						}
						UpdateControls();
						rabattBerechnet = false;
					}
				}
				// Conditions are loaded even when the picker holds no entry.
				if (GaebMöglich)
				{
					KonditionenLaden();
				}
			}
			catch (Exception ex2)
			{
				// Other errors only show their message. Because finally also runs after the early
				// returns above, the unit lock and cost calculation are always restored.
				ZephirEvents.Notification(ex2.Message);
			}
			finally
			{
				ucEinheitenPicker.ProtectedSperreSetzen(IsProtected);
				SelbstkostenpreisBerechnen = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Releases the designer components before the base form cleans up.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the added controls and repositions inherited ones. It wires the picker's
		/// AuswahlGeändert, the quantity and unit ContentChanged events and both consignment
		/// CheckedChanged events to the handlers above. The master number box is read-only and
		/// protected.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaWi.Belege.BaseGUI.LieferantenartikelAuswahlDialog));
			this.ucLieferantenartikel = new WaWi.Artikel.Lieferantenkatalog.LieferantenartikelPicker();
			this.ztbStammArtNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lStammartikelNummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbVerkaufKonsignation = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbEinkaufKonsignation = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tabControl.SuspendLayout();
			this.tabPageAllgemein.SuspendLayout();
			this.tabPageObjekte.SuspendLayout();
			this.tabPageSteuerung.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.artikelnummerPanel.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tabPageFaktura.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.gbVertreter.SuspendLayout();
			this.panelExtension.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.errorProvider).BeginInit();
			this.tabPageSteuern.SuspendLayout();
			this.gbQSt.SuspendLayout();
			this.tabPageGebinde.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.gbArtikelObjekte.SuspendLayout();
			this.gbGebindeObjekte.SuspendLayout();
			this.zephirPanel1.SuspendLayout();
			this.SuspendLayout();
			this.cbSkontierbar.Location = new System.Drawing.Point(215, 107);
			this.toolTip.SetToolTip(this.cbSkontierbar, "Für diese Position wird Skonto berechnet");
			this.label21.Location = new System.Drawing.Point(326, 107);
			this.label6.Location = new System.Drawing.Point(188, 89);
			this.label6.Size = new System.Drawing.Size(87, 21);
			this.label6.Text = "Listenpreis";
			this.label22.Location = new System.Drawing.Point(601, 62);
			this.label4.Location = new System.Drawing.Point(8, 62);
			this.lbGesamtpreis.Location = new System.Drawing.Point(660, 89);
			this.lbGesamtpreis.Size = new System.Drawing.Size(92, 21);
			this.label5.Location = new System.Drawing.Point(202, 35);
			this.label5.Size = new System.Drawing.Size(59, 21);
			this.label3.Location = new System.Drawing.Point(8, 89);
			this.cobLieferaddresse.Size = new System.Drawing.Size(185, 23);
			this.tabControl.Size = new System.Drawing.Size(904, 405);
			this.ucArtikelDruckParameter.Size = new System.Drawing.Size(890, 122);
			this.ucTeilsummenzugehörigkeit.Size = new System.Drawing.Size(890, 60);
			this.tabPageAllgemein.Controls.Add(this.ztbStammArtNr);
			this.tabPageAllgemein.Controls.Add(this.lStammartikelNummer);
			this.tabPageAllgemein.Controls.Add(this.pictureHolder);
			this.tabPageAllgemein.Controls.Add(this.zephirLabel7);
			this.tabPageAllgemein.Controls.Add(this.tbHerstellerrabatt);
			this.tabPageAllgemein.Controls.Add(this.lHerstellerrabatt);
			this.tabPageAllgemein.Controls.Add(this.tbEinzelpreisRabattiert);
			this.tabPageAllgemein.Controls.Add(this.lEinzelPreisRabattiert);
			this.tabPageAllgemein.Controls.Add(this.ucGeschäftspartnerDirektartikel);
			this.tabPageAllgemein.Controls.Add(this.lGeschäftspartner);
			this.tabPageAllgemein.Size = new System.Drawing.Size(896, 377);
			this.tabPageAllgemein.Controls.SetChildIndex(this.lGeschäftspartner, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.ucGeschäftspartnerDirektartikel, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.lEinzelPreisRabattiert, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.tbEinzelpreisRabattiert, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.lHerstellerrabatt, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.tbHerstellerrabatt, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.zephirLabel7, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.pictureHolder, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buKonfigurator, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buZurück, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buVor, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.ucEinheitenPicker, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.label3, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.label5, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.lbGesamtpreis, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.labelRabatt, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.label4, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.label22, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.label6, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.lbStatusText, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.label9, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buRabattAuswahl, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buFlNotiz, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.laWährung, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.lStammartikelNummer, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.ztbStammArtNr, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.artikelnummerPanel, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buKurztext, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buLangtext, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.tbBez2, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buErweitert, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.tbEinzelpreis, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.tbGesamtpreis, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buOK, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.tbMenge, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.tbRabatt, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.tbArtikelnummer2, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.panelExtension, 0);
			this.tabPageObjekte.Location = new System.Drawing.Point(4, 24);
			this.tabPageObjekte.Size = new System.Drawing.Size(751, 366);
			this.tabPageSteuerung.Size = new System.Drawing.Size(896, 377);
			this.groupBox1.Size = new System.Drawing.Size(896, 80);
			this.groupBox2.Size = new System.Drawing.Size(896, 142);
			this.ucLagerPicker.Location = new System.Drawing.Point(424, 11);
			this.ucLagerPicker.Size = new System.Drawing.Size(304, 21);
			this.tbMenge.Location = new System.Drawing.Point(72, 62);
			this.tbMenge.ContentChanged += new System.EventHandler(tbMenge_ContentChanged);
			this.buOK.Location = new System.Drawing.Point(707, 120);
			this.buAbbrechen.Location = new System.Drawing.Point(801, 120);
			this.buErweitert.Location = new System.Drawing.Point(613, 120);
			this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
			this.toolTip.SetToolTip(this.buLangtext, "Bearbeiten Sie hier den Langtext der Position - F4");
			this.toolTip.SetToolTip(this.buKurztext, "Bearbeiten Sie hier den Kurztext der Position - F5");
			this.tbRabatt.Location = new System.Drawing.Point(497, 62);
			this.toolTip.SetToolTip(this.tbRabatt, "Der für diesen Artikel gewährte Rabatt (nur aktiv, wenn der Positionsrabatt für diesen Artikel nicht deaktiviert wurde).");
			this.tbGesamtpreis.Location = new System.Drawing.Point(755, 89);
			this.tbBez1.Size = new System.Drawing.Size(420, 21);
			this.tbEinzelpreis.Location = new System.Drawing.Point(278, 89);
			this.tbBez2.Location = new System.Drawing.Point(264, 35);
			this.tbBez2.Size = new System.Drawing.Size(259, 21);
			this.cobLagerplatz.Location = new System.Drawing.Point(424, 43);
			this.cobLagerplatz.Size = new System.Drawing.Size(304, 23);
			this.Bilder.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("Bilder.ImageStream");
			this.Bilder.Images.SetKeyName(0, "");
			this.Bilder.Images.SetKeyName(1, "");
			this.artikelnummerPanel.Controls.Add(this.ucLieferantenartikel);
			this.artikelnummerPanel.Size = new System.Drawing.Size(679, 24);
			this.artikelnummerPanel.Controls.SetChildIndex(this.buKonditionsArtikel, 0);
			this.artikelnummerPanel.Controls.SetChildIndex(this.tbBez1, 0);
			this.artikelnummerPanel.Controls.SetChildIndex(this.label1, 0);
			this.artikelnummerPanel.Controls.SetChildIndex(this.laArtikel, 0);
			this.artikelnummerPanel.Controls.SetChildIndex(this.ucLieferantenartikel, 0);
			this.ucProjekt.Location = new System.Drawing.Point(424, 75);
			this.ucProjekt.Size = new System.Drawing.Size(304, 21);
			this.label29.Location = new System.Drawing.Point(326, 75);
			this.laLager.Location = new System.Drawing.Point(326, 11);
			this.laLagerPlatz.Location = new System.Drawing.Point(326, 43);
			this.tbNotizen.Location = new System.Drawing.Point(424, 107);
			this.tbNotizen.Size = new System.Drawing.Size(304, 21);
			this.toolTip.SetToolTip(this.tbNotizen, "Sie können hier einen Informationstext hinterlegen, der nicht auf dem ausgedruckten Beleg erscheinen soll.");
			this.lbStatusText.Location = new System.Drawing.Point(728, 10);
			this.toolTip.SetToolTip(this.cbDirektlieferung, resources.GetString("cbDirektlieferung.ToolTip"));
			this.labelRabatt.Location = new System.Drawing.Point(382, 62);
			this.labelRabatt.Size = new System.Drawing.Size(112, 21);
			this.labelRabatt.Text = "Kundenrabatt";
			this.buAbbrechen2.Location = new System.Drawing.Point(803, 327);
			this.buOK2.Location = new System.Drawing.Point(711, 327);
			this.buAbbrechen3.Location = new System.Drawing.Point(730, 337);
			this.buOK3.Location = new System.Drawing.Point(638, 337);
			this.toolTip.SetToolTip(this.tbPosition, resources.GetString("tbPosition.ToolTip"));
			this.toolTip.SetToolTip(this.tbKundenposition, "Die Positionsnummer im Beleg des Geschäftspartners");
			this.groupBox3.Size = new System.Drawing.Size(896, 87);
			this.cobAlternativ.Size = new System.Drawing.Size(136, 23);
			this.toolTip.SetToolTip(this.cobAlternativ, "Diese Position ist eine Optional- oder eine Alternativposition. Ihr Wert wird nicht im Gesamtpreis des Beleges berücksichtigt");
			this.cbProvisionierbar.Location = new System.Drawing.Point(215, 139);
			this.toolTip.SetToolTip(this.cbProvisionierbar, "Diese Position wird bei der Vertreterprovisionierung berücksichtigt");
			this.ucObjekte.Size = new System.Drawing.Size(882, 308);
			this.groupBox5.Size = new System.Drawing.Size(888, 328);
			this.label9.Location = new System.Drawing.Point(8, 35);
			this.tbArtikelnummer2.Location = new System.Drawing.Point(72, 35);
			this.tbArtikelnummer2.Size = new System.Drawing.Size(130, 21);
			this.laWährung.Location = new System.Drawing.Point(859, 89);
			this.tabPageFaktura.Location = new System.Drawing.Point(4, 24);
			this.tabPageFaktura.Size = new System.Drawing.Size(751, 366);
			this.groupBox6.Size = new System.Drawing.Size(888, 98);
			this.tbVertreterAnteil2.Location = new System.Drawing.Point(688, 44);
			this.toolTip.SetToolTip(this.tbVertreterAnteil2, "Der prozentuale Anteil der Provision der dem Vertreter 2 zusteht");
			this.ucVertreter1.Size = new System.Drawing.Size(445, 21);
			this.cobSteuerSchlüssel.Location = new System.Drawing.Point(670, 25);
			this.cobSteuerSchlüssel.Size = new System.Drawing.Size(57, 23);
			this.toolTip.SetToolTip(this.cobSteuerSchlüssel, "Wählen Sie hier einen Steuerschlüssel aus. Es können im Belegkopf maximal 3 Steuerschlüssel hinterlegt werden");
			this.label18.Location = new System.Drawing.Point(563, 26);
			this.ucSachkonto.Size = new System.Drawing.Size(442, 21);
			this.ucKostenstelle.Size = new System.Drawing.Size(445, 22);
			this.ucKostenträger.Size = new System.Drawing.Size(445, 21);
			this.ucVertreter2.Size = new System.Drawing.Size(445, 21);
			this.laAnteilVertreter2.Location = new System.Drawing.Point(557, 44);
			this.toolTip.SetToolTip(this.laAnteilVertreter2, "Der prozentuale Anteil der Provision der dem Vertreter 2 zusteht");
			this.buAbbrechen4.Location = new System.Drawing.Point(727, 342);
			this.buOK4.Location = new System.Drawing.Point(631, 342);
			this.label10.Location = new System.Drawing.Point(714, 44);
			this.toolTip.SetToolTip(this.label10, "Der prozentuale Anteil der Provision der dem Vertreter 2 zusteht");
			this.ucZugeordneterGeschäftspartner.Location = new System.Drawing.Point(114, 39);
			this.ucZugeordneterGeschäftspartner.Size = new System.Drawing.Size(352, 21);
			this.groupBox7.Size = new System.Drawing.Size(888, 94);
			this.gbVertreter.Size = new System.Drawing.Size(888, 74);
			this.buRabattAuswahl.Location = new System.Drawing.Point(382, 89);
			this.toolTip.SetToolTip(this.buRabattAuswahl, "Wählen Sie hiermit einen Staffelpreis oder Rabatt aus");
			this.panelExtension.Controls.Add(this.cbEinkaufKonsignation);
			this.panelExtension.Controls.Add(this.cbVerkaufKonsignation);
			this.panelExtension.Size = new System.Drawing.Size(742, 167);
			this.panelExtension.Controls.SetChildIndex(this.cbEinkauf, 0);
			this.panelExtension.Controls.SetChildIndex(this.label29, 0);
			this.panelExtension.Controls.SetChildIndex(this.ucProjekt, 0);
			this.panelExtension.Controls.SetChildIndex(this.cbDirektlieferung, 0);
			this.panelExtension.Controls.SetChildIndex(this.cobLieferaddresse, 0);
			this.panelExtension.Controls.SetChildIndex(this.label19, 0);
			this.panelExtension.Controls.SetChildIndex(this.label21, 0);
			this.panelExtension.Controls.SetChildIndex(this.dateFällig2, 0);
			this.panelExtension.Controls.SetChildIndex(this.laFälligkeitsdatum2, 0);
			this.panelExtension.Controls.SetChildIndex(this.laLager, 0);
			this.panelExtension.Controls.SetChildIndex(this.dateLieferfrist, 0);
			this.panelExtension.Controls.SetChildIndex(this.laLagerPlatz, 0);
			this.panelExtension.Controls.SetChildIndex(this.laFälligkeitsdatum, 0);
			this.panelExtension.Controls.SetChildIndex(this.lbSelbstkostenPreis, 0);
			this.panelExtension.Controls.SetChildIndex(this.cobLagerplatz, 0);
			this.panelExtension.Controls.SetChildIndex(this.ucLagerPicker, 0);
			this.panelExtension.Controls.SetChildIndex(this.cbPositionReservieren, 0);
			this.panelExtension.Controls.SetChildIndex(this.tbNotizen, 0);
			this.panelExtension.Controls.SetChildIndex(this.cbSkontierbar, 0);
			this.panelExtension.Controls.SetChildIndex(this.cbProvisionierbar, 0);
			this.panelExtension.Controls.SetChildIndex(this.tbSelbstkostenPreis, 0);
			this.panelExtension.Controls.SetChildIndex(this.cbVerkaufKonsignation, 0);
			this.panelExtension.Controls.SetChildIndex(this.cbEinkaufKonsignation, 0);
			this.toolTip.SetToolTip(this.cbPositionReservieren, "Die komplette Warenmenge in dieser Position soll im Lager für diesen Kunden reserviert werden");
			this.groupBox4.Size = new System.Drawing.Size(888, 50);
			this.zephirLabel3.Location = new System.Drawing.Point(482, 20);
			this.cobVerwSchl.Location = new System.Drawing.Point(592, 19);
			this.cobVerwSchl.Size = new System.Drawing.Size(136, 23);
			this.toolTip.SetToolTip(this.cobVerwSchl, "Wählen Sie hier einen Steuerschlüssel aus. Es können im Belegkopf maximal 3 Steuerschlüssel hinterlegt werden");
			this.tbVDAlk.Location = new System.Drawing.Point(314, 21);
			this.tbVDAlk.Size = new System.Drawing.Size(152, 21);
			this.zephirLabel1.Location = new System.Drawing.Point(184, 21);
			this.zephirLabel1.Size = new System.Drawing.Size(124, 21);
			this.tbQuellPos.Location = new System.Drawing.Point(580, 13);
			this.zephirLabel4.Location = new System.Drawing.Point(494, 14);
			this.zephirLabel4.Size = new System.Drawing.Size(79, 21);
			this.laQuellPosMenge.Location = new System.Drawing.Point(651, 14);
			this.laQuellPosMenge.Size = new System.Drawing.Size(75, 21);
			this.tBQuellbeleg.Location = new System.Drawing.Point(114, 13);
			this.tBQuellbeleg.Size = new System.Drawing.Size(352, 21);
			this.tabPageSteuern.Location = new System.Drawing.Point(4, 24);
			this.tabPageSteuern.Size = new System.Drawing.Size(751, 366);
			this.lvQuellensteuer.Size = new System.Drawing.Size(882, 206);
			this.buAbbrechen5.Location = new System.Drawing.Point(807, 342);
			this.buOK5.Location = new System.Drawing.Point(711, 342);
			this.laGewicht.Location = new System.Drawing.Point(498, 40);
			this.laGewicht.Size = new System.Drawing.Size(74, 21);
			this.ucSammelkonto.Size = new System.Drawing.Size(235, 21);
			this.gbQSt.Size = new System.Drawing.Size(888, 327);
			this.ucEinheitenPicker.Location = new System.Drawing.Point(73, 89);
			this.ucEinheitenPicker.Size = new System.Drawing.Size(80, 21);
			this.ucEinheitenPicker.ContentChanged += new System.EventHandler(ucEinheitenPicker_ContentChanged);
			this.toolTip.SetToolTip(this.zcbRetoure, "Diese Position wird bei der Vertreterprovisionierung berücksichtigt");
			this.toolTip.SetToolTip(this.buGewichAkualisieren, "Einzelgewicht aus dem Stamm ziehen");
			this.tabPageGebinde.Location = new System.Drawing.Point(4, 24);
			this.tabPageGebinde.Size = new System.Drawing.Size(751, 366);
			this.toolTip.SetToolTip(this.buGebindeZuordnungBearbeiten, "Gebindezuordnungen bearbeiten");
			this.buttonPanel.Location = new System.Drawing.Point(0, 302);
			this.splitterDetails.Size = new System.Drawing.Size(15, 360);
			this.gbArtikelObjekte.Size = new System.Drawing.Size(495, 360);
			this.gbGebindeObjekte.Size = new System.Drawing.Size(235, 302);
			this.ctrlGebindeArtikelObjekte.Size = new System.Drawing.Size(489, 340);
			this.ctrlGebindeTrägerObjekte.Size = new System.Drawing.Size(229, 282);
			this.buAbbrechen6.Location = new System.Drawing.Point(1284, 592);
			this.buOK6.Location = new System.Drawing.Point(1198, 592);
			this.cbEinkauf.Location = new System.Drawing.Point(331, 139);
			this.toolTip.SetToolTip(this.cbEinkauf, "Gibt an, ob die Position in Bedarfsliste angezeigt wird.");
			this.zephirPanel1.Size = new System.Drawing.Size(235, 360);
			this.buVor.Location = new System.Drawing.Point(528, 120);
			this.buZurück.Location = new System.Drawing.Point(437, 120);
			this.zephirLabel7.Location = new System.Drawing.Point(385, 63);
			this.zephirLabel7.Visible = true;
			this.tbHerstellerrabatt.Location = new System.Drawing.Point(297, 62);
			this.tbHerstellerrabatt.Visible = true;
			this.lHerstellerrabatt.Location = new System.Drawing.Point(181, 62);
			this.lHerstellerrabatt.Size = new System.Drawing.Size(113, 21);
			this.lHerstellerrabatt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lHerstellerrabatt.Visible = true;
			this.tbEinzelpreisRabattiert.Location = new System.Drawing.Point(497, 89);
			this.tbEinzelpreisRabattiert.Visible = true;
			this.lEinzelPreisRabattiert.Location = new System.Drawing.Point(416, 89);
			this.lEinzelPreisRabattiert.Size = new System.Drawing.Size(75, 21);
			this.lEinzelPreisRabattiert.Visible = true;
			this.ucGeschäftspartnerDirektartikel.Location = new System.Drawing.Point(638, 35);
			this.ucGeschäftspartnerDirektartikel.Size = new System.Drawing.Size(248, 21);
			this.lGeschäftspartner.Location = new System.Drawing.Point(526, 35);
			this.pictureHolder.Location = new System.Drawing.Point(745, 150);
			this.pictureHolder.Size = new System.Drawing.Size(148, 186);
			this.toolTip.SetToolTip(this.buKonditionsArtikel, "Wandelt das Anzeigeformat von Artikel zu Konditionsartikel um.");
			this.buKonfigurator.Location = new System.Drawing.Point(321, 120);
			this.buKonfigurator.Size = new System.Drawing.Size(95, 23);
			this.ucLieferantenartikel.AllowEmpty = false;
			this.ucLieferantenartikel.ArtikelNummer = "";
			this.ucLieferantenartikel.BezeichnungVisible = false;
			this.ucLieferantenartikel.Lieferant = null;
			this.ucLieferantenartikel.Lieferantenartikel = null;
			this.ucLieferantenartikel.Location = new System.Drawing.Point(64, 0);
			this.ucLieferantenartikel.Name = "ucLieferantenartikel";
			this.ucLieferantenartikel.Size = new System.Drawing.Size(106, 21);
			this.ucLieferantenartikel.TabIndex = 3;
			this.ucLieferantenartikel.AuswahlGeändert += new System.EventHandler(ucLieferantenartikel_AuswahlGeändert);
			this.ztbStammArtNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbStammArtNr.Location = new System.Drawing.Point(400, 276);
			this.ztbStammArtNr.MaxLength = 32767;
			this.ztbStammArtNr.Name = "ztbStammArtNr";
			this.ztbStammArtNr.Protected = true;
			this.ztbStammArtNr.ProtectedSperre = true;
			this.ztbStammArtNr.ReadOnly = true;
			this.ztbStammArtNr.Size = new System.Drawing.Size(232, 21);
			this.ztbStammArtNr.TabIndex = 56;
			this.ztbStammArtNr.TabStop = false;
			this.lStammartikelNummer.Location = new System.Drawing.Point(296, 276);
			this.lStammartikelNummer.Name = "lStammartikelNummer";
			this.lStammartikelNummer.Size = new System.Drawing.Size(107, 21);
			this.lStammartikelNummer.TabIndex = 57;
			this.lStammartikelNummer.Text = "Stammartikel-Nr.";
			this.lStammartikelNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cbVerkaufKonsignation.AutoSize = true;
			this.cbVerkaufKonsignation.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			this.cbVerkaufKonsignation.Location = new System.Drawing.Point(434, 141);
			this.cbVerkaufKonsignation.Name = "cbVerkaufKonsignation";
			this.cbVerkaufKonsignation.ProtectedHelperMessage = null;
			this.cbVerkaufKonsignation.Size = new System.Drawing.Size(142, 19);
			this.cbVerkaufKonsignation.TabIndex = 37;
			this.cbVerkaufKonsignation.Text = "Konsignation Verkauf";
			this.cbVerkaufKonsignation.UseVisualStyleBackColor = true;
			this.cbVerkaufKonsignation.CheckedChanged += new System.EventHandler(cbVerkaufKonsignation_CheckedChanged);
			this.cbEinkaufKonsignation.AutoSize = true;
			this.cbEinkaufKonsignation.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			this.cbEinkaufKonsignation.Location = new System.Drawing.Point(590, 141);
			this.cbEinkaufKonsignation.Name = "cbEinkaufKonsignation";
			this.cbEinkaufKonsignation.ProtectedHelperMessage = null;
			this.cbEinkaufKonsignation.Size = new System.Drawing.Size(143, 19);
			this.cbEinkaufKonsignation.TabIndex = 38;
			this.cbEinkaufKonsignation.Text = "Konsignation Einkauf";
			this.cbEinkaufKonsignation.UseVisualStyleBackColor = true;
			this.cbEinkaufKonsignation.CheckedChanged += new System.EventHandler(cbEinkaufKonsignation_CheckedChanged);
			base.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			base.ClientSize = new System.Drawing.Size(904, 405);
			base.Name = "LieferantenartikelAuswahlDialog";
			this.Text = "Katalogartikel";
			this.tabControl.ResumeLayout(false);
			this.tabPageAllgemein.ResumeLayout(false);
			this.tabPageAllgemein.PerformLayout();
			this.tabPageObjekte.ResumeLayout(false);
			this.tabPageSteuerung.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.artikelnummerPanel.ResumeLayout(false);
			this.artikelnummerPanel.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.tabPageFaktura.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.gbVertreter.ResumeLayout(false);
			this.gbVertreter.PerformLayout();
			this.panelExtension.ResumeLayout(false);
			this.panelExtension.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.errorProvider).EndInit();
			this.tabPageSteuern.ResumeLayout(false);
			this.gbQSt.ResumeLayout(false);
			this.tabPageGebinde.ResumeLayout(false);
			this.buttonPanel.ResumeLayout(false);
			this.gbArtikelObjekte.ResumeLayout(false);
			this.gbGebindeObjekte.ResumeLayout(false);
			this.zephirPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
