using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Glieder des Bearbeitungsformulars, die die Teildateien nutzen und die nur die ältere Kopie
	/// (BelegeModul) hält; von dort übernommen.
	/// </summary>
	public partial class BelegEditFormularBase
	{
		// Die Belegtypen, die die Teildateien beim Namen BelegTypX prüfen.
		private static readonly BelegTyp BelegTypAnfrage = BelegTyp.Anfrage;
		private static readonly BelegTyp BelegTypAngebot = BelegTyp.Angebot;
		private static readonly BelegTyp BelegTypAuftragsbestätigung = BelegTyp.Auftragsbestätigung;
		private static readonly BelegTyp BelegTypBestellung = BelegTyp.Bestellung;
		private static readonly BelegTyp BelegTypGarantie = BelegTyp.Garantie;
		private static readonly BelegTyp BelegTypGutschrift = BelegTyp.Gutschrift;
		private static readonly BelegTyp BelegTypJobticket = BelegTyp.Jobticket;
		private static readonly BelegTyp BelegTypKombi = BelegTyp.Kombi;
		private static readonly BelegTyp BelegTypKommission = BelegTyp.Kommission;
		private static readonly BelegTyp BelegTypKommissionslieferung = BelegTyp.Kommissionslieferung;
		private static readonly BelegTyp BelegTypLieferantenrechnung = BelegTypen.Map(BelegTyp.Lieferantenrechnung);
		private static readonly BelegTyp BelegTypLieferung = BelegTyp.Lieferung;
		private static readonly BelegTyp BelegTypProformaRechnungKombi = BelegTyp.ProformaRechnungKombi;
		private static readonly BelegTyp BelegTypRechnung = BelegTyp.Rechnung;

		/// <summary>Wird gesetzt, solange das Formular schließt.</summary>
		private bool isClosing;

		/// <summary>Der bearbeitete Beleg.</summary>
		public BelegBase Beleg
		{
			get { return beleg; }
		}

		/// <summary>Die Positionsliste (das Formular hat eine).</summary>
		protected BelegPositionenListView CurrentPositionenListview
		{
			get { return lvPositionen; }
		}

		/// <summary>Kurzbezeichnung der Anzeigewährung: Belegwährung oder Mandantenwährung.</summary>
		private string WährungAnzeige
		{
			get { return (beleg.DruckInBelegwährung ? beleg.Währung.Kurzbez : User.Current.Mandant.Währung.Kurzbez); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		private bool AllowDropPos
		{
			get { return lvPositionen.AllowDrop; }
			set
			{
				try
				{
					if (lvPositionen.AllowDrop != value)
						lvPositionen.AllowDrop = value;
				}
				catch (Exception e)
				{
					ZephirEvents.Notification(e.ToString());
				}
			}
		}

		/// <summary>Die im ListView ausgewählte Position, oder null.</summary>
		private IPosition AusgewähltePosition
		{
			get
			{
				if (lvPositionen.SelectedIndices.Count == 0)
					return null;
				else
					return (lvPositionen.Items[lvPositionen.SelectedIndices[0]]).Tag as IPosition;
			}
		}

		/// <summary>Die im ListView ausgewählte Artikelposition, oder null.</summary>
		private IArtikelPosition AusgewählteArtikelPosition
		{
			get
			{
				if (lvPositionen.SelectedIndices.Count == 0)
					return null;
				else
					return (lvPositionen.Items[lvPositionen.SelectedIndices[0]]).Tag as IArtikelPosition;
			}
		}

		/// <summary>Merkt den obersten sichtbaren Eintrag der Positionsliste (EnsureVisible2 stellt ihn wieder her).</summary>
		private void SaveLVPosition()
		{
			aktLVPosition = lvPositionen.TopItem != null ? lvPositionen.TopItem.Index : 0;
		}

		/// <summary>
		/// Meldet den Abonnenten die geänderte Artikelposition (PositionChanged, nur wenn es eine ist)
		/// und den geänderten Beleg (BelegChanged).
		/// </summary>
		private void FireEvents(IPosition Position)
		{
			IArtikelPosition artikelPosition = Position as IArtikelPosition;
			if (artikelPosition != null && PositionChanged != null)
				PositionChanged(artikelPosition);
			if (BelegChanged != null)
				BelegChanged(beleg);
		}

		/// <summary>
		/// Index für neue Positionen, aus der älteren Kopie: ohne Auswahl am Ende, sonst an der
		/// ausgewählten Position. Der Schalter (Aufruf nicht aus einem Kontextmenü) ändert daran nichts.
		/// </summary>
		private int GetEinfügeIndex(bool NichtAusKontextmenü)
		{
			if (lvPositionen.SelectedIndices.Count == 0)
				return beleg.Positionen.Count;
			else
				return lvPositionen.SelectedIndices[0];
		}

		/// <summary>
		/// Zeigt das Gesamtgewicht aller Positionen in der eingerichteten Gewichtseinheit (ältere Kopie:
		/// GesamtGewichtberechnen(true)); die Summe bildet jetzt BelegBase.BerechneGesamtGewicht.
		/// </summary>
		private void GesamtGewichtberechnen()
		{
			ucGewichtGesamt.WertEinheit = WaWi.Belege.Base.BelegBase.BerechneGesamtGewicht(beleg, null);
		}

		/// <summary>
		/// Übernimmt Belege aus der Belegübersicht in diesen Beleg (ältere Kopie, an die neueren Typen
		/// angepasst): erst speichern, dann die Übersicht im Übernahmemodus zeigen, danach neu laden.
		/// </summary>
		private void BelegÜbernahme()
		{
			if (!tsÜbernehmen.Enabled || !tsÜbernehmen.Visible) return;
			if (!Speichern()) return;

			ucGeschäftspartner.Protected = true;
			using (BelegeFormularBase objFormular = GetBelegeFormular(ÜberführungsProlog, null))
			{
				if (objFormular.ShowDialog(this) == DialogResult.OK)
				{
					beleg.SetModified();
					beleg.Save();

					MaskenLaden();
					if (beleg.BelegTyp != BelegTyp.Angebot)
					{
						lvFakturaHinweis.Items.Clear();
						foreach (BelegeFakturahinweis item in BelegeFakturahinweis.GetElternBelegFakturahinweise(beleg.ID))
							lvFakturaHinweis.Items.Add(new ListViewItem(new string[] { item.Bezeichnung, item.FakturaHinweis }));
					}
					ucGeschäftspartner.Protected = false;
					UpdateButtons();
					if (!beleg.Ausgedruckt)
					{
						WaWi.Belege.Base.Belege.PositionenNeuNummerieren(beleg, PosNummerierungsOptionen.Alle);
						lvPositionen.Refresh();
					}
					GesamtGewichtberechnen();
				}
				else
				{
					beleg.SetModified();
					MaskenLaden();
					ucGeschäftspartner.Protected = false;
					UpdateButtons();
				}
			}
		}

		/// <summary>
		/// Druckt den Beleg (ältere Kopie, an die neueren Typen angepasst): eine Rechnung wird erst auf
		/// SRE geprüft, ungespeicherte Änderungen werden gespeichert; Druckbeleg_Closed setzt danach den
		/// Status. Aufkleber- und elektronischer Druck gehen an den Belegdruck; ein Zugferd-Export wird
		/// nicht übergeben (alle Aufrufer geben null).
		/// </summary>
		private void BelegDrucken(bool Aufkleberdruck, bool Schnelldruck, bool ElekRechnung, object Zugferd)
		{
			try
			{
				if (beleg.TypSchlüssel == TypSchlüssel.Rechnung)
					Überprüfe_SRE(beleg, true);

				if (beleg.Editiermodus)
					Speichern();

				Belegdruck druck = new Belegdruck();
				druck.Aufkleberdruck = Aufkleberdruck;
				druck.ElekRechnung = ElekRechnung;
				druck.Closed += Druckbeleg_Closed;
				druck.Drucken(this, beleg, Schnelldruck);
			}
			catch (ZephirIllegalOperationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>Fügt eine Position ein und wendet dabei die Folgeartikel an (wie die meisten Aufrufer).</summary>
		private bool InsertBelegPosition(IPosition Pos)
		{
			return InsertBelegPosition(Pos, true);
		}

		/// <summary>
		/// Übernimmt das Belegdatum und zeigt die daraus berechneten Fälligkeiten (ältere Kopie); bei einer
		/// Auftragsbestätigung ist die bestätigte Fälligkeit Belegdatum plus Skontotage.
		/// </summary>
		private void FälligkeitsDatumAktualisieren()
		{
			this.beleg.BelegDatum = this.dateBeleg.ZephirValue;
			this.beleg.FälligkeitsDatumBerechnen();
			this.dateFällig.ZephirValue = this.beleg.FälligkeitsDatum;
			this.dateFällig2.ZephirValue = this.beleg.FälligkeitsDatum2;

			if (this.beleg.BelegTyp == BelegTyp.Auftragsbestätigung)
				this.datebestFällig.ZephirValue = this.beleg.BelegDatum.AddDays_WorkWeek(this.beleg.Zahlungsbedingung.SkontoTage);
			else
				this.datebestFällig.ZephirValue = this.beleg.FälligkeitsDatumBestätigt;
		}

		/// <summary>Setzt den Index, an dem neue Positionen eingefügt werden.</summary>
		private void EinfügeindexSetzen(int Index)
		{
			einfügeIndex = Index;
		}

		private bool GeschäftspartnerTest()
		{
			// Positions cannot be edited or added until the document has a business partner.
			if (beleg.Geschäftspartner == null)
			{
				MessageBox.Show(this, Sprachtools.Translate("Sie müssen erst einen {0} angeben", beleg.GeschäftspartnerBez));
				ucGeschäftspartner.Focus();
				return false;
			}
			return true;
		}

		private bool EinfügeTest(bool first)
		{
			// Documents not yet printed can always take a new line; numbering is checked only for
			// printed ones.
			if (!beleg.Ausgedruckt)
				return true;

			bool exc = false;
			try
			{
				// Es wird eine Exception geworfen sobald keine freien Nummern mehr zur Verfügung stehen 
				// Diese wird hier ausgefangen werden
				beleg.GetNewPosNumber(einfügeIndex);
			}
			catch (ZephirIllegalOperationException)
			{
				exc = true;
			}

			if (exc)
			{
				// The renumbering prompt appears only on the first pass of an insert loop, with No
				// as the default. Later passes that run out of numbers end the loop quietly.
				if (first && MessageBox.Show(this, Sprachtools.Translate("Die Position kann nicht eingefügt werden, da keine Nummern mehr frei sind. Soll der Druckstatus zurückgesetzt und der Beleg neu nummeriert werden?"), Sprachtools.Translate("Beleg neu nummerieren?"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					// Clearing the printed flag frees the numbering. editiermodus is off while the
					// checkbox is set, so the form does not treat it as a user edit.
					beleg.Ausgedruckt = false;
					editiermodus = false;
					cbAusgedruckt.Checked = false;
					editiermodus = true;

					return true;
				}
				else
					return false;

			}
			else
				return true;
		}
	}
}
