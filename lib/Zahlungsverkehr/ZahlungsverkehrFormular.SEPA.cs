using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using BuchungModul;
using DatabaseLibrary;
using FiBuModul.Base;
using FormularModul;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using Zahlung = ReWeModul.Buchung.Data.Zahlung;
using Zahlungsposition = ReWeModul.Buchung.Data.Zahlungsposition;
using OPZahlungZuordnung = ReWeModul.Buchung.Data.OPZahlungZuordnung;
using static Zahlungsverkehr.Bearbeiten.ZahlungsverkehrFormular;

namespace Zahlungsverkehr
{
	/// <summary>
	/// SEPA runs of the payment screen, as the SEPA copy (Bearbeiten/ZahlungsverkehrFormular.cs, CCT_CDD_CDB) makes
	/// them: a transfer run (pain.001) or a direct debit run (pain.008, core or business, first/one-off/recurring/final)
	/// written by SepaXML from the listed items of the chosen payment type.
	/// </summary>
	public partial class ZahlungsverkehrFormular
	{
		private const string FILE_NAME_CCT = "SEPA_CCT.xml";
		private const string FILE_NAME_CDD = "SEPA_CDD.xml";
		private const string FILE_NAME_CDB = "SEPA_CDB.xml";

		private ToolBarButton buSEPA;
		private ToolBarButton buLastschrift;

		/// <summary>Makes the two SEPA buttons: transfer, and the debit with its menu of kinds.</summary>
		private void SEPAButtonsLaden()
		{
			if (buSEPA != null) return;
			buSEPA = new ToolBarButton("SEPA") { ImageIndex = buDTAUS.ImageIndex, ToolTipText = Sprachtools.Translate("SEPA-Überweisung (XML) erstellen") };
			ContextMenu menu = new ContextMenu();
			foreach (SEPAZahlungsart art in new[] { SEPAZahlungsart.Basislastschrift, SEPAZahlungsart.Firmenlastschrift })
				foreach (Lastschriftart la in new[] { Lastschriftart.ErstLastschrift, Lastschriftart.EinmalLastschrift, Lastschriftart.FolgeLastschrift, Lastschriftart.LetzteLastschrift })
				{
					SEPAZahlungsart a = art;
					Lastschriftart l = la;
					menu.MenuItems.Add(art + ": " + la, (s, e) => CCT_CDD_CDB(a, l));
				}
			buLastschrift = new ToolBarButton(Sprachtools.Translate("Lastschrift")) { Style = ToolBarButtonStyle.DropDownButton, DropDownMenu = menu,
				ImageIndex = buDTAUS.ImageIndex, ToolTipText = Sprachtools.Translate("SEPA-Lastschrift (XML) erstellen") };
		}

		/// <summary>SEPA runs a transfer; Lastschrift shows its menu of debit kinds.</summary>
		private void SEPAButtonClick(ToolBarButton button)
		{
			if (!button.Enabled) return;
			if (button == buSEPA)
				CCT_CDD_CDB(SEPAZahlungsart.Überweisung, Lastschriftart.KeineLastschrift);
			else
				((ContextMenu)buLastschrift.DropDownMenu).Show(toolBar, new System.Drawing.Point(buLastschrift.Rectangle.Left, buLastschrift.Rectangle.Bottom));
		}

		/// <summary>Every item of the run has a bank account with an IBAN.</summary>
		private bool bankverbindungenprüfen()
		{
			foreach (ListViewItem item in ucSuchPanel.OPListView.Items)
			{
				OffenePosten op = new OffenePosten(user, (int)item.Tag);
				if (op.ZahlungsArt == ucSuchPanel.ZahlungsArt && !op.ZahlungGesperrt && (op.Bankverbindung == null || string.IsNullOrEmpty(op.Bankverbindung.IBAN)))
					return false;
			}
			return true;
		}

		/// <summary>Every customer of a debit run has a SEPA mandate; names the first that has none.</summary>
		private bool sepamandateprüfen()
		{
			foreach (ListViewItem item in ucSuchPanel.OPListView.Items)
			{
				OffenePosten op = new OffenePosten(user, (int)item.Tag);
				if (op.ZahlungsArt == ucSuchPanel.ZahlungsArt && !op.ZahlungGesperrt && op.Bankverbindung != null
					&& (op.Geschäftspartner.Sepamandat == null || op.Geschäftspartner.Sepamandat.ID == 0))
				{
					MessageBox.Show(this, Sprachtools.Translate("{0} hat kein SEPA-Mandat.", op.Geschäftspartner.FirmBez1), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// One SEPA run: checks, ordering account and file, the positions (items locked), the XML, the payment saved;
		/// all in one transaction, the file deleted on failure.
		/// </summary>
		private void CCT_CDD_CDB(SEPAZahlungsart Zahlungsart, Lastschriftart Lastschriftart)
		{
			if (!bankverbindungenprüfen())
			{
				MessageBox.Show(this, Sprachtools.Translate("Mindestens eine Bankverbindung hat keine IBAN!"), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (Zahlungsart != SEPAZahlungsart.Überweisung && string.IsNullOrEmpty(user.Mandant.GläubigerID))
			{
				MessageBox.Show(this, Sprachtools.Translate("Die Gläubiger ID muss im Mandanten noch gesetzt werden."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (Zahlungsart != SEPAZahlungsart.Überweisung && !sepamandateprüfen())
				return;

			string filename = "";
			List<Zahlungsposition> Zahlungspositionen = new List<Zahlungsposition>();
			try
			{
				BearbeitenVerlassen(true);
				GesamtsummeAktualisieren();
				if (ucZahlungsbetragGesamt.Betrag == 0)
				{
					MessageBox.Show(this, Sprachtools.Translate("Keine auszuführende Aufträge vorhanden!"), Sprachtools.S_Achtung);
					return;
				}
				if (ucSuchPanel.Auftragswährung.WKZ != "EUR")
					throw new ApplicationException(Sprachtools.Translate("Eine Inlandszahlung ist nur in {0} zulässig", "EUR"));

				ZahlungVerwaltung zfi = new ZahlungVerwaltung(user, ucSuchPanel.ZahlungsArt, anzahl, ucZahlungsbetragGesamt.Betrag, ucSuchPanel.Auftragswährung) { SEPA = true };
				if (zfi.ShowDialog(this) != DialogResult.OK)
					return;
				saveFileDialog.FileName = Zahlungsart == SEPAZahlungsart.Überweisung ? FILE_NAME_CCT : (Zahlungsart == SEPAZahlungsart.Basislastschrift ? FILE_NAME_CDD : FILE_NAME_CDB);
				saveFileDialog.Filter = "XML Dateien (*.xml)|*.xml";
				saveFileDialog.FilterIndex = 1;
				saveFileDialog.DefaultExt = "xml";
				saveFileDialog.RestoreDirectory = true;
				if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
					return;
				filename = saveFileDialog.FileName;

				user.Datenbankverbindung.BeginTransaction();
				aktZahlung = new Zahlung(user, ucSuchPanel.ZahlungsArt);
				aktZahlung.QueryEditmode();
				aktZahlung.IBAN = zfi.Bankverbindung.IBAN;
				aktZahlung.SWIFT = zfi.Bankverbindung.SWIFT;
				aktZahlung.Firmenname = user.Mandant.Firma1;
				aktZahlung.Firmenname2 = user.Mandant.Firma2;
				aktZahlung.DatumFällig = new ZephirDate(zfi.DatumFällig);
				aktZahlung.Währung = ucSuchPanel.Auftragswährung;
				aktZahlung.Kurs = Zahlungsverkehr.ZahlParameter.Kurs;

				foreach (ListViewItem item in ucSuchPanel.OPListView.Items)
				{
					tmpOP = new OffenePosten(user, (int)item.Tag);
					if (tmpOP.ZahlungsArt != ucSuchPanel.ZahlungsArt || tmpOP.Bankverbindung == null || tmpOP.ZahlungGesperrt)
						continue;
					aktPosition = new Zahlungsposition(user, aktZahlung);
					aktPosition.IBAN = tmpOP.Bankverbindung.IBAN;
					aktPosition.SWIFT = tmpOP.Bankverbindung.SWIFT;
					aktPosition.Firmenname = tmpOP.Geschäftspartner.FirmBez1;
					aktPosition.Firmenname2 = tmpOP.Geschäftspartner.FirmBez2;
					aktPosition.Firmenname3 = tmpOP.Geschäftspartner.FirmBez3;
					aktPosition.KundenNummer = tmpOP.KontoNr;
					aktPosition.KundenOrt = tmpOP.Geschäftspartner.Anschrift.Ort;
					if (tmpOP.Zusammenfassen && ucSuchPanel.OPListView.Items.Count > 1)
						OPZusammenfassen(tmpOP, aktPosition);
					else
					{
						tmpOP.QueryEditmode();
						opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, tmpOP);
						aktPosition.Betrag = tmpOP.ZahlungsBetrag;
						aktPosition.SkontoBetrag = tmpOP.SkontoAbzug;
						aktPosition.OPBetrag = tmpOP.Restbetrag;
						aktPosition.VZweck1 = tmpOP.VerwZweck1;
						aktPosition.VZweck2 = tmpOP.VerwZweck2;
						aktPosition.VZweck3 = tmpOP.VerwZweck3;
						aktPosition.VZweck4 = tmpOP.VerwZweck4;
						tmpOP.ZahlungGesperrt = true;
						tmpOP.ZVSammel = true;
						tmpOP.Save();
						tmpOP.LeaveEditmode();
					}
					// Gutschriften: a transfer of a negative amount, a debit of a positive one (the sign the DTAUS run checks)
					if ((aktPosition.Betrag < 0) != (ucSuchPanel.ZahlungsArt == ZahlungsArt.Lastschrift) && aktPosition.Betrag != 0)
						throw new ApplicationException(Sprachtools.Translate("Vorgang wird wegen vorhandener Gutschrift(en) abgebrochen!\r\nKontoNr: {0} / BelegNr: {1}", aktPosition.KundenNummer, tmpOP.BelegNr1));
					aktPosition.Betrag = Math.Abs(aktPosition.Betrag);
					aktZahlung.GesamtBetrag += aktPosition.Betrag;
					aktZahlung.AnzahlDatensätze++;
					aktPosition.Save();
					Zahlungspositionen.Add(aktPosition);
				}
				if (Zahlungspositionen.Count == 0)
					throw new ApplicationException(Sprachtools.Translate("Der Vorgang wird wegen fehlender Zahlungspositionen abgebrochen!"));

				aktZahlung.Herkunft = Herkunft.Zahlung;
				aktZahlung.Dateiname = filename;
				Zahlungsverkehr.SEPA.SepaXML xml = new Zahlungsverkehr.SEPA.SepaXML(aktZahlung, Zahlungspositionen, user, Zahlungsart, Lastschriftart);
				using (TextWriter xmlDateiWriter = new StreamWriter(filename, false, Encoding.UTF8))
					xmlDateiWriter.Write(xml.xml);
				aktZahlung.Save();
				user.Datenbankverbindung.Commit();
				// file and payment stand: an error of the prints below takes neither back
				filename = "";

				// Protokoll und Begleitzettel, as the DTAUS run prints them
				string kürzel = Zahlungsart == SEPAZahlungsart.Überweisung ? "CCT" : (Zahlungsart == SEPAZahlungsart.Basislastschrift ? "CDD" : "CDB");
				try
				{
					ArrayList daten = new ArrayList(2);
					daten.Add(new FormParam("Zahlung", aktZahlung.ID));
					daten.Add(new FormParam("Zahlungsart", aktZahlung.ZahlungsArt.ID));
					PreviewForm frmForm = new PreviewForm(this.user, 11, 1, 1, 0, daten);
					frmForm.Caption = "Zahlungsverkehr / " + kürzel + " - Protokoll:" + aktZahlung.ZahlungsArt.Bezeichnung;
					frmForm.ShowDialog();
					ArrayList frmDaten = new ArrayList(2);
					frmDaten.Add(new FormParam("Zahlung", aktZahlung.ID));
					frmDaten.Add(new FormParam("Mandant", user.Mandant.ID));
					PreviewForm frmBegleit = new PreviewForm(this.user, 11, 1, 2, 0, frmDaten);
					frmBegleit.Caption = "Zahlungsverkehr / " + kürzel + " - Begleitzettel";
					frmBegleit.ShowDialog();
				}
				catch (Exception ex)
				{
					ZephirEvents.Notification(ex);
				}

				if (MessageBox.Show(this, Sprachtools.Translate("Ist die Zahlungsbearbeitung in Ordnung?"), Sprachtools.S_Achtung,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
					aktZahlung.Delete();
				ucSuchPanel.SucheBeginnen();
				GesamtsummeAktualisieren();
			}
			catch (Exception ex)
			{
				if (!string.IsNullOrEmpty(filename))
				{
					File.Delete(filename);
					user.Datenbankverbindung.Rollback();
				}
				// SepaXML has told the user already when it sets allesok to false
				if (Zahlungsverkehr.SEPA.SepaXML.allesok)
					MessageBox.Show(this, ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				else
					Zahlungsverkehr.SEPA.SepaXML.allesok = true;
			}
			finally
			{
				if (aktZahlung != null)
					aktZahlung.LeaveEditmode();
				if (tmpOP != null)
					tmpOP.LeaveEditmode();
			}
		}
	}
}
