using System;
using System.ComponentModel;
using System.Windows.Forms;

using DatabaseLibrary.Base;

using FiBuModul;
using FiBuModul.Steuerschlüssel;

using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Basis-Klasse für die Dialoge zur Erfassung der Beleg-Positionen
	/// </summary>
	public partial class BaseAuswahlDialog : ZephirBaseDialog
	{
		#region Ereignisbehandlung
		/// <summary>
		/// Der Gesamtpreis der Position wird aus der neuen Menge und dem rabattierten
		/// Einzelpreis neu berechnet.
		/// </summary>
		/// <param name="sender">die Quelle des Events</param>
		/// <param name="e">die mit dem Event verbundenen Daten</param>
		protected void tbMengeBase_ContentChanged(object sender, System.EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;

			// Any change of quantity invalidates an earlier discount calculation.
			rabattBerechnet = false;
			Cursor oldCursor = this.Cursor;
			try
			{
				// An empty or non-numeric quantity throws FormatException, and a value that is too
				// large throws OverflowException. Both are caught and the fields remain unchanged.
				Decimal menge = Decimal.Parse(this.tbMenge.Text);
				Decimal einzelpreis = this.tbEinzelpreisRabattiert.Value;
				Decimal rabatt = this.tbRabatt.Value;
				rabatt = 0;
				// The loading flag prevents re-entry: setting the total price and the discounted
				// price raises further ContentChanged and TextChanged events.
				if (loading) return;
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				this.loading = true;

				this.tbGesamtpreis.Value = WaWi.Belege.Base.Belege.PositionsGesamtpreisBerechnen(einzelpreis, pos.MengeProPreis, menge, rabatt, beleg.NksBelegwährung, pos.bVerkaufseinheitAusgewählt);
				EinzelpreisMitRabattberechnen();

				loading = false;
			}
			catch (System.FormatException) { }
			catch (System.OverflowException) { }
			finally
			{
				// The previous cursor is restored in finally, also after an early return or a
				// caught parse error.
				this.Cursor = oldCursor;
			}
		}

		/// <summary>
		/// Nach der Validierung der Menge wird die Mengenänderung weiterverarbeitet,
		/// sofern das Mengenfeld nicht geschützt ist.
		/// </summary>
		/// <param name="sender">Das Sende-Objekt</param>
		/// <param name="e">EventArgs</param>
		private void tbMenge_Validated(object sender, System.EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;
			if (!tbMenge.Protected) OnMengeValidated();
		}

		/// <summary>
		/// Berechnet nach einer Rabattänderung den rabattierten Einzelpreis und den Gesamtpreis neu.
		/// </summary>
		/// <param name="sender">Das Sender-Objekt</param>
		/// <param name="e">EventArgs</param>
		public void tbRabatt_TextChanged(object sender, System.EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;
			try
			{
				// Only a change while the field has focus counts as a user change. Programmatic
				// assignments leave rabattGeändert as it is.
				if (tbRabatt.Focused) rabattGeändert = true;

				// During programmatic updates only the discounted unit price is brought up to
				// date. The total and the loading flag stay with the outer call.
				if (loading)
				{
					EinzelpreisMitRabattberechnen();
					return;
				}
				loading = true;

				decimal rabatt = ((tbRabatt.Text == "" || (pos.Artikel != null && !pos.BasisArtikel.PositionsRabatt))
					? decimal.Zero
					: decimal.Parse(tbRabatt.Text));

				rabatt = 0;
				// For articles without a position discount, the discount field is locked so that
				// no value can be entered.
				if (pos.Artikel != null && !pos.BasisArtikel.PositionsRabatt)
					tbRabatt.Protected = true;

				EinzelpreisMitRabattberechnen();
				decimal rabattierterEinzelpreis = tbEinzelpreisRabattiert.Value;

				decimal menge = tbMenge.Value;
				tbGesamtpreis.Value = WaWi.Belege.Base.Belege.PositionsGesamtpreisBerechnen(rabattierterEinzelpreis, pos.MengeProPreis,
																		   menge, rabatt,
																		   beleg.NksBelegwährung,
																		   pos.bVerkaufseinheitAusgewählt);
				loading = false;
			}
			catch (System.FormatException) { loading = false; }
		}

		/// <summary>
		/// Der rabattierte Einzelpreis wird geänderte. Wir dürfen den rabattierten Einzelpreis
		/// nicht berechnen, wenn das Textbox-Change-Event vom Programm ausgelöst wird, weil 
		/// der Einzelpreis der Provider für die Berechnungsgrundlagen ist.
		/// Die Verkaufspreisdaten werden daraufhin neu aktualisiert.
		/// </summary>
		/// <param name="sender">Das Sender-Objekt</param>
		/// <param name="e">EventArgs</param>
		private void tbVerkaufspreis_TextChanged(object sender, System.EventArgs e)
		{
			// Changes made by the program while loading are ignored here, because the list price
			// is the basis of the calculation and must not be recalculated in a loop.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null || loading) return;
			decimal rabPreis = decimal.Zero, preis = decimal.Zero;
			if ((tbEinzelpreisRabattiert.Text != "" && !decimal.TryParse(tbEinzelpreisRabattiert.Text, out rabPreis))
				|| (tbEinzelpreis.Text != "" && !decimal.TryParse(tbEinzelpreis.Text, out preis))) return;
			decimal anzBestellEinheiten = decimal.One;

			// Without a list price, the discounted price becomes the basis: the list price is
			// calculated back from it with quantity 1 and one order unit, and the discount comes
			// from the out parameter.
			if (einzelpreisIstNull)
			{
				decimal rabatt = 0;
				// A field the user is typing in is never overwritten. Only the field without focus
				// is recalculated.
				if (!tbEinzelpreis.Focused)
				{
					tbEinzelpreis.Value = WaWi.Belege.Base.Belege.PositionsEinzelpreisBerechnen(rabPreis, 1, anzBestellEinheiten, 0, out rabatt, beleg.NksPreise, pos.bVerkaufseinheitAusgewählt);
					einzelpreisGeändert = true;
				}
				if (!tbRabatt.Focused) tbRabatt.Value = rabatt;
			}
			else
			{
				// A discounted price with a different sign from the list price, at or above it in
				// magnitude, or a list price of zero cannot be expressed as a discount. In that
				// case the list price is derived from the discounted price instead. For example,
				// list 10 and discounted 12 recalculates the list price, while list 10 and
				// discounted 8 only recalculates the discount.
				if ((System.Math.Sign(rabPreis) != System.Math.Sign(preis))
					|| (System.Math.Abs(rabPreis) >= System.Math.Abs(preis)) || (preis == decimal.Zero))
				{
					decimal rabatt = 0;
					if (!tbEinzelpreis.Focused)
					{
						tbEinzelpreis.Value = WaWi.Belege.Base.Belege.PositionsEinzelpreisBerechnen(rabPreis, 1, anzBestellEinheiten, 0, out rabatt, beleg.NksPreise, pos.bVerkaufseinheitAusgewählt);
						einzelpreisGeändert = true;
					}
					if (!tbRabatt.Focused) tbRabatt.Value = rabatt;
				}
				else
				{
					if (!tbRabatt.Focused) tbRabatt.Value = WaWi.Belege.Base.Belege.PositionsRabattBerechnen(rabPreis, preis, 1, anzBestellEinheiten, VerkaufsEinheitAusgewählt);
				}
			}
		}

		/// <summary>
		/// Zwischenschicht als Translator zwischen Formular und Extended-Methode
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="AEDlg"></param>
		private void ucEinheitenPicker_Suchen2(object sender, ArtikelEinheitenDlg AEDlg)
		{
			this.ucEinheitenPicker_Suchen2_Extended(sender, AEDlg);
		}

		/// <summary>
		/// Basisversion für die Behandlung des Suchen2-Ereignisses des EinheitenPicker2-Controls.
		/// </summary>
		/// <param name="sender">des Senders dieses Ereignisses</param>
		/// <param name="AEDlg">die mit dem Ereignis zu verarbeitenden Daten</param>
		protected virtual void ucEinheitenPicker_Suchen2_Extended(object sender, ArtikelEinheitenDlg AEDlg)
		{
			// Sales documents pass only the sales unit. In purchase documents with differing
			// units, the supplier article unit takes precedence over the purchase unit of the base
			// article. Otherwise only the purchase unit of the picker is passed.
			if (IstVerkaufsbelegeAufrufer)
			{
				AEDlg.EkEinheit = null;
				AEDlg.VkEinheit = this.ucEinheitenPicker.WaWiEinheit.Einheit;
			}
			else if (this.pos.bEkVkEinheitenUnterschiedlich)
			{
				BasisArtikel BAr = this.pos.Artikel.BasisArtikel;
				AEDlg.VkEinheit = BAr.VkEinheit.Einheit;
				AEDlg.EkEinheit = this.pos.LieferantenartikelID.IsValidID()
									? this.pos.Lieferantenartikel.WaWiEinheit.Einheit
									: BAr.EkEinheit.Einheit;
			}
			else
			{
				AEDlg.EkEinheit = this.ucEinheitenPicker.WaWiEinheit.Einheit;
				AEDlg.VkEinheit = null;
			}
			AEDlg.Protected = false;
			return;
		}

		/// <summary>
		/// Übertragung des ausgewählten Lieferanten in der Groupbox auf den Zugeordneten Geschäftspartner
		/// </summary>
		/// <param name="sender">Das Sender-Objekt</param>
		/// <param name="e">EventArgs</param>
		private void ucGeschäftspartnerDirektartikel_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null || loading) return;
			// Both partner pickers mirror each other. The loading flag stops the assignment from
			// raising the opposite handler again, and conditions are loaded only once afterwards.
			this.loading = true;
			this.ucZugeordneterGeschäftspartner.Geschäftspartner = ucGeschäftspartnerDirektartikel.Geschäftspartner;
			this.loading = false;
			KonditionenLaden();
		}

		/// <summary>
		/// Entfernt die Fehleranzeige, wenn kein Lagerplatz ausgewählt ist.
		/// </summary>
		/// <param name="sender">Das Sender-Objekt</param>
		/// <param name="e">EventArgs</param>
		private void ucLagerPicker_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;
			// errorProvider.Clear removes all error markers of the dialog, so it is only called
			// when the storage location carries an error and is empty.
			if (errorProvider.GetError(this.cobLagerplatz) != "" && this.cobLagerplatz.Text == "")
				errorProvider.Clear();
		}

		/// <summary>
		/// Überprüft beim Validieren des Kostenkontos,
		/// ob ein Konflikt zwischen diesem Konto und dem Steuerschlüssel existiert.
		/// </summary>
		/// <param name="sender">Das Sender-Objekt</param>
		/// <param name="e">CancelEventArgs</param>
		private void ucKostenkonto_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;
			if (ucSachkonto.Konto == null) return;
			try
			{
				// Without a selected tax key, the zero tax key is loaded so that the account can
				// still be validated.
				Steuerschlüssel steuerschlüssel = this.cobSteuerSchlüssel.SelectedItem as Steuerschlüssel
					?? Steuerschlüssel.SteuerschlüsselLaden(WindowsControlLibrary.Benutzerverwaltung.User.Current, Steuerschlüssel.NullSchlüsselNummer);

				steuerschlüssel.AbweichendesKontoValidieren(ucSachkonto.Konto);
			}
			catch (System.ApplicationException ex)
			{
				// Cancel keeps focus in the cost account until the conflict with the tax key is
				// resolved.
				e.Cancel = true;
				ZephirEvents.Notification(ex);
				return;
			}
		}

		/// <summary>
		/// Aktualisiert die Quellensteuer-Liste nach einer Auswahländerung.
		/// </summary>
		private void ucQStGewinn_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null || loading) return;
			QuellensteuerlistviewAktualisieren();
		}

		/// <summary>
		/// Aktualisiert die Quellensteuer-Liste nach einer Auswahländerung.
		/// </summary>
		private void ucQStGwSt_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null || loading) return;
			QuellensteuerlistviewAktualisieren();
		}

		/// <summary>
		/// Aktualisiert die Quellensteuer-Liste nach einer Auswahländerung.
		/// </summary>
		private void ucQStMwSt_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null || loading) return;
			QuellensteuerlistviewAktualisieren();
		}

		/// <summary>
		/// Übernimmt nach einer Kontoauswahl den Steuerschlüssel des Kontos in die Position
		/// und füllt die Steuerschlüssel-Combobox neu.
		/// </summary>
		/// <param name="sender">Das Sender-Objekt</param>
		/// <param name="e">EventArgs</param>
		private void ucSachkonto_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;
			if (loading || ucSachkonto.Konto == null) return;
			if ((ucSachkonto.Konto.Steuerschlüssel) == null) return;

			try
			{
				ucSachkonto.Konto.Steuerschlüssel.AbweichendesKontoValidieren(this.ucSachkonto.Konto);

				Steuerschlüssel newSchlüssel = this.beleg.SteuerschlüsselTest(ucSachkonto.Konto.Steuerschlüssel.ID);
				// The tax key of the account is taken over when the position has none yet, or when
				// the document returns a key for it.
				if (pos.Steuerschlüssel == null || !(newSchlüssel == null) && !(pos.Steuerschlüssel == null))
					pos.Steuerschlüssel = newSchlüssel;

				// sachkontoleeren is false only while the tax key combo is being refilled.
				this.sachkontoleeren = false;
				SteuerschlüsselComboFüllen();
				this.sachkontoleeren = true;
			}
			catch (System.Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Übertragung des ausgewählten Zugeordneten Geschäftspartners 
		/// in der Groupbox auf den Groupbox-Lieferanten
		/// </summary>
		/// <param name="sender">Das Sender-Objekt</param>
		/// <param name="e">EventArgs</param>
		private void ucZugeordneterGeschäftspartner_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null || loading) return;
			// Counterpart to the direct-article picker, using the same flag so the two do not
			// trigger each other endlessly.
			this.loading = true;
			this.ucGeschäftspartnerDirektartikel.Geschäftspartner = this.ucZugeordneterGeschäftspartner.Geschäftspartner;
			this.loading = false;
			KonditionenLaden();
		}

		/// <summary>
		/// Bei Klick auf Link den Inhalt des gaebKorrekurText-Felds in einer MessageBox anzeigen.
		/// </summary>
		/// <param name="sender">der Sender dieses Events</param>
		/// <param name="e">die Argumente dieses Events</param>
		private void zlk_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// For all positions other than FolgeArtikelPosition, an empty message is shown.
			string str = this.pos is FolgeArtikelPosition
							? (this.pos as FolgeArtikelPosition).gaebKorrekurText
							: "";
			MessageBox.Show(this, str);
		}
		#endregion

		#region Methoden

		/// <summary>
		/// Räumt benutzte Ressourcen auf.
		/// </summary>
		/// <param name="disposing">true, wenn verwaltete Ressourcen gelöscht werden sollen
		/// ansonsten false.</param>
		protected override void Dispose(bool disposing)
		{
			// components is only created when the designer adds components, so it can be null.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion
	}
}
