/*
 * Builds a follow-up article position from a position of a predecessor document, then exposes
 * properties that either wrap its own fields or pass through to the underlying order position. The
 * constructor runs in a fixed order. It checks the arguments, takes state from the current user
 * and the source, checks stock booking and serial numbers, and links the predecessor. It may then
 * reconcile delivery addresses through a dialog and a database update. Next it derives quantities
 * and the unit price, chooses target and output stock places from the document types, and fixes
 * accounts and the tax key. The credit limit test runs last. Cost centre, cost unit and assigned
 * partner live on the order position and are written back through Setze_BestellungsPosition.
 */
using System;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using FiBuModul;
using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using FiBuEinrichtung = FiBuModul.FiBuEinrichtung;

using WaWi.Belege.Allgemein;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Geschäftspartner;
using WaWi.Stückliste;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;

using WaWi.Artikel;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;

using WaWi.Belege.Base;

using static WindowsControlLibrary.Globalization.Sprachtools;

namespace WaWi.Belege.Base
{
	/// <summary>
	/// Zentrale Berechnungsklasse für Artikelpositionen in neuen Belegen.
	/// </summary>
	public partial class FolgeArtikelPosition : IArtikelPosition, IPosition, IDatabaseRow, ILagerplanung, IDisposable
	{
		#region ------  Konstruktoren  ------
		/// <summary>
		/// Konstruktor; Erstellt eine neue FolgeArtikelPosition aufgrund einer Vorgängerposition
		/// </summary>
		/// <param name="Beleg">Ziel-/Folgebeleg</param>
		/// <param name="QuellPos">Quellposition</param>
		/// <param name="Menge">Zu übernehmende Menge</param>
		/// <exception cref="System.ArgumentNullException">Wenn Beleg bzw. QuellPosition</exception>
		/// <exception cref="ZephirIllegalOperationException">Wenn bei einem Lieferschein die Anschriften unterschiedlich sind</exception>
		public FolgeArtikelPosition(IBeleg Beleg, IArtikelPosition QuellPos, decimal Menge)
		{
			#region ------  Parameter überprüfen  ------
			// Both argument checks come before the first use of Beleg and QuellPos further down.
			if (Beleg == null) { throw new System.ArgumentNullException(Translate("Der Parameter 'Beleg' darf nicht 'null' sein.")); }
			if (QuellPos == null) { throw new System.ArgumentNullException(Translate("Der Parameter 'QuellPos' darf nicht 'null' sein.")); }
			#endregion

			#region ------  Initialisierungen  ------
			// The current user's database connection is kept in dbConn and is used later for the
			// direct address update and the tax-key lookups.
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			beleg = Beleg;
			belegID = beleg.ID;
			vorgängerBelegID = QuellPos.BelegID;

			// fibuParameter is read further down to decide whether the article's collective
			// accounts replace the copied ones.
			fibuParameter = FiBuEinrichtung.FiBuParameter.GetFibuParameter();
			#endregion

			IBeleg quellBeleg = QuellPos.Beleg;
			BelegTyp belegTyp = beleg.BelegTyp;
			BelegTyp sourceBelegTyp = quellBeleg.BelegTyp;


			// The position counts as a return if the source already was one, or if the target is a
			// Reklamation or a Rechnungsgutschrift, whatever the source was.
			istRetourePos = QuellPos.IstRetourePos
						 || belegTyp == BelegTyp.Reklamation
						 || belegTyp == BelegTyp.Rechnungsgutschrift;

			Vertreter1 = QuellPos.Vertreter1;
			Vertreter2 = QuellPos.Vertreter2;
			isnew = true;

			// For those two target types the due date is reset to the default delivery period.
			// Otherwise the source's second due date is used, and its first due date when the
			// second is null.
			fällig1 = (belegTyp == BelegTyp.Reklamation
					   || belegTyp == BelegTyp.Rechnungsgutschrift)
					? LieferfristVoreinstellung()
					: (QuellPos.FälligkeitsDatum2 ?? QuellPos.FälligkeitsDatum);


			#region ------  Prüfungen  ------
			// Stock-managed source positions must already be booked before a follow-up is allowed,
			// except when the target is a proforma invoice. The message is worded for a
			// delivery-note source or for any other source.
			if(!BelegTypen.IsProformarechnung(belegTyp)
					  && QuellPos.Bestandsführung
					  && !QuellPos.Lagerbebucht )
				throw new ZephirIllegalOperationException(
				sourceBelegTyp == BelegTyp.Lieferschein
				? Translate("Die Lagerbuchung des Lieferscheins wurde noch nicht durchgeführt. Stellen Sie sicher, dass Sie im Lieferschein alle Seriennummern eingegeben haben und genügend Bestand vorhanden ist.")
				: Translate("Sie müssen erst die Lagerbebuchung für diesen Beleg durchführen, bevor Sie Folgebelege erstellen können."));

			// Serial numbers of the source position are checked before any quantities or stock
			// places are derived.
			Belege.SerialTest(QuellPos);

			#endregion

			// The as-cast gives null when the source is not a FolgeArtikelPosition, for example a
			// position taken straight from an order. In that case no predecessor is linked, and
			// the predecessor chain read further down is empty.
			SetzeVorgängerPosition(QuellPos as FolgeArtikelPosition);

			fremdleistungFlag = 0;

			// The order position ID is set here, before the address comparison and the stock-place
			// selection read this.BestellungsPosition. It may be overridden once the source type
			// is known.
			bestellungsPositionID = QuellPos.BestellungsPositionID;
			// Requires the source to expose a non-null order position.
			bestellungID = QuellPos.BestellungsPosition.BelegID;
			// new decimal() is zero, so the called-off quantity starts at 0 unless a document-type
			// branch below sets it.
			abgerufeneMenge = new decimal();

			#region -----  Lieferant  -----

			// Lieferanschriftenabgleich mit der Bestellung
			if(WawiEinrichtung.GeschäftspartneranschriftVergleich
				&& this.Lieferanschrift.GeschäftspartnerID != 0)
			{
				BasisArtikelPosition besPos = this.BestellungsPosition;
				IBeleg bestellung = besPos.Beleg;

				// The candidate address is built for the order document with the same partner and
				// contact as the current address.
				Lieferanschrift
					neu = new Lieferanschrift(
						bestellung,
						this.Lieferanschrift.GeschäftspartnerID,
						this.Lieferanschrift.AnsprechpartnerID);



				string änderungsGrund;

				if(!(this.Lieferanschrift.LieferanschriftenGleich(neu, out änderungsGrund)))
				{
					#region ------  Geschäftspartneranschriften unterscheiden sich  ------

					// The dialog offers the current and the candidate address. A new address is
					// created only when OK is pressed with an entry selected whose Tag is 0. Any
					// other outcome keeps the existing address.
					using(LieferanschriftAuswahlDialog dlg = new LieferanschriftAuswahlDialog(this.Lieferanschrift, neu))
					{
						if( dlg.ShowDialog(ZephirBaseForm4.MainWindow) == System.Windows.Forms.DialogResult.OK
							&& dlg.lvLieferanschriften.SelectedItems.Count != 0
							&& (int) dlg.lvLieferanschriften.SelectedItems[0].Tag == 0)
						{
							// Auswahl eines neuen Datensatzes -> neue Lieferanschrift anlegen

							neu.insert();
							// The row is inserted first, so that neu.ID is valid for the UPDATE
							// that moves the order's positions from the old address ID to the new
							// one.
							this.Beleg.Lieferanschriften.Add(neu);

							//und lieferadressen der bestellungsposition aktualisieren
							this.dbConn.nonquery("UPDATE bestellungartikelpositionen SET LieferanschriftID=" + neu.ID
								+ " WHERE LieferanschriftID = " + this.Lieferanschrift.ID
								+ " AND BestellungID = " + bestellung.ID);

							// The in-memory order position is given the same address that the
							// database rows were moved to.
							besPos.Lieferanschrift = neu;
						}
					}
					#endregion
				}
			}
			#endregion -- Lieferanschriftenabgleich --

			#region ------  Verhinderung unterschiedlicher Lieferanschriften im Lieferschein   ------
			// A delivery note keeps one delivery address: the first existing position's address is
			// the reference. The reason for any difference is shown as a notification before the
			// exception is thrown.
			if (belegTyp == BelegTyp.Lieferschein
				&& beleg.ArtikelPositionen.Count != 0
				&& !beleg.ArtikelPositionen[0].Lieferanschrift.LieferanschriftenGleich(QuellPos.Lieferanschrift, out var LAÄnderungsGrund))
			{
				ZephirEvents.Notification(LAÄnderungsGrund);
				throw new ZephirIllegalOperationException(Translate("In einen Lieferschein können nur Artikel mit derselben Lieferanschrift gezogen werden."));
			}
			#endregion

			// At this point menge has not been assigned yet (that happens below), so inRechnung
			// and the retour and called-off quantities take the transferred quantity parameter.
			inRechnung = (QuellPos.InRechnung == QuellPos.Menge ||
						BelegTypen.IstRetoureauftrag(belegTyp))
					   ? Menge : 0;
			// Just above, the invoiced quantity becomes the transferred quantity when the source
			// is fully invoiced (InRechnung equals Menge) or the target is a return order, and 0
			// otherwise. Storno, consumption and proforma documents then set all three quantities.
			// For example, transferring 5 into a Stornobeleg gives 5 each.
			if (BelegTypen.IsStornobeleg(belegTyp)
			 || BelegTypen.IsVerbrauchsbeleg(belegTyp)
			 || BelegTypen.IsProformarechnung(belegTyp))
			{
				inRechnung = Menge;
				this.retoureMenge = Menge;
				this.abgerufeneMenge = Menge;
			}
			else if (BelegTypen.IsRechnungsbeleg(belegTyp))
			{
				// Invoice documents take only the return quantity from the transferred amount.
				this.retoureMenge = Menge;
			}
			// werden bei Rechnungen aus Bestellungen/Angeboten auch retourierte Mengen übernommen

			posMengeImHB = QuellPos is BasisArtikelPosition ? QuellPos.Menge : QuellPos.PosMengeImHB;
			this.menge = Menge;

			// Limits the transferable quantity to the range from 0 to the document's maximum. For
			// example, 8 with a maximum of 5 gives 5, and a negative quantity gives 0.
			maxMenge = FMath.Clamp(menge,
								   0,
								   beleg.MaxÜberführungsmenge(QuellPos));

			// Bestellungsposition ID wichtig für Lagerung: Primär wird die BestellungsPositionID der Vorgängerposition übernommen!
			if (QuellPos is BasisArtikelPosition)
			{
				// A source that is an order position becomes the order reference and leaves no
				// predecessor ID. A follow-up source passes on its order reference and becomes the
				// predecessor. Other source types keep the earlier values.
				this.bestellungsPositionID = QuellPos.ID;
				this.vorgängerPositionID = 0;
			}
			else if (QuellPos is FolgeArtikelPosition)
			{
				this.bestellungsPositionID = (QuellPos as FolgeArtikelPosition).BestellungsPositionID;
				this.vorgängerPositionID = QuellPos.ID;
			}


			#region -----  Einzelpreis  -----
			// A zero quantity is rejected unless the import flag allows it. This check runs after
			// the quantity fields have been assigned.
			if (menge == 0 && !Only4Import_0_Menge_zulassen)
				throw new ZephirIllegalOperationException(Translate("Die Menge darf nicht 0 sein."));

			// When gross/net modes differ, the source price is converted at the source tax rate. A
			// net source gets tax added, for example net 100 at 19 % becomes 119. A gross source
			// has the tax removed.
			if (quellBeleg.BruttoNetto != beleg.BruttoNetto)
			{
				if (quellBeleg.BruttoNetto == BruttoNetto.Netto)
				{
					this.einzelpreis = FMath.NettoSteuernAufschlagen(QuellPos.EinzelPreis, QuellPos.Steuerschlüssel.Steuersatz);
				}
				else
				{
					this.einzelpreis = FMath.BruttoSteuernAbschlagen(QuellPos.EinzelPreis, QuellPos.Steuerschlüssel.Steuersatz);
				}
			}
			else
			{
				this.einzelpreis = QuellPos.EinzelPreis;
			}
			#endregion

			// Discount, purchase price, supplier discount, sales price and weight are copied
			// unchanged.
			Rabatt = QuellPos.Rabatt;
			this.ekp = QuellPos.EKP;
			this.lieferantenrabatt = QuellPos.Lieferantenrabatt;
			this.vkpreis = QuellPos.VKpreis;
			this.gewicht = QuellPos.Gewicht;

			// Definiert die Lagerplätze
			bool einlagern = Einlagerung || EinlagerungErzeugen;

			// Walks up to three levels of predecessors. Any missing level yields null, and its
			// document type yields default(BelegTyp).
			IArtikelPosition vorgänger = VorgängerPosition;
			IArtikelPosition vorVorgänger = vorgänger == null ? null : vorgänger.VorgängerPosition;
			IArtikelPosition vorVorVorgänger = vorVorgänger == null ? null : vorVorgänger.VorgängerPosition;
			BelegTyp vorVorgängerBelegTyp = vorVorgänger == null ? default(BelegTyp) : vorVorgänger.Beleg.BelegTyp;
			BelegTyp vorVorVorgängerBelegTyp = vorVorVorgänger == null ? default(BelegTyp) : vorVorVorgänger.Beleg.BelegTyp;

			// The target stock place is chosen in one of three branches: negative quantities, a
			// goods receipt into a delivery note or any sales invoice, and all other positive
			// cases.
			if (menge < 0)
			{
				// ========== Negativ-Positionen ==========
				if (einlagern &&
					((belegTyp == BelegTyp.Kommissionslieferschein) || (belegTyp == BelegTyp.Reparaturlieferschein)))
				{
					// Negativer Lieferschein -> Einlagerung, das heißt die Ware ist wieder da
					zielLager = LagerManager.GetWarenausgangsLagerDefaultPlatz();
				}
				else if (belegTyp == BelegTyp.Barrechnung)
				{
					// A negative cash invoice takes the output store of the source's order
					// position.
					zielLager = QuellPos.BestellungsPosition.Ausgangslager;
				}
				else if (belegTyp == BelegTyp.Lagerbewegung)
				{
					// Under chaotic stock keeping, when the order targets the chaotic default
					// place, the user picks a place. Cancelling here leaves zielLager unassigned,
					// while the positive-quantity branch throws instead.
					if (WawiEinrichtung.ChaotischeLagerführung
						  && BestellungsPosition.ZielLager == LagerManager.GetChaotischesLagerDefaultPlatz())
					{
						using (LagerauswahlDialog dlg = new LagerauswahlDialog(this.Artikel))
						{
							if (dlg.ShowDialog(ZephirBaseForm4.MainWindow) == System.Windows.Forms.DialogResult.OK)
							{
								// A place selected in the list wins, otherwise the place from the
								// stock control is used.
								zielLager = (dlg.cobLagerplatz.SelectedItem as LagerPlatz) ?? dlg.ucLager.Lagerplatz;
							}
						}
					}
					else
					{
						// Card positions use the order's output store; other positions get no
						// target place.
						zielLager = PositionsTyp == PositionsTyp.Kartenposition
								  ? BestellungsPosition.Ausgangslager
								  : null;
					}
				}
				else if (belegTyp == BelegTyp.Kommissionseingang)
				{
					zielLager = null;
				}
				else if (belegTyp == BelegTyp.WareneingangVonLieferant || belegTyp == BelegTyp.Retouren)
				{
					zielLager = LagerManager.GetWareneingangsLagerDefaultPlatz();
				}
				else if (belegTyp == BelegTyp.Lieferschein)
				{
					// A negative delivery note goes to the customer consignment store for
					// consignment sales, otherwise to the order's target place.
					zielLager = this.VerkaufKonsignation
							  ? LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager)
							  : BestellungsPosition.ZielLager;
				}
				else
				{
					// Any other negative document keeps the source's target place.
					zielLager = QuellPos.ZielLager;
				}
			}
			else if (((sourceBelegTyp == BelegTyp.WareneingangVonLieferant) && (belegTyp == BelegTyp.Lieferschein))
				  || (belegTyp == BelegTyp.Verkaufrechnung))
			{
				// Extra wegen Bestellungsposition bei chaotischer Lagerführung
				if (WawiEinrichtung.ChaotischeLagerführung
						  && BestellungsPosition.ZielLager == LagerManager.GetChaotischesLagerDefaultPlatz()
						  && vorVorgängerBelegTyp == BelegTyp.Lagerbewegung)
				{
					// When stock was moved through a Lagerbewegung two levels back, the source's
					// target place is kept.
					zielLager = QuellPos.ZielLager;
				}
				else if ((belegTyp == BelegTyp.Verkaufrechnung)
					  && vorVorgängerBelegTyp != BelegTyp.Lagerbewegung && vorVorVorgängerBelegTyp != BelegTyp.Lagerbewegung)
				{
					// A sales invoice with no Lagerbewegung two or three levels back takes the
					// source's target place. With one, the order's target place is used instead.
					zielLager = QuellPos.ZielLager;
				}
				else if (belegTyp == BelegTyp.Verkaufrechnung)
				{
					zielLager = BestellungsPosition.ZielLager;
				}
				else if ((belegTyp == BelegTyp.Lieferschein) && (this.VerkaufKonsignation == true))
				{
					zielLager = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
				}
				else
				{
					// A goods receipt into a delivery note without consignment gets no target
					// place.
					zielLager = null;
				}
			}
			else
			{
				// ========== Standard-FolgeArtikelPosition ==========
				if ((belegTyp == BelegTyp.Gutschriftanforderung) ||
					(belegTyp == BelegTyp.Kommissionslieferschein) ||
					(belegTyp == BelegTyp.Reparaturlieferschein))
				{
					// Booking into stock sends the goods to the goods-receipt default place.
					// Otherwise card positions use the order output store, and invoice sources use
					// the order target.
					if (einlagern)
					{
						zielLager = LagerManager.GetWareneingangsLagerDefaultPlatz();
					}
					else if (PositionsTyp == PositionsTyp.Kartenposition)
					{
						zielLager = BestellungsPosition.Ausgangslager;
					}
					else if (sourceBelegTyp == BelegTyp.Verkaufrechnung)
					{
						zielLager = BestellungsPosition.ZielLager;
					}
					else
					{
						zielLager = QuellPos.ZielLager;
					}
				}
				else if ((belegTyp == BelegTyp.Lieferantenreklamation) || (belegTyp == BelegTyp.Reklamation))
				{
					// Non-commission positions go to the configured repair store, or to the order
					// target when none is set. Commission positions go to the KBS default place.
					zielLager = PositionsTyp != PositionsTyp.Kommissionsposition
							  ? (WawiEinrichtung.ReparaturLager ?? BestellungsPosition.ZielLager)
							  : LagerManager.GetKBSLagerDefaultPlatz();
				}
				else if (belegTyp == BelegTyp.Lagerbewegung)
				{
					/*
					* chaotische Lagerführung aktiv: Abgang aus dem Chaotischen Lager.
					*/
					if (WawiEinrichtung.ChaotischeLagerführung
						  && BestellungsPosition.ZielLager == LagerManager.GetChaotischesLagerDefaultPlatz())
					{
						// Unlike the negative branch, cancelling the place selection aborts the
						// construction.
						using (LagerauswahlDialog dlg = new LagerauswahlDialog(this.Artikel))
						{
							if (dlg.ShowDialog(ZephirBaseForm4.MainWindow) == System.Windows.Forms.DialogResult.OK)
							{
								zielLager = (dlg.cobLagerplatz.SelectedItem as LagerPlatz) ?? dlg.ucLager.Lagerplatz;
							}
							else
							{
								throw new ZephirIllegalOperationException(Translate("Das Ziellager ist ungültig."));
							}
						}
					}
					else
					{
						zielLager = PositionsTyp == PositionsTyp.Kartenposition
								  ? BestellungsPosition.Ausgangslager
								  : BestellungsPosition.ZielLager;
					}
				}
				else if (belegTyp == BelegTyp.Kommissionseingang)
				{
					zielLager = LagerManager.GetKBSLagerDefaultPlatz();
				}
				else if (belegTyp == BelegTyp.Kommissionsretourengutschriftanforderung)
				{
					// Requires the source position itself to have a predecessor.
					zielLager = QuellPos.VorgängerPosition.ZielLager;
				}
				else if ((belegTyp == BelegTyp.WareneingangVonLieferant) ||
						 (belegTyp == BelegTyp.Retoureeingangsbestätigung) ||
						 (belegTyp == BelegTyp.Retouren))
				{
					// The source target is kept only when all three hold: chaotic stock keeping,
					// an order without a target place, and a Lagerbewegung two levels back.
					// Otherwise the goods-issue default place is used.
					zielLager = WawiEinrichtung.ChaotischeLagerführung
								&& BestellungsPosition.ZielLager == null
								&& vorVorgängerBelegTyp == BelegTyp.Lagerbewegung
						  ? QuellPos.ZielLager
						  : LagerManager.GetWarenausgangsLagerDefaultPlatz();
				}
				else if (belegTyp == BelegTyp.Stornolieferschein || belegTyp == BelegTyp.Rechnungsgutschrift || belegTyp == BelegTyp.Barrechnung)
				{
					// With chaotic stock keeping and a Lagerbewegung source, the source target is
					// kept. Otherwise the target of the source's order position is used, or the
					// source target when the source has no order position.
					zielLager = WawiEinrichtung.ChaotischeLagerführung
						&& BestellungsPosition.ZielLager == LagerManager.GetChaotischesLagerDefaultPlatz()
						&& sourceBelegTyp == BelegTyp.Lagerbewegung
							  ? QuellPos.ZielLager
							  : QuellPos.BestellungsPosition == null
								? QuellPos.ZielLager : QuellPos.BestellungsPosition.ZielLager;
				}
				else if ((belegTyp == BelegTyp.Lieferschein) && (this.VerkaufKonsignation == true))
				{
					zielLager = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
				}
				else
				{
					zielLager = QuellPos.ZielLager;
				}
			}


			// Sales invoices take the source output store for quantities ≤ 0; all other types take
			// it for quantities ≥ 0. The other sign takes the source target. For example, a
			// delivery note with 3 uses QuellPos.Ausgangslager, and a sales invoice with 3 uses
			// QuellPos.ZielLager.
			ausgangslager = ((belegTyp == BelegTyp.Verkaufrechnung)
							? (menge <= 0)
							: (menge >= 0))
							? QuellPos.Ausgangslager
							: QuellPos.ZielLager;


			//Wenn es eine Proforma ist und die Menge nicht gleich ist, dann ist irgendwas schief gegangen.
			if (BelegTypen.IsProformarechnung(beleg.BelegTyp)
				&& menge != (vorgänger ?? QuellPos).Menge
				&& !Only4Import_Ignore_ProformaMenge)
			{
				throw new ZephirIllegalOperationException(Translate("Proformarechnungen können nur per Komplettüberführung erzeugt werden."));
			}

			// Print flags are copied first. The suppression bit is then cleared for any position
			// with a non-zero total, so priced lines are printed.
			Belege.DruckFlagsAnpassen(this, QuellPos.ArtikelDruckAnsicht);
			// wenn der GesamtPreis != 0 und der Artikel deswegen im Ausdruck nicht angezeigt wird,
			// dann die Ausdruckunterdrückung löschen
			if (GesamtPreis != 0)
			{
				ArtikelDruckAnsicht &= ~ArtikelDruckAnsicht.DruckUnterdrücken;
			}

			// The GAEB correction is computed after quantity and price are final.
			gaebKorrekur = Calc_GAEB_Korrektur(true);

			// Assigning through the property records a history entry for a new account and updates
			// kostenkontoID.
			FiBuKonto = QuellPos.FiBuKonto;

			// Applies only to positions without a WaWi article that carry an account.
			if (this.Artikel == null && fibukonto != null)
			{
				// ehemaliger Direkt- oder Katalogartikel der jetzt vor den WaWi-Artikeln kommt
				// => den Steuerschlüssel nachprüfen

				string SKLNeuString = "";
				string SKLAltString = fibukonto.Steuerschlüssel.Bezeichnung;
				bool SKLFlag = false;

				// A purchase document posted to a VAT account looks for another tax key with the
				// same rate and input-tax type, and uses that key's cost account. The sales branch
				// mirrors this with an output-tax key and its revenue account.
				if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) &&
					(fibukonto.Funktion == FiBuModul.Base.KontoFunktion.Mehrwertst))
				{
					// BelegEK mit Konto für Steuer
					object SKL_ErloeskontoObj = dbConn.getScalar(
						  "SELECT Kostenkonto FROM steuerschluessel" +
						 $" WHERE SteuerschluesselID<>{fibukonto.Steuerschlüssel.ID}" +
						  " AND fpSteuersatz=" + DbTools.ValueToDBValue(fibukonto.Steuerschlüssel.Steuersatz) +
						 $" AND eSchluesselArt={SchlüsselArt.Vorsteuer.ID}");

					// No matching key leaves SKLNeuString null, which later produces the "faulty
					// tax key" notice. A match replaces the account and reports the new key's
					// name.
					if (SKL_ErloeskontoObj == null)
					{
						SKLNeuString = null;
					}
					else
					{
						FiBuKonto = beleg.Belegcontroller.SachkontoLaden(Convert.ToInt32(SKL_ErloeskontoObj));
						SKLNeuString = fibukonto.Steuerschlüssel.Bezeichnung;
					}

					SKLFlag = true;
				}
				else if (BelegTypen.IsVerkaufbeleg(beleg.BelegTyp) &&
						(fibukonto.Funktion == FiBuModul.Base.KontoFunktion.Vorst))
				{
					// BelegVK mit Konto für Steuer
					object SKL_ErloeskontoObj = dbConn.getScalar(
						 "SELECT Erloeskonto FROM steuerschluessel" +
						$" WHERE SteuerschluesselID<>{fibukonto.Steuerschlüssel.ID}" +
						" AND fpSteuersatz=" + DbTools.ValueToDBValue(fibukonto.Steuerschlüssel.Steuersatz) +
						$" AND eSchluesselart={SchlüsselArt.Mehrwertsteuer.ID}");

					if (SKL_ErloeskontoObj == null)
					{
						SKLNeuString = null;
					}
					else
					{
						FiBuKonto = beleg.Belegcontroller.SachkontoLaden(Convert.ToInt32(SKL_ErloeskontoObj));
						SKLNeuString = fibukonto.Steuerschlüssel.Bezeichnung;
					}

					SKLFlag = true;
				}

				// A notification is raised only when one of the two account-type branches ran.
				if (SKLFlag)
				{
					if (SKLNeuString == null)
					{
						ZephirEvents.Notification(Translate("Der Steuerschlüssel '{0}' für den Direkt- oder Katalogartikel '{1}' ist fehlerhaft und muß angepaßt werden!", SKLAltString, QuellPos.Bezeichnung1));
					}
					else
					{
						ZephirEvents.Notification(Translate("Der vorhandene Steuerschlüssel '{0}' für den Direkt- oder Katalogartikel '{1}' hatte den falschen Schlüsseltyp und wurde korrigiert. Der neue Steuerschlüssel lautet nun '{2}'.", SKLAltString, QuellPos.Bezeichnung1, SKLNeuString));
					}
				}
			}

			// The collective accounts are copied here and may be replaced below under the
			// Colombian chart setting.
			SammelkontoEK = QuellPos.SammelkontoEK;
			SammelkontoVK = QuellPos.SammelkontoVK;

			#region ------  Steuerschlüsselermittlung anhand von Belegwechsel-Vorfall  ------
			// Eingangsbeleg aus Ausgangsbeleg generiert oder umgekehrt: Kunden- oder Lieferantenartikel berücksichtigen
			if (BelegTypen.IsVerkaufbeleg(sourceBelegTyp) && BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
			{
				// SKL ermitteln
				Steuerschlüssel = Belege.SteuerschlüsselZuweisen(this, Artikel, out var vorkommnis);

				// For sales-to-purchase transfers the tax key is reassigned. When vorkommnis is
				// set, the article's cost account replaces the copied account.
				if (Artikel != null)
				{
					if (vorkommnis)
					{
						FiBuKonto = Artikel.BasisArtikel.Kostenkonto;
					}

					if (fibuParameter.SKRKolumbienEingestellt)
					{
						SammelkontoEK = Artikel.BasisArtikel.SammelkontoEK;
						SammelkontoVK = Artikel.BasisArtikel.SammelkontoVK;
					}
				}
			}
			else if (BelegTypen.IsEinkaufbeleg(sourceBelegTyp) && BelegTypen.IsVerkaufbeleg(beleg.BelegTyp))
			{
				// The mirror case for purchase-to-sales transfers uses the article's revenue
				// account.
				Steuerschlüssel = Belege.SteuerschlüsselZuweisen(this, Artikel,
																 out var vorkommnis);

				if (Artikel != null)
				{
					if (vorkommnis)
					{
						FiBuKonto = Artikel.BasisArtikel.Erlöskonto;
					}

					if (fibuParameter.SKRKolumbienEingestellt)
					{
						SammelkontoEK = Artikel.BasisArtikel.SammelkontoEK;
						SammelkontoVK = Artikel.BasisArtikel.SammelkontoVK;
					}
				}
			}
			else if (!(QuellPos.Steuerschlüssel is null))
			{
				// Within the same direction, the source tax key is re-checked against the target
				// document by its ID.
				Steuerschlüssel = beleg.SteuerschlüsselTest(QuellPos.Steuerschlüssel.ID);
			}
			else
			{
				// Without a source tax key, one is assigned from the position and its article.
				Steuerschlüssel = Belege.SteuerschlüsselZuweisen(this, Artikel,
																 out var vorkommnis);
			}
			#endregion

			// Kein Kreditlimittest bei Reparaturlieferschein und Barrechnung
			if ((belegTyp != BelegTyp.Reparaturlieferschein) &&
				(belegTyp != BelegTyp.Barrechnung)
				)
			{
				// The credit limit test runs last because it needs the final gross total, which
				// depends on price, quantity and tax key.
				Belege.KreditlimitTest(beleg, beleg.Geschäftspartner,
									   GesamtPreisBrutto, false);
			}
		}
		#endregion

		#region ------  Eigenschaften  ------
		/// <summary>
		/// WaWi-Einrichtung des Belegs bzw. die allgemeine Einrichtung, falls kein Beleg gesetzt ist
		/// </summary>
		public WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung WawiEinrichtung
		{
			get
			{
				// Falls back to the general setup while no document is set.
				if (beleg != null)
				{
					return beleg.Wawieinrichtung;
				}
				return WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
			}
		}

		public virtual ArtikelDruckAnsicht ArtikelDruckAnsicht
		{
			get { return artikelDruckAnsicht; }
			set { artikelDruckAnsicht = value; }
		}

		public virtual IDatensatz LagerführungsDatensatz
		{
			get { return BestellungsPosition.LagerführungsDatensatz; }
		}

		public virtual ZephirReadOnlyCollection EinzelObjekte
		{
			// The collection is created on first access and then reused from objekte.
			get { return objekte ?? (objekte = new FolgePositionsObjektCollection(this)); }
		}

		public virtual WaWi.Stückliste.Stückliste Stückliste
		{
			get { return BestellungsPosition.Stückliste; }
			// Assigning always throws; the parts list is only read from the order position.
			set { throw new System.InvalidOperationException(); }
		}

		public virtual FiBuModul.Kostenstelle.Kostenstelle Kostenstelle
		{
			get { return BestellungsPosition.Kostenstelle; }
			set
			{
				// The value is stored on the order position. It is written to the database only
				// when DatensatzToolkit.Vergleich reports a change, and a null value writes a null
				// ID.
				BasisArtikelPosition besPos = BestellungsPosition;
				if (!DatensatzToolkit.Vergleich(besPos.Kostenstelle, value))
				{
					besPos.Kostenstelle = value;
					Setze_BestellungsPosition(hauptBelegTable.KostenstelleID, value is null ? null : value.ID);
				}
			}
		}

		public virtual FiBuModul.Kostenstelle.Kostenstelle Kostenträger
		{
			get { return BestellungsPosition.Kostenträger; }
			set
			{
				// Same rule as the cost centre, using the cost-unit column.
				BasisArtikelPosition besPos = BestellungsPosition;
				if (!DatensatzToolkit.Vergleich(besPos.Kostenträger, value))
				{
					besPos.Kostenträger = value;
					Setze_BestellungsPosition(hauptBelegTable.KostentraegerID, value is null ? null : value.ID);
				}
			}
		}

		public virtual WaWi.Geschäftspartner.Geschäftspartner ZugeordneterGeschäftspartner
		{
			get { return BestellungsPosition.ZugeordneterGeschäftspartner; }
			set
			{
				// Same rule as the cost centre, using the assigned-partner column.
				BasisArtikelPosition besPos = BestellungsPosition;
				if (!DatensatzToolkit.Vergleich(besPos.ZugeordneterGeschäftspartner, value))
				{
					besPos.ZugeordneterGeschäftspartner = value;
					Setze_BestellungsPosition(hauptBelegTable.ZugeordneterGeschaeftspartnerID, value == null ? null : value.ID);
				}
			}
		}

		public virtual ZephirDate bestFälligkeitsDatum
		{
			get { return BestellungsPosition.bestFälligkeitsDatum; }
			// Reads and writes the order position's date directly, with no copy on this position.
			set { BestellungsPosition.bestFälligkeitsDatum = value; }
		}

		public virtual ZephirDate FälligkeitsDatum
		{
			// Backed by fällig1, which the constructor fills.
			get { return fällig1; }
			set { fällig1 = value; }
		}

		public virtual ZephirDate FälligkeitsDatum2
		{
			get { return fällig2; }
			set { fällig2 = value; }
		}

		/// <summary>
		/// Lieferfrist: beim Lieferschein die eigene, sonst die der Bestellungsposition
		/// </summary>
		public virtual ZephirDate MappedLieferfrist
		{
			get
			{
				// Only delivery notes use their own due date. The setter ignores assigned values.
				if (!BelegTypen.IsLieferschein(beleg.BelegTyp))
				{
					return BestellungsPosition.FälligkeitsDatum;
				}
				return FälligkeitsDatum;
			}
			set
			{
			}
		}

		public virtual IKontoInterface FiBuKonto
		{
			get
			{
				// Loads the account lazily from kostenkontoID when no account object is held yet.
				if (fibukonto is null && DatensatzToolkit.IsValidID(kostenkontoID))
				{
					fibukonto = beleg.Belegcontroller.SachkontoLaden(kostenkontoID);
				}
				return fibukonto;
			}
			set
			{
				// History is logged only for a non-null account that is a different instance.
				// Assigning null still clears the stored ID.
				if (!(value is null) && !ReferenceEquals(value, fibukonto))
				{
					beleg.History.LogItemGeändert(Translate("Artikelpositionskonto"), value.ToString());
				}
				fibukonto = value;
				kostenkontoID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		public virtual IKontoInterface Sammelkonto
		{
			get
			{
				// Purchase documents use the EK account and all others the VK account.
				if (!BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
				{
					return SammelkontoVK;
				}
				return SammelkontoEK;
			}
			set
			{
				// Null clears both accounts. Otherwise the value goes to the account matching the
				// document side and the other is cleared, so at most one is set afterwards.
				if (value is null)
				{
					SammelkontoEK = null;
					SammelkontoVK = null;
					return;
				}
				if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
				{
					SammelkontoEK = value;
					SammelkontoVK = null;
					return;
				}
				SammelkontoVK = value;
				SammelkontoEK = null;
			}
		}
		#endregion
	}
}
