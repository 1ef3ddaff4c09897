using System;
using System.Windows.Forms;

using FiBuModul.Base;
using FiBuModul.Sachkonto;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Rabatte;
using WaWi.Belege;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Base;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Artikel;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using System.Windows.Forms.VisualStyles;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Geschäftspartner;
using System.Diagnostics;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Zusammenfassende Beschreibung für BaseAuswahlDialog.
	/// </summary>
	public partial class BaseAuswahlDialog : ZephirBaseDialog
	{
		/// <summary>
		/// Abspeichern der Preise im Lieferantenkatalog, falls diese in den Zugehörigen Einstellungen aktiv ist
		/// </summary>
		private void EkPreiseAbspeichern(decimal OldEinzelpreis)
		{
			// No catalog update when the partner blocks price saving, no article is set, or the
			// unit price was not actually changed by the user.
			if (this.beleg.Geschäftspartner.KeinePreiseSpeichern || this.einzelpreisGeändert == false || this.pos.Artikel == null || this.pos.EinzelPreis == OldEinzelpreis)
			{
				/*
				 * wenn die Sperre aktiv ist, der Einzelpreis nicht geändert wurde oder kein Artikel ausgewählt ist
				 * übernehmen wir den geänderten oder neuen EK nicht in das Katalog, falls in den Einstellungen aktiv
				 */
				return;
			}

			// Lieferantenartikel Positionsartikel laden
			Lieferantenkatalog[] LieferantenKatalogArtikel = Lieferantenkatalog.KatalogartikelLaden(this.beleg.Geschäftspartner as Lieferant, this.pos.Artikel);

			try
			{
				// No catalog item yet: offer to create one. Only when that dialog returns Yes is
				// the line switched to a calculation item bound to the new catalog item.
				if (LieferantenKatalogArtikel.Length == 0)
				{
					using (KatalogartikelNeuForm dlgKalaNeu = new KatalogartikelNeuForm(this.pos.Artikel.Artikelnummer, Sprachtools.Translate("Katalogartikel zu ") + this.pos.Bezeichnung1, this.pos.Bezeichnung2))
					{
						if (dlgKalaNeu.ShowDialog(this) == DialogResult.Yes)
						{
							this.katalogartikel = Lieferantenkatalog.KatalogartikelAnlegen(this.pos, dlgKalaNeu.tbBestellnummer.Text, dlgKalaNeu.tbBez1.Text, dlgKalaNeu.tbBez2.Text, this.beleg.Geschäftspartner as Lieferant, this.VerkaufsEinheitAusgewählt);
							// The price tier must be created right after the catalog item, before
							// the line is bound to it.
							StaffelAnlegen(this.katalogartikel);
							this.pos.PositionsTyp = WindowsControlLibrary.Belege.PositionsTyp.Kalkulationsartikel;
							this.pos.Bezeichnung2 = this.katalogartikel.Bezeichnung2;
							this.pos.Lieferantenartikel = this.katalogartikel;
						}
					}
				}
				else
				{
					if (LieferantenKatalogArtikel.Length == 1)
					{
						//Menge des AZ evtl in die des LAs umrechnen:
						decimal Menge;
						if (this.pos.bVerkaufseinheitAusgewählt)
						{
							// Sales unit chosen: the entered quantity is divided by the catalog
							// item's purchase-to-stock factor. Example: 12 with a factor of 6
							// gives 2 purchase units, rounded to the configured quantity decimals.
							Menge = Math.Round(this.pos.Menge / LieferantenKatalogArtikel[0].FaktorEkZuLagerZurBerechnung, this.einrichtung.MengenangabenNKS); //AE --> ME
						}
						else
						{//Im Einkauf wird ja nicht unbedingt die LAE, als Verkaufseinheit eingegeben, der Einzelpreis für die LAE hat aber Vorrang, wir müssen die Eingabe also wieder in die LAE umrechnen
							if (this.pos.Lieferantenartikel == null)
							{
								// No supplier item on the line: the quantity is converted through
								// the line's unit factor into the catalog item's purchase unit.
								// Example: 10 with a line factor of 3 and a catalog factor of 6
								// gives 5.
								Menge = Math.Round(this.pos.Menge * (this.pos.EinheitUmrechnungsFaktorZurBerechnung / LieferantenKatalogArtikel[0].FaktorEkZuLagerZurBerechnung), this.einrichtung.MengenangabenNKS);
							}
							else
							{
								// The line already refers to a supplier item, so the quantity is
								// taken to be in its unit already and is used unchanged.
								Menge = this.pos.Menge;
							}
						}

						// The passed value -1 is handed on as it stands; the lookup returns null
						// when no tier fits this quantity.
						Rabatt staffelpreis = RabattCollection.GetStaffelPreis(LieferantenKatalogArtikel[0], Menge, -1L);
						if (MessageBox.Show(this, Sprachtools.Translate("Der Einzelpreis wurde geändert. Soll der Staffelpreis im Katalogartikel aktualisiert werden?"), Sprachtools.Translate("Katalogartikel aktualisieren"), MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							if (staffelpreis == null)
							{
								StaffelAnlegen(LieferantenKatalogArtikel[0]);
							}
							else
							{
								// A tier whose end date is before today is not updated; a new tier
								// is created in its place.
								if (staffelpreis.DateBis < new ZephirDate(System.DateTime.Now))
								{
									StaffelAnlegen(LieferantenKatalogArtikel[0]);
								}
								else
								{
									// The found tier starts below the entered quantity, so the
									// user chooses between a new tier for this quantity and
									// overwriting the smaller one.
									if (staffelpreis.Menge < Menge)
									{
										if (MessageBox.Show(this, Sprachtools.Translate("Die angegebene Menge ist größer als die nächstkleinere Staffel. Soll eine neue Staffel angelegt werden?"), Sprachtools.Translate("Staffel anlegen"), MessageBoxButtons.YesNo) == DialogResult.Yes)
										{
											StaffelAnlegen(LieferantenKatalogArtikel[0]);
										}
										else
										{
											StaffelpreisAktualisieren(staffelpreis);
										}
									}
									else
									{
										StaffelpreisAktualisieren(staffelpreis);
									}
								}
							}
						}
					}
					else
					{
						// Several catalog items exist for this article, so the dialog lets the
						// user pick which ones get the new price.
						using (PreisAktualisierenDialog PlDl = new PreisAktualisierenDialog(LieferantenKatalogArtikel, this.pos.Lieferantenartikel))
						{
							if (PlDl.ShowDialog(this) == DialogResult.OK)
							{
								foreach (Lieferantenkatalog Lieferanten_Katalog in PlDl.Lieferantenkatalog)
								{
									decimal decTempMenge = decimal.One;
									decimal decEinzelpreis = 1m;

									if (this.pos.bVerkaufseinheitAusgewählt)
									{
										decTempMenge = Math.Round(this.pos.Menge / Lieferanten_Katalog.FaktorEkZuLagerZurBerechnung, this.einrichtung.MengenangabenNKS);
									}
									else
									{
										if (pos.Lieferantenartikel == null)
										{
											decTempMenge = Math.Round(this.pos.Menge * (this.pos.EinheitUmrechnungsFaktorZurBerechnung / Lieferanten_Katalog.FaktorEkZuLagerZurBerechnung), this.einrichtung.MengenangabenNKS);
										}
										else
										{
											decTempMenge = this.pos.Menge;
											// The name decEinzelpreis is used here as a unit
											// ratio, not a price. Example: a line factor of 12 and
											// a catalog factor of 4 give 3, so 2 units become 6.
											decEinzelpreis = this.pos.EinheitUmrechnungsFaktorZurBerechnung / Lieferanten_Katalog.FaktorEkZuLagerZurBerechnung;

											decimal decOldMenge = decTempMenge;
											decTempMenge = decOldMenge * decEinzelpreis;
											decTempMenge = Math.Round(decTempMenge, this.einrichtung.MengenangabenNKS);
										}
									}

									Rabatt staffelpreis = RabattCollection.GetStaffelPreis(Lieferanten_Katalog, decTempMenge, -1L);
									if (staffelpreis == null)
									{
										StaffelAnlegen(Lieferanten_Katalog);
									}
									else
									{
										if (staffelpreis.DateBis < new ZephirDate(System.DateTime.Now))
										{
											StaffelAnlegen(Lieferanten_Katalog);
										}
										else
										{
											if (staffelpreis.Menge < decTempMenge)
											{
												// The choice in the dialog applies to every selected
												// catalog item, instead of asking once per item.
												if (PlDl.NeueStaffelnAnlegen)
												{
													StaffelAnlegen(Lieferanten_Katalog);
												}
												else
												{
													StaffelpreisAktualisieren(staffelpreis);
												}
											}
											else
											{
												StaffelpreisAktualisieren(staffelpreis);
											}
										}
									}
								} // Lieferanten_Katalog in PlDl.Lieferantenkatalog
							}
						}
					}
				}
			}
			catch (ZephirIllegalOperationException zioe)
			{
				// Only ZephirIllegalOperationException is caught and reported; the dialogs or
				// saves done before it stay in effect.
				ZephirEvents.Notification(zioe);
			}
		}

		/// <summary>
		/// Berechnet den Hersteller- und EK-Rabatt
		/// </summary>
		/// <param name="RabattBerechnen">Gibt an, ob der Rabatt weiter berechnet werden soll, oder ob der berechnete Rabatt angezeigt werden soll</param>
		protected void HerstellerrabattBerechnen(bool RabattBerechnen = false)
		{
			// The negative gross margin check runs on every call, even when the discount
			// calculation is switched off below.
			this.TestAufNegativenRohertrag();
			if (this.herstellerrabattBerechnen == false)
			{
				//Wenn der Parameter nicht den Wert true besitzt, wird bekanntlicherweise auch die Berechnung nicht durchgeführt.
				return;
			}
			// -------------------- Berechnet den Herstellerrabatt ------------------------
			//Herstellerrabatt = (1 - decEinzelpreis / decSelbstkostenpreis) * 100 %

			// Wurde die Einzelpreis-Berechnung aktiviert, so wird der Herstellerrabatt berechnet
			decimal decSelbstkostenpreis = this.tbSelbstkostenPreis.Text == "" ? decimal.Zero : decimal.Parse(this.tbSelbstkostenPreis.Text);
			// An empty text box counts as zero. Any other text must parse with decimal.Parse,
			// which throws on invalid input.
			decimal decEinzelpreis = this.tbEinzelpreis.Text == "" ? decimal.Zero : decimal.Parse(this.tbEinzelpreis.Text);
			decimal Menge = 1.0m;

			if (this.einzelpreisIstNull)
			{
				decimal decTemp = decimal.Zero;
				// wenn der Einzelpreis und Rabatt eingegeben wurden, berechnen wir den EP oder Rabatt neu
				if (this.tbEinzelpreis.Focused == false && RabattBerechnen == false)
				{
					// berechnen des einzelpreises und setzen : wenn der User den zugehörigen Einzelpreis ändert berechnen wir den Rabatt neu
					decEinzelpreis = Belege.Base.Belege.PositionsEinzelpreisBerechnen(decSelbstkostenpreis, 1, Menge, 0, out decTemp, beleg.NksPreise, pos.bVerkaufseinheitAusgewählt);

					if (KonditionsartikelAusgewählt)
					{
						this.tbEinzelpreis.Value = decEinzelpreis;
					}
				}

				// The out value decTemp is still zero if the calculation above was skipped, so the
				// field is reset to 0 in that case.
				if (tbHerstellerrabatt.Focused == false && IstVerkaufsbelegeAufrufer)
				{
					tbHerstellerrabatt.Value = decTemp;
				}
			}
			else
			{
				// The rate is recalculated from the cost price when the signs differ, the cost
				// price is smaller than the unit price, or the unit price is zero. In all
				// of these the ratio formula would give no meaningful rate.
				if ((System.Math.Sign(decSelbstkostenpreis) != System.Math.Sign(decEinzelpreis) || Math.Abs(decSelbstkostenpreis) < Math.Abs(decEinzelpreis) || decEinzelpreis == decimal.Zero) && RabattBerechnen == false)
				{
					decimal decTemp = decimal.Zero;
					// wenn der Einzelpreis und Rabatt eingegeben wurden, berechnen wir den EP oder Rabatt neu
					if (this.tbEinzelpreis.Focused == false && this.KonditionsartikelAusgewählt == true)
					{
						// berechnen des einzelpreises und setzen : wenn der User den zugehörigen Einzelpreis ändert berechnen wir den Rabatt neu
						decEinzelpreis = Belege.Base.Belege.PositionsEinzelpreisBerechnen(decSelbstkostenpreis, 1.0m, Menge, 0, out decTemp, this.beleg.NksPreise, pos.bVerkaufseinheitAusgewählt);

						if (KonditionsartikelAusgewählt)
						{
							this.tbEinzelpreis.Value = decEinzelpreis;
						}
					}

					if (tbHerstellerrabatt.Focused == false && this.IstVerkaufsbelegeAufrufer)
					{
						tbHerstellerrabatt.Value = decTemp;
					}
				}
				else // normaler Fall
				{
					if (this.tbHerstellerrabatt.Focused == false && IstVerkaufsbelegeAufrufer)
					{
						// Normal case. Example: cost price 100 and unit price 80 give (1 - 80/100)
						// * 100 = 20 %.
						this.tbHerstellerrabatt.Value = Belege.Base.Belege.PositionsRabattBerechnen(decSelbstkostenpreis, decEinzelpreis, decimal.One, 1.0m, this.VerkaufsEinheitAusgewählt);
					}
				}
			}
			// ----------------------------------------------------- Ende: Berechnung Herstellerrabatt

			if (this.loading == false)
			{
				// Changes made while the dialog is loading do not count as a changed purchase
				// price.
				this.ekpChanged = true;
			}
		}

		protected virtual void Init()
		{
			this.Picker.User = this.user;

			// The Tab flags are set before the picker gets focus, so Tab stays inside these fields
			// instead of moving to the next control.
			this.Picker.ContentChanged += new EventHandler(this.Picker_ContentChanged);
			this.tbBez1.TabForwardHandling = false;
			this.tbMenge.TabForwardHandling = false;
			this.tbEinzelpreis.TabForwardHandling = false;
			this.ActiveControl = (Control)this.Picker;

			this.ucSachkonto.TextBoxWidth = 50;
			// wenn ein Artikel keinen Positionsrabatt erlaubt, werden die Rabattfelder geschützt.

			if (this.pos.Artikel != null && this.pos.BasisArtikel.PositionsRabatt == false)
			{
				this.tbRabatt.Protected = true;
				this.tbHerstellerrabatt.Protected = true;
			}

			// The purpose codes are filled in only once, so repeated Init calls do not add
			// duplicates.
			if (this.cobVerwSchl.Items.Count == 0) this.cobVerwSchl.Items.AddRange(VDAverwendungsschlüssel.GetValues());

			for (int i = 0; i < this.cobVerwSchl.Items.Count; i++)
			{
				if ((this.cobVerwSchl.Items[i] as VDAverwendungsschlüssel) == VDAverwendungsschlüssel.Serie)
				{
					this.cobVerwSchl.SelectedIndex = i;
					// The method ends at the first "Serie" entry. Any steps added after this loop
					// would be skipped whenever that entry exists.
					return;
				}
			}
		}

		/// <summary>
		/// Läd Konditionen wenn ein bestehender Artikel ausgewählt wird oder ein Hersteller zugeordnet wird
		/// </summary>
		protected void KonditionenLaden()
		{
			// Nothing is loaded during loading, without a current user, or when no condition item
			// is selected. The later check of loading is therefore always true.
			if (User.Current == null || this.loading == true || this.KonditionsartikelAusgewählt == false || this.KonditionenLadenMöglich == false)
			{
				return;
			}

			if (this.loading == false)
			{
				//Wir rechnen jetzt prioritär mit den Konditionen des Einkaufbelegelieferanten,
				//so wird bei Zuweisung eines von der Hauptlieferantenrabattberechnung abweichendem Direktartikels (im Verkaufsbereich)
				//der Direktlieferant berücksichtigt.
				KundenKondition Kondition = null;
				KundenKondition Kondition2 = null;

				// In sales, a supplier assigned on the line takes priority. Its last valid general
				// supplier condition wins.
				if (this.IstVerkaufsbelegeAufrufer && this.ucZugeordneterGeschäftspartner.Geschäftspartner != null && (this.ucZugeordneterGeschäftspartner.Geschäftspartner as Lieferant) != null)
				{
					foreach (KundenKondition iKondition in this.ucZugeordneterGeschäftspartner.Geschäftspartner.Kundenkonditionen)
					{
						if (iKondition.Kunde == null && iKondition.Lieferant != null)
						{
							// A missing expiry date means the condition never expires. The expiry
							// day itself still counts as valid.
							if (iKondition.Ablaufdatum == null || this.beleg.BelegDatum.Date.Date <= iKondition.Ablaufdatum.Date.Date)
							{
								Kondition = iKondition;
							}
						}
					}
				}

				// The search ends early only once both the general and the direct-item condition
				// are found. Otherwise the first valid match of each kind is kept.
				foreach (KundenKondition iKondition in this.beleg.Geschäftspartner.Kundenkonditionen)
				{
					// Kondition des Belegpartners für den allgemeinen Lieferanten finden
					if (Kondition == null)
					{
						if (!this.IstVerkaufsbelegeAufrufer && iKondition.Kunde == null && iKondition.Lieferant != null)
						{
							if (iKondition.Ablaufdatum == null || this.beleg.BelegDatum.Date.Date <= iKondition.Ablaufdatum.Date.Date)
							{
								Kondition = iKondition;
							}
						}
						// Kondition des Belegpartners für den allgemeinen Kunden finden
						if (this.IstVerkaufsbelegeAufrufer && iKondition.Kunde != null && iKondition.Lieferant == null)
						{
							if (iKondition.Ablaufdatum == null || this.beleg.BelegDatum.Date.Date <= iKondition.Ablaufdatum.Date.Date)
							{
								Kondition = iKondition;
							}
						}
					}

					// Kondition des Belegpartners für den gewählten Direktartikel-Lieferanten finden
					if (this.ucGeschäftspartnerDirektartikel.Geschäftspartner != null && Kondition2 == null && iKondition.Preisliste == this.beleg.PreisListe)
					{
						// Kondition des Belegkunden zu dem anderen Lieferanten finden
						if (this.IstVerkaufsbelegeAufrufer && iKondition.Kunde != null && iKondition.Lieferant != null && iKondition.LieferantenID == this.ucGeschäftspartnerDirektartikel.Geschäftspartner.ID && iKondition.KundenID == this.beleg.GeschäftspartnerID)
						{
							if (iKondition.Ablaufdatum == null || this.beleg.BelegDatum.Date.Date <= iKondition.Ablaufdatum.Date.Date)
							{
								Kondition2 = iKondition;
							}
						}
						// Kondition des Belegkunden zu dem anderen Lieferanten finden
						if (!this.IstVerkaufsbelegeAufrufer && iKondition.Kunde != null && iKondition.Lieferant != null && iKondition.KundenID == this.ucGeschäftspartnerDirektartikel.Geschäftspartner.ID && iKondition.LieferantenID == this.beleg.GeschäftspartnerID)
						{
							if (iKondition.Ablaufdatum == null || this.beleg.BelegDatum.Date.Date <= iKondition.Ablaufdatum.Date.Date)
							{
								Kondition2 = iKondition;
							}
						}
					}

					if (Kondition != null && Kondition2 != null)
					{
						break;
					}
				}

				// spezielle Konditionenbehandlung wenn Kunde und Hersteller gefunden wurde.
				if (Kondition2 != null)
				{
					if (this.IstVerkaufsbelegeAufrufer)
					{
						this.tbHerstellerrabatt.Value = Kondition2.EKRabatt;
						this.tbRabatt.Value = Kondition2.VKRabatt;
					}
					else
					{
						// In purchasing, the supplier's purchase discount goes into the normal
						// discount field.
						this.tbRabatt.Value = Kondition2.EKRabatt;
					}
					return;
				}

				// allgemeine Konditionenanzeige anpassen
				if (Kondition != null)
				{
					if (this.IstVerkaufsbelegeAufrufer)
					{
						this.tbHerstellerrabatt.Value = Kondition.EKRabatt;
						this.tbRabatt.Value = Kondition.VKRabatt;
					}
					else
					{
						this.tbRabatt.Value = Kondition.EKRabatt;
					}
				}
			}
		}

		/// <summary>
		/// Abspeichern der Preise im Staffelpreis, falls diese in den Zugehörigen Einstellungen aktiv ist
		/// </summary>
		private void KundenpreiseAbspeichern(decimal OldEinzelpreis)
		{
			// Only sales documents of partners without a price saving block store customer prices.
			if (this.beleg.Geschäftspartner.KeinePreiseSpeichern || BelegTypen.IsVerkaufbeleg(this.belegTyp) == false)
			{
				// wird die Sperre im Geschäftspartner aktiviert sind oder sind die angezeigten belegtyp kein verkaufsbeleg, speichern wir keine Preise.
				return;
			}

			if ((this.einzelpreisGeändert && this.pos.EinzelPreis != OldEinzelpreis) || this.rabattGeändert)
			{
				if (this.einzelpreisGeändert)
				{
					Rabatt staffelpreis = RabattCollection.KundenArtikelPreis(this.pos.Artikel, (Kunden)this.beleg.Geschäftspartner, this.pos.Menge);
					// An existing price is updated only if its tier quantity equals the entered
					// quantity exactly, ignoring the sign. Any other match leads to a new tier
					// instead.
					if (this.pos.BasisArtikel.Änderungssperre == false && staffelpreis != null && staffelpreis.Menge == Math.Abs(this.tbMenge.Value))
					{
						if (MessageBox.Show(this, Sprachtools.Translate("Der Einzelpreis wurde geändert. Soll der kundenspezifische Preis aktualisiert werden?"), Sprachtools.Translate("Preis aktualisieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							// Example: net price 50 per 1, stored per 100 gives 5000; with a
							// supplier factor of 10 it is divided again, giving 500.
							staffelpreis.Wert = this.pos.EinzelPreisNetto * staffelpreis.MengeProPreis / this.pos.MengeProPreis; // im Kundenpreislistenformular wird der EP immer für die ME angezeigt. dementsprechend müssen wir hier die entstandenen Differenzen der Mengeneinheiten aufheben
							if (this.pos.Lieferantenartikel != null)
							{
								staffelpreis.Wert = staffelpreis.Wert / this.pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung;
							}
							// Only order confirmations, delivery notes and invoices record this
							// document as the price source.
							switch (this.belegTyp)
							{
								case BelegTyp.Auftragsbestätigung:
								case BelegTyp.Lieferschein:
								case BelegTyp.Rechnung:
									staffelpreis.PreisQuelle = this.beleg.BelegNummer;
									staffelpreis.QuellBelegTyp = this.belegTyp;
									break;
							}
							if (string.IsNullOrWhiteSpace(staffelpreis.Bemerkung))
							{
								staffelpreis.Bemerkung = Sprachtools.Translate("Kundenspezifischer Staffelpreis");
							}

							// An order confirmation takes the due date as the end date, while
							// delivery notes and invoices remove it. Other document types keep the
							// existing end date.
							if (this.WawiEinrichtung.KundenpreiseOhneAblaufdatumSpeichern == false)
							{
								if (this.belegTyp == BelegTyp.Auftragsbestätigung)
								{
									staffelpreis.DateBis = (BelegTypen.IsAbrufbeleg(this.belegTyp) ? this.pos.FälligkeitsDatum2 : this.pos.FälligkeitsDatum);
								}
								else if (belegTyp == BelegTyp.Lieferschein || this.belegTyp == BelegTyp.Rechnung)
								{
									staffelpreis.DateBis = null;
								}
							}

							staffelpreis.DateVon = this.beleg.BelegDatum;
							staffelpreis.WährungID = this.beleg.Währung.ID;
							staffelpreis.AngebotNr = this.beleg.BelegNummer2;
							staffelpreis.Save();
						}
					}
					else
					{
						// The default button here is Yes, unlike the update prompt above, which
						// defaults to No.
						if (this.pos.BasisArtikel.Änderungssperre == false && MessageBox.Show(this, Sprachtools.Translate("Der Einzelpreis wurde geändert. Soll der neue Preis gespeichert werden?"), Sprachtools.Translate("Preis aktualisieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
						{
							//neuen Preis in den Kundenstaffelpreisen anlegen.
							RabattCollection rab = new RabattCollection();
							rab.DefaultWerte.WaWiBereich = WaWiBereich.Verkauf;
							rab.DefaultWerte.Artikel = this.pos.Artikel;
							rab.DefaultWerte.Kunde = (Kunden)this.beleg.Geschäftspartner;
							rab.DefaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;

							Rabatt neuerStaffelpreis = new Rabatt(rab)
							{
								DateVon = this.beleg.BelegDatum,
								AngebotNr = this.beleg.BelegNummer2,
								Bemerkung = Sprachtools.Translate("Kundenspezifischer Staffelpreis"),
								Menge = Math.Abs(this.tbMenge.Value),
								WährungID = this.beleg.Währung.ID,
								Wert = this.pos.EinzelPreisNetto
							};
							switch (this.belegTyp)
							{
								case BelegTyp.Auftragsbestätigung:
								case BelegTyp.Lieferschein:
								case BelegTyp.Rechnung:
									neuerStaffelpreis.PreisQuelle = this.beleg.BelegNummer;
									neuerStaffelpreis.QuellBelegTyp = this.belegTyp;
									break;
							}
							if (this.WawiEinrichtung.KundenpreiseOhneAblaufdatumSpeichern == false)

							{
								if (this.belegTyp == BelegTyp.Auftragsbestätigung)
								{
									neuerStaffelpreis.DateBis = (BelegTypen.IsAbrufbeleg(this.belegTyp) ? this.pos.FälligkeitsDatum2 : this.pos.FälligkeitsDatum);
								}
								else if (belegTyp == BelegTyp.Lieferschein || this.belegTyp == BelegTyp.Rechnung)
								{
									neuerStaffelpreis.DateBis = null;
								}
							}
							neuerStaffelpreis.Save();
						}
					}
				}
			}

			// A changed delivery date rewrites the stored price and its end date without asking,
			// but only for an exact tier quantity match.
			if (this.datelieferfristGeändert)
			{
				Rabatt staffelpreis = RabattCollection.KundenArtikelPreis(this.pos.Artikel, (Kunden)this.beleg.Geschäftspartner, this.pos.Menge);
				if (staffelpreis != null && staffelpreis.Menge == Math.Abs(this.tbMenge.Value))
				{
					staffelpreis.Wert = this.pos.EinzelPreisNetto * staffelpreis.MengeProPreis / this.pos.MengeProPreis; // im Kundenpreislistenformular wird der EP immer für die ME angezeigt. dementsprechend müssen wir hier die entstandenen Differenzen der Mengeneinheiten aufheben
					// nur einzelpreis ist gültig, wenn verkaufseinheiten angezeigt werden
					// falls im grid mengeneinheiten angezeigt werden und keine verkaufseinheiten, berechnen wir hier den value für die ME
					if (this.pos.Lieferantenartikel != null)
					{
						staffelpreis.Wert = staffelpreis.Wert / this.pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung;
					}
					if (belegTyp == BelegTyp.Auftragsbestätigung || belegTyp == BelegTyp.Lieferschein)
					{
						staffelpreis.PreisQuelle = this.beleg.BelegNummer;
						staffelpreis.QuellBelegTyp = this.belegTyp;
					}
					staffelpreis.DateBis = this.WawiEinrichtung.KundenpreiseOhneAblaufdatumSpeichern ? null : this.pos.FälligkeitsDatum;

					staffelpreis.WährungID = this.beleg.Währung.ID;
					staffelpreis.Save();
				}
			}

			// A discount of zero is never stored, even if it was changed.
			if (this.rabattGeändert && this.tbRabatt.Value != decimal.Zero)
			{
				// Es wird prinzipiell immer der RabattAbMenge ermittelt!
				// So ist sichergestellt, dass eventuelle Staffelpreise für eine kleinere Menge nicht angezeigt werden.
				// So besteht aber die Gefahr, dass zufällig ein kleinerer RabattAbMenge ermittelt wird, welcher mit neuer Menge auch nicht gelten müsste!
				Rabatt staffelpreis = RabattCollection.KundenArtikelRabatt(this.pos.Artikel, (Kunden)this.beleg.Geschäftspartner, this.pos.Menge);
				// With an exact quantity match the tier discount is updated; otherwise a new
				// discount tier for this quantity can be created.
				if (staffelpreis != null && staffelpreis.Menge == Math.Abs(this.tbMenge.Value))
				{
					if (MessageBox.Show(this, Sprachtools.Translate("Der Rabatt wurde geändert. Soll der kundenspezifische Rabatt aktualisiert werden?"), Sprachtools.Translate("Rabatt aktualisieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						staffelpreis.Wert = this.pos.Rabatt;
						if (belegTyp == BelegTyp.Auftragsbestätigung || belegTyp == BelegTyp.Lieferschein)
						{
							staffelpreis.PreisQuelle = this.beleg.BelegNummer;
							staffelpreis.DateBis = this.WawiEinrichtung.KundenpreiseOhneAblaufdatumSpeichern ? null : this.pos.FälligkeitsDatum;
							staffelpreis.QuellBelegTyp = this.belegTyp;
						}
						staffelpreis.WährungID = this.beleg.Währung.ID;
						staffelpreis.Save();
					}
				}
				else
				{
					if (MessageBox.Show(this, Sprachtools.Translate("Der Rabatt wurde geändert. Soll der neue Rabatt gespeichert werden?"), Sprachtools.Translate("Rabatt aktualisieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						//neuen Rabatt in den Kundenstaffelpreisen anlegen.
						Rabatt neuerKundenRabatt = new Rabatt(new RabattCollection()
						{
							DefaultWerte =
							{
								WaWiBereich = WaWiBereich.Verkauf,
								Artikel = this.pos.Artikel,
								Kunde = (Kunden)this.beleg.Geschäftspartner,
								RabattTyp = RabattTyp.RabattAbMenge
							}
						})
						{
							Bemerkung = Sprachtools.Translate("Kundenspezifischer Rabatt"),
							Menge = Math.Abs(this.tbMenge.Value),
							Wert = this.pos.Rabatt
						};
						if (belegTyp == BelegTyp.Auftragsbestätigung || belegTyp == BelegTyp.Lieferschein)
						{
							neuerKundenRabatt.DateBis = this.WawiEinrichtung.KundenpreiseOhneAblaufdatumSpeichern ? null : this.pos.FälligkeitsDatum;
							neuerKundenRabatt.PreisQuelle = this.beleg.BelegNummer;
							neuerKundenRabatt.QuellBelegTyp = this.belegTyp;
						}
						neuerKundenRabatt.Save();
					}
				}
			}
		}

		/// <summary>
		/// Schreibt den ausgewählten Kurztext auf die Position
		/// </summary>
		protected void KurzTextGeändert(string NewKurzText)
		{
			try
			{
				// Text that is empty after converting from RTF is overwritten without asking.
				// Invalid RTF throws ArgumentException, and the text is then left as it was.
				if (Converter.ConvertRtfToText(this.pos.KurzText) == "" ||
						this.pos.KurzText != NewKurzText && (this.KurzLangTextÄnderungWarnung == false ||
								MessageBox.Show(this, Sprachtools.Translate("Der Kurztext wurde geändert. Soll der Text überschrieben werden?"), Sprachtools.Translate("Text überschreiben?"), MessageBoxButtons.YesNo) == DialogResult.Yes))
				{
					this.pos.KurzText = NewKurzText;
				}
			}
			catch (ArgumentException)
			{
				Trace.WriteLine("Ungültiger Richtext in Artikel");
			}
		}

		/// <summary>
		/// Schreibt den ausgewählten Langtext auf die Position
		/// </summary>
		protected void LangTextGeändert(string NewLangText)
		{
			try
			{
				// Same rule as for the short text: empty text is overwritten without asking,
				// invalid RTF leaves the text unchanged.
				if (Converter.ConvertRtfToText(this.pos.LangText) == "" ||
						this.pos.LangText != NewLangText && (this.KurzLangTextÄnderungWarnung == false ||
								MessageBox.Show(this, Sprachtools.Translate("Der Langtext wurde geändert. Soll der Text überschrieben werden?"), Sprachtools.Translate("Text überschreiben?"), MessageBoxButtons.YesNo) == DialogResult.Yes))
				{
					this.pos.LangText = NewLangText;
				}
			}
			catch (ArgumentException)
			{
				Trace.WriteLine("Ungültiger Richtext in Artikel");
			}
		}

		/// <summary>
		/// Rechnet angegebene EK-Einheit in Lagerverwaltungseinheit zur Berechnung um
		/// </summary>
		private decimal LieferantenEinheitInStammartikelEKE(decimal Menge)
		{
			// Without a line or supplier item the quantity is returned unchanged. Example: a
			// factor of 6 and a quantity of 2 give 12.
			return (this.pos != null && this.pos.Lieferantenartikel != null ? this.pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung * Menge : Menge);
		}
	}
}
