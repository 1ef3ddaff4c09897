using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Gebindeverwaltung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Stückliste;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Glieder des Bearbeitungsformulars, die die Teildateien aufrufen und die keine Teildatei hält:
	/// aus der älteren Kopie (BelegeModul) an die neueren Typen angepasst, sonst aus den Aufrufern
	/// erschlossen.
	/// </summary>
	public partial class BelegEditFormularBase
	{
		/// <summary>Menüeintrag "Datensatzänderungen" (wie in den übrigen Masken, nur Rechte-Schalter).</summary>
		private MenuItem miDatensatzÄnderungen = new MenuItem();

		/// <summary>Der Controller, der die Belege dieses Formulars hält.</summary>
		public BelegController Belegcontroller
		{
			get { return belegController; }
		}

		/// <summary>
		/// Beim Schließen die offene Belegübersicht neu suchen lassen (gesetzt, wenn dieses Formular
		/// aus einer Überführung hervorging).
		/// </summary>
		public bool UpdateNachSchließen
		{
			get { return updateNachSchließen; }
			set { updateNachSchließen = value; }
		}

		/// <summary>Die im ListView ausgewählten Positionen in ihrer Reihenfolge.</summary>
		private List<IPosition> AusgewähltePositionen
		{
			get
			{
				List<IPosition> liste = new List<IPosition>();
				foreach (int index in lvPositionen.SelectedIndices)
				{
					IPosition pos = lvPositionen.Items[index].Tag as IPosition;
					if (pos != null)
						liste.Add(pos);
				}
				return liste;
			}
		}

		/// <summary>
		/// Übergabedatum der ersten Sendung dieses Belegs (ältere Kopie), ohne Sendung oder bei einem
		/// Datenbankfehler null.
		/// </summary>
		private ZephirDate VersandDatum
		{
			get
			{
				try
				{
					using (DataReaderEx reader = dbConn.getResultReaderEx(
						"SELECT dateUebergebenAm FROM pakete p JOIN sendung s ON p.SendungID=s.SendungID WHERE p.BelegID=@beleg",
						new Parameter("beleg", beleg.ID)))
					{
						if (reader != null && reader.Read())
							return reader.GetZephirDate(0);
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex.Message);
				}
				return null;
			}
		}

		/// <summary>
		/// Nur Lieferantenbeistellungen im Beleg: dann ändert die bestätigte Lieferfrist die
		/// Positionen nicht.
		/// </summary>
		private bool nurLBSVorhanden
		{
			get
			{
				if (beleg.ArtikelPositionen.Count == 0)
					return false;
				foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
					if (pos.PositionsTyp != PositionsTyp.Lieferantenbeistellung)
						return false;
				return true;
			}
		}

		/// <summary>
		/// Die Zweitbelegnummer wird bei Belegtypen ohne eigene Bezeichnung dafür ausgeblendet (ältere
		/// Kopie).
		/// </summary>
		private void BelegnummernEingabeAnpassen()
		{
			laBelegnummer2.Text = BelegDruckeinstellungen.Belegnummer2.BelegSpezifischeBezeichnung(beleg.BelegTyp);
			if (laBelegnummer2.Text == "")
			{
				laBelegnummer2.Hide();
				tbBelegnummer2.Hide();
			}
		}

		/// <summary>Schaltet alle Einträge der beiden Positions-Kontextmenüs (ältere Kopie).</summary>
		private void ContextMenuItemsEnabledSetzen(bool StatusEnabled)
		{
			foreach (ToolStripItem item in menuNeu.Items)
				item.Enabled = StatusEnabled;
			foreach (MenuItem item in itemMenu2.MenuItems)
				item.Enabled = StatusEnabled;
		}

		/// <summary>Öffnet das Menü des Abschließen-Knopfs (wie das Überführungsmenü).</summary>
		private void FunktionsMenuAnzeigen()
		{
			if (tsAbschließen.Enabled && tsAbschließen.Available)
				tsAbschließen.ShowDropDown();
		}

		/// <summary>
		/// Übergibt den Beleg an die Transportdienstsoftware (ältere Kopie): erst Gewicht und Beleg
		/// speichern, danach das Versanddatum zeigen.
		/// </summary>
		private void BelegSenden()
		{
			if (!PermSet.Edit)
				return;
			GesamtGewichtberechnen();
			Speichern();
			WaWi.Pakete.Senden.Versenden(beleg);
			dateVersendet.ZephirValue = VersandDatum;
			tsSenden.Enabled = WaWi.Pakete.Senden.BelegPaketTest(beleg, dbConn, false);
		}

		/// <summary>
		/// Die Taste "Neu": eine neue Position über das Neu-Menü, sonst ein neuer Beleg über den
		/// Neu-Knopf der Maske.
		/// </summary>
		private void OnNeuBeide()
		{
			if (tsNeuDropDown.Enabled && tsNeuDropDown.Available)
				Neu();
			else if (PermSet.New)
				NeuAusführen();
		}

		/// <summary>
		/// Der Belegpreis wurde in der Maske geändert: der Beleg gilt als geändert, sobald der Wert
		/// vom gespeicherten abweicht (umgelegt wird er beim Verlassen des Felds).
		/// </summary>
		private void BelegpreisGeändert()
		{
			if (!editiermodus || isChanging || isLoading) return;
			if (Math.Round(tbBelegpreis.Value, 2) != beleg.BW_zu_GUI(beleg.Gesamtwert, 2, null))
				beleg.SetModified();
		}

		#region Lieferanschriften

		/// <summary>Neue Lieferanschrift über den Dialog anlegen (ältere Kopie).</summary>
		private void AddAnschrift()
		{
			int oldStandardlieferanschriftID = beleg.DefaultLieferanschriftID;
			Lieferanschrift la = new Lieferanschrift(beleg);
			using (LieferanschriftDialog dlg = new LieferanschriftDialog(la, false))
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					InsertLieferanschriftItem(la);
					la.Save();
				}
				else
					la.Delete();
			}
			LieferanschriftÜbernehmenAbfrage(oldStandardlieferanschriftID, la, false);
		}

		/// <summary>Lieferanschrift bearbeiten; die zweite Zeile der Liste wird als Standard geöffnet (ältere Kopie).</summary>
		private void EditAnschrift(Lieferanschrift la, ListViewItem lvi)
		{
			using (LieferanschriftDialog dlg = new LieferanschriftDialog(la, lvi.Index == 1))
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					UpdateLieferanschriftItem(la, lvi);
					la.Save();
				}
			}
		}

		/// <summary>
		/// Weicht eine Lieferanschrift des Belegs von der Anschrift des Geschäftspartners ab?
		/// </summary>
		private bool Hat_Abweichende_Lieferanschrift()
		{
			if (beleg.Geschäftspartner == null || beleg.Geschäftspartner.Anschrift == null)
				return false;
			foreach (Lieferanschrift la in beleg.Lieferanschriften)
			{
				if (la.Anschrift != null && !la.Anschrift.IstGleich(beleg.Geschäftspartner.Anschrift))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Nach dem Wechsel des Geschäftspartners: ein Beleg ohne Lieferanschrift erhält die des
		/// Partners; eine Standardlieferanschrift, die noch zum vorigen Partner gehört, geht auf den
		/// neuen über (Anschrift und Ansprechpartner von ihm).
		/// </summary>
		private void GPLieferanschriftupdate()
		{
			WaWi.Geschäftspartner.Geschäftspartner gp = beleg.Geschäftspartner;
			if (gp == null) return;

			if (beleg.Lieferanschriften.Count == 0)
			{
				Lieferanschrift neu = new Lieferanschrift(beleg, gp.ID, 0);
				neu.insert();
				beleg.Lieferanschriften.Add(neu);
				return;
			}

			Lieferanschrift la = beleg.GetDefaultLieferanschrift();
			if (la.Geschäftspartner != null && la.Geschäftspartner.ID != gp.ID)
			{
				la.SetGeschäftspartner(gp, true);
				la.Save();
			}
		}

		/// <summary>
		/// Nach einer Überführung: die Lieferanschrift des neuen Belegs, die der Standardlieferanschrift
		/// des Quellbelegs gleicht, wird dort Standard.
		/// </summary>
		private void SetzeNeuenLieferadressenStandardVon(BelegBase QuellBeleg, BelegBase NeuerBeleg)
		{
			if (QuellBeleg.Lieferanschriften.Count == 0 || NeuerBeleg.Lieferanschriften.Count == 0)
				return;
			Lieferanschrift standard = QuellBeleg.GetDefaultLieferanschrift();
			foreach (Lieferanschrift la in NeuerBeleg.Lieferanschriften)
			{
				if (la.LieferanschriftenGleich(standard))
				{
					if (!la.IsDefault)
					{
						la.IsDefault = true;
						NeuerBeleg.SetModified();
					}
					return;
				}
			}
		}

		#endregion

		#region Abschließen

		/// <summary>
		/// Abschließen bzw. dessen Rücknahme über den Schalter "Abgeschlossen" (ältere Kopie): vor dem
		/// Abschluss wird bei Fremdwährung der Kurs geprüft, eine Bestellung bucht ihre offenen
		/// Beistellungen aus; gebuchte Belege bleiben abgeschlossen.
		/// </summary>
		private void Abschließen()
		{
			if (!beleg.Abgeschlossen)
			{
				if (MessageBox.Show(this, Sprachtools.Translate("Soll der Beleg wirklich abgeschlossen werden?"), Sprachtools.Translate("Beleg abschließen"), MessageBoxButtons.OKCancel) == DialogResult.OK)
				{
					try
					{
						if (beleg.Kurs != 1 && KursPrüfenUndKorrigieren())
						{
							beleg.History.LogItemGeändert("Automatische FiBu-Korrektur:", "Kurs");
							PositionenUmrechnen(tbKurs.Value);
							tbKurs.Value = beleg.Kurs;
							beleg.UpdateStats(false);
						}

						if (Speichern())
						{
							if (beleg.BelegTyp == BelegTyp.Bestellung)
								LBSbeiWareneingangAbschließen();
							AbschließenAusführen();
						}
						else
						{
							beleg.Abgeschlossen = false;
							cbAbgeschlossen.Checked = false;
						}
					}
					catch (ApplicationException ex)
					{
						ZephirEvents.Notification(ex);
					}
				}
				else
					cbAbgeschlossen.Checked = false;
			}
			else if (!beleg.Verbucht)
			{
				if (beleg.DatevAusgelagert)
					MessageBox.Show(this, Sprachtools.Translate("WARNUNG: Der Beleg wurde bereits für die DATEV exportiert!\r\rEs wird empfohlen, den Brutto-/Nettowert nicht zu verändern!"), Sprachtools.Translate("Beleg abschließen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				if (MessageBox.Show(this, Sprachtools.Translate("Soll das Abschließen des Belegs wirklich rückgängig gemacht werden?"), Sprachtools.Translate("Beleg abschließen"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.OK)
				{
					try
					{
						if (Speichern())
							MaskeAnpassen();
						else
						{
							beleg.Abgeschlossen = true;
							cbAbgeschlossen.Checked = true;
						}
					}
					catch (ApplicationException ex)
					{
						ZephirEvents.Notification(ex);
					}
				}
				else
					cbAbgeschlossen.Checked = true;
			}
			else
			{
				cbAbgeschlossen.Checked = true;
				MessageBox.Show(this, Sprachtools.Translate("Bei gebuchten Belegen kann der Status \"Abgeschlossen\" nicht mehr rückgängig gemacht werden."));
			}
		}

		/// <summary>Maske auf "abgeschlossen" stellen, ohne den Schalter-Handler erneut auszulösen (ältere Kopie).</summary>
		private void AbschließenAusführen()
		{
			MaskeAnpassen();
			bool oldload = isLoading;
			isLoading = true;
			cbAbgeschlossen.Checked = true;
			isLoading = oldload;
			cbAbgeschlossen.Protected = false;
			cbArchiv.Protected = false;
		}

		/// <summary>
		/// Sucht in höchstens 50 Schritten zu je einem Millionstel den Kurs, bei dem die je
		/// Steuerschlüssel umgerechneten Beträge die Belegsumme genau treffen (ältere Kopie); nur dann
		/// wird er eingetragen und true geliefert.
		/// </summary>
		private bool KursPrüfenUndKorrigieren()
		{
			decimal sollWert = beleg.NettoGesamtWert + beleg.SteuerBetrag;
			decimal schritt = 0.000000M;
			decimal kurs = beleg.Kurs;
			decimal betrag, summe;

			for (int i = 0; i < 50; ++i)
			{
				summe = 0.00M;
				for (int j = 0; j < 3; ++j)
				{
					if (beleg.Steuerschlüssel[j] != null)
					{
						betrag = FMath.Round(beleg.SteuerschlüsselGesamtWertNetto[j] / kurs);
						summe += (betrag + FMath.Round(betrag * beleg.Steuerschlüssel[j].Steuersatz / 100));
					}
				}

				betrag = FMath.Round(summe * kurs, 2) - sollWert;

				if (betrag == 0)
				{
					if (i == 0)
						return false;
					beleg.Kurs = kurs;
					return true;
				}

				if (i == 0)
					schritt = betrag > 0 ? 0.000001M : -0.000001M;

				kurs += schritt;
			}
			return false;
		}

		#endregion

		#region Datumsänderungen

		/// <summary>
		/// Früheste Fälligkeit der noch offenen Positionen (ganz abgerufene zählen nicht), sonst der
		/// übergebene Vorgabewert (ältere Kopie).
		/// </summary>
		private ZephirDate dateFälligGetDefault(ZephirDate defaultDate)
		{
			ZephirDate fälligkeitsDatum = null;
			foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
			{
				if (pos.BestellungsPosition != null && pos.BestellungsPosition.AbgerufeneMenge >= pos.BestellungsPosition.Menge)
					continue;
				if (pos.FälligkeitsDatum != null && (fälligkeitsDatum == null || pos.FälligkeitsDatum.Date < fälligkeitsDatum.Date))
					fälligkeitsDatum = pos.FälligkeitsDatum;
			}
			if (fälligkeitsDatum == null)
				fälligkeitsDatum = defaultDate;
			return fälligkeitsDatum;
		}

		/// <summary>
		/// Bei Hauptbelegen mit Positionen: fragt, ob die Positionen (und ihre Lagerplanungen und
		/// Lieferanschriften) das geänderte Datum übernehmen sollen, und speichert dann (ältere Kopie).
		/// datumsbez nennt das geänderte Datum; "Die Lieferterminbestätigung" ändert die bestätigte
		/// Fälligkeit der Positionen, sonst ihre Fälligkeit.
		/// </summary>
		private bool BelegDatumsänderung(string datumsbez)
		{
			if (!BelegTypen.IsHauptbeleg(beleg.BelegTyp))
				return false;

			string fälligkeitsdatum = BelegeToolkit.FälligkeitsdatumMitArtikelBez(beleg.BelegTyp);
			string fälligkeitsdatumPlural = BelegeToolkit.FälligkeitsdatumPluralBez(beleg.BelegTyp);
			if (datumsbez != null)
				fälligkeitsdatum = datumsbez;

			if (beleg.Positionen.Count == 0)
				return false;

			string s = Sprachtools.Translate("{0} wurde geändert. Sollen die {1} der einzelnen Positionen neu generiert werden?", fälligkeitsdatum, fälligkeitsdatumPlural);
			if (MessageBox.Show(this, s, Sprachtools.Translate("{0} aktualisieren?", fälligkeitsdatumPlural), MessageBoxButtons.YesNo) != DialogResult.Yes)
				return false;

			bool bestätigung = datumsbez == Sprachtools.Translate("Die Lieferterminbestätigung");
			foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
			{
				if (bestätigung)
					pos.bestFälligkeitsDatum = beleg.FälligkeitsDatumBestätigt;
				else
					pos.FälligkeitsDatum = beleg.FälligkeitsDatum;
				pos.LagerplanungAktualisieren(beleg.FälligkeitsDatum.Date);
				pos.Save();
			}

			foreach (Lieferanschrift la in beleg.Lieferanschriften)
			{
				la.Lieferfrist = beleg.FälligkeitsDatum;
				la.Save();
			}

			beleg.SetModified();
			Speichern();
			lvPositionen.FillListview(beleg, false);
			return true;
		}

		#endregion

		#region Positionen

		/// <summary>
		/// Erster Durchlauf (Löschen false): sammelt die Belege der Vorgängerpositionen in Belegdic
		/// (deren Lieferfristen der Aufrufer nach dem Commit neu berechnet) und prüft, dass jeder
		/// Vorgängerbeleg bearbeitet werden kann, wo seine Positionen mit gelöscht werden. Zweiter
		/// Durchlauf (Löschen true): löscht die Positionen; ohne Rückbuchung auch die Kette ihrer
		/// Vorgängerpositionen (ältere Kopie), mit Rückbuchung bleiben diese und erhalten die Menge zurück.
		/// </summary>
		private bool DelDel(List<IArtikelPosition> Aposlist, Dictionary<int, IBeleg> Belegdic, bool Löschen, bool Bestandsführung, bool Rückbuchung)
		{
			foreach (IArtikelPosition posi in Aposlist)
			{
				if (Löschen)
					posi.Delete(Bestandsführung, false, false);

				for (IArtikelPosition vpos = posi.VorgängerPosition; vpos != null; vpos = vpos.VorgängerPosition)
				{
					IBeleg vorbeleg;
					if (!Belegdic.TryGetValue(vpos.BelegID, out vorbeleg))
					{
						vorbeleg = vpos.Beleg;
						if (vorbeleg == null)
							break;
						if (!Rückbuchung && !vorbeleg.Editiermodus)
						{
							try
							{
								vorbeleg.QueryEditmode(false);
							}
							catch (EditmodeFailedException ex)
							{
								ZephirEvents.Notification(ex);
								return false;
							}
						}
						Belegdic.Add(vpos.BelegID, vorbeleg);
					}

					if (Rückbuchung)
						break;

					if (Löschen)
					{
						foreach (IArtikelPosition vorposi in vorbeleg.ArtikelPositionen)
						{
							if (vorposi.ID == vpos.ID)
							{
								vorposi.Delete();
								break;
							}
						}
						vorbeleg.SetModified();
						vorbeleg.Save();
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Wendet die Folgeartikel des Artikels der Position an (ältere Kopie, an die neueren
		/// Folgeartikel angepasst): passend zum Bereich des Belegs, die Menge innerhalb der Unter- und
		/// Oberschwelle (0 = ohne), "immer vorschlagen" fragt nach; gesperrte Folgeartikel werden nur
		/// gemeldet. Die Fakturahinweise der eingefügten Artikel zeigt ein Fenster.
		/// </summary>
		private void FolgeArtikelAnwenden(IArtikelPosition pos)
		{
			string hinweis = "";
			foreach (FolgeverarbeitungsObjekt ausgabe in pos.Artikel.FolgeverarbeitungsObjekte)
			{
				Folgeartikel folgeartikel = ausgabe as Folgeartikel;
				if (folgeartikel == null || folgeartikel.FolgeArtikel == null)
					continue;
				if (!((folgeartikel.GültigkeitsBereich == WaWiBereich.Einkauf && BelegTypen.IsEinkaufbeleg(beleg.BelegTyp)) ||
					(folgeartikel.GültigkeitsBereich == WaWiBereich.Verkauf && BelegTypen.IsVerkaufbeleg(beleg.BelegTyp)) ||
					folgeartikel.GültigkeitsBereich == WaWiBereich.EinkaufUndVerkauf))
					continue;
				if ((folgeartikel.UnterSchwellenwert != 0 && pos.Menge < folgeartikel.UnterSchwellenwert) ||
					(folgeartikel.OberSchwellenwert != 0 && pos.Menge > folgeartikel.OberSchwellenwert))
					continue;

				string bez = folgeartikel.FolgeArtikel.Artikelnummer + " - " + folgeartikel.FolgeArtikel.Bezeichnung;
				if (folgeartikel.FolgeArtikel.BasisArtikel != null && folgeartikel.FolgeArtikel.BasisArtikel.ArtikelSperre)
				{
					if (folgeartikel.FolgeartikelAnwendung != FolgeartikelAnwendung.NieVorschlagen)
						hinweis += Sprachtools.Translate("Der gesperrte Folgeartikel '{0}' kann nicht in den Beleg übernommen werden.", bez) + "\r\n";
					continue;
				}

				if (folgeartikel.FolgeartikelAnwendung == FolgeartikelAnwendung.NieVorschlagen)
					continue;
				if (folgeartikel.FolgeartikelAnwendung == FolgeartikelAnwendung.ImmerVorschlagen &&
					MessageBox.Show(this, Sprachtools.Translate("Soll der Folgeartikel '{0}' mit in den Beleg übernommen werden?", bez),
						Sprachtools.Translate("Folgeartikel für {0}", pos.Artikel.Artikelnummer + " - " + pos.Artikel.Bezeichnung), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					continue;

				IArtikelPosition fpos = PositionsToolkit.PosFromFolgeArtikel(pos, folgeartikel);
				fpos.Save();
				// Der Hauptartikel wird gesetzt, damit das Einfügen keine Folgeartikel der
				// Folgeposition anlegt.
				if (fpos is BasisArtikelPosition)
					((BasisArtikelPosition)fpos).SetHauptartikelPosition(pos.ID, ausgabe.ID, true);

				if (!InsertBelegPosition(fpos, false))
					break;

				if (fpos.Artikel != null && fpos.Artikel.ID > 1 && fpos.Artikel.BasisArtikel != null && fpos.Artikel.BasisArtikel.Fakturahinweis != "")
					hinweis += Sprachtools.Translate("Fakturahinweis Artikel {0}", fpos.Artikel.Bezeichnung) + ": " + fpos.Artikel.BasisArtikel.Fakturahinweis + "\r\n";
			}

			if (hinweis != "")
			{
				using (EventLogWindow ew = new EventLogWindow(hinweis, Sprachtools.Translate("Folgeartikel für {0}", pos.Artikel.Artikelnummer + " - " + pos.Artikel.Bezeichnung)))
					ew.ShowDialog(this);
			}
		}

		/// <summary>
		/// Die Gebindeträger des Artikels der Position, für die eine Gebindedefinition besteht und die
		/// zum Bereich des Belegs passen.
		/// </summary>
		private List<Gebindeträger> GetGebindeAuswahlträgerFürArtikel(IArtikelPosition pos)
		{
			List<Gebindeträger> liste = new List<Gebindeträger>();
			if (pos == null || pos.Artikel == null)
				return liste;
			foreach (FolgeverarbeitungsObjekt o in FolgeverarbeitungsObjekt.GetGebindeträger(pos.Artikel))
			{
				Gebindeträger gbt = o as Gebindeträger;
				if (gbt == null || gbt.GebindeträgerArtikel == null)
					continue;
				if ((gbt.GültigkeitsBereich == WaWiBereich.Einkauf && !BelegTypen.IsEinkaufbeleg(beleg.BelegTyp)) ||
					(gbt.GültigkeitsBereich == WaWiBereich.Verkauf && !BelegTypen.IsVerkaufbeleg(beleg.BelegTyp)))
					continue;
				if (Gebindedefinition.GetGebindeDefinitionenArtikelGebindeTräger(pos.ArtikelID, gbt.ID).Count > 0)
					liste.Add(gbt);
			}
			return liste;
		}

		/// <summary>
		/// Legt zur Position die Gebindeträgerposition an, hinter der Position: der erste passende
		/// Gebindeträger, "nie vorschlagen" wird übergangen, "immer vorschlagen" fragt nach.
		/// </summary>
		private void GebindePositionAnlegen(IArtikelPosition pos)
		{
			foreach (Gebindeträger gbt in GetGebindeAuswahlträgerFürArtikel(pos))
			{
				if (gbt.FolgeartikelAnwendung == FolgeartikelAnwendung.NieVorschlagen)
					continue;
				if (gbt.FolgeartikelAnwendung == FolgeartikelAnwendung.ImmerVorschlagen &&
					MessageBox.Show(this, Sprachtools.Translate("Soll der Gebindeträger '{0}' mit in den Beleg übernommen werden?", gbt.GebindeträgerArtikel.Artikelnummer + " - " + gbt.GebindeträgerArtikel.Bezeichnung),
						Sprachtools.Translate("Gebinde für {0}", pos.Artikel.Artikelnummer + " - " + pos.Artikel.Bezeichnung), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					continue;

				IArtikelPosition gpos = PositionsToolkit.PosFromGebindeträger(pos, gbt);
				EinfügeindexSetzen(beleg.Positionen.IndexOf(pos) + 1);
				InsertBelegPosition(gpos, false);
				return;
			}
		}

		/// <summary>
		/// Übernimmt die Beistellungen der Stückliste der Position in den Beleg (ältere Kopie):
		/// Einkaufsbelege die Lieferanten-, Verkaufsbelege die Kundenbeistellungen, je Einheit der
		/// Stücklistenposition mal Menge der Position.
		/// </summary>
		private void BeistellungAusStücklisteInBeleg(IArtikelPosition apos)
		{
			List<StücklistenPosition> stkposlst = BelegTypen.IsEinkaufbeleg(beleg.BelegTyp)
				? apos.Stückliste.FindLBSinStückliste()
				: apos.Stückliste.FindKBSinStückliste();
			if (stkposlst == null || stkposlst.Count == 0)
				return;

			foreach (StücklistenPosition stkpos in stkposlst)
			{
				if (stkpos.Art != PositionsTyp.Kundenbeistellung && stkpos.Art != PositionsTyp.Lieferantenbeistellung)
					continue;
				WaWi.Artikel.Artikelstamm.Artikel artikel = stkpos.ArtikelID > 1 ? WaWi.Artikel.Artikelstamm.Artikel.Load(stkpos.ArtikelID) : null;
				IArtikelPosition beistellpos = new BasisArtikelPosition(beleg, stkpos.Art);
				if (artikel != null)
				{
					WaWi.Belege.Base.Belege.ArtikeldatenInPosÜbernehmen(beistellpos, artikel, false, apos, true);
					if (stkpos.Art == PositionsTyp.Kundenbeistellung)
						beistellpos.ZielLager = artikel.BasisArtikel.DefaultLager;
					else
					{
						beistellpos.Ausgangslager = artikel.BasisArtikel.DefaultLager;
						beistellpos.ZielLager = WaWi.Artikel.Lagerverwaltung.Lager.GetLieferantenbeistellLager().DefaultLagerPlatz;
					}
				}
				else if (stkpos.Art == PositionsTyp.Kundenbeistellung)
					beistellpos.Ausgangslager = WaWi.Artikel.Lagerverwaltung.Lager.GetKundenbeistellLager().DefaultLagerPlatz;
				else
					beistellpos.ZielLager = WaWi.Artikel.Lagerverwaltung.Lager.GetLieferantenbeistellLager().DefaultLagerPlatz;

				beistellpos.ArtikelNummer = (stkpos.Artikelnummer.Trim() == "") ? "*" : stkpos.Artikelnummer;
				beistellpos.Bezeichnung1 = stkpos.Bezeichnung;
				beistellpos.Bezeichnung2 = stkpos.Beschreibung;
				beistellpos.Menge = apos.Menge * stkpos.Menge;
				beistellpos.LangText = stkpos.RichText;
				beistellpos.FälligkeitsDatum = apos.FälligkeitsDatum;
				beistellpos.FälligkeitsDatum2 = apos.FälligkeitsDatum2;
				beistellpos.Lieferanschrift = apos.Lieferanschrift;
				beistellpos.Projekt = apos.Projekt;

				InsertBelegPosition(beistellpos, true);
			}
		}

		#endregion
	}

	/// <summary>Datumsrechnung der Fristen (Skonto, netto), wie sie Maske, Rechnungsbücher und Belegdruck brauchen.</summary>
	internal static class ZephirDateArbeitstage
	{
		/// <summary>Zählt die Tage der Frist als Kalendertage weiter, wie die Fälligkeit des Belegs
		/// (Zahlungsbedingung.Fälligkeitsdatumausrechnen) und die offenen Posten; 0 lässt das Datum stehen.</summary>
		public static ZephirDate AddDays_WorkWeek(this ZephirDate Datum, int Tage)
		{
			return new ZephirDate(Datum.Date.AddDays(Tage));
		}
	}
}
