/*
 * Drives the mask of the payment transfer form for open items. The constructor first shows the
 * payment settings dialog, then wires the search panel and its list view and starts the first
 * search. Selection events feed MaskenLaden, which fills the fields from one open item or sums
 * several. In edit mode MaskeAnpassen recalculates discount and payment amount. UpdateButtons
 * enables the toolbar from the current item, the payment type and the list state.
 * EinzelbelegDrucken prints one voucher and then locks the item for payment.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using Zahlungsverkehr;
using BuchungModul;
using WindowsControlLibrary.Globalization;
using CallaTia;
using DatabaseLibrary;

namespace Zahlungsverkehr
{
	/// <summary>
	/// Zusammenfassung für ZahlungsverkehrFormular.
	/// </summary>
	public partial class ZahlungsverkehrFormular : ZephirBaseForm
	{
		/// <summary>
		/// Opens the form with the second flag false; that flag is not read in the constructor
		/// body.
		/// </summary>
		public ZahlungsverkehrFormular(User user) : this(user, false)
		{
		}
		/// <summary>
		/// Gets the current item or each newly loaded item whenever MaskenLaden runs.
		/// </summary>
		private IList OPs = new ArrayList();
		/// <summary>
		/// Konstruktor
		/// </summary>
		public ZahlungsverkehrFormular(User user, bool suche):
            base(user, LizenzTyp.Zahlungsverkehr, "25")
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// The last argument passed here is false.
			InitZephirBaseClass(this.ucSuchPanel, this.tcFormular, false);
			WindowState = FormWindowState.Maximized;
			ucSuchPanel.User = user;
			ucBankverbindung.BezeichnungVisible = false;

			// The payment instruction key list is filled before the try block, so it is loaded
			// even when opening fails with a lock message.
			clbWeisungsschlüssel.Items.AddRange(BuchungModul.Weisungsschlüssel.GetValues());
			try
			{
				// Runs first because the handlers, the search panel and the currency labels rely
				// on aktZahlParameter, which this dialog sets.
				EinrichtenLaden();
				währungsNKS = ZephirEinrichtung.GetEinrichtung().WährungsangabenNKS;
				cobZahlungsart.Items.AddRange(ZahlungsArt.GetValues());
				// The due date comes from the database server's clock when a user exists, and
				// falls back to the local clock otherwise.
				ucSuchPanel.DateFällig = user != null? user.Datenbankverbindung.GetDate() : DateTime.Now;
				ucSuchPanel.AuswahlGeändert += ucSuchPanel_AuswahlGeändert;
				// Installs change handlers on the whole tab control, then removes them from
				// gbGesamt. If gbGesamt lies inside tcFormular, this order leaves it without
				// handlers; the reverse order would reinstall them.
				ChangedHandlerInstallieren(tcFormular);
				ChangedHandlerDeinstallieren(gbGesamt);
				LoadDefaultButtons();
				// Puts the form into the no-item-selected state before the list events are
				// attached and the first search runs.
				KeinOPAusgewählt();
				ucSuchPanel.OPListView.SelectedIndexChanged += OPListView_SelectedIndexChanged;
				ucSuchPanel.OPListView.ItemActivate += OPListView_ItemActivate;
				// Started last, so the selection handlers above already react to the loaded
				// results.
				ucSuchPanel.SucheBeginnen();
			}
			catch(ApplicationException exc)
			{
				// Reloads the toolbar so the form is still usable when opening failed.
				LoadDefaultButtons();
				// A lock held by another user only produces a warning naming that user. Any other
				// ApplicationException is thrown on; other exception types never reach this
				// handler.
				if(exc is EditmodeFailedException)
				{
					MessageBox.Show(Sprachtools.Translate("Der Zahlungsverkehr wird bereits vom Benutzer {0}\n({1} {2}) bearbeitet und ist somit gesperrt.",((EditmodeFailedException) exc).User.Username, ((EditmodeFailedException) exc).User.Vorname, ((EditmodeFailedException) exc).User.Nachname),
						Sprachtools.Translate("Benutzerlimit"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else throw exc;
			}
		}

		private void EinrichtenLaden()
		{
			// Shows the payment settings dialog. If it is not confirmed, nothing is assigned and
			// the currency labels keep their designer text.
			ZahlVerkehrEinrichtung zve = new ZahlVerkehrEinrichtung(user);
			if(DialogResult.OK == zve.ShowDialog())
			{
				aktZahlParameter = zve.ZahlParameter;
				ucSuchPanel.ZahlParameter = aktZahlParameter;
				// All seven currency labels show the same currency code of the chosen parameters.
				laWährung1.Text = aktZahlParameter.Währung.WKZ;
				laWährung2.Text = aktZahlParameter.Währung.WKZ;
				laWährung3.Text = aktZahlParameter.Währung.WKZ;
				laWährung4.Text = aktZahlParameter.Währung.WKZ;
				laWährung5.Text = aktZahlParameter.Währung.WKZ;
				laWährung6.Text = aktZahlParameter.Währung.WKZ;
				laWährung7.Text = aktZahlParameter.Währung.WKZ;
			}
		}

		/// <summary>
		/// lädt die Buttons für den Standardmodus
		/// </summary>
		private void LoadDefaultButtons()
		{
			// Clearing first lets this method run twice, here in the constructor and again in its
			// catch block, without duplicate buttons.
			toolBar.Buttons.Clear();
			SEPAButtonsLaden();
			toolBar.Buttons.AddRange(
				new ToolBarButton[]{buBearbeiten, buSpeichern, buVerwerfen, buLöschen,buVorschau,
									   buDTAUS, buSEPA, buLastschrift, buDrucken, buHilfe, buBeenden});

			// Index 4 counts positions in the toolbar as it stands after SEPAButtonsLaden and
			// AddRange have run.
			toolBar.Buttons.Insert(4, buZusammen);
			buZusammen.Text = Sprachtools.Translate("Verbinden");
			buZusammen.ToolTipText = Sprachtools.Translate("Markierte OP werden zu einem Posten zusammengefasst");
		}

		/// <summary>
		/// überschreibt die virtuelle Methode zum Aktualisieren der Buttons
		/// </summary>
		protected override void UpdateButtons()
		{
			if(aktOP != null)
			{
				// A locked item cannot be deleted, and no deletion is allowed while editing.
				buLöschen.Enabled = !aktOP.ZahlungGesperrt && !editiermodus;
				buBearbeiten.Enabled = !editiermodus;
				buSpeichern.Enabled = aktOP.Modified;
				buVerwerfen.Enabled = aktOP.Modified;
				// This value is overwritten by the single-voucher rule below, so only that rule
				// decides.
				buDrucken.Enabled = ucSuchPanel.ZahlungsArt != ZahlungsArt.Kein && !aktOP.Modified;
				buDTAUS.Enabled = ucSuchPanel.ZahlungsArt != ZahlungsArt.Kein && !aktOP.Modified;
                // Foreign transfers label the file export button DTAZV; every other payment type
                // labels it DTAUS.
                buDTAUS.Text = ucSuchPanel.ZahlungsArt != ZahlungsArt.Auslandsüberweisung ? "DTAUS" : "DTAZV";
                buZusammen.Enabled = !editiermodus;

				// Einzelbeleg drucken ist möglich wenn genau ein OP ausgewählt ist
				// und eine Inlandszahlungsart gewählt ist
				if(ucSuchPanel.ZahlungsArt != ZahlungsArt.Auslandsüberweisung &&
					ucSuchPanel.ZahlungsArt != ZahlungsArt.Kein &&(
					ucSuchPanel.OPListView.SelectedItems.Count == 1))
				{
					// Example: payment type Überweisung, one selected row and an unmodified item
					// enable Einzelbeleg. Two selected rows disable it.
					buDrucken.Text = Sprachtools.Translate("Einzelbeleg");
					buDrucken.Enabled = !aktOP.Modified;
				}
				else buDrucken.Enabled = false;
			}
			else
			{
				buLöschen.Enabled = false;
				buBearbeiten.Enabled = false;
				buSpeichern.Enabled = false;
				buVerwerfen.Enabled = false;
				// Also overwritten below, where the Sammelbeleg rule decides.
				buDrucken.Enabled = ucSuchPanel.ZahlungsArt != ZahlungsArt.Kein && ucSuchPanel.OPListView.Items.Count > 0;
                buDTAUS.Text = ucSuchPanel.ZahlungsArt != ZahlungsArt.Auslandsüberweisung ? "DTAUS" : "DTAZV";
                buDTAUS.Enabled = ucSuchPanel.ZahlungsArt != ZahlungsArt.Kein && ucSuchPanel.OPListView.Items.Count > 0;
				// The preview button is only changed when no item is current; with a current item
				// it keeps its last state.
				buVorschau.Enabled = ucSuchPanel.ZahlungsArt != ZahlungsArt.Kein && ucSuchPanel.OPListView.Items.Count > 0;
				buZusammen.Enabled = false;

				// Sammelbeleg drucken ist möglich wenn kein OP ausgewählt ist und in
				// der Suchliste mind. ein OP ist(scheck ausgenommen)
				if(ucSuchPanel.ZahlungsArt != ZahlungsArt.Auslandsüberweisung &&
					ucSuchPanel.ZahlungsArt != ZahlungsArt.Kein &&
					ucSuchPanel.ZahlungsArt != ZahlungsArt.Scheck && (
					ucSuchPanel.OPListView.SelectedItems.Count == 0 &&
					ucSuchPanel.OPListView.Items.Count > 0))
				{
					// A collective voucher needs an empty selection, at least one listed item, and
					// an inland type other than cheque.
					buDrucken.Text = Sprachtools.Translate("Sammelbeleg");
					buDrucken.Enabled =true;
				}

					// ->  kein Sammelbeleg möglich
					else
					{
						buDrucken.Text = Sprachtools.Translate("Sammelbeleg");
						buDrucken.Enabled = false;
					}
			}
			// Must stay after every assignment to buDTAUS.Enabled, because SEPA and direct debit
			// follow it. SEPA is limited to bank transfers and Lastschrift to direct debits.
			buSEPA.Enabled = buDTAUS.Enabled && ucSuchPanel.ZahlungsArt == ZahlungsArt.Überweisung;
			buLastschrift.Enabled = buDTAUS.Enabled && ucSuchPanel.ZahlungsArt == ZahlungsArt.Lastschrift;
		}

		/// <summary>
		/// Lädt die Daten der selektierten Elemente in die Masken.
		/// </summary>
		protected override void MaskenLaden()
		{
			// isLoading blocks change handlers while the fields are filled. It is reset in the
			// finally block, whatever exception occurs.
			isLoading = true;
			try
			{
				// Exactly one selected row shows the details of aktOP. Zero or several rows take
				// the summing branch.
				if(ucSuchPanel.OPListView.SelectedItems.Count == 1)
				{
					OPs.Add(aktOP);
					tbKundenNr.Text = aktOP.KontoNr.ToString();
					tbNameKunde.Text = aktOP.Geschäftspartner.Firmenname;
					// Soll/Haben der Haben OP
					ucUrOP.Betrag = aktOP.WertAnzeigen(aktOP.UmsatzHaben - aktOP.UmsatzSoll,
							währungsNKS, isFremdwährung);
					ucBetrag.Betrag = aktOP.WertAnzeigen(aktOP.Restbetrag,
							währungsNKS, isFremdwährung);
					tbBeleg1.Text = aktOP.BelegNr1;
					tbBeleg2.Text = aktOP.BelegNr2;
					tbBuchungstext.Text = aktOP.BuchungText;
					cobZahlungsart.SelectedItem = aktOP.ZahlungsArt;
					dateOhneSkonto.ZephirValue = aktOP.DatumOhneSkonto;
					dateSkonto1.ZephirValue = aktOP.DatumMitSkonto1;
					dateSkonto2.ZephirValue = aktOP.DatumMitSkonto2;
					dateBelegdatum.ZephirValue = aktOP.DatumBeleg;
					tbSkonto1.Value = aktOP.WertAnzeigen(aktOP.SkontoBetrag1,
							währungsNKS, isFremdwährung);
					tbSkonto2.Value = aktOP.WertAnzeigen(aktOP.SkontoBetrag2,
							währungsNKS, isFremdwährung);
					cbZusammen.Checked = aktOP.Zusammenfassen;
					cbGesperrt.Checked = aktOP.ZahlungGesperrt;
					// The collective box shows both the collective and the single-voucher flag, so
					// an item printed by EinzelbelegDrucken appears checked.
					cbZVSammel.Checked = aktOP.ZVSammel || aktOP.ZVEinzel;
					cbSkontoEinAus1.Checked = false;
					cbSkontoEinAus2.Checked = false;
					//prüft ob in die Masken die Skontobeträge geladen werden 
					if(user.Datenbankverbindung.GetDate() <= aktOP.DatumMitSkonto1 &&
						aktOP.SkontoBetrag1 > 0)
						cbSkontoEinAus1.Checked = true;
					else if(user.Datenbankverbindung.GetDate() <= aktOP.DatumMitSkonto2 &&
						aktOP.SkontoBetrag2 > 0)
						cbSkontoEinAus2.Checked = true;
					else if (aktZahlParameter.ImmerSkontoAbzug && aktOP.SkontoBetrag2 > 0)
						cbSkontoEinAus2.Checked = true;
					else if (aktZahlParameter.ImmerSkontoAbzug && aktOP.SkontoBetrag1 > 0)
						cbSkontoEinAus1.Checked = true;
					else
					{
						cbSkontoEinAus1.Checked = false;
						cbSkontoEinAus2.Checked = false;
					}
					// OP nach Zahlung
					if(cbSkontoEinAus1.Checked)
					{
						// Subtracts the discount from the magnitude and keeps the sign. Example:
						// amount -100, discount 2 gives -98; amount 100 gives 98.
						if(ucBetrag.Betrag < 0)
							ucOPabzglSK.Betrag = (-1)*((Math.Abs(ucBetrag.Betrag) - aktOP.WertAnzeigen(aktOP.SkontoBetrag1, währungsNKS, isFremdwährung)));
						else
							ucOPabzglSK.Betrag = Math.Abs(ucBetrag.Betrag) - aktOP.WertAnzeigen(aktOP.SkontoBetrag1, währungsNKS, isFremdwährung);
                        

						// The payment amount comes from the stored item, not from the difference
						// just computed.
						tbZahlungsbetrag.Value = aktOP.WertAnzeigen(aktOP.ZahlungsBetrag, währungsNKS, isFremdwährung);
						tbSkonto.Value = aktOP.WertAnzeigen(aktOP.SkontoBetrag1, währungsNKS, isFremdwährung);
					}
					else if(cbSkontoEinAus2.Checked)
					{
						if(ucBetrag.Betrag < 0)
							ucOPabzglSK.Betrag = (-1)*((Math.Abs(ucBetrag.Betrag) - aktOP.WertAnzeigen(aktOP.SkontoBetrag2, währungsNKS, isFremdwährung)));
						else
							ucOPabzglSK.Betrag = Math.Abs(ucBetrag.Betrag) - aktOP.WertAnzeigen(aktOP.SkontoBetrag2, währungsNKS, isFremdwährung);
                        
						tbZahlungsbetrag.Value = aktOP.WertAnzeigen(aktOP.ZahlungsBetrag, währungsNKS, isFremdwährung);
						tbSkonto.Value = aktOP.WertAnzeigen(aktOP.SkontoBetrag2, währungsNKS, isFremdwährung);
					}
					else
					{
						ucOPabzglSK.Betrag = ucBetrag.Betrag;
						tbZahlungsbetrag.Value = aktOP.WertAnzeigen(aktOP.ZahlungsBetrag, währungsNKS, isFremdwährung);
						tbSkonto.Value = 0;
					}
					tbVZ1.Text = aktOP.VerwZweck1;
					tbVZ2.Text = aktOP.VerwZweck2;
					tbVZ3.Text = aktOP.VerwZweck3;
					tbVZ4.Text = aktOP.VerwZweck4;
					ucBankverbindung.Bankverbindungen = aktOP.Geschäftspartner.Bankverbindungen;
					ucBankverbindung.Bankverbindung = aktOP.Bankverbindung;
					// The label stays empty when the item is in the client's own currency.
					// Otherwise it shows the item currency and the rate.
					laWährung.Text = aktOP.Währung.ID == Benutzerverwaltung.User.Current.Mandant.WährungID? "" : "Belegwährung: "+aktOP.Währung.Kurzbez+"   Kurs: "+aktOP.Kurs;
					// Only foreign transfers load the reporting and foreign tabs; for other types
					// both tabs are cleared.
					if(aktOP.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
						MaskenLadenAuslandszahlung();
					else
					{
						LeereMaskeLaden(tabMeldedatensatz);
						LeereMaskeLaden(tabAusland);
					}
				}
				else
				{
					decimal alleAnzeigen = 0;
					decimal alleZahl = 0;
					decimal alleOP = 0;
					decimal alleUrOP = 0;
					decimal alleSkonto1 = 0;
					decimal alleSkonto2 = 0;
					// Detail fields of a single item are cleared because no single item is shown
					// when several rows are summed.
					LeereMaskeLaden(gbOPInfo);
					LeereMaskeLaden(gbZahlung);
					laWährung.Text = Sprachtools.Translate("");
				
					foreach(ListViewItem lvi in ucSuchPanel.OPListView.SelectedItems)
					{
						// Each selected row is reloaded from its Tag id, so the sums use the item
						// data as loaded at this moment.
						tmpOP = new OffenePosten(user, (int)lvi.Tag);
						OPs.Add(tmpOP);
						alleOP += tmpOP.WertAnzeigen(tmpOP.Restbetrag,
								währungsNKS, isFremdwährung);
						// Saldo Haben - Soll des OP anzeigen
						alleUrOP += tmpOP.WertAnzeigen(tmpOP.UmsatzHaben-tmpOP.UmsatzSoll,
								währungsNKS, isFremdwährung);
						alleSkonto1 += tmpOP.WertAnzeigen(tmpOP.SkontoBetrag1,
								währungsNKS, isFremdwährung);
						alleSkonto2 += tmpOP.WertAnzeigen(tmpOP.SkontoBetrag2,
								währungsNKS, isFremdwährung);
						alleZahl += tmpOP.WertAnzeigen(tmpOP.ZahlungsBetrag,
								währungsNKS, isFremdwährung);
						// The discount field gets the sum of the applied discounts, not of the
						// offered discount amounts.
						alleAnzeigen += tmpOP.WertAnzeigen(tmpOP.SkontoAbzug,
								währungsNKS, isFremdwährung);
					}
					ucBetrag.Betrag = alleOP;
					ucUrOP.Betrag = alleUrOP;
					tbSkonto1.Value = alleSkonto1;
					tbSkonto2.Value = alleSkonto2;
					tbZahlungsbetrag.Value = alleZahl;
					tbSkonto.Value = alleAnzeigen;
					// This takes the payment type from aktOP, not from the summed items. It is
					// skipped if aktOP is null, for example when nothing is selected.
					if(aktOP != null)
						cobZahlungsart.SelectedItem = aktOP.ZahlungsArt;
				}
			}
			catch(ApplicationException aExc)
			{
				// Load errors are reported, not thrown; the finally block still resets isLoading.
				ZephirEvents.Notification(aExc);
			}
			finally
			{
				isLoading = false;
			}
		}

		/// <summary>
		/// passt die Masken an
		/// </summary>
		private void MaskeAnpassen()
		{
			// Recalculates only while editing a modified current item; otherwise the fields are
			// left as loaded.
			if(!editiermodus  || aktOP == null) return;
			if(!aktOP.Modified) return;

			// Skontofeld und Zahlungsbetrag aktualisieren
			if(cbSkontoEinAus1.Checked)
			{
				// Same sign-keeping subtraction as in MaskenLaden, but it uses the edited discount
				// field. The payment amount then becomes the remainder.
				ucOPabzglSK.Betrag = ucBetrag.Betrag < 0? (-1)*((Math.Abs(ucBetrag.Betrag) - tbSkonto1.Value)):Math.Abs(ucBetrag.Betrag) - tbSkonto1.Value;
				tbZahlungsbetrag.Value = ucOPabzglSK.Betrag;
				tbSkonto.Value = tbSkonto1.Value;
			}
			else if(cbSkontoEinAus2.Checked)
			{
				ucOPabzglSK.Betrag = ucBetrag.Betrag < 0 ? (-1) * ((Math.Abs(ucBetrag.Betrag) - tbSkonto2.Value)) : Math.Abs(ucBetrag.Betrag) - tbSkonto2.Value;
				tbZahlungsbetrag.Value = ucOPabzglSK.Betrag;
				tbSkonto.Value = tbSkonto2.Value;
			}
			else
			{
				ucOPabzglSK.Betrag = ucBetrag.Betrag;
				tbZahlungsbetrag.Value = ucBetrag.Betrag;
				tbSkonto.Value = 0;
			}

			// Payment reference lines the user has not typed into are cleared. With automatic
			// references on, all four lines are overwritten below anyway.
			if(!tbVZ1.Modified)
				tbVZ1.Text = "";

			if(!tbVZ2.Modified)
				tbVZ2.Text = "";

			if(!tbVZ3.Modified)
				tbVZ3.Text = "";

			if(!tbVZ4.Modified)
				tbVZ4.Text = "";

			if(aktZahlParameter.VZweckAutomatisch)
			{
				List<string> liste = new List<string>();
				// Vz aus Daten erzeugen
				if(aktZahlParameter.VZwKundenNr)
				{
					// Customers are referenced by their account number. Other partners use their
					// own reference number, or an empty entry if it is missing.
					if(aktOP.Geschäftspartner.Typ == GeschäftspartnerTyp.Kunde)
						liste.Add("KNr."+aktOP.Geschäftspartner.Nummer);
					else
						liste.Add(string.IsNullOrEmpty(aktOP.Geschäftspartner.EigeneNummer) ? "" : "KNr." + aktOP.Geschäftspartner.EigeneNummer);
				}
				if(aktZahlParameter.VZwBelegNr)
				{
					// Customers use the first document number and other partners the second.
					if(aktOP.Geschäftspartner.Typ == GeschäftspartnerTyp.Kunde)
						liste.Add("RNr."+tbBeleg1.Text);
					else
						liste.Add("RNr."+tbBeleg2.Text);
				}
				if(aktZahlParameter.VZwBelegdatum)
				{
					liste.Add("v."+aktOP.DatumBeleg.Date.ToShortDateString());
				}
				if(aktZahlParameter.VZwBetrag)
				{
					// Amounts are written with two decimals in the current culture, e.g. 98
					// becomes ZB 98,00 under German settings.
					liste.Add("ZB "+tbZahlungsbetrag.Value.ToString("F2"));
				}
				if(aktZahlParameter.VZwSkonto)
				{
					liste.Add("SK "+tbSkonto.Value.ToString("F2"));
				}
				// Reads four elements from the result, so the formatter must return at least four
				// lines.
				string[] vzist = ZahlParameter.Formatiere_Verwendungszweck(liste, 27);
				tbVZ1.Text = vzist[0];
				tbVZ2.Text = vzist[1];
				tbVZ3.Text = vzist[2];
				tbVZ4.Text = vzist[3];
			}

			// Runs after every field above is set, so the totals see the new payment and discount
			// values.
			GesamtsummeAktualisieren();
		}

		/// <summary>
		/// druckt einen Einzelbeleg
		/// </summary>
		private void EinzelbelegDrucken()
		{
			try
			{
				// Printing needs a current item with a bank connection; otherwise only a notice is
				// shown.
				if(aktOP != null && aktOP.Bankverbindung != null)
				{
					// Opens the payment dialog for one payment with the current payment amount;
					// zv.Bankverbindung is the client's own bank for the voucher.
					ZahlungVerwaltung zv = new ZahlungVerwaltung(user, ucSuchPanel.ZahlungsArt, 1
						,tbZahlungsbetrag.Value, ucSuchPanel.Auftragswährung);
					if(zv.ShowDialog() == DialogResult.OK)
					{
						ArrayList alDaten = new ArrayList(2);
						if(ucSuchPanel.ZahlungsArt == ZahlungsArt.Lastschrift || ucSuchPanel.ZahlungsArt == ZahlungsArt.Überweisung)
						{
							// The default answer is No, which prints empty bank name and bank code
							// fields in the header.
							DialogResult res = MessageBox.Show(this, Sprachtools.Translate("Sollen Name und Bankleitzahl der Mandantenbank " +
								"in den Formularkopf gedruckt werden?"),
								Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question,
								MessageBoxDefaultButton.Button2);
							if(res == DialogResult.Yes)
							{
								alDaten.Add(new FormularModul.FormParam("NameKreditinstitut", zv.Bankverbindung.Bank.Name));
								alDaten.Add(new FormularModul.FormParam("BLZKreditinstitut", zv.Bankverbindung.Bank.BLZ));
							}
							else
							{
								alDaten.Add(new FormularModul.FormParam("NameKreditinstitut", ""));
								alDaten.Add(new FormularModul.FormParam("BLZKreditinstitut", ""));
							}
						}
						if(ucSuchPanel.ZahlungsArt == ZahlungsArt.Lastschrift)
						{
							alDaten.Add(new FormularModul.FormParam("NameBegünstigter", aktOP.Geschäftspartner.Firmenname));
							alDaten.Add(new FormularModul.FormParam("BLZBegünstigter", aktOP.Bankverbindung.Bank.BLZ));
							alDaten.Add(new FormularModul.FormParam("KontoBegünstigter", aktOP.Bankverbindung.Kontonummer));
							alDaten.Add(new FormularModul.FormParam("KreditinstitutBegünstigter",
								aktOP.Bankverbindung.Bank.Name));
							alDaten.Add(new FormularModul.FormParam("BLZKreditinstitut", zv.Bankverbindung.Bank.BLZ));
							// The voucher shows the stored payment amount of the item, not the
							// value in the mask.
							alDaten.Add(new FormularModul.FormParam("Betrag", aktOP.ZahlungsBetrag));
							alDaten.Add(new FormularModul.FormParam("Verwendungszweck1", aktOP.VerwZweck1));
							alDaten.Add(new FormularModul.FormParam("Verwendungszweck2", aktOP.VerwZweck2));
							alDaten.Add(new FormularModul.FormParam("Kontoinhaber", user.Mandant.Firma1+" "+user.Mandant.Firma2));
							alDaten.Add(new FormularModul.FormParam("KontoKontoinhaber", zv.Bankverbindung.Kontonummer));
							FormularModul.PreviewForm fp = new FormularModul.PreviewForm(user, 11,1,3,0, alDaten);
							fp.ShowDialog();
						}
						else if(ucSuchPanel.ZahlungsArt == ZahlungsArt.Überweisung)
						{
							alDaten.Add(new FormularModul.FormParam("NameBegünstigter", aktOP.Geschäftspartner.Firmenname));
							alDaten.Add(new FormularModul.FormParam("BLZBegünstigter", aktOP.Bankverbindung.Bank.BLZ));
							alDaten.Add(new FormularModul.FormParam("KontoBegünstigter", aktOP.Bankverbindung.Kontonummer));
							alDaten.Add(new FormularModul.FormParam("KreditinstitutBegünstigter",
								aktOP.Bankverbindung.Bank.Name));
							alDaten.Add(new FormularModul.FormParam("Betrag", aktOP.ZahlungsBetrag));
							alDaten.Add(new FormularModul.FormParam("Verwendungszweck1", aktOP.VerwZweck1));
							alDaten.Add(new FormularModul.FormParam("Verwendungszweck2", aktOP.VerwZweck2));
							alDaten.Add(new FormularModul.FormParam("Kontoinhaber", user.Mandant.Firma1+" "+user.Mandant.Firma2));
							alDaten.Add(new FormularModul.FormParam("KontoKontoinhaber", zv.Bankverbindung.Kontonummer));
							FormularModul.PreviewForm fp = new FormularModul.PreviewForm(user, 11,1,3,0, alDaten);
							fp.ShowDialog();
						}
						else if(ucSuchPanel.ZahlungsArt == ZahlungsArt.Scheck)
						{
							alDaten.Add(new FormularModul.FormParam("Austellungsort", user.Mandant.Anschrift.Ort));
							alDaten.Add(new FormularModul.FormParam("Absender", user.Mandant.Firma1+" "+user.Mandant.Firma2));
							alDaten.Add(new FormularModul.FormParam("AnBegünstigter", aktOP.Geschäftspartner.Firmenname+" "+ 
								aktOP.Geschäftspartner.Anschrift.Ort+" RNr."+aktOP.BelegnummerFürVerwendungszweck+" vom "+
								aktOP.DatumBeleg.Date.ToShortDateString()));
							alDaten.Add(new FormularModul.FormParam("RechnungVom", "RNr."+aktOP.BelegnummerFürVerwendungszweck+" vom "+
								aktOP.DatumBeleg.Date.ToShortDateString()));
							alDaten.Add(new FormularModul.FormParam("Betrag", aktOP.ZahlungsBetrag));
							// Cheques pass a different fourth argument to the preview than
							// transfers and direct debits.
							FormularModul.PreviewForm fp = new FormularModul.PreviewForm(user, 11,1,4,0, alDaten);
							fp.ShowDialog();
						}
						// Runs after any branch, also when the type matched none of them. The item
						// is then locked for payment and marked as printed singly.
						aktOP.QueryEditmode();
						try
						{
							aktOP.ZahlungGesperrt = true;
							aktOP.ZVEinzel = true;
							aktOP.Save();
						}
						finally
						{
							// Leaving edit mode in finally releases the item lock even when Save
							// throws.
							aktOP.LeaveEditmode();
						}
						// Searches again so the list and the buttons reflect the locked item.
						ucSuchPanel.SucheBeginnen();
					}
				}
				else
					MessageBox.Show(Sprachtools.Translate("Eine Bankverbindung ist erforderlich")
						, Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch(ApplicationException aExc)
			{
				ZephirEvents.Notification(aExc);
			}
		}

	}
}
