/*
 * Edits a single document position inside a reduced dialog. It pulls a selling price from the
 * article, and it keeps unit price, discount and total price consistent through change handlers
 * that share the loading flag, so that values they write back do not start another full
 * recalculation. Buttons open sub-dialogs for short text, FL note, packaging links and label
 * printing, and a button toggles the extension panel. Closing with OK, Yes or No runs a chain of
 * checks before the position is saved and its prices are stored. Many handlers do nothing while no
 * current user is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using FormularModul;
using Microsoft.Win32;
using Textmodul;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Gebindeverwaltung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Serials;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Belege.BaseGUI
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
	/// <summary>
	/// Eine abgespeckte Version von MDI-Editors.BelegEditFormular
	/// </summary>
	public partial class BaseAuswahlDialog : ZephirBaseDialog
	{
		#region Protected functions
		/// <summary>
		/// VK-Preis aus dem Artikel in die Position übernehmen
		/// </summary>
		protected void VKPreisAusArtikelZiehen(Artikel Artikel)
		{
			// Only sales documents get a price here: without a document, or for a purchase
			// document, the position price stays untouched.
			if ((beleg == null) || BelegTypen.IsEinkaufbeleg(belegTyp))
				return;

			decimal dec_EK_BasisPreis;

			// Today's date comes from the database connection rather than the local clock, so the
			// action price window is checked against the server date.
			ZephirDate today = new ZephirDate(user.Datenbankverbindung.GetDateTime().Date);

			// The action price is offered only when both validity dates are set and today lies
			// inside the range, both ends included; even then the user must confirm, otherwise the
			// price list entry of the document is used.
			if ((Artikel.AktionspreisGültigVon != null)
				&& (Artikel.AktionspreisGültigBis != null)
					&& (Artikel.AktionspreisGültigVon <= today)
						&& (Artikel.AktionspreisGültigBis >= today))
			{

				if (MessageBox.Show(this, Sprachtools.Translate("Für diesen Artikel gibt es einen Aktionspreis von {0}. " +
					"Wollen Sie diesen Preis übernehmen?", Artikel.Aktionspreis.ToString("n2")),
					Sprachtools.Translate("Achtung Aktionspreis"),
					MessageBoxButtons.YesNo) == DialogResult.Yes)	// Aktionspreis ist gesetzt und noch in der Gültigkeit
				{
					// GetVK receives the document's gross/net setting together with the chosen
					// base price.
					dec_EK_BasisPreis = Artikel.GetVK(Artikel.Aktionspreis, beleg.BruttoNetto);
				}
				else
				{
					dec_EK_BasisPreis = Artikel.GetVK(Artikel.PreisListe[beleg.PreisListe], beleg.BruttoNetto);
				}
			}
			else
			{
				dec_EK_BasisPreis = Artikel.GetVK(Artikel.PreisListe[beleg.PreisListe], beleg.BruttoNetto);
			}

			// When the position discount applies, the discount comes from the calculation scheme
			// entry for the document's price list, and the base price is passed through
			// ProzentAbschlagenUmkehren with that discount before it becomes the unit price.
			if (PositionsRabattBerücksichtigen(Artikel))
			{
				pos.Rabatt = Artikel.BasisArtikel.KalkulationsSchema.Werte[beleg.PreisListe];
				dec_EK_BasisPreis = FMath.ProzentAbschlagenUmkehren(dec_EK_BasisPreis, pos.Rabatt);
			}

			// BruttoNetto beachten
			pos.EinzelPreis = beleg.MW_zu_GUI(dec_EK_BasisPreis, 6, null);
		}
		#endregion

		#region Private functions

		/// <summary>
		/// Stores the current form height as the extended height first, because buErweitert_Click
		/// restores that value whenever it switches to the extended state.
		/// </summary>
		private void ArtikelAuswahlDialog_VisibleChanged(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			originalHeight = Height;
			buErweitert_Click(null, null);
		}

		protected void buErweitert_Click(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			// Each call flips the state, so calling this twice returns the dialog to its previous
			// layout.
			extended = !extended;
			if (extended)
			{
				Height = originalHeight;
				buErweitert.Text = Sprachtools.Translate("Verringern");
				buErweitert.ImageIndex = 1;
				panelExtension.Visible = true;
			}
			else
			{
				// The collapsed height is the non-client frame height (Size minus ClientSize) plus
				// the client Y position just below buOK with a 10 pixel margin, so the form ends
				// right under the OK button.
				Height = Size.Height - this.ClientSize.Height + this.PointToClient(buOK.PointToScreen(new Point(0, buOK.Height + 10))).Y;
				buErweitert.Text = Sprachtools.Translate("Erweitern");
				buErweitert.ImageIndex = 0;
				panelExtension.Visible = false;
			}
		}

		private void buEtikettendruck_Click(object sender, EventArgs e)
		{
			// The list is sized from the document's position count but receives at most the
			// current position, and only when it has single objects; otherwise the label dialog
			// gets an empty list.
			List<IArtikelPosition> Positionen = new List<IArtikelPosition>(beleg.ArtikelPositionen.Count);

			using (BelegeModul.Etikettendruck Dialog = new BelegeModul.Etikettendruck())
			{
				if (pos.EinzelObjekte != null && pos.EinzelObjekte.Count > 0)
					Positionen.Add(pos);

				Dialog.ArtikelPositionen = Positionen;

				if (Dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					Dialog.AusgewaehltePositionenDrucken(this);
				}
			}
		}

		private void buFlNotiz_Click(object sender, EventArgs e)
		{
			using (var Dialog = new RichTextDialog())
			{
				Dialog.Text = Sprachtools.Translate("FL-Notiz");
				Dialog.LangOderKurzText = false;
				// The note is read-only when the document is closed or the OK button is protected.
				Dialog.Geschützt = beleg.Abgeschlossen || buOK.Protected;
				Dialog.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
				// An ArgumentException from assigning the stored RTF is only traced, so the dialog
				// still opens for editing.
				try
				{
					Dialog.Rtf = pos.FLNotiz;
				}
				catch (ArgumentException ex)
				{
					System.Diagnostics.Trace.WriteLine(ex.Message);
				}

				if (Dialog.ShowDialog(this) == DialogResult.OK)
				{
					pos.FLNotiz = Dialog.Rtf;
					// The FL note is persisted through the same SaveKurzText call that the short
					// text uses.
					pos.SaveKurzText();
				}
			}
		}

		/// <summary>
		/// GebindeAuswahl
		/// </summary>
		private void buGebindeZuordnungBearbeiten_Click(object sender, EventArgs e)
		{
			// The position is copied to a local and checked for null before the linked position is
			// looked up.
			IArtikelPosition tmpPos = pos;
			if (tmpPos == null)
				return;

			// Gebindeverknüpfung bearbeiten.
			using (var Auswahl = new GebindeAuswahlDialog(beleg.GetVerknüpftePosition(tmpPos), tmpPos, false, 
				BelegEditFormularBase.VorundZurückzuStände.GeschütztBeides))
			{
				Auswahl.Geschützt = beleg.Abgeschlossen;
				Auswahl.ShowDialog();
				// The packaging dialog may change the position quantity, so it is pushed back into
				// the quantity box and the quantity change handler is run by hand to recalculate.
				tbMenge.Value = pos.Menge;
				tbMengeBase_ContentChanged(this, null);
			}

			// The packaging carrier list is refilled after the dialog closes so it shows the
			// edited links.
			ctrlGebindeTrägerObjekte.FillListView();
		}

		/// <summary>
		/// Gewicht aus dem Artikel bzw. der Stückliste der Position aktualisieren.
		/// </summary>
		private void buGewichAkualisieren_Click(object sender, EventArgs e)
		{
			if (pos == null)
				return;

			// Weight source order: the article's weight, else the bill of materials weight
			// computed for quantity 1, else a zero weight from WertEinheit.GetWertEinheit.
			if (pos.Artikel != null)
				ucGewicht.WertEinheit = pos.Artikel.Gewicht;
			else if (pos.Stückliste != null)
				ucGewicht.WertEinheit = pos.BerechneStücklistenGewicht(pos.Stückliste, 1);
			else
				ucGewicht.WertEinheit = WertEinheit.GetWertEinheit(0, 19);
		}

		/// <summary>
		/// ausgewählte Position in einen anderen Artikel umwandeln
		/// </summary>
		private void buKonditionsArtikel_Click(object sender, EventArgs e)
		{
			this.Umwandeln();
		}

		/// <summary>
		/// BelegPositionKurztext bearbeiten
		/// </summary>
		private void buKurztext_Click(object sender, EventArgs e)
		{
			using (var Form = new RichTextDialog())
			{
				Form.Text = Sprachtools.Translate("Kurztext");
				Form.LangOderKurzText = false;
				Form.Geschützt = buOK.Protected;
				Form.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
				try
				{
					Form.Rtf = pos.KurzText;
				}
				catch (ArgumentException ex)
				{
					System.Diagnostics.Trace.WriteLine(ex.Message);
				}

				if (Form.ShowDialog(this) == DialogResult.OK)
				{
					pos.KurzText = Form.Rtf;
					pos.SaveKurzText();
				}
			}
		}

		// BelegPositionLangtext
		private void buLangtext_Click(object sender, EventArgs e)
		{
			OnLangTextClicked();
		}

		/// <summary>
		/// Benutzer bestätigt diese Position, also vorbereiten um die Eingabe der naechsten Position aus dieser abzuleiten.
		/// 
		/// </summary>
		private void buOK_Click(object sender, EventArgs e)
		{
			// Only sets the flag; OnClosing clears it again when the dialog closes with a result
			// other than OK, Yes or No.
			nächster = true;
		}

		private void buRabattAuswahl_Click(object sender, EventArgs e)
		{
			// Resetting rabattBerechnet before SelectRabatt(true) makes the discount selection run
			// again instead of reusing an earlier result.
			rabattBerechnet = false;

			if (!SelectRabatt(true))
				ZephirEvents.Notification(Sprachtools.Translate("Zu diesem Artikel wurde kein gültiger Rabatt oder Mengenstaffel gefunden "
					+ "die den Kriterien entsprechen."));


		}

		#endregion

		#region API

		/// <summary>
		/// InputValidation
		/// Prüfen, ob ein gültiger Lagerplatz ausgewählt wurde.
		/// </summary>
		private void cobLagerplatz_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			// Any selection that is not a LagerPlatz shows an error on the combo box; a valid one
			// clears every error of the provider.
			if (cobLagerplatz.SelectedItem as LagerPlatz == null)
				errorProvider.SetError(cobLagerplatz, Sprachtools.Translate("Ungültiger Lagerplatz"));
			else
				errorProvider.Clear();
		}

		/// <summary>
		/// Bei geänderter Lieferadresse den Quellensteuerschlüssel neu bestimmen
		/// </summary>
		private void cobLieferaddresse_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			// The withholding tax key is redetermined only outside loading and only when the
			// dialog was opened from sales documents.
			if( loading == false && IstVerkaufsbelegeAufrufer==true )
					Quellensteuerschlüsselbestimmen( pos.Artikel?.BasisArtikel );

		}

		private void cobSteuerSchlüssel_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			// With an account chosen, the selected tax key validates it; if that throws an
			// ApplicationException, the account is cleared and the message is shown.
			if (ucSachkonto.Konto != null)
			{
				try
				{
					(cobSteuerSchlüssel.SelectedItem as FiBuModul.Steuerschlüssel.Steuerschlüssel)
						?.AbweichendesKontoValidieren(ucSachkonto.Konto);
				}
				catch (ApplicationException ex)
				{
					ucSachkonto.Konto = null;
					ZephirEvents.Notification(ex);
				}
			}

			// Outside loading the withholding tax key is redetermined; during loading only the
			// withholding tax list view is refreshed.
			if (!loading)
				Quellensteuerschlüsselbestimmen( pos.Artikel?.BasisArtikel );
			else
				QuellensteuerlistviewAktualisieren();
		}

		private void ctrlGebindeTrägerObjekte_GebindeObjektAuswahlGeändert(object sender, EventArgs args)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			ArtikelObjekteFürGebindeArtikelLaden();
		}

		private void dateLieferfrist_AuswahlGeändert(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			// The due date counts as changed only for user edits outside loading, and only when it
			// differs from the position's due date.
			if (!loading && dateLieferfrist.ZephirValue != pos.FälligkeitsDatum)
				datelieferfristGeändert = true;
		}

		/// <summary>
		/// Workaround wegen verschiedener Fehler im CaptionBar
		/// </summary>
		private void lbGesamtpreis_LocationChanged(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			// zlk follows the total price label's location here and its size in the next handler,
			// so both stay aligned.
			zlk.Location = this.lbGesamtpreis.Location;
		}

		private void lbGesamtpreis_SizeChanged(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			zlk.Size = this.lbGesamtpreis.Size;
		}

		private void miKonditionsArtikel_Click(object sender, EventArgs e)
		{
			this.Umwandeln();
		}

		/// <summary>
		/// Liefertermin zwischen fix und normal umschalten.
		/// </summary>
		private void miLieferFix_Click(object sender, EventArgs e)
		{
			if (!pos.IstFix)
			{
				// tmp ends as the product of every position's fix flag converted to 0 or 1, so it
				// stays 1 only when all positions in the document are fix; one non-fix position
				// makes it 0.
				int tmp = 1; // Prüfen ob der gesamte Beleg FIX ist
				pos.IstFix = true;
				dateLieferfrist.ForeColor = Color.Red;
				laFälligkeitsdatum.ForeColor = Color.Red;
				miLieferFix.Text = Sprachtools.Translate("Liefertermin normal");


				foreach (IArtikelPosition TmpPos in beleg.ArtikelPositionen)
					tmp *= Convert.ToInt32(TmpPos.IstFix);

				// The document becomes fix only in this branch; switching a position back to
				// normal leaves the document flag as it is.
				if (!(beleg.IstFix) && tmp != 0)
					beleg.IstFix = true;

			}
			else
			{
				pos.IstFix = false;
				laFälligkeitsdatum.ForeColor = Control.DefaultForeColor;
				dateLieferfrist.ForeColor = Control.DefaultForeColor;
				miLieferFix.Text = Sprachtools.Translate("Liefertermin fix");
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			base.OnClosing(e);

			// OK, Yes and No all count as confirming the position; any other result skips the
			// checks and clears nächster.
			if (base.DialogResult == DialogResult.OK
			 || base.DialogResult == DialogResult.No
			 || base.DialogResult == DialogResult.Yes)
			{
				try
				{
					// The unit price is captured before validation and saving so the later price
					// storing methods receive the value from before this close.
					decimal einzelpreis_bisher = pos.EinzelPreis;

					// KonditionenLadenMöglich is held false during ValidateAllControls and set
					// back to true on both the failing and the passing path.
					KonditionenLadenMöglich = false;
					if (!ValidateAllControls(this))
					{
						e.Cancel = true;
                        ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie gültige Werte ein"));
						KonditionenLadenMöglich = true;
						return;
					}
					KonditionenLadenMöglich = true;

					// A pending error on the storage picker cancels the close without a further
					// message, since the error icon already shows the reason.
					if (errorProvider.GetError(ucLagerPicker) != "")
					{
						e.Cancel = true;
						return;
					}
					// Wertprüfung
					// Überschreitet der Gesamtpreis die Rechengrenzen des Programms?
					if (tbGesamtpreis.Value > tbGesamtpreis.MaxValue
						|| tbGesamtpreis.Value < tbGesamtpreis.MinValue)
					{
						e.Cancel = true;
						return;
					}
					// Überschreitet der Gesamtpreis zusammen mit dem bisherigen Beleg die erlaubte Bereichsgröße?
					if (NettoGesamtwert + tbGesamtpreis.Value > tbGesamtpreis.MaxValue)
					{
						e.Cancel = true;
						ZephirEvents.Notification(Sprachtools.Translate("Ihr Gesamtwert überschreitet zusammen mit dem bereits vorhandenen Nettogesamtwert den zulässigen Bereich von {0}.",
							tbGesamtpreis.MaxValue), Sprachtools.S_Warnung, MessageBoxIcon.Warning);
						return;
					}
					if (cobSteuerSchlüssel.Items.Count > 0)
					{	// Überschreitet der Gesamtpreis zusammen mit dem bisherigen Bruttobeleg die erlaubte Bereichsgröße?
						// The gross check adds the total scaled by the selected tax rate to the
						// existing gross value, e.g. total 100 at rate 19 adds 100 × 1.19 = 119,
						// and cancels if the sum leaves the range of tbGesamtpreis.
						if (BruttoGesamtwert
							+ tbGesamtpreis.Value * (1 + (cobSteuerSchlüssel.SelectedItem as FiBuModul.Steuerschlüssel.Steuerschlüssel).Steuersatz * 0.01M) > tbGesamtpreis.MaxValue
							|| BruttoGesamtwert
							+ tbGesamtpreis.Value * (1 + (cobSteuerSchlüssel.SelectedItem as FiBuModul.Steuerschlüssel.Steuerschlüssel).Steuersatz * 0.01M) < tbGesamtpreis.MinValue)
						{
							e.Cancel = true;
							ZephirEvents.Notification(Sprachtools.Translate("Ihr Gesamtwert überschreitet zusammen mit dem bereits vorhandenen Bruttogesamtwert den zulässigen Bereich von {0}.",
								tbGesamtpreis.MaxValue),
								Sprachtools.S_Warnung, MessageBoxIcon.Warning);
							return;
						}
					}

					if (ucLagerPicker != null)
					{	// Kein Artikel aus Hilfslägern, außer bei manueller Lagerwahl und Konsignationslägern
						// Helper storage areas are blocked only for main documents, and manual
						// storage selection and customer or supplier consignment storage are still
						// allowed.
						if (
							BelegTypen.IsHauptbeleg(belegTyp)
							&& LagerBereich.IstHilfslager(ucLagerPicker.LagerBereich)
							&& ucLagerPicker.LagerBereich.LagerTyp != LagerTyp.ManuelleLagerwahl
							&& ucLagerPicker.LagerBereich.LagerTyp != LagerTyp.Kundenkonsignationslager
							&& ucLagerPicker.LagerBereich.LagerTyp != LagerTyp.Lieferantenkonsignationslager)
						{
							e.Cancel = true;
							ZephirEvents.Notification(Sprachtools.Translate("Es dürfen keine Artikel aus Hilfslagern verwendent werden."));
							tabControl.SelectedTab = tabPageAllgemein;
							// Erweiterung einblenden, damit der Benutzer den Lagerbereich korrigieren kann
							if (!extended)
								buErweitert_Click(this, null);

							ucLagerPicker.Focus();
							return;
						}
					}

					// Mußte KSt Satz manuell geändert werden?
					// Bei Abrufbelegen spielen die EinzelSteuersätze natürlich keine Rolle
					if (!BelegTypen.IsAbrufbeleg(beleg.BelegTyp) &&
						// für Gutschrift bzw. Rückgabe nicht mehr Steuersatz kontrollieren bei Teilmengen 
						tbMenge.Value > pos.InRechnung &&
						ucSachkonto.Konto != null
						&& cobSteuerSchlüssel.SelectedItem != null
						&& ucSachkonto.Konto.Steuerschlüssel != null
						&& ucSachkonto.Konto.Steuerschlüssel.Steuersatz != (cobSteuerSchlüssel.SelectedItem as FiBuModul.Steuerschlüssel.Steuerschlüssel).Steuersatz)
					{
						// This is reached only for non-call-off documents when the quantity
						// exceeds the already invoiced quantity and both the account's and the
						// position's tax keys are set with different rates; the Faktura tab is
						// then shown.
						e.Cancel = true;
						ZephirEvents.Notification(Sprachtools.Translate("Der Steuersatz des Kontos paßt nicht zum Steuersatz der Position."));
						tabControl.SelectedTab = tabPageFaktura;
						return;
					}

					// SKR Kolumbien: enthält ein Beleg mehr als eine Bonpositon, dann soll die Sammelkontoauswahl des Dialogs im Beleg konsistent weitergegeben werden.
					if (fibuParam.SKRKolumbienEingestellt && beleg.Positionen.Count > 1)
					{
						FiBuModul.Base.IKontoInterface k;
						// With no ledger account or no collective account, the default payables or receivables account is
						// used as the reference, depending on whether this is a purchase document.
						// Bonus positions are left out of the comparison, and a mismatch only
						// warns without blocking.
						if (ucSachkonto.Konto == null || ucSammelkonto.Konto == null)
							k = BelegTypen.IsEinkaufbeleg(belegTyp) ? fibuParam.Verbindlichkeitenkonto : fibuParam.Forderungenkonto;
						else
							k = ucSammelkonto.Konto;

						// The first position whose collective account differs from the reference
						// is enough, so the loop stops there and only an information box is shown.
						bool bNachfragen = false;
						foreach (IArtikelPosition Position in beleg.ArtikelPositionen)
							if ((Position is BasisArtikelPosition)
								&& (Position.PositionsTyp != PositionsTyp.Bonusposition)
								&& (Position.Sammelkonto.ID != k.ID))
							{
								bNachfragen = true;
								break;
							}
						if (bNachfragen)
						{
							MessageBox.Show(this, Sprachtools.Translate("Das eingestellte Sammelkonto unterscheidet sich mit den Sammelkonten der anderen Belegpositionen."),
								Sprachtools.Translate("Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}

					try
					{
						// When the objects were loaded once, the object quantity is summed from
						// the list view tags, skipping items without an ILagerObjekt; otherwise
						// the stored total of the position's single objects is used.
						if ((ucObjekte.lvObjekte.Items != null))
						{
							decimal dec;
							if (obj_1x_geladen)
							{
								dec = 0;
								foreach (ListViewItem lvi in ucObjekte.lvObjekte.Items)
								{
									var o = lvi.Tag as ILagerObjekt;
									if (o!=null)
										dec += o.Menge;
								}
							}
							else
								dec = pos.EinzelObjekte.GesamtMenge;

							decimal Menge = tbMenge.Value;

							// The position quantity must cover the object total in its sign
							// direction: quantity 5 with objects totalling 7 cancels, and so does
							// quantity -5 with an object total of -7.
							if (((Menge >= 0M) && (Menge < dec))
								|| ((Menge < 0M) && (Menge > dec)))
							{
								e.Cancel = true;
								ZephirEvents.Notification(Sprachtools.Translate
									("Die Objektgesamtmenge ist zu groß, es sind nur {0} Objekte zulässig.",
									Format.Menge(Menge)));
								tabControl.SelectedTab = tabPageObjekte;
								return;
							}
						}
					}
					catch { }

					try
					{
						// The credit limit test runs before saving; a
						// ZephirIllegalOperationException from it or from saving cancels the close
						// and is shown, and a failed save cancels silently.
						WaWi.Belege.Base.Belege.KreditlimitTest(beleg, beleg.Geschäftspartner);
						if (!Speichern(true))
						{
							e.Cancel = true;
							return;
						}
					}
					catch (ZephirIllegalOperationException ex)
					{
						e.Cancel = true;
						ZephirEvents.Notification(ex, Sprachtools.S_Achtung);
						return;
					}

					// Prices are stored only for positions with a valid article ID; a supplier as
					// business partner selects the purchase price path, every other partner the
					// customer price path.
					if (DatensatzToolkit.IsValidID(pos.ArtikelID))
					{
						if (beleg.Geschäftspartner is Lieferant)
							EkPreiseAbspeichern(einzelpreis_bisher);
						else
							KundenpreiseAbspeichern(einzelpreis_bisher);
					}
				}
				catch (Exception ex)
				{
					// Any other exception in the checks cancels the close and is shown to the
					// user.
					e.Cancel = true;
                    ZephirEvents.Notification(ex, Sprachtools.S_Achtung);
				}

			}
			else
				nächster = false;
		}

		private void Picker_ContentChanged(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			// OK is locked when the dialog is protected or when both the description and the
			// picker number are empty.
			buOK.Protected = IsProtected || (tbBez1.Text == "" && Picker.Nummer == "");

			ButtonsAktualisieren();

			// Articles that do not allow a position discount get both discount fields locked after
			// every picker change.
			if (pos.Artikel != null && pos.BasisArtikel.PositionsRabatt == false)
			{
				tbRabatt.Protected = true;
				tbHerstellerrabatt.Protected = true;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Without a current user every key is reported as handled, so no shortcut reaches the
			// form.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return true;
			if (keyData == (Keys.Alt | Keys.D7))
				buKonditionsArtikel.PerformClick();
			else if (keyData == Keys.F4)
				buLangtext.PerformClick();
			else if (keyData == Keys.F5)
				buKurztext.PerformClick();
			else if (keyData == ZephirTastenBelegung.GetKey( ZephirKeyActions.ExtendedFormOpenClose ) 
				  || keyData == ZephirTastenBelegung.GetKey( ZephirKeyActions.ExtendedFormOpenCloseAlternate ))
			{	// Erweiterung anzeigen oder ausblenden
				buErweitert.PerformClick();
				return true;
			}
			else if (keyData == Keys.F2 || keyData == ZephirTastenBelegung.GetKey( ZephirKeyActions.Save ))
			{	// OK-Knopf erst im aktuell aktiven Tabpage, danach in den anderen, bzw im erweiterung
				// All four OK buttons are clicked one after another, so the save shortcut works
				// whichever tab or panel holds the visible one.
				buOK.PerformClick();
				buOK2.PerformClick();
				buOK3.PerformClick();
				buOK4.PerformClick();
			}
			else if (keyData == Keys.Escape)
				this.Close();
			else if (keyData == Keys.Return || keyData == Keys.Down)
			{
				// Return and Down first notify KeyWasPressed and are then passed on to the base
				// handling, so focus movement still happens.
				KeyWasPressed();
				return base.ProcessCmdKey(ref msg, keyData);
			}
			else
				return base.ProcessCmdKey(ref msg, keyData);

			return true;
		}

		// Wenn der Benutzer die Erweiterung hat, dann soll zB das erweiterte Layout angezeigt werden.
		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			// Changing the tab always brings up the extended layout if it is collapsed.
			if (!(extended))
				this.buErweitert_Click(this, EventArgs.Empty);

			// The position is saved before the objects are loaded, so the objects tab works on the
			// current position values.
			if (tabControl.SelectedTab == tabPageObjekte && PositionsToolkit.HatObjektbehandlung(pos))
			{	// Position speichern und die Objekte laden
				Speichern(false);
				ObjekteLaden();
			}
		}

		/// <summary>
		/// Das Eingabe-Textboxfeld des Einzelpreise wurde verändert.
		/// </summary>
		protected void tbEinzelpreis_ContentChanged(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			try
			{	// Der alte Rabattwert und die GesamtMenge
				// For articles without position discount, both discounts are treated as zero,
				// whatever the boxes contain.
				decimal rabatt = (pos.Artikel != null && !pos.BasisArtikel.PositionsRabatt) ? 0 : tbRabatt.Value;
				decimal dec_HersRabatt = (pos.Artikel != null && !pos.BasisArtikel.PositionsRabatt) ? 0 : tbHerstellerrabatt.Value;
				decimal gesamt_menge = tbMenge.Value;

				// During loading only the discounted unit price and the cost price are
				// recalculated, so values written by other handlers don't trigger the full chain
				// again.
				if (this.loading)
				{
					EinzelpreisMitRabattberechnen();
					Selbstkostenberechnen();
					return;
				}

				// Setting loading before writing the discount boxes makes their change handlers
				// take their short loading path.
				loading = true;
				if (IstVerkaufsbelegeAufrufer == true)
					tbHerstellerrabatt.Text = (dec_HersRabatt == 0 ? "" : dec_HersRabatt.ToString());

				tbRabatt.Text = (rabatt == 0 ? "" : rabatt.ToString());
				// The discount is then passed as zero because the total is computed from the
				// already discounted unit price field.
				rabatt = 0;

				// Hier wird die Position bereits neu berechnet
				EinzelpreisMitRabattberechnen();
				decimal dec_Einzelpreis = this.tbEinzelpreisRabattiert.Value;

				tbGesamtpreis.Value = WaWi.Belege.Base.Belege.PositionsGesamtpreisBerechnen(dec_Einzelpreis, pos.MengeProPreis,
					gesamt_menge, rabatt, beleg.NksBelegwährung, pos.bVerkaufseinheitAusgewählt);
				Selbstkostenberechnen();

				loading = false;
			}
			catch (FormatException) { }
		}

		/// <summary>
		/// Das Eingabefeld des Einzelpreises wurde verlassen, der Einkaufspreis wird an die Objekte weitergegeben.
		/// </summary>
		private void tbEinzelpreis_Leave(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			// Only an editable unit price in a purchase context with object handling is passed on
			// to the objects, converted back to the main currency with 20 decimal places.
			if (tbEinzelpreis.Protected == false
			 && ucObjekte.IstEinkauf == true
			 && PositionsToolkit.HatObjektbehandlung(pos)) // Vom Artikel die ausgewählte Serie mit anpassen
				ucObjekte.SetEKP(beleg.GUI_zu_MW(tbEinzelpreis.Value, 20, null));
		}
		/// <summary>
		/// Das Eingabe-Textboxfeld des Einzelpreises wurde verändert.
		/// </summary>
		private void tbEinzelpreis_TextChanged(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			// Only edits while the box has focus count, so prices set by code do not mark the unit
			// price as changed.
			if (tbEinzelpreis.Focused)
				einzelpreisGeändert = true;
		}

		/// <summary>
		/// Das Eingabe-Textboxfeld des Selbstkostenpreises wurde verändert.
		/// </summary>
		private void tbSelbstkostenPreis_TextChanged(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			HerstellerrabattBerechnen(false);
		}

		/// <summary>
		/// Der Positionsendpreis-Text wurde verändert.
		/// </summary>
		public void tbGesamtpreis_ContentChanged(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			try
			{
				// Empty boxes count as 0; text that does not parse raises a FormatException, which
				// is caught below so the handler stops quietly.
				decimal gesamtpreis = tbGesamtpreis.Text == "" ? 0 : decimal.Parse(tbGesamtpreis.Text);
				decimal einzelpreis = tbEinzelpreis.Text == "" ? 0 : decimal.Parse(tbEinzelpreis.Text);
				decimal gesamt_menge = tbMenge.Text == "" ? 0 : decimal.Parse(tbMenge.Text);

				if (loading)
				{	// Rekücksprung
					QuellensteuerlistviewAktualisieren();
					return;
				}

				loading = true;
				// Unit price is recomputed from the total when the unit price was zero on entering
				// the box, when the signs differ, or when the total is at least as large as the
				// unit price; e.g. unit 10 with total 12 recomputes the unit price, while total 8
				// keeps it and derives a discount.
				if (einzelpreisIstNull || Math.Sign(gesamtpreis) != Math.Sign(einzelpreis)
					|| Math.Abs(gesamtpreis) >= Math.Abs(einzelpreis))
				{
					decimal dec;
					// In this branch the discount comes out of PositionsEinzelpreisBerechnen
					// through its out parameter and replaces the discount box value.
					einzelpreis = WaWi.Belege.Base.Belege.PositionsEinzelpreisBerechnen(gesamtpreis, pos.MengeProPreis,
						gesamt_menge, 0, out dec, beleg.NksPreise, pos.bVerkaufseinheitAusgewählt);
					tbEinzelpreis.Value = einzelpreis;
					tbRabatt.Value = dec;
				}
				else
				{
					tbRabatt.Value = WaWi.Belege.Base.Belege.PositionsRabattBerechnen(gesamtpreis, einzelpreis, pos.MengeProPreis, gesamt_menge, VerkaufsEinheitAusgewählt);
				}

				QuellensteuerlistviewAktualisieren();
				loading = false;
			}
			catch (FormatException) { }
		}

		private void tbGesamtpreis_Enter(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			// The zero-price state is taken when the total box gets focus, so the total handler
			// decides based on the unit price as it was before editing.
			einzelpreisIstNull = tbEinzelpreis.Value == 0M;
		}

		private void tbGesamtpreis_TextChanged(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			// Every text change of the total re-runs the negative gross margin test.
			TestAufNegativenRohertrag();
		}

		/// <summary>
		/// Das Eingabe-Textboxfeld des Herstellerrabatts wurde verändert.
		/// </summary>
		private void tbHerstellerrabatt_TextChanged(object sender, EventArgs e)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			try
			{
				// The flag is set only for user edits; outside loading it is cleared again after
				// the recalculation, so it remains set only for edits that arrive during loading.
				if (tbHerstellerrabatt.Focused)
					rabattGeändert = true;

				if (loading)
					Selbstkostenberechnen();
				else
				{
					loading = true;
					// Articles without position discount get the manufacturer discount box locked
					// before the cost price is recalculated.
					if (pos.Artikel != null && pos.BasisArtikel.PositionsRabatt == false)
					{
						tbHerstellerrabatt.Protected = true;
					}

					Selbstkostenberechnen();
					loading = false;
					rabattGeändert = false;
				}
			}
			catch (FormatException) { }
		}

		#endregion
	}
}
